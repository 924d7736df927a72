/*
 * Event data carrying a cross and length inclination pair with an integer status, and optionally
 * the hours left before expiry.
 */
using System;

namespace Brimeto.Solvarix.Core.Model
{
    public class BubbleEventArgs : System.EventArgs
    {
        public double InclinationCross;
        public double InclinationLength;
        public int Status;
        public double ExpireHoursLeft;
        public double Age;

        /// <summary>
        /// Leaves ExpireHoursLeft at 0. Neither constructor sets Age, so it stays 0 unless assigned
        /// afterwards.
        /// </summary>
        public BubbleEventArgs(double inclinationCross,
            double inclinationLength,
            int state)
        {
            InclinationCross = inclinationCross;
            InclinationLength = inclinationLength;
            Status = state;
        }
        public BubbleEventArgs(double inclinationCross,
            double inclinationLength,
            int state,
            double expireHoursLeft)
        {
            InclinationCross = inclinationCross;
            InclinationLength = inclinationLength;
            Status = state;
            ExpireHoursLeft = expireHoursLeft;
        }
    }
}
