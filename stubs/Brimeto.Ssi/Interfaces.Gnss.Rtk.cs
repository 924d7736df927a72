// Stand-in for the Brimeto GNSS receiver / total-station driver SDK (Brimeto.Ssi): namespaces
// Brimeto.Ssi.Interfaces.Gnss.Rtk and .Base, the RTK survey: correction sources, links, features and survey state.
using System;
using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Gnss;
using Brimeto.Ssi.Interfaces.Gnss.Base;
using Brimeto.Ssi.Interfaces.Gnss.Positioning;

namespace Brimeto.Ssi.Interfaces.Gnss.Rtk
{
    public enum CorrectionDataFormat
    {
        E_CorrectionDataFormat_NONE,
        Cmr,
        CmrPlus,
        CmrX,
        Rtcm2,
        Rtcm3,
        RTKEncapsulatedUnknownStructure,
        E_CorrectionDataFormat_RTCMv3_1,
        E_CorrectionDataFormat_BINR,
        E_CorrectionDataFormat_CMR = Cmr,
        E_CorrectionDataFormat_CMRplus = CmrPlus,
        E_CorrectionDataFormat_CMRx = CmrX,
        E_CorrectionDataFormat_RTCMv2 = Rtcm2,
        E_CorrectionDataFormat_RTCMv3_2 = Rtcm3
    }

    public enum LinkParameterType
    {
        InternalRadio,
        ExternalRadio,
        InternalModem,
        BluetoothModem,
        ControllerModem,
        InternalInternet,
        ControllerInternet,
        Rtx,
        E_LinkParameterType_InternalRadio = InternalRadio,
        E_LinkParameterType_ExternalRadio = ExternalRadio
    }

    public enum CorrectionDataSourceType
    {
        Radio,
        InternalGsmModem,
        ExternalGsmModem,
        Ntrip,
        DirectIp,
        BrimetoHubSetting,
        E_CorrectionDataSourceType_Radio = Radio
    }

    public enum RtkFeatureType
    {
        Mapping,
        DistanceToBaseAssurance,
        RTCM3NetworkRtkInformation,
        E_RtkFeatureType_NtripV1
    }

    public enum SurveyState
    {
        Unknown,
        Stopped,
        Starting,
        Connected,
        DataIsAvailable,
        Running
    }

    public enum GPRSNtripStartStatus
    {
        NotStarted,
        Starting,
        InitializingModem,
        PinCodeRequested,
        ConnectingGPRS,
        GPRSConnected,
        Negotiating,
        Negotiated,
        WaitingForData,
        Started,
        StartingRtxViaIp,
        RtxViaIpStarted,
        StartingRtxViaSatellite,
        RtxViaSatelliteStarted
    }

    public enum RtxInitializationState
    {
        NotPossible,
        WaitingForPosition,
        Running,
        Completed
    }

    public enum Parity
    {
        None,
        Odd,
        Even
    }

    public enum RtcmDatumCalculationType
    {
        GeodeticOnly,
        Grid2DOnlyText,
        Grid3DOnlyText,
        GeodeticWithGrid
    }

    public enum RtcmHeightIndicationType
    {
        NoHeightChangeText,
        OffsetForConvertingEllipsoidHeightsText,
        ScallingFactorIndicated
    }

    public interface ILinkParameter
    {
        LinkParameterType Type { get; }
    }

    public interface ILinkParameterInternalRadioSettings : ILinkParameter
    {
        int ChannelId { get; set; }
        IEnumerable<IRadioChannel> ScanForChannels();
    }

    public interface IRadioChannel
    {
        int Id { get; }
        double Frequency { get; }
    }

    public interface ILinkParameterExternalRadioSettings : ILinkParameter
    {
        int Port { get; set; }
        int BaudRate { get; set; }
        int DataBits { get; set; }
        int StopBits { get; set; }
        Parity Parity { get; set; }
    }

    public interface ILinkParameterInternalModemSettings : ILinkParameter
    {
        string Pin { get; set; }
    }

    public interface ILinkParameterBluetoothModemSettings : ILinkParameter
    {
        string BluetoothAddress { get; set; }
        string ModemPin { get; set; }

        /// <summary>Starts a scan for Bluetooth modems in reach of the receiver.</summary>
        IAsyncResult BeginLoadBluetoothDevices(AsyncCallback callback, object state);
        BluetoothDeviceScanResult EndLoadBluetoothDevices(IAsyncResult result);
    }

    /// <summary>A Bluetooth device found by a scan.</summary>
    public interface IBluetoothDeviceInfo
    {
        string Name { get; }
        string Address { get; }
    }

