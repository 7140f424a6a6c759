/*
 * Request to replace a model; the marshaller takes the model's Id from ModelInfo.
 */
using System;
using Autodesk.Bcg.Net.Http;

namespace Autodesk.C4R.Management.Client.Model
{
    public class UpdateModelRequest : RestServiceRequest
    {
        public Guid ProjectId { get; set; }
        public ModelInfo ModelInfo { get; set; }
    }
}
