namespace Autodesk.C4R.Management.Client
{
    using System.Threading.Tasks;
    using Autodesk.Bcg.Net.Http;
    using Autodesk.C4R.Management.Client.Model;
    using System.Threading;

    /// <summary>
    /// Management service client interface.
    /// </summary>
    public interface IManagementClient : IRestServiceClient
    {
        /// <summary>
        /// Adds a project.
        /// </summary>
        /// <returns>Request task.</returns>
        Task<CreateProjectResponse> AddProjectAsync(CreateProjectRequest request, CancellationToken token=default(CancellationToken));

        /// <summary>
        /// Gets all projects.
        /// </summary>
        /// <returns>Request task.</returns>
        Task<GetAllProjectsResponse> GetAllProjectsAsync(GetAllProjectsRequest request, CancellationToken token=default(CancellationToken));

        /// <summary>
        /// Gets project with the specified id.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>Request task.</returns>
        Task<GetProjectResponse> GetProjectAsync(GetProjectRequest request, CancellationToken token=default(CancellationToken));

        /// <summary>
        /// Gets user.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>Request task.</returns>
        Task<GetUserResponse> GetUserAsync(GetUserRequest request, CancellationToken token=default(CancellationToken));

        /// <summary>
        /// Gets all models in the project.
        /// </summary>
        /// <returns>Request task result as a list models.</returns>
        Task<GetAllModelsResponse> GetAllModelsAsync(
            GetAllModelsRequest request, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets model from the project.
        /// </summary>
        /// <returns>Request task result containing model info.</returns>
        Task<GetModelResponse> GetModelAsync(
            GetModelRequest request, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Updates the model in the project.
        /// </summary>
        /// <returns>Request task result containing update response.</returns>
        Task<UpdateModelResponse> UpdateModelAsync(
            UpdateModelRequest request, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Deletes the specified model in a project.
        /// </summary>
        /// <returns>Request task result containing delete response.</returns>
        Task<DeleteModelResponse> DeleteModelAsync(
            DeleteModelRequest request, CancellationToken token = default(CancellationToken));
    }
}
