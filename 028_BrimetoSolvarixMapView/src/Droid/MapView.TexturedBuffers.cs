/*
 * Builds screen-sized textured quads for map point markers, and cross-shaped scale frames, for the
 * map view. CreateTexturedRenderBuffer writes one quad into shared per-bitmap-type arrays at the
 * slot that GetNodeCount reports, and CreateFlagPoleBuffer records that slot and the centroid on a
 * node object. CreatePointBitmapTexture instead builds a standalone quad on a new VBOObject. It
 * uploads the quad to GL buffers once _initialized is set and otherwise keeps the raw arrays, then
 * looks up the texture in _nodeTextures and adds the object to its layer. EcompassDetectionDamper
 * sends a GNSS cursor through ConvertGNSSMode into CreatePointBitmapTexture, and Damprocess is a
 * single exponential smoothing step.
 */
using Android.Graphics;
using Brimeto.Solvarix.MapView.Rendering;
using OpenTK;
using OpenTK.Graphics.ES30;
using OpenTK.Platform.Android;
using System;
using System.Collections.Concurrent;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Core.Map;
using Brimeto.Solvarix.MapView.Droid.Interface;
using Point = System.Drawing.Point;

namespace Brimeto.Solvarix.MapView.Droid
{
    public partial class MapView : AndroidGameView, IMapView
    {
        /// <summary>
        /// Check a value against a threshold to see if they are approximately the same
        /// </summary>
        /// <param name="value1">value1.</param>
        /// <param name="value2">value2.</param>
        /// <param name="lt_threshold">Threshold value</param>
        /// <param name="lt_threshold_val">Threshold</param>
        /// <param name="damper">Weight</param>
        /// <returns>The damped value</returns>
        double Damprocess(float value1,
                                  float value2,
                                  out bool lt_threshold,
                                  float lt_threshold_val = 0.001f,
                                  float damper = 0.2f)
        {
            // The absolute difference sets only the out flag; the damped value below is computed
            // and returned whether or not the flag is set.
            var delta = Math.Abs(value1 - value2);

            if (delta < lt_threshold_val)
            {
                lt_threshold = true;
            }
            else
            {
                lt_threshold = false;
            }

            // Moves value2 a fraction damper of the way toward value1. For example, value1 = 10,
            // value2 = 0 and damper 0.2 give 2.0, with lt_threshold false because the delta of 10
            // is not below 0.001.
            value2 += damper * (value1 - value2);


            return value2;
        }

        private void EcompassDetectionDamper(GNSSCursor cursor)
        {
            // The cursor's object is copied into a local so it can be passed by ref; anything the
            // callee assigns to it stays in the local and is not written back to the cursor.
            VBOGraphicObject _logicObject = cursor.VboGraphicObject;
            // The marker bitmap follows the cursor's GNSS mode and the size comes from
            // _geoSphereRenderPointSizePixels.
            CreatePointBitmapTexture(ref _logicObject, cursor.PlaneCoord, ConvertGNSSMode(cursor.GNSSMode), _geoSphereRenderPointSizePixels);
        }

        /// <summary>
        /// Convert GNSS Mode to Bitmap Type to render point with 
        /// </summary>
        /// <param name="GNSSMode">GNSS Mode 1- L1; 2- RTK; 3- L2</param>
        private BitmapType ConvertGNSSMode(int GNSSMode)
        {
            BitmapType bmpType;
            // Mode 1 maps to L1 and 2 to RTK; 3 and every other value, such as 0 or 4, fall
            // through to L2.
            switch (GNSSMode)
            {
                case 1:
                    bmpType = BitmapType.L1;
                    break;
                case 2:
                    bmpType = BitmapType.RTK;
                    break;
                case 3:
                    bmpType = BitmapType.L2;
                    break;
                default:
                    bmpType = BitmapType.L2;
                    break;
            }

            return bmpType;
        }

