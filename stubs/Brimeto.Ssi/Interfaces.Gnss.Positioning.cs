// Stand-in for the Brimeto GNSS receiver / total-station driver SDK (Brimeto.Ssi): namespace
// Brimeto.Ssi.Interfaces.Gnss.Positioning, position streaming and the observations each epoch carries (angles in
// radians, lengths in metres).
using System;
using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Gnss;
using Brimeto.Ssi.Interfaces.Gnss.Status;
using TDDTransformation;

namespace Brimeto.Ssi.Interfaces.Gnss.Positioning
{
    public enum SolutionType
    {
        StandAlone,
        Dgps,
        Float,
        Fixed,
        SingleFreqFixed,
        Ppp,
        RtxConverged,
        RtxFixed,
        RtxConvergedAndFixed,
        RtxGmSl
    }

    public enum SatelliteType
    {
        Gps,
        Glonass,
        Galileo,
        Beidou,
        Qzss,
        Sbas,
        Omnistar
    }

    public enum IMUAlignmentStatus
    {
        Unknown,
        Unaligned,
        Aligning,
        Aligned
    }

    public enum TiltSensorCalibrationState
    {
        NotCalibrated,
        CalibratingTiltSensor,
        CalibratingMotionSensor,
        Calibrated,
        MotionSensorNotAvailable
    }

    public enum StreamingState
    {
        Stopped,
        Starting,
        Streaming
    }

    public enum MotionState
    {
        Static,
        Kinematic
    }

    public enum PositionRate
    {
        Hz1,
        Hz5,
        Hz10
    }

    public enum PositioningParameterType
    {
        MotionState,
        PositionRate
    }

    public enum ObservationType
    {
        Coordinate,
        GroundCoordinate,
        Precision,
        GroundPrecision,
        SolutionType,
        Satellites,
        DilutionOfPrecision,
        ExtendedDilutionOfPrecision,
        CorrectionAge,
        GpsTime,
        Epoch,
        Rms,
        RtkProgress,
        RtkStatus,
        IMUAlignmentStatus,
        MagneticDisturbance,
        Tilt,
        TiltPrecision,
        ReferenceSource,
        ReferenceSystem
    }

    public interface IObservation
    {
        ObservationType Type { get; }
    }

    public interface ICoordinateObservation : IObservation
    {
        Coordinates Coordinates { get; }
    }

    public interface IGroundCoordinateObservation : ICoordinateObservation
    {
    }

    public interface IPrecisionObservation : IObservation
    {
        double HorizontalPrecision { get; }
        double VerticalPrecision { get; }
    }

    public interface IGroundPrecisionObservation : IPrecisionObservation
    {
    }

    public interface ISolutionTypeObservation : IObservation
    {
        SolutionType SolutionType { get; }
    }

    public interface ISatellitesObservation : IObservation
    {
        int NumberOfSatellites { get; }
    }

    public interface IDilutionOfPrecisionObservation : IObservation
    {
        double PDOP { get; }
        double HDOP { get; }
        double VDOP { get; }
    }

    public interface IExtendedDilutionOfPrecisionObservation : IDilutionOfPrecisionObservation
    {
    }

    public interface ICorrectionAgeObservation : IObservation
    {
        TimeSpan Age { get; }
    }

    public interface IGpsTimeObservation : IObservation
    {
        DateTime GpsTime { get; }
    }

    public interface IEpochObservation : IObservation
    {
        DateTime Epoch { get; }
    }

    public interface IRmsObservation : IObservation
    {
        double Rms { get; }
    }

    public interface IRtkProgressObservation : IObservation
    {
        RTKProgressStatus RTKProgressStatus { get; }
    }

    public interface IRtkStatusObservation : IObservation
    {
        RTKErrorStatus RTKErrorStatus { get; }
    }

    public interface IIMUAlignmentStatusObservation : IObservation
    {
        IMUAlignmentStatus AlignmentStatus { get; }
    }

    public interface IMagneticDisturbanceObservation : IObservation
    {
        double MagneticDirectionDisturbance { get; }
        double MagneticStrengthDisturbance { get; }
    }

    public interface ITiltObservation : IObservation
    {
        double Roll { get; }
        double Pitch { get; }
        double Yaw { get; }
    }

    public interface ITiltPrecisionObservation : IObservation
    {
        double RollPrecision { get; }
        double PitchPrecision { get; }
        double YawPrecision { get; }
    }

    public interface IReferenceSystem
    {
        int Id { get; }
        string Name { get; }
        double Epoch { get; }
        int GlobalEpsgId { get; }
        int ISOId { get; }
        TectonicPlate TectonicPlate { get; }
    }

    public interface IReferenceSourceObservation : IObservation
    {
        IReferenceSystem ReferenceSystem { get; }
    }

    public interface IReferenceSystemObservation : IObservation
    {
        IReferenceSystem ReferenceSystem { get; }
    }

    public interface IObservationContainer
    {
        bool HasObservation<TObservation>(ObservationType type) where TObservation : class, IObservation;
        TObservation GetObservation<TObservation>(ObservationType type) where TObservation : class, IObservation;
        IEnumerable<IObservation> GetObservations();
    }

    /// <summary>The WGS 84 position of an epoch (latitude and longitude in radians); a part the receiver lacks is null.</summary>
    public class Wgs84Position
    {
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public double? HeightAboveWgs84 { get; set; }
        public double? InverseFlattening { get; set; }
    }

    /// <summary>One epoch of a position stream in the flat form; a value the receiver lacks is null.</summary>
    public class PositioningObservation
    {
        public Wgs84Position Wgs84Position { get; set; }
        public SolutionType SolutionType { get; set; }
        public int? NumberOfSatellites { get; set; }
        public double? DifferentialAge { get; set; }
        public double? HorisontalStandardDeviation { get; set; }
        public double? VerticalStandardDeviation { get; set; }
        public double? PDOP { get; set; }
        public double? HDOP { get; set; }
        public double? VDOP { get; set; }
    }

