/*
 * Request for a list of projects, narrowed by version filter, external service, source and ids.
 * When Source equals C4R and Ids is non-empty, ManagementClient splits Ids across several copies
 * of this request.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Formatting;
using Autodesk.Bcg;
using Autodesk.Bcg.Net;
using Autodesk.Bcg.Net.Http;

namespace Autodesk.C4R.Management.Client.Model
{
    public class GetAllProjectsRequest : RestServiceRequest
    {
        public GetAllProjectsRequest() : base(true, true, TimeSpan.FromMinutes(1), true)
        {
        }

        public IEnumerable<ProjectVersion> VersionFilter { get; set; }
        public string ExternalService { get; set; }
        public string Source { get; set; }

        public IEnumerable<string> Ids { get; set; }

    }
}
