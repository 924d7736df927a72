/*
 * Keeps a newest-first list of project view models for a selection page, plus a filtered view of
 * that list driven by FilterText. Resume subscribes to repository events and loads the cached
 * projects in the background. Pause removes those subscriptions. The add, update and remove
 * handlers fetch or look up projects and splice them into the observable collection, making each
 * change on the main thread. Reads work on a copied snapshot, and after the first load a sync
 * starts if the repository is not yet initialized and no sync is running.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Core.Utils.Mvvm;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.TypesAndEnums;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Application.ViewModels.ProjectSelectionPage
{
    public partial class SolvarixProjectSelectionViewModel : NotificationBase
    {
        public LicensingFlavor SolvarixSubscription => _licensing.LicenseFlavor;

        public bool SynchronizationInProgress => _repositoryManager.SynchronizationActive;

        public string FilterText
        {
            private get => _filterText;
            set
            {
                // SetProperty returns false when the value is unchanged, so setting the same text
                // does not run the filter again.
                if (!SetProperty(ref _filterText, value, nameof(FilterText)))
                {
                    return;
                }

                var matchedAll = string.IsNullOrEmpty(FilterText);
                if (!matchedAll)
                {
                    // Each space-separated term narrows the previous result, so every term must
                    // match. For "alpha beta", a project is kept only if SearchFor("alpha") and
                    // SearchFor("beta") both return true.
                    List<string> split = FilterText.Split(" ").ToList();
                    List<SolvarixProjectViewModel> list = new List<SolvarixProjectViewModel>(SolvarixProjectViewModels);
                    foreach (string s in split)
                    {
                        list = list.Where(project => project.SearchFor(s)).ToList();
                    }

                    // The same collection instance is refilled rather than replaced, so existing
                    // bindings keep pointing at it.
                    _filteredSolvarixProjectViewModels.Clear();
                    _filteredSolvarixProjectViewModels.AddRange(list);
                }
                else
                {
                    _filteredSolvarixProjectViewModels.Clear();
                }

                // This is raised in both branches because the getter switches between the full and
                // the filtered collection depending on the text.
                RaisePropertyChanged(nameof(FilteredSolvarixProjectViewModels));
            }
        }

        public ObservableCollection<SolvarixProjectViewModel> FilteredSolvarixProjectViewModels
        {
            get
            {
                var filter = _filteredSolvarixProjectViewModels;

                if (filter == null)
                {
                    return SolvarixProjectViewModels;
                }

                // The filtered collection holds the result from the last FilterText change and is
                // not recomputed when projects are added or removed. An empty filter shows the
                // full list.
                return string.IsNullOrEmpty(_filterText) ? SolvarixProjectViewModels : filter;
            }
        }

        public ObservableCollection<SolvarixProjectViewModel> SolvarixProjectViewModels => _solvarixProjectViewModels;

        /// <summary>
        /// Each read of this property builds a new Command instance.
        /// </summary>
        public ICommand AddProjectCommand => new Command(() => _navigationManager.ShowPage(PageType.ProjectCreate));

        public SolvarixProjectSelectionViewModel()
        {
            _filteredSolvarixProjectViewModels = new ObservableCollection<SolvarixProjectViewModel>();
            _solvarixProjectViewModels = new ObservableCollection<SolvarixProjectViewModel>();
            _navigationManager = DependencyManager.Get<INavigationManager>();

            _repositoryManager = DependencyManager.Get<IRepositoryManager>();
            _diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
            _licensing = DependencyManager.Get<IBrimetoLicensingV2>();
        }

        /// <summary>
        /// Runs the repository sync on the thread pool without awaiting or observing the returned
        /// task.
        /// </summary>
        public void SyncNow()
        {
            Task.Run(Sync);
        }
        
        /// <summary>
        /// Moves or inserts a project so the list stays sorted by descending LastModified. For
        /// example, with dates [10, 8, 5] and a model dated 7, the first older entry is at index 2,
        /// so the model goes in front of 5. If no entry is older, FindIndex returns -1 and the
        /// model is appended.
        /// </summary>
        private async Task AddOrUpdate(SolvarixProjectViewModel projectModel)
        {
            if (projectModel == null)
            {
                return;
            }

            // The project is removed first so an updated entry is not duplicated and its stale
            // position is dropped before the new index is computed.
            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                SolvarixProjectViewModels.Remove(projectModel);
            });

            var list = GetSolvarixProjectList();
            var idx = list.FindIndex(project => project.LastModified < projectModel.LastModified);

            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                // The index comes from a snapshot taken earlier, so it is bounds-checked against
                // the live collection, which may have changed since.
                if (idx >= 0 && idx < SolvarixProjectViewModels.Count)
                {
                    SolvarixProjectViewModels.Insert(idx, projectModel);
                }
                else
                {
                    SolvarixProjectViewModels.Add(projectModel);
                }
            });
        }

        /// <summary>
        /// Handles the added event as async void. A project the repository cannot supply is
        /// ignored.
        /// </summary>
        private async void AddProject(object sender, Guid id)
        {
            var model = await _repositoryManager.GetSolvarixProjectModel(id);
            if (model == null)
            {
                return;
            }

            await AddOrUpdate(new SolvarixProjectViewModel(model));
        }

        private void OnLoggingOut(object sender, EventArgs e)
        {
            // Blocks the thread raising the event until the main thread has cleared the list.
            Clear().Wait();
        }

        /// <summary>
        /// Resume and Pause must be called in pairs. Calling Resume twice subscribes every handler
        /// twice.
        /// </summary>
        public void Resume()
        {
            _repositoryManager.SolvarixProjectsSynchronization += Synchronization;
            _repositoryManager.SolvarixProjectAddedGuid += AddProject;
            _repositoryManager.SolvarixProjectUpdatedGuid += UpdateProject;
            _repositoryManager.SolvarixProjectRemovedGuid += RemoveProject;
            _repositoryManager.LoggingOut += OnLoggingOut;

            RaisePropertyChanged(nameof(SolvarixSubscription));
            // Loads the cache in the background. The task is discarded.
            _ = Task.Run(FetchAll);
        }

        public void Pause()
        {
            _repositoryManager.SolvarixProjectsSynchronization -= Synchronization;
            _repositoryManager.SolvarixProjectAddedGuid -= AddProject;
            _repositoryManager.SolvarixProjectUpdatedGuid -= UpdateProject;
            _repositoryManager.SolvarixProjectRemovedGuid -= RemoveProject;
            _repositoryManager.LoggingOut -= OnLoggingOut;
        }

        /// <summary>
        /// Copies the collection so callers can search it while the main thread mutates the
        /// original. If the copy throws, it is tried once more. A second failure is logged and
        /// rethrown.
        /// </summary>
        private List<SolvarixProjectViewModel> GetSolvarixProjectList()
        {
            try
            {
                return new List<SolvarixProjectViewModel>(SolvarixProjectViewModels);
            }
            catch (Exception)
            {
                //retry once again                
                try
                {
                    return new List<SolvarixProjectViewModel>(SolvarixProjectViewModels);
                }

                catch (Exception e)
                {
                    _diagnostics.LaunchpadDiagnostics(e, "");
                    throw;
                }
            }
        }

        public async Task OpenSolvarixProject(Guid guid)
        {
            var model = await _repositoryManager.GetSolvarixProjectModel(guid);
            if (model != null)
            {
                var projectViewModel = new SolvarixProjectViewModel(model);
                // Builds a fresh view model for the project and runs its select command only if
                // CanExecute allows it.
                if (projectViewModel.SelectSolvarixProjectCommand.CanExecute(null))
                {
                    projectViewModel.SelectSolvarixProjectCommand.Execute(null);
                }
            }
        }

        private void Synchronization(object sender, bool e)
        {
            RaisePropertyChanged(nameof(SynchronizationInProgress));
        }

        private async Task FetchAll()
        {
            // Skips loading entirely once a logout has been requested.
            if (!_repositoryManager.LogoutRequested)
            {
                List<SolvarixProjectViewModel> localList = new List<SolvarixProjectViewModel>();
                var models = await _repositoryManager.GetSolvarixProjectCache();
                foreach (var model in models)
                {
                    if (model == null)
                    {
                        continue;
                    }

                    var projectViewModel = new SolvarixProjectViewModel(model);
                    // Performs an insertion sort into a local list, newest first. Because the
                    // comparison is strict, a project with the same timestamp as one already
                    // placed goes after it.
                    var idx = localList.FindIndex(project => project.LastModified < projectViewModel.LastModified);
                    if (idx >= 0)
                    {
                        localList.Insert(idx, projectViewModel);
                    }
                    else
                    {
                        localList.Add(projectViewModel);
                    }
                }

                // The whole list is swapped in one main-thread pass, so the UI never sees a
                // half-built list.
                await MainThread.InvokeOnMainThreadAsync(() =>
                {
                    SolvarixProjectViewModels.Clear();

                    foreach (var projectModelViewModel in localList)
                    {
                        SolvarixProjectViewModels.Add(projectModelViewModel);
                    }
                });

                // Starts a sync only when the repository is uninitialized and no sync is already
                // active.
                if (!_repositoryManager.Initialized)
                {
                    if (_repositoryManager.SynchronizationActive)
                    {
                        return;
                    }

                    SyncNow();
                }
            }
        }

        private void RemoveProject(object sender, Guid id)
        {
            // Blocks the event-raising thread until the removal on the main thread completes.
            RemoveProjectAsync(sender, id).Wait();
        }

        private async Task RemoveProjectAsync(object sender, Guid id)
        {
            var list = GetSolvarixProjectList();
            var pv = list.FirstOrDefault(project => project.Id.Equals(id));
            if (pv != null)
            {
                await MainThread.InvokeOnMainThreadAsync(() =>
                {
                    SolvarixProjectViewModels.Remove(pv);
                });
            }
        }

        private async void UpdateProject(object sender, Guid id)
        {
            SolvarixProjectViewModel pv = null;
            var list = GetSolvarixProjectList();
            // An empty id skips the lookup, so pv stays null and the fetched model is added as a
            // new entry.
            if (id != Guid.Empty)
            {
                pv = list.FirstOrDefault(project => project.Id.Equals(id));
            }

            var model = await _repositoryManager.GetSolvarixProjectModel(id);

            if (pv == null)
            {
                await AddOrUpdate(new SolvarixProjectViewModel(model));
                return;
            }

            // The project is only repositioned when UpdateFromRepository reports a change, since a
            // newer LastModified can change its place in the order.
            if (pv.UpdateFromRepository(model))
            {
                await AddOrUpdate(pv);
            }
        }

        private async Task Clear()
        {
            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                SolvarixProjectViewModels.Clear();
            });
        }

        private async Task Sync()
        {
            await _repositoryManager.Sync();
        }

        private readonly INavigationManager _navigationManager;
        private readonly IRepositoryManager _repositoryManager;
        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics _diagnostics;
        private readonly IBrimetoLicensingV2 _licensing;
        private string _filterText;
        private ObservableCollection<SolvarixProjectViewModel> _filteredSolvarixProjectViewModels;

        /// <summary>
        /// This backing list is read through snapshots and changed only inside main-thread
        /// invocations.
        /// </summary>
        private readonly ObservableCollection<SolvarixProjectViewModel> _solvarixProjectViewModels;
    }
}
