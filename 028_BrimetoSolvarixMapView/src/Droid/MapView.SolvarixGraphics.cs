using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Interface;

namespace Brimeto.Solvarix.MapView.Droid
{
    /// <summary>
    /// MapView - Class implementation
    /// </summary>
    public partial class MapView : OpenTK.Platform.Android.AndroidGameView, IMapView
    {
        /// <summary>
        /// Gets or sets a value indicating whether the map was moved before.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the map was moved before; otherwise, <c>false</c>.
        /// </value>
        public bool MapWasMovedBefore
        {
            get { return _mapWasMovedBefore; }
            set { _mapWasMovedBefore = value; }
        }

        #region Methods

        /// <summary>
        /// The compass is built only once: if the "mapCompass" key is already registered, this
        /// returns without doing anything.
        /// </summary>
        private void CreateCompassGraphic()
        {
            if (m_dcLegendObjects.ContainsKey("mapCompass"))
            {
                return;
            }
            VBOGraphicObject vBOGraphicObject = new VBOGraphicObject();
            vBOGraphicObject.Name = "LegendCompass";

            // Middle of the compass.
            this.DrawCircle(SolvarixRenderType.LegendCompass, ref vBOGraphicObject, this._mapViewHelper.CompassRightPos - this._mapViewHelper.CompassOffset, this._mapViewHelper.CompassMiddlePos, ColorHelper.GetColor(this._context, Resource.Color.CompassMiddleColor), this._mapViewHelper.CompassSize, true, false);

            List<PlaneCoordinate> planeCoordinateList = new List<PlaneCoordinate>();
            PlaneCoordinate planeCoordinate = PlaneCoordinate.Zero;
            PlaneCoordinate planeCoordinate1 = PlaneCoordinate.Zero;
            PlaneCoordinate planeCoordinate2 = PlaneCoordinate.Zero;

            int startX = this._mapViewHelper.CompassRightPos - this._mapViewHelper.CompassOffset;
            int startY = this._mapViewHelper.CompassTrianglePosNorth;
            int size = this._mapViewHelper.CompassSize;

            // Triangle pointing north.
            planeCoordinate.easting = startX;
            // Both triangles use screen coordinates, where y grows downwards. The north tip sits
            // size/2 above startY and its base sits size/4 below. For example, with size 40 and
            // startY 100, the tip is at 80 and the base is at 110.
            planeCoordinate.northing = startY - size / 2;
            planeCoordinateList.Add(planeCoordinate);
            planeCoordinate1.easting = startX - size / 4;
            planeCoordinate1.northing = startY + size / 4;
            planeCoordinateList.Add(planeCoordinate1);
            planeCoordinate2.easting = startX + size / 4;
            planeCoordinate2.northing = startY + size / 4;
            planeCoordinateList.Add(planeCoordinate2);
            this.DrawPolyLineOpenTK(ref vBOGraphicObject, planeCoordinateList, 4f, ColorHelper.GetColor(this._context, Resource.Color.BrimetoRed), true, 0, true);
            planeCoordinateList.Clear();

            // Triangle pointing south.
            startX = this._mapViewHelper.CompassRightPos - this._mapViewHelper.CompassOffset;
            startY = this._mapViewHelper.CompassTrianglePosSouth;
            planeCoordinate.easting = startX + size / 4;
            planeCoordinate.northing = startY - size / 4;
            planeCoordinateList.Add(planeCoordinate);
            planeCoordinate1.easting = startX - size / 4;
            planeCoordinate1.northing = startY - size / 4;
            planeCoordinateList.Add(planeCoordinate1);
            planeCoordinate2.easting = startX;
            // This mirrors the north triangle: the base is size/4 above startY and the tip is
            // size/2 below it.
            planeCoordinate2.northing = startY + size / 2;
            planeCoordinateList.Add(planeCoordinate2);
            this.DrawPolyLineOpenTK(ref vBOGraphicObject, planeCoordinateList, 4f, ColorHelper.GetColor(this._context, Resource.Color.NodeColor), true, 0, true);

            // The object is registered under "mapCompass", the key the guard above checks, even
            // though its Name is "LegendCompass".
            this.AddLegendElement(SolvarixRenderType.LegendCompass, vBOGraphicObject, "mapCompass");
        }

