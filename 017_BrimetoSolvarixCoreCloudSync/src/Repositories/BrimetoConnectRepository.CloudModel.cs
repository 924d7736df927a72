/*
 * Records a project's cloud-side identifiers in the local project cache, keyed by the path of its
 * local cache file under the MySolvarix folder. CreateCloudModel builds a fresh cloud model from
 * its arguments. It then either adds a new project entry carrying that model or attaches the model
 * to the existing entry with the same path. Finally it saves and calls the matching added or
 * updated notifier.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Brimeto.Solvarix.Core.Cloud.Model;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public sealed partial class BrimetoConnectRepository : Interfaces.IRepository
    {
        private async Task CreateCloudModel(string brimetoConnectProjectIdentifier,
            string projectGroupName,
            string brimetoConnectTodoIdentifier,
            string projectName,
            string brimetoConnectFileIdentifier,
            string nameOfLocalCacheFile,
            string brimetoConnectExportFolderIdentifier,
            DateTimeOffset brimetoConnectLastModifiedOnCloud)
        {
            // Any null or empty identifier or name turns the call into a silent no-op: nothing is
            // saved and no notifier runs. The timestamp is not checked.
            if (string.IsNullOrEmpty(brimetoConnectProjectIdentifier) ||
                string.IsNullOrEmpty(projectGroupName) ||
                string.IsNullOrEmpty(brimetoConnectTodoIdentifier) ||
                string.IsNullOrEmpty(projectName) ||
                string.IsNullOrEmpty(brimetoConnectFileIdentifier) ||
                string.IsNullOrEmpty(nameOfLocalCacheFile) ||
                string.IsNullOrEmpty(brimetoConnectExportFolderIdentifier))
            {
                return;
            }

            // This combined path is the lookup key: a cache file a.pdt becomes MySolvarixDir
            // joined with a.pdt. Matching below is by string equality, so a path spelled
            // differently yields a new entry rather than an update.
            var localFileName = Path.Combine(this.folderProvider.MySolvarixDir, nameOfLocalCacheFile);

            await using var context = await ProjectCacheContext.GetProjectCacheAsync();
            var findPenWithProjectIdentifier = context.SolvarixProjectModels.Include(p => p.SolvarixProjectLocalModel).Include(p => p.SolvarixProjectCloudModel).FirstOrDefault(p =>
                string.Equals(p.PdtFilePath, localFileName));

            var brimetoConnectCloudModel = new BrimetoConnectSolvarixProjectCloudModel
            {
                LastModifiedOnCloud = brimetoConnectLastModifiedOnCloud,
                BrimetoConnectProjectIdentifier = brimetoConnectProjectIdentifier,
                ProjectGroupName = projectGroupName,
                BrimetoConnectTodoIdentifier = brimetoConnectTodoIdentifier,
                BrimetoConnectFileIdentifier = brimetoConnectFileIdentifier,
                BrimetoConnectExportFolderIdentifier = brimetoConnectExportFolderIdentifier
            };
            // A new entry gets only the name, path and cloud model; its local model is left unset.
            if (findPenWithProjectIdentifier == null)
            {
                var cloudModel = new SolvarixProjectModel
                {
                    Name = projectName,
                    PdtFilePath = localFileName,
                    SolvarixProjectCloudModel = brimetoConnectCloudModel
                };
                await context.SolvarixProjectModels.AddAsync(cloudModel);
                await context.SaveChangesAsync("[CreateCloudModel] add object", "all");
                // The notifier runs only after the save has completed.
                this.OnSolvarixProjectAdded(cloudModel);
            }
            else
            {
                // Replaces the whole cloud model, so earlier cloud values are discarded rather
                // than merged.
                findPenWithProjectIdentifier.SolvarixProjectCloudModel = brimetoConnectCloudModel;
                await context.SaveChangesAsync("[CreateCloudModel] update object", nameof(findPenWithProjectIdentifier.SolvarixProjectCloudModel));
                this.OnSolvarixProjectUpdated(findPenWithProjectIdentifier);
            }
        }
    }
}
