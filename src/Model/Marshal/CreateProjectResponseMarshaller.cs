/*
 * Fills a create-project response by reading the HTTP body as one Project with the default
 * formatters of ReadAsAsync, without resuming on the caller's synchronization context.
 */
namespace Autodesk.C4R.Management.Client.Model.Marshal
{
    using System;
    using System.Threading.Tasks;
    using System.Net.Http;
    using Autodesk.Bcg.Net.Http;

    internal class CreateProjectResponseMarshaller : RestServiceResponseMarshaller<CreateProjectResponse>
    {
        protected async override Task MarshalAsync(CreateProjectResponse output, HttpResponseMessage input)
        {
            output.Project = await input.Content.ReadAsAsync<Project>().ConfigureAwait(false);
        }
    }
}
