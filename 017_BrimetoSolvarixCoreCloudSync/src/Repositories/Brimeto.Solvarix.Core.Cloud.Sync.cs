using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public sealed partial class BrimetoConnectRepository
        : Interfaces.IRepository
    {

        async Task OnTodoChangedAsync(Connect.Data.Models.SyncProgressEventArgs<Connect.Data.Models.Todo> args, string projectId)
        {
            diagnostics.LaunchpadDiagnostics(
                $"Change received {args.Count}/{args.TotalCount}: added: {args.Added.Count}, " +
                $"updated: {args.Updated.Count}, deleted: {args.Deleted.Count}");

            // The storage is disposed when the method ends. It may be null, which makes project
            // null below.
            using var storage = TryGetBrimetoConnectDatabase(projectId);

            var project = storage?.Project.Get();
            // This exits before any list is processed, so deletions are also ignored when the
            // project is missing or marked deleted.
            if (project is null || project.IsDeleted) return;

            foreach (var todo in args.Added)
            {
                var file = TryGetFileFromTodo(storage, todo);
                if (file is null) continue;

                try
                {
                    //
                    // new Todo: add new Map component
                    //
                    await CreateCloudModel(
                        project.Identifier,
                        project.Name,
                        todo.Identifier,
                        todo.Title,
                        file.Identifier,
                        file.Name,
                        file.Parent?.Identifier,
                        todo.Modified);
                }
                catch (Exception ex)
                {
                    diagnostics.CommonDiagnostics(ex);
                }
            }

            foreach (var todo in args.Updated)
            {
                var file = TryGetFileFromTodo(storage, todo);
                if (file is null) continue;

                try
                {
                    //
                    // Todo updated: update Map component associate with it
                    //
                    await CreateCloudModel(
                        project.Identifier,
                        project.Name,
                        todo.Identifier,
                        todo.Title,
                        file.Identifier,
                        file.Name,
                        file.Parent?.Identifier,
                        todo.Modified);
                }
                catch (Exception ex)
                {
                    diagnostics.CommonDiagnostics(ex);
                }
            }

            foreach (var todo in args.Deleted)
            {
                await using var context = await ProjectCacheContext.GetProjectCacheAsync();
                var cachedProject = context.SolvarixProjectModels
                  .Include(p => p.SolvarixProjectLocalModel)
                  .Include(p => p.SolvarixProjectCloudModel)
                  .Where(p => p.SolvarixProjectCloudModel is Model.BrimetoConnectSolvarixProjectCloudModel)
                  .FirstOrDefault(p => (Model.BrimetoConnectSolvarixProjectCloudModel)p.SolvarixProjectCloudModel != null
                    && string.Equals(((Model.BrimetoConnectSolvarixProjectCloudModel)p.SolvarixProjectCloudModel).BrimetoConnectTodoIdentifier, todo.Identifier));
                if (cachedProject is null) continue;

                // With no local model, the entry existed only for the cloud side, so it is removed
                // entirely. Otherwise only the cloud model is dropped and the local part is kept.
                if (cachedProject.SolvarixProjectLocalModel is null)
                {
                    context.Remove(cachedProject);
                    await context.SaveChangesAsync("[OnTodoChanged] remove object", "all");
                    OnSolvarixProjectRemoved(cachedProject);
                }
                else
                {
                    context.Remove(cachedProject.SolvarixProjectCloudModel);
                    await context.SaveChangesAsync("[OnTodoChanged] update object", "SolvarixProjectCloudModel");
                    OnSolvarixProjectUpdated(cachedProject);
                }
            }
        }

        /// <summary>
        /// Returns false only when both pull attempts throw. The same progress callback is reused
        /// by the retry, so it may report a second pass.
        /// </summary>
        async Task<bool> TryPullAsync(Connect.Data.Models.LocalFile component, Connect.Data.Sync.SyncClient connector, Action<double> progress)
        {
            try
            {
                await component.PullAsync(connector, null, progress);
            }
            catch (Exception ex)
            {
                diagnostics.LaunchpadDiagnostics(ex, $"first try");
                try
                {
                    await component.PullAsync(connector, null, progress);
                }
                catch (Exception ex1)
                {
                    // if this fails, force quit
                    diagnostics.LaunchpadDiagnostics(ex1, $"second try");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false without deleting anything if fetching the remote projects fails or is
        /// cancelled.
        /// </summary>
        async Task<bool> CleanUpLocalProjectsAsync(CancellationToken cancellationToken, Connect.Client.BrimetoConnectClient client)
        {
            var enumerable = new DirectoryInfo(folderProvider.BrimetoConnectDir).GetDirectories();
            var list = new List<DirectoryInfo>(enumerable);

            try
            {
                var result = await client.GetMyProjects(null, cancellationToken);
                foreach (var item in result)
                {
                    // Each remote identifier removes the first folder whose name equals it. For
                    // example, folders A, B and C with remote projects A and C leave only B for
                    // deletion.
                    for (var i = 0; i < list.Count; i++)
                    {
                        var directoryInfo = list[i];
                        if (item.Identifier.Equals(directoryInfo.Name))
                        {
                            list.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
            catch (TaskCanceledException)
            {
                return false;
            }
            catch (Exception ex)
            {
                diagnostics.LaunchpadDiagnostics(ex);
                return false;
            }

            foreach (var item in list)
            {
                try
                {
                    // Deletion is recursive. A failure is logged and the loop continues, and the
                    // method still returns true.
                    item.Delete(true);
                }
                catch (Exception ex)
                {
                    diagnostics.LaunchpadDiagnostics(ex);
                }
            }

            return true;
        }
    }
}
