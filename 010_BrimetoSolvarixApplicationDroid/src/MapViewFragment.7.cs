using System;
using System.IO;
using Android.Graphics;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.IDiagnostics.Types;

namespace Brimeto.Solvarix.Application.Droid
{
    internal partial class MapViewFragment
    {
        /// <summary>
        /// Asks the map for a screenshot; OnThumbnail writes it beside the project when it is
        /// ready. Without a map the activity goes straight on.
        /// </summary>
        public void Thumbnail()
        {
            if (_iMapView == null)
            {
                _mainActivity?.LeaveAfterThumbnail();
                return;
            }
            _iMapView.DoTakeScreenShot();
        }

        /// <summary>
        /// The screenshot becomes the project's thumbnail, &lt;project&gt;.png in the project
        /// folder, which the save packs into the .pdt first. A failed thumbnail is logged and the
        /// leave goes on.
        /// </summary>
        private void OnThumbnail(object sender, EventArgs e)
        {
            try
            {
                int[] pixels = _iMapView.TakeScreenshot(out int width, out int height);
                if (pixels != null && width > 0 && height > 0)
                {
                    var path = System.IO.Path.Combine(_folderProvider.MySolvarixDir, Model.Instance.ApplicationManager.lastfilename + ".png");
                    using (var bitmap = Bitmap.CreateBitmap(pixels, width, height, Bitmap.Config.Argb8888))
                    using (var stream = File.Create(path))
                    {
                        bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
                    }
                }
            }
            catch (Exception ex)
            {
                _diagnostics.CommonDiagnostics(ex, "Thumbnail failed", DiagnosticsLevel.Handled);
            }

            Activity?.RunOnUiThread(() => _mainActivity?.LeaveAfterThumbnail());
        }
    }
}
