/*
 * Builds a GET that lists a project's models, with the path made of the projects component, the
 * project id and the models component. The project id is checked before the base marshaller is
 * called.
 */
namespace Autodesk.C4R.Management.Client.Model.Marshal
{
    using System;
    using System.Threading.Tasks;
    using System.Net.Http;
    using System.Collections.Generic;
    using Autodesk.Bcg;
    using Autodesk.Bcg.Net;
    using Autodesk.Bcg.Net.Http;

    internal class GetAllModelsRequestMarshaller : RestServiceRequestMarshaller<GetAllModelsRequest>
    {
        public override async Task<IRequestMetadata> MarshalAsync(GetAllModelsRequest input)
        {
            Guard.IsEmpty(input.ProjectId, "Project Id");

            IRequestMetadata request = await base.MarshalAsync(input).ConfigureAwait(false);

            request.PathComponents.Add(Constants.ProjectsPathComponent);
            request.PathComponents.Add(input.ProjectId.ToString());
            request.PathComponents.Add(Constants.ModelsPathComponent);

            // The deleted-models parameter is sent only when asked for and is left out otherwise,
            // not sent as false. The indexer replaces any value already stored under that key.
            if (input.IncludeDeletedModels)
            {
                request.Parameters[Constants.DeletedModelsQueryComponent] = new HashSet<string> { "true" };
            }

            request.Method = HttpMethod.Get;

            return request;
        }
    }
}
