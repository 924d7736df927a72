/*
 * Handles zooming for the Android map view and releases the OpenGL objects behind map graphics.
 * Step zooms (ZoomIn, ZoomOut) change Zoom by one level, rescale the screen and OSM-space centers
 * under a lock, and can restart tile loading and raster rendering. Smooth and bounding-box zooms
 * only set SmoothZoomMode and the _smoothZoomFrom/_smoothZoomTo targets, leaving Zoom itself
 * unchanged here. StartZoomIn and StartZoomOut choose between the two paths using SmoothZoom.
 * UpdateZoomScale converts the current Zoom into the elevation projection scale under CameraLock.
 */
using System;
using System.Threading;
using OpenTK.Graphics.ES30;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.MapView.Core;


namespace Brimeto.Solvarix.MapView.Droid
{
    public partial class MapView : OpenTK.Platform.Android.AndroidGameView, Interface.IMapView
    {
        #region Public Methods
        /// <summary>
        /// Deletes, in order, the vertex array (only when deleteVertexArray is true), the vertex,
        /// index and texture-coordinate buffers, and the texture (only when deleteTexture is true).
        /// An ID of 0 or less is skipped because 0 is the GL "no object" name. Each object is
        /// unbound before deletion, and each deletion is followed by Flush/Finish, so the GL work
        /// completes before the next step. The calls act on whatever GL context is current.
        /// </summary>
        private void DeleteGraphicObject(VBOObject graphicObject, bool deleteVertexArray, bool deleteTexture = true)
        {
            if (graphicObject != null)
            {
                if (deleteVertexArray)
                {
                    if (graphicObject.vaoID > 0)
                    {
                        // Unbinds any vertex array first, so the array being deleted is not the
                        // bound one.
                        GL.BindVertexArray(0);
                        CheckMapGLError();

                        GL.DeleteVertexArrays(1, ref graphicObject.vaoID);
                        CheckMapGLError();

                        GL.Flush();
                        GL.Finish();
                        CheckMapGLError();
                    }
                }

                if (graphicObject.VertexId > 0)
                {
                    GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
                    CheckMapGLError();

                    GL.DeleteBuffers(1, ref graphicObject.VertexId);
                    CheckMapGLError();

                    GL.Flush();
                    GL.Finish();
                    CheckMapGLError();
                }

                if (graphicObject.IndicsId > 0)
                {
                    GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
                    CheckMapGLError();

                    GL.DeleteBuffers(1, ref graphicObject.IndicsId);
                    CheckMapGLError();

                    GL.Flush();
                    GL.Finish();
                    CheckMapGLError();
                }

                if (graphicObject.TextureCoordId > 0)
                {
                    GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
                    CheckMapGLError();

                    GL.DeleteBuffers(1, ref graphicObject.TextureCoordId);
                    CheckMapGLError();

                    GL.Flush();
                    GL.Finish();
                    CheckMapGLError();
                }

                // Passing deleteTexture as false keeps the texture alive, for example when it is
                // still used elsewhere, while the buffers are freed.
                if (deleteTexture)
                {
                    if (graphicObject.TextureId > 0)
                    {
                        GL.BindTexture(TextureTarget.Texture2D, 0);
                        CheckMapGLError();

                        GL.DeleteTexture(graphicObject.TextureId);
                        CheckMapGLError();

                        GL.Flush();
                        GL.Finish();

                        CheckMapGLError();
                    }
                }

                graphicObject = null;
            }
        }

        /// <summary>
        /// Only empties the _constructionGraphics collection under its own lock; it deletes no GL
        /// objects itself. It does nothing while there is no GraphicsContext.
        /// </summary>
        private void ClearGraphicObjects()
        {
            if (base.GraphicsContext != null)
            {
                lock (_constructionGraphics)
                {
                    _constructionGraphics.Clear();
                }
            }
        }

        /// <summary>
        /// A null or empty key and a missing _tileGraphics dictionary both count as not loaded.
        /// </summary>
        private bool IsGraphicObjectLoaded(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return false;
            }

            if (_tileGraphics == null)
            {
                return false;
            }

            // The check runs under the _tileGraphics lock; an error is logged and is treated as not loaded.
            lock (_tileGraphics)
            {
                try
                {
                    if (_tileGraphics.ContainsKey(key))
                    {
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    _mapDiagnostics.MapDiagnostics(ex, "Check map tile rendering");
                }
            }

            return false;
        }

        /// <summary>
        /// Returns -1 for a null or invalid box. Otherwise a computed level that is not deeper than
        /// the current zoom is pushed three levels past it. For example, current 10 and computed 8
        /// gives 13, while computed 12 is returned as 12.
        /// </summary>
        public int GetBestFitZoomLevelOfBoundingBox(GeographicBoundingBox pointBoundingBox)
        {

            var zoomLevel = -1;

            if ( pointBoundingBox == null || !pointBoundingBox.Valid )
                return zoomLevel;

            var currentZoom = Zoom;

            zoomLevel = CalculateZoomLevel(pointBoundingBox);

            if ( zoomLevel <= currentZoom )
            {
                zoomLevel = currentZoom + 3; //Just to be safest
            }

            return zoomLevel;
        }

