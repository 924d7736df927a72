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
        RTCMDatumUnknown = 0x04,
        // Calculation types the receiver driver (018) passes on under these names, which stand
        // under no name here.
        GeodeticOnly = 0x05,
        Grid2dOnly = 0x06,
        Grid3dOnly = 0x07,
        GeodeticWithGrid = 0x08
    }
}
