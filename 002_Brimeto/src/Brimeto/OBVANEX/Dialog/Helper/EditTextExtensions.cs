using Android.Content;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Widget;

namespace Brimeto.OBVANEX.Dialog.Helper
{
    public static class EditTextExtensions
    {
        /// <summary>
        /// The numeric keyboards of some devices (Samsung) have no decimal separator key; a
        /// decimal number entry there gets a key listener that takes both separators.
        /// </summary>
        public static void SetDecimalButton(this EditText editText, Context context)
        {
            if (editText == null || context == null)
                return;

            if ((editText.InputType & InputTypes.NumberFlagDecimal) == 0)
                return;

            if (!Build.Manufacturer.ToLower().Contains("samsung"))
                return;

            editText.KeyListener = DigitsKeyListener.GetInstance("-0123456789.,");
        }
    }
}