        private void RenderMapScaleFrame(SolvarixRenderType graphicType,
                                                    PlaneCoordinate coord,
                                                    OpenTK.Graphics.Color4 col,
                                                    int scalePixels,
                                                    bool renderAsCross)
        {
            // Only the cross form is drawn; with renderAsCross false this method draws nothing.
            if (renderAsCross)
            {
                // Vertical arm: the pixel size is converted to plane units and applied to northing
                // on both sides of the centre, at the centre's level, with line width 4.
                DrawLineOpenTK(graphicType, coord.easting, (coord.northing - ConvertPixelToPlanarOffset(scalePixels)), coord.level, coord.easting, (coord.northing + ConvertPixelToPlanarOffset(scalePixels)), coord.level, 4.0f, col);
                // Horizontal arm: the same converted offset is applied to easting instead.
                DrawLineOpenTK(graphicType, (coord.easting - ConvertPixelToPlanarOffset(scalePixels)), coord.northing, coord.level, (coord.easting + ConvertPixelToPlanarOffset(scalePixels)), coord.northing, coord.level, 4.0f, col);
            }
        }

        [Obsolete]
        private void CreateMapScaleFrame(SolvarixRenderType graphicType,
                                                    ref VBOGraphicObject _graphicObjectToAugment,
                                                    PlaneCoordinate coord,
                                                    Android.Graphics.Color col,
                                                    int scalePixels,
                                                    bool renderAsCross)
        {
            // Counts the elements in the loop so that the first and second lines added by the
            // calls above get different screen offsets.
            int index = 0;
            if (renderAsCross)
            {
                DrawLineOpenTK_Old(ref _graphicObjectToAugment, coord.easting, (coord.northing - ConvertPixelToPlanarOffset(scalePixels)), coord.level, coord.easting, (coord.northing + ConvertPixelToPlanarOffset(scalePixels)), coord.level, 4.0f, col);
                DrawLineOpenTK_Old(ref _graphicObjectToAugment, (coord.easting - ConvertPixelToPlanarOffset(scalePixels)), coord.northing, coord.level, (coord.easting + ConvertPixelToPlanarOffset(scalePixels)), coord.northing, coord.level, 4.0f, col);
                // The loop assumes the first element is the vertical arm and the second the
                // horizontal arm, matching the order of the two draw calls.
                foreach (VBOObject curVBOobj in _graphicObjectToAugment.vboGraphicElements)
                {

                    // Each element's original centroid is reset and then filled from coord, so
                    // every arm records the frame centre rather than its own line midpoint.
                    curVBOobj.centroidOriginal = PlaneCoordinate.Invalid;
                    curVBOobj.centroidOriginal.Copyfrom(coord);

                    // The vertical arm gets pixel offsets of +scalePixels and -scalePixels in y;
                    // elements after the second get no offsets.
                    if (index == 0)
                    {
                        curVBOobj.offsetPointList.Add(new Point(0, scalePixels));
                        curVBOobj.offsetPointList.Add(new Point(0, -scalePixels));

                    }

                    if (index == 1)
                    {
                        // The horizontal arm gets the matching offsets in x.
                        curVBOobj.offsetPointList.Add(new Point(scalePixels, 0));
                        curVBOobj.offsetPointList.Add(new Point(-scalePixels, 0));

                    }

                    index += 1;
                }


            }
            else
            {
                // The non-cross path needs an existing object; the SolvarixGraphic branch reads
                // its SolvarixID and the other branch draws into it.
                if (_graphicObjectToAugment == null)
                {
                    return;
                }

                // SolvarixGraphic frames become a separate point object added to the
                // PointWithGraphic layer, while any other type draws the point into the given
                // object.
                if (graphicType == SolvarixRenderType.SolvarixGraphic)
                {
                    VBOGraphicObject point1 = CreateNewVBOGraphicObjectWithSolvarixID(-1, "SinglePoint", true);
                    CreatePoint(SolvarixRenderType.PointWithGraphic, ref point1, coord.easting, coord.northing, col, ConvertPixelToPlanarOffset(scalePixels), true);
                    // The null-conditional guards a null point1, and the count check skips the
                    // case where CreatePoint produced no element.
                    if (point1?.vboGraphicElements.Count > 0)
                    {
                        VBOObject vboObject = point1.vboGraphicElements[0];
                        if (vboObject == null)
                        {
                            return;
                        }
                        vboObject.centroidOriginal = PlaneCoordinate.Invalid;
                        vboObject.centroidOriginal.Copyfrom(coord);
                        vboObject.offsetPointList.Add(new Point(scalePixels, 0));
                        vboObject.offsetPointList.Add(new Point(0, scalePixels));
                        // Builds the ID by string concatenation: for a parent ID "A" with 5
                        // dictionary entries, the result is "A_51", because the count and the 1
                        // are joined as text.
                        point1.SolvarixID = _graphicObjectToAugment.SolvarixID + "_" + _graphicObjectDict.Count.ToString() + 1.ToString() ;

                        AddObjectToLayer(SolvarixRenderType.PointWithGraphic, point1);
                    }

                } else {
                    // The point's size is the pixel size converted to plane units, as for the
                    // cross arms.
                    CreatePoint(graphicType, ref _graphicObjectToAugment, coord.easting, coord.northing, col, ConvertPixelToPlanarOffset(scalePixels), true);

                }

            }
        }

