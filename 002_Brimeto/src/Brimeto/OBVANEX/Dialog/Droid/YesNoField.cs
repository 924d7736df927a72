/*
 * Shows a yes/no element as a caption with two radio buttons and writes the user's choice back
 * into the element. CreateView loads the layout and finds the views by resource name. It sets the
 * button texts through the translation manager and checks the button that matches the element's
 * nullable value. Only after that does it register itself as the group's listener. Every later
 * check change updates BooleanValue and then raises CheckChanged. OnReadOnlyChanged applies the
 * colours and enabled state, and it is called at the end of CreateView so the first display
 * matches the element.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using System;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.OBVANEX.Elements;

namespace Brimeto.OBVANEX.Dialog.Droid
{
    public class YesNoField : Field, RadioGroup.IOnCheckedChangeListener
    {
        private readonly ITranslationManager translationManager;

        private YesNoElement YesNoElement
        {
            get { return (YesNoElement)Element; }
        }

        private TextView? _label; 

        private RadioGroup? _radioGroup;

        private RadioButton? _yesButton;

        private RadioButton? _noButton;

        /// <summary>
        /// Both colours are read in CreateView and reused by every later OnReadOnlyChanged call.
        /// </summary>
        private Color _normalTextColor;

        private Color _readOnlyTextColor;

        /// <summary>
        /// Raised after the element already holds the new value.
        /// </summary>
        public EventHandler? CheckChanged;

        public YesNoField(Element element)
            : base(element)
        {
            translationManager = DependencyManager.Get<ITranslationManager>();
            LayoutId = Resource.Layout.dialoglist_yesno_item;
        }

        /// <summary>
        /// Builds the row of the caption with Yes and No buttons, checking the one the element's
        /// value names; an unanswered element checks neither.
        /// </summary>
        public override void CreateView(Context context)
        {
            View = DroidResources.LoadLayout(context, LayoutId);
            // If no layout is loaded, every view field stays null, and OnReadOnlyChanged then
            // skips them.
            if (View == null)
                return;

            _label = View.FindViewById<TextView>(_resourceHelper.GetViewId("dialog_LabelField"));
            _radioGroup = View.FindViewById<RadioGroup>(_resourceHelper.GetViewId("dialog_RadioGroup"));
            _yesButton = View.FindViewById<RadioButton>(_resourceHelper.GetViewId("dialog_YesButton"));
            _noButton = View.FindViewById<RadioButton>(_resourceHelper.GetViewId("dialog_NoButton"));

            _normalTextColor = _resourceHelper.GetColor("dialoglist_label_textcolor");
            _readOnlyTextColor = _resourceHelper.GetColor("dialoglist_editable_textcolor");

            _yesButton!.Text = translationManager.GetTranslationFromId("Yes");
            _noButton!.Text = translationManager.GetTranslationFromId("No");

            Label = _label;

            // A null BooleanValue matches neither comparison, so an unanswered element shows no
            // button checked.
            if (YesNoElement.BooleanValue == true)
                _radioGroup!.Check(_yesButton.Id);
            else if (YesNoElement.BooleanValue == false)
                _radioGroup!.Check(_noButton.Id);

            // The listener is attached after the initial Check, so loading the stored value does
            // not write it back or raise CheckChanged.
            _radioGroup!.SetOnCheckedChangeListener(this);

            OnReadOnlyChanged();
        }

        public void OnCheckedChanged(RadioGroup group, int checkedId)
        {
            // Any id other than the Yes button's counts as false. For example, a cleared group
            // reports -1, which stores false.
            YesNoElement.BooleanValue = checkedId == _yesButton!.Id;

            if (CheckChanged != null)
            {
                CheckChanged(this, EventArgs.Empty);
            }
        }

        protected override void OnReadOnlyChanged()
        {
            base.OnReadOnlyChanged();

            if (_label != null)
            {
                SetTextReadOnlyColor(_label, _normalTextColor);
            }

            if (_yesButton != null)
            {
                SetTextReadOnlyColor(_yesButton, _readOnlyTextColor);
                // A read-only element disables both buttons but keeps them visible with their
                // checked state.
                _yesButton.Enabled = !YesNoElement.ReadOnly;
            }

            if (_noButton != null)
            {
                SetTextReadOnlyColor(_noButton, _readOnlyTextColor);
                _noButton.Enabled = !YesNoElement.ReadOnly;
            }
        }
    }
}
