/*
 * Gives integer codes, with None as zero, to the coordinate transform and zoom operations; no
 * behaviour is attached here.
 */
namespace Brimeto.Solvarix.MapView.Core
{
    public enum TransformsType
    {
        None = 0,
        PixelToUser = 1,
        UserToPixel = 2,
        GeographicToUser = 3,
        UserToGeographic = 4,
        UserToBBox = 5,
        UserToBBoxCalc = 6,
        ZoomUp = 7,
        ZoomDown = 8,
        ZoomSet = 9,
    }
}
