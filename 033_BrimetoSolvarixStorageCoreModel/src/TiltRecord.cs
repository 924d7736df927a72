/*
 * Holds one set of orientation and position values: a WGS84 coordinate, horizontal and vertical
 * precision values, roll, pitch and yaw, their S-prefixed counterparts, and two bytes for magnetic
 * disturbance direction and strength. Properties are plain get/set with no unit conversion or
 * range checks.
 */
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model
{
    public class TiltRecord
    {
        /// <summary>
        /// Created at construction with latitude, longitude and altitude set to 0.0, so Wgs84Phase
        /// is not null on a fresh record. A fresh record reports the point 0,0,0, and this field
        /// alone cannot tell that apart from a real position at 0,0,0.
        /// </summary>
        private EarthCoordinateModel Wgs84PhaseField = new EarthCoordinateModel
        {
            Latitude = 0.0,
            Longitude = 0.0,
            Altitude = 0.0
        };

        /// <summary>
        /// Stored as float, so values keep about seven significant digits.
        /// </summary>
        private float HorizontalPrecisionPhaseField;

        private float VerticalPrecisionPhaseField;

        private float RollField;

        private float PitchField;

        private float YawField;

        /// <summary>
        /// SRoll, SPitch and SYaw are separate fields; nothing here derives them from Roll, Pitch
        /// and Yaw.
        /// </summary>
        private float SRollField;

        private float SPitchField;

        private float SYawField;

        /// <summary>
        /// Each of these bytes holds 0 to 255. Assigning an int needs an explicit cast, which wraps
        /// modulo 256 in an unchecked context; for example, 300 becomes 44.
        /// </summary>
        private byte MagneticDisturbanceDirField;

        private byte MagneticDisturbanceStrField;

        public EarthCoordinateModel Wgs84Phase
        {
            get
            {
                return this.Wgs84PhaseField;
            }
            set
            {
                this.Wgs84PhaseField = value;
            }
        }

        public float HorizontalPrecisionPhase
        {
            get
            {
                return this.HorizontalPrecisionPhaseField;
            }
            set
            {
                this.HorizontalPrecisionPhaseField = value;
            }
        }

        public float VerticalPrecisionPhase
        {
            get
            {
                return this.VerticalPrecisionPhaseField;
            }
            set
            {
                this.VerticalPrecisionPhaseField = value;
            }
        }

        public float Roll
        {
            get
            {
                return this.RollField;
            }
            set
            {
                this.RollField = value;
            }
        }

        public float Pitch
        {
            get
            {
                return this.PitchField;
            }
            set
            {
                this.PitchField = value;
            }
        }

        public float Yaw
        {
            get
            {
                return this.YawField;
            }
            set
            {
                this.YawField = value;
            }
        }

        public float SRoll
        {
            get
            {
                return this.SRollField;
            }
            set
            {
                this.SRollField = value;
            }
        }

        public float SPitch
        {
            get
            {
                return this.SPitchField;
            }
            set
            {
                this.SPitchField = value;
            }
        }

        public float SYaw
        {
            get
            {
                return this.SYawField;
            }
            set
            {
                this.SYawField = value;
            }
        }

        public byte MagneticDisturbanceDir
        {
            get
            {
                return this.MagneticDisturbanceDirField;
            }
            set
            {
                this.MagneticDisturbanceDirField = value;
            }
        }

        public byte MagneticDisturbanceStr
        {
            get
            {
                return this.MagneticDisturbanceStrField;
            }
            set
            {
                this.MagneticDisturbanceStrField = value;
            }
        }
    }
}
