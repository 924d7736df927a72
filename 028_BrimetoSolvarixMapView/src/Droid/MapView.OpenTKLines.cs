/*
 * Builds OpenGL ES 3 map geometry for textured points, single lines and polylines inside the map
 * view. The [Obsolete] methods each create their own VAO plus vertex and index buffers, checking
 * every GL call with CheckMapGLError, and wrap the ids in a VBOObject that AddVboToItsLayer
 * attaches to a VBOGraphicObject. The line methods skip GL allocation while InitialLoading is set
 * and keep the raw arrays on the VBOObject. The active DrawLineOpenTK path allocates nothing: it
 * writes into shared per-render-type arrays from GetVertex at the slot that
 * GetBuffersIndex(renderType, false) reports, then calls GetBuffersIndex(renderType, true).
 * DrawLinesOpenTK feeds consecutive coordinate pairs into that path.
 */
using System;
using Brimeto.Solvarix.MapView.Rendering;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using OpenTK;
using OpenTK.Platform.Android;
using OpenTK.Graphics;
using Android.Content;
using Android.Util;
using Brimeto.Solvarix.MapView.Core;
using OpenTK.Graphics.ES30;
using System.Reflection.Emit;
using Android.Graphics;
using Android.Views;
using Android.Locations;
using Brimeto.Solvarix.MapView.Droid.Interface;
using Point = Android.Graphics.Point;

namespace Brimeto.Solvarix.MapView.Droid
{
    public partial class MapView : AndroidGameView, IMapView
    {
        #region Point Rendering

        /// <summary>
        /// Builds one textured square centred on position, with size as the half-width: position
        /// (100, 200, level 5) and size 2 give corners at easting 98 and 102 and northing 198 and
        /// 202, all at height 5. Returns before allocating anything when _nodeTextures is null.
        /// </summary>
        [Obsolete]
        private void DrawPointWithTextureOpenTK(ref VBOGraphicObject graphicObject,
                PlaneCoordinate position, BitmapType renderType, float size)
        {

            if (_nodeTextures == null)
                return;

            //use the render type ident
            uint vertex_id = 0, indics_id = 0, uv_id = 0, vao_id = 0;
            float[] texturedRawRectVertices = null;
            ushort[] texturedRawCoords = null;
            uint[] indices = null;

            // Corners go in the order low-low, high-low, low-high, high-high in easting and
            // northing, so the index pairs 0,1,2 and 1,2,3 split the square into two triangles
            // sharing the 1–2 diagonal.
            texturedRawRectVertices = new float[]{
                (float)(position.easting - size), (float)(position.northing - size), (float)position.level,
                (float)(position.easting + size), (float)(position.northing - size), (float)position.level,
                (float)(position.easting - size), (float)(position.northing + size), (float)position.level,
                (float)(position.easting + size), (float)(position.northing + size), (float)position.level
                    };
            // Each corner gets the matching corner of the unit texture square, in the same order
            // as the vertices above, so the bitmap is drawn unflipped over the quad.
            texturedRawCoords = new ushort[]{
                0, 0,
                1, 0,
                0, 1,
                1, 1
                    };
            indices = new uint[] {
                    0,1,2,
                    1,2,3
                };

            #region Graphics Memory Creation

            #region Create VAO and bind to it

            // The VAO, vertex, index and UV ids generated below are stored on the VBOObject;
            // nothing in this method deletes them, so the layer that receives the object holds
            // them from then on.
            GL.GenVertexArrays(1, out vao_id);
            CheckMapGLError();
            //bind the VAO for modification
            GL.BindVertexArray(vao_id);
            CheckMapGLError();

            #endregion
            #region Create vertices VB and save vertices

            GL.GenBuffers(1, out vertex_id);
            CheckMapGLError();
            GL.BindBuffer(BufferTarget.ArrayBuffer, vertex_id);
            CheckMapGLError();
            // Four vertices of three floats give 12 floats, so 48 bytes are uploaded; the six uint
            // indices below take 24 bytes.
            GL.BufferData(BufferTarget.ArrayBuffer,
                                    (IntPtr)(texturedRawRectVertices.Length * sizeof(float)),
                                    texturedRawRectVertices, BufferUsage.DynamicDraw);
            CheckMapGLError();
            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
            CheckMapGLError();

            #endregion
            #region Create indices VB and save the vertex order

            GL.GenBuffers(1, out indics_id);
            CheckMapGLError();
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, indics_id);
            CheckMapGLError();
            GL.BufferData(BufferTarget.ElementArrayBuffer,
                                    (IntPtr)(indices.Length * sizeof(UInt32)),
                                    indices, BufferUsage.StaticDraw);
            CheckMapGLError();
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
            CheckMapGLError();

