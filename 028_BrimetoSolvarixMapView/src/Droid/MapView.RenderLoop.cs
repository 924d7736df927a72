using System;
using Brimeto.Solvarix.MapView.Rendering;
using System.Collections.Generic;
using System.Linq;
using OpenTK.Graphics.ES30;
using OpenTK.Platform.Android;
using Brimeto.Solvarix.MapView.Droid.Interface;

namespace Brimeto.Solvarix.MapView.Droid
{
    public partial class MapView : AndroidGameView, IMapView
    {
        #region methods

        private void StartRenderingContinuously()
        {
            // The flag makes this a one-shot start: repeated calls never start a second loop at 30
            // updates per second.
            if (_renderLoopStarted)
                return;

            Run(30);
            _renderLoopStarted = true;
        }

        private void StopRendering()
        {
        }

        protected override void OnUpdateFrame(OpenTK.FrameEventArgs e)
        {
            base.OnUpdateFrame(e);
            // A moved, zoomed or rescaled map takes its matrices and scale on the next frame.
            if (ReCalulateProjection || _startUpdateMapScale)
            {
                ReCalulateProjection = false;
                InitializeProjectionMatrix();
            }
        }

        protected override void OnRenderFrame(OpenTK.FrameEventArgs e)
        {
            base.OnRenderFrame(e);
            // A screenshot asked for is taken on the frame after the buffered ones, drawn forced.
            if (_screenShotFrame >= 0 && ++_screenShotFrame > BufferingFrameCount)
            {
                _screenShotFrame = -1;
                RenderLoop(true);
                return;
            }
            RenderLoop(false);
        }

        private void CheckMapGLError()
        {
            var error = GL.GetErrorCode();
            if (error != ErrorCode.NoError)
            {
                _mapDiagnostics.MapDiagnostics("GL ERROR:", error.ToString());
                _mapDiagnostics.MapDiagnostics("at: ", Environment.StackTrace);
            }
        }

