using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Brimeto.Connect.Client;
using Brimeto.Connect.Client.Models;
using Brimeto.Connect.Data;
using Brimeto.Connect.Data.Models;
using Brimeto.Connect.Data.Sync;
using Brimeto.Connect.Maps;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Core.Utils.Enums;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Core.Helper;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public sealed partial class BrimetoConnectRepository : IRepository
    {

        /// <summary>
        /// Returns the same model with PdtFilePath set to the copied file, or null at any failed
        /// step. The caller gets no detail beyond null, and exceptions from the sync client factory
        /// are logged rather than thrown.
        /// </summary>
        public async Task<SolvarixProjectModel> DownloadPdtFile(SolvarixProjectModel solvarixProjectModel, Action<double> progressCallback)
        {
            //we can only download if this is our own project
            if (!(solvarixProjectModel?.SolvarixProjectCloudModel is BrimetoConnectSolvarixProjectCloudModel solvarixProjectCloudModel))
                return null;

            // Sync runs before the local database is opened, so the storage lookup below happens
            // after it.
            if (this.Client == null)
                return null;

            await this.Sync(this.Client, solvarixProjectModel.SolvarixProjectCloudModel.Identifier);

            //get storage
            IStorage _targetStorage = this.TryGetBrimetoConnectDatabase(solvarixProjectCloudModel.BrimetoConnectProjectIdentifier);
            // The finally block disposes the storage on every exit from this block, including each
            // early null return.
            try
            {
                //get project
                Brimeto.Connect.Data.Models.Project project = _targetStorage?.Project.Get();
                // A missing or soft-deleted project stops the download before any client is
                // created.
                if (project == null || project.IsDeleted)
                    return null;

                SyncClient syncClient = null;
                try
                {
                    // The project client is built from the stored project's identifier and
                    // location, not from the cloud model.
                    syncClient = Brimeto.Connect.Data.Sync.SyncClient.Create(await this.Client.GetProjectClientAsync(new Brimeto.Connect.Client.Models.Project { Identifier = project.Identifier, Location = project.Location }));
                }
                catch(Exception ex)
                {
                    diagnostics.LaunchpadDiagnostics(ex, "Error occured in DownloadPdtFile");
                    return null;
                }           

                if (syncClient == null)
                    return null;

                //project ok get pdt file handle
                LocalFile pdtLocalFile = _targetStorage.Files[solvarixProjectCloudModel.BrimetoConnectFileIdentifier];
                // Any file already at the content path is deleted before the pull. A file found
                // there afterwards was written during this call.
                var _path = pdtLocalFile.GetContentPath();

                //handle downloading pdt file
                if (File.Exists(_path))
                    File.Delete(_path);

                //download file
                if (!await this.TryPullAsync(pdtLocalFile, syncClient, progressCallback))
                    return null;

              
                //copy pdt file
                string _copiedPath = Path.Combine(this.folderProvider.MySolvarixDir, pdtLocalFile.Name);
                // The file name comes from cloud storage, so the joined path is checked to stay
                // inside MySolvarixDir before anything is deleted or written there.
                if (!IsInsideDirectory(this.folderProvider.MySolvarixDir, _copiedPath))
                    return null;

                // The target is removed first so CopyPdt always writes a new file, even when a
                // file with the same name is already present.
                if (File.Exists(_copiedPath))
                    File.Delete(_copiedPath);

                if (!this.CopyPdt(_path, _copiedPath))
                    return null;

                //handle keeping metadata updated for the todo
                Todo todo = _targetStorage.Todos[solvarixProjectCloudModel.BrimetoConnectTodoIdentifier];
                if (todo != null && !todo.IsDeleted && todo.Status != TodoStatus.IN_PROGRESS.ToString())
                {
                    //update todo status
                    todo.Status = TodoStatus.IN_PROGRESS.ToString();
                    _targetStorage.Todos.Update(todo);
                    try
                    {
                        await _targetStorage.Todos.PushAsync(syncClient);
                    }
                    catch(Exception ex)
                    {
                        diagnostics.LaunchpadDiagnostics(ex, "");
                    }
                }

                this.diagnostics.CommonEvent("DownloadPdtFileFromConnect");
                solvarixProjectModel.PdtFilePath = _copiedPath;
                return solvarixProjectModel;
            }
            finally
            {
                if (_targetStorage != null)
                    _targetStorage.Dispose();
            }
        }

        /// <summary>
        /// Returns true only if at least one archive unpacked correctly. The progress value passed
        /// to the callback is always 0; only the counts move.
        /// </summary>
        public async Task<bool> DownloadTemplateFiles(UploadOptionModel uploadOptionModel, Action<DialogType, string, int, int, double> progressCallback)
        {
            // Each run gets its own folder named by a new GUID, so parallel downloads do not share
            // extracted files.
            List<string> _downloadedPaths = new List<string>();

            //create a directory
            var _extractDir = Path.Combine(this.folderProvider.TempPath, Guid.NewGuid().ToString());
            try
            {
                Directory.CreateDirectory(_extractDir);
            }
            catch(Exception ex)
            {
                diagnostics.LaunchpadDiagnostics(ex, "");
            }

            // A failed CreateDirectory is only logged, so this existence check is what actually
            // stops the method.
            if (!Directory.Exists(_extractDir))
                return false;

            //try to get template container file
            if (string.IsNullOrEmpty(uploadOptionModel.FileName))
            {
                // With no file name given, every file with either extension in the
                // "SolvarixTemplates" component directory is fetched.
                var _includedPaths = await this.HandleComponentDirectory(uploadOptionModel.Identifier, "SolvarixTemplates", _extractDir, new List<string>() { ".ptz", ".tzp" }, (taskName, jobCount, jobTotal, progress) =>
                {
                    progressCallback(DialogType.DownloadingTemplatesPending, string.Format(this.translationManager.GetTranslationFromId("downloadingTemplate"), taskName), jobCount, jobTotal, 0);
                });

                _downloadedPaths.AddRange(_includedPaths);
            }
            else
            {
                var _fileExtensions = new List<string>() { ".ptz", ".tzp" };
                // A named template is tried as ".ptz" first and then ".tzp". The loop stops at the
                // first extension that yields a path, so at most one archive is fetched.
                foreach (var _fileExtension in _fileExtensions)
                {
                    //try else to get template
                    var _path = await this.DownloadComponent(uploadOptionModel.Identifier, uploadOptionModel.FileName + _fileExtension, _extractDir, (taskName, jobCount, jobTotal, progress) =>
                    {
                        progressCallback(DialogType.DownloadingTemplatesPending, string.Format(this.translationManager.GetTranslationFromId("downloadingTemplate"), taskName), jobCount, jobTotal, 0);
                    });

                    if (!string.IsNullOrEmpty(_path))
                    {
                        _downloadedPaths.Add(_path);
                        break;
                    }
                }
            }

            var _isAnyFileCopied = false;
            foreach (var _downloadedTemplatePath in _downloadedPaths)
            {
                var _dirName = Path.GetFileNameWithoutExtension(_downloadedTemplatePath);

                // Each archive unpacks into a subfolder named after it, for example "Road.tzp"
                // into "<extract>/Road".
                var _templateDir = Path.Combine(_extractDir, _dirName);
                try
                {
                    Directory.CreateDirectory(_templateDir);
                }
                catch(Exception ex)
                {
                    diagnostics.LaunchpadDiagnostics(ex, "");
                }

                //decompress template to it
                List<string> _decompressedPaths;
                // ".tzp" archives are opened as zip containers and any other extension as gzip
                // containers.
                if (_downloadedTemplatePath.EndsWith(".tzp"))
                {
                    _decompressedPaths = Brimeto.Solvarix.Storage.Core.Helper.ZipContainer.DecompressToDirectory(this.diagnostics, _downloadedTemplatePath, _templateDir, overwriteNewer: true);
                }
                else
                {
                    _decompressedPaths = Brimeto.Solvarix.Storage.Core.Helper.GZipContainer.DecompressToDirectory(this.diagnostics, _downloadedTemplatePath, _templateDir, overwrite: true);
                }

                // An archive counts as valid only if its entry list includes its own base name,
                // compared without case. "Road.tzp" must list an entry "Road". Otherwise the user
                // is notified and the archive is skipped.
                if (_decompressedPaths == null || !_decompressedPaths.Any() || !_decompressedPaths.Contains(_dirName, StringComparer.InvariantCultureIgnoreCase))
                {
                    this.notificationManager.SendSolvarixNotification(string.Format(this.translationManager.GetTranslationFromId("corruptedTemplateDetected"), _dirName), ToastType.Error);
                    continue;
                }

                // The flag is set before entries are copied, so an archive whose entries are all
                // skipped below still counts as copied.
                _isAnyFileCopied = true;
                foreach (var _decompressedPath in _decompressedPaths)
                {
                    //copy file to config files dir
                    var _sourcePath = Path.Combine(_templateDir, _decompressedPath);
                    var _targetPath = Path.Combine(this.folderProvider.ConfigFilesDir, _decompressedPath);
                    // An entry whose joined path leaves the extract folder or the configuration
                    // folder is skipped silently, and the rest are still copied.
                    if (!IsInsideDirectory(_templateDir, _sourcePath) || !IsInsideDirectory(this.folderProvider.ConfigFilesDir, _targetPath))
                        continue;
                    File.Copy(_sourcePath, _targetPath, overwrite: true);
                }
            }

            this.diagnostics.CommonEvent("DownloadTemplateFiles");

            //delete extraction folder
            Directory.Delete(_extractDir, true);

            return _isAnyFileCopied;
        }

        public async Task<bool> DownloadUserCoordinateSystemFiles(UploadOptionModel uploadOptionModel, Action<DialogType, string, int, int, double> progressCallback)
        {
            //download coordinate system files from the connect
            var _filePaths = new List<string>() { ".jxl", ".ggf" , ".sgf" , ".pjg", ".dat", ".dgf" };
            // The strings are extensions matched inside the "SolvarixUserCoordSystems" component
            // directory. Files go directly into GeodataDir, and the list of returned paths is not
            // used.
            await this.HandleComponentDirectory(uploadOptionModel.Identifier, "SolvarixUserCoordSystems", this.folderProvider.GeodataDir, _filePaths, (taskName, jobCount, jobTotal, progress) =>
            {
                progressCallback(DialogType.DownloadingUserCoordinatesPending, string.Format(this.translationManager.GetTranslationFromId("downloadingUserCoordinateSystemFiles"), taskName), jobCount, jobTotal, 0);
            });

            this.diagnostics.CommonEvent("DownloadUserCoordinateSystemFiles");

            // True is returned whatever the download produced, unless HandleComponentDirectory
            // throws.
            return true;
        }

        /// <summary>
        /// Both paths are made absolute. The base gets exactly one trailing separator, so "C:\A"
        /// does not match "C:\AB\x". A path like "C:\A\..\B\x" resolves to "C:\B\x" and fails. An
        /// empty base falls back to the current directory. The ordinal comparison is
        /// case-sensitive.
        /// </summary>
        private static bool IsInsideDirectory(string baseDir, string path)
        {
            var _baseFull = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var _full = Path.GetFullPath(path);
            return _full.StartsWith(_baseFull, StringComparison.Ordinal);
        }
    }
}
