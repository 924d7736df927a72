namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The reduction applied to distances for the projection; None (0) applies none. Members are the
    /// names the code reads.
    /// </summary>
    public enum ProjectionReductionType
    {
        None = 0,
        CorrectionFactor = 1,
        ScaleFactor = 2,
        BOX = 3,
        FIXEDAERA = 4,
        AUTO = 5,
        Horizontal = 6,
        Vertical = 7,
        Points = 8,
        Survey = 9,
        BrimetoGeodeticLibrary_ProjectionOnly = 10,
        BrimetoGeodeticLibrary_Reduction1 = 11,
        BrimetoGeodeticLibrary_Reduction2 = 12,
        Transverse = 13,
        Oblique = 14,
        Cassini = 15,
        Grid = 16,
        DirectionalGrid = 17,
    }
}
