using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Brimeto.Connect.Client;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    /// <summary>
    /// Members the other pieces of the Connect repository read: sign-out, the user CSV folder names,
    /// the project and component downloads they hand on to, and the communication checks.
    /// </summary>
    public sealed partial class BrimetoConnectRepository : IRepository
    {
        const string SOLVARIX_LOCAL_FOLDER_NAME_USER_CSVS = "SolvarixUserCsv";
        const string SOLVARIX_LOCAL_FILE_NAME_USER_CSV = ".csv";

        CancellationTokenSource saveLoginCredentialsCts;
        bool filterByAssignment;
        bool _initialCommunicationChecked;

        /// <summary>
        /// Signs the user out and drops the held client, so the next access builds a fresh one.
        /// </summary>
        async Task<LoginResult> GetLogoutAsyncInternal(BrimetoConnectClient brimetoConnectClient)
        {
            saveLoginCredentialsCts?.Cancel();
            saveLoginCredentialsCts = null;
            await authenticationHandler.Logout();
            client = null;
            return new LoginResult { LoginStatus = LoginStatus.LoginFailed };
        }

        /// <summary>
        /// The project may change the cloud only while the held client's sign-in is valid.
        /// </summary>
        bool TryValidateToken(SolvarixProjectModel solvarixProjectModel)
        {
            if (Client?.IsTokenValid() == true)
                return true;
            diagnostics.LaunchpadDiagnostics($"[BrimetoConnectRepository] no valid sign-in to publish \"{solvarixProjectModel?.Name}\"");
            return false;
        }

        async Task<bool> SafeDownloadAsync(BrimetoConnectClient brimetoConnectClient, CancellationToken cancellationToken)
        {
            try
            {
                return await RunSynchronisation(brimetoConnectClient, cancellationToken);
            }
            catch (Exception ex)
            {
                diagnostics.LaunchpadDiagnostics(ex, "Error occured in SafeDownloadAsync");
                return false;
            }
        }

        /// <summary>
        /// Pulls the project's todos and files, then enters its projects in the cache.
        /// </summary>
        async Task SetCurrentProjectAsync(BrimetoConnectClient brimetoConnectClient, string projectFolderName)
        {
            await Sync(brimetoConnectClient, projectFolderName);
            await PopulateFromStorage(Path.Combine(folderProvider.BrimetoConnectDir, projectFolderName), CancellationToken.None);
        }

        /// <summary>
        /// When the storages hold another number of todos than the cache holds Connect projects, the
        /// project list is synchronized again.
        /// </summary>
        async Task CheckTodoCountAsync()
        {
            if (Client is null)
                return;
            var todoCount = 0;
            foreach (var directory in Directory.GetDirectories(folderProvider.BrimetoConnectDir))
            {
                using var storage = TryGetDatabaseAt(directory);
                todoCount += storage?.Todos.Count() ?? 0;
            }
            await using var context = await ProjectCacheContext.GetProjectCacheAsync();
            var projectCount = context.SolvarixProjectModels.Include(p => p.SolvarixProjectCloudModel).AsEnumerable().Count(p => p.SolvarixProjectCloudModel is BrimetoConnectSolvarixProjectCloudModel);
            if (todoCount != projectCount)
                await SafeDownloadAsync(Client, CancellationToken.None);
        }

        /// <summary>
        /// The cloud change time of the project's todos is carried onto their cached projects.
        /// </summary>
        async Task UpdateBrimetoCloudProjectModelCreateDate(string projectIdentifier)
        {
            using var storage = TryGetBrimetoConnectDatabase(projectIdentifier);
            if (storage is null)
                return;
            await using var context = await ProjectCacheContext.GetProjectCacheAsync();
            var cloudModels = context.SolvarixProjectModels.Include(p => p.SolvarixProjectCloudModel).AsEnumerable()
                .Select(p => p.SolvarixProjectCloudModel as BrimetoConnectSolvarixProjectCloudModel)
                .Where(c => c != null && c.BrimetoConnectProjectIdentifier == projectIdentifier).ToList();
            foreach (var cloudModel in cloudModels)
            {
                var todo = storage.Todos[cloudModel.BrimetoConnectTodoIdentifier];
                if (todo is null)
                    continue;
                cloudModel.LastModifiedOnCloud = todo.Modified;
            }
            await context.SaveChangesAsync("[UpdateBrimetoCloudProjectModelCreateDate] update object", nameof(SolvarixProjectCloudModel));
        }

        /// <summary>
        /// A project file found in a storage is entered in the cache unless a project of that file is
        /// there already.
        /// </summary>
        void AddOrUpdateSolvarixProject(SolvarixProjectModel projectModel)
        {
            using var context = ProjectCacheContext.GetProjectCacheAsync().GetAwaiter().GetResult();
            var cached = context.SolvarixProjectModels.Include(p => p.SolvarixProjectCloudModel).FirstOrDefault(p => p.PdtFilePath == projectModel.PdtFilePath);
            if (cached is null)
            {
                projectModel.Name ??= Path.GetFileNameWithoutExtension(projectModel.PdtFilePath);
                context.SolvarixProjectModels.Add(projectModel);
                context.SaveChangesAsync("[AddOrUpdateSolvarixProject] add object").GetAwaiter().GetResult();
                OnSolvarixProjectAdded(projectModel);
                return;
            }
            if (cached.SolvarixProjectCloudModel is null)
            {
                cached.SolvarixProjectCloudModel = projectModel.SolvarixProjectCloudModel;
                context.SaveChangesAsync("[AddOrUpdateSolvarixProject] update object", nameof(SolvarixProjectCloudModel)).GetAwaiter().GetResult();
                OnSolvarixProjectUpdated(cached);
            }
        }

        /// <summary>
        /// Downloads the files of a root folder of the project whose extension is one of those given.
        /// </summary>
        async Task<List<string>> HandleComponentDirectory(string projectIdentifier, string folderName, string directoryPath, List<string> extensions, Action<string, int, int, double> progress)
        {
            if (Client is null)
                return new List<string>();
            await Sync(Client, projectIdentifier);
            List<string> names;
            using (var storage = TryGetBrimetoConnectDatabase(projectIdentifier))
            {
                var folder = storage?.Files.RootFolder.Children.FirstOrDefault(item => item.Name == folderName && !item.IsDeleted);
                if (folder is null)
                    return new List<string>();
                names = folder.Children.Where(item => !item.IsFolder && !item.IsDeleted && extensions.Contains(Path.GetExtension(item.Name), StringComparer.OrdinalIgnoreCase))
                    .Select(item => item.Name).ToList();
            }
            return await DownloadFilesFromDirectory(projectIdentifier, folderName, names, progress, directoryPath);
        }

        /// <summary>
        /// Downloads one file of the project's template folder; null when it is not there.
        /// </summary>
        async Task<string> DownloadComponent(string projectIdentifier, string fileName, string directoryPath, Action<string, int, int, double> progress)
        {
            if (Client is null)
                return null;
            await Sync(Client, projectIdentifier);
            return await UploadFile("/SolvarixTemplates/" + fileName, projectIdentifier, progress, directoryPath);
        }

        /// <summary>
        /// Copies a downloaded file out of the storage; false when it could not be copied.
        /// </summary>
        bool CopyPdt(string sourceFile, string targetFile)
        {
            try
            {
                File.Copy(sourceFile, targetFile, true);
                return File.Exists(targetFile);
            }
            catch (Exception ex)
            {
                diagnostics.LaunchpadDiagnostics(ex, $"Error copying \"{sourceFile}\"");
                return false;
            }
        }

        async Task<bool> CheckInitialCommunicationAsync(BrimetoConnectClient brimetoConnectClient, CancellationToken cancellationToken)
        {
            try
            {
                await brimetoConnectClient.ReadConfigurationAsync(cancellationToken);
                return true;
            }
            catch (Exception ex)
            {
                diagnostics.LaunchpadDiagnostics(ex, "[BrimetoConnectRepository] no communication with the Connect configuration");
                return false;
            }
        }

        async Task<bool> CheckProjectCommunicationAsync(BrimetoConnectClient brimetoConnectClient, CancellationToken cancellationToken)
        {
            try
            {
                await brimetoConnectClient.GetProjectsAsync(cancellationToken);
                return true;
            }
            catch (Exception ex)
            {
                diagnostics.LaunchpadDiagnostics(ex, "[BrimetoConnectRepository] no communication with the Connect projects");
                return false;
            }
        }

        /// <summary>
        /// Lists the files of the first project the user sees; true when there is no project.
        /// </summary>
        async Task<bool> CheckFileCommunicationAsync(BrimetoConnectClient brimetoConnectClient, CancellationToken cancellationToken)
        {
            try
            {
                var project = (await brimetoConnectClient.GetProjectsAsync(cancellationToken)).FirstOrDefault(p => !p.IsDeleted);
                if (project is null)
                    return true;
                var projectClient = await brimetoConnectClient.GetProjectClientAsync(project, cancellationToken);
                await projectClient.Files.ListAsync(cancellationToken);
                return true;
            }
            catch (Exception ex)
            {
                diagnostics.LaunchpadDiagnostics(ex, "[BrimetoConnectRepository] no communication with the Connect files");
                return false;
            }
        }
    }

    /// <summary>
    /// Names of the project files kept in Connect.
    /// </summary>
    internal static class SolvarixProjectUtil
    {
        public const string SolvarixProjectSuffix = ".pdt";
    }
}
