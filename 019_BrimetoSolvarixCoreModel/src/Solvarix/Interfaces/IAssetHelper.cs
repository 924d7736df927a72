namespace Brimeto.Solvarix.Interfaces
{
    /// <summary>
    /// Copies files shipped inside the application package to the device's folders.
    /// </summary>
    public interface IAssetHelper
    {
        void CopyAssetFile(string assetPath, string destinationPath);

        string CopyDirOrFileFromAssetManager(string assetDir, string destinationDir);
    }
}
