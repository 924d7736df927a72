/*
 * Updates the local coordinate system database when the coordinate system service reports a higher
 * version number than the databaseVersion attribute of the local XML file in the fixed directory.
 * CheckAndUpdateCoordinateSystemDatabaseFile checks internet access, cancellation and the two
 * versions before calling the private sync method. The sync downloads the database as a string and
 * saves it to a temporary file to check that it parses. It then writes the content into the fixed
 * and geodata directories and reports the result with a translated toast. The shared _stop flag,
 * set by StopSyncData and cleared when each sync starts, lets a caller abandon a sync between
 * steps.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.IFolderProvider;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    /// <summary>
    /// CoordinateSystemDatabaseRepository
    /// </summary>
    public class CoordinateSystemDatabaseRepository
    {
        /// <summary>
        /// The diagnostics
        /// </summary>
        private readonly IDiagnostics.IDiagnostics _diagnostics;
        /// <summary>
        /// The translation manager
        /// </summary>
        private readonly ITranslationManager _translationManager;
        /// <summary>
        /// The folder provider
        /// </summary>
        private readonly IFolderProvider.IFolderProvider _folderProvider;
        /// <summary>
        /// The notification manager
        /// </summary>
        private readonly INotificationManager _notificationManager;
        /// <summary>
        /// The stop
        /// </summary>
        private bool _stop;

        /// <summary>
        /// Initializes a new instance of the <see cref="CoordinateSystemDatabaseRepository" /> class.
        /// </summary>
        public CoordinateSystemDatabaseRepository() : this(DependencyManager.Get<IDiagnostics.IDiagnostics>(),
            DependencyManager.Get<ITranslationManager>(), DependencyManager.Get<IFolderProvider.IFolderProvider>(), DependencyManager.Get<INotificationManager>())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CoordinateSystemDatabaseRepository" /> class.
        /// </summary>
        /// <param name="diagnostics">The diagnostics.</param>
        /// <param name="translationManager">The translation manager.</param>
        /// <param name="folderProvider">The folder provider.</param>
        /// <param name="notificationManager">The notification manager.</param>
        public CoordinateSystemDatabaseRepository(IDiagnostics.IDiagnostics diagnostics, ITranslationManager translationManager,IFolderProvider.IFolderProvider folderProvider, INotificationManager notificationManager)
        {
            _diagnostics = diagnostics;
            _translationManager = translationManager;
            _folderProvider = folderProvider;
            _notificationManager = notificationManager;
        }

        

        /// <summary>
        /// Checks the and update coordinate system database file.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Task</returns>
        public async Task CheckAndUpdateCoordinateSystemDatabaseFile(CancellationToken cancellationToken)
        {
            // Without internet access, or when cancellation is already requested, the method
            // returns without touching any file.
            if (Connectivity.NetworkAccess != NetworkAccess.Internet || cancellationToken.IsCancellationRequested)
            {
                return;
            }

            var localDbFilePath = Path.Combine(_folderProvider.FixedDir, TGLConfigData.crsDatabaseName);
            // A null version result becomes a null version string through the ?. operator, so it
            // also ends the check below.
            var dbVersion = await CoordinateSystemService.Instance(false, true).GetVersionInfo();
            var coordinateSystemDatabaseVersion = dbVersion?.coordSystemDatabaseVersion;
            if (string.IsNullOrEmpty(coordinateSystemDatabaseVersion))
            
                return;
            

            // XDocument.Load throws if the local file is missing or is not valid XML, and nothing
            // here catches it, so the exception reaches the awaiting caller.
            var localFileDoc = XDocument.Load(localDbFilePath);
            if (localFileDoc.Root == null || !localFileDoc.Root.HasAttributes)
                return;

            // The attribute is matched on its full name string, so an attribute in an XML
            // namespace does not match.
            var xAttribute = localFileDoc.Root.Attributes()
                .FirstOrDefault(p => string.Equals(p.Name.ToString(), "databaseVersion"));

            if (xAttribute == null)
                return;

            var localDbVersion = xAttribute.Value;

            if (string.IsNullOrEmpty(localDbVersion))
                return;

            // A failed parse leaves the value at 0: remote "12" against local "abc" compares 12
            // with 0 and updates, while an unparsable remote value compares 0 with the local
            // number and skips.
            int.TryParse(coordinateSystemDatabaseVersion, out var dbVersionInt);
            int.TryParse(localDbVersion, out var localDbVersionInt);

            // Only a strictly newer remote version continues; remote 5 against local 5 returns
            // here.
            if (dbVersionInt <= localDbVersionInt)
                return;

            _diagnostics.CommonDiagnostics("Update coordinate system database", DiagnosticsLevel.CommonDiag);
            if (cancellationToken.IsCancellationRequested)
                return;

            await SyncCoordinateSystemDatabase(cancellationToken);
        }

        /// <summary>
        /// Syncs the coordinate system database
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Task</returns>
        private async Task SyncCoordinateSystemDatabase(CancellationToken cancellationToken)
        {
            // This call comes before any download step, so it takes effect even when the sync
            // later returns early or fails.
            TGLConfig.ResetConfigured();

           var downloadFileName = Path.Combine(_folderProvider.FixedDir, "download.xml");
            // Clearing the flag here means a StopSyncData call made before a sync starts does not
            // affect that sync; only calls made while it runs count.
            _stop = false;
            var coordSystemXmlFileName = "CoordSystemDatabase.xml";
            try
            {
                var csmCallbacks = CoordinateSystemService.Instance(false, true);
                try
                {
                    // The token is not passed to the download call, so cancellation is checked
                    // just before and just after it.
                    if (cancellationToken.IsCancellationRequested)
                        return;

                    string downloadedExtXmlString = await csmCallbacks.GetCoordSystemDatabaseString();

                    if (cancellationToken.IsCancellationRequested)
                        return;

                    // A null or empty download counts as a failed update and writes no file.
                    if (string.IsNullOrEmpty(downloadedExtXmlString))
                    {
                        _notificationManager.SendSolvarixNotification(_translationManager.GetTranslationFromId("CSS_UpdateFailed"), ToastType.Warning);
                        return;
                    }

                    if (_stop)
                        return;

                    // Parsing the saved file checks that the download is XML before it replaces
                    // anything; a parse error goes to the catch block below.
                    File.WriteAllText(downloadFileName, downloadedExtXmlString);
                    var downloadedDatabaseXml = XDocument.Load(downloadFileName);
                    if (downloadedDatabaseXml.FirstNode == null)
                    {
                        _notificationManager.SendSolvarixNotification(_translationManager.GetTranslationFromId("CSS_UpdateFailed"), ToastType.Warning);
                        return;
                    }

                    if (_stop)
                        return;
                   // An existing geodata copy is left unchanged, so this copy is only written when
                   // none exists yet.
                   var geodataCoordSystemPath = Path.Combine(_folderProvider.GeodataDir, coordSystemXmlFileName);
                    if (!File.Exists(geodataCoordSystemPath))
                    {
                        File.WriteAllText(geodataCoordSystemPath, downloadedExtXmlString);
                    }

                    string csLocalDirDestFile = Path.Combine(_folderProvider.FixedDir, coordSystemXmlFileName);
                    // The fixed-directory copy is overwritten on every sync that gets this far.
                    File.WriteAllText(csLocalDirDestFile, downloadedExtXmlString);

                     _notificationManager.SendSolvarixNotification(_translationManager.GetTranslationFromId("CSS_UpdateSucessful"), ToastType.Success);
                }
                catch (Exception downloadCoordSystemException)
                {
                     // Any exception in the steps above becomes a warning toast and a diagnostics
                     // entry. It is not rethrown, so CheckAndUpdateCoordinateSystemDatabaseFile
                     // completes normally.
                     _notificationManager.SendSolvarixNotification(_translationManager.GetTranslationFromId("CSS_UpdateFailed"), ToastType.Warning);
                    _diagnostics.CommonDiagnostics(downloadCoordSystemException, "", DiagnosticsLevel.CommonDiag);
                }
            }
            finally
            {
                // The temporary download file is removed after success, an early return or an
                // exception.
                if (File.Exists(downloadFileName))
                    File.Delete(downloadFileName);
            }
        }

        /// <summary>
        /// Stops the sync data.
        /// </summary>
        public void StopSyncData()
        {
            // The flag is only read at two points after the download, so it cannot interrupt the
            // download itself or the file writes that follow the second check.
            _stop = true;
        }
    }
}
