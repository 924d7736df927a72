/*
 * Holds the names and settings of one user-defined coordinate system as plain public fields, with
 * two shared constants for user systems. The constructor gives every field a starting value, so
 * readers never meet a null string.
 */
namespace Brimeto.Solvarix.CoordinateSystem
{
    public class UserDefinedCrsParameter
    {
        /// <summary>
        /// Shared constants for all user coordinate systems, used without an instance.
        /// </summary>
        public const int UserCoordSystemStartId = 5000000;
        public const string UserCoordSystemZoneGroupName = "My Systems";
        public string JxlName;
        public int ZoneSystemId;
        public string ZoneName;
        public string ZoneType;
        public string DatumName;
        public string DatumType;
        public string DatumGridLat;
        public string DatumGridLon;
        public string GeoidName;
        public string GeoidGrid;
        public string ShiftGridName;
        public string ProjectionGridName;
        public string ProjectionSnakeGridName;
        public string UKNorthGridName;
        public string UKEastGridName;
        /// <summary>
        /// Sets all fourteen string fields to "" and ZoneSystemId to 0.
        /// </summary>
        public UserDefinedCrsParameter()
        {
            JxlName = "";
            ZoneType = "";
            ZoneName = "";
            ZoneSystemId = 0;
            GeoidGrid = "";
            DatumGridLon = "";
            GeoidName = "";
            ShiftGridName = "";
            ProjectionGridName = "";
            DatumType = "";
            DatumName = "";
            ProjectionSnakeGridName = "";
            UKNorthGridName = "";
            UKEastGridName = "";
            DatumGridLat = "";
        }
    }
}
