namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// PolyelementStyle. Members are the names the code reads; a name the code also reads under another spelling
    /// is kept once with its value and the other spellings stand for the same value.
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
