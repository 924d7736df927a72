namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The height reduction applied to areas; None (0) applies none. Members are the names the code
    /// reads; where it reads one under several spellings, the other spellings stand for the same value.
    /// </summary>
    public enum AreaHeightReductionType
    {
        None = 0,
        Calculated = 1,
        Corrected = 2,
        FixedHeight = 3,
        ReductionToMsl = 4,
        ProjectToAverageHeight = 5,
    }
}
