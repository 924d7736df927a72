/*
 * Declares the operations one cloud repository offers: login and login verification, a cancellable
 * sync, logout, cache cleanup and teardown through Destroy. Projects are created, saved and
 * deleted as SolvarixProjectModel objects, with results given as CreationStatus or UploadStatus.
 * Downloads and uploads report progress through callbacks. Project additions, removals and updates
 * are announced by events that carry only the project's Guid, so listeners must look the project
 * up themselves.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Model.Export;
using Brimeto.Solvarix.Core.Cloud.Sync.CloudServices;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;
using Brimeto.Solvarix.Core.Utils.Enums;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Interfaces
{
    public interface IRepository
    {
        event EventHandler<Guid> SolvarixProjectAddedGuid;
        event EventHandler<Guid> SolvarixProjectRemovedGuid;
        event EventHandler<Guid> SolvarixProjectUpdatedGuid;

        Task<LoginResult> LoginAsync(CancellationToken cancellationToken);
        Task<LoginResult> VerifyLogin(CloudLoginModel cloudLoginModel);

        Task<bool> SyncNow(CancellationToken cancellationToken);

        Task Logout();

        void CleanUpCache();

        void Destroy();

        /// <summary>
        /// uploadOptionModel is optional and defaults to null; createReport is passed straight
        /// through to the implementation.
        /// </summary>
        Task<CreationStatus> CreateSolvarixProjectModel(SolvarixProjectModel solvarixProjectModel, Action<double> progressChanged, bool createReport, UploadOptionModel uploadOptionModel = null);

        Task<UploadStatus> SaveSolvarixProjectModel(SolvarixProjectModel solvarixProjectModel, Action<double> progressChanged, bool createReport);

        Task DeleteSolvarixProjectModel(SolvarixProjectModel oldSolvarixProjectModel);

        Task<List<UploadOptionModel>> GetUploadOptionModelList();

        Task<SolvarixProjectModel> DownloadPdtFile(SolvarixProjectModel solvarixProjectModel, Action<double> progressCallback);

        /// <summary>
        /// Unlike the Action&lt;double&gt; callbacks elsewhere, these template and
        /// coordinate-system downloads report through a five-argument callback carrying a
        /// DialogType.
        /// </summary>
        Task<bool> DownloadTemplateFiles(UploadOptionModel optionModel, Action<DialogType, string, int, int, double> progressCallback);

        Task<bool> DownloadUserCoordinateSystemFiles(UploadOptionModel optionModel, Action<DialogType, string, int, int, double> progressCallback);

        Task DownloadFile(SolvarixProjectModel solvarixProjectModel, string fileId, string outputFile, Action<double> progressCallback);

        Task<List<BrimetoConnectServerLocationOptionModel>> GetBrimetoConnectRegions();

        Task<List<BrimetoConnectLicenseOptionModel>> GetBrimetoConnectLicenses();

        Task<bool> CreateBrimetoConnectProject(BrimetoConnectServerLocationOptionModel brimetoConnectServerLocationOptionModel, BrimetoConnectLicenseOptionModel brimetoConnectLicenseOptionModel);

        Task<List<ExportFileType>> GetUserCsvFileTypes(SolvarixProjectModel solvarixProjectModel, Action<double> progressCallback);
    }
}
