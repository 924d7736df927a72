namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    /// <summary>
    /// Byte-sized so it can be read straight from a message field; three marks an unknown height
    /// type.
    /// </summary>
    public enum RTCMHeightIndType : byte
    {
        RTCMGeometricHeights = 0x00,
        RTCMLocalPhysicalHeights = 0x01,
        RTCMWGS84PhysicalHeights = 0x02,
        RTCMGeoidUnknown = 0x03,
        // Passed on by the receiver driver (018) under this name, which stands under no name here.
        HeightsHorizontal = 0x04
    }
}
