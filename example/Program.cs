// The host's part, in one short program: it runs the client against the stand-ins in stubs/
// (the in-memory Management service on 127.0.0.1 and the Bcg framework stand-in).
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Bcg;
using Autodesk.C4R.Management.Client;
using Autodesk.C4R.Management.Client.Model;
using Autodesk.C4R.Management.Service;

// Starts the in-memory service with "jane" as its one authorized user id; await using disposes it,
// and with it the web app, when the program ends.
await using ManagementService service = await ManagementService.StartAsync("jane");
// Set before the client application is initialized: WebServiceClientConfig reads
// MANAGEMENT_ENDPOINT in its constructor, so a value set after the config is built would not be
// seen.
Environment.SetEnvironmentVariable("MANAGEMENT_ENDPOINT", service.Endpoint.ToString());

IExecutionContext context = new DefaultExecutionContext();
// Initialize must run on the context before GetManagementClient is asked for the client, the same
// order the test host keeps.
new ManagementClientApplication().Initialize(context, new Dictionary<string, object>());
IManagementClient client = context.GetManagementClient();

Project tower = (await client.AddProjectAsync(new CreateProjectRequest { Project = new Project { Name = "Tower", Version = ProjectVersion.V2 } })).Project;
Project bridge = (await client.AddProjectAsync(new CreateProjectRequest { Project = new Project { Name = "Bridge", Version = ProjectVersion.V3 } })).Project;
Console.WriteLine($"added projects: {tower.Name} {tower.Id}, {bridge.Name} {bridge.Id}");

// With no filter set, the answer holds every stored project, here Tower and Bridge, in no defined
// order.
GetAllProjectsResponse projects = await client.GetAllProjectsAsync(new GetAllProjectsRequest());
Console.WriteLine("projects: " + string.Join(", ", projects.Projects.Select(project => $"{project.Name} ({project.Version})")));

GetProjectResponse project = await client.GetProjectAsync(new GetProjectRequest { Id = tower.Id });
Console.WriteLine($"project {project.Project.Id}: {project.Project.Name} ({project.Project.Version})");

GetUserResponse user = await client.GetUserAsync(new GetUserRequest { Id = "jane" });
Console.WriteLine($"user {user.User.Id}: authorized {user.User.IsAuthorized}");

ModelInfo model = new ModelInfo { Id = Guid.NewGuid(), Name = "Structure", LogicalPath = "/Tower/Structure.rvt", LastUserEdited = "jane", LastTimeModified = DateTime.UtcNow };
UpdateModelResponse updated = await client.UpdateModelAsync(new UpdateModelRequest { ProjectId = tower.Id, ModelInfo = model });
Console.WriteLine($"updated model {updated.ModelInfo.Id}: {updated.ModelInfo.Name} at {updated.ModelInfo.LogicalPath}");

GetAllModelsResponse models = await client.GetAllModelsAsync(new GetAllModelsRequest { ProjectId = tower.Id });
Console.WriteLine("models: " + string.Join(", ", models.Models.Select(found => found.Name)));

GetModelResponse got = await client.GetModelAsync(new GetModelRequest { ProjectId = tower.Id, Id = model.Id });
Console.WriteLine($"model {got.ModelInfo.Id}: {got.ModelInfo.Name}, last edited by {got.ModelInfo.LastUserEdited}");

DeleteModelResponse deleted = await client.DeleteModelAsync(new DeleteModelRequest { ProjectId = tower.Id, Id = model.Id });
Console.WriteLine($"deleted model: success {deleted.IsSuccessStatusCode}");

// Deleted models are left out by default, so this prints 0.
models = await client.GetAllModelsAsync(new GetAllModelsRequest { ProjectId = tower.Id });
Console.WriteLine($"models without deleted: {models.Models.Count()}");
// With IncludeDeletedModels the deleted Structure model comes back, and its DeletedTime is printed
// in the universal sortable "u" format.
models = await client.GetAllModelsAsync(new GetAllModelsRequest { ProjectId = tower.Id, IncludeDeletedModels = true });
Console.WriteLine("models with deleted: " + string.Join(", ", models.Models.Select(found => $"{found.Name} deleted at {found.DeletedTime:u}")));
