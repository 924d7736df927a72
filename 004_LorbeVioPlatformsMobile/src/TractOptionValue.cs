/*
 * Defines three tracking options with explicit integer values from zero.
 */
namespace LorbeVio.Platforms.Mobile
{
    public enum TractOptionValue
    {
        ShouldTrackIp = 0,
        ShouldTrackNetworkStatus = 1,
        ShouldTrackOrientation = 2,
    }
}
