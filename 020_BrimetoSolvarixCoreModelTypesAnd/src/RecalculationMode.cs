namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum RecalculationMode
    {
        /// <summary>
        /// Starts at 0, so ts_station is the default value.
        /// </summary>
        ts_station = 0,
        gnss_calibration = 1,
        transformation = 2,
        // Read by the engine (015) under these names, which stood under no name here.
        IncludeLengthCalc = 3,
        // Read by the app (010) under these names, which stood under no name here.
        TestSiteCalibration = 8,
    }
}
