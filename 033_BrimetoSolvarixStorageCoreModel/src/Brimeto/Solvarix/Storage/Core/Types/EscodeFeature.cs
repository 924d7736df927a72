namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The feature class of a feature code (point, line, area ...). The values run from 0 in
    /// declaration order with no two names for one value: the feature dialog casts a list position from
    /// Enum.GetValues straight to this enum.
    /// </summary>
    public enum EscodeFeature
    {
        None = 0,
        Point = 1,
        Line = 2,
        Area = 3,
        ARC = 4,
        GRAPHIC = 5,
        Intrudes = 6,
        End = 7,
        NotAccurate = 8,
        Breakline = 9,
        Boundary = 10,
        Group = 11,
        Parcel = 12,
    }
}
