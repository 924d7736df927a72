/*
 * Maps the app's named folders onto Android storage locations and adds files to, or removes them
 * from, the device media index. Most folder properties resolve app-specific external directories
 * through the application context. The Downloads folder and the deprecated path use public
 * external storage instead. Files reach the gallery one by one through
 * MediaScannerConnection.ScanFile. Removal deletes matching rows from the MediaStore files table
 * and reports exceptions to the diagnostics service. SD card roots are derived from the external
 * files directories other than the primary one, and SingleMediaScanner offers a callback-driven
 * scan where connecting triggers the scan and completion disconnects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Provider;
using Java.IO;
using Java.Lang;
using Brimeto.Solvarix.Core.Utils.Implementations;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IFolderProvider;
using Environment = Android.OS.Environment;
using File = Java.IO.File;
using Object = Java.Lang.Object;

namespace Brimeto.Solvarix.Application.Droid.Implementations
{
    public class FolderProvider_Android : FolderProvider, IFolderProvider.IFolderProvider
    {
        /// <summary>
        /// Resolved from DependencyManager on every access, so the current registration is used
        /// each time.
        /// </summary>
        private IDiagnostics.IDiagnostics Diagnostics => DependencyManager.Get<IDiagnostics.IDiagnostics>();

        public string DeprecatedMySolvarixPath
        {
            get
            {
                // Public external storage folder named "My Solvarix"; a null result yields null
                // rather than failing on AbsolutePath.
                File mySolvarixPath = Environment.GetExternalStoragePublicDirectory("My Solvarix");
                if (mySolvarixPath == null)
                {
                    return null;
                }
                return mySolvarixPath.AbsolutePath;
            }
        }

        protected override string MySolvarixPath
        {
            // App-specific external directory under the given type name, which Android creates
            // when first requested.
            get { return Android.App.Application.Context.GetExternalFilesDir("My Solvarix").AbsolutePath; }
        }

        protected override string GeodataPath
        {
            get { return Android.App.Application.Context.GetExternalFilesDir("Geodata").AbsolutePath; }
        }

        protected override string DownloadPath
        {
            get { return Environment.GetExternalStoragePublicDirectory(Environment.DirectoryDownloads).AbsolutePath; }
        }

        protected override string CameraCalibrationPath
        {
            get { return Android.App.Application.Context.GetExternalFilesDir("CamCal").AbsolutePath; }
        }

        public override void AddFolderToMediaGallery(string folderName, bool recursive)
        {
            DirectoryInfo di = new DirectoryInfo(folderName);
            di.Attributes = FileAttributes.Hidden;

            // The flag only changes search depth; every entry found is handled one by one below.
            SearchOption searchOption = SearchOption.TopDirectoryOnly;
            if (recursive)
                searchOption = SearchOption.AllDirectories;

            FileSystemInfo[] files = di.GetFileSystemInfos("*", searchOption);
            for (int i = 0; i < files.Length; i++)
            {
                FileSystemInfo file = files[i];
                // Entries whose attributes equal exactly Directory are skipped; all others are
                // passed to the scanner.
                if (file.Attributes == FileAttributes.Directory)
                    continue;

                AddFileToMediaGallery(file.FullName);
            }
        }

        protected override void AddNoMediaFile(string folderName)
        {
            File folder = new File(Path.Combine(folderName, ".nomedia"));
            // An existing marker is left as it is, so repeated calls create the file at most once.
            if (folder.Exists())
                return;

            folder.CreateNewFile();
        }

        public void AddFileToMediaGallery(string pathAndFileName)
        {
            // Null MIME types and null callback: the scanner infers the type from the file, and no
            // completion notice is delivered.
            MediaScannerConnection.ScanFile(Android.App.Application.Context, new string[] { pathAndFileName }, null, null);
        }

        public void RemoveFileFromMediaGallery(string pathAndFileName)
        {
            var uri = Android.Provider.MediaStore.Files.GetContentUri("external");
            // Matches MediaStore rows whose stored file path equals the given path exactly.
            var selection = "_data=?";
            var selectionArgs = new string[] { pathAndFileName };
            var contentResolver = Android.App.Application.Context.ContentResolver;

            try
            {
                var cursor = contentResolver.Query(uri, null, selection, selectionArgs, null);

                // Delete runs only when the query returned at least one row; any exception,
                // including one from a null cursor, is logged rather than propagated.
                if (cursor.Count > 0)
                    contentResolver.Delete(uri, selection, selectionArgs);
            }
            catch (System.Exception e)
            {
                Diagnostics.CommonDiagnostics(e, "RemoveFileFromMediaGallery");
            }
        }

        public List<string> SdCardRootDirectories
        { 
            get
            {
                return GetSdCardRootDirectories();
            }
        }

        private List<string> GetSdCardRootDirectories()
        {
            // Without mounted external storage no volume can be listed, so an empty list is
            // returned.
            if (!string.Equals(Environment.ExternalStorageState, global::Android.OS.Environment.MediaMounted))
                return new List<string>();

            // The primary volume's directory, used below to exclude it from the result.
            string _primaryPath = Android.App.Application.Context.GetExternalFilesDir(null)?.AbsolutePath;

            List<Java.IO.File> externalFilesDirs = Android.App.Application.Context.GetExternalFilesDirs(null)?.ToList();

            List<string> additionalSdCardPaths;

            if (externalFilesDirs == null)
            {
                return new List<string>();
            }
            else
            {
                // Null entries for unavailable volumes are dropped and the primary path removed,
                // leaving only secondary volumes.
                additionalSdCardPaths = externalFilesDirs.Where(dir => dir != null).Select(dir => dir.AbsolutePath).Where(path => !string.Equals(path, _primaryPath)).ToList();
            }

            if(additionalSdCardPaths == null || !additionalSdCardPaths.Any() )
            {
                return new List<string>();
            }

            // Cuts each path at its first "Android", e.g. "/storage/card1/Android/data/app/files"
            // gives "/storage/card1/".
            List<string> sdCards = additionalSdCardPaths.Select(path => path.Split("Android")[0]).ToList();

            List<string> cardPaths = new List<string>();
            // Result order: all app-specific directories first, then their volume roots in the
            // same order.
            cardPaths.AddRange(additionalSdCardPaths);
            cardPaths.AddRange(sdCards);
            return cardPaths;
        }

        /// <summary>
        /// Scans one file via a dedicated connection whose callbacks drive the sequence: Connect,
        /// then scan on connection, then disconnect on completion.
        /// </summary>
        public class SingleMediaScanner : Object, MediaScannerConnection.IMediaScannerConnectionClient
        {
            readonly MediaScannerConnection connection;
            readonly string _file;

            public SingleMediaScanner(Context context, string file)
            {
                connection = new MediaScannerConnection(context, this);
                _file = file;
            }

            public void Connect()
            {
                connection.Connect();
            }

            public void OnMediaScannerConnected()
            {
                // Runs only after the service connects, so Connect must be called first.
                connection.ScanFile(_file, null);
            }

            public void OnScanCompleted(string path, Android.Net.Uri uri)
            {
                connection.Disconnect();
            }

            protected override void Dispose(bool disposing)
            {
                // Only the managed dispose path releases the connection; the base call handles the
                // Java peer.
                if (disposing)
                    connection.Dispose();

                base.Dispose(disposing);
            }

            public static void NotifyFile(Context context, string file)
            {
                // The instance is not stored; the scan proceeds through the callbacks above.
                SingleMediaScanner connection = new SingleMediaScanner(context, file);
                connection.Connect();
            }
        }
    }
}
