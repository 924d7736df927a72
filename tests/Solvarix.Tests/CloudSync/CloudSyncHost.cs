/*
 * Builds the process-wide service container that the cloud sync code under test resolves from. The
 * constructor resets DependencyManager and stores the server URIs in static fields. It then
 * registers test doubles and default implementations, and writes the share-service list into the
 * temporary fixed folder. Dispose clears the SQLite pools, removes the folders and resets the
 * container. Because DependencyManager and the URI fields are static, two hosts must not be alive
 * at once. SyncAuthentication hands out MapsServices.Token as a bearer token while SignedIn is
 * true and keeps the WebDAV credential; SyncServiceUrls returns whatever URIs the latest host
 * stored.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Brimeto.Connect.Client;
using Brimeto.Connect.Maps;
using Brimeto.Identity.OAuth;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.TypesAndEnums;
using Solvarix.Tests.CoordinateSystem;
using Solvarix.Tests.Engine;
using Solvarix.Tests.Maps;
using Solvarix.Tests.Storage;
using SolvarixModel = Brimeto.Solvarix.Core.Model.Model;

namespace Solvarix.Tests.CloudSync
{
    /// <summary>
    /// The services the repository manager and its repositories take from DependencyManager,
    /// registered as SolvarixApplication registers them; the Android host's screens, the engine
    /// and the licence service answer defaults (no licence), the folders lie under a temporary
    /// root, and the cloud addresses point at the test's servers. The share-service list
    /// (FixedDir/shareservices.txt) names the WebDAV server and the Maps service.
    /// </summary>
    internal sealed class CloudSyncHost : IDisposable
    {
        public CloudSyncHost(Uri webDavUri = null, Uri mapsUri = null, Uri processorUri = null, Uri connectUri = null)
        {
            // The reset comes first so that nothing registered by an earlier host or test is
            // resolved here.
            DependencyManager.ResetService();
            // A null argument leaves the field null, and the matching service URI property then
            // returns null.
            SyncServiceUrls.MapsUri = mapsUri?.ToString();
            SyncServiceUrls.ProcessorUri = processorUri?.ToString();
            SyncServiceUrls.ConnectUri = connectUri?.ToString();
            DependencyManager.Add<IDiagnostics, MapsDiagnostics>(InjectionType.SingleInstance);
            DependencyManager.Add<IRepositoryManager, Brimeto.Solvarix.Core.Cloud.Sync.RepositoryManager>(InjectionType.SingleInstance);
            DependencyManager.Add<IServiceUrlProvider, SyncServiceUrls>(InjectionType.SingleInstance);
            DependencyManager.Add<IConnectMaps, ConnectMaps>();
            DependencyManager.Add<IFeatureService, FeatureService>(InjectionType.SingleInstance);
            DependencyManager.Add<IAuthenticationHandler, SyncAuthentication>(InjectionType.SingleInstance);
            DependencyManager.Add<IFolderProvider, TempFolders>(InjectionType.SingleInstance);
            DependencyManager.Add<INotificationManager, MapsNotifications>(InjectionType.SingleInstance);
            DependencyManager.Add<ITranslationManager, CoordinateSystemTests.IdTranslations>(InjectionType.SingleInstance);
            // These interfaces have no double in this host; ProjectJobTests.DefaultType picks the
            // implementation registered for each.
            Register(typeof(INavigationManager));
            Register(typeof(IBrimetoLicensingV2));
            Register(typeof(ISolvarix));
            Register(typeof(ISolvarixFileManager));
            Register(typeof(IToastManager));

            // The cast holds because IFolderProvider was registered as TempFolders just above, and
            // as a single instance, so Dispose disposes the very folders the services use.
            Folders = (TempFolders)DependencyManager.Get<IFolderProvider>();
            // This resolves ISolvarix, so it must come after Register(typeof(ISolvarix)).
            SolvarixModel.Instance.ApplicationManager.iSolvarix = DependencyManager.Get<ISolvarix>();
            // Each line is name, URI and kind separated by commas. The Maps and Connect lines
            // leave the URI empty, and a null webDavUri gives an empty middle field. Without
            // connectUri the third line is blank.
            File.WriteAllLines(Path.Combine(Folders.FixedDir, "shareservices.txt"), new[]
            {
                "Office WebDAV," + webDavUri + ",webdav",
                "Maps,,maps",
                connectUri == null ? string.Empty : "Connect,,connect",
            });
        }

        public TempFolders Folders { get; }

        /// <summary>
        /// Resolved on every access; the cast holds because the handler was registered as
        /// SyncAuthentication.
        /// </summary>
        public SyncAuthentication Authentication => (SyncAuthentication)DependencyManager.Get<IAuthenticationHandler>();

        public MapsNotifications Notifications => (MapsNotifications)DependencyManager.Get<INotificationManager>();

        public IRepositoryManager Manager => DependencyManager.Get<IRepositoryManager>();

        /// <summary>
        /// Add is generic while the implementation type is only known at run time, so the closed
        /// method is built by reflection and invoked as a static call with SingleInstance.
        /// </summary>
        private static void Register(Type iface)
        {
            typeof(DependencyManager).GetMethod(nameof(DependencyManager.Add))
                .MakeGenericMethod(iface, ProjectJobTests.DefaultType(iface))
                .Invoke(null, new object[] { InjectionType.SingleInstance });
        }

        public void Dispose()
        {
            // Pools are cleared before the folders are disposed, so the cache database under them
            // is no longer held open.
            SqliteClear();
            Folders.Dispose();
            // The reset comes last so the next host starts from an empty container.
            DependencyManager.ResetService();
        }

        private static void SqliteClear()
        {
            // The cache database stays open in SQLite's connection pool until the pools are cleared.
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
        }
    }

    /// <summary>
    /// The user's sign-in as the Android handler keeps it: the WebDAV credential stored per cloud
    /// mode, the Brimeto ID sign-in as a state the test sets.
    /// </summary>
    internal sealed class SyncAuthentication : IAuthenticationHandler, ICredentialsProvider
    {
        /// <summary>
        /// Tests set this to false to act signed out; every token method then answers null and
        /// AuthorizeAsync removes the Authorization header.
        /// </summary>
        public bool SignedIn { get; set; } = true;
        public ICredentialsProvider CredentialsProvider => this;
        public Task AuthorizeAsync(System.Net.Http.HttpRequestMessage request)
        {
            request.Headers.Authorization = SignedIn ? new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", MapsServices.Token) : null;
            return Task.CompletedTask;
        }
        /// <summary>
        /// A retry after a rejected response re-applies the same token, since there is nothing to
        /// refresh.
        /// </summary>
        public Task InvalidateAndAuthorizeAsync(System.Net.Http.HttpRequestMessage request, System.Net.Http.HttpResponseMessage response) => AuthorizeAsync(request);
        public Task<string> GetAccessToken() => Task.FromResult(SignedIn ? MapsServices.Token : null);
        public Task<string> GetIdTokenRefreshed() => Task.FromResult(SignedIn ? "id-token" : null);
        public Task<bool> GetAuthenticated() => Task.FromResult(SignedIn);
        public Task<string> GetUserTid() => Task.FromResult<string>(null);
        public Task<string> GetRefreshToken() => Task.FromResult<string>(null);
        public Task<string> GetIdToken() => Task.FromResult<string>(null);
        public Task<string> GetUserEMail() => Task.FromResult("user@example.org");
        public Task Logout() => Task.CompletedTask;
        public NetworkCredential WebDavNetworkCredential { get; set; }
        /// <summary>
        /// WebDAV gets whatever credential was last set, which is null until then. Any other mode
        /// gets a new credential holding only the e-mail user name; .Result does not block because
        /// GetUserEMail returns a completed task.
        /// </summary>
        public NetworkCredential GetCredential(CloudMode cloudMode) => cloudMode == CloudMode.WebDAV ? WebDavNetworkCredential : new NetworkCredential { UserName = GetUserEMail().Result };
        public void SetCredentials(CloudMode cloudMode, NetworkCredential networkCredential)
        {
            // Credentials for every other mode are ignored.
            if (cloudMode == CloudMode.WebDAV) WebDavNetworkCredential = networkCredential;
        }
    }

    /// <summary>
    /// All instances read the same static fields, so the URIs stored by the most recent
    /// CloudSyncHost apply everywhere.
    /// </summary>
    internal sealed class SyncServiceUrls : IServiceUrlProvider
    {
        public static string MapsUri;
        public static string ProcessorUri;
        public static string ConnectUri;

        public BrimetoEndpointType BrimetoServicesDeploymentEnvironmentType { get; set; }
        public EnvironmentType SolvarixServicesDeploymentEnvironmentType { get; set; }
        public ClientCredentials BrimetoConnectClientCredential => null;
        public ClientCredentials SolvarixProcessorClientCredential => new ClientCredentials("processor-id", "processor-secret", null, "Solvarix");
        public string BrimetoConnectServiceUri => ConnectUri;
        public string BrimetoAuthorityServiceUri => null;
        public string BrimetoConnectMapsServiceUri => MapsUri;
        public string UserCoordinateSystemServiceUri => null;
        public string GeoIpSystemServiceUri => null;
        public string MapTileSystemServiceUri => null;
        public string SolvarixProcessorServiceUri => ProcessorUri;
        /// <summary>
        /// The processor authority is the processor address itself, so both calls reach the same
        /// test server.
        /// </summary>
        public string SolvarixProcessorAuthorityUri => ProcessorUri;
    }
}
