namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The point number format; the numbered formats keep their codes (the pf8X formats are 201 to 205,
    /// PWPTNO_8_8_4_1_5 is 204). Members are the names the code reads; where it reads one under several
    /// spellings, the other spellings stand for the same value.
    /// </summary>
    public enum PtnoFormat
    {
        None = 0,
        EMPTY = 1,
        FREE = 2,
        EventOnly = 3,
        no_pointsystem = 4,
        iid = 5,
        pnAlpha = 6,
        SevenByte = 7,
        Unassigned = 8,
        XMPFormat = 9,
        KooljibinFormat = 10,
        SchlemmerFormat = 11,
        DutchFormat = 12,
        UKFormat = 13,
        ISROFormat = 14,
        Max22Precision0 = 15,
        PWPTNO_8_8_4_1_5 = 204,
        _206_3X_6_1_5 = 206,
        _210_8X17_NoPtNo = 210,
        _220_AlphaNumeric = 220,
    }
}
