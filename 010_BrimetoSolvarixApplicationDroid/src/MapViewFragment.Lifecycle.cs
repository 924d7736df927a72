/*
 * Tears down the map fragment's view and builds a new map view for it. OnPause saves the node
 * display level and the current screen bounding box, pauses the view, and detaches the fragment's
 * handlers from the map view and from the shared interface object. OnDestroyView then stops
 * rendering, deletes the map content, and drops the fragment's references to drawings, dialogs,
 * highlight state and the highlight timer. CreateMapView builds a map view from the store's
 * graphic counts. It takes the bounding box and centre from the stored project view, else from the
 * survey limits, else from a small box around the view's own centre. SetLastUsedGraphicMode
 * reapplies the drawing flags and the snapped point for the active toolbox on an existing map
 * view.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Hardware;
using Android.Widget;
using AndroidX.DrawerLayout.Widget;
using Brimeto.Solvarix.Tools;
using static System.Net.Mime.MediaTypeNames;
using Brimeto.Solvarix.Application.Droid.Implementations;
using System.Diagnostics;
using Android.Content.Res;
using LorbeVio;
using Xamarin.Essentials;
using Brimeto.Solvarix.MapView.Droid;
using View = Android.Views.View;
using Application = Android.App.Application;
using Brimeto.Solvarix.Application.Droid.Views;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using static Xamarin.Forms.Internals.GIFBitmap;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.TypesAndEnums;
using static Android.Graphics.ImageFormatType;
using Color = Android.Graphics.Color;
using Brimeto.Solvarix.Core.Model;
using System.Timers;
using AndroidX.AppCompat.Widget;

namespace Brimeto.Solvarix.Application.Droid
{
    using Timer = System.Timers.Timer;

    /// <summary>
    /// MapViewFragment class. This is the fragment that displays the map.
    /// </summary>
    partial class MapViewFragment : SolvarixPropertyFragment
    {
        /// <summary>
        /// Starts as the file-map message id until a caller assigns another.
        /// </summary>
        public Core.Model.TypesAndEnums.messageid MessageID { get; set; } = Core.Model.TypesAndEnums.messageid.FILE_MAP;

        public bool UseMainSnapFunction { get; set; } = true;

        public bool iFeatureExtendReq { get; set; }

        public int QueryGISmode { get; set; }

        /// <summary>
        /// Logs, lets the base fragment pause, then saves the map view's state and pauses it before
        /// unsubscribing handlers, so no map event reaches the fragment while it is paused.
        /// </summary>
        public override void OnPause()
        {
            _diagnostics.CommonDiagnostics("Fragment", "Map pausing",
                Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel.Normal);

            base.OnPause();

            MapView.Droid.Interface.IMapView iMapView;
            if ((iMapView = _iMapView) != null)
            {
                _iMapView.LastProjectLocationAvailable = false;

                // Copies the view's node display level into the application manager so the value
                // is kept outside this view instance.
                Core.Model.Model.Instance.ApplicationManager.quickdraw_level = _iMapView.ShowNodesInMap;

                // Saved before Pause so the box records the screen as it was last shown.
                _iMapView.SaveCurrentScreenBoundingBox();

                _iMapView.Pause();
                // Marks that the view was paused rather than destroyed; OnDestroyView sets this
                // back to false.
                StartShowMapViewAgain = true;

                // Removing with a newly built delegate works because C# delegates are equal when
                // target and method match, so each line detaches the matching subscription;
                // removing a handler that is not attached does nothing.
                _iMapView.MapViewOnShowPress -= new EventHandler<MapView.Droid.MapViewMotionEventArgs>(MapViewOnShowPress);

                _iMapView.OnSolvarixFocusRender -= new EventHandler<MapView.Droid.SolvarixRenderEventArgs>(OnSolvarixFocusRender);
                _iMapView.OnSolvarixRasterBackground -= new EventHandler<MapView.Droid.SolvarixRenderEventArgs>(OnSolvarixRasterBackground);
                _iMapView.OnGetWMSConfigParameters -= new EventHandler<EventArgs>(OnGetWMSConfigValues);

                _iMapView.OnMapViewError -= new EventHandler<MapView.Droid.MapViewErrorEventArgs>(MapViewErrorHandler);

                _iMapView.OnSolvarixRender -= new EventHandler<MapView.Droid.SolvarixRenderEventArgs>(OnSolvarixRender);
                _iMapView.MapViewOnLongPress -= new EventHandler<MapView.Droid.MapViewMotionEventArgs>(MapViewOnLongPress);
                _iMapView.OnMapConvertPlaneCoordinates -= new EventHandler<MapView.Droid.SolvarixConvertEventArgs>(OnMapConvertPlaneCoordinates);
                _iMapView.OnSaveMapParameters -= new EventHandler<MapView.Droid.SolvarixSaveMapParameterEventArgs>(OnUpdateModelMapParameters);
                _iMapView.OnGetCenterFromNodes -= new EventHandler<MapView.Droid.SolvarixConvertEventArgs>(OnGetCenterFromNodes);
                _iMapView.OnMapViewDiagEvent -= new EventHandler<MapView.Droid.MapViewDiagEventArgs>(OnMapViewDiagHandler);
                _iMapView.OnScreenShot -= new EventHandler<EventArgs>(OnThumbnail);
                _iMapView.OnSolvarixConstructionRender -= new EventHandler<MapView.Droid.SolvarixRenderEventArgs>(OnSolvarixConstructionRender);

                _iMapView.MapViewOnMove -= new EventHandler<MapView.Droid.MapViewMotionEventArgs>(MapViewOnMove);

                _iMapView.OnSolvarixStakeoutPointRender -= new EventHandler<SolvarixRenderEventArgs>(OnSolvarixRenderStakePoints);
                _iMapView.MapViewOnDown -= new EventHandler<MapView.Droid.MapViewMotionEventArgs>(MapViewOnDown);

                _iMapView.OnECompassAccess -= new EventHandler<MapView.Droid.MapECompassEventArgs>(OnECompassAccess);

                _iMapView.OnSolvarixRenderSpecificGraphic -= new EventHandler<MapView.Droid.SolvarixRenderIDEventArgs>(OnSolvarixRenderSpecificGraphic);

                _iMapView.OnStartHighlightingGraphics -= new EventHandler<SolvarixRenderEventArgs>(OnStartHighLightGraphics);
            }

            // Stops the interface object from raising compass, redraw, focus, construction and
            // zoom events into this fragment while it is paused.
            if (_intaface != null)
            {
                _intaface.IsProjectLoaded = true;

                _intaface.AzimuthEvent -= new EventHandler<CompassChangedEventArgs>(ECompassHandler);
                _intaface.RedrawSpecificGraphicEvent -= new EventHandler<Core.Model.TypesAndEnums.MultiPurposeEventArgs>(RedrawSpecificGraphicsEvent);

                _intaface.ActivateFocusGraphicEvent -= new EventHandler<Core.Model.TypesAndEnums.MultiPurposeEventArgs>(RenderFocusGraphicEvent);
                _intaface.ActivateConstructionGraphicEvent -= new EventHandler<Core.Model.TypesAndEnums.MultiPurposeEventArgs>(RenderConstructionGraphicEvent);

                _intaface.RedrawAllGraphicsEvent -= new EventHandler<RedrawMapEventArgs>(RedrawAllGraphicsEvent);

                _intaface.ZoomInEvent -= new EventHandler<Core.Model.SendCoordsEventArgs>(OnZoomIn);
            }
        }

        public override void OnStop()
        {
            _diagnostics.CommonDiagnostics("Fragment", "Map stopping",
                Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel.Normal);

            base.OnStop();
        }

        /// <summary>
        /// Tears down in a fixed order: map rendering and content first, then drawing instances,
        /// notification, references and timer, and the base class last.
        /// </summary>
        public override void OnDestroyView()
        {
            _diagnostics.CommonDiagnostics("Fragment", "Map destroying",
                Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel.Normal);

            MapView.Droid.Interface.IMapView iMapView;
            if ((iMapView = _iMapView) != null)
            {
                // Cleared so a destroyed view is not treated like a paused one that can be shown
                // again.
                StartShowMapViewAgain = false;

                // The render loop is stopped before DeleteAll so rendering does not continue over
                // content being deleted.
                _iMapView.StopRenderLoopAndDeleteLists();
                _iMapView.DeleteAll();
            }

            // Set to null in every case, so later calls such as SetLastUsedGraphicMode return
            // early without a view.
            _iMapView = null;

            if (_drawing != null)
            {
                // Each drawing instance is cleared before the reference is dropped, so shared
                // drawing state is released and not just detached from this fragment.
                _drawing.ClearInstance();
                _drawing = null;
            }

            if (_focusDrawing != null)
            {
                _focusDrawing.ClearInstance();
                _focusDrawing = null;
            }

            // Only a calibration notification that has an id recorded is removed.
            if (_compassCalibrationNotificationId.HasValue)
            {
                _notificationManager.RemoveNotification(_compassCalibrationNotificationId.Value);
            }
            
            _mainActivity = null;

            _progressDialog = null;

            _highlightGraphics = null;

            _currentSnappedPoints = null;

            if (_highlightTimer != null)
            {
                // Disabled before Elapsed is unsubscribed so no new ticks are started; the counter
                // goes back to zero with the timer.
                _highlightTimer.Enabled = false;

                _highlightTimer.Elapsed -= new ElapsedEventHandler(HighlightTimerOnElapsed);

                _highlightTimer = null;
            
                _highlightCounter = 0;
            }

            base.OnDestroyView();
        }

        /// <summary>
        /// Marks the view as created, computes graphic statistics, constructs the map view, then
        /// picks its bounding box and centre with LastProjectLocationAvailable set only when a
        /// centre is found.
        /// </summary>
        private MapView.Droid.Interface.IMapView CreateMapView()
        {
            _isMapViewCreated = true;

            int nnodes = 0, ngraphics = 0, nannotations = 0;

            MapView.Droid.Interface.IMapView iMapView;

            Core.Model.TypesAndEnums.GeoIP geoIP = Core.Model.Model.Instance.ApplicationManager.GeoIP;

            // Default lat and lon.
            MapView.Core.Coordinate defaultCoord = null;

            // A GeoIP position takes precedence; otherwise SetDefaultMapLatLon runs first so the
            // default latitude and longitude read next are populated.
            if (geoIP != null)
            {
                defaultCoord = new MapView.Core.Coordinate(geoIP.latitude, geoIP.longitude);
            }
            else
            {
                SetDefaultMapLatLon();

                defaultCoord = new MapView.Core.Coordinate(_coordinateSystemManager.latitude_default, _coordinateSystemManager.longitude_default);
            }

            StoreDrawing drawings = StoreDrawing.Instance(null, this.Activity);

            // The finally block runs ClearInstance even if counting throws, so the drawing
            // instance is not left holding this store's data.
            try
            {
                drawings.CalculateReturns(_store.GraphicList, out nnodes, out ngraphics, out nannotations);
            }
            finally
            {
                drawings.ClearInstance();
            }

            // Positional array: store node count, store graphic count, then the node, graphic and
            // annotation counts from CalculateReturns.
            int[] graphicStats = { _store.NodeCount, _store.GraphicCount, nnodes, ngraphics, nannotations };

            // Both ShowMapViewAgain and LastProjectLocationAvailable start false; the branches
            // below set the latter true only when they assign a centre.
            iMapView = new MapView.Droid.MapView((Android.Content.Context)this.Activity, defaultCoord, graphicStats) { ShowMapViewAgain = false, LastProjectLocationAvailable = false, HapticFeedback = true };

            iMapView.CRSWasChanged = _coordinateSystemManager.coordinateSystem.CRSChanged();

            iMapView.SetStatusBarOffset(GetStatusBarHeight());

            Core.Model.TypesAndEnums.earthcoord earthCoord;

            // A missing project info or location gives a default earthcoord instead of a stored
            // position.
            Storage.Core.Model.EarthCoordinateModel earthCoordinateModel = _intaface.Store.ProjectInfoModel?.Location;

            if (earthCoordinateModel != null)
            {
                earthCoord = new Core.Model.TypesAndEnums.earthcoord()
                {
                    lat = _intaface.Store.ProjectInfoModel.Location.Latitude,
                    lon = _intaface.Store.ProjectInfoModel.Location.Longitude,
                    alt = _intaface.Store.ProjectInfoModel.Location.Altitude
                };
            }
            else
            {
                earthCoord = default(Core.Model.TypesAndEnums.earthcoord);
            }

            MapView.Core.GeographicBoundingBox bBox = new MapView.Core.GeographicBoundingBox();

            // Even with a project location a box is still built: the stored view box is preferred,
            // and the survey limits are the fallback.
            if (!earthCoord.isEmpty())
            {
                // Store map bounding box if any.
                // WGS1984 lat/lon bounding box loaded from DB.
                if (_intaface.Store.ProjectInfoModel?.ViewWgs != null && !IsStoredViewWGSBoxEmpty())
                {
                    Brimeto.Solvarix.Storage.Core.Model.EarthCoordinateModel coordNW = _intaface.Store.ProjectInfoModel?.ViewWgs.ElementAt(0);
                    Brimeto.Solvarix.Storage.Core.Model.EarthCoordinateModel coordSE = _intaface.Store.ProjectInfoModel?.ViewWgs.ElementAt(1);

                    // The north-west corner gives the maximum latitude and the south-east corner
                    // the minimum, matching the stored corner names.
                    bBox.MaxLatitude = coordNW.Latitude;
                    bBox.MinLatitude = coordSE.Latitude;

                    // Longitude uses the same corners: the south-east corner gives the eastern
                    // maximum and the north-west corner the western minimum.
                    bBox.MaxLongitude = coordSE.Longitude;
                    bBox.MinLongitude = coordNW.Longitude;

                    bBox.Valid = true;
                }
                else
                {
                    // WGS1984 lat/lon bounding box derived from survey limits.
                    Core.Model.TypesAndEnums.rboxrec limit = new Core.Model.TypesAndEnums.rboxrec();

                    // When getsurveylimits returns false, nothing here sets bBox.Valid, yet bBox
                    // is still assigned to the view below.
                    if (_store.getsurveylimits(ref limit))
                    {
                        Core.Model.TypesAndEnums.earthcoord coordMax = _intaface.CoordinateSystem.DeriveWGS84FromCoord(limit.maxcoord);
                        Core.Model.TypesAndEnums.earthcoord coordMin = _intaface.CoordinateSystem.DeriveWGS84FromCoord(limit.mincoord);

                        // DeriveWGS84FromCoord gives angles that are converted to degrees here,
                        // unlike the stored view corners, which are used as they are.
                        bBox.MaxLatitude = Brimeto.Solvarix.Mathematics.SolvarixUnits.RadiansToDegrees(coordMax.lat);
                        bBox.MinLatitude = Brimeto.Solvarix.Mathematics.SolvarixUnits.RadiansToDegrees(coordMin.lat);

                        bBox.MaxLongitude = Brimeto.Solvarix.Mathematics.SolvarixUnits.RadiansToDegrees(coordMax.lon);
                        bBox.MinLongitude = Brimeto.Solvarix.Mathematics.SolvarixUnits.RadiansToDegrees(coordMin.lon);

                        bBox.Valid = true;
                    }
                }

                iMapView.GeoBoundingBox = bBox;
                     
                // If the project location is more than 50 km from the box centre, the box centre
                // is used instead. For example, a CalcDistance of 72,000 divided by 1000 gives 72,
                // which is above 50, so the centre moves; 30,000 gives 30 and the project location
                // is kept.
                if (bBox.Valid && Math.Abs(Brimeto.Solvarix.MapView.Core.Coordinate.CalcDistance(earthCoord.lat, earthCoord.lon, bBox.Center.Latitude, bBox.Center.Longitude)) / 1000d > 50d)//Distance in km
                {
                    earthCoord = new Core.Model.TypesAndEnums.earthcoord(bBox.Center.Latitude, bBox.Center.Longitude, bBox.Center.Elevation);
                }

                // The project location goes to the view without RadiansToDegrees, in contrast to
                // the survey-limit values.
                iMapView.Center = new MapView.Core.Coordinate(earthCoord.lat, earthCoord.lon, earthCoord.alt);

                iMapView.LastProjectLocationAvailable = true;
            }
            else
            {
                // With no project location, the survey limits supply both the box and the centre;
                // the centre comes from the limits' centre point, converted like the corners.
                Core.Model.TypesAndEnums.rboxrec limit = new Core.Model.TypesAndEnums.rboxrec();

                if (_store.getsurveylimits(ref limit))
                {
                    Core.Model.TypesAndEnums.earthcoord coordMax = _intaface.CoordinateSystem.DeriveWGS84FromCoord(limit.maxcoord);
                    Core.Model.TypesAndEnums.earthcoord coordMin = _intaface.CoordinateSystem.DeriveWGS84FromCoord(limit.mincoord);

                    bBox.MaxLatitude = Brimeto.Solvarix.Mathematics.SolvarixUnits.RadiansToDegrees(coordMax.lat);
                    bBox.MinLatitude = Brimeto.Solvarix.Mathematics.SolvarixUnits.RadiansToDegrees(coordMin.lat);

                    bBox.MaxLongitude = Brimeto.Solvarix.Mathematics.SolvarixUnits.RadiansToDegrees(coordMax.lon);
                    bBox.MinLongitude = Brimeto.Solvarix.Mathematics.SolvarixUnits.RadiansToDegrees(coordMin.lon);

                    bBox.Valid = true;

                    iMapView.GeoBoundingBox = bBox;

                    Core.Model.TypesAndEnums.coord coord = limit.centrepoint();
                    Core.Model.TypesAndEnums.earthcoord center = _intaface.CoordinateSystem.DeriveWGS84FromCoord(coord);

                    iMapView.Center = new MapView.Core.Coordinate(Brimeto.Solvarix.Mathematics.SolvarixUnits.RadiansToDegrees(center.lat), Brimeto.Solvarix.Mathematics.SolvarixUnits.RadiansToDegrees(center.lon), center.alt);

                    iMapView.LastProjectLocationAvailable = true;
                }
                else
                {
                    // Last resort: a box is built around whatever centre the view currently
                    // reports.
                    MapView.Core.Coordinate coordCenter = iMapView.Center;

                    // If that centre is not valid, no box or centre is set and
                    // LastProjectLocationAvailable stays false.
                    if (coordCenter.IsValid())
                    {
                        // Extends 0.01 degrees each way, e.g. a centre at 47.50, 8.20 gives
                        // latitudes 47.49 to 47.51 and longitudes 8.19 to 8.21.
                        double increment = 0.01;

                        bBox.MaxLatitude = coordCenter.Latitude + increment;
                        bBox.MinLatitude = coordCenter.Latitude - increment;

                        bBox.MaxLongitude = coordCenter.Longitude + increment;
                        bBox.MinLongitude = coordCenter.Longitude - increment;

                        bBox.Valid = true;

                        iMapView.GeoBoundingBox = bBox;

                        iMapView.Center = new MapView.Core.Coordinate(bBox.Center.Latitude, bBox.Center.Longitude, bBox.Center.Elevation);

                        iMapView.LastProjectLocationAvailable = true;
                    }
                }
            }

            return iMapView;
        }

        /// <summary>
        /// Reports empty when fewer than two corners are stored, or when both the first and second
        /// corners parse as empty; a single empty corner is not enough.
        /// </summary>
        private bool IsStoredViewWGSBoxEmpty()
        {
            bool noStoredViewWGSBox = _intaface.Store.ProjectInfoModel?.ViewWgs == null ||
                                      _intaface.Store.ProjectInfoModel.ViewWgs.Count < 2;

            if (noStoredViewWGSBox)
                return true;

            return Brimeto.Solvarix.ModelTransistion.Parser
                       .Parse(_intaface.Store.ProjectInfoModel.ViewWgs[0]).isEmpty() &&
                   Brimeto.Solvarix.ModelTransistion.Parser
                       .Parse(_intaface.Store.ProjectInfoModel.ViewWgs[1]).isEmpty();
        }

        /// <summary>
        /// Reapplies the drawing state on the current map view and returns with no effect when
        /// there is none.
        /// </summary>
        private void SetLastUsedGraphicMode()
        {
            MapView.Droid.Interface.IMapView iMapView;

            if ((iMapView = _iMapView) == null)
                return;

            if (_iMapView != null)
            {
                // Saved stakeout points are switched on only while a stakeout runs; this method
                // never switches them off.
                if (_intaface.Stakeout.IsStakeOutStarted)
                    _iMapView.DrawSavedStakeoutPoints = true;

                if (_intaface.MBmodal != null)
                {
                    Core.Model.TypesAndEnums.toolboxtypes graphicsMode = _intaface.MBmodal.Toolboxtype;

                    // ToolBoxMapDisplay and any type not listed leave the drawing flags as they
                    // are.
                    switch (graphicsMode)
                    {
                        case Brimeto.Solvarix.Core.Model.TypesAndEnums.toolboxtypes.ToolBoxMapDisplay:
                            break;
                        case Brimeto.Solvarix.Core.Model.TypesAndEnums.toolboxtypes.Alignments:
                            // Alignments always turn on construction graphics but turn on focus
                            // graphics only when a focus graphic exists.
                            _iMapView.DrawConstructionGraphicElements = true;
                            if (_intaface.GraphicFocus != null && !_iMapView.DrawFocusGraphicElements)
                            {
                                _iMapView.DrawFocusGraphicElements = true;

                                // Set only when focus drawing is switched on here, not when it was
                                // already on.
                                _restartFocusGraphics = true;
                            }

                            break;
                        case Brimeto.Solvarix.Core.Model.TypesAndEnums.toolboxtypes.DrawToolbar:
                        case Brimeto.Solvarix.Core.Model.TypesAndEnums.toolboxtypes.Filter:
                        case Brimeto.Solvarix.Core.Model.TypesAndEnums.toolboxtypes.EditFeatures:
                        case Brimeto.Solvarix.Core.Model.TypesAndEnums.toolboxtypes.EditPath:
                        case Brimeto.Solvarix.Core.Model.TypesAndEnums.toolboxtypes.EditPoints:
                            if (!_iMapView.DrawFocusGraphicElements)
                            {
                                // The drawing and editing toolboxes need focus graphics;
                                // _restartFocusGraphics again records only a fresh switch-on.
                                _iMapView.DrawFocusGraphicElements = true;

                                _restartFocusGraphics = true;
                            }
                            break;

                    }
                }

                // Snaps only to the most recent node; a negative index means there is none, and
                // this step is skipped.
                if (_intaface.SnapMapPoints && _intaface.LatestNodeIndex >= 0)
                {
                    List<int> currentSnappedPoints = new List<int>() { _intaface.LatestNodeIndex };

                    List<MapView.Core.Coordinate> coords = new List<MapView.Core.Coordinate>();

                    DrawingHelper.Instance.ConvertPointsToMapPoints(_store, currentSnappedPoints, ref coords);

                    // ConvertPointsToMapPoints can leave coords empty, in which case no circle
                    // marker is drawn.
                    if (coords.Count > 0)
                    {
                        _iMapView.SetSnappedPoints(coords, SnapRenderMode.Circle, true);
                    }
                }
            }
        }
    }
}
