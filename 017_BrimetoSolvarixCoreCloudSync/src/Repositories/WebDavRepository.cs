/*
 * Keeps Solvarix projects in step with a WebDAV folder. It lists that folder into project models,
 * deletes remote files, and uploads a project before recording its new cloud record. Every remote
 * call goes through CurrentResource. While the resource or folder path is unset, it starts a
 * background login and returns whatever is set, so callers use ?. and an unset resource gives an
 * empty listing or a skipped delete. Remote addresses map flat into the local Solvarix folder.
 * Failures raise a red alert, are logged, and are rethrown as a translated SolvarixException, and
 * all logging goes through CloudWriteLogMethod in chunks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Independentsoft.Webdav;
using Brimeto.Connect.Client;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.CloudServices;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IFolderProvider;
using SolvarixException = Brimeto.Solvarix.Core.Cloud.Exceptions.SolvarixException;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public partial class WebDavRepository : IRepository
    {
        private readonly IDiagnostics.IDiagnostics diagnostics;
        private readonly IAuthenticationHandler authenticationHandler;
        private readonly IFolderProvider.IFolderProvider folderProvider;
        private readonly INotificationManager notificationManager;
        private readonly ITranslationManager translationManager;
        /// <summary>
        /// These static texts are translated once, when the type is first used, so a later change
        /// of language does not reach them.
        /// </summary>
        private static readonly string millimetersPerMeterText = "xp_bt_using_millimeters_per_meter".Translate();
        private static readonly string consistencyUploadFailedText = "xp_bt_consistency_check_android_upload_unsuccessful".Translate();
        private static readonly string consistencyUploadSucceededText = "xp_bt_consistency_check_android_upload_successful".Translate();
        /// <summary>
        /// These two properties are the only ones asked for in each listing, and
        /// GetCloudProjectModels reads exactly these two.
        /// </summary>
        private readonly List<PropertyName> requestedProperties = new List<PropertyName>()
        {
            DavProperty.CreationDate,
            DavProperty.GetLastModified
        };
        /// <summary>
        /// The remote folder that is listed and also stripped from each address; null or empty
        /// counts as not logged in, just as a null resource does.
        /// </summary>
        private string folderPath;
        private Resource resource;

        private EventHandler<Guid> projectAddedHandler;
        private EventHandler<Guid> projectRemovedHandler;
        private EventHandler<Guid> projectUpdatedHandler;

        /// <summary>
        /// The getter never waits: it starts the login and returns at once. So the first callers
        /// after construction, Destroy or Logout get null, and the fields fill in later. Each
        /// access made while the state is unset starts another login task, so several of them can
        /// run at the same time.
        /// </summary>
        private Resource CurrentResource 
        {
            get
            {
                // ReSharper disable once InvertIf
                if (resource == null || string.IsNullOrEmpty(folderPath))
                {
                    var tokenSource = new CancellationTokenSource();
                    // The token source is never cancelled, so this login ends only when both
                    // fields are set or after its ten attempts.
                    Task.Run(() => EnsureLoggedInAsync(tokenSource.Token));
                }

                return resource;
            } 
        }

        /// <summary>
        /// All dependencies are resolved from DependencyManager here, so they must be registered
        /// before the repository is created.
        /// </summary>
        public WebDavRepository()
        {
            diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            notificationManager = DependencyManager.Get<INotificationManager>();
            translationManager = DependencyManager.Get<ITranslationManager>();
            authenticationHandler = DependencyManager.Get<IAuthenticationHandler>();
            folderProvider = DependencyManager.Get<IFolderProvider.IFolderProvider>();
        }

        public void Destroy()
        {
            // Only the resource is dropped; folderPath stays, and the next CurrentResource access
            // logs in again.
            resource = null;
        }

        private string GetLocalFilePath(string address)
        {
            if (string.IsNullOrEmpty(address)) return null;
            // Strips the remote folder prefix and every slash, so all remote files map flat into
            // MySolvarixDir. For example, folder "/a/b" and address "/a/b/x.pdt" give "x.pdt" there.
            var fileName = address.Replace(folderPath, "");
            fileName = fileName.Replace("/", "");
            return Path.Combine(folderProvider.MySolvarixDir, fileName);
        }

        /// <summary>
        /// The server's time of a project's copy, as its listing gives it.
        /// </summary>
        private DateTimeOffset? ListedTime(string pdtFilePath)
        {
            // A listing that fails leaves the time unknown; the upload before it went through.
            try { return GetCloudProjectModels(CancellationToken.None).FirstOrDefault(p => p.PdtFilePath == pdtFilePath)?.SolvarixProjectCloudModel.LastModifiedOnCloud; }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// Builds one project model per listed entry. The name is the file name without extension,
        /// the local path comes from GetLocalFilePath, and the cloud time is the last-modified date
        /// or, when that is missing or unparseable, the creation date. No Id or Title is set on
        /// these models.
        /// </summary>
        private List<SolvarixProjectModel> GetCloudProjectModels(CancellationToken cancellationToken)
        {
            List<ResourceInfo> resources;
            try
            {
                // Gives null rather than throwing when no resource is set yet, which the check
                // below turns into an empty list.
                resources = CurrentResource?.List(folderPath, requestedProperties.ToArray()).Where(item => true).ToList();
            }
            catch (Exception)
            {
                // On any listing failure the resource is dropped and the listing is tried once
                // more. An exception from this second attempt is not caught here and reaches the
                // caller, and so does the first one when the second finds no resource (its login
                // only starts) while the Solvarix folder is known, rather than an empty cloud.
                resource = null;
                resources = CurrentResource?.List(folderPath, requestedProperties.ToArray()).Where(item => true).ToList();
                if (resources == null && !string.IsNullOrEmpty(folderPath)) throw;
            }

            if (resources == null) return new List<SolvarixProjectModel>();
            var projects = new List<SolvarixProjectModel>();
            foreach (var info in resources)
            {
                // A cancellation mid-way returns an empty list, never the entries read so far.
                if (cancellationToken.IsCancellationRequested) return new List<SolvarixProjectModel>();
                var address = info?.Address;
                var localPath = GetLocalFilePath(address);
                // For folder "/a/b" and address "/a/b/x.pdt", this gives the name "x". A null
                // entry or address leaves the path and the name null.
                var name = Path.GetFileNameWithoutExtension(localPath);
                var lastModified = ParseDate(info?.Properties[DavProperty.GetLastModified]);
                if (!lastModified.HasValue) lastModified = ParseDate(info?.Properties[DavProperty.CreationDate]);
                var cloudModel = new SolvarixProjectWebDavCloudModel
                {
                    LastModifiedOnCloud = lastModified,
                    Url = address
                };
                var project = new SolvarixProjectModel
                {
                    Name = name,
                    PdtFilePath = localPath,
                    SolvarixProjectCloudModel = cloudModel
                };
                projects.Add(project);
            }

            return projects;
        }
        /// <summary>
        /// Calls InitAsync until both resource and folderPath are set, with at most ten attempts.
        /// The loop does not check the token itself; it only passes it on to InitAsync.
        /// </summary>
        private async Task EnsureLoggedInAsync(CancellationToken cancellationToken)
        {
            await CloudWriteLogMethod("Started WebDavRepository.ReSharperFixtAsync()");
            // This counts the attempts: after the tenth InitAsync the count reaches 0 and the loop
            // ends, logged in or not.
            int timeout = 10;
            // The fields are read, not CurrentResource, whose getter would start this login again.
            while (resource == null || string.IsNullOrEmpty(folderPath))
            {
                await InitAsync(cancellationToken);
                //use timeout for safety purpose
                timeout--;
                if (timeout <= 0) break;
            }
            await CloudWriteLogMethod("Finished WebDavRepository.ReSharperFixtAsync()");
        }
        /// <summary>
        /// Gives null for a missing property, a missing value, or text that TryParse rejects. The
        /// parse uses the current culture.
        /// </summary>
        private DateTimeOffset? ParseDate(Property property)
        {
            if (property?.Value == null) return null;
            // ReSharper disable once RedundantOuterVarName
            if (DateTimeOffset.TryParse(property.Value.Replace(" UTC", "Z"), out var date)) return date;
            return null;
        }

        /// <summary>
        /// Writes the tagged message, with the thread id, in pieces of at most 990 characters,
        /// yielding after each piece. For a 2000-character text with no spaces, the pieces are 990,
        /// 990 and 20 characters long.
        /// </summary>
        private async Task CloudWriteLogMethod(String message)
        {
            int strlenLimit = 990;
            int minChunkLength = 800;
            int strSpeceStartPos = 0;
            string logString = $"SolvarixLogInfo -  [{message}, T{Environment.CurrentManagedThreadId}]";
            while (logString.Length - strSpeceStartPos > strlenLimit)
            {
                int i = strSpeceStartPos + strlenLimit;
                // Searches backwards from the cut over 190 characters for a space. If one is
                // found, the piece ends just before it and the next piece begins with it, so each
                // split piece is between 801 and 990 characters long.
                int space = logString.LastIndexOf(' ', i, strlenLimit - minChunkLength);
                // LastIndexOf gives -1 when no space is found, and then the hard cut at 990 is
                // kept.
                if (space > strSpeceStartPos) i = space;

                var chunk = logString.Substring(strSpeceStartPos, i - strSpeceStartPos);
                strSpeceStartPos = i;

                diagnostics.CommonDiagnostics(chunk);
                await Task.Yield();
            }
            if (strSpeceStartPos < logString.Length)
            {
                var stub = logString.Substring(strSpeceStartPos);
                diagnostics.CommonDiagnostics(stub);
                await Task.Yield();
            }
        }
        public async Task<LoginResult> VerifyLogin(CloudLoginModel cloudLoginModel)
        {
            await CloudWriteLogMethod("Started WebDavRepository.VerifyLogin()");
            // Runs with no cancellation, so this call waits for LoginAsync to finish however long
            // that takes.
            var result = await LoginAsync(cloudLoginModel, CancellationToken.None);
            await CloudWriteLogMethod("Finished WebDavRepository.VerifyLogin()");
            return result;
        }

        public async Task Logout()
        {
            await CloudWriteLogMethod("Started WebDavRepository.Logout()");
            // Only the resource is cleared; folderPath is kept, and the next CurrentResource
            // access starts a new login.
            resource = null;
            await CloudWriteLogMethod("Finished WebDavRepository.Logout()");
        }

        public void CleanUpCache()
        {
        }

        /// <summary>
        /// Deletes the remote file at the record's Url. With no resource set, nothing is deleted
        /// and the method finishes without error.
        /// </summary>
        private async Task DeletePdtFileAsync(SolvarixProjectModel projectModel, SolvarixProjectWebDavCloudModel cloudModel)
        {
            await CloudWriteLogMethod("Started WebDavRepository.b( "+ JsonHelper.Serialize(projectModel) +", "+JsonHelper.Serialize(cloudModel)+")");
            try
            {
                CurrentResource?.Delete(cloudModel.Url);
            }
            catch (Exception e)
            {
                notificationManager.SendSolvarixNotification(e.InnerException?.Message ?? e.Message, ToastType.SolvarixRed);
                diagnostics.CommonDiagnostics($"SolvarixLogInfo - [Error=>DeletePdtFile, {e.InnerException?.Message ?? e.Message}, projectId = {cloudModel.Id}]");
                // The caller receives a translated SolvarixException; the original error is only
                // written to the alert and the log.
                throw new SolvarixException("xp_bt_removing_pdt_file_from_cloud_failed".Translate());
            }

            await CloudWriteLogMethod("Finished WebDavRepository.b()");
        }

        /// <summary>
        /// Needs a non-null projectModel, since its cloud model is read at once. A null cloud
        /// model, or one that is not a WebDAV model, returns without deleting anything.
        /// </summary>
        public async Task DeleteSolvarixProjectModel(SolvarixProjectModel projectModel)
        {
            await CloudWriteLogMethod("Started WebDavRepository.DeleteSolvarixProjectModelAsync( "+ JsonHelper.Serialize(projectModel)+")");
            if (!(projectModel.SolvarixProjectCloudModel is SolvarixProjectWebDavCloudModel cloudModel)) return;
            await CloudWriteLogMethod("DeleteSolvarixProjectModelAsync: message1");
            try
            {
                await CloudWriteLogMethod("DeleteSolvarixProjectModelAsync: message2");
                // With no resource set, Delete is skipped and the method reports success.
                CurrentResource?.Delete(cloudModel.Url);
            }
            catch (Exception e)
            {
                await CloudWriteLogMethod("DeleteSolvarixProjectModelAsync: message3 with exception");
                notificationManager.SendSolvarixNotification(e.InnerException?.Message ?? e.Message, ToastType.SolvarixRed);
                diagnostics.CommonDiagnostics(
                    $"SolvarixLogInfo - [Error=>DeleteSolvarixProjectModelAsync, {e.Message},  projectId = {cloudModel.Id}]");
                // Unlike DeletePdtFileAsync, this passes the original error on as the inner
                // exception.
                throw new SolvarixException("xp_bt_deleting_the_solvarix_file_from_the_cloud_failed".Translate(), e);
            }

            await CloudWriteLogMethod("DeleteSolvarixProjectModelAsync: message4");
            await CloudWriteLogMethod("Finished WebDavRepository.DeleteSolvarixProjectModelAsync()");
        }

        /// <summary>
        /// The flow is: resolve the cloud URL, upload the file, then, only after a successful
        /// upload, write a new WebDAV record to the cache and onto the model. A failure while
        /// resolving the URL throws, while a failed upload returns its status.
        /// </summary>
        public async Task<UploadStatus> SaveSolvarixProjectModel(SolvarixProjectModel oldSolvarixProjectModel, Action<double> progressChanged, bool createReport)
        {
            await CloudWriteLogMethod($"Started WebDavRepository.SaveSolvarixProjectModel( {JsonHelper.Serialize(oldSolvarixProjectModel)}, {progressChanged}, {createReport})");
            // A missing cloud model, or one of another type, leaves cloudModel null, and that
            // takes the same path as a missing Url.
            var cloudModel = oldSolvarixProjectModel.SolvarixProjectCloudModel as SolvarixProjectWebDavCloudModel;
            await CloudWriteLogMethod($"WebDavRepository.SaveSolvarixProjectModel Step: 1");
            string cloudUrl = cloudModel?.Url;
            // A project with no Url yet takes the resource path here; its upload below has no
            // address to go to and fails, so this path is not recorded.
            if (string.IsNullOrEmpty(cloudModel?.Url))
            {
                await CloudWriteLogMethod($"WebDavRepository.SaveSolvarixProjectModel Step: 2");
                try
                {
                    await CloudWriteLogMethod($"WebDavRepository.SaveSolvarixProjectModel Step: 3");
                    cloudUrl = CurrentResource?.Path;
                }
                catch (Exception e)
                {
                    await CloudWriteLogMethod($"WebDavRepository.SaveSolvarixProjectModel Step: 4");
                    notificationManager.SendSolvarixNotification(e.InnerException?.Message ?? e.Message, ToastType.SolvarixRed);
                    diagnostics.CommonDiagnostics($"SolvarixLogInfo - [Error=>UploadFirstTime, {e.Message},  projectId = {oldSolvarixProjectModel?.Name}]");
                    throw new SolvarixException("xp_bt_uploading_solvarix_file_to_cloud_failed".Translate());
                }
                await CloudWriteLogMethod($"WebDavRepository.SaveSolvarixProjectModel Step: 5");
            }

            var consistencyStatusResult = false;
            if (createReport)
            {
                await CloudWriteLogMethod($"WebDavRepository.SaveSolvarixProjectModel Step: 6");
                await CloudWriteLogMethod($"WebDavRepository.SaveSolvarixProjectModel Step: 7");
                await CloudWriteLogMethod($"WebDavRepository.SaveSolvarixProjectModel Step: 6");
                if (!consistencyStatusResult && !consistencyStatusResult)
                {
                    await CloudWriteLogMethod($"WebDavRepository.SaveSolvarixProjectModel Step: 7");
                    return UploadStatus.UploadFailedFile;
                }
            }

            await CloudWriteLogMethod($"WebDavRepository.SaveSolvarixProjectModel Step: 8");
            // For Name "P1" and Title "T", this gives "P1_T_" followed by the year, month, day,
            // 12-hour hour, minute, second, hundredths and AM/PM designator, joined by "_", then
            // ".pdt11". It is only stored as FileName on the new record; the upload call below
            // does not receive it.
            var fileName = string.Concat(oldSolvarixProjectModel.Name, "_", oldSolvarixProjectModel.Title, "_", DateTimeOffset.Now.ToString("yyyy_MM_dd_hh_mm_ss_ff_tt"), ".pdt11");
            await CloudWriteLogMethod($"WebDavRepository.SaveSolvarixProjectModel Step: 9");
            // The project file goes up to its cloud address (UploadProjectAsync) before the cloud
            // record is replaced; an upload that fails returns its status and leaves the record.
            var uploadStatus = await UploadProjectAsync(oldSolvarixProjectModel, progressChanged);
            if (uploadStatus != UploadStatus.UploadSuccessful)
                return uploadStatus;

            await CloudWriteLogMethod($"WebDavRepository.SaveSolvarixProjectModel Step: 10");
            var operationState = CloudOperationState.Completed;
            await CloudWriteLogMethod($"SolvarixLogInfo - [Info=>UploadProject, Success=Operation={operationState}][Info=>FinishedWebDavRepository.SaveSolvarixProjectModel()]");

            await CloudWriteLogMethod($"WebDavRepository.SaveSolvarixProjectModel Step: 11");
            // The server's time of the uploaded copy, as its listing gives it, is recorded in the cache as the
            // creation records its cloud record.
            var responseModel = new SolvarixProjectWebDavCloudModel { Url = cloudUrl, FileName = fileName,
                LastModifiedOnCloud = ListedTime(oldSolvarixProjectModel.PdtFilePath) };
            // ListedTime finds the copy only when the project's PdtFilePath equals the path
            // GetLocalFilePath builds from its listed address; otherwise LastModifiedOnCloud stays
            // null. The cache is updated before the model's own cloud record is replaced.
            await AddOrUpdateProjectAsync(oldSolvarixProjectModel, responseModel);
            await CloudWriteLogMethod($"WebDavRepository.SaveSolvarixProjectModel Step: 12");
            oldSolvarixProjectModel.SolvarixProjectCloudModel = responseModel;
            await CloudWriteLogMethod($"WebDavRepository.SaveSolvarixProjectModel Step: 13");
            oldSolvarixProjectModel.Name = oldSolvarixProjectModel.Name;
            await CloudWriteLogMethod($"WebDavRepository.SaveSolvarixProjectModel Step: 14");
            oldSolvarixProjectModel.PdtFilePath = oldSolvarixProjectModel.PdtFilePath;
            await CloudWriteLogMethod($"WebDavRepository.SaveSolvarixProjectModel Step: 15");
            return UploadStatus.UploadSuccessful;
        }

        /// <summary>
        /// Builds a new list on each call with two options, upload only and upload with a comment,
        /// whose names are translated at that moment.
        /// </summary>
        public async Task<List<UploadOptionModel>> GetUploadOptionModelList()
        {
            await CloudWriteLogMethod("Started WebDavRepository.GetUploadOptionModelList()");
            var list = new List<UploadOptionModel>
            {
                new UploadOptionModel{Type = UploadType.UploadOnly, Name = "xp_bt_webdav_upload_only".Translate()},
                new UploadOptionModel{Type = UploadType.Comment, Name = "xp_bt_webdav_add_comment".Translate()}
            };
            await CloudWriteLogMethod("Finished WebDavRepository.GetUploadOptionModelList()");
            return list;

        }
    }
}
