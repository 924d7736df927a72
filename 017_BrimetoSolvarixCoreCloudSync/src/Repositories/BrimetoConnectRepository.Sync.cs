/*
 * Finds the service's projects among the local connect folders and pulls one folder's stored data
 * from the service. GetAllSolvarixProjectsFromBrimetoConnect gets the remote project list and
 * splits the subfolders of the connect directory into those named after a project identifier and
 * the rest. It calls SetCurrentProjectAsync for each matched folder. For each unmatched folder it
 * opens the local database and registers every file with the project suffix through
 * AddOrUpdateSolvarixProject. Sync opens one named folder's database, checks the signed-in user
 * and the project, then pulls to-do items and files through a sync client, retrying the file pull
 * once if it throws.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Connect.Client;
using Brimeto.Connect.Client.Models;
using Brimeto.Connect.Data;
using Brimeto.Connect.Data.Models;
using Brimeto.Connect.Data.Sync;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.IDiagnostics.Types;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public sealed partial class BrimetoConnectRepository : IRepository
    {
        /// <summary>
        /// Returns false when the connect directory is missing or cancellation is seen at any
        /// checkpoint. An exception thrown inside the try is logged at warning level, and the
        /// method then returns true, as it does on normal completion.
        /// </summary>
        public async Task<bool> GetAllSolvarixProjectsFromBrimetoConnect(BrimetoConnectClient client, CancellationToken cancellationToken)
        {
            var brimetoConnectDirInfo = new DirectoryInfo(folderProvider.BrimetoConnectDir);
            if (!brimetoConnectDirInfo.Exists || cancellationToken.IsCancellationRequested)
                return false;

            try
            {
                var projects = await client.GetProjectsAsync(cancellationToken);

                var dirInfoes = brimetoConnectDirInfo.GetDirectories().ToList();

                var projectDirInfoes = new List<DirectoryInfo>();

                if (cancellationToken.IsCancellationRequested)
                    return false;

                foreach (var project in projects)
                {
                    // Matching uses exact, case-sensitive equality of folder name and project
                    // identifier. Each match moves from dirInfoes to projectDirInfoes, so after
                    // the loop dirInfoes holds only folders with no remote project. For example,
                    // folders A, B and C with projects A and C leave only B.
                    var projectDirInfo = dirInfoes.FirstOrDefault(d => d.Name == project.Identifier);
                    if (projectDirInfo != null)
                    {
                        projectDirInfoes.Add(projectDirInfo);
                        dirInfoes.Remove(projectDirInfo);
                    }
                }

                if (cancellationToken.IsCancellationRequested)
                    return false;

                // SetCurrentProjectAsync is awaited for one folder at a time, in the order the
                // remote projects were listed.
                foreach (var projectDirInfo in projectDirInfoes)
                {
                    if (cancellationToken.IsCancellationRequested)
                        return false;

                    var projectDataFoldName = projectDirInfo.Name;
                    await SetCurrentProjectAsync(client, projectDataFoldName);
                }

                if (cancellationToken.IsCancellationRequested)
                    return false;

                foreach (var projectDirInfo in dirInfoes)
                {
                    if (cancellationToken.IsCancellationRequested)
                        return false;

                    // Each unmatched folder's storage is disposed when the block ends. The lookup
                    // may return null, so that case is skipped.
                    using (var _storage = TryGetBrimetoConnectDatabase(projectDirInfo.Name))
                    {
                        if (_storage != null)
                        {
                            foreach (var localFile in _storage.Files.Where(d =>
                                d.Name.EndsWith(SolvarixProjectUtil.SolvarixProjectSuffix)))
                            {
                                if (cancellationToken.IsCancellationRequested)
                                    return false;

                                // PdtFilePath joins MySolvarixDir with the stored file name, so
                                // the path points into the local projects directory, not into the
                                // connect folder the entry was read from.
                                var projectModel = new SolvarixProjectModel
                                {
                                    PdtFilePath = Path.Combine(folderProvider.MySolvarixDir, localFile.Name),
                                    SolvarixProjectCloudModel = new BrimetoConnectSolvarixProjectCloudModel()
                                };

                                AddOrUpdateSolvarixProject(projectModel);
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex, String.Empty, DiagnosticsLevel.Warning);
            }

            return true;
        }

        /// <summary>
        /// executeFolderName selects the folder whose database is opened. The user id is read from
        /// the Client property, not from the client parameter, which is used only to build the
        /// project client.
        /// </summary>
        public async Task Sync(BrimetoConnectClient client, string executeFolderName)
        {
            var user = Client?.CurrentUser?.UserId;

            var storage = TryGetBrimetoConnectDatabase(executeFolderName);

            try
            {
                // Returns without syncing when the storage could not be opened, has no persons,
                // there is no signed-in user id, or that user is not listed as a person of the
                // project.
                if (storage?.Persons == null || string.IsNullOrEmpty(user) || storage.Persons.Any(p => p.AccountId == user) == false)
                    return;

                var project = storage.Project.Get();
                if (project == null || project.IsDeleted == true)
                    return;

                try
                {

                    // The project client is built from the identifier and location stored in the
                    // local project record.
                    var projectClient = await client.GetProjectClientAsync(new Brimeto.Connect.Client.Models.Project { Identifier = project.Identifier, Location = project.Location });

                    var syncClient = SyncClient.Create(projectClient);

                    //to do lists
                    {

                        var progress = new Progress<SyncProgressEventArgs<Todo>>();

                        progress.ProgressChanged += (sender, e) =>
                        {
                            Debug.WriteLine("tolist: {0}", e.PercentComplete);
                        };

                        // CancellationToken.None means this pull cannot be cancelled from here.
                        // Per-item errors go to the callback and are only written to debug output.
                        await storage.Todos.PullAsync(syncClient, progress, (ex) =>
                        {
                            Debug.WriteLine($"todolist Sync Error---------------{ex.Message}");
                        }, CancellationToken.None);
                    }

                    //pdt files
                    {
                        //Perform a pull
                        var progress = new Progress<SyncProgressEventArgs<LocalFile>>();

                        progress.ProgressChanged += (sender, e) =>
                        {
                            Debug.WriteLine("LocalFile: {0}", e.PercentComplete);
                        };

                        // If the first file pull throws, erroFlag becomes 1 and the pull runs
                        // exactly once more with the same sync client and progress. An exception
                        // from that second attempt reaches the outer catch and is logged through
                        // LaunchpadDiagnostics.
                        var erroFlag = 0;
                        try
                        {
                            await storage.Files.PullAsync(syncClient, progress, (ex) =>
                            {
                                Debug.WriteLine($"BrimetoWebDavClient _syncClient Error---------------{ex.Message}");

                            }, CancellationToken.None);
                        }
                        catch
                        {
                            erroFlag = 1;
                        }

                        if (erroFlag == 1)
                        {
                            Debug.WriteLine("_syncClient Error---------------with trying ----once more");
                            //first try fix for firt time
                            await storage.Files.PullAsync(syncClient, progress, (ex) =>
                            {
                                Debug.WriteLine($"BrimetoWebDavClient _syncClient Error with trying once more---------------{ex.Message}");

                            }, CancellationToken.None);
                        }
                    }
                }
                catch (Exception ex)
                {
                    diagnostics.LaunchpadDiagnostics(ex, String.Empty);
                }
            }
            finally
            {
                // Runs on every path, including the early returns, so the storage opened for this
                // folder is disposed even when no sync happened.
                storage?.Dispose();
            }
        }

    }
}
