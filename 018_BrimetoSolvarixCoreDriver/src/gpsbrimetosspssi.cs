/*
 * Describes a family of GNSS receiver models as thin subclasses of two shared driver parents. Each
 * class fixes a display name, a stored model id and a settings prefix, and most also set the
 * capability flags the rest of the app queries. Most classes also name, through SsiDriverDLL, the
 * driver assembly the parent uses; the four classes at the end take that and every flag from
 * GPSBrimetoTrotter. Some flags depend on live state: they report true until the receiver is
 * running, then follow the value inherited from the parent. The DA2 class alone adds a firmware
 * check that downloads a version file, reads one key from it and posts a translated notice when it
 * differs from the firmware held in deviceInfo.
 */
using System;
using System.IO;
using System.Net;
using Xamarin.Essentials;
using System.Linq;

//Logging
using Brimeto.Solvarix.IDiagnostics;

using Brimeto.Solvarix.Core.Driver.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Storage.Core.Interfaces;

using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Ssi.DriverCommon.Interfaces.DAL;
using Brimeto.Ssi.DriverCommon.Interfaces.Gnss.Status;

namespace Brimeto.Solvarix.Core.Driver
{
    /// <summary>
    /// Reports the GNSS_SSI_Minimal model id. It allows the internal modem, an external radio and a
    /// caster source table, and derives its bubble and magnetometer flags from the running device.
    /// </summary>
    public class GPSBrimetoR12SSI : GPS_Dev_BrimetoPrecisionSDKParent
    {
        /// <summary>
        /// DeviceName is assigned only after the base constructor has finished, so any code in the
        /// parent's constructor that reads deviceInfo.DeviceName sees the parent's value, not
        /// "R12".
        /// </summary>
        public GPSBrimetoR12SSI(ISolvarix iface, StakeoutModel stakeout, ApplicationManager application)
            : base(iface, stakeout, application)
        {
            this.deviceInfo.DeviceName = "R12";
        }

        /// <summary>
        /// Follows the usual dispose pattern: passing false tells Dispose it is running from the
        /// finalizer rather than from an explicit Dispose call.
        /// </summary>
        ~GPSBrimetoR12SSI()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// The parent and storage code tell receiver types apart by this enum value, not by the
        /// display name.
        /// </summary>
        public override Storage.Core.Types.GpsModel GPS_model()
        {
            return Storage.Core.Types.GpsModel.GNSS_SSI_Minimal;
        }

        /// <summary>
        /// Prefix for this model's saved settings; changing it points the model at a different set
        /// of stored values.
        /// </summary>
        public override string configprefix
        {
            get
            {
                return "GPSBrimetoR12";
            }
        }

        public override bool supportsGPRS
        {
            get
            {
                // True when no test configuration is loaded or when it asks for the internal
                // modem; false only when a configuration exists and has useGNSSInternalModem off.
                if (SolvarixGNSSTestFunctionConfig == null || SolvarixGNSSTestFunctionConfig.useGNSSInternalModem)
                {
                    return true;
                }

                return false;
            }
        }

        public override bool supportsRADIOExternal
        {
            get
            {
                return true;
            }
        }

        public override bool givesSourceTable
        {
            get
            {
                return true;
            }
        }

        public override bool supportsBubble
        {
            get
            {
                // Before the receiver runs, the flag is true whatever the hardware; once Running
                // is set it follows the inherited tiltSupported value.
                if (!Running)
                {
                    return true;
                }

                return tiltSupported;
            }
        }

        public override bool supportsMagnetometer
        {
            get
            {
                // Same pattern as supportsBubble: true while stopped, then the
                // magnetometerSupported value once running.
                if (!Running)
                {
                    return true;
                }
                else
                {
                    return magnetometerSupported;
                }
            }
        }

        /// <summary>
        /// Most classes here return this same assembly name; the SPxx and BlueBottle classes return
        /// different ones.
        /// </summary>
        protected override string SsiDriverDLL
        {
            get
            {
                return "Brimeto.Ssi.Driver.CarpoBased.RSeries.Android";
            }
        }
    }

