/*
 * Reads the response body as a single ModelInfo and stores it on ModelInfo, using the default
 * formatters of ReadAsAsync without resuming on the caller's context.
 */
namespace Autodesk.C4R.Management.Client.Model.Marshal
{
    using System;
    using System.Threading.Tasks;
    using System.Net.Http;
    using Autodesk.Bcg.Net.Http;

    internal class GetModelResponseMarshaller : RestServiceResponseMarshaller<GetModelResponse>
    {
        protected async override Task MarshalAsync(GetModelResponse output, HttpResponseMessage input)
        {
            output.ModelInfo = await input.Content.ReadAsAsync<ModelInfo>().ConfigureAwait(false);
        }
    }
}
