using System;
using GeographicBoundingBox = Brimeto.Solvarix.MapView.Core.GeographicBoundingBox;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.ES30;

using Environment = Android.OS.Environment;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Point = Android.Graphics.Point;
using OpenTK.Platform.Android;
using Android.Opengl;
using Matrix = Android.Graphics.Matrix;
using Exception = System.Exception;
using PixelFormat = OpenTK.Graphics.ES30.PixelFormat;

namespace Brimeto.Solvarix.MapView.Droid
{
    /// <summary>
    /// Provides all map rendering capabilities
    /// </summary>
    public partial class MapView : AndroidGameView, Brimeto.Solvarix.MapView.Droid.Interface.IMapView
    {
        /// <summary>
        /// Used in Map Scale Mode to constantly adjust the scale value in an appropriate time interval and inform the controller 
        /// </summary>
        private void CheckZoomScale()
        {
            // With no smooth zoom running, only the pending scale step is applied, and then the
            // method returns.
            if (SmoothZoomMode == SmoothZoomMode.None)
            {
                // Obtain scale step for the current scale
                float scaleStep = GetScaleStep(Scale);

                // Nothing is applied while Scale is zero or when the step would bring
                // ElevProjection to 0.0015 or below.
                if (Scale == 0f || !(ElevProjection + scaleStep > 0.0015f))
                {
                    return;
                }

                // Steps that would reach 14400 or more are dropped, and Scale then keeps its
                // value.
                if (ElevProjection + scaleStep < 14400f)
                {
                    ElevProjection += scaleStep;
                    // Scale is cleared after use, so each requested step is applied once.
                    Scale = 0f;
                    _startUpdateMapScale = true;
                }

                return;
            }

            float currentScale = ElevProjection;
            float smoothZoomMax = 0f;

            switch (SmoothZoomMode)
            {
                case SmoothZoomMode.ZoomIn:
                    // Obtain increased scale
                    _zoomLevelScales.TryGetValue(Zoom + 1, out smoothZoomMax);

                    break;
                case SmoothZoomMode.ZoomOut:
                    // Obtain decreased scale
                    _zoomLevelScales.TryGetValue(Zoom - 1, out smoothZoomMax);

                    break;
                case SmoothZoomMode.StakeOut:
                    // StakeOut targets the scale in _stakeZoomTarget directly, while the other modes look up a
                    // scale in _zoomLevelScales by zoom level.
                    smoothZoomMax = _stakeZoomTarget;
                    break;
                case SmoothZoomMode.SnapPoints:
                    // If _zoomLevelScales has no entry for the key, TryGetValue leaves smoothZoomMax at 0.
                    _zoomLevelScales.TryGetValue(_smoothZoomTo, out smoothZoomMax);
                    break;
            }
            bool outOfRange = false;

            // ClampScale moves the scale from currentScale toward smoothZoomMax and reports
            // outOfRange once the target is reached or passed; until then each frame only advances
            // the scale and the zoom level is left unchanged.
            ElevProjection = (float)ClampScale(smoothZoomMax, currentScale, out outOfRange, .005f, .2f);
           
            //if our current scale is outside the defined regions, we should clamp it at just inside the max/min value
            if (outOfRange)
            {
                // Snap exactly onto the target scale so the next zoom level starts from its own
                // scale value and not from an overshoot.
                ElevProjection = smoothZoomMax;

               
                switch (SmoothZoomMode)
                {
                    case SmoothZoomMode.ZoomIn:
                        // Zoom in 
                        if (Zoom < MaxTileZoom)
                        {
                            // Screen and tile-space centres are doubled together under the same
                            // lock so that no reader sees one at the old zoom and the other at the
                            // new one.
                            lock (_ScreenCenter)
                            {
                                // Move rendered textures
                                _centerOsmSpace.X *= 2;
                                _centerOsmSpace.Y *= 2;

                                _screenCenter.X *= 2;
                                _screenCenter.Y *= 2;

                                var newCenter = Center;
                                // Reassigning Center with the same coordinate runs the setter
                                // again, so values derived from it are recomputed against the
                                // doubled tile-space centre.
                                Center = new Coordinate(newCenter.Latitude, newCenter.Longitude, newCenter.Elevation);
                            }
                        }

                        // The previous zoom is kept in _previousZoom before Zoom changes.
                        _previousZoom = Zoom;
                        // Increase zoom level
                        ++Zoom;
                        break;

                    case SmoothZoomMode.ZoomOut:
                        // Zoom out
                        if (Zoom < MaxTileZoom + 1)
                        {
                            lock (_ScreenCenter)
                            {
                                // Halving mirrors the zoom-in case: one zoom level less halves
                                // every tile-space coordinate.
                                _screenCenter.X /= 2;
                                _screenCenter.Y /= 2;

                                _centerOsmSpace.X /= 2;
                                _centerOsmSpace.Y /= 2;

                                var centerBeforeZoomOut = Center;

                                Center = new Coordinate(centerBeforeZoomOut.Latitude, centerBeforeZoomOut.Longitude, centerBeforeZoomOut.Elevation);
                            }
                        }

                        _previousZoom = Zoom;
                        // Decrease zoom level
                        --Zoom;
                        break;

                    case SmoothZoomMode.StakeOut:
                       
                        // Obtain zoom this scale on current latitude
                        var currentZoomLevel = LatitudeToZoomLevel(_stakeZoomStart);
                        // Both scales are turned into zoom levels so the number of discrete steps
                        // can be taken from their difference.
                        var smoothZoomZoomLevel = LatitudeToZoomLevel(smoothZoomMax);

                        // Obtain zoom steps count
                        int zoomSteps = Math.Abs(currentZoomLevel - smoothZoomZoomLevel);
                        
                        // Zoom out-in directly
                        if (_stakeZoomStart < smoothZoomMax)
                        {
                            // Perform zoom out-in
                            for (int i = 0; i < (zoomSteps); ++i)
                            {
                                // The loops call ZoomIn/ZoomOut with false, one call per zoom
                                // level between the two scales.
                                ZoomOut(false);
                            }
                        }
                        // Zoom in-out directly
                        else
                        {
                            // Perform zoom in-out
                            for (int i = 0; i < (zoomSteps); ++i)
                            {
                                ZoomIn(false);
                            }
                        }
                        break;
                    case SmoothZoomMode.SnapPoints:
                        // Obtain zoom steps count
                        int snapPointSteps = Math.Abs(_smoothZoomTo - _smoothZoomFrom);

                        // Zoom out-in directly
                        if (_smoothZoomFrom < _smoothZoomTo)
                        {
                            // Perform zoom out-in
                            for (int i = 0; i < snapPointSteps; ++i)
                            {
                                ZoomIn(false);
                            }
                        }
                        // Zoom in-out directly
                        else
                        {
                            // Perform zoom in-out
                         
                            for (int i = 0; i < snapPointSteps; ++i)
                            {
                                ZoomOut(false);
                            }
                            // Only the SnapPoints branch that steps with ZoomOut sets jm.
                            jm = true;
                        }
                        break;
                }

                //Start background loading of tiles
                StartLoadTilesThreading(false, false);
            
                //Start rendering
                StartRasterRendering(false);

                //Render own surface distortion corrected DX tiles
                if (SmoothZoomMode != SmoothZoomMode.StakeOut)
                {
                    // StakeOut skips the DX texture refresh; every other mode rebuilds them after
                    // the zoom change.
                    StartLoadTilesThreading(false, false);
                }

                //reset smooth zoom mode
                SmoothZoomMode = SmoothZoomMode.None;
                

                // Set for every mode once the target is reached.
                _startUpdateMapScale = true;
            }

            // _verticesChanged is set on every call that gets here, whether or not the target scale was reached
            // this frame.
            _verticesChanged = true;
        }

