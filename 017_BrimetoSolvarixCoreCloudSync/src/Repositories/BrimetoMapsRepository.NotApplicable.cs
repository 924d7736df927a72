using System;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Utils.Enums;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public partial class BrimetoMapsRepository : IRepository
    {
        // Brimeto Maps has no Connect projects, user coordinate systems, project files or
        // workspace deletion: these return without touching the server, as GetBrimetoConnectLicenses does.
        // Workspaces are made in the maps service, and their templates come with the workspace
        // download (DownloadPdtFile), so creating a project and downloading templates do not apply.
        public virtual async Task<CreationStatus> CreateSolvarixProjectModel(SolvarixProjectModel solvarixProjectModel, Action<double> progressChanged, bool createReport, UploadOptionModel uploadOptionModel = null)
        {
            await Task.Delay(0);
            return CreationStatus.StatusNotReported;
        }

        public virtual async Task<bool> DownloadTemplateFiles(UploadOptionModel optionModel, Action<DialogType, string, int, int, double> progressCallback)
        {
            await Task.Delay(0);
            return false;
        }

        /// <summary>
        /// Maps projects keep no temporary files, so there is nothing to clean up or release.
        /// </summary>
        public void CleanUpCache()
        {
        }

        public void Destroy()
        {
        }

        public virtual async Task<bool> CreateBrimetoConnectProject(BrimetoConnectServerLocationOptionModel brimetoConnectServerLocationOptionModel, BrimetoConnectLicenseOptionModel brimetoConnectLicenseOptionModel)
        {
            await Task.Delay(0);
            return false;
        }

        public virtual async Task<bool> DownloadUserCoordinateSystemFiles(UploadOptionModel optionModel, Action<DialogType, string, int, int, double> progressCallback)
        {
            await Task.Delay(0);
            return false;
        }

        public virtual async Task DownloadFile(SolvarixProjectModel solvarixProjectModel, string fileId, string outputFile, Action<double> progressCallback)
        {
            await Task.Delay(0);
        }

        public virtual async Task DeleteSolvarixProjectModel(SolvarixProjectModel oldSolvarixProjectModel)
        {
            await Task.Delay(0);
        }
    }
}
