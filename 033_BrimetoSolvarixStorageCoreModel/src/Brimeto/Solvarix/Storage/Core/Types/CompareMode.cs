namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The comparison of a rule. Members are the names the code reads; where it reads one under several
    /// spellings, the other spellings stand for the same value.
    /// </summary>
    public enum CompareMode
    {
        Unknown = 0,
        IsInRange = 1,
    }
}
