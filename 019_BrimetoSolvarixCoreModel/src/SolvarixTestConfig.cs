namespace Brimeto.Solvarix.Core.Model
{
    /// <summary>
    /// Solvarix test config.
    ///</summary>
    public class SolvarixTestConfig
    {
        /// <summary>To Control Map Rotation</summary>
        public bool DisableManualMapRotation;
        /// <summary>To Control Map Zooming</summary>
        public int ThresholdZoomingValue = 100;
	    /// <summary>To Control Map Rotation</summary>
	    public int ThresholdRotationValue = 10;
	    /// <summary>To Control Thumbnails</summary>
	    public bool AllowThumbnails = true;
        /// <summary>To Use GNSS Internal Modem</summary>
        public bool useGNSSInternalModem;
        /// <summary>To Use Receiver EM100</summary>
        public bool useReceiverEM100 = true;
        /// <summary>To Allow View GIS</summary>
        public bool AllowViewGIS;
    }
}
