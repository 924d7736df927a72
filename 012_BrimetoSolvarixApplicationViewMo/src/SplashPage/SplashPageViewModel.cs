/*
 * Drives the startup screen: it checks permissions and device support, prepares the data folders
 * and bundled files, then runs EULA, sign-in and licensing before opening the first page. Resume,
 * the sign-in command and the legacy-folder manager callback all enter Init, which runs its steps
 * in a fixed order and stops early whenever a check fails, showing the login button or leaving the
 * screen with no progress text. The bundled-data steps share one version dictionary read from a
 * small binary file and rewrite it with this build's asset versions at the end. The bound
 * properties (ProgressText, Expired, BetaVersion, UnsupportedDevice, ShowLoginButton) are what the
 * page shows while this runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Brimeto.Solvarix.Core.Base.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.BrideRo;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Core.Utils.Mvvm;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.StringExtension;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.TypesAndEnums;
using Xamarin.Essentials;
using Xamarin.Forms;
using Command = Brimeto.Solvarix.Core.Utils.Mvvm.Command;

namespace Brimeto.Solvarix.Application.ViewModels.SplashPage
{
    public partial class SplashPageViewModel : NotificationBase
    {

        #region Fields and Properties

        private const bool IS_TOUCH_CAD_STATIC_VERSION = true;
        /// <summary>
        /// Holds App-Version on property changed event
        /// and inform UI to update
        /// </summary>
        private readonly IVersionInfo _versionInfo;

        private readonly ITranslationManager _translationManager;

        /// <summary>
        /// holds shared solvarix folder
        /// </summary>
        private readonly IFolderProvider.IFolderProvider _folderProvider;

        /// <summary>
        /// Logs crash reports and provides App Center Diagnostics and Analytics
        /// </summary>
        private readonly IDiagnostics.IDiagnostics _diagnostics;

        /// <summary>
        /// asset manager: used for copy-jobs
        /// </summary>
        private readonly IAssetHelper _assetHelper;

        private readonly IDeviceName _deviceName;

        private readonly IEula _eula;

        private readonly IAuthenticationHandler _authenticationHandler;

        private readonly IToastManager _toastManager;

        private readonly IBrimetoLicensingV2 _brimetoLicensingService;

        private readonly ILicensingPreferencesShared _licensingPreferencesShared;

        private readonly IServiceUrlProvider _serviceUrlProvider;
        private readonly ISolvarix _iSolvarix;
        private readonly IButtonBarFactory _buttonBarFactory;
        /// <summary>
        /// Created here directly rather than taken from the DependencyManager; GetIpAndCountryAsync
        /// uses it to query the location when the device is online.
        /// </summary>
        private readonly BrimetoGeoIP _brimetoGeoIP = new BrimetoGeoIP();

        private readonly IPermissionHandler _permissionHandler;
        /// <summary>
        /// Starts true and is cleared by the first Resume, so Resume starts initialisation only
        /// once per instance.
        /// </summary>
        private bool _isStarting = true;

        public string AppVersion
        {
            get => _appVersion;
            private set => SetProperty(ref _appVersion, value);
        }
        private string _appVersion;
        public bool Expired
        {
            get => _expired;
            set => SetProperty(ref _expired, value);
        }
        private bool _expired;
        public bool BetaVersion
        {
            get => _betaVersion;
            set => SetProperty(ref _betaVersion, value);
        }
        private bool _betaVersion;
        public bool UnsupportedDevice
        {
            get => _unsupportedDevice;
            set => SetProperty(ref _unsupportedDevice, value);
        }
        private bool _unsupportedDevice;
        public bool ShowLoginButton
        {
            get => _showLoginButton;
            set => SetProperty(ref _showLoginButton, value);
        }
        private bool _showLoginButton;

        public string ProgressText
        {
            get => _progressText;
            set => SetProperty(ref _progressText, value);
        }
        private string _progressText;

        /// <summary>
        /// Each read builds a new Command. Running it starts Init again on a worker thread; this is
        /// how a user retries after a step has left the login button visible.
        /// </summary>
        public ICommand SignInCommand
        {
            get { return new Command(OnSignInCommand); }
        }
        private void OnSignInCommand()
        {
            Task.Run(Init);
        }

        /// <summary>
        /// When set, the next Init stops after the device checks and returns to the login button
        /// instead of signing in again. Init clears the flag at that point, so the following
        /// sign-in goes through the full startup.
        /// </summary>
        public bool RequestedLogout { get; set; }
        /// <summary>
        /// Only read on the RequestedLogout path, where Init copies it into the service URL
        /// provider before showing the login button.
        /// </summary>
        public BrimetoEndpointType BrimetoEndpointType { get; set; }

        #endregion

        #region Ctor

        /// <summary>
        /// All services come from the DependencyManager, so each one must be registered before this
        /// view model is built.
        /// </summary>
        public SplashPageViewModel()
        {
            _versionInfo = DependencyManager.Get<IVersionInfo>();
            _translationManager = DependencyManager.Get<ITranslationManager>();
            _folderProvider = DependencyManager.Get<IFolderProvider.IFolderProvider>();
            _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            _assetHelper = DependencyManager.Get<IAssetHelper>();
            _deviceName = DependencyManager.Get<IDeviceName>();
            _eula = DependencyManager.Get<IEula>();
            _authenticationHandler = DependencyManager.Get<IAuthenticationHandler>();
            _toastManager = DependencyManager.Get<IToastManager>();
            _brimetoLicensingService = DependencyManager.Get<IBrimetoLicensingV2>();
            _navigationManager = DependencyManager.Get<INavigationManager>();
            _licensingPreferencesShared = DependencyManager.Get<ILicensingPreferencesShared>();
            _serviceUrlProvider = DependencyManager.Get<IServiceUrlProvider>();
            _iSolvarix = DependencyManager.Get<ISolvarix>();
            _buttonBarFactory = DependencyManager.Get<IButtonBarFactory>();
            _permissionHandler = DependencyManager.Get<IPermissionHandler>();
        }
        /// <summary>
        /// Only the first Resume starts initialisation. Later resumes return at once, and restarts
        /// go through the sign-in command or the MySolvarix manager callback.
        /// </summary>
        public void Resume()
        {
            if (!_isStarting)
                return;

            _isStarting = false;

            //new initialization
            Task.Run(Init);
        }

        /// <summary>
        /// Runs the whole startup in order: permissions, the legacy-folder check, language and
        /// diagnostics setup, the time-bomb and device checks, the logout shortcut, file
        /// preparation, and last the EULA, which goes on into sign-in and licensing. It can run
        /// several times on the same instance, so each step it calls must tolerate being repeated.
        /// </summary>
        private async Task Init()
        {
            ShowLoginButton = false;

            // Without permissions nothing else can run. Showing the login button lets the user
            // retry the whole Init through SignInCommand once access has been granted.
            var hasPermissions = await _permissionHandler.CheckForPermissions();
            if (hasPermissions == false)
            {
                ShowLoginButton = true;
                ProgressText = null;
                return;
            }

            // While the legacy folder exists, startup pauses here and the manager page takes over;
            // its close callback calls Init again from the top.
            if (IsDeprecatedMySolvarixExists())
            {
                _navigationManager.ShowMySolvarixManager(OnMySolvarixManagerClosed);
                return;
            }

            InitializeLanguage();
            ProgressText = _translationManager.GetTranslationFromId("startingApplicationSplash");
            // Calls that only need to happen once are guarded inside their methods;
            // CreateVersionInfo, for example, keeps the first version string.
            CreateVersionInfo();
            ClearLogging();
            StartMobileCenterAnalytics();
            CreateTELVITRO();

            // The expiry only applies to builds whose ApplicationManager.timeBomb flag is set; a
            // build without the flag never reaches this branch.
            Expired = CheckTimeBomb();
            if (Expired)
            {
                _diagnostics.CommonDiagnostics("Time Bomb blew up! Is is required to download a updated Version or a official released Version", DiagnosticsLevel.error);
                _diagnostics.CommonEvent("SplashPageViewModel_Init_Expired", null);
                ProgressText = null;
                return;
            }

            // A time-bombed build that has not expired still runs, but the page is told to show it
            // as a beta.
            if (Model.Instance.ApplicationManager.timeBomb)
            {
                BetaVersion = true;
            }

            ProgressText = _translationManager.GetTranslationFromId("verifyDeviceSupportSplash");
            // CheckDeviceSupported returns true when the device is NOT supported, which matches
            // the name of the property it sets.
            UnsupportedDevice = CheckDeviceSupported();
            if (UnsupportedDevice)
            {
                _diagnostics.CommonDiagnostics("Device is not supported!", DiagnosticsLevel.error);
                _diagnostics.CommonEvent("SplashPageViewModel_Init_UnsupportedDevice", null);
                ProgressText = null;
                return;
            }

            SendInstalledAppVersions();

            // A logout returns to the login button before any file work or sign-in. The endpoint
            // type applied here is what CompleteLicensing later reads.
            if (this.RequestedLogout)
            {
                this._serviceUrlProvider.BrimetoServicesDeploymentEnvironmentType = this.BrimetoEndpointType;
                ShowLoginButton = true;
                this.RequestedLogout = false;
                ProgressText = null;
                return;
            }

            // Set before the file steps and licensing so the model can reach the application
            // interface from this point on.
            Model.Instance.ApplicationManager.iSolvarix = this._iSolvarix;
            ProgressText = _translationManager.GetTranslationFromId("checkingPermissionsSplash");
            // The library preload and the folder set-up must come before UpdateFixedFiles, because
            // the copy steps write into the directories created here.
            PreLoadTGLibs();
            ProgressText = _translationManager.GetTranslationFromId("setupRootDirectorySplash");
            InitializeRootDirectory();
            UpdateFixedFiles();
            UpgradeButtonBarConfiguration();

            // Awaited so that the branch which skips the EULA runs Authenticate inside this call;
            // when the EULA is shown, authentication continues later from its callback.
            await ShowEulaScreen();
        }

        /// <summary>
        /// async void because it is handed over as a plain callback; any exception from the rerun
        /// of Init is not seen by the caller that invoked the callback.
        /// </summary>
        private async void OnMySolvarixManagerClosed()
        {
            await Init();
        }

        /// <summary>
        /// Setting IgnoreDeprecatedMySolvarix turns this check off even when the folder exists.
        /// </summary>
        private bool IsDeprecatedMySolvarixExists()
        {
            // The IgnoreDeprecatedMySolvarix setting turns the legacy-folder check off even when
            // the folder exists, so startup goes on normally.
            if (_folderProvider.IgnoreDeprecatedMySolvarix)
            {
                return false;
            }

            if (Directory.Exists(_folderProvider.DeprecatedMySolvarixPath))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Stores a true flag under reset_translation_for_migration in the configuration.
        /// </summary>
        private void ResetTranslationIfRootMigrationSuccess()
        {
            config.UpdateEntry(ConfigurationKeyEnum.reset_translation_for_migration.ToString(), true);
        }
        #endregion

        #region User Interface

        private readonly INavigationManager _navigationManager;

        /// <summary>
        /// Records the start event, then opens either the entry page (after a fresh EULA
        /// acceptance) or the project selection page. Progress text is cleared only on the
        /// entry-page path; the project-selection path shows a final starting message instead.
        /// </summary>
        private void InitializeUi(bool showEntryPage)
        {
            TrackMobileCenter();
            if (showEntryPage)
            {
                _navigationManager.ShowEntryPage(true);
                ProgressText = null;
                return;
            }
            ProgressText = _translationManager.GetTranslationFromId("startingSplash");
            _navigationManager.ShowProjectSelectionPage();
        }

        private void CreateVersionInfo()
        {
            // Keeps the first version string, so repeated Init runs do not rebuild it.
            if (AppVersion != null)
                return;

            AppVersion = _versionInfo.VersionTranslated;
        }

        private void SendInstalledAppVersions()
        {
            _versionInfo.SendInstalledAppVersions();
        }

        private void InitializeLanguage()
        {
            // Passing null lets the translation manager choose the language configuration itself.
            _translationManager.SetLanguageConfiguration(null);
        }

        #endregion

        #region TimeBomb

        private bool CheckTimeBomb()
        {
            // Both conditions must hold: a build without the timeBomb flag never counts as
            // expired, whatever TimeBomb.Expired reports.
            return (Model.Instance.ApplicationManager.timeBomb && TimeBomb.Expired());
        }

        #endregion

        #region GpsDevice

        /// <summary>
        /// Returns true for an unsupported device. A missing OpenGL ES 3.0 decides this right away;
        /// otherwise CheckABIs first stores the device architecture, and only then does
        /// IsDeviceArchitectureSupported check it. That order matters, because the architecture
        /// check reads the value CheckABIs writes.
        /// </summary>
        private bool CheckDeviceSupported()
        {
            var result = _deviceName.DetectOpenGLES30();

            if (result == false)
            {
                return true;
            }

            CheckABIs();
            return IsDeviceArchitectureSupported() == false;
        }

        private void TrackMobileCenter()
        {
            // The event carries the diagnostics user id, device serial, app version and build
            // number. The build number is turned into a string because event properties are a
            // string-to-string dictionary.
            var envTrackHistory = new Dictionary<string, string>
            {
                {DiagnosticKeys.DiagnosticsId, _diagnostics.UserId},
                {DiagnosticKeys.DeviceSerial, _diagnostics.DeviceSerial},
                {DiagnosticKeys.AppVersion, _diagnostics.AppVersion},
                {DiagnosticKeys.AppBuildNumber, _diagnostics.AppBuildNumber.ToString()}
            };
            _diagnostics.CommonEvent("Start_ProjectActivity", envTrackHistory);
        }

        private void StartMobileCenterAnalytics()
        {
            // Starts App Center with its Analytics and Crashes services. Init calls this each time
            // it gets past the legacy-folder check.
            var hasAnalytics = new[] { typeof(Microsoft.AppCenter.Analytics.Analytics), typeof(Microsoft.AppCenter.Crashes.Crashes) };
            AppCenter.Start("<app-center-app-secret>", hasAnalytics.ToArray());
        }

        private void UpgradeButtonBarConfiguration()
        {
            // Strips the "eula_" prefix before handing over the version, so "eula_12" becomes
            // "12". Replace removes every occurrence of the text, not just a leading one. A null
            // or empty version is passed on unchanged.
            var eulaVersion = _eula.EulaVersion;
            if (string.IsNullOrEmpty(eulaVersion) == false)
            {
                eulaVersion = eulaVersion.Replace("eula_", string.Empty);
            }

            _buttonBarFactory.UpgradeButtonBarConfiguration(eulaVersion);
        }

        /// <summary>
        /// The folders of the data root are created where missing; the media scanner is kept out
        /// of the sound and configuration folders and shown the Solvarix folder.
        /// </summary>
        private void InitializeRootDirectory()
        {
            // Null or empty paths are skipped, and existing folders are left untouched, so this
            // step can be repeated. The order is not significant, because CreateDirectory also
            // creates any missing parent folders.
            foreach (var dir in new[] { _folderProvider.MySolvarixDir, _folderProvider.ApplicationData, _folderProvider.Settings, _folderProvider.ConfigFilesDir, _folderProvider.FixedDir, _folderProvider.GeodataDir })
            {
                if (string.IsNullOrEmpty(dir) == false && Directory.Exists(dir) == false)
                {
                    Directory.CreateDirectory(dir);
                }
            }

            CreateNoMediaFiles();
            CreateMediaGalleryEntry();
        }

        /// <summary>
        /// Brings the bundled data (maps, coordinate-system databases, camera calibrations, geoid)
        /// up to the asset versions of this build. The versions already copied are kept in the
        /// app data info file, so each copy runs only when its version rose.
        /// </summary>
        private void UpdateFixedFiles()
        {
            // The version bookkeeping lives in the configuration folder that
            // InitializeRootDirectory has just made sure exists.
            var appDataInfoFilePath = Path.Combine(_folderProvider.ConfigFilesDir, "AppDataInfo.bin");
            // Never null. It is empty on a first install or an unreadable file, and each step
            // below treats an empty dictionary or a missing key as the oldest version (-1).
            var filesCurrent = ReadAppDataInfo(appDataInfoFilePath);

            // Runs before the crs copy steps; ExportSystemBaseMapsGgfToAppData must follow
            // CopyInitialFiles, because it may copy the crs database out of GeodataDir that
            // CopyInitialFiles has just filled.
            FromOldSolvarix(filesCurrent);
            CopyInitialFiles(filesCurrent);
            CopyCameraCalibrationFiles(filesCurrent);
            ExportSystemBaseMapsGgfToAppData();
            CreateCRSufferingBoxXML(filesCurrent);
            CreateMediaFiles();

            // The stored versions are replaced with this build's constants whatever the steps did.
            // If a step throws, this write is never reached, so the same copies run again on the
            // next start.
            var versionDict = new Dictionary<string, int>
            {
                {"GeneralVersion", Brimeto.Solvarix.Core.Model.Constants.AssetVersion},
                {"MapsVersion", Brimeto.Solvarix.Core.Model.Constants.AssetMapsVersion}
            };
            WriteAppDataInfo(versionDict, appDataInfoFilePath);
        }

        private void CreateMediaGalleryEntry()
        {
            // Written only once. It is then registered with the media gallery, which makes the
            // Solvarix folder visible to the media scanner.
            var mediaFile = Path.Combine(_folderProvider.MySolvarixDir, "SolvarixDirectoryInfo.xml");
            if (File.Exists(mediaFile))
            {
                return;
            }

            File.WriteAllText(mediaFile, "<?xml version=\"1.0\" encoding=\"utf-8\"?><SolvarixDirectoryInfo></SolvarixDirectoryInfo>");
            _folderProvider.AddFileToMediaGallery(mediaFile);
        }

        private void CreateTELVITRO()
        {
            _diagnostics.SetupTELVITRO(true);
        }

        // Migration
        private void FromOldSolvarix(Dictionary<string, int> filesCurrent)
        {
            // A first install, or one with no version info, always gets a fresh copy of the WMS
            // assets. An existing install gets a new copy only when its stored MapsVersion is
            // below 14; a missing key counts as -1, so it is copied too.
            var mapProvider = Path.Combine(_folderProvider.SolvarixWMS, "PMMapProvider" + ".xml");
            if (File.Exists(mapProvider) && filesCurrent != null && filesCurrent.Any())
            {
                if (filesCurrent.TryGetValue("MapsVersion", out var existingVersion) == false)
                {
                    existingVersion = -1;
                }

                if (14 > existingVersion)
                {
                    _assetHelper.CopyDirOrFileFromAssetManager("Solvarix WMS", "Solvarix WMS");
                }
                return;
            }

            _assetHelper.CopyDirOrFileFromAssetManager("Solvarix WMS", "Solvarix WMS");
        }

        private void CopyInitialFiles(Dictionary<string, int> filesCurrent)
        {
            // The old-layout check looks for the crs database in FixedDir. Only an existing
            // install with version info can skip the copy, and only when its GeneralVersion is 87
            // or higher. Example: stored 86 copies, stored 87 returns.
            var oldCrsFilePath = Path.Combine(_folderProvider.FixedDir, TGLConfigData.crsDatabaseName);
            var crsServicesPath = Path.Combine(_folderProvider.GeodataDir, TGLConfigData.SharedServicesName);

            if (File.Exists(oldCrsFilePath) && filesCurrent != null && filesCurrent.Any())
            {
                if (filesCurrent.TryGetValue("GeneralVersion", out var existingVersion) == false)
                {
                    existingVersion = -1;
                }

                if (87 <= existingVersion)
                {
                    return;
                }

                // For an upgrade, the crs and TDTD databases are copied into GeodataDir explicitly
                // before the rest of the fixed stock folder is copied there.
                _assetHelper.CopyDirOrFileFromAssetManager("ApplicationData", "ApplicationData");

                var crsFilePath = Path.Combine(_folderProvider.GeodataDir, TGLConfigData.crsDatabaseName);
                var tdtdFilePath = Path.Combine(_folderProvider.GeodataDir, TGLConfigData.TDTDDatabaseName);

                // Created here, because the explicit file copies below need the target folder to
                // exist.
                if (Directory.Exists(_folderProvider.GeodataDir) == false)
                {
                    Directory.CreateDirectory(_folderProvider.GeodataDir);
                }

                _assetHelper.CopyAssetFile("ApplicationData/stock/fixed/" + TGLConfigData.crsDatabaseName, crsFilePath);
                _assetHelper.CopyAssetFile("ApplicationData/stock/fixed/" + TGLConfigData.TDTDDatabaseName, tdtdFilePath);
                _assetHelper.CopyDirOrFileFromAssetManager("ApplicationData/stock/fixed", _folderProvider.GeodataDir);
            }
            else
            {
                _assetHelper.CopyDirOrFileFromAssetManager("ApplicationData", "ApplicationData");
                _assetHelper.CopyDirOrFileFromAssetManager("ApplicationData/stock/fixed", _folderProvider.GeodataDir);
            }

            // Reached on every path except the early return for version 87 and above.
            if (File.Exists(crsServicesPath))
            {
                //most upgrader do not know the added sharedservices data-store, so they must be done rescan manually...
                File.Delete(crsServicesPath);
            }
        }

        private void CopyCameraCalibrationFiles(Dictionary<string, int> filesCurrent)
        {
            // Here the copy runs up to and including stored version 87 (87 copies, 88 skips), a
            // threshold one higher than the one in CopyInitialFiles. filesCurrent is never null,
            // because ReadAppDataInfo always returns a dictionary.
            if (filesCurrent.TryGetValue("GeneralVersion", out var existingVersion) == false)
            {
                existingVersion = -1;
            }

            if (87 < existingVersion)
            {
                return;
            }

            // The calibration files go into CameraCalibrationDir, not under ApplicationData.
            _assetHelper.CopyDirOrFileFromAssetManager("CamCal", _folderProvider.CameraCalibrationDir);
        }

        private void ExportSystemBaseMapsGgfToAppData()
        {
            // Makes sure the crs database also exists in FixedDir. A copy already present there is
            // kept; otherwise it comes from GeodataDir, overwriting, or as a last resort from the
            // bundled assets.
            var oldCrsFilePath = Path.Combine(_folderProvider.FixedDir, TGLConfigData.crsDatabaseName);
            if (File.Exists(oldCrsFilePath))
            {
                return;
            }

            var newCrsFilePath = Path.Combine(_folderProvider.GeodataDir, TGLConfigData.crsDatabaseName);

            if (File.Exists(newCrsFilePath))
            {
                File.Copy(newCrsFilePath, oldCrsFilePath, true);
            }
            else
            {
                _assetHelper.CopyAssetFile("ApplicationData/stock/fixed/" + TGLConfigData.crsDatabaseName, oldCrsFilePath);
            }
        }

        private void CreateCRSufferingBoxXML(Dictionary<string, int> filesCurrent)
        {
            // The bounding-box file is built on a first install. An existing file is rebuilt only
            // when version info exists and the stored GeneralVersion is below 87; with an empty
            // dictionary, an existing file is kept as it is.
            var crsFilePath = Path.Combine(_folderProvider.FixedDir, "CRSBoundingBoxes.xml");

            if (File.Exists(crsFilePath))
            {
                if (filesCurrent.Count > 0)
                {
                    if (filesCurrent.TryGetValue("GeneralVersion", out var existingVersion) == false)
                    {
                        existingVersion = -1;
                    }

                    if (87 > existingVersion)
                    {
                        File.Delete(crsFilePath);
                        SaveCrsFilter(crsFilePath);
                    }
                }
                return;
            }

            SaveCrsFilter(crsFilePath);
        }

        private void SaveCrsFilter(string filePath)
        {
            // The filter gets FixedDir as its input. It runs after the steps that fill that
            // folder, including the crs database copied by ExportSystemBaseMapsGgfToAppData.
            new CRSFilter().CreateCRSBoundingBoxXML(_folderProvider.FixedDir).Save(filePath);
        }

        private void CreateMediaFiles()
        {
            var dataDir = _folderProvider.GeodataDir;
            // The geoid grid is copied from the assets only when it is missing, so an existing
            // file is never overwritten by this step.
            var ggfFile = Path.Combine(dataDir, "ww15mgh.ggf");
            if (!Directory.Exists(dataDir))
            {
                Directory.CreateDirectory(dataDir);
            }
            if (Directory.Exists(dataDir) && !File.Exists(ggfFile))
            {
                _assetHelper.CopyAssetFile("ApplicationData/stock/fixed/ww15mgh.ggf", ggfFile);
            }
        }

        /// <summary>
        /// Empty .nomedia files keep the media scanner out of the sound and configuration folders.
        /// Any failure is logged instead of thrown, so startup goes on without them.
        /// </summary>
        private void CreateNoMediaFiles()
        {
            var wavDirNoMediaFile = Path.Combine(_folderProvider.WavDir, ".nomedia");
            var noMediaFile = Path.Combine(_folderProvider.ConfigFilesDir, ".nomedia");

            try
            {
                if (!Directory.Exists(_folderProvider.WavDir))
                {
                    var wavDir = Directory.CreateDirectory(_folderProvider.WavDir);
                }

                if (File.Exists(wavDirNoMediaFile) == false)
                {
                    File.Create(wavDirNoMediaFile);
                }

                if (Directory.Exists(_folderProvider.ConfigFilesDir) == false)
                {
                    Directory.CreateDirectory(_folderProvider.ConfigFilesDir);
                }

                if (File.Exists(noMediaFile) == false)
                {
                    File.Create(noMediaFile);
                }
            }
            catch (Exception exception)
            {
                _diagnostics.CommonDiagnostics(exception);
            }
        }

        /// <summary>
        /// The file holds an Int32 count followed by that many pairs, each a length-prefixed string
        /// key and an Int32 value, in the format WriteAppDataInfo produces. With a repeated key,
        /// the last value wins. If the file is cut short or corrupt, the exception is logged and
        /// the pairs read before it are returned.
        /// </summary>
        private Dictionary<string, int> ReadAppDataInfo(string appDataInfoFilePath)
        {
            var versionDict = new Dictionary<string, int>();

            try
            {
                if (File.Exists(appDataInfoFilePath))
                {
                    using (var fs = new FileStream(appDataInfoFilePath, FileMode.Open))
                    {
                        using (var br = new BinaryReader(fs))
                        {
                            var size = br.ReadInt32();
                            int value = 0;
                            for (int i = 0; i < size; i++)
                            {
                                var key = br.ReadString();

                                value = br.ReadInt32();
                                versionDict[key] = value;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _diagnostics.CommonDiagnostics(exception);
            }

            return versionDict;
        }

        private void WriteAppDataInfo(Dictionary<string, int> versionDict, string appDataInfoFilePath)
        {
            try
            {
                // FileMode.Create truncates the old file. Example: two entries produce the count
                // 2, then "GeneralVersion" with its value, then "MapsVersion" with its value.
                // Failures are logged, not thrown.
                using (var fs = new FileStream(appDataInfoFilePath, FileMode.Create))
                {
                    using (var br = new BinaryWriter(fs))
                    {
                        br.Write(versionDict.Count);
                        foreach (var pair in versionDict)
                        {
                            br.Write(pair.Key);
                            br.Write(pair.Value);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _diagnostics.CommonDiagnostics(exception);
            }
        }

        private void ClearLogging()
        {
            // Asks the diagnostics service to clear old logging files, passing it the value 5.
            _diagnostics.ClearLoggingFiles(5);
        }
        #endregion

        #region License

        /// <summary>
        /// Returns one of three results. It returns null when there is no internet access, and
        /// Authenticate then goes on as if signed in. It returns false when authentication failed.
        /// It returns true otherwise, and sets tidUserChanged only when both the current and the
        /// stored user id are non-empty and differ.
        /// </summary>
        private async Task<bool?> SignIn()
        {
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                return null;
            var authHandlerRes = await _authenticationHandler.GetAuthenticated();
            if (authHandlerRes == false)
            {
                ShowLoginButton = true;
                return false;
            }

            var current = await _authenticationHandler.GetUserTid();
            var persisted = _licensingPreferencesShared.GetUserTid();
            // Reset first, so the flag left behind by an earlier run cannot survive when the ids
            // now match or either id is missing.
            Model.Instance.LicensingManager.tidUserChanged = false;

            if (string.IsNullOrEmpty(current))
                return true;

            if (string.IsNullOrEmpty(persisted))
                return true;

            if (string.Equals(current, persisted))
                return true;

            Model.Instance.LicensingManager.tidUserChanged = true;
            return true;
        }

        private async Task GetIpAndCountryAsync()
        {
            // Skipped when offline, so the location query never blocks an offline start.
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                await _brimetoGeoIP.QueryLocationAsync();
        }

        private async Task ShowEulaScreen()
        {
            // Without a EULA to show, startup goes straight on to the project selection page.
            // After a EULA acceptance it goes to the entry page instead.
            if (_eula.EulaScreenRequired == false)
            {
                await Authenticate(false);
                return;
            }

            Model.Instance.ApplicationManager.EulaKeyChanged = true;
            _eula.ShowEulaScreen(OnEulaCompleted);
            // Runs right after the EULA screen is shown, without waiting for it to be accepted.
            SplashInit();
        }

        #endregion
        #region SubParts

        /// <summary>
        /// async void because the EULA screen calls it as a plain callback; exceptions from
        /// Authenticate are not seen by that caller.
        /// </summary>
        private async void OnEulaCompleted()
        {
            await Authenticate(true);
        }

        private async Task Authenticate(bool showEntryPage)
        {
            ProgressText = _translationManager.GetTranslationFromId("authenticatingSplash");
            var signInResult = await SignIn();
            // Only an explicit false stops here. An offline null goes on to location and
            // licensing.
            if (signInResult.HasValue && signInResult.Value == false)
            {
                ShowLoginButton = true;
                ProgressText = null;
                return;
            }

            ProgressText = _translationManager.GetTranslationFromId("setupLocationSplash");
            await GetIpAndCountryAsync();

            ProgressText = _translationManager.GetTranslationFromId("fetchingLicensesSplash");
            // The same InitializeUi call is passed as the dialog callback. When the license dialog
            // is shown and closed, that callback opens the UI instead of this method.
            var licenseResult = await CompleteLicensing(() => InitializeUi(showEntryPage));
            // null means the license dialog is now in charge and will open the UI itself, so
            // nothing more happens here.
            if (licenseResult.HasValue == false)
            {
                return;
            }

            if (licenseResult.Value)
            {
                InitializeUi(showEntryPage);
                return;
            }
            ShowLoginButton = true;
            ProgressText = null;
        }

        /// <summary>
        /// Returns one of three results. It returns false when licensing is not server-based, when
        /// no result came back, or when the result is an error. It returns null when messages are
        /// shown in a dialog that will run onLicenseInfoClosed. It returns true when there is
        /// nothing to show. An error with messages shows the dialog without a callback and returns
        /// false, so the login button appears behind it.
        /// </summary>
        private async Task<bool?> CompleteLicensing(Action onLicenseInfoClosed)
        {
            // A toast names the license environment whenever it is not Production.
            if (_serviceUrlProvider.BrimetoServicesDeploymentEnvironmentType != BrimetoEndpointType.Production)
            {
                _toastManager.ShowToastShort(string.Format("License Environment: {0}", _serviceUrlProvider.BrimetoServicesDeploymentEnvironmentType), ToastType.Info);
            }

            if (_brimetoLicensingService.LicensingType != LicensingType.LicenseServer)
            {
                return false;
            }

            var licenseResult = await _brimetoLicensingService.GetLicenseAsync();

            if ((licenseResult != null) && licenseResult.MessageList != null)
            {
                if (licenseResult.MessageList.Any())
                {
                    _navigationManager.ShowLicenseInfoDialog(
                            licenseResult.MessageList,
                            (licenseResult.IsError) ? null : onLicenseInfoClosed);
                }
            }

            if (licenseResult == null)
            {
                return false;
            }

            if (licenseResult.IsError)
            {
                return false;
            }

            if (licenseResult.MessageList != null && licenseResult.MessageList.Any())
            {
                return null;
            }
            return true;
        }

        private void SplashInit()
        {
            // For one manufacturer, a scroll threshold of 30 is switched on and both values are
            // saved to the configuration. Other devices keep their current settings.
            var currrentManufacture = _deviceName.Manufacturer;
            if (currrentManufacture.ToLower().Equals("samsung"))
            {
                Model.Instance.ApplicationManager.useScrollThreshold = true;
                config.UpdateEntry("UseScrollThreshold", Model.Instance.ApplicationManager.useScrollThreshold);
                Model.Instance.ApplicationManager.mapScrollThreshold = 30;
                config.UpdateEntry("ScrollThreshold", Model.Instance.ApplicationManager.mapScrollThreshold);
            }
        }

        #endregion

        #region OpenSource infos

        private void PreLoadTGLibs()
        {
            // Called before the file steps, which build CRSFilter data from the copied databases.
            TGLConfig.PreLoadLibs();
        }

        #endregion
        #region Diagnostics

        /// <summary>
        /// The app's native libraries are built for the ARM and x86 ABIs, 32 and 64 bit. A device
        /// whose architecture could not be read is not turned away.
        /// </summary>
        private bool IsDeviceArchitectureSupported()
        {
            // The value comes from CheckABIs, which stores the bare ABI name without the bit-size
            // suffix. An empty value means the architecture could not be read, and such a device
            // is not turned away.
            var architecture = _diagnostics.DeviceArchitecture;
            if (string.IsNullOrEmpty(architecture))
            {
                return true;
            }

            return new[] { "arm64-v8a", "armeabi-v7a", "x86", "x86_64" }.Contains(architecture);
        }

        private void CheckABIs()
        {
            // From SDK 21 on, the supported ABIs are joined with ';' and the first one is taken as
            // the one in use; earlier versions read CpuAbi directly. Example: arm64-v8a and
            // armeabi-v7a give "arm64-v8a;armeabi-v7a", and arm64-v8a is used.
            var cpuAbi = "";
            if (_deviceName.SdkVersion >= 21)
            {
                var supportedAbis = _deviceName.SupportedAbis;
                if (supportedAbis != null)
                {
                    var abis = string.Empty;
                    foreach (var abi in supportedAbis)
                    {
                        if (string.IsNullOrEmpty(abis) == false)
                            abis += ";";
                        abis += abi;
                    }

                    if (string.IsNullOrEmpty(abis) == false)
                    {
                        cpuAbi = abis.Split(';')[0];

                        _diagnostics.CommonDiagnostics($"Android Abis, supported: {abis}");
                        _diagnostics.CommonEvent($"Android Abis, supported: {abis}", null);

                    }
                }
            }
            else
            {
                cpuAbi = _deviceName.CpuAbi;
            }

            // With no ABI found, DeviceArchitecture keeps its earlier value.
            if (string.IsNullOrEmpty(cpuAbi))
                return;

            _diagnostics.DeviceArchitecture = cpuAbi;


            // The suffix is added only to the logged text, after DeviceArchitecture was stored.
            // "x86_64" and "arm64-v8a" contain "64" and log as 64-bit; "armeabi-v7a" and "x86" log
            // as 32-bit.
            var appendix = (cpuAbi.Contains("64")) ? " (64-bit)" : " (32-bit)";
            cpuAbi = cpuAbi + appendix;

            _diagnostics.CommonDiagnostics($"Android Abis, used: {cpuAbi}");
            _diagnostics.CommonEvent($"Android Abis, used: {cpuAbi}", null);
        }
        #endregion
    }
}
