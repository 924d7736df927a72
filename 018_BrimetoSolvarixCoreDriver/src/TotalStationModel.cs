namespace Brimeto.Solvarix.Core.Driver
{
    /// <summary>
    /// The total-station driver family a total-station device runs with.
    /// </summary>
    public enum TotalStationModel
    {
        BrimetoS6,
        LeicaDriver
    }
}
