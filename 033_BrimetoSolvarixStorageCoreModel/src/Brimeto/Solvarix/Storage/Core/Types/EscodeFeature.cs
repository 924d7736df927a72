namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The feature class of a feature code: point, line and area are 0, 1 and 2, as the feature
    /// dialog takes a picked list position for the class; further classes follow.
    /// </summary>
    public enum EscodeFeature
    {
        Point = 0,
        Line = 1,
        Area = 2,
        ARC = 4,
        GRAPHIC = 5,
        Intrudes = 6,
        End = 7,
        NotAccurate = 8,
        Breakline = 9,
        Parcel = 12,
    }
}
