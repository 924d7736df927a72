/*
 * Downloads files from a WebDAV server for cloud sync, and answers the Brimeto Connect and CSV
 * option queries, which have no WebDAV equivalent. Both public download methods end in
 * DownloadToFileAsync, which works on the shared CurrentResource. It reads the remote size,
 * attaches a progress handler, runs the blocking download on a worker thread and always detaches
 * the handler afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Independentsoft.Webdav;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Model.Export;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public partial class WebDavRepository : IRepository
    {
        /// <summary>
        /// Downloads the project's .pdt file from its WebDAV address to its local path.
        /// </summary>
        public async Task<SolvarixProjectModel> DownloadPdtFile(SolvarixProjectModel solvarixProjectModel, Action<double> progressCallback)
        {
            await CloudWriteLogMethod("Started WebDavRepository.DownloadPdtFile()");
            // Returns null, without downloading, when the model is missing, its cloud model is not
            // a WebDAV one, or it has no URL.
            if (!(solvarixProjectModel?.SolvarixProjectCloudModel is SolvarixProjectWebDavCloudModel cloudModel) || string.IsNullOrEmpty(cloudModel.Url))
            {
                return null;
            }
            // A local path that is already set is kept; one is derived from the URL only when it
            // is empty.
            if (string.IsNullOrEmpty(solvarixProjectModel.PdtFilePath))
            {
                solvarixProjectModel.PdtFilePath = GetLocalFilePath(cloudModel.Url);
            }
            await DownloadToFileAsync(cloudModel.Url, solvarixProjectModel.PdtFilePath, progressCallback);
            await CloudWriteLogMethod("Finished WebDavRepository.DownloadPdtFile()");
            return solvarixProjectModel;
        }

        /// <summary>
        /// Downloads the file at the WebDAV address fileId to outputFile.
        /// </summary>
        public async Task DownloadFile(SolvarixProjectModel solvarixProjectModel, string fileId, string outputFile, Action<double> progressCallback)
        {
            await DownloadToFileAsync(fileId, outputFile, progressCallback);
        }

        private async Task DownloadToFileAsync(string address, string localPath, Action<double> progressCallback)
        {
            // Held in a local so the handler is removed from the same object it was added to.
            var currentResource = CurrentResource;
            if (currentResource == null)
            {
                throw new InvalidOperationException("WebDAV resource not available");
            }
            var size = currentResource.GetSize(address);
            DownloadProgressEventHandler handler = (sender, e) =>
            {
                // Nothing is reported when the size is zero or negative, which also avoids
                // dividing by zero; for example, Progress 512 with size 2048 reports 25.0.
                if (size > 0) progressCallback?.Invoke(100.0 * e.Progress / size);
            };
            currentResource.DownloadProgress += handler;
            try
            {
                var directory = Path.GetDirectoryName(localPath);
                // GetDirectoryName gives null or empty for a bare file name, so a directory is
                // created only when the path names one.
                if (!string.IsNullOrEmpty(directory)) Directory.CreateDirectory(directory);
                // Download blocks, so it runs on the thread pool while the caller awaits.
                await Task.Run(() => currentResource.Download(address, localPath));
            }
            finally
            {
                // Detached even when the download throws, so later downloads do not also report
                // through this callback.
                currentResource.DownloadProgress -= handler;
            }
        }

        // The Brimeto Connect options do not exist on a WebDAV server.
        public async Task<List<BrimetoConnectServerLocationOptionModel>> GetBrimetoConnectRegions()
        {
            await Task.Delay(0);
            // Returns null rather than an empty list, so callers must check for null.
            return null;
        }

        public async Task<List<BrimetoConnectLicenseOptionModel>> GetBrimetoConnectLicenses()
        {
            await Task.Delay(0);
            return null;
        }

        public async Task<bool> CreateBrimetoConnectProject(BrimetoConnectServerLocationOptionModel brimetoConnectServerLocationOptionModel, BrimetoConnectLicenseOptionModel brimetoConnectLicenseOptionModel)
        {
            await Task.Delay(0);
            return false;
        }

        public async Task<List<ExportFileType>> GetUserCsvFileTypes(SolvarixProjectModel solvarixProjectModel, Action<double> progressCallback)
        {
            await Task.Delay(0);
            return null;
        }
    }
}