        /// <summary>
        /// Always returns true, even for a null or invalid box, in which case nothing is changed.
        /// It clears SaveMapZoomInFactor and queues a snap-points smooth zoom toward the box
        /// center.
        /// </summary>
        public bool ZoomInFixedToBoundingBox(GeographicBoundingBox pointBoundingBox)
        {
            int zoomLevel;

            if ( pointBoundingBox == null || !pointBoundingBox.Valid )
                return true;

            SaveMapZoomInFactor = 0;

            int currentZoom = Zoom;
            zoomLevel = CalculateZoomLevel(pointBoundingBox);

            // A box of zero height and zero width is a single point, so the computed level is
            // replaced by a fixed depth. For example, MaxSnapZoomLevel 18 gives 12, which the
            // decrement below turns into 11.
            if (pointBoundingBox.Height == 0 && pointBoundingBox.Width == 0)
            {
                zoomLevel = MaxSnapZoomLevel - 6;
            }

            zoomLevel--;

            SetCenterLatitudeLongitude(pointBoundingBox);

            _smoothZoomTo = zoomLevel;
            _smoothZoomFrom = currentZoom; //zoom level saved for smooth zoom!
            SmoothZoomMode = SmoothZoomMode.SnapPoints;

            return true;
        }

        /// <summary>
        /// Returns true without acting for a null or invalid box. It returns false, leaving the
        /// center and zoom untouched, when the target would exceed MaxSnapZoomLevel.
        /// </summary>
        public bool ZoomInToBoundingBox(GeographicBoundingBox pointBoundingBox)
        {
            int zoomLevel;

            if (pointBoundingBox == null || !pointBoundingBox.Valid)
                return true;

            int currentZoom = Zoom;

            zoomLevel = CalculateZoomLevel(pointBoundingBox);

            if (zoomLevel <= currentZoom)
            {
                zoomLevel = currentZoom + 3;
            }

            // Trace with current zoom 10: computed 15 becomes 14, which is 4 away, so it drops to
            // 12. Computed 8 is first raised to 13, then becomes 12, which is only 2 away, so it
            // stays at 12.
            zoomLevel = zoomLevel - 1;

            if (Math.Abs(zoomLevel - currentZoom) > 3)
            {
                zoomLevel -= 2;
            }
            if (zoomLevel > this.MaxSnapZoomLevel)
            {
                return false;
            }

            this.SetCenterLatitudeLongitude(pointBoundingBox);

            int deltaZoom = Math.Abs(zoomLevel - currentZoom);
            // SaveMapZoomInFactor accumulates the level distance of each such zoom, but only while
            // the target is below _maxZoomLevel.
            if (zoomLevel < _maxZoomLevel)
            {
                SaveMapZoomInFactor += deltaZoom;
            }

            _smoothZoomTo = zoomLevel; //zoomlevel saved for smooth zoom!
            _smoothZoomFrom = currentZoom; //zoom level saved for smooth zoom!
            this.SmoothZoomMode = SmoothZoomMode.SnapPoints;
            return true;
        }

        //public methods for smooth zoom
        public void ZoomOut(bool render)
        {
            // Zoom never goes below 4 through this method.
            if (Zoom > 4)
            {
                if (Zoom < CurrentLayer.MaxZoomLevel - 1 && _maxTileZoom < CurrentLayer.MaxZoomLevel)
                {
                    _maxTileZoom = CurrentLayer.MaxZoomLevel;
                }

                // Each zoom level doubles the pixel space, so zooming out halves the positions.
                // For levels above MaxTileZoom no rescaling happens, which mirrors ZoomIn. For
                // example, with MaxTileZoom 18, going from 19 to 18 keeps the positions, while
                // going from 18 to 17 halves them.
                if (Zoom < MaxTileZoom + 1)
                {
                    // The lock is taken on the object held in _ScreenCenter, while the fields
                    // changed are _screenCenter and _centerOsmSpace. lockWasTaken makes sure Exit
                    // runs only if Enter succeeded.
                    object _ScreenCenter = this._ScreenCenter;
                    bool lockWasTaken = false;
                    try
                    {
                        System.Threading.Monitor.Enter(_ScreenCenter, ref lockWasTaken);
                        _screenCenter.X /= 2;
                        _screenCenter.Y /= 2;

                        _centerOsmSpace.X /= 2;
                        _centerOsmSpace.Y /= 2;

                        Coordinate coordinate = Center;
                        // Assigns Center a copy of its own values, so the Center setter runs again
                        // after the positions are rescaled.
                        Center = new Coordinate(coordinate.Latitude, coordinate.Longitude, coordinate.Elevation);
                    }
                    finally
                    {
                        if (lockWasTaken) Monitor.Exit(_ScreenCenter);
                    }
                }

                _previousZoom = Zoom; ////zoom level saved for smooth zoom!

                Zoom--;

                // With render false, only the zoom state changes; tile loading, raster rendering
                // and the scale update are left to the caller.
                if (render)
                {
                    StartLoadTilesThreading(false, false);

                    this.StartRasterRendering(false);
                    UpdateZoomScale();

                    _startUpdateMapScale = true;
                }
            }
        }

