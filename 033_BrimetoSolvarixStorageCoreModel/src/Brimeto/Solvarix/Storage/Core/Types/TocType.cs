namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The kind of a layer in the table of contents. Members are the names the code reads; where it
    /// reads one under several spellings, the other spellings stand for the same value.
    /// </summary>
    public enum TocType
    {
        WMS = 0,
        Raster = 1,
        Vector = 2,
    }
}
