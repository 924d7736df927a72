/*
 * Manages cached projects for the repository manager, coordinating the local project repository
 * (solvarixRepository), the cloud repository and the SQLite project cache. Logout teardown ends
 * the cloud session, discards both repositories, resets shared state and rebuilds an empty cache.
 * Project creation goes either straight to local storage or to the cloud first and then locally.
 * Deletion, download and Brimeto Connect project creation act only on whichever repository is
 * present.
 */
using System;
using System.Threading.Tasks;
using Independentsoft.Webdav;
using Microsoft.Data.Sqlite;
using Newtonsoft.Json;
using Brimeto.Connect.Client.Common;
using Brimeto.Connect.Data;
using Brimeto.Connect.Maps;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Repositories;
using Brimeto.Solvarix.Core.Utils.Enums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics.Types;

namespace Brimeto.Solvarix.Core.Cloud.Sync
{
    /// <summary>
    /// Offline Cloud Repository Manager
    /// </summary>
    public partial class RepositoryManager : IRepositoryManager
    {
        /// <summary>
        /// Cloud logout runs before the repositories are destroyed, while the session still exists;
        /// if Logout throws, the exception escapes and none of the later reset steps run, including
        /// clearing LogoutRequested.
        /// </summary>
        private async Task ExecuteLocalTabletsOpsForFinish()
        {
            if (cloudRepository != null)
            {
                await cloudRepository.Logout();
            }
            DestroyCloudRepository();
            DestroyLocalRepository();
            // Resetting these fields leaves the manager uninitialized, with no cloud session and
            // no selected service model, so it must be set up again before use.
            Initialized = false;
            cloudRepository = null;
            cloudServiceProvider.SelectedServiceModel = null;
            try
            {
                // The cache is wiped and then its schema recreated so later cache use finds empty
                // tables; OnLoggingOut is raised only when both steps succeed.
                await ProjectCacheContext.ClearCache();
                await new ProjectCacheContext().Database.EnsureCreatedAsync();
                OnLoggingOut();
            }
            catch (SqliteException sqliteEx)
            {
                diagnostics.CommonDiagnostics(sqliteEx, "Failed on EnsureCreatedAsync");
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex, "Failed on ContinueLogout");
            }
            diagnostics.LaunchpadDiagnostics("[RepositoryManager]", "Logging out finished");
            // The flag is cleared even when the cache rebuild failed, since those errors are only
            // logged.
            LogoutRequested = false;
        }

        /// <summary>
        /// Save a new project in cache
        /// </summary>
        /// <param name="uploadOption"></param>
        /// <param name="progressCallback"></param>
        /// <returns></returns>
        public async Task<CreationStatus> CreateCachedProject(UploadOptionModel uploadOption, SolvarixProjectModel pmProject, Action<double> progressCallback = null, bool overwriteExisting = false)
        {
            // With no upload option the project is only saved locally; any exception becomes
            // FailedUnknown and is not logged.
            if(uploadOption == null)
            {
                try
                {
                    await solvarixRepository.CreateSolvarixProjectModel(pmProject, progressCallback, false);
                }
                catch
                {
                    return CreationStatus.FailedUnknown;
                }
                return CreationStatus.Successful;
            }
            else
            {
                CreationStatus status;
                try
                {
                    // Cloud upload comes first; only an exception is logged here, while a returned
                    // failure status is passed back unchanged below.
                    status = await cloudRepository.CreateSolvarixProjectModel(pmProject, progressCallback, overwriteExisting, uploadOptionModel: uploadOption);
                }
                catch (Exception ex)
                {
                    diagnostics.CommonDiagnostics(ex, $"Failed to upload project {pmProject.Name}");
                    return CreationStatus.FailedUnknown;
                }
                // Returning early on a failed upload means no local copy is saved for a project
                // the cloud rejected.
                if (status != CreationStatus.Successful)
                {
                    return status;
                }

                // The local save runs only when the project carries a local model, and exceptions
                // from it are not caught here.
                if (pmProject?.SolvarixProjectLocalModel != null)
                {
                    await solvarixRepository.SaveSolvarixProjectModel(pmProject, progressCallback, false);
                }
                return CreationStatus.Successful;
            }
        }

        /// <summary>
        /// Deletes a project from the cloud and local.
        /// </summary>
        /// <param name="deleteOption"></param>
        /// <param name="solvarixProject"></param>
        /// <returns></returns>
        public async Task DeleteSolvarixProjectModel(SolvarixProjectModel solvarixProject, DeleteProjectType deleteOption)
        {
            // Local deletion runs before cloud deletion; DeleteLocalAndCloud satisfies both
            // conditions, and each step is skipped when its repository is null.
            if ((deleteOption == DeleteProjectType.DeleteLocalAndCloud || deleteOption == DeleteProjectType.DeleteLocal)
                && solvarixRepository != null)
            {
                await solvarixRepository.DeleteSolvarixProjectModel(solvarixProject);
            }

            if ((deleteOption == DeleteProjectType.DeleteCloud || deleteOption == DeleteProjectType.DeleteLocalAndCloud)
                && cloudRepository != null)
            {
                await cloudRepository.DeleteSolvarixProjectModel(solvarixProject);
            }
        }

        /// <summary>
        /// Download a project model from online to local
        /// </summary>
        /// <param name="solvarixProject"></param>
        /// <param name="brimetoConnectProjectId"></param>
        /// <param name="solvarixProjectName"></param>
        /// <returns></returns>
        public async Task DownloadFromCloudToCached(SolvarixProjectModel solvarixProject, string brimetoConnectProjectId, string solvarixProjectName, Action<double> progressCallback = null)
        {
            // Without a cloud repository the download silently does nothing.
            if (cloudRepository != null)
            {
                await cloudRepository.DownloadFile(solvarixProject, brimetoConnectProjectId, solvarixProjectName, progressCallback);
            }
        }

        /// <summary>
        /// Create Brimeto Connect project
        /// </summary>
        /// <param name="connectServerLocationOption"></param>
        /// <param name="licenseOption"></param>
        /// <returns></returns>
        public async Task<bool> CreateBrimetoConnectProject(BrimetoConnectServerLocationOptionModel connectServerLocationOption, BrimetoConnectLicenseOptionModel licenseOption)
        {
            // False signals that no cloud session is available.
            if (cloudRepository == null)
            {
                return false;
            }
            return await cloudRepository.CreateBrimetoConnectProject(connectServerLocationOption, licenseOption);
        }
    }
}
