/*
 * External service entry of a project: an id, a name and a free-form Data dictionary.
 */
using System.Collections.Generic;

namespace Autodesk.C4R.Management.Client.Model
{
    public class ExternalService
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public Dictionary<string, object> Data { get; set; }
    }
}
