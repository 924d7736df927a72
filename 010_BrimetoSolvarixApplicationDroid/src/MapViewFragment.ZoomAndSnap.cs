using System;
using System.Collections.Generic;
using System.Timers;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using CRSFilter = Brimeto.Solvarix.Core.Tools.CRSFilter;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.MapView.Droid;
using Brimeto.Solvarix.Mathematics;

namespace Brimeto.Solvarix.Application.Droid
{
    internal partial class MapViewFragment
    {
        // Engine and map handlers the fragment subscribes in OnResume/CreateMapView and drops in OnPause.

        public bool StartShowMapViewAgain
        {
            get => _iMapView?.ShowMapViewAgain ?? false;
            set { if (_iMapView != null) _iMapView.ShowMapViewAgain = value; }
        }

        private void SouthAzimuth(bool southAzimuth)
        {
            if (_iMapView != null) _iMapView.SouthAzimuth = southAzimuth;
        }

        /// <summary>
        /// Hands the WMS settings kept in the store to the map. When the map asked for them itself
        /// (fromMap) it renders on its own; otherwise the backgrounds are reloaded with the new source.
        /// </summary>
        public void SetCurrentWMSParameter(bool fromMap)
        {
            if (_iMapView == null) return;
            var layer = _iMapView.CurrentLayer;
            _iMapView.SetCurrentWMSParameter(_store.WMSConfigSource, layer?.Format ?? string.Empty, _store.WMSConfigCRS,
                _store.WMSConfigLayer, layer?.Style ?? string.Empty, _store.WMSConfigVersion);
            if (!fromMap)
                _iMapView.ReloadMapBackgrounds(true, false);
        }

        private void RedrawAllGraphicsEvent(object sender, RedrawMapEventArgs e)
        {
            _iMapView?.RedrawMap(e.redrawMode);
        }

        // The engine sends the node flag in a_bool and the node or graphic index in an_int.
        private void RedrawSpecificGraphicsEvent(object sender, MultiPurposeEventArgs e)
        {
            _iMapView?.RedrawSpecificElement(e.a_bool, e.an_int, true);
        }

        private void RenderFocusGraphicEvent(object sender, MultiPurposeEventArgs e)
        {
            if (_iMapView == null) return;
            _iMapView.DrawFocusGraphicElements = e.a_bool;
            _iMapView.Render = true;
        }

        private void RenderConstructionGraphicEvent(object sender, MultiPurposeEventArgs e)
        {
            if (_iMapView == null) return;
            _iMapView.DrawConstructionGraphicElements = e.a_bool;
            _iMapView.Render = true;
        }

        private void OnZoomIn(object sender, SendCoordsEventArgs e)
        {
            if (_iMapView == null || e == null) return;
            MapView.Core.GeographicBoundingBox box = null;
            foreach (var c in e.list)
                AddToBox(ref box, c);
            if (box != null)
                _iMapView.ZoomInToBoundingBox(box);
        }

        /// <summary>
        /// Flashes the graphics in _highlightGraphics a few times once the map asks for it.
        /// </summary>
        private void OnStartHighLightGraphics(object sender, SolvarixRenderEventArgs e)
        {
            if (_highlightGraphics == null || _highlightGraphics.Count == 0) return;
            _highlightCounter = 0;
            _highlightFlash = false;
            if (_highlightTimer == null)
            {
                _highlightTimer = new System.Timers.Timer(HighlightInterval);
                _highlightTimer.Elapsed += HighlightTimerOnElapsed;
            }
            _highlightTimer.Enabled = true;
        }

        private const int HighlightInterval = 400;
        private const int HighlightFlashes = 6;