        // Generate all solvarix graphics when there are relevant.
        /// <summary>
        /// Generates the solvarix graphics.
        /// </summary>
        public void GenerateSolvarixGraphics()
        {
            if (RenderingStopped)
            {
                return;
            }

            if (StartHighlightingGraphics){

                if (!ReCalulateProjection){

                    StartHighlightingGraphics = false;

                    if (OnStartHighlightingGraphics != null){

                        SolvarixRenderEventArgs required = new SolvarixRenderEventArgs(this);
                        OnStartHighlightingGraphics(this, required);
                    }
                }
            }
			            
            // Full refresh: the stored-graphics event runs with the focus, construction and
            // stakeout flags forced off, so handlers only produce stored graphics. The flags are
            // restored afterwards, and _solvarixRenderRequested is cleared even when no handler is attached.
            if (this._solvarixRenderRequested)
            {
                if (_onSolvarixRender != null)
                {
                    this.aax = false;
                    this.ack = false;
                    this.acq = false;
                    this.abf = false;
                    this.ace = false;
                    this.adp = false;

                    bool drawConstruction = this.DrawConstructionGraphicElements;
                    bool drawFocus = DrawFocusGraphicElements;
                    bool drawStakeout = DrawSavedStakeoutPoints;
                    DrawFocusGraphicElements = false;
                    this.DrawConstructionGraphicElements = false;
                    DrawSavedStakeoutPoints = false;

                    SolvarixRenderEventArgs required = new SolvarixRenderEventArgs(this);
                    _onSolvarixRender(this, required);

                    DrawFocusGraphicElements = drawFocus;
                    this.DrawConstructionGraphicElements = drawConstruction;
                    DrawSavedStakeoutPoints = drawStakeout;
					
                    // A count of zero from the handlers leaves the last known graphic count in _lastGraphicCount
                    // unchanged.
                    if (required.countGraphics != 0)
                    {
                        if (required.countGraphics != this._lastGraphicCount)
                        {
                            this._lastGraphicCount = required.countGraphics;
                        }
                    }
					
                    // As with graphics, a node count of zero does not overwrite the last known
                    // value in _lastNodeCount.
                    if (required.countNodes != 0 && required.countNodes != this._lastNodeCount)
                    {
                        this._lastNodeCount = required.countNodes;
                    }
                }
                this._solvarixRenderRequested = false;
            }
            else
            {
                if (FillNodeGPU)
                {
                    DrawSubmitVertices(Rendering.BitmapType.NODE_BITMAP_ID);
                }
				
                if (FillGraphicGPU)
                {
                    RenderVertices(SolvarixRenderType.SolvarixGraphic);
                }
				
                if (FillTextGraphicGPU)
                {
                    DrawSubmitExtendedVertices(SolvarixRenderType.SolvarixText);
                }
				
                if (FillPointGraphicGPU)
                {
                    RenderVertices(SolvarixRenderType.PointWithGraphic);
                }
				
                if (FillOverlayGraphicGPU)
                {
                    RenderVertices(SolvarixRenderType.TemporaryGraphic);
                }
				
                if (FillTextGISLabelGPU)
                {
                    DrawSubmitExtendedVertices(SolvarixRenderType.SolvarixGISLabels);
                }
				
                if (FillPointWithBitmapGPU) {
                    RenderVertices(SolvarixRenderType.SolvarixPointBitmaps, true);
                }
            }
			
            if (jy)
            {
                if (_onSolvarixRenderSpecificGraphic != null)
                {
                    int i = 0;
                    bool drawFocusGraphicElements = DrawFocusGraphicElements;
                    DrawFocusGraphicElements = false;
					
                    // The index i stays 0, so items are always taken from the front in queue
                    // order. Only the read of jz is locked; the RemoveAt after it is outside the
                    // lock.
                    while (jz.Count > 0)
                    {
                        int item = -1;
						
                        lock (jz)
                        {
                            item = jz[i];
                        }
                        jz.RemoveAt(i);
                        if (item > -1)
                        {
                            // int.MaxValue is a marker that raises the render event without first
                            // deleting any graphics by index.
                            if (item != int.MaxValue)
                            {
                                System.Collections.Generic.List<int> nums = new System.Collections.Generic.List<int>(1)
                                {
                                    item
                                };
								
                                // The old graphics for this index are deleted before the handler
                                // redraws it, so the index is not drawn twice.
                                DeleteSolvarixGraphicsOverIndics(nums, false, true);
                            }
                            _onSolvarixRenderSpecificGraphic(this, new SolvarixRenderIDEventArgs(this, item, true, false, false));
                        }
                    }
					
                    while (ka.Count > 0)
                    {
                        int graphicIndex = -1;
						
                        // The ka queue is read while holding the lock on jz, not on ka itself.
                        lock (jz)
                        {
                            graphicIndex = ka[i];
                        }
                        ka.RemoveAt(i);
                        if (graphicIndex > -1)
                        {
                            _onSolvarixRenderSpecificGraphic(this, new SolvarixRenderIDEventArgs(this, graphicIndex, false, this.DrawConstructionGraphicElements, false));
                        }
                    }
					
                    DrawFocusGraphicElements = drawFocusGraphicElements;
                }
				
                jy = false;
            }
			
            // Construction graphics are requested only while the construction list is empty. Once
            // handlers fill _focusGraphics, later frames skip the event until the list is cleared again.
            if (DrawConstructionGraphicElements)
            {
                bool noFocusGraphics = false;
                lock (_focusGraphics)
                {
                    noFocusGraphics = this._focusGraphics.Count == 0;
                }
				
                if (noFocusGraphics)
                {
                    bool drawFocusGraphicElements = DrawFocusGraphicElements;
                    bool drawSavedStakeoutPoints = DrawSavedStakeoutPoints;
                    DrawFocusGraphicElements = false;
                    DrawSavedStakeoutPoints = false;
					
                    if (OnSolvarixConstructionRender != null)
                    {
                        OnSolvarixConstructionRender(this, new SolvarixRenderEventArgs(this, 0));
                    }
					
                    DrawFocusGraphicElements = drawFocusGraphicElements;
                    DrawSavedStakeoutPoints = drawSavedStakeoutPoints;
                }
            }
			
            if (DrawSavedStakeoutPoints)
            {
                
                bool stakeoutRenderNeeded = false;
                // A redraw is needed when the stakeout list is empty or its count differs from
                // afv. For example, with afv = 3 and four stored points, stakeoutRenderNeeded becomes true.
                lock (_storedStakedPointGraphics)
                {
                    stakeoutRenderNeeded = this._storedStakedPointGraphics.Count == 0;
                    if (this._storedStakedPointGraphics.Count > 0)
                    {
                        stakeoutRenderNeeded = !(afv == _storedStakedPointGraphics.Count);
                    }
                }
                
                if (stakeoutRenderNeeded)
                {
                    // Stored staked points are redrawn only when afv is greater than 0, that is,
                    // when a previous count exists.
                    if (afv > 0)
                    {
                        RedrawStoredStakedPoints();
                    }
					
                    bool drawFocusGraphicElements = DrawFocusGraphicElements;
                    bool drawConstructionGraphicElements = this.DrawConstructionGraphicElements;
                    DrawFocusGraphicElements = false;
                    this.DrawConstructionGraphicElements = false;
                    if (OnSolvarixStakeoutPointRender != null)
                    {
                        OnSolvarixStakeoutPointRender(this, new SolvarixRenderEventArgs(this, 0));
                    }
                    DrawFocusGraphicElements = drawFocusGraphicElements;
                    this.DrawConstructionGraphicElements = drawConstructionGraphicElements;
                }
            }
			
            // The temporary node markers are rebuilt when markers are pending in _snappedPoints and either
            // none of them are drawn yet or _recreateSnapPoints forces a rebuild.
            if (_snappedPoints.Count > 0 && (GetSolvarixGraphicElementList(SolvarixRenderType.TemporaryNodeMarker, false).Count == 0 || _recreateSnapPoints))
            {
                CheckGraphicsState();
            }
			
            if (DrawFocusGraphicElements)
            {
                lock (_focusGraphicsLock)
                {
                    Dictionary<string, VBOGraphicObject> focusGraphics = GetSolvarixGraphicElementList(SolvarixRenderType.FocusGraphic, true);
                    // Focus graphics are requested only when none exist, and either _focusTextGraphics is empty
                    // or the stakeout line is active. The lock on _focusGraphicsLock keeps this check and the
                    // request together.
                    if (focusGraphics.Count == 0 && (_focusTextGraphics.Count == 0 || StakeoutLineActivated))
                    {
						
                        bool drawConstructionGraphicElements = this.DrawConstructionGraphicElements;
                        bool drawSavedStakeoutPoints = DrawSavedStakeoutPoints;
                        this.DrawConstructionGraphicElements = false;
                        DrawSavedStakeoutPoints = false;
                        if (OnSolvarixFocusRender != null)
                        {
                            OnSolvarixFocusRender(this, new SolvarixRenderEventArgs(this, 0));
                        }
                        this.DrawConstructionGraphicElements = drawConstructionGraphicElements;
                        DrawSavedStakeoutPoints = drawSavedStakeoutPoints;
                    }
                }
            }
			
            // Everything below runs only after StartRasterRendering has set jv. It resets the
            // resolution index and the counter before raising the background event.
            if (!jv)
            {
                return;
            }

            _rasterSetIndex = 0;
            _nextRasterTexture = 0;
			
            jv = false;
            if (OnSolvarixRasterBackground != null)
            {
                OnSolvarixRasterBackground(this, new SolvarixRenderEventArgs(this, 0));
            }
        }

