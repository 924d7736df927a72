using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OpenTK.Graphics;
using OpenTK.Graphics.ES30;
using OpenTK.Platform.Android;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Interface;
using AndroidColor = Android.Graphics.Color;
using BitmapType = Brimeto.Solvarix.MapView.Rendering.BitmapType;

namespace Brimeto.Solvarix.MapView.Droid
{
    /// <summary>
    /// Buffer lookups, text slots, point and tile helpers of the map view, written from their
    /// callers.
    /// </summary>
    public partial class MapView : AndroidGameView, IMapView
    {
        // Text layers in the order their vertex array objects (_textVaos) and buffers (_textAndStreamBuffers, five for
        // each layer) are made; the textured streams follow with three buffers each.
        private static readonly SolvarixRenderType[] TextLayers =
        {
            SolvarixRenderType.SolvarixText, SolvarixRenderType.SolvarixGISLabels,
            SolvarixRenderType.TemporaryGraphicText, SolvarixRenderType.SolvarixNodeText
        };

        private readonly HashSet<string> _downloadList = new HashSet<string>();

        private MapImageCache _mapCache;

        private MapImageCache MapCache => _mapCache ?? (_mapCache = new MapImageCache(CurrentLayer));

        #region GL names

        /// <summary>
        /// First sizing of the view: the vertex, colour and text arrays the layers are written
        /// into and the GL buffer names they are uploaded through.
        /// </summary>
        private void InitializeBuffers()
        {
            InitializeGraphicArrays();
            InitializeFrameBuffer();
        }

        /// <summary>Vertex array objects of the textured streams: point bitmaps, sprites, tiles.</summary>
        private void InitializeFrameBuffer2()
        {
            _streamVaos = new uint[3];
            GL.GenVertexArrays(_streamVaos.Length, _streamVaos);
            CheckMapGLError();
        }

        /// <summary>Index buffers of the sprite batch: without ID (_spriteIndexBuffer) and background, outline, mask (_spriteVariantIndexBuffers).</summary>
        private void GenerateRenderBuffer()
        {
            _spriteVariantIndexBuffers = new uint[3];
            GL.GenBuffers(_spriteVariantIndexBuffers.Length, _spriteVariantIndexBuffers);
            CheckMapGLError();
            _spriteIndexBuffer = new uint[1];
            GL.GenBuffers(_spriteIndexBuffer.Length, _spriteIndexBuffer);
            CheckMapGLError();
        }

        /// <summary>Line batches of SolvarixGraphic and PointWithGraphic: one vertex array and three buffers each.</summary>
        private void GenerateFrameBuffer()
        {
            _graphicLineVaos = new uint[2];
            GL.GenVertexArrays(_graphicLineVaos.Length, _graphicLineVaos);
            CheckMapGLError();
            _graphicLineBuffers = new uint[6];
            GL.GenBuffers(_graphicLineBuffers.Length, _graphicLineBuffers);
            CheckMapGLError();
        }

        /// <summary>Text layers (five buffers each) and textured streams (three buffers each).</summary>
        private void GenerateFrameBufferTexture()
        {
            _textVaos = new uint[TextLayers.Length];
            GL.GenVertexArrays(_textVaos.Length, _textVaos);
            CheckMapGLError();
            _textAndStreamBuffers = new uint[TextLayers.Length * 5 + 3 * 3];
            GL.GenBuffers(_textAndStreamBuffers.Length, _textAndStreamBuffers);
            CheckMapGLError();
        }

        private void GetLineBuffers(SolvarixRenderType renderType, out uint vertexArrayId, out uint vertexBufferId, out uint colorBufferId, out uint indexBufferId)
        {
            int slot = renderType == SolvarixRenderType.SolvarixGraphic ? 0 : renderType == SolvarixRenderType.PointWithGraphic ? 1 : -1;
            if (slot < 0 || _graphicLineVaos == null || _graphicLineBuffers == null)
            {
                vertexArrayId = vertexBufferId = colorBufferId = indexBufferId = 0;
                return;
            }
            vertexArrayId = _graphicLineVaos[slot];
            vertexBufferId = _graphicLineBuffers[slot * 3];
            colorBufferId = _graphicLineBuffers[slot * 3 + 1];
            indexBufferId = _graphicLineBuffers[slot * 3 + 2];
        }

