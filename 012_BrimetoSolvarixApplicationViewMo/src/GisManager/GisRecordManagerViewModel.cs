/*
 * Drives a page that lists the records of one GIS table. The constructor looks up the table's
 * definition in the store. Appearing, editing and deleting each start a background refresh that
 * rebuilds the record list from the store, and every read of GisRecordViewModels applies
 * FilterText to that list. Add and edit navigate to an edit page and listen for a single
 * GisRecordEditResult in return. Delete goes through a prompt message whose action removes the
 * record. On disappearing, the page publishes a GisRecordManagerResult built from the shared
 * _hasDeletedGisRecord, _gisRecordManagerAction and the current selection.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Brimeto.Solvarix.Application.ViewModels.GisManager.Input;
using Brimeto.Solvarix.Application.ViewModels.GisManager.Results;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Core.Utils.Mvvm;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.TypesAndEnums;
using Xamarin.Forms;
using Command = Brimeto.Solvarix.Core.Utils.Mvvm.Command;
using Xamarin.Forms.Internals;

namespace Brimeto.Solvarix.Application.ViewModels.GisManager {
    public class GisRecordManagerViewModel : NotificationBase {
        #region Fields

        readonly ISolvarix _solvarix;

        readonly INavigationManager _navigationManager;

        readonly ITranslationManager _translationManager;

        // Cancellation token source to allow the user to cancel
        CancellationTokenSource _cancellationTokenSource;

        // What the user did with any gis records when they left this page
        GisRecordManagerAction _gisRecordManagerAction;

        // Determines whether the user deleted a gis record
        bool _hasDeletedGisRecord;

        GisDefinitionViewModel _gisDefinitionViewModel;

        string _filterText;

        /// <summary>
        /// Holds the full sorted list before filtering. It is replaced whole on each refresh, never
        /// changed in place.
        /// </summary>
        System.Collections.Generic.List<GisRecordViewModel> _gisRecordList;

        bool _isRefreshing;

        int _sortColumnIndex;

        SortType _sortType;

        GisRecordViewModel _selectedGisRecordViewModel;

        #endregion

        #region Properties

        /// <summary>
        /// Information about the associated gis definition
        /// </summary>
        public GisDefinitionViewModel GisDefinitionViewModel {
            get => _gisDefinitionViewModel;
            private set => _gisDefinitionViewModel = value;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Passing null makes Initialize return early, so GisDefinitionViewModel stays null.
        /// </summary>
        public GisRecordManagerViewModel() : this(null)
        {
        }

        public GisRecordManagerViewModel(GisManagerInput gisManagerInput)
            : this(
                gisManagerInput,
                DependencyManager.Get<ISolvarix>(),
                DependencyManager.Get<INavigationManager>(),
                DependencyManager.Get<ITranslationManager>()) {
        }

        public GisRecordManagerViewModel(
            GisManagerInput gisManagerInput,
            ISolvarix solvarix,
            INavigationManager navigationManager,
            ITranslationManager translationManager) {
            _solvarix = solvarix;

            _navigationManager = navigationManager;

            // Initialize reads _solvarix.Store, so _solvarix must be assigned before this call.
            Initialize(gisManagerInput);

            _translationManager = translationManager;

            _gisRecordList = new System.Collections.Generic.List<GisRecordViewModel>();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// A string used for filtering the list of gis records
        /// </summary>
        public string FilterText {
            get => _filterText;
            set {
                // Returns early when the value is unchanged, so retyping the same text raises no
                // list change.
                if (!SetProperty(ref _filterText, value)) {
                    return;
                }

                RaisePropertyChanged(nameof(GisRecordViewModels));
            }
        }

        /// <summary>
        /// List of gis records contained within this page
        /// </summary>
        public ObservableCollection<GisRecordViewModel> GisRecordViewModels {
            get {
                // Null or empty text keeps every record. Otherwise each record decides for itself
                // through Contains. For example, text "oak" keeps only records whose
                // Contains("oak") returns true.
                var filteredGisRecordViewModels =
                    string.IsNullOrEmpty(FilterText)
                    ? _gisRecordList
                    : _gisRecordList.Where(gisRecordViewModel => gisRecordViewModel.Contains(FilterText));

                // Each read builds a new collection. Bound views therefore get a fresh snapshot
                // after every GisRecordViewModels change notification, not incremental updates.
                return new ObservableCollection<GisRecordViewModel>(filteredGisRecordViewModels);
            }
        }

        public bool IsRefreshing {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Command for notifying us that the page is appearing
        /// </summary>
        public ICommand PageAppearingCommand => new Command(() =>
        {
            _cancellationTokenSource = new CancellationTokenSource();
            Task.Run(RefreshGisRecordViewModels, _cancellationTokenSource.Token);
        });

        /// <summary>
        /// Command for notifying us that the page is disappearing
        /// </summary>
        public ICommand PageDisappearingCommand => new Command(() =>
        {
            // Null-conditional because the page can disappear before it ever appeared and created
            // a source.
            _cancellationTokenSource?.Cancel();

            SendGisRecordManagerResultMessage();
        });

        /// <summary>
        /// Command for refreshing the list of gis records
        /// </summary>
        public ICommand RefreshCommand => new Command(RefreshGisRecordViewModels,
            () => !IsRefreshing);

        /// <summary>
        /// Runs on the caller's thread when called from the sort setters, and on a thread-pool
        /// thread when started through Task.Run.
        /// </summary>
        void RefreshGisRecordViewModels()
        {
            IsRefreshing = true;

            // Takes only records whose TableName exactly matches the definition name (ordinal,
            // case-sensitive), wraps each one, then drops those marked Deleted. The query is lazy
            // until ToList runs below.
            var newGisRecordViewModels =
                _solvarix.Store.ProjectDataContainer.GisDataModelList
                    .Where(gisRecordModel => string.Equals(gisRecordModel.TableName, GisDefinitionViewModel.Name))
                    .Select(gisRecordModel => new GisRecordViewModel(gisRecordModel, GisDefinitionViewModel))
                    .Where(gisRecordViewModel => !gisRecordViewModel.Deleted);

            // If we have a column to sort by, then sort it
            if (SortType != SortType.None) {
                // SortColumnIndex picks the entry in each record's RecordValueViewModels. For
                // example, Ascending with index 2 orders records by their third value.
                newGisRecordViewModels = SortType == SortType.Ascending
                    ? newGisRecordViewModels.OrderBy(gisRecordViewModel =>
                        gisRecordViewModel.RecordValueViewModels[SortColumnIndex].Value)
                    : newGisRecordViewModels.OrderByDescending(gisRecordViewModel =>
                        gisRecordViewModel.RecordValueViewModels[SortColumnIndex].Value);
            }

            // A new list is built and swapped in whole. The new records only appear once
            // GisRecordViewModels is raised at the end.
            _gisRecordList = newGisRecordViewModels.ToList();

            IsRefreshing = false;

            RaisePropertyChanged(nameof(GisRecordViewModels));
        }

        /// <summary>
        /// The column index used for sorting the list of gis records
        /// </summary>
        public int SortColumnIndex {
            get => _sortColumnIndex;
            set {
                // Only a real change triggers a refresh, so setting the same column again does not
                // rebuild the list.
                if (!SetProperty(ref _sortColumnIndex, value)) {
                    return;
                }

                RefreshGisRecordViewModels();
            }
        }

        public SortType SortType {
            get => _sortType;
            set {
                // Setting None skips the ordering step on the next rebuild, so records keep the
                // store's order.
                if (!SetProperty(ref _sortType, value)) {
                    return;
                }

                RefreshGisRecordViewModels();
            }
        }

        public GisRecordViewModel SelectedGisRecordViewModel {
            get => _selectedGisRecordViewModel;
            set {
                if (!SetProperty(ref _selectedGisRecordViewModel, value)) {
                    return;
                }

                // The commands are rebuilt on each read, so raising their names makes bindings
                // fetch new instances and re-check canExecute against the new selection.
                RaisePropertyChanged(nameof(EditGisRecordCommand));
                RaisePropertyChanged(nameof(ZoomToGisCommand));
                RaisePropertyChanged(nameof(DeleteGisCommand));
            }
        }

        /// <summary>
        /// Command for adding a new gis record
        /// </summary>
        public ICommand AddGisRecordCommand => new Command(() =>
        {
            // The subscription is made before navigation so the edit page's result is caught.
            // HandleGisRecordEditResult removes it again.
            MessagingCenter.Subscribe<GisRecordEditViewModel, GisRecordEditResult>(
                this,
                nameof(GisRecordEditResult), HandleGisRecordEditResult);

            _navigationManager.ShowGisDisplayPage(GisEntryStatus.AddGis, -1, GisDefinitionViewModel.Name);
        }, () => !GisDefinitionViewModel.IsSpatialType);

        /// <summary>
        /// Command for editing an existing gis record
        /// </summary>
        public ICommand EditGisRecordCommand => new Command(() =>
        {
            if (SelectedGisRecordViewModel == null) {
                return;
            }

            MessagingCenter.Subscribe<GisRecordEditViewModel, GisRecordEditResult>(
                this,
                nameof(GisRecordEditResult), HandleGisRecordEditResult);

            // The selected record's SolvarixGuid tells the display page which record to edit.
            _navigationManager.ShowGisDisplayPage(GisEntryStatus.EditGis, -1, GisDefinitionViewModel.Name,
                SelectedGisRecordViewModel.SolvarixGuid);
        }, () => SelectedGisRecordViewModel != null);

        void HandleGisRecordEditResult(GisRecordEditViewModel gisRecordEditViewModel,
            GisRecordEditResult gisRecordEditResults)
        {
            // Unsubscribing first means only one result is handled per navigation, and the next
            // add or edit does not stack a second handler.
            MessagingCenter.Unsubscribe<GisRecordEditViewModel, GisRecordEditResult>(this, nameof(GisRecordEditResult));

            if (gisRecordEditResults == null) {
                return;
            }

            // User may have edited the attributes or the graphics for this record
            if (gisRecordEditResults.GisChanged) {
                _cancellationTokenSource = new CancellationTokenSource();
                Task.Run(RefreshGisRecordViewModels, _cancellationTokenSource.Token);
            }
        }

        /// <summary>
        /// Command for showing the selected GIS record on the map
        /// </summary>
        public ICommand ZoomToGisCommand => new Command(() =>
        {
            if (SelectedGisRecordViewModel == null || !SelectedGisRecordViewModel.HasGraphicIds) {
                return;
            }

            // Nothing else happens here. Popping the page triggers PageDisappearingCommand, which
            // reports ZoomTo together with the selected record's guid.
            _gisRecordManagerAction = GisRecordManagerAction.ZoomTo;

            _navigationManager.PopPage();
        }, () => SelectedGisRecordViewModel != null && SelectedGisRecordViewModel.HasGraphicIds);

        /// <summary>
        /// Command for removing the selected GIS record
        /// </summary>
        public ICommand DeleteGisCommand => new Command(() =>
        {
            if (SelectedGisRecordViewModel == null) {
                return;
            }

            // The prompt is built from translated text ids, and its single choice carries the
            // delete action. The lambda reads SelectedGisRecordViewModel when the user confirms,
            // not when the prompt is built.
            var actionAlertModel = new ActionAlertModel {
                Cancel = _translationManager.GetTranslationFromId("_Cancel"),
                Title = _translationManager.GetTranslationFromId("_gl_Delete"),
                Message = _translationManager.GetTranslationFromId("SureToDeleteQueryPage"),
                ChoicesText = new System.Collections.Generic.List<string> {
                    _translationManager.GetTranslationFromId("_gl_Delete")
                },
                ChoicesActions = new System.Collections.Generic.List<Action> {
                    () =>
                    {
                        _solvarix.GisMain
                            .RemoveGisRecord(GisDefinitionViewModel.Name, (GisRecordModel)SelectedGisRecordViewModel);

                        // User deleted a gisRecordModel
                        _hasDeletedGisRecord = true;

                        // If this gis record was drawn on the map, then delete the graphics
                        if (SelectedGisRecordViewModel.HasGraphicIds) {
                            // Graphic ids are read from the selection before it is cleared on the
                            // next line. Reversing these steps would dereference null.
                            _solvarix.Store.REA_DeleteGraphics_Entry(SelectedGisRecordViewModel.GraphicIdList);
                        }

                        SelectedGisRecordViewModel = null;

                        _cancellationTokenSource = new CancellationTokenSource();
                        Task.Run(RefreshGisRecordViewModels, _cancellationTokenSource.Token);
                    }
                }
            };

            // The alert is shown by whoever subscribes to "DeleteRecordPrompt". This class only
            // publishes the request.
            MessagingCenter.Send(this, "DeleteRecordPrompt", actionAlertModel);
        }, () => SelectedGisRecordViewModel != null);

        #endregion

        void Initialize(GisManagerInput gisManagerInput)
        {
            // Any of the early returns leaves GisDefinitionViewModel null. The first definition
            // whose Name exactly equals the table name wins.
            if (gisManagerInput == null) {
                return;
            }

            if (string.IsNullOrEmpty(gisManagerInput.TableName)) {
                return;
            }

            // Determine the gis definition for this table
            var gisDefinitionModel = _solvarix.Store.GisDefinitionModelList.FirstOrDefault(gisDefinitionModel =>
                string.Equals(gisDefinitionModel.Name, gisManagerInput.TableName));

            if (gisDefinitionModel == null) {
                return;
            }

            GisDefinitionViewModel = new GisDefinitionViewModel(gisDefinitionModel);

            RaisePropertyChanged(nameof(GisDefinitionModel));
            // Re-raised because its canExecute depends on the definition just set.
            RaisePropertyChanged(nameof(AddGisRecordCommand));
        }

        void SendGisRecordManagerResultMessage()
        {
            // Assumes GisDefinitionViewModel was set by Initialize.
            var gisRecordManagerResult = new GisRecordManagerResult { TableName = GisDefinitionViewModel.Name };

            // User removed a gis record
            gisRecordManagerResult.DeletedGisRecord = _hasDeletedGisRecord;

            // Only if and action was requested
            if (_gisRecordManagerAction != GisRecordManagerAction.None) {
                gisRecordManagerResult.GisRecordManagerAction = _gisRecordManagerAction;
                gisRecordManagerResult.GisRecordGuid = SelectedGisRecordViewModel.SolvarixGuid;
            }

            // Listeners subscribe to "GisRecordManagerResult" to react to deletions or to zoom to
            // the returned record.
            MessagingCenter.Send(this, "GisRecordManagerResult", gisRecordManagerResult);
        }
    }
}
