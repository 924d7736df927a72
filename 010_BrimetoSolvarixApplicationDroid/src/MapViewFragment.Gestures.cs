using System;
using System.Collections.Generic;
using Android.Locations;
using Android.OS;
using Android.Views;
using Android.Widget;
using Google.Android.Material.Snackbar;
using LorbeVio;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.MapView.Droid;
using Brimeto.Solvarix.MapView.Droid.Interface;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.StringExtension;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Core.Utils;
using IDiagnostics = Brimeto.Solvarix.IDiagnostics.IDiagnostics;
using Constants = Brimeto.Solvarix.Mathematics.Constants;

namespace Brimeto.Solvarix.Application.Droid
{
    internal partial class MapViewFragment : SolvarixPropertyFragment
    {
        /// <summary>
        /// eCompass On/Off
        /// </summary>
        /// <param name="sender">The sender is the GFXstream</param>
        /// <param name="e">ECompassEvent</param>
        private void OnECompassAccess(object sender, Brimeto.Solvarix.MapView.Droid.MapECompassEventArgs e)
        {
            // Switching on only starts the compass if it is not already running, so repeated "on"
            // events do not start it twice.
            if (e.active)
            {
                if (!_compassUnit.Running)
                    _compassUnit.StartCompass();
            }
            else
            {
                // Switching off when the compass is already stopped does nothing, and any
                // calibration notice is left as it is.
                if (!_compassUnit.Running)
                    return;
                _compassUnit.StopCompass();
                // Stopping the compass also clears a pending calibration notice, because no more
                // compass callbacks will arrive to remove it.
                if (!_compassCalibrationNotificationId.HasValue)
                    return;
                _notificationManager.RemoveNotification(_compassCalibrationNotificationId.Value);
                // Resetting the id lets the next calibration warning be sent again.
                _compassCalibrationNotificationId = new int?();
            }
        }

        /// <summary>
        /// Handler calculation get center from nodes
        /// </summary>
        /// <param name="sender">The sender is the GFXstream</param>
        /// <param name="e">SolvarixConvertEvent</param>
        private void OnGetCenterFromNodes(object sender, Brimeto.Solvarix.MapView.Droid.SolvarixConvertEventArgs e)
        {
            // Writes the WGS84 bounds of all stored free points into the event. When the store is
            // empty, the event is left untouched.
            int count = _store.NodeCount;
            rboxrec rboxrec = new rboxrec();
            if (count <= 0)
                return;
            for (int nodeIndex = 0; nodeIndex < count; ++nodeIndex)
            {
                freenode freenode = (freenode)_store.NODE_GetData(nodeIndex, PointType.FreeNode);
                // The box starts with inverted limits only when node 0 is valid. If node 0 is null
                // or invalid, the box keeps its default values, and later points are compared
                // against those.
                if (freenode != null && freenode.c.IsValid() && nodeIndex == 0)
                {
                    rboxrec.mincoord.x = Constants.HUGEVAL;
                    rboxrec.maxcoord.x = -Constants.HUGEVAL;
                    rboxrec.mincoord.y = Constants.HUGEVAL;
                    rboxrec.maxcoord.y = -Constants.HUGEVAL;
                }
                // Nodes with a negative status are left out of the bounds.
                if (freenode != null && freenode.c.IsValid() && freenode.status >= 0)
                {
                    if (freenode.c.x < rboxrec.mincoord.x)
                        rboxrec.mincoord.x = freenode.c.x;
                    if (freenode.c.y < rboxrec.mincoord.y)
                        rboxrec.mincoord.y = freenode.c.y;
                    if (freenode.c.x > rboxrec.maxcoord.x)
                        rboxrec.maxcoord.x = freenode.c.x;
                    if (freenode.c.y > rboxrec.maxcoord.y)
                        rboxrec.maxcoord.y = freenode.c.y;
                }
            }
            // The min and max corners are converted separately. If one corner fails, the other is
            // still reported.
            if (rboxrec.mincoord.IsValid())
            {
                e.minEasting = rboxrec.mincoord.E;
                e.minNorthing = rboxrec.mincoord.N;
                // Height is set to zero, so only the easting and northing are converted.
                coord minCoord = new coord(e.minEasting, e.minNorthing, 0.0);
                earthcoord geodWGS = _coordinateSystem.DeriveWGS84FromCoordKeepCalibration(minCoord);
                // An empty result from the CRS conversion leaves the latitude and longitude fields
                // unset, while the easting and northing are already filled in.
                if (!geodWGS.isEmpty())
                {
                    e.minLatitude = SolvarixUnits.RadiansToDegrees(geodWGS.lat);
                    e.minLongitude = SolvarixUnits.RadiansToDegrees(geodWGS.lon);
                }
            }
            if (!rboxrec.maxcoord.IsValid())
                return;
            e.maxEasting = rboxrec.maxcoord.E;
            e.maxNorthing = rboxrec.maxcoord.N;
            coord maxCoord = new coord(e.maxEasting, e.maxNorthing, 0.0);
            earthcoord geodWGS1 = _coordinateSystem.DeriveWGS84FromCoordKeepCalibration(maxCoord);
            if (geodWGS1.isEmpty())
                return;
            e.maxLatitude = SolvarixUnits.RadiansToDegrees(geodWGS1.lat);
            e.maxLongitude = SolvarixUnits.RadiansToDegrees(geodWGS1.lon);
        }

