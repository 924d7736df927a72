using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Brimeto.Connect.Data.Models;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public sealed partial class BrimetoConnectRepository : IRepository
    {
        public async Task OnFilesChanged(SyncProgressEventArgs<LocalFile> syncFileProgressArgs, string projectId)
        {
            diagnostics.LaunchpadDiagnostics($"Change received {syncFileProgressArgs.Count}/{syncFileProgressArgs.TotalCount}: " +
                $"added: {syncFileProgressArgs.Added.Count}, " +
                $"updated: {syncFileProgressArgs.Updated.Count}, " +
                $"deleted: {syncFileProgressArgs.Deleted.Count}");

            // Storage is null when the database cannot be obtained. The null-conditional then
            // leaves project null, so the whole batch is skipped, just as it is for a project
            // marked deleted.
            using var storage = TryGetBrimetoConnectDatabase(projectId);
            var project = storage?.Project.Get();
            if (project != null && !project.IsDeleted)
            {
                // changed objects
                foreach (var addedFile in syncFileProgressArgs.Added)
                {
                    var item = TryGetTodoFromFile(storage, addedFile);
                    if (item != null)
                    {
                        try
                        {
                            await CreateCloudModel(project.Identifier, project.Name,
                               item.Identifier, item.Title, addedFile.Identifier, addedFile.Name,
                               addedFile.Parent?.Identifier, item.Modified);
                        }
                        catch (Exception ex) { diagnostics.CommonDiagnostics(ex); }
                    }
                }

                foreach (var changedFile in syncFileProgressArgs.Updated)
                {
                    var item = TryGetTodoFromFile(storage, changedFile);
                    if (item != null)
                    {
                        try
                        {
                            await CreateCloudModel(project.Identifier, project.Name,
                               item.Identifier, item.Title, changedFile.Identifier, changedFile.Name,
                               changedFile.Parent?.Identifier, item.Modified);
                        }
                        catch (Exception ex) { diagnostics.CommonDiagnostics(ex); }
                    }
                }

                // deleted object
                foreach (var deletedFile in syncFileProgressArgs.Deleted)
                {
                    // A separate cache context is opened and disposed for every deleted file.
                    await using ProjectCacheContext context = await ProjectCacheContext.GetProjectCacheAsync();

                    // Only entries whose cloud model is a BrimetoConnect model are searched, and
                    // the first whose file identifier equals the deleted file's identifier
                    // (ordinal comparison) is taken. A deletion with no match changes nothing.
                    var connectionProject = context.SolvarixProjectModels.Include(p => p.SolvarixProjectLocalModel)
                        .Include(p => p.SolvarixProjectCloudModel).Where(p => p.SolvarixProjectCloudModel is BrimetoConnectSolvarixProjectCloudModel)
                        .FirstOrDefault(p => p.SolvarixProjectCloudModel != null && string.Equals(((BrimetoConnectSolvarixProjectCloudModel)p.SolvarixProjectCloudModel).BrimetoConnectFileIdentifier,
                        deletedFile.Identifier));
                    if (connectionProject != null)
                    {
                        if (connectionProject.SolvarixProjectLocalModel is null)
                        {
                            // Without a local model, nothing of the entry would remain, so the
                            // whole entry goes.
                            context.Remove(connectionProject);
                            await context.SaveChangesAsync("[OnFilesChanged] remove object");
                            OnSolvarixProjectRemoved(connectionProject);
                        }
                        else
                        {
                            // The local model still exists, so the entry stays and only its cloud
                            // link is dropped.
                            context.Remove(connectionProject.SolvarixProjectCloudModel);
                            await context.SaveChangesAsync("[OnFilesChanged] update object", nameof(SolvarixProjectCloudModel));
                            OnSolvarixProjectUpdated(connectionProject);
                        }
                    }
                }
            }
        }
    }
}
