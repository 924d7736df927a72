namespace Brimeto.Solvarix.CoordinateSystem
{
    /// <summary>
    /// Process-wide static fields: the file names of the coordinate-system database and the
    /// time-dependent transformation database (as the tools and the receiver driver name them) and of
    /// the shared-services data store (as the first start names it). Any assignment is seen by every caller.
    /// </summary>
    public static class TGLConfigData
    {
        public static string crsDatabaseName = "CoordSystemDatabase.xml";
        public static string TDTDDatabaseName = "TimeDependentTransformationDatabase.xml";
        public static string SharedServicesName = "sharedservices";
    }
}
