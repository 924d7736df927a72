
/*
 * Holds the enable switch, flag and axis readings of a tilt sensor tied to a GPS receiver. Clone
 * copies it into a new instance, and Reset restores its defaults.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    //
    // Summary:
    //     Represents a microeletromechanical tilt sensor associated with a Brimeto GPS
    //     receiver.
    public partial class TiltSensor
    {
        public bool UseTilt;
        public ushort TiltFlag;
        public float TiltX;
        public float TiltY;
        public float TiltSX;
        public float TiltSY;

        public TiltSensor Clone()
        {
            var ret = new TiltSensor();
            // The copy goes through CopyFrom, so Clone carries exactly the fields that method
            // copies.
            ret.CopyFrom(this);
            return ret;
        }

        public void Reset()
        {
            // Every field goes back to its default, so a reset sensor matches a newly constructed
            // one.
            UseTilt = false;
            TiltX = 0.0f;
            TiltY = 0.0f;
            TiltSX = 0.0f;
            TiltSY = 0.0f;
            TiltFlag = 0;
        }
    }
}
