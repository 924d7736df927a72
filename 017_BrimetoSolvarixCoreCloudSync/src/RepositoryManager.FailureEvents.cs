/*
 * Raises three notifications to subscribers: a cloud mode change, a failed sync sign-in and a
 * failed project update. Each event has a protected virtual raiser that returns quietly when
 * nobody subscribes.
 */
using System;
using Newtonsoft.Json;
using Brimeto.Solvarix.Core.Cloud.Sync.CloudServices;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;
using Brimeto.Solvarix.Core.Cloud.Sync.Repositories;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Identity.OAuth;
using Brimeto.Solvarix.IDiagnostics;
using System.Security.Cryptography;

namespace Brimeto.Solvarix.Core.Cloud.Sync
{
    public partial class RepositoryManager: IRepositoryManager
    {
        public event EventHandler CloudModeUpdated;

        protected virtual void OnCloudModeUpdated()
        {
            // The local copy keeps a concurrent unsubscribe from leaving a null delegate between
            // the check and the call.
            var handler = this.CloudModeUpdated;
            if (handler is null) return;

            // Handlers receive null, not EventArgs.Empty, as their args.
            handler(this, null);
        }

        public event EventHandler<LoginResult> LoginOnSyncFailed;

        protected virtual void OnLoginOnSyncFailed(LoginResult loginResult)
        {
            var handler = this.LoginOnSyncFailed;
            if (handler is null) return;

            // The result is passed on unchanged, even if it is null.
            handler(this, loginResult);
        }

        public event EventHandler<UpdateResult> UpdateProjectFailed;

        protected virtual void OnUpdateProjectFailed(UpdateResult updateResult)
        {
            var handler = this.UpdateProjectFailed;
            if (handler is null) return;

            handler(this, updateResult);
        }
    }
}