        private void HighlightTimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            var graphics = _highlightGraphics;
            if (graphics == null || _iMapView == null)
            {
                if (_highlightTimer != null) _highlightTimer.Enabled = false;
                return;
            }
            _highlightFlash = !_highlightFlash;
            _highlightCounter++;
            bool last = _highlightCounter >= HighlightFlashes;
            foreach (var id in graphics)
            {
                if (_highlightNodes)
                    _iMapView.RedrawSpecificElement(true, id, false);
                else
                    _iMapView.DrawOneGraphic(id, _highlightFlash && !last);
            }
            _iMapView.Render = true;
            if (last && _highlightTimer != null)
                _highlightTimer.Enabled = false;
        }

        /// <summary>
        /// Without a GeoIP position the map starts at the centre of the surveyed coordinate system's area.
        /// </summary>
        private void SetDefaultMapLatLon()
        {
            var system = DependencyManager.Get<IGNSSSettingManager>()?.Survey_SystemSelected;
            if (string.IsNullOrEmpty(system) || !system.Contains(",")) return;
            var crsFilter = new CRSFilter();
            crsFilter.LoadBoundingBoxes(_folderProvider.FixedDir);
            crsFilter.SetDefaultMapLatLon(new CoordinateSystem.SystemIdentity(system).SystemId);
        }

        /// <summary>
        /// The screen search radius in pixels: half a fingertip's touch target (48 dp, the size Android asks
        /// touch targets to have). The snap setting (SnapMode) is the automatic/manual choice, no size.
        /// </summary>
        private double CalculatePixelForScreenSearchRadius()
        {
            return MapViewHelper.DpToPx(TouchTargetDp, Activity) / 2.0;
        }

        private const int TouchTargetDp = 48;

        private void CRSDialogAfterExceptionHandler(object sender, EventArgs e)
        {
            var activity = Activity;
            activity?.RunOnUiThread(() =>
            {
                var transaction = activity.SupportFragmentManager.BeginTransaction();
                new CoordinateSystemTglDialog().Show(transaction, "CRS_Chooser");
            });
        }

        private int CalculateNewZoomlevelToZoomIn(List<int> nodeIndexList)
        {
            var box = BoxOfNodes(nodeIndexList);
            return box == null ? -1 : _iMapView.GetBestFitZoomLevelOfBoundingBox(box);
        }

        internal void ZoomInBoundingBox(List<int> nodeIndexList)
        {
            var box = BoxOfNodes(nodeIndexList);
            if (box != null)
                _iMapView.ZoomInToBoundingBox(box);
        }

        private MapView.Core.GeographicBoundingBox BoxOfNodes(List<int> nodeIndexList)
        {
            MapView.Core.GeographicBoundingBox box = null;
            foreach (var nodeIndex in nodeIndexList)
                AddToBox(ref box, _store.coordAtIndex(nodeIndex));
            return box;
        }

        // Local coordinates are taken to WGS84 (radians) and added to the box in degrees.
        private void AddToBox(ref MapView.Core.GeographicBoundingBox box, coord c)
        {
            var wgs = _intaface.CoordinateSystem.DeriveWGS84FromCoord(c);
            double lat = SolvarixUnits.RadiansToDegrees(wgs.lat), lon = SolvarixUnits.RadiansToDegrees(wgs.lon);
            if (box == null)
                box = new MapView.Core.GeographicBoundingBox(lat, lon);
            else
                box.Add(lat, lon);
        }
            /// <summary>
        /// Snaps the node picked in the selection bar, as a single hit of the snap search does: it is
        /// marked on the map, handed to iFeature when no tool or context menu waits for it, and sent on.
        /// </summary>
        public bool SnapCurrentPoint(int nodeIndex, bool inModal)
        {
            if (_iMapView == null || nodeIndex < 0) return false;
            var nodeIndexList = new List<int> { nodeIndex };
            var searchCoordinates = new List<coord> { _store.coordAtIndex(nodeIndex) };
            var mapPoints = new List<MapView.Core.Coordinate>();
            DrawingHelper.Instance.ConvertPointsToMapPoints(_store, nodeIndexList, ref mapPoints);
            if (mapPoints.Count == 0) return false;
            _iMapView.SetSnappedPoints(mapPoints, SnapRenderMode.Default);
            if (!inModal && !_intaface.ContextMenuActive)
                _intaface.EscodeWorker.NodeIndexEventHandler(nodeIndex);
            _intaface.SendCoordinates(ref searchCoordinates, ref nodeIndexList, MessageID);
            return true;
        }