        /// <summary>
        /// With force set the frame is drawn but never presented; subscribers of _onScreenShot are notified
        /// instead and the queued actions in _pendingGlActions stay pending.
        /// </summary>
        private void RenderLoop(bool force)
        {
            // A stopped view skips all drawing unless forced; the screen is cleared in place of the frame.
            if (RenderingStopped && !force)
            {
                ClearScreen();
                return;
            }

            // Drawing holds the _frameLock lock for the whole frame, so the buffers and counters read here
            // only change between frames when writers take the same lock.
            lock (_frameLock)
            {
                var clearColor = ColorHelper.GetColor(_context, Resource.Color.BrimetoGrayLight);
                GL.ClearColor((float)clearColor.R, (float)clearColor.G, (float)clearColor.B, (float)clearColor.A);
                StopRendering();

                GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
                StopRendering();
                GL.UseProgram(_textureProgram);

                StopRendering();
                GL.Enable(EnableCap.Blend);
                StopRendering();

                // Source factor One with OneMinusSrcAlpha assumes colours whose RGB is already
                // multiplied by alpha.
                GL.BlendFunc(BlendingFactorSrc.One, BlendingFactorDest.OneMinusSrcAlpha);
                StopRendering();
                // Textured passes use program _textureProgram with matrix _mapMatrix; the same pair is restored later
                // before the GNSS cursor.
                GL.UniformMatrix4(_textureProgramUniforms[(int)uniformsHandle.uniformsHandleMVPTextureMatrix], false, ref _mapMatrix);

                StopRendering();
                // Call order is draw order: tiles and raster backgrounds first so points, nodes,
                // text and notes land on top of them.
                RenderActions(SolvarixRenderType.Tiles);
                RenderActions(SolvarixRenderType.RasterBackground);

                RenderActions(SolvarixRenderType.SolvarixPointBitmaps);
                RenderActions(SolvarixRenderType.SolvarixNodes);
                RenderActions(SolvarixRenderType.SolvarixNodeText);

                RenderActions(SolvarixRenderType.SolvarixText);
                RenderActions(SolvarixRenderType.SolvarixGISLabels);
                RenderActions(SolvarixRenderType.TemporaryGraphicText);

                RenderActions(SolvarixRenderType.FocusGraphicText);
                RenderActions(SolvarixRenderType.SolvarixStickyNotes);
                GL.Disable(EnableCap.Blend);

                StopRendering();
                // Non-textured geometry uses program _objectProgram, drawn with blending off.
                GL.UseProgram(_objectProgram);
                StopRendering();

                GL.UniformMatrix4(_objectProgramUniforms[0], false, ref _mapMatrix);
                StopRendering();
                RenderGraphicLayer(SolvarixRenderType.SolvarixGraphic);

                RenderGraphicLayer(SolvarixRenderType.PointWithGraphic);
                RenderGraphicLayer(SolvarixRenderType.TemporaryGraphic);
                RenderGraphicLayer(SolvarixRenderType.TemporaryNodeMarker);

                RenderGraphicLayer(SolvarixRenderType.StoredStakedPoints);
                RenderGraphicLayer(SolvarixRenderType.FocusGraphic);
                RenderGraphicLayer(SolvarixRenderType.ConstructionGraphic);

                RenderGraphicLayer(SolvarixRenderType.StakeFixedGraphics);
                // The scale bar and compass are drawn with their own matrices _scaleBarMatrix and _compassMatrix instead of
                // _mapMatrix, which keeps them out of the map transform.
                GL.UniformMatrix4(_objectProgramUniforms[0], false, ref _scaleBarMatrix);
                StopRendering();

                RenderGraphicLayer(SolvarixRenderType.LegendMapScale);
                GL.UniformMatrix4(_objectProgramUniforms[0], false, ref _compassMatrix);
                StopRendering();

                RenderGraphicLayer(SolvarixRenderType.LegendCompass);
                // Legend text and the GNSS cursor switch back to _textureProgram with blending on, so they are
                // drawn last and sit above everything else.
                GL.UseProgram(_textureProgram);
                StopRendering();

                GL.Enable(EnableCap.Blend);
                StopRendering();
                GL.BlendFunc(BlendingFactorSrc.One, BlendingFactorDest.OneMinusSrcAlpha);

                StopRendering();
                GL.UniformMatrix4(_textureProgramUniforms[(int)uniformsHandle.uniformsHandleMVPTextureMatrix], false, ref _scaleBarMatrix);
                StopRendering();

                RenderActions(SolvarixRenderType.LegendText);
                // _mapMatrix is restored so the GNSS cursor follows the map transform again.
                GL.UniformMatrix4(_textureProgramUniforms[(int)uniformsHandle.uniformsHandleMVPTextureMatrix], false, ref _mapMatrix);
                StopRendering();

                RenderActions(SolvarixRenderType.GNSSCursor);
                GL.Disable(EnableCap.Blend);
                StopRendering();

                if (force)
                {
                    _onScreenShot?.Invoke(this, EventArgs.Empty);
                    return;
                }

                // RenderingStopped is checked again because it can change while the frame is being
                // drawn; in that case the frame is dropped without swapping.
                if (RenderingStopped)
                {
                    ClearScreen();
                    return;
                }

                // A failed swap is reported and the frame still finishes, so the queued actions
                // and flag resets below still run.
                try
                {
                    SwapBuffers();
                }
                catch (Exception ex)
                {
                    RaiseOnMapViewError(ex, -1);
                    _mapDiagnostics.MapDiagnostics(ex, "MapView SwapBuffers");
                }

                // Queued actions run only after a presented frame, inside the lock, and the queue
                // is drained completely.
                while (_pendingGlActions.Count > 0)
                    _pendingGlActions.Dequeue().Invoke();

                // The angle drawn this frame is kept in _lastDrawnRotation, and the one-frame flags _verticesChanged, _bindVertexAttributes and
                // aay are cleared for the next frame.
                _lastDrawnRotation = RotationAngle;
                if (_verticesChanged == true)
                    _verticesChanged = !_verticesChanged;
                if (_bindVertexAttributes == true)
                    _bindVertexAttributes = !_bindVertexAttributes;
                aay = false;
            }
        }

