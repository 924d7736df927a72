/*
 * Reconciles the local project cache with the cloud's project list, pairing rows by PdtFilePath.
 * Remote projects missing locally are inserted, local rows lacking cloud metadata get it attached,
 * and rows whose LastModifiedOnCloud differs take the cloud values. A second pass drops cloud
 * metadata, or whole rows, for projects the cloud no longer lists. Each change is saved at once
 * and then announced through the added, updated or removed events. A small login wrapper sits
 * alongside.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;
using global::Xamarin.Essentials;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public partial class BrimetoMapsRepository : IRepository
    {
        #region Objects sync
        public async Task<bool> SyncNowObjects(CancellationToken cancellationToken)
        {
            // Without internet access nothing is fetched or written, and false tells the caller no
            // sync took place.
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                return false;
            }
            List<SolvarixProjectModel> remoteProjects;
            // A client signed in to one region lists that region's projects, else every region
            // is listed; both paths must yield projects matched by PdtFilePath.
            if (!string.IsNullOrEmpty(ConnectMaps.LocationId))
            {
                remoteProjects = await GetCloudProjectsAsync(ConnectMaps.LocationId, cancellationToken);
            }
            else
            {
                remoteProjects = await RetrieveAllRemoteMapsProjects(cancellationToken);
            }
            // A null list is read as a failed fetch, so neither loop runs on it.
            if (remoteProjects == null || cancellationToken.IsCancellationRequested)
            {
                return false;
            }


			// The context is disposed asynchronously when the block is left, including at each
			// early return.
			await using (var db = await ProjectCacheContext.GetProjectCacheAsync())
			{
				if (cancellationToken.IsCancellationRequested)
				{
					return false;
				}

				// This is only a query. Each FirstOrDefaultAsync and the later foreach run it
				// against the database, so rows saved in the first loop are visible to the second.
				var localProjects = db
										.SolvarixProjectModels
										.Include(p => p.SolvarixProjectCloudModel)
										.Include(p => p.SolvarixProjectLocalModel);
				if (cancellationToken.IsCancellationRequested)
				{
					return false;
				}

				foreach (var remoteProject in remoteProjects)
				{
					if (cancellationToken.IsCancellationRequested)
					{
						return false;
					}

					// Paths are compared as exact strings. If two remote entries share a path, the
					// first is inserted and the second finds that row and takes the timestamp
					// path.
					var localProject = await localProjects.FirstOrDefaultAsync(p => string.Equals(p.PdtFilePath, remoteProject.PdtFilePath), cancellationToken);
					if (localProject == null)
					{
						// Both the project and its cloud part get fresh keys, so the PdtFilePath
						// match is what links the cache row to the remote record.
						remoteProject.Id = Guid.NewGuid();
						remoteProject.SolvarixProjectCloudModel.Id = Guid.NewGuid();
						await db.SolvarixProjectModels.AddAsync(remoteProject, cancellationToken);
						await db.SaveChangesAsync("[SyncNow] add Object", "all", cancellationToken);
						if (cancellationToken.IsCancellationRequested)
						{
							return false;
						}

						SetDataForAddObj(remoteProject);
						continue;
					}

					// A project known only locally has no cloud part. The remote one is attached
					// and marked Added so it is inserted rather than updated.
					if (localProject.SolvarixProjectCloudModel == null)
					{
						remoteProject.SolvarixProjectCloudModel.Id = Guid.NewGuid();
						localProject.SolvarixProjectCloudModel = remoteProject.SolvarixProjectCloudModel;
						db.Entry(localProject.SolvarixProjectCloudModel).State = EntityState.Added;
						await db.SaveChangesAsync("[SyncNow] update meta data of Object", "SolvarixProjectCloudModel", cancellationToken);
						if (cancellationToken.IsCancellationRequested)
						{
							return false;
						}

						SetDataForUpdateObj(localProject);
						continue;
					}

					// The timestamp is the only change test, so other fields that differ under an
					// equal LastModifiedOnCloud are not copied. Two nulls also count as equal.
					if (Equals(remoteProject.SolvarixProjectCloudModel.LastModifiedOnCloud, localProject.SolvarixProjectCloudModel.LastModifiedOnCloud))
					{
						continue;
					}
					// Copying the local key into the remote model first means SetValues writes the
					// same Id back and the tracked key stays unchanged.
					remoteProject.SolvarixProjectCloudModel.Id = localProject.SolvarixProjectCloudModel.Id;
					db.Entry(localProject.SolvarixProjectCloudModel).CurrentValues.SetValues(remoteProject.SolvarixProjectCloudModel);
					await db.SaveChangesAsync("[SyncNow] update Object", "SolvarixProjectCloudModel", cancellationToken);
					if (cancellationToken.IsCancellationRequested)
					{
						return false;
					}

					SetDataForUpdateObj(localProject);
				}

				foreach (var localProject in localProjects)
				{
					if (cancellationToken.IsCancellationRequested)
					{
						return false;
					}

					// Only rows that came from the cloud are candidates, so projects that exist
					// purely locally are never touched here.
					if (!remoteProjects.Any(p => p.PdtFilePath.Equals(localProject.PdtFilePath)) && 
						localProject.SolvarixProjectCloudModel != null)
					{
						// With no local part nothing would remain, so the whole row goes.
						// Otherwise only the cloud part is removed and the project stays as a
						// local one.
						if (localProject.SolvarixProjectLocalModel == null)
						{
							db.Remove(localProject);
							await db.SaveChangesAsync("[SyncNow] remove Object", "all", cancellationToken);
							if (cancellationToken.IsCancellationRequested)
							{
								return false;
							}

							SetDataForRemoveObj(localProject);
							return false;
						}

						db.Remove(localProject.SolvarixProjectCloudModel);
						await db.SaveChangesAsync("[SyncNow] update Object", "SolvarixProjectCloudModel", cancellationToken);
						if (cancellationToken.IsCancellationRequested)
						{
							return false;
						}

						SetDataForUpdateObj(localProject);
					}
				}
			}
			// True is returned only when both loops complete without cancellation.
			return true;
        }

        /// <summary>
        /// Listeners get the project's Id once its cache row is added, updated or removed.
        /// </summary>
        private void SetDataForAddObj(SolvarixProjectModel solvarixProjectModel)
        {
            SolvarixProjectAddedGuid?.Invoke(this, solvarixProjectModel.Id);
        }

        private void SetDataForUpdateObj(SolvarixProjectModel solvarixProjectModel)
        {
            SolvarixProjectUpdatedGuid?.Invoke(this, solvarixProjectModel.Id);
        }

        private void SetDataForRemoveObj(SolvarixProjectModel solvarixProjectModel)
        {
            SolvarixProjectRemovedGuid?.Invoke(this, solvarixProjectModel.Id);
        }
        #endregion

        #region User actions
        public async Task<LoginResult> DoLoginBrideRo()
        {
            // This source is never cancelled, so the login runs with no way to stop it.
            var cts = new CancellationTokenSource();
			return await LoginAsync(cts.Token);
        }
        #endregion

    }
}
