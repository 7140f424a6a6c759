/*
 * Response to a model deletion; it adds no fields to RestServiceResponse.
 */
using System.Net.Http;
using Autodesk.Bcg.Net.Http;

namespace Autodesk.C4R.Management.Client.Model
{
    public class DeleteModelResponse : RestServiceResponse
    {
    }
}