        /// <summary>
        /// Get MapView Diag values
        /// </summary>
        /// <param name="sender">The sender is the MapView</param>
        /// <param name="e">MapViewDiagEventArgs Object contains MapView Diag values</param>
        private void OnMapViewDiagHandler(object sender, Brimeto.Solvarix.MapView.Droid.MapViewDiagEventArgs e)
        {
            Brimeto.Solvarix.MapView.Droid.MapViewDiagEventArgs diagnosticEventArgs = e;
            // Only battery status requests are handled here. All other diagnostic events are
            // ignored.
            if (diagnosticEventArgs == null || !e.batteryStatus)
                return;
            BatteryStatus();
        }

        /// <summary>
        /// Receives compass callback messages.  Updates the map orientation and the calibration notification.
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">Azimuth and calibration state of the compass</param>
        private void ECompassHandler(object sender, CompassChangedEventArgs e)
        {
            // The map rotates on every callback whether or not calibration is needed. The azimuth
            // is narrowed from double to float for the view.
            int notificationId = 0;
            double azimuth = e.Azimuth;
            if (_iMapView != null)
            {
                IMapView iMapView = _iMapView;
                float orientation = (float)azimuth;
                iMapView.Orientation = orientation;
            }
            // Only one calibration notice is kept at a time. Its id is stored, so it is sent once
            // and removed once.
            if (e.CalibrationRequired && !_compassCalibrationNotificationId.HasValue)
                _compassCalibrationNotificationId = new int?(_notificationManager.SendNotification(NotificationType.Navigation, Resources.GetString(Resource.String.compass_uncalibrated_title), Resources.GetString(Resource.String.compass_uncalibrated_message)));
            else if (!e.CalibrationRequired && _compassCalibrationNotificationId.HasValue)
            {
                _notificationManager.RemoveNotification(_compassCalibrationNotificationId.Value);
                _compassCalibrationNotificationId = new int?();
                // After calibration recovers, a disturbance message is sent and then removed
                // straight away, with no delay in between.
                notificationId = _notificationManager.SendNotification(NotificationType.Navigation, Resources.GetString(Resource.String.magneticweb_is_disturbing), "");
                _notificationManager.RemoveNotification(notificationId);
            }
        }