    /// <summary>
    /// Differs from the R12 class in its model id and prefix, a bubble flag fixed at false even
    /// while stopped, and an added IMU flag.
    /// </summary>
    public class GPSBrimetoR12iSSI : GPS_Dev_BrimetoPrecisionSDKParent
    {
        public GPSBrimetoR12iSSI(ISolvarix iface, StakeoutModel stakeout, ApplicationManager application)
            : base(iface, stakeout, application)
        {
            this.deviceInfo.DeviceName = "R12i";
        }

        ~GPSBrimetoR12iSSI()
        {
            this.Dispose(false);
        }

        public override Storage.Core.Types.GpsModel GPS_model()
        {
            return Storage.Core.Types.GpsModel.GNSS_SSI_Minimal_i;
        }

        public override string configprefix
        {
            get
            {
                return "GPSBrimetoR12i";
            }
        }

        public override bool supportsGPRS
        {
            get
            {
                // Same rule as the R12: only a loaded test configuration with useGNSSInternalModem
                // off disables the internal modem.
                if (SolvarixGNSSTestFunctionConfig == null || SolvarixGNSSTestFunctionConfig.useGNSSInternalModem)
                {
                    return true;
                }

                return false;
            }
        }

        public override bool supportsRADIOExternal
        {
            get
            {
                return true;
            }
        }

        public override bool givesSourceTable
        {
            get
            {
                return true;
            }
        }

        public override bool supportsBubble
        {
            get
            {
                // Bubble is not supported on the R12i
                return false;
            }
        }

        public override bool supportsMagnetometer
        {
            get
            {
                if (!Running)
                {
                    return true;
                }
                else
                {
                    return magnetometerSupported;
                }
            }
        }

        /// <summary>
        /// True while stopped, then the inherited IMUSupported value; for example, if a running
        /// receiver sets IMUSupported to false, the flag becomes false.
        /// </summary>
        public override bool supportsIMU
        {
            get
            {
                if (!Running)
                {
                    return true;
                }

                return IMUSupported;
            }
        }

        protected override string SsiDriverDLL
        {
            get
            {
                return "Brimeto.Ssi.Driver.CarpoBased.RSeries.Android";
            }
        }
    }

    /// <summary>
    /// Turns off GSM and the internal modem but allows a source table. It does not override the
    /// radio, RTX or SBAS flags, so those keep the parent's values.
    /// </summary>
    public class GPSBrimetoSPS : GPS_Dev_BrimetoPrecisionSDKParent
    {
        public GPSBrimetoSPS(ISolvarix iface, StakeoutModel stakeout, ApplicationManager application)
            : base(iface, stakeout, application)
        {
            this.deviceInfo.DeviceName = "SPS-Series";
        }

        ~GPSBrimetoSPS()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Reports the GNSS_SSI_SPS986 model id although the display name set above is
        /// "SPS-Series".
        /// </summary>
        public override Storage.Core.Types.GpsModel GPS_model()
        {
            return Storage.Core.Types.GpsModel.GNSS_SSI_SPS986;
        }

        public override string configprefix
        {
            get
            {
                return "GPSBrimetoSPS";
            }
        }

        public override bool supportsGSM
        {
            get
            {
                return false;
            }
        }

        public override bool supportsGPRS
        {
            get
            {
                return false; // no internal modem
            }
        }

        public override bool givesSourceTable
        {
            get
            {
                return true;
            }
        }

        protected override string SsiDriverDLL
        {
            get
            {
                return "Brimeto.Ssi.Driver.CarpoBased.RSeries.Android";
            }
        }
    }

    /// <summary>
    /// Shows "R-Series" as its name. It allows the internal modem unless the test configuration
    /// disables it, offers no internal or external radio and no RTX, and provides a source table.
    /// </summary>
    public class GPSBrimetoGeoXR : GPS_Dev_BrimetoPrecisionSDKParent
    {
        public GPSBrimetoGeoXR(ISolvarix iface, StakeoutModel stakeout, ApplicationManager application)
            : base(iface, stakeout, application)
        {
            this.deviceInfo.DeviceName = "R-Series";
        }

        ~GPSBrimetoGeoXR()
        {
            this.Dispose(false);
        }

        public override Storage.Core.Types.GpsModel GPS_model()
        {
            return Storage.Core.Types.GpsModel.GPS_BrimetoGeoXR;
        }

