/*
 * User record with a string Id and an authorization flag.
 */
namespace Autodesk.C4R.Management.Client.Model
{
    public class User
    {
        public string Id { get; set; }
        public bool IsAuthorized { get; set; }
    }
}
