/*
 * Request for all models of one project, optionally including deleted ones. Its constructor passes
 * three true flags and a one-minute span to the base.
 */
using System;
using System.Net.Http;
using System.Net.Http.Formatting;
using Autodesk.Bcg;
using Autodesk.Bcg.Net;
using Autodesk.Bcg.Net.Http;

namespace Autodesk.C4R.Management.Client.Model
{
    public class GetAllModelsRequest : RestServiceRequest
    {
        public GetAllModelsRequest() : base(true, true, TimeSpan.FromMinutes(1), true)
        {
        }
        public Guid ProjectId { get; set; }

        public bool IncludeDeletedModels { get; set; }
    }
}