        private void RenderActions(SolvarixRenderType renderType)
        {
            try
            {
                // Layers with nothing to draw, or whose visibility flag is off, leave before any
                // buffer work is done.
                switch (renderType)
                {
                    case SolvarixRenderType.Tiles:
                        if (_hasNoMapProvider)
                            return;
                        break;
                    case SolvarixRenderType.SolvarixPointBitmaps:
                        if (_spriteCount == 0 || !aax)
                            return;
                        break;
                    case SolvarixRenderType.SolvarixText:
                        if (_solvarixTextCount == 0 || !abf)
                            return;
                        break;
                    case SolvarixRenderType.SolvarixGISLabels:
                        if (_gisLabelCount == 0 || !adp)
                            return;
                        break;
                    case SolvarixRenderType.TemporaryGraphicText:
                        if (_tempTextCount == 0 || !abf)
                            return;
                        break;
                    case SolvarixRenderType.SolvarixNodeText:
                        if (_nodeTextCount == 0 || !abf)
                            return;
                        break;
                }

                // aba takes the value of afy once per frame while _verticesChanged is set; aay stops later
                // passes in the same frame from taking it again.
                if (_verticesChanged)
                {
                    if (!aay)
                    {
                        aba = afy;
                        aay = true;
                    }
                }

                switch (renderType)
                {
                    case SolvarixRenderType.Tiles:
                    {
                        // The flattened tile sequence is rebuilt only when the tile count changes;
                        // a change that keeps the count keeps the old _tileElements.
                        if (_tileGraphics.Count != _tileElementsCount)
                        {
                            _tileElements = _tileGraphics.Values.SelectMany(v => v.vboGraphicElements);
                            _tileElementsCount = _tileGraphics.Count;
                        }
                        // With abp set, tiles go through DrawBufferNodes and the other tile path is skipped; the tile batch
                        // is uploaded first once for each ExchangeTileGPU request.
                        if (abp)
                        {
                            if (ExchangeTileGPU)
                            {
                                UpdateTileBatch(BitmapType.MapTile);
                                ExchangeTileGPU = false;
                            }

                            DrawBufferNodes(_tileElements);
                            break;
                        }

                        // _previousZoom holds a pending zoom level; it is drawn once before the current
                        // TileZoomLevel and then reset to -1.
                        if (_previousZoom != -1)
                        {
                            RenderAction(renderType, _tileElements, _previousZoom);
                            _previousZoom = -1;
                        }

                        RenderAction(renderType, _tileElements, TileZoomLevel);
                        break;
                    }
                    case SolvarixRenderType.RasterBackground:
                    {
                        var allItems = new List<VBOObject>();

                        foreach (VBOGraphicObject vboGraphicElement in _queuedTiles)
                        {
                            allItems.AddRange(vboGraphicElement.vboGraphicElements);
                        }

                        RenderAction(renderType, allItems, -1);
                        break;
                    }
                    case SolvarixRenderType.SolvarixPointBitmaps:
                    {
                        // Point bitmaps, focus text and GNSS cursor sequences are rebuilt every
                        // frame, unlike tiles and legend text.
                        _pointBitmapElements = _pointBitmapGraphics.Values.SelectMany(v => v.vboGraphicElements);
                        RenderAction(renderType, _pointBitmapElements, -1);
                        break;
                    }
                    case SolvarixRenderType.SolvarixStickyNotes:
                    {
                        List<VBOObject> allItems = new List<VBOObject>();
                        foreach (VBOGraphicObject vboGraphicElement in _queuedStickyNotes)
                        {
                            allItems.AddRange(vboGraphicElement.vboGraphicElements);
                        }
                        RenderAction(renderType, allItems, -1);
                        break;
                    }
                    case SolvarixRenderType.SolvarixText:
                    case SolvarixRenderType.SolvarixGISLabels:
                    case SolvarixRenderType.TemporaryGraphicText:
                    {
                        bool modified = false;
                        if (renderType == SolvarixRenderType.TemporaryGraphicText)
                        {
                            // Each text layer keeps its own stored version, so one layer changing
                            // does not mark the others modified.
                            modified = IsGraphicModified(renderType, ref _drawnTempTextVersion);
                        }
                        else if (renderType == SolvarixRenderType.SolvarixGISLabels)
                        {
                            modified = IsGraphicModified(renderType, ref _drawnGisLabelVersion);
                        }
                        else
                        {
                            modified = IsGraphicModified(renderType, ref _drawnSolvarixTextVersion);
                        }

                        DrawTextLayer(renderType, aba, modified, false);
                        break;
                    }
                    case SolvarixRenderType.SolvarixNodes:
                    case SolvarixRenderType.SolvarixNodeText:
                    {
                        if(AllowDrawNodes==false)
                            return;
                        var renderTransformation = false;
                        // A change in node count forces a re-transform; _drawnNodeCount is updated only by the
                        // node text pass, so both node passes see the same change in one frame.
                        if(_drawnNodeCount!=_nodeBuffers.Count)
                        {
                            // Going from zero nodes to some raises _bindVertexAttributes, which the frame clears
                            // after the swap.
                            if (_drawnNodeCount == 0)
                            {
                                _bindVertexAttributes = true;
                            }
                            renderTransformation = true;

                            if (renderType == SolvarixRenderType.SolvarixNodeText)
                            {
                                _drawnNodeCount = _nodeBuffers.Count;
                            }
                        }
                            
                        switch (renderType)
                        {
                            case SolvarixRenderType.SolvarixNodes:
                                DrawBufferObjectsWithoutNodes(Rendering.BitmapType.NODE_BITMAP_ID, aba, renderTransformation);
                                break;
                            case SolvarixRenderType.SolvarixNodeText:
                                DrawTextLayer(renderType, aba, renderTransformation, true);
                                break;
                        }

                        break;
                    }
                    case SolvarixRenderType.LegendText:
                    {
                        // Legend text is flattened only once; later changes to _legendTextGraphics are not picked
                        // up while _legendTextElements is set.
                        if (_legendTextElements == null)
                        {
                            _legendTextElements =
                                _legendTextGraphics.Values.SelectMany(v => v.vboGraphicElements);
                        }

                        RenderAction(renderType, _legendTextElements, -1);
                        break;
                    }
                    case SolvarixRenderType.FocusGraphicText:
                    {
                        _focusTextElements =
                            GetSolvarixGraphicElementList(renderType, false).Values.SelectMany(
                                v => v.vboGraphicElements);
                        RenderAction(renderType, _focusTextElements, -1);
                        break;
                    }
                    case SolvarixRenderType.GNSSCursor:
                    {
                        _gnssCursorElements = _gnssCursors.Values.SelectMany(v => v.VboGraphicObject.vboGraphicElements);
                        RenderAction(renderType, _gnssCursorElements, -1);
                        break;
                    }
                }
            }
            catch (Exception myEx)
            {
                // A failing layer is reported and skipped, so the rest of the frame is still
                // drawn.
                RaiseOnMapViewError(myEx, -1);
                _mapDiagnostics.MapDiagnostics(myEx, "RenderAction11, DrawTextures");
            }
        }