        /// <summary>
        /// Receives tap (down) map events from MapView and hands the touch-down on to the engine's
        /// workflows (SendMouseDown). In free-node mode the tapped position is saved as a new free node;
        /// otherwise it goes to the snap search, which sends the found
        /// nodes to the engine (or, in Info mode, opens the option menu for the position).
        /// </summary>
        /// <param name="sender">The sender is the MapView</param>
        /// <param name="e">World coordinates of the tap and the search radius.</param>
        private void MapViewOnDown(object sender, Brimeto.Solvarix.MapView.Droid.MapViewMotionEventArgs e)
        {
            if (_iMapView == null || e.WorldCoord == null)
                return;

            // The workflows that listen for the touch-down (a side to take, a focus to redraw) hear it first.
            var down = coord.Invalid;
            try
            {
                down = _coordinateSystem.DeriveCoordFromWGS84WithNoCalibration(new earthcoord(
                    SolvarixUnits.DegreesToRadians(e.WorldCoord.Latitude), SolvarixUnits.DegreesToRadians(e.WorldCoord.Longitude), 0));
            }
            catch (System.Exception ex)
            {
                // The tap's own path below meets the same coordinate system and offers its dialog.
                _diagnostics.CommonDiagnostics(ex, "Can't use current CRS.");
            }
            _intaface.SendMouseDown(e.PixelCood.X, e.PixelCood.Y, down, false, e.SearchRadius);

            if (_intaface.SetFreeNodes)
            {
                // With snap on, a node within the finger's reach (the screen search radius) is taken through the
                // snap search (one node goes to the feature being coded, several to the selection bar); elsewhere
                // the tap makes a new node.
                var nearCoords = new List<coord>();
                var nearNodes = new List<int>();
                var fingerRadius = CalculatePixelForScreenSearchRadius() / _iMapView.PixelsPerMeter;
                if (_intaface.SnapMapPoints && _store.GetNearestCoords(down, ref nearCoords, ref nearNodes, fingerRadius, false) > 0)
                    SnapPoints(new MapSnapPointEventArgs(_iMapView, e.WorldCoord, fingerRadius));
                else
                    OnSaveFreeNode(new SolvarixSaveEventArgs(_iMapView, e.WorldCoord));
                return;
            }

            if (iFeatureExtendReq)
            {
                _iMapView_OniFeatExtTap(e.WorldCoord, e.SearchRadius, _iMapView.PixelsPerMeter);
                return;
            }

            if (!UseMainSnapFunction)
            {
                OnSnapGraphics(new MapSnapPointEventArgs(_iMapView, e.WorldCoord, e.SearchRadius));
                return;
            }

            var infoMode = Model.Instance.ApplicationManager.mainButtonMode == MainButtonMode.Info;
            OnSnapPoints(new MapSnapPointEventArgs(_iMapView, e.WorldCoord, e.SearchRadius, _iMapView.PixelsPerMeter,
                infoMode, (int)GIS_FindGraphicsMode.mode_Read_ExistingGIS));
        }

        /// <summary>
        /// Receives show press map events from MapView
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void MapViewOnShowPress(object sender, Brimeto.Solvarix.MapView.Droid.MapViewMotionEventArgs e)
        {
            // Resets the context menu flag on a short press, so a later long press starts from a
            // clean state.
            if (_mainActivity == null)
                return;
            _mainActivity.ResetFlagOfContextMenu();
        }

        /// <summary>
        /// Receives long press map events from MapView.  Opens the context menu at the pressed position.
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">World coordinates of the event and the search radius.</param>
        private void MapViewOnLongPress(object sender, Brimeto.Solvarix.MapView.Droid.MapViewMotionEventArgs e)
        {
            if (_iMapView == null)
                return;
            // The search radius in meters is taken from the current pixel scale of the view at the
            // time of the press.
            ContextMenu(e.WorldCoord, _iMapView.PixelsPerMeter, e.SearchRadius);
        }

        /// <summary>
        /// Handles Map Panning to deactivate automatic scrolling / display centering of position
        /// </summary>
        /// <param name="sender">The sender is the MapView</param>
        /// <param name="e">MapViewMotionEventArgs Object contains MapView Motion values</param>
        private void MapViewOnMove(object sender, Brimeto.Solvarix.MapView.Droid.MapViewMotionEventArgs e)
        {
            // Any pan turns off GNSS autoscroll, so the map stops re-centering over the user's
            // move. It is only switched off while GNSS is on and autoscroll is active.
            if (!_intaface.GNSS_ON || !_mainActivity.GNSSAutoscroll)
                return;
            _mainActivity.GNSSAutoscroll = false;
        }

