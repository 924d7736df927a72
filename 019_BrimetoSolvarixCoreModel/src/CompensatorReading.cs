/*
 * Holds one two-axis inclination reading and tests it against two thresholds: a tighter valid
 * limit and a wider maximum limit. Each test flags the reading when the magnitude of either axis
 * reaches the limit.
 */
using System;

namespace Brimeto.Solvarix.Core.Model
{
    public class CompensatorReading
    {
        public double InclinationCross;
        public double InclinationLength;
        public int InclinationStatus;
        public double ExpireLimit;

        /// <summary>
        /// The defaults come from SolvarixUnits.DegreesToRadians of 0.09 and 0.27, so values passed
        /// to InitLimits must use the unit that conversion returns.
        /// </summary>
        public double ValidInclination = Mathematics.SolvarixUnits.DegreesToRadians(0.09);
        public double MaxInclination = Mathematics.SolvarixUnits.DegreesToRadians(0.27);
        /// <summary>
        /// Replaces both limits as given; nothing checks that validInc is below maxInc.
        /// </summary>
        public void InitLimits(double validInc, double maxInc)
        {
            ValidInclination = validInc;
            MaxInclination = maxInc;
        }

        public bool OutOfValid()
        {
            double valid1 = Math.Abs(InclinationCross);
            double valid2 = ValidInclination;

            // Equality counts as out. With ValidInclination L, a cross of 0 and a length of -L
            // gives |-L| >= L, so the result is true. A NaN axis compares false and is not
            // flagged.
            if ((valid1 >= valid2) || (Math.Abs(InclinationLength) >= ValidInclination))
            {
                return true;
            }

            return false;
        }

        public bool OutOfRange()
        {
            double valid1 = Math.Abs(InclinationCross);
            double valid2 = MaxInclination;

            if ((valid1 >= valid2) || (Math.Abs(InclinationLength) >= MaxInclination))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs the same test on the passed values instead of the stored reading, still against the
        /// stored limits.
        /// </summary>
        public bool OutOfValid(double cross, double length)
        {
            double valid1 = Math.Abs(cross);
            double valid2 = ValidInclination;

            if ((valid1 >= valid2) || (Math.Abs(length) >= ValidInclination))
            {
                return true;
            }

            return false;
        }

        public bool OutOfRange(double cross, double length)
        {
            double valid1 = Math.Abs(cross);
            double valid2 = MaxInclination;

            if ((valid1 >= valid2) || (Math.Abs(length) >= MaxInclination))
            {
                return true;
            }

            return false;
        }
    }
}
