
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public partial class tiltrec
    {
        public float hPrecisionPhase; //    the phase sensor GPS solution's precision
        public float vPrecisionPhase; //    the phase sensor GPS solution's precision
        public float Roll; //    calibrated tilt data, radians
        public float Pitch; //    calibrated tilt data, radians
        public float Yaw; //    calibrated tilt data, radians
        public float sRoll; //    calibrated tilt RMS data, radians
        public float sPitch; //    calibrated tilt RMS data, radians
        public float sYaw; //    calibrated tilt RMS data, radians
        public byte MagneticDisturbanceDir; //    0..255 => 0..360 deg  direction to aggregate disturbance magnetic vector
        public byte MagneticDisturbanceStr; // 0..255 => 0..SATURATION  signal strength of aggregate disturbance vector

        /// <summary>
        /// The new instance's wgs84Phase comes from its field initializer, so CopyFrom has a target
        /// to copy into and the clone shares no coordinate object with this one.
        /// </summary>
        public tiltrec Clone()
        {
            var ret = new tiltrec();
            ret.CopyFrom(this);
            return ret;
        }

        /// <summary>
        /// Copies every field, so an original of null throws before anything is assigned.
        /// </summary>
        public void CopyFrom(tiltrec original)
        {
            // Copies into this record's own coordinate rather than taking the reference, so later
            // changes to the original's position do not show up here.
            this.wgs84Phase.copyfrom(original.wgs84Phase);
            hPrecisionPhase = original.hPrecisionPhase;
            vPrecisionPhase = original.vPrecisionPhase;
            Roll = original.Roll;
            Pitch = original.Pitch;
            Yaw = original.Yaw;
            sRoll = original.sRoll;
            sPitch = original.sPitch;
            sYaw = original.sYaw;
            MagneticDisturbanceDir = original.MagneticDisturbanceDir;
            MagneticDisturbanceStr = original.MagneticDisturbanceStr;
        }

        public earthcoord wgs84Phase = new earthcoord(0, 0, 0); //at the time of the phase position
    }
}
