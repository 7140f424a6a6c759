// Stand-in of Autodesk's Bcg framework (namespace Autodesk.Bcg.Net.Http): requests, responses, their marshallers
// and the REST client that sends them over HTTP, with only the members the Management client calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Threading;
using System.Threading.Tasks;

namespace Autodesk.Bcg.Net.Http
{
    public interface IRestServiceClient
    {
    }

    public interface IRequestMetadata
    {
        IList<string> PathComponents { get; }
        IDictionary<string, ISet<string>> Parameters { get; }
        HttpContent Content { get; set; }
        HttpMethod Method { get; set; }
    }

    public class RequestMetadata : IRequestMetadata
    {
        public IList<string> PathComponents { get; } = new List<string>();
        public IDictionary<string, ISet<string>> Parameters { get; } = new Dictionary<string, ISet<string>>();
        public HttpContent Content { get; set; }
        public HttpMethod Method { get; set; } = HttpMethod.Get;
    }

    public class RestServiceRequest
    {
        public RestServiceRequest() : this(false, false, TimeSpan.FromSeconds(100), false)
        {
        }

        // Only the timeout has behaviour in this stand-in.
        public RestServiceRequest(bool idempotent, bool readOnly, TimeSpan timeout, bool retryable)
        {
            Timeout = timeout;
        }

        public TimeSpan Timeout { get; }
    }

    public class RestServiceResponse
    {
        public HttpStatusCode StatusCode { get; set; }

        public bool IsSuccessStatusCode => (int)StatusCode >= 200 && (int)StatusCode <= 299;
    }

    public abstract class RestServiceRequestMarshaller<T> where T : RestServiceRequest
    {
        public MediaTypeFormatterCollection Formatters { get; } = new MediaTypeFormatterCollection();

        public virtual Task<IRequestMetadata> MarshalAsync(T input)
        {
            return Task.FromResult<IRequestMetadata>(new RequestMetadata());
        }
    }

    public abstract class RestServiceResponseMarshaller<T> where T : RestServiceResponse, new()
    {
        public async Task<T> MarshalAsync(HttpResponseMessage input)
        {
            T output = new T { StatusCode = input.StatusCode };
            if (output.IsSuccessStatusCode)
            {
                await MarshalAsync(output, input).ConfigureAwait(false);
            }
            return output;
        }

        protected abstract Task MarshalAsync(T output, HttpResponseMessage input);
    }

    public abstract class RestServiceClient : IRestServiceClient
    {
        private static readonly HttpClient Http = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        private readonly IWebServiceClientConfig config;
        private readonly IWebServiceCredentials credentials;

        protected RestServiceClient(IExecutionContext context, IWebServiceClientConfig config, IWebServiceCredentials credentials)
        {
            this.config = config;
            this.credentials = credentials;
        }

        protected IWebServiceRequestSigner DefaultSigner { get; set; }

        protected abstract Uri GetDefaultEndpoint();

        protected async Task<TResponse> InvokeAsync<TRequest, TResponse>(TRequest request,
            RestServiceRequestMarshaller<TRequest> requestMarshaller, RestServiceResponseMarshaller<TResponse> responseMarshaller,
            IWebServiceRequestSigner signer, CancellationToken token)
            where TRequest : RestServiceRequest where TResponse : RestServiceResponse, new()
        {
            IRequestMetadata metadata = await requestMarshaller.MarshalAsync(request).ConfigureAwait(false);

            UriBuilder uri = new UriBuilder(config.Endpoint ?? GetDefaultEndpoint());
            uri.Path = uri.Path.TrimEnd('/') + "/" + string.Join("/", metadata.PathComponents.Select(Uri.EscapeDataString));
            uri.Query = string.Join("&", metadata.Parameters.SelectMany(parameter => parameter.Value.Select(value =>
                Uri.EscapeDataString(parameter.Key) + "=" + Uri.EscapeDataString(value))));

            using (HttpRequestMessage message = new HttpRequestMessage(metadata.Method, uri.Uri) { Content = metadata.Content })
            using (CancellationTokenSource timeout = CancellationTokenSource.CreateLinkedTokenSource(token))
            {
                signer.Sign(message, credentials);
                timeout.CancelAfter(request.Timeout);
                using (HttpResponseMessage answer = await Http.SendAsync(message, timeout.Token).ConfigureAwait(false))
                {
                    return await responseMarshaller.MarshalAsync(answer).ConfigureAwait(false);
                }
            }
        }
    }
}
