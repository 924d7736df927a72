// Stand-in for ZXing.Net.Mobile's MobileBarcodeScanner and MobileBarcodeScanningOptions: there is no
// camera to scan with, so a scan ends at once with no result (as when the user cancels).
using System.Threading.Tasks;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public bool? AutoRotate { get; set; }
    }

    public class MobileBarcodeScanner
    {
        public string TopText { get; set; }

        public string BottomText { get; set; }

        public bool UseCustomOverlay { get; set; }

        public void AutoFocus()
        {
        }

        public Task<ZXing.Result> Scan(MobileBarcodeScanningOptions options)
        {
            return Task.FromResult<ZXing.Result>(null);
        }
    }
}
