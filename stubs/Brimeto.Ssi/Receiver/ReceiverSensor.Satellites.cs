// Stand-in for the Brimeto GNSS receiver / total-station driver SDK (Brimeto.Ssi): the satellite stream of the
// stand-in receiver: the satellites of the ReceiverSetting that pass the tracking mask the application set.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Ssi.Interfaces.Gnss.Positioning;
using Brimeto.Ssi.Interfaces.Gnss.Satellites;

namespace Brimeto.Ssi
{
    internal partial class ReceiverSensor : ISsiSatellites
    {
        private Timer satelliteTimer;
        private StreamingState satelliteStreamingState = StreamingState.Stopped;
        private double minElevation;
        private bool trackGlonass = true;
        private bool trackGalileo = true;
        private bool trackSbas = true;

        public event EventHandler<SatelliteUpdateEventArgs> SatellitesUpdate;

        public StreamingState CurrentStreamingState
        {
            get { return satelliteStreamingState; }
        }

        public IAsyncResult BeginStartSatelliteStreaming(AsyncCallback callback)
        {
            ReceiverSetting current = RequireSetting();
            satelliteStreamingState = StreamingState.Starting;
            Task task = Task.Run(() =>
            {
                Timer old = Interlocked.Exchange(ref satelliteTimer, new Timer(_ => DeliverSatellites(), null, 0, current.Interval ?? 1000));
                if (old != null)
                    old.Dispose();
                satelliteStreamingState = StreamingState.Streaming;
            });
            if (callback != null)
                task.ContinueWith(t => callback(t));
            return task;
        }

        public void EndStartSatelliteStreaming(IAsyncResult result)
        {
            ((Task)result).GetAwaiter().GetResult();
        }

        public void StopSatelliteStreaming()
        {
            Timer timer = Interlocked.Exchange(ref satelliteTimer, null);
            if (timer != null)
                timer.Dispose();
            satelliteStreamingState = StreamingState.Stopped;
        }

        public IEnumerable<SatelliteMaskParameterType> ListSupportedSatelliteMaskParameterTypes()
        {
            return new[] { SatelliteMaskParameterType.MinElevation, SatelliteMaskParameterType.TrackGlonass, SatelliteMaskParameterType.TrackGalileo, SatelliteMaskParameterType.TrackSBAS };
        }

        public ISatelliteMaskParameter CreateSatelliteMaskParameter(SatelliteMaskParameterType type)
        {
            return new MaskParameter(type);
        }

        public void SetSatelliteMask(SatelliteMask mask)
        {
            foreach (MaskParameter parameter in mask.Parameters.OfType<MaskParameter>())
            {
                switch (parameter.Type)
                {
                    case SatelliteMaskParameterType.MinElevation:
                        minElevation = parameter.MinElevation;
                        break;
                    case SatelliteMaskParameterType.TrackGlonass:
                        trackGlonass = parameter.TrackGlonass;
                        break;
                    case SatelliteMaskParameterType.TrackGalileo:
                        trackGalileo = parameter.TrackGalileo;
                        break;
                    case SatelliteMaskParameterType.TrackSBAS:
                        trackSbas = parameter.TrackSBAS;
                        break;
                }
            }
        }

        private bool Tracked(SatelliteSetting satellite)
        {
            if (satellite.Elevation < minElevation)
                return false;
            switch (satellite.SatelliteType)
            {
                case SatelliteType.Glonass:
                    return trackGlonass;
                case SatelliteType.Galileo:
                    return trackGalileo;
                case SatelliteType.Sbas:
                    return trackSbas;
            }
            return true;
        }

        private void DeliverSatellites()
        {
            ReceiverSetting current = setting;
            if (current == null)
                return;
            List<ISatellite> tracked = current.Satellites.Where(Tracked).Select(s => (ISatellite)new Satellite(s)).ToList();
            SatellitesUpdate?.Invoke(this, new SatelliteUpdateEventArgs(new SatelliteContainer(tracked)));
        }

        private class MaskParameter : ISatelliteMaskParameterMinElevation, ISatelliteMaskParameterTrackGlonass,
            ISatelliteMaskParameterTrackGalileo, ISatelliteMaskParameterTrackSBAS
        {
            public MaskParameter(SatelliteMaskParameterType type)
            {
                Type = type;
            }

            public SatelliteMaskParameterType Type { get; private set; }
            public double MinElevation { get; set; }

            public double MinElevationMinimum
            {
                get { return 0; }
            }

            public double MinElevationMaximum
            {
                get { return 90; }
            }

            public bool TrackGlonass { get; set; }
            public bool TrackGalileo { get; set; }
            public bool TrackSBAS { get; set; }
        }

        private class SatelliteContainer : ISatelliteContainer
        {
            public SatelliteContainer(IEnumerable<ISatellite> satellites)
            {
                Satellites = satellites;
            }

            public IEnumerable<ISatellite> Satellites { get; private set; }
        }

        private class Satellite : ISatellite
        {
            private readonly SatelliteSetting setting;

            public Satellite(SatelliteSetting setting)
            {
                this.setting = setting;
            }

            public int Number
            {
                get { return setting.Number; }
            }

            /// <summary>Constellation number: 1 GPS, 2 Glonass, ... (0 is no constellation).</summary>
            public int Constellation
            {
                get { return (int)setting.SatelliteType + 1; }
            }

            public SatelliteType SatelliteType
            {
                get { return setting.SatelliteType; }
            }

            public double Elevation
            {
                get { return setting.Elevation * Math.PI / 180.0; }
            }

            public double Azimuth
            {
                get { return setting.Azimuth * Math.PI / 180.0; }
            }

            public double SNR1
            {
                get { return setting.Snr; }
            }

            public double SNR2
            {
                get { return 0; }
            }

            public bool Used
            {
                get { return setting.Used; }
            }
        }
    }
}
