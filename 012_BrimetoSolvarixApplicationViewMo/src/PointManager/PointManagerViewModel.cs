/*
 * Shows the project's points as a sortable table. RefreshPoints asks PointManagement for the text
 * of each node in the store, wraps every description in a PointViewModel that keeps its node
 * index, orders the list by the chosen column, and replaces Points. Sort changes the column or
 * direction and reorders the rows already loaded. The edit, delete, stake-out and zoom commands
 * act on SelectedPoint through its node index; stake-out and zoom send a message and then close
 * the page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Brimeto.Solvarix.Application.ViewModels.PointManager.Types;
using Brimeto.Solvarix.Core.Base.Storage;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Core.Utils.Mvvm;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Storage.Core.Types;
using Xamarin.Forms;
using Command = Brimeto.Solvarix.Core.Utils.Mvvm.Command;

namespace Brimeto.Solvarix.Application.ViewModels.PointManager
{
    /// <summary>
    /// One point of the point list, as the engine's point manager describes it.
    /// </summary>
    public class PointViewModel : NotificationBase
    {
        /// <summary>
        /// The description must hold at least six entries, in the order number, code, easting,
        /// northing, level and method type; null entries stay null, and the rest are trimmed.
        /// </summary>
        public PointViewModel(int nodeIndex, string[] description)
        {
            // This is the node's index in the store, not its row in the list; every command on the
            // point uses it.
            NodeIndex = nodeIndex;
            PointNumber = description[0]?.Trim();
            Code = description[1]?.Trim();
            Easting = description[2]?.Trim();
            Northing = description[3]?.Trim();
            Elevation = description[4]?.Trim();
            TypeString = description[5]?.Trim();
        }

        public int NodeIndex { get; }

        public string PointNumber { get; }

        public string Code { get; }

        public string Easting { get; }

        public string Northing { get; }

        public string Elevation { get; }

        public string TypeString { get; }
    }

    /// <summary>
    /// The point manager page: the project's points, sortable by each column (a second tap on the
    /// sorted column reverses it), with edit, delete, stake-out and zoom for the selected point.
    /// </summary>
    public class PointManagerViewModel : NotificationBase
    {
        private readonly ISolvarix _solvarix;
        private readonly INavigationManager _navigationManager;
        /// <summary>
        /// The collection is always replaced as a whole, never changed in place, and the setter
        /// notifies the view.
        /// </summary>
        private ObservableCollection<PointViewModel> _points = new ObservableCollection<PointViewModel>();
        private PointViewModel _selectedPoint;
        private bool _isRefreshing;
        /// <summary>
        /// None keeps the order in which the store returns the points.
        /// </summary>
        private SortColumn _sortColumn = SortColumn.None;
        private bool _sortDescending;

        public PointManagerViewModel() : this(DependencyManager.Get<ISolvarix>(), DependencyManager.Get<INavigationManager>())
        {
        }

        public PointManagerViewModel(ISolvarix solvarix, INavigationManager navigationManager)
        {
            _solvarix = solvarix;
            _navigationManager = navigationManager;
        }

        public ObservableCollection<PointViewModel> Points
        {
            get => _points;
            private set => SetProperty(ref _points, value);
        }

        public PointViewModel SelectedPoint
        {
            get => _selectedPoint;
            set => SetProperty(ref _selectedPoint, value);
        }

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value);
        }

        /// <summary>
        /// These two are only read; they raise no change notifications of their own.
        /// </summary>
        public SortColumn SortColumn => _sortColumn;

        public bool SortDescending => _sortDescending;

        /// <summary>
        /// The header of the sorted column is shown bold, all the others plain.
        /// </summary>
        public FontAttributes PointNumberHeaderFont => HeaderFont(SortColumn.PointNumber);
        public FontAttributes CodeHeaderFont => HeaderFont(SortColumn.Code);
        public FontAttributes EastingHeaderFont => HeaderFont(SortColumn.Easting);
        public FontAttributes NorthingHeaderFont => HeaderFont(SortColumn.Northing);
        public FontAttributes ElevationHeaderFont => HeaderFont(SortColumn.Elevation);
        public FontAttributes TypeHeaderFont => HeaderFont(SortColumn.Type);

        /// <summary>
        /// The points are reread every time the page appears, so changes made on the edit page show
        /// up.
        /// </summary>
        public ICommand PageAppearingCommand => new Command(RefreshPoints);

        public ICommand PageDisappearingCommand => new Command(() => { });

        public ICommand RefreshCommand => new Command(() =>
        {
            RefreshPoints();
            // Refreshing runs synchronously, so the pull-to-refresh indicator can be cleared
            // straight afterwards.
            IsRefreshing = false;
        });

        public ICommand SortCommand => new Command(o =>
        {
            // The parameter must be the exact name of a SortColumn member, such as "Easting";
            // anything else is ignored.
            if (o is string columnName && Enum.TryParse(columnName, out SortColumn sortColumn))
            {
                Sort(sortColumn);
            }
        });

        public ICommand EditPointCommand => new Command(() =>
        {
            if (SelectedPoint != null)
            {
                // The edit page always opens the point as a free node.
                _navigationManager.ShowEditNodePage(SelectedPoint.NodeIndex, (int)PointType.FreeNode);
            }
        });

        public ICommand DeletePointCommand => new Command(() =>
        {
            if (SelectedPoint == null)
            {
                return;
            }
            // After removing the node, the selection is cleared and the list reread, so the rows
            // match the store again.
            _solvarix.Store.RemoveNodes(new List<int> { SelectedPoint.NodeIndex });
            SelectedPoint = null;
            RefreshPoints();
        });

        /// <summary>
        /// Returns to the map, telling it (message "StakeoutPoint") which node to stake out.
        /// </summary>
        public ICommand StakeoutPointCommand => new Command(() =>
        {
            if (SelectedPoint == null)
            {
                return;
            }
            // The map receives only the node index as the message payload.
            MessagingCenter.Send(this, "StakeoutPoint", SelectedPoint.NodeIndex);
            _navigationManager.PopPage();
        });

        /// <summary>
        /// Returns to the map, telling it (message "ZoomToPoint") which node to show.
        /// </summary>
        public ICommand ZoomToPointCommand => new Command(() =>
        {
            if (SelectedPoint == null)
            {
                return;
            }
            MessagingCenter.Send(this, "ZoomToPoint", SelectedPoint.NodeIndex);
            _navigationManager.PopPage();
        });

        /// <summary>
        /// Reads every point of the project through the engine's point manager and keeps the
        /// chosen sort.
        /// </summary>
        public void RefreshPoints()
        {
            var pointManagement = new PointManagement(_solvarix);
            var points = new List<PointViewModel>();
            for (int i = 0; i < _solvarix.Store.NodeCount; i++)
            {
                var description = pointManagement.GetDescriptionArray(i, true,
                    PointManagement.PointManColumn.Number, PointManagement.PointManColumn.Code,
                    PointManagement.PointManColumn.Easting, PointManagement.PointManColumn.Northing,
                    PointManagement.PointManColumn.Level, PointManagement.PointManColumn.MethodType);
                // Nodes without a description are skipped, so the list can be shorter than
                // NodeCount.
                if (description == null)
                {
                    continue;
                }
                points.Add(new PointViewModel(i, description));
            }

            // The current sort is applied to the freshly read points.
            Points = new ObservableCollection<PointViewModel>(Order(points));
        }

        public void Sort(SortColumn sortColumn)
        {
            // Tapping the sorted column again flips the direction; tapping another column sorts it
            // ascending. Example: tapping Code three times gives ascending, then descending, then
            // ascending.
            _sortDescending = sortColumn == _sortColumn && !_sortDescending;
            _sortColumn = sortColumn;
            // This reorders the rows already loaded; it does not reread the store.
            Points = new ObservableCollection<PointViewModel>(Order(Points.ToList()));

            // All six header fonts are raised, since both the previous column and the new one
            // change appearance.
            RaisePropertyChanged(nameof(PointNumberHeaderFont));
            RaisePropertyChanged(nameof(CodeHeaderFont));
            RaisePropertyChanged(nameof(EastingHeaderFont));
            RaisePropertyChanged(nameof(NorthingHeaderFont));
            RaisePropertyChanged(nameof(ElevationHeaderFont));
            RaisePropertyChanged(nameof(TypeHeaderFont));
        }

        private FontAttributes HeaderFont(SortColumn sortColumn)
        {
            return _sortColumn == sortColumn ? FontAttributes.Bold : FontAttributes.None;
        }

        private IEnumerable<PointViewModel> Order(List<PointViewModel> points)
        {
            Func<PointViewModel, string> key;
            switch (_sortColumn)
            {
                case SortColumn.PointNumber: key = p => p.PointNumber; break;
                case SortColumn.Code: key = p => p.Code; break;
                case SortColumn.Easting: key = p => p.Easting; break;
                case SortColumn.Northing: key = p => p.Northing; break;
                case SortColumn.Elevation: key = p => p.Elevation; break;
                case SortColumn.Type: key = p => p.TypeString; break;
                // With no sort column, the list is returned in the order it was given.
                default: return points;
            }

            // OrderBy and OrderByDescending are stable, so rows with equal keys keep their
            // previous relative order.
            var comparer = Comparer<string>.Create(CompareValues);
            return _sortDescending ? points.OrderByDescending(key, comparer) : points.OrderBy(key, comparer);
        }

        /// <summary>
        /// Numbers compare by value (so point 10 follows point 9), other text alphabetically.
        /// </summary>
        private static int CompareValues(string a, string b)
        {
            // Both values must parse as invariant numbers: "10" then follows "9", but "A1" and
            // "10" compare as text, which puts "10" first.
            if (double.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out var x) &&
                double.TryParse(b, NumberStyles.Float, CultureInfo.InvariantCulture, out var y))
            {
                return x.CompareTo(y);
            }
            // When a value does not parse, the comparison falls back to case-insensitive ordinal
            // text; string.Compare places a null before any string.
            return string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }
}
