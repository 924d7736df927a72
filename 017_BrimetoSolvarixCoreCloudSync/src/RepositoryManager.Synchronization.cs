/*
 * Runs one synchronization pass and handles logout for the repository manager.
 * InitializeSynchronization syncs the local repository first and stops there when there is no
 * internet access. Otherwise it logs in through InitializeSync if the manager is not yet
 * initialized, then syncs the cloud repository and checks the coordinate system database file.
 * InitializeSync replaces the cloud repository and moves the project event handlers from the old
 * instance to the new one. Logout either cancels a running pass and defers its follow-up to a
 * finish handler, or runs the follow-up at once, using the SynchronizationActive flag and the
 * cancellation token source shared with the pass.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;
using Brimeto.Solvarix.Core.Cloud.Sync.Repositories;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Core.Cloud.Sync
{
    public partial class RepositoryManager : IRepositoryManager
    {
        /// <summary>
        /// Reads the token from synchronizationCancellationTokenSource before the try block, so
        /// that source must be set before the call, or the method throws without resetting
        /// SynchronizationActive.
        /// </summary>
        private async Task InitializeSynchronization()
        {
            SynchronizationActive = true;
            var cancellationToken = this.synchronizationCancellationTokenSource.Token;
            try
            {
                this.diagnostics.LaunchpadDiagnostics("[RepositoryManager]", "Synchronizing...");
                if (this.solvarixRepository == null)
                {
                    CreateLocalRepository();
                }

                await this.solvarixRepository.SyncNow(cancellationToken);

                // The local sync above runs even offline, while login and cloud sync need internet
                // access, so the pass ends here with SynchronizationActive reset.
                if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                {
                    SynchronizationActive = false;
                    return;
                }

                // InitializeSync sets Initialized, so later passes skip login and reuse the
                // existing cloud repository.
                if (!Initialized)
                {
                    var loginResult = await InitializeSync(cancellationToken);
                    // Fires for any status other than LoginCanceled or Success; a cancelled login
                    // is not reported as a failure, nor is a null result (no stored login).
                    if (loginResult != null && loginResult.LoginStatus != LoginStatus.LoginCanceled && loginResult.LoginStatus != LoginStatus.LoginSuccessful)
                    {
                        OnLoginOnSyncFailed(loginResult);
                    }
                }

                // cloudRepository stays null when CreateRepository returns null for the cloud
                // mode, and then only local data is synced.
                if (this.cloudRepository != null)
                {
                    await this.cloudRepository.SyncNow(cancellationToken);
                }

                if (CoordinateSystemDatabaseRepository != null)
                {
                    await CoordinateSystemDatabaseRepository.CheckAndUpdateCoordinateSystemDatabaseFile(cancellationToken);
                }

                this.diagnostics.LaunchpadDiagnostics("[RepositoryManager]", "Sync finished");
            }
            catch (Exception ex)
            {
                // Any exception from the steps above is logged and not rethrown, so the resets
                // below still run after a failed step.
                this.diagnostics.CommonDiagnostics(ex, "Failed on Sync", Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel.Normal);
            }

            SynchronizationActive = false;

            // With the source cleared, a later Logout sees no pass to cancel and runs the local
            // follow-up directly.
            this.synchronizationCancellationTokenSource = null;
        }

        /// <summary>
        /// Returns LoginCanceled without touching the repositories when cancellation was already
        /// requested; otherwise it replaces the cloud repository and logs in, marking the manager
        /// Initialized whatever the login result is.
        /// </summary>
        public async Task<LoginResult> InitializeSync(CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                return new LoginResult { LoginStatus = LoginStatus.LoginCanceled };
            }

            if (cloudRepository != null)
            {
                // Handlers are detached from the old repository so its events no longer reach this
                // manager, and the project cache is cleared before the replacement is created.
                cloudRepository.SolvarixProjectAddedGuid -= OnSolvarixProjectAddedGuid;
                cloudRepository.SolvarixProjectRemovedGuid -= OnSolvarixProjectRemovedGuid;
                cloudRepository.SolvarixProjectUpdatedGuid -= OnSolvarixProjectUpdatedGuid;
                await ProjectCacheContext.ClearCache();
            }

            // The repository type follows the cloud mode in LoginModel.ServiceModel, and a null
            // result means no cloud.
            cloudRepository = CreateRepository(LoginModel.ServiceModel.CloudMode);
            if (cloudRepository != null)
            {
                cloudRepository.SolvarixProjectAddedGuid += OnSolvarixProjectAddedGuid;
                cloudRepository.SolvarixProjectRemovedGuid += OnSolvarixProjectRemovedGuid;
                cloudRepository.SolvarixProjectUpdatedGuid += OnSolvarixProjectUpdatedGuid;
                this.diagnostics.LaunchpadDiagnostics("[RepositoryManager]", $"Setting up \"{cloudRepository.GetType().Name}\"");
            }
            else
            {
                this.diagnostics.LaunchpadDiagnostics("[RepositoryManager]", "Setting CloudMode to \"No Cloud\"");
            }

            var result = await LoginAsync(cancellationToken);
            Initialized = true;
            return result;
        }

        #region Synchronization

        /// <summary>
        /// Called when SolvaRix projects synchronization has been completed.
        /// </summary>
        private async void OnSolvarixProjectsSynchronizationFinish(object? sender, bool finished)
        {
            // Detaches itself first, so each subscription handles one finish event; the follow-up
            // runs only when finished is false.
            SolvarixProjectsSynchronization -= OnSolvarixProjectsSynchronizationFinish;
            if (finished)
            {
                return;
            }
            await ExecuteSynchronizationFollowUp();
        }

        /// <summary>
        /// Called when SolvaRix projects synchronization has been completed after a logout request.
        /// </summary>
        private async void OnSolvarixSynchronizationFinishAfterLogout(object? sender, bool finished)
        {
            // Subscribed by Logout, it detaches itself so later passes do not repeat the logout
            // work, and runs the local follow-up only when finished is false.
            SolvarixProjectsSynchronization -= OnSolvarixSynchronizationFinishAfterLogout;
            if (finished)
            {
                return;
            }
            await ExecuteLocalTabletsOpsForFinish();
        }

        #endregion

        /// <summary>
        /// Used to cancel all outgoing requests and handle successful logout.
        /// </summary>
        /// <returns></returns>
        public async Task Logout()
        {
            this.diagnostics.LaunchpadDiagnostics("[RepositoryManager]", "Logging out...");
            LogoutRequested = true;

            //stop synchronization
            if (SynchronizationActive && synchronizationCancellationTokenSource != null)
            {
                //subscribe to the synch finish event after requesting cancellation
                SolvarixProjectsSynchronization += OnSolvarixSynchronizationFinishAfterLogout;
                // The handler is attached before Cancel, so it is already in place for any finish
                // event that follows the cancellation.
                synchronizationCancellationTokenSource.Cancel();
            }
            else
            {
                //just do what is needed afterwards the synch has finished
                await ExecuteLocalTabletsOpsForFinish();
            }
        }
    }
}
