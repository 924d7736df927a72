using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Net.Wifi;
using Brimeto.Solvarix.Tools.Language;
using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.Interfaces.Gnss;
using Brimeto.Ssi.Interfaces.Gnss.InertialNavigation;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;

namespace Brimeto.Solvarix.Core.Driver
{
    /// <summary>
    /// Members the other pieces of this class call and no piece holds: the RTX start, the Wi-Fi and
    /// Android-service connection settings, the tilt flag, the feature choices of the correction
    /// sequences and the data-logging state read when the receiver reconnects.
    /// </summary>
    public partial class GPS_Dev_BrimetoPrecisionSDKParent : GPS_DeviceParent
    {
        // Nearest-base switching: off until something turns it on; set while a switch runs.
        private bool _autoChooseNearestBase;
        private bool _movingToNearestBase;

        // Ground values are checked against the IMU alignment only when this is on.
        private bool _imuCheckEnabled;

        // A second correction survey (held apart from rtkSurvey); null while none runs.
        private ISsiRtkSurvey _dpcsCorrectionConnection;

        // Data-logging session read back from the receiver on reconnect, and the one to set up.
        private DataLogSurveyDetails _bluetoothsdkSurveyDetails = new DataLogSurveyDetails();
        private DataLogSurveyDetails _bleSurveyDetails = new DataLogSurveyDetails();
        private double _currentSessionRecordingCompletionPercentage;
        private bool _forceBatchData;
        private bool dataLoggingedStoppedDevice;
        private bool dataLoggingforceDownloadPackages;

        /// <summary>
        /// Starts the satellite-delivered correction service (RTX, also used for RACAL) over the
        /// receiver's RTX link. Reports the link as connected once the survey has started, and
        /// follows the RTX initialisation state until StopCorrections detaches it.
        /// </summary>
        private void Sequence_RoverRTXSetup()
        {
            if (rtkSurvey == null)
            {
                KillBanner();
                return;
            }
            IsBusy = true;
            diagnostics.GNSSDiagnostics("****Sequence_RoverRTXSetup start");
            try
            {
                if (!rtkSurvey.ListSupportedLinkParameterTypes().Contains(LinkParameterType.Rtx))
                {
                    UpdateBanner("", "", LanguageManager.GetTrText("_NTRIP_failed"), "RTX", "#AS_BAD");
                    return;
                }
                ILinkParameter link = rtkSurvey.CreateLinkParameter(LinkParameterType.Rtx);
                rtkSurvey.SurveyStateChanged += OnSurveyStateChanged;
                rtkSurvey.StartSurvey(new SurveySettings(link, null, null));
                if (rtxQuickStart != null)
                {
                    rtxQuickStart.RtxInitializationStateChanged += OnRtxInitializationStateChanged;
                    rtxInitState = rtxQuickStart.CurrentState;
                }
                connectedcorr = true;
                forcedDisconnect = false;
                UpdateBanner("", "", LanguageManager.GetTrText("_NTRIP_ConnOK"), "", "#AS_GOOD");
                SendCorrChangeEvent(this.connectedcorr, 99.9f, 0u, CorrectionParams.mode, "");
            }
            catch (Exception ex)
            {
                connectedcorr = false;
                UpdateBanner("", "", LanguageManager.GetTrText("_NTRIP_failed"), ex.Message, "#AS_BAD");
                diagnostics.GNSSDiagnostics(ex, "Sequence_RoverRTXSetup failed");
            }
            finally
            {
                IsBusy = false;
                waitEvent.Set();
            }
        }

        /// <summary>
        /// A receiver reached over Wi-Fi: the stored scan result names the access point, the port
        /// is the one set for IP connections.
        /// </summary>
        private ConnectionSettings GetWiFiConnectionSettings(ISensor sensor, string wifiParameter)
        {
            IConnectionParameterExternalSettings parameter = (IConnectionParameterExternalSettings)sensor.CreateConnectionParameter(ConnectionParameterType.IP);
            this.connectionParameters = new List<IConnectionParameter>
            {
                parameter
            };
            Context context = Android.App.Application.Context;
            WifiManager manager = (WifiManager)context.GetSystemService(Context.WifiService);
            this._communicator = new WiFiCommunicatorProvider.WiFiCommunicator(SolvarixScanResult.FromString(wifiParameter), manager, context, this.brimetoParams.PortIP);
            parameter.Communicator = this._communicator;
            return new ConnectionSettings(ConnectionType.WiFi, this.connectionParameters);
        }

