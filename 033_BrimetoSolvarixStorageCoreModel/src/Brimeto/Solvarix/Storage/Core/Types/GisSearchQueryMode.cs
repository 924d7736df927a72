namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The comparison of a GIS search query. Members are the names the code reads; where it reads one
    /// under several spellings, the other spellings stand for the same value.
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
