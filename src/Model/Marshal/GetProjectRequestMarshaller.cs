/*
 * Builds a GET for a single project at the projects component followed by the project id as text.
 * The id is checked before the base marshaller builds the shared metadata, and the method then
 * adds only the two path segments and the verb.
 */
namespace Autodesk.C4R.Management.Client.Model.Marshal
{
    using System;
    using System.Threading.Tasks;
    using System.Net.Http;
    using Autodesk.Bcg;
    using Autodesk.Bcg.Net;
    using Autodesk.Bcg.Net.Http;

    internal class GetProjectRequestMarshaller : RestServiceRequestMarshaller<GetProjectRequest>
    {
        /// <summary>
        /// Generates the specified request.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>Request.</returns>
        public override async Task<IRequestMetadata> MarshalAsync(GetProjectRequest input)
        {
            Guard.IsEmpty(input.Id, "Id");

            IRequestMetadata request = await base.MarshalAsync(input).ConfigureAwait(false);

            request.PathComponents.Add(Constants.ProjectsPathComponent);
            request.PathComponents.Add(input.Id.ToString());
            request.Method = HttpMethod.Get;

            return request;
        }
    }
}
