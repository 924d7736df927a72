/*
 * Shows a table: a horizontal header StackLayout built from HeaderItemsSource, above a
 * CollectionView of rows that each lay out one item's value collection as cells. Each bindable
 * property forwards its value to the inner views. The header is rebuilt when its items or template
 * change, and the row template is rebuilt when ItemTemplate or ValueNameSource change. Selection
 * is copied both ways between the CollectionView and SelectedItem/SelectedItems; the shared
 * _updatingSelection flag stops the copies from echoing back. SortBy only records the column and
 * direction in two-way properties; nothing here reorders ItemsSource.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Brimeto.Solvarix.TypesAndEnums;
using Xamarin.Forms;

namespace Brimeto.Solvarix.Application.Views.UiElements
{
    /// <summary>
    /// A table with a header row and one row per item. The header cells come from
    /// HeaderItemsSource (drawn with HeaderItemTemplate); a row's cells are the collection its
    /// item holds under the property named by ValueNameSource (drawn with ItemTemplate). Tapping a
    /// header sorts by that column, a second tap reverses the order (SortColumnIndex, SortType).
    /// With AtLeastOneItem a tap can't clear the last selected item.
    /// </summary>
    public class DynamicGridView : StackLayout
    {
        /// <summary>
        /// Both header properties call BuildHeader, which does nothing until both are set, so they
        /// can be assigned in either order.
        /// </summary>
        public static readonly BindableProperty HeaderItemsSourceProperty =
            BindableProperty.Create(nameof(HeaderItemsSource), typeof(IEnumerable), typeof(DynamicGridView), null,
                propertyChanged: (b, o, n) => ((DynamicGridView)b).BuildHeader());

        public static readonly BindableProperty HeaderItemTemplateProperty =
            BindableProperty.Create(nameof(HeaderItemTemplate), typeof(DataTemplate), typeof(DynamicGridView), null,
                propertyChanged: (b, o, n) => ((DynamicGridView)b).BuildHeader());

        /// <summary>
        /// The items go straight to the inner CollectionView; no copy or wrapper sits between them.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(DynamicGridView), null,
                propertyChanged: (b, o, n) => ((DynamicGridView)b)._rows.ItemsSource = (IEnumerable)n);

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(DynamicGridView), null,
                propertyChanged: (b, o, n) => ((DynamicGridView)b).BuildRowTemplate());

        public static readonly BindableProperty ValueNameSourceProperty =
            BindableProperty.Create(nameof(ValueNameSource), typeof(string), typeof(DynamicGridView), null,
                propertyChanged: (b, o, n) => ((DynamicGridView)b).BuildRowTemplate());

        /// <summary>
        /// Pushing a value into _rows raises SelectionChanged, and the handler writes the same
        /// value back, so no loop forms.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty =
            BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(DynamicGridView), null, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((DynamicGridView)b)._rows.SelectedItem = n);

        /// <summary>
        /// The default of Single matches the mode _rows is created with, so the two agree before
        /// anything is bound.
        /// </summary>
        public static readonly BindableProperty SelectionModeProperty =
            BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(DynamicGridView), SelectionMode.Single,
                propertyChanged: (b, o, n) => ((DynamicGridView)b)._rows.SelectionMode = (SelectionMode)n);

        /// <summary>
        /// The old and new lists are both passed on, so the handler can move the CollectionChanged
        /// subscription from one list to the other.
        /// </summary>
        public static readonly BindableProperty SelectedItemsProperty =
            BindableProperty.Create(nameof(SelectedItems), typeof(IList<object>), typeof(DynamicGridView), null, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((DynamicGridView)b).OnSelectedItemsChanged((IList<object>)o, (IList<object>)n));

        /// <summary>
        /// There is no change callback; the value is read only when a selection change arrives.
        /// </summary>
        public static readonly BindableProperty AtLeastOneItemProperty =
            BindableProperty.Create(nameof(AtLeastOneItem), typeof(bool), typeof(DynamicGridView), false);

        public static readonly BindableProperty SortTypeProperty =
            BindableProperty.Create(nameof(SortType), typeof(SortType), typeof(DynamicGridView), SortType.None, BindingMode.TwoWay);

        /// <summary>
        /// -1 means no column is sorted yet; a column tap writes the new index back through the
        /// two-way binding.
        /// </summary>
        public static readonly BindableProperty SortColumnIndexProperty =
            BindableProperty.Create(nameof(SortColumnIndex), typeof(int), typeof(DynamicGridView), -1, BindingMode.TwoWay);

        /// <summary>
        /// The header and each row built in BuildRowTemplate both use zero spacing, so column
        /// widths come only from the cell templates.
        /// </summary>
        private readonly StackLayout _header = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };
        private readonly CollectionView _rows = new CollectionView { SelectionMode = SelectionMode.Single };

        public DynamicGridView()
        {
            Spacing = 0;
            Children.Add(_header);
            Children.Add(_rows);
            // Every selection change in the rows passes through OnRowsSelectionChanged, including
            // changes this class makes itself.
            _rows.SelectionChanged += OnRowsSelectionChanged;
        }

        public IList<object> SelectedItems
        {
            get => (IList<object>)GetValue(SelectedItemsProperty);
            set => SetValue(SelectedItemsProperty, value);
        }

        public bool AtLeastOneItem
        {
            get => (bool)GetValue(AtLeastOneItemProperty);
            set => SetValue(AtLeastOneItemProperty, value);
        }

        /// <summary>
        /// Set while this class writes to _rows or to its own selection properties, so the handlers
        /// that those writes trigger return early.
        /// </summary>
        private bool _updatingSelection;

        private void OnRowsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores the events raised by this class's own writes below, which would otherwise
            // re-enter and undo them.
            if (_updatingSelection)
            {
                return;
            }

            // A selection emptied by a tap is put back when at least one item must stay selected.
            if (AtLeastOneItem && e.CurrentSelection.Count == 0 && e.PreviousSelection.Count > 0)
            {
                _updatingSelection = true;
                // In Multiple mode the whole previous set is restored; in Single mode only its one
                // item, which is present because the previous count is above zero.
                if (_rows.SelectionMode == SelectionMode.Multiple)
                {
                    _rows.SelectedItems = new List<object>(e.PreviousSelection);
                }
                else
                {
                    _rows.SelectedItem = e.PreviousSelection[0];
                }
                _updatingSelection = false;
                return;
            }

            // The flag is set because assigning SelectedItems calls OnSelectedItemsChanged, which
            // would otherwise push the list straight back into _rows.
            _updatingSelection = true;
            SelectedItem = _rows.SelectedItem;
            if (_rows.SelectionMode == SelectionMode.Multiple)
            {
                // A new collection is bound on each change rather than editing the bound list, so
                // the two-way binding sees a new value. In Single mode SelectedItems is left
                // untouched.
                SelectedItems = new ObservableCollection<object>(e.CurrentSelection);
            }
            _updatingSelection = false;
        }

        // The bound list may be filled in place (the view model's earlier selection), so its changes reach the rows too.
        private void OnSelectedItemsChanged(IList<object> oldItems, IList<object> selectedItems)
        {
            // Unhooks the list that is no longer bound, so its later edits stop reaching the rows.
            if (oldItems is INotifyCollectionChanged oldList)
                oldList.CollectionChanged -= OnSelectedItemsCollectionChanged;
            if (selectedItems is INotifyCollectionChanged newList)
                newList.CollectionChanged += OnSelectedItemsCollectionChanged;
            OnSelectedItemsChanged(selectedItems);
        }

        /// <summary>
        /// Any add, remove or reset copies the whole bound list again rather than applying the
        /// single change.
        /// </summary>
        private void OnSelectedItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => OnSelectedItemsChanged(SelectedItems);

        private void OnSelectedItemsChanged(IList<object> selectedItems)
        {
            // Only Multiple mode takes a list; Single mode follows SelectedItem alone.
            if (_updatingSelection || _rows.SelectionMode != SelectionMode.Multiple)
            {
                return;
            }
            _updatingSelection = true;
            // A null list clears the selection. ToList gives _rows its own copy, separate from the
            // bound list.
            _rows.SelectedItems = selectedItems == null ? new List<object>() : selectedItems.ToList();
            _updatingSelection = false;
        }

        public IEnumerable HeaderItemsSource
        {
            get => (IEnumerable)GetValue(HeaderItemsSourceProperty);
            set => SetValue(HeaderItemsSourceProperty, value);
        }

        public DataTemplate HeaderItemTemplate
        {
            get => (DataTemplate)GetValue(HeaderItemTemplateProperty);
            set => SetValue(HeaderItemTemplateProperty, value);
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public string ValueNameSource
        {
            get => (string)GetValue(ValueNameSourceProperty);
            set => SetValue(ValueNameSourceProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public SelectionMode SelectionMode
        {
            get => (SelectionMode)GetValue(SelectionModeProperty);
            set => SetValue(SelectionModeProperty, value);
        }

        public SortType SortType
        {
            get => (SortType)GetValue(SortTypeProperty);
            set => SetValue(SortTypeProperty, value);
        }

        public int SortColumnIndex
        {
            get => (int)GetValue(SortColumnIndexProperty);
            set => SetValue(SortColumnIndexProperty, value);
        }

        /// <summary>
        /// The first tap on a column sorts ascending, each further tap on it flips the order.
        /// </summary>
        public void SortBy(int columnIndex)
        {
            // Example: column 2 ascending and a tap on 2 gives descending; another tap on 2 fails
            // this test and gives ascending again; a tap on 3 gives column 3 ascending.
            if (SortColumnIndex == columnIndex && SortType == SortType.Ascending)
            {
                SortType = SortType.Descending;
            }
            else
            {
                SortColumnIndex = columnIndex;
                SortType = SortType.Ascending;
            }
        }

        private void BuildHeader()
        {
            // Clearing first makes every rebuild start empty, and with either source missing the
            // header stays empty.
            _header.Children.Clear();
            if (HeaderItemsSource == null || HeaderItemTemplate == null)
            {
                return;
            }

            int index = 0;
            foreach (var headerItem in HeaderItemsSource)
            {
                // The template's root must be a View, because a Cell root would make this cast
                // throw.
                var view = (View)HeaderItemTemplate.CreateContent();
                view.BindingContext = headerItem;
                // Each pass copies the index into its own local, so every tap handler keeps the
                // column it was built for and not the final count.
                var columnIndex = index++;
                var tap = new TapGestureRecognizer();
                tap.Tapped += (s, e) => SortBy(columnIndex);
                view.GestureRecognizers.Add(tap);
                _header.Children.Add(view);
            }
        }

        private void BuildRowTemplate()
        {
            // Both values are captured now, so rows created later by the template use the settings
            // of this build; a later change calls this method again and replaces the template.
            var cellTemplate = ItemTemplate;
            var valueName = ValueNameSource;
            // Until both are set, the existing row template stays as it was.
            if (cellTemplate == null || string.IsNullOrEmpty(valueName))
            {
                return;
            }

            // Each row binds its cells to the property path in ValueNameSource on the row's item.
            // Example: with "Values" and an item whose Values holds three entries, the row gets
            // three cells, each drawn by ItemTemplate with one entry as its context.
            _rows.ItemTemplate = new DataTemplate(() =>
            {
                var row = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };
                BindableLayout.SetItemTemplate(row, cellTemplate);
                row.SetBinding(BindableLayout.ItemsSourceProperty, valueName);
                return row;
            });
        }
    }
}
