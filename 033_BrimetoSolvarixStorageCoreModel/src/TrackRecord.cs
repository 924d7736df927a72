/*
 * Holds four doubles for one track record: UTC time, magnetic variation, speed and bearing, each a
 * plain get/set starting at 0.0. Units and the time encoding are not fixed here, and nothing is
 * converted or checked.
 */
namespace Brimeto.Solvarix.Storage.Core.Model
{
    public class TrackRecord
    {
        private double UtcTimeField;
        private double MagVarField;
        private double TrackSpeedField;
        private double TrackBearingField;

        public double UtcTime
        {
            get { return this.UtcTimeField; }
            set { this.UtcTimeField = value; }
        }

        public double MagVar
        {
            get { return this.MagVarField; }
            set { this.MagVarField = value; }
        }

        public double TrackSpeed
        {
            get { return this.TrackSpeedField; }
            set { this.TrackSpeedField = value; }
        }

        public double TrackBearing
        {
            get { return this.TrackBearingField; }
            set { this.TrackBearingField = value; }
        }
    }
}
