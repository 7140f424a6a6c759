/*
 * Builds a GET for one model, addressed by the projects component, the project id, the models
 * component and the model id, in that order. Both ids are checked before the base marshaller is
 * called, and the same path shape is used by the delete-model marshaller.
 */
namespace Autodesk.C4R.Management.Client.Model.Marshal
{
    using System;
    using System.Threading.Tasks;
    using System.Net.Http;
    using Autodesk.Bcg;
    using Autodesk.Bcg.Net;
    using Autodesk.Bcg.Net.Http;

    internal class GetModelRequestMarshaller : RestServiceRequestMarshaller<GetModelRequest>
    {
        public override async Task<IRequestMetadata> MarshalAsync(GetModelRequest input)
        {
            Guard.IsEmpty(input.ProjectId, "Project Id");
            Guard.IsEmpty(input.Id, "Model Id");

            IRequestMetadata request = await base.MarshalAsync(input).ConfigureAwait(false);

            request.PathComponents.Add(Constants.ProjectsPathComponent);
            request.PathComponents.Add(input.ProjectId.ToString());
            request.PathComponents.Add(Constants.ModelsPathComponent);
            request.PathComponents.Add(input.Id.ToString());
            request.Method = HttpMethod.Get;

            return request;
        }
    }
}
