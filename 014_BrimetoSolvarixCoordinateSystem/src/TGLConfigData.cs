namespace Brimeto.Solvarix.CoordinateSystem
{
    /// <summary>
    /// Process-wide static fields. Each is null until assigned, and any assignment is seen by every
    /// caller.
    /// </summary>
    public static class TGLConfigData
    {
        public static string crsDatabaseName;
        public static string TDTDDatabaseName;
        public static string SharedServicesName;
    }
}
