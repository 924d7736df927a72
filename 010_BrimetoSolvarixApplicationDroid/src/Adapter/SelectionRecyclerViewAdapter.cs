/*
 * Generic single-choice list that shows each item's ToString text next to a radio button and
 * checks the one whose index equals the stored selection. A tap on either the radio button or the
 * whole row sends the holder's current position to OnClick. OnClick stores that index and raises
 * ItemClick. No rows are rebound after a click, so checked states are only updated when rows are
 * bound again.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Android.Widget;
using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.Solvarix.Application.Droid.Adapter
{
    public class SelectionRecyclerViewAdapter<T> : RecyclerView.Adapter
    {
        private readonly List<T> _values;
        private int _selection;
        /// <summary>
        /// Exposes the same list passed to the constructor, so edits made through it show up only
        /// when the rows are bound again.
        /// </summary>
        public List<T> Values => _values;

        public event EventHandler<int> ItemClick;

        public SelectionRecyclerViewAdapter(List<T> values, int selection = 0)
        {
            _values = values;
            // Defaults to 0, so the first row starts out checked; an index that is not a valid
            // row, such as -1, leaves every row unchecked.
            _selection = selection;
        }

        public override int ItemCount => Values.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).
                Inflate(Resource.Layout.selection_recycler_cell, parent, false);
            return new SelectionRecyclerViewHolder(itemView, OnClick);
        }
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var selectionRecyclerViewHolder = holder as SelectionRecyclerViewHolder;
            if (selectionRecyclerViewHolder == null)
                return;
            var index = holder.AdapterPosition;
            // -1 is RecyclerView's value for a holder with no current position.
            if (index == -1)
            {
                DependencyManager.Get<IDiagnostics.IDiagnostics>().CommonDiagnostics(
                    "SelectionRecyclerViewAdapter - list position not set", IDiagnostics.Types.DiagnosticsLevel.Minimal);
                return;
            }
            var item = Values[index];
            // With a selection of 2, only the third row's radio button is checked.
            selectionRecyclerViewHolder.RadioButton.Checked = index == _selection;
            selectionRecyclerViewHolder.TextView.Text = item.ToString();
        }

        void OnClick(int selection)
        {
            _selection = selection;
            // Copying the handler to a local keeps a concurrent unsubscribe from making it null
            // between the check and the call.
            var handler = ItemClick;
            if (handler == null)
                return;
            handler(this, _selection);
        }

        private class SelectionRecyclerViewHolder : RecyclerView.ViewHolder
        {
            private readonly RadioButton radioButton;
            private readonly TextView textView;
            private readonly Action<int> action;

            public RadioButton RadioButton => radioButton;
            public TextView TextView => textView;

            public SelectionRecyclerViewHolder(View itemView, Action<int> action) : base(itemView)
            {
                radioButton = itemView.FindViewById<RadioButton>(Resource.Id.radioButton);
                radioButton.Click += RadioButton_Click;
                textView = itemView.FindViewById<TextView>(Resource.Id.label);
                this.action = action;
                // The row and its radio button share one handler, so tapping the label selects the
                // item too.
                itemView.Click += RadioButton_Click;
            }

            private void RadioButton_Click(object sender, EventArgs e)
            {
                // The position is read at click time, not at bind time, so it follows any moves
                // made since the row was bound.
                action(AdapterPosition);
            }
        }
    }
}
