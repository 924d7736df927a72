/*
 * Supplies an adapter that shows caption and value pairs from a list of ParamRow objects. Each row
 * is built from a layout resource chosen by the caller. ParamRow is a read-only name and value
 * pair. The adapter holds the caller's list and the Activity whose LayoutInflater builds new rows.
 */
using System;

using Android.Views;
using Android.Widget;
using Android.App;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    class ParamListAdapter : BaseAdapter<ParamRow>
    {
        #region Fields

        readonly IDiagnostics.IDiagnostics _Diagnostics;
        readonly System.Collections.Generic.List<ParamRow> mItems;
        readonly Activity mContext;

        readonly int mResourse;

        #endregion

        #region Constructors

        public ParamListAdapter(Activity aActivity, System.Collections.Generic.List<ParamRow> aItems, int aResourse)
        {
            _Diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();

            this.mContext = aActivity;
            this.mItems = aItems;
            this.mResourse = aResourse;
        }

        #endregion

        /// <summary>
        /// Item ids are simply the positions, so an id changes whenever rows are inserted or
        /// removed before it.
        /// </summary>
        public override long GetItemId(int position) => position;

        public override ParamRow this[int position] => mItems[position];

        public override int Count => mItems.Count;

        /// <summary>
        /// Reuses convertView when one is given, and otherwise inflates mResourse without a parent.
        /// It returns null if no view can be obtained. If a text field is missing from the layout,
        /// the exception is logged and the partly filled view is still returned.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ParamRow item = this.mItems[position];
            View view = null;
            try
            {
                view = convertView;   // re-use an existing view, if one is available
                if (view == null)   // otherwise create a new one
                    if ((object)(mContext) != null)
                        view = mContext.LayoutInflater.Inflate(mResourse, null);

                if ((object)view == null)
                    return null;

                (view.FindViewById(Resource.Id.row_param_text) as TextView).Text = item.Caption;
                (view.FindViewById(Resource.Id.row_param_value) as TextView).Text = item.Val;
            }
            catch(Exception ex)
            {
                _Diagnostics.CommonDiagnostics(ex, "ParamListAdapter Failed. GetView");
            }
            return view;
        }
    }

    /// <summary>
    /// Both values are set once in the constructor; Caption and Val only read them.
    /// </summary>
    class ParamRow
    {
        readonly string sName;
        readonly string sValue;

        public string Caption => sName;
        public string Val => sValue;

        public ParamRow(string aName, string aValue)
        {
            sName = aName;
            sValue = aValue;
        }
    }
}
