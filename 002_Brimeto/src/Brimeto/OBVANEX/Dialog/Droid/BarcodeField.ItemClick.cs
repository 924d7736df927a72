using Android.Views;
using Android.Widget;

namespace Brimeto.OBVANEX.Dialog.Droid
{
    public partial class BarcodeField
    {
        /// <summary>
        /// A tap on a code selects it and raises the element's BarcodeItemClick with its index; with
        /// no code yet it raises the element's Clicked to scan one.
        /// </summary>
        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            if (BarCodeElement.ReadOnly)
                return;

            if (position >= 0 && position < BarCodeElement.Items.Count)
            {
                SelectedIndex = position;
                BarCodeElement.RaiseBarcodeItemClick(position);
            }
            else
            {
                SelectedIndex = -1;
                Element.RaiseClick();
            }
        }
    }
}