    public class BluetoothDeviceScanResult
    {
        public BluetoothDeviceScanResult(IEnumerable<IBluetoothDeviceInfo> bluetoothDevices)
        {
            BluetoothDevices = bluetoothDevices;
        }

        public IEnumerable<IBluetoothDeviceInfo> BluetoothDevices { get; private set; }
    }

    public interface ILinkParameterControllerModemSettings : ILinkParameter
    {
        string Pin { get; set; }
        int Port { get; set; }
    }

    public interface ILinkParameterInternalInternetSettings : ILinkParameter
    {
        string APN { get; set; }
        string Pin { get; set; }
        string User { get; set; }
        string Password { get; set; }
    }

    public interface ICorrectionDataSource
    {
        CorrectionDataSourceType Type { get; }
    }

    public interface ICorrectionDataSourceAdvanced : ICorrectionDataSource
    {
        IEnumerable<CorrectionDataFormat> ListSupportedCorrectionDataFormats();
    }

    public interface ICorrectionDataSourceGSMInternalSettings : ICorrectionDataSourceGSMBaseSettings
    {
        CorrectionDataFormat DataFormat { get; set; }
        string DialInNumber { get; set; }
        string DialCommand { get; set; }
        string DialInitCommand { get; set; }
    }

    public interface ICorrectionDataSourceGSMExternalSettings : ICorrectionDataSourceGSMBaseSettings
    {
        CorrectionDataFormat DataFormat { get; set; }
        string DialInNumber { get; set; }
        string DialCommand { get; set; }
        string DialInitCommand { get; set; }
        string HangUpCommand { get; set; }
    }

    public interface ICorrectionDataSourceRadioBaseSettings : ICorrectionDataSourceAdvanced
    {
        CorrectionDataFormat DataFormat { get; set; }
        Coordinates Coordinates { get; set; }
        string Name { get; set; }
        string Code { get; set; }
    }

    public interface ICorrectionDataSourceRadioRoverSettings : ICorrectionDataSourceAdvanced
    {
        CorrectionDataFormat DataFormat { get; set; }
        int BaseStationIndex { get; set; }
    }

    public class NtripConnectionStatusChangedEventArgs : EventArgs
    {
        public NtripConnectionStatusChangedEventArgs(GPRSNtripStartStatus status)
        {
            Status = status;
        }

        public GPRSNtripStartStatus Status { get; private set; }
    }

    public class MountPointRequestedEventArgs : EventArgs
    {
        public MountPointRequestedEventArgs(IEnumerable<string> mountPoints)
        {
            MountPoints = mountPoints;
        }

        public IEnumerable<string> MountPoints { get; private set; }
    }

    /// <summary>A correction source reached over the internet.</summary>
    public interface ICorrectionDataSourceIPSettings : ICorrectionDataSourceAdvanced
    {
        event EventHandler<NtripConnectionStatusChangedEventArgs> ConnectionStatusChanged;
        CorrectionDataFormat DataFormat { get; set; }
        string ServerAddress { get; set; }
        int ServerPort { get; set; }
    }

    public interface ICorrectionDataSourceNTRIPSettings : ICorrectionDataSourceIPSettings
    {
        event EventHandler<MountPointRequestedEventArgs> MountPointRequested;
        string MountPoint { get; set; }
        string User { get; set; }
        string Password { get; set; }
    }

    public interface ICorrectionDataSourceDirectIPSettings : ICorrectionDataSourceIPSettings
    {
    }

    public interface ICorrectionDataSourceTCPSettings : ICorrectionDataSource
    {
        int ServerPort { get; set; }
    }

    public interface ICorrectionDataSourceBrimetoHubSettings : ICorrectionDataSource
    {
        event EventHandler<NtripConnectionStatusChangedEventArgs> ConnectionStatusChanged;
        bool UseRTXFallBack { get; set; }
        bool UseSurveyMonitor { get; set; }
        bool UseLocalSettings { get; set; }
    }

    public interface IRtkFeature
    {
        RtkFeatureType Type { get; }
    }

    public class SurveySettings
    {
        public SurveySettings(ILinkParameter linkParameter, ICorrectionDataSource correctionDataSource, IEnumerable<IRtkFeature> rtkFeatures)
        {
            LinkParameter = linkParameter;
            CorrectionDataSource = correctionDataSource;
            RtkFeatures = new List<IRtkFeature>(rtkFeatures ?? new IRtkFeature[0]);
        }

