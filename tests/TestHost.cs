using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.Bcg;
using Autodesk.Bcg.Net;
using Autodesk.C4R.Management.Client.Model;
using Autodesk.C4R.Management.Service;
using Unity;
using Xunit;

// MANAGEMENT_ENDPOINT is one setting for the whole process: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Autodesk.C4R.Management.Client.Tests
{
    /// <summary>
    /// A signer a host registers before the client application: counts the requests it is handed.
    /// </summary>
    internal sealed class CountingSigner : IWebServiceRequestSigner
    {
        /// <summary>
        /// A public field so that Interlocked.Increment can take it by ref; tests also reset it
        /// directly.
        /// </summary>
        public int Count;

        public void Sign(HttpRequestMessage request, IWebServiceCredentials credentials)
        {
            // Interlocked keeps the count exact if requests are signed on different threads.
            Interlocked.Increment(ref Count);
        }
    }

    /// <summary>
    /// Does a host's part: starts the stand-in service, points MANAGEMENT_ENDPOINT at it,
    /// initializes the client application in a new execution context and takes the client.
    /// </summary>
    internal sealed class TestHost : IAsyncDisposable
    {
        public const string AuthorizedUserId = "authorized-user";

        private ManagementService service;

        public IExecutionContext Context { get; } = new DefaultExecutionContext();

        public IManagementClient Client { get; private set; }

        public static async Task<TestHost> StartAsync(IWebServiceRequestSigner signer = null)
        {
            TestHost host = new TestHost { service = await ManagementService.StartAsync(AuthorizedUserId) };
            // Must come before Initialize so the client's config sees this host's port; each new
            // host overwrites the value left by the last one.
            Environment.SetEnvironmentVariable("MANAGEMENT_ENDPOINT", host.service.Endpoint.ToString());
            if (signer != null)
            {
                // Registered under the Constants.ManagementClientSigner name as an
                // IWebServiceRequestSigner, before Initialize, so the client application can find
                // it there; with no signer passed, nothing is registered.
                host.Context.Container.RegisterInstance(Constants.ManagementClientSigner, signer);
            }
            new ManagementClientApplication().Initialize(host.Context, new Dictionary<string, object>());
            host.Client = host.Context.GetManagementClient();
            return host;
        }

        public async Task<Project> AddProjectAsync(string name, ProjectVersion version = ProjectVersion.V1, params ExternalService[] services)
        {
            // With no services given, the params array is empty rather than null.
            Project project = new Project { Name = name, Version = version, ExternalServices = services };
            CreateProjectResponse response = await Client.AddProjectAsync(new CreateProjectRequest { Project = project });
            Assert.True(response.IsSuccessStatusCode);
            return response.Project;
        }

        public async Task<ModelInfo> PutModelAsync(Guid projectId, string name)
        {
            // These fixed values are the ones GetsAModel checks: "/" + name for LogicalPath and
            // the single user AuthorizedUserId.
            ModelInfo model = new ModelInfo { Id = Guid.NewGuid(), Name = name, LogicalPath = "/" + name, Users = new[] { AuthorizedUserId } };
            UpdateModelResponse response = await Client.UpdateModelAsync(new UpdateModelRequest { ProjectId = projectId, ModelInfo = model });
            Assert.True(response.IsSuccessStatusCode);
            return response.ModelInfo;
        }

        public ValueTask DisposeAsync()
        {
            // Stops this host's service; MANAGEMENT_ENDPOINT keeps pointing at it until the next
            // host sets its own.
            return service.DisposeAsync();
        }
    }
}
