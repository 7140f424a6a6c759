/*
 * Turns a create-project request into a POST on the projects path whose body is the project,
 * serialized with the first entry of this marshaller's Formatters. The project checks run before
 * the base marshaller builds the shared request metadata, which this method then extends with the
 * path segment, content and verb.
 */
namespace Autodesk.C4R.Management.Client.Model.Marshal
{
    using System.Net.Http;
    using System.Net.Http.Formatting;
    using System.Threading.Tasks;
    using Autodesk.Bcg;
    using Autodesk.Bcg.Net;
    using Autodesk.Bcg.Net.Http;
    using System.Linq;

    internal class CreateProjectRequestMarshaller : RestServiceRequestMarshaller<CreateProjectRequest>
    {
        /// <summary>
        /// Generates the specified request.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>Request.</returns>
        public override async Task<IRequestMetadata> MarshalAsync(CreateProjectRequest input)
        {
            // The project is checked first because the next two checks read its Name and Version.
            Guard.IsNull(input.Project, "Project");
            Guard.IsNull(input.Project.Name, "Project Name");
            Guard.IsTrue(input.Project.Version == ProjectVersion.Undefined, "Project Version");

            IRequestMetadata request = await base.MarshalAsync(input).ConfigureAwait(false);

            request.PathComponents.Add(Constants.ProjectsPathComponent);
            request.Content = new ObjectContent<Project>(input.Project, this.Formatters.First());
            request.Method = HttpMethod.Post;

            return request;
        }
    }
}