        public void FinishSnapPoints()
        {
            _currentSnappedPoints?.Clear();
            _pickNodeFromListActive = false;
            _intaface.SnapPointsOverSelectionBar = false;
            if (_iMapView == null) return;
            _iMapView.ClearSnappedPoints();
            _iMapView.ResetLastZoomInForSnapPoints();
        }

        /// <summary>
        /// Redraws the temporary drawing: the last saved graphic and the last placed node
        /// (LatestNodeIndex), cleared first when withClear.
        /// </summary>
        public void RefreshAllTemporaryData(bool withClear, bool render)
        {
            _drawing = StoreDrawing.Instance(_iMapView, Activity);
            if (withClear) _drawing.REAClearTemp();
            _drawing.RenderLastSavedGraphicElement(true);
            _drawing.RenderLastNodePlaced(withClear);
            if (render && _iMapView != null) _iMapView.Render = true;
        }

        public List<int> GetMapViewSize()
        {
            if (_iMapView == null) return null;
            return new List<int> { _iMapView.Width, _iMapView.Height };
        }

        // In iFeature extend mode a tap on the map goes to the extend process instead of the snap search.
        public void SetMapDataForIFeature(int queryGISmode)
        {
            iFeatureExtendReq = true;
            QueryGISmode = queryGISmode;
            _iMapView?.ClearSnappedPoints();
        }

        public void DisableSnapAndFreeNodeMode()
        {
            iFeatureExtendReq = false;
            QueryGISmode = 0;
            _iMapView?.ClearSnappedPoints();
        }

        public void UpdateCurrentStakeoutMapCenter(MapView.Core.Coordinate center, coord position)
        {
            if (_iMapView == null || center == null || !center.IsValid()) return;
            if (_iMapView.UpdateCenterStakeoutPoint(center, true))
                _iMapView.Render = true;
        }

        /// <summary>
        /// Ends the stakeout drawing and returns the zoom saved for stakeout, so the next stakeout
        /// can start from it; with zoomBack the map returns to the zoom it had before.
        /// </summary>
        public int CleanUpStakeoutInMap(bool zoomBack)
        {
            if (_iMapView == null) return 0;
            int zoom = _iMapView.LastSavedStakeZoom;
            _iMapView.StakeoutActivated = false;
            if (zoomBack) _iMapView.ZoomStakeLast();
            _iMapView.RedrawMap(RedrawMapMode.FinishStakeout);
            return zoom;
        }
            /// <summary>
        /// Writes the device's battery level (from the sticky battery broadcast) to the diagnostics.
        /// </summary>
        private void BatteryStatus()
        {
            var battery = Activity?.RegisterReceiver(null, new Android.Content.IntentFilter(Android.Content.Intent.ActionBatteryChanged));
            if (battery == null) return;
            int level = battery.GetIntExtra("level", -1), scale = battery.GetIntExtra("scale", -1);
            if (level < 0 || scale <= 0) return;
            _diagnostics.CommonDiagnostics("Battery", (level * 100 / scale) + " %", IDiagnostics.Types.DiagnosticsLevel.Info);
        }

        private void OnOfflineMapDownload(object sender, OfflineMapDownloadEventArgs e)
        {
            // The download entry lives in the options menu; asking for it rebuilds the menu.
            if (e?.Type == OfflineMapDownloadEventArgsType.DISPLAY_MENU)
                _mainActivity?.InvalidateOptionsMenu();
        }
    }

    internal enum OfflineMapDownloadEventArgsType
    {
        DISPLAY_MENU
    }

    internal class OfflineMapDownloadEventArgs : EventArgs
    {
        public OfflineMapDownloadEventArgsType Type { get; set; }
    }
}
