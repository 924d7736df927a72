using System;
using System.Collections.Generic;
using OpenTK.Graphics.ES30;
using OpenTK.Platform.Android;
using Brimeto.Solvarix.MapView.Droid.Interface;

namespace Brimeto.Solvarix.MapView.Droid
{
    public partial class MapView : AndroidGameView, IMapView
    {
        /// <summary>
        /// The buffer objects of a layer by their SolvarixID: nodes in _nodeBuffers, the texts in _textBuffers.
        /// Other layers keep no buffer objects.
        /// </summary>
        private Dictionary<string, VBOBufferObject> GetVBOList(SolvarixRenderType layer)
        {
            switch (layer)
            {
                case SolvarixRenderType.SolvarixNodes:
                    return _nodeBuffers;
                case SolvarixRenderType.SolvarixNodeText:
                case SolvarixRenderType.SolvarixText:
                case SolvarixRenderType.TemporaryGraphicText:
                case SolvarixRenderType.FocusGraphicTextItems:
                    return _textBuffers;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Adds a legend graphic (copyright, scale bar, compass) under its key, replacing one of
        /// the same key.
        /// </summary>
        private void AddLegendElement(SolvarixRenderType type, VBOGraphicObject legendObject, string key)
        {
            if (legendObject == null)
                return;
            var legendObjects = GetSolvarixGraphicElementList(type, false);
            lock (legendObjects)
            {
                legendObjects[key] = legendObject;
            }
            Render = true;
        }

        /// <summary>
        /// Releases the scale bar rectangles and line before the scale bar is built again.
        /// </summary>
        private void StartLegend()
        {
            var legendObjects = GetSolvarixGraphicElementList(SolvarixRenderType.LegendMapScale, false);
            lock (legendObjects)
            {
                foreach (string key in new[] { "LegendRects", "LegendLineStrip" })
                {
                    if (legendObjects.TryGetValue(key, out VBOGraphicObject legendObject))
                    {
                        ReleaseVBOGraphicElementObject(legendObject, true, false);
                        legendObjects.Remove(key);
                    }
                }
            }
        }

        // A layer is asked for again by GenerateSolvarixGraphics once it is empty, so these
        // redraws release the layer and leave the rest to the next frame.

        private void RedrawFocusGraphic()
        {
            SolvarixModeFlip(SolvarixRenderType.FocusGraphic);
            SolvarixModeFlip(SolvarixRenderType.FocusGraphicText);
        }

        private void RedrawConstructionGraphic()
        {
            SolvarixModeFlip(SolvarixRenderType.ConstructionGraphic);
        }

        private void RedrawStoredStakedPoints()
        {
            SolvarixModeFlip(SolvarixRenderType.StoredStakedPoints);
        }

        private void RedrawNodeMarker()
        {
            SolvarixModeFlip(SolvarixRenderType.TemporaryNodeMarker);
        }

        private void RedrawStakeFixedGraphics()
        {
            SolvarixModeFlip(SolvarixRenderType.StakeFixedGraphics);
        }

        private void RedrawAllGraphicOverlay()
        {
            RedrawFocusGraphic();
            RedrawConstructionGraphic();
            RedrawStoredStakedPoints();
            RedrawNodeMarker();
            RedrawStakeFixedGraphics();
        }

        /// <summary>
        /// The shared line batch of a layer: positions, colours and indices. Only the graphic
        /// layers drawn in batches (SolvarixGraphic, PointWithGraphic) have one.
        /// </summary>
        private void GetVertex(SolvarixRenderType renderType, out float[] vertices, out float[] colors, out uint[] indices)
        {
            switch (renderType)
            {
                case SolvarixRenderType.SolvarixGraphic:
                    vertices = _graphicLineVertices;
                    colors = _graphicLineColors;
                    indices = _graphicLineIndices;
                    break;
                case SolvarixRenderType.PointWithGraphic:
                    vertices = _pointGraphicLineVertices;
                    colors = _pointGraphicLineColors;
                    indices = _pointGraphicLineIndices;
                    break;
                default:
                    vertices = null;
                    colors = null;
                    indices = null;
                    break;
            }
        }

        /// <summary>
        /// The graphic of a layer made for the given graphic index (SolvarixID "G" + index), or
        /// null when the layer holds none.
        /// </summary>
        private VBOGraphicObject FindVBOGraphicObject(SolvarixRenderType layer, int currentIndex)
        {
            var graphics = GetSolvarixGraphicElementList(layer, false);
            if (currentIndex < 0)
                return null;
            lock (graphics)
            {
                graphics.TryGetValue(GetGflag(true) + currentIndex, out VBOGraphicObject graphic);
                return graphic;
            }
        }

        private void InitializeTileBuffers()
        {
            _tileCount = 0;
            _tileIndexCount = 0;
            _tileAlpha = 1f;
            _tileVertices = new float[1200];
            _tileUvs = new float[1200];
            _tileIndices = new uint[600];
            _tilesChanged = false;
        }

        private void InitializeLineBuffers()
        {
            _lineVertexCount = 0;
            _lineIndexCount = 0;
            _lineVertices = new float[1200];
            _lineColors = new float[1200];
            _lineIndices = new uint[600];
            _linesChanged = false;
        }

        /// <summary>Clears the colour and depth buffers to the map background.</summary>
        private void ClearScreen()
        {
            var clearColor = ColorHelper.GetColor(_context, Resource.Color.BrimetoGrayLight);
            GL.ClearColor(clearColor.R / 255f, clearColor.G / 255f, clearColor.B / 255f, clearColor.A / 255f);
            CheckMapGLError();
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
            CheckMapGLError();
        }

        private void ReleasePointBuffers()
        {
            ReleaseBufferNames(ref pointLocationBuffers);
            ReleaseBufferNames(ref pointClusterBuffers);
        }

        private void ReleaseLineBuffers()
        {
            ReleaseBufferNames(ref lineBuffers);
            if (lineVertexArrays != null && lineVertexArrays.Length > 0)
            {
                GL.BindVertexArray(0);
                CheckMapGLError();
                GL.DeleteVertexArrays(lineVertexArrays.Length, lineVertexArrays);
                CheckMapGLError();
                lineVertexArrays = null;
            }
        }

        private void ReleaseBoundsBuffers()
        {
            ReleaseBufferNames(ref boundsBuffers);
        }

        private void ReleaseBufferNames(ref uint[] buffers)
        {
            if (buffers == null || buffers.Length == 0)
                return;
            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
            CheckMapGLError();
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
            CheckMapGLError();
            GL.DeleteBuffers(buffers.Length, buffers);
            CheckMapGLError();
            buffers = null;
        }

        /// <summary>
        /// The change of camera height a pinch scale factor asks for: spreading the fingers
        /// (factor above 1) brings the camera down by that factor.
        /// </summary>
        private float GetScaleStep(float scale)
        {
            if (scale == 0f)
                return 0f;
            return ElevProjection / scale - ElevProjection;
        }

        /// <summary>
        /// One frame of a smooth zoom: the scale moves a part (maxStep) of the way to the target,
        /// at least a small part (minStep) of the current scale; outOfRange tells that the target
        /// is reached or passed.
        /// </summary>
        private double ClampScale(float target, float current, out bool outOfRange, float minStep, float maxStep)
        {
            double difference = target - current;
            double step = difference * maxStep;
            double minimum = Math.Abs(current) * minStep;
            if (Math.Abs(step) < minimum)
                step = Math.Sign(difference) * minimum;

            double next = current + step;
            outOfRange = Math.Abs(difference) <= minimum || (difference > 0 ? next >= target : next <= target);
            return next;
        }

        /// <summary>
        /// The shared batch a textured bitmap type is written into. Map tiles are batched in the
        /// screen tile slots (_screenTileVertices, _screenTileTexCoords, _screenTileIndices); the other types have no batch here.
        /// </summary>
        private void GetTexturedRenderArrays(Rendering.BitmapType bitmapType, out float[] vertices, out float[] texCoords, out uint[] indices)
        {
            if (bitmapType == Rendering.BitmapType.MapTile)
            {
                vertices = _screenTileVertices;
                texCoords = _screenTileTexCoords;
                indices = _screenTileIndices;
                return;
            }
            vertices = null;
            texCoords = null;
            indices = null;
        }

        /// <summary>
        /// True when a raster layer's texture set no longer has the size its count asks for (the
        /// count capped at maxCount).
        /// </summary>
        private bool RasterCountChanged(List<int> rastercountList, int maxCount)
        {
            for (int i = 0; i < rastercountList.Count && i < _rasterTextureSets.Count; i++)
            {
                int wanted = rastercountList[i] > maxCount ? maxCount : rastercountList[i];
                if (_rasterTextureSets[i].Length != wanted)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The longest round distance in metres (a scale bar step, 5, 2.5 or 1, times a power of
        /// ten) whose bar fits in the given number of pixels.
        /// </summary>
        private double SelectLimit(int maxPixels)
        {
            double maxMeters = maxPixels / PixelsPerMeter;
            double magnitude = Math.Pow(10d, Math.Floor(Math.Log10(maxMeters)));
            foreach (double step in _scaleBarSteps)
            {
                if (step * magnitude <= maxMeters)
                    return step * magnitude;
            }
            return magnitude;
        }
    }
}