        /// <summary>
        /// Does not change Zoom; it only raises _maxTileZoom if needed and sets the smooth zoom-out
        /// mode, provided Zoom is above 4.
        /// </summary>
        public void ZoomOutSmooth()
        {
            if (Zoom > 4)
            {
                int i = Zoom;
                int max = CurrentLayer.MaxZoomLevel - 1;

                // This loop always runs at most once; it only raises _maxTileZoom to the layer maximum when
                // the zoom is below that maximum less one.
                while (i < max)
                {
                    if (_maxTileZoom < CurrentLayer.MaxZoomLevel)
                    {
                        _maxTileZoom = CurrentLayer.MaxZoomLevel;
                        break;
                    }

                    break;
                }

                SmoothZoomMode = SmoothZoomMode.ZoomOut;
            }
        }

        /// <summary>
        /// Zoom never goes past _maxZoomLevel through this method. Beyond MaxTileZoom, Zoom still
        /// increases, but the positions are not doubled.
        /// </summary>
        public void ZoomIn(bool render)
        {
            if (Zoom < _maxZoomLevel)
            {
                if (Zoom < CurrentLayer.MaxZoomLevel - 1 && _maxTileZoom < CurrentLayer.MaxZoomLevel)
                {
                    _maxTileZoom = CurrentLayer.MaxZoomLevel;
                }

                if (Zoom < MaxTileZoom)
                {
                    object _ScreenCenter = this._ScreenCenter;
                    bool lockWasTaken = false;
                    try
                    {
                        System.Threading.Monitor.Enter(_ScreenCenter, ref lockWasTaken);
                        _screenCenter.X *= 2;
                        _screenCenter.Y *= 2;

                        _centerOsmSpace.X *= 2;
                        _centerOsmSpace.Y *= 2;

                        Coordinate coordinate = Center;
                        Center = new Coordinate(coordinate.Latitude, coordinate.Longitude, coordinate.Elevation);
                    }
                    finally
                    {
                        if (lockWasTaken) Monitor.Exit(_ScreenCenter);
                    }
                }


                _previousZoom = Zoom; //zoom level saved for smooth zoom!

                Zoom++;


                if (render)
                {
                    StartLoadTilesThreading(false, false);

                    this.StartRasterRendering(false);
                    UpdateZoomScale();

                    _startUpdateMapScale = true;
                }
            }
        }

        public void StartZoomIn()
        {
            if (SmoothZoom)
            {
                ZoomInSmooth();
            }
            else
            {
                ZoomIn(true);
            }
        }

        public void StartZoomOut()
        {
            if (SmoothZoom)
            {
                ZoomOutSmooth();
            }
            else
            {
                ZoomOut(true);
            }
        }




        public void ZoomInSmooth()
        {
            if (Zoom < _maxZoomLevel)
            {
                int i = Zoom;
                int max = CurrentLayer.MaxZoomLevel - 1;

                // Runs at most once, raising _maxTileZoom to the layer maximum only when Zoom is
                // below that maximum minus one.
                while (i < max)
                {
                    if (_maxTileZoom < CurrentLayer.MaxZoomLevel)
                    {
                        _maxTileZoom = CurrentLayer.MaxZoomLevel;
                        break;
                    }
                    break;
                }

                SmoothZoomMode = SmoothZoomMode.ZoomIn;
            }
        }

        /// <summary>
        /// Sets ElevProjection and _lastSetZoomScale from the scale for the current Zoom and flags
        /// the vertices as changed, all under CameraLock. The fallback branch relies on the table
        /// holding entries for _maxZoomLevel and _minZoomLevel.
        /// </summary>
        private void UpdateZoomScale()
        {
            lock (CameraLock)
            {
                if (_zoomLevelScales.ContainsKey(Zoom))
                {
                    ElevProjection = (float)_zoomLevelScales[Zoom];
                    _lastSetZoomScale = (float)_zoomLevelScales[Zoom];
                }
                else
                {
                    // Zoom levels that have no scale entry use the _maxZoomLevel entry when past the tile
                    // range, and the _minZoomLevel entry otherwise.
                    if (Zoom > MaxTileZoom)
                    {
                        ElevProjection = (float)_zoomLevelScales[_maxZoomLevel];
                        _lastSetZoomScale = (float)_zoomLevelScales[_maxZoomLevel];
                    }
                    else
                    {
                        ElevProjection = (float)_zoomLevelScales[_minZoomLevel];
                        _lastSetZoomScale = (float)_zoomLevelScales[_minZoomLevel];
                    }
                }
                _verticesChanged = true;
            }
        }
        /// <summary>
        /// Disposes the shader program and releases textures and location buffers, then sets ij and
        /// checks for a GL error.
        /// </summary>
        private void ResetRendering()
        {
            DisposeProgram();
            ReleaseTextures();
            ReleaseLocationObjectBuffers();
            ij = true;
            CheckMapGLError();
        }
        #endregion


    }
}
