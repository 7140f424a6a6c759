/*
 * Response holding the Project returned by a create-project call.
 */
using Autodesk.Bcg.Net.Http;

namespace Autodesk.C4R.Management.Client.Model
{
    public class CreateProjectResponse : RestServiceResponse
    {
        public Project Project;
    }
}
