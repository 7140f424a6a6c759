/*
 * Builds a GET for a user at the users component followed by the id string. The id goes through a
 * null-or-whitespace check before the base marshaller runs, and it is appended as given rather
 * than converted with ToString.
 */
namespace Autodesk.C4R.Management.Client.Model.Marshal
{
    using System;
    using System.Threading.Tasks;
    using System.Net.Http;
    using Autodesk.Bcg;
    using Autodesk.Bcg.Net;
    using Autodesk.Bcg.Net.Http;

    internal class GetUserRequestMarshaller : RestServiceRequestMarshaller<GetUserRequest>
    {
        /// <summary>
        /// Generates the specified request.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>Request.</returns>
        public override async Task<IRequestMetadata> MarshalAsync(GetUserRequest input)
        {
            Guard.IsNullOrWhiteSpace(input.Id, "User Id");

            IRequestMetadata request = await base.MarshalAsync(input).ConfigureAwait(false);

            // Setting the verb before the path has no effect on the result; both only change the
            // metadata object.
            request.Method = HttpMethod.Get;
            request.PathComponents.Add(Constants.UsersPathComponent);
            request.PathComponents.Add(input.Id);

            return request;
        }
    }
}
