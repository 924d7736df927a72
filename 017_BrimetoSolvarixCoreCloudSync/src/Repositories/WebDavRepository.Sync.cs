/*
 * Keeps the local project cache in line with the projects listed on the WebDAV server, and uploads
 * single files to that server. SyncNow reads the cloud project models and matches each one to a
 * cached project by PdtFilePath. It then adds the project, attaches a cloud part, or overwrites
 * the existing cloud part, saving and raising an added or updated event after each change. A
 * second pass removes cloud parts whose path is no longer listed. UploadAsync reports progress
 * through a handler on the shared resource and waits until every byte is reported sent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Independentsoft.Webdav;

using Microsoft.EntityFrameworkCore;

using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.CloudServices;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;
using Brimeto.Solvarix.Core.Model.Models;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
	public partial class WebDavRepository : IRepository
	{
		/// <summary>
		/// Returns true only when both passes finish; a cancellation check that fires returns
		/// false, and changes saved before it stay saved because each change is saved on its own.
		/// </summary>
		public async Task<bool> SyncNow(CancellationToken cancellationToken)
		{
			if (cancellationToken.IsCancellationRequested)
			{
				return false;
			}

			// The WebDAV resource and folder are built only when missing, so later syncs reuse
			// them.
			if (this.resource == null
				|| string.IsNullOrEmpty(this.folderPath))
			{
				await EnsureLoggedInAsync(cancellationToken);
			}

			if (cancellationToken.IsCancellationRequested)
			{
				return false;
			}

			await using var projectCacheContext = await ProjectCacheContext.GetProjectCacheAsync();

			// This is a query, not a list, so each lookup and each enumeration below reads the
			// cache again, with the cloud and local parts loaded.
			var mappingProjectModels = projectCacheContext
				.SolvarixProjectModels
				.Include(p => p.SolvarixProjectCloudModel)
				.Include(p => p.SolvarixProjectLocalModel);

			if (cancellationToken.IsCancellationRequested)
			{
				return false;
			}

			var objects = GetCloudProjectModels(cancellationToken);

			foreach (var projectModel in objects)
			{
				if (cancellationToken.IsCancellationRequested)
				{
					return false;
				}

				var mapping = mappingProjectModels.FirstOrDefault(p => string.Equals(p.PdtFilePath, projectModel.PdtFilePath));

				// A cloud project the cache doesn't know is stored whole, with fresh keys for the
				// project and its cloud model.
				if (mapping == null)
				{
					projectModel.Id = Guid.NewGuid();
					projectModel.SolvarixProjectCloudModel.Id = Guid.NewGuid();

					await projectCacheContext.SolvarixProjectModels.AddAsync(projectModel, cancellationToken);

					await projectCacheContext.SaveChangesAsync("[SyncNow] add Object", "all", cancellationToken);

					if (cancellationToken.IsCancellationRequested)
					{
						return false;
					}

					this.OnSolvarixProjectAdded(projectModel);

					continue;
				}

				// For a project known only locally, the incoming cloud model gets a new key and is
				// marked Added, so the save inserts it instead of updating it.
				if (mapping.SolvarixProjectCloudModel == null)
				{
					projectModel.SolvarixProjectCloudModel.Id = Guid.NewGuid();

					mapping.SolvarixProjectCloudModel = projectModel.SolvarixProjectCloudModel;

					projectCacheContext.Entry(mapping.SolvarixProjectCloudModel).State = EntityState.Added;

					await projectCacheContext.SaveChangesAsync("[SyncNow] update meta data of Object", "SolvarixProjectCloudModel", cancellationToken);

					if (cancellationToken.IsCancellationRequested)
					{
						return false;
					}

					this.OnSolvarixProjectUpdated(mapping);

					continue;
				}

				// The incoming cloud model takes over the stored key and project link before its
				// values are copied, so neither column changes.
				projectModel.SolvarixProjectCloudModel.Id = mapping.SolvarixProjectCloudModel.Id;
				projectModel.SolvarixProjectCloudModel.SolvarixProjectModelId = mapping.Id;
				// SetValues copies the incoming scalar values onto the tracked cloud entity, so
				// the save writes only the columns that differ.
				projectCacheContext.Entry(mapping.SolvarixProjectCloudModel!).CurrentValues.SetValues(projectModel.SolvarixProjectCloudModel);

				await projectCacheContext.SaveChangesAsync("[SyncNow] update Object", "SolvarixProjectCloudModel", cancellationToken);

				if (cancellationToken.IsCancellationRequested)
				{
					return false;
				}

				this.OnSolvarixProjectUpdated(mapping);
			}

			// The second pass re-reads the cache, so it also sees projects added above; their
			// paths are in objects, so they are skipped.
			foreach (var mapping in mappingProjectModels)
			{
				if (cancellationToken.IsCancellationRequested)
				{
					return false;
				}

				// Only projects that have a cloud part and whose path is missing from the cloud
				// listing are touched; purely local projects stay.
				if (!objects.Any(p => p.PdtFilePath.Equals(mapping.PdtFilePath)) && mapping.SolvarixProjectCloudModel != null)
				{
					// With no local part, nothing of the project remains, so the whole row is
					// deleted.
					if (mapping.SolvarixProjectLocalModel == null)
					{
						projectCacheContext.Remove(mapping);
						await projectCacheContext.SaveChangesAsync("[SyncNow] remove Object", "all", cancellationToken);

						if (cancellationToken.IsCancellationRequested)
						{
							return false;
						}

						this.OnSolvarixProjectRemoved(mapping);

						// After removing one whole project, the method returns false here without
						// visiting the remaining mappings.
						return false;
					}
					else
					{
						// With a local part, only the cloud part is deleted and the project row
						// stays.
						projectCacheContext.Remove(mapping.SolvarixProjectCloudModel);

						await projectCacheContext.SaveChangesAsync("[SyncNow] update Object", "SolvarixProjectCloudModel", cancellationToken);

						if (cancellationToken.IsCancellationRequested)
						{
							return false;
						}

						this.OnSolvarixProjectUpdated(mapping);
					}
				}
			}

			return true;
		}

		/// <inheritdoc/>
		public async Task<CreationStatus> UploadAsync(
		string fileName,
		string sourcePath,
		Action<double> ApplyProgressSendingValue,
		Action invalidatedToken)
		{
			if (string.IsNullOrEmpty(fileName) || string.IsNullOrEmpty(sourcePath))
			{
				return CreationStatus.FailedInvalidParameter;
			}

			// The file length is read once and used as the progress denominator; for example, 250
			// of 1000 bytes sent gives 25.
			var fileSize = new System.IO.FileInfo(sourcePath).Length;
			var uploaded = false;

			// The progress handler is attached to the shared webdav client for this upload only.
			var progressHandler = new UploadProgressEventHandler(
				(sender, e)
					=>
					{
						if (ApplyProgressSendingValue != null)
						{
							ApplyProgressSendingValue(((double)e.BytesSent / fileSize) * 100);
						}

						// Setting uploaded releases the wait loop below once the reported count
						// reaches the file size.
						if (e.BytesSent >= fileSize)
						{
							uploaded = true;
						}
				});
			this.resource.UploadProgress += progressHandler;

			try
			{
				// Removing the handler in finally, even when UploadFile throws, keeps later
				// uploads on the shared resource from reporting to this caller.
				this.resource.UploadFile(fileName, sourcePath);
			}
			finally
			{
				this.resource.UploadProgress -= progressHandler;
			}

			// Polls every 100 ms until the handler has reported all bytes sent.
			while (!uploaded)
			{
				await Task.Delay(100);
			}

			// The caller's step after a finished upload (recording the project in the cache).
			invalidatedToken?.Invoke();

			this.diagnostics.CommonEvent(
				$"ProjectActivity upload Project using {CloudMode.WebDAV}",
				null);

			return CreationStatus.Successful;
		}
	}
}