        // Test if the raster map tile is within the clip space.
        /// <summary>
        /// Determines whether [is raster map tile visible] [the specified geo bb].
        /// </summary>
        /// <param name="geoBB">The geo bb.</param>
        /// <param name="xOffset">The x offset.</param>
        /// <param name="yOffset">The y offset.</param>
        /// <returns>
        ///   <c>true</c> if [is raster map tile visible] [the specified geo bb]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsRasterMapTileVisible(GeographicBoundingBox geoBB, int xOffset, int yOffset)
        {
            if (geoBB == null || !geoBB.Valid)
                return false;

            // Get the values for height and width from the view.
            int height = this.Height;
            int width = this.Width;

            // If an image is half width, include the next real tile.
            if (height > width)
                xOffset += 128;
            else
                yOffset += 128;

            // The two corners are padded pixel positions converted to geographic coordinates, and
            // they span the view plus the offsets on every side.
            Coordinate argsMin = ScreenPointToPMGeodeticCoordinate(-xOffset, -yOffset, true);
            Coordinate argsMax = ScreenPointToPMGeodeticCoordinate(Width + xOffset, Height + yOffset, true);
            GeographicBoundingBox geographicBoundingBox = new GeographicBoundingBox();
            geographicBoundingBox.LowerLeft = argsMin;
            geographicBoundingBox.UpperRight = argsMax;

            // The first test checks whether any tile corner lies inside the view. The second
            // catches a tile larger than the view, where no tile corner is inside but the tile
            // contains the view's corners.
            if (geographicBoundingBox.Contains(geoBB.MinLatitude, geoBB.MinLongitude) || geographicBoundingBox.Contains(geoBB.MaxLatitude, geoBB.MaxLongitude) || geographicBoundingBox.Contains(geoBB.MinLatitude, geoBB.MaxLongitude) || geographicBoundingBox.Contains(geoBB.MaxLatitude, geoBB.MinLongitude))
            {
                return true;
            }

            return geoBB.Contains(geographicBoundingBox.MinLatitude, geographicBoundingBox.MinLongitude) || geoBB.Contains(geographicBoundingBox.MaxLatitude, geographicBoundingBox.MaxLongitude) || geoBB.Contains(geographicBoundingBox.MinLatitude, geographicBoundingBox.MaxLongitude) || geoBB.Contains(geographicBoundingBox.MaxLatitude, geographicBoundingBox.MinLongitude);
        }

