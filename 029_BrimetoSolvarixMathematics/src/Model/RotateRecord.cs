/*
 * Holds the sine and cosine of a rotation angle, a hypotenuse length and an origin X and Y, all
 * plain settable properties.
 */
using System;

namespace Brimeto.Solvarix.Mathematics.Model
{
    public class RotateRecord
    {
        public Double SinusAngle { get; set; }
        public Double CoSinusAngle { get; set; }
        public Double Hypotenuse { get; set; }
        public Double OrgX { get; set; }
        public Double OrgY { get; set; }

        public override string ToString()
        {
            // Each value is printed with three decimals, so 0.70710 shows as 0.707.
            return "sin:" + SinusAngle.ToString("F3") + " cos:" + CoSinusAngle.ToString("F3") + " hypt:" + Hypotenuse.ToString("F3") +
                " orgX:" + OrgX.ToString("F3") + " orgY:" + OrgY.ToString("F3");
        }

        public RotateRecord() { }
    }
}