        /// <summary>
        /// The prefix differs from the class name, so saved settings for this model live under
        /// GPSBrimetoRxx.
        /// </summary>
        public override string configprefix
        {
            get
            {
                return "GPSBrimetoRxx";
            }
        }

        public override bool supportsGPRS
        {
            get
            {
                // Same test-configuration rule as the R12 and R12i for the internal modem.
                if (SolvarixGNSSTestFunctionConfig == null || SolvarixGNSSTestFunctionConfig.useGNSSInternalModem)
                {
                    return true;
                }

                return false;
            }
        }

        public override bool supportsRADIO
        {
            get
            {
                return false;
            }
        }

        public override bool supportsRADIOExternal
        {
            get
            {
                return false; // no external radio modem
            }
        }

        public override bool supportsRTX
        {
            get
            {
                return false;
            }
        }

        public override bool givesSourceTable
        {
            get
            {
                return true;
            }
        }

        protected override string SsiDriverDLL
        {
            get
            {
                return "Brimeto.Ssi.Driver.CarpoBased.RSeries.Android";
            }
        }
    }

    /// <summary>
    /// Reaches corrections only through an external GPRS link, with no source table and no radio of
    /// either kind; RTX and SBAS are enabled.
    /// </summary>
    public class GPSBrimetoR1 : GPS_Dev_BrimetoPrecisionSDKParent
    {
        public GPSBrimetoR1(ISolvarix iface, StakeoutModel stakeout, ApplicationManager application)
            : base(iface, stakeout, application)
        {
            this.deviceInfo.DeviceName = "Brimeto R1/PG200";
        }

        ~GPSBrimetoR1()
        {
            this.Dispose(false);
        }

        public override Storage.Core.Types.GpsModel GPS_model()
        {
            return Storage.Core.Types.GpsModel.GPSBrimetoR1;
        }

        public override string configprefix
        {
            get
            {
                return "GPSBrimetoR1";
            }
        }

        public override bool supportsGSM
        {
            get
            {
                return false;
            }
        }

        public override bool supportsGPRS
        {
            get
            {
                return false; // no internal modem
            }
        }

        /// <summary>
        /// External GPRS is the only data link this model turns on, since GSM, the internal modem
        /// and both radio flags are false.
        /// </summary>
        public override bool supportsGPRSExternal
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// False here, unlike the R-series classes above, which all return true.
        /// </summary>
        public override bool givesSourceTable
        {
            get
            {
                return false;
            }
        }

        public override bool supportsRADIO
        {
            get
            {
                return false;
            }
        }

        public override bool supportsRADIOExternal
        {
            get
            {
                return false;
            }
        }

        public override bool supportsRTX
        {
            get
            {
                return true;
            }
        }

        public override bool supportsSBAS
        {
            get
            {
                return true;
            }
        }

        protected override string SsiDriverDLL
        {
            get
            {
                return "Brimeto.Ssi.Driver.CarpoBased.RSeries.Android";
            }
        }
    }

    /// <summary>
    /// Matches the R1 except that the internal radio is enabled and RTX is not overridden, so the
    /// parent's RTX value applies.
    /// </summary>
    public class GPSBrimetoR2 : GPS_Dev_BrimetoPrecisionSDKParent
    {
        public GPSBrimetoR2(ISolvarix iface, StakeoutModel stakeout, ApplicationManager application)
            : base(iface, stakeout, application)
        {
            this.deviceInfo.DeviceName = "Brimeto R2";
        }

        ~GPSBrimetoR2()
        {
            this.Dispose(false);
        }

        public override Storage.Core.Types.GpsModel GPS_model()
        {
            return Storage.Core.Types.GpsModel.GPSBrimetoR2;
        }

        public override string configprefix
        {
            get
            {
                return "GPSBrimetoR2";
            }
        }

        public override bool supportsGSM
        {
            get
            {
                return false;
            }
        }

        public override bool supportsGPRS
        {
            get
            {
                return false; // no internal modem
            }
        }

        public override bool supportsGPRSExternal
        {
            get
            {
                return true;
            }
        }

        public override bool givesSourceTable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Internal radio allowed while the external radio stays off; the R580 below uses the same
        /// pair.
        /// </summary>
        public override bool supportsRADIO
        {
            get
            {
                return true;
            }
        }

        public override bool supportsRADIOExternal
        {
            get
            {
                return false;
            }
        }

