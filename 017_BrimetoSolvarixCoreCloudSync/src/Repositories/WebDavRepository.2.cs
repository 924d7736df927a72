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
        /// Sets the remote folder names once per type, before any instance is used. Each ends with
        /// "/" so a file or project name can be appended directly to form a path.
        /// </summary>
        static WebDavRepository()
        {
            qq = "My Solvarix/";
            qr = "configfiles/";
            qs = "usercoordfiles/";
        }

        /// <summary>
        /// Custom accessors store handlers in rb, so subscribing adds to the same delegate
        /// OnSolvarixProjectAdded raises. The handler receives the project's Id, not the model.
        /// </summary>
        public event EventHandler<Guid> SolvarixProjectAddedGuid
        {
             add { rb += value; }
             remove { rb -= value; }
        }

        public event EventHandler<Guid> SolvarixProjectRemovedGuid
        {
             add { rc += value; }
             remove { rc -= value; }
        }

        public event EventHandler<Guid> SolvarixProjectUpdatedGuid
        {
             add { rd += value; }
             remove { rd -= value; }
        }

        private void OnSolvarixProjectAdded(SolvarixProjectModel solvarixProject)
        {
            // A null project raises no event, so listeners never see an empty Id from a missing
            // model.
            if (solvarixProject == null)
                return;
            // Notify
            rb?.Invoke(this, solvarixProject.Id);
        }

        private void OnSolvarixProjectRemoved(SolvarixProjectModel solvarixProject)
        {
            if (solvarixProject == null)
                return;
            // Notify
            rc?.Invoke(this, solvarixProject.Id);
        }

        private void OnSolvarixProjectUpdated(SolvarixProjectModel solvarixProject)
        {
            if (solvarixProject == null)
                return;
            // Notify
            rd?.Invoke(this, solvarixProject.Id);
        }
    }
}
