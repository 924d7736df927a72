/*
 * Provides row holders for RecyclerView lists. GisRelationViewHolder keeps a row's text view and
 * clear button. It reports row taps through the listener callback and clear-button taps through
 * the ButtonClick field, each with the row's AbsoluteAdapterPosition. PredictionTextViewHolder
 * only forwards row taps, and its TextViewPrediction is left for the caller to assign.
 */
using Android.Views;
using Android.Widget;
using System;

namespace Android.Dialog.ViewHolder
{
    using Resource = Brimeto.Resource;

    // File:    GisRelationViewHolder.cs
    // Created: 27.07.2020
    // Updated: 06.04.2021
    // A holder for one item in GIS Relation Field
    public class GisRelationViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
    {
        private readonly Android.Widget.TextView _textView;
        private readonly Android.Widget.ImageButton _imageButton;
        public GisRelationViewHolder(Android.Views.View itemView, Action<int> listener) : base(itemView)
        {
            _textView = (Android.Widget.TextView)itemView.FindViewById(Resource.Id.choice);
            _imageButton = (Android.Widget.ImageButton)itemView.FindViewById(Resource.Id.but_gis_clear_relation);

            // The position is read when the click happens rather than captured here, so it follows
            // the row after the adapter moves or rebinds it.
            itemView.Click += (sender, e) => listener(AbsoluteAdapterPosition);
            _imageButton.Click += (sender, e) => OnButtonClick(AbsoluteAdapterPosition);
        }

        /// <summary>
        /// For a row whose text view and clear button the caller has already looked up.
        /// </summary>
        public GisRelationViewHolder(Android.Views.View itemView, TextView textView, ImageButton imageButton, Action<int> listener) : base(itemView)
        {
            _textView = textView;
            _imageButton = imageButton;

            itemView.Click += (sender, e) => listener(AbsoluteAdapterPosition);
            // This constructor accepts a null button, in which case the row never raises
            // ButtonClick.
            if (_imageButton != null)
                _imageButton.Click += (sender, e) => OnButtonClick(AbsoluteAdapterPosition);
        }

        //! @ingroup File_Public
        public TextView GisRelationTextView { get { return _textView; } }

        //! @ingroup File_Public
        public ImageButton GisRelationImageButton { get { return _imageButton; } }

        /// <summary>
        /// This is a public delegate field rather than an event, so outside code can also replace
        /// or clear it, and OnButtonClick does nothing while it is null.
        /// </summary>
        public EventHandler<int> ButtonClick;

        protected virtual void OnButtonClick(int position)
        {
            if (ButtonClick == null)
                return;

            ButtonClick(this, position);
        }
    }

    public class PredictionTextViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
    {
        public Android.Widget.TextView TextViewPrediction { get; set; }
        public PredictionTextViewHolder(Android.Views.View itemView, Action<int> listener) : base(itemView)
        {
            itemView.Click += (sender, e) => listener(AbsoluteAdapterPosition);
        }
    }
}