        public override bool supportsSBAS
        {
            get
            {
                return true;
            }
        }

        protected override string SsiDriverDLL
        {
            get
            {
                return "Brimeto.Ssi.Driver.CarpoBased.RSeries.Android";
            }
        }
    }

    /// <summary>
    /// Same flag set as the R2, with its own model id, prefix and display name.
    /// </summary>
    public class GPSBrimetoR580 : GPS_Dev_BrimetoPrecisionSDKParent
    {
        public GPSBrimetoR580(ISolvarix iface, StakeoutModel stakeout, ApplicationManager application)
            : base(iface, stakeout, application)
        {
            this.deviceInfo.DeviceName = "Brimeto R580";
        }

        ~GPSBrimetoR580()
        {
            this.Dispose(false);
        }

        public override Storage.Core.Types.GpsModel GPS_model()
        {
            return Storage.Core.Types.GpsModel.GPSBrimetoR580;
        }

        public override string configprefix
        {
            get
            {
                return "GPSBrimetoR580";
            }
        }

        public override bool supportsGSM
        {
            get
            {
                return false;
            }
        }

        public override bool supportsGPRS
        {
            get
            {
                return false; // no internal modem
            }
        }

        public override bool supportsGPRSExternal
        {
            get
            {
                return true;
            }
        }

        public override bool givesSourceTable
        {
            get
            {
                return false;
            }
        }

        public override bool supportsRADIO
        {
            get
            {
                return true;
            }
        }

        public override bool supportsRADIOExternal
        {
            get
            {
                return false;
            }
        }

        public override bool supportsSBAS
        {
            get
            {
                return true;
            }
        }

        protected override string SsiDriverDLL
        {
            get
            {
                return "Brimeto.Ssi.Driver.CarpoBased.RSeries.Android";
            }
        }
    }

    /// <summary>
    /// Same flag set as the R1, including RTX and SBAS, under the GNSS_SSI_Empower_Marine model id.
    /// </summary>
    public class GPSBrimetoEM100 : GPS_Dev_BrimetoPrecisionSDKParent
    {
        public GPSBrimetoEM100(ISolvarix iface, StakeoutModel stakeout, ApplicationManager application)
            : base(iface, stakeout, application)
        {
            this.deviceInfo.DeviceName = "Brimeto EM100";
        }

        ~GPSBrimetoEM100()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// This model id does not follow the GPSBrimetoXxx pattern the other ids in this group use.
        /// </summary>
        public override Storage.Core.Types.GpsModel GPS_model()
        {
            return Storage.Core.Types.GpsModel.GNSS_SSI_Empower_Marine;
        }

        public override string configprefix
        {
            get
            {
                return "GPSBrimetoEM100";
            }
        }

        public override bool supportsGSM
        {
            get
            {
                return false;
            }
        }

        public override bool supportsGPRS
        {
            get
            {
                return false; // no internal modem
            }
        }

        public override bool supportsGPRSExternal
        {
            get
            {
                return true;
            }
        }

        public override bool givesSourceTable
        {
            get
            {
                return false;
            }
        }

        public override bool supportsRADIO
        {
            get
            {
                return false;
            }
        }

        public override bool supportsRADIOExternal
        {
            get
            {
                return false;
            }
        }

        public override bool supportsRTX
        {
            get
            {
                return true;
            }
        }

        public override bool supportsSBAS
        {
            get
            {
                return true;
            }
        }

        protected override string SsiDriverDLL
        {
            get
            {
                return "Brimeto.Ssi.Driver.CarpoBased.RSeries.Android";
            }
        }
    }

    /// <summary>
    /// Offers no GSM or internal modem and no radio of either kind, but does give a source table
    /// with RTX and SBAS. It loads its own driver assembly.
    /// </summary>
    public class GPSBrimetoSPxxSSI : GPS_Dev_BrimetoPrecisionSDKParent
    {
        public GPSBrimetoSPxxSSI(ISolvarix iface, StakeoutModel stakeout, ApplicationManager application)
            : base(iface, stakeout, application)
        {
            this.deviceInfo.DeviceName = "Spectra SPxx-Series";
        }

        ~GPSBrimetoSPxxSSI()
        {
            this.Dispose(false);
        }

