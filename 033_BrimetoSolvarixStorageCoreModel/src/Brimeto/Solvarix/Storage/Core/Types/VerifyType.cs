namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// VerifyType. Members are the names the code reads; a name the code also reads under another spelling
    /// is kept once with its value and the other spellings stand for the same value.
    /// </summary>
    public enum VerifyType
    {
        passive = 0,
        semicontrolled = 1,
        STAKEOUT = 2,
        FIXED_STD = 3,
        Line = 4,
        Missing = 5,
        DifferenceOfCoord = 6,
        DifferenceOfDirection = 7,
        Obstruction = 8,
        MissingUser = 9,
        Extra = 10,
        Doubled = 11,
        InCorrectOrder = 12,
        First = 13,
        InCorrectOrientation = 14,
        Verified = 15,
        Stacked = 16,
        PostConstruction = 17,
    }
}