        /// <summary>
        /// Receivers whose link is run by the Android positioning service (classic and BLE
        /// Bluetooth position sources, smart USB): the service parameter is set up through the
        /// settings provider, which also switches the service's diagnostic logging off.
        /// </summary>
        private ConnectionSettings GetAndroidServiceConnectionSettings(ISensor sensor)
        {
            this.connectionParameters = new List<IConnectionParameter>
            {
                sensor.CreateConnectionParameter(ConnectionParameterType.AndroidService)
            };
            this.connectionSettingsProvider = new AndroidServiceConnectionSettingsProvider(Android.App.Application.Context, this.connectionParameters);
            return new ConnectionSettings(ConnectionType.AndroidService, this.connectionSettingsProvider.Parameters);
        }

        /// <summary>
        /// Writes the connected receiver's identity to the GNSS log once the start has finished.
        /// </summary>
        private void LogDriverInformations()
        {
            diagnostics.GNSSDiagnostics("Driver: " + SsiDriverDLL + " Model: " + GPS_model()
                                        + " Serial: " + deviceInfo?.Serial + " Firmware: " + deviceInfo?.Firmware);
        }

        /// <summary>
        /// The tilt flag for the bubble's state: 1 not calibrated, 2 alignment incomplete, 3 ready,
        /// 8 ready but the calibration has expired, 0 unknown.
        /// </summary>
        private ushort getTiltFlag(MotionSensorState state)
        {
            switch (state)
            {
                case MotionSensorState.NotCalibrated:
                    return 1;
                case MotionSensorState.AlignmentIncomplete:
                    return 2;
                case MotionSensorState.Ready:
                    return (ushort)(IsCalibrationExpired() ? 8 : 3);
            }
            return 0;
        }

        /// <summary>
        /// The answer to the calibration prompt: the first button ("calibrate now", reported as 1) runs the tilt
        /// sensor calibration, any other answer leaves it.
        /// </summary>
        private void OnTiltCalibrationChoice(int choice, GPS_DeviceParent.SensorConfigType calibrationType, int count)
        {
            diagnostics.GNSSDiagnostics("Tilt calibration " + calibrationType + " choice: " + choice);
            if (choice == 1)
            {
                DoTiltSencorCalibration(count);
            }
        }

        /// <summary>
        /// Whether network RTK information is asked of a GSM correction survey; the sequence drops
        /// it itself when the receiver refuses it.
        /// </summary>
        private bool Sequence_Step1()
        {
            return rtkSurvey != null;
        }

        /// <summary>
        /// Whether the first radio start asks for the receiver's embedded correction devices (the
        /// NtripV1 feature); the sequence retries without it.
        /// </summary>
        private bool SupportsEmbeddedCorrDevices()
        {
            return rtkSurvey != null;
        }

        /// <summary>
        /// Whether the hub survey asks for the mapping feature: for receivers run through the
        /// BlueBottle/Catalyst driver (the start sets "to" for them), whose corrections the Catalyst
        /// licence governs.
        /// </summary>
        private bool UseMappingFeature()
        {
            return to;
        }

        /// <summary>
        /// Whether NTRIP and direct-IP surveys ask for distance-to-base assurance; the sequences drop
        /// it when the receiver does not list it.
        /// </summary>
        private bool UseDistanceToBaseAssurance()
        {
            return rtkSurvey != null;
        }

        /// <summary>
        /// Restarts the correction stream so the caster hands the rover its nearest base; a second
        /// call while one runs is kept out by _movingToNearestBase.
        /// </summary>
        private void MoveRoverToNearestBase()
        {
            _movingToNearestBase = true;
            try
            {
                diagnostics.GNSSDiagnostics("MoveRoverToNearestBase");
                PrepareCorrectionsRestart();
            }
            finally
            {
                _movingToNearestBase = false;
            }
        }

