using System;
using System.IO;

namespace Brimeto.Solvarix.Core.Utils.Implementations
{
    /// <summary>
    /// Base implementation of a Folderprovider, containing creation methods for location orientated folders.
    /// </summary>
    public abstract partial class FolderProvider
    {
        /// <summary>
        /// The flag is static, so setting it through any instance changes it for every
        /// FolderProvider in the process.
        /// </summary>
        private static bool ignoreDeprecatedMySolvarix;

        /// <summary>
        /// Flag to turn off MySolvarix for Mobile. Will only revert once new build is pushed
        /// </summary>
        public bool IgnoreDeprecatedMySolvarix
        {
            get { return ignoreDeprecatedMySolvarix; }
            set { ignoreDeprecatedMySolvarix = value; }
        }

        /// <summary>
        /// Protected so only platform subclasses, which supply the abstract paths, can be built.
        /// </summary>
        protected FolderProvider() { }

        #region base folders

        /// <summary>
        /// Path to the base folder (MySolvarix)
        /// </summary>
        protected abstract string MySolvarixPath { get; }

        /// <summary>
        /// Path to the geodata folder (Windows-only - will be ignored on Mobile)
        /// </summary>
        protected abstract string GeodataPath { get; }

        /// <summary>
        /// Path to the download folder (Windows-only - will be ignored on Mobile)
        /// </summary>
        protected abstract string DownloadPath { get; }

        /// <summary>
        /// Path to the camera calibration folder (Windows-only - will be ignored on Mobile)
        /// </summary>
        protected abstract string CameraCalibrationPath { get; }

        #endregion

        #region base folders

        /// <summary>
        /// Returns the (created,if it doesnt exists) folder of MySolvarix
        /// </summary>
        public string MySolvarixDir
        {
            get
            {
                // Every getter calls CreateFolder on each access, so reading a path may create
                // directories on disk as a side effect.
                return CreateFolder(MySolvarixPath, false);
            }
        }

        /// <summary>
        /// Returns the (created,if it doesnt exists) geodata folder
        /// </summary>
        public string GeodataDir
        {
            get
            {
                return CreateFolder(GeodataPath, false);
            }
        }

        /// <summary>
        /// Returns the (created,if it doesnt exists) downloads folder
        /// </summary>
        public string DownloadDir
        {
            get
            {
                return CreateFolder(DownloadPath, false);
            }
        }

        /// <summary>
        /// Returns the (created,if it doesnt exists) CameraCalibration folder
        /// </summary>
        public string CameraCalibrationDir
        {
            get
            {
                return CreateFolder(CameraCalibrationPath, false);
            }
        }

        /// <summary>
        /// Returns the (created, if it doesnt exist) Brimeto Connect Folder 
        /// </summary>
        public string BrimetoConnectDir
        {
            // Reading this first reads MySolvarixDir, so the base folder is created before the
            // subfolder.
            get { return CreateFolder(Path.Combine(MySolvarixDir, "Brimeto Connect Projects"), false); }
        }

        /// <summary>
        /// Returns the (created, if it doesnt exists) ConfigFiles Folder
        /// </summary>
        public string ConfigFilesDir
        {
            get
            {
                // Nested under EncoreApplicationDataDir, so reading this creates MySolvarix, then
                // ApplicationData, then configfiles.
                return CreateFolder(Path.Combine(EncoreApplicationDataDir, "configfiles"), false);
            }
        }

        /// <summary>
        /// Returns the (created, if it doesnt exists) ApplicationData Folder
        /// </summary>
        public string EncoreApplicationDataDir
        {
            get
            {
                // Resolves to the same path as ApplicationData; both names must stay in step if
                // the folder name changes.
                return CreateFolder(Path.Combine(MySolvarixDir, "ApplicationData"), false);
            }
        }

        /// <summary>
        /// Returns the (created, if it doesnt exist) Key Folder
        /// </summary>
        public string KeyDir
        {
            get
            {
                return CreateFolder(Path.Combine(EncoreApplicationDataDir, "key"), false);
            }
        }