        #region private helper methods

        /// <summary>
        /// Returns true when the version of the layer differs from the stored one, and stores the
        /// new version. A first change away from 0 also raises _bindVertexAttributes.
        /// </summary>
        bool IsGraphicModified(SolvarixRenderType type, ref int currentVersion)
        {
            var bModified = false;
            // GetBuffersIndex is called a second time when storing, so the stored value is whatever ba returns
            // then.
            if (currentVersion != GetBuffersIndex(type, false))
            {
                bModified = true;
                if (currentVersion == 0)
                    _bindVertexAttributes = true;
                currentVersion = GetBuffersIndex(type, false);
            }

            return bModified;
        }

        /// <summary>
        /// Method that gets the information related to the renderType and returns an index
        /// </summary>
        private int GetBuffersIndex(SolvarixRenderType renderType, bool increment = false)
        {
            int currentVersionIndex = -1;
            switch (renderType)
            {
                case SolvarixRenderType.SolvarixGraphic:
                    if (increment)
                        _graphicVersion++;
                    currentVersionIndex = _graphicVersion;
                    break;
                case SolvarixRenderType.TemporaryGraphic:
                    if (increment)
                        _temporaryGraphicVersion++;
                    currentVersionIndex = _temporaryGraphicVersion;
                    break;
                case SolvarixRenderType.PointWithGraphic:
                    if (increment)
                        _pointGraphicVersion++;
                    currentVersionIndex = _pointGraphicVersion;
                    break;
                case SolvarixRenderType.ConstructionGraphic:
                    if (increment)
                        _constructionGraphicVersion++;
                    currentVersionIndex = _constructionGraphicVersion;
                    break;
                case SolvarixRenderType.FocusGraphic:
                    if (increment)
                        _focusGraphicVersion++;
                    currentVersionIndex = _focusGraphicVersion;
                    break;
                case SolvarixRenderType.SolvarixText:
                    if (increment)
                        _solvarixTextVersion++;
                    currentVersionIndex = _solvarixTextVersion;
                    break;
                case SolvarixRenderType.SolvarixGISLabels:
                    if (increment)
                        _gisLabelVersion++;
                    currentVersionIndex = _gisLabelVersion;
                    break;
                case SolvarixRenderType.TemporaryGraphicText:
                    if (increment)
                        _tempTextVersion++;
                    currentVersionIndex = _tempTextVersion;
                    break;
                default:
                    break;
            }

            return currentVersionIndex;
        }