        /// <summary>
        /// Shows the map option menu for the given position.
        /// </summary>
        /// <param name="worldCoord">WGS84 position of the press</param>
        /// <param name="pixpermetre">Pixels per meter of the map view</param>
        /// <param name="snapMapRadius">Snap search radius in meters</param>
        private void ContextMenu(Brimeto.Solvarix.MapView.Core.Coordinate worldCoord, double pixpermetre, double snapMapRadius)
        {
            // While a menu item's action is still under way, a long press opens no second menu.
            if (_intaface.ContextMenuActive)
                return;
            // The press position arrives in degrees and is converted to radians at zero altitude
            // before the CRS conversion.
            earthcoord geodWGS84 = new earthcoord();
            geodWGS84.lat = SolvarixUnits.DegreesToRadians(worldCoord.Latitude);
            geodWGS84.lon = SolvarixUnits.DegreesToRadians(worldCoord.Longitude);
            geodWGS84.alt = 0.0;
            try
            {
                // The conversion may throw for an unusable CRS. That case is logged and the CRS
                // dialog is shown instead of a menu.
                coord coord = _coordinateSystem.DeriveCoordFromWGS84WithNoCalibration(geodWGS84);
                // The screen search radius in pixels divided by pixels per meter gives meters. For
                // example, 48 px at 12 px/m is 4 m.
                double searchRadiusInMeter = CalculatePixelForScreenSearchRadius() / pixpermetre;
                // While a modal box is open, the menu is not shown. The user is told why, and a
                // null is sent in place of the menu.
                if (_intaface.MBmodal == null)
                {
                    _intaface.Send_ShowMapOptionMenu(new GISlocateGFXEventArgs(coord, snapMapRadius, searchRadiusInMeter, 1));
                }
                else
                {
                    _intaface.SendNotification(GetString(Resource.String.GeneralOperationMessageNotInModal));
                    _intaface.Send_ShowMapOptionMenu(null);
                }
            }
            catch (System.Exception ex)
            {
                _diagnostics.CommonDiagnostics(ex, "Can't use current CRS.");
                CRSDialogAfterExceptionHandler(this, null);
            }
        }

        /// <summary>
        /// Snap to points on long press map view.  Calculates list of snap points nearest to the given search point.
        /// </summary>
        /// <param name="e">Event args containing world coordinate to check, search radius in world meters.</param>
        private void SnapPoints(Brimeto.Solvarix.MapView.Droid.MapSnapPointEventArgs e)
        {
            if (_intaface.SnapPointsOverSelectionBar)
                return;
            if (e.Position == null)
                return;

            earthcoord geodWGS = new earthcoord();
            geodWGS.lat = Brimeto.Solvarix.Mathematics.SolvarixUnits.DegreesToRadians(e.Position.Latitude);
            geodWGS.lon = SolvarixUnits.DegreesToRadians(e.Position.Longitude);
            geodWGS.alt = 0.0;

            // The height is zeroed on the next lines, so the nearest search works on position
            // only.
            coord coord = _coordinateSystem.DeriveCoordFromWGS84WithNoCalibration(geodWGS);
            double height = coord.L;
            coord.L = coord.L - height;
            // The radius is stored before the zero check, so a zero radius is also recorded.
            Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.searchradiusMeter = e.SnapMapRadius;
            double searchRadiusMeter = e.SnapMapRadius;

            // A radius of zero or less turns snapping off.
            if (searchRadiusMeter <= 0.0)
                return;
            List<Brimeto.Solvarix.MapView.Core.Coordinate> coordinateList = new List<Brimeto.Solvarix.MapView.Core.Coordinate>();
            List<int> nodeIndexList = new List<int>();
            List<coord> searchCoordinates = new List<coord>();
            int hitCount = _store.GetNearestCoords(coord, ref searchCoordinates, ref nodeIndexList, searchRadiusMeter, false);
            if (hitCount <= 0)
            {
                // With no hits, the empty lists are still sent, so receivers learn that nothing
                // snapped.
                _intaface.SendCoordinates(ref searchCoordinates, ref nodeIndexList, MessageID);
                return;
            }
            bool singleHit = false;
            if (hitCount > 1)
            {
                var isEqual = false;
                // The first coordinate becomes the reference. Each next one must lie within 1 mm
                // of it for all hits to count as one stacked point. A first coordinate that is all
                // zero is never taken as the reference.
                var lastSearchCoordinate = new coord(0, 0, 0);
                foreach (coord searchCoordinate in searchCoordinates)
                {
                    if (lastSearchCoordinate.IsNonZero())
                    {
                        isEqual = Math.Abs(SolvarixCogo.Distancexy(
                            Parser.Parse(lastSearchCoordinate),
                            Parser.Parse(searchCoordinate))) < 0.001;
                        // The first hit that differs stops the check and marks the hits as
                        // separate points.
                        if (!isEqual)
                            break;
                    }
                    else
                        lastSearchCoordinate.copyXYZfrom(searchCoordinate);
                }

                if (!isEqual)
                {
                    var zoomLevel = CalculateNewZoomlevelToZoomIn(nodeIndexList);
                    // If separating the points would need more than the allowed snap zoom, or no
                    // zoom level can be found (-1), the user picks from the selection bar instead.
                    if (zoomLevel > _iMapView.MaxSnapZoomLevel || zoomLevel == -1)
                    {
                        _currentSnappedPoints.Clear();
                        _currentSnappedPoints.AddRange(nodeIndexList);
                        _mainActivity.ShowPointSelectionBar(nodeIndexList);
                    }
                    else
                    {
                        // The signal is sent before zooming in on the bounding box of the close
                        // points.
                        _intaface.SendGeneralSignal(this, GeneralSignal.postIDtoNodeindex);
                        ZoomInBoundingBox(nodeIndexList);
                    }
                }
                else
                {
                    // Points that sit on top of each other cannot be separated by zooming, so the
                    // user must pick one from the bar.
                    _currentSnappedPoints.Clear();
                    _currentSnappedPoints.AddRange(nodeIndexList);
                    _mainActivity.ShowPointSelectionBar(nodeIndexList);
                }
            }
            else
                singleHit = true;
            // Only a single hit reaches this point. Multiple hits are left to the selection bar or
            // the zoom.
            if (singleHit)
            {
                if (_iMapView != null)
                {
                    if (_iMapView.HapticFeedback)
                    _iMapView.PerformHapticFeedback(FeedbackConstants.KeyboardTap);
                }
                SnapRenderMode renderMode = SnapRenderMode.Default;
                // While a split line or node move is in progress, neither preselection rendering
                // nor the node index handler is used.
                if (!_intaface.EditFunctionWorker.SplitLineActive && !_intaface.EditFunctionWorker.MoveNodeActive)
                {
                    if (MessageID == messageid.messageEditFromSelection)
                        renderMode = SnapRenderMode.PreSelection;
                    if (!_intaface.ContextMenuActive)
                        _intaface.EscodeWorker.NodeIndexEventHandler(nodeIndexList[0]);
                }
                // Snapped points that cannot be converted to WGS84 are not drawn, but they are
                // still sent below.
                foreach (coord snappedCoord in searchCoordinates)
                {
                    Brimeto.Solvarix.MapView.Core.Coordinate relCoordWGS = DrawingHelper.Instance.CalculateWGS84PositionKeepCalibration(snappedCoord);
                    if (relCoordWGS.IsValid())
                        coordinateList.Add(relCoordWGS);
                }
                if (_iMapView != null)
                _iMapView.SetSnappedPoints(coordinateList, renderMode);
                if (_intaface.MBmodal == null)
                {
                    // A split line or node move takes the first snapped coordinate and returns
                    // before the general coordinate send.
                    if (_intaface.EditFunctionWorker.SplitLineActive)
                    {
                        _intaface.SendGeneralSignalPlus(this, GeneralSignalPlus.splitlineinfo, searchCoordinates[0]);
                        return;
                    }
                    if (_intaface.MBmodal == null && _intaface.EditFunctionWorker.MoveNodeActive)
                    {
                        _intaface.SendGeneralSignalPlus(this, GeneralSignalPlus.movenodenodeinfo, searchCoordinates[0]);
                        return;
                    }
                }
                _intaface.SendCoordinates(ref searchCoordinates, ref nodeIndexList, MessageID);
            }
        }

