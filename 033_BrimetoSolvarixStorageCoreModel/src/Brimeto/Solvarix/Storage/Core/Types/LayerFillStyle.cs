namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// How an area of a layer is filled. Members are the names the code reads; where it reads one under
    /// several spellings, the other spellings stand for the same value.
    /// </summary>
    public enum LayerFillStyle
    {
        Solid = 0,
        Bitmap = 1,
        Transparent = 2,
    }
}
