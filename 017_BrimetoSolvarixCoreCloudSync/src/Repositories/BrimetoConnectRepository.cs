/*
 * Connects the app to a Brimeto Connect service account, through a client that is created lazily
 * and reused. SyncNow starts the cloud synchronisation on a pool thread and returns its success
 * flag. The synchronisation runs three steps in a fixed order and stops at the first one that
 * fails. The class also turns the account's licences into option models, and logs any failure
 * instead of throwing it. Its services are resolved from the dependency container when it is
 * built.
 */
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
        /// <summary>
        /// nameof resolves at compile time to the identifier text, so this constant holds
        /// "Solvarix".
        /// </summary>
        const string ApplicationName = nameof(Solvarix);
        BrimetoConnectClient client;
        EventHandler<Guid> syncStartedHandler;
        EventHandler<Guid> syncProgressHandler;
        EventHandler<Guid> syncCompletedHandler;
        /// <summary>
        /// Created on first access through GetClient and then cached. If GetClient returns null,
        /// nothing is cached and the next access tries again.
        /// </summary>
        BrimetoConnectClient Client
        {
            get
            {
                if (client is null) client = GetClient();
                return client;
            }
        }
        bool IsSynchronisationEnabled
        {
            get
            {
                // Starts as false and is passed by ref to the configuration lookup, so it stays
                // false unless the lookup writes a value.
                bool result = false;
                Brimeto.Solvarix.Tools.config.FindEntry(Brimeto.Solvarix.Tools.ConfigurationKeyEnum.BRIMETO_CONNECT_SYNCHRONISATION_ENABLED.ToString(), ref result);
                return result;
            }
        }

        /// <summary>
        /// Every readonly service field is resolved from the dependency container here.
        /// </summary>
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
            // Task.Run unwraps the async lambda, so callers get the synchronisation's own bool.
            // The token can cancel the task before it starts and is also handed to each step.
            // Client is first read inside the lambda, so a lazy client creation happens on the
            // pool thread.
            Task<bool> task = Task.Run(() => { return RunSynchronisation(Client, cancellationToken); }, cancellationToken);
            return task;
        }
        async Task<bool> RunSynchronisation(BrimetoConnectClient connectClient, CancellationToken cancellationToken)
        {
            // Local folders of projects the user no longer sees go first, then new remote projects
            // get their storage, then every known project is pulled and entered in the cache.
            if (!await CleanUpLocalProjectsAsync(cancellationToken, connectClient)) return false;
            // Reached only if the clean-up succeeded. In the same way, the final pull runs only if
            // this step succeeded, and its result becomes the overall result.
            if (!await RetrieveNewRemoteProjects(connectClient, cancellationToken)) return false;
            return await GetAllSolvarixProjectsFromBrimetoConnect(connectClient, cancellationToken);
        }

        async Task<bool> SynchroniseFiles(BrimetoConnectClient connectClient, CancellationToken cancellationToken)
        {
            return false;
        }

        /// <summary>
        /// An existing target is overwritten. The result is true only if the target exists after
        /// the source has been deleted. A missing source returns false without touching the target.
        /// Any exception returns false, including one from the delete after the copy has already
        /// been written.
        /// </summary>
        bool MoveFile(string sourceFile, string targetFile)
        {
            bool result = false;
            if (!System.IO.File.Exists(sourceFile)) return result;
            try
            {
                System.IO.File.Copy(sourceFile, targetFile, true);
                System.IO.File.Delete(sourceFile);
                result = System.IO.File.Exists(targetFile);
            }
            catch { result = false; }
            return result;
        }

        public async Task<List<Core.Cloud.Model.BrimetoConnectLicenseOptionModel>> GetBrimetoConnectLicenses()
        {
            List<Core.Cloud.Model.BrimetoConnectLicenseOptionModel> collection = new List<Core.Cloud.Model.BrimetoConnectLicenseOptionModel>();
            try
            {
                // With no client, an empty list is returned and no request is made.
                if (Client is null) return collection;
                // Null licence entries are skipped instead of being mapped.
                foreach (Brimeto.Connect.Client.Models.License licenseItem in await Client.GetLicensesAsync())
                {
                    if (licenseItem is null) continue;
                    // Id and Name both take the licence identifier, and the raw licence is kept
                    // for later use.
                    Core.Cloud.Model.BrimetoConnectLicenseOptionModel brimetoConnectLicenseOptionModel = new Core.Cloud.Model.BrimetoConnectLicenseOptionModel()
                    {
                        Id = licenseItem.Identifier,
                        Name = licenseItem.Identifier,
                        BrimetoLicense = licenseItem
                    };
                    collection.Add(brimetoConnectLicenseOptionModel);
                }
            }
            catch(Exception ex)
            {
                Brimeto.Connect.Client.Exceptions.ApiRequestException apiException;
                apiException = ex as Brimeto.Connect.Client.Exceptions.ApiRequestException;
                // 999 marks a failure that carried no HTTP status, such as a network error.
                int httpCode = (int?)apiException?.StatusCode ?? 999;
                diagnostics.LaunchpadDiagnostics(ex, $"Error get Brimeto Connect licenses ({httpCode})");
            }
            return collection;
        }
    }
}
