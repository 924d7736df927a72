/*
 * Lets the user pick records of one GIS table to relate to a source record, and sends the chosen
 * keys over MessagingCenter when the page is left. On page appearing, RefreshData runs on the
 * thread pool: it takes the table's records from the store, drops deleted ones, sorts by a chosen
 * column and restores the selection from the related key list passed in. The relationship type
 * chooses single or multiple selection, and the relationship index name chooses whether keys are
 * record keys or values of a named field, both when restoring and when returning. Add and edit
 * open a record page and subscribe for its result; a changed record triggers a reload. Cancel and
 * Ok set a flag that decides, on disappearing, whether a null result or the selection is sent.
 */
using System;
using System.Collections.Generic;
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
using Brimeto.Solvarix.StringExtension;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.TypesAndEnums;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Command = Brimeto.Solvarix.Core.Utils.Mvvm.Command;

namespace Brimeto.Solvarix.Application.ViewModels.GisManager
{
    public class GisRecordRelationshipSelectionViewModel : NotificationBase
    {
        private readonly ISolvarix _solvarix;
        private readonly INavigationManager _navigationManager;
        /// <summary>
        /// Read on page disappearing: true sends a null result; it stays false unless Cancel runs,
        /// so leaving the page any other way sends the current selection.
        /// </summary>
        private bool _cancel;
        /// <summary>
        /// Set just before the add or edit page is pushed, so the next disappearing is skipped once
        /// instead of sending a result; it is cleared by that skip.
        /// </summary>
        private bool _gisRecordPageShown;
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Becomes true after the first restore from the related key list; later refreshes then
        /// only re-map the current selection onto the rebuilt instances.
        /// </summary>
        private bool _previouslySelectedGisRecordsSelected;
        private string _relationshipIndexName;
        /// <summary>
        /// Keys from the input that mark records already related; null means there is nothing to
        /// restore.
        /// </summary>
        private List<string> _relatedValueGuidList;
        private RelationshipType _relationshipType;
        private string _filterText;
        /// <summary>
        /// Full unfiltered list; the public GisRecordViewModels view is derived from it on every
        /// read.
        /// </summary>
        private List<GisRecordViewModel> _gisRecordViewModels;
        private bool _isRefreshing;
        private GisRecordViewModel _selectedGisRecordViewModel;
        private ObservableCollection<object> _selectedGisRecordViewModelList;
        private int _sortColumnIndex;
        private SortType _sortType;

        public GisRecordRelationshipSelectionViewModel() : this(new GisRecordRelationshipSelectionInput())
        {
        }

        public GisRecordRelationshipSelectionViewModel(GisRecordRelationshipSelectionInput gisRecordRelationshipSelectionInput) : this(
            gisRecordRelationshipSelectionInput, DependencyManager.Get<ISolvarix>(), DependencyManager.Get<INavigationManager>())
        {
        }

        public GisRecordRelationshipSelectionViewModel(
            GisRecordRelationshipSelectionInput gisRecordRelationshipSelectionInput, ISolvarix solvarix,
            INavigationManager navigationManager)
        {
            // Must be assigned before SetGisDefinitionViewModel, which reads the store through it.
            _solvarix = solvarix;
            SetGisDefinitionViewModel(gisRecordRelationshipSelectionInput.GisTable);
            SourceGisId = gisRecordRelationshipSelectionInput.SourceGisId;
            RelationshipType = gisRecordRelationshipSelectionInput.RelationshipType;
            _relatedValueGuidList = gisRecordRelationshipSelectionInput.RelatedValueGuidList;
            _relationshipIndexName = gisRecordRelationshipSelectionInput.RelationshipIndexName;
            _navigationManager = navigationManager;
            _gisRecordViewModels = new List<GisRecordViewModel>();
        }

        public GisDefinitionViewModel GisDefinitionViewModel { get; private set; }

