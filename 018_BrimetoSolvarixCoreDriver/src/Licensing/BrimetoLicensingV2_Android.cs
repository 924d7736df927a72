/*
 * Logs a user in to the V2 licensing service and turns the downloaded license group into
 * LicenseInfo entries and user-facing warnings. It also registers the SSI driver assemblies on
 * Android. GetLicenseAsync drives the main path: select the endpoint, register drivers, log in
 * online with tokens from the authentication handler or offline with the stored TID, then
 * LoadLicenseAsync and CheckLicenses. The logged-in user, LicenseInfos and LicenseFlavor are
 * shared by login, loading, the Catalyst reload and logout, so ReloadCatalystLicense only acts
 * after a load has produced a Catalyst entry. Driver manager events keep the GNSS driver model and
 * the selected GNSS device in step with the drivers that are found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Brimeto.Licensing;
using Brimeto.Licensing.V2;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.TypesAndEnums;
using Brimeto.Ssi;
using Brimeto.Ssi.Core.Portable;
using Brimeto.Ssi.DriverCommon.Core.Android;
using Brimeto.Ssi.DriverManagement;
using Xamarin.Essentials;
using Application = Android.App.Application;

namespace Brimeto.Solvarix.Core.Driver.Licensing
{
    /// <summary>
    /// Android implementation of IBrimetoLicensingV2, holding the current user and the license
    /// entries derived from that user's license group.
    /// </summary>
    public class BrimetoLicensingV2_Android : IBrimetoLicensingV2
    {
        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics _diagnostics;
        private readonly ILicensingPreferencesShared _licensingPreferences;
        private readonly IVersionInfo _versionInfo;
        private readonly IGNSSDriverModel _gnssDriverModel;
        private readonly ITranslationManager _translationManager;
        private readonly IAuthenticationHandler _authenticationHandler;
        private readonly IServiceUrlProvider _serviceUrlProvider;
        private readonly ISolvarix _solvarix;
        private readonly INotificationManager _notificationManager;
        private readonly Brimeto.Solvarix.IFolderProvider.IFolderProvider _folderProvider;
        private const string ApplicationId = "YOUR-APPLICATION-ID"; // Apps back-end API
        private const string AndroidClientId = "YOUR-ANDROID-CLIENT-ID"; // Android API clientid with auth0
        private const string IosClientId = "YOUR-IOS-CLIENT-ID"; // iOS API clientid with auth0

        #region variables

        /// <summary>
        /// V2 licensing client created in the constructor from the Android application context;
        /// login, download, license group reads and logout all go through it.
        /// </summary>
        private readonly ILicensing _licensing;
        private readonly LicensingManager _licensingManager;
        /// <summary>
        /// Current user: set by the online login in DownloadLicenseAsync or the offline TID login,
        /// and cleared by Logout. GetLicenseGroup calls are made for this user.
        /// </summary>
        private IBrimetoUser _brimetoUser;

        /// <summary>
        /// A license source that starts with this prefix, or with CatalystSourceName ignoring case,
        /// is classed as Catalyst by both LoadLicenseAsync and ReloadCatalystLicense.
        /// </summary>
        private const string CatalystSourcePrefix = "CAT-";
        private const string CatalystSourceName = "Catalyst";
        /// <summary>
        /// A source that starts with this prefix, checked with the default comparison rather than
        /// the case-insensitive one, is classed as a Solvarix license.
        /// </summary>
        private const string SolvarixAndroidSourcePrefix = "PMA";

        // Heart Beat days
        private const int HeartBeatWarningDays = 5; //show the message if equal or less than this value
        /// <summary>
        /// Besides being the day count subtracted in the heart beat recommendation text, a Solvarix
        /// license with fewer days left than this takes over the heart beat entry.
        /// </summary>
        private const int HeartBeatMinDays = 30; //min value

        #endregion

        #region properties

        private DriverManager _driverManager;
        /// <summary>
        /// Created lazily on first use, so the application context is only touched once
        /// registration or a SetBrimetoUser call needs the manager. Later calls reuse the same
        /// instance and its event subscriptions.
        /// </summary>
        private DriverManager SsiDriverManager
        {
            get
            {
                if(_driverManager == null)
                {
                    _driverManager = new DriverManager(LicensingMode.AndroidServiceNoProviders, ApplicationId, Application.Context.ApplicationContext);
                }

                return _driverManager;
            }
        }

        /// <summary>
        /// Set only after every driver assembly registered without an exception. GetLicenseAsync
        /// retries registration on each call while this stays false.
        /// </summary>
        private bool _driversRegistered;

        /// <summary>
        /// The getter returns LicenseServer when the config entry is missing or true, and OnDevice
        /// only when the entry exists and is false.
        /// </summary>
        public LicensingType LicensingType
        {
            get
            {
                bool specific = false;

                if(!config.FindEntry(ConfigurationKeyEnum.LicenseSpecific.ToString(), ref specific) || specific) return LicensingType.LicenseServer;

                return LicensingType.OnDevice;
            }
            set
            {
                // Updates the catalyst flag that RegisterDrivers reads to decide whether the
                // Catalyst driver assembly is loaded, then persists the same choice to the config
                // file.
                Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.catalyst = value == LicensingType.LicenseServer;
                config.UpdateEntry(ConfigurationKeyEnum.LicenseSpecific.ToString(), value == LicensingType.LicenseServer);
                config.saveconfigfile();
            }
        }

        /// <summary>
        /// Starts as Android and is changed while licenses are read from Catalyst and Solvarix
        /// sources. Logout resets it to Android.
        /// </summary>
        public LicensingFlavor LicenseFlavor { get; private set; } = LicensingFlavor.Android;

        /// <summary>
        /// Filled by LoadLicenseAsync, with the heart beat entry added first, and read through the
        /// typed properties below. ReloadCatalystLicense swaps the Catalyst entry in place.
        /// </summary>
        public List<LicenseInfo> LicenseInfos { get; } = new List<LicenseInfo>();

        /// <summary>
        /// Returns the first Catalyst entry, or null when none has been loaded.
        /// </summary>
        public LicenseInfo CatalystLicenseInfo
        {
            get
            {
                return LicenseInfos.FirstOrDefault(l => l.Type == LicenseTypes.Catalyst);
            }
        }

        public LicenseInfo SolvarixLicenseInfo
        {
            get
            {
                return LicenseInfos.FirstOrDefault(l => l.Type == LicenseTypes.Solvarix);
            }
        }

        /// <summary>
        /// Null until LoadLicenseAsync has read a license group, because the heart beat entry is
        /// created only there.
        /// </summary>
        public LicenseInfo HeartBeatLicenseInfo => LicenseInfos.FirstOrDefault(l => l.Type == LicenseTypes.HeartBeat);
        #endregion


        /// <summary>
        /// Resolves the collaborators from DependencyManager and takes the licensing manager from
        /// the Model singleton. The driver manager is not created here.
        /// </summary>
        public BrimetoLicensingV2_Android()
        {
            _diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
            _versionInfo = DependencyManager.Get<IVersionInfo>();
            _gnssDriverModel = DependencyManager.Get<IGNSSDriverModel>();
            _licensingManager = Brimeto.Solvarix.Core.Model.Model.Instance.LicensingManager;
            _authenticationHandler = DependencyManager.Get<IAuthenticationHandler>();
            _solvarix = DependencyManager.Get<ISolvarix>();
            _serviceUrlProvider = DependencyManager.Get<IServiceUrlProvider>();
            _licensing = LicensingFactory.CreateV2Licensing(Application.Context.ApplicationContext);
            _notificationManager = DependencyManager.Get<INotificationManager>();
            _folderProvider = DependencyManager.Get<Brimeto.Solvarix.IFolderProvider.IFolderProvider>();
            _licensingPreferences = DependencyManager.Get<ILicensingPreferencesShared>();
            _translationManager = DependencyManager.Get<ITranslationManager>();
        }

        /// <summary>
        /// Prepares the SSI driver manager and records whether it succeeded. Any exception is
        /// logged and leaves _driversRegistered false so the next GetLicenseAsync call tries again.
        /// </summary>
        private void PreRegisterSsiDrivers()
        {
            _diagnostics.GNSSDiagnostics("PreRegisterSsiDrivers start");

            try
            {
                // The native library directory is set before any driver assembly is registered.
                NativeDependencyLoader.Instance.LibDir = _versionInfo.NativeLibraryDir;

                // A failure to read the SDK version is swallowed so it cannot stop driver
                // registration.
                try
                {
                    Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.TPSDKVersion = DriverVersion.SdkVersion;
                }
                catch { }

                // Accessing SsiDriverManager here creates the manager if it does not exist yet.
                RegisterDrivers(SsiDriverManager);

                _driversRegistered = true;
            }
            catch(Exception ex)
            {
                _driversRegistered = false;
                _diagnostics.GNSSDiagnostics(ex, "PreRegisterSsiDrivers failed");
            }
        }

        /// <summary>
        /// Registers the RSeries assembly, then Catalyst when the catalyst flag is set, then SP80.
        /// The license, new-driver and clear-drivers events are subscribed after all three loads
        /// succeed.
        /// </summary>
        private void RegisterDrivers(DriverManager driverManager)
        {
            _diagnostics.GNSSDiagnostics("PreRegisterSsiDrivers RegisterDriverAssembly RSeries");
            RegisterDriverAssembly(driverManager, "Brimeto.Ssi.Driver.CarpoBased.Driver.RSeries.Android");

            if(Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.catalyst)
            {
                _diagnostics.GNSSDiagnostics("PreRegisterSsiDrivers RegisterDriverAssembly Catalyst");
                RegisterDriverAssembly(driverManager, "Brimeto.Ssi.Driver.AndroidService.Driver.Catalyst.Android");
            }

            _diagnostics.GNSSDiagnostics("PreRegisterSsiDrivers RegisterDriverAssembly SPxx-Series");
            RegisterDriverAssembly(driverManager, "Brimeto.Ssi.Driver.CarpoBased.Driver.SP80.Android");

            // A license failure reported by the driver manager resets the GNSS device to the
            // internal default and warns the user.
            driverManager.LicenseException += DriverManager_LicenseException;
            driverManager.NewDriver += DriverManager_NewDriver;
            driverManager.ClearDrivers += DriverManager_ClearDrivers;
        }

        /// <summary>
        /// Assembly.Load resolves the assembly by display name and throws if it cannot be found.
        /// PreRegisterSsiDrivers catches that throw.
        /// </summary>
        private void RegisterDriverAssembly(IDriverManager driverManager, string assemblyName)
        {
            driverManager.RegisterDriverAssembly(Assembly.Load(assemblyName));
        }

        /// <summary>
        /// Falls back to selecting the GNSS device straight from the saved driver model settings.
        /// GetLicenseAsync calls it only when driver registration failed.
        /// </summary>
        private void UpdateGnssDevice()
        {
            // Does nothing when there is no Solvarix instance or a GNSS unit is already set, so an
            // existing unit is never replaced.
            if(_solvarix == null || _solvarix.GNSSUnit != null) return;

            try
            {
                _solvarix.SetGNSSdevice(_gnssDriverModel.gps7_manu, _gnssDriverModel.gps7_model, _gnssDriverModel.gps7_extAntenna, "", null, new BrimetoPrecisionSDKparams(_gnssDriverModel.TrmPSDK_GNSS));
            }
            catch(Exception ex)
            {
                _diagnostics.GNSSDiagnostics(ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Maps the deployment environment to a licensing endpoint. Production goes to Production,
        /// and Development or Staging both go to Stage. Any other value leaves the endpoint
        /// unchanged.
        /// </summary>
        private void SelectEndpoint()
        {
            if(_licensing == null) return;

            var selectedServer = _serviceUrlProvider.BrimetoServicesDeploymentEnvironmentType;

            if(selectedServer == BrimetoEndpointType.Production)
            {
                _licensing.SelectEndpoint(Brimeto.Licensing.V2.Endpoint.Production);
                return;
            }

            if(selectedServer == BrimetoEndpointType.Development || selectedServer == BrimetoEndpointType.Staging)
            {
                _licensing.SelectEndpoint(Brimeto.Licensing.V2.Endpoint.Stage);
            }
        }

        /// <summary>
        /// Returns IsError false with any warnings from CheckLicenses on success. It returns an
        /// error result when no user could be logged in, and a translated message when a
        /// LicenseException escapes any step.
        /// </summary>
        public async Task<LicensingResult> GetLicenseAsync()
        {
            LicensingResult result = null;

            // The endpoint is chosen before any licensing call so that login and download reach
            // the chosen environment.
            SelectEndpoint();

            if (!_driversRegistered) PreRegisterSsiDrivers();

            // Runs only when registration failed, so a GNSS device is still chosen without the
            // driver manager events.
            if (!_driversRegistered) UpdateGnssDevice();

            try
            {
                // The online path runs only with full internet access. DownloadLicenseAsync both
                // logs in and downloads the license, and its result is kept for the offline
                // fallback below.
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    _diagnostics.LaunchpadDiagnostics("Login:", "online");

                    result = await DownloadLicenseAsync();
                }

                // Successful online login: the TID is stored for later offline logins and passed
                // to the driver manager, and the user name goes to the licensing manager.
                if ((_brimetoUser != null) && Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    _licensingPreferences.SetUserTid(_brimetoUser.TID);
                    SsiDriverManager.SetBrimetoUser(_brimetoUser.TID);
                    _licensingManager.TidUserName = _brimetoUser.Name;
                    _diagnostics.LaunchpadDiagnostics("Login:", "login successful.");
                }
                else
                {
                    // Reached when offline, or when online login produced no user. It then tries
                    // the TID stored by an earlier online login.
                    _diagnostics.LaunchpadDiagnostics("Login:", "Failed to login online");

                    _diagnostics.LaunchpadDiagnostics("Login:", "Try offline login");
                    string tid = _licensingPreferences.GetUserTid();

                    if (tid != null)
                    {
                        // Offline login from the stored TID, without network tokens.
                        _brimetoUser = _licensing.Login(tid);

                        if (_brimetoUser != null)
                        {
                            SsiDriverManager.SetBrimetoUser(tid);
                            _diagnostics.LaunchpadDiagnostics("Login:", "offline login successful.");
                        }
                    }

                    if (_brimetoUser == null)
                    {
                        // A stored TID that no longer logs in is cleared, so the next offline
                        // attempt does not reuse it.
                        if(tid != null) _licensingPreferences.SetUserTid(null);

                        SsiDriverManager.SetBrimetoUser(null);

                        _diagnostics.LaunchpadDiagnostics("Login:", "Failed to login offline");

                        // When an online attempt ran, its result is returned. That can be the
                        // authentication or download error, or an empty success result even though
                        // no user was obtained.
                        if(result != null) return result;
                    }
                }

                // With neither login producing a user and no online result, the error text is the
                // expired heart beat message.
                if (_brimetoUser == null)
                {
                    return new LicensingResult { IsError = true, MessageList = new List<string> { _translationManager.GetTranslationFromId("HeartBeatExpired") } };
                }

                // The diagnostics id becomes the TID hash before the licenses are read.
                // CheckLicenses may still replace it with the device serial.
                SetDiagnosticsId(_brimetoUser);

                //Load license
                _diagnostics.LaunchpadDiagnostics("Login:", "Try to load license");
                // LoadLicenseAsync handles its own exceptions, so a failed read reaches
                // CheckLicenses with few or no entries, which then reports a missing subscription.
                await LoadLicenseAsync();
                _diagnostics.LaunchpadDiagnostics("Login:", "Load license successful");

                CheckLicenses(out List<string> messages);
                return new LicensingResult { IsError = false, MessageList = messages };
            }
            catch (LicenseException ex)
            {
                // A LicenseException clears the driver manager user before the error text is
                // built.
                SsiDriverManager.SetBrimetoUser(null);
                string text = GetErrorMessage(ex);
                return new LicensingResult { IsError = true, MessageList = new List<string> { text } };
            }
        }

        /// <summary>
        /// Refreshes only the Catalyst entry: it downloads again when online, then rebuilds that
        /// entry from the license group. Errors are logged and not passed to the caller.
        /// </summary>
        public async Task ReloadCatalystLicense()
        {
            // Nothing is reloaded unless LoadLicenseAsync already produced a Catalyst entry.
            if ((CatalystLicenseInfo == null)) return;

            try
            {
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    _diagnostics.LaunchpadDiagnostics("Refresh license:", "Try to download license");

                    // The ID token is refreshed before the download so DownloadLicenseAsync logs
                    // in with current tokens.
                    await _authenticationHandler.GetIdTokenRefreshed();

                    await DownloadLicenseAsync();

                    _diagnostics.LaunchpadDiagnostics("Refresh license:", "Download license successful.");
                }
                else
                {
                    _diagnostics.LaunchpadDiagnostics("Refresh license: refresh via internet not possible");
                }

                // Runs even without internet, so the license group already held by the licensing
                // client is re-read.
                ILicenseGroup licenseGroup = _licensing.GetLicenseGroup(_brimetoUser, ApplicationId);

                if (licenseGroup != null)
                {
                    _diagnostics.LaunchpadDiagnostics("LicensingV2, LicenseGroup:");

                    if ((licenseGroup.Messages != null) && (licenseGroup.Messages.Count > 0))
                    {
                        _diagnostics.LaunchpadDiagnostics("LicensingV2, Messages: ");
                        foreach (Message message in licenseGroup.Messages)
                        {
                            _diagnostics.LaunchpadDiagnostics("LicensingV2, Message Id: ", message.Id);
                            _diagnostics.LaunchpadDiagnostics("LicensingV2, Message Status: ", message.Status.ToString());
                            _diagnostics.LaunchpadDiagnostics("LicensingV2, Message Source: ", message.Source);
                            _diagnostics.LaunchpadDiagnostics("LicensingV2, Message Detail: ", message.Detail);
                            _diagnostics.LaunchpadDiagnostics("LicensingV2, Message Error: ", message.Error);
                        }
                    }

                    // Licenses with a null source are skipped. The first Catalyst-matching license
                    // replaces the old Catalyst entry and ends the loop.
                    foreach (var license in licenseGroup.Licenses)
                    {
                        if (license.Source == null) continue;

                        if (license.Source.StartsWith(CatalystSourcePrefix) || license.Source.StartsWith(CatalystSourceName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            var licenseInfo = new LicenseInfo { Type = LicenseTypes.Catalyst };

                            // SKU and flavor are both parsed from the source string. A flavor of
                            // none keeps the current LicenseFlavor.
                            licenseInfo.SubscriptionType = licenseInfo.SkuEnum(license.Source);
                            LicensingFlavor flavor = licenseInfo.FlavorEnum(license.Source);

                            if (flavor != LicensingFlavor.none)
                            {
                                LicenseFlavor = flavor;
                            }

                            if (license.HasExpired)
                            {
                                licenseInfo.SubscriptionState = SubscriptionStates.Expired;
                            }
                            else
                            {
                                // An unparsable expiry string leaves UTCExpiredDateTime unset
                                // instead of storing DateTime.MinValue.
                                DateTime expiryDate = DateTime.TryParse(license.UTCExpiryDateTime, out DateTime time) ? time : DateTime.MinValue;

                                if (expiryDate != DateTime.MinValue) licenseInfo.UTCExpiredDateTime = expiryDate;

                                licenseInfo.DaysUntilExpired = license.DaysUntilExpired();
                                // Five or fewer days left already counts as expired. For example,
                                // 4 days gives Expired and 6 gives Valid.
                                licenseInfo.SubscriptionState = licenseInfo.DaysUntilExpired <= HeartBeatWarningDays ? SubscriptionStates.Expired : SubscriptionStates.Valid;
                            }

                            licenseInfo.LicenseName = license.Name;

                            _diagnostics.LaunchpadDiagnostics("LicensingV2: ", $"{license.Source} | {license.Name}");

                            // Removing the old entry before adding keeps at most one Catalyst
                            // entry. When there is none, Remove(null) finds nothing and the list
                            // is unchanged.
                            LicenseInfos.Remove(CatalystLicenseInfo);

                            LicenseInfos.Add(licenseInfo);

                            // Type was just set to Catalyst, so the loop always stops after the
                            // first matching license.
                            if (licenseInfo.Type == LicenseTypes.Catalyst)
                            {
                                //we found our license
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _diagnostics.LaunchpadDiagnostics(ex, "LicensingV2: No Catalyst license found on device matching the application id!");
            }
        }

        /// <summary>
        /// Does nothing when no user is logged in. Otherwise it clears the user from the driver
        /// manager, logs out of the licensing client, and resets the stored TID and the flavor.
        /// LicenseInfos is left as it was.
        /// </summary>
        public async Task Logout()
        {
            if (_brimetoUser == null)
            {
                _diagnostics.LaunchpadDiagnostics("Logout:", "No user logged in to log out.");
                return;
            }

            try
            {
                SsiDriverManager.SetBrimetoUser(null);

                // The name is read before the user reference is cleared so it can still be logged.
                string name = _brimetoUser.Name;
                _licensing.Logout(_brimetoUser, ApplicationId);
                _diagnostics.LaunchpadDiagnostics("Logout:", name + " logout");
                _brimetoUser = null;
                _licensingPreferences.SetUserTid(null);
                LicenseFlavor = LicensingFlavor.Android;
            }
            catch (LicenseException ex)
            {
                _diagnostics.LaunchpadDiagnostics("Logout:", ex.Message);
            }
        }

        /// <summary>
        /// Builds the user-facing error text. No internet always gives the no-network text,
        /// whatever the exception.
        /// </summary>
        private string GetErrorMessage(Exception exception)
        {
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                return _translationManager.GetTranslationFromId("_noNetworkConnection");
            }


            if (exception is LicenseException ex)
            {
                if (ex.LicenseError == null)
                {
                    return _translationManager.GetTranslationFromId("AuthenticationFailed");
                }

                // A message containing 503 or 401 anywhere maps to the generic authentication
                // text. Any other license error message is returned as is.
                if (ex.LicenseError.Message.Contains("503") || ex.LicenseError.Message.Contains("401"))
                {
                    return _translationManager.GetTranslationFromId("AuthenticationFailed");
                }

                return ex.LicenseError.Message;
            }

            // Exceptions that are not LicenseException also get the generic authentication text.
            return _translationManager.GetTranslationFromId("AuthenticationFailed");
        }

        /// <summary>
        /// Produces at most one kind of warning, checked in priority order: heart beat expired or
        /// multiple use, then Solvarix expired or missing, then per-license expiry warnings. The
        /// "tidLicensing" entry and the diagnostics license type are only updated when no message
        /// was added.
        /// </summary>
        private void CheckLicenses(out List<string> messages)
        {
            // Always assigned first, so callers receive an empty list when every license is fine.
            messages = new List<string>();

            LicenseInfo heartBeatLicenseInfo = HeartBeatLicenseInfo;

            // Heart beat problems win over everything else. The message is the LicenseName that
            // LoadLicenseAsync stored, for example the multiple-use text.
            if (heartBeatLicenseInfo != null && (heartBeatLicenseInfo.SubscriptionState == SubscriptionStates.Expired || heartBeatLicenseInfo.SubscriptionState == SubscriptionStates.MultipleUse))
            {
                messages.Add(heartBeatLicenseInfo.LicenseName);

                return;
            }

            LicenseInfo solvarixLicenseInfo = SolvarixLicenseInfo;

            if ((solvarixLicenseInfo != null) && solvarixLicenseInfo.SubscriptionState == SubscriptionStates.Expired)
            {
                messages.Add($"{solvarixLicenseInfo.LicenseName} {_translationManager.GetTranslationFromId("IsExpired")}");
                return;
            }
            else if (solvarixLicenseInfo == null || LicenseFlavor == LicensingFlavor.none)
            {
                var noSubscription = _translationManager.GetTranslationFromId("NoSolvarixAndroidSubscription");

                messages.Add(noSubscription);
                return;
            }
            else
            {
                // Heart beat is excluded here because its state was handled above. Solvarix,
                // Catalyst and product entries are all checked.
                List<LicenseInfo> list = LicenseInfos.Where((LicenseInfo d) => d.Type != LicenseTypes.HeartBeat).ToList();

                foreach (LicenseInfo item in list)
                {
                    if (item.SubscriptionState == SubscriptionStates.Expired)
                    {
                        // Expired non-Base entries each add a days-remaining line and the loop
                        // goes on. A Base entry adds its own line and returns straight away,
                        // keeping any lines added before it.
                        if (item.SubscriptionType != SKU.Base)
                        {
                            messages.Add($"{item.LicenseName}: {item.DaysUntilExpired} {_translationManager.GetTranslationFromId("_gl_daysrem")}");
                        }
                        else
                        {
                            // Catalyst license
                            TimeSpan timeSpan = item.UTCExpiredDateTime - DateTime.UtcNow;
                            // Hours and Minutes are the components of the TimeSpan, so days are
                            // dropped. For example, 1 day 2 h 5 min left prints "2h 5min".
                            string timeRemaining = string.Format("{0:D}h {1:D}min", timeSpan.Hours, timeSpan.Minutes);

                            messages.Add($"{item.LicenseName}: {_translationManager.GetTranslationFromId("_calib_expire")} {timeRemaining}");
                            return;
                        }
                    }
                }

                if (messages.Any()) return;

                // This entry is set only when no warning was produced.
                config.UpdateEntry("tidLicensing", true);

                // For Universal, the diagnostics type is the Solvarix license source string rather
                // than the flavor name.
                if(SolvarixLicenseInfo != null && LicenseFlavor == LicensingFlavor.Universal)
                {
                    _diagnostics.LicenseType = SolvarixLicenseInfo.Source;
                    return;
                }

                _diagnostics.LicenseType = LicenseFlavor.ToString();
            }

            // Reached only on the expired or missing Solvarix paths, which replace the TID hash set
            // earlier with the device serial.
            _diagnostics.DiagnosticsId(_diagnostics.DeviceSerial);
        }

        /// <summary>
        /// Uses the SHA-256 hash of the user's TID as diagnostics id
        /// </summary>
        /// <param name="user"></param>
        private void SetDiagnosticsId(IBrimetoUser user)
        {
            // A missing user or an empty TID leaves the current diagnostics id unchanged.
            if (user == null || string.IsNullOrEmpty(user.TID))
                return;

            using (var sha256 = SHA256.Create())
            {
                // Hashing the TID keeps the raw TID out of diagnostics. SHA-256 yields 32 bytes,
                // which Base64 turns into a 44-character id.
                byte[] tidBytes = Encoding.Default.GetBytes(user.TID);

                byte[] hashedTidBytes = sha256.ComputeHash(tidBytes);

                _diagnostics.DiagnosticsId(Convert.ToBase64String(hashedTidBytes));
            }
        }

        /// <summary>
        /// Rebuilds LicenseInfos from the user's license group: a heart beat entry first, then one
        /// entry per license with a source. Exceptions are logged and leave the list as far as it
        /// got.
        /// </summary>
        private async Task LoadLicenseAsync()
        {
            // Cleared at the start, so a failed read leaves no stale entries from an earlier load.
            LicenseInfos.Clear();

            try
            {
                // Without a user there is nothing to read a group for, so it logs in and downloads
                // first. The download result is ignored.
                if (_brimetoUser == null)
                {
                    await DownloadLicenseAsync();
                }

                ILicenseGroup licenseGroup = _licensing.GetLicenseGroup(_brimetoUser, ApplicationId);

                // No license group leaves LicenseInfos empty, and CheckLicenses will report no
                // Solvarix subscription.
                if (licenseGroup == null) return;

                LicenseInfo heartBeatLicenseInfo = new LicenseInfo();
                heartBeatLicenseInfo.Type = LicenseTypes.HeartBeat;
                // The group's own expiry becomes the heart beat; a Solvarix license under
                // HeartBeatMinDays days can override it further down.
                heartBeatLicenseInfo.DaysUntilExpired = licenseGroup.DaysUntilExpired();

                // The group's own expiry sets the first heart beat state: expired, a warning at
                // five days or fewer, or valid.
                if (licenseGroup.HasExpired)
                {
                    heartBeatLicenseInfo.SubscriptionState = SubscriptionStates.Expired;
                    heartBeatLicenseInfo.LicenseName = _translationManager.GetTranslationFromId("HeartBeatExpired");
                }
                else if (licenseGroup.DaysUntilExpired() <= HeartBeatWarningDays)
                {
                    heartBeatLicenseInfo.SubscriptionState = SubscriptionStates.Expired;
                    // Example: with 3 days left the text recommends 30 - 3 = 27 days and then
                    // mentions the 3 remaining days.
                    heartBeatLicenseInfo.LicenseName = $"{_translationManager.GetTranslationFromId("HeartBeatRecommend1")} {HeartBeatMinDays - licenseGroup.DaysUntilExpired()} {_translationManager.GetTranslationFromId("_gl_days")}. {_translationManager.GetTranslationFromId("HeartBeatRecommend2")} {licenseGroup.DaysUntilExpired()} {_translationManager.GetTranslationFromId("_gl_days")}. ";
                }
                else
                {
                    heartBeatLicenseInfo.SubscriptionState = SubscriptionStates.Valid;
                }

                LicenseInfos.Add(heartBeatLicenseInfo);

                _diagnostics.LaunchpadDiagnostics("LicensingV2, Serial number: ", _licensing.SerialNumber.Serial);
                _diagnostics.LaunchpadDiagnostics("LicensingV2, LicenseGroup:");

                if ((licenseGroup.Messages != null) && (licenseGroup.Messages.Count > 0))
                {
                    _diagnostics.LaunchpadDiagnostics("LicensingV2, Messages: ");
                    foreach (Message message in licenseGroup.Messages)
                    {
                        // An exact match of the message error to "multiple use" overrides the
                        // state set above with MultipleUse and its own text.
                        if (message.Error.Equals("multiple use"))
                        {
                            heartBeatLicenseInfo.SubscriptionState = SubscriptionStates.MultipleUse;
                            heartBeatLicenseInfo.LicenseName = _translationManager.GetTranslationFromId("MultipleUse");
                        }

                        _diagnostics.LaunchpadDiagnostics("LicensingV2, Message Id: ", message.Id);
                        _diagnostics.LaunchpadDiagnostics("LicensingV2, Message Status: ", message.Status.ToString());
                        _diagnostics.LaunchpadDiagnostics("LicensingV2, Message Source: ", message.Source);
                        _diagnostics.LaunchpadDiagnostics("LicensingV2, Message Detail: ", message.Detail);
                        _diagnostics.LaunchpadDiagnostics("LicensingV2, Message Error: ", message.Error);
                    }
                }

                _diagnostics.LaunchpadDiagnostics("LicensingV2, DaysSinceLastFetched: ", licenseGroup.DaysSinceLastFetched().ToString());

                // Each license is classed by its source as Catalyst, Solvarix or otherwise
                // Product, and is added after its expiry state is set.
                foreach (ILicenseInfo license in licenseGroup.Licenses)
                {
                    _diagnostics.LaunchpadDiagnostics("LicensingV2, License:");

                    // Source and SourceType are copied before the null check, though an entry with
                    // a null source is never added.
                    var licenseInfo = new LicenseInfo { Source = license.Source, SourceType = license.Type };

                    if (license.Source == null) continue;

                    if (license.Source.StartsWith(CatalystSourcePrefix) || license.Source.StartsWith(CatalystSourceName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        licenseInfo.Type = LicenseTypes.Catalyst;
                        licenseInfo.SubscriptionType = licenseInfo.SkuEnum(license.Source);
                        LicensingFlavor flavor = licenseInfo.FlavorEnum(license.Source);

                        if (flavor != LicensingFlavor.none)
                        {
                            LicenseFlavor = flavor;
                        }
                    }
                    else if (license.Source.StartsWith(SolvarixAndroidSourcePrefix))
                    {
                        licenseInfo.Type = LicenseTypes.Solvarix;
                        licenseInfo.SubscriptionType = licenseInfo.SkuEnum(license.Source);
                        LicensingFlavor flavor = licenseInfo.FlavorEnum(license.Source);

                        // An Android flavor from a Solvarix source does not overwrite a flavor set
                        // earlier, for example by a Catalyst license.
                        if (flavor != LicensingFlavor.Android)
                        {
                            LicenseFlavor = flavor;
                        }

                        // SKU Unknown forces the Android flavor, even after a different flavor was
                        // set above.
                        if (licenseInfo.SubscriptionType == SKU.Unknown)
                        {
                            LicenseFlavor = LicensingFlavor.Android;
                        }

                        // Example: 10 days left is below 30, so the heart beat gets 10 days and
                        // Valid. That replaces any group or multiple-use state set above. 3 days
                        // would give Expired with the recommendation text.
                        int numDays = license.DaysUntilExpired();

                        // A Solvarix license with fewer than HeartBeatMinDays days left also drives
                        // the heart beat entry, replacing the group values set earlier.
                        if (numDays < HeartBeatMinDays)
                        {
                            //add expired license
                            LicenseInfo heartBeatInfo = HeartBeatLicenseInfo;

                            if (heartBeatInfo != null)
                            {
                                heartBeatInfo.DaysUntilExpired = numDays;

                                if (license.HasExpired)
                                {
                                    heartBeatInfo.SubscriptionState = SubscriptionStates.Expired;
                                    heartBeatInfo.LicenseName = _translationManager.GetTranslationFromId("HeartBeatExpired");
                                }
                                else
                                {
                                    heartBeatInfo.SubscriptionState = heartBeatInfo.DaysUntilExpired <= HeartBeatWarningDays ? SubscriptionStates.Expired : SubscriptionStates.Valid;

                                    if (heartBeatInfo.SubscriptionState == SubscriptionStates.Expired)
                                    {
                                        heartBeatInfo.LicenseName = $"{_translationManager.GetTranslationFromId("HeartBeatRecommend2")} {heartBeatInfo.DaysUntilExpired} {_translationManager.GetTranslationFromId("_gl_days")}. ";
                                    }
                                }

                                // heartBeatInfo is the same object that is already in the list.
                                // Removing it and inserting it again at its index keeps it in its
                                // position, and a missing index falls back to the front.
                                int licenseIndex = LicenseInfos.IndexOf(heartBeatInfo);

                                if (licenseIndex < 0 || licenseIndex >= LicenseInfos.Count) licenseIndex = 0;

                                LicenseInfos.RemoveAt(licenseIndex);

                                LicenseInfos.Insert(licenseIndex, heartBeatInfo);
                            }
                        }
                    }
                    else
                    {
                        licenseInfo.Type = LicenseTypes.Product;
                    }

                    // A Solvarix license gets its own state here as well, in addition to any heart
                    // beat change above.
                    if (license.HasExpired)
                    {
                        licenseInfo.SubscriptionState = SubscriptionStates.Expired;
                    }
                    else
                    {
                        // Same rules as for Catalyst: an unparsable expiry leaves the date unset,
                        // and five or fewer remaining days count as Expired.
                        DateTime expiryDate = DateTime.TryParse(license.UTCExpiryDateTime, out DateTime time) ? time : DateTime.MinValue;

                        if (expiryDate != DateTime.MinValue) licenseInfo.UTCExpiredDateTime = expiryDate;

                        licenseInfo.DaysUntilExpired = license.DaysUntilExpired();
                        licenseInfo.SubscriptionState = licenseInfo.DaysUntilExpired <= HeartBeatWarningDays ? SubscriptionStates.Expired : SubscriptionStates.Valid;
                    }

                    licenseInfo.LicenseName = license.Name;

                    _diagnostics.LaunchpadDiagnostics("LicensingV2: ", $"{license.Source} | {license.Name}");
                    // Each license source is also sent as a common diagnostics event.
                    _diagnostics.CommonEvent(license.Source);

                    LicenseInfos.Add(licenseInfo);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from the download or the group read, is logged here
                // and not thrown to GetLicenseAsync.
                _diagnostics.LaunchpadDiagnostics(ex, "LicensingV2: No license found on device matching the application id!");
            }
        }

        /// <summary>
        /// Logs in with the three tokens and downloads the license. It returns an error result for
        /// missing tokens or a failed download, and an empty result on success.
        /// </summary>
        private async Task<LicensingResult> DownloadLicenseAsync()
        {
            string accessToken = null;
            string refreshToken = null;
            string idToken = null;

            // The token getters and the login run on the main thread. _brimetoUser is assigned
            // inside the lambda, so the login happens before the token check below.
            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                accessToken = await _authenticationHandler.GetAccessToken();
                refreshToken = await _authenticationHandler.GetRefreshToken();
                idToken = await _authenticationHandler.GetIdToken();

                _brimetoUser = _licensing.Login(accessToken, refreshToken, idToken);
            });

            // Any one missing token is enough to give the authentication-failed result, and the
            // download is skipped.
            if (accessToken == null || refreshToken == null || idToken == null)
            {
                return new LicensingResult { IsError = true, MessageList = new List<string> { _translationManager.GetTranslationFromId("AuthenticationFailed") } };
            }

            // The download runs on a worker thread. Its exceptions become error results with text
            // from GetErrorMessage instead of being thrown.
            return await Task.Run(() =>
            {
                try
                {
                    _licensing.DownloadLicense(_brimetoUser, ApplicationId);
                    return new LicensingResult();
                }
                catch (Exception ex)
                {
                    _diagnostics.LaunchpadDiagnostics(ex, "LicensingV2: download license failed!");

                    string message = GetErrorMessage(ex);
                    return new LicensingResult { IsError = true, MessageList = new List<string> { message } };
                }
            });
        }

        /// <summary>
        /// Called by the driver manager when a driver becomes available. It records the driver once
        /// in the model and reselects the GNSS device from the saved settings.
        /// </summary>
        private void DriverManager_NewDriver(object sender, NewDriverEventArgs e)
        {
            _diagnostics.GNSSDiagnostics("PreRegisterSsiDrivers Driver ready: " + e.Driver.Information.DisplayName);

            // A duplicate notification for the same driver does not add a second entry.
            if (!_gnssDriverModel.Drivers.Contains(e.Driver))
            {
                _gnssDriverModel.Drivers.Add(e.Driver);
            }

            var gPSconnection = new BrimetoPrecisionSDKparams(_gnssDriverModel.TrmPSDK_GNSS);

            _solvarix?.SetGNSSdevice(_gnssDriverModel.gps7_manu, _gnssDriverModel.gps7_model, _gnssDriverModel.gps7_extAntenna, "", null, gPSconnection);
        }

        /// <summary>
        /// Empties the driver list and resets the model to the default SPS000 model from the
        /// Brimeto manufacturer, then selects it with the internal antenna.
        /// </summary>
        private void DriverManager_ClearDrivers(object sender, EventArgs e)
        {
            _gnssDriverModel.Drivers.Clear();
            _gnssDriverModel.gps7_model = GpsModel.SPS000;
            _gnssDriverModel.gps7_manu = gpsmanufacturer.brimeto;
            var gPSconnection = new BrimetoPrecisionSDKparams(_gnssDriverModel.TrmPSDK_GNSS);

            // The model is reset even when no Solvarix instance exists. Only the device selection
            // is skipped.
            if (_solvarix == null) return;

            _solvarix.SetGNSSdevice(_gnssDriverModel.gps7_manu, _gnssDriverModel.gps7_model, TrotterGnssAntenna.Intern, "", null, gPSconnection);
        }

        /// <summary>
        /// Marks the precision SDK as unlicensed and falls back to the default model with the
        /// internal antenna. When a Solvarix instance exists, it also shows the exception message
        /// as a warning toast.
        /// </summary>
        private void DriverManager_LicenseException(object sender, Exception e)
        {
            _diagnostics.GNSSDiagnostics("PreRegisterSsiDrivers License: Exception:" + e.Message);

            //Known license issue
            Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.BrimetoPrecisionSDK_Licensed = false;

            _gnssDriverModel.gps7_manu = gpsmanufacturer.brimeto;
            _gnssDriverModel.gps7_model = GpsModel.SPS000;

            var gPSconnection = new BrimetoPrecisionSDKparams(_gnssDriverModel.TrmPSDK_GNSS);

            if (_solvarix != null)
            {
                _solvarix.SetGNSSdevice(_gnssDriverModel.gps7_manu, _gnssDriverModel.gps7_model, TrotterGnssAntenna.Intern, "", null, gPSconnection);

                _solvarix.SendNotification(e.Message, ToastType.Warning);
            }

            _diagnostics.GNSSDiagnostics("PreRegisterSsiDrivers Brimeto instrument driver not licensed!");
        }
    }
}
