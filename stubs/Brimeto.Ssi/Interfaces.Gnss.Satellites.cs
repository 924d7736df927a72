// Stand-in for the Brimeto GNSS receiver / total-station driver SDK (Brimeto.Ssi): namespace
// Brimeto.Ssi.Interfaces.Gnss.Satellites, satellite streaming and tracking masks.
using System;
using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Gnss.Positioning;

namespace Brimeto.Ssi.Interfaces.Gnss.Satellites
{
    public enum SatelliteMaskParameterType
    {
        MinElevation,
        TrackGlonass,
        TrackGalileo,
        TrackSBAS
    }

    public interface ISatelliteMaskParameter
    {
        SatelliteMaskParameterType Type { get; }
    }

    public interface ISatelliteMaskParameterMinElevation : ISatelliteMaskParameter
    {
        double MinElevation { get; set; }
        double MinElevationMinimum { get; }
        double MinElevationMaximum { get; }
    }

    public interface ISatelliteMaskParameterTrackGlonass : ISatelliteMaskParameter
    {
        bool TrackGlonass { get; set; }
    }

    public interface ISatelliteMaskParameterTrackGalileo : ISatelliteMaskParameter
    {
        bool TrackGalileo { get; set; }
    }

    public interface ISatelliteMaskParameterTrackSBAS : ISatelliteMaskParameter
    {
        bool TrackSBAS { get; set; }
    }

    public class SatelliteMask
    {
        public SatelliteMask(IEnumerable<ISatelliteMaskParameter> parameters)
        {
            Parameters = new List<ISatelliteMaskParameter>(parameters);
        }

        public IList<ISatelliteMaskParameter> Parameters { get; private set; }
    }

    /// <summary>One tracked satellite; elevation and azimuth in radians, signal to noise in dB-Hz.</summary>
    public interface ISatellite
    {
        int Number { get; }
        int Constellation { get; }
        SatelliteType SatelliteType { get; }
        double Elevation { get; }
        double Azimuth { get; }
        double SNR1 { get; }
        double SNR2 { get; }
        bool Used { get; }
    }

    public interface ISatelliteContainer
    {
        IEnumerable<ISatellite> Satellites { get; }
    }

    public class SatelliteUpdateEventArgs : EventArgs
    {
        public SatelliteUpdateEventArgs(ISatelliteContainer satelliteContainer)
        {
            SatelliteContainer = satelliteContainer;
        }

        public ISatelliteContainer SatelliteContainer { get; private set; }
    }

    public interface ISsiSatellites
    {
        event EventHandler<SatelliteUpdateEventArgs> SatellitesUpdate;
        StreamingState CurrentStreamingState { get; }
        IAsyncResult BeginStartSatelliteStreaming(AsyncCallback callback);
        void EndStartSatelliteStreaming(IAsyncResult result);
        void StopSatelliteStreaming();
        IEnumerable<SatelliteMaskParameterType> ListSupportedSatelliteMaskParameterTypes();
        ISatelliteMaskParameter CreateSatelliteMaskParameter(SatelliteMaskParameterType type);
        void SetSatelliteMask(SatelliteMask mask);
    }
}