        public RelationshipType RelationshipType
        {
            get => _relationshipType;
            set
            {
                // AtLeastOneItem and SelectionMode are computed from RelationshipType, so their
                // bindings are told to re-read only when the type actually changes.
                if (SetProperty(ref _relationshipType, value, nameof(RelationshipType)))
                {
                    RaisePropertyChanged("AtLeastOneItem");
                    RaisePropertyChanged("SelectionMode");
                }
            }
        }

        public SelectionMode SelectionMode
        {
            get
            {
                // For example ManyToOne gives Multiple, while an unlisted value gives None, which
                // makes restore, edit and the result skip both selection paths.
                switch (RelationshipType)
                {
                    case RelationshipType.OneToMany:
                    case RelationshipType.OneToOne:
                        return SelectionMode.Single;
                    case RelationshipType.ManyToOne:
                    case RelationshipType.ManyToMany:
                        return SelectionMode.Multiple;
                    default:
                        return SelectionMode.None;
                }
            }
        }

        public bool AtLeastOneItem
        {
            get
            {
                switch (RelationshipType)
                {
                    case RelationshipType.OneToOne:
                    case RelationshipType.ManyToOne:
                        return true;
                    case RelationshipType.OneToMany:
                    case RelationshipType.ManyToMany:
                        return false;
                    default:
                        return false;
                }
            }
        }

        public string FilterText
        {
            get => _filterText;
            set
            {
                // Setting the same text again returns here, so the filtered list is not rebuilt.
                if (!SetProperty(ref _filterText, value, nameof(FilterText)))
                    return;

                RaisePropertyChanged(nameof(GisRecordViewModels));
            }
        }
        public string SourceGisId { get; private set; }

