using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Connect.Data;
using Brimeto.Connect.Data.Models;
using Brimeto.Connect.Data.Sync;
using Brimeto.Connect.Client;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public sealed partial class BrimetoConnectRepository: IRepository
    {
        public async Task<CreationStatus> CreateProjectOnConnectAsync([MaybeNull] SolvarixProjectModel solvarixProjectModel, [MaybeNull] UploadOptionModel uploadOptionModel, [MaybeNull] Action<double> progressCallback = null, bool useExistingProjectOnConnect = false)
        {
            if (solvarixProjectModel is null || uploadOptionModel is null || string.IsNullOrEmpty(solvarixProjectModel.PdtFilePath) || string.IsNullOrEmpty(solvarixProjectModel.Name))
                return CreationStatus.FailedInvalidParameter;

            if (!TryValidateToken(solvarixProjectModel))
                return CreationStatus.FailedUnknown;

            // get storage
            var storage = TryGetBrimetoConnectDatabase(uploadOptionModel.Identifier);
            // The project is null when no storage was found; that is only checked further down,
            // after the download and folder steps.
            var project = storage?.Project.Get();
            if (Client is null)
                return CreationStatus.FailedInvalidParameter;

            var cancellationTokenSource = new System.Threading.CancellationTokenSource();
            // Stops with FailedUnknown when the download through Client does not succeed.
            if (!await SafeDownloadAsync(Client, cancellationTokenSource.Token))
                return CreationStatus.FailedUnknown;

            // create or find solvarix root folder
            var solvarixRootFolder =
                storage?.Files.FirstOrDefault(o => o.Name == "Solvarix");
            // A "Solvarix" root folder found in a deleted state is undeleted and reused rather than
            // duplicated; the tuple runs Undelete() and then yields the folder.
            solvarixRootFolder = 
                solvarixRootFolder is null ? storage?.Files.RootFolder?.AddFolder("Solvarix")
                : solvarixRootFolder.IsDeleted 
                    ? (solvarixRootFolder.Undelete(), solvarixRootFolder).Item2 
                    : solvarixRootFolder;
            
            // create solvarix project folder under solvarix root folder
            var solvarixProjectFolder = 
                solvarixRootFolder?.Children.FirstOrDefault(o => o.Name == solvarixProjectModel.Name && !o.IsDeleted);
            // The project folder is matched by the model's Name alone, so projects with the same
            // name share one folder.
            solvarixProjectFolder =
                solvarixProjectFolder is null ? solvarixRootFolder?.AddFolder(solvarixProjectModel.Name)
                : solvarixProjectFolder.IsDeleted 
                    ? (solvarixProjectFolder.Undelete(), solvarixProjectFolder).Item2 
                    : solvarixProjectFolder;

            // The template always comes from MySolvarixDir under the fixed name $Template.unv and
            // is only uploaded when the project folder lacks a live copy.
            var unvFilePath = Path.Combine(folderProvider.MySolvarixDir, "$Template.unv");
            // The folders above are already added before this check, so a missing or deleted
            // project can leave them in local storage.
            if (project is null || solvarixProjectFolder is null || project.IsDeleted)
                return CreationStatus.FailedInvalidParameter;

            // upload the template file if it is missing
            var unvFile = solvarixProjectFolder.Children.FirstOrDefault(o => o.Name == "$Template.unv" && !o.IsDeleted);
            if (unvFile is null || unvFile.IsDeleted)
            {
                // On a failed add, any live entry of the same name is deleted and the add is tried
                // once more; a second failure is not caught.
                try
                {
                    unvFile = await solvarixProjectFolder.AddFileAsync(unvFilePath);
                }
                catch (Exception e)
                {
                    diagnostics.LaunchpadDiagnostics(e, "AddFileAsync: unv");
                    unvFile = solvarixProjectFolder.Children.FirstOrDefault(o => o.Name == "$Template.unv" && !o.IsDeleted);
                    unvFile?.Delete();
                    unvFile = await solvarixProjectFolder.AddFileAsync(unvFilePath);
                    diagnostics.LaunchpadDiagnostics("Retry AddFileAsync: unv successful");
                }
            }

            // create or replace pdt file
            var pdtFile = solvarixProjectFolder.Children.FirstOrDefault(o => o.Name == Path.GetFileName(solvarixProjectModel.PdtFilePath));
            // Path.GetFileName reduces the path to its name, e.g. C:\data\plant.pdt to plant.pdt.
            // A live file of that name in the project folder counts as an already published
            // project.
            if (pdtFile is not null && !pdtFile.IsDeleted)
                return CreationStatus.FailedSolvarixProjectAlreadyExists;
            // create todo, checked before the data file is added, so a refusal leaves no data file
            // that a later attempt would take for a published project
            var todo = storage.Todos.FirstOrDefault(o => o.Title == solvarixProjectModel.Name);
            if (todo is not null && !todo.IsDeleted)
                return CreationStatus.FailedSolvarixProjectAlreadyExists;
            todo = new Todo { Title = solvarixProjectModel.Name, Text = "auto generated from field", Status = TodoStatus.RESOLVED.ToString() };
            var currentSubAccountId = Client?.CurrentUser?.UserId;
            // The owner is the person whose Identifier equals the signed-in user's UserId; without
            // one the method stops before adding the data file.
            if (storage?.Persons is null || string.IsNullOrEmpty(currentSubAccountId))
                return CreationStatus.FailedInvalidParameter;
            var person = storage.Persons.FirstOrDefault(o => o.Identifier == currentSubAccountId);
            if (person is null)
                return CreationStatus.FailedInvalidParameter;
            // Reached with pdtFile null or holding a deleted entry, in which case a fresh file is
            // added next to it.
            if (pdtFile is null || (pdtFile?.IsDeleted ?? false))
            {
                try
                {
                    pdtFile = await solvarixProjectFolder.AddFileAsync(solvarixProjectModel.PdtFilePath);
                }
                catch (Exception e)
                {
                    diagnostics.LaunchpadDiagnostics(e, "AddFileAsync: pdt");
                    pdtFile = solvarixProjectFolder.Children.FirstOrDefault(o => o.Name == Path.GetFileName(solvarixProjectModel.PdtFilePath) && !o.IsDeleted);
                    pdtFile?.Delete();
                    pdtFile = await solvarixProjectFolder.AddFileAsync(solvarixProjectModel.PdtFilePath);
                    diagnostics.LaunchpadDiagnostics("Retry AddFileAsync: pdt successful");  
                } 
            }
            // Copies the device's last-modified time onto the file when known, otherwise leaves
            // Modified as it is.
            if (solvarixProjectModel.SolvarixProjectLocalModel.LastModifiedOnDevice is not null)
                pdtFile.Modified = solvarixProjectModel.SolvarixProjectLocalModel.LastModifiedOnDevice.Value;

            todo.AssignedTo.Add(person);
            todo = storage.Todos.Insert(todo);
            long todoLocalId = todo.Id;
            storage.Attachments.Link(todo, pdtFile);
            try
            {
                var clientProject = new Brimeto.Connect.Client.Models.Project();
                clientProject.Identifier = project.Identifier;
                clientProject.Location = project.Location;
                var connectStorage = await Client.GetProjectClientAsync(clientProject);
                var remoteStorage = SyncClient.Create(connectStorage);
                await storage.Files.PushAsync(remoteStorage);
                await unvFile.PushAsync(remoteStorage);
                await pdtFile.PushAsync(remoteStorage, progressCallback);
                await ((IPushableRepository<Todo>)storage.Todos).PushAsync(remoteStorage);
            }
            catch (Exception e)
            {
                diagnostics.LaunchpadDiagnostics(e, "Error occured in CreateSolvarixProjectModel");
                return CreationStatus.FailedInvalidParameter;
            }
            todo = storage.Todos[todoLocalId];
            diagnostics.CommonEvent("CreateProjectOnConnect");
            await CreateCloudModel(project.Identifier, project.Name, todo.Identifier, todo.Title, pdtFile.Identifier, pdtFile.Name, pdtFile.ParentFolder?.Identifier, todo.Modified);

            if (useExistingProjectOnConnect)
            {
                // Fire-and-forget: the method returns without waiting, and the result and any
                // error of CheckTodoCountAsync are discarded.
                _ = Task.Run(() => { _ = CheckTodoCountAsync(); });
            }

            return CreationStatus.Successful;
        }
    }
}