        /// <summary>
        /// Returns the (created, if it doesnt exist) KeyBackup Folder
        /// </summary>
        public string KeyBackupDir
        {
            get
            {
                return CreateFolder(Path.Combine(EncoreApplicationDataDir, "keybackup"), false);
            }
        }

        /// <summary>
        /// Returns the (created, if it doesnt exist) Fixed folder
        /// </summary>
        public string FixedDir
        {
            get
            {
                // Reading this goes through StockDir, which creates MySolvarix, ApplicationData and
                // stock first.
                return CreateFolder(Path.Combine(StockDir,"fixed"), false);
            }
        }

        /// <summary>
        /// Same nesting as FixedDir: MySolvarix, ApplicationData, stock, then wav.
        /// </summary>
        public string WavDir
        {
            get
            {
                return CreateFolder(Path.Combine(StockDir,"wav"), false);
            }
        }

        /// <summary>
        /// Same nesting as FixedDir: MySolvarix, ApplicationData, stock, then ntrip.
        /// </summary>
        public string NtripDir
        {
            get
            {
                return CreateFolder(Path.Combine(StockDir,"ntrip"), false);
            }
        }

        /// <summary>
        /// Returns the (created, if it doesnt exist) Stock folder
        /// </summary>
        public string StockDir
        {
            get
            {
                return CreateFolder(Path.Combine(EncoreApplicationDataDir, "stock"), false);
            }
        }


        /// <summary>
        /// Returns the (created, if it doesnt exist) logFile folder
        /// </summary>
        public string LogFileDir
        {
            get
            {
                return CreateFolder(Path.Combine(MySolvarixDir, "LogFiles"), false);
            }
        }

        /// <summary>
        /// Returns the (created,if it doesnt exists) temporary folder
        /// Its used for projects in creation phase, files which cant be writed directly in the project folder (In the case of mobile canceling project creation wouldnt be safe) 
        /// </summary>
        public string TempPath
        {
            get
            {
                // The leading tilde is part of the folder name; code that lists MySolvarix may see
                // it beside the project folders.
                return CreateFolder(Path.Combine(MySolvarixDir, "~temp"), false);
            }
        }

        /// <summary>
        /// A second temporary folder, separate from TempPath, also directly under MySolvarix.
        /// </summary>
        public string ProjectTempPath
        {
            get
            {
                return CreateFolder(Path.Combine(MySolvarixDir, "~projectTemp"), false);
            }
        }

        /// <summary>
        /// Returns the (created,if it doesnt exists) application data folder
        /// </summary>
        public string ApplicationData
        {
            get
            {
                // Same path as EncoreApplicationDataDir, built by repeating the folder name rather
                // than calling that property.
                return CreateFolder(Path.Combine(MySolvarixDir, "ApplicationData"), false);
            }
        }

        /// <summary>
        /// Returns the (created,if it doesnt exists) settings folder (in application data)
        /// </summary>
        public string Settings
        {
            get
            {
                return CreateFolder(Path.Combine(ApplicationData, "settings"), false);
            }
        }

        /// <summary>
        /// Returns the (created,if it doesnt exists) post process folder
        /// </summary>
        public string PostProcessPath
        {
            get
            {
                // Returns the MySolvarix folder itself, not a subfolder, so files written here land
                // in the base folder.
                return CreateFolder(MySolvarixDir, false);
            }
        }

        /// <summary>
        /// Returns the (created,if it doesnt exists) data import folder
        /// Here can tbl, gst and import files be imported into the application
        /// </summary>
        public string XFiles
        {
            get
            {
                // Also returns the MySolvarix folder itself, so imports read from the base folder.
                return CreateFolder(MySolvarixDir, false);
            }
        }

        /// <summary>
        /// Returns the (created,if it doesnt exists) media folder
        /// Here are all project media files (images, sketches, video, ...)
        /// </summary>
        public string Media
        {
            get
            {
                return CreateFolder(Path.Combine(MySolvarixDir, "Media"), false);
            }
        }

        /// <summary>
        /// Returns the (created,if it doesnt exists) backup folder
        /// Here are all files which cant processed (wrong format, corrupt, ...)
        /// </summary>
        public string BackupOldFormat
        {
            get
            {
                return CreateFolder(Path.Combine(MySolvarixDir, "OldFormat"), false);
            }
        }

