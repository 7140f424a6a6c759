/*
 * Project record with a Guid id, a version, a name and the external services linked to it.
 */
using System;
using System.Collections.Generic;

namespace Autodesk.C4R.Management.Client.Model
{
    public class Project
    {
        public Guid Id { get; set; }
        public ProjectVersion Version { get; set; }
        public string Name { get; set; }
        public IEnumerable<ExternalService> ExternalServices { get; set; }
    }
}
