namespace Brimeto.Solvarix.Core.Base.Workflows
{
    /// <summary>
    /// Codes returned by IGNSSUnit.StartBaseStation: 0 started, 1 missing or invalid input
    /// (2 a bad antenna height or no radio stream), 3 the base grid coordinates do not match the
    /// ones derived from the receiver's WGS84 position.
    /// </summary>
    public static class BaseStationStatus
    {
        public const int Success = 0;

        public const int Failure = 1;

        public const int InvalidNodeStartStart = 3;
    }
}
