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
using Brimeto.Connect.Data.Sync.Model;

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

        public event EventHandler<Guid> SolvarixProjectAddedGuid;

        public event EventHandler<Guid> SolvarixProjectRemovedGuid;

        public event EventHandler<Guid> SolvarixProjectUpdatedGuid;

        #region - Public Section -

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
            // The login model is ignored; verification goes through the shared login path with
            // fixed arguments.
            return await LoginAsyncBase(null, null, true, null, CancellationToken.None, false); ;
        }

        public async Task<LoginResult> LoginAsync(CancellationToken cancellationToken)
        {
            var currentLoginStatus = AuthenticationHandler.LoginStatus();

            // An environment without access is treated like a sign-out: the stored authentication
            // is dropped and the status re-read, so the next check can start a fresh interactive
            // login.
            if (currentLoginStatus == AuthenticationStatus.NoEnvironmentAccess)
            {
                AuthenticationHandler.RemoveAuthentication();
                currentLoginStatus = AuthenticationHandler.LoginStatus();
            }

            // A login is attempted only from the logged-out state; any other status is reported as
            // it stands, and only LoggedIn maps to Success.
            if (currentLoginStatus == AuthenticationStatus.LoggedOut)
                currentLoginStatus = await AuthenticationHandler.LoginAsync(CancellationToken.None);

            // The message is the description of the final status, so a failure reports why it
            // failed.
            return new LoginResult() { ResultStatus = currentLoginStatus == AuthenticationStatus.LoggedIn ? LoginResultStatus.Success : LoginResultStatus.Fail,
                Message = currentLoginStatus.GetDescription() };
        }

        public async Task<bool> SyncNow(CancellationToken cancellationToken)
        {
            await Task.CompletedTask;
            // The first argument false is passed unchanged to InternalSyncNow together with the
            // caller's token.
            return await InternalSyncNow(false, cancellationToken);
        }

        #endregion Public Section
        #region - private section -


        /// <summary>
        /// Pairs each project of the given map with that map. Returns null when the map is null,
        /// has no cloud spec id, has no service for that id, or any step throws.
        /// </summary>
        private async Task<List<Tuple<IConnectMaps, ProjectItem>>> GetAllProjectsFromMaps(IConnectMaps map)
        {
            await Task.CompletedTask;

            try
            {
                if (map != null)
                {
                    var spec_id = await map.CloudSpecAccessorId();

                    if (!string.IsNullOrWhiteSpace(spec_id))
                    {
                        var service = map.GetService(spec_id);

                        if (service != null) return (from doc in map.Projects
                                                     select new Tuple<IConnectMaps, ProjectItem>(map, doc)).ToList();
                    }
                }
            }
            catch
            {

            }

            return null;

        }

        #endregion private section
	}
}
