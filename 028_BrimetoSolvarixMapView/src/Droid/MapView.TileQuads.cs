using System;
using Brimeto.Solvarix.MapView.Rendering;
using OpenTK.Graphics.ES30;
using OpenTK.Platform.Android;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Interface;

namespace Brimeto.Solvarix.MapView.Droid
{
    public partial class MapView : AndroidGameView, IMapView
    {
        /// <summary>
        /// Builds a textured quad from four corners in its own vertex, index and texture-coordinate
        /// buffers and queues it in _queuedTiles. A texture id of 0 is GL's "no texture", so the quad is
        /// dropped and no buffers are made.
        /// </summary>
        private void AddTile(uint textureId, PlaneCoordinate cornerA, PlaneCoordinate cornerB, PlaneCoordinate cornerC, PlaneCoordinate cornerD)
        {
            if (textureId == 0)
            {
                return;
            }

            float[] vertexAttributes = new float[]
            {
                (float)cornerA.easting, (float)cornerA.northing, (float)cornerA.level, (float)cornerB.easting, (float)cornerB.northing, (float)cornerB.level,
                (float)cornerC.easting, (float)cornerC.northing, (float)cornerC.level, (float)cornerD.easting, (float)cornerD.northing,
                (float)cornerD.level
            };
            // These are per-corner (u,v) pairs in corner order A..D: A=(0,0), B=(1,0), C=(0,1),
            // D=(1,1).
            ushort[] textureCoords = new ushort[] { 0, 0, 1, 0, 0, 1, 1, 1 };
            // Two triangles, A-B-C and B-C-D, share the B-C edge. This fits corners given as a Z
            // order, not as a ring.
            uint[] drawIndex = new uint[] { 0, 1, 2, 1, 2, 3 };

            GL.GenBuffers(1, out uint vertexBuffer);
            CheckMapGLError();
            GL.BindBuffer(BufferTarget.ArrayBuffer, vertexBuffer);
            CheckMapGLError();
            // The size is given in bytes: 12 floats × 4 = 48.
            GL.BufferData<float>(BufferTarget.ArrayBuffer, (IntPtr)(vertexAttributes.Length * 4), vertexAttributes, BufferUsage.StaticDraw);
            CheckMapGLError();
            // Unbinding after each upload keeps these buffers from being changed by later buffer
            // calls that do not bind their own.
            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
            CheckMapGLError();
            GL.GenBuffers(1, out uint indexBuffer);
            CheckMapGLError();
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, indexBuffer);
            CheckMapGLError();
            // The size is 6 uints × 4 = 24 bytes. Drawing must therefore read these indices as
            // unsigned int.
            GL.BufferData<uint>(BufferTarget.ElementArrayBuffer, (IntPtr)(drawIndex.Length * 4), drawIndex, BufferUsage.StaticDraw);
            CheckMapGLError();
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
            CheckMapGLError();
            GL.GenBuffers(1, out uint textureCoordBuffer);
            CheckMapGLError();
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, textureCoordBuffer);
            CheckMapGLError();
            // The texture coordinates are uploaded as ushort through the element-array target. 8
            // values × 2 = 16 bytes.
            GL.BufferData<ushort>(BufferTarget.ElementArrayBuffer, (IntPtr)(textureCoords.Length * 2), textureCoords, BufferUsage.StaticDraw);
            CheckMapGLError();
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
            CheckMapGLError();

            VBOObject vbObject = new VBOObject
            {
                IndicsId = indexBuffer,
                IndicsLength = drawIndex.Length,
                VertexId = vertexBuffer,
                TextureId = textureId,
                TextureCoordId = textureCoordBuffer,
                graphicElement = "Tile",
                openGLType = BeginMode.Triangles
            };
            VBOGraphicObject item = new VBOGraphicObject();
            item.vboGraphicElements.Add(vbObject);

