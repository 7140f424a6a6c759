// Stand-in of Autodesk's Bcg framework (namespace Autodesk.Bcg.Net): web service configuration,
// credentials and request signing, with only the members the Management client calls.
using System;
using System.Net.Http;

namespace Autodesk.Bcg.Net
{
    public interface IWebServiceClientConfig
    {
        Uri Endpoint { get; }
    }

    public class WebServiceClientConfig : IWebServiceClientConfig
    {
        // The endpoint is read from the setting SERVICENAME_ENDPOINT, e.g. MANAGEMENT_ENDPOINT.
        public WebServiceClientConfig(string serviceName)
        {
            string endpoint = Environment.GetEnvironmentVariable(serviceName.ToUpperInvariant() + "_ENDPOINT");
            Endpoint = string.IsNullOrWhiteSpace(endpoint) ? null : new Uri(endpoint);
        }

        public Uri Endpoint { get; }
    }

    public interface IWebServiceCredentials
    {
    }

    public class NullCredentials : IWebServiceCredentials
    {
    }

    public interface IWebServiceRequestSigner
    {
        void Sign(HttpRequestMessage request, IWebServiceCredentials credentials);
    }

    public class NullRequestSigner : IWebServiceRequestSigner
    {
        public void Sign(HttpRequestMessage request, IWebServiceCredentials credentials)
        {
        }
    }
}
