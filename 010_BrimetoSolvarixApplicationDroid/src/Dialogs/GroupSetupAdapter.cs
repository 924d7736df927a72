/*
 * Shows name and value pairs in a list, one row each. The items cannot change after they are
 * built. The adapter fills two text views in each row from the layout it is given.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    /// <summary>
    /// One row of the coordinate-system group setup list.
    /// </summary>
    public class GroupSetupItem
    {
        public GroupSetupItem(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public string Value { get; }
    }

    /// <summary>
    /// Shows the group setup rows of the coordinate-system dialog, each inflated from the row layout it is given.
    /// </summary>
    public class GroupSetupAdapter : BaseAdapter<GroupSetupItem>
    {
        private readonly Activity _context;
        private readonly List<GroupSetupItem> _items;
        private readonly int _rowLayout;

        public GroupSetupAdapter(Activity context, List<GroupSetupItem> items, int rowLayout)
        {
            _context = context;
            _items = items;
            _rowLayout = rowLayout;
        }

        public override int Count => _items.Count;

        /// <summary>
        /// A position outside 0 to Count - 1 throws from the list indexer.
        /// </summary>
        public override GroupSetupItem this[int position] => _items[position];

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row is reused, and both of its texts are overwritten below, so no value
            // from an earlier item is left behind.
            var view = convertView ?? _context.LayoutInflater.Inflate(_rowLayout, parent, false);
            // The row layout must contain both row_param_text and row_param_value, or setting Text
            // throws.
            view.FindViewById<TextView>(Resource.Id.row_param_text).Text = _items[position].Name;
            view.FindViewById<TextView>(Resource.Id.row_param_value).Text = _items[position].Value;
            return view;
        }
    }
}
