using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Brimeto.Connect.Client;
using Brimeto.Connect.Data;
using Brimeto.Connect.Data.Models;
using Brimeto.Connect.Data.Sync;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Processor;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.TypesAndEnums;
using MessagingCenter = Xamarin.Forms.MessagingCenter;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
	public sealed partial class BrimetoConnectRepository: IRepository
	{
		public async Task<UploadStatus> SaveSolvarixProjectModel(SolvarixProjectModel data, Action<double> progress, bool sendDataSavedEvent)
		{
			if (data == null)
			{
				diagnostics.CommonDiagnostics("Failed to SaveSolvarixProjectModel, because no data is available.");
				return UploadStatus.UploadFailedNoData;
			}

			await using var dbContext = await ProjectCacheContext.GetProjectCacheAsync();
			// The lookup matches on exact, case-sensitive path equality, so a path differing only
			// in casing counts as no local data.
			var                           solvarixProjectModel = await dbContext.SolvarixProjectModels.Include(p => p.SolvarixProjectCloudModel).FirstOrDefaultAsync(p => string.Equals(p.PdtFilePath, data.PdtFilePath));

			// The `as` cast yields null for any other cloud model subtype, so such projects fail
			// here with UploadFailedNoData.
			var solvarixProjectCloudModel = solvarixProjectModel?.SolvarixProjectCloudModel as BrimetoConnectSolvarixProjectCloudModel;
			if (solvarixProjectCloudModel == null)
			{
				diagnostics.CommonDiagnostics("Failed to SaveSolvarixProjectModel, because no local data found.");
				return UploadStatus.UploadFailedNoData;
			}

			var storage = TryGetBrimetoConnectDatabase(solvarixProjectCloudModel.BrimetoConnectProjectIdentifier);
			var todo    = storage?.Todos[solvarixProjectCloudModel.BrimetoConnectTodoIdentifier];
			var file    = storage?.Files[solvarixProjectCloudModel.BrimetoConnectFileIdentifier];
			var project = storage?.Project.Get();
			if (project == null || project.IsDeleted || file == null || todo == null)
			{
				diagnostics.CommonDiagnostics("Failed to SaveSolvarixProjectModel, because no local Brimeto Connect data found.");
				return UploadStatus.UploadFailedNoData;
			}

			if (Client == null)
			{
				diagnostics.CommonDiagnostics("Failed to SaveSolvarixProjectModel, because no Brimeto Connect Client is available.");
				return UploadStatus.UploadFailedNoConnection;
			}

			SyncClient? syncClient = null;
			try
			{
				var projectClient = await Client.GetProjectClientAsync(new Brimeto.Connect.Client.Models.Project() { Identifier = project.Identifier, Location = project.Location });
				syncClient = SyncClient.Create(projectClient);
			}
			catch (Exception e)
			{
				diagnostics.LaunchpadDiagnostics(e, "Error creating SyncClient in SaveSolvarixProjectModel");
				return UploadStatus.UploadFailedNoConnection;
			}

			if (solvarixProjectModel != null && File.Exists(solvarixProjectModel.PdtFilePath))
			{
				bool success;
				try
				{
					await file.UpdateFileAsync(solvarixProjectModel.PdtFilePath);
					success = true;
				}
				catch (Exception e)
				{
					diagnostics.LaunchpadDiagnostics(e, "Error updating file in SaveSolvarixProjectModel; Retrying...");
					success = false;
				}

				// The local update is tried exactly twice; a second failure aborts with
				// UploadFailedFile before anything is pushed.
				if (!success)
				{
					try
					{
						await file.UpdateFileAsync(solvarixProjectModel.PdtFilePath);
						diagnostics.LaunchpadDiagnostics("Updating file UpdateFileAsync: pdt successful");
					}
					catch (Exception e)
					{
						diagnostics.LaunchpadDiagnostics(e, "Error updating file again in SaveSolvarixProjectModel; Aborting...");
						return UploadStatus.UploadFailedFile;
					}
				}
				
				// The push runs only after the local file update has succeeded, so the remote
				// receives the current file contents.
				try
				{
					await file.PushAsync(syncClient, progress);
				}
				catch (Exception e)
				{
					diagnostics.LaunchpadDiagnostics(e, "Error updating file in SaveSolvarixProjectModel;");
					return UploadStatus.UploadFailedFile;
				}
			}

			try
			{
				// The status is stored as the enum's name string and is set whether or not a file
				// was pushed.
				todo.Status = TodoStatus.RESOLVED.ToString();
				storage.Todos.Update(todo);
				await storage.Todos.PushAsync(syncClient);
			}
			catch (Exception e)
			{
				diagnostics.LaunchpadDiagnostics(e, "Error updating todo in SaveSolvarixProjectModel");
				return UploadStatus.UploadFailedTodo;
			}

			// The record is fetched again after the remote pushes, and the null check guards the
			// write below.
			solvarixProjectModel = await dbContext.SolvarixProjectModels.Include(p => p.SolvarixProjectCloudModel).FirstOrDefaultAsync(p => string.Equals(p.PdtFilePath, data.PdtFilePath));
			if (solvarixProjectModel?.SolvarixProjectCloudModel == null)
			{
				diagnostics.CommonDiagnostics("Failed to SaveSolvarixProjectModel, because no local data found.");
				return UploadStatus.UploadFailedNoData;
			}
			solvarixProjectModel.SolvarixProjectCloudModel.LastModifiedOnCloud = DateTimeOffset.Now;
			await dbContext.SaveChangesAsync("[" + nameof(SaveSolvarixProjectModel) + "] update object", nameof(SolvarixProjectCloudModel));
			if (sendDataSavedEvent)
			{
				// The message is sent on the thread pool and not awaited, so this method can
				// return before listeners run; exceptions raised there are logged rather than
				// reaching the caller.
				Task.Run(() =>
				   {
					   try
					   {
						   MessagingCenter.Send(solvarixProjectModel, "UpdateSavedData");
					   }
					   catch (Exception e)
					   {
						   diagnostics.LaunchpadDiagnostics(e);
					   }
				   });
			}

			diagnostics.CommonEvent("UploadProjectToConnect");

			// This runs after the local save, so handlers see the updated LastModifiedOnCloud.
			OnSolvarixProjectUpdated(solvarixProjectModel);
			return UploadStatus.UploadSuccessful;
		}
	}
}
