/*
 * Adapts a List<T> to an Android list view by showing each item's ToString() in a
 * simple_list_item_1 row. Assigning Items tells the view to redraw. A list passed to the
 * constructor, or edited in place, is not announced.
 */
namespace Brimeto.Solvarix.Application.Droid.Adapter
{
    using Android.Content;
    using Android.Views;
    using Android.Widget;
    using System.Collections.Generic;

    public class ListToStringAdapter<T> : BaseAdapter<T>
    {
        private readonly LayoutInflater _inflater;
        private List<T> _items;

        public List<T> Items
        {
            get
            {
                return _items;
            }

            set
            {
                _items = value;

                NotifyDataSetChanged();
            }
        }

        public ListToStringAdapter(Context context, List<T> items = null)
        {
            _inflater = LayoutInflater.FromContext(context);
            _items = items;
        }

        public override T this[int position]
        {
            get
            {
                return _items[position];
            }
        }

        public override int Count
        {
            get
            {
                // A null list counts as empty, so the adapter can be built before any data exists.
                if (_items == null)
                    return 0;

                return _items.Count;
            }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            string text = _items[position].ToString();

            View view = convertView;
            if (view == null)
            {
                view = _inflater.Inflate
                    (Resource.Layout.simple_list_item_1, parent, false);
            }

            // If the layout root is not a TextView, the row is returned unchanged and without the
            // text.
            if (view is TextView tv)
            {
                tv.Text = text;
            }

            return view;
        }
    }
}