        /// <summary>
        /// Whether the receiver's IMU (tilt compensation) is switched on.
        /// </summary>
        private bool isAtuctioningEnabled()
        {
            return supportsIMU && inertialNavigation != null && inertialNavigation.GetInertialNavigationMode() == InertialNavigationMode.Enabled;
        }

        /// <summary>
        /// Tells the user that the receiver licence runs out (or ran out) at the given time.
        /// </summary>
        private void UpdateLicenseExpiredAlert(bool isExpired, DateTime expirationDate)
        {
            string text = (isExpired ? LanguageManager.GetTrText("_gl_Expired") : LanguageManager.GetTrText("ExpiresIn"))
                          + ": " + expirationDate.ToLocalTime().ToString("g");
            SecureTopMessageStripEvent(text, true, 5000, isExpired);
        }

        /// <summary>
        /// True when the receiver's log session was resumed on reconnect, so no new log set-up is
        /// needed.
        /// </summary>
        private bool getPacketForceLogDetails()
        {
            return _forceBatchData;
        }

        /// <summary>
        /// Starts logging with every channel at the tilt rate (no saved template).
        /// </summary>
        private void ConfigureAllLogChannelsForTilt()
        {
            _bleSurveyDetails.TemplateSelected = 0;
            SetDataLogRates();
        }

        /// <summary>
        /// Starts a dynamic log session with the template and constellation chosen in
        /// _bleSurveyDetails and remembers them for the next reconnect.
        /// </summary>
        private void SetDataLogRates()
        {
            diagnostics.GNSSDiagnostics("SetDataLogRates template: " + _bleSurveyDetails.TemplateSelected + " constellation: " + _bleSurveyDetails.ConstellationSelected);
            AppPreferences.LastDataLogStepConstelationBeforeDisconnect = _bleSurveyDetails.ConstellationSelected;
            Start(Brimeto.Ssi.Interfaces.Gnss.DataLog.SurveyLogSessionType.DynamicSurvey, 1.0, _bleSurveyDetails.TemplateSelected.ToString(), "code", _gnssDriverModel.TotalRoverAntennaHeight);
        }

        /// <summary>
        /// A receiver log session: what the receiver reports about it and what is chosen for it.
        /// </summary>
        private class DataLogSurveyDetails
        {
            public string dataLoggingId;
            public DataLoggingState dataLoggingState = new DataLoggingState();
            public string Manufacturer;
            public string Receiver;
            public bool LPFSetTimestampState;
            public int TemplateSelected;
            public int ConstellationSelected;
        }

        private class DataLoggingState
        {
            public string CurrentFilename;
            public double DataSamplePeriod;
            public double DataSampleTimeOffset;
            public List<string> Files = new List<string>();
        }
    }

    /// <summary>
    /// Data-logging values kept across a receiver disconnect, held in the app's configuration.
    /// </summary>
    internal static class AppPreferences
    {
        public static string LastDataLogFileNameActiveBeforeDisconnect
        {
            get { return Brimeto.Solvarix.Tools.config.FindEntry("LastDataLogFileNameActiveBeforeDisconnect", string.Empty); }
            set { Brimeto.Solvarix.Tools.config.UpdateEntry("LastDataLogFileNameActiveBeforeDisconnect", value); }
        }

        public static int LastDataLogStepBeforeDisconnect
        {
            get { return Brimeto.Solvarix.Tools.config.FindEntry("LastDataLogStepBeforeDisconnect", 0); }
            set { Brimeto.Solvarix.Tools.config.UpdateEntry("LastDataLogStepBeforeDisconnect", value); }
        }

        public static int LastDataLogStepConstelationBeforeDisconnect
        {
            get { return Brimeto.Solvarix.Tools.config.FindEntry("LastDataLogStepConstelationBeforeDisconnect", 0); }
            set { Brimeto.Solvarix.Tools.config.UpdateEntry("LastDataLogStepConstelationBeforeDisconnect", value); }
        }
    }
}
