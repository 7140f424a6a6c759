/*
 * Reads the response body as a sequence of ModelInfo and stores it on Models; how many items it
 * holds depends only on the server payload.
 */
namespace Autodesk.C4R.Management.Client.Model.Marshal
{
    using System;
    using System.Threading.Tasks;
    using System.Net.Http;
    using Autodesk.Bcg.Net.Http;

    internal class GetAllModelsResponseMarshaller : RestServiceResponseMarshaller<GetAllModelsResponse>
    {
        protected async override Task MarshalAsync(
            GetAllModelsResponse output, HttpResponseMessage input)
        {
            output.Models = await input.Content.ReadAsAsync<System.Collections.Generic.IEnumerable<ModelInfo>>().ConfigureAwait(false);
        }
    }
}
