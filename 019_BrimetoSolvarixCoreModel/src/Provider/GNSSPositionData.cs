using System;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model.Provider
{
    public partial class GNSSPositionData
    {
        /// <summary>
        /// These flags stay false only when an instance is built without the position and RTK
        /// arguments.
        /// </summary>
        private bool m_updatePosition = false;
        private bool m_updateRtkData = false;
        private gpsrec m_gpsRecord = null;
        private string m_status = null;
        private bool m_roving = false;
        private double m_declination = 0.0;
    
        /// <summary>
        /// Construct GPS position
        /// </summary>
        /// <param name="gnssRecord">GNSS Record</param>
        /// <param name="rtkConnected">Is RTK connected</param>
        /// <param name="rtkAge">Age of RTK</param>
        /// <param name="receivedBytes">RTK mount point received bytes</param>
        public GNSSPositionData(gpsrec gnssRecord, bool rtkConnected, float rtkAge, UInt32 receivedBytes)
        {
            // Both update flags are set because this constructor always carries a new position and
            // new RTK link data together.
            m_updatePosition = true;
            // The record is cloned so that later changes to the caller's gnssRecord do not alter
            // this fix. A null record throws here.
            m_gpsRecord = gnssRecord.Clone();
            m_updateRtkData = true;
            m_RtkConnected = rtkConnected;
            m_RtkAge = rtkAge;
            m_ReceivedBytes = receivedBytes;
        }

        /// <summary>
        /// Construct GPS position with its status text, roving flag and declination
        /// </summary>
        public GNSSPositionData(gpsrec gnssRecord, string status, bool roving, double declination)
        {
            m_updatePosition = true;
            m_gpsRecord = gnssRecord.Clone();
            m_status = status;
            m_roving = roving;
            m_declination = declination;
        }

        public GNSSPositionData Clone()
        {
            // The copy clones the record again and carries over the RTK link state, age and byte
            // count in the initializer. That keeps the copy and the source from sharing a mutable
            // record.
            return new GNSSPositionData(m_gpsRecord, m_status, m_roving, m_declination)
            {
                m_gpsRecord = m_gpsRecord.Clone(),
                m_RtkConnected = m_RtkConnected,
                m_RtkAge = m_RtkAge,
                m_ReceivedBytes = m_ReceivedBytes
            };
        }

        /// <summary>
        /// Update GPS position
        /// </summary>
        public bool UpdatePosition { get { return m_updatePosition; } }

        /// <summary>
        /// Update RTK data
        /// </summary>
        public bool UpdataRTK { get { return m_updateRtkData; } }
        
        /// <summary>
        /// Declination
        /// </summary>
        public double Declination { get { return m_declination; } set { m_declination = value; } }

        /// <summary>
        /// Roving state
        /// </summary>
        public bool Roving { get { return m_roving; } }

        /// <summary>
        /// Navigation status
        /// </summary>
        public string Status { get { return m_status; } }

        /// <summary>
        /// Horizontal position error
        /// </summary>
        public double PrecisionHorizontal { get { return m_gpsRecord.rms2D; } }

        /// <summary>
        /// Vertical position error
        /// </summary>
        public double PrecisionVertical { get { return m_gpsRecord.rms1D; } }

        /// <summary>
        /// 3d position error
        /// </summary>
        public double Precision3D { get { return m_gpsRecord.rms3D; } }

        /// <summary>
        /// Position
        /// </summary>
        public coord Coordinate { get { return m_gpsRecord.newc; } }

        /// <summary>
        /// Position in Latitude, Longitude and Height
        /// </summary>
        public earthcoord LatLonHgt { get { return m_gpsRecord.wgs84; } }

        /// <summary>
        /// Tilt info
        /// </summary>
        public tiltrec Tilt { get { return m_gpsRecord.tilt; } }

        /// <summary>
        /// TiltSenor
        /// </summary>
        public TiltSensor TiltSensor { get { return m_gpsRecord.tiltSensor; } }

        /// <summary>
        /// Fix type
        /// </summary>
        public Int32 FixType { get { return m_gpsRecord.fixtype; } }

        /// <summary>
        /// This defaults to empty rather than null, so readers can use it without a null check
        /// until a status is assigned.
        /// </summary>
        private string m_IMUStatus = string.Empty;

        /// <summary>
        /// IMU status
        /// </summary>
        public string IMUStatus { get { return m_IMUStatus; } set { m_IMUStatus = value; } }

        /// <summary>
        /// RTK quality
        /// </summary>
        public global::Brimeto.Solvarix.Storage.Core.Types.GpsQuality RTKQuality { get { return m_gpsRecord.quality; } }
        /// <summary>
        /// The RTK fields are set only by the main constructor or by Clone. They have no setters,
        /// so a fix's link state cannot change after it is built.
        /// </summary>
        bool m_RtkConnected;

        /// <summary>
        /// Is RTK connected
        /// </summary>
        public bool RTKconnected { get { return m_RtkConnected; } }

        /// <summary>
        /// This start value holds until a constructor assigns the real age.
        /// </summary>
        float m_RtkAge = 99.0f;
        /// <summary>
        /// Age of RTK
        /// </summary>
        public float RTKage { get { return m_RtkAge; } }

        UInt32 m_ReceivedBytes = 0;

        /// <summary>
        /// RTK mount point received bytes
        /// </summary>
        public UInt32 ReceivedBytes { get { return m_ReceivedBytes; } }
    }
}