        /// <summary>
        /// The listed bitmap kinds share one group of arrays (_spriteVertices, _spriteTexCoords, _spriteIndices) and high-accuracy sets
        /// use their own. Any other kind gets null for all three, so callers must check.
        /// </summary>
        private void GettingMappedBufferInformation(Rendering.BitmapType bitmaptype, out float[] newFloat,
            out float[] newUFloat, out uint[] newUInt)
        {
            switch (bitmaptype)
            {
                case Rendering.BitmapType.IMAGE:
                case Rendering.BitmapType.ARROW:
                case Rendering.BitmapType.MAP_SCALE:
                case Rendering.BitmapType.NODE_BITMAP_ID:
                case Rendering.BitmapType.COMPASS_FILL:
                case Rendering.BitmapType.COMPASS_OUTLINE:
                case Rendering.BitmapType.COMPASS_FILL_BLACK:
                case Rendering.BitmapType.COMPASS_OUTLINE_BLACK:
                {
                    newFloat = _spriteVertices;
                    newUFloat = _spriteTexCoords;
                    newUInt = _spriteIndices;
                    break;
                }
                case Rendering.BitmapType.TMX_HIGH_ACCURACY_SETS:
                {
                    newFloat = _screenTileVertices;
                    newUFloat = _screenTileTexCoords;
                    newUInt = _screenTileIndices;
                    break;
                }
                default:
                {
                    newFloat = null;
                    newUFloat = null;
                    newUInt = null;
                    break;
                }
            }
        }

        /// <summary>
        /// Element index buffers for one bitmap kind: one without an ID, and the background,
        /// outline and mask variants, in that order of slots 0, 1, 2. Unlisted kinds get 0 for all
        /// four.
        /// </summary>
        private void GetIndicesPartioningIDMapped(Rendering.BitmapType bitmapType, out uint indicesBufferWithoutID,
            out uint indicesBufferWithBackgroundID, out uint indicesBufferWithOutlineID, out uint indicesBufferWithMaskId)
        {
            switch (bitmapType)
            {
                case Rendering.BitmapType.IMAGE:
                case Rendering.BitmapType.ARROW:
                case Rendering.BitmapType.MAP_SCALE:
                case Rendering.BitmapType.NODE_BITMAP_ID:
                case Rendering.BitmapType.COMPASS_FILL:
                case Rendering.BitmapType.COMPASS_OUTLINE:
                case Rendering.BitmapType.COMPASS_FILL_BLACK:
                case Rendering.BitmapType.COMPASS_OUTLINE_BLACK:
                {
                    indicesBufferWithoutID = _spriteIndexBuffer[0];
                    indicesBufferWithBackgroundID = _spriteVariantIndexBuffers[0];
                    indicesBufferWithOutlineID = _spriteVariantIndexBuffers[1];
                    indicesBufferWithMaskId = _spriteVariantIndexBuffers[2];
                    break;
                }
                case Rendering.BitmapType.TMX_HIGH_ACCURACY_SETS:
                {
                    indicesBufferWithoutID = afr[0];
                    indicesBufferWithBackgroundID = afq[0];
                    indicesBufferWithOutlineID = afq[1];
                    indicesBufferWithMaskId = afq[2];
                    break;
                }
                default:
                {
                    indicesBufferWithoutID = 0;
                    indicesBufferWithBackgroundID = 0;
                    indicesBufferWithOutlineID = 0;
                    indicesBufferWithMaskId = 0;
                    break;
                }
            }
        }

        #endregion

        #endregion
    }
}
