namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The style of a polyline element. Members are the names the code reads; where it reads one under
    /// several spellings, the other spellings stand for the same value.
    /// </summary>
    public enum PolyelementStyle
    {
        P_DITCH = 0,
        P_CURB = 1,
        P_NORMAL = 2,
        P_CLOTHOID = 3,
        P_BLENDING = 4,
        POLYSTYLE_CIRCLE = 5,
        Half = 6,
    }
}
