namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    /// <summary>
    /// Stored as a single byte; values outside zero to four still cast without error.
    /// </summary>
    public enum RTCMDatumCalcType : byte
    {
        RTCMApproxSevenParam = 0x00,
        RTCMExactSevenParam = 0x01,
        RTCMAbridgedMolo = 0x02,
        RTCMBadekasMolo = 0x03,
        RTCMDatumUnknown = 0x04
    }
}