        public override Storage.Core.Types.GpsModel GPS_model()
        {
            return Storage.Core.Types.GpsModel.GNSS_SSI_Spectra_SP80;
        }

        public override string configprefix
        {
            get
            {
                // Settings use the Spectra prefix rather than the Brimeto one used by most
                // classes here.
                return "GPSSpectraSPxx";
            }
        }

        public override bool supportsGSM
        {
            get
            {
                return false;
            }
        }

        public override bool supportsGPRS
        {
            get
            {
                return false; // no internal modem
            }
        }

        public override bool givesSourceTable
        {
            get
            {
                return true;
            }
        }

        public override bool supportsRTX
        {
            get
            {
                return true;
            }
        }

        public override bool supportsRADIO
        {
            get
            {
                return false;
            }
        }

        public override bool supportsRADIOExternal
        {
            get
            {
                return false;
            }
        }

        public override bool supportsSBAS
        {
            get
            {
                return true;
            }
        }

        protected override string SsiDriverDLL
        {
            get
            {
                // One of two classes here whose driver assembly differs from the one most models
                // share.
                return "Brimeto.Ssi.Driver.CarpoBased.Driver.SP80.Android";
            }
        }
    }

    /// <summary>
    /// The first class here to enable supportsCatalyst. It has external GPRS only, RTX but no SBAS
    /// and no source table, and a driver assembly of its own.
    /// </summary>
    public class GPSBrimetoBlueBottle : GPS_Dev_BrimetoPrecisionSDKParent
    {
        public GPSBrimetoBlueBottle(ISolvarix iface, StakeoutModel stakeout, ApplicationManager application)
            : base(iface, stakeout, application)
        {
            this.deviceInfo.DeviceName = "Brimeto BlueBottle";
        }

        ~GPSBrimetoBlueBottle()
        {
            this.Dispose(false);
        }

        public override Storage.Core.Types.GpsModel GPS_model()
        {
            return Storage.Core.Types.GpsModel.GNSS_SSI_BlueBottle;
        }

        public override string configprefix
        {
            get
            {
                return "GPSBrimetoBlueBottle";
            }
        }

        public override bool supportsGSM
        {
            get
            {
                return false;
            }
        }

        public override bool supportsGPRS
        {
            get
            {
                return false; // no internal modem
            }
        }

        public override bool supportsGPRSExternal
        {
            get
            {
                return true; // signal cradle is possible
            }
        }

        public override bool givesSourceTable
        {
            get
            {
                return false;
            }
        }

        public override bool supportsRADIO
        {
            get
            {
                return false;
            }
        }

        public override bool supportsRADIOExternal
        {
            get
            {
                return false;
            }
        }

        public override bool supportsRTX
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// False here, while the R1, R2, R580, EM100 and SPxx classes enable SBAS.
        /// </summary>
        public override bool supportsSBAS
        {
            get
            {
                return false;
            }
        }
        public override bool supportsCatalyst
        {
            get
            {
                return true;
            }
        }

        protected override string SsiDriverDLL
        {
            get
            {
                // An assembly distinct from both the shared one and the SPxx one.
                return "Brimeto.Ssi.Driver.AndroidService.Driver.BlueBottle.Android";
            }
        }
    }
    public partial class GPSBrimetoCatalystDA2 : GPS_Dev_BrimetoPrecisionSDKParent
    {
        /// <summary>
        /// Capability flags below match the BlueBottle class, but this class uses the driver
        /// assembly most models share and adds a firmware check.
        /// </summary>
        public GPSBrimetoCatalystDA2(ISolvarix iface, StakeoutModel stakeout, ApplicationManager application)
            : base(iface, stakeout, application)
        {
            this.deviceInfo.DeviceName = "Brimeto Catalyst DA2";
        }

        ~GPSBrimetoCatalystDA2()
        {
            this.Dispose(false);
        }
        // The receiver's firmware as read from the device in RequestDeviceInfo.
        private string CurrentFirmwareVersion()
        {
            return deviceInfo.Firmware;
        }

