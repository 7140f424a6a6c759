/*
 * Reads the response body as a User with the default formatters of ReadAsAsync and stores it on
 * the response's User property.
 */
namespace Autodesk.C4R.Management.Client.Model.Marshal
{
    using System;
    using System.Threading.Tasks;
    using System.Net.Http;
    using Autodesk.Bcg.Net.Http;

    internal class GetUserResponseMarshaller : RestServiceResponseMarshaller<GetUserResponse>
    {
        protected async override Task MarshalAsync(GetUserResponse output, HttpResponseMessage input)
        {
            output.User = await input.Content.ReadAsAsync<User>().ConfigureAwait(false);
        }
    }
}
