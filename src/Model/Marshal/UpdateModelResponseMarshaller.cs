/*
 * Reads the response body as a single ModelInfo and stores it on ModelInfo, in the same way the
 * get-model response marshaller does.
 */
namespace Autodesk.C4R.Management.Client.Model.Marshal
{
    using System;
    using System.Threading.Tasks;
    using System.Net.Http;
    using Autodesk.Bcg.Net.Http;

    internal class UpdateModelResponseMarshaller : RestServiceResponseMarshaller<UpdateModelResponse>
    {
        protected async override Task MarshalAsync(UpdateModelResponse output, HttpResponseMessage input)
        {
            output.ModelInfo = await input.Content.ReadAsAsync<ModelInfo>().ConfigureAwait(false);
        }
    }
}
