using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Brimeto.Identity.OAuth;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Model.Export;
using Brimeto.Solvarix.Core.Cloud.Sync.CloudServices;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Processor;
using Brimeto.Solvarix.Core.Cloud.Sync.Repositories;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Core.Utils.Enums;

namespace Brimeto.Solvarix.Core.Cloud.Sync
{
    /// <summary>
    /// Repository Manager class. Used to manage the communication with the Solvarix Cloud Server
    /// </summary>
    public partial class RepositoryManager : IRepositoryManager
    {
        #region Public methods

        /// <summary>
        /// Creates a new Prject using the Backend and the Brimeto COnnect service 
        /// </summary>
        /// <param name="solvarixProjectModel"></param>
        /// <param name="progressCallback"></param>
        /// <returns></returns>
        public async Task<CreationStatus> CreateSolvarixProjectModel(SolvarixProjectModel solvarixProjectModel, Action<double> progressCallback,bool createReport,UploadOptionModel uploadOptionModel=null)
        {
            // The optional uploadOptionModel defaults to null and is passed on unchanged. Any
            // handling of a missing value is left to the shared repository. The project goes into
            // the local cache; with a cloud service it is uploaded too, its cloud record joining
            // that cache entry, and the device's record takes that copy's time, as an update's upload does.
            var status = await solvarixRepository.CreateSolvarixProjectModel(solvarixProjectModel, progressCallback, createReport, uploadOptionModel);
            if (cloudRepository == null)
            {
                return status;
            }
            status = await cloudRepository.CreateSolvarixProjectModel(solvarixProjectModel, progressCallback, createReport, uploadOptionModel);
            if (status == CreationStatus.Successful)
            {
                await solvarixRepository.SaveSolvarixProjectModel(solvarixProjectModel, progressCallback, false);
            }
            return status;
        }

        /// <summary>
        /// Downloads the Brimeto Connect TRex files if existing
        /// MUST BE CALLED AFTER CREATING OR LOADING THE PROJECT, TOR BE LOCATED ON THE RIGHT PATH
        /// </summary>
        /// <param name="uploadOptionModel"></param>
        /// <param name="progressCallback"></param>
        public async Task<bool> DownloadTemplateFiles(UploadOptionModel uploadOptionModel, Action<DialogType, string, int, int, double> progressCallback)
        {
            // This must run only after the project is created or loaded, because the shared
            // repository resolves the target folder from the current project. Calling it earlier
            // would place the files in the wrong path.
            return await cloudRepository.DownloadTemplateFiles(uploadOptionModel, progressCallback);
        }

        /// <summary>
        /// Downloads a file from the Brimeto Connect VDC
        /// </summary>
        /// <param name="solvarixProjectModel">Project detail</param>
        /// <param name="fileId">the file to download</param>
        /// <param name="outputFile">the full path of the destination file</param>
        /// <returns></returns>
        public Task DownloadFile(SolvarixProjectModel solvarixProjectModel, string fileId,string outputFile, Action<double> progressCallback)
        {
            // Unlike the methods above, this one returns the repository task directly rather than
            // awaiting it. Any exception therefore surfaces when the caller awaits the task, not
            // inside this method.
            return cloudRepository.DownloadFile(solvarixProjectModel, fileId, outputFile, progressCallback);
        }

        /// <summary>
        /// Clean up the cache
        /// </summary>
        /// <returns></returns>
        public Task CleanUpCache()
        {
            cloudRepository?.CleanUpCache();
            OnCleanUpCacheFinished(true);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Get the sync file info's from a project id guid.
        /// This guid was generated when the TC project has been created.
        /// </summary>
        /// <param name="guid">the guid</param>
        /// <returns></returns>
        public Task<SolvarixProjectModel> GetSolvarixProjectModel(Guid guid)
        {
            // The guid is the project id created together with the TC project. A guid from any
            // other source is not expected here.
            return GetSolvarixProjectModelAsync(guid);
        }

        /// <summary>
        /// Returns the cached Solvarix project list. 
        /// IMPORTANT: some files might be missing on the server. Calling "cloudRepository.SyncNow" will sync the cache properly.
        /// </summary>
        /// <returns></returns>
        public Task<List<SolvarixProjectModel>> GetSolvarixProjectCache()
        {
            // The list returned here is only the local cache, not a fresh server query. Entries
            // may point to files that no longer exist on the server until SyncNow has run.
            return GetAllSolvarixProjectCache();
        }

        #endregion


        #region Private methods

        /// <summary>
        /// Will clean up the cache. There is a change that no response is received. 
        /// That is way the list is updated inside the method, from the backend.
        /// </summary>
        /// <returns></returns>
        private Task EnsureCloudProjectCache()
        {
            // Despite the summary above, this method always forwards to SyncNow on the
            // cloud repository; it performs no local cleanup of its own. It sits in the private
            // region, so only other parts of this partial class can call it.
            return cloudRepository.SyncNow(System.Threading.CancellationToken.None);
        }


        #endregion
    }
}
