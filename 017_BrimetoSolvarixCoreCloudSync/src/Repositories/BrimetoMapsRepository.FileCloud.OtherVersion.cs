using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Brimeto.Connect.Maps;
using Brimeto.Connect.Maps.Model;
using Brimeto.Identity.OAuth;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Model.Export;
using Brimeto.Solvarix.Core.Cloud.Sync.CloudServices;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using static Brimeto.Solvarix.Core.Model.Constants;
using Brimeto.Solvarix.Core.Utils.Enums;
using Brimeto.Solvarix.IDiagnostics;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public partial class BrimetoMapsRepository : IRepository
    {
        /// <summary>
        ///     Gets all the projects available in the given Connect Maps repository
        /// </summary>
        /// <returns>a collection containing all the projects</returns>
        private async Task<List<Tuple<IConnectMaps, ProjectItem, SpatialWorkSpaceItem>>> GetParsedProjectModels(
            Tuple<IConnectMaps, ProjectItem> connectProject)
        {
            var projectModels = new List<Tuple<IConnectMaps, ProjectItem, SpatialWorkSpaceItem>>();
            var projects = await connectProject.Item1.ListSpatialWorkSpacesWorkSpacesAsync(connectProject.Item2.Id);
            var spatialWorkSpaceItems = projects.ToList();

            foreach (var spatialWorkSpaceItem in spatialWorkSpaceItems)
            {
                projectModels.Add(
                    new Tuple<IConnectMaps, ProjectItem, SpatialWorkSpaceItem>(connectProject.Item1,
                        connectProject.Item2, spatialWorkSpaceItem));
            }

            return projectModels;
        }

        private async Task<List<SolvarixProjectModel>> GetParsedProjectModelsAsync(CancellationToken cancellationToken)
        {
            var projectModels = new List<SolvarixProjectModel>();

            // Fetches at most 50 pages of 10 workspaces, so no more than 500 are ever listed. The
            // loop stops early at the first page that comes back null or empty.
            for (var i = 0; i < 50; i++)
            {
                var spatialWorkSpaceItems = await FileCloudService.GetBrimetoMapsProjects(i, 10, cancellationToken).ConfigureAwait(false);
                if (spatialWorkSpaceItems != null && spatialWorkSpaceItems.Count > 0)
                {
                    // ConvertToSolvarixProjModel is called with one argument here, so this resolves
                    // to an overload that takes just the workspace item. Every conversion in a
                    // page runs at the same time, and the page is awaited as a whole.
                    var tasks = spatialWorkSpaceItems.Select(ConvertToSolvarixProjModel);
                    foreach (var s in await Task.WhenAll(tasks).ConfigureAwait(false))
                    {
                        // A conversion may yield null, and those items are dropped instead of
                        // being added as empty entries.
                        if (s != null)
                        { 
                            projectModels.Add(s);
                        }
                    }
                }
                else
                {
                    break;
                }
            }

            // Connect files are removed only at the end, so the 500-item cap counts them too. The
            // returned list can therefore be shorter than the number of workspaces fetched.
            return projectModels.Where(s => !s.IsBrimetoConnectFile).ToList();
        }

        private async Task<List<SolvarixProjectModel>> GetParsedProjectModelsAsync(CancellationToken cancellationToken, string text)
        {
            var projectModels = new List<SolvarixProjectModel>();

            // Uses the same paging limits as the unfiltered overload: 50 pages of 10, stopping at
            // the first empty page.
            for (var i = 0; i < 50; i++)
            {
                var spatialWorkSpaceItems = await FileCloudService.GetBrimetoMapsProjects(i, 10, cancellationToken).ConfigureAwait(false);
                if (spatialWorkSpaceItems != null && spatialWorkSpaceItems.Count > 0)
                {
                    var tasks = spatialWorkSpaceItems.Select(ConvertToSolvarixProjModel);
                    foreach (var solvarixProjectModel in await Task.WhenAll(tasks).ConfigureAwait(false))
                    {
                        if (solvarixProjectModel != null)
                        {
                            // The match is ordinal and case-sensitive, and it checks the project
                            // name only. An empty text matches every project. A null text throws
                            // ArgumentNullException, and so does a project whose Name is null.
                            // Unlike the unfiltered overload, Connect files are not removed here.
                            if (solvarixProjectModel.Name.Contains(text))
                        { 
                                projectModels.Add(solvarixProjectModel);
                            }
                        }
                    }
                }
                else
                {
                    break;
                }
            }

            return projectModels;
        }

        /// <summary>
        ///     Converting Project Model instance to Brimeto Pen Cloud instance
        /// </summary>
        /// <param name="connectMaps"></param>
        /// <param name="projectItem"></param>
        /// <param name="spatialWorkSpaceItem"></param>
        /// <returns></returns>
        private async Task<SolvarixProjectModel> ConvertToSolvarixProjModel(IConnectMaps connectMaps,
            ProjectItem projectItem, SpatialWorkSpaceItem spatialWorkSpaceItem)
        {
            var workSpel = spatialWorkSpaceItem;
            // An Unknown cloud type is only logged. The model is still built and carries Unknown
            // in CloudType.
            if (connectMaps.CloudType == CloudType.Unknown)
            {
                AppDebug.LogError("Setting Connect Cloud Type to Unknown");
            }

            // When LastModified is missing or can't be parsed, the time falls back to
            // DateTime.MinValue (0001-01-01) instead of failing the whole conversion.
            var timeStamp = new DateTime();
            if (!string.IsNullOrEmpty(workSpel.LastModified))
            {
                try
                {
                    // Convert.ToDateTime parses with the current culture, so the same string can
                    // give different dates, or fail, depending on the device locale.
                    timeStamp = Convert.ToDateTime(workSpel.LastModified);
                }
                catch
                {
                    timeStamp = new DateTime();
                }
            }

            return new SolvarixProjectModel
            {
                LastModificationTime = timeStamp,
                Name = spatialWorkSpaceItem.Name,
                ConnectApi = connectMaps,
                CloudType = connectMaps.CloudType,
                BrimetoMapsId = spatialWorkSpaceItem.Id,
                ProjectItem = projectItem,
                ProjectsApiUrl = connectMaps.EndPoint,
                SpatialWorkSpaceItem = spatialWorkSpaceItem,
            };
        }

        #region Public methods

        /// <summary>
        /// Logout of Brimeto Connect workspace
        /// </summary>
        /// <returns></returns>
        public async Task Logout()
        {
            try
            {
                // Any failure during logout is swallowed, so callers cannot tell whether the
                // remote session was ended.
                await FileCloudService.Logout();
            }
            catch
            {
            }
        }

        /// <summary>
        ///     Clean up the stored temporary files.
        ///     TC Projects doesn't store temporary files so it don't need to do anything
        /// </summary>
        public void CleanUpCache()
        {
        }

        /// <summary>
        /// clean up the tasks
        /// </summary>
        public void Destroy()
        {
        }

        /// <summary>
        ///     Creates a new solvarix project model in the cloud. We need to call another API to start editing
        /// </summary>
        /// <param name="solvarixProjectModel"></param>
        /// <param name="progressChanged"></param>
        /// <param name="createReport"></param>
        /// <returns></returns>
        public async Task<CreationStatus> CreateSolvarixProjectModel(SolvarixProjectModel solvarixProjectModel,
            Action<double> progressChanged, bool createReport, UploadOptionModel uploadOptionModel = null)
        {
            try
            {
                // A null project is rejected before any login setup or token
                // change. That guard keeps the shared login state untouched for invalid input.
                if (solvarixProjectModel == null)
                {
                    return CreationStatus.StatusNotReported;
                }

                // The login model is prepared and IgnoreBrideRo is set before the token is cleared.
                // These changes stay on the shared CloudLoginModel.Instance even when a later
                // check returns early.
                SetupCloudLoginModel();
                CloudLoginModel.Instance.IgnoreBrideRo = true;

                ClearToken();

                // This check comes after the token has already been cleared, so a missing
                // repository still leaves the token cleared.
                if (solvarixProjectModel.CloudRepository == null)
                {
                    return CreationStatus.StatusNotReported;
                }

                // When no options are passed, only CSV data is uploaded. The project file and
                // report are not uploaded, no licence is set, and the project's StartSolvarix flag
                // decides whether Solvarix starts afterwards.
                if (uploadOptionModel == null)
                {
                    uploadOptionModel = new UploadOptionModel
                    {
                        UploadCsvData = true,
                        StartSolvarixAfterUpload = solvarixProjectModel.StartSolvarix,
                        UploadSolvarix = false,
                        UploadReport = false,
                        BrimetoMapsLicense = null
                    };
                }

                // If CloudRepository is not a ProjectContainer, the cast passes null to
                // CreateProject.
                return await FileCloudService.CreateProject(solvarixProjectModel.CloudRepository as ProjectContainer,
                    uploadOptionModel, solvarixProjectModel.ProjectName, solvarixProjectModel.Name, progressChanged).ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                // Exceptions are logged and reported as StatusNotReported, the same result as
                // invalid input.
                AppDebug.LogError("BrimetoMapsRepository CreateSolvarixProjModel", exception);
            }

            return CreationStatus.StatusNotReported;
        }

        /// <summary>
        ///     This is for saving the file to cloud. The only case when you want to use this is when you use multi upload options
        /// </summary>
        /// <param name="solvarixProjectModel"></param>
        /// <param name="progressChanged"></param>
        /// <param name="createReport"></param>
        /// <returns></returns>
        public async Task<UploadStatus> SaveSolvarixProjectModel(SolvarixProjectModel solvarixProjectModel,
            Action<double> progressChanged, bool createReport)
        {
            SetupCloudLoginModel();
            CloudLoginModel.Instance.IgnoreBrideRo = true;

            var status = UploadStatus.NotPresentInCloud;

            // Without a ProjectItem nothing is uploaded and the token is kept, and the result is
            // NotPresentInCloud. The login model changes above still apply in that case. A null
            // solvarixProjectModel throws here because it is not checked.
            if (solvarixProjectModel.ProjectItem != null)
            {
                ClearToken();

                // If ProjectItem is not a ProjectContainer, the cast passes null to Synchronize.
                status = await FileCloudService.Synchronize(
                        solvarixProjectModel.ProjectItem as ProjectContainer, progressChanged).ConfigureAwait(false);
            }

            return status;
        }

        /// <summary>
        /// Downloads the template files of the project.
        /// </summary>
        /// <returns></returns>
        public async Task<bool> DownloadTemplateFiles(UploadOptionModel optionModel,
            Action<DialogType, string, int, int, double> progressCallback)
        {
            return await FileCloudService.GetCsvFiles(optionModel, progressCallback);
        }

        /// <summary>
        ///     Getting avaialble Brimeto Connect regions
        /// </summary>
        /// <returns></returns>
        public async Task<List<BrimetoConnectServerLocationOptionModel>> GetBrimetoConnectRegions()
        {
            return await FileCloudService.GetBrimetoConnectRegions();
        }

        /// <summary>
        /// Csv file types which are available to project. This is presented during upload
        /// </summary>
        /// <returns></returns>
        public async Task<List<ExportFileType>> GetUserCsvFileTypes(SolvarixProjectModel solvarixProjectModel, Action<double> progressCallback)
        {
            var list = new List<ExportFileType>();
            try
            {
                // Only projects with a ProjectContainer are checked; any other project gives an
                // empty list.
                if ((solvarixProjectModel as SolvarixProjectModel)?.ProjectContainer is ProjectContainer container)
                {
                    FileInfoModel? files = await FileCloudService.GetFileDetailsAsync(container, FolderNames.TemplateFolder);

                    // A missing template folder, or one with no files, results in an empty list
                    // rather than an error.
                    if (files?.Children == null || files.Value.Children.Count <= 0)
                    {
                        return list;
                    }

                    foreach (var fileInfoModel in files.Value.Children)
                    {
                        if (!string.IsNullOrEmpty(fileInfoModel.Name))
                        {
                            // Names are lower-cased before the substring match. The list gets at
                            // most one Csv entry, because the loop stops at the first match.
                            if (fileInfoModel.Name.ToLower().Contains(CloudFileNames.EditFileName))
                            {
                                list.Add(ExportFileType.Csv);
                                break;
                            }
                        }
                    }
                }

                return list;
            }
            catch (Exception exception)
            {
                AppDebug.LogError("BrimetoMapsRepository GetUserCsvFileTypes", exception);
            }

            return list;
        }
        #endregion Public methods

        #region Event invoke methods

        private void OnProjectDownloadStart(SolvarixProjectModel? solvarixProject)
        {
            if (solvarixProject == null)
            {
                return;
            }

            // The delegate is copied to a local first so that a subscriber removed on another
            // thread between the check and the call cannot cause a NullReferenceException. The
            // same pattern is used in the two methods below.
            var handler = ProjectDownloadStart;
            if (handler == null)
            {
                return;
            }

            // Subscribers get the project's Id and not the model itself. A null project raises no
            // event.
            handler(this, solvarixProject.Id);
        }

        private void OnProjectExportStart(SolvarixProjectModel? solvarixProject)
        {
            if (solvarixProject == null)
            {
                return;
            }

            var handler = ProjectExportStart;
            if (handler == null)
            {
                return;
            }

            handler(this, solvarixProject.Id);
        }

        private void OnProjectUploadStart(SolvarixProjectModel? solvarixProject)
        {
            if (solvarixProject == null)
            {
                return;
            }

            var handler = ProjectUploadStart;
            if (handler == null)
            {
                return;
            }

            handler(this, solvarixProject.Id);
        }

        #endregion Event invoke methods
    }
}
