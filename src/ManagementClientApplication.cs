/*
 * Registers the client's dependencies in the context's Unity container, each only when no
 * registration of that type and name exists yet, so anything registered earlier is kept. The
 * config, credentials and signer go under the names from Constants. The client itself is
 * registered unnamed as a singleton whose constructor gets the context plus those three named
 * registrations.
 */
using System.Collections.Generic;
using Autodesk.Bcg;
using Autodesk.Bcg.Net;
using Unity;
using Unity.Injection;
using Unity.Lifetime;

namespace Autodesk.C4R.Management.Client
{
    public class ManagementClientApplication : IApplication
    {
        public void Initialize(IExecutionContext context, IDictionary<string, object> properties)
        {
            IUnityContainer container = context.Container;

            if (!container.IsRegistered<IWebServiceClientConfig>(Constants.ManagementClientConfig))
            {
                // No lifetime manager is given here, so each resolution builds a new config from
                // the service name.
                container.RegisterType<IWebServiceClientConfig, WebServiceClientConfig>(Constants.ManagementClientConfig,
                new InjectionConstructor(Constants.ManagementServiceName));
            }

            if (!container.IsRegistered<IWebServiceCredentials>(Constants.ManagementClientCredentials))
            {
                // Credentials and signer default to null implementations, each held as one shared
                // instance per container.
                container.RegisterType<IWebServiceCredentials, NullCredentials>(Constants.ManagementClientCredentials,
                new ContainerControlledLifetimeManager());
            }

            if (!container.IsRegistered<IWebServiceRequestSigner>(Constants.ManagementClientSigner))
            {
                container.RegisterType<IWebServiceRequestSigner, NullRequestSigner>(Constants.ManagementClientSigner,
                new ContainerControlledLifetimeManager());
            }

            if (!container.IsRegistered<IManagementClient>())
            {
                container.RegisterType<IManagementClient, ManagementClient>(
                new ContainerControlledLifetimeManager(),
                new InjectionConstructor(context,
                                        new ResolvedParameter<IWebServiceClientConfig>(Constants.ManagementClientConfig),
                                        new ResolvedParameter<IWebServiceCredentials>(Constants.ManagementClientCredentials),
                                        new ResolvedParameter<IWebServiceRequestSigner>(Constants.ManagementClientSigner)));
            }
        }
    }
}
