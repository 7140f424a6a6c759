/*
 * Checks the rules the client's jobs depend on: argument checks that throw before any request goes
 * out, failure status answers that come back as responses rather than exceptions, project
 * filtering by version and by external service, and a long list of C4R ids sent as several
 * requests whose answers are merged. CountingSigner stands in for the wire here: every request
 * sent passes through the signer once, so its count tells how many requests were made.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.C4R.Management.Client.Model;
using Xunit;

namespace Autodesk.C4R.Management.Client.Tests
{
    /// <summary>
    /// The rules the jobs rest on: guards, failure answers, filters and the split of long id lists.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public async Task MissingArgumentsThrowBeforeAnyRequest()
        {
            CountingSigner signer = new CountingSigner();
            await using TestHost host = await TestHost.StartAsync(signer);
            IManagementClient client = host.Client;
            Guid id = Guid.NewGuid();

            // Each call lacks or blanks one required value: a null project, a project without a
            // name or without a version, an empty project id, a whitespace user id, a missing
            // project id, model id or model, an empty model, and a missing project id on delete.
            Func<Task>[] calls =
            {
                () => client.AddProjectAsync(new CreateProjectRequest()),
                () => client.AddProjectAsync(new CreateProjectRequest { Project = new Project { Version = ProjectVersion.V1 } }),
                () => client.AddProjectAsync(new CreateProjectRequest { Project = new Project { Name = "Tower" } }),
                () => client.GetProjectAsync(new GetProjectRequest()),
                () => client.GetUserAsync(new GetUserRequest { Id = " " }),
                () => client.GetAllModelsAsync(new GetAllModelsRequest()),
                () => client.GetModelAsync(new GetModelRequest { ProjectId = id }),
                () => client.UpdateModelAsync(new UpdateModelRequest { ProjectId = id }),
                () => client.UpdateModelAsync(new UpdateModelRequest { ProjectId = id, ModelInfo = new ModelInfo() }),
                () => client.DeleteModelAsync(new DeleteModelRequest { Id = id }),
            };
            foreach (Func<Task> call in calls)
            {
                // ThrowsAnyAsync also accepts derived types such as ArgumentNullException, so a
                // null check and an empty-value check both satisfy it.
                await Assert.ThrowsAnyAsync<ArgumentException>(call);
            }

            // A count of zero shows that none of the invalid calls got as far as sending a
            // request.
            Assert.Equal(0, signer.Count);
        }

        [Fact]
        public async Task AFailureAnswerIsReturnedNotThrown()
        {
            await using TestHost host = await TestHost.StartAsync();

            // A random id is not stored, so the service answers 404; the response marshaller reads
            // the body only for 2xx codes, which leaves Project null.
            GetProjectResponse response = await host.Client.GetProjectAsync(new GetProjectRequest { Id = Guid.NewGuid() });

            Assert.False(response.IsSuccessStatusCode);
            Assert.Null(response.Project);
        }

        [Fact]
        public async Task FiltersProjectsByVersionAndExternalService()
        {
            await using TestHost host = await TestHost.StartAsync();
            await host.AddProjectAsync("Tower", ProjectVersion.V1, new ExternalService { Id = "a1", Name = Constants.ExternalServiceA360 });
            await host.AddProjectAsync("Bridge", ProjectVersion.V2, new ExternalService { Id = "f1", Name = Constants.ExternalServiceForgeDm });
            await host.AddProjectAsync("Hall", ProjectVersion.V3);

            // The V2 and V3 filter yields Bridge and Hall; the A360 filter yields only Tower.
            Assert.Equal(new[] { "Bridge", "Hall" }, await NamesAsync(host, new GetAllProjectsRequest { VersionFilter = new[] { ProjectVersion.V2, ProjectVersion.V3 } }));
            Assert.Equal(new[] { "Tower" }, await NamesAsync(host, new GetAllProjectsRequest { ExternalService = Constants.ExternalServiceA360 }));
        }

        [Fact]
        public async Task SplitsManyC4RIdsIntoSeveralQueriesAndCombinesTheAnswers()
        {
            CountingSigner signer = new CountingSigner();
            await using TestHost host = await TestHost.StartAsync(signer);
            // Sixty wanted projects are interleaved with sixty others, 120 in all, so a correct
            // answer must leave half of them out.
            string[] wanted = new string[60];
            for (int i = 0; i < wanted.Length; i++)
            {
                wanted[i] = (await host.AddProjectAsync("Wanted " + i)).Id.ToString();
                await host.AddProjectAsync("Other " + i);
            }
            // Reset after setup so that only the requests made by the lookup below are counted.
            signer.Count = 0;

            GetAllProjectsResponse response = await host.Client.GetAllProjectsAsync(
                new GetAllProjectsRequest { Source = Constants.SourceC4R, Ids = wanted });

            Assert.True(response.IsSuccessStatusCode);
            // More than one signed request shows the 60 ids were split across several queries; the
            // size of each part is not checked here.
            Assert.True(signer.Count > 1);
            // The merged answer must hold exactly the 60 wanted ids, with no Other projects and no
            // duplicates; both sides are sorted because the order is not defined.
            Assert.Equal(wanted.OrderBy(id => id), response.Projects.Select(project => project.Id.ToString()).OrderBy(id => id));
        }

        private static async Task<string[]> NamesAsync(TestHost host, GetAllProjectsRequest request)
        {
            GetAllProjectsResponse response = await host.Client.GetAllProjectsAsync(request);
            Assert.True(response.IsSuccessStatusCode);
            // Sorted so the comparison does not depend on the service's order.
            return response.Projects.Select(project => project.Name).OrderBy(name => name).ToArray();
        }
    }
}
