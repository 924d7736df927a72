/*
 * Shows a dialog with a title, a subtitle and a single-choice list of items of type T, and reports
 * the chosen item through a callback. The nested adapter shows each item's ToString text next to a
 * radio button and tracks which row is checked. It raises onItemSelected when a row's radio button
 * or caption is clicked. The dialog subscribes to that event in OnCreateView and keeps the latest
 * item in mSelectedItem, which starts as the first item. OK passes that item to the callback,
 * while the Cancel button and cancelling the dialog pass default(T) instead.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

using AndroidX.RecyclerView.Widget;

using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public class GenericSpinnerDialog<T>: InSphereDialogFragment
    {
        /// <summary>
        /// Keeps a reference to the dialog's list rather than a copy, and ItemCount follows that
        /// list, so changes to it only show on screen after the adapter is notified.
        /// </summary>
        private class SelectionRecyclerViewAdapter<T>: RecyclerView.Adapter
        {
            class SelectionViewHolder: RecyclerView.ViewHolder
            {
                readonly RadioButton mRadioButton;
                readonly TextView mCaption;

                public RadioButton Control => mRadioButton;
                public TextView Caption => mCaption;

                /// <summary>
                /// Both the radio button and the caption report clicks with the holder's
                /// AdapterPosition, read at click time rather than at creation. The value can be
                /// NoPosition, and OnItemClick ignores that case.
                /// </summary>
                public SelectionViewHolder(View itemView, Action<int> listener) : base(itemView)
                {
                    mRadioButton = itemView.FindViewById<RadioButton> (Resource.Id.row_spinner_radio_btn);
                    mCaption = itemView.FindViewById<TextView> (Resource.Id.row_spinner_text);

                    this.mRadioButton.Click += delegate {
                        listener(this.AdapterPosition);
                    };
                    this.mCaption.Click += delegate {
                        listener(this.AdapterPosition);
                    };
                }
            }

            List<T> mItems;
            /// <summary>
            /// Index of the checked row. It starts at 0, so the first row is shown checked before
            /// any click, matching the dialog's initial selection of the first item.
            /// </summary>
            int mSelectedPosition;

            public event EventHandler<T> onItemSelected;

            public SelectionRecyclerViewAdapter(List<T> items) => mItems = items;

            public override int ItemCount => mItems.Count;

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                if (holder is not SelectionViewHolder) return;
                // Uses the holder's own position rather than the position argument. While the
                // holder is not yet placed this is NoPosition, and the row is left unbound after a
                // diagnostic is logged.
                int clickedPos = holder.AdapterPosition;
                if (clickedPos == RecyclerView.NoPosition) {
                    DependencyManager
                        .Get<IDiagnostics.IDiagnostics>()
                        .CommonDiagnostics("SelectionRecyclerViewAdapter - list position not set");
                    return;
                }
                T item = mItems[clickedPos];

                SelectionViewHolder v = (SelectionViewHolder)holder;
                // Only the row at mSelectedPosition is checked, which gives single-choice
                // behaviour without a RadioGroup.
                v.Control.Checked = (clickedPos == mSelectedPosition);
                v.Caption.Text = item.ToString();
            }
            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
                => new SelectionViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.spinner_row, parent, false), OnItemClick);
            
            /// <summary>
            /// Example: with row 2 checked and row 5 clicked, rows 2 and 5 are both notified so
            /// they rebind, mSelectedPosition becomes 5, and subscribers receive mItems[5].
            /// Rebinding happens on a later layout pass, so the new index is already set when
            /// OnBindViewHolder runs.
            /// </summary>
            void OnItemClick(int position) {
                if (position == RecyclerView.NoPosition) return;
                int l_PreviouslySelectedPos = mSelectedPosition;
                NotifyItemChanged(l_PreviouslySelectedPos);
                NotifyItemChanged(position);
                mSelectedPosition = position;
                // Copies the event delegate to a local before the null check, so an unsubscribe
                // between the check and the call cannot leave it null.
                EventHandler<T> handler = onItemSelected;
                if ((object)handler == null) return;
                handler(this, mItems[mSelectedPosition]);
            } 
        }

        readonly IDiagnostics.IDiagnostics _Diagnostics;

        View mView;
        TextView mSubTitleText;
        RecyclerView mRecyclerView;
        SolvarixButton mCancelButton;
        SolvarixButton mOkButton;


        readonly string msPerPageTitle;
        readonly string msSubTitle;
        readonly List<T> mSelectableItems;
        T mSelectedItem;
        readonly Action<T> mOkCallback;
        
        #region Constructors

        /// <summary>
        /// Used alone, this constructor leaves the title, items and callback unset. The other
        /// constructor chains to it only for the diagnostics lookup.
        /// </summary>
        public GenericSpinnerDialog() => _Diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();

        public GenericSpinnerDialog(string title, string subTitle, List<T> selectableItems, Action<T> okCallback) : this() {
            msPerPageTitle = title;
            msSubTitle = subTitle;
            mSelectableItems = selectableItems;
            mOkCallback = okCallback;
            // With an empty list, mSelectedItem stays default, so pressing OK would pass
            // default(T) to the callback.
            if (selectableItems.Count > 0)
                mSelectedItem = selectableItems[0];
        }

        #endregion

        #region lifecycle functions

        public override View OnCreateView(Android.Views.LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            // The base view is replaced by the inflated layout below. If inflation throws, the
            // error is logged and null is returned, so the dialog gets no content view.
            mView = base.OnCreateView(inflater, container, savedInstanceState);

            if (Dialog != null) Dialog.SetTitle(msPerPageTitle);

            try
            {
                mView = inflater.Inflate(Resource.Layout.generic_spinner_layout, container, false);
            }
            catch (Exception l_Ecp)
            {
                _Diagnostics.CommonDiagnostics(l_Ecp, string.Empty);
                return null;
            }

            // label that says what value to select 
            mSubTitleText = mView.FindViewById<TextView>(Resource.Id.generic_select_spinner_subTitle);

            // a list of items where we want to select one
            mRecyclerView = mView.FindViewById<RecyclerView>(Resource.Id.generic_select_spinner_recyclerview);
            
            // Lays out a vertical list and draws dividers in the layout manager's orientation.
            var l_LayoutManager = new LinearLayoutManager(Context);
            mRecyclerView.SetLayoutManager(l_LayoutManager);
            var l_ItemDec = new DividerItemDecoration(mRecyclerView.Context, l_LayoutManager.Orientation);
            mRecyclerView.AddItemDecoration(l_ItemDec);

            // The adapter shares mSelectableItems, and its selection event updates mSelectedItem,
            // which the OK handler reads later.
            var l_Adapter = new SelectionRecyclerViewAdapter<T>(mSelectableItems);
            l_Adapter.onItemSelected += OnSelectionChange;
            mRecyclerView. SetAdapter(l_Adapter);

            mSubTitleText.Text = msSubTitle;

            // buttons for canceling or confirming a selection
            mOkButton = mView.FindViewById<SolvarixButton>(Resource.Id.generic_select_spinner_okButton);
            mCancelButton = mView.FindViewById<SolvarixButton>(Resource.Id.generic_select_spinner_cancelButton);

            mOkButton.Click += OkButton_Click;
            mCancelButton.Click += CancelButton_Click;

            return mView;
        }

         #endregion

        void OnSelectionChange(object? sender, T item) => mSelectedItem = item;   

        private void OnItemSelected(object sender, Android.Widget.AdapterView.ItemSelectedEventArgs e)
        {
            var l_Position = e.Position;
            mSelectedItem = mSelectableItems[l_Position];
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // Passes the last clicked item, or the first item if no row was clicked.
            mOkCallback(mSelectedItem);
            Dismiss();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // Cancel reports default(T), which is null for reference types, instead of the current
            // selection, then closes the dialog.
            mOkCallback(default);
            Dismiss();
        }

        public override void OnCancel(IDialogInterface dialog)
        {
            base.OnCancel(dialog);
            // Cancelling the dialog without the buttons, for example with the back key, also
            // reports default(T) to the callback.
            mOkCallback(default);
        }

        public override void ReferenceStrings()
        {
        }
    }
}
