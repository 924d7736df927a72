using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Connect.Client;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public sealed partial class BrimetoConnectRepository : Interfaces.IRepository
    {
        readonly Core.Utils.Interfaces.IServiceUrlProvider serviceUrlProvider;
        readonly Core.Utils.Interfaces.IAuthenticationHandler authenticationHandler;
        readonly Core.Utils.Interfaces.ISolvarixFileManager solvarixFileManager;
        readonly IFolderProvider.IFolderProvider folderProvider;
        readonly IDiagnostics.IDiagnostics diagnostics;
        readonly Core.Utils.Interfaces.INotificationManager notificationManager;
        readonly Core.Utils.Interfaces.ITranslationManager translationManager;
        bool isBusy;
        const string ApplicationName = nameof(Solvarix);
        BrimetoConnectClient client;
        EventHandler<Guid> syncStartedHandler;
        EventHandler<Guid> syncProgressHandler;
        EventHandler<Guid> syncCompletedHandler;
        BrimetoConnectClient Client
        {
            get
            {
                // The client is created on first access and then reused for the life of the
                // repository.
                if (client is null) client = CreateClient();
                return client;
            }
        }
        bool IsSynchronisationEnabled
        {
            get
            {
                bool result = false;
                // The result stays false unless FindEntry writes a value for the key, so
                // synchronisation is off by default.
                Brimeto.Solvarix.Tools.config.FindEntry(Brimeto.Solvarix.Tools.ConfigurationKeyEnum.BRIMETO_CONNECT_SYNCHRONISATION_ENABLED.ToString(), ref result);
                return result;
            }
        }

        public BrimetoConnectRepository()
        {
            serviceUrlProvider = DependencyInjection.DependencyManager.Get<Core.Utils.Interfaces.IServiceUrlProvider>();
            diagnostics = DependencyInjection.DependencyManager.Get<IDiagnostics.IDiagnostics>();
            notificationManager = DependencyInjection.DependencyManager.Get<Core.Utils.Interfaces.INotificationManager>();
            translationManager = DependencyInjection.DependencyManager.Get<Core.Utils.Interfaces.ITranslationManager>();
            authenticationHandler = DependencyInjection.DependencyManager.Get<Core.Utils.Interfaces.IAuthenticationHandler>();
            solvarixFileManager = DependencyInjection.DependencyManager.Get<Core.Utils.Interfaces.ISolvarixFileManager>();
            folderProvider = DependencyInjection.DependencyManager.Get<IFolderProvider.IFolderProvider>();
        }

        public void Destroy()
        {
        }
        public Task<bool> SyncNow(CancellationToken cancellationToken)
        {
            // The work runs on the thread pool. The token only stops it from starting; once
            // running, RunSynchronisation does not check it.
            Task<bool> task = Task.Run(() => { return RunSynchronisation(Client, cancellationToken); }, cancellationToken);
            return task;
        }
        async Task<bool> RunSynchronisation(BrimetoConnectClient connectClient, CancellationToken cancellationToken)
        {
            // A full repository sync is triggered only when no LAST_SYNC entry exists yet, so
            // later calls return true without syncing.
            if (!Model.BrimetoConnect.TypesAndEnums.Extensions.HasEntry(this.CreateClient(), Brimeto.Solvarix.Tools.ConfigurationKeyEnum.LAST_SYNC)) await RepositoryManager.SyncNow(Repository.BrimetoConnect);
            return true;
        }

        public async Task<List<Core.Cloud.Model.UploadOptionModel>> GetUploadOptionModelList()
        {
            // Any failure is reported through OnException and the caller gets whatever was
            // collected up to that point, possibly an empty list.
            List<Core.Cloud.Model.UploadOptionModel> ugpLoads = new List<Core.Cloud.Model.UploadOptionModel>();
            try
            {
                BrimetoConnectClient client = await GetTCClient();
                if (client is null) return ugpLoads;
                foreach (Repositories.FileRepository fileRepository in Model.Repositories.FileRepositoryCollection.SelectItems(x => x.ToFileRepository(), x => x.RepositoryType == RepositoryType.SolvarixProject || x.RepositoryType == RepositoryType.SolvarixTemplate || x.RepositoryType == RepositoryType.SolvarixRestorePoint || x.RepositoryType == RepositoryType.WlmSession))
                {
                    // Only files that exist locally (positive LocalFileId) are candidates for
                    // upload.
                    foreach (Model.Repositories.File fileItem in fileRepository.FileCollection.Collection.Where(x => x.LocalFileId > 0))
                    {
                        // A file is skipped only when both dates exist and the last sync is at or
                        // after the last change, so a file with either date missing is always
                        // offered for upload.
                        if (fileItem.LastSync.HasValue && fileItem.LastModifiedDate.HasValue && fileItem.LastSync.Value >= fileItem.LastModifiedDate.Value) continue;
                        ugpLoads.Add(new Core.Cloud.Model.UploadOptionModel()
                        {
                            LocalFileId = fileItem.LocalFileId,
                            Name = fileItem.Name,
                            Description = $"{fileRepository.RepositoryType.ToString()} - {fileItem.Description}",
                            Size = fileItem.Size,
                            LastModifiedDate = fileItem.LastModifiedDate,
                            cloudExtensionMethods = this
                        });
                    }
                }

                if (RepositoryManager.See(RepositoryManager.GetKey(30), out WlmRepository wlmRepository))
                {
                    foreach (Model.Repositories.Project projectItem in wlmRepository.Collection.Collection)
                    {
                        foreach (Model.Repositories.FarmItem farmItem in projectItem.FarmItemCollection.Collection)
                        {
                            // Guards against a farm item whose session collection was never
                            // filled, which would otherwise throw inside the foreach.
                            if (farmItem.FarmItemSessionCollection.Collection is null) continue;
                            foreach (Model.Repositories.FarmItemSession farmItemSessionItem in farmItem.FarmItemSessionCollection.Collection)
                            {
                                // Sessions with a local id of zero or less are excluded, in the
                                // same way as files with a non-positive LocalFileId above.
                                if (farmItemSessionItem.LocalSessionId <= 0) continue;
                                // A session without a LastModified value is never skipped by this
                                // check, so it is always offered as long as it has a positive
                                // local id.
                                if (farmItemSessionItem.LastModified.HasValue && Dates.DateOperators.IsMoreRecent(farmItemSessionItem.LastModified.Value, farmItemSessionItem.LastSync)) continue;
                                ugpLoads.Add(new Core.Cloud.Model.UploadOptionModel()
                                {
                                    LocalFileId = farmItemSessionItem.LocalSessionId,
                                    Name = farmItemSessionItem.FileName,
                                    Description = $"{RepositoryType.WlmSession} - {farmItemSessionItem.Description}",
                                    Size = farmItemSessionItem.FileSize,
                                    LastModifiedDate = farmItemSessionItem.LastModified,
                                    cloudExtensionMethods = this
                                }
                                );
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                OnException(MD(1), ex);
            }
            return ugpLoads;
        }

        async Task<bool> SynchroniseFiles(BrimetoConnectClient connectClient, CancellationToken cancellationToken)
        {
            return false;
        }

        bool MoveFile(string sourceFile, string targetFile)
        {
            bool result = false;
            // A missing source is not an error; the method simply reports false.
            if (!System.IO.File.Exists(sourceFile)) return result;
            try
            {
                // Copy with overwrite followed by delete, so an existing target is replaced. The
                // result is true only if the target exists afterwards, and any IO error is
                // swallowed and returns false.
                System.IO.File.Copy(sourceFile, targetFile, true);
                System.IO.File.Delete(sourceFile);
                result = System.IO.File.Exists(targetFile);
            }
            catch { result = false; }
            return result;
        }

        public async Task<List<Core.Cloud.Model.BrimetoConnectServerLocationOptionModel>> GetBrimetoConnectRegions()
        {
            List<Core.Cloud.Model.BrimetoConnectServerLocationOptionModel> collection = new List<Core.Cloud.Model.BrimetoConnectServerLocationOptionModel>();
            try
            {
                Brimeto.Identity.OAuth.RegionServerList regionServerList = await Brimeto.Identity.OAuth.RegionServerList.GetCurrentInformation();
                foreach (Model.BrimetoConnect.LocationEnum locationEnumItem in Enum.GetValues(typeof(Model.BrimetoConnect.LocationEnum)).Cast<Model.BrimetoConnect.LocationEnum>())
                {
                    // Each server location string is parsed case-insensitively into LocationEnum.
                    // An unrecognised name throws, which ends the loop in the catch block and
                    // returns the regions gathered so far.
                    Model.BrimetoConnect.RegionObject regionObjectItem = regionServerList.Locations.FirstOrDefault(x => (Model.BrimetoConnect.LocationEnum)Enum.Parse(typeof(Model.BrimetoConnect.LocationEnum), x.Location, true) == locationEnumItem);
                    if (regionObjectItem is null) continue;
                    // Only regions whose label matches one of the keywords are listed.
                    if (!regionObjectItem.LabelContainsAnyKeyword()) continue;
                    collection.Add(new Core.Cloud.Model.BrimetoConnectServerLocationOptionModel()
                    {
                        RegionObject = regionObjectItem,
                        BrimetoConnectManager = this
                    });                    
                }
                regionServerList.Dispose();
                // Regions are ordered by their display text before being returned.
                collection = collection.OrderByAsSet(x => x.ToString()).ToList();
            }
            catch(Exception ex)
            {
                Brimeto.Connect.Client.Exceptions.ApiRequestException apiException;
                apiException = ex as Brimeto.Connect.Client.Exceptions.ApiRequestException;
                // 999 marks a failure that carried no HTTP status, such as a parse or network
                // error.
                int httpCode = !(apiException is null) ? (int)apiException.StatusCode : 999;
                OnException(MD(29), ex, ((int)errorCodeList.BrimetoGetRegions).ToString(), httpCode.ToString());
            }
            return collection;
        }
        public async Task<List<Core.Cloud.Model.BrimetoConnectLicenseOptionModel>> GetBrimetoConnectLicenses()
        {
            List<Core.Cloud.Model.BrimetoConnectLicenseOptionModel> collection = new List<Core.Cloud.Model.BrimetoConnectLicenseOptionModel>();
            try
            {
                await SyncProject();
                // Accessing Client creates it if needed; the null check covers CreateClient
                // returning no client.
                if (Client is null) return collection;
                Data.Permission permission = Data.Permission.Read;
                Projects.ProjectCloudRepository project = await Client.Projects.SelectProject(SolvarixIdsProvider.ProjectId, permission);
                Licensing.LicensingHolder licensing = await project.Licensing.GetLicenses();
                // Null feature entries are skipped instead of being mapped.
                foreach (Licensing.LicenseFeatureDetailsDto licenseFeatureDetailsDtoItem in licensing.Features)
                {
                    if (licenseFeatureDetailsDtoItem is null) continue;
                    Core.Cloud.Model.BrimetoConnectLicenseOptionModel brimetoConnectLicenseOptionModel = new Core.Cloud.Model.BrimetoConnectLicenseOptionModel()
                    {
                        FeatureId = licenseFeatureDetailsDtoItem.Id,
                        Name = licenseFeatureDetailsDtoItem.Name,
                        Version = licenseFeatureDetailsDtoItem.Version,
                        Validation = licenseFeatureDetailsDtoItem.Validation,
                        Activation = licenseFeatureDetailsDtoItem.Activation,
                        HasFullLicense = licenseFeatureDetailsDtoItem.IsFullLicense(),
                        Start = licenseFeatureDetailsDtoItem.Start,
                        End = licenseFeatureDetailsDtoItem.End,
                        IsLimitedTerm = licenseFeatureDetailsDtoItem.IsTerm,
                        UsageLimit = licenseFeatureDetailsDtoItem.UsageLimit,
                        IsUsageLimited = licenseFeatureDetailsDtoItem.IsUsageBased,
                        BrimetoConnectManager = this
                    };
                    collection.Add(brimetoConnectLicenseOptionModel);
                }
                licensing.Dispose();
            }
            catch(Exception ex)
            {
                Data.BadResponseException badResponse;
                Brimeto.Connect.Client.Exceptions.ApiRequestException apiException;
                apiException = ex as Brimeto.Connect.Client.Exceptions.ApiRequestException;
                badResponse = (ex as Data.BadResponseException) ?? (apiException?.InnerException as Data.BadResponseException);
                // The status code comes from the BadResponseException first, then from the
                // ApiRequestException, and finally falls back to 999.
                int httpCode = badResponse.direct() ?? (int?)apiException?.StatusCode ?? 999;
                OnException(MD(13), ex, ((int)errorCodeList.BrimetoGetLicenses).ToString(), httpCode.ToString());                
            }
            return collection;
        }
    }
}
