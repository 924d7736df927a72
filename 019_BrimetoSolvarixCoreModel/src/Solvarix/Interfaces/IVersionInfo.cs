namespace Brimeto.Solvarix.Interfaces
{
    /// <summary>
    /// The installed application's version and native library folder.
    /// </summary>
    public interface IVersionInfo
    {
        string VersionTranslated { get; }

        string VersionShort { get; }

        string NativeLibraryDir { get; }

        int CompareVersions(string version1, string version2);

        void SendInstalledAppVersions();
    }
}