        // If the raster map should be loading new.
        /// <summary>
        /// Checks the raster background to render.
        /// </summary>
        /// <param name="resolution">The resolution.</param>
        /// <returns>
        ///   <c>true</c> if [check raster background to render] [the specified resolution]; otherwise, <c>false</c>.
        /// </returns>
        public bool CheckRasterBackgroundToRender(double resolution)
        {
            // Each pending flag is consumed as it is read, so a forced reload triggers only one
            // render. Checking acc also clears acd.
            if (acc)
            {
                acc = false;
                acd = false;
                return true;
            }

            if (acd)
            {
                acd = false;
                return true;
            }
            // A render is also needed when the resolution has changed since the last call or the
            // map was moved. ConstructionModeFlip() is run before reporting that.
            if (_lastRasterResolution != resolution || _mapWasMovedBefore)
            {
                ConstructionModeFlip();
                
                return true;
            }
            return false;
        }

        // The value of Resolution for the new zoom level
		/// <summary>
		/// Gets the raster pixel size from zoomlevel.
		/// </summary>
		/// <param name="resolutions">The resolutions.</param>
		/// <returns></returns>
        public double GetRasterPixelSizeFromZoomlevel(double[] resolutions)
        {
            double pixelSize = 0;
			
            if (resolutions == null || resolutions.Length <= 0)
            {
                return 0;
            }

            // This picks the first resolution strictly greater than the zoom value and stores its
            // index in _rasterSetIndex. The list is assumed to be in ascending order.
            double zoomtipp = _zoomLevelScales[Zoom];
            for (int i = 0; i < resolutions.Length; i++)
            {
                if (zoomtipp < resolutions[i])
                {
                    pixelSize = resolutions[i];
                    _rasterSetIndex = i;
                    break;
                }
            }

            // When no resolution is greater than the zoom value, the largest one is used, along
            // with its first index.
            if (pixelSize == 0)
            {
                pixelSize = Enumerable.Max(resolutions);
                _rasterSetIndex = Enumerable.ToList<double>(resolutions).IndexOf(pixelSize);
            }
            
            return pixelSize;
        }

