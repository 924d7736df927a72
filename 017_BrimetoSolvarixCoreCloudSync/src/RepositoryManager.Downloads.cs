/*
 * Downloads templates, user coordinate systems and projects from the cloud, and reads the local
 * project cache, as part of RepositoryManager. The two file downloads pass their arguments
 * straight to the cloud repository and report false when none is set. A project download first
 * fetches the PDT file through the cloud repository, then hands the returned model to the Solvarix
 * repository to build the local model. The cache read loads projects with their local and cloud
 * models, and on a SQLite error clears the cache and falls back to another lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Repositories;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Utils.Enums;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Cloud.Sync
{

    /// <summary>
    /// Cloud to Local repository class
    /// </summary>
    public partial class RepositoryManager : IRepositoryManager
    {
        #region UploadDownload

        /// <summary>
        /// Download templates
        /// </summary>
        /// <param name="uploadOption"></param>
        /// <param name="actionUpdateMessage"></param>
        /// <returns></returns>
        public async Task<bool> DownloadTemplateOptionFiles(UploadOptionModel uploadOption, Action<DialogType, string, int, int, double> actionUpdateMessage)
        {
            // Without a cloud repository nothing can be downloaded, so false is returned instead
            // of calling into it.
            if (cloudRepository == null)
            {
                return false;
            }

            return await cloudRepository.DownloadTemplateFiles(uploadOption, actionUpdateMessage);
        }


        /// <summary>
        /// Download all user coordinatesystems from the cloud
        /// </summary>
        /// <param name="uploadOption"></param>
        /// <param name="actionUpdateMessage"></param>
        /// <returns></returns>
        public async Task<bool> DownloadUserCoordinateSystemFiles(UploadOptionModel uploadOption, Action<DialogType, string, int, int, double> actionUpdateMessage)
        {
            if (cloudRepository == null)
            {
                return false;
            }

            return await cloudRepository.DownloadUserCoordinateSystemFiles(uploadOption, actionUpdateMessage);
        }


        /// <summary>
        /// Download solvarix project
        /// </summary>
        /// <param name="projectModel"></param>
        /// <param name="actionUpdateMessage"></param>
        public async Task<bool> DownloadSolvarixProject(SolvarixProjectModel projectModel, Action<double> actionUpdateMessage)
        {
            diagnostics.CommonDiagnostics($"Start DownloadSolvarixProject", DiagnosticsLevel.Debug);

            if (cloudRepository == null)
            {
                diagnostics.CommonDiagnostics($"Cloud repository is null", DiagnosticsLevel.Debug);
                // Besides the debug log, the user sees an error toast here; the later early exit
                // shows none.
                navigationManager.ShowToast("Cloud repository is null", ToastType.Error);
                return false;
            }

            diagnostics.CommonDiagnostics($"DownloadSolvarixProject: Cloud is there", DiagnosticsLevel.Debug);
            // The parameter is replaced by the model the cloud repository returns, so the checks
            // below look at that result, not the caller's object.
            projectModel = await this.cloudRepository.DownloadPdtFile(projectModel, actionUpdateMessage);

            // A null model or empty PdtFilePath means no file was downloaded; a missing Solvarix
            // repository also stops here, since the local model could not be created.
            if (projectModel == null || String.IsNullOrEmpty(projectModel.PdtFilePath) || solvarixRepository == null)
            {
                diagnostics.CommonDiagnostics($"projectModel or PdtFilePath is empty", DiagnosticsLevel.Debug);
                return false;
            }

            diagnostics.CommonDiagnostics($"DownloadSolvarixProject: start create local modell", DiagnosticsLevel.Debug);
            // The outcome of creating the local model is not checked, so true is returned once
            // this call completes.
            await this.solvarixRepository.CreateSolvarixProjectModel(projectModel, null, false, null);

            return true;
        }

        #endregion

        #region Get & Write local

        /// <summary>
        /// Get all solvarix project from cache
        /// </summary>
        /// <returns>List<SolvarixProjectModel or null></returns>
        public async Task<List<SolvarixProjectModel>> GetAllSolvarixProjectCache()
        {
            // The context is disposed asynchronously when the method exits, on the fallback path
            // too.
            await using var context = await ProjectCacheContext.GetProjectCacheAsync();

            // The query is deferred and does not touch the database until ToList runs inside the
            // try, which is why a SqliteException can be caught there.
            var projects = context.SolvarixProjectModels.Include(p => p.SolvarixProjectLocalModel).Include(p => p.SolvarixProjectCloudModel);
            
            try
            {
                return projects.ToList(); ;
            }
            catch (Microsoft.Data.Sqlite.SqliteException)
            {
                // After a SQLite failure the cache is cleared, and GetSolvarixProjectCache
                // supplies the result instead.
                await ProjectCacheContext.ClearCache();
                return await this.GetSolvarixProjectCache();
            }
        }

        #endregion
    }
}