        /// <summary>
        /// Picks Nodes under the finger-tip and shows them in the point selection bar.
        /// Works like MapViewOnLongPress SnapPoints
        /// </summary>
        /// <param name="clickedPosX">x coordinate of the clicked position</param>
        /// <param name="clickedPosY">y coordinate of the clicked position</param>
        /// <param name="searchRadius">search radius in meters</param>
        public void PickNodeFromList(double clickedPosX, double clickedPosY, double searchRadius)
        {
            // The clicked values are used directly as the search point's x and y, at zero height.
            coord searchPoint = new coord(clickedPosX, clickedPosY, 0);

            if (!searchPoint.IsValid())
                return;

            var coordList = new List<coord>();
            var nodeIndexList = new List<int>();

            if (_intaface.Store.GetNearestCoords(searchPoint, ref coordList, ref nodeIndexList, searchRadius, false) <= 0 || nodeIndexList == null ||
                nodeIndexList.Count == 0)
                return;

            // This marks that the selection bar was opened by picking from the list, not by
            // snapping.
            _pickNodeFromListActive = true;
            _currentSnappedPoints.Clear();
            _currentSnappedPoints.AddRange(nodeIndexList);
            _mainActivity.ShowPointSelectionBar(nodeIndexList);
        }
    }
}