        public ILinkParameter LinkParameter { get; private set; }
        public ICorrectionDataSource CorrectionDataSource { get; private set; }
        public IList<IRtkFeature> RtkFeatures { get; private set; }
    }

    public class RtxInitializationStateChangedEventArgs : EventArgs
    {
        public RtxInitializationStateChangedEventArgs(RtxInitializationState state)
        {
            State = state;
        }

        public RtxInitializationState State { get; private set; }
    }

    public class DatumRtcmGridResidualsEventArgs : EventArgs
    {
        public DatumRtcmGridResidualsEventArgs(IDatumRtcmGridResiduals residuals)
        {
            DatumRTCMGridResiduals = residuals;
        }

        public IDatumRtcmGridResiduals DatumRTCMGridResiduals { get; private set; }
    }

    /// <summary>Datum transformation parameters sent in RTCM 3 messages 1021/1022.</summary>
    public interface IDatumRtcmParameters
    {
        int MessageNumber { get; }
        int PlateNumber { get; }
        RtcmDatumCalculationType ComputationIndicator { get; }
        RtcmHeightIndicationType HeightIndicator { get; }
        string SourceName { get; }
        int SourceNameCounter { get; }
        string TargetName { get; }
        int TargetNameCounter { get; }
        string SourceKey { get; }
        string TargetKey { get; }
        int SystemIDNumber { get; }
        int InvolvedTransformationMessages { get; }
        int Horz7PQualityIndicator { get; }
        int Vert7PQualityIndicator { get; }
        double DX { get; }
        double DY { get; }
        double DZ { get; }
        double RX { get; }
        double RY { get; }
        double RZ { get; }
        double SF { get; }
        double MoloBadekasX { get; }
        double MoloBadekasY { get; }
        double MoloBadekasZ { get; }
        double ValidAreaLatOrigin { get; }
        double ValidAreaLongOrigin { get; }
        double ValidAreaLatExtents { get; }
        double ValidAreaLongExtents { get; }
        double SourceSemiMajorAxis { get; }
        double SourceSemiMinorAxis { get; }
        double TargetSemiMajorAxis { get; }
        double TargetSemiMinorAxis { get; }
    }

    public class DatumRtcmParametersEventArgs : EventArgs
    {
        public DatumRtcmParametersEventArgs(IDatumRtcmParameters parameters)
        {
            DatumRTCMParameters = parameters;
        }

        public IDatumRtcmParameters DatumRTCMParameters { get; private set; }
    }

    /// <summary>Static helpers around link parameters (imported with using static; no member is called).</summary>
    public static class LinkParameterConfiguration
    {
    }

    public class DialInStatusChangedEventArgs : EventArgs
    {
        public DialInStatusChangedEventArgs(string status)
        {
            Status = status;
        }

        public string Status { get; private set; }
    }

    public interface ISsiOptionCode
    {
        void InstallOptionCode(string code);
    }

    /// <summary>The RTK survey of a rover: corrections come over a link from a source and the survey reports its state.</summary>
    public interface ISsiRtkSurvey
    {
        event EventHandler<SurveyStateChangedEventArgs> SurveyStateChanged;
        event EventHandler<CorrectionDataReceivedEventArgs> DataReceived;
        event EventHandler<DatumRtcmParametersEventArgs> DatumRTCMParametersUpdate;
        event EventHandler<DatumRtcmGridResidualsEventArgs> DatumRTCMGridResidualsUpdate;
        SurveyState SurveyState { get; }
        IEnumerable<LinkParameterType> ListSupportedLinkParameterTypes();
        IEnumerable<RtkFeatureType> ListSupportedRtkFeatureTypes(CorrectionDataSourceType correctionDataSourceType);
        ILinkParameter CreateLinkParameter(LinkParameterType type);
        ICorrectionDataSource CreateCorrectionDataSource(CorrectionDataSourceType type);
        IRtkFeature CreateRtkFeature(RtkFeatureType type);
        void StartSurvey(SurveySettings settings);
        IAsyncResult BeginStartSurvey(SurveySettings settings, AsyncCallback callback);
        void EndStartSurvey(IAsyncResult result);
        void CancelStartSurvey();
        void EndSurvey();
    }
}

namespace Brimeto.Ssi.Interfaces.Gnss.Base
{
    using Brimeto.Ssi.Interfaces.Gnss.Rtk;

    public interface ICorrectionDataSourceGSMBaseSettings : ICorrectionDataSource
    {
        event EventHandler<DialInStatusChangedEventArgs> DialInStatusChanged;
    }
}