        private void GetExtendedBuffers(SolvarixRenderType type, out uint vao, out uint verticesId, out uint texturesId, out uint extra1Id, out uint extra2Id, out uint indicesId)
        {
            int slot = Array.IndexOf(TextLayers, type);
            if (slot < 0 || _textVaos == null || _textAndStreamBuffers == null)
            {
                vao = verticesId = texturesId = extra1Id = extra2Id = indicesId = 0;
                return;
            }
            vao = _textVaos[slot];
            verticesId = _textAndStreamBuffers[slot * 5];
            texturesId = _textAndStreamBuffers[slot * 5 + 1];
            extra1Id = _textAndStreamBuffers[slot * 5 + 2];
            extra2Id = _textAndStreamBuffers[slot * 5 + 3];
            indicesId = _textAndStreamBuffers[slot * 5 + 4];
        }

        private void GetStreamBuffers(int stream, out uint vao, out uint verticesId, out uint texturesId, out uint indicesId)
        {
            if (stream < 0 || _streamVaos == null || _textAndStreamBuffers == null)
            {
                vao = verticesId = texturesId = indicesId = 0;
                return;
            }
            int first = TextLayers.Length * 5 + stream * 3;
            vao = _streamVaos[stream];
            verticesId = _textAndStreamBuffers[first];
            texturesId = _textAndStreamBuffers[first + 1];
            indicesId = _textAndStreamBuffers[first + 2];
        }

        /// <summary>Point bitmaps and snap points stream from the sprite batch.</summary>
        private void StreamVertices(SolvarixRenderType type, out float[] vertices, out float[] texCoords, out uint[] indices)
        {
            GettingMappedBufferInformation(type == SolvarixRenderType.SolvarixPointBitmaps || type == SolvarixRenderType.SolvarixSmallSummarySnapPoints
                ? BitmapType.NODE_BITMAP_ID : BitmapType.Undefined, out vertices, out texCoords, out indices);
        }

        private void GetOtherBuffers(SolvarixRenderType type, out uint vao, out uint verticesId, out uint texturesId, out uint indicesId)
        {
            GetStreamBuffers(0, out vao, out verticesId, out texturesId, out indicesId);
        }

        /// <summary>Map tiles stream from the screen tile slots, the other kinds from their sprite batch.</summary>
        private void StreamVertices1(BitmapType type, out float[] vertices, out float[] texCoords, out uint[] indices)
        {
            if (type == BitmapType.MapTile)
                GetTexturedRenderArrays(type, out vertices, out texCoords, out indices);
            else
                GettingMappedBufferInformation(type, out vertices, out texCoords, out indices);
        }

        private void GetOtherBuffers1(BitmapType type, out uint vao, out uint verticesId, out uint texturesId, out uint indicesId)
        {
            GetStreamBuffers(type == BitmapType.TMX_HIGH_ACCURACY_SETS || type == BitmapType.MapTile ? 2 : 1, out vao, out verticesId, out texturesId, out indicesId);
        }

        #endregion

        #region Text slots

        /// <summary>
        /// The five arrays of a text layer: positions (12 a character), font atlas coordinates (8),
        /// colours (12), anchors (12) and indices (6). Other layers get nulls.
        /// </summary>
        private void GetTextBuffer(SolvarixRenderType type, out float[] buffer, out float[] elements, out float[] colors, out float[] anchors, out uint[] indices)
        {
            switch (type)
            {
                case SolvarixRenderType.SolvarixText:
                    buffer = _solvarixTextPositions; elements = _solvarixTextAtlasCoords; colors = _solvarixTextColors; anchors = _solvarixTextAnchors; indices = _solvarixTextIndices;
                    break;
                case SolvarixRenderType.SolvarixGISLabels:
                    buffer = _gisLabelPositions; elements = _gisLabelAtlasCoords; colors = _gisLabelColors; anchors = _gisLabelAnchors; indices = _gisLabelIndices;
                    break;
                case SolvarixRenderType.TemporaryGraphicText:
                    buffer = _tempTextPositions; elements = _tempTextAtlasCoords; colors = _tempTextColors; anchors = _tempTextAnchors; indices = _tempTextIndices;
                    break;
                case SolvarixRenderType.SolvarixNodeText:
                    buffer = abk; elements = abl; colors = abm; anchors = abn; indices = abo;
                    break;
                default:
                    buffer = elements = colors = anchors = null;
                    indices = null;
                    break;
            }
        }

        private void StreamExtendedVertices(SolvarixRenderType type, out float[] vertices, out float[] texCoords, out float[] extra1, out float[] extra2, out uint[] indices)
        {
            GetTextBuffer(type, out vertices, out texCoords, out extra1, out extra2, out indices);
        }

