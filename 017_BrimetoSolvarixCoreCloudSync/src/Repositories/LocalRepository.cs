using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Model.Export;
using Brimeto.Solvarix.Core.Cloud.Sync.CloudServices;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;
using Brimeto.Solvarix.Core.Utils.Enums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Storage.Core.Model.Info;
using Brimeto.Solvarix.Storage.Pdt11;
using Brimeto.Solvarix.Storage.Pdt11.InfoXmlWorker;
using Brimeto.Solvarix.Storage.Pdt11.Types;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    /// <summary>
    /// The projects on the device: the .pdt files in MySolvarixDir, kept in the project cache
    /// with their local record. Cloud-only members have nothing to do here.
    /// </summary>
    public class LocalRepository : IRepository
    {
        private const string PdtExtension = ".pdt";

        public event EventHandler<Guid> SolvarixProjectAddedGuid;
        public event EventHandler<Guid> SolvarixProjectRemovedGuid;
        public event EventHandler<Guid> SolvarixProjectUpdatedGuid;

        private static string MySolvarixDir => DependencyManager.Get<IFolderProvider.IFolderProvider>().MySolvarixDir;

        public async Task<LoginResult> LoginAsync(CancellationToken cancellationToken)
        {
            await Task.Delay(0);
            return new LoginResult { LoginStatus = LoginStatus.LoginSuccessful };
        }

        public Task<LoginResult> VerifyLogin(CloudLoginModel cloudLoginModel)
        {
            return LoginAsync(CancellationToken.None);
        }

        /// <summary>
        /// Adds the .pdt files of MySolvarixDir that the cache does not know yet, takes the save time
        /// of those it knows when it is later than their local record's, and drops the
        /// local record of projects whose file is gone (the project itself when it has no cloud
        /// record either).
        /// </summary>
        public async Task<bool> SyncNow(CancellationToken cancellationToken)
        {
            var files = Directory.Exists(MySolvarixDir)
                ? Directory.GetFiles(MySolvarixDir, "*" + PdtExtension).Select(Path.GetFullPath).ToList()
                : new List<string>();

            await using var context = await ProjectCacheContext.GetProjectCacheAsync();
            var projects = await context.SolvarixProjectModels
                .Include(p => p.SolvarixProjectLocalModel)
                .Include(p => p.SolvarixProjectCloudModel)
                .ToListAsync(cancellationToken);

            var added = new List<Guid>();
            var removed = new List<Guid>();
            var updated = new List<Guid>();
            foreach (var file in files)
            {
                var known = projects.FirstOrDefault(p => !string.IsNullOrEmpty(p.PdtFilePath) && Path.GetFullPath(p.PdtFilePath) == file);
                if (known != null)
                {
                    // Each save writes its time into the project's info: a later one is the device's change.
                    var saved = ProjectInfo(file)?.LastModified;
                    if (saved > known.SolvarixProjectLocalModel?.LastModifiedOnDevice)
                    {
                        known.SolvarixProjectLocalModel.LastModifiedOnDevice = saved;
                        updated.Add(known.Id);
                    }
                    continue;
                }
                var project = new SolvarixProjectModel
                {
                    Id = Guid.NewGuid(),
                    Name = Path.GetFileNameWithoutExtension(file),
                    PdtFilePath = file,
                    SolvarixProjectLocalModel = CreateLocalModel(file)
                };
                await context.SolvarixProjectModels.AddAsync(project, cancellationToken);
                added.Add(project.Id);
            }
            foreach (var project in projects.Where(p => p.SolvarixProjectLocalModel != null))
            {
                if (!string.IsNullOrEmpty(project.PdtFilePath) && File.Exists(project.PdtFilePath))
                {
                    continue;
                }
                if (project.SolvarixProjectCloudModel == null)
                {
                    context.SolvarixProjectModels.Remove(project);
                    removed.Add(project.Id);
                }
                else
                {
                    context.Remove(project.SolvarixProjectLocalModel);
                    project.SolvarixProjectLocalModel = null;
                    updated.Add(project.Id);
                }
            }
            await context.SaveChangesAsync("[LocalRepository.SyncNow] add and remove Object", "all", cancellationToken);

            added.ForEach(id => SolvarixProjectAddedGuid?.Invoke(this, id));
            removed.ForEach(id => SolvarixProjectRemovedGuid?.Invoke(this, id));
            updated.ForEach(id => SolvarixProjectUpdatedGuid?.Invoke(this, id));
            return true;
        }

        public async Task Logout()
        {
            await Task.Delay(0);
        }

        public void CleanUpCache()
        {
        }

        public void Destroy()
        {
        }

        /// <summary>
        /// Puts the project into the cache with its local record.
        /// </summary>
        public async Task<CreationStatus> CreateSolvarixProjectModel(SolvarixProjectModel solvarixProjectModel, Action<double> progressChanged, bool createReport, UploadOptionModel uploadOptionModel = null)
        {
            if (solvarixProjectModel == null || string.IsNullOrEmpty(solvarixProjectModel.PdtFilePath))
            {
                return CreationStatus.FailedInvalidParameter;
            }

            await using var context = await ProjectCacheContext.GetProjectCacheAsync();
            var existing = await context.SolvarixProjectModels
                .Include(p => p.SolvarixProjectLocalModel)
                .FirstOrDefaultAsync(p => p.Id == solvarixProjectModel.Id || p.PdtFilePath == solvarixProjectModel.PdtFilePath);
            if (existing != null)
            {
                // The caller goes on with the listed project (one made again under its name too).
                solvarixProjectModel.Id = existing.Id;
                if (existing.SolvarixProjectLocalModel != null)
                {
                    // The listed project itself (its upload from the device) is left as it is.
                    if (solvarixProjectModel.SolvarixProjectCloudModel == null && solvarixProjectModel.SolvarixProjectLocalModel != null)
                    {
                        return CreationStatus.FailedSolvarixProjectAlreadyExists;
                    }
                    // A download over the device's own copy, or a project made again under its name: its record is
                    // brought up to the file that replaced it.
                    var replaced = CreateLocalModel(solvarixProjectModel.PdtFilePath, solvarixProjectModel.SolvarixProjectCloudModel);
                    replaced.Id = existing.SolvarixProjectLocalModel.Id;
                    replaced.SolvarixProjectModelId = existing.Id;
                    context.Entry(existing.SolvarixProjectLocalModel).CurrentValues.SetValues(replaced);
                    await context.SaveChangesAsync("[LocalRepository.CreateSolvarixProjectModel] update Object", nameof(SolvarixProjectLocalModel));
                    solvarixProjectModel.SolvarixProjectLocalModel = replaced;
                    SolvarixProjectUpdatedGuid?.Invoke(this, existing.Id);
                    return CreationStatus.Successful;
                }
                // A cloud project that has been downloaded gets its local record.
                existing.PdtFilePath = solvarixProjectModel.PdtFilePath;
                existing.SolvarixProjectLocalModel = solvarixProjectModel.SolvarixProjectLocalModel ?? CreateLocalModel(solvarixProjectModel.PdtFilePath, solvarixProjectModel.SolvarixProjectCloudModel);
                existing.SolvarixProjectLocalModel.SolvarixProjectModelId = existing.Id;
                // The record carries its key already, so it is marked new to be inserted.
                context.Entry(existing.SolvarixProjectLocalModel).State = EntityState.Added;
                await context.SaveChangesAsync("[LocalRepository.CreateSolvarixProjectModel] update Object", nameof(SolvarixProjectLocalModel));
                SolvarixProjectUpdatedGuid?.Invoke(this, existing.Id);
                return CreationStatus.Successful;
            }

            if (solvarixProjectModel.Id == Guid.Empty)
            {
                solvarixProjectModel.Id = Guid.NewGuid();
            }
            if (string.IsNullOrEmpty(solvarixProjectModel.Name))
            {
                solvarixProjectModel.Name = Path.GetFileNameWithoutExtension(solvarixProjectModel.PdtFilePath);
            }
            solvarixProjectModel.SolvarixProjectLocalModel ??= CreateLocalModel(solvarixProjectModel.PdtFilePath);
            await context.SolvarixProjectModels.AddAsync(solvarixProjectModel);
            await context.SaveChangesAsync("[LocalRepository.CreateSolvarixProjectModel] add Object", "all");
            SolvarixProjectAddedGuid?.Invoke(this, solvarixProjectModel.Id);
            return CreationStatus.Successful;
        }

        /// <summary>
        /// Writes the changed name, file path and local record (comment, tags, image) into the cache,
        /// and the comment and tags into the project's info in its .pdt.
        /// </summary>
        public async Task<UploadStatus> SaveSolvarixProjectModel(SolvarixProjectModel solvarixProjectModel, Action<double> progressChanged, bool createReport)
        {
            if (solvarixProjectModel?.SolvarixProjectLocalModel == null)
            {
                return UploadStatus.UploadFailedNoData;
            }

            await using var context = await ProjectCacheContext.GetProjectCacheAsync();
            var cached = await context.SolvarixProjectModels
                .Include(p => p.SolvarixProjectLocalModel)
                .FirstOrDefaultAsync(p => p.Id == solvarixProjectModel.Id);
            if (cached == null)
            {
                return UploadStatus.UploadFailedNoData;
            }

            var localModel = solvarixProjectModel.SolvarixProjectLocalModel;
            // An edit of the comment or tags is a change on the device; a save without one follows an upload,
            // after which the device holds the server's copy, of the cloud record's time.
            var edited = cached.SolvarixProjectLocalModel == null || localModel.Comment != cached.SolvarixProjectLocalModel.Comment
                || localModel.Tags != cached.SolvarixProjectLocalModel.Tags;
            localModel.LastModifiedOnDevice = edited ? DateTimeOffset.Now
                : solvarixProjectModel.SolvarixProjectCloudModel?.LastModifiedOnCloud ?? localModel.LastModifiedOnDevice;
            cached.Name = solvarixProjectModel.Name;
            cached.PdtFilePath = solvarixProjectModel.PdtFilePath;
            if (cached.SolvarixProjectLocalModel == null)
            {
                localModel.SolvarixProjectModelId = cached.Id;
                cached.SolvarixProjectLocalModel = localModel;
                context.Entry(localModel).State = EntityState.Added;
            }
            else
            {
                localModel.Id = cached.SolvarixProjectLocalModel.Id;
                localModel.SolvarixProjectModelId = cached.Id;
                context.Entry(cached.SolvarixProjectLocalModel).CurrentValues.SetValues(localModel);
            }
            await context.SaveChangesAsync("[LocalRepository.SaveSolvarixProjectModel] update Object", nameof(SolvarixProjectLocalModel));
            ProjectInfo(cached.PdtFilePath, localModel);
            SolvarixProjectUpdatedGuid?.Invoke(this, cached.Id);
            return UploadStatus.UploadSuccessful;
        }

        /// <summary>
        /// Deletes the project's .pdt file, the files beside it named after it (its parts, journal
        /// and template copy) and its local record; a project without a cloud record leaves the
        /// cache.
        /// </summary>
        public async Task DeleteSolvarixProjectModel(SolvarixProjectModel oldSolvarixProjectModel)
        {
            if (oldSolvarixProjectModel == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(oldSolvarixProjectModel.PdtFilePath))
            {
                var basePath = Path.ChangeExtension(oldSolvarixProjectModel.PdtFilePath, null);
                foreach (var file in SolvarixConversion.SurveyFileExtensionList(true).Union(TemplateDataExtension.LocalTemplateFileExtension)
                    .Append(ProjectDataExtension.Rec).Append(PdtExtension).Select(extension => basePath + extension).Where(File.Exists))
                {
                    File.Delete(file);
                }
            }

            await using var context = await ProjectCacheContext.GetProjectCacheAsync();
            var cached = await context.SolvarixProjectModels
                .Include(p => p.SolvarixProjectLocalModel)
                .Include(p => p.SolvarixProjectCloudModel)
                .FirstOrDefaultAsync(p => p.Id == oldSolvarixProjectModel.Id);
            if (cached == null)
            {
                return;
            }
            if (cached.SolvarixProjectCloudModel == null)
            {
                context.SolvarixProjectModels.Remove(cached);
                await context.SaveChangesAsync("[LocalRepository.DeleteSolvarixProjectModel] remove Object", "all");
                SolvarixProjectRemovedGuid?.Invoke(this, cached.Id);
                return;
            }
            if (cached.SolvarixProjectLocalModel != null)
            {
                context.Remove(cached.SolvarixProjectLocalModel);
                cached.SolvarixProjectLocalModel = null;
            }
            await context.SaveChangesAsync("[LocalRepository.DeleteSolvarixProjectModel] update Object", nameof(SolvarixProjectLocalModel));
            SolvarixProjectUpdatedGuid?.Invoke(this, cached.Id);
        }

        public async Task<List<UploadOptionModel>> GetUploadOptionModelList()
        {
            await Task.Delay(0);
            return new List<UploadOptionModel>();
        }

        /// <summary>
        /// A local project is already on the device.
        /// </summary>
        public async Task<SolvarixProjectModel> DownloadPdtFile(SolvarixProjectModel solvarixProjectModel, Action<double> progressCallback)
        {
            await Task.Delay(0);
            return solvarixProjectModel;
        }

        // Templates, coordinate systems, files and the Brimeto Connect options come from a cloud
        // service only.
        public async Task<bool> DownloadTemplateFiles(UploadOptionModel optionModel, Action<DialogType, string, int, int, double> progressCallback)
        {
            await Task.Delay(0);
            return false;
        }

        public async Task<bool> DownloadUserCoordinateSystemFiles(UploadOptionModel optionModel, Action<DialogType, string, int, int, double> progressCallback)
        {
            await Task.Delay(0);
            return false;
        }

        public async Task DownloadFile(SolvarixProjectModel solvarixProjectModel, string fileId, string outputFile, Action<double> progressCallback)
        {
            await Task.Delay(0);
        }

        public async Task<List<BrimetoConnectServerLocationOptionModel>> GetBrimetoConnectRegions()
        {
            await Task.Delay(0);
            return null;
        }

        public async Task<List<BrimetoConnectLicenseOptionModel>> GetBrimetoConnectLicenses()
        {
            await Task.Delay(0);
            return null;
        }

        public async Task<bool> CreateBrimetoConnectProject(BrimetoConnectServerLocationOptionModel brimetoConnectServerLocationOptionModel, BrimetoConnectLicenseOptionModel brimetoConnectLicenseOptionModel)
        {
            await Task.Delay(0);
            return false;
        }

        public async Task<List<ExportFileType>> GetUserCsvFileTypes(SolvarixProjectModel solvarixProjectModel, Action<double> progressCallback)
        {
            await Task.Delay(0);
            return null;
        }

        /// <summary>
        /// The local record of a project file, dated by the file, or by the server copy a
        /// downloaded file was taken from (cloudModel), so that device and server are in step.
        /// </summary>
        private static SolvarixProjectLocalModel CreateLocalModel(string pdtFilePath, SolvarixProjectCloudModel cloudModel = null)
        {
            var info = ProjectInfo(pdtFilePath);
            return new SolvarixProjectLocalModel
            {
                Id = Guid.NewGuid(),
                Comment = info?.Description,
                Tags = info?.Tags,
                CreationDate = cloudModel?.LastModifiedOnCloud ?? (File.Exists(pdtFilePath) ? new DateTimeOffset(File.GetCreationTime(pdtFilePath)) : DateTimeOffset.Now),
                LastModifiedOnDevice = cloudModel?.LastModifiedOnCloud ?? (File.Exists(pdtFilePath) ? new DateTimeOffset(File.GetLastWriteTime(pdtFilePath)) : (DateTimeOffset?)null)
            };
        }

        /// <summary>
        /// The project's info (_INFO.xml) as its .pdt holds it, null without one; given an edited
        /// local record whose comment or tags differ, they are written into it and packed back.
        /// </summary>
        private static ProjectInfoModel ProjectInfo(string pdtFilePath, SolvarixProjectLocalModel edited = null)
        {
            if (!File.Exists(pdtFilePath))
            {
                return null;
            }
            var diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            var unpacked = Directory.CreateDirectory(Path.Combine(DependencyManager.Get<IFolderProvider.IFolderProvider>().TempPath, Guid.NewGuid().ToString())).FullName;
            try
            {
                var oneFile = new OneFile(diagnostics);
                var files = oneFile.One2Many(pdtFilePath, SolvarixConversion.SurveyFileExtensionList(true), unpacked) ?? new List<string>();
                var infoFile = new InfoXmlFileWorker(diagnostics, files.FirstOrDefault(f => f.EndsWith(ProjectDataExtension.InfoXml)));
                infoFile.ReadProjectInfoModel(out var info);
                if (info != null && edited != null && (info.Description != (edited.Comment ?? string.Empty) || info.Tags != (edited.Tags ?? string.Empty)))
                {
                    info.Description = edited.Comment;
                    info.Tags = edited.Tags;
                    infoFile.WriteProjectInfoModel(info);
                    oneFile.Many2One(pdtFilePath, files, false);
                }
                return info;
            }
            finally
            {
                Directory.Delete(unpacked, true);
            }
        }
    }
}
