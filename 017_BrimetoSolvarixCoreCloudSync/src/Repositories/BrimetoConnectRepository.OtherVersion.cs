// Members of BrimetoConnectRepository written for another version of the class (other SDK calls, models or services that exist
// nowhere); their jobs stand in the built pieces. Kept out of the build (see the csproj).
namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public partial class BrimetoConnectRepository
    {
        // from BrimetoConnectRepository.CreateProject.cs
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

        // from BrimetoConnectRepository.CreateProject.cs
        /// <summary>
        /// DownloadTemplateFiles
        /// </summary>
        /// <param name="optionModel"></param>
        /// <param name="progressCallback"></param>
        /// <returns></returns>
        public async Task<bool> DownloadTemplateFiles(UploadOptionModel optionModel, Action<DialogType, string, int, int, double> progressCallback)
        {
            Action<string, int, int, double> callback = null;

            if (optionModel != null)
            {
                // The callback is wrapped only when both the option model and progressCallback are
                // present. It reports every file as a Processing dialog labelled "Downloading
                // <name>".
                if (progressCallback != null)
                    callback = (fileName, totalFilesCount, downloadedCount, speed) => progressCallback(DialogType.Processing, $"Downloading {fileName}", totalFilesCount, downloadedCount, speed);
            }
            var newFolderPath = await this.DownloadSelectedTemplateFiles(optionModel.TemplateServerPath, optionModel.SolvarixProjectsServerPath, optionModel.LocalPath, callback);

            // Leftover .unv files are removed after every download attempt, whether it succeeded
            // or not.
            StorageFileHandler.RemoveFiles(no, ".unv");

            // Success is judged only by a non-empty folder path from the download.
            if (string.IsNullOrEmpty(newFolderPath))
                return await Task.FromResult(false);
            else
                return await Task.FromResult(true);
        }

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
        /// SaveSolvarixProjectModel
        /// </summary>
        /// <param name="updatedSolvarixProjectModel"></param>
        /// <param name="progressChanged"></param>
        /// <param name="createReport"></param>
        /// <returns></returns>
        public async Task<UploadStatus> SaveSolvarixProjectModel(SolvarixProjectModel updatedSolvarixProjectModel, Action<double> progressChanged, bool createReport)
        {
            var newFolderPath = Path.GetFileName(updatedSolvarixProjectModel.SolvarixProjectLocalModel.PenDatFilePath);

            return UploadStatus.Success;
        }

        // from BrimetoConnectRepository.CreateProject.cs
            // update the status - progress on EditProjectSheet
            SolvarixTaskStatus.Status = 33;
            SolvarixTaskStatus.SyncMessage = "Creating Project...";

            string? PdtFileName__Path = null;
            // A GUID-named temp folder keeps concurrent or repeated runs from colliding. The
            // finally block deletes it on every exit path, including early returns and exceptions.
            var FoldNewName = Path.Combine(np.TempPath, Guid.NewGuid().ToString());


            // The status is already set to 33 before this check, so a missing pdt path leaves that
            // progress showing.
        // from BrimetoConnectRepository.CreateProject.cs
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
                unv.WriteUnv(Path.Combine(np.MySolvarixDir, "$Template.unv"));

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
        // from BrimetoConnectRepository.CreateProject.cs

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
        // from BrimetoConnectRepository.cs
            // A full repository sync is triggered only when no LAST_SYNC entry exists yet, so
            // later calls return true without syncing.
            if (!Model.BrimetoConnect.TypesAndEnums.Extensions.HasEntry(this.CreateClient(), Tools.ConfigurationKeyEnum.LAST_SYNC)) await RepositoryManager.SyncNow(Repository.BrimetoConnect);
            return true;
        }

        public async Task<List<Core.Cloud.Model.UploadOptionModel>> GetUploadOptionModelList()
        {
            // Any failure is reported through OnException and the caller gets whatever was
            // collected up to that point, possibly an empty list.
            List<Core.Cloud.Model.UploadOptionModel> ugpLoads = new List<Core.Cloud.Model.UploadOptionModel>();
            try
            {
                BrimetoConnectClient client = await GetTCClient();
                if (client is null) return ugpLoads;
                foreach (Repositories.FileRepository fileRepository in Model.Repositories.FileRepositoryCollection.SelectItems(x => x.ToFileRepository(), x => x.RepositoryType == RepositoryType.SolvarixProject || x.RepositoryType == RepositoryType.SolvarixTemplate || x.RepositoryType == RepositoryType.SolvarixRestorePoint || x.RepositoryType == RepositoryType.WlmSession))
                {
                    // Only files that exist locally (positive LocalFileId) are candidates for
                    // upload.
                    foreach (Model.Repositories.File fileItem in fileRepository.FileCollection.Collection.Where(x => x.LocalFileId > 0))
                    {
                        // A file is skipped only when both dates exist and the last sync is at or
                        // after the last change, so a file with either date missing is always
                        // offered for upload.
                        if (fileItem.LastSync.HasValue && fileItem.LastModifiedDate.HasValue && fileItem.LastSync.Value >= fileItem.LastModifiedDate.Value) continue;
                        ugpLoads.Add(new Core.Cloud.Model.UploadOptionModel()
                        {
                            LocalFileId = fileItem.LocalFileId,
                            Name = fileItem.Name,
                            Description = $"{fileRepository.RepositoryType.ToString()} - {fileItem.Description}",
                            Size = fileItem.Size,
                            LastModifiedDate = fileItem.LastModifiedDate,
                            cloudExtensionMethods = this
                        });
                    }
                }

                if (RepositoryManager.See(RepositoryManager.GetKey(30), out WlmRepository wlmRepository))
                {
                    foreach (Model.Repositories.Project projectItem in wlmRepository.Collection.Collection)
                    {
                        foreach (Model.Repositories.FarmItem farmItem in projectItem.FarmItemCollection.Collection)
                        {
                            // Guards against a farm item whose session collection was never
                            // filled, which would otherwise throw inside the foreach.
                            if (farmItem.FarmItemSessionCollection.Collection is null) continue;
                            foreach (Model.Repositories.FarmItemSession farmItemSessionItem in farmItem.FarmItemSessionCollection.Collection)
                            {
                                // Sessions with a local id of zero or less are excluded, in the
                                // same way as files with a non-positive LocalFileId above.
                                if (farmItemSessionItem.LocalSessionId <= 0) continue;
                                // A session without a LastModified value is never skipped by this
                                // check, so it is always offered as long as it has a positive
                                // local id.
                                if (farmItemSessionItem.LastModified.HasValue && Dates.DateOperators.IsMoreRecent(farmItemSessionItem.LastModified.Value, farmItemSessionItem.LastSync)) continue;
                                ugpLoads.Add(new Core.Cloud.Model.UploadOptionModel()
                                {
                                    LocalFileId = farmItemSessionItem.LocalSessionId,
                                    Name = farmItemSessionItem.FileName,
                                    Description = $"{RepositoryType.WlmSession} - {farmItemSessionItem.Description}",
                                    Size = farmItemSessionItem.FileSize,
                                    LastModifiedDate = farmItemSessionItem.LastModified,
                                    cloudExtensionMethods = this
                                }
                                );
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                OnException(MD(1), ex);
            }
            return ugpLoads;
        // from BrimetoConnectRepository.cs
        /// <summary>
        /// Downloads the PDT file of the project into a temporary folder and unpacks it
        /// </summary>
        public async Task<Core.Cloud.Model.SolvarixProjectModel> DownloadPdtFile(Core.Cloud.Model.SolvarixProjectModel solvarixProjectModel, Action<double> progressCallback)
        {
            Core.Cloud.Model.SolvarixProjectModel result = null;
            try
            {
                BrimetoConnectClient client = await GetTCClient();
                if (client is null) return result;
                // The same folder is used for every project, so only one downloaded project is
                // kept on disk at a time.
                string tempDirectory = Path.Combine(Os.OperatingSystemOperators.LocalApplicationFolder, nameof(Core.Cloud.Sync), Repository.BrimetoConnect.ToString());
                // Every download starts from an empty folder, so files left over from an earlier
                // project cannot be picked up by the search below.
                if (Directory.Exists(tempDirectory)) Directory.Delete(tempDirectory, true);
                Directory.CreateDirectory(tempDirectory);
                string tempPdtFile = Path.Combine(tempDirectory, $"{solvarixProjectModel.NotNullOrEmpty()}{Core.Cloud.Sync.Constants.PdtZipExtension}");
                string fileId = solvarixProjectModel.FileId;
                await DownloadFile(solvarixProjectModel, fileId, tempPdtFile, progressCallback);
                string targetFolder = tempDirectory;
                // A random segment keeps each extracted PDT path unique, so a new download never
                // reuses the name of an earlier one.
                string unzippedPdtFilePath = Path.Combine(targetFolder, $"{solvarixProjectModel.NotNullOrEmpty()}_{Path.GetRandomFileName()}{Core.Cloud.Sync.Constants.PdtFileExtension}");
                ZipFile.ExtractToDirectory(tempPdtFile, tempDirectory);
                DirectoryInfo directory = new DirectoryInfo(tempDirectory);
                // If the archive holds several PDT files, the one with the newest write time is
                // used. When there is none, PdtAbsoluteFilePath keeps its previous value.
                FileInfo fileInfo = directory.GetFiles($"*{Core.Cloud.Sync.Constants.PdtFileExtension}").OrderByDescending(x => x.LastWriteTime).FirstOrDefault();
                if (fileInfo != null)
                {
                    this.MoveFile(fileInfo.FullName, unzippedPdtFilePath);
                    System.IO.File.Delete(tempPdtFile);
                    solvarixProjectModel.PdtAbsoluteFilePath = unzippedPdtFilePath;
                }
                // The planar map file is expected next to the archive, with the same base name as
                // the downloaded zip.
                string penpmFile = Path.ChangeExtension(tempPdtFile, Core.Cloud.Sync.Constants.PlanarMapFileExtension);
                if (System.IO.File.Exists(penpmFile))
                {
                    string unzippedSolvarixFilePath = Path.Combine(targetFolder, $"{solvarixProjectModel.NotNullOrEmpty()}_{Path.GetRandomFileName()}{Core.Cloud.Sync.Constants.PlanarMapFileExtension}");
                    this.MoveFile(penpmFile, unzippedSolvarixFilePath);
                    solvarixProjectModel.PenpmAbsoluteFilePath = unzippedSolvarixFilePath;
                    System.IO.File.Delete(penpmFile);
                }
                result = solvarixProjectModel;
            }
            catch(Exception ex)
            {
                OnException(MD(4), ex);
            }
            return result;
        }

        /// <summary>
        /// Downloads a file via GetDownloadUriAsync from BrimetoConnectClient to given path
        /// </summary>
        public async Task DownloadFile(Core.Cloud.Model.SolvarixProjectModel solvarixProjectModel, string fileId, string outputFile, Action<double> progressCallback)
        {
            try
            {
                string tempDirectory = Path.Combine(Os.OperatingSystemOperators.LocalApplicationFolder, nameof(Core.Cloud.Sync), Repository.BrimetoConnect.ToString());
                if (Directory.Exists(tempDirectory)) Directory.Delete(tempDirectory, true);
                Directory.CreateDirectory(tempDirectory);
                BrimetoConnectClient client = await GetTCClient();
                if (client is null) return;
                Data.Permission permission = Data.Permission.Read;
                Projects.ProjectCloudRepository project = await client.Projects.SelectProject(SolvarixIdsProvider.ProjectId, permission);
                FileVersionCloudRepository fileVersion = project.FileVersions;
                FileVersion[] fileVersionList = await fileVersion.GetVersionList(fileId);
                // The last entry of the version list is taken as the latest version of the file.
                FileBlob fileBlob = await fileVersion.GetVersion(fileId, fileVersionList.LastOrDefault().Version);
                Uri downLoadUri = await fileVersion.GetDownloadUriAsync(fileId, fileBlob.Id);
                HttpClient httpClient = new HttpClient();
                // ResponseHeadersRead lets the body be streamed straight to disk instead of being
                // buffered in memory first.
                HttpResponseMessage response = await httpClient.GetAsync(downLoadUri.AbsoluteUri, HttpCompletionOption.ResponseHeadersRead);
                using (Stream contentStram = await response.Content.ReadAsStreamAsync(),
                stream = new FileStream(outputFile, FileMode.Create, FileAccess.Write))
                {
                    await contentStram.CopyToAsync(stream);
                }
                // Progress is reported once, after the whole file has been written.
                progressCallback?.Invoke(Revealed.FiveSixths);
            }
            catch(Exception ex)
            {
                OnException(MD(2), ex);
            }
        }
        // from BrimetoConnectRepository.cs
        public async Task<List<Core.Cloud.Model.BrimetoConnectServerLocationOptionModel>> GetBrimetoConnectRegions()
        {
            List<Core.Cloud.Model.BrimetoConnectServerLocationOptionModel> collection = new List<Core.Cloud.Model.BrimetoConnectServerLocationOptionModel>();
            try
            {
                Brimeto.Identity.OAuth.RegionServerList regionServerList = await Brimeto.Identity.OAuth.RegionServerList.GetCurrentInformation();
                foreach (Model.BrimetoConnect.LocationEnum locationEnumItem in Enum.GetValues(typeof(Model.BrimetoConnect.LocationEnum)).Cast<Model.BrimetoConnect.LocationEnum>())
                {
                    // Each server location string is parsed case-insensitively into LocationEnum.
                    // An unrecognised name throws, which ends the loop in the catch block and
                    // returns the regions gathered so far.
                    Model.BrimetoConnect.RegionObject regionObjectItem = regionServerList.Locations.FirstOrDefault(x => (Model.BrimetoConnect.LocationEnum)Enum.Parse(typeof(Model.BrimetoConnect.LocationEnum), x.Location, true) == locationEnumItem);
                    if (regionObjectItem is null) continue;
                    // Only regions whose label matches one of the keywords are listed.
                    if (!regionObjectItem.LabelContainsAnyKeyword()) continue;
                    collection.Add(new Core.Cloud.Model.BrimetoConnectServerLocationOptionModel()
                    {
                        RegionObject = regionObjectItem,
                        BrimetoConnectManager = this
                    });                    
                }
                regionServerList.Dispose();
                // Regions are ordered by their display text before being returned.
                collection = collection.OrderByAsSet(x => x.ToString()).ToList();
            }
            catch(Exception ex)
            {
                Brimeto.Connect.Client.Exceptions.ApiRequestException apiException;
                apiException = ex as Brimeto.Connect.Client.Exceptions.ApiRequestException;
                // 999 marks a failure that carried no HTTP status, such as a parse or network
                // error.
                int httpCode = !(apiException is null) ? (int)apiException.StatusCode : 999;
                OnException(MD(29), ex, ((int)errorCodeList.BrimetoGetRegions).ToString(), httpCode.ToString());
            }
            return collection;
        }
        // from BrimetoConnectRepository.SynchronizedData.cs
        /// <summary>
        /// Method get Brimeto Connect licenses
        /// </summary>
        /// <returns>List of BrimetoConnectLicenseOptionModel</returns>
        public async Task<List<Cloud.BrimetoConnectLicenseOptionModel>> GetBrimetoConnectLicenses()
        {
            try
            {
                var licensesEnumeration = await this.connectClient.GetLicensesAsync();

                // Only licences whose IsActive flag is set are offered; an empty list means the
                // user holds no active licence, while null means the request failed.
                return licensesEnumeration.ToList().Where(x => x.IsActive).Select(x => new Cloud.BrimetoConnectLicenseOptionModel { BrimetoConnectLicense = x }).ToList();
            }
            catch (Exception ex)
            {
                this.diagnostics.LaunchpadDiagnostics(ex, "Error get Brimeto Connect licenses");
            }

            // Reached only after an exception was logged, so callers must tell null (failure)
            // apart from an empty list.
            return null;
        }

        /// <summary>
        /// Method get Brimeto Connect Project Locations
        /// </summary>
        /// <returns>List of BrimetoConnectServerLocationOptionModel</returns>
        public async Task<List<Cloud.BrimetoConnectServerLocationOptionModel>> GetBrimetoConnectProjectLocations()
        {
            try
            {
                var regions = await this.connectClient.GetRegionsAsync();

                // The region label becomes the display name, the region code the Region, and the
                // region's Name the ConnectBaseUrl; a null region result passes through as null.
                return regions?.Select(x => new Cloud.BrimetoConnectServerLocationOptionModel { BrimetoConnectServerLocation = 
                    new Cloud.BrimetoConnectServerLocation { Name = x.Label, Region = x.Code, ConnectBaseUrl = x.Name } }).ToList();
            }
            catch (Exception ex)
            {
                this.diagnostics.LaunchpadDiagnostics(ex, "Error get Brimeto Connect licenses");
            }

            return null;
        }

    }
}
