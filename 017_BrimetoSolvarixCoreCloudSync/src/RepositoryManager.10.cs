using System;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;

namespace Brimeto.Solvarix.Core.Cloud.Sync
{
    public partial class RepositoryManager : IRepositoryManager
    {
        /// <summary>
        /// Synchronizes the local projects and the selected cloud service. A call while a
        /// synchronization or a logout is running does nothing.
        /// </summary>
        public async Task Sync()
        {
            if (SynchronizationActive || LogoutRequested)
            {
                return;
            }
            await InitializeSynchronization();
        }

        /// <summary>
        /// Saves a changed project locally and, unless localOnly, to the cloud.
        /// </summary>
        public Task UpdateSolvarixProjectModel(SolvarixProjectModel solvarixProjectModel, Action<double> progressCallback, bool createReport, bool localOnly)
        {
            return UpdateProject(solvarixProjectModel, localOnly, progressCallback, createReport);
        }
    }
}
