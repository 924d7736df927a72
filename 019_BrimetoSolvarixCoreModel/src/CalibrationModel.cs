/*
 * Holds the GNSS horizontal and vertical calibration limits and the TS error limits as public
 * mutable fields; TS_VertErrorLimit starts at 0.
 */
namespace Brimeto.Solvarix.Core.Model
{
    public class CalibrationModel
    {
        public double GNSS_calibration_Hlimit = 0.04;
        public double GNSS_calibration_Vlimit = 0.04;
        public double TS_drErrorLimit = 0.03;
        public double TS_VertErrorLimit;
    }
}
