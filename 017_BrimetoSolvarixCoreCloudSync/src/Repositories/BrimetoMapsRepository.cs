/*
 * Implements IRepository for a maps cloud service, pulling its collaborators from
 * DependencyManager when it is constructed: the authentication handler, folder provider,
 * diagnostics, notifications, maps client, feature service and navigation. Login checks share one
 * path: VerifyLogin discards its model and defers to LoginAsync, which turns the authentication
 * handler's signed-in flag into a LoginResult. SyncNow passes its cancellation token to
 * SyncNowObjects and returns that result. The class is partial and declares events for added,
 * removed and updated projects, each keyed by Guid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Connect.Maps;
using Brimeto.Solvarix.Core.Cloud.Sync.CloudServices;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;
using Brimeto.Connect.Maps.Model;
using Brimeto.Solvarix.Core.Utils.Enums;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Identity.OAuth.Model;

using Brimeto.Solvarix.Core.Cloud.Sync.Processor;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public partial class BrimetoMapsRepository : IRepository
    {
        private const string LogTag = "[BrimetoMapsRepository]";

        private readonly IAuthenticationHandler AuthenticationHandler;

        private readonly INotificationManager NotificationManager;

        private readonly IFolderProvider.IFolderProvider ProjectFileDescriptor;

        private readonly IConnectMaps ConnectMaps;

        private readonly IDiagnostics.IDiagnostics Diagnostics;

        private readonly IFeatureService FeaturesService;

        private readonly INavigationManager NavigationManager;

        private readonly bool IsEnabled = true;

        /// <summary>
        /// Each of the three project events carries a project's Guid as its argument.
        /// </summary>
        public event EventHandler<Guid> SolvarixProjectAddedGuid;

        public event EventHandler<Guid> SolvarixProjectRemovedGuid;

        public event EventHandler<Guid> SolvarixProjectUpdatedGuid;

        #region - Public Section -

        /// <summary>
        /// Each collaborator is resolved once here and held in a readonly field, so every later
        /// call on this repository reuses the same references.
        /// </summary>
        public BrimetoMapsRepository()
        {
            AuthenticationHandler = DependencyManager.Get<IAuthenticationHandler>();

            ProjectFileDescriptor = DependencyManager.Get<IFolderProvider.IFolderProvider>();

            Diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();

            NotificationManager = DependencyManager.Get<INotificationManager>();

            this.ConnectMaps = DependencyManager.Get<IConnectMaps>();

            this.FeaturesService = DependencyManager.Get<IFeatureService>();

            this.NavigationManager = DependencyManager.Get<INavigationManager>();
        }

        public async Task<LoginResult> VerifyLogin(CloudLoginModel cloudLoginModel)
        {
            // The login model is ignored; verification goes through the shared login path.
            return await LoginAsync(CancellationToken.None);
        }

        /// <summary>
        /// For example, when GetAuthenticated yields true the result is LoginSuccessful with
        /// message "LoggedIn"; when it yields false the result is LoginFailed with message
        /// "LoggedOut".
        /// </summary>
        public async Task<LoginResult> LoginAsync(CancellationToken cancellationToken)
        {
            // The maps client signs its requests with the user's token, so the login stands when
            // the authentication handler holds a signed-in user; only LoggedIn maps to Success.
            var currentLoginStatus = await AuthenticationHandler.GetAuthenticated() ? AuthenticationStatus.LoggedIn : AuthenticationStatus.LoggedOut;

            // The message is the final status, so a failure reports why it failed.
            return new LoginResult() { LoginStatus = currentLoginStatus == AuthenticationStatus.LoggedIn ? Enums.LoginStatus.LoginSuccessful : Enums.LoginStatus.LoginFailed,
                LoginFailedMessage = currentLoginStatus.ToString() };
        }

        /// <summary>
        /// Awaiting the completed task does nothing; the boolean comes from SyncNowObjects, which
        /// receives the same cancellation token.
        /// </summary>
        public async Task<bool> SyncNow(CancellationToken cancellationToken)
        {
            await Task.CompletedTask;
            return await SyncNowObjects(cancellationToken);
        }

        #endregion Public Section
        #region - private section -


        #endregion private section
	}
}
