namespace Brimeto.Solvarix.MapView.Core
{
    /// <summary>
    /// POCO class for handling Survey Point in GCS2D
    /// This POCO class is acting GCS2D Survey Point object
    /// </summary>
    public class SurveyPoint
    {
        /// <summary>
        /// Pointtype whether it is CA or PL
        /// </summary>
        public int Pointtype;
        /// <summary>
        /// Point latitude in Radians
        /// </summary>
        public double Latitude;
        /// <summary>
        /// Point longitude in Radians
        /// </summary>
        public double Longitude;
        /// <summary>
        /// Point altitude
        /// </summary>
        public double Altitude;
        /// <summary>
        /// Pointname of the specified Survey Point
        /// </summary>
        public string Pointname;
        /// <summary>
        /// Point code for the specified Survey Point
        /// </summary>
        public int Pointcode;
        /// <summary>
        /// If Survey Point is active in GCS2D then make this as true. 
        /// <remarks>Whenever the Survey POint is loaded to Active Survey job IsActive will be true</remarks>
        /// </summary>
        public bool IsActive;

        /// <summary>
        /// Values are stored as given, with no conversion or range check, so latitude and longitude
        /// must already be in radians.
        /// </summary>
        public SurveyPoint(int pointtype, string pointname, int pointcode, double latitude, double longitude, double altitude)
        {
            Pointtype = pointtype;
            Pointname = pointname;
            Pointcode = pointcode;
            Latitude = latitude;
            Longitude = longitude;
            Altitude = altitude;
            // Every point built through this constructor starts active, even before it is loaded
            // into an active job.
            IsActive = true;
        }
    }
}
