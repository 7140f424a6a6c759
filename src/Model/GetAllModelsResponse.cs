/*
 * Response whose Models field holds the ModelInfo entries returned by a model listing.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Formatting;
using Autodesk.Bcg.Net.Http;

namespace Autodesk.C4R.Management.Client.Model
{
    public class GetAllModelsResponse : RestServiceResponse
    {
        public IEnumerable<ModelInfo> Models;
    }
}