        /// <summary>
        /// Returns (created, if it doesnt exist) Backup folder where failed projects are stored
        /// </summary>
        public string Backup
        {
            get
            {
                return CreateFolder(Path.Combine(MySolvarixDir, "Backup"), false);
            }
        }

        /// <summary>
        /// Returns (created, if it doesnt exist) folder in which exported (gis) data is stored
        /// </summary>
        public string ExportPath
        {
            get
            {
                // Built on DownloadDir, not MySolvarixDir, so exports follow the download path from
                // the subclass.
                return CreateFolder(
                    Path.Combine(DownloadDir, "Export"), false
                );
            }
        }

        /// <summary>
        /// Returns (created, if it doesnt exist) folder in which the WMS online and local data is stored
        /// </summary>
        public string SolvarixWMS
        {
            get
            {
                return CreateFolder(Path.Combine(MySolvarixDir,"Solvarix WMS"), false);
            }
        }

        /// <summary>
        /// Returns (created, if it doesnt exist) folder in which offline mosaics can be stored
        /// </summary>
        public string Mosaics
        {
            get
            {
                return CreateFolder(Path.Combine(MySolvarixDir, "Mosaics"), false);
            }
        }

        /// <summary>
        /// Returns the (created,if it doesnt exists) Calibrations folder (MySolvarix\Calibrations)
        /// </summary>
        public string Calibrations
        {
            get
            {
                // Combines the raw MySolvarixPath rather than MySolvarixDir, so the base folder is not
                // created first by this getter.
                return CreateFolder(Path.Combine(MySolvarixPath, "Calibrations"), false);
            }
        }

        #endregion

        #region project folders

        /// <summary>
        /// Returns (created, if it doesnt exist) project media folder
        /// Param1 project name. Exception if not set by the caller
        /// </summary>
        public string GetProjectMediaFolder(string projectName)
        {
            // Rejects null and empty names before Path.Combine, which would otherwise return the
            // shared Media folder itself.
            if (string.IsNullOrEmpty(projectName))
                throw new ArgumentException("Parameter projectName required!");

            var projectMediaFolder = Path.Combine(Media, projectName);

            // Here CreateFolder is called with true, unlike the base folder getters, which all
            // pass false.
            CreateFolder(projectMediaFolder, true);

            // The no-media marker is added on every call, after the folder is created, so the
            // folder exists when the marker is written.
            AddNoMediaFile(projectMediaFolder);

            return projectMediaFolder;
        }



        /// <summary>
        /// Removes project media folder if it exists
        /// Param1 project name. Exception if not set by the caller
        /// </summary>
        public void DeleteProjectMediaFolder(string projectName)
        {
            // Rejects null and empty names, which would otherwise give the Media folder itself for
            // the recursive delete below.
            if (string.IsNullOrEmpty(projectName))
                throw new ArgumentException("Parameter projectName required!");

            var pathToRemove = Path.Combine(Media, projectName);
            if (Directory.Exists(pathToRemove))
            {
                // The delete is recursive, so every file and subfolder goes with it.
                Directory.Delete(pathToRemove, true);
            }
        }

        #endregion

        /// <summary>
        /// Creates the folder (with its missing parents) if it doesn't exist and returns its path.
        /// A hidden folder is marked hidden, as the project media folders that stay out of the gallery.
        /// </summary>
        private static string CreateFolder(string folderPath, bool hidden)
        {
            DirectoryInfo di = Directory.Exists(folderPath) ? new DirectoryInfo(folderPath) : Directory.CreateDirectory(folderPath);
            if (hidden)
                di.Attributes |= FileAttributes.Hidden;
            return folderPath;
        }

        /// <summary>
        /// Adds specific folder to the media gallery of the device
        /// </summary>
        /// <param name="folderName"></param>
        /// <param name="recursive"></param>
        public abstract void AddFolderToMediaGallery(string folderName, bool recursive);


        /// <summary>
        /// Adds a no-media marker file to the specific folder
        /// </summary>
        /// <param name="folderName"></param>
        protected abstract void AddNoMediaFile(string folderName);
    }
}