        /// <summary>
        /// Updates the vertex arrays to include textures for point rendering
        /// </summary>
        private int CreateTexturedRenderBuffer(PlaneCoordinate centroid,
                                                  BitmapType bitmaptype,
                                                  float pointSizePixels)
        {
            float xOffset = 0, yOffset = 0;
            float[] vertices;
            float[] texCoords;
            uint[] indices;

            // Fetches the shared arrays for this bitmap type; the quad below is written into them
            // in place, not into new arrays.
            GetTexturedRenderArrays(bitmaptype, out vertices, out texCoords, out indices);

            int verticesCount = this.GetNodeCount(bitmaptype, false);
            // A count of -1 or any missing array aborts with -1, which callers store as the list
            // index.
            if (verticesCount == -1 || vertices == null || texCoords == null || indices == null)
            {
                return -1;
            }

            // Each node takes 4 vertices, 12 vertex floats, 8 texture floats and 6 indices. For
            // slot 3, writing starts at vertex float 36, texture float 24 and index 18, and the
            // indices refer to vertices from 12 upward.
            uint vertCount = (uint)(4 * verticesCount);
            int verticesArrayCount = verticesCount * 3 * 4;
            int textureCoordPerCount = verticesCount * 2 * 4;
            int indiceCounter = verticesCount * 6;

            // pointDia is the half-width of the quad in plane units, so the quad spans twice this
            // value on each axis.
            float pointDia = pointSizePixels;
            // Need to adjust the locations for the standard points as they are rendered to the top right
            switch (bitmaptype)
            {
                // These types use a smaller quad: 10 pixels gives a half-width of 4 for P1X, and
                // Plus4 below gives about 6.67; all other types keep the full size.
                case BitmapType.P1X:
                case BitmapType.P2X:
                case BitmapType.SG:
                case BitmapType.NeedExtract:
                case BitmapType.Plus5:
                    pointDia = pointSizePixels / 2.5f;
                    break;
                case BitmapType.Plus4:
                    pointDia = pointSizePixels / 1.5f;
                    break;
            }


            // Bottom Left
            vertices[verticesArrayCount] = (float)(centroid.easting - pointDia);
            vertices[verticesArrayCount + 1] = (float)(centroid.northing - pointDia);
            vertices[verticesArrayCount + 2] = (float)centroid.level;
            // Bottom Right
            vertices[verticesArrayCount + 3] = (float)(centroid.easting + pointDia);
            vertices[verticesArrayCount + 4] = (float)(centroid.northing - pointDia);
            vertices[verticesArrayCount + 5] = (float)centroid.level;
            // top Left
            vertices[verticesArrayCount + 6] = (float)(centroid.easting - pointDia);
            vertices[verticesArrayCount + 7] = (float)(centroid.northing + pointDia);
            vertices[verticesArrayCount + 8] = (float)centroid.level;
            // top Right
            vertices[verticesArrayCount + 9] = (float)(centroid.easting + pointDia);
            vertices[verticesArrayCount + 10] = (float)(centroid.northing + pointDia);
            vertices[verticesArrayCount + 11] = (float)centroid.level;

            // Two triangles, (0,1,2) and (1,2,3), share the bottom-right/top-left edge; adding
            // vertCount makes the indices point at this node's vertices in the shared array.
            indices[indiceCounter] = 0 + vertCount;
            indices[indiceCounter + 1] = 1 + vertCount;
            indices[indiceCounter + 2] = 2 + vertCount;
            indices[indiceCounter + 3] = 1 + vertCount;
            indices[indiceCounter + 4] = 2 + vertCount;
            indices[indiceCounter + 5] = 3 + vertCount;

            //Compute texture coordinates
            GetBitmapOffsets(bitmaptype, out xOffset, out yOffset);
            // GetBitmapOffsets picks the corner of the sub-image, and the quad samples one third
            // of the texture in each direction from that corner, in the same corner order as the
            // vertices.
            texCoords[textureCoordPerCount] = xOffset + 0;
            texCoords[textureCoordPerCount + 1] = yOffset + 0;
            texCoords[textureCoordPerCount + 2] = xOffset + 0.33333334f;
            texCoords[textureCoordPerCount + 3] = yOffset + 0;
            texCoords[textureCoordPerCount + 4] = xOffset + 0;
            texCoords[textureCoordPerCount + 5] = yOffset + 0.33333334f;
            texCoords[textureCoordPerCount + 6] = xOffset + 0.33333334f;
            texCoords[textureCoordPerCount + 7] = yOffset + 0.33333334f;

            // The call with true comes only after the slot has been filled; its result is ignored.
            this.GetNodeCount(bitmaptype, true);
            // Returns the slot that was written, which callers keep as the node's list index.
            return verticesCount;
        }

