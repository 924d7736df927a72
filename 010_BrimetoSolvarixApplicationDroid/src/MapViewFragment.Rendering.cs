/*
 * Handles map-view events for a fragment: it turns map taps into requests to the processing
 * interface and redraws stored stakeout, GIS-label, node, graphic and construction data through a
 * StoreDrawing obtained anew in most handlers. Taps in WGS84 degrees are converted to radians,
 * moved into the current coordinate system, and sent with a search radius derived from screen
 * pixels; a conversion failure is logged and opens the CRS dialog. Full rendering runs graphics,
 * nodes and overlay on three background tasks behind a progress dialog, and the final GPU fill
 * flags are set only once all three report back.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using AndroidX.Core.Content;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid;
using Brimeto.Solvarix.MapView.Droid.Interface;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Application.Droid
{
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedType.Global
    
    internal partial class MapViewFragment : SolvarixPropertyFragment
    {
        private void _iMapView_OniFeatExtTap(Coordinate point, double SnapMapRadius, double pixpermetre)
        {
            // A null or invalid tap is ignored, so nothing is sent and no CRS dialog can appear.
            if (point == null || !point.IsValid()) return;

            // Degrees become radians, e.g. 90 becomes π/2; altitude is fixed at zero for the
            // conversion.
            var lonwgs07 = new earthcoord
            {
                lat = SolvarixUnits.DegreesToRadians(point.Latitude),
                lon = SolvarixUnits.DegreesToRadians(point.Longitude),
                alt = 0
            };

            try
            {
                var processLocalPoint = _coordinateSystem.DeriveCoordFromWGS84WithNoCalibration(lonwgs07);

                // Dividing by pixpermetre turns the screen radius into metres, e.g. 40 pixels at 8
                // pixels per metre gives a 5 metre search radius.
                var searchradius = CalculatePixelForScreenSearchRadius() / pixpermetre;

                // Subtracting the level from itself leaves L at zero for any finite value, so the
                // extend request carries no level from the conversion.
                var oldLevel = processLocalPoint.L;
                processLocalPoint.L = processLocalPoint.L - oldLevel;

                _intaface.Send_ESCodeExtendPointProcess(processLocalPoint, SnapMapRadius, searchradius);
            }
            catch (Exception exception)
            {
                // Any failure in conversion or sending is logged at low level and the CRS dialog
                // is shown, so the tap is dropped rather than crashing the fragment.
                _diagnostics.CommonDiagnostics(exception,"Can't use current CRS.",DiagnosticsLevel.Low);
                CRSDialogAfterExceptionHandler(this, null);
            }

        }

        /// <summary>
        /// Same conversion path as the extend tap, but the level is kept and querygismode is
        /// forwarded to the GIS query.
        /// </summary>
        private void OnEditGIS(Coordinate point, double SnapMapRadius, double pixpermetre, int querygismode)
        {
            if (point == null || !point.IsValid()) return;

            var lonwgs07 = new earthcoord
            {
                lat = SolvarixUnits.DegreesToRadians(point.Latitude),
                lon = SolvarixUnits.DegreesToRadians(point.Longitude),
                alt = 0
            };

            try
            {
                var processLocalPoint = _coordinateSystem.DeriveCoordFromWGS84WithNoCalibration(lonwgs07);

                var searchradius = CalculatePixelForScreenSearchRadius() / pixpermetre;

                _intaface.Send_GISquery(processLocalPoint, SnapMapRadius, searchradius, querygismode);
            }
            catch (Exception exception)
            {
                _diagnostics.CommonDiagnostics(exception,"Can't use current CRS.",DiagnosticsLevel.Low);
                CRSDialogAfterExceptionHandler(this, null);
            }

        }

        private void _iMapView_InformClearEscExt()
        {
            _intaface.EscodeWorker.ESCODE_ClearExtendFlag();
        }

        /// <summary>
        /// Saves the map configuration and copies the current WMS layer's layers, CRS, name and
        /// version into the store; with no map view nothing is saved.
        /// </summary>
        public void StoreCurrentMapSettings()
        {
            if (_iMapView == null) return;

            _iMapView.SaveCurrentMapConfig();

            _store.WMSConfigLayer = _iMapView.CurrentLayer.Layers;
            _store.WMSConfigCRS = _iMapView.CurrentLayer.CRS;
            _store.WMSConfigSource = _iMapView.CurrentLayer.Name;
            _store.WMSConfigVersion = _iMapView.CurrentLayer.WMSVersion;
        }

        public void RenderlastStoredNavigationPoint()
        {
            // The drawing helper is fetched again so it is bound to the current map view and
            // activity.
            _drawing = StoreDrawing.Instance(_iMapView, Activity);

            switch (_intaface.Stakeout.Stakestage)
            {
                case StakeOutStage.Done:
                case StakeOutStage.Idle:
                case StakeOutStage.ReadyForStake:
                case StakeOutStage.StakeActive:
                case StakeOutStage.VerifyNextPoint:
                case StakeOutStage.VerifyAdjustStakeout:
                    break;
                // Side-offset stages redraw only the most recent staked point; the count check
                // keeps the index from becoming -1 on an empty list.
                case StakeOutStage.Sideoffset:
                case StakeOutStage.SideoffsetMoving:
                    if (_intaface.Stakeout.StakedPointList.Count <= 0) break;
                    _drawing.DrawSpecificStoredStakeoutPoint(_intaface.Stakeout.StakedPointList.Count - 1);
                    break;
                // These stages redraw every saved stakeout point and then every saved verify
                // point.
                case StakeOutStage.DistanceOffset:
                case StakeOutStage.CenterOfHub:
                case StakeOutStage.BySteeringWheel:
                    _drawing.DrawSavedStakeoutPoints();
                    _drawing.DrawSavedVerifyPoints();
                    break;
                default:
                    break;
            }

            // Render is set in every stage, including those that draw nothing.
            if (_iMapView != null)
                _iMapView.Render = true;
        }

        private void OnSolvarixRenderStakePoints(object sender, SolvarixRenderEventArgs e)
        {
            // Skips drawing while the full initial render is still running; OnSolvarixRender sets
            // this flag and DrawingCallback clears it.
            if (_iMapView.InitialLoading) return;

            _drawing = StoreDrawing.Instance(_iMapView, Activity);

            _drawing.DrawSavedStakeoutPoints();

            _drawing.DrawSavedVerifyPoints();

            if (_iMapView != null)
                _iMapView.Render = true;
        }

        public void REATempClear()
        {
            _drawing = StoreDrawing.Instance(_iMapView, Activity);
            _drawing.REAClearTemp();
        }

        public void RefreshTemp()
        {
            _drawing = StoreDrawing.Instance(_iMapView, Activity);
            _drawing.RenderLastSavedGraphicElement(true);
        }

        public void RefreshNodeHighlight(bool withClear)
        {
            _drawing = StoreDrawing.Instance(_iMapView, Activity);
            _drawing.RenderLastNodePlaced(withClear);
        }

        /// <summary>
        /// Redraws labels only if they are currently shown: the false call clears the label
        /// graphics, the true call draws them again and leaves ShowCommentsInMap set.
        /// </summary>
        public void RedrawGISLabels()
        {
            if (_iMapView == null) return;

            if (!_iMapView.ShowCommentsInMap) return;

            RenderGISLabels(false);
            RenderGISLabels(true);
        }

        public void RenderGISLabels(bool drawMe)
        {
            if (_iMapView == null) return;

            // The flag is stored before drawing or clearing, and DrawingCallback later reads it to
            // decide whether label text is filled.
            _iMapView.ShowCommentsInMap = drawMe;

            if (drawMe)
            {
                _drawing = StoreDrawing.Instance(_iMapView, Activity);
                _drawing.RenderGisDisplayData(true);
            }
            else
            {
                _iMapView.ClearGISLabelTextGraphics();
            }
        }

        private void ClearTempGraphicSpecific(System.Collections.Generic.List<int> list)
        {
            if (_iMapView == null) return;

            _iMapView.ClearTemporarySolvarixGraphicsOverList(list);
        }

        private void OnSolvarixRender(object sender, SolvarixRenderEventArgs e)
        {
            // The event's graphic count is left holding the store's graphic count.
            e.countGraphics = _store.NodeCount;
            e.countGraphics = _store.GraphicCount;

            _drawing = StoreDrawing.Instance(_iMapView, Activity);

            var graphicsFinished = false;
            var nodesFinished = false;
            var overlayFinished = false;

            // A dialog still open from an earlier render is dismissed before a new one replaces
            // it.
            _progressDialog?.Dismiss();

            _progressDialog = new ProgressDialog(Activity);
            _progressDialog.SetMessage(GetString(Resource.String.solvarix_loading_redering_temp_data));
            _progressDialog.Indeterminate = false;
            _progressDialog.Progress = 0;
            // The maximum covers all three jobs: nodes plus graphics plus last saved temporary
            // elements, e.g. 10 + 20 + 3 gives 33.
            _progressDialog.Max = _store.NodeCount + _store.GraphicCount + _intaface.LastSavedTemporaryElements.Count;
            _progressDialog.SetProgressStyle(ProgressDialogStyle.Horizontal);
            _progressDialog.SetCancelable(false);
            _progressDialog.SetProgressDrawable(ContextCompat.GetDrawable(Activity,Resource.Drawable.shape_linear_progress));
            _progressDialog.SetIndeterminateDrawable(ContextCompat.GetDrawable(Activity, Resource.Drawable.shape_linear_progress));
            _progressDialog.Show();
            // The local copy is what the tasks and the callback use, so a later render replacing
            // _progressDialog does not change which dialog these tasks close.
            var dialog = _progressDialog;
            // The three completion flags are locals captured by the task closures; this lock makes
            // setting a flag and checking all three one step, so only the task that finishes last
            // sees all true.
            var finishLock = new object();

            // InitialLoading stays true until DrawingCallback clears it. While it is set,
            // OnSolvarixRenderStakePoints returns without drawing.
            if (_iMapView != null) _iMapView.InitialLoading = true;

            // Each task draws its part, raises its own GPU fill flag, and then reports completion
            // under the shared lock.
            Task.Run(() =>
            {
                _drawing.DrawGraphics(true, e.startIndex,dialog);
                if (_iMapView != null)
                    _iMapView.FillGraphicGPU = true;
                lock (finishLock)
                {
                    graphicsFinished = true;
                    DrawingCallback(dialog,graphicsFinished,nodesFinished,overlayFinished);
                }
            });

            Task.Run(() =>
            {
                _drawing.DrawNodes(e.startIndex, dialog);
                if (_iMapView != null)
                    _iMapView.FillNodeGPU = true;
                lock (finishLock)
                {
                    nodesFinished = true;
                    DrawingCallback(dialog, graphicsFinished, nodesFinished, overlayFinished);
                }
            });

            Task.Run(() =>
            {
                _drawing.RenderLastSavedGraphicElement(true,dialog);
                if (_iMapView != null)
                    _iMapView.FillOverlayGraphicGPU = true;
                lock (finishLock)
                {
                    overlayFinished = true;
                    DrawingCallback(dialog, graphicsFinished, nodesFinished, overlayFinished);
                }
            });
            
        }

        /// <summary>
        /// Does nothing until all three flags are true; then it sets the remaining text, label,
        /// point and bitmap fill flags, closes the dialog and ends initial loading.
        /// </summary>
        private void DrawingCallback(IDialogInterface progressDialog, bool graphicsFinished, bool nodesFinished, bool overlayFinished)
        {
            if (graphicsFinished && nodesFinished && overlayFinished)
            {
                if (_iMapView != null)
                    _iMapView.FillTextGraphicGPU = true;

                // GIS label text is filled only when labels are switched on.
                if (_iMapView != null && _iMapView.ShowCommentsInMap)
                    _iMapView.FillTextGISLabelGPU = true;

                if (_iMapView != null)
                    _iMapView.FillPointGraphicGPU = true;

                if (_iMapView != null)
                    _iMapView.FillPointWithBitmapGPU = true;

                progressDialog?.Dismiss();

                if (_iMapView != null) _iMapView.InitialLoading = false;
            }
        }

        private void OnSolvarixRenderSpecificGraphic(object sender, SolvarixRenderIDEventArgs e)
        {
            var activeActivity = Activity;
            var drawing = StoreDrawing.Instance(_iMapView, activeActivity);
            
            _drawing = drawing;
            
            // Checks run in priority order: snap highlighting first, then nodes, then construction
            // graphics, then ordinary graphics.
            if (_intaface.SnapPointsOverSelectionBar)
            {
                // The last saved graphic element is redrawn only if the snapped-node highlight
                // succeeds while split-line editing is active.
                if (_drawing.DrawHighLightOfSnappedNode(e.Id, e.WhiteGFX, true))
                {
                    if (_intaface.EditFunctionWorker.SplitLineActive)
                        _drawing.RenderLastSavedGraphicElement(false);
                }
            }
            else if (e.IsNodeElement)
            {
                // After drawing the node, the last placed node is rendered again with clearing.
                _drawing.DrawSpecificNode(e.Id);
                _drawing.RenderLastNodePlaced(true);
            }
            else
            {
                if (e.IsConstructionElement)
                {
                    _drawing.DrawSpecificConstructionGraphic(e.Id);
                }
                else
                {
                    // White drawing and normal drawing are exclusive; only the normal path passes
                    // the highlight state.
                    if (e.WhiteGFX)
                    {
                        _drawing.DrawSpecificGraphicWhite(e.Id,e.IsTemporayElement, true);
                    }
                    else
                    {
                        _drawing.DrawSpecificGraphic(e.Id, e.IsTemporayElement, e.IsElemHighlighted, true);
                    }
                    // For stored elements the last saved graphic element is also redrawn.
                    if (e.IsTemporayElement == false)
                    {
                        _drawing.RenderLastSavedGraphicElement(true);
                    }
                }
            }

            if (_iMapView != null) _iMapView.Render = true;
        }

        private void OnSolvarixConstructionRender(object sender, SolvarixRenderEventArgs e)
        {
            var activeActivity = Activity;
            var drawing = StoreDrawing.Instance(_iMapView, activeActivity);

            _drawing = drawing;

            // Draws construction graphics with the default argument and then sets Render.
            _drawing.DrawConstructionGraphics(default);

            if (_iMapView != null) _iMapView.Render = true;
        }
    }
}
