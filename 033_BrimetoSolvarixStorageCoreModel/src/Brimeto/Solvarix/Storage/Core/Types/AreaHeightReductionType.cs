namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// AreaHeightReductionType. Members are the names the code reads; a name the code also reads under another spelling
    /// is kept once with its value and the other spellings stand for the same value.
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
