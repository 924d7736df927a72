namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The kind of a verification check; passive (0) counts as a free check and FIXED_STD (3) as a
    /// fixed one. Members are the names the code reads; where it reads one under several spellings, the
    /// other spellings stand for the same value.
    /// </summary>
    public enum VerifyType
    {
        passive = 0,
        semicontrolled = 1,
        FIXED_STD = 3,
        // The check an accepted point stake-out records (StoreGPS and StoreTotalStation write it as
        // passive, the stake-out report and the set-out counts read it as STAKEOUT).
        STAKEOUT = passive,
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
