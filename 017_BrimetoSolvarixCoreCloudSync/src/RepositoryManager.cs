/*
 * Manages the project repositories: one local repository that lives as long as this manager, plus
 * an optional cloud repository chosen by cloud mode. The repositories' project added, updated and
 * removed events are routed through private handlers and raised again by this manager as Guid-only
 * notifications. The constructor makes sure the project cache database exists, then builds the
 * cloud service provider and the local repository. Synchronization state is held in a flag paired
 * with a cancellation token source, which CancelSynchronization uses to signal a running
 * synchronization.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Brimeto.Solvarix.Core.Cloud.Sync.CloudServices;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;
using Brimeto.Solvarix.Core.Cloud.Sync.Repositories;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;

namespace Brimeto.Solvarix.Core.Cloud.Sync
{
    public partial class RepositoryManager : IRepositoryManager
    {
        private const string genTag = "[RepositoryManager]";

        private readonly IAuthenticationHandler authenticationHandler;
        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics;
        private readonly INavigationManager navigationManager;

        private bool synchronizationActive;
        /// <summary>
        /// Non-null only while SynchronizationActive is true; it is created and cleared solely by
        /// that property's setter.
        /// </summary>
        private CancellationTokenSource synchronizationCancellationTokenSource;
        private bool logoutRequested;

        private readonly CloudServiceProvider cloudServiceProvider;

        private IRepository cloudRepository;
        private IRepository solvarixRepository;

        private CoordinateSystemDatabaseRepository coordinateSystemDatabaseRepository;

        private bool initialized;
        private EventHandler<Guid> solvarixProjectAddedGuid;
        private EventHandler<Guid> solvarixProjectRemovedGuid;
        private EventHandler<Guid> solvarixProjectUpdatedGuid;
        private EventHandler<bool> isCloudAvailableRepositoryManager;
        private EventHandler isInitializedRepositoryManager;
        private EventHandler<bool> logoutRequestedOccurredRepositoryManager;
        private EventHandler startSynchronizationOccurredRepositoryManager;
        private EventHandler<LoginResult> loginVerifiedRepositoryManager;
        private EventHandler<UpdateResult> updateCompletedOccurredRepositoryManager;

        public bool SynchronizationActive
        {
            get => synchronizationActive;
            // The synchronization notification is raised before the token source changes. Every
            // assignment of true creates a new source. Assigning false drops the reference without
            // cancelling it, so CancelSynchronization has nothing to act on afterwards.
            private set
            {
                synchronizationActive = value;
                OnSolvarixProjectsSynchronization(value);
                if (value)
                {
                    synchronizationCancellationTokenSource = new CancellationTokenSource();
                }
                else
                {
                    synchronizationCancellationTokenSource = null;
                }
            }
        }

        public bool LogoutRequested
        {
            get => logoutRequested;
            private set => logoutRequested = value;
        }

        /// <summary>
        /// The cache database is created before any repository exists, so repositories can rely on
        /// it. Navigation and diagnostics are stored only after CreateLocalRepository runs, so that
        /// method must not depend on them.
        /// </summary>
        public RepositoryManager(IAuthenticationHandler authenticationHandler,
            Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics,
            INavigationManager navigationManager)
        {
            this.authenticationHandler = authenticationHandler;

            // Make sure the project databases exist
            new ProjectCacheContext().Database.EnsureCreated();

            cloudServiceProvider = new CloudServiceProvider();

            CreateLocalRepository();

            this.navigationManager = navigationManager;

            this.diagnostics = diagnostics;  
        }

        public CloudServiceModel ServiceModel => cloudServiceProvider.SelectedServiceModel;

        /// <summary>
        /// A new model is built on every read, pairing the currently selected service with the
        /// credential the authentication handler returns for that service's CloudMode.
        /// </summary>
        public CloudLoginModel LoginModel
        {
            get
            {
                var serviceModel = ServiceModel;
                var networkCredential = authenticationHandler.GetCredential(serviceModel.CloudMode);
                var credentialModel = new CloudLoginModel
                {
                    ServiceModel = serviceModel,
                    NetworkCredential = networkCredential
                };
                return credentialModel;
            }
        }

        public List<CloudServiceModel> ShareServices => cloudServiceProvider.ServiceModels;

        /// <summary>
        /// Does nothing if a local repository already exists. The three subscriptions make changes
        /// in the local repository reach this manager's listeners.
        /// </summary>
        private void CreateLocalRepository()
        {
            if (solvarixRepository != null)
            {
                return;
            }

            solvarixRepository = new LocalRepository();
            solvarixRepository.SolvarixProjectUpdatedGuid += OnSolvarixProjectUpdatedGuid;
            solvarixRepository.SolvarixProjectAddedGuid += OnSolvarixProjectAddedGuid;
            solvarixRepository.SolvarixProjectRemovedGuid += OnSolvarixProjectRemovedGuid;
        }

        /// <summary>
        /// This adapter and the next two match the EventHandler&lt;Guid&gt; signature and pass only
        /// the project Guid to the overloads that raise this manager's own events.
        /// </summary>
        private void OnSolvarixProjectRemovedGuid(object sender, Guid e)
        {
            OnSolvarixProjectRemovedGuid(e);
        }
        
        private void OnSolvarixProjectUpdatedGuid(object sender, Guid e)
        {
            OnSolvarixProjectUpdatedGuid(e);
        }

        private void OnSolvarixProjectAddedGuid(object sender, Guid e)
        {
            OnSolvarixProjectAddedGuid(e);
        }

        /// <summary>
        /// Unsubscribes before calling Destroy so the destroyed repository can no longer call back
        /// into this manager. It then clears the field so CreateLocalRepository can build a fresh
        /// instance.
        /// </summary>
        private void DestroyLocalRepository()
        {
            if (solvarixRepository == null)
            {
                return;
            }

            solvarixRepository.SolvarixProjectAddedGuid -= OnSolvarixProjectAddedGuid;
            solvarixRepository.SolvarixProjectUpdatedGuid -= OnSolvarixProjectUpdatedGuid;
            solvarixRepository.SolvarixProjectRemovedGuid -= OnSolvarixProjectRemovedGuid;
            solvarixRepository.Destroy();

            solvarixRepository = null;
        }

        /// <summary>
        /// Maps a cloud mode to a new repository instance. UnSet yields null, meaning no cloud
        /// repository, which CloudAvailable reports as false. Any value outside the four named
        /// members, such as an undefined integer cast to CloudMode, throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private IRepository CreateRepository(CloudMode cloudMode)
        {
            switch (cloudMode)
            {
                case CloudMode.UnSet:
                    return null;

                case CloudMode.WebDAV:
                    return new WebDavRepository();

                case CloudMode.Connect:
                    return new BrimetoConnectRepository();

                case CloudMode.BrimetoMaps:
                    return new BrimetoMapsRepository();

                default:
                    throw new ArgumentOutOfRangeException(nameof(cloudMode),cloudMode,"Must be either UnSet, WebDAV, Connect or BrimetoMaps");
            }
        }

        /// <summary>
        /// Mirrors DestroyLocalRepository: it detaches the handlers, destroys the repository and
        /// clears the field, which makes CloudAvailable false.
        /// </summary>
        private void DestroyCloudRepository()
        {
            if (cloudRepository == null)
            {
                return;
            }

            cloudRepository.SolvarixProjectAddedGuid -= OnSolvarixProjectAddedGuid;
            cloudRepository.SolvarixProjectUpdatedGuid -= OnSolvarixProjectUpdatedGuid;
            cloudRepository.SolvarixProjectRemovedGuid -= OnSolvarixProjectRemovedGuid;
            cloudRepository.Destroy();
            cloudRepository = null;
        }

        private IRepository CloudRepositoryObject
        {
            get => cloudRepository;
            set => cloudRepository = value;
        }

        private IRepository LocalRepositoryObject
        {
            get => solvarixRepository;
            set => solvarixRepository = value;
        }

        /// <summary>
        /// Created lazily on first read and reused by later reads.
        /// </summary>
        public CoordinateSystemDatabaseRepository CoordinateSystemDatabaseRepository
        {
            get
            {
                if (coordinateSystemDatabaseRepository == null)
                {
                    coordinateSystemDatabaseRepository = new CoordinateSystemDatabaseRepository();
                }

                return coordinateSystemDatabaseRepository;
            }
        }

        /// <summary>
        /// Depends only on whether a cloud repository object is held, not on any connectivity
        /// check.
        /// </summary>
        public bool CloudAvailable => cloudRepository != null;

        public bool Initialized
        {
            get => initialized;
            private set => initialized = value;
        }

        /// <summary>
        /// Has no effect when no synchronization is running or the source has been cleared. Cancel
        /// only signals the token; the synchronization stops only where code observes that token.
        /// </summary>
        public void CancelSynchronization()
        {
            if (SynchronizationActive && synchronizationCancellationTokenSource != null)
            {
                synchronizationCancellationTokenSource.Cancel();
            }
        }
    }
}
