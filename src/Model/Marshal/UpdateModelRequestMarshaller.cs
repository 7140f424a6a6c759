/*
 * Turns an UpdateModelRequest into a PUT whose path is projects/{ProjectId}/models/{ModelInfo.Id}.
 * Its body is the ModelInfo, serialized with the first formatter in Formatters. The Guard checks
 * run before the base metadata is built, so a request they reject sends nothing.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Threading.Tasks;
using Autodesk.Bcg;
using Autodesk.Bcg.Net;
using Autodesk.Bcg.Net.Http;

namespace Autodesk.C4R.Management.Client.Model.Marshal
{
    class UpdateModelRequestMarshaller : RestServiceRequestMarshaller<UpdateModelRequest>
    {
        public override async Task<IRequestMetadata> MarshalAsync(UpdateModelRequest input)
        {
            Guard.IsEmpty(input.ProjectId, "Project Id");
            // Checked before the next line reads ModelInfo.Id.
            Guard.IsNull(input.ModelInfo, "ModelInfo");
            Guard.IsEmpty(input.ModelInfo.Id, "Model Id");

            IRequestMetadata metadata = await base.MarshalAsync(input).ConfigureAwait(false);
            metadata.PathComponents.Add(Constants.ProjectsPathComponent);
            metadata.PathComponents.Add(input.ProjectId.ToString());
            metadata.PathComponents.Add(Constants.ModelsPathComponent);
            metadata.PathComponents.Add(input.ModelInfo.Id.ToString());
            metadata.Content = new ObjectContent<ModelInfo>(input.ModelInfo, Formatters.First());
            metadata.Method = HttpMethod.Put;
            return metadata;
        }
    }

}
