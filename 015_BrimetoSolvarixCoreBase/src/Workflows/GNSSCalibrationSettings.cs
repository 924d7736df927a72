/*
 * Holds a GNSS calibration's scale and two flags as public fields; the only constructor sets all
 * three, so the field defaults are always overwritten.
 */
namespace Brimeto.Solvarix.Core.Base.Workflows
{
    public class GNSSCalibrationSettings
    {
        public double Scale = 1.0;

        public bool IsFixed = true;

        public bool CalcLevel = true;

        public GNSSCalibrationSettings(double scale, bool isfixed, bool calclevel)
        {
            this.Scale = scale;
            this.IsFixed = isfixed;
            this.CalcLevel = calclevel;
        }
    }
}