        /// <summary>
        /// The next free character slot of a text layer, or -1 when the layer is full. With
        /// increment the slot just written is counted first.
        /// </summary>
        private int GetTextList(SolvarixRenderType type, bool increment)
        {
            GetTextBuffer(type, out var buffer, out _, out _, out _, out _);
            if (buffer == null)
                return -1;

            int count;
            switch (type)
            {
                case SolvarixRenderType.SolvarixText: count = increment ? ++_solvarixTextCount : _solvarixTextCount; break;
                case SolvarixRenderType.SolvarixGISLabels: count = increment ? ++_gisLabelCount : _gisLabelCount; break;
                case SolvarixRenderType.TemporaryGraphicText: count = increment ? ++_tempTextCount : _tempTextCount; break;
                case SolvarixRenderType.SolvarixNodeText: count = increment ? ++_nodeTextCount : _nodeTextCount; break;
                default: return -1;
            }

            return count < buffer.Length / 12 ? count : -1;
        }

        /// <summary>
        /// Draws the characters of a text layer from its buffers with the font atlas; the buffers
        /// are uploaded again first when the layer changed.
        /// </summary>
        private void DrawTextLayer(SolvarixRenderType type, float distmult, bool modified, bool nodeText)
        {
            if (modified)
                DrawSubmitExtendedVertices(type);

            GetExtendedBuffers(type, out var vao, out _, out _, out _, out _, out var indicesId);
            int count = GetTextList(type, false);
            if (vao == 0 || count <= 0 || _nodeTextures == null || !_nodeTextures.TryGetValue(BitmapType.FontAtlas, out var fontTexture))
                return;

            GL.Uniform1(_textureProgramUniforms[(int)uniformsHandle.uniformUseRotations], nodeText ? 1 : 0);
            GL.Uniform1(_textureProgramUniforms[(int)uniformsHandle.uniformAlphaModulateCoeff], 1f);
            GL.BindTexture(TextureTarget.Texture2D, fontTexture);
            CheckMapGLError();
            GL.BindVertexArray(vao);
            CheckMapGLError();
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, indicesId);
            GL.DrawElements(BeginMode.Triangles, count * 6, DrawElementsType.UnsignedInt, IntPtr.Zero);
            CheckMapGLError();
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
            GL.BindVertexArray(0);
            GL.BindTexture(TextureTarget.Texture2D, 0);
            CheckMapGLError();
        }

        /// <summary>A text as a 2DText element of the graphic, sized by the text paint.</summary>
        private void Load2DStringPoint(ref VBOGraphicObject vboGraphicText, PlaneCoordinate point, string text, AndroidColor color, int fontSize, DrawingTextStyles style, bool graphicElement)
        {
            if (string.IsNullOrEmpty(text))
                return;
            SetupTextPaint(text, ref fontSize, false, out int width, out int height);
            StoreText(ref vboGraphicText, -1, text, (float)point.easting, (float)point.northing, width, height, color, fontSize, style, style == DrawingTextStyles.Borders, false);
        }

        private void BuildText(ref VBOGraphicObject vboText, int orderIndex, string text, int x, int y, int width, int height, AndroidColor color, int fontSize,
            DrawingTextStyles style, bool isShadow, bool isCopyright = false, double textScale = 1d)
        {
            if (string.IsNullOrEmpty(text))
                return;
            StoreText(ref vboText, orderIndex, text, x, y, width, height, color, fontSize, style, style == DrawingTextStyles.Borders, isShadow, textScale);
        }

        #endregion

        #region Sprites and points

        /// <summary>Counted sprites of a bitmap batch (_spriteCount for the sprite group, _screenTileCount for tiles); -1 when the batch is full.</summary>
        private int GetNodeCount(BitmapType type, bool increment)
        {
            GettingMappedBufferInformation(type, out var vertices, out _, out _);
            if (type == BitmapType.MapTile)
                GetTexturedRenderArrays(type, out vertices, out _, out _);
            if (vertices == null)
                return -1;

            int count;
            if (type == BitmapType.TMX_HIGH_ACCURACY_SETS || type == BitmapType.MapTile)
                count = increment ? ++_screenTileCount : _screenTileCount;
            else
                count = increment ? ++_spriteCount : _spriteCount;

            return count < vertices.Length / 12 ? count : -1;
        }

        /// <summary>The cell of a node symbol in the 3 by 3 node atlas (NeedExtract .. SG); other bitmaps start at 0, 0.</summary>
        private void GetBitmapOffsets(BitmapType type, out float xOffset, out float yOffset)
        {
            int cell = type - BitmapType.NeedExtract;
            if (cell < 0 || cell > 8)
            {
                xOffset = 0;
                yOffset = 0;
                return;
            }
            xOffset = cell % 3 / 3f;
            yOffset = cell / 3 / 3f;
        }

