namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// GisSearchQueryMode. Members are the names the code reads; a name the code also reads under another spelling
    /// is kept once with its value and the other spellings stand for the same value.
    /// </summary>
    public enum GisSearchQueryMode
    {
        NotEqual = 0,
        GreatThan = 1,
        LessThan = 2,
        SQLmode = 3,
        Equals = 4,
    }
}