        /// <summary>
        /// Load texture from provided image tile
        /// </summary>
        /// <param name="bm">Image tile</param>
        /// <param name="useTileSet">Flag to take the texture from the current tile set</param>
        /// <returns>Texture id</returns>
        private uint LoadTileOsmTexture(Bitmap bm, bool useTileSet = false)
        {
            // Flag to refresh an existing texture
            bool reuse = false;
            // Original Texture Id
            uint tileId = 0;
            try
            {
                if (!useTileSet)
                {
                    // Pool textures are updated in place when _reuseTileTextures is set, and given new storage
                    // otherwise.
                    reuse = _reuseTileTextures;

                    // No available texture?
                    if (_screenTileCount >= _tileTextureIds.Count())
                    {
                        // Return zero
                        return 0;
                    }

                    //Fetch id and increment
                    tileId = _tileTextureIds[_screenTileCount++];
                }
                else
                {
                    // Reuse is tracked separately for each tile set, indexed by _rasterSetIndex.
                    reuse = _rasterTextureSetReused[_rasterSetIndex];

                    if (_nextRasterTexture >= _rasterTextureSets[_rasterSetIndex].Length - 1)
                    {
                        // Landscape views allow up to 20 tiles; other orientations use ig as the
                        // limit.
                        int tileLimit = this.Width > this.Height ? 20 : ig;
                        if (_rasterTextureSets[_rasterSetIndex].Length > tileLimit)
                        {
                            // Once the set is larger than the limit, the set is marked for reuse,
                            // so its textures are later updated in place.
                            _rasterTextureSetReused[_rasterSetIndex] = true;
                        }

                        // No available texture?
                        if (_nextRasterTexture >= _rasterTextureSets[_rasterSetIndex].Length)
                        {
                            // Return zero
                            return 0;
                        }
                    }

                    //Fetch id and increment
                    tileId = _rasterTextureSets[_rasterSetIndex][_nextRasterTexture++];
                }
                
                // Bind this Id to current 2D texture
                GL.BindTexture(TextureTarget.Texture2D, tileId);

                //Clear errors
                CheckMapGLError();

                // A recycled bitmap is not uploaded; mipmaps are still generated and the id is
                // still returned.
                if (!bm.IsRecycled)
                {
                    bool createTexture = !reuse;

                    if (reuse)
                    {
                        // Bind tile
                        GLUtils.TexSubImage2D((int)All.Texture2D, 0, 0, 0, bm);
                        // When TexSubImage2D fails on a tile-set texture, for example because it
                        // has no storage yet, full storage is created instead; for pool textures
                        // an error does not lead to a rebuild.
                        createTexture = useTileSet && GL.GetErrorCode() != ErrorCode.NoError;
                    }

                    if (createTexture)
                    {
                        GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)All.Linear
                       );

                        //Clear gl error code
                        CheckMapGLError();

                        //Setup filtering parameters
                        GL.TexParameter(TextureTarget.Texture2D,
                            TextureParameterName.TextureMinFilter,
                            (int)All.LinearMipmapLinear
                        );

                        //Clear gl error code
                        CheckMapGLError();

                        GL.TexParameter(TextureTarget.Texture2D,
                            TextureParameterName.TextureWrapS,
                            (int)All.ClampToEdge
                        );

                        //Clear gl error code
                        CheckMapGLError();

                        GL.TexParameter(TextureTarget.Texture2D,
                            TextureParameterName.TextureWrapT,
                            (int)All.ClampToEdge
                        );

                        //Clear gl error code
                        CheckMapGLError();

                        // Load tile
                        GLUtils.TexImage2D(
                            (int)All.Texture2D,
                            0,
                            bm,
                            0
                        );

                        //Clear gl error code
                        CheckMapGLError();
                    }
                }

