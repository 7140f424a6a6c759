/*
 * Builds a GET on the projects path with up to four optional query parameters: version filter,
 * external service, source and ids. Nothing is validated, so a request with none of them set lists
 * projects with no query parameters at all. Each parameter is stored as a one-element set, so
 * several values travel as a single comma-separated string rather than as repeated parameters.
 */
namespace Autodesk.C4R.Management.Client.Model.Marshal
{
    using System;
    using System.Threading.Tasks;
    using System.Net.Http;
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.Bcg;
    using Autodesk.Bcg.Net;
    using Autodesk.Bcg.Net.Http;

    internal class GetAllProjectsRequestMarshaller : RestServiceRequestMarshaller<GetAllProjectsRequest>
    {
        /// <summary>
        /// Generates the specified request.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>Request.</returns>
        public override async Task<IRequestMetadata> MarshalAsync(GetAllProjectsRequest input)
        {
            IRequestMetadata request = await base.MarshalAsync(input).ConfigureAwait(false);

            request.PathComponents.Add(Constants.ProjectsPathComponent);

            // A null or empty filter is skipped. Enum names are joined, so filtering on V1 and V3
            // sends the single value "V1,V3".
            if (input.VersionFilter != null && input.VersionFilter.Any())
            {
                request.Parameters[Constants.VersionFilterQueryComponent] = new HashSet<string>
                    {
                    string.Join(",", input.VersionFilter.Select(version=>version.ToString()))
                    };
            }

            // Null, empty and whitespace-only values are not sent.
            if (!string.IsNullOrWhiteSpace(input.ExternalService))
            {
                request.Parameters[Constants.ExternalServiceQueryComponent] = new HashSet<string>
                    {
                    input.ExternalService
                    };
            }

            if (!string.IsNullOrWhiteSpace(input.Source))
            {
                request.Parameters[Constants.SourceQueryComponent] = new HashSet<string>
                    {
                    input.Source
                    };
            }

            // Ids are joined with their own ToString, so two ids become one value with a comma
            // between them.
            if (input.Ids != null && input.Ids.Any())
            {
                request.Parameters[Constants.IdsQueryComponent] = new HashSet<string>
                    {
                    string.Join(",", input.Ids)
                    };
            }

            request.Method = HttpMethod.Get;

            return request;
        }
    }
}
