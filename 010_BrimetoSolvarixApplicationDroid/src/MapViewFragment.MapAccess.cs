using System;
using System.IO;
using Android.Graphics;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.IDiagnostics.Types;

namespace Brimeto.Solvarix.Application.Droid
{
    internal partial class MapViewFragment
    {
        // The activity reaches the map through these; without a map they do nothing.

        public int ShowNodesInMap
        {
            get => _iMapView?.ShowNodesInMap ?? -1;
            set { if (_iMapView != null) _iMapView.ShowNodesInMap = value; }
        }

        public bool GNSSAutoscroll
        {
            get => _iMapView?.GNSSAutoscroll ?? false;
            set { if (_iMapView != null) _iMapView.GNSSAutoscroll = value; }
        }

        public int SnapMode
        {
            get => _iMapView?.SnapMode ?? 0;
            set { if (_iMapView != null) _iMapView.SnapMode = value; }
        }

        public bool SmoothZoom
        {
            set { if (_iMapView != null) _iMapView.SmoothZoom = value; }
        }

        public int CurrentZoomLevel => _iMapView?.Zoom ?? -1;

        public int LastSavedStakeZoom
        {
            get => _iMapView?.LastSavedStakeZoom ?? 0;
            set { if (_iMapView != null) _iMapView.LastSavedStakeZoom = value; }
        }

        public bool DrawSavedStakeoutPoints
        {
            get => _iMapView?.DrawSavedStakeoutPoints ?? false;
            set { if (_iMapView != null) _iMapView.DrawSavedStakeoutPoints = value; }
        }

        /// <summary>
        /// A failure inside the map view is written to the map diagnostics with the id of the call that failed.
        /// </summary>
        private void MapViewErrorHandler(object sender, MapView.Droid.MapViewErrorEventArgs e)
        {
            _diagnostics.MapDiagnostics(e.exception, "MapView error, caller " + e.callerId);
        }

        public void WhiteOutOneGraphic(int gfxID) => _iMapView?.WhiteOutOneGraphic(gfxID);

        public void DrawOneGraphic(int gfxID, bool highlighted) => _iMapView?.DrawOneGraphic(gfxID, highlighted);

        public void ClearTemporarySolvarixGraphics(bool onlyHighLighted) => _iMapView?.ClearTemporarySolvarixGraphics(onlyHighLighted);

        public void RenderGraphicList(System.Collections.Generic.List<int> graphicList) => _iMapView?.RenderGraphicList(graphicList);

        public void RemoveGNSSCursor(int identifier = -1) => _iMapView?.RemoveGNSSCursor(identifier);

        public void UpdateGNSSCursor(int GNSSIdentifier, int GNSSMode, double GNSSlatitude, double GNSSlongitude, double GNSSheight, bool withLowPass)
            => _iMapView?.UpdateGNSSCursor(GNSSIdentifier, GNSSMode, GNSSlatitude, GNSSlongitude, GNSSheight, withLowPass);

        public void DeleteSolvarixGraphicsOverIndics(System.Collections.Generic.List<int> indexList, bool useGraphics = false, bool reduceObjectCounter = false)
            => _iMapView?.DeleteSolvarixGraphicsOverIndics(indexList, useGraphics, reduceObjectCounter);

        public void SetNewCenterStakeout(Brimeto.Solvarix.MapView.Core.Coordinate newPosition, bool withLowPass) => _iMapView?.SetNewCenterStakeout(newPosition, withLowPass);

        public void RemoveStoredNavigationPoints(bool orientateMapToNorth = false) => _iMapView?.RemoveStoredNavigationPoints(orientateMapToNorth);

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

    /// <summary>
    /// Identifiers of the GNSS cursors the map draws; -1 addresses all of them.
    /// </summary>
    internal static class GNSSCursorType
    {
        public const int Type_RTK = 0;
    }
}
