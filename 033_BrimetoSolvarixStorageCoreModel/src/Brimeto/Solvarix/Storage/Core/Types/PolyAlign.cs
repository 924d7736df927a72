namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The alignment of a polygon text. Members are the names the code reads; where it reads one under
    /// several spellings, the other spellings stand for the same value.
    /// </summary>
    public enum PolyAlign
    {
        ALIGNLEFT = 0,
        Centered = 1,
    }
}