            #endregion
            #region Create the Texture coordinate

            GL.GenBuffers(1, out uv_id);
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, uv_id);
            CheckMapGLError();
            // Eight ushort texture coordinates at 2 bytes each make a 16-byte buffer.
            GL.BufferData(BufferTarget.ElementArrayBuffer,
                                    (IntPtr)(texturedRawCoords.Length * sizeof(ushort)),
                                    texturedRawCoords, BufferUsage.StaticDraw);
            CheckMapGLError();
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
            CheckMapGLError();

            #endregion

            GL.BindVertexArray(0);
            CheckMapGLError();

            #endregion

            #region 3D Line Object Creation

            VBOObject myobj = new VBOObject
            {
                vaoID = vao_id,
                color = Android.Graphics.Color.White,
                IndicsId = indics_id,
                IndicsLength = indices.Length,
                VertexId =vertex_id,
                TextureCoordId = uv_id,
                graphicElement = "TexPoint",
                drawOpaque = true,
                rotateObject = false,
                openGLType = BeginMode.Triangles
            };

            // An empty texture map makes InitGraphicBitmaps run first with Argb8888. Any
            // exception, such as renderType having no entry, goes to _mapDiagnostics only, so the
            // object is still added below, with TextureId left unset.
            try
            {
                if (_nodeTextures.Count == 0)
                {
                    InitGraphicBitmaps(Android.Graphics.Bitmap.Config.Argb8888);
                }
                myobj.TextureId = _nodeTextures[renderType];
            }
            catch (Exception ex)
            {
                _mapDiagnostics.MapDiagnostics(ex, "DrawPointWithTextureOpenTK");
            }