            // _queuedTiles is locked because other code locks it around its own use of the same list.
            lock (_queuedTiles)
            {
                _queuedTiles.Add(item);
            }
        }

        /// <summary>
        /// This builds the same quad as AddTile but queues it in _queuedStickyNotes as "StickyNote". Here a
        /// texture id of 0 is not filtered out.
        /// </summary>
        private void AddStickyNote(uint textureId, PlaneCoordinate cornerA, PlaneCoordinate cornerB, PlaneCoordinate cornerC, PlaneCoordinate cornerD)
        {
            float[] vertexAttributes = new float[]
            {
                (float)cornerA.easting, (float)cornerA.northing, (float)cornerA.level, (float)cornerB.easting, (float)cornerB.northing,
                (float)cornerB.level, (float)cornerC.easting, (float)cornerC.northing, (float)cornerC.level, (float)cornerD.easting,
                (float)cornerD.northing, (float)cornerD.level
            };
            ushort[] textureCoords = new ushort[] { 0, 0, 1, 0, 0, 1, 1, 1 };
            uint[] drawIndex = new uint[] { 0, 1, 2, 1, 2, 3 };

            GL.GenBuffers(1, out uint vertexBuffer);
            CheckMapGLError();
            GL.BindBuffer(BufferTarget.ArrayBuffer, vertexBuffer);
            CheckMapGLError();
            GL.BufferData<float>(BufferTarget.ArrayBuffer, (IntPtr)(vertexAttributes.Length * 4), vertexAttributes, BufferUsage.StaticDraw);
            CheckMapGLError();
            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
            CheckMapGLError();
            GL.GenBuffers(1, out uint indexBuffer);
            CheckMapGLError();
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, indexBuffer);
            CheckMapGLError();
            GL.BufferData<uint>(BufferTarget.ElementArrayBuffer, (IntPtr)(drawIndex.Length * 4), drawIndex, BufferUsage.StaticDraw);
            CheckMapGLError();
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
            CheckMapGLError();
            GL.GenBuffers(1, out uint textureCoordBuffer);
            CheckMapGLError();
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, textureCoordBuffer);
            CheckMapGLError();
            GL.BufferData<ushort>(BufferTarget.ElementArrayBuffer, (IntPtr)(textureCoords.Length * 2), textureCoords, BufferUsage.StaticDraw);
            CheckMapGLError();
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
            CheckMapGLError();

            VBOObject vbObject = new VBOObject
            {
                IndicsId = indexBuffer,
                IndicsLength = drawIndex.Length,
                VertexId = vertexBuffer,
                TextureId = textureId,
                TextureCoordId = textureCoordBuffer,
                graphicElement = "StickyNote",
                openGLType = BeginMode.Triangles
            };
            VBOGraphicObject item = new VBOGraphicObject();
            item.vboGraphicElements.Add(vbObject);

            lock (_queuedStickyNotes)
            {
                _queuedStickyNotes.Add(item);
            }
        }

        /// <summary>
        /// This builds its own buffers like AddTile and adds no batch slot. It tags the quad with
        /// the descriptor's zoom and stores it in _tileGraphics under descriptor.ToString(). Dictionary.Add
        /// throws on a key that is already there.
        /// </summary>
        private void AddDescriptorTile(Descriptor descriptor, uint textureId, PlaneCoordinate cornerA, PlaneCoordinate cornerB, PlaneCoordinate cornerC, PlaneCoordinate cornerD)
        {
            float[] vertexAttributes = new float[]
            {
                (float)cornerA.easting, (float)cornerA.northing, (float)cornerA.level, (float)cornerB.easting, (float)cornerB.northing,
                (float)cornerB.level, (float)cornerC.easting, (float)cornerC.northing, (float)cornerC.level, (float)cornerD.easting,
                (float)cornerD.northing, (float)cornerD.level
            };
            ushort[] textureCoords = new ushort[] { 0, 0, 1, 0, 0, 1, 1, 1 };
            uint[] drawIndex = new uint[] { 0, 1, 2, 1, 2, 3 };

            GL.GenBuffers(1, out uint vertexBuffer);
            CheckMapGLError();
            GL.BindBuffer(BufferTarget.ArrayBuffer, vertexBuffer);
            CheckMapGLError();
            CheckMapGLError();
            GL.BufferData<float>(BufferTarget.ArrayBuffer, (IntPtr)(vertexAttributes.Length * 4), vertexAttributes, BufferUsage.StaticDraw);
            CheckMapGLError();
            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
            CheckMapGLError();
            GL.GenBuffers(1, out uint indexBuffer);
            CheckMapGLError();
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, indexBuffer);
            CheckMapGLError();
            GL.BufferData<uint>(BufferTarget.ElementArrayBuffer, (IntPtr)(drawIndex.Length * 4), drawIndex, BufferUsage.StaticDraw);
            CheckMapGLError();
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
            CheckMapGLError();
            GL.GenBuffers(1, out uint textureCoordBuffer);
            CheckMapGLError();
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, textureCoordBuffer);
            CheckMapGLError();
            GL.BufferData<ushort>(BufferTarget.ElementArrayBuffer, (IntPtr)(textureCoords.Length * 2), textureCoords, BufferUsage.StaticDraw);
            CheckMapGLError();
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
            CheckMapGLError();

            VBOObject vbObject = new VBOObject
            {
                IndicsId = indexBuffer,
                IndicsLength = drawIndex.Length,
                VertexId = vertexBuffer,
                TextureId = textureId,
                TextureCoordId = textureCoordBuffer,
                graphicElement = "Tile",
                openGLType = BeginMode.Triangles,
                zoomLevel = descriptor.Zoom
            };
            VBOGraphicObject item = new VBOGraphicObject
            {
                Name = descriptor.ToString()
            };
            item.vboGraphicElements.Add(vbObject);

            lock (_tileGraphics)
            {
                _tileGraphics.Add(descriptor.ToString(), item);
            }
        }

        /// <summary>
        /// Writes one quad into the shared batch arrays that GetTexturedRenderArrays hands back for MapTile, instead
        /// of creating separate buffers for this tile. _screenTileCount is taken as the 1-based slot of this
        /// tile in the batch. Slot 3, for example, writes vertex floats 24..35, texture floats
        /// 16..23 and indices 12..17.
        /// </summary>
        private void AddBatchedTile(Descriptor descriptor, uint textureId, PlaneCoordinate cornerA, PlaneCoordinate cornerB, PlaneCoordinate cornerC, PlaneCoordinate cornerD)
        {
            // Each slot holds 4 corners of 3 floats (12), 4 corners of 2 texture floats (8) and 2
            // triangles of 3 indices (6). If _screenTileCount is 0, the offsets go negative and the write
            // throws inside the try, so the tile is not added.
            int vertexOffset = 12 * _screenTileCount - 12;
            int textureOffset = 8 * _screenTileCount - 8;
            int indexOffset = 6 * _screenTileCount - 6;

            BitmapType bitmapType = BitmapType.MapTile;
            GetTexturedRenderArrays(bitmapType, out float[] vertexAttributes, out float[] textureAttributes, out uint[] drawIndex);
            // If any shared array is missing, the method returns before _tileGraphics is touched, so the
            // tile is never recorded under its descriptor.
            if (vertexAttributes == null || textureAttributes == null || drawIndex == null)
            {
                return;
            }

            try
            {
                // The writes are made under _tileArraysLock so the shared arrays are not changed partway
                // through by other code that locks _tileArraysLock.
                lock (_tileArraysLock)
                {
                    vertexAttributes[vertexOffset] = (float)cornerA.easting;
                    vertexAttributes[vertexOffset + 1] = (float)cornerA.northing;
                    vertexAttributes[vertexOffset + 2] = (float)cornerA.level;
                    vertexAttributes[vertexOffset + 3] = (float)cornerB.easting;
                    vertexAttributes[vertexOffset + 4] = (float)cornerB.northing;
                    vertexAttributes[vertexOffset + 5] = (float)cornerB.level;
                    vertexAttributes[vertexOffset + 6] = (float)cornerC.easting;
                    vertexAttributes[vertexOffset + 7] = (float)cornerC.northing;
                    vertexAttributes[vertexOffset + 8] = (float)cornerC.level;
                    vertexAttributes[vertexOffset + 9] = (float)cornerD.easting;
                    vertexAttributes[vertexOffset + 10] = (float)cornerD.northing;
                    vertexAttributes[vertexOffset + 11] = (float)cornerD.level;

                    textureAttributes[textureOffset] = 0f;
                    textureAttributes[textureOffset + 1] = 0f;
                    textureAttributes[textureOffset + 2] = 1f;
                    textureAttributes[textureOffset + 3] = 0f;
                    textureAttributes[textureOffset + 4] = 0f;
                    textureAttributes[textureOffset + 5] = 1f;
                    textureAttributes[textureOffset + 6] = 1f;
                    textureAttributes[textureOffset + 7] = 1f;

                    // The indices are written per slot as 0..3 with vertexOffset/3 added. Every
                    // slot therefore names its own four vertices of the batch.
                    drawIndex[indexOffset] = (uint)(vertexOffset / 3);
                    drawIndex[indexOffset + 1] = (uint)(vertexOffset / 3) + 1u;
                    drawIndex[indexOffset + 2] = (uint)(vertexOffset / 3) + 2u;
                    drawIndex[indexOffset + 3] = (uint)(vertexOffset / 3) + 1u;
                    drawIndex[indexOffset + 4] = (uint)(vertexOffset / 3) + 2u;
                    drawIndex[indexOffset + 5] = (uint)(vertexOffset / 3) + 3u;
                }
            }
            catch (Exception ex)
            {
                // An out-of-range slot or any other failure is reported and the method returns
                // before the GPU update and before _tileGraphics.Add, so no half-registered tile is left in
                // the dictionary.
                RaiseOnMapViewError(ex, -1);
                _mapDiagnostics.MapDiagnostics(ex, "");
                return;
            }

            // The first tile in a batch uploads the MapTile batch directly. Every later tile only sets
            // ExchangeTileGPU, so the GPU copy is refreshed afterwards.
            if (_screenTileCount == 1)
            {
                UpdateTileBatch(BitmapType.MapTile);
            }
            else
            {
                ExchangeTileGPU = true;
            }

            // This entry has no buffer ids of its own; only the texture id and the index count
            // come from this tile. IndicsLength is the length of the whole shared index array, not
            // 6.
            VBOObject vbObject = new VBOObject
            {
                IndicsLength = drawIndex.Length,
                TextureId = textureId,
                graphicElement = "Tile",
                openGLType = BeginMode.Triangles,
                zoomLevel = descriptor.Zoom
            };
            VBOGraphicObject item = new VBOGraphicObject
            {
                Name = descriptor.ToString()
            };
            item.vboGraphicElements.Add(vbObject);

            // _tileGraphics is keyed by descriptor.ToString(), and Dictionary.Add throws if the key is
            // already present. The same descriptor must therefore not be added twice without being
            // removed first.
            lock (_tileGraphics)
            {
                _tileGraphics.Add(descriptor.ToString(), item);
            }
        }

        /// <summary>
        /// This returns before any draw call when there is no GL context. Clearing _legendTextElements and setting
        /// Render makes the next frame use the redrawn legends.
        /// </summary>
        private void DrawLegends()
        {
            if (GraphicsContext == null)
            {
                return;
            }

            ModeFlipRenderType(SolvarixRenderType.LegendText, true, aas);
            ModeFlipRenderType(SolvarixRenderType.LegendMapScale, aas, true);
            ModeFlipRenderType(SolvarixRenderType.LegendCompass, true, true);
            _legendTextElements = null;
            Render = true;
        }

        /// <summary>
        /// clearStreamOfNonVBO always runs first with the reload flag, before any selected part is redrawn. Render
        /// is set even when every flag is false, so a frame is still requested.
        /// </summary>
        private void RequestRedraw(bool redrawContent, bool redrawLegends, bool redrawOverlays, bool reload = false, bool redrawExtras = false)
        {
            clearStreamOfNonVBO(reload);
            if (redrawContent)
            {
                clearLineTexVBO(reload, true);
            }

            if (redrawLegends)
            {
                DrawLegends();
            }

            if (redrawOverlays)
            {
                GNSSCursorModeFlip();
            }

            if (redrawExtras)
            {
                AlwaysRenderTemporary();
            }

            Render = true;
        }
    }
}
