namespace Brimeto.Solvarix.Interfaces
{
    /// <summary>
    /// Makes the small preview image of a photo or signature.
    /// </summary>
    public interface ISolvarixThumbnailHandler
    {
        bool CreateThumbnail(bool isSignature, string imageFileName, string thumbnailFileName);
    }
}
