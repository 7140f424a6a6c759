/*
 * Request naming the model to delete by its Id and by the Guid of the project that holds it.
 */
using System;
using System.Net.Http;
using System.Net.Http.Formatting;
using Autodesk.Bcg;
using Autodesk.Bcg.Net;
using Autodesk.Bcg.Net.Http;

namespace Autodesk.C4R.Management.Client.Model
{
    public class DeleteModelRequest : RestServiceRequest
    {
        public Guid ProjectId { get; set; }
        public Guid Id { get; set; }
    }
}
