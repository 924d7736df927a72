using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Connect.Client;
using Brimeto.Connect.Client.Models;
using Brimeto.Connect.Data;
using Brimeto.Connect.Data.Models;
using Brimeto.Connect.Data.Sync;
using Brimeto.Identity.OAuth;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Interfaces;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public sealed partial class BrimetoConnectRepository : IRepository
    {
        /// <summary>
        /// Returns whatever RetrieveNewRemoteProjects reports once the project and folder exist;
        /// any exception along the way yields false.
        /// </summary>
        public async Task<bool> CreateBrimetoConnectProject(BrimetoConnectServerLocationOptionModel serverLocationOption, BrimetoConnectLicenseOptionModel licenseOption)
        {
            bool created = false;

            // lets create the project 
            string serverLocation = "northAmerica";
            // Without an option or with an empty location, the project is created in
            // "northAmerica".
            if (serverLocationOption != null)
            {
                if (!string.IsNullOrEmpty(serverLocationOption.ServerLocation))
                    serverLocation = serverLocationOption.ServerLocation;
            }
            
            Brimeto.Connect.Client.Models.Project project = new Brimeto.Connect.Client.Models.Project{ Name="Solvarix projects", Description="automatic generated", Location= serverLocation};

            try
            {
                // finally save the license with the project
                Brimeto.Connect.Client.Models.Project updatedProject = project;
                var licenses = await Client.GetLicensesAsync();
                // A license matches only when both Uses and Expiry equal those of the chosen
                // option; if no license matches, License is left null and creation still goes
                // ahead.
                updatedProject.License = licenses.FirstOrDefault(x => ((x.Uses == licenseOption.BrimetoLicense.Uses) && (x.Expiry == licenseOption.BrimetoLicense.Expiry)));
                // From here on, project refers to the instance returned by the server rather than
                // the one built locally.
                project = await Client.CreateProjectAsync(project);

                IProjectClient tcClient = await Client.GetProjectClientAsync(project);
                // The "Solvarix" folder goes under the root folder of the project returned by the
                // server, since only that instance carries RootFolderIdentifier.
                await tcClient.Files.CreateFolderAsync(project.RootFolderIdentifier, "Solvarix", CancellationToken.None);

                // The token comes from a fresh source that nothing here cancels.
                CancellationTokenSource cts = new CancellationTokenSource();
                created = await this.RetrieveNewRemoteProjects(Client, cts.Token);
            }
            catch (Exception ex)
            {
                // A failure after CreateProjectAsync has succeeded still yields false, even though
                // the remote project already exists.
                diagnostics.LaunchpadDiagnostics(ex, "Error creating Brimeto Connect Project");
                created = false;
            }

            return created;
        }
        /// <summary>
        /// This method deletes a Brimeto Connect project with all dependend objects.
        /// This cannot be undone!!!
        /// </summary>
        public async Task DeleteSolvarixProjectModel(SolvarixProjectModel solvarixProject)
        {
            // Only Brimeto Connect cloud models are handled; a null project or another cloud model
            // type returns without doing anything.
            SolvarixProjectCloudModel projectCloudModel = solvarixProject?.SolvarixProjectCloudModel;
            // A null project or a missing cloud model also ends up null here.
            var tcProjectCloudModel = projectCloudModel as BrimetoConnectSolvarixProjectCloudModel;
            if (tcProjectCloudModel == null) 
                return;

            //get the storage
            var storage = TryGetBrimetoConnectDatabase(tcProjectCloudModel.BrimetoConnectProjectIdentifier);
            if (storage == null)
                return;

            // get project and all sub elements
            if (Client == null)
                return;

            var project = storage.Project.Get();
            // A project that the local storage already marks as deleted is left untouched.
            if ((project == null) || (project.IsDeleted))
                return;

            SyncClient syncClient = null;
            //bind to the storage

            try
            {
                // The project client is requested with only the stored identifier and location.
                var projectClient = await Client.GetProjectClientAsync(new Brimeto.Connect.Client.Models.Project { Identifier = project.Identifier, Location = project.Location });
                syncClient = SyncClient.Create(projectClient);
            }
            catch (Exception ex)
            {                    
                // If no sync client can be created, nothing is deleted locally and nothing is
                // pushed.
                diagnostics.LaunchpadDiagnostics(ex, "Error occured in DeleteSolvarixProjectModel");
                return;
            }

            //get the todofile and delete it
            if (syncClient == null)
                return;
            var todoFile = storage.Todos[tcProjectCloudModel.BrimetoConnectTodoIdentifier];
            if (todoFile != null)
            {
                if (!todoFile.IsDeleted)
                    storage.Todos.Delete(todoFile.Id);
            }
            await storage.Todos.PushAsync(syncClient);

            //get the exchangefile and delete it
            var exchangeFileCloudModel = storage.Files[tcProjectCloudModel.BrimetoConnectFileIdentifier];
            // The whole parent folder of the exchange file is deleted, not only the file itself.
            LocalFile parentFolder = exchangeFileCloudModel?.ParentFolder;
            if (parentFolder != null)
            {
                if (!parentFolder.IsDeleted)
                    parentFolder.Delete();
            }
            await storage.Files.PushAsync(syncClient);

            //save syncronization
            await RemoveCloudModel(project, todoFile, exchangeFileCloudModel);
        }

        /// <summary>
        /// Returns null when the project client or the storage cannot be created, so callers must
        /// check for null.
        /// </summary>
        public async Task<IStorage> CreateStorageAsync(Brimeto.Connect.Client.Models.Project project, BrimetoConnectClient client)
        {
            IStorage storage = null;
            // Each project gets its own storage folder named after its identifier under the
            // Brimeto Connect directory.
            string path = Path.Combine(folderProvider.BrimetoConnectDir, project.Identifier);

            diagnostics.LaunchpadDiagnostics("Creating new storage at '{0}'", path);

            try
            {
                var prjClient = await client.GetProjectClientAsync(project);
                storage = await Brimeto.Connect.Data.Sync.SyncClient.Create(prjClient).CreateStorageAsync(path);
            }
            catch (Exception ex)
            {
                diagnostics.LaunchpadDiagnostics(ex, "Error occured in CreateStorageAsync");
                storage = null;
            }
            return storage;
        }
    }
}
