namespace Brimeto.Solvarix.Core.Tools
{
    /// <summary>
    /// EDM models of the total stations, selecting the atmospheric correction coefficients.
    /// </summary>
    public enum TotalStationEDMType
    {
        Brimeto_S6_EDM,
        Brimeto_S3_EDM,
        AMRF_S6_Basic,
        AMRF_S6_Std,
        AMRF_S9_Basic,
        AMRF_S9_Std,
        AMRF_M3_Basic,
        AMRF_M3_Std,
        AMRF_M5_Basic,
        AMRF_M5_Std
    }
}
