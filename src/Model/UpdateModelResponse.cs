/*
 * Response carrying the ModelInfo returned after an update.
 */
using Autodesk.Bcg.Net.Http;

namespace Autodesk.C4R.Management.Client.Model
{
    public class UpdateModelResponse : RestServiceResponse
    {
        public ModelInfo ModelInfo;
    }
}