        /// <summary>
        /// Parse version file
        /// </summary>
        private string FindVersion(string filePath)
        {
            // Key whose value is returned: the rest of the line with double quotes stripped from
            // both ends, so a line FW_VERSION="1.2.3" yields 1.2.3.
            string FirmwareVersionString = "FW_VERSION=";
            // A missing file gives null, which CheckFirmware treats as "no version known" and
            // stops.
            if (!File.Exists(filePath)) return null;
            // Single throws InvalidOperationException when no line, or more than one line, starts
            // with the key; CheckFirmware's catch turns that into a silent return.
            return File.ReadAllLines(filePath).Single(line => line.StartsWith(FirmwareVersionString)).Substring(FirmwareVersionString.Length).Trim('\"');
        }
       
        /// <summary>
        /// Overrides the parent's firmware hook: it compares the device's firmware with a version
        /// read from a downloaded file and only ever posts a notification, changing no state
        /// besides the temporary file.
        /// </summary>
        protected override void CheckFirmware()
        {
            // Case-insensitive test on the display name; the constructor's "Brimeto Catalyst DA2"
            // passes, so the check only stops here if DeviceName is later replaced with a name
            // lacking DA2.
            bool isDA2 = deviceInfo.DeviceName.Contains("DA2", StringComparison.InvariantCultureIgnoreCase);
            if (!isDA2) return;

            // Xamarin.Essentials reports the network state; anything short of full Internet
            // access, such as ConstrainedInternet or Local, skips the check.
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                return;

            string latestVersion = null;
            // The file sits in the platform temp folder under a fixed name, so every check reuses
            // and overwrites the same path.
            string versionFile = Path.Combine(Path.GetTempPath() + "version.txt");
            try
            {
                if (File.Exists(versionFile))
                {
                    File.Delete(versionFile);
                }
                // DownloadFile is synchronous, so the calling thread blocks until the download
                // completes or throws; the using block disposes the client either way.
                using (WebClient client = new WebClient())
                {
                    client.DownloadFile("https://firmware.example/rx/da2/version", versionFile);
                    // Parsing runs inside the try, so a file without exactly one FW_VERSION line
                    // ends in the catch below rather than propagating.
                    latestVersion = FindVersion(versionFile);
                }
            }
            catch
            {
                // Any failure, whether a network error, a file error or a parse error, ends the
                // check with no message and no notification.
                return;
            }

            // Covers a missing file (null) and a key whose value is empty after the quotes are
            // trimmed.
            if (string.IsNullOrEmpty(latestVersion))
                return;

            // Exact, case-sensitive string inequality rather than a version ordering, so any
            // textual difference, including a null device firmware, triggers the notice.
            if (CurrentFirmwareVersion() != latestVersion)
            {
                // Both services are resolved from DependencyManager at this point rather than held
                // in fields, so they must be registered before the check runs.
                INotificationManager notificationManager = DependencyManager.Get<INotificationManager>();
                ITranslationManager translationManager = DependencyManager.Get<ITranslationManager>();
                // The message is the translated "NewFirmwareAvailable" text, a space, the device
                // name, a colon and the downloaded version, for example "<text> <device name>:
                // 1.2.3", shown as an Info toast.
                notificationManager.SendSolvarixNotification(translationManager.GetTranslationFromId("NewFirmwareAvailable") + " " + deviceInfo.DeviceName + ": " + latestVersion, ToastType.Info);
            }
        }
      
        public override Storage.Core.Types.GpsModel GPS_model()
        {
            return Storage.Core.Types.GpsModel.GNSS_SSI_Catalyst_DA2;
        }

        public override string configprefix
        {
            get
            {
                return "GPSBrimetoCatalystDA2";
            }
        }

        public override bool supportsGSM
        {
            get
            {
                return false;
            }
        }

        public override bool supportsGPRS
        {
            get
            {
                return false; // no internal modem
            }
        }

        public override bool supportsGPRSExternal
        {
            get
            {
                // Same external-GPRS allowance as the BlueBottle class; GSM and the internal modem
                // stay off.
                return true; // signal cradle is possible
            }
        }

        public override bool givesSourceTable
        {
            get
            {
                return false;
            }
        }

        public override bool supportsRADIO
        {
            get
            {
                return false;
            }
        }

        public override bool supportsRADIOExternal
        {
            get
            {
                return false;
            }
        }

        public override bool supportsRTX
        {
            get
            {
                return true;
            }
        }