        /// <summary>
        /// Each read builds a new collection; a record stays when its own Contains check passes for
        /// the filter text, and an empty or null filter keeps every record.
        /// </summary>
        public ObservableCollection<GisRecordViewModel> GisRecordViewModels =>
            string.IsNullOrEmpty(FilterText)
                ? new ObservableCollection<GisRecordViewModel>(_gisRecordViewModels)
                : new ObservableCollection<GisRecordViewModel>(_gisRecordViewModels.Where(o => o.Contains(FilterText)));

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value, nameof(IsRefreshing));
        }

        public ICommand PageAppearingCommand => new Command(() =>
        {
            // A fresh token source per appearing; the token only stops a refresh that has not
            // started yet, as Task.Run does not pass it into RefreshData.
            _cancellationTokenSource = new CancellationTokenSource();
            Task.Run(RefreshData, _cancellationTokenSource.Token);
        });

        /// <summary>
        /// The result is sent when the page is left, not when an add or edit page is pushed on top.
        /// </summary>
        public ICommand PageDisappearingCommand => new Command(() =>
        {
            // Cancels the token of the last refresh started from here before deciding whether to
            // send a result.
            _cancellationTokenSource?.Cancel();

            if (_gisRecordPageShown)
            {
                _gisRecordPageShown = false;
                return;
            }

            UpdateGisRecordRelationshipSelectResult();
        });

        /// <summary>
        /// The can-execute check blocks a second refresh while IsRefreshing is true; a new Command
        /// is built on each read, so it reflects the flag at that moment.
        /// </summary>
        public ICommand RefreshCommand => new Command(RefreshData, () => !IsRefreshing);

        public GisRecordViewModel SelectedGisRecordViewModel
        {
            get => _selectedGisRecordViewModel;
            set
            {
                if (!SetProperty(ref _selectedGisRecordViewModel, value, nameof(SelectedGisRecordViewModel)))
                    return;

                // EditGisRecordCommand builds a new Command on each read, so raising its name
                // makes bindings fetch one whose can-execute check sees the new selection.
                RaisePropertyChanged("EditGisRecordCommand");
            }
        }

        public ObservableCollection<object> SelectedGisRecordViewModelList
        {
            get
            {
                // Created on first read, so restore and result code can add to it or cast it
                // without a null check.
                if (_selectedGisRecordViewModelList == null)
                    _selectedGisRecordViewModelList = new ObservableCollection<object>();

                return _selectedGisRecordViewModelList;
            }
            set
            {
                if (!SetProperty(ref _selectedGisRecordViewModelList, value, nameof(SelectedGisRecordViewModelList)))
                    return;

                RaisePropertyChanged("EditGisRecordCommand");
            }
        }

        private void RefreshData()
        {
            IsRefreshing = true;

            // Keeps records whose table name matches the definition, wraps each in a view model
            // and drops those marked deleted.
            var gisRecordViewModels = _solvarix.Store.ProjectDataContainer.GisDataModelList
                .Where(GisRecordInGisTable)
                .Select(ToGisRecordViewModel)
                .Where(o => !o.Deleted);

            // None keeps store order; otherwise records are ordered by the string value in the
            // column at SortColumnIndex.
            gisRecordViewModels = SortType == SortType.None
                ? gisRecordViewModels
                : SortType == SortType.Ascending
                    ? gisRecordViewModels.OrderBy(GisRecordValue)
                    : gisRecordViewModels.OrderByDescending(GisRecordValue);

            // A new list is built and swapped in whole, so a reader on another thread never sees
            // it half filled.
            _gisRecordViewModels = gisRecordViewModels.ToList();

            // Runs after the swap so selection is matched against the new instances rather than
            // the old ones.
            SelectPreviouslySelectedGisRecord();

            IsRefreshing = false;

            RaisePropertyChanged(nameof(GisRecordViewModels));
        }

        public int SortColumnIndex
        {
            get => _sortColumnIndex;
            set
            {
                if (!SetProperty(ref _sortColumnIndex, value, nameof(SortColumnIndex)))
                    return;

                // Re-sorts at once on the caller's thread, not through Task.Run.
                RefreshData();
            }
        }

        public SortType SortType
        {
            get => _sortType;
            set
            {
                if (!SetProperty(ref _sortType, value, nameof(SortType)))
                    return;

                RefreshData();
            }
        }

        private void SelectPreviouslySelectedGisRecord()
        {
            // After the first restore, later refreshes only re-map the current selection by
            // SolvarixGuid onto the new instances; records no longer present drop out of the
            // selection.
            if (_previouslySelectedGisRecordsSelected)
            {
                // A selection whose key is gone from the new list becomes null.
                var selectedSolvarixGuid = SelectedGisRecordViewModel?.SolvarixGuid;
                SelectedGisRecordViewModel =
                    _gisRecordViewModels.FirstOrDefault(o => string.Equals(o.SolvarixGuid, selectedSolvarixGuid));

                // Cast assumes the list holds only GisRecordViewModel items, which is all this
                // class ever adds to it.
                var selectedSolvarixGuids = SelectedGisRecordViewModelList.Cast<GisRecordViewModel>()
                    .Select(o => o.SolvarixGuid)
                    .ToList();
                SelectedGisRecordViewModelList = new ObservableCollection<object>(
                    _gisRecordViewModels.Where(o => selectedSolvarixGuids.Contains(o.SolvarixGuid)));
                return;
            }

            // Without a related list the flag stays false, so every refresh returns here and the
            // selection is left untouched.
            if (_relatedValueGuidList == null)
                return;

            _previouslySelectedGisRecordsSelected = true;

            var selectedGisRecords = new List<GisRecordViewModel>();
            // "SolvaRix_Guid" as the index name matches on the record's own key, ignoring case; any
            // other name matches on the value of the field with that name.
            if (string.Equals(_relationshipIndexName, "SolvaRix_Guid", StringComparison.CurrentCultureIgnoreCase))
            {
                selectedGisRecords.AddRange(_gisRecordViewModels.Where(o =>
                    _relatedValueGuidList.Contains(o.SolvarixGuid, StringComparer.InvariantCultureIgnoreCase)));
            }
            else
            {
                selectedGisRecords.AddRange(
                    _gisRecordViewModels.Where(o => _relatedValueGuidList.Contains(
                        o.RecordValueViewModels.FirstOrDefault(v =>
                            string.Equals(v.Name, _relationshipIndexName, StringComparison.CurrentCultureIgnoreCase))?.Value)));
            }

            if (SelectionMode == SelectionMode.Single)
            {
                // Single mode takes only the first match in sorted order; other matches are
                // ignored.
                SelectedGisRecordViewModel = selectedGisRecords.FirstOrDefault();
            }
            else if (SelectionMode == SelectionMode.Multiple)
            {
                // Items are added to the existing list, so each raises its own collection change.
                selectedGisRecords.ForEach(o => SelectedGisRecordViewModelList.Add(o));
            }
        }

        public ICommand CancelCommand => new Command(Cancel);

        private void Cancel()
        {
            _cancel = true;
            // Popping the page leads to the disappearing handler, which reads _cancel.
            _navigationManager.PopPage();
        }

        public ICommand OkCommand => new Command(Ok);

        private void Ok()
        {
            _cancel = false;
            _navigationManager.PopPage();
        }

        /// <summary>
        /// Adding is offered only for tables that are not spatial.
        /// </summary>
        public ICommand AddGisRecordCommand => new Command(AddGis, () => !GisDefinitionViewModel.IsSpatialType);

        private void AddGis()
        {
            // Subscribes before the page is shown; the key carries SourceGisId so only results for
            // this source record reach RefreshGisManagerView.
            MessagingCenter.Subscribe<GisRecordEditViewModel, GisRecordEditResult>(this, "GisRecordEditResult_" + SourceGisId, RefreshGisManagerView);

            _gisRecordPageShown = true;
            _navigationManager.ShowGisDisplayPage(GisEntryStatus.AddGis,
                -1, GisDefinitionViewModel.Name, null, SourceGisId);
        }

        public ICommand EditGisRecordCommand => new Command(EditGis, () =>
        {
            // Editing needs exactly one record: the single selection, or a multiple selection with
            // a count of one.
            return (SelectionMode == SelectionMode.Single && SelectedGisRecordViewModel != null) ||
                   (SelectionMode == SelectionMode.Multiple && SelectedGisRecordViewModelList.Count == 1);
        });

        private void EditGis()
        {
            string solvarixGuid = null;

            if (SelectionMode == SelectionMode.Single && SelectedGisRecordViewModel != null)
                solvarixGuid = SelectedGisRecordViewModel.SolvarixGuid;

            if (SelectionMode == SelectionMode.Multiple)
            {
                // Only index 0 is read, which the can-execute check ties to a count of one.
                var gisRecordViewModel = SelectedGisRecordViewModelList[0] as GisRecordViewModel;
                solvarixGuid = gisRecordViewModel?.SolvarixGuid;
            }

            // Nothing is opened when no key was found, and the flag and subscription are not set.
            if (string.IsNullOrEmpty(solvarixGuid))
                return;

            MessagingCenter.Subscribe<GisRecordEditViewModel, GisRecordEditResult>(this, "GisRecordEditResult_" + SourceGisId, RefreshGisManagerView);

            _gisRecordPageShown = true;
            _navigationManager.ShowGisDisplayPage(GisEntryStatus.EditGis,
                -1, GisDefinitionViewModel.Name, solvarixGuid, SourceGisId);
        }

        private void RefreshGisManagerView(GisRecordEditViewModel gisRecordEditViewModel, GisRecordEditResult gisRecordEditResult)
        {
            // A null result or one for another source record leaves the subscription in place.
            if (gisRecordEditResult == null)
                return;

            if (!string.Equals(gisRecordEditResult.SourceGisId, SourceGisId))
                return;

            // Unsubscribes on the first matching result, changed or not, so each add or edit
            // subscribes anew.
            MessagingCenter.Unsubscribe<GisRecordEditViewModel, GisRecordEditResult>(this,
                $"GisRecordEditResult_{SourceGisId}");

            // Only a result with GisChanged set reloads the list; the reload goes through Task.Run
            // like page appearing.
            if (!gisRecordEditResult.GisChanged)
                return;

            _cancellationTokenSource = new CancellationTokenSource();
            Task.Run(RefreshData, _cancellationTokenSource.Token);
        }

        private void SetGisDefinitionViewModel(string gisInputGisTable)
        {
            // An empty or unmatched table name leaves GisDefinitionViewModel unset.
            if (string.IsNullOrEmpty(gisInputGisTable))
                return;

            var gisDefinitionModel =
                _solvarix.Store.GisDefinitionModelList.FirstOrDefault(o =>
                    string.Equals(o.Name, gisInputGisTable));

            if (gisDefinitionModel == null)
                return;

            GisDefinitionViewModel = new GisDefinitionViewModel(gisDefinitionModel);

            RaisePropertyChanged("GisDefinitionModel");
        }

        private void UpdateGisRecordRelationshipSelectResult()
        {
            // A cancel is reported as a null result under the same message name, which tells a
            // subscriber apart from an empty selection.
            if (_cancel)
                MessagingCenter.Send(this, "GisRecordRelationshipSelectionResult",
                    (GisRecordRelationshipSelectionResult)null);
            else
            {
                var gisRecordRelationshipSelectionResult = new GisRecordRelationshipSelectionResult();
                gisRecordRelationshipSelectionResult.SolvarixSelectedIndexList = new List<string>();
                var gisRecordViewModelList = new List<GisRecordViewModel>();

                // In single mode with nothing selected, an empty key list is sent rather than
                // null.
                if (SelectionMode == SelectionMode.Single)
                {
                    if (SelectedGisRecordViewModel != null)
                    {
                        gisRecordViewModelList.Add(SelectedGisRecordViewModel);
                    }
                }
                else if (SelectionMode == SelectionMode.Multiple)
                {
                    // Multiple mode returns every selected record, in the order they sit in the
                    // selection list.
                    gisRecordViewModelList.AddRange(SelectedGisRecordViewModelList.Cast<GisRecordViewModel>());
                }

                // Returned keys use the same rule as the restore step: record key for
                // "SolvaRix_Guid", else the named field's value, which is null when the record lacks
                // that field.
                if (string.Equals(_relationshipIndexName, "SolvaRix_Guid", StringComparison.CurrentCultureIgnoreCase))
                    gisRecordRelationshipSelectionResult.SolvarixSelectedIndexList.AddRange(
                        gisRecordViewModelList.Select(o => o.SolvarixGuid));
                else
                    gisRecordRelationshipSelectionResult.SolvarixSelectedIndexList.AddRange(
                        gisRecordViewModelList.Select(o => o.RecordValueViewModels.FirstOrDefault(v =>
                                string.Equals(v.Name, _relationshipIndexName, StringComparison.CurrentCultureIgnoreCase))
                            ?.Value));

                MessagingCenter.Send(this, "GisRecordRelationshipSelectionResult", gisRecordRelationshipSelectionResult);
            }
        }

        private bool GisRecordInGisTable(Storage.Core.Model.Gis.GisRecordModel gisRecordModel)
        {
            // An exact, case-sensitive match of the record's table name against the definition
            // name.
            return string.Equals(gisRecordModel.TableName, GisDefinitionViewModel.Name);
        }

        private GisRecordViewModel ToGisRecordViewModel(GisRecordModel arg)
        {
            return new GisRecordViewModel(arg, GisDefinitionViewModel);
        }

        private string GisRecordValue(GisRecordViewModel arg)
        {
            // SortColumnIndex is used as a position in the record's field list, so column 2 sorts
            // by the third value.
            return arg.RecordValueViewModels[SortColumnIndex].Value;
        }
    }
}
