/*
 * A partial class of plain settable properties for one graphic: its id, size measures and
 * centroid, plus GNSS receiver details and summary statistics on satellites, RMS values and
 * correction-source percentages.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums {
    public partial class GISBaseTypes {
        public int GraphicId { get; set; }
        public double Circumference { get; set; }
        public double MeasuredArea { get; set; }
        public coord Centroid { get; set; }
        public earthcoord CentroidLLA { get; set; }

        public string GNSS_SerialNumber { get; set; }
        public string GNSS_Model { get; set; }
        public double GNSS_hdop { get; set; }
        public double GNSS_pdop { get; set; }
        public string GNSS_correction { get; set; }
        /// <summary>
        /// The satellite count is held as a string, unlike the integer MinSats and MaxSats below,
        /// so it cannot be compared with them without parsing.
        /// </summary>
        public string GNSS_satellite_count { get; set; }
        public string GNSS_Quality { get; set; }
        public int MinSats { get; set; }
        public int MaxSats { get; set; }
        public double MeanRMS { get; set; }
        public double MeanRMS3d { get; set; }
        public double MinRMS { get; set; }
        public double MaxRMS { get; set; }
        public double PercentNTRIP { get; set; }
        public double PercentSBAS { get; set; }
        public double PercentRTX { get; set; }
        public double PercentUncorrected { get; set; }

        /// <summary>
        /// InitData runs on every construction, before any values given in an object initializer
        /// are assigned.
        /// </summary>
        public GISBaseTypes () {
            InitData ();
        }
    }
}
