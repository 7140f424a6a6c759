/*
 * Implements IManagementClient on top of RestServiceClient. Each public method pairs a request
 * with its own request and response marshallers, then hands both to InvokeAsync along with the
 * stored signer and the token. Project listing is the one method with extra logic: when the source
 * is C4R and ids are given, it splits the ids into batches that keep the query short. It sends the
 * batches concurrently and folds the answers into one response. The signer is set once in the
 * constructor and shared by every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.Bcg;
using Autodesk.Bcg.Net;
using Autodesk.Bcg.Net.Http;
using Autodesk.C4R.Management.Client.Model;
using Autodesk.C4R.Management.Client.Model.Marshal;

namespace Autodesk.C4R.Management.Client
{
    internal class ManagementClient : RestServiceClient, IManagementClient
    {
        public ManagementClient(IExecutionContext context, IWebServiceClientConfig config, IWebServiceCredentials credentials, IWebServiceRequestSigner signer) : base(context,config,credentials)
        {
            // Kept for every InvokeAsync call below; the base constructor receives only the
            // context, config and credentials.
            DefaultSigner = signer;
        }

        public async Task<CreateProjectResponse> AddProjectAsync(CreateProjectRequest request, CancellationToken token = new CancellationToken())
        {
            CreateProjectRequestMarshaller requestMarshaller = new CreateProjectRequestMarshaller();
            CreateProjectResponseMarshaller responseMarshaller = new CreateProjectResponseMarshaller();

            return await InvokeAsync(request, requestMarshaller, responseMarshaller, DefaultSigner, token).ConfigureAwait(false);
        }

        public async Task<GetAllProjectsResponse> GetAllProjectsAsync(GetAllProjectsRequest request, CancellationToken token = new CancellationToken())
        {
            GetAllProjectsRequestMarshaller requestMarshaller = new GetAllProjectsRequestMarshaller();
            GetAllProjectsResponseMarshaller responseMarshaller = new GetAllProjectsResponseMarshaller();

            // Any other source, or a null or empty id list, goes out as one request; only a C4R
            // source with at least one id takes the batching path.
            if (request.Source != Constants.SourceC4R || request.Ids == null || !request.Ids.Any())
            {
                return await InvokeAsync(request, requestMarshaller, responseMarshaller, DefaultSigner, token).ConfigureAwait(false);
            }

            return await GetAllProjectsWhenSourceIsC4RAsync(request, token).ConfigureAwait(false);
        }

        private async Task<GetAllProjectsResponse> GetAllProjectsWhenSourceIsC4RAsync(GetAllProjectsRequest request, CancellationToken token = new CancellationToken())
        {
            GetAllProjectsRequestMarshaller requestMarshaller = new GetAllProjectsRequestMarshaller();
            GetAllProjectsResponseMarshaller responseMarshaller = new GetAllProjectsResponseMarshaller();

            List<List<string>> projectIdLists = new List<List<string>>();

            //We can potentially make URL too long by explicitly specifying ids, so we must split into multiple queries.
            List<string> currentProjectIdList = new List<string>();
            // Starts at -1 because each id adds one separator character plus its escaped length,
            // and the first id has no separator before it. With 36-character ids the total after n
            // ids is 37n-1. So 48 ids give 1775, the 49th reaches 1812 and closes the batch, and
            // every batch then holds 48 such ids.
            int currentLength = -1;
            foreach (string projectId in request.Ids)
            {
                // Measured after escaping, since that is the length the id takes in the URL.
                int length = Uri.EscapeDataString(projectId).Length;
                currentLength += 1 + length;
                if (currentLength > 1800)
                {
                    projectIdLists.Add(currentProjectIdList);
                    currentProjectIdList = new List<string>();
                    // The id that overflowed opens the new batch, so the count restarts at its
                    // length with no separator.
                    currentLength = length;
                }

                currentProjectIdList.Add(projectId);
            }
            // Keeps the last batch, which has not reached the limit.
            if (currentProjectIdList.Count > 0)
            {
                projectIdLists.Add(currentProjectIdList);
            }

            if (projectIdLists.Count == 0)
            {
                // Thrown when the id list yields no batch at all.
                throw new ArgumentException("No ids in request.", "Ids");
            }

            // Sends all batches at once, and the results keep the order of projectIdLists. Each
            // copy carries the original filter, external service and source, so only the ids
            // differ.
            GetAllProjectsResponse[] results = await Task.WhenAll(projectIdLists.Select(projectIdList =>
            {
                var req = new GetAllProjectsRequest() { VersionFilter = request.VersionFilter, ExternalService = request.ExternalService, Source = request.Source, Ids = projectIdList };
                return InvokeAsync(req, requestMarshaller, responseMarshaller, DefaultSigner, token);
            })).ConfigureAwait(false);

            // The first response is the object returned, unless a batch fails.
            GetAllProjectsResponse firstResult = results.First();

            List<Project> combined = new List<Project>();
            foreach (var result in results)
            {
                if (result.IsSuccessStatusCode)
                {
                    combined.AddRange(result.Projects);
                }
                else
                {
                    // A failed response replaces the one returned, so the caller sees the last
                    // failure's status. Projects still holds what the successful batches found.
                    firstResult = result;
                }
            }
            // Overwrites the chosen response's Projects with the merged list from every successful
            // batch, in batch order.
            firstResult.Projects = combined;

            return firstResult;
        }

        public async Task<GetProjectResponse> GetProjectAsync(GetProjectRequest request, CancellationToken token = new CancellationToken())
        {
            GetProjectRequestMarshaller requestMarshaller = new GetProjectRequestMarshaller();
            GetProjectResponseMarshaller responseMarshaller = new GetProjectResponseMarshaller();

            return await InvokeAsync(request, requestMarshaller, responseMarshaller, DefaultSigner, token).ConfigureAwait(false);
        }

        public async Task<GetUserResponse> GetUserAsync(GetUserRequest request, CancellationToken token = new CancellationToken())
        {
            GetUserRequestMarshaller requestMarshaller = new GetUserRequestMarshaller();
            GetUserResponseMarshaller responseMarshaller = new GetUserResponseMarshaller();

            return await InvokeAsync(request, requestMarshaller, responseMarshaller, DefaultSigner, token).ConfigureAwait(false);
        }

        public async Task<GetAllModelsResponse> GetAllModelsAsync(GetAllModelsRequest request, CancellationToken token = new CancellationToken())
        {
            GetAllModelsRequestMarshaller requestMarshaller = new GetAllModelsRequestMarshaller();
            GetAllModelsResponseMarshaller responseMarshaller = new GetAllModelsResponseMarshaller();

            return await InvokeAsync(request, requestMarshaller, responseMarshaller, DefaultSigner, token).ConfigureAwait(false);
        }

        public async Task<GetModelResponse> GetModelAsync(GetModelRequest request, CancellationToken token = new CancellationToken())
        {
            GetModelRequestMarshaller requestMarshaller = new GetModelRequestMarshaller();
            GetModelResponseMarshaller responseMarshaller = new GetModelResponseMarshaller();

            return await InvokeAsync(request, requestMarshaller, responseMarshaller, DefaultSigner, token).ConfigureAwait(false);
        }

        public async Task<UpdateModelResponse> UpdateModelAsync(UpdateModelRequest request, CancellationToken token = new CancellationToken())
        {
            UpdateModelRequestMarshaller requestMarshaller = new UpdateModelRequestMarshaller();
            UpdateModelResponseMarshaller responseMarshaller = new UpdateModelResponseMarshaller();

            return await InvokeAsync(request, requestMarshaller, responseMarshaller, DefaultSigner, token).ConfigureAwait(false);
        }

        public async Task<DeleteModelResponse> DeleteModelAsync(DeleteModelRequest request, CancellationToken token = new CancellationToken())
        {
            DeleteModelRequestMarshaller requestMarshaller = new DeleteModelRequestMarshaller();
            DeleteModelResponseMarshaller responseMarshaller = new DeleteModelResponseMarshaller();

            return await InvokeAsync(request, requestMarshaller, responseMarshaller, DefaultSigner, token).ConfigureAwait(false);
        }

        /// <summary>
        /// Fixed default endpoint handed to the base client.
        /// </summary>
        protected override Uri GetDefaultEndpoint()
        {
            return new Uri("https://mgmt.service.example");
        }
    }
}