        private void CreateFlagPoleBuffer(ref VBONodeObject graphicObjectToAugment,
                                                 PlaneCoordinate coord,
                                                 BitmapType bitmaptype,
                                                 float pointSizePixels)
        {
            // The shared arrays are written before the null check, so a null node object still
            // gets its quad written but no slot recorded.
            int counter = CreateTexturedRenderBuffer(coord, bitmaptype, pointSizePixels);
            VBONodeObject _graphicObjectToAugment = graphicObjectToAugment;
            if (_graphicObjectToAugment == null)
            {
                return;
            }
            // Stores the slot, or -1 on failure, so the node can be matched to its quad in the
            // shared arrays.
            graphicObjectToAugment.ListIndex = counter;
            // Attach extra attributes as appropriate
            graphicObjectToAugment.CentroidX = coord.easting;
            graphicObjectToAugment.CentroidY = coord.northing;
            // Nodetype keeps the bitmap type as an int alongside the centroid.
            graphicObjectToAugment.Nodetype = (int)bitmaptype;
            graphicObjectToAugment.CentroidZ = coord.level;
        }


        /// <summary>
        /// Creates a textured point
        /// </summary>
        /// <param name="centroid">The centroid of this object</param>
        /// <param name="bitmaptype">The type of bitmap to load for this graphic</param>
        private void CreatePointBitmapTexture(ref VBOGraphicObject graphicObjectToAugment,
                                                 PlaneCoordinate centroid,
                                                 BitmapType bitmaptype,
                                                 float pointSizePixels)
        {
            // Without a texture dictionary, nothing is created and the object is left as it was.
            if (_nodeTextures == null)
            {
                return;
            }

            uint vertexBufferId = 0;
            uint indicsIRef = 0;
            uint textCoordIRef = 0;
            uint vertId = 0;

            // Unlike CreateTexturedRenderBuffer, the half-width here is pointSizePixels unchanged
            // for every bitmap type, with no per-type shrink.
            float[] vertices = new float[]
            {
                (float)(centroid.easting - pointSizePixels),    // Bottom Left
                (float)(centroid.northing - pointSizePixels),
                (float)centroid.level,
                (float)(centroid.easting + pointSizePixels),    // Bottom Right
                (float)(centroid.northing - pointSizePixels),
                (float)centroid.level,
                (float)(centroid.easting - pointSizePixels),    // top Left
                (float)(centroid.northing + pointSizePixels),
                (float)centroid.level,
                (float)(centroid.easting + pointSizePixels),    // top Right
                (float)(centroid.northing + pointSizePixels),
                (float)centroid.level
            };

            // Texture coordinates cover the whole texture, 0 to 1 on each axis, in the same corner
            // order as the vertices.
            ushort[] textures = new ushort[] { 0, 0, 1, 0, 0, 1, 1, 1 };

            // The same two-triangle split as the shared buffers, but indexed from 0 because this
            // quad has its own buffers.
            uint[] indices = new uint[] { 0, 1, 2, 1, 2, 3 };

            // Called with true here as well, although this quad is not written into the shared
            // arrays; the result is ignored.
            this.GetNodeCount(bitmaptype, true);

            //Create Vertex Array objects
            VBOObject sO = new VBOObject
            {
                vaoID = 0,
                color = new Android.Graphics.Color(255, 255, 255, 255),
                IndicsId = 0,
                IndicsLength = indices.Length,
                VertexId = 0,
                TextureCoordId = 0,
                graphicElement = "TexPoint",
                drawOpaque = true,
                rotateObject = false,
                openGLType = OpenTK.Graphics.ES30.BeginMode.Triangles

            };

            // Once GL is initialized, the data goes into GPU buffers and only their IDs are
            // stored; before that, the raw arrays are kept on the object instead.
            if (_initialized)
            {
                // Generate Vertex Array Object
                GL.GenVertexArrays(1, out vertId);

                //Enroll the vertex array object we just made to the current gl context
                CheckMapGLError();
                // The vertex array object stays bound while the buffers are filled and is unbound
                // near the end of this block.
                GL.BindVertexArray(vertId);

                // Generate and fill the vertex buffer
                CheckMapGLError();
                GL.GenBuffers(1, out vertexBufferId);
                CheckMapGLError();
                GL.BindBuffer(BufferTarget.ArrayBuffer, vertexBufferId);
                CheckMapGLError();
                // Vertex positions use DynamicDraw, while indices and texture coordinates use
                // StaticDraw.
                GL.BufferData(
                    BufferTarget.ArrayBuffer,
                    (IntPtr)(vertices.Length * sizeof(float)),
                    vertices,
                    BufferUsage.DynamicDraw);

                // Unbind current vertex
                CheckMapGLError();
                GL.BindBuffer(BufferTarget.ArrayBuffer, 0);

                // Generate and fill the index buffer
                CheckMapGLError();
                GL.GenBuffers(1, out indicsIRef);
                CheckMapGLError();
                GL.BindBuffer(BufferTarget.ElementArrayBuffer, indicsIRef);
                CheckMapGLError();
                GL.BufferData(
                    BufferTarget.ElementArrayBuffer,
                    (IntPtr)(indices.Length * sizeof(uint)),
                    indices, BufferUsage.StaticDraw);
                CheckMapGLError();
                GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);

                // Generate and fill the texture buffer
                CheckMapGLError();
                GL.GenBuffers(1, out textCoordIRef);
                GL.BindBuffer(BufferTarget.ElementArrayBuffer, textCoordIRef);
                CheckMapGLError();
                GL.BufferData(
                    BufferTarget.ElementArrayBuffer,
                    (IntPtr)(textures.Length * sizeof(ushort)),
                    textures,
                    BufferUsage.StaticDraw);
                CheckMapGLError();

                //unbind array resources
                GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
                CheckMapGLError();
                GL.BindVertexArray(0);
                CheckMapGLError();

                //Store the vertex data
                sO.vaoID = vertId;
                sO.VertexId = vertexBufferId;

                // Store indicies and texture data
                sO.IndicsId = indicsIRef;
                sO.TextureCoordId = textCoordIRef;
            }
            else
            {
                //Add Verticies
                sO.verticesArray = vertices;

                //Add Texture Coord array
                sO.texturesArray = textures;

                //Add indecies
                sO.indicesArray = indices;
            }

            try // set bitmap type and verify it is available in the bitmap ids dictionary
            {
                // An empty dictionary triggers loading of the bitmaps with the ARGB_8888 config
                // before the lookup.
                if (_nodeTextures.Count == 0)
                {
                    this.InitGraphicBitmaps(Bitmap.Config.Argb8888);
                }

                // A type missing from the dictionary throws; the catch reports it and TextureId
                // keeps its initial value, while the object is still added below.
                sO.TextureId = _nodeTextures[bitmaptype];
            }
            catch (Exception ex)
            {
                _diagnostics.MapDiagnostics(ex, "DrawPointWithTextureOpenTK");
            }
            // Records the centroid on the new object, reset first and then filled from centroid,
            // as for the scale frames.
            sO.centroidOriginal = PlaneCoordinate.Invalid;
            sO.centroidOriginal.Copyfrom(centroid);
            // Adds the finished object to the layer of the object passed by ref.
            AddVboToItsLayer(ref graphicObjectToAugment, sO);
        }


    }
}
