using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Brimeto.Connect.Client;
using Brimeto.Connect.Client.Models;
using Brimeto.Connect.Data;
using Brimeto.Connect.Data.Models;
using Brimeto.Connect.Data.Sync;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.TypesAndEnums;

// ReSharper disable once CheckNamespace

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
	public sealed partial class BrimetoConnectRepository : IRepository
	{
		/// <summary>
		/// Returns without change when any argument is null; cloudProject and cloudTodo are
		/// otherwise not read here.
		/// </summary>
		public async Task RemoveCloudModel(Brimeto.Connect.Data.Models.Project cloudProject, Todo cloudTodo, LocalFile localFile)
		{
			if (cloudProject == null || cloudTodo == null || localFile == null)
			{
				return;
			}

			string pdtPath = Path.Combine(this.folderProvider.MySolvarixDir, localFile.Name);
			ProjectCacheContext context = await ProjectCacheContext.GetProjectCacheAsync();

			SolvarixProjectModel hasExisted = null;

			try
			{
				// Matches on the full path under MySolvarixDir, so an entry stored with a different
				// path form will not be found.
				hasExisted = context.SolvarixProjectModels.Include(p => p.SolvarixProjectLocalModel).Include(p => p.SolvarixProjectCloudModel)
					.FirstOrDefault(p => string.Equals(p.PdtFilePath, pdtPath));

				// Nothing is removed when no record matches the path or the match has no cloud
				// half.
				if (hasExisted?.SolvarixProjectCloudModel == null)
				{
					return;
				}

				// Without a local half the record would be empty once the cloud half goes, so the
				// whole record is deleted and reported as removed rather than updated.
				if (hasExisted.SolvarixProjectLocalModel == null)
				{
					context.Remove<SolvarixProjectModel>(hasExisted);
					await context.SaveChangesAsync("[RemoveCloudModel] remove object", "all");
					this.OnSolvarixProjectRemoved(hasExisted);
					
					return;
				}

				context.Remove<SolvarixProjectCloudModel>(hasExisted.SolvarixProjectCloudModel);
				await context.SaveChangesAsync("[RemoveCloudModel] update object", "SolvarixProjectCloudModel");
				this.OnSolvarixProjectUpdated(hasExisted);
			}
			finally
			{
				// Runs on every exit from the try, including both early returns, so the context is
				// always released.
				if (context != null)
				{
					await context.DisposeAsync();
				}
			}
		}

		public async Task<bool> RetrieveNewRemoteProjects(BrimetoConnectClient brimetoConnectClient, CancellationToken cancellationToken)
		{
			try
			{
				foreach (Brimeto.Connect.Client.Models.Project cloudPjt in await brimetoConnectClient.GetProjectsAsync(cancellationToken))
				{
					if (cancellationToken.IsCancellationRequested)
					{
						return false;
					}

					string pjtPath = Path.Combine(this.folderProvider.BrimetoConnectDir, cloudPjt.Identifier);

					// Existing storage means the project was fetched before, so repeated calls
					// only pull projects that are new.
					if (Brimeto.Connect.Data.Storage.Exists(pjtPath))
					{
						continue;
					}

					IStorage storage = await this.CreateStorageAsync(cloudPjt, brimetoConnectClient);
					if (cancellationToken.IsCancellationRequested)
					{
						return false;
					}

					try
					{
						IProjectClient projectClient = await brimetoConnectClient.GetProjectClientAsync(cloudPjt, cancellationToken);
						if (cancellationToken.IsCancellationRequested)
						{
							return false;
						}

						SyncClient syncClient = SyncClient.Create(projectClient);
						if (cancellationToken.IsCancellationRequested)
						{
							return false;
						}

						await storage.Todos.PullAsync(syncClient, cancellationToken: cancellationToken);
						await storage.Files.PullAsync(syncClient, cancellationToken: cancellationToken);
					}
					catch (Exception exp)
					{
						// A failure while creating the client or pulling is logged and skips only
						// this project; the loop goes on with the next.
						this.diagnostics.LaunchpadDiagnostics(exp, "Error occured in RetrieveNewRemoteProjects");
						continue;
					}

					// Checked before PopulateFromStorage so a cancelled pull does not register a
					// project locally.
					if (cancellationToken.IsCancellationRequested)
					{
						return false;
					}

					await this.PopulateFromStorage(pjtPath, cancellationToken);
				}
			}
			catch (Exception exp)
			{
				// Failures outside the per-project block, such as listing the projects, end the
				// run with false.
				this.diagnostics.CommonDiagnostics(exp, "", DiagnosticsLevel.External);

				return false;
			}

			// True means the whole list was walked without cancellation, even if some projects
			// were skipped after errors.
			return true;
		}
	}
}
