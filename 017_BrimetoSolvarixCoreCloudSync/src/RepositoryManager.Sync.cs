using System;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;

namespace Brimeto.Solvarix.Core.Cloud.Sync
{
    public partial class RepositoryManager : IRepositoryManager
    {
        /// <summary>
        /// Synchronizes the local projects and the selected cloud service. A call during a logout
        /// does nothing; a call while a synchronization runs is followed up once that one ends.
        /// </summary>
        public async Task Sync()
        {
            if (LogoutRequested)
            {
                return;
            }
            if (SynchronizationActive)
            {
                SolvarixProjectsSynchronization -= OnSolvarixProjectsSynchronizationFinish;
                SolvarixProjectsSynchronization += OnSolvarixProjectsSynchronizationFinish;
                return;
            }
            await InitializeSynchronization();
        }

        /// <summary>
        /// The synchronization requested while another one ran; it starts after the finished run
        /// has reset its state.
        /// </summary>
        private async Task ExecuteSynchronizationFollowUp()
        {
            await Task.Yield();
            await Sync();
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
