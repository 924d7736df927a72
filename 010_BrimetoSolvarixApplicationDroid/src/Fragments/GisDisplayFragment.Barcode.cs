using System;
using Brimeto.Solvarix.Application.GUI.Droid;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.OBVANEX.Dialog.Droid;
using Brimeto.OBVANEX.Elements;
using ZXing.Mobile;

namespace Brimeto.Solvarix.Application.Droid.Fragments
{
    public partial class GisDisplayFragment : SolvarixFragment
    {
        /// <summary>
        /// Starts a barcode scan for a BarcodeElement, unless a scan has already been started.
        /// </summary>
        public async void InitiateBarcodeSearch(object element)
        {
            // Once set, isConfigured is never cleared in this file, so a second call does nothing unless
            // isConfigured is reset elsewhere.
            if (!this.isConfigured)
            {
                this.isConfigured = true;
                // Not awaited: ScanBarcode is async void, so this method returns before the scan
                // ends and any exception it throws is not caught here.
                this.ScanBarcode((BarcodeElement)element);
            }
        }

        /// <summary>
        /// Scans a barcode and adds its text to the field of the given element.
        /// </summary>
        private async void ScanBarcode(BarcodeElement element)
        {
            // A null element, or one that is not a BarcodeElement, ends the scan before the camera
            // opens, since the cast above turns the latter into an InvalidCastException.
            if (element == null)
            {
                return;
            }

            MobileBarcodeScanner mobileBarcodeScanner = new MobileBarcodeScanner();
            mobileBarcodeScanner.UseCustomOverlay = false;
            mobileBarcodeScanner.TopText = this.Resources.GetString(2131623960);
            mobileBarcodeScanner.BottomText = this.Resources.GetString(2131623961) + "\r\n\r\n" + this.Resources.GetString(2131623962);
            mobileBarcodeScanner.AutoFocus();
            ZXing.Result result = await mobileBarcodeScanner.Scan(new MobileBarcodeScanningOptions
            {
                AutoRotate = new bool?(true)
            });

            // A null result, as when the scan is cancelled, shows an error toast and leaves the
            // field unchanged.
            if (result == null)
            {
                this._navigationManager.ShowToast(this.Resources.GetString(2131624998), ToastType.Error);
                return;
            }

            BarcodeField barcodeField = (BarcodeField)this.GetField(element);
            // A MaxLength of zero or less means no limit. Otherwise text longer than the limit is
            // rejected whole, not cut: with a limit of 8, a 12-character code adds nothing.
            if (element.MaxLength > 0 && result.Text.Length > element.MaxLength)
            {
                this._navigationManager.ShowToast(this.Resources.GetString(2131624999), ToastType.Info);
                return;
            }

            // The text is added only when a BarcodeField is found for the element.
            if (barcodeField != null)
            {
                barcodeField.AddOrUpdateItem(result.Text);
            }
        }
    }
}
