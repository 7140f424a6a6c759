/*
 * Reads the body as one Project and assigns it to the response, the same shape the create-project
 * response marshaller reads.
 */
namespace Autodesk.C4R.Management.Client.Model.Marshal
{
    using System;
    using System.Threading.Tasks;
    using System.Net.Http;
    using Autodesk.Bcg.Net.Http;

    internal class GetProjectResponseMarshaller : RestServiceResponseMarshaller<GetProjectResponse>
    {
        protected async override Task MarshalAsync(GetProjectResponse output, HttpResponseMessage input)
        {
            output.Project = await input.Content.ReadAsAsync<Project>().ConfigureAwait(false);
        }
    }
}
