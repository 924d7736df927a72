/*
 * Manages the GL side of the map view's lifetime. It generates vertex-array and buffer names for
 * location objects and bounds, reacts to Android pause and resume, fits all graphics into view,
 * and tears everything down. Teardown happens in two stages. DeleteAll deletes GL textures,
 * buffers and vertex arrays before it disposes the graphics contexts, while FreeResources, run
 * from OnDisposed, only drops managed references. The two creation methods report failures through
 * RaiseOnMapViewError and the diagnostics logger instead of throwing.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Opengl;
using Android.Runtime;
using Android.Util;
using Java.Util;
using OpenTK.Graphics.ES30;
using OpenTK.Platform.Android;
using System;
using System.Linq;
using Brimeto.Solvarix.Core.Base;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.MapCache;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Core.Map;
using Brimeto.Solvarix.MapView.Droid.Interface;

namespace Brimeto.Solvarix.MapView.Droid
{
    public partial class MapView : AndroidGameView, IMapView
    {
        /// <summary>
        /// Allocates 5 vertex-array names and 15 buffer names with one call each; no storage for
        /// vertex data is created here. Any exception from generation or from CheckMapGLError is
        /// reported with code -1 and logged, not rethrown, so the field keeps its new array even
        /// when a later step fails.
        /// </summary>
        private void CreateLocationObjectVBO()
        {
            try
            {
                locationVertexArrays = new uint[5];
                GL.GenVertexArrays(locationVertexArrays.Length, locationVertexArrays);
                CheckMapGLError();
                locationBuffers = new uint[15];
                GL.GenBuffers(locationBuffers.Length, locationBuffers);
                CheckMapGLError();
            }
            catch (Exception ex)
            {
                RaiseOnMapViewError(ex, -1);
                DiagnosticsLogger.MapDiagnostics(ex, "");
            }
        }

        /// <summary>
        /// Follows the same pattern for lines and bounds: 4 vertex-array names and 20 buffer names,
        /// with the same report-and-log handling on failure.
        /// </summary>
        private void CreateBoundsVBO()
        {
            try
            {
                lineVertexArrays = new uint[4];
                GL.GenVertexArrays(lineVertexArrays.Length, lineVertexArrays);
                CheckMapGLError();
                boundsBuffers = new uint[20];
                GL.GenBuffers(boundsBuffers.Length, boundsBuffers);
                CheckMapGLError();
            }
            catch (Exception ex)
            {
                RaiseOnMapViewError(ex, -1);
                DiagnosticsLogger.MapDiagnostics(ex, "");
            }
        }



        public override void Resume()
        {
            base.Resume();
            // Clears both stop flags and marks GL ready after the base class resumes; the render
            // loop is not restarted by this method.
            RenderingStopped = false;
            IsSleep = false;
            IsGLReady = true;

        }

        public override void Pause()
        {
            base.Pause();
            // The stopped flag is set before the loop is stopped, and the current map
            // configuration is saved on every pause.
            RenderingStopped = true;
            StopRenderLoop();
            SaveCurrentMapConfig();
        }



        protected override void OnDisposed(EventArgs e)
        {
            // Drops managed references before the base class finishes disposal; no GL object is
            // deleted on this path, which is DeleteAll's job.
            FreeResources();
            base.OnDisposed(e);
        }
        /// <summary>
        /// Order matters here: GL textures, buffers and vertex arrays are deleted first, while the
        /// graphics contexts still exist. Then the shared context, unless already disposed, and the
        /// view's own context are disposed, and finally the base view itself.
        /// </summary>
        public void DeleteAll()
        {
            ClearScreen();
            ReleaseTextures();
            ReleaseLocationObjectBuffers();
            ReleasePointBuffers();
            ReleaseLineBuffers();
            ReleaseBoundsBuffers();
            if (this != null && sharedGraphicsContext != null && !sharedGraphicsContext.IsDisposed)
            {
                sharedGraphicsContext.Dispose();
            }
            if (base.GraphicsContext != null)
            {
                base.GraphicsContext.Dispose();
            }
            base.Dispose(true);
        }

        public void HardZoomToAllGraphics()
        {
            // Nothing happens without a subscriber, since the extent of the graphics comes only
            // from the onGraphicZoomToAll handlers.
            if (onGraphicZoomToAll != null)
            {
                // The args start at extreme double values, and the handler writes the extent of
                // its graphics into them.
                SolvarixConvertEventArgs geoPoints =
                     new SolvarixConvertEventArgs(double.MinValue, double.MaxValue, double.MinValue, double.MaxValue, false);

                this.onGraphicZoomToAll(this, geoPoints);
                // Each nested check requires its bound to differ from the extreme double it is
                // compared with. If the handler leaves any bound at that extreme, no zoom or
                // recentring happens.
                if (geoPoints.maxLatitude < Double.MaxValue)
                {
                    if (geoPoints.minLatitude > Double.MinValue)
                    {
                        if (geoPoints.maxLongitude < Double.MaxValue)
                        {
                            if (geoPoints.minLongitude > Double.MinValue)
                            {
                                var geoBox = new GeographicBoundingBox()
                                {
                                    MaxLatitude = geoPoints.maxLatitude,
                                    MaxLongitude = geoPoints.maxLongitude,
                                    MinLatitude = geoPoints.minLatitude,
                                    MinLongitude = geoPoints.minLongitude,
                                    Valid = true,

                                };
                                // A box with zero height or zero width, such as a single point, is
                                // only centred on, and Zoom is left unchanged.
                                if (geoBox.MaxLatitude == geoBox.MinLatitude || geoBox.MaxLongitude == geoBox.MinLongitude)
                                {
                                    SetCenterLatitudeLongitude(geoBox);
                                    return;
                                }
                                // Pads the box by a tenth of its size on each side. For latitudes
                                // 10 to 20, a height of 10 gives a margin of 1, so the padded box
                                // runs from 9 to 21.
                                const double marginRatio = 0.1;
                                var marginHeightDelta = Math.Abs(geoBox.Height) * marginRatio;
                                var marginWidthDelta = Math.Abs(geoBox.Width) * marginRatio;

                                // Each maximum bound is increased and each minimum bound is
                                // decreased by the margin, whatever its sign.
                                if (geoBox.MaxLatitude < 0)
                                {
                                    geoBox.MaxLatitude += marginHeightDelta;
                                }
                                else
                                {
                                    geoBox.MaxLatitude += marginHeightDelta;
                                }

                                if (geoBox.MaxLongitude < 0)
                                {
                                    geoBox.MaxLongitude += marginWidthDelta;
                                }
                                else
                                {
                                    geoBox.MaxLongitude += marginWidthDelta;
                                }


                                if (geoBox.MinLatitude < 0)
                                {
                                    geoBox.MinLatitude -= marginHeightDelta;
                                }
                                else
                                {
                                    geoBox.MinLatitude -= marginHeightDelta;
                                }

                                if (geoBox.MinLongitude < 0)
                                {
                                    geoBox.MinLongitude -= marginWidthDelta;
                                }
                                else
                                {
                                    geoBox.MinLongitude -= marginWidthDelta;
                                }

                               
                                // When both padded sides exceed 0.004, the computed zoom is used
                                // as is and the map is centred on the box.
                                if (geoBox.Width > 0.004 && geoBox.Height > 0.004)
                                {
                                    var zoom = CalculateZoomLevel(geoBox);
                                    Zoom = zoom;
                                    SetCenterLatitudeLongitude(geoBox);
                                    return;
                                }
                                float angle = RotationAngle;

                                // Evaluates to 1 whenever the rotation angle is not exactly 0 and
                                // to 0 otherwise. On a rotated map, a small box therefore gets a
                                // zoom one less than CalculateZoomLevel returns.
                                int rotate_angle = (angle.Equals(0) ? 0 : 1) == 1 ? 1 : 0;

                                var nZoom = (CalculateZoomLevel(geoBox)) - rotate_angle;
                                Zoom = nZoom;
                                SetCenterLatitudeLongitude(geoBox);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets matrices, vertex, colour and index arrays, draw lists, texture and buffer name
        /// arrays, gesture detectors, contexts and event handlers to null so the managed objects
        /// can be collected. No GL call is made here, so GL names are deleted only through
        /// DeleteAll and its release methods.
        /// </summary>
        private void FreeResources()
        {
            // The helper's compass rectangle and scale-bar offset are cleared before the helper
            // reference itself is dropped.
            _mapViewHelper.CompassRect = null;
            _mapViewHelper.ScaleBarOffset = null;
            _mapViewHelper = null;
            matrixProjection = null; 
            matrixX = null;
            matrixXMirror = null;
            matrixModelView = null;
            matrixCompassView = null;
            matrixIdentity = null;
            matrixScaleView = null;
            matrixRotation = null;
            matrixTranslation = null;
            matrixScaling = null;
            matrixLocation = null;
            pointVertices = null;
            pointColors = null;
            pointSizes = null;
            lineVertices = null;
            lineColors = null;
            lineWidths = null;
            polygonVertices = null;
            polygonColors = null;
            polygonIndices = null;
            textVertices = null;
            textTexCoords = null;
            textColors = null;
            labelVertices = null;
            labelTexCoords = null;
            labelColors = null;
            labelOffsets = null;
            symbolVertices = null;
            symbolTexCoords = null;
            symbolColors = null;
            clusterVertices = null;
            clusterTexCoords = null;
            clusterColors = null;
            selectionVertices = null;
            selectionColors = null;
            selectionIndices = null;
            snapVertices = null;
            snapColors = null;
            measureVertices = null;
            measureColors = null;
            measureIndices = null;
            gridVertices = null;
            gridColors = null;
            boundsVertices = null;
            boundsColors = null;
            compassVertices = null;
            compassTexCoords = null;
            scaleVertices = null;
            scaleTexCoords = null;
            locationVertices = null;
            locationColors = null;
            accuracyVertices = null;
            accuracyColors = null;
            headingVertices = null;
            headingColors = null;
            trackVertices = null;
            trackColors = null;
            stakeoutVertices = null;
            stakeoutColors = null;
            pointsToDraw = null;
            linesToDraw = null;
            polygonsToDraw = null;
            textsToDraw = null;
            clustersToDraw = null;
            labelsToDraw = null;
            symbolsToDraw = null;
            selectedObjects = null;
            snapPoints = null;
            _CenterLatitude = null;
            _CenterLongitude = null;
            _ScreenCenter = null;
            textureIds = null;
            textureGroups = null;
            textRenderer = null;
            textBitmapCache = null;
            markerIcons = null;
            pointClusterIcons = null;
            YoyoTextures = null;
            pointClusterBuffers = null;
            locationObjectBuffers = null; 
            locationObjectVertexArrays = null;
            lineBuffers = null;
            pointLocationBuffers = null;        
            locationBuffers = null;
            locationVertexArrays = null;
            boundsBuffers = null;
            lineVertexArrays = null;
            shaderPrograms = null;
            // No code held here makes the compass and scale bitmaps; a map without them has none to free.
            compassBitmap?.Dispose();
            compassBitmap = null;
            myTexture = null;
            scaleBitmap?.Dispose();
            scaleBitmap = null;
            gestureDetector = null;
            scaleGestureDetector = null;
            renderHandler = null;
            sharedWindowInfo = null;
            sharedGraphicsContext = null;
            // Clearing the event fields detaches every subscriber, so none stays reachable through
            // the view.
            onMapTapped = null;
            onMapLongPressed = null;
            currentLocation = null;
            snapPoint = null;
            selectedFeature = null;
            lastTouchPoint = null;
            previousTouchPoint = null;
            panStartPoint = null;
            _centerMercator = null; ;
            _defaultCenter = null;
            _center = null ;
            onMapMoved = null;
            onZoomChanged = null;
        }

        /// <summary>
        /// Deletes every texture name the view holds, in four groups: each array in textureGroups,
        /// textureIds, the values of markerIcons, and pointClusterIcons. For each group, texture 0
        /// is bound to the 2D target first so none of the textures stays bound, then the names are
        /// deleted, and Flush and Finish wait until GL has completed the work. Each field is set to
        /// null afterwards, so a second call skips that group.
        /// </summary>
        private void ReleaseTextures()
        {
            if (textureGroups != null)
            {
                foreach (uint[] textureGroup in textureGroups)
                {
                    GL.BindTexture(TextureTarget.Texture2D, 0);
                    CheckMapGLError();
                    GL.DeleteTextures(textureGroup.Length, textureGroup);
                    CheckMapGLError();
                    GL.Flush();
                    GL.Finish();
                    CheckMapGLError();
                }
                textureGroups = null;
            }
            if (textureIds != null && textureIds.Length > 0)
            {
                GL.BindTexture(TextureTarget.Texture2D, 0);
                CheckMapGLError();
                GL.DeleteTextures(textureIds.Length, textureIds);
                CheckMapGLError();
                GL.Flush();
                GL.Finish();
                CheckMapGLError();
                textureIds = null;
            }
            if (markerIcons != null)
            {
                // DeleteTextures takes an array, so the values are copied out of markerIcons
                // first; the collection is then cleared as well as dropped.
                uint[] iconTextures = markerIcons.Values.ToArray();
                GL.BindTexture(TextureTarget.Texture2D, 0);
                CheckMapGLError();
                GL.DeleteTextures(iconTextures.Length, iconTextures);
                CheckMapGLError();
                GL.Flush();
                GL.Finish();
                CheckMapGLError();
                markerIcons.Clear();
                markerIcons = null;
            }
            if (pointClusterIcons != null && pointClusterIcons.Length > 0)
            {
                GL.BindTexture(TextureTarget.Texture2D, 0);
                CheckMapGLError();
                GL.DeleteTextures(pointClusterIcons.Length, pointClusterIcons);
                CheckMapGLError();
                GL.Flush();
                GL.Finish();
                CheckMapGLError();
                pointClusterIcons = null;
            }
        }

        /// <summary>
        /// Deletes the location-object buffers and then their vertex arrays. The array and element
        /// buffer targets, and then the vertex array, are unbound before each deletion. Null or
        /// empty arrays are skipped, and each field is nulled after deletion, so repeat calls do
        /// nothing.
        /// </summary>
        private void ReleaseLocationObjectBuffers()
        {
            if (locationObjectBuffers != null && locationObjectBuffers.Length > 0)
            {
                GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
                CheckMapGLError();
                GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
                CheckMapGLError();
                GL.DeleteBuffers(locationObjectBuffers.Length, locationObjectBuffers);
                CheckMapGLError();
                GL.Flush();
                GL.Finish();
                CheckMapGLError();
                locationObjectBuffers = null;
            }
            if (locationObjectVertexArrays != null && locationObjectVertexArrays.Length > 0)
            {
                GL.BindVertexArray(0);
                CheckMapGLError();
                GL.DeleteVertexArrays(locationObjectVertexArrays.Length, locationObjectVertexArrays);
                CheckMapGLError();
                GL.Flush();
                GL.Finish();
                CheckMapGLError();
                locationObjectVertexArrays = null;
            }
        }
    }
}
