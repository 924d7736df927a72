namespace Brimeto.Solvarix.Core.Model;

public partial class GPS_CorrCombined_params
{
    /// <summary>
    /// Takes every value of clone; the parameter sets are copied, not shared.
    /// </summary>
    public void CopyFrom(GPS_CorrCombined_params clone)
    {
        CommonName = clone.CommonName;
        mode = clone.mode;
        UseInternal = clone.UseInternal;
        NTRIP = new GPS_NTRIP_params(clone.NTRIP);
        RADIO = new GPS_Radio_params(clone.RADIO);
        GSM = new GPS_GSM_params(clone.GSM);
        RTX = new GPS_RTX_params(clone.RTX);
    }
}
