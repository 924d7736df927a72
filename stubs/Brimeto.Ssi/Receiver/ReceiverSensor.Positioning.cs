// Stand-in for the Brimeto GNSS receiver / total-station driver SDK (Brimeto.Ssi): the positioning stream of the
// stand-in receiver. Each epoch carries the observations the ReceiverSetting gives (angles converted to radians).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Brimeto.Ssi.Interfaces.Gnss;
using Brimeto.Ssi.Interfaces.Gnss.Positioning;

namespace Brimeto.Ssi
{
    internal partial class ReceiverSensor : ISsiPositioning
    {
        private Timer positionTimer;

        public event EventHandler<PositioningObservationEventArgs> NewPositioningObservations;

        public bool IsSupported(PositioningParameterType type)
        {
            return type == PositioningParameterType.MotionState || type == PositioningParameterType.PositionRate;
        }

        public IPositioningParameter CreatePositioningParameter(PositioningParameterType type)
        {
            switch (type)
            {
                case PositioningParameterType.MotionState:
                    return new MotionStateParameter();
                case PositioningParameterType.PositionRate:
                    return new RateParameter();
            }
            throw new NotSupportedException("Positioning parameter " + type + " is not supported");
        }

        public void StartPositioning(PositioningSettings settings)
        {
            ReceiverSetting current = RequireSetting();
            RateParameter rate = settings == null ? null : settings.Parameters.OfType<RateParameter>().FirstOrDefault();
            int period = current.Interval ?? PeriodOf(rate == null ? PositionRate.Hz1 : rate.Rate);
            StopPositioning();
            positionTimer = new Timer(_ => DeliverEpoch(), null, 0, period);
        }

        private static int PeriodOf(PositionRate rate)
        {
            switch (rate)
            {
                case PositionRate.Hz10:
                    return 100;
                case PositionRate.Hz5:
                    return 200;
                default:
                    return 1000;
            }
        }

        public void StopPositioning()
        {
            Timer timer = Interlocked.Exchange(ref positionTimer, null);
            if (timer != null)
                timer.Dispose();
        }

        private void DeliverEpoch()
        {
            ReceiverSetting current = setting;
            if (current == null)
                return;
            ObservationContainer container = Observe(current);
            // The flat form is only given for an epoch with a fix: a position and a solution type.
            List<PositioningObservation> flat = new List<PositioningObservation>();
            if (current.Latitude != null && current.Longitude != null && current.Height != null && current.SolutionType != null)
                flat.Add(new PositioningObservation
                {
                    Wgs84Position = new Wgs84Position
                    {
                        Latitude = Radians(current.Latitude),
                        Longitude = Radians(current.Longitude),
                        HeightAboveWgs84 = current.Height
                    },
                    SolutionType = current.SolutionType.Value,
                    NumberOfSatellites = current.Satellites.Count == 0 ? (int?)null : current.Satellites.Count(s => s.Used),
                    DifferentialAge = current.CorrectionAge,
                    HorisontalStandardDeviation = current.HorizontalPrecision,
                    VerticalStandardDeviation = current.VerticalPrecision,
                    PDOP = current.PDOP,
                    HDOP = current.HDOP,
                    VDOP = current.VDOP
                });
            NewPositioningObservations?.Invoke(this, new PositioningObservationEventArgs(container, flat));
        }

        private static double? Radians(double? degrees)
        {
            return degrees == null ? (double?)null : degrees.Value * Math.PI / 180.0;
        }

        private static ObservationContainer Observe(ReceiverSetting current)
        {
            ObservationContainer container = new ObservationContainer();
            DateTime now = DateTime.UtcNow;
            container.Add(new Observation(ObservationType.GpsTime) { GpsTime = now });
            container.Add(new Observation(ObservationType.Epoch) { Epoch = now });
            if (current.Latitude != null && current.Longitude != null && current.Height != null)
                container.Add(new Observation(ObservationType.Coordinate)
                {
                    Coordinates = new Coordinates(Radians(current.Longitude).Value, Radians(current.Latitude).Value, current.Height.Value)
                });
            if (current.HorizontalPrecision != null && current.VerticalPrecision != null)
                container.Add(new Observation(ObservationType.Precision)
                {
                    HorizontalPrecision = current.HorizontalPrecision.Value,
                    VerticalPrecision = current.VerticalPrecision.Value
                });
            if (current.SolutionType != null)
                container.Add(new Observation(ObservationType.SolutionType) { SolutionType = current.SolutionType.Value });
            if (current.Satellites.Count > 0)
                container.Add(new Observation(ObservationType.Satellites) { NumberOfSatellites = current.Satellites.Count(s => s.Used) });
            if (current.PDOP != null && current.HDOP != null && current.VDOP != null)
                container.Add(new Observation(ObservationType.DilutionOfPrecision)
                {
                    PDOP = current.PDOP.Value,
                    HDOP = current.HDOP.Value,
                    VDOP = current.VDOP.Value
                });
            if (current.CorrectionAge != null)
                container.Add(new Observation(ObservationType.CorrectionAge) { Age = TimeSpan.FromSeconds(current.CorrectionAge.Value) });
            return container;
        }

        private class MotionStateParameter : IPositioningParameterMotionState
        {
            public PositioningParameterType Type
            {
                get { return PositioningParameterType.MotionState; }
            }

            public MotionState State { get; set; }
        }

        private class RateParameter : IPositioningParameterRate
        {
            public PositioningParameterType Type
            {
                get { return PositioningParameterType.PositionRate; }
            }

            public PositionRate Rate { get; set; }
        }
    }

    /// <summary>One observation of an epoch; only the values of its type are filled.</summary>
    internal class Observation : ICoordinateObservation, IPrecisionObservation, ISolutionTypeObservation,
        ISatellitesObservation, IDilutionOfPrecisionObservation, ICorrectionAgeObservation, IGpsTimeObservation,
        IEpochObservation
    {
        public Observation(ObservationType type)
        {
            Type = type;
        }

        public ObservationType Type { get; private set; }
        public Coordinates Coordinates { get; set; }
        public double HorizontalPrecision { get; set; }
        public double VerticalPrecision { get; set; }
        public SolutionType SolutionType { get; set; }
        public int NumberOfSatellites { get; set; }
        public double PDOP { get; set; }
        public double HDOP { get; set; }
        public double VDOP { get; set; }
        public TimeSpan Age { get; set; }
        public DateTime GpsTime { get; set; }
        public DateTime Epoch { get; set; }
    }

    internal class ObservationContainer : IObservationContainer
    {
        private readonly Dictionary<ObservationType, IObservation> observations = new Dictionary<ObservationType, IObservation>();

        public void Add(IObservation observation)
        {
            observations[observation.Type] = observation;
        }

        public bool HasObservation<TObservation>(ObservationType type) where TObservation : class, IObservation
        {
            IObservation observation;
            return observations.TryGetValue(type, out observation) && observation is TObservation;
        }

        public TObservation GetObservation<TObservation>(ObservationType type) where TObservation : class, IObservation
        {
            IObservation observation;
            return observations.TryGetValue(type, out observation) ? observation as TObservation : null;
        }

        public IEnumerable<IObservation> GetObservations()
        {
            return observations.Values.ToList();
        }
    }
}
