using System.Collections.Generic;
using System.Threading.Tasks;

using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    public interface IGNSSUnit
    {
        void ChangeProjectionNodeData(string newpreset, string newdatum, ProjectionType newID);
        bool ConnectedCorr { get; }
        void ChangedRealTimeConfig(int configindex, string configname, GpsCorrectionMode oldmode);

        GPS_CorrCombined_params CorrectionParams { get; set; }
        XList CorrXlist { get; }

        /// <summary>
        /// CoordStoreMostRecent indexes CoordStore, and the setter lets a caller replace the whole
        /// array.
        /// </summary>
        int CoordStoreMostRecent { get; set; }
        coord[] CoordStore { get; set; }
        earthcoord EarthCoord { get; }

        /// <summary>
        /// all names including NONE
        /// </summary>
        List<string> CorrectionServices();

        int CreateCorrectionXList();

        /// <summary>
        /// Both values come from the most recent GetInfo call and stay stale until it runs again.
        /// </summary>
        gpsmanufacturer GPS_manufacturer(); // derived from most recent GPS_getInfo()
        GpsModel GPS_model(); // derived from most recent GPS_getInfo()

        GPRS_BEARER_params LoadBEARERconfig();
        GPS_CorrCombined_params LoadRealTimeConfig(int confignumber);

        bool RTCMOnlineTransformationEnabled { get; set; }
        DeviceInfo deviceInfo { get; set; }
        CollectionMode Mode { get; set; }
        bool Running { get; }
        bool IsInStart { get; }

        /// <summary>
        /// handleStopOutside lets the caller take charge of stopping the receiver around the query.
        /// </summary>
        DeviceInfo GetInfo(bool handleStopOutside);
        DeviceInfo GetInfo();

        void SaveBEARERconfig(GPRS_BEARER_params Bparam);
        void SaveRealTimeConfig(int confignumber, GPS_CorrCombined_params parameters, string name);
        /// <summary>
        /// On success the result holds the unlock date returned for the subscription.
        /// </summary>
        bool SendSubscriptionUnlockCode(string code, out System.DateTime result);
        void SetSsiCommunicator(object communicator);
        void ShowRTKConfig(GPS_CorrectionMode mode, string configname, string savename);
        void ShowRTKConfig(GPS_CorrectionMode mode, GPS_CorrCombined_params param, string configname, string savename);
        void RestartIMU();

        /// <summary>
        ///  start receiver with current configuration
        ///  Use [GPSconfigure] prior to setup COM ports and try to recover faults
        /// </summary>
        bool StartGPS();

        /// <summary>
        /// Indicates if the GPS device is in a state where it accepts GPS_stop command
        /// </summary>
        bool CanStopGps();

        /// <summary>
        /// Stop running Gps. When sending shutdown the GPS will be shutdown / turned off
        /// </summary>
        void StopGPS(bool sendShutdownGnss);

        void StartCorrections();
        void StopCorrections();
        bool SkyPlotActive { get; set; }
        void SetUpdateRate(bool isfast);
        void KillBanner();
        /// <summary>
        /// Averaging ends one of two ways: StopAveragingUseData keeps the collected data,
        /// StopAveraging(caller) passes a caller name for logging.
        /// </summary>
        void StartAveraging(CollectionMode mode);
        void StopAveragingUseData();
        /// <summary>
        /// Stop averaging session
        /// </summary>
        /// <param name="caller">method name of the caller for logging information</param>
        void StopAveraging(string caller);
        PosAcceptability ReportPosAcceptability();
        /// <summary>
        /// Judges whether a fix is usable for a topo node. A null tilt means there is no tilt
        /// reading.
        /// </summary>
        PosAcceptability ReportPosAcceptability(GpsQuality solquality, double rms_2d, double? tilt, bool AllowOverride); // determine if result is ok for topo-node;
        bool Averaging { get; }
        int Battery1Percent { get; set; }
        int Battery2Percent { get; set; }

        bool RTXInitKnownPoint(earthcoord wgs84);
        bool CheckCurrentDataCorrection();
        Task RefreshCatalystLicense();
        void SetAntenntaHeightToReceiver();
        void SwitchToBaseOrRover(bool isRover);
        void ForceConnection(BrimetoPrecisionSDKparams param);

        /// <summary>
        /// Explicit public on interface members needs C# 8, which .NET Standard 2.1 supports.
        /// </summary>
        public void StartContinuous(ContinuousMode mode);
        public void StopContinuous();
        bool IsGNSSContinuousTimerRunning();
        public void ContinuousTimerPause(bool paused);
        public void AcceptPosition(bool averaged);
        /// <summary>
        /// The flags and values match the driver's sensor settings: sensor use, offset add,
        /// reference mode and reference level.
        /// </summary>
        void AcceptPosition(gpsnode gnode, bool useSEN, bool addOFF, bool useREF, double REFlevel, double SENval);
        bool GettingRadioFrequencies { get; set; }
        bool WasReceiverStartedToGetChannels { get; set; }


        /// <summary>
        /// indices to the RTXserversettings
        /// </summary>
        List<streamtype> StreamTypeList { get; }
        /// <summary>
        /// indices to the RTXserversettings
        /// </summary>
        List<radiotype> RadioTypeList { get; }

        /// <summary>
        /// Returns an int status; baseIndex identifies the base entry being started.
        /// </summary>
        int StartBaseStation(EarthCoordinateModel baseEarthCoordinateModel, CoordinateModel baseCoordinateModel, int baseIndex);
        /// <summary>
        /// Returns the frequency names and, through the out parameters, the valid channel range.
        /// </summary>
        List<string> GetAllRadioFrequencies(out int minChannel, out int maxChannel);
        string GetBaseStationInformations();

        // capability queries

        bool supportsRaw { get; }
        bool supportsRefMode { get; }
        bool supportsGSM { get; }
        bool supportsGSMExternal { get; }
        bool supportsGSMoverBluetooth { get; }
        bool supportsGSMoverCable { get; } // cellmodem via TI serial connector
        bool supportsGPRS { get; }
        bool supportsGPRSExternal { get; }
        bool supportsRADIO { get; }
        bool supportsRADIOExternal { get; }
        bool supportsSBAS { get; }
        bool supportsRTX { get; }
        bool supportsCatalyst { get; }
        bool supportsBubble { get; }
        bool supportsMagnetometer { get; }
        bool supportsMobileAtController { get; }
        bool SupportsSensor { get; }
        bool supportsIMU { get; }
        bool SupportsBase { get; }
        bool BrimetoPrecisionSDK { get; }
        bool RunningProcess { get; }

        string configprefix { get; } // CSF conversion etc.
        string RTconfigprefix { get; } // RTK config

        double elevmask { get; set; }
        /// <summary>
        /// True means the receiver reports 2D sigma, false means 2D RMS, so accuracy figures must
        /// be read accordingly.
        /// </summary>
        bool gives2Drms { get; } //TwoDsigma=true  TwoDrms=false
        ContinuousMode Continuous { get; }
        gpsnode oldnode { get; }
        bool ShowOnMap { get; set; }
        bool ShowMessageShutDownReceiver { get; set; }
        TrotterGnssAntenna UsedExternalGNSSAntenna { get; set; }

        event System.EventHandler<NewGPSEventArgs> NewGPSEvent;
        event System.EventHandler<MessageBoxEventArgs> MessageBoxEvent;

    }
}
