using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.Application.Droid;
using Brimeto.Solvarix.Core.Driver;
using Brimeto.Solvarix.Core.Model.Escode;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.StringExtension;

namespace Brimeto.Solvarix.Application.Droid.Adapter
{
    /// <summary>
    /// Data adapter for listing escode definitions in edit staff code menu.
    /// </summary>
    public class EditEscodeDefinitionListAdapter : BaseAdapter<EscodeDefinition>
    {
        private Activity mActivity;

        private List<EscodeDefinition> mEscodeDefinitionList;

        /// <summary>
        /// Gets the activity.
        /// </summary>
        /// <value>The activity.</value>
        public Activity Activity
        {
            get
            {
                return mActivity;
            }
            set
            {
                mActivity = value;
            }
        }

        /// <summary>
        /// Gets the escode definition list.
        /// </summary>
        /// <value>The escode definition list.</value>
        public List<EscodeDefinition> EscodeDefinitionList
        {
            get
            {
                return mEscodeDefinitionList;
            }
            set
            {
                mEscodeDefinitionList = value;
            }
        }

        /// <summary>
        /// Gets the item identifier.
        /// </summary>
        /// <returns>The item identifier.</returns>
        /// <param name="position">Position.</param>
        public override long GetItemId(int position)
        {
            // The item id is just the position, so ids change when the list is reordered.
            return position;
        }

        /// <summary>
        /// When overridden in a derived class, returns an int representing the number of objects contained within
        /// the data set represented by the concrete <see cref="T:Android.Widget.IAdapter"/>
        /// </summary>
        /// <returns>An int representing the number of objects enumerated by this adapter.</returns>
        public override int Count
        {
            get
            {
                // Reads through the property, so a null list throws here.
                return EscodeDefinitionList.Count;
            }
        }

        /// <summary>
        /// Gets the escode definition at the specified position.
        /// </summary>
        /// <param name="position">The position name.</param>
        public override EscodeDefinition this[int position]
        {
            // indexer declaration
            get
            {
                return EscodeDefinitionList[position];
            }
        }

        /// <summary>
        /// Gets an instance of the View containing the correct data for the given
        /// position
        /// </summary>
        /// <returns>An instance of <see cref="T:Android.Views.View" /> that contains
        /// the correct data for the position passed to it in the position
        /// parameter.</returns>
        /// <param name="position">The data to get an instance of a <see cref="T:Android.Views.View"></see>
        /// with.</param>
        /// <param name="convertView">An old instance of the <see cref="T:Android.Views.View" /> that
        /// can be reused to save resources.</param>
        /// <param name="parent">The instance of <see cref="T:Android.Views.ViewGroup" /> that holds the
        /// instance of <see cref="T:Android.Views.View"></see>.</param>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            EscodeDefinition item = EscodeDefinitionList[position];
            View view = convertView;
            // A recycled row is reused; only a missing one is inflated from the activity's
            // inflater.
            if (view == null)
            {
                view = Activity.LayoutInflater.Inflate(Resource.Layout.editEscodeDefinitionListItem, parent, false);
            }

            LinearLayout mEscLinearLayout = view as LinearLayout;
            // A row whose root is not a LinearLayout is returned as null instead of raising an
            // error.
            if (mEscLinearLayout == null)
            {
                return null;
            }

            TextView mEscodeDefinitionNameTextView = mEscLinearLayout.FindViewById<TextView>(Resource.Id.editListEscodeDefinitionNameTextView);
            TextView mEscodeDefinitionGroupTextView = mEscLinearLayout.FindViewById<TextView>(Resource.Id.editListEscodeDefinitionGroupTextView);
            // If either text field is missing, the row is returned without its text being set.
            if (mEscodeDefinitionNameTextView == null || mEscodeDefinitionGroupTextView == null)
            {
                return mEscLinearLayout;
            }

            mEscodeDefinitionNameTextView.SetText(item.Name, TextView.BufferType.Normal);
            string mGroupName = item.GroupName;
            // Favorites are marked by adding " (*)" to the group name shown; the item itself is
            // not changed.
            if (item.Favorite)
            {
                mGroupName += " (*)";
            }
            mEscodeDefinitionGroupTextView.SetText(mGroupName, TextView.BufferType.Normal);

            return mEscLinearLayout;
        }
    }
}
