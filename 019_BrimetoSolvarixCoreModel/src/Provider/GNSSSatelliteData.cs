using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model.Provider
{
    /// <summary>
    /// GNSS satellite information
    /// </summary>
    public class GNSSSatelliteData
    {
        private bool m_updateSatellites = false;
        /// <summary>
        /// Satellites returns this list itself, so callers who change it change the snapshot.
        /// </summary>
        private List<satrec> m_satelliteRecords = null;
        private float m_PDOP = 0.0f;

        /// <summary>
        ///  Constructor for GNSS satellite information
        /// </summary>
        /// <param name="gnssSatRecords">Satellite records</param>
        /// <param name="pdop">PDOP</param>
        public GNSSSatelliteData(List<satrec> gnssSatRecords, float pdop)
        {
            m_updateSatellites = true;
            if( m_satelliteRecords == null )
            {
                m_satelliteRecords = new List<satrec>();
            }
            else
            {
                m_satelliteRecords.Clear();
            }

            // The records are copied into a new list, so later adds or removes on the caller's
            // list do not change this snapshot. A null list throws here.
            foreach(satrec record in gnssSatRecords)
            {
                m_satelliteRecords.Add(record);
            }
            

            // The PDOP is stored as given, with no range check.
            m_PDOP = pdop;
        }

        /// <summary>
        /// Update satellite data
        /// </summary>
        public bool UpdateSatellites { get { return m_updateSatellites; } }

        /// <summary>
        /// Satellite records
        /// </summary>
        public List<satrec> Satellites { get { return m_satelliteRecords; } }

        /// <summary>
        /// Precision
        /// </summary>
        public float PDOP { get { return m_PDOP; } }
    }
}
