namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// EscodeFeature. Members are the names the code reads; a name the code also reads under another spelling
    /// is kept once with its value and the other spellings stand for the same value.
    /// </summary>
    public enum EscodeFeature
    {
        None = 0,
        Point = 1,
        LinearFeature = 2,
        AreaFeature = 3,
        Line = 4,
        LINE = Line,
        ARC = 5,
        GRAPHIC = 6,
        Area = 7,
        Intrudes = 8,
        End = 9,
        NotAccurate = 10,
        Polygon = 11,
        Breakline = 12,
        Boundary = 13,
        Group = 14,
        Parcel = 15,
    }
}