    public class PositioningObservationEventArgs : EventArgs
    {
        private readonly IObservationContainer observations;

        public PositioningObservationEventArgs(IObservationContainer observations, IEnumerable<PositioningObservation> positioningObservations)
        {
            this.observations = observations;
            PositioningObservations = positioningObservations;
        }

        public IEnumerable<PositioningObservation> PositioningObservations { get; private set; }

        public IObservationContainer GetObservations()
        {
            return observations;
        }
    }

    public interface IPositioningParameter
    {
        PositioningParameterType Type { get; }
    }

    public interface IPositioningParameterMotionState : IPositioningParameter
    {
        MotionState State { get; set; }
    }

    public interface IPositioningParameterRate : IPositioningParameter
    {
        PositionRate Rate { get; set; }
    }

    public class PositioningSettings
    {
        private readonly List<IPositioningParameter> parameters = new List<IPositioningParameter>();

        public IEnumerable<IPositioningParameter> Parameters
        {
            get { return parameters; }
        }

        public void Add(IPositioningParameter parameter)
        {
            parameters.Add(parameter);
        }
    }

    public interface ISsiPositioning
    {
        event EventHandler<PositioningObservationEventArgs> NewPositioningObservations;
        bool IsSupported(PositioningParameterType type);
        IPositioningParameter CreatePositioningParameter(PositioningParameterType type);
        void StartPositioning(PositioningSettings settings);
        void StopPositioning();
    }

    public class StreamingStateChangedEventArgs : EventArgs
    {
        public StreamingStateChangedEventArgs(Brimeto.Ssi.DataProvider.IAccessory accessory, bool streaming)
        {
            Accessory = accessory;
            Streaming = streaming;
        }

        public Brimeto.Ssi.DataProvider.IAccessory Accessory { get; private set; }
        public bool Streaming { get; private set; }
    }

    public interface ISsiTiltedMeasurementBeta
    {
        event EventHandler<PositioningObservationEventArgs> NewPositioningObservations;
        event EventHandler<StreamingStateChangedEventArgs> StreamingStateChanged;
        void StartPositioning();
        void StopPositioning();
        TiltSensorCalibrationState GetTiltSensorCalibrationState();
    }

    /// <summary>The reference station a correction stream comes from.</summary>
    public interface IReferenceStation
    {
        int ID { get; }
        string Name { get; }
    }

    public class ReferenceStationUpdateEventArgs : EventArgs
    {
        public ReferenceStationUpdateEventArgs(IReferenceStation referenceStation)
        {
            ReferenceStation = referenceStation;
        }

        public IReferenceStation ReferenceStation { get; private set; }
    }

    public class CorrectionDataReceivedEventArgs : EventArgs
    {
        public CorrectionDataReceivedEventArgs(uint receivedBytes)
        {
            ReceivedBytes = receivedBytes;
        }

        public uint ReceivedBytes { get; private set; }
    }

    public class SurveyStateChangedEventArgs : EventArgs
    {
        public SurveyStateChangedEventArgs(Brimeto.Ssi.Interfaces.Gnss.Rtk.SurveyState surveyState)
        {
            SurveyState = surveyState;
        }

        public Brimeto.Ssi.Interfaces.Gnss.Rtk.SurveyState SurveyState { get; private set; }
    }

    public interface IDatumRtcmGridResiduals
    {
        int MessageNumber { get; }
        int ModifiedJulianDate { get; }
        int SystemIDNumber { get; }
        int HorizontalGridQualityIndicator { get; }
        int HorizontalShiftIndicator { get; }
        int HorizontalInterpolationMethod { get; }
        int VerticalGridQualityIndicator { get; }
        int VerticalShiftIndicator { get; }
        int VerticalInterpolationMethod { get; }
        double GridAreaLatOrigin { get; }
        double GridAreaLatSpacing { get; }
        double GridAreaLongOrigin { get; }
        double GridAreaLongSpacing { get; }
        IEnumerable<double> LatOffsets { get; }
        IEnumerable<double> LongOffsets { get; }
        IEnumerable<double> AltOffsets { get; }
        double MeanLatOffset { get; }
        double MeanLongOffset { get; }
        double MeanAltOffset { get; }
    }

    /// <summary>The state of the driver, as the SDK reports it.</summary>
    public enum DriverState
    {
        Unknown,
        Ready,
        Busy
    }

    /// <summary>Identifies the application (independent software vendor) to the SDK.</summary>
    public class IsvDetails
    {
        public IsvDetails(string name, string id)
        {
            Name = name;
            Id = id;
        }

        public string Name { get; private set; }
        public string Id { get; private set; }
    }
}

namespace Brimeto.Ssi.DriverCommon.Interfaces.Gnss.Positioning
{
    using Brimeto.Ssi.Interfaces.Gnss.Positioning;

    /// <summary>A reference system named by a correction source (caster).</summary>
    public class ReferenceSystem : IReferenceSystem
    {
        public ReferenceSystem(int id, string name, double epoch, int globalEpsgId, int isoId)
        {
            Id = id;
            Name = name;
            Epoch = epoch;
            GlobalEpsgId = globalEpsgId;
            ISOId = isoId;
        }

        public int Id { get; private set; }
        public string Name { get; private set; }
        public double Epoch { get; private set; }
        public int GlobalEpsgId { get; private set; }
        public int ISOId { get; private set; }
        public TectonicPlate TectonicPlate { get; set; }
    }
}
