using System.Collections.Generic;

namespace Brimeto.Solvarix.IFolderProvider
{
    /// <summary>
    /// Storage locations of the app. Each folder getter returns the path of the folder, created if
    /// it does not exist (Core.Utils FolderProvider with its platform part).
    /// </summary>
    public interface IFolderProvider
    {
        bool IgnoreDeprecatedMySolvarix { get; set; }
        string DeprecatedMySolvarixPath { get; }

        string MySolvarixDir { get; }
        string TempPath { get; }
        string GeodataDir { get; }
        string CameraCalibrationDir { get; }
        string BrimetoConnectDir { get; }
        string ConfigFilesDir { get; }
        string FixedDir { get; }
        string WavDir { get; }
        string NtripDir { get; }
        string LogFileDir { get; }
        string ApplicationData { get; }
        string Settings { get; }
        string PostProcessPath { get; }
        string XFiles { get; }
        string BackupOldFormat { get; }
        string Backup { get; }
        string ExportPath { get; }
        string SolvarixWMS { get; }
        string Mosaics { get; }
        string Calibrations { get; }
        List<string> SdCardRootDirectories { get; }

        string GetProjectMediaFolder(string projectName);
        void DeleteProjectMediaFolder(string projectName);

        void AddFolderToMediaGallery(string folderName, bool recursive);
        void AddFileToMediaGallery(string pathAndFileName);
        void RemoveFileFromMediaGallery(string pathAndFileName);
    }
}
