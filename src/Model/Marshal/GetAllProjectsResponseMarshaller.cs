/*
 * Deserializes the body as a sequence of Project with the default formatters of ReadAsAsync and
 * assigns it to Projects; ConfigureAwait(false) lets the continuation run without the caller's
 * synchronization context.
 */
namespace Autodesk.C4R.Management.Client.Model.Marshal
{
    using System;
    using System.Threading.Tasks;
    using System.Net.Http;
    using Autodesk.Bcg.Net.Http;

    internal class GetAllProjectsResponseMarshaller : RestServiceResponseMarshaller<GetAllProjectsResponse>
    {
        protected async override Task MarshalAsync(GetAllProjectsResponse output, HttpResponseMessage input)
        {
            output.Projects =
                await input.Content.ReadAsAsync<System.Collections.Generic.IEnumerable<Project>>().ConfigureAwait(false);
        }
    }
}