        /// <summary>A point drawn as a cross of two lines, arms of pointSize pixels, on a layer's batch.</summary>
        private void DrawGraphicPoint(SolvarixRenderType layer, PlaneCoordinate point, float[] color, int pointSize, bool usePointStyle)
        {
            var lineColor = new Color4(color[0], color[1], color[2], color[3]);
            double arm = ConvertPixelToPlanarOffset(pointSize);
            DrawLineOpenTK(layer, point.easting, point.northing - arm, point.level, point.easting, point.northing + arm, point.level, usePointStyle ? 2f : 1f, lineColor);
            DrawLineOpenTK(layer, point.easting - arm, point.northing, point.level, point.easting + arm, point.northing, point.level, usePointStyle ? 2f : 1f, lineColor);
        }

        private void DrawGraphicPoint(SolvarixRenderType layer, ref VBOGraphicObject vboPoint, PlaneCoordinate point, AndroidColor color, int pointSize, bool usePointStyle)
        {
            double arm = ConvertPixelToPlanarOffset(pointSize);
            DrawLineOpenTK_Old(ref vboPoint, point.easting, point.northing - arm, point.level, point.easting, point.northing + arm, point.level, usePointStyle ? 2f : 1f, color);
            DrawLineOpenTK_Old(ref vboPoint, point.easting - arm, point.northing, point.level, point.easting + arm, point.northing, point.level, usePointStyle ? 2f : 1f, color);
        }

        /// <summary>A point drawn as a circle of the given planar radius.</summary>
        private void CreatePoint(SolvarixRenderType layer, ref VBOGraphicObject vboPoint, double easting, double northing, AndroidColor color, float radius, bool filled)
        {
            DrawEllipseOpenTK(layer, ref vboPoint, new PlaneCoordinate(easting, northing, 0), radius, radius, color, 1f, filled);
        }

        /// <summary>A point marked by a short horizontal line of the outer width drawn with the inner line width.</summary>
        private bool DrawPointLine(PlaneCoordinate point, SolvarixRenderType layer, string objectname, Color4 color, float linewidthIn, float linewidthOut, bool isFocus, bool isBorder)
        {
            if (point == null || !point.IsValid())
                return false;
            double half = ConvertPixelToPlanarOffset(linewidthOut / 2);
            DrawLineOpenTK(isFocus ? SolvarixRenderType.FocusGraphic : layer, point.easting - half, point.northing, point.level, point.easting + half, point.northing, point.level, linewidthIn, color);
            return true;
        }

        /// <summary>
        /// Uploads the elements of one graphic into their own vertex arrays and buffers; false when
        /// the graphic holds nothing to upload.
        /// </summary>
        private bool GenerateSolvarixGraphicsObject(VBOGraphicObject graphicObject, bool withTexture, bool newInsert)
        {
            if (GraphicsContext == null || graphicObject == null)
                return false;

            bool uploaded = false;
            foreach (var item in graphicObject.vboGraphicElements)
            {
                if (item.verticesArray == null || item.indicesArray == null)
                    continue;
                if (!newInsert && item.vaoID > 0)
                    continue;

                GL.GenVertexArrays(1, out item.vaoID);
                GL.BindVertexArray(item.vaoID);
                GL.GenBuffers(1, out item.VertexId);
                GL.BindBuffer(BufferTarget.ArrayBuffer, item.VertexId);
                GL.BufferData(BufferTarget.ArrayBuffer, (IntPtr)(item.verticesArray.Length * 4), item.verticesArray, BufferUsage.DynamicDraw);
                GL.GenBuffers(1, out item.IndicsId);
                GL.BindBuffer(BufferTarget.ElementArrayBuffer, item.IndicsId);
                GL.BufferData(BufferTarget.ElementArrayBuffer, (IntPtr)(item.IndicsLength * 4), item.indicesArray, BufferUsage.StaticDraw);
                if (withTexture && item.texturesArray != null)
                {
                    GL.GenBuffers(1, out item.TextureCoordId);
                    GL.BindBuffer(BufferTarget.ArrayBuffer, item.TextureCoordId);
                    GL.BufferData(BufferTarget.ArrayBuffer, (IntPtr)(item.texturesArray.Length * 2), item.texturesArray, BufferUsage.StaticDraw);
                }
                GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
                GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
                GL.BindVertexArray(0);
                CheckMapGLError();
                uploaded = true;
            }
            return uploaded;
        }