                // Generate mipmaps
                GL.GenerateMipmap(TextureTarget.Texture2D);

                //Clear gl error code
                CheckMapGLError();

                // Complete gl operations
                GL.Flush();
                // Finish blocks until the upload has completed, so the texture is ready before the
                // id is handed back.
                GL.Finish();

                //Clear gl error code
                CheckMapGLError();

                // Unbind texture
                GL.BindTexture(TextureTarget.Texture2D, 0);

                //Clear gl error code
                CheckMapGLError();
            }
            catch (Exception ex)
            {
                // Failures are logged and reported, and tileId is still returned even if it was
                // already taken from the pool.
                RaiseOnMapViewError(ex, -1);

                _mapDiagnostics.MapDiagnostics(ex, "MapView LoadTileTexture");
            }

            // Return texture id
            return tileId;
        }

        /// <summary>
        /// Load texture from provided image tile
        /// </summary>
        /// <param name="bm">Image tile</param>
        /// <returns>Texture id</returns>
        private uint LoadTileDxTexture(Bitmap bm)
        {
            // Original Texture Id
            uint tileId = 0;
            try
            {
                // no available texutre?
                if (_nextImageTexture >= _imageTextureIds.Count())
                {
                    // Return zero
                    return 0;
                }

                // Fetch id
                tileId = _imageTextureIds[_nextImageTexture++];

                // Bind this Id to current 2D texture
                GL.BindTexture(TextureTarget.Texture2D, tileId);

                //Clear gl error code
                CheckMapGLError();

                //Check if bitmap recycled
                if (!bm.IsRecycled)
                {
                    // Refresh texture with new image
                    if (_reuseTileTextures)
                    {
                        // Load tile
                        GLUtils.TexSubImage2D(
                            (int)All.Texture2D,
                            0,
                            0,
                            0,
                            bm
                        );
                    }
                    // Create new texture
                    else
                    {
                        // Setup mag filter as linear
                        GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)All.Linear
                        );

                        //Clear gl error code
                        CheckMapGLError();

                        //Setup filtering parameters
                        GL.TexParameter(TextureTarget.Texture2D,
                            TextureParameterName.TextureMinFilter,
                            (int)All.LinearMipmapLinear
                        );

                        //Clear gl error code
                        CheckMapGLError();

                        GL.TexParameter(TextureTarget.Texture2D,
                            TextureParameterName.TextureWrapS,
                            (int)All.ClampToEdge
                        );

                        //Clear gl error code
                        CheckMapGLError();

                        GL.TexParameter(TextureTarget.Texture2D,
                            TextureParameterName.TextureWrapT,
                            (int)All.ClampToEdge
                        );

                        //Clear gl error code
                        CheckMapGLError();

                        //Load tile
                        GLUtils.TexImage2D(
                            (int)All.Texture2D,
                            0,
                            bm,
                            0
                        );
                    }
                }

                //Generate mipmaps
                GL.GenerateMipmap(TextureTarget.Texture2D);

                //Clear gl error code
                CheckMapGLError();

                // Complete gl operations
                GL.Flush();
                // The texture is fully written before its id is returned.
                GL.Finish();

                //Clear gl error code
                CheckMapGLError();

                // Unbind texture
                GL.BindTexture(TextureTarget.Texture2D, 0);

                //Clear gl error code
                CheckMapGLError();
            }
            catch (Exception ex)
            {
                // Errors are logged and the fetched id is still returned.
                RaiseOnMapViewError(ex, -1);

                _mapDiagnostics.MapDiagnostics(ex, "MapView LoadTileTexture");
            }

            // Return texture id
            return tileId;
        }

        protected override void OnUnload(EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Take current map view screeshot
        /// </summary>
        /// <returns>Current screenshot as a pixel array</returns>
        public int[] TakeScreenshot(out int width, out int height)
        {
            // Create current map view screenshot
            int[] screenshot = default;

            // Stop rendering
            this.RenderingStopped = true;

            // Initialize width and height
            width = this.Width;
            // Width and height are set before reading so callers get the dimensions even when the
            // read fails.
            height = this.Height;

            // RenderingStopped is set here and not cleared in this method.
            try
            {
                // Allocate screenshot buffer
                int[] pixelBuffer = new int[this.Width * this.Height];

                // Fetch gl to screen texture tile
                GL.ReadPixels(0, 0, this.Width, this.Height, PixelFormat.Rgba, PixelType.UnsignedByte, pixelBuffer);

                //Clear gl error code
                CheckMapGLError();

                // Finish gl pipe operation
                GL.Finish();

                //Clear gl error code
                CheckMapGLError();

                // Reference allocated buffer
                screenshot = pixelBuffer;
            }
            catch (Exception e)
            {
                RaiseOnMapViewError(e, -1);
                // On failure the result is null, and the out dimensions still hold the view size.
                screenshot = null;
                _mapDiagnostics.MapDiagnostics(e, "");
            }
            return screenshot;
        }

        /// <summary>
        /// Renders the visible part of the nmap with its all content
        /// </summary>
        /// <param name="boundingBox">Geodetic WGS-84 map region bounding box</param>
        private void OnBoundingBox(GeographicBoundingBox boundingBox)
        {
            // Has valid BB?
            if (boundingBox != null && boundingBox.Valid)
            {
                bool success = false;

                // Fetch geographic bounding box center
                var latitude = (boundingBox.MaxLatitude + boundingBox.MinLatitude) / 2.0;
                var longitude = (boundingBox.MaxLongitude + boundingBox.MinLongitude) / 2.0;

                lock (_ScreenCenter)
                {
                    // Reset current geodetic position
                    _center = new Coordinate();
                    var newDimpleWorldCoordinate = new Coordinate(latitude, longitude);

                    // Validate that this is a new coordinate
                    if (newDimpleWorldCoordinate.IsValid())
                    {
                        // Update center
                        Center = newDimpleWorldCoordinate;

                        // Update current longitude projection
                        LonProjection = (float)_centerMercator.easting;

                        // Update current latitude projection
                        LatProjection = (float)_centerMercator.northing;

                        // Update elevation value according to current zoom
                        if(_zoomLevelScales.ContainsKey(Zoom))
                        {
                            // The scale for the current zoom is applied only when _zoomLevelScales has an entry
                            // for it; otherwise ElevProjection keeps its value.
                            _lastSetZoomScale = _zoomLevelScales[Zoom];
                            ElevProjection = _lastSetZoomScale;
                        }
                        
                        success = true;
                    }
                }

                // Skip other transformation operations
                if (!success)
                {
                    // Return operation result
                    return;
                }

                // Start new surface tile load thread
                StartLoadTilesThreading(false, false);

                //Start rendering
                StartRasterRendering(false); 

                _startUpdateMapScale = true;

                // Initiate map center recentering
                jm = true;
            }
        }

        /// <summary>
        /// Raises the bounding box event with the geodetic coordinates of the current screen corners.
        /// </summary>
        public void SaveCurrentScreenBoundingBox()
        {
            // No subscriber means nothing to report, and no screen conversion is done.
            if (OnMapConvertPlaneCoordinates == null) return;
            // Save coordinates of screen LUC and BRC
            var upperLeftCorner = ScreenPointToPMGeodeticCoordinate(0, 0, true);

            // The bottom-right corner is taken at Width and Height, one pixel beyond the last
            // pixel index.
            var bottomRightCorner = ScreenPointToPMGeodeticCoordinate(
                this.Width,
                this.Height,
                true
            );

            // Initialize event args
            var boundingBoxCoordinates = new SolvarixConvertEventArgs(
                upperLeftCorner.Latitude,
                bottomRightCorner.Latitude,
                upperLeftCorner.Longitude,
                bottomRightCorner.Longitude,
                true
            );

            // Run surface bounding box event
            OnMapConvertPlaneCoordinates(this, boundingBoxCoordinates);
        }

        private int GetDipSpacing(int index)
        {
            switch (index)
            {
                case 0:
                   // Index 0 uses 3 units; every other index uses ig, both converted with _context.
                   return MapViewHelper.DpiToPx(3, _context);
                case 1:
                    return MapViewHelper.DpiToPx(ig, _context);
                default:
                    return MapViewHelper.DpiToPx(ig, _context);
            }
        }
    }
}
