using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brimeto.Connect.Client;
using Brimeto.Connect.Client.Common;
using Brimeto.Connect.Client.Models;
using Brimeto.Connect.Data;
using Brimeto.Connect.Data.Sync;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Processor;
using Task = System.Threading.Tasks.Task;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public sealed partial class BrimetoConnectRepository : IRepository
    {
        /// <summary>
        /// Downloads the requested files of a cloud project folder to a local directory.
        /// </summary>
        /// <param name="projectFolder">cloud project containing needed files</param>
        /// <param name="folderName">cloud folder in the project root containing needed files</param>
        /// <param name="downloadFolder">names of the files to download</param>
        /// <param name="progress">reports file name, index, count and progress</param>
        /// <param name="directoryPath">local directory path for download</param>
        /// <returns>local paths of the downloaded files</returns>
        public async System.Threading.Tasks.Task<List<string>> DownloadFilesFromDirectory(string projectFolder, string folderName,
            List<string> downloadFolder, Action<string, int, int, double> progress, string directoryPath)
        {
            // Disposed when the method returns, after all downloads and copies; the file items
            // read from it are used only within this scope.
            using var storage = TryGetBrimetoConnectDatabase(projectFolder);

            var project = storage?.Project.Get();
            // An empty list means nothing was downloaded: no client service, no project, or a
            // deleted project all end here without an error.
            if (Client == null || project == null || project.IsDeleted)
            {
                return new List<string>();
            }

            // Awaited before searching the root folder, so the lookup below runs only after this
            // step completes.
            await Sync(Client, projectFolder);

            // Only direct children of the root are matched, by exact name; a folder nested deeper
            // is not found.
            var projectDirectory = storage.Files.RootFolder.Children.FirstOrDefault(item => item.Name == folderName);

            if (projectDirectory == null)
            {
                return new List<string>();
            }

            // Both folders and files are kept here, so the count passed to progress can exceed the
            // number of files actually downloaded.
            var allDirectories =
                projectDirectory.Children.Where(item => downloadFolder.Contains(item.Name)).ToList();

            var filesList = new List<string>();
            var index = 0;
            SyncClient task = null;
            foreach (var item in allDirectories)
            {
                // Skipped entries do not advance the index, so reported indices are 1-based over
                // files only.
                if (item.IsDeleted || item.IsFolder) continue;
                index++;
                // Captured per iteration so the progress callback reports this file's index even
                // if it fires later.
                var currentIndex = index;
                // Reset so a client from the previous file is never reused after a failed
                // creation.
                task = null;
                try
                {
                    // A new project client is built for every file; one failure skips only that
                    // file and the loop goes on.
                    var projectClient = await BrimetoConnectClientExtensions
                        .GetProjectClientAsync(Client, new Project
                        { Identifier = project.Identifier, Location = project.Location }, default);
                    task = SyncClient.Create(projectClient);
                }
                catch (Exception ex)
                {
                    diagnostics.LaunchpadDiagnostics(ex, $"Error occured in DownloadAllFilesFromDirectory");
                    continue;
                }

                if (task == null)
                {
                    continue;
                }

                // Wraps the caller's callback to add the file name, its index and the total, e.g.
                // the second of 3 entries reports ("b.txt", 2, 3, x).
                if (await TryPullAsync(item, task, progress: (x) =>
                        {
                            progress?.Invoke(item.Name, currentIndex, allDirectories.Count, x);
                        }))
                {
                    string localPath = item.GetContentPath(null, null);

                    // The cloud name is used as the local file name, so an existing file of that
                    // name in the directory is targeted.
                    var path = Path.Combine(directoryPath, item.Name);

                    // Only files that both downloaded and copied are returned; failures are left
                    // out silently.
                    if (CopyPdt(localPath, path))
                    {
                        filesList.Add(path);
                    }
                }
            }

            return filesList;
        }

        /// <summary>
        /// download a file of the cloud project
        /// </summary>
        /// <param name="solvarixProjectModel">project whose cloud storage holds the file</param>
        /// <param name="fileName">name of the file in cloud storage</param>
        /// <param name="downloadFolder">local path, file copied here</param>
        /// <param name="progress">reports download progress</param>
        /// <returns></returns>
        public async Task DownloadFile(SolvarixProjectModel solvarixProjectModel, string fileName, string downloadFolder, Action<double> progress)
        {
            var solvarixProjectCloudModel = solvarixProjectModel?.SolvarixProjectCloudModel as BrimetoConnectSolvarixProjectCloudModel;
            if (solvarixProjectCloudModel == null || Client == null)
            {
                return;
            }

            // Uses the cloud model's Identifier here, while the storage below connects with
            // BrimetoConnectProjectIdentifier.
            await Sync(Client, solvarixProjectModel.SolvarixProjectCloudModel.Identifier);

            using var storage = TryGetBrimetoConnectDatabase(solvarixProjectCloudModel.BrimetoConnectProjectIdentifier);
            var project = storage?.Project.Get();
            if (project is { IsDeleted: false })
            {
                // Looked up by name through the indexer; a missing file returns without error.
                var file = storage.Files[fileName];

                if (file == null)
                {
                    return;
                }

                SyncClient task;
                try
                {
                    var projectClient = await BrimetoConnectClientExtensions
                        .GetProjectClientAsync(Client, new Project
                        { Identifier = project.Identifier, Location = project.Location }, default);
                    task = SyncClient.Create(projectClient);
                }
                catch (Exception ex)
                {
                    diagnostics.LaunchpadDiagnostics(ex, $"Error occured in DownloadFile");
                    return;
                }

                if (task is null)
                {
                    return;
                }

                if (!file.IsDeleted && !file.IsFolder && await TryPullAsync(file, task, progress))
                {
                    string localPath = file.GetContentPath(null, null);

                    // A failed copy after a successful download is raised to the caller, unlike
                    // the other methods, which return null or skip.
                    if (!CopyPdt(localPath, downloadFolder))
                    {
                        throw new FileNotFoundException();
                    }
                }
            }
        }

        /// <summary>
        /// download the cloud file matching the given path to a local directory
        /// </summary>
        /// <param name="filePath">path of the file in cloud storage</param>
        /// <param name="networkPath">cloud project containing the file</param>
        /// <param name="progress">reports file name, index, count and progress</param>
        /// <param name="directoryPath">local directory, file copied here</param>
        /// <returns>local path of the file, or null</returns>
        public async System.Threading.Tasks.Task<string> UploadFile(string filePath, string networkPath, Action<string, int, int, double> progress, string directoryPath)
        {
            using var storage = TryGetBrimetoConnectDatabase(networkPath);

            var project = storage?.Project.Get();
            // Null also covers a failed connection, since storage may be null.
            if (project is not { IsDeleted: false })
            {
                return null;
            }

            // Matched on the full cloud path, not the name; the first match wins if several share
            // it.
            var file = storage.Files.FirstOrDefault(t => t.Path == filePath);

            if (file is not { IsDeleted: false, IsFolder: false } || Client == null)
            {
                return null;
            }

            SyncClient task;
            try
            {
                var projectClient = await BrimetoConnectClientExtensions
                    .GetProjectClientAsync(Client, new Project
                    { Identifier = project.Identifier, Location = project.Location }, default);
                task = SyncClient.Create(projectClient);
            }
            catch (Exception ex)
            {
                diagnostics.LaunchpadDiagnostics(ex, $"Error occured in DownloadFile");
                return null;
            }

            if (task == null)
            {
                return null;
            }

            if (!await TryPullAsync(file, task,
                    (x) => progress?.Invoke(filePath.Split("\\").Last(), 1, 1, x)))
            {
                return null;
            }

            string localPath = file.GetContentPath(null, null);
            var path = Path.Combine(directoryPath, file.Name);

            if (CopyPdt(localPath, path))
            {
                return path;
            }

            return null;
        }
    }
}
