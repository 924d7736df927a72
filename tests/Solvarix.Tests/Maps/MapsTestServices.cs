/*
 * Registers in DependencyManager the services that ConnectMaps and FeatureService resolve. These
 * are authentication that always returns the same token, a URL provider that answers only the Maps
 * address, and notification and diagnostics classes that record what they receive. Register must
 * run before the clients are resolved, because it writes the address into a static field that the
 * URL provider reads. The Notifications and Diagnostics accessors give tests the same instances
 * the clients wrote to, so assertions can read toasts and messages afterward.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Brimeto.Connect.Client;
using Brimeto.Connect.Maps;
using Brimeto.Identity.OAuth;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.TypesAndEnums;

namespace Solvarix.Tests.Maps
{
    /// <summary>
    /// The services ConnectMaps and FeatureService take from DependencyManager, registered the way
    /// SolvarixApplication registers the Maps clients, with the Maps address set to the test's server.
    /// </summary>
    internal static class MapsServices
    {
        /// <summary>
        /// Returned by MapsAuthentication.GetAccessToken; tests compare the Authorization header
        /// against Bearer followed by this value.
        /// </summary>
        public const string Token = "maps-token";

        public static void Register(Uri mapsServiceUri)
        {
            // Set before the registrations, since the container creates MapsServiceUrls instances
            // and they read the address only from this static field.
            MapsServiceUrls.MapsUri = mapsServiceUri.ToString();
            // Diagnostics and notifications are single instances, so the accessors below return
            // the objects the clients used.
            DependencyManager.Add<IDiagnostics, MapsDiagnostics>(InjectionType.SingleInstance);
            DependencyManager.Add<INotificationManager, MapsNotifications>(InjectionType.SingleInstance);
            DependencyManager.Add<IServiceUrlProvider, MapsServiceUrls>(InjectionType.SingleInstance);
            DependencyManager.Add<IAuthenticationHandler, MapsAuthentication>(InjectionType.SingleInstance);
            DependencyManager.Add<IConnectMaps, ConnectMaps>();
            DependencyManager.Add<IFeatureService, FeatureService>(InjectionType.SingleInstance);
        }

        /// <summary>
        /// The cast succeeds only after Register has bound the interface to MapsNotifications; the
        /// same holds for Diagnostics and MapsDiagnostics.
        /// </summary>
        public static MapsNotifications Notifications => (MapsNotifications)DependencyManager.Get<INotificationManager>();

        public static MapsDiagnostics Diagnostics => (MapsDiagnostics)DependencyManager.Get<IDiagnostics>();
    }

    /// <summary>
    /// Always authenticated, with Token as the access token. Every other identity value is null,
    /// and logout or credential changes do nothing.
    /// </summary>
    internal sealed class MapsAuthentication : IAuthenticationHandler
    {
        public ICredentialsProvider CredentialsProvider => null;
        public Task<string> GetAccessToken() => Task.FromResult(MapsServices.Token);
        public Task<string> GetIdTokenRefreshed() => Task.FromResult<string>(null);
        public Task<bool> GetAuthenticated() => Task.FromResult(true);
        public Task<string> GetUserTid() => Task.FromResult<string>(null);
        public Task<string> GetRefreshToken() => Task.FromResult<string>(null);
        public Task<string> GetIdToken() => Task.FromResult<string>(null);
        public Task<string> GetUserEMail() => Task.FromResult<string>(null);
        public Task Logout() => Task.CompletedTask;
        public NetworkCredential WebDavNetworkCredential { get; set; }
        /// <summary>
        /// No credentials are held for any cloud mode, and SetCredentials discards its argument.
        /// </summary>
        public NetworkCredential GetCredential(CloudMode cloudMode) => null;
        public void SetCredentials(CloudMode cloudMode, NetworkCredential networkCredential) { }
    }

    /// <summary>
    /// Answers only the Maps service address; every other endpoint and client credential is null,
    /// so a client that asks for another service gets no address.
    /// </summary>
    internal sealed class MapsServiceUrls : IServiceUrlProvider
    {
        /// <summary>
        /// Shared by every instance and kept until the next Register overwrites it.
        /// </summary>
        public static string MapsUri;

        public BrimetoEndpointType BrimetoServicesDeploymentEnvironmentType { get; set; }
        public EnvironmentType SolvarixServicesDeploymentEnvironmentType { get; set; }
        public ClientCredentials BrimetoConnectClientCredential => null;
        public ClientCredentials SolvarixProcessorClientCredential => null;
        public string BrimetoConnectServiceUri => null;
        public string BrimetoAuthorityServiceUri => null;
        public string BrimetoConnectMapsServiceUri => MapsUri;
        public string UserCoordinateSystemServiceUri => null;
        public string GeoIpSystemServiceUri => null;
        public string MapTileSystemServiceUri => null;
        public string SolvarixProcessorServiceUri => null;
        public string SolvarixProcessorAuthorityUri => null;
    }

    /// <summary>
    /// Keeps the toasts shown to the user.
    /// </summary>
    internal sealed class MapsNotifications : INotificationManager
    {
        /// <summary>
        /// Each toast is kept in arrival order as a pair of text and type, which tests read through
        /// Item1 and Item2.
        /// </summary>
        public List<Tuple<string, ToastType>> Toasts { get; } = new List<Tuple<string, ToastType>>();

        /// <summary>
        /// Plain notifications are dropped and report id 0; only toasts from
        /// SendSolvarixNotification are recorded.
        /// </summary>
        public int SendNotification(NotificationType type, string title, string message, string tickerMessage = null, string received = null, bool alert = false, int? notificationId = null, int? progressInPercent = null, NotificationAction notificationAction = NotificationAction.None, string notificationActionParameter = null, string extendedText = null) => 0;
        public void RemoveNotification(int notificationIdentifier, int afterSeconds = 0) { }
        public void SendSolvarixNotification(string text, ToastType type) => Toasts.Add(Tuple.Create(text, type));
    }

    /// <summary>
    /// Keeps the Launchpad and common messages.
    /// </summary>
    internal sealed class MapsDiagnostics : IDiagnostics
    {
        /// <summary>
        /// Only the Launchpad and Common overloads add entries here; every other diagnostics method
        /// discards its input.
        /// </summary>
        public List<string> Messages { get; } = new List<string>();

        public void LaunchpadDiagnostics(string comment) => Messages.Add(comment);
        /// <summary>
        /// Source and message are joined as "source: message", the form the tests search with
        /// Contains.
        /// </summary>
        public void LaunchpadDiagnostics(string source, string message) => Messages.Add(source + ": " + message);
        /// <summary>
        /// The exception may be null, which leaves the entry as the message followed by a colon and
        /// a space.
        /// </summary>
        public void LaunchpadDiagnostics(Exception exception, string message = "") => Messages.Add(message + ": " + exception?.Message);
        public void CommonDiagnostics(string comment, DiagnosticsLevel diagnosticsLevel = DiagnosticsLevel.Normal) => Messages.Add(comment);
        public void CommonDiagnostics(string source, string message, DiagnosticsLevel diagnosticsLevel = DiagnosticsLevel.Normal) => Messages.Add(source + ": " + message);
        public void CommonDiagnostics(Exception exception, string message = "", DiagnosticsLevel diagnosticsLevel = DiagnosticsLevel.Normal) => Messages.Add(message + ": " + exception?.Message);
        /// <summary>
        /// The list is folded into one entry; for example, source s with messages a and b gives "s:
        /// a; b".
        /// </summary>
        public void CommonDiagnostics(string source, List<string> messageList, DiagnosticsLevel diagnosticsLevel = DiagnosticsLevel.Normal) => Messages.Add(source + ": " + string.Join("; ", messageList));

        public void TSDiagnostics(string comment) { }
        public void GNSSDiagnostics(string comment) { }
        public void GNSSDiagnostics(string source, string message) { }
        public void GNSSDiagnostics(Exception exception, string message = "") { }
        public void PerformanceDiagnostics(string comment) { }
        public void ResectionDiagnostics(string comment) { }
        public void MemoryDiagnostics(string comment) { }
        public void MemoryDiagnostics(string source, string message) { }
        public void MapDiagnosticsStart() { }
        public void MapDiagnosticsStop() { }
        public void MapDiagnostics(string comment) { }
        public void MapDiagnostics(string source, string message) { }
        public void MapDiagnostics(Exception ex, string message = "") { }
        public void SaveProjectDiagnosticsStart(string projectName, string caller) { }
        /// <summary>
        /// Always reports that no unfinished project-save diagnostics file exists.
        /// </summary>
        public bool CheckForUnfinishedProjectDiagnosticFile() => false;
        public void SaveProjectDiagnosticsFinish(bool successful, string caller) { }
        public void SaveProjectDiagnostics(Dictionary<string, string> content) { }
        public void ClearLoggingFiles(int days) { }
        public void CommonEvent(string function, IDictionary<string, string> parameters = null) { }
        public void tpdiagwriteClocked(string s) { }
        public ITelviTroParam GetLogParam() => null;
        /// <summary>
        /// Whole megabytes by integer division: 3,145,728 bytes gives 3, and 1,048,575 gives 0.
        /// </summary>
        public int ToMBytes(long bytes) => (int)(bytes / (1024 * 1024));
        public void tpdiagwrite(string s) { }
        public void tpdiagstart() { }
        public void DiagnosticsId(string userId) { }
        public ILoggingConfig LoggingConfig => null;
        public DiagnosticsLevel DiagnosticsLevel { get; set; }
        public bool GNSSdiagstarted => false;
        public string DeviceName { get; set; }
        public string DeviceSerial { get; set; }
        public string OsReleaseVersion { get; set; }
        public string OsSdkVersion { get; set; }
        public string DeviceManufacturer { get; set; }
        public string DeviceArchitecture { get; set; }
        public string AppVersion { get; set; }
        public int AppBuildNumber { get; set; }
        public string UserId => null;
        public string LicenseType { get; set; }
        public string StartTime => null;
        /// <summary>
        /// Both send methods complete at once without sending anything.
        /// </summary>
        public Task SendDiagnosticFilesToSolvarix(string address, string comment, bool crash, string diagnosticLabel) => Task.CompletedTask;
        public Task SendStoreDiagnosticsToSolvarix(string address, string comment, string backupPath) => Task.CompletedTask;
        public void SetupTELVITRO(bool? isProductionEnvironment) { }
        public void Dispose() { }
    }
}
