/*
 * Shows a list of strings in a RecyclerView, one text row per string, and raises ItemClicked with
 * the string that was tapped. Setting Items replaces the list and asks for a full rebind. Binding
 * and tap handling both read that list by the holder's absolute adapter position. Both skip
 * quietly when the position is -1, the list is null or the position is past the end. Each view
 * holder receives ItemClickHandler when it is created, so a tap maps back to its string.
 */
using System;
using System.Collections.Generic;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.OBVANEX.Dialog.Droid;
using Android.Dialog.ViewHolder;

namespace Android.Dialog.Adapter
{
    /// <summary>
    /// An adapter class for displaying predicted words/phrases in a RecyclerView.
    /// </summary>
    public class PredictionTextAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// A field responsible for handling diagnostic information and communication.
        /// </summary>
        private readonly IDiagnostics _diagnostics;

        /// <summary>
        /// Stays null until Items is set; ItemCount then reports zero, so no rows are bound.
        /// </summary>
        private List<string> _items;

        /// <summary>
        /// Creates a new PredictionTextAdapter with an initialized diagnostics object.
        /// </summary>
        public PredictionTextAdapter()
        {
            _diagnostics = DependencyManager.Get<IDiagnostics>();
        }

        /// <summary>
        /// Sets a list of objects.
        /// </summary>
        /// <remarks>
        /// When <see cref="Items"/> is set, the underlying adapter is also updated.
        /// </remarks>
        public List<string> Items
        {
            set
            {
                _items = value;
                NotifyDataSetChanged();
            }
        }

        #region RecyclerView.Adapter implementation

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            try
            {
                var itemView = DroidResources.LoadListTextPredictionItemLayout(parent.Context, 11, out TextView textView);
                // The loader hands back the text view through an out parameter, and it is stored
                // on the holder because binding checks it before writing text.
                var viewHolder = new PredictionTextViewHolder(itemView, ItemClickHandler) {TextViewPrediction = textView};
                return viewHolder;
            }
            catch (Exception e)
            {
                _diagnostics.CommonDiagnostics(e);
                return null;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (!(holder is PredictionTextViewHolder viewHolder) || viewHolder.TextViewPrediction is null)
            {
                return;
            }

            // The holder's own absolute position is used rather than the position argument; -1
            // means the holder has no position at present.
            var i = viewHolder.AbsoluteAdapterPosition;

            if (i == -1 || _items is null)
            {
                _diagnostics.CommonDiagnostics("MainNavMenuAdapter - list position not set");
                return;
            }

            // For example, position 5 with only 3 items is logged and left unbound instead of
            // throwing.
            if (i >= _items.Count)
            {
                _diagnostics.CommonDiagnostics("MainNavMenuAdapter - list position out of bounds");
                return;
            }

            viewHolder.TextViewPrediction.Text = _items[i];
        }

        public override int ItemCount
        {
            get
            {
                if (_items is null)
                {
                    return 0;
                }
                return _items.Count;
            }
        }

        public event EventHandler<string> ItemClicked;

        private void ItemClickHandler(int position)
        {
            // Uses the same guards as binding, so a tap on a stale position raises no event.
            if (position == -1 || _items is null || position >= _items.Count)
            {
                return;
            }

            ItemClicked?.Invoke(this, _items[position]);
        }

        #endregion
    }
}
