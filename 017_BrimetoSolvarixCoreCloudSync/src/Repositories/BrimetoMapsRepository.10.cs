using System;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Utils.Enums;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public partial class BrimetoMapsRepository : IRepository
    {
        // Brimeto Maps has no Connect projects, user coordinate systems, project files or
        // workspace deletion: these return without touching the server, as GetBrimetoConnectLicenses does.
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
