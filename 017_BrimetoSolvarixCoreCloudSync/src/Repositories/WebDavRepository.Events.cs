/*
 * Turns project add, remove and update calls into notifications that carry only the project's Id,
 * and defines three static folder name strings. Each public event's accessors write to a private
 * delegate field, and the matching OnSolvarixProject method invokes that same field. Null projects
 * and empty subscriber lists are skipped.
 */
using System;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    /// <summary>
    /// WebDAV implementation of the synchronization repository interface.
    /// </summary>
    public partial class WebDavRepository : IRepository
    {
        /// <summary>
        /// These are read-only after the static constructor assigns them, and each value ends with
        /// a slash.
        /// </summary>
        private static readonly string SolvarixCloudFolder;
        private static readonly string WebdavWorkveoTemplatesLocation;
        private static readonly string WebdavWorkveoGeoLocation;

        static WebDavRepository()
        {
            SolvarixCloudFolder = "My Solvarix/";
            WebdavWorkveoTemplatesLocation = "configfiles/";
            WebdavWorkveoGeoLocation = "usercoordfiles/";
        }

        /// <summary>
        /// Custom accessors store handlers in projectAddedHandler, so subscribing adds to the same delegate
        /// OnSolvarixProjectAdded raises. The handler receives the project's Id, not the model.
        /// </summary>
        public event EventHandler<Guid> SolvarixProjectAddedGuid
        {
             add { projectAddedHandler += value; }
             remove { projectAddedHandler -= value; }
        }

        /// <summary>
        /// Works like the added event: subscribers share projectRemovedHandler with
        /// OnSolvarixProjectRemoved and get only the Id.
        /// </summary>
        public event EventHandler<Guid> SolvarixProjectRemovedGuid
        {
             add { projectRemovedHandler += value; }
             remove { projectRemovedHandler -= value; }
        }

        /// <summary>
        /// Subscribers share projectUpdatedHandler with OnSolvarixProjectUpdated.
        /// </summary>
        public event EventHandler<Guid> SolvarixProjectUpdatedGuid
        {
             add { projectUpdatedHandler += value; }
             remove { projectUpdatedHandler -= value; }
        }

        private void OnSolvarixProjectAdded(SolvarixProjectModel solvarixProject)
        {
            // A null model returns early, so handlers are never called without an Id. The
            // null-conditional invoke does nothing when there are no subscribers.
            if (solvarixProject == null)
                return;
            // Notify
            projectAddedHandler?.Invoke(this, solvarixProject.Id);
        }

        private void OnSolvarixProjectRemoved(SolvarixProjectModel solvarixProject)
        {
            // Same null guard and subscriber check as OnSolvarixProjectAdded.
            if (solvarixProject == null)
                return;
            // Notify
            projectRemovedHandler?.Invoke(this, solvarixProject.Id);
        }

        private void OnSolvarixProjectUpdated(SolvarixProjectModel solvarixProject)
        {
            // Same null guard and subscriber check as OnSolvarixProjectAdded.
            if (solvarixProject == null)
                return;
            // Notify
            projectUpdatedHandler?.Invoke(this, solvarixProject.Id);
        }
    }
}
