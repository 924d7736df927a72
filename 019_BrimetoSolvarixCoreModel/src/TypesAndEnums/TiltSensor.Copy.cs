/*
 * Overwrites this sensor's six tilt fields with those of t, which must not be null.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public partial class TiltSensor
    {
        public void CopyFrom(TiltSensor t)
        {
            UseTilt = t.UseTilt;
            TiltFlag = t.TiltFlag;
            TiltX = t.TiltX;
            TiltY = t.TiltY;
            TiltSX = t.TiltSX;
            TiltSY = t.TiltSY;
        }
    }
}
