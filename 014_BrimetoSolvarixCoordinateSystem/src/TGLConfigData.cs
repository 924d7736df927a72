namespace Brimeto.Solvarix.CoordinateSystem
{
    /// <summary>
    /// Process-wide static fields. The coordinate-system database keeps the file name the tools
    /// and the database read (CoordSystemDatabase.xml); the others are null until assigned, and
    /// any assignment is seen by every caller.
    /// </summary>
    public static class TGLConfigData
    {
        public static string crsDatabaseName = "CoordSystemDatabase.xml";
        public static string TDTDDatabaseName;
        public static string SharedServicesName;
    }
}