        /// <summary>
        /// The outline of a textured object drawn before its texture: its own quad, in the layer's
        /// colour mode, lifted by indexAdjust so connected outlines do not overlap.
        /// </summary>
        private void DrawVBOBounding(SolvarixRenderType type, VBOObject vbo, int indexAdjust)
        {
            if (vbo.vaoID <= 0 || vbo.IndicsId <= 0)
                return;
            GL.Uniform1(_textureProgramUniforms[(int)uniformsHandle.uniformUsecolor], 1f);
            GL.Uniform1(_textureProgramUniforms[(int)uniformsHandle.uniformAlphaModulateCoeff], 1f / indexAdjust);
            GL.BindVertexArray(vbo.vaoID);
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, vbo.IndicsId);
            GL.DrawElements(BeginMode.LineLoop, vbo.IndicsLength, DrawElementsType.UnsignedInt, IntPtr.Zero);
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
            GL.BindVertexArray(0);
            GL.Uniform1(_textureProgramUniforms[(int)uniformsHandle.uniformUsecolor], 0f);
            CheckMapGLError();
        }

        /// <summary>Node buffers: positions, colours, picking ids, normals and indices.</summary>
        private void GetGraphicObjectModifier(SolvarixRenderType type, out float[] vertices, out float[] colors, out float[] picking, out float[] normals, out uint[] indices)
        {
            if (type == SolvarixRenderType.SolvarixNodes)
            {
                vertices = abk; colors = abl; picking = abm; normals = abn; indices = abo;
                return;
            }
            vertices = colors = picking = normals = null;
            indices = null;
        }

        private void DeleteSolvarixGraphic(SolvarixRenderType type, VBOBufferObject bufferObject)
        {
            if (bufferObject != null)
                DeleteSpecificElement(type, bufferObject);
        }

        /// <summary>Releases a point bitmap graphic and drops it from its list.</summary>
        private void DeleteSolvarixGraphic(SolvarixRenderType type, string solvarixId, bool hasDepth)
        {
            var graphics = GetSolvarixGraphicElementList(type, false);
            if (graphics == null)
                return;
            lock (graphics)
            {
                if (graphics.TryGetValue(solvarixId, out var graphic))
                {
                    ReleaseVBOGraphicElementObject(graphic, true, hasDepth);
                    graphics.Remove(solvarixId);
                }
            }
            Render = true;
        }

        #endregion

        #region Camera

        /// <summary>The camera looks straight down from its height onto the map plane.</summary>
        private void CalculateScaleProjection()
        {
            _target.Z = 0f;
        }

        /// <summary>Moves the camera onto the stakeout position, halfway per call with the low pass.</summary>
        private void OrientateToNextForStakeout(PlaneCoordinate position, bool withLowPass)
        {
            if (position == null || !position.IsValid())
                return;
            lock (CameraLock)
            {
                float factor = withLowPass ? 0.5f : 1f;
                LonProjection += (float)(position.easting - LonProjection) * factor;
                LatProjection += (float)(position.northing - LatProjection) * factor;
            }
            Render = true;
        }

        #endregion

        #region Tiles

        /// <summary>Tile loader thread: drains the tile queue, then lets the next tile start a new thread.</summary>
        private void ProcessTileQueue()
        {
            try
            {
                queueProcessorEntryPoint().Wait();
            }
            finally
            {
                _tileLoaderThread = null;
            }
        }

        private bool IsMapPadDownloadListContains(string key)
        {
            lock (_downloadList)
            {
                return _downloadList.Contains(key);
            }
        }

        /// <summary>
        /// Fetches one tile of the current layer (map pack, cache or download) and queues its
        /// texture for the GL thread.
        /// </summary>
        private async Task downloadDescriptor(Descriptor descriptor)
        {
            var provider = CurrentLayer;
            if (provider == null || Brimeto.Solvarix.MapView.Core.Global.TileManager == null)
                return;

            string key = descriptor.ToString();
            lock (_downloadList)
            {
                _downloadList.Add(key);
            }

            try
            {
                var image = await Brimeto.Solvarix.MapView.Core.Global.TileManager.LoadBitmap(provider, descriptor) as AndroidImage;
                if (image?.Bmp == null)
                    return;

                var corners = GetPlaneCorners(descriptor.BBoxUser);
                lock (_frameLock)
                {
                    _pendingGlActions.Enqueue(() => AddTileTexture(image.Bmp, corners, descriptor));
                }
                Render = true;
            }
            finally
            {
                lock (_downloadList)
                {
                    _downloadList.Remove(key);
                }
            }
        }

        /// <summary>The tile batch is uploaded again after tiles were added to it.</summary>
        private void UpdateTileBatch(BitmapType type)
        {
            DrawSubmitVertices(type);
        }

        #endregion
    }
}
