/*
 * Draws the map's vector graphic objects with OpenGL ES and turns raster images (map tiles,
 * overlays and sticky-note images) into textured quads. RenderGraphicObjects takes the element
 * dictionary for one render type and, for each shown VBO, sets blending, a constant colour, the
 * vertex buffers and optional stencil fill. It then draws the VBO and restores the GL state it
 * changed. Tile and overlay images go into MapCache on background tasks, and StoreTileImage also
 * sets abp, which AddTileTexture later reads to choose between batched and per-descriptor tiles.
 * GetPlaneCorners supplies corners as upper-left, upper-right, lower-left and lower-right, and the
 * Add*Texture methods pass them on by index in that order.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using OpenTK.Graphics;
using OpenTK.Graphics.ES30;
using OpenTK.Platform.Android;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Core.Map;
using Brimeto.Solvarix.MapView.Droid.Interface;

namespace Brimeto.Solvarix.MapView.Droid
{
    public partial class MapView : AndroidGameView, IMapView
    {
        [Obsolete]
        private void RenderGraphicObjects(SolvarixRenderType renderType)
        {
            // The dictionary is fetched before the guard, so a null result, a missing graphics
            // context or stopped rendering all end the call without drawing.
            Dictionary<string, VBOGraphicObject> dictionary = this.GetSolvarixGraphicElementList(renderType, false);
            if (base.GraphicsContext == null || dictionary == null || this.RenderingStopped)
            {
                return;
            }
            // Where is lazy, so the Show filter actually runs during the foreach inside the lock
            // below, not at this assignment.
            this._shownGraphics = dictionary.Values.Where((VBOGraphicObject p) => p.Show);
            // Filtering and drawing happen under the dictionary's lock, so code that locks the
            // same dictionary cannot change it mid-enumeration.
            lock (dictionary)
            {
                foreach (VBOGraphicObject item in this._shownGraphics)
                {
                    foreach (VBOObject vboGraphicElement in item.vboGraphicElements)
                    {
                        // Both flags start true for every element; they are cleared only when the
                        // element's VAO has already recorded its attribute setup.
                        bool unbindArrayBuffer = true;
                        bool setVertexAttributes = true;
                        // Null elements, and elements whose buffers HasDrawableBuffers rejects for
                        // their draw mode, are skipped without touching GL state.
                        if (vboGraphicElement == null || !this.HasDrawableBuffers(vboGraphicElement.useDrawArray, vboGraphicElement.IndicsId, vboGraphicElement.VertexId))
                        {
                            continue;
                        }
                        // Only these four render types rebuild the element's vertices every frame,
                        // through UpdateObjectVertices with argument 1.
                        if (renderType == SolvarixRenderType.PointWithGraphic || renderType == SolvarixRenderType.TemporaryNodeMarker || renderType == SolvarixRenderType.StoredStakedPoints || renderType == SolvarixRenderType.StakeFixedGraphics)
                        {
                            this.UpdateObjectVertices(renderType, vboGraphicElement, 1);
                        }
                        // Line width is changed only above 1 and is put back to 1 at the end of
                        // the loop, so later elements do not inherit a wide line.
                        if (vboGraphicElement.lineWidth > 1f)
                        {
                            GL.LineWidth(vboGraphicElement.lineWidth);
                            this.CheckMapGLError();
                        }
                        // When drawOpaque is true, standard alpha blending is enabled and the
                        // element's opacity replaces the colour's alpha below; otherwise blending
                        // is switched off.
                        if (vboGraphicElement.drawOpaque)
                        {
                            GL.Enable(EnableCap.Blend);
                            this.CheckMapGLError();
                            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
                            this.CheckMapGLError();
                        }
                        else
                        {
                            GL.Disable(EnableCap.Blend);
                            this.CheckMapGLError();
                        }
                        Color4 color = this.ConvertDroidColor(vboGraphicElement.color);
                        if (vboGraphicElement.drawOpaque)
                        {
                            color.A = vboGraphicElement.opacity;
                        }
                        // The colour is set as the current value of attribute 1, not read from a
                        // buffer.
                        GL.VertexAttrib4(1, color.R, color.G, color.B, color.A);
                        this.CheckMapGLError();
                        // With a VAO, the first pass marks the attributes as added and still runs
                        // the setup below, so the VAO records it. Later frames skip that setup and
                        // also skip unbinding the array buffer.
                        if (vboGraphicElement.vaoID > 0u)
                        {
                            GL.BindVertexArray(vboGraphicElement.vaoID);
                            this.CheckMapGLError();
                            if (!vboGraphicElement.addedVertexAttributs)
                            {
                                vboGraphicElement.addedVertexAttributs = true;
                            }
                            else
                            {
                                unbindArrayBuffer = false;
                                setVertexAttributes = false;
                            }
                        }
                        if (setVertexAttributes)
                        {
                            // Indexed elements read 3 floats per vertex from the vertex buffer,
                            // and DrawArrays elements read 2.
                            if (!vboGraphicElement.useDrawArray)
                            {
                                GL.BindBuffer(BufferTarget.ArrayBuffer, vboGraphicElement.VertexId);
                                this.CheckMapGLError();
                                GL.VertexAttribPointer(0, 3, VertexAttribPointerType.Float, normalized: false, 0, IntPtr.Zero);
                            }
                            else
                            {
                                GL.BindBuffer(BufferTarget.ArrayBuffer, vboGraphicElement.VertexId);
                                this.CheckMapGLError();
                                GL.VertexAttribPointer(0, 2, VertexAttribPointerType.Float, normalized: false, 0, IntPtr.Zero);
                            }
                            this.CheckMapGLError();
                            GL.EnableVertexAttribArray(0);
                            this.CheckMapGLError();
                        }
                        if (!vboGraphicElement.useDrawArray)
                        {
                            GL.BindBuffer(BufferTarget.ElementArrayBuffer, vboGraphicElement.IndicsId);
                            this.CheckMapGLError();
                        }
                        // Filled 2D polylines drawn as triangle fans, outside the legend compass
                        // and scale, use a two-pass stencil fill. The first pass writes no colour
                        // and inverts stencil bit 0 for each covering triangle, which gives
                        // even-odd coverage. The second pass colours only pixels whose stencil
                        // equals 1. A pixel covered by 1 or 3 fan triangles is drawn, and one
                        // covered by 2 is not.
                        if (renderType != SolvarixRenderType.LegendCompass && renderType != SolvarixRenderType.LegendMapScale && vboGraphicElement.openGLType == BeginMode.TriangleFan && vboGraphicElement.graphicElement.Equals("2DPolyLine"))
                        {
                            // The stencil buffer is cleared for each such element, so coverage
                            // from an earlier polyline does not carry over.
                            GL.Clear(ClearBufferMask.StencilBufferBit);
                            this.CheckMapGLError();
                            GL.Enable(EnableCap.StencilTest);
                            this.CheckMapGLError();
                            GL.ClearStencil(0);
                            this.CheckMapGLError();
                            GL.ColorMask(red: false, green: false, blue: false, alpha: false);
                            this.CheckMapGLError();
                            GL.StencilFunc(StencilFunction.Always, 1, 0);
                            this.CheckMapGLError();
                            GL.StencilOp(StencilOp.Keep, StencilOp.Keep, StencilOp.Invert);
                            this.CheckMapGLError();
                            GL.StencilMask(1);
                            this.CheckMapGLError();
                            GL.DrawElements(vboGraphicElement.openGLType, vboGraphicElement.IndicsLength, DrawElementsType.UnsignedInt, IntPtr.Zero);
                            this.CheckMapGLError();
                            GL.ColorMask(red: true, green: true, blue: true, alpha: true);
                            this.CheckMapGLError();
                            GL.StencilFunc(StencilFunction.Equal, 1, 1);
                            this.CheckMapGLError();
                            // Incrementing on pass moves a drawn pixel off the value 1, so
                            // overlapping triangles colour it only once and blending is not
                            // applied twice.
                            GL.StencilOp(StencilOp.Keep, StencilOp.Keep, StencilOp.Incr);
                            this.CheckMapGLError();
                            GL.DrawElements(vboGraphicElement.openGLType, vboGraphicElement.IndicsLength, DrawElementsType.UnsignedInt, IntPtr.Zero);
                            this.CheckMapGLError();
                            GL.Disable(EnableCap.StencilTest);
                            this.CheckMapGLError();
                        }
                        else if (vboGraphicElement.useDrawArray)
                        {
                            // The count is IndicsLength halved, in line with the 2 floats per
                            // vertex set above. For example, 8 gives 4 vertices.
                            GL.DrawArrays(vboGraphicElement.openGLType, 0, vboGraphicElement.IndicsLength / 2);
                            this.CheckMapGLError();
                        }
                        else
                        {
                            GL.DrawElements(vboGraphicElement.openGLType, vboGraphicElement.IndicsLength, DrawElementsType.UnsignedInt, IntPtr.Zero);
                            this.CheckMapGLError();
                        }
                        // The lines below undo this element's state in reverse order: blending,
                        // VAO, element buffer, array buffer, then line width.
                        if (vboGraphicElement.drawOpaque)
                        {
                            GL.Disable(EnableCap.Blend);
                            this.CheckMapGLError();
                        }
                        if (vboGraphicElement.vaoID > 0u)
                        {
                            GL.BindVertexArray(0u);
                            this.CheckMapGLError();
                        }
                        if (!vboGraphicElement.useDrawArray)
                        {
                            GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
                            this.CheckMapGLError();
                        }
                        if (unbindArrayBuffer)
                        {
                            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
                            this.CheckMapGLError();
                        }
                        if (vboGraphicElement.lineWidth > 1f)
                        {
                            GL.LineWidth(1f);
                            this.CheckMapGLError();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Caches a downloaded tile image. When _frameLock is null, the image is disposed here and
        /// is not cached.
        /// </summary>
        private void StoreTileImage(Descriptor descriptor, AndroidImage image = null)
        {
            if (descriptor == null)
            {
                return;
            }
            if (image == null)
            {
                return;
            }
            if (this._frameLock == null)
            {
                image.Dispose();
                return;
            }
            // The cache write runs on a background task. abp is set only after it returns, so
            // batched tile adding starts after the first tile is stored.
            Task.Factory.StartNew(delegate
            {
                this.MapCache.StoreMapImage(image, descriptor.TileX, descriptor.TileY, descriptor.ZoomLevel, true);
                this.abp = true;
            });
        }

        /// <summary>
        /// Uploads a tile bitmap and adds it under its descriptor. Tiles already loaded under
        /// descriptor.ToString() are ignored, and a bitmap is rejected as empty only when both
        /// width and height are 0.
        /// </summary>
        private void AddTileTexture(Bitmap bitmap, IReadOnlyList<PlaneCoordinate> corners, Descriptor descriptor)
        {
            bool alreadyLoaded = this.IsGraphicObjectLoaded(descriptor.ToString());
            if (alreadyLoaded || this.RenderingStopped || bitmap == null || this._tileTextureIds == null || (bitmap.Height == 0 && bitmap.Width == 0))
            {
                return;
            }
            uint textureId;
            // The texture id table keeps two slots spare. For example, with 64 ids a 63rd screen
            // tile clears the screen, stops rendering and restarts tile loading, and this bitmap
            // is not uploaded.
            if (this._screenTileCount > this._tileTextureIds.Length - 2)
            {
                this.ClearScreen();
                this.RenderingStopped = true;
                this.StartLoadTilesThreading(true, false);
                return;
            }
            // Tile textures are loaded with false, while overlay textures pass true.
            textureId = this.LoadTileOsmTexture(bitmap, false);
            // abp decides whether the tile goes into the batched set or is added alone under its
            // descriptor; both get the same four corners.
            if (this.abp)
            {
                this.AddBatchedTile(descriptor, textureId, corners[0], corners[1], corners[2], corners[3]);
            }
            else
            {
                this.AddDescriptorTile(descriptor, textureId, corners[0], corners[1], corners[2], corners[3]);
            }
            this.Render = true;
        }

        /// <summary>
        /// Overlay bitmaps have no descriptor or duplicate check, so each call adds a new textured
        /// tile.
        /// </summary>
        private void AddOverlayTexture(Bitmap bitmap, IReadOnlyList<PlaneCoordinate> corners)
        {
            if (bitmap == null || this._rasterTextureSets == null || (bitmap.Height == 0 && bitmap.Width == 0))
            {
                return;
            }
            uint id = this.LoadTileOsmTexture(bitmap, true);
            this.AddTile(id, corners[0], corners[1], corners[2], corners[3]);
            this.Render = true;
        }

        /// <summary>
        /// Like StoreTileImage, this owns the image: it is disposed when _frameLock is null and
        /// otherwise handed to the cache on a background task. It does not touch abp.
        /// </summary>
        private void StoreOverlayImage(AndroidImage image, PlaneCoordinate[] coordinates)
        {
            if (image == null)
            {
                return;
            }
            if (this._frameLock == null)
            {
                image.Dispose();
                return;
            }
            Task.Factory.StartNew(delegate
            {
                this.MapCache.StoreMapImage(image, coordinates);
            });
        }

        /// <summary>
        /// Sticky-note images are loaded through LoadTileDxTexture and checked against
        /// _imageTextureIds instead of the tile tables.
        /// </summary>
        private void AddImageTexture(Bitmap bitmap, IReadOnlyList<PlaneCoordinate> corners)
        {
            if (bitmap == null || this._imageTextureIds == null || (bitmap.Height == 0 && bitmap.Width == 0))
            {
                return;
            }
            uint id = this.LoadTileDxTexture(bitmap);
            this.AddStickyNote(id, corners[0], corners[1], corners[2], corners[3]);
            this.Render = true;
        }

        /// <summary>
        /// Measures how much ground a horizontal run of pixels covers at the view centre. Both
        /// screen points are converted to geodetic coordinates and the distance is taken on WGS84.
        /// With width 1080 and pixels 100, the points are x=540 and x=640 at the middle row.
        /// </summary>
        private double GetPixelDistance(int pixels)
        {
            Coordinate center = this.ScreenPointToPMGeodeticCoordinate(base.Width / 2, base.Height / 2, false);
            Coordinate offsetPoint = this.ScreenPointToPMGeodeticCoordinate(base.Width / 2 + pixels, base.Height / 2, false);
            return Datum.WGS84.Distance(center.Latitude, center.Longitude, offsetPoint.Latitude, offsetPoint.Longitude);
        }

        /// <summary>
        /// With useMinMax, the corners are built from the box's min and max latitude and longitude;
        /// otherwise the box's own corner properties are used.
        /// </summary>
        private PlaneCoordinate[] GetPlaneCorners(GeographicBoundingBox boundingBox, bool useMinMax = false)
        {
            Coordinate lowerLeft;
            Coordinate lowerRight;
            Coordinate upperRight;
            Coordinate upperLeft;
            if (useMinMax)
            {
                lowerLeft = new Coordinate(boundingBox.MinLatitude, boundingBox.MinLongitude);
                lowerRight = new Coordinate(boundingBox.MinLatitude, boundingBox.MaxLongitude);
                upperRight = new Coordinate(boundingBox.MaxLatitude, boundingBox.MaxLongitude);
                upperLeft = new Coordinate(boundingBox.MaxLatitude, boundingBox.MinLongitude);
            }
            else
            {
                lowerLeft = boundingBox.LowerLeft;
                lowerRight = boundingBox.LowerRight;
                upperRight = boundingBox.UpperRight;
                upperLeft = boundingBox.UpperLeft;
            }
            // The order upper-left, upper-right, lower-left, lower-right is what the Add*Texture
            // methods rely on when they index corners 0 to 3.
            return new PlaneCoordinate[4]
            {
                this.ConvertToPlaneCoordinate(upperLeft),
                this.ConvertToPlaneCoordinate(upperRight),
                this.ConvertToPlaneCoordinate(lowerLeft),
                this.ConvertToPlaneCoordinate(lowerRight)
            };
        }
    }
}
