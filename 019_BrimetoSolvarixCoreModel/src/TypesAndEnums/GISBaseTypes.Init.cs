namespace Brimeto.Solvarix.Core.Model.TypesAndEnums {
    public partial class GISBaseTypes {
        /// <summary>
        /// Sets every value to its empty start: no graphic (-1), zero measures and counts, zero
        /// centroid and empty GNSS texts.
        /// </summary>
        public void InitData () {
            GraphicId = -1;
            Circumference = 0.0;
            MeasuredArea = 0.0;
            Centroid = coord.Zero;
            CentroidLLA = earthcoord.Empty;
            GNSS_SerialNumber = "";
            GNSS_Model = "";
            GNSS_hdop = 0.0;
            GNSS_pdop = 0.0;
            GNSS_correction = "";
            GNSS_satellite_count = "";
            GNSS_Quality = "";
            MinSats = 0;
            MaxSats = 0;
            MeanRMS = 0.0;
            MeanRMS3d = 0.0;
            MinRMS = 0.0;
            MaxRMS = 0.0;
            PercentNTRIP = 0.0;
            PercentSBAS = 0.0;
            PercentRTX = 0.0;
            PercentUncorrected = 0.0;
        }
    }
}
