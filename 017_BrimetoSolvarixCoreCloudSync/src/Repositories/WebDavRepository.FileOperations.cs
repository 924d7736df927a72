/*
 * Moves project files between a WebDAV resource and local paths, and removes cloud project records
 * from the local project cache. UploadProjectAsync runs one blocking transfer on the shared
 * resource and turns its progress events into a fraction and a success flag. DownloadFilesAsync
 * reuses that transfer once for each matched remote file. DeleteProjectFileAsync deletes the
 * remote file first, then DeleteProjectAsync updates the cache and raises the matching event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Independentsoft.Webdav;
using Microsoft.EntityFrameworkCore;

using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public partial class WebDavRepository : IRepository
    {
        public async Task<CreationStatus> UploadProjectAsync(string zipFilepath, string zipFileName, Action<double> progressAction, Action cancelAction)
        {
            // Task.Delay(0) is already complete, so the transfer below runs synchronously on the
            // caller's thread.
            await Task.Delay(0);

            // The size is read first so that progress can be reported as a fraction: 512 of 2048
            // bytes reports 0.25.
            long downloadSize = resource.GetSize(zipFilepath);
            bool succeed = false;

            // The progress handler is attached to the shared resource for this transfer only.
            DownloadProgressEventHandler progressHandler = (sender, e) =>
            {
                // A size of zero reports 0 rather than dividing by zero.
                progressAction?.Invoke(downloadSize > 0 ? (double)e.Progress / downloadSize : 0);

                // Success is set only when a progress event reaches the full size, so a transfer
                // that raises no events returns FailedUnknown.
                if (e.Progress >= downloadSize)
                    succeed = true;
            };
            resource.DownloadProgress += progressHandler;

            try
            {
                resource.Download(zipFilepath, zipFileName);
            }
            finally
            {
                // Detaching in finally means a throwing transfer does not leave this callback
                // attached to the shared resource for later transfers.
                resource.DownloadProgress -= progressHandler;
            }

            diagnostics.CommonEvent($"ProjectActivity upload Project using {CloudMode.WebDAV}", null);

            return succeed ? CreationStatus.Successful : CreationStatus.FailedUnknown;
        }

        public async Task<List<string>> DownloadFilesAsync(List<string> fileNames, string remoteFolder, string localFolder)
        {
            var downloadedFiles = new List<string>();

            // Only listed entries that exactly equal an item in fileNames are kept.
            var remoteFiles = resource.List(folderPath + remoteFolder)
                .Where(file => fileNames.Contains(file))
                .ToList();

            foreach (var remoteFile in remoteFiles)
            {
                var fileName = remoteFile.Replace(folderPath, "");
                // Every slash is removed, so a remote file at folderPath plus "docs/x.zip" is
                // saved locally as "docsx.zip".
                fileName = fileName.Replace("/", "");

                var localPath = Path.Combine(localFolder, fileName);

                // The returned status is ignored, so the local path is added even if the transfer
                // did not finish.
                await UploadProjectAsync(remoteFile, localPath, _ => { }, () => { });

                downloadedFiles.Add(localPath);
            }

            return downloadedFiles;
        }

        public async Task DeleteProjectAsync(SolvarixProjectModel pfd)
        {
            await using (var appContext = await ProjectCacheContext.GetProjectCacheAsync())
            {
                var pfdWithIncludes = appContext.SolvarixProjectModels
                    .Include(p => p.SolvarixProjectLocalModel)
                    .Include(p => p.SolvarixProjectCloudModel)
                    .FirstOrDefault(p => p.Id == pfd.Id);

                if (!(pfdWithIncludes is null))
                {
                    // A project with no local copy is removed entirely; otherwise only its cloud
                    // record is removed, and the local part stays.
                    if (pfdWithIncludes.SolvarixProjectLocalModel is null)
                    {
                        appContext.SolvarixProjectModels.Remove(pfdWithIncludes);
                        await appContext.SaveChangesAsync("[DeleteSolvarixProject] delete Object", "all");

                        OnSolvarixProjectRemoved(pfdWithIncludes);
                    }
                    else
                    {
                        appContext.Remove(pfdWithIncludes.SolvarixProjectCloudModel);
                        await appContext.SaveChangesAsync("[DeleteSolvarixProject] update Object", "SolvarixProjectCloudModel");

                        OnSolvarixProjectUpdated(pfdWithIncludes);
                    }
                }
            }
        }

        public async Task DeleteProjectFileAsync(SolvarixProjectModel pfd)
        {
            var model = pfd?.SolvarixProjectCloudModel as SolvarixProjectWebDavCloudModel;

            // Null projects and non-WebDAV cloud models return without doing anything.
            if (model is null)
                return;

            await Task.Run(() => resource.Delete(model.Url));

            await DeleteProjectAsync(pfd);
        }
    }
}
