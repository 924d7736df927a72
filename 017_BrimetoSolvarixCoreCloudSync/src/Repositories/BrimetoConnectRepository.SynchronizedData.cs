namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    using Interfaces;
    using Brimeto.Connect.Client;
    using Brimeto.Connect.Client.Models;
    using Brimeto.Connect.Data;
    using Brimeto.Connect.Data.Models;
    using Newtonsoft.Json;
    using Brimeto.Solvarix.Core.Cloud.Sync;
    using Brimeto.Solvarix.Core.Cloud.Sync.CloudServices;
    using Cloud = Brimeto.Solvarix.Core.Cloud.Model;

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// BrimetoConnectRepository class
    /// </summary>
    public sealed partial class BrimetoConnectRepository : IRepository
    {
        /// <summary>
        /// Method to test if user has synchornized Data
        /// </summary>
        /// <param name="client">Brimeto Connect client</param>
        /// <param name="ct">Cancellation Token</param>
        /// <returns>status</returns>
        public async Task<bool> HasSynchornizedData(BrimetoConnectClient client, CancellationToken ct)
        {
            try
            {
                if (!ct.IsCancellationRequested)
                {
                    // Each subfolder name is treated as a project identifier, which is compared
                    // against the server's project list below.
                    var directories = new DirectoryInfo(this.folderProvider.BrimetoConnectDir).GetDirectories().ToList();

                    // The project list is fetched once before the loop, so every folder is checked
                    // against the same snapshot.
                    var queryResult = await client.GetProjectsAsync(ct);

                    var models = new List<string>();

                    foreach (var directory in directories)
                    {
                        // Folders without a ".storage" file are removed recursively and are not
                        // loaded.
                        if (!directory.Exists || !File.Exists(Path.Combine(directory.FullName, ".storage")))
                        {
                            Directory.Delete(directory.FullName, recursive: true);
                            continue;
                        }

                        if (!queryResult.Any(project => project.Identifier == directory.Name))
                        {
                            Directory.Delete(directory.FullName, recursive: true);
                            continue;
                        }

                        models.Add(directory.FullName);
                    }

                    // Cancellation is checked only after pruning, so folders that were already
                    // deleted stay deleted, but no database loading starts.
                    if (ct.IsCancellationRequested)
                        return false;

                    // All remaining projects are loaded at the same time, so CreateCloudModel
                    // can run concurrently for different projects.
                    var hasDatabase = await Task.WhenAll(models.Select(item => this.PopulateFromStorage(item, ct)).ToArray());

                    // Returns true if at least one project yields true; if no folders survive
                    // pruning, the array is empty and the result is false.
                    return hasDatabase.Any(x => x == true);
                }
            }
            catch (Exception ex)
            {
                // Any IO error, client error or loading error in the scan is logged, and the
                // method falls through to return false.
                this.diagnostics.LaunchpadDiagnostics(ex, "[BrimetoConnectRepository] error loading Projects from local database file");
            }

            return false;
        }

        private async Task<bool> PopulateFromStorage(string path, CancellationToken ct)
        {
            try
            {
                if (ct.IsCancellationRequested)
                {
                    return true;
                }

                if (!Storage.Exists(path))
                {
                    this.diagnostics.LaunchpadDiagnostics($"[BrimetoConnectRepository] path {path} is does not contain a database file");
                    return false;
                }

                var storage = this.TryGetDatabaseAt(path);

                if (ct.IsCancellationRequested)
                {
                    return false;
                }

                // If the database cannot be opened, its folder is deleted, so it will not be
                // picked up again on the next scan.
                if (storage == default)
                {
                    Directory.Delete(path, recursive: true);
                    return false;
                }

                // A missing client or current user gives null here, which makes the check below
                // return false.
                var myBrimetoConnectLogin = this.Client?.CurrentUser?.UserId;

                // The project counts only if the signed-in user's identifier is found among the
                // database's persons.
                if (storage?.Persons == null || string.IsNullOrEmpty(myBrimetoConnectLogin) || !storage.Persons.Any(p => p.Identifier.Equals(myBrimetoConnectLogin)))
                {
                    return false;
                }

                var project = storage.Project.Get();

                if (project.IsDeleted)
                {
                    return false;
                }

                // Stays true unless a CreateCloudModel call throws, so a project whose attachments
                // are all skipped still returns true.
                var result = true;

                foreach (var relation in storage.Attachments)
                {
                    if (ct.IsCancellationRequested)
                    {
                        return false;
                    }

                    if (relation.Source == default || relation.Target == null)
                    {
                        continue;
                    }

                    if (!relation.Target.Name.EndsWith(".pdt"))
                    {
                        continue;
                    }

                    var todo = storage.Todos[relation.Source.Identifier];
                    
                    if (this.filterByAssignment)
                    {
                        //Check if this to do is assigned to us.
                        if (todo != null && !todo.AssignedTo.Any(x => x.Identifier.Equals(myBrimetoConnectLogin)))
                        {
                            continue;
                        }
                    }

                    var file = storage.Files[relation.Target.Identifier];

                    if (todo == null)
                    {
                        this.diagnostics.CommonDiagnostics(nameof(this.PopulateFromStorage), $"no todo behind id:{relation.Source.Identifier}", Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel.Information);
                        continue;
                    }

                    if (file == null)
                    {
                        this.diagnostics.CommonDiagnostics(nameof(this.PopulateFromStorage), $"no file behind id:{relation.Target.Identifier}", Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel.Information);
                        continue;
                    }

                    if (ct.IsCancellationRequested)
                    {
                        return false;
                    }

                    try
                    {
                        // Calls within one project are awaited one after another; concurrency
                        // comes only from the separate PopulateFromStorage tasks.
                        await this.CreateCloudModel(project.Identifier, project.Name, todo.Identifier, todo.Title, file.Identifier, file.Name, file.ParentFolder?.Identifier, todo.Modified);
                    }
                    catch (Exception ex)
                    {
                        // A failure for one attachment is logged and marks the project false, but
                        // the loop goes on with the remaining attachments.
                        this.diagnostics.CommonDiagnostics(ex, $"TCProjectId: {project.Identifier}, TCFileId: {file.Identifier}, TCTodoId: {todo.Identifier}", Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel.Information);
                        result = false;
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                // Errors outside the per-attachment try, such as opening storage or reading the
                // project, end processing of this folder and return false.
                this.diagnostics.LaunchpadDiagnostics(ex, $"[BrimetoConnectRepository] error loading Projects from local database file");
            }

            return false;
        }
    }
}
