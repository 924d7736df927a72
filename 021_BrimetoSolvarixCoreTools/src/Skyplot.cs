using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Tools
{
    public partial class Skyplot
    {
        /// <summary>
        /// One list per group. Satellites and SatelliteCount hand out or count these instances, so
        /// callers see later updates through them.
        /// </summary>
        private List<satrec> gpsSatellites;
        private List<satrec> galileoSatellites;
        private List<satrec> beidouSatellites;
        private List<satrec> sbasWaasSatellites;
        private List<satrec> sbasEgnosSatellites;
        private List<satrec> sbasSdcmSatellites;
        private List<satrec> nonEgnosNonWaasSatellites;

        private GNSSSatelliteData satelliteDataGlobal;

        private sattype satelliteType;

        public Skyplot() => InitializeSatellites();

        /// <summary>
        /// Starts with every group empty, no PDOP and all satellite types selected.
        /// </summary>
        private void InitializeSatellites()
        {
            gpsSatellites = new List<satrec>();
            beidouSatellites = new List<satrec>();
            galileoSatellites = new List<satrec>();
            sbasWaasSatellites = new List<satrec>();
            sbasSdcmSatellites = new List<satrec>();
            sbasEgnosSatellites = new List<satrec>();
            nonEgnosNonWaasSatellites = new List<satrec>();
            // Null makes Pdop return null until the first non-null update arrives.
            satelliteDataGlobal = null;
            satelliteType = sattype.ALL;
        }

        /// <summary>
        ///     Set the satellite types that will be includedin the calculations for position dilution of precision
        /// </summary>
        /// <param name="satelliteType"></param>
        public void SatelliteType(sattype satelliteType)
        {
            // Only stored here; it takes effect on the next OnNext call, not on data already held.
            this.satelliteType = satelliteType;
        }

        /// <summary>
        ///     List of satellites broken down to various sattypes. Only satellites that are available in reality are displayed
        /// </summary>
        /// <param name="satelliteType">Type of satellite</param>
        /// <returns>List of available satellites</returns>
        public List<satrec> Satellites(sattype satelliteType)
        {
            // Returns the live list, not a copy; callers holding it see it change on later
            // updates.
            switch (satelliteType)
            {
                case sattype.gps:
                    return gpsSatellites;
                case sattype.beidou:
                    return beidouSatellites;
                case sattype.galileo:
                    return galileoSatellites;
                case sattype.SBAS_WAAS:
                    return sbasWaasSatellites;
                case sattype.SBAS_SDCM:
                    return sbasSdcmSatellites;
                case sattype.SBAS_EGNOS:
                    return sbasEgnosSatellites;
                case sattype.NO_EGNOS_NO_WAAS:
                    return nonEgnosNonWaasSatellites;
            }

            // A type without its own list, such as ALL, yields null rather than an empty list.
            return null;
        }

        /// <summary>
        ///     Position dilution of precision value of the last skyplot data request.
        ///     Null in case last skyplot data request was not successful
        /// </summary>
        public float? Pdop()
        {
            // Null until the first non-null update has been received.
            if (satelliteDataGlobal == null)
                return null;
            return satelliteDataGlobal.PDOP;
        }

        /// <summary>
        ///     Gets the number of satellites available per satellite type considering the SatelliteType preference
        /// </summary>
        /// <param name="satelliteType">Type of satellite</param>
        /// <returns>Number of available satellites</returns>
        public int SatelliteCount(sattype satelliteType)
        {
            // Same mapping as Satellites, but a type without a list counts as 0 instead of null.
            switch (satelliteType)
            {
                case sattype.gps:
                    return gpsSatellites.Count;
                case sattype.beidou:
                    return beidouSatellites.Count;
                case sattype.galileo:
                    return galileoSatellites.Count;
                case sattype.SBAS_WAAS:
                    return sbasWaasSatellites.Count;
                case sattype.SBAS_SDCM:
                    return sbasSdcmSatellites.Count;
                case sattype.SBAS_EGNOS:
                    return sbasEgnosSatellites.Count;
                case sattype.NO_EGNOS_NO_WAAS:
                    return nonEgnosNonWaasSatellites.Count;
            }

            return 0;
        }

        #region ISkyplotObserver

        /// <summary>
        /// Errors leave lists and PDOP as they were.
        /// </summary>
        public void OnError(Exception error)
        {
            // do not update skyplot view
        }

        /// <summary>
        ///     Handles updating of the skyplot.
        /// </summary>
        /// <param name="satelliteData">The received satellite data.</param>
        public void OnNext(GNSSSatelliteData satelliteData)
        {
            // A null update is ignored, so lists and PDOP keep the values from the last non-null
            // update.
            if (satelliteData == null)
                return;

            // Lists are refreshed before the stored data, so Pdop reads the PDOP of the same
            // update whose satellites the lists hold.
            UpdateSatellites(satelliteData.Satellites, this.satelliteType);
            satelliteDataGlobal = satelliteData;
        }

        #endregion

        /// <summary>
        /// Refills the lists from the received satellites; with a single type selected only
        /// satellites of that type are taken.
        /// </summary>
        private void UpdateSatellites(List<satrec> satellites, sattype selectedType)
        {
            gpsSatellites.Clear();
            beidouSatellites.Clear();
            galileoSatellites.Clear();
            sbasWaasSatellites.Clear();
            sbasSdcmSatellites.Clear();
            sbasEgnosSatellites.Clear();
            nonEgnosNonWaasSatellites.Clear();
            foreach (satrec satellite in satellites)
            {
                if (selectedType != sattype.ALL && satellite.type != selectedType)
                    continue;
                Satellites(satellite.type)?.Add(satellite);
            }
        }
    }
}
