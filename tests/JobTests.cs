using System;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.C4R.Management.Client.Model;
using Xunit;

namespace Autodesk.C4R.Management.Client.Tests
{
    /// <summary>
    /// One test a job, each through the client as a host takes it.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public async Task SetsUpOneClientKeepingTheHostsSigner()
        {
            CountingSigner signer = new CountingSigner();
            await using TestHost host = await TestHost.StartAsync(signer);

            // The context must hand back the very client instance the host took, not a new one per
            // call.
            Assert.Same(host.Client, host.Context.GetManagementClient());
            GetUserResponse response = await host.Client.GetUserAsync(new GetUserRequest { Id = TestHost.AuthorizedUserId });
            Assert.True(response.IsSuccessStatusCode);
            // One GetUser call should hand exactly one request to the registered signer, so a
            // count of 1 shows the client signs with the host's instance and not with a signer of
            // its own.
            Assert.Equal(1, signer.Count);
        }

        [Fact]
        public async Task AddsAProject()
        {
            await using TestHost host = await TestHost.StartAsync();

            Project added = await host.AddProjectAsync("Tower", ProjectVersion.V3);

            // The request carried no Id, so a non-empty Id here is the one the service assigned.
            Assert.NotEqual(Guid.Empty, added.Id);
            // Reading the project back checks what was stored, not just what the add call echoed.
            Project stored = (await host.Client.GetProjectAsync(new GetProjectRequest { Id = added.Id })).Project;
            Assert.Equal("Tower", stored.Name);
            Assert.Equal(ProjectVersion.V3, stored.Version);
        }

        [Fact]
        public async Task ListsProjects()
        {
            await using TestHost host = await TestHost.StartAsync();
            await host.AddProjectAsync("Tower");
            await host.AddProjectAsync("Bridge");

            GetAllProjectsResponse response = await host.Client.GetAllProjectsAsync(new GetAllProjectsRequest());

            Assert.True(response.IsSuccessStatusCode);
            // The service lists the values of a ConcurrentDictionary, whose order is not defined,
            // so the names are sorted before comparing.
            Assert.Equal(new[] { "Bridge", "Tower" }, response.Projects.Select(project => project.Name).OrderBy(name => name));
        }

        [Fact]
        public async Task GetsAProject()
        {
            await using TestHost host = await TestHost.StartAsync();
            // One A360 external service with Id "a1" is attached, to check that external services
            // survive the round trip.
            Project added = await host.AddProjectAsync("Tower", ProjectVersion.V2, new ExternalService { Id = "a1", Name = Constants.ExternalServiceA360 });

            GetProjectResponse response = await host.Client.GetProjectAsync(new GetProjectRequest { Id = added.Id });

            Assert.True(response.IsSuccessStatusCode);
            Assert.Equal(added.Id, response.Project.Id);
            Assert.Equal(ProjectVersion.V2, response.Project.Version);
            Assert.Equal("a1", response.Project.ExternalServices.Single().Id);
        }

        [Fact]
        public async Task GetsAUser()
        {
            await using TestHost host = await TestHost.StartAsync();

            // The host's service authorizes only AuthorizedUserId, so IsAuthorized must be true
            // for it.
            User authorized = (await host.Client.GetUserAsync(new GetUserRequest { Id = TestHost.AuthorizedUserId })).User;

            Assert.Equal(TestHost.AuthorizedUserId, authorized.Id);
            Assert.True(authorized.IsAuthorized);
        }

        [Fact]
        public async Task ListsAProjectsModels()
        {
            await using TestHost host = await TestHost.StartAsync();
            Project project = await host.AddProjectAsync("Tower");
            ModelInfo kept = await host.PutModelAsync(project.Id, "Structure");
            ModelInfo deleted = await host.PutModelAsync(project.Id, "Old");
            // The delete only marks "Old" with a DeletedTime; it stays stored for the listing that
            // includes deleted models.
            await host.Client.DeleteModelAsync(new DeleteModelRequest { ProjectId = project.Id, Id = deleted.Id });

            GetAllModelsResponse current = await host.Client.GetAllModelsAsync(new GetAllModelsRequest { ProjectId = project.Id });
            GetAllModelsResponse all = await host.Client.GetAllModelsAsync(
                new GetAllModelsRequest { ProjectId = project.Id, IncludeDeletedModels = true });

            // Without IncludeDeletedModels only the kept model is listed; with it, both come back.
            Assert.Equal(new[] { kept.Id }, current.Models.Select(model => model.Id));
            Assert.Equal(2, all.Models.Count());
        }

        [Fact]
        public async Task GetsAModel()
        {
            await using TestHost host = await TestHost.StartAsync();
            Project project = await host.AddProjectAsync("Tower");
            ModelInfo put = await host.PutModelAsync(project.Id, "Structure");

            GetModelResponse response = await host.Client.GetModelAsync(new GetModelRequest { ProjectId = project.Id, Id = put.Id });

            Assert.True(response.IsSuccessStatusCode);
            Assert.Equal("Structure", response.ModelInfo.Name);
            // PutModelAsync builds LogicalPath as "/" + name and Users as just AuthorizedUserId,
            // so "Structure" gives "/Structure" and one user.
            Assert.Equal("/Structure", response.ModelInfo.LogicalPath);
            Assert.Equal(new[] { TestHost.AuthorizedUserId }, response.ModelInfo.Users);
        }

        [Fact]
        public async Task UpdatesAModel()
        {
            await using TestHost host = await TestHost.StartAsync();
            Project project = await host.AddProjectAsync("Tower");
            ModelInfo model = await host.PutModelAsync(project.Id, "Structure");
            // The name is changed on the returned model, which keeps its Id, so the update
            // replaces the stored entry rather than adding a second model.
            model.Name = "Structure v2";

            UpdateModelResponse response = await host.Client.UpdateModelAsync(new UpdateModelRequest { ProjectId = project.Id, ModelInfo = model });

            Assert.True(response.IsSuccessStatusCode);
            Assert.Equal("Structure v2", response.ModelInfo.Name);
            // The model is read again to prove the new name was stored, not only returned.
            GetModelResponse stored = await host.Client.GetModelAsync(new GetModelRequest { ProjectId = project.Id, Id = model.Id });
            Assert.Equal("Structure v2", stored.ModelInfo.Name);
        }

        [Fact]
        public async Task DeletesAModel()
        {
            await using TestHost host = await TestHost.StartAsync();
            Project project = await host.AddProjectAsync("Tower");
            ModelInfo model = await host.PutModelAsync(project.Id, "Structure");

            DeleteModelResponse response = await host.Client.DeleteModelAsync(new DeleteModelRequest { ProjectId = project.Id, Id = model.Id });

            Assert.True(response.IsSuccessStatusCode);
            // A deleted model can still be fetched by id; only its DeletedTime is set.
            GetModelResponse stored = await host.Client.GetModelAsync(new GetModelRequest { ProjectId = project.Id, Id = model.Id });
            Assert.NotNull(stored.ModelInfo.DeletedTime);
        }
    }
}
