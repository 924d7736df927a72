/*
 * Declares the application-facing cloud surface: the current service and login models, the
 * ShareServices list, and state flags Initialized, CloudAvailable, SynchronizationActive and
 * LogoutRequested. Many methods share IRepository's names and signatures, but here Sync takes no
 * cancellation token and is stopped through CancelSynchronization, CleanUpCache returns a Task,
 * and deletion takes a DeleteProjectType. It adds cached project access by list or Guid. Events
 * report sync start and end, logout, cache cleanup completion, cloud mode changes and failures of
 * login during sync or of project updates, alongside the same Guid-based project events.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Model.Export;
using Brimeto.Solvarix.Core.Cloud.Sync.CloudServices;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;
using Brimeto.Solvarix.Core.Cloud.Sync.Repositories;
using Brimeto.Solvarix.Core.Utils.Enums;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Interfaces
{
    public interface IRepositoryManager
    {
        #region Properties

        CloudServiceModel ServiceModel { get; }
        CloudLoginModel LoginModel { get; }
        List<CloudServiceModel> ShareServices { get; }

        #endregion

        #region Events

        event EventHandler<bool> SolvarixProjectsSynchronization;
        event EventHandler<Guid> SolvarixProjectAddedGuid;
        event EventHandler<Guid> SolvarixProjectRemovedGuid;
        event EventHandler<Guid> SolvarixProjectUpdatedGuid;
        event EventHandler LoggingOut;
        event EventHandler<bool> CleanUpCacheFinished;
        event EventHandler CloudModeUpdated;
        event EventHandler<LoginResult> LoginOnSyncFailed;
        event EventHandler<UpdateResult> UpdateProjectFailed;

        #endregion

        #region Methods

        Task<bool> CreateBrimetoConnectProject(BrimetoConnectServerLocationOptionModel brimetoConnectServerLocationOptionModel, BrimetoConnectLicenseOptionModel brimetoConnectLicenseOptionModel);

        Task DownloadFile(SolvarixProjectModel solvarixProjectModel, string fileId, string outputFile, Action<double> progressCallback);

        /// <summary>
        /// Awaitable here, while IRepository.CleanUpCache is synchronous; completion is also
        /// signalled by CleanUpCacheFinished.
        /// </summary>
        Task CleanUpCache();

        Task<List<BrimetoConnectServerLocationOptionModel>> GetBrimetoConnectRegions();

        Task<List<BrimetoConnectLicenseOptionModel>> GetBrimetoConnectLicenses();

        Task<List<ExportFileType>> GetUserCsvFileTypes(SolvarixProjectModel solvarixProjectModel, Action<double> progressCallback);

        void CancelSynchronization();

        bool Initialized { get; }

        Task<LoginResult> VerifyLogin(CloudLoginModel cloudLoginModel);

        Task Logout();

        Task Sync();

        Task<List<SolvarixProjectModel>> GetSolvarixProjectCache();

        Task<bool> DownloadSolvarixProject(SolvarixProjectModel solvarixProjectModel, Action<double> progressCallback);

        Task<List<UploadOptionModel>> GetUploadOptionModelList();

        /// <summary>
        /// localOnly is passed through to the implementation; unlike SaveSolvarixProjectModel, this
        /// returns no UploadStatus, so failures come through UpdateProjectFailed.
        /// </summary>
        Task UpdateSolvarixProjectModel(SolvarixProjectModel solvarixProjectModel, Action<double> progressCallback, bool createReport, bool localOnly);

        Task<CreationStatus> CreateSolvarixProjectModel(SolvarixProjectModel solvarixProjectModel, Action<double> progressCallback, bool createReport, UploadOptionModel uploadOptionModel = null);

        Task DeleteSolvarixProjectModel(SolvarixProjectModel solvarixProjectModel, DeleteProjectType deleteProjectType);

        Task<bool> DownloadTemplateFiles(UploadOptionModel uploadOptionModel, Action<DialogType, string, int, int, double> progressCallback);

        Task<bool> DownloadUserCoordinateSystemFiles(UploadOptionModel uploadOptionViewModel, Action<DialogType, string, int, int, double> progressCallback);

        Task<SolvarixProjectModel> GetSolvarixProjectModel(Guid guid);

        CoordinateSystemDatabaseRepository CoordinateSystemDatabaseRepository { get; }

        bool CloudAvailable { get; }

        bool SynchronizationActive { get; }

        bool LogoutRequested { get; }

        #endregion
    }
}