        // Only reset flag to start a new rendering clear.
		/// <summary>
		/// Starts the raster rendering.
		/// </summary>
		/// <param name="mapWasMoved">if set to <c>true</c> [map was moved].</param>
        public void StartRasterRendering(bool mapWasMoved=false)
        {
			
            // Without any entries in _rasterTextureSets there is nothing to render, so the moved flag and jv stay
            // untouched.
            if (_rasterTextureSets.Count <= 0)
            {
                return;
            }
			
            _nextRasterTexture = 0;
			
            if (mapWasMoved)
            {
                this._mapWasMovedBefore = true;
            }
            
            this.jv = true;
        }

        // Start initial load all map backgrounds if needed.
        /// <summary>
        /// Reloads the map backgrounds.
        /// </summary>
        /// <param name="withDelete">if set to <c>true</c> [with delete].</param>
        /// <param name="withRaster">if set to <c>true</c> [with raster].</param>
        public void ReloadMapBackgrounds(bool withDelete, bool withRaster)
        {

            // ProcessBackPercent() is called before the background loader starts.
            this.ProcessBackPercent();

			
            StartLoadTilesThreading(withDelete, withRaster);
        }

		/// <summary>
		/// Starts the load tiles threading.
		/// </summary>
		/// <param name="withDelete">if set to <c>true</c> [with delete].</param>
		/// <param name="deleteRaster">if set to <c>true</c> [delete raster].</param>
		public void StartLoadTilesThreading(bool withDelete = false, bool deleteRaster = false)
        {

            if (withDelete){

                clearLineTexVBO(false,deleteRaster);
            }
				
            // Rendering is re-enabled before the loader starts, because GenerateSolvarixGraphics
            // returns early while it is stopped.
            RenderingStopped = false;

            // Tile loading runs on the thread pool, so this method returns right away without
            // waiting for tiles to load.
            Task.Run(ProcessScreenView);
        }

        #endregion
    }
}
