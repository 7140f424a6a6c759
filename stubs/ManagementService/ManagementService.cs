// Stand-in of the C4R Management REST service: an in-memory ASP.NET Core service on 127.0.0.1
// that the tests and the example start in their own process. Not the real service.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.C4R.Management.Client;
using Autodesk.C4R.Management.Client.Model;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace Autodesk.C4R.Management.Service
{
    public sealed class ManagementService : IAsyncDisposable
    {
        private static readonly string Projects = "/" + Constants.ProjectsPathComponent;
        private static readonly string Models = Projects + "/{projectId:guid}/" + Constants.ModelsPathComponent;

        private readonly ConcurrentDictionary<Guid, Project> projects = new ConcurrentDictionary<Guid, Project>();
        private readonly ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ModelInfo>> models =
            new ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ModelInfo>>();
        private readonly HashSet<string> authorizedUserIds;
        private readonly WebApplication app;

        private ManagementService(string[] authorizedUserIds)
        {
            this.authorizedUserIds = new HashSet<string>(authorizedUserIds);

            WebApplicationBuilder builder = WebApplication.CreateBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls("http://127.0.0.1:0");
            app = builder.Build();

            app.MapPost(Projects, (Project project) =>
            {
                if (project.Id == Guid.Empty)
                {
                    project.Id = Guid.NewGuid();
                }
                projects[project.Id] = project;
                models.TryAdd(project.Id, new ConcurrentDictionary<Guid, ModelInfo>());
                return project;
            });
            app.MapGet(Projects, (HttpRequest request) => FindProjects(request.Query));
            app.MapGet(Projects + "/{id:guid}", (Guid id) =>
                projects.TryGetValue(id, out Project project) ? Results.Ok(project) : Results.NotFound());
            app.MapGet("/" + Constants.UsersPathComponent + "/{id}", (string id) =>
                new User { Id = id, IsAuthorized = this.authorizedUserIds.Contains(id) });

            app.MapGet(Models, (Guid projectId, HttpRequest request) =>
            {
                bool withDeleted = request.Query[Constants.DeletedModelsQueryComponent] == "true";
                return models.TryGetValue(projectId, out var found)
                    ? Results.Ok(found.Values.Where(model => withDeleted || model.DeletedTime == null))
                    : Results.NotFound();
            });
            app.MapGet(Models + "/{id:guid}", (Guid projectId, Guid id) =>
                FindModel(projectId, id) is ModelInfo model ? Results.Ok(model) : Results.NotFound());
            app.MapPut(Models + "/{id:guid}", (Guid projectId, Guid id, ModelInfo model) =>
            {
                if (!models.TryGetValue(projectId, out var found))
                {
                    return Results.NotFound();
                }
                model.Id = id;
                found[id] = model;
                return Results.Ok(model);
            });
            app.MapDelete(Models + "/{id:guid}", (Guid projectId, Guid id) =>
            {
                if (!(FindModel(projectId, id) is ModelInfo model))
                {
                    return Results.NotFound();
                }
                model.DeletedTime = DateTime.UtcNow;
                return Results.Ok();
            });
        }

        /// <summary>
        /// The address the service is bound to.
        /// </summary>
        public Uri Endpoint => new Uri(app.Urls.First());

        /// <summary>
        /// Starts the service on 127.0.0.1 on a free port; the users with the given ids are authorized.
        /// </summary>
        public static async Task<ManagementService> StartAsync(params string[] authorizedUserIds)
        {
            ManagementService service = new ManagementService(authorizedUserIds);
            await service.app.StartAsync().ConfigureAwait(false);
            return service;
        }

        public ValueTask DisposeAsync()
        {
            return app.DisposeAsync();
        }

        private ModelInfo FindModel(Guid projectId, Guid id)
        {
            return models.TryGetValue(projectId, out var found) && found.TryGetValue(id, out ModelInfo model) ? model : null;
        }

        private IEnumerable<Project> FindProjects(IQueryCollection query)
        {
            IEnumerable<Project> found = projects.Values;

            string versions = query[Constants.VersionFilterQueryComponent];
            if (!string.IsNullOrEmpty(versions))
            {
                HashSet<ProjectVersion> wanted = new HashSet<ProjectVersion>(versions.Split(',').Select(Enum.Parse<ProjectVersion>));
                found = found.Where(project => wanted.Contains(project.Version));
            }

            string externalService = query[Constants.ExternalServiceQueryComponent];
            if (!string.IsNullOrEmpty(externalService))
            {
                found = found.Where(project => ServicesOf(project).Any(service => service.Name == externalService));
            }

            string ids = query[Constants.IdsQueryComponent];
            if (!string.IsNullOrEmpty(ids))
            {
                HashSet<string> wanted = new HashSet<string>(ids.Split(','));
                string source = query[Constants.SourceQueryComponent];
                found = string.IsNullOrEmpty(source) || source == Constants.SourceC4R
                    ? found.Where(project => wanted.Contains(project.Id.ToString()))
                    : found.Where(project => ServicesOf(project).Any(service => service.Name == source && wanted.Contains(service.Id)));
            }

            return found.ToList();
        }

        private static IEnumerable<ExternalService> ServicesOf(Project project)
        {
            return project.ExternalServices ?? Enumerable.Empty<ExternalService>();
        }
    }
}