        public override bool supportsSBAS
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Together with the BlueBottle class, one of only two classes here that set
        /// supportsCatalyst.
        /// </summary>
        public override bool supportsCatalyst
        {
            get
            {
                return true;
            }
        }

        protected override string SsiDriverDLL
        {
            get
            {
                // Unlike the BlueBottle class, which shares its flags, this model loads the
                // assembly used by the R-series classes.
                return "Brimeto.Ssi.Driver.CarpoBased.RSeries.Android";
            }
        }
    }

    /// <summary>
    /// Trotter-based model; feature flags come from GPSBrimetoTrotter, only name, model id and
    /// settings prefix are set here.
    /// </summary>
    public class GPSBrimetoTDC150 : GPSBrimetoTrotter
    {
        /// <summary>
        /// The name is set after GPSBrimetoTrotter's constructor has run, so that constructor
        /// cannot see it.
        /// </summary>
        public GPSBrimetoTDC150(ISolvarix iface, StakeoutModel stakeout, ApplicationManager application)
            : base(iface, stakeout, application)
        {
            this.deviceInfo.DeviceName = "Brimeto TDC150";
        }

        ~GPSBrimetoTDC150()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Reports the GPS_BrimetoLT300 model id, which differs from the class and display names,
        /// so stored data for this receiver is keyed by that id.
        /// </summary>
        public override Storage.Core.Types.GpsModel GPS_model()
        {
            return Storage.Core.Types.GpsModel.GPS_BrimetoLT300;
        }

        public override string configprefix
        {
            get
            {
                return "GPSBrimetoTDC150";
            }
        }
    }

    /// <summary>
    /// Another GPSBrimetoTrotter subclass; it overrides no capability flag or driver assembly, so
    /// both come from that parent.
    /// </summary>
    public class GPSSpectraSP20SSI : GPSBrimetoTrotter
    {
        public GPSSpectraSP20SSI(ISolvarix iface, StakeoutModel stakeout, ApplicationManager application)
            : base(iface, stakeout, application)
        {
            this.deviceInfo.DeviceName = "GarviRo SP20";
        }

        ~GPSSpectraSP20SSI()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Each subclass of GPSBrimetoTrotter returns a distinct model id, which is what separates
        /// them in storage despite identical behaviour.
        /// </summary>
        public override Storage.Core.Types.GpsModel GPS_model()
        {
            return Storage.Core.Types.GpsModel.GNSS_SSI_Spectra_SP20;
        }

        public override string configprefix
        {
            get
            {
                return "GPSSpectraSP20";
            }
        }
    }

    /// <summary>
    /// Trotter-based like the classes above; only the name, model id and settings prefix differ.
    /// </summary>
    public class GPSBrimetoTDC650 : GPSBrimetoTrotter
    {
        public GPSBrimetoTDC650(ISolvarix iface, StakeoutModel stakeout, ApplicationManager application)
            : base(iface, stakeout, application)
        {
            this.deviceInfo.DeviceName = "Brimeto TDC650";
        }

        ~GPSBrimetoTDC650()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Reports GPS_TERRA650, another model id that does not match the class name.
        /// </summary>
        public override Storage.Core.Types.GpsModel GPS_model()
        {
            return Storage.Core.Types.GpsModel.GPS_TERRA650;
        }

        public override string configprefix
        {
            get
            {
                return "GPSBrimetoTDC650";
            }
        }
    }

    /// <summary>
    /// Same shape as the SP20 class, with its own display name, model id and prefix.
    /// </summary>
    public class GPSSpectraSP30SSI : GPSBrimetoTrotter
    {
        public GPSSpectraSP30SSI(ISolvarix iface, StakeoutModel stakeout, ApplicationManager application)
            : base(iface, stakeout, application)
        {
            this.deviceInfo.DeviceName = "GarviRo SP30";
        }

        ~GPSSpectraSP30SSI()
        {
            this.Dispose(false);
        }

        public override Storage.Core.Types.GpsModel GPS_model()
        {
            return Storage.Core.Types.GpsModel.GNSS_SSI_Spectra_SP30;
        }

        public override string configprefix
        {
            get
            {
                // Uses the Spectra-style prefix like the SP20 and SPxx classes, not the
                // Brimeto-style prefix used by most classes in this group.
                return "GPSSpectraSP30";
            }
        }
    }
}
