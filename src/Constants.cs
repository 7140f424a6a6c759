/*
 * Holds the fixed strings the client uses: the names under which its config, credentials and
 * signer are registered in the Unity container, and the service name handed to the config. It also
 * holds the path segments and query keys used to build requests, and the external-service and
 * source values. ManagementClient compares a request's Source with SourceC4R to decide whether to
 * split a project lookup into batches by id.
 */
using Autodesk.Bcg.Net;

namespace Autodesk.C4R.Management.Client
{
    public static class Constants
    {
        public static readonly string ManagementClientConfig = "ManagementClientConfig";
        public static readonly string ManagementClientCredentials = "ManagementClientCredentials";
        public static readonly string ManagementClientSigner = "ManagementClientSigner";

        public static readonly string ManagementServiceName = "Management";

        public static readonly string ProjectsPathComponent = "projects";
        public static readonly string UsersPathComponent = "users";
        public static readonly string ModelsPathComponent = "models";

        public static readonly string DeletedModelsQueryComponent = "deletedModels";
        public static readonly string VersionFilterQueryComponent = "filter[version]";
        public static readonly string ExternalServiceQueryComponent = "externalService";
        public static readonly string SourceQueryComponent = "source";
        public static readonly string IdsQueryComponent = "ids";

        public static readonly string ExternalServiceA360 = "A360";
        public static readonly string ExternalServiceForgeDm = "ForgeDm";
        public static readonly string SourceC4R = "C4R";

    }
}
