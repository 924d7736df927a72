/*
 * Shows a list of group name strings in an Android list view. Each row is inflated from
 * recyc_group_parent, and the name is written into its txtgrpname text view. Rows are recycled
 * through convertView. Callers read the name back with GetItemAtPosition, since GetItem only
 * returns the position.
 */
using System.Collections.Generic;

namespace Brimeto.Solvarix.Application.Droid.Adapter
{
    using Android.App;
    using Android.Views;
    using Android.Widget;

    public class IFeatureGroupListAdapter : BaseAdapter
    {
        public static int lastgroup;
        Activity context;
        /// <summary>
        /// Held by reference, so the caller's later edits to the list change Count and the rows
        /// shown on the next redraw.
        /// </summary>
        public List<string> groups;

        public IFeatureGroupListAdapter(Activity context, List<string> groupnames)
        {
            this.context = context;
            groups = groupnames;
        }

        public override int Count
        {
            get
            {
                return groups.Count;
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

        public string GetItemAtPosition(int position)
        {
            return groups[position];
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            string groupname = groups[position];
            View view = convertView;
            if (view == null)
            {
                view = context.LayoutInflater.Inflate
                    (Resource.Layout.recyc_group_parent, parent, false);
            }
            // Binding only happens when the layout root is a LinearLayout. Otherwise the cast
            // yields null, and that null is what the method returns.
            var outerlinlay = view as LinearLayout;
            if (outerlinlay != null)
            {
                TextView txtGroupName =
                    outerlinlay.FindViewById(Resource.Id.txtgrpname)
                    as TextView;
                if (txtGroupName != null)
                {
                    txtGroupName.SetText(groupname, TextView.BufferType.Normal);
                }
            }

            return outerlinlay;
        }
    }
}
