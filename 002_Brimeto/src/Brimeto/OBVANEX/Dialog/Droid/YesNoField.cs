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

        private Color _normalTextColor;

        private Color _readOnlyTextColor;

        public EventHandler? CheckChanged;

        public YesNoField(Element element)
            : base(element)
        {
            translationManager = DependencyManager.Get<ITranslationManager>();
            LayoutId = Resource.Layout.dialoglist_yesno_item;
        }

        /// <summary>
        /// Any checked id other than the yes button's, including -1 when the group is cleared,
        /// stores false.
        /// </summary>
        public void OnCheckedChanged(RadioGroup group, int checkedId)
        {
            // Assumes CreateView has bound the yes button before the group can report a change.
            YesNoElement.BooleanValue = checkedId == _yesButton!.Id;

            // Listeners are told after the element's value has been updated.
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
                // The label keeps the normal colour, while both buttons get the read-only colour
                // and are disabled when the element is read-only.
                SetTextReadOnlyColor(_label, _normalTextColor);
            }

            if (_yesButton != null)
            {
                SetTextReadOnlyColor(_yesButton, _readOnlyTextColor);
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
