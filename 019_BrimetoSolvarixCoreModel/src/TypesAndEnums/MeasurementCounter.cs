/*
 * Tallies measurements by correction source and accumulates RMS values, then derives percentages
 * and means from those totals on demand. The derived outputs treat RmsMean and RmsMean3d as
 * running sums and divide them by CountAll. Every output returns 0 while CountAll is zero. The
 * copy constructor duplicates all eight stored values, so a snapshot can change without affecting
 * its source.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public class MeasurementCounter
    {
        #region Fields

        private int _countAll;
        private int _countGNSS;
        private int _countNTRIP;
        private int _countRTX;
        private int _countSBAS;
        private int _countUncorrected;
        /// <summary>
        /// Despite the name, this is used as a sum: MeanRMS divides it by CountAll to get the mean.
        /// </summary>
        private double _rmsMean;
        private double _rmsMean3d;

        #endregion

        #region Properties

        public int CountAll
        {
            get { return _countAll; }
            set { _countAll = value; }
        }

        public int CountGNSS
        {
            get { return _countGNSS; }
            set { _countGNSS = value; }
        }

        public int CountNTRIP
        {
            get { return _countNTRIP; }
            set { _countNTRIP = value; }
        }

        public int CountRTX
        {
            get { return _countRTX; }
            set { _countRTX = value; }
        }

        public int CountSBAS
        {
            get { return _countSBAS; }
            set { _countSBAS = value; }
        }

        public int CountUncorrected
        {
            get { return _countUncorrected; }
            set { _countUncorrected = value; }
        }

        public double RmsMean
        {
            get { return _rmsMean; }
            set { _rmsMean = value; }
        }

        public double RmsMean3d
        {
            get { return _rmsMean3d; }
            set { _rmsMean3d = value; }
        }

        #endregion

        #region Public Outputs

        public double PercentNTRIP
        {
            get
            {
                // For example, CountNTRIP 3 of CountAll 12 gives 3 * 100.0 / 12 = 25.0. The 100.0
                // forces floating-point division, so integer counts don't truncate to 0.
                return (CountAll != 0) ? CountNTRIP * 100.0 / CountAll : 0;
            }
        }

        public double PercentRTX
        {
            get
            {
                return (CountAll != 0) ? CountRTX * 100.0 / CountAll : 0;
            }
        }

        public double PercentSBAS
        {
            get
            {
                return (CountAll != 0) ? CountSBAS * 100.0 / CountAll : 0;
            }
        }

        public double PercentUncorrected
        {
            get
            {
                return (CountAll != 0) ? CountUncorrected * 100.0 / CountAll : 0;
            }
        }

        public double MeanRMS
        {
            get
            {
                // For example, RmsMean 0.6 with CountAll 3 gives 0.2. The zero check returns 0
                // where double division would give infinity or NaN.
                return (CountAll != 0) ? RmsMean / CountAll : 0;
            }
        }

        public double MeanRMS3d
        {
            get
            {
                // Same sum-over-count rule as MeanRMS, applied to the 3D accumulator.
                return (CountAll != 0) ? RmsMean3d / CountAll : 0;
            }
        }

        #endregion

        #region Constructors

        public MeasurementCounter()
        {
            CountAll = 0;
            CountGNSS = 0;
            CountRTX = 0;
            CountNTRIP = 0;
            CountSBAS = 0;
            CountUncorrected = 0;
            RmsMean = 0;
            RmsMean3d = 0;
        }

        /// <summary>
        /// Copies every stored field in turn. A null other throws a NullReferenceException on the
        /// first read.
        /// </summary>
        public MeasurementCounter(MeasurementCounter other)
        {
            CountAll = other.CountAll;
            CountGNSS = other.CountGNSS;
            CountUncorrected = other.CountUncorrected;
            RmsMean3d = other.RmsMean3d;
            CountRTX = other.CountRTX;
            RmsMean = other.RmsMean;
            CountNTRIP = other.CountNTRIP;
            CountSBAS = other.CountSBAS;
        }

        #endregion

    }
}
