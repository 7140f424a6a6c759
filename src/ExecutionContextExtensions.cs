/*
 * Fetches the IManagementClient from the context's Unity container, using the unnamed registration
 * that ManagementClientApplication adds when none exists.
 */
using Autodesk.Bcg;
using Unity;

namespace Autodesk.C4R.Management.Client
{
    public static class ExecutionContextExtensions
    {
        public static IManagementClient GetManagementClient(this IExecutionContext context)
        {
            IUnityContainer unityContainer = context.Container;
            return unityContainer.Resolve<IManagementClient>();
        }
    }
}
