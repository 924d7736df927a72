/*
 * Declares RepositoryManager's notifications (projects added, removed or updated by Guid,
 * synchronization state, logout, cache clean-up result), each with a method that raises it.
 */
using System;

using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;

namespace Brimeto.Solvarix.Core.Cloud.Sync
{
    public partial class RepositoryManager : IRepositoryManager
    {
        #region events
        public event EventHandler<Guid> SolvarixProjectAddedGuid;

        /// <summary>
        /// Uses a null-conditional invoke, so nothing happens when no handler is attached; as a
        /// protected virtual method, a subclass can override it.
        /// </summary>
        protected virtual void OnSolvarixProjectAddedGuid(Guid guid)
        {
            SolvarixProjectAddedGuid?.Invoke(this, guid);
        }

        public event EventHandler<Guid> SolvarixProjectRemovedGuid;

        protected virtual void OnSolvarixProjectRemovedGuid(Guid guid)
        {
            SolvarixProjectRemovedGuid?.Invoke(this, guid);
        }

        public event EventHandler<Guid> SolvarixProjectUpdatedGuid;

        protected virtual void OnSolvarixProjectUpdatedGuid(Guid guid)
        {
            SolvarixProjectUpdatedGuid?.Invoke(this, guid);
        }

        public event EventHandler<bool> SolvarixProjectsSynchronization;

        /// <summary>
        /// Unlike the other raisers, this one is private and not virtual, so only this class can
        /// report synchronization turning on (true) or off (false).
        /// </summary>
        private void OnSolvarixProjectsSynchronization(bool isSynchronizing)
        {
            SolvarixProjectsSynchronization?.Invoke(this, isSynchronizing);
        }

        public event EventHandler LoggingOut;

        protected virtual void OnLoggingOut()
        {
            LoggingOut?.Invoke(this, null);
        }

        public event EventHandler<bool> CleanUpCacheFinished;

        protected virtual void OnCleanUpCacheFinished(bool success)
        {
            CleanUpCacheFinished?.Invoke(this, success);
        }
        #endregion
    }
}
