/*
 * Holds the state and setup of a GNSS receiver driver built on the Brimeto SSI interfaces. The
 * constructor resolves shared services, fills placeholder device info, loads the hardware and
 * correction configuration, takes the first driver offered by the driver model and creates a
 * sensor from it. Failures in those last two steps are logged and kept in lastError rather than
 * thrown. Optional SSI interfaces decide the capability flags, and CleanupEvents detaches handlers
 * only from the ones that were obtained. Disposal stops and releases the timers, and configprefix
 * picks the settings prefix from the receiver model.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.TypesAndEnums;
using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.Interfaces;
using Brimeto.Ssi.Interfaces.Gnss;
using Brimeto.Ssi.Interfaces.Gnss.Associated;
using Brimeto.Ssi.Interfaces.Gnss.Initialization;
using Brimeto.Ssi.Interfaces.Gnss.Modem;
using Brimeto.Ssi.Interfaces.Position;
using Brimeto.Ssi.Interfaces.Power;
using Brimeto.Ssi.Interfaces.Settings;
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Threading;
using System.Runtime.Versioning;
using BatteryState = Brimeto.Ssi.Interfaces.Power.BatteryState;
using Brimeto.Ssi.Interfaces.Gnss.Positioning;
using Brimeto.Ssi.Interfaces.Gnss.Records;
using Brimeto.Ssi.Interfaces.Action;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;
using Brimeto.Ssi.Interfaces.Gnss.Satellites;
using Brimeto.Ssi.Interfaces.Gnss.InvertedRoving;
using Brimeto.Ssi.Interfaces.Gnss.InertialNavigation;
using Brimeto.Ssi.Interfaces.Gnss.DataLog;
using Brimeto.Ssi.Interfaces.SensorProperties;
using Brimeto.Ssi.Interfaces.Gnss.RtxQuickStart;
using Brimeto.Ssi.Interfaces.Gnss.ElectronicBubble;
using Brimeto.Ssi.Interfaces.Calibration;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Ssi.Interfaces.InvertedRoving;
using Brimeto.Ssi.DriverManagement;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Storage.Core.Types;
namespace Brimeto.Solvarix.Core.Driver
{
    //*************************************************************
    //class for all precision SDK receivers
    //*************************************************************
    public partial class GPS_Dev_BrimetoPrecisionSDKParent : GPS_DeviceParent
    {
        /// <summary>
        /// Resolved once in the constructor from DependencyManager and never reassigned.
        /// </summary>
        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics;
        private readonly Brimeto.Solvarix.Interfaces.IBrimetoLicensingV2 licensing;
        private readonly INavigationManager navigationManager;
        private readonly INotificationManager notificationManager;
        /// <summary>
        /// Message of the last exception caught while choosing the driver or creating the sensor;
        /// empty when both steps succeed.
        /// </summary>
        private string lastError = string.Empty;
        private ISatelliteMaskParameterMinElevation minElevationMask;
        private ISatelliteMaskParameterTrackGlonass trackGlonassMask;
        private ISatelliteMaskParameterTrackGalileo trackGalileoMask;
        private ISatelliteMaskParameterTrackSBAS trackSbasMask;
        private List<string> statusMessages = new List<string>();
        private double cachedValue1;
        private double cachedValue2;
        private const int MaxCount = 50;
        private bool pendingUpdate;
        private int retryCount;
        private bool positioningStarted;
        private bool satellitesStarted;
        private bool surveyStarted;
        private bool tiltStarted;
        private bool rtxStarted;
        private bool dataLogStarted;
        private bool imuStarted;
        private string placeholderText = "some value";
        /// <summary>
        /// First entry of _gnssDriverModel.Drivers; stays null when that collection is empty, and
        /// then no sensor is created.
        /// </summary>
        private IDriver driver;
        /// <summary>
        /// Created from driver in the constructor; null when there is no driver or CreateSensor
        /// threw.
        /// </summary>
        private ISensor sensor;
        /// <summary>
        /// Optional SSI interfaces: a null one means the feature is absent, so the capability
        /// properties report false and CleanupEvents skips it.
        /// </summary>
        private ISsiPower power;
        private ISsiPositioning positioning;
        private ISsiSatellites satellites;
        private ISsiRtkSurvey rtkSurvey;
        private ISsiElectronicBubble electronicBubble;
        private ILinkParameterBluetoothModemSettings bluetoothModemSettings;
        private ISsiRtxQuickStartBeta rtxQuickStart;
        private ISsiCalibration calibration;
        // Frequencies of the channels found by the last radio channel scan.
        private List<string> radiochlList = new List<string>();
        private ISsiTiltedMeasurementBeta tiltedMeasurement;
        private ISsiSensorProperties sensorProperties;
        private ISsiDataLogSurvey dataLogSurvey;
        private ISsiInertialNavigation inertialNavigation;

        /// <summary>
        /// A new instance starts as a rover.
        /// </summary>
        protected workingmode currentWorkingMode = workingmode.Rover;
        protected DateTime lastBatteryRequest = DateTime.Now;
        protected DateTime lastTiltCalibrationAgeRequest = DateTime.Now;
        protected DateTime rtkStartTime = DateTime.Now;
        protected DateTime rtxQuickStartTime = DateTime.Now;
        protected DateTime lastPosition = DateTime.Now;
        protected bool performanceLogInit;
        protected bool silentDisconnect;
        protected bool overrideStartCorrections;
        protected bool tiltedMeasurementRunning;
        protected bool IgnoreSVSwithSNR0 = true;
        protected int receiverType = -1;
        protected int referenceID = -1;
        protected string referenceName = "";
        protected SourceTable SrcTbl = new SourceTable();
        protected bool sourcetablebad;
        protected bool wait4SourceTableDone;
        protected bool ST_started;
        protected List<satrec> satsmem = new List<satrec>();
        protected bool InInit;
        protected bool IsBusy;
        protected bool IsCalibrating;
        protected bool lastwasfast;
        /// <summary>
        /// Together with stopped = true, the session starts out in the stopped state.
        /// </summary>
        protected bool forcedStopRTK = true;
        protected bool forcedDisconnect;
        protected bool stopped = true;
        protected bool baseMode;
        protected bool batterylow;
        protected bool roving;
        protected bool elevmaskchanged;
        protected byte elevationmask;
        protected bool skyplotmodechanged;
        protected bool rtxSupported = true;
        protected bool rtxQuickstartRunning;
        protected bool rtxSubscription;
        protected bool emergencyStop;
        protected bool allowTiltCalibration = true;
        protected bool doAutoStartCorrections;
        protected RtxInitializationState rtxInitState;
        protected TimerCallback timerRequestsDelegate;
        /// <summary>
        /// Both timers are disposed and set to null by DisposeTimers, so they may be null at any
        /// time after disposal.
        /// </summary>
        protected System.Threading.Timer additionalRequestsTimer;
        protected System.Threading.Timer catalystOnDemandTimer;
        protected List<string> BTInquiryName = new List<string>();
        protected List<string> BTInquiryAddress = new List<string>();

        private bool firstRequest = true;
        private DriverState driverState;
        private IMUAlignmentStatus imuAlignmentStatus;
        private ICorrectionDataSourceNTRIPSettings ntripSettings;
        private ICorrectionDataSourceDirectIPSettings directIPSettings;
        private ICorrectionDataSourceBrimetoHubSettings brimetoHubSettings;
        private bool calibrationActive;
        private CalibrationContainer calibrationContainer;
        private ICalibrationStep currentCalibrationStep;
        private TimerCallback statusTimerCallback;
        private System.Threading.Timer statusTimer;
        private int intervalHours = 24;
        private DateTime lastRequestTime = DateTime.Now;
        private List<IConnectionParameter> connectionParameters;
        private AndroidServiceConnectionSettingsProvider connectionSettingsProvider;
        private int connectionAttempts;

        /// <summary>
        /// The receiver's working mode: moving rover or static occupation.
        /// </summary>
        public enum workingmode
        {
            Rover,
            Static
        }

        // Start/stop state of the receiver session, set and read by the start and stop sequences.
        private string startErrorMessage = "";
        private bool showDialingBanner;
        private int dialingDotCount;
        private bool tn;
        private bool to;
        private bool tp;
        private bool antennaHeightConfigured;
        private bool tr;
        private bool correctionsRestartRequested;
        private bool startFailed;
        private bool satelliteMaskSet;

        // Node index of the running calibration (-1: none).
        private int calibrationNodeIndex;

        // Last minute of licence time left that was reported, so each minute is reported once.
        private int uy = -1;

        // Backing field of ShowMessageShutDownReceiver.
        private bool sdmessage;

        // Horizontal and vertical precision of the last phase-centre position, copied into the
        // tilt record when ground coordinates replace it.
        private double _rtstd;
        private double _intst;

        /// <summary>
        /// Overridable; this class returns the assembly name of the Android R-series driver.
        /// </summary>
        protected virtual string SsiDriverDLL
        {
            get { return "Brimeto.Ssi.Driver.CarpoBased.RSeries.Android.dll"; }
        }

        /// <summary>
        /// Builds a new IsvDetails object on every read, from fixed strings.
        /// </summary>
        public static IsvDetails IsvDetail
        {
            get { return new IsvDetails("TPSDK - Solvarix v1.0", "00000000-0000-0000-0000-000000000000"); }
        }

        protected IDriver Driver
        {
            get { return driver; }
        }

        protected ISensor Sensor
        {
            get { return sensor; }
        }

        /// <summary>
        /// True as soon as an electronic bubble interface has been assigned.
        /// </summary>
        protected bool tiltSupported
        {
            get { return electronicBubble != null; }
        }

        /// <summary>
        /// Tracks the tilted-measurement interface, not a separate magnetometer interface.
        /// </summary>
        protected bool magnetometerSupported
        {
            get { return tiltedMeasurement != null; }
        }

        protected bool IMUSupported
        {
            get { return inertialNavigation != null; }
        }

        public GPS_Dev_BrimetoPrecisionSDKParent(ISolvarix iface, StakeoutModel stakeout, ApplicationManager application) : base(iface, stakeout, application)
        {
            diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
            licensing = DependencyManager.Get<Brimeto.Solvarix.Interfaces.IBrimetoLicensingV2>();
            navigationManager = DependencyManager.Get<INavigationManager>();
            notificationManager = DependencyManager.Get<INotificationManager>();
            // Identity fields start as the text "unknown" rather than null, so readers get a
            // string before any real value is stored.
            deviceInfo.DeviceClass = Brimeto.Solvarix.Core.Model.TypesAndEnums.DeviceClass.gnss;
            deviceInfo.Manufacturer = "Northwind";
            deviceInfo.DeviceName = "unknown";
            deviceInfo.Firmware = "unknown";
            deviceInfo.Serial = "unknown";
            deviceInfo.Expire = "unknown";
            deviceInfo.CalibrationPoleBiasExpired = "unknown";
            // LoadConfig runs first; the elevation mask is then copied from the driver model with
            // an explicit byte cast, which keeps only the low 8 bits of a value above 255 unless
            // checked arithmetic is on.
            LoadConfig();
            elevmask = (byte)_gnssDriverModel.gpselevmask;

            try
            {
                lastError = "";
                // Takes only the first driver and leaves the loop; if the collection is empty,
                // driver stays null and the return leaves the constructor before sensor creation.
                foreach (IDriver availableDriver in _gnssDriverModel.Drivers)
                {
                    driver = availableDriver;
                    break;
                }
                if (driver == null)
                    return;
            }
            catch (ArgumentException ex)
            {
                diagnostics.GNSSDiagnostics(ex, "");
                lastError = ex.Message;
            }
            catch (InvalidDriverException ex)
            {
                diagnostics.GNSSDiagnostics(ex, "");
                lastError = ex.Message;
            }

            try
            {
                // Any exception from CreateSensor is logged and stored, and sensor stays null; the
                // object is still constructed.
                if (Driver != null)
                    sensor = Driver.CreateSensor();
            }
            catch (Exception ex)
            {
                diagnostics.GNSSDiagnostics(ex, "");
                lastError = ex.Message;
            }
        }

        /// <summary>
        /// The finalizer path only marks the object disposed; timers are not touched because
        /// disposing is false.
        /// </summary>
        ~GPS_Dev_BrimetoPrecisionSDKParent()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose, the finalizer would have nothing left to do, so it is
            // suppressed.
            GC.SuppressFinalize(this);
        }

        protected override void Dispose(bool disposing)
        {
            // The disposed flag makes repeated calls no-ops; it is set before the disposing check,
            // so a finalizer run also marks it.
            if (disposed)
                return;
            disposed = true;
            if (!disposing)
                return;
            // The same-point timer is stopped before it and the raw one-shot timer are disposed,
            // followed by this class's own timers.
            stopsamepointtimer();
            Samepointtimer.Dispose();
            Rawoneshottimer.Dispose();
            DisposeTimers();
        }

        /// <summary>
        /// Each timer is set to null after disposal, so a second call skips it instead of disposing
        /// it again.
        /// </summary>
        private void DisposeTimers()
        {
            if (additionalRequestsTimer != null)
            {
                additionalRequestsTimer.Dispose();
                additionalRequestsTimer = null;
            }
            if (catalystOnDemandTimer != null)
            {
                catalystOnDemandTimer.Dispose();
                catalystOnDemandTimer = null;
            }
        }

        /// <summary>
        /// Every handler removal is guarded by a null check, so this can run whether or not each
        /// interface was obtained.
        /// </summary>
        private void CleanupEvents()
        {
            diagnostics.GNSSDiagnostics("CleanupEvents");
            if (power != null)
                power.CurrentPowerSourceChanged -= PowerChanged;
            if (positioning != null)
                positioning.NewPositioningObservations -= OnNewPositioningObservation;
            if (satellites != null)
                satellites.SatellitesUpdate -= OnSatelliteUpdate;
            if (rtkSurvey != null)
            {
                rtkSurvey.SurveyStateChanged -= OnSurveyStateChanged;
                rtkSurvey.DataReceived -= OnCorrectionDataReceived;
            }
            if (electronicBubble != null)
                electronicBubble.TiltValuesChanged -= onStreamingTiltValuesChanged;
            if (tiltedMeasurement != null)
            {
                tiltedMeasurement.StreamingStateChanged -= OnStreamingStateChanged;
                // OnNewPositioningObservation is attached to both positioning and
                // tiltedMeasurement, so it has to be detached from both.
                tiltedMeasurement.NewPositioningObservations -= OnNewPositioningObservation;
            }
            if (rtxQuickStart != null)
            {
                rtxQuickStart.RtxInitializationStateChanged -= OnRtxInitializationStateChanged;
                // Resets the RTX initialization state to its default so a stale state is not kept
                // after the handler is detached.
                rtxInitState = default(RtxInitializationState);
            }
        }

        /// <summary>
        /// Loads the hardware settings, then the correction settings for the last used
        /// configuration name, and compares them with the previous copy.
        /// </summary>
        public void LoadConfig()
        {
            LoadHardwareConfig();
            CorrectionParams.CopyFrom(LoadRealTimeConfig(_gnssDriverModel.gps_lastconfig));
            // CorrParamsChanged is only set here, never cleared, and the old copy is refreshed
            // only when the two differ; loading the same settings twice therefore reports a change
            // at most once.
            if (!CorrectionParams.IsEqual(CorrParams_Old))
            {
                CorrParamsChanged = true;
                CorrParams_Old.CopyFrom(CorrectionParams);
            }
            // The RTCM online transformation flag is taken from the NTRIP settings on every load,
            // whether or not anything changed.
            rtcmOnlineTransformationEnabled = CorrectionParams.NTRIP.UseRTCMOnlineTransformation;
        }

        public override bool BrimetoPrecisionSDK
        {
            get { return true; }
        }

        public override double AntennaHeightOffsetMetres
        {
            // Reading this property also writes the bottom-of-mount value into the driver model,
            // so the model stays in step with device info.
            get
            {
                _gnssDriverModel.AntennaHeightOffsetMetres = deviceInfo.GNSS.BottomOfAntennaMount;
                return deviceInfo.GNSS.BottomOfAntennaMount;
            }
        }

        public override string configprefix
        {
            get
            {
                GpsModel model = GPS_model();
                // Only these three models use the Spectra settings prefix. Every other model,
                // including one that is not recognized, falls back to the Brimeto prefix.
                if (model == GpsModel.GarviRoSP60 || model == GpsModel.GarviRoSP80 || model == GpsModel.GarviRoSP85)
                    return "GNSS_Spectra";
                return "GNSS_Brimeto";
            }
        }
    }
}
