using Android.Content;
using Android.Views;
using Android.Widget;

namespace Brimeto.Solvarix.Application.Droid.Adapter
{
    /// <summary>
    /// Gn ss settings list adapter.
    /// </summary>
    public class GNSSSettingsListAdapter : ArrayAdapter<string>
    {
        #region "Constructors"

        /// <summary>
        /// Initializes a new instance of the <see cref="GNSSSettingsListAdapter"/> class.
        /// </summary>
        /// <param name='context'>
        /// context
        /// </param>
        /// <param name='textViewResourceId'>
        /// Text view resource id
        /// </param>
        /// <param name='items'>
        /// List
        /// </param>
        public GNSSSettingsListAdapter(Context context, int textViewResourceId, string[] items) :
        base(context, textViewResourceId, items)
        {
        }

        #endregion
        #region "Public Overridable Methods"

        /// <summary>
        /// Gets the view.
        /// </summary>
        /// <returns>The view.</returns>
        /// <param name="position">Position.</param>
        /// <param name="convertView">Convert view.</param>
        /// <param name="parent">Parent.</param>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A new row is inflated on every call and convertView is never reused, so rows get no
            // recycled state, but scrolling costs more.
            View mView = LayoutInflater.FromContext(parent.Context).Inflate(Resource.Layout.GNSSsettingslistitem, parent, false);
            TextView mText = mView.FindViewById<TextView>(Resource.Id.text1);
            mText.Text = GetItem(position);
            return mView;
        }

        #endregion

    }
}
