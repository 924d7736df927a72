namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The height reduction applied to areas; None (0) applies none. Members are the names the code
    /// reads; where it reads one under several spellings, the other spellings stand for the same value.
    /// </summary>
    public enum AreaHeightReductionType
    {
        None = 0,
        // The settings page lists None, Corrected, Calculated as rows 0, 1, 2 and stores the row; the
        // project file reader reads 1 and 2 under the other two names.
        Corrected = 1,
        Calculated = 2,
        FixedHeight = 3,
        ReductionToMsl = Corrected,
        ProjectToAverageHeight = Calculated,
    }
}
