/*
 * Shows a string element's value in an Android row that has an optional label, a value text and a
 * choice indicator. CreateView loads the layout and caches those three views in fields. It then
 * pushes the element's value, colours, read-only state and optional typeface style into them.
 * OnValueChanged and SetElementColors later refresh the same cached views, so they only reach the
 * screen once CreateView has run. Taps are passed to DialogListFragment only while Selectable is
 * set.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.OBVANEX.Elements;

namespace Brimeto.OBVANEX.Dialog.Droid
{
    public class StringField : Field
    {
        private TextView? _label;

        /// <summary>
        /// Defaults to false; while false, CreateView strips the row background and OnClick ignores
        /// taps.
        /// </summary>
        protected bool Selectable { get; set; }

        protected TextView? _textView;

        protected ImageView? _choiceIndicator;

        protected Context? _context;

        protected StringElement StringElement
        {
            get { return (StringElement)Element; }
        }

        public bool ShowLabel { get; set; } = true;

        /// <summary>
        /// Read only in CreateView, so setting it after the view exists does not restyle the text.
        /// </summary>
        public TypefaceStyle? Style { get; set; } = null;

        public StringField(Element element)
            : base(element)
        {
            LayoutId = Resource.Layout.dialoglist_string_item;
            ShowLabel = true;
        }

        public override void CreateView(Context context)
        {
            _context = context;

            View view = DroidResources.LoadStringElementLayout(
                context, LayoutId, out _label, out _textView, out _choiceIndicator);

            View = view;

            if (!Selectable)
            {
                // Resource id 0 removes any background, so a row that cannot be selected shows no
                // pressed-state drawable.
                View.SetBackgroundResource(0);
            }

            if (_label != null)
            {
                SetTextReadOnlyColor(_label, _resourceHelper.GetColor("dialoglist_label_textcolor"));
                Label = _label;
                _label.Visibility = ShowLabel ? ViewStates.Visible : ViewStates.Gone;
            }

            if (_textView != null)
            {
               
                // Runs only after _textView is assigned, so the override can write the current
                // StringValue into it.
                OnValueChanged();

                SetTextReadOnlyColor(_textView, _resourceHelper.GetColor("brimeto_dark_blue"));
                // A read-only element leaves the value visible but disables the text view.
                _textView.Enabled = !StringElement.ReadOnly;

                // Set the style on the text view
                if (Style != null)
                {
                    SetTextStyle(_textView, Style);
                }
            }

            SetChoiceIndicatorVisibility();
        }

        protected override void OnValueChanged()
        {
            base.OnValueChanged();

            if (_textView != null)
            {
                _textView.Text = StringElement.StringValue;
            }
        }

        protected override void OnViewNulled()
        {
            _textView = null;
        }

        protected override void SetElementColors()
        {
            base.SetElementColors();

            // Colours are reapplied only while a view exists, but the enabled state is refreshed
            // whenever _textView is still held.
            if (_label != null && View != null)
            {
                SetTextReadOnlyColor(_label, _resourceHelper.GetColor("dialoglist_label_textcolor"));
            }

            if (_textView != null)
            {
                if (View != null)
                {
                    SetTextReadOnlyColor(_textView, _resourceHelper.GetColor("brimeto_dark_blue"));
                }
                _textView.Enabled = !StringElement.ReadOnly;
            }

            SetChoiceIndicatorVisibility();
        }

        public void OnClick(View v)
        {
            if (Selectable)
            {
                // The view handed on carries this field in its Tag.
                v.Tag = this;

                DialogListFragment.OnClick(v);
            }
        }

        protected virtual void SetChoiceIndicatorVisibility()
        {
            if (_choiceIndicator != null)
            {
                // ReadOnly wins: a read-only element hides the indicator even when
                // ShowChoiceIndicator is true.
                bool show = !StringElement.ReadOnly && StringElement.ShowChoiceIndicator;
                _choiceIndicator.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        protected override void OnDispose()
        {
            // Only the text view reference is dropped; _label and _choiceIndicator stay assigned.
            _textView = null;
        }

    }

}