            // centroidOriginal is first reset to PlaneCoordinate.Invalid and then filled from
            // position through Copyfrom.
            myobj.centroidOriginal = PlaneCoordinate.Invalid;
            ((VBOObject)myobj).centroidOriginal.Copyfrom(position);
            AddVboToItsLayer(ref graphicObject, myobj);
            // The VBOObject keeps only GL ids for this point, not these arrays, so the locals are
            // no longer needed once the object is handed to its layer.
            texturedRawRectVertices = null;
            indices = null;
            texturedRawCoords = null;
            #endregion

        }
        #endregion
        #region Line Rendering

        /// <summary>
        /// Create or modify the 2D line VBO between the start and the end point.
        /// </summary>
        /// <param name="grpObject">The VBO object.</param>
        /// <param name="startPoint">The start position of the line.</param>
        /// <param name="endPoint">The end position of the line.</param>
        /// <param name="size">The line width</param>
        ///  <param name="color">The color of the line need to be created or modified</param>
        [Obsolete]
        private void DrawLineOpenTK_Old(ref VBOGraphicObject grpObject,
           PlaneCoordinate startPoint, PlaneCoordinate endPoint, float size, Android.Graphics.Color color)
        {

            // If either endpoint is null, nothing is drawn and no error is reported.
            if (startPoint != null && endPoint != null)
            {
                DrawLineOpenTK_Old(ref grpObject,
                    startPoint.easting, startPoint.northing, startPoint.level,
                    endPoint.easting, endPoint.northing, endPoint.level,
                    size, color);
            }
        }

        /// <summary>
        /// Builds one two-vertex line object. The doubles are cast to float, so large coordinates
        /// lose precision: near an easting of 2,600,000 a float can only step in 0.25 units.
        /// </summary>
        [Obsolete]
        private void DrawLineOpenTK_Old(ref VBOGraphicObject grpObject,
            double startE, double startN, double startH,
            double endE, double endN, double endH,
            float size, Android.Graphics.Color color)
        {
            #region Calculate Parameter

            float[] verticesArray = { (float)startE,
                (float)startN, (float)startH,
                (float)endE, (float)endN, (float)endH
            };
            //indices into the vbo that indicate the order in which to draw the vertices
            uint[] indicesArray = new uint[] { 0, 1 };
            uint vertex_id = 0, indices_id = 0, vao_id = 0;

            #endregion

            #region Graphics Memory Creation

            // While InitialLoading is set, no GL objects are made and the three ids stay 0. The
            // vertex and index arrays are still stored on the VBOObject.
            if (!InitialLoading)
            {
                #region Create VAO and bind to it

                GL.GenVertexArrays(1, out vao_id);
                CheckMapGLError();
                //bind the VAO for modification
                GL.BindVertexArray(vao_id);
                CheckMapGLError();

                #endregion
                #region Create vertices VB and save vertices

                GL.GenBuffers(1, out vertex_id);
                CheckMapGLError();
                GL.BindBuffer(BufferTarget.ArrayBuffer, vertex_id);
                CheckMapGLError();
                // Six floats are 24 bytes of vertex data; the two uint indices below take 8 bytes.
                GL.BufferData(BufferTarget.ArrayBuffer,
                                        (IntPtr)(verticesArray.Length * sizeof(float)),
                                        verticesArray, BufferUsage.DynamicDraw);
                CheckMapGLError();
                GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
                CheckMapGLError();

                #endregion
                #region Create indices VB and save the vertex order
                GL.GenBuffers(1, out indices_id);
                CheckMapGLError();
                GL.BindBuffer(BufferTarget.ElementArrayBuffer, indices_id);
                CheckMapGLError();
                GL.BufferData(BufferTarget.ElementArrayBuffer,
                                        (IntPtr)(indicesArray.Length * sizeof(UInt32)),
                                        indicesArray, BufferUsage.StaticDraw);

                CheckMapGLError();
                #endregion
                #region Unbind

                GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
                CheckMapGLError();
                GL.BindVertexArray(0);
                CheckMapGLError();

                #endregion
            }
            #endregion
            #region 3D Line Object Creation

            // BeginMode.Lines with indices 0 and 1 draws exactly one segment; lineWidth carries
            // size.
            VBOObject lineObject = new VBOObject
            {
                vaoID = vao_id,
                color = color,
                lineWidth = size,
                VertexId = vertex_id,
                IndicsId = indices_id,
                IndicsLength = indicesArray.Length,
                graphicElement = "2DLine",
                openGLType = BeginMode.Lines,
                verticesArray = verticesArray,
                indicesArray = indicesArray
            };
            #endregion
            AddVboToItsLayer(ref grpObject, lineObject);
        }


        /// <summary>
        /// Null endpoints are skipped silently here too, before the shared buffers are touched.
        /// </summary>
        private void DrawLineOpenTK(SolvarixRenderType renderType, 
            PlaneCoordinate startPoint, PlaneCoordinate endPoint, float size, OpenTK.Graphics.Color4 color)
        {
            
            if (startPoint != null && endPoint != null)
            {
                DrawLineOpenTK(renderType,
                    startPoint.easting, startPoint.northing, startPoint.level,
                    endPoint.easting, endPoint.northing, endPoint.level,
                    size, color);
            }
        }


        /// <summary>
        /// Appends one segment to the shared batch for renderType without any GL calls, so it can
        /// run many times per frame. The batch is only as large as the arrays that GetVertex
        /// returns.
        /// </summary>
        private void DrawLineOpenTK(SolvarixRenderType renderType,
           double startE, double startN, double startH, double endE, double endN, double endH,
          float size, OpenTK.Graphics.Color4 color)
        {
            // When rendering is stopped, it returns before GetBuffersIndex is called, so the batch
            // count is left unchanged.
            if (RenderingStopped)
                return;

            // If a write runs past the end of an array, the exception skips the
            // GetBuffersIndex(renderType, true) call, is raised as a map view error with code 1
            // and is logged. Any values already written for this line stay in the arrays.
            try
            {
                GetVertex(renderType, out float[] _verticesArray,
                    out float[] _colorsArray, out uint[] _indicesArray);

                // GetBuffersIndex(renderType, false) is read as the number of lines already in the
                // batch: each line takes 6 floats of position, 8 of color and 2 indices, so line n
                // starts at vertex slot 2n. Example: with 3 lines stored, positions start at 18,
                // colors at 24 and indices at 6, and the new indices are 6 and 7.
                int startVertex = (int)GetBuffersIndex(renderType, false);
                uint startIndice= (uint)(2 * startVertex);

                int vertexIndice = startVertex * 6;
                int colorIndice = startVertex * 8;
                // texIndice is the offset into _indicesArray: two entries per line.
                int texIndice = startVertex * 2;
                _verticesArray[vertexIndice + 0] = (float)startE;
                _verticesArray[vertexIndice + 1] = (float)startN;
                _verticesArray[vertexIndice + 2] = (float)startH;

                _verticesArray[vertexIndice + 3] = (float)endE;
                _verticesArray[vertexIndice + 4] = (float)endN;
                _verticesArray[vertexIndice + 5] = (float)endH;

                // Color4 components are floats, and both endpoints get the same RGBA, so a segment
                // has one flat colour and no gradient.
                _colorsArray[colorIndice + 0] = color.R;
                _colorsArray[colorIndice + 1] = color.G;
                _colorsArray[colorIndice + 2] = color.B;
                _colorsArray[colorIndice + 3] = color.A;
                _colorsArray[colorIndice + 4] = color.R;
                _colorsArray[colorIndice + 5] = color.G;
                _colorsArray[colorIndice + 6] = color.B;
                _colorsArray[colorIndice + 7] = color.A;

                _indicesArray[texIndice + 0] = startIndice;
                _indicesArray[texIndice + 1] = startIndice + 1;
                // Runs only after the position, colour and index slots are all written; its return
                // value is not used.
                GetBuffersIndex(renderType, true);
                return;
            }
            catch (Exception e)
            {
                RaiseOnMapViewError(e, 1);
                _mapDiagnostics.MapDiagnostics(e, "DrawLineOpenTK");
            }
        }

        /// <summary>
        /// Draws n−1 segments for n coordinates: 4 points give 3 segments, and fewer than 2 points
        /// draw nothing. A failure on one segment is reported with code −1, and the loop goes on to
        /// the next pair.
        /// </summary>
        private void DrawLinesOpenTK(SolvarixRenderType renderType, List<PlaneCoordinate> coordinates, float size, OpenTK.Graphics.Color4 color,
            bool drawClosed, int polyAreaTransparency, bool drawArea = false)
        {

            for (int i = 0; i < coordinates.Count - 1; i++)
            {
                try
                {

                    DrawLineOpenTK(renderType, coordinates[i], coordinates[i + 1],
                            size, color);

                }
                catch (Exception e)
                {
                    RaiseOnMapViewError(e, -1);
                    _mapDiagnostics.MapDiagnostics(e, "DrawLinesOpenTK");
                }
            }
        }


        #endregion

        #region Poly Line Rendering

        /// <summary>
        /// Flattens coordinates into x, y, z floats and passes them to CreatePolyLineOpenTK. With
        /// an empty list, reading verticesArray[0] throws, the empty catch swallows it, and an
        /// empty array is passed on.
        /// </summary>
        [Obsolete]
        private void DrawPolyLineOpenTK(ref VBOGraphicObject graphicObject, List<PlaneCoordinate> coordinates, float size,
            Android.Graphics.Color color, bool drawClosed, int polyAreaTransparency, bool drawArea = false)
        {
            float[] verticesArray = new float[coordinates.Count * 3];
            try
            {
                for (int i = 0, j = 0; j < verticesArray.Length; j += 3, i++)
                {
                    if (i < coordinates.Count)
                    {
                        verticesArray[j] = (float)coordinates[i].easting;
                        verticesArray[j + 1] = (float)coordinates[i].northing;
                        verticesArray[j + 2] = (float)coordinates[i].level;
                    }
                }

                //close the outline by repeating the first vertex when the last one differs
                if (drawArea || drawClosed)
                {
                    // A square (0,0),(1,0),(1,1),(0,1) at one level gives 12 floats. Because its
                    // first and last points differ, the first point is appended again, giving 15
                    // floats and 5 vertices.
                    float[] firstVertex = { verticesArray[0], verticesArray[1], verticesArray[2] };
                    int count = verticesArray.Length;
                    float[] lastVertex = { verticesArray[count - 3], verticesArray[count - 2], verticesArray[count - 1] };

                    // The test is "any difference greater than zero", so the first vertex is
                    // appended unless the last one matches it exactly in all three components.
                    if (Math.Abs(firstVertex[0] - lastVertex[0]) > 0f
                        || Math.Abs(firstVertex[1] - lastVertex[1]) > 0f
                        || Math.Abs(firstVertex[2] - lastVertex[2]) > 0f)
                    {
                        List<float> closedVertices = verticesArray.ToList();
                        closedVertices.Add(verticesArray[0]);
                        closedVertices.Add(verticesArray[1]);
                        closedVertices.Add(verticesArray[2]);
                        verticesArray = closedVertices.ToArray();
                    }
                }
            }
            catch
            {
            }
            CreatePolyLineOpenTK(ref graphicObject, verticesArray, size, color, drawClosed, polyAreaTransparency, drawArea, false);
        }

        /// <summary>
        /// Builds one VBOObject for a whole polyline, with sequential indices 0..n−1 where n is the
        /// array length divided by 3, so 15 floats give indices 0 to 4. GL buffers are made only
        /// when InitialLoading is false; the arrays are stored on the object either way.
        /// </summary>
        [Obsolete]
        private void CreatePolyLineOpenTK(ref VBOGraphicObject graphicObject, float[] verticesArray, float size,
            Android.Graphics.Color color, bool drawClosed, int polyAreaTransparency, bool drawArea = false, bool isEllipse = false)
        {
            uint vertex_id = 0, indices_id = 0, vao_id = 0;
            uint[] indicesArray = new uint[verticesArray.Length / 3];
            for (int i = 0; i < verticesArray.Length / 3; i++)
            {
                indicesArray[i] = (uint)i;
            }

            #region Graphics Memory Creation

            if (!InitialLoading)
            {
                GL.GenVertexArrays(1, out vao_id);
                CheckMapGLError();
                //bind the VAO for modification
                GL.BindVertexArray(vao_id);
                CheckMapGLError();

                GL.GenBuffers(1, out vertex_id);
                CheckMapGLError();
                GL.BindBuffer(BufferTarget.ArrayBuffer, vertex_id);
                CheckMapGLError();
                GL.BufferData(BufferTarget.ArrayBuffer,
                                        (IntPtr)(verticesArray.Length * sizeof(float)),
                                        verticesArray, BufferUsage.DynamicDraw);
                CheckMapGLError();
                GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
                CheckMapGLError();

                GL.GenBuffers(1, out indices_id);
                CheckMapGLError();
                GL.BindBuffer(BufferTarget.ElementArrayBuffer, indices_id);
                CheckMapGLError();
                GL.BufferData(BufferTarget.ElementArrayBuffer,
                                        (IntPtr)(indicesArray.Length * sizeof(UInt32)),
                                        indicesArray, BufferUsage.StaticDraw);
                CheckMapGLError();
                GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
                CheckMapGLError();
                GL.BindVertexArray(0);
                CheckMapGLError();
            }

            #endregion

            // drawArea overrides drawClosed: a filled area always uses TriangleFan. Otherwise
            // LineLoop or LineStrip is chosen.
            BeginMode drawMode = drawClosed ? BeginMode.LineLoop : BeginMode.LineStrip;
            if (drawArea)
                drawMode = BeginMode.TriangleFan;

            float opacity = 1f;
            // Transparency is applied only to a fully opaque colour: 30 turns alpha 255 into 255 ×
            // 0.7 = 178.5, which the byte cast cuts to 178. A colour that already has lower alpha
            // keeps it. When transparency is 0, opacity stays 1 whatever the colour's alpha is.
            if (polyAreaTransparency != 0)
            {
                if (color.A == 255)
                    color.A = (byte)(color.A * ((100d - polyAreaTransparency) / 100d));
                opacity = ConvertDroidColor(color).A;
            }

            // A graphic object named "StakeoutArrow" takes priority over isEllipse.
            // DrawPolyLineOpenTK always passes isEllipse as false.
            string graphicElement = "2DPolyLine";
            if (isEllipse)
                graphicElement = "Ellipse";
            if (graphicObject.Name.Equals("StakeoutArrow"))
                graphicElement = "StakeoutArrow";

            // drawOpaque is set to true exactly when polyAreaTransparency is non-zero. opacity
            // comes from the converted colour after the alpha change above.
            VBOObject polyObject = new VBOObject
            {
                vaoID = vao_id,
                color = color,
                lineWidth = size,
                VertexId = vertex_id,
                IndicsId = indices_id,
                IndicsLength = indicesArray.Length,
                drawOpaque = polyAreaTransparency != 0,
                graphicElement = graphicElement,
                openGLType = drawMode,
                verticesArray = verticesArray,
                indicesArray = indicesArray,
                opacity = opacity
            };
            // The finished object, with its GL ids or zeros and its arrays, goes to the same layer
            // hand-off that the point and single-line builders use.
            AddVboToItsLayer(ref graphicObject, polyObject);
        }

        #endregion

    }
}
