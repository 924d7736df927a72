/*
 * Shows a list of IFeatureItem entries in an Android list view. Each row is inflated from
 * recyc_item_linlayout, with the item's drawable in imageIcon and its name in txtTitle. Rows reuse
 * convertView when one is given. The real item comes from GetItemAtPosition, because GetItem and
 * GetItemId both return the position itself.
 */
namespace Brimeto.Solvarix.Application.Droid.Adapter
{
    using Android.App;
    using Android.Views;
    using Android.Widget;
    using System.Collections.Generic;

    public class IFeatureListAdapter : BaseAdapter
    {
        Activity context;
        /// <summary>
        /// Kept by reference, so Count and the rows follow later changes to the caller's list.
        /// </summary>
        public List<IFeatureItem> items;

        public IFeatureListAdapter(Activity context, List<IFeatureItem> menu_items)
        {
            this.context = context;
            items = menu_items;
        }

        public override int Count
        {
            get
            {
                return items.Count;
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }
        public IFeatureItem GetItemAtPosition(int position)
        {
            return items[position];
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            IFeatureItem o = items[position];
            View view = convertView;
            if (view == null)
            {
                view = context.LayoutInflater.Inflate
                    (Resource.Layout.recyc_item_linlayout, parent, false);
            }
            var outerlinlay = view as LinearLayout;
            if (outerlinlay != null)
            {
                ImageView imageicon =
                    outerlinlay.FindViewById(Resource.Id.imageIcon)
                    as ImageView;
                if (imageicon != null)
                {
                    // iconID is used directly as a drawable resource id.
                    imageicon.SetImageResource(o.iconID);
                }

                TextView txtViewtitle =
                    outerlinlay.FindViewById(Resource.Id.txtTitle)
                    as TextView;
                if (txtViewtitle != null)
                {
                    txtViewtitle.SetText(o.name, TextView.BufferType.Normal);
                }
            }

            return outerlinlay;
        }
    }

    /// <summary>
    /// Pairs a display name with the resource id of its icon. name starts as an empty string, but
    /// the constructor overwrites it with whatever is passed, null included.
    /// </summary>
    public class IFeatureItem
    {
        public string name = "";
        public int iconID;

        public IFeatureItem(string Name, int resID)
        {
            name = Name;
            iconID = resID;
        }
    }
}
