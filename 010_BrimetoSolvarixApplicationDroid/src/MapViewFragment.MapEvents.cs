/*
 * Handles map-view events for the fragment and turns map input in WGS84 degrees into the project's
 * plane coordinate system. Render callbacks either finish a pending focus-graphics restart for the
 * open toolbox or draw focus graphics afresh. Raster loading reads the raster collections from
 * _intaface and starts a background redraw job for each visible mosaic. Scale and search-radius
 * updates are written into Model.Instance singletons. View extents, free nodes and snapping go
 * through _coordinateSystem. Most of these conversions catch exceptions, log them and open the CRS
 * dialog handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.DrawerLayout.Widget;
using AndroidX.ExifInterface.Media;
using AndroidX.Fragment.App;
using Java.Util;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Models;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Exif;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid;
using Brimeto.Solvarix.MapView.Droid.Interface;
using Brimeto.Solvarix.Mathematics;
using IDiagnostics = Brimeto.Solvarix.IDiagnostics.IDiagnostics;
using System.Linq;
using static Android.Graphics.Color;
using Environment = Android.OS.Environment;
using Path = System.IO.Path;
using File = System.IO.File;
using Brimeto.Solvarix.Storage.Core.Model;
using Handler = Android.OS.Handler;
using Class = Java.Lang.Class;

namespace Brimeto.Solvarix.Application.Droid
{
    internal partial class MapViewFragment : SolvarixPropertyFragment
    {
        #region OnSolvarix Map Methods

        /// <summary>
        /// _restartFocusGraphics is a one-shot request. When a toolbox modal is open, the handler
        /// redraws that toolbox's focus graphics, primes stakeout if a target exists, asks for a
        /// focus-object map redraw and returns. In all other cases it draws through FocusDrawing.
        /// </summary>
        private void OnSolvarixFocusRender(object? sender, SolvarixRenderEventArgs? e)
        {
            if (_restartFocusGraphics)
            {
                // Returning before the flag is cleared keeps the restart pending, so a later
                // render event retries it once initial loading has finished.
                if (_iMapView != null && _iMapView.InitialLoading)
                    return;

                // The flag is cleared before any redraw so the restart runs only once. If MBmodal
                // is null, the request is still used up and control falls through to the default
                // focus drawing below.
                _restartFocusGraphics = false;

                if (_intaface.MBmodal != null)
                {
                    var type = _intaface.MBmodal.Toolboxtype;
                    if (type == toolboxtypes.List ||
                        type == toolboxtypes.Snap ||
                        type == toolboxtypes.PntInfo ||
                        type == toolboxtypes.Move ||
                        type == toolboxtypes.SplitLine ||
                        type == toolboxtypes.Tree ||
                        type == toolboxtypes.Irrigation)
                    {
                        _intaface.MBmodal.RedrawFocusGraphics();
                    }

                    if (type == toolboxtypes.Stakeout)
                    {
                        // A StakeOutTarget below 0 means there is no target. In that case stakeout
                        // is not activated, but the focus-object redraw below still runs.
                        if (_intaface.Stakeout.StakeOutTarget > -1 && _iMapView != null)
                        {
                            _iMapView.SaveLastStakeZoom();
                            _iMapView.StakeoutActivated = true;
                        }
                    }

                    _iMapView?.RedrawMap(RedrawMapMode.Focusobjects);

                    // Returning here skips the FocusDrawing path and leaves the map view's Render
                    // flag untouched.
                    return;
                }
            }

            // This is the default path: focus graphics are drawn for the current map view and
            // activity, then Render is set so the map view picks up the new drawing.
            _focusDrawing = FocusDrawing.Instance(_iMapView, Activity);
            _focusDrawing.DrawGraphics();

            if (_iMapView != null)
                _iMapView.Render = true;
        }

        /// <summary>
        /// Raster-background render events go straight to LoadRasterCollections, which rebuilds
        /// every visible raster layer.
        /// </summary>
        public void OnSolvarixRasterBackground(object? sender, SolvarixRenderEventArgs? e)
        {
            LoadRasterCollections();
        }

        /// <summary>
        /// Nothing is loaded here. The method only sets the two map-view flags and does nothing
        /// when no map view exists.
        /// </summary>
        public void LoadRasterBackground()
        {
            if (_iMapView != null)
            {
                _iMapView.MapWasMovedBefore = false;
                _iMapView.RasterBackgroundSelected = true;
            }
        }

        /// <summary>
        /// Each collection needs a sibling ".pmi" file next to its mosaic; for example,
        /// "maps/area.tif" is checked as "maps/area.pmi". A missing file sends one info
        /// notification per collection and skips it.
        /// </summary>
        private void LoadRasterCollections()
        {
            if (_iMapView == null)
                return;

            bool primaryRaster = true;

            foreach (var collection in _intaface.RasterCollections)
            {
                string mFile = Path.ChangeExtension(collection.MosaicName, ".pmi");

                if (!File.Exists(mFile))
                {
                    _intaface.SendNotification(GetString(Resource.String.no_mosaic_loaded),
                        ToastType.Info);
                    continue;
                }

                // The stored colour is cast to an ARGB int, but only R, G and B are copied into
                // the Android colour, so any alpha in the stored value is not carried over.
                var mColor = System.Drawing.Color.FromArgb((int)collection.TransparentColor);

                var rcol = new RasterCollection(collection.MosaicName)
                {
                    Visible = collection.Visible,
                    UseTransparentColor = collection.UseTransparentColor,
                    TransparentColor = new Android.Graphics.Color(mColor.R, mColor.G, mColor.B),
                    Opacity = collection.Opacity
                };

                // Hidden collections are skipped before the primary-raster step, so the first
                // visible collection, not the first listed one, sets the tile counts.
                if (!rcol.Visible)
                    continue;

                if (primaryRaster)
                {
                    primaryRaster = false;
                    var resolutions = rcol.GetRasterCountFromResolutions();
                    _iMapView.InitialRasterTiles(resolutions);
                }

                // Each job runs on the thread pool and is not awaited. The method returns before
                // drawing finishes, and jobs for several collections can run at the same time.
                var job = new RasterRedrawJob { fragment = this, rcol = rcol };
                Task.Run(job.UpdateRasterBoundsAndDraw);
            }
        }

        /// <summary>
        /// ActualScale and PegOffset accept only positive values. Because the check is written as
        /// !(value &gt; 0), zero, negatives and NaN are all rejected. For example, a PegOffset of 0
        /// leaves searchradiusMeter unchanged. ZoomLevelChanged is copied as given, and any other
        /// key is ignored.
        /// </summary>
        private void OnUpdateModelMapParameters(object? sender, SolvarixSaveMapParameterEventArgs? e)
        {
            switch (e.key)
            {
                case UpdateMapParameter.ActualScale:
                    if (!(e.doubleValue > 0))
                        return;
                    Model.Instance.StoreManager.scalefactor = e.doubleValue;
                    break;
                case UpdateMapParameter.ZoomLevelChanged:
                    Model.Instance.StoreManager.zoomLevelChanged = e.boolValue;
                    break;
                case UpdateMapParameter.PegOffset:
                    if (!(e.doubleValue > 0))
                        return;
                    Model.Instance.ApplicationManager.searchradiusMeter = e.doubleValue;
                    break;
                default:
                    break;
            }
        }

        private void OnGetWMSConfigValues(object? sender, EventArgs e)
        {
            SetCurrentWMSParameter(true);
        }

        /// <summary>
        /// Converts the WGS84 min/max box of the view into plane coordinates and writes the
        /// eastings and northings back into the event args for the caller. When saveMinMaxValues is
        /// set, both the WGS84 and the plane extents are also stored in ProjectInfoModel.
        /// </summary>
        private void OnMapConvertPlaneCoordinates(object? sender, SolvarixConvertEventArgs? e)
        {
            if (e == null)
                return;

            try
            {
                if (e.saveMinMaxValues)
                {
                    _store.ProjectInfoModel.ViewWgs = new List<EarthCoordinateModel>
                    {
                        new()
                        {
                            Latitude = e.minLatitude,
                            Longitude = e.minLongitude
                        },
                        new()
                        {
                            Latitude = e.maxLatitude,
                            Longitude = e.maxLongitude
                        }
                    };
                }

                //Figuring out the maximum and minimum values of the sceneview based on the given values
                //from the minmax box - start
                var latitude = (e.minLatitude + e.maxLatitude) / 2;
                // The project location is the plain average of the corner degrees. For example,
                // latitudes 10 and 12 give 11. It is stored whether or not saveMinMaxValues is
                // set.
                double longitude = (e.maxLongitude + e.minLongitude) / 2;

                var testearth = new earthcoord(SolvarixUnits.DegreesToRadians(e.minLatitude),
                    SolvarixUnits.DegreesToRadians(e.minLongitude), 0);

                var testearth2 = new earthcoord(SolvarixUnits.DegreesToRadians(e.maxLatitude),
                    SolvarixUnits.DegreesToRadians(e.maxLongitude), 0);

                _store.ProjectInfoModel.Location = new EarthCoordinateModel
                {
                    Latitude = latitude,
                    Longitude = longitude
                };

                // A corner for which isEmpty reports true is not converted, and the event keeps
                // its existing easting and northing for that corner.
                if (!testearth.isEmpty())
                {
                    var coord = _coordinateSystem.DeriveCoordFromWGS84WithNoCalibration(testearth);
                    e.minEasting = coord.E;
                    e.minNorthing = coord.N;
                }

                if (!testearth2.isEmpty())
                {
                    var coord2 = _coordinateSystem.DeriveCoordFromWGS84WithNoCalibration(testearth2);
                    e.maxEasting = coord2.E;
                    e.maxNorthing = coord2.N;
                }

                if (e.saveMinMaxValues)
                {
                    var coord = new coord(e.minEasting, e.minNorthing, 0);
                    var coord2 = new coord(e.maxEasting, e.maxNorthing, 0);

                    // View is replaced only when both corners are valid. Otherwise the previous
                    // View stays, even though ViewWgs has already been replaced above.
                    if (coord.IsValid() && coord2.IsValid())
                        _store.ProjectInfoModel.View = new List<CoordinateModel>
                        {
                            new()
                            {
                                X = coord.x,
                                Y = coord.y
                            },
                            new()
                            {
                                X = coord2.x,
                                Y = coord2.y
                            }
                        };
                }

                //Figuring out the maximum and minimum values of the sceneview based on the given values
                //from the minmax box - end
            }
            catch (Exception ex)
            {
                // Updates made before the failure, such as ViewWgs and Location, stay in place.
                // The error is logged at Release level and the CRS dialog handler is called.
                _diagnostics.CommonDiagnostics(ex, "Can't use current CRS.",Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel.Release);
                CRSDialogAfterExceptionHandler(this, null);
            }
        }

        /// <summary>
        /// The event position is passed through PointNumberAndCode for a FreeNode alert, and a
        /// false result cancels the save. The position is then converted from degrees to plane
        /// coordinates at altitude 0 before the coordinate overload is called.
        /// </summary>
        public void OnSaveFreeNode(SolvarixSaveEventArgs eventArgs)
        {
            var coord = eventArgs.Position;
            if (coord == null)
                return;

            var result = _mainActivity.PointNumberAndCode(true, PointNumberAlertID.FreeNode, eventArgs);
            if (!result)
                return;

            earthcoord tempearth = new()
            {
                lat = SolvarixUnits.DegreesToRadians(eventArgs.Position.Latitude),
                lon = SolvarixUnits.DegreesToRadians(eventArgs.Position.Longitude),
                alt = 0
            };

            var cord = Brimeto.Solvarix.Core.Model.TypesAndEnums.coord.Invalid;

            try
            {
                cord = _coordinateSystem.DeriveCoordFromWGS84WithNoCalibration(tempearth);
                LastCoordinateClicked = cord;
                // Subtracting L from itself sets L to zero; for example, 12.4 − 12.4 = 0.
                // LastCoordinateClicked is assigned before this change.
                var oldcutoff = cord.L;
                cord.L = cord.L - oldcutoff;
            }
            catch (Exception ex)
            {
                _diagnostics.CommonDiagnostics(ex, "Can't use current CRS.", Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel.Release);
                CRSDialogAfterExceptionHandler(this, null);
            }

            // If the conversion threw, cord is still coord.Invalid and the save goes ahead only if
            // IsValid passes.
            if (cord.IsValid())
                OnSaveFreeNode(cord, false);
        }

        /// <summary>
        /// While move-node or split-line editing is active, the coordinate is sent as a signal and
        /// no node is created. Otherwise a node is ensured at the coordinate and only that element
        /// is redrawn.
        /// </summary>
        public void OnSaveFreeNode(coord coordinate, bool fromExtended)
        {
            try
            {
                var message = GeneralSignalPlus.Invalid;
                if (_intaface.EditFunctionWorker.MoveNodeActive ||
                    _intaface.EditFunctionWorker.SplitLineActive)
                {
                    // Move-node takes precedence. When both modes are active, only
                    // SolvarixGetMoveCoordinate is sent.
                    if (_intaface.EditFunctionWorker.MoveNodeActive)
                        message = GeneralSignalPlus.SolvarixGetMoveCoordinate;
                    if (message == GeneralSignalPlus.Invalid && _intaface.EditFunctionWorker.SplitLineActive)
                        message = GeneralSignalPlus.SaveFreeNode;

                    if (message != GeneralSignalPlus.Invalid)
                        _intaface.SendGeneralSignalPlus(this, message, coordinate);

                    if (_iMapView.HapticFeedback)
                        _iMapView.PerformHapticFeedback(FeedbackConstants.KeyboardTap);
                    return;
                }

                // Callers passing true skip the sticky-note check. With false, a handled
                // sticky-note extended type stops the save before any node is created.
                if (!fromExtended)
                    if (_intaface.HandleExtendedType("sticky_note"))
                        return;

                // The returned index is what RedrawSpecificElement uses to redraw only the new or
                // existing node.
                var nodeno = _store.EnsureNodeExistsAndSendIndex(coordinate, false);

                if (_iMapView.HapticFeedback)
                    _iMapView.PerformHapticFeedback(FeedbackConstants.KeyboardTap);

                _iMapView.RedrawSpecificElement(true, nodeno, false);
            }
            catch (Exception ex)
            {
                _diagnostics.CommonDiagnostics(ex, "Can't use current CRS.", Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel.Release);
                CRSDialogAfterExceptionHandler(this, null);
            }
        }

        /// <summary>
        /// On a context-menu press, the search radius is converted from screen pixels to metres;
        /// for example, 40 px at 8 px per metre gives 5 m. The coordinate is converted before the
        /// mode check, so a CRS failure opens the dialog even outside Info mode. Other presses go
        /// to SnapPoints.
        /// </summary>
        private void OnSnapPoints(MapSnapPointEventArgs e)
        {
            if (e.ContextMenu)
            {
                earthcoord earth = new();
                earth.lon = SolvarixUnits.DegreesToRadians(e.Position.Longitude);
                earth.lat = SolvarixUnits.DegreesToRadians(e.Position.Latitude);
                earth.alt = 0;

                try
                {
                    var coordinate = _coordinateSystem.DeriveCoordFromWGS84WithNoCalibration(earth);
                    var searchRadius = CalculatePixelForScreenSearchRadius() / e.pixpermetre;

                    if (Model.Instance.ApplicationManager.mainButtonMode != MainButtonMode.Info)
                    {
                        // Outside Info mode the option menu is shown with null args, so no
                        // location lookup is attached.
                        _intaface.Send_ShowMapOptionMenu(null);
                        return;
                    }

                    var InfoEvent = new GISlocateGFXEventArgs(coordinate, e.SnapMapRadius,
                        searchRadius, 1);

                    _intaface.Send_ShowMapOptionMenu(InfoEvent);
                }
                catch (Exception ex)
                {
                    _diagnostics.CommonDiagnostics(ex, "Can't use current CRS. ", Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel.Release);
                    CRSDialogAfterExceptionHandler(this, null);
                }

                return;
            }

            SnapPoints(e);
        }

        /// <summary>
        /// Converts the pressed position to plane coordinates and starts a line search around it
        /// with the snap radius. The initial zero coordinate is always overwritten. Unlike the
        /// other handlers there is no catch here, so a conversion exception reaches whoever raised
        /// the event.
        /// </summary>
        private void OnSnapGraphics(MapSnapPointEventArgs e)
        {
            var nodes = new coord(0, 0, 0);
            var earth = new earthcoord(0, 0, 0);
            earth.lon = SolvarixUnits.DegreesToRadians(e.Position.Longitude);
            earth.lat = SolvarixUnits.DegreesToRadians(e.Position.Latitude);
            earth.alt = 0;

            nodes = _coordinateSystem.DeriveCoordFromWGS84WithNoCalibration(earth);

            _intaface.Store.coresearchfunctions(messageid.searchline, e.SnapMapRadius, nodes.x, nodes.y);
        }
        #endregion
    }
}
