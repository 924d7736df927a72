/*
 * Downloads project, template and coordinate system files from a WebDAV server into local app
 * folders. CreateCloudProjectAsync fetches a single project file, while DownloadTemplateFiles and
 * DownloadUserCoordinateSystemFiles both use GetFilteredFileListAsync, which lists a remote folder
 * through CurrentResource, keeps files by extension and downloads each one. Template archives go
 * to a fresh temp folder, are unpacked one subfolder per archive, checked, copied into the config
 * directory, and the temp folder is then removed. IsPathWithinDirectory keeps copies from
 * resolving outside either folder.
 */
using System;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Independentsoft.Webdav;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Core.Utils.Enums;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage;
using Brimeto.Solvarix.Storage.Core.Helper;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public partial class WebDavRepository : IRepository
    {
        public async Task<SolvarixProjectModel> CreateCloudProjectAsync(SolvarixProjectModel solvarixProject)
        {
            // A null project or a cloud model of any other type returns null without downloading.
            if (solvarixProject?.SolvarixProjectCloudModel is SolvarixProjectWebDavCloudModel solvarixProjectCloudWebDavModel)
            {
                // The empty lambda discards progress reports.
                await this.DownloadToFileAsync(solvarixProjectCloudWebDavModel.Url, solvarixProject.PdtFilePath, progress => { });
                this.diagnostics.CommonEvent($"ProjectActivity download Project using {CloudMode.WebDAV}", null);
                return solvarixProject;
            }

            return null;
        }

        public async Task<bool> DownloadTemplateFiles(UploadOptionModel optionModel, Action<DialogType, string, int, int, double> progressCallback)
        {
            /* 1)
             * Get every .tzp or .ptz file from webDav server webdav
             * -> We have to go through every file because WebDav does not support search with name pattern.
             */
            var templateExtensions = new List<string> { ".ptz", ".tzp" };

            // We IO.Path.GetTempPath() is not allowed for new Android api.
            // So use some App internal temp dir
            var tempPath = Path.Combine(this.folderProvider.TempPath, Guid.NewGuid().ToString());
            try
            {
                Directory.CreateDirectory(tempPath);
            }
            catch (Exception e)
            {
                this.diagnostics.LaunchpadDiagnostics(e, "");
            }

            // If creation failed above, the exception was only logged, so this check ends the
            // method with false before anything is downloaded.
            if (!Directory.Exists(tempPath))
            {
                return false;
            }

            // With no current resource this list is empty, so the loop is skipped and the method
            // returns false after deleting the temp folder.
            var templateFiles = await this.GetFilteredFileListAsync(WebdavWorkveoTemplatesLocation, tempPath, templateExtensions);

            var isUpdated = false;

            /* 2)
             * Iterate .tzp or .ptz files from webDav server
             */
            foreach (var file in templateFiles)
            {
                var templateName = Path.GetFileNameWithoutExtension(file);
                var subTempPath = Path.Combine(tempPath, templateName);

                try
                {
                    Directory.CreateDirectory(subTempPath);
                }
                catch (Exception e)
                {
                    this.diagnostics.LaunchpadDiagnostics(e, "");
                }

                // Names ending in ".tzp" are unpacked as zip and all other names as gzip.
                var files = file.EndsWith(".tzp")
                    ? ZipContainer.DecompressToDirectory(this.diagnostics, file, subTempPath, true)
                    : GZipContainer.DecompressToDirectory(this.diagnostics, file, subTempPath, true);

                // The archive counts as valid only if its extracted list holds an entry whose name
                // equals the archive's own base name, ignoring case. Otherwise a warning toast is
                // shown and nothing from it is copied.
                if (files == null || !files.Any() || !files.Contains(templateName, StringComparer.InvariantCultureIgnoreCase))
                {
                    this.notificationManager.SendSolvarixNotification(string.Format(this.translationManager.GetTranslationFromId("corruptedTemplateDetected"), templateName), ToastType.Warning);
                    continue;
                }

                // This is set once any archive passes the check, even if none of its files are
                // copied later.
                isUpdated = true;
                foreach (var f in files)
                {
                    // An entry is copied only if it stays inside both the extraction folder and
                    // the config folder, so names such as "../x" are skipped.
                    if (!IsPathWithinDirectory(subTempPath, f) || !IsPathWithinDirectory(this.folderProvider.ConfigFilesDir, f))
                    {
                        continue;
                    }

                    string source = Path.Combine(subTempPath, f);
                    string target = Path.Combine(this.folderProvider.ConfigFilesDir, f);
                    // Existing config files with the same name are overwritten.
                    File.Copy(source, target, true);
                }
            }

            Directory.Delete(tempPath, true);

            return isUpdated;
        }

        /// <summary>
        /// The separator appended to root keeps a sibling such as "/data/ab" from matching base
        /// "/data/a". Example: base "/data/a" with "../b" resolves to "/data/b", which does not
        /// start with "/data/a/", so the result is false. An empty base is treated as the current
        /// directory, and the comparison is case-sensitive.
        /// </summary>
        private static bool IsPathWithinDirectory(string baseDir, string relativePath)
        {
            var root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                root += Path.DirectorySeparatorChar;
            }

            var full = Path.GetFullPath(Path.Combine(string.IsNullOrEmpty(baseDir) ? "." : baseDir, relativePath));
            return full.StartsWith(root, StringComparison.Ordinal);
        }

        /// <summary>
        /// Downloads every file of the remote folder whose extension is in the list into the local
        /// folder and returns the local paths.
        /// </summary>
        private async Task<List<string>> GetFilteredFileListAsync(string remoteFolder, string localFolder, List<string> extensions)
        {
            var localFiles = new List<string>();
            var currentResource = CurrentResource;
            if (currentResource == null)
            {
                return localFiles;
            }

            // Extensions match regardless of case, so "X.PTZ" is kept for ".ptz".
            foreach (var remoteFile in currentResource.List(folderPath + remoteFolder)
                         .Where(file => extensions.Contains(Path.GetExtension(file), StringComparer.InvariantCultureIgnoreCase)))
            {
                // The trailing slash is trimmed so GetFileName still returns the last segment, for
                // example "dir/x.ptz/" becomes "x.ptz".
                var localPath = Path.Combine(localFolder, Path.GetFileName(remoteFile.TrimEnd('/')));
                await DownloadToFileAsync(remoteFile, localPath, null);
                localFiles.Add(localPath);
            }

            return localFiles;
        }

        public async Task<bool> DownloadUserCoordinateSystemFiles(UploadOptionModel optionModel, Action<DialogType, string, int, int, double> progressCallback)
        {
            var geoExtensions = new List<string> { ".jxl" };

            // The .jxl files are written straight into the geodata folder, and the method returns
            // true however many were found.
            await this.GetFilteredFileListAsync(WebdavWorkveoGeoLocation, this.folderProvider.GeodataDir, geoExtensions);

            return true;
        }
    }
}
