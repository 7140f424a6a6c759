/*
 * Completes a delete-model response without reading the body. Task.FromResult(0) returns an
 * already finished task, so no async state machine is needed.
 */
namespace Autodesk.C4R.Management.Client.Model.Marshal
{
    using System.Threading.Tasks;
    using System.Net.Http;
    using Autodesk.Bcg.Net.Http;

    internal class DeleteModelResponseMarshaller : RestServiceResponseMarshaller<DeleteModelResponse>
    {
        protected override Task MarshalAsync(DeleteModelResponse output, HttpResponseMessage input)
        {
            return Task.FromResult(0);
        }
    }
}
