using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Connect.Client.Models;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Enums;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Storage.Pdt11;
using Brimeto.Solvarix.unv;
using Brimeto.Solvarix.Storage;
using Brimeto.Connect.Client;
using Brimeto.Connect;
using Brimeto.Connect.Data;
using Brimeto.Connect.Data.Sync;

using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;
using Brimeto.Solvarix.Core.Cloud.Sync.Processor;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    /// <summary>
    /// Implementation of IRepository
    /// </summary>
    public sealed partial class BrimetoConnectRepository : IRepository
    {
        #region CreateBrimetoConnectProject

        /// <summary>
        /// Create Project from Temaplte
        /// </summary>
        /// <param name="brimetoConnectServerLocationOptionModel"></param>
        /// <param name="brimetoConnectLicenseOptionModel"></param>
        /// <returns></returns>
        public async Task<bool> CreateBrimetoConnectProject(BrimetoConnectServerLocationOptionModel brimetoConnectServerLocationOptionModel, BrimetoConnectLicenseOptionModel brimetoConnectLicenseOptionModel)
        {
            // Progress runs 0, 20, 40, 60, 100 over the steps below, and the same status object is
            // shared with the download path, which sets 90.
            SolvarixTaskStatus.Status = 0;
            SolvarixTaskStatus.SyncMessage = "Initializing project creation...";

            var client = BrimetoConnectClientProvider.GetBrimetoConnectClient(nq);
            using (CancellationTokenSource cancellationTokenSource = new CancellationTokenSource())
            {
                // A cached valid token skips the web sign-in, and any exception during sign-in
                // comes back as false, so a failed sign-in ends creation before any status beyond
                // 0 is shown.
                var clientConnected = await this.LoginWithWebView(client.Item1, default(CancellationToken));

                if (!clientConnected)
                    return false;
            }

            var currentUser = client.Item1?.CurrentUser;
            string projectDescription;
            string projectOwner;

            SolvarixTaskStatus.Status = 20;
            SolvarixTaskStatus.SyncMessage = "Getting project details...";

            // A project is created only when a license model with a non-blank name is given.
            // Otherwise ProjectGuid must already hold an existing project id, because the
            // resources step reads it directly.
            if ((brimetoConnectLicenseOptionModel != null) && (!string.IsNullOrWhiteSpace(brimetoConnectLicenseOptionModel.ProjectName)))
            {
                projectDescription = string.Empty;
                if (!string.IsNullOrEmpty(brimetoConnectLicenseOptionModel.ProjectDescription))
                    projectDescription = brimetoConnectLicenseOptionModel.ProjectDescription;

                // The signed-in user's name is the default owner, and a non-empty ProjectOwner on
                // the model replaces it.
                projectOwner = currentUser.Name;

                if (!string.IsNullOrEmpty(brimetoConnectLicenseOptionModel.ProjectOwner))
                    projectOwner = brimetoConnectLicenseOptionModel.ProjectOwner;

                // The same user id fills both AccountId and AccountUserId. The region fields are
                // fixed values, so every project created here gets the same location.
                var projectToCreate = new ProjectToCreate
                {
                    AccountId = currentUser.Id,
                    AccountUserId = currentUser.Id,
                    Name = brimetoConnectLicenseOptionModel.ProjectName,
                    OwnerName = projectOwner,
                    Description = projectDescription,
                    GeoLocation = new GeoLocation
                    {
                        Projection = FileSync.GenerateProjectionApiModel(nq).Projection,
                        Location = "Sweden central",
                        PrimaryRegion = "EU",
                        SecondaryStorageLocation = "Netherlands"
                    }
                };

                using (CancellationTokenSource cancellationTokenSource = new CancellationTokenSource())
                {
                    var createdProject = await client.Item1.CloudService.CreateProject(projectToCreate, default(CancellationToken));

                    if (createdProject == null)
                    {
                        nq.Error("BrimetoConnectProjectsInner::CreateFileSyncProject::CreateProject is failed.");
                        return false;
                    }

                    // Writing the new id back onto the caller's model lets the resources step
                    // below, and the caller afterwards, work with the created project.
                    brimetoConnectLicenseOptionModel.ProjectGuid = createdProject.Id;
                }
            }

            SolvarixTaskStatus.Status = 40;
            SolvarixTaskStatus.SyncMessage = "Getting resources...";

            using (CancellationTokenSource cancellationTokenSource = new CancellationTokenSource())
            {
                var resources = await client.Item1.CloudService.GetProjectResourcesLegacy(brimetoConnectLicenseOptionModel.ProjectGuid, default(CancellationToken));
                // An empty resource list ends creation with false. When there are several, the
                // last one is used as the copy target.
                if (resources.Count < 1)
                {
                    nq.Error("BrimetoConnectProjectsInner::CreateFileSyncProject::GetProjectResources is failed.");
                    return false;
                }

                var resource = resources.LastOrDefault();

                if (resource == null)
                {
                    nq.Error("BrimetoConnectProjectsInner::CreateFileSyncProject::GetProjectResources is failed.");
                    return false;
                }
                SolvarixTaskStatus.Status = 60;
                SolvarixTaskStatus.SyncMessage = "Copying template files...";

                var mg = BrimetoConnectClientProvider.GetManagerConfigurationService();
                var conf = mg.LoadConfiguration();
                // Any stored sync entry for the client's current project is removed and saved
                // before storage is created, so CreateStorage starts without that project's
                // earlier configuration.
                if (conf.FileSync.Projects != null && conf.FileSync.Projects.Any())
                {
                    if (conf.FileSync.Projects.Keys.Contains(client.Item1.Project.Id))
                    {
                        conf.FileSync.Projects.Remove(client.Item1.Project.Id);
                        mg.SaveConfiguration(conf, true);
                    }
                }
                var storage = await this.CreateStorage(client.Item1, client.Item1.Project);

                if (storage == null)
                {
                    // A missing storage aborts only when the template path equals the server
                    // location. In every other case the copy still runs without storage.
                    if (brimetoConnectServerLocationOptionModel.TemplateServerPath.Equals(BrimetoConnectApplication.ServerLocation, StringComparison.OrdinalIgnoreCase))
                        return false;
                }

                using (CancellationTokenSource copyCancellationTokenSource = new CancellationTokenSource())
                {
                    // Copies the single template path into the root folder of the chosen resource,
                    // so templates land at the top level of the project.
                    await client.Item1.CloudService.CopyFilesInProjects(new Projects
                    {
                        ParentFolderId = resource.RootFolderId,
                        Paths = new List<string>
                            {
                                brimetoConnectServerLocationOptionModel.TemplateServerPath
                            }
                    }, default(CancellationToken));
                }
            }

            SolvarixTaskStatus.Status = 100;
            SolvarixTaskStatus.SyncMessage = "";

            return true;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Login with WebView
        /// </summary>
        /// <param name="cancellationToken"></param>
        private async Task<bool> LoginWithWebView(BrimetoConnectClient tcClient, CancellationToken cancellationToken)
        {
            try
            {
                if (tcClient == null)
                    return false;

                // Returns true without a web sign-in when the current token is still valid. After
                // LoginWebView completes, true is returned without checking the token again.
                if (tcClient.IsTokenValid())
                    return true;

                await BrimetoConnectApplication.LoginWebView();

                return true;
            }
            catch (Exception ex)
            {
                nq.Error("BrimetoConnectRepository::LoginWithWebView::\r\nmessage = " + ex.Message + "\r\nstak trace = " + ex.StackTrace + "\r\n");
                return false;
            }
        }

        /// <summary>
        /// Login to Client
        /// </summary>
        /// <param name="brimetoConnectClient">BrimetoConnectClient</param>
        /// <param name="projectId">BrimetoConnectProject id</param>
        private async Task LoginToClient(BrimetoConnectClient brimetoConnectClient, string projectId)
        {
            // In test mode the last configured test user signs in with stored credentials. With no
            // test user, the method returns without signing in and without an error.
            if (no.SolvarixSettings.IsTest)
            {
                var configurationService = BrimetoConnectClientProvider.GetManagerConfigurationService();

                var configuration = configurationService.LoadConfiguration();

                SolvarixTestUser? solvarixTestUser = null;

                if (configuration != null && configuration.SolvarixTestUsers != null && configuration.SolvarixTestUsers.Any())
                    solvarixTestUser = configuration.SolvarixTestUsers.LastOrDefault<SolvarixTestUser>();

                if (solvarixTestUser == null)
                    return ;

                await brimetoConnectClient.Login(solvarixTestUser.Value.CloudLoginCredentials?.Login, solvarixTestUser.Value.CloudLoginCredentials?.Password);
            }
            else
            {
                // Outside test mode the sign-in is scoped to the given project id.
                ClientParameters parameters = new ClientParameters(no);
                parameters.ProjectId = projectId;

                await brimetoConnectClient.Login(parameters, default(CancellationToken));
            }
        }
        #endregion

        #region IRepository Method

        /// <summary>
        /// Download SelectedTemplate Files
        /// </summary>
        /// <param name="templateServerPath">templateServerPath</param>
        /// <param name="solvarixProjectsPath">solvarixProjectsPath</param>
        /// <param name="localPath">LocalPath</param>
        /// <param name="callback">progress callback to update on progress in syncing.</param>
        /// <returns></returns>
        private async Task<string?> DownloadSelectedTemplateFiles(string templateServerPath, string solvarixProjectsPath, string localPath, Action<string, int, int, double>? callback)
        {
            string? newFolderPath = null;

            string? templateName = Path.GetFileName(templateServerPath);

            var localProjectsDir = Path.Combine(localPath, $"Projects");

            // The whole Projects folder is deleted and rebuilt on each download, so earlier
            // downloaded projects and templates are lost.
            if (Directory.Exists(localProjectsDir))
                Directory.Delete(localProjectsDir, true);

            if (!Directory.Exists(localProjectsDir))
                Directory.CreateDirectory(localProjectsDir);

            var localSolvarixProjectsDir = Path.Combine(localProjectsDir, $"{solvarixProjectsPath}");

            if (!Directory.Exists(localSolvarixProjectsDir))
                Directory.CreateDirectory(localSolvarixProjectsDir);

            var localTemplateDir = Path.Combine(localProjectsDir, $"Template");

            // The Template folder is always freshly created here, so the ClearFolder branch runs
            // only if the directory still exists after Delete.
            if (Directory.Exists(localTemplateDir))
                Directory.Delete(localTemplateDir, true);

            if (!Directory.Exists(localTemplateDir))
                Directory.CreateDirectory(localTemplateDir);
            else
            {
                ProcessorStorageFileHandler.ClearFolder(localTemplateDir);
            }
            SolvarixTaskStatus.Status = 90;
            SolvarixTaskStatus.SyncMessage = "Downloading PDT file...";

            // The local pdt file takes the last segment of the server path as its name, for
            // example "Templates/Roads" gives "Roads.pdt".
            var pdt_localFilePath = Path.Combine(localTemplateDir, $"{templateName}.pdt");

            var ucosFilePath_serverPath = Path.Combine(templateServerPath, $"template.ucos");
            var ucosFilePath_localFilePath = Path.Combine(localTemplateDir, $"template.ucos");

            var client = BrimetoConnectClientProvider.GetBrimetoConnectClient(nq, null);
            using (CancellationTokenSource cancellationTokenSource = new CancellationTokenSource())
            {
                var clientConnected = await this.LoginWithWebView(client.Item1, default(CancellationToken));

                if (!clientConnected)
                    return null;

                // The web sign-in above only confirms a session. This call signs the client in for
                // the application's project before files are opened.
                await this.LoginToClient(client.Item1, BrimetoConnectApplication.ProjectId);
                var pdt_file = BrimetoConnectApplication.OpenFile(templateServerPath, templateName);

                using (System.IO.Stream pdt_localFilestream = new System.IO.FileStream(pdt_localFilePath, FileMode.Create))
                {
                    await pdt_file.CopyToAsync(pdt_localFilestream);

                    // Dispose the IStorage when you are done with it.
                    pdt_file.Dispose();
                }

                //ucos file

                try
                {
                    // The ucos file is optional. If it cannot be opened or copied, the failure is
                    // logged and the local path is blanked, so h receives an empty ucos path.
                    var ucos_file = BrimetoConnectApplication.OpenFile(ucosFilePath_serverPath, SolvaRixConstants.TemplateUcosFile);

                    using (System.IO.Stream ucos_localFilestream = new System.IO.FileStream(ucosFilePath_localFilePath, FileMode.Create))
                    {
                        await ucos_file.CopyToAsync(ucos_localFilestream);

                        // Dispose the IStorage when you are done with it.
                        ucos_file.Dispose();
                    }
                }
                catch (Exception e)
                {
                    nq.Error($"No ucos file on the server {ucosFilePath_serverPath}");
                    ucosFilePath_localFilePath =string.Empty;
                }
            }

            string? unvfilePaths = null;
            {
                var fileHandler = new OneFile(nq);

                // Splitting the pdt produces several files. Only a file whose extension is exactly
                // ".unv" (case-sensitive) is kept. If several match, the last one wins, and all
                // other outputs are deleted.
                var outputFile = fileHandler.One2Many(pdt_localFilePath ,SolvaRixConstants.Pdt11Extensions, Path.Combine(localTemplateDir), null);

                // No output from the split ends the download with null, leaving the downloaded pdt
                // file in place.
                if ((outputFile == null) || (outputFile.Count == 0))
                    return null;

                foreach (var unv in outputFile)
                {
                    var ext = Path.GetExtension(unv);

                    if (string.IsNullOrEmpty(ext))
                        ext = string.Empty;

                    if (ext.Equals($".unv"))
                        unvfilePaths = unv;
                    else
                    {
                        if (!string.IsNullOrEmpty(unv))
                            File.Delete(unv);
                    }
                }
            }
            if (!string.IsNullOrEmpty(unvfilePaths))
            {
                // h is called only when a .unv file was produced and still exists on disk.
                if (File.Exists(unvfilePaths))
                    await this.h(localTemplateDir, unvfilePaths, ucosFilePath_localFilePath);
            }

            // The downloaded pdt is deleted once conversion is done, so only the derived files
            // stay in the Template folder.
            if (!string.IsNullOrEmpty(pdt_localFilePath))
                File.Delete(pdt_localFilePath);


            return newFolderPath;
        }

        /// <summary>
        /// Clean Cache Folder Brimeto Connect Downloaded pbn Project folders
        /// </summary>
        public void CleanUpCache()
        {
            // Only subdirectories of the cache folder are deleted, and each one is deleted
            // recursively. Files sitting directly in the cache folder are kept.
            var dirs = Directory.GetDirectories(folderProvider.BrimetoConnectDir);

            for (int i = 0; i < dirs.Count(); i++)
            {
                Directory.Delete(dirs[i], true);
            }

            nt = false;
        }

        /// <summary>
        /// Create Solvarix Project
        /// </summary>
        /// <param name="solvarixProjectModel"></param>
        /// <param name="progressChanged"></param>
        /// <param name="createReport"></param>
        /// <param name="uploadOptionModel"></param>
        /// <returns></returns>
        public async Task<CreationStatus> CreateSolvarixProjectModel(SolvarixProjectModel solvarixProjectModel, Action<double>? progressChanged, bool createReport, UploadOptionModel? uploadOptionModel = null)
        {
            // update the status - progress on EditProjectSheet
            SolvarixTaskStatus.Status = 33;
            SolvarixTaskStatus.SyncMessage = "Creating Project...";

            string? PdtFileName__Path = null;
            // A GUID-named temp folder keeps concurrent or repeated runs from colliding. The
            // finally block deletes it on every exit path, including early returns and exceptions.
            var FoldNewName = Path.Combine(folderProvider.TempPath, Guid.NewGuid().ToString());


            // The status is already set to 33 before this check, so a missing pdt path leaves that
            // progress showing.
            if (string.IsNullOrEmpty(solvarixProjectModel.PdtFilePath))
                return CreationStatus.FailedProcessor;

            try
            {
                Directory.CreateDirectory(FoldNewName);
                // create multiple files from a pdt file
                var outputFile = new OneFile(nq).One2Many(solvarixProjectModel.PdtFilePath, SolvaRixConstants.Pdt11Extensions, FoldNewName, null);
                if ((outputFile == null) || (outputFile.Count == 0))
                    return CreationStatus.FailedProcessor;

                foreach (var file in outputFile)
                {
                    var ext = Path.GetExtension(file);
                    if (string.IsNullOrEmpty(ext))
                        ext = string.Empty;

                    // This comparison is exact-case ".PDN", while CreateTemplateUnv matches
                    // ".pdn". Which file is found depends on the casing One2Many produces.
                    if (ext.Equals($".PDN"))
                        PdtFileName__Path = file;
                    else
                    {
                        if (!string.IsNullOrEmpty(file))
                            File.Delete(file);
                    }
                }

                if (string.IsNullOrEmpty(PdtFileName__Path))
                    return CreationStatus.FailedProcessor;

                if (!System.IO.File.Exists(PdtFileName__Path))
                    return CreationStatus.FailedProcessor;

                // Deserialize data for UNV from PDN, and make an UNV file
                UNVPDTData? uNVPDTData = new UNVPDTData();
                // uNVPDTData is passed by ref and can come back null, which is checked only after
                // the comment default below is applied.
                no.DeserializeDataForUNV(PdtFileName__Path, ref uNVPDTData);

                // update the status - progress on EditProjectSheet
                SolvarixTaskStatus.Status = 66;

                // The default comment is written into the caller's model even if the run fails
                // afterwards.
                if (string.IsNullOrEmpty(solvarixProjectModel.SolvarixProjectLocalModel.Comment))
                    solvarixProjectModel.SolvarixProjectLocalModel.Comment = "auto generated from field";

                if (uNVPDTData == null)
                    return CreationStatus.FailedProcessor;

                // int.Parse throws on a non-numeric or null zone group or datum id. The finally
                // block still cleans up the temp folder, but the exception reaches the caller.
                var unv = new UnvReadWrite
                {
                    ZoneGroup = new csmZoneGroup
                    {
                        zoneGroupName = uNVPDTData.ZoneGroup,
                        zoneGroupSystemId = int.Parse(uNVPDTData.ZoneGroupID)
                    },
                    Zone = new csmZone
                    {
                        zoneName = uNVPDTData.Zone,
                        zoneSystemId = uNVPDTData.ZoneID
                    },
                    Datum = new csmDatum
                    {
                        datumName = uNVPDTData.Datum,
                        datumSystemId = int.Parse(uNVPDTData.DatumID)
                    },
                    TemplateName = uNVPDTData.TemplateName,
                    DescriptionComments = solvarixProjectModel.SolvarixProjectLocalModel.Comment
                };

                // A geoid is added only when both its name and its id are present. If either is
                // missing, the header has no geoid.
                if (!string.IsNullOrEmpty(uNVPDTData.Geoid))
                {
                    if (!string.IsNullOrEmpty(uNVPDTData.GeoidID))
                    {
                        unv.Geoid = new csmGeoid
                        {
                            geoidName = uNVPDTData.Geoid,
                            geoidSystemId = int.Parse(uNVPDTData.GeoidID),
                        };
                    }
                }

                // Making Unv parameters
                unv.SetHeaderParameter();

                //Makeing template unv file
                unv.WriteUnv(Path.Combine(folderProvider.MySolvarixDir, "$Template.unv"));

                progressChanged?.Invoke(0.9);

                // update the status - progress on EditProjectSheet
                SolvarixTaskStatus.SyncMessage = "Project Finalizing...";
                SolvarixTaskStatus.Status = 99;
            }
            finally
            {
                // The pdn file lives inside the temp folder, so this delete comes before the
                // recursive folder delete.
                if (!string.IsNullOrEmpty(PdtFileName__Path))
                    File.Delete(PdtFileName__Path);

                Directory.Delete(FoldNewName, true);
            }

            return CreationStatus.Successful;
        }

        /// <summary>
        /// Create the template unv file from the project's pdt file
        /// </summary>
        /// <param name="cloudModel"></param>
        /// <returns></returns>
        private bool CreateTemplateUnv(SolvarixProjectModel cloudModel)
        {
            string? PdtFileName__Path = null;
            var FoldNewName = Path.Combine(folderProvider.TempPath, Guid.NewGuid().ToString());


            try
            {
                Directory.CreateDirectory(FoldNewName);
                // create multiple files from a pdt file
                var outputFile = new OneFile(nq).One2Many(cloudModel.PdtFilePath, new List<string> { ".pdn" }, FoldNewName, null);
                if ((outputFile == null) || (outputFile.Count == 0))
                    return false;

                foreach (var file in outputFile)
                {
                    var ext = Path.GetExtension(file);
                    if (string.IsNullOrEmpty(ext))
                        ext = string.Empty;

                    if (ext.Equals($".pdn"))
                        PdtFileName__Path = file;
                    else
                    {
                        if (!string.IsNullOrEmpty(file))
                            File.Delete(file);
                    }
                }

                if (string.IsNullOrEmpty(PdtFileName__Path))
                    return false;

                if (!System.IO.File.Exists(PdtFileName__Path))
                    return false;

                // Deserialize data for UNV from PDN, and make an UNV file
                UNVPDTData? uNVPDTData = new UNVPDTData();
                // Deserialization fills uNVPDTData through ref. A null result returns false only
                // after the comment default has been set on the model.
                no.DeserializeDataForUNV(PdtFileName__Path, ref uNVPDTData);

                if (string.IsNullOrEmpty(cloudModel.SolvarixProjectLocalModel.Comment))
                    cloudModel.SolvarixProjectLocalModel.Comment = "auto generated from field";

                if (uNVPDTData == null)
                    return false;

                var unv = new UnvReadWrite
                {
                    ZoneGroup = new csmZoneGroup
                    {
                        zoneGroupName = uNVPDTData.ZoneGroup,
                        zoneGroupSystemId = int.Parse(uNVPDTData.ZoneGroupID)
                    },
                    Zone = new csmZone
                    {
                        zoneName = uNVPDTData.Zone,
                        zoneSystemId = uNVPDTData.ZoneID
                    },
                    Datum = new csmDatum
                    {
                        datumName = uNVPDTData.Datum,
                        datumSystemId = int.Parse(uNVPDTData.DatumID)
                    },
                    TemplateName = uNVPDTData.TemplateName,
                    DescriptionComments = cloudModel.SolvarixProjectLocalModel.Comment
                };

                if (!string.IsNullOrEmpty(uNVPDTData.Geoid))
                {
                    if (!string.IsNullOrEmpty(uNVPDTData.GeoidID))
                    {
                        unv.Geoid = new csmGeoid
                        {
                            geoidName = uNVPDTData.Geoid,
                            geoidSystemId = int.Parse(uNVPDTData.GeoidID),
                        };
                    }
                }

                // Making Unv parameters
                unv.SetHeaderParameter();

                //Makeing template unv file
                unv.WriteUnv(Path.Combine(folderProvider.MySolvarixDir, "$Template.unv"));
            }
            finally
            {
                if (!string.IsNullOrEmpty(PdtFileName__Path))
                    File.Delete(PdtFileName__Path);

                Directory.Delete(FoldNewName, true);
            }

            return true;
        }


        private async Task<IStorage?> CreateStorage(BrimetoConnectClient brimetoConnectClient, Project project )
        {
            // The storage service type is derived from the project itself, so storage creation
            // follows the project's type rather than a fixed service.
            var service = project.ToStorageServiceType();

            // A fresh token that is never cancelled means the storage call cannot be cancelled
            // from here.
            var storage =  await Storage.Create(brimetoConnectClient, service, new System.Threading.CancellationToken());

            return storage;
        }
        #endregion

    }
}
