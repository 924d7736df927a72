/*
 * Shows a CheckboxElement as an Android CheckedTextView built from layout 1. CreateView copies the
 * element's caption, read-only flag and value into the widget and colors its text. A click flips
 * the element's nullable value, copies it to the widget and raises CheckChanged. OnReadOnlyChanged
 * reapplies the text color only while the widget exists, and OnDispose drops the widget.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Android.Content;
using Android.Widget;
using Java.Lang;
using Brimeto.OBVANEX.Elements;
using Object = Java.Lang.Object;
using CheckboxElement = Brimeto.OBVANEX.Elements.CheckboxElement;
using Color = Android.Graphics.Color;

namespace Brimeto.OBVANEX.Dialog.Droid
{
    /// <summary>
    /// A class which wraps an editable <see cref="CheckboxElement"/>.
    /// </summary>
    public class CheckboxField : Field, Android.Views.View.IOnClickListener
    {
        /// <summary>
        /// The underlying text widget.
        /// </summary>
        private CheckedTextView CheckBox;

        /// <summary>
        /// The event handler for check changed.
        /// </summary>
        public EventHandler CheckChanged;
        private CheckboxElement CheckElement { get { return (CheckboxElement)Element; } }

        private Color _iColor;
        public CheckboxField(Element element) : base(element)
        {
            // Unlike ButtonField, the layout id is the same for every element.
            LayoutId = 1;
        }

        public override void CreateView( Context context )
        {
            // The lines below use the widget without a null check, so they assume the loader
            // always returns one through its out parameter.
            View = DroidResources.LoadBooleanElementLayout(context, LayoutId, out CheckBox);

            CheckBox.Text = CheckElement.Caption;
            ((Android.Views.View)CheckBox).Enabled = !CheckElement.ReadOnly;
            ((Android.Views.View)CheckBox).SetOnClickListener( this );

            // A null element value shows as unchecked.
            CheckBox.Checked = CheckElement.BooleanValue.GetValueOrDefault(false);

            // The color is kept in a field so OnReadOnlyChanged can reapply it without looking it
            // up again.
            _iColor = _resourceHelper.GetColor("dialoglist_label_textcolor");
            SetTextReadOnlyColor(CheckBox, _iColor);
        }

        public void OnClick(Android.Views.View v)
        {
            // A null value shows as unchecked, so a click on it sets true; true and false
            // flip.
            CheckElement.BooleanValue = !CheckElement.BooleanValue.GetValueOrDefault(false);
            CheckBox.Checked = CheckElement.BooleanValue.GetValueOrDefault(false);

            // Handlers run only after the element and the widget hold the same new value.
            if (CheckChanged != null)
                CheckChanged(this, EventArgs.Empty);
        }

        protected override void OnReadOnlyChanged()
        {
            // The widget is null before CreateView and after OnDispose, so read-only changes at
            // those times do nothing.
            if (CheckBox != null)
                SetTextReadOnlyColor( CheckBox, _iColor );
        }

        protected override void OnDispose()
        {
            CheckBox = null;
        }
    }
}
