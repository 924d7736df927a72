using System;
using Android.Views;
using OpenTK.Graphics;
using OpenTK.Graphics.ES30;
using OpenTK.Platform.Android;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.Tools;
using AndroidColor = Android.Graphics.Color;
using Color = OpenTK.Graphics.Color4;

namespace Brimeto.Solvarix.MapView.Droid
{
    public partial class MapView : AndroidGameView, Interface.IMapView
    {
        #region Events
        /// <summary>
        /// Executes when a tap and hold press happens.
        /// </summary>
        /// <param name="motionEvent"><see cref="MotionEvent"/> Object</param>
        public void OnShowPress(MotionEvent motionEvent)
        {
            if (MapViewOnShowPress is null)
            {
                return;
            }
            // Press events carry no map coordinate, so a null coordinate is passed on.
            MapViewOnShowPress(this, new MapViewMotionEventArgs(motionEvent, (Coordinate)null));
        }
        #endregion Events

        #region Draw Rendering Methods
        /// <summary>
        /// Draws an ellipse using the specified render type and coordinates with the specified color and line width.
        /// </summary>
        /// <param name="portType">The render type of the ellipse.</param>
        /// <param name="center">The center coordinate of the ellipse.</param>
        /// <param name="radiusX">The radius of the ellipse in the X-axis.</param>
        /// <param name="radiusY">The radius of the ellipse in the Y-axis.</param>
        /// <param name="color">The color of the ellipse.</param>
        /// <param name="lineWidth">The width of the ellipse's line.</param>
        /// <param name="filled">Specifies whether the ellipse is filled or not.</param>
        /// <param name="rotation">The rotation angle of the ellipse.</param>
        private void DrawEllipseOpenTK(SolvarixRenderType portType, PlaneCoordinate center, float radiusX, float radiusY, AndroidColor color,
            float lineWidth = 1f, bool filled = false, int rotation = 0)
        {
            // Calculate the positions of the ellipse's vertices
            var vertexArray = CalculateEllipseVertices(center, radiusX, radiusY);

            try
            {
                // The loop stops at Length - 3 so that i + 5 stays in range; with 543 floats the
                // last segment starts at index 537 and reads up to 542.
                for (int i = 0; i < vertexArray.Length - 3; i += 3)
                {
                    // Each pass draws one segment from point i to the next point, because the loop
                    // steps by one point (3 floats).
                    this.DrawLineOpenTK(portType, vertexArray[i], vertexArray[i + 1], vertexArray[i + 2],
                        vertexArray[i + 3], vertexArray[i + 4], vertexArray[i + 5], lineWidth, GetOpenTKColor(color));
                }
            }
            catch (Exception ex)
            {
                RaiseOnMapViewError(ex, -1);
                this._mapDiagnostics.MapDiagnostics(ex, "DrawEllipseOpenTK");
            }
        }
        /// <summary>
        /// Draws an ellipse using the specified render type and coordinates with the specified color and line width.
        /// </summary>
        /// <param name="portType">The render type of the ellipse.</param>
        /// <param name="vboObject">The reference to graphic object of the ellipse.</param>
        /// <param name="center">The center coordinate of the ellipse.</param>
        /// <param name="radiusX">The radius of the ellipse in the X-axis.</param>
        /// <param name="radiusY">The radius of the ellipse in the Y-axis.</param>
        /// <param name="color">The color of the ellipse.</param>
        /// <param name="lineWidth">The width of the ellipse's line.</param>
        /// <param name="filled">Specifies whether the ellipse is filled or not.</param>
        /// <param name="rotation">The rotation angle of the ellipse.</param>
        [Obsolete]
        private void DrawEllipseOpenTK(SolvarixRenderType portType, ref VBOGraphicObject vboObject, PlaneCoordinate center, float radiusX, float radiusY, AndroidColor color,
            float lineWidth = 1f, bool filled = false, int rotation = 0)
        {
            // Calculate the positions of the ellipse's vertices
            var vertexArray = CalculateEllipseVertices(center, radiusX, radiusY);

            // The final flag passed as true, together with the closing vertex, makes the line
            // array end where it started.
            CreatePolyLineOpenTK(ref vboObject, vertexArray, lineWidth, color, true, rotation, filled, true);
        }
        /// <summary>
        /// Generates an ellipse centered at the specified coordinate with the given radii in the X and Y directions.
        /// </summary>
        /// <param name="center">The center coordinate of the ellipse.</param>
        /// <param name="radiusX">The radius of the ellipse in the X-axis.</param>
        /// <param name="radiusY">The radius of the ellipse in the Y-axis.</param>
        /// <returns>An array of float values representing the points on the ellipse.</returns>
        private float[] CalculateEllipseVertices(PlaneCoordinate center, float radiusX, float radiusY)
        {
            return CalculateEllipseVertices(center.easting, center.northing, center.level, radiusX, radiusY);
        }
        /// <summary>
        /// Calculates the vertices of an ellipse given its center coordinates and radii.
        /// The first vertex is repeated at the end to close the ellipse.
        /// </summary>
        /// <param name="centerX">The X coordinate of the center.</param>
        /// <param name="centerY">The Y coordinate of the center.</param>
        /// <param name="centerZ">The Z coordinate of the center.</param>
        /// <param name="radiusX">The radius of the ellipse in the X-axis.</param>
        /// <param name="radiusY">The radius of the ellipse in the Y-axis.</param>
        /// <returns>An array of float values representing the vertices of the ellipse.</returns>
        private float[] CalculateEllipseVertices(double centerX, double centerY, double centerZ, float radiusX, float radiusY)
        {
            // 180 perimeter points at 3 floats each plus one closing copy of the first point: 179
            // * 3 + 3 * 2 = 543 slots, of which 540 + 3 are written, so the last 3 floats stay 0.
            var points = new float[179 * 3 + 3 * 2];
            double x, y, z;
            int resultIndex = 0;
            float outX = 0, outY = 0, outZ = 0;

            for (int i = 0; i < 180; i++)
            {
                // Steps of 2π/180, so consecutive points are 2 degrees apart and i = 179 lands
                // just short of a full turn.
                var turning_angle = (2 * Math.PI * i) / (double)180;

                // Adding π to both sin and cos puts the first point at (centerX, centerY -
                // radiusY) and walks the ellipse from there.
                x = (double)(radiusX * Math.Sin(turning_angle + Math.PI) + centerX);
                y = (double)(radiusY * Math.Cos(turning_angle + Math.PI) + centerY);
                z = centerZ;

                // The first point is kept so the closing vertex after the loop matches it exactly.
                if (i == 0)
                {
                    outX = (float)x;
                    outY = (float)y;
                    outZ = (float)z;
                }

                points[resultIndex + 0] = (float)x;
                points[resultIndex + 1] = (float)y;
                points[resultIndex + 2] = (float)z;

                resultIndex += 3;
            }

            // The first point is repeated here so the outline closes back on itself.
            points[resultIndex + 0] = outX;
            points[resultIndex + 1] = outY;
            points[resultIndex + 2] = outZ;

            return points;
        }
        /// <summary>
        /// Used to create a circle path for solvarix elements.
        /// </summary>
        /// <param name="portType">The render type of the circle.</param>
        /// <param name="lat">Latitude</param>
        /// <param name="lon">Longitude</param>
        /// <param name="SolvarixColor">Color</param>
        /// <param name="radius">The diameter of the circle.</param>
        /// <param name="hasmarker">Whether the circle is filled.</param>
        /// <param name="fillring">Not used.</param>
        private void DrawCircle(SolvarixRenderType portType, double lat, double lon,
                        AndroidColor SolvarixColor, float radius, bool hasmarker, bool fillring = true)
        {
            var center = new PlaneCoordinate(lat, lon, 0);
            // The radius parameter is treated as a diameter, so radius 10 gives an ellipse with
            // both radii set to 5.
            var centerAdjustment = radius / 2;

            DrawEllipseOpenTK(portType, center, centerAdjustment, centerAdjustment, SolvarixColor, 1f,
                filled: hasmarker, rotation: 0);
        }
        /// <summary>
        /// Used to create a circle path for solvarix elements.
        /// </summary>
        /// <param name="portType">The render type of the circle.</param>
        /// <param name="vboObject">The reference to graphic object of the circle.</param>
        /// <param name="lat">Latitude</param>
        /// <param name="lon">Longitude</param>
        /// <param name="SolvarixColor">Color</param>
        /// <param name="radius">The diameter of the circle.</param>
        /// <param name="hasmarker">Whether the circle is filled.</param>
        /// <param name="fillring">Not used.</param>
        [Obsolete]
        private void DrawCircle(SolvarixRenderType portType, ref VBOGraphicObject vboObject, double lat, double lon,
                        AndroidColor SolvarixColor, float radius, bool hasmarker, bool fillring = true)
        {
            var center = new PlaneCoordinate(lat, lon, 0);
            var centerAdjustment = radius / 2;

            DrawEllipseOpenTK(portType, ref vboObject, center, centerAdjustment, centerAdjustment, SolvarixColor, 1f, filled: hasmarker, rotation: 0);
        }
        /// <summary>
        /// Writes the character quads of a text into the text buffers of the render type.
        /// </summary>
        /// <param name="topLeft">The anchor coordinate of the text.</param>
        /// <param name="portType">The render type whose text buffers are filled.</param>
        /// <param name="text">The text to write.</param>
        /// <param name="color">The color of the text.</param>
        /// <param name="scaler">The scale used for angled text.</param>
        /// <param name="maxWidth">The base size of the characters.</param>
        /// <param name="isAngleText">Whether the text is an angle label.</param>
        /// <param name="newLine">Not used.</param>
        /// <returns>True if the drawing was successful, false otherwise.</returns>
        private bool DrawBorderRectangleVBO(PlaneCoordinate topLeft,
                                                SolvarixRenderType portType, string text, Color color, float scaler, float maxWidth, bool isAngleText, bool newLine)
        {
            // Empty text writes no quads and reports failure; a null text is not handled here and
            // would fail at text.Length.
            if (text == "")
            {
                return false;
            }
            //Check wether I can find buffer for GPU Rendering
            GetTextBuffer(portType, out var text_buffer, out var text_elem_data, out var text_color, out var text_anchor, out var text_indicies);
            var start = GetTextList(portType, false);
            // A -1 slot from GetTextList or any missing buffer means nothing can be written, so
            // the method returns before touching the arrays.
            if (start == -1 || text_buffer == null || text_elem_data == null || text_color == null || text_anchor == null || text_indicies == null)
            {
                return false;
            }
            // The texture cell size comes from a 33 by 66 glyph cell divided by _fontAtlasWidth and _fontAtlasHeight; _fontAtlasWidth
            // or _fontAtlasHeight equal to zero would give an infinite size.
            var charwidth = 33 / (float)_fontAtlasWidth;
            var charheight = 66 / (float)_fontAtlasHeight;

            // ht is the step between characters, wd is the quad extent along northing and vt is
            // the extent along easting, all scaled by maxWidth.
            var ht = 8f * maxWidth;
            var wd = 22f * maxWidth;
            var vt = 11f * maxWidth;

            var lat2 = (float)topLeft.easting; var lon2 = (float)topLeft.northing; var ele2 = (float)topLeft.level;

            if (isAngleText)
            {
                //Calculate new text dimensions
                wd *= scaler / 22f; vt *= scaler / 22f; ht *= scaler / 22f;
                // Angle labels are shifted back along northing by two thirds of their width; with
                // wd 44 that is about 29.3 units.
                lon2 -= wd * 2f / 3f;
            }
            else
            {
                //Default font size
                wd /= 18f; vt /= 18f; ht /= 18f;
            }

            for (int j = 0; j < text.Length; j++)
            {
                char curChar = text[j];

                //Calculate the texture coordinates for the character in a grid of 16 characters per row
                float uvtx = curChar % 16 * charwidth;
                // Integer division picks the atlas row, so the character code 65 lands in column 1
                // of row 4.
                float uvty = curChar / 16 * charheight;

                // Each character slot owns 4 vertices (12 position floats, 12 colour floats, 12
                // anchor floats, 8 UV floats) and 6 indices; all offsets must stay tied to the
                // same slot number.
                var vertex_start = (uint)(4 * start);
                var colorstart = start * 12;
                var index_start = start * 6;
                var teustart = start * 8;
                var text_start = start * 12;
                var anchor_start = start * 12;

                try
                {
                    // The four corners run bottom-left, bottom-right, top-left, top-right, and the
                    // index order below relies on this.
                    text_buffer[text_start] = lat2;
                    text_buffer[text_start + 1] = lon2;
                    text_buffer[text_start + 2] = ele2;

                    text_buffer[text_start + 3] = lat2 + vt;
                    text_buffer[text_start + 4] = lon2;
                    text_buffer[text_start + 5] = ele2;

                    text_buffer[text_start + 6] = lat2;
                    text_buffer[text_start + 7] = lon2 + wd;
                    text_buffer[text_start + 8] = ele2;

                    text_buffer[text_start + 9] = lat2 + vt;
                    text_buffer[text_start + 10] = lon2 + wd;
                    text_buffer[text_start + 11] = ele2;

                    text_elem_data[teustart] = uvtx;
                    text_elem_data[teustart + 1] = uvty;

                    text_elem_data[teustart + 2] = uvtx + charwidth;
                    text_elem_data[teustart + 3] = uvty;

                    text_elem_data[teustart + 4] = uvtx;
                    text_elem_data[teustart + 5] = uvty + charheight;

                    text_elem_data[teustart + 6] = uvtx + charwidth;
                    text_elem_data[teustart + 7] = uvty + charheight;

                    // Only RGB is stored per vertex; the alpha of the colour is not written.
                    text_color[colorstart] = color.R;
                    text_color[colorstart + 1] = color.G;
                    text_color[colorstart + 2] = color.B;

                    text_color[colorstart + 3] = color.R;
                    text_color[colorstart + 4] = color.G;
                    text_color[colorstart + 5] = color.B;

                    text_color[colorstart + 6] = color.R;
                    text_color[colorstart + 7] = color.G;
                    text_color[colorstart + 8] = color.B;

                    text_color[colorstart + 9] = color.R;
                    text_color[colorstart + 10] = color.G;
                    text_color[colorstart + 11] = color.B;

                    // Every corner gets the unshifted anchor so all the characters of a label
                    // share one reference point, even after the angle shift.
                    text_anchor[anchor_start] = (float)topLeft.easting;
                    text_anchor[anchor_start + 1] = (float)topLeft.northing;
                    text_anchor[anchor_start + 2] = (float)topLeft.level;

                    text_anchor[anchor_start + 3] = (float)topLeft.easting;
                    text_anchor[anchor_start + 4] = (float)topLeft.northing;
                    text_anchor[anchor_start + 5] = (float)topLeft.level;

                    text_anchor[anchor_start + 6] = (float)topLeft.easting;
                    text_anchor[anchor_start + 7] = (float)topLeft.northing;
                    text_anchor[anchor_start + 8] = (float)topLeft.level;

                    text_anchor[anchor_start + 9] = (float)topLeft.easting;
                    text_anchor[anchor_start + 10] = (float)topLeft.northing;
                    text_anchor[anchor_start + 11] = (float)topLeft.level;

                    // Two triangles (0,1,2) and (1,2,3) cover the quad, with indices offset by 4
                    // times the slot number.
                    text_indicies[index_start] = vertex_start;
                    text_indicies[index_start + 1] = 1 + vertex_start;
                    text_indicies[index_start + 2] = 2 + vertex_start;
                    text_indicies[index_start + 3] = 1 + vertex_start;
                    text_indicies[index_start + 4] = 2 + vertex_start;
                    text_indicies[index_start + 5] = 3 + vertex_start;

                    // The next character moves along easting by ht, and a fresh slot is claimed
                    // only after this slot has been filled.
                    lat2 += ht;
                    start = GetTextList(portType, true);
                }
                catch (Exception ex)
                {
                    RaiseOnMapViewError(ex, -1);
                    _mapDiagnostics.MapDiagnostics(ex, "DrawTextBufferArray");
                    // The error is logged and then rethrown, so callers see the failure and the
                    // slots written before it remain filled.
                    throw;
                }
            }

            return true;
        }
        /// <summary>
        /// Sets the color of the text stored in the buffers of the render type and lowers its text count.
        /// </summary>
        /// <param name="portType">The render type whose text buffers are changed.</param>
        /// <param name="bufferObject">The buffer object that holds the text position.</param>
        /// <param name="color">The new color of the text.</param>
        private void UpdateTextColor(SolvarixRenderType portType, VBOBufferObject bufferObject, Color color)
        {
            GetTextBuffer(portType, out var text_buffer, out var text_elem_data, out var text_color, out var text_anchor, out var text_indicies);
            if (text_buffer == null || text_elem_data == null || text_anchor == null || text_indicies == null || text_color == null)
            {
                return;
            }

            int objectCount;
            // For the three text types every character slot of the object is recoloured; any other
            // type only recolours one slot.
            if (portType == SolvarixRenderType.SolvarixText || portType == SolvarixRenderType.TemporaryGraphicText || portType == SolvarixRenderType.SolvarixNodeText)
            {
                objectCount = bufferObject.ObjectLength;
            }
            else
            {
                objectCount = 1;
            }

            for (int i = 0; i < objectCount; i++)
            {
                // ListIndex is used directly as a float offset into the colour array, with 12
                // floats for each character.
                var colorstart = bufferObject.ListIndex + i * 12;

                // Each slot's 12 floats hold 4 vertices of RGB, so the inner loop steps by 3.
                for (int j = 0; j < 12; j += 3)
                {
                    text_color[colorstart + j] = color.R;
                    text_color[colorstart + j + 1] = color.G;
                    text_color[colorstart + j + 2] = color.B;
                }
            }

            // After the recolour the counter that belongs to this render type is lowered by one.
            if (portType == SolvarixRenderType.SolvarixText)
            {
                _drawnSolvarixTextVersion--;
            }
            else if (portType == SolvarixRenderType.TemporaryGraphicText)
            {
                _drawnTempTextVersion--;
            }
            else if (portType == SolvarixRenderType.SolvarixNodeText)
            {
                _drawnNodeCount--;
            }
            else
            {
                _drawnGraphicVersion--;
            }
        }
        #endregion Draw Rendering Methods

        #region generic array methods
        /// <summary>
        /// Stores text in the specified order and configuration.
        /// </summary>
        /// <param name="vboObject">The buffer object where the text will be stored.</param>
        /// <param name="orderIndex">The index of the order in which the text is stored.</param>
        /// <param name="text">The text to be stored.</param>
        /// <param name="lat">The latitude coordinate for the text.</param>
        /// <param name="lon">The longitude coordinate for the text.</param>
        /// <param name="size">The size of the text.</param>
        /// <param name="maxWidth">The maximum width of the text.</param>
        /// <param name="color">The color of the text.</param>
        /// <param name="FontType">The font type of the text.</param>
        /// <param name="style">The style of the text.</param>
        /// <param name="isBorder">Specifies whether the text has a border.</param>
        /// <param name="isShadow">Specifies whether the text has a shadow.</param>
        /// <param name="zoomLevel">The zoom level.</param>
        private void StoreText(ref VBOGraphicObject vboObject, int orderIndex, string text,
            float lat, float lon, int size, int maxWidth,
            AndroidColor color, int FontType,
            DrawingTextStyles style, bool isBorder, bool isShadow, double zoomLevel = 1d)
        {
            var glText = new TextRendering(Context,
                color,
                FontType,
                zoomLevel,
                style,
                isBorder,
                isShadow,
                0.00085f);

            try
            {
                glText.StoreText(text, lat, lon, size, maxWidth, orderIndex, ref vboObject);
            }
            finally
            {
                // The renderer reference is dropped even when StoreText throws; the exception
                // itself still reaches the caller.
                glText = null;
            }
        }

        /// <summary>
        /// Draws a filled rectangle whose color alternates between even and odd rows.
        /// </summary>
        /// <param name="vboObject">The graphic object that receives the rectangle.</param>
        /// <param name="vec">The ids of the vertex array, vertex buffer and index buffer.</param>
        /// <param name="rowIndex">The index of the row.</param>
        /// <param name="x">The x-coordinate of the rectangle.</param>
        /// <param name="y">The y-coordinate of the rectangle.</param>
        /// <param name="width">The width of the rectangle.</param>
        /// <param name="height">The height of the rectangle.</param>
        private void DrawAlternatingRowRectangle(VBOGraphicObject vboObject, uint[] vec, int rowIndex, int x, int y, int width, int height)
        {
            AndroidColor rowColor;

            // Even rows use the dark colour and odd rows use the light one, so row 0 is dark.
            if (rowIndex % 2 == 0)
            {
                rowColor = ColorHelper.GetColor(_context, Resource.Color.SolvarixTextColorDark);
            }
            else
            {
                rowColor = ColorHelper.GetColor(_context, Resource.Color.SolvarixTextColorLight);
            }

            DrawRectangleVBO(ref vboObject, vec, x, y, width, height, rowColor, 1f, true);
        }
        /// <summary>
        /// Draws a rectangle using Vector Buffer Objects (VBOs) in OpenGL and adds it to the graphic object.
        /// </summary>
        /// <param name="vboObject">The graphic object that receives the rectangle.</param>
        /// <param name="vec">The ids of the vertex array, vertex buffer and index buffer; zero ids are generated.</param>
        /// <param name="x">The x-coordinate of the rectangle.</param>
        /// <param name="y">The y-coordinate of the rectangle.</param>
        /// <param name="w">The width of the rectangle.</param>
        /// <param name="h">The height of the rectangle.</param>
        /// <param name="Color">The color of the rectangle.</param>
        /// <param name="lineWidth">The line width of the rectangle.</param>
        /// <param name="filled">Specifies whether the rectangle is filled.</param>
        private void DrawRectangleVBO(ref VBOGraphicObject vboObject, uint[] vec, float x, float y, float w, float h, Android.Graphics.Color Color,
            float lineWidth = 1f, bool filled = true)
        {
            float[] vertexArray;

            if (filled)
            {
                // Filled rectangles are drawn as a triangle strip, so the corner order is zigzag:
                // bottom-left, bottom-right, top-left, top-right.
                vertexArray = new float[] { x, y, 0f, x + w, y, 0f, x, y + h, 0f, x + w, y + h, 0f };
            }
            else
            {
                // Outlines are drawn as a line loop, so the corners go around the perimeter.
                vertexArray = new float[] { x, y, 0f, x + w, y, 0f, x + w, y + h, 0f, x, y + h, 0f };
            }

            var indexArray = new uint[] { 0, 1, 2, 3 };

            uint vaoId, vertexId, indicsId;

            // An id is reused only when vec holds exactly three entries and that entry is
            // non-zero; otherwise a new id is generated each time.
            if (vec.Length == 3 && vec[0] != 0)
            {
                vaoId = vec[0];
            }
            else
            {
                GL.GenVertexArrays(1, out vaoId); CheckMapGLError();
            }

            GL.BindVertexArray(vaoId); CheckMapGLError();

            if (vec.Length == 3 && vec[1] != 0)
            {
                vertexId = vec[1];
            }
            else
            {
                GL.GenBuffers(1, out vertexId); CheckMapGLError();
            }

            GL.BindBuffer(BufferTarget.ArrayBuffer, vertexId); CheckMapGLError(); // vertex coordinate values

            // Reading the size tells a new buffer (size 0) apart from a reused one, which is
            // updated in place.
            GL.GetBufferParameter(BufferTarget.ArrayBuffer, BufferParameterName.BufferSize, out int BuffSize); CheckMapGLError();

            if (BuffSize <= 0)
            {
                // Only the first upload allocates storage, 12 floats or 48 bytes; later calls
                // overwrite those same 48 bytes with BufferSubData.
                GL.BufferData(BufferTarget.ArrayBuffer, new IntPtr(vertexArray.Length * sizeof(float)), vertexArray, BufferUsage.DynamicDraw); CheckMapGLError();
            }
            else
            {
                // BufferSubData needs the earlier allocation to be at least 48 bytes.
                GL.BufferSubData(BufferTarget.ArrayBuffer, IntPtr.Zero, new IntPtr(vertexArray.Length * sizeof(float)), vertexArray); CheckMapGLError();
            }

            GL.BindBuffer(BufferTarget.ArrayBuffer, 0); CheckMapGLError(); // now we unbind the Array Buffer

            if (vec.Length == 3 && vec[2] != 0)
            {
                indicsId = vec[2];
            }
            else
            {
                GL.GenBuffers(1, out indicsId); CheckMapGLError();
            }

            // The index data is uploaded only when the vertex buffer was new; a reused index id is
            // expected to already hold the four indices.
            if (BuffSize == 0)
            {
                GL.BindBuffer(BufferTarget.ElementArrayBuffer, indicsId); CheckMapGLError();

                GL.BufferData(BufferTarget.ElementArrayBuffer,
                    new IntPtr(indexArray.Length * sizeof(uint)),
                    indexArray, BufferUsage.StaticDraw); CheckMapGLError();

                GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0); CheckMapGLError();
            }

            // The vertex array is unbound so later buffer binds cannot change it by accident.
            GL.BindVertexArray(0); CheckMapGLError();

            var rectangle = new VBOObject
            {
                vaoID = vaoId,
                color = Color,
                lineWidth = lineWidth,
                IndicsId = indicsId,
                IndicsLength = indexArray.Length,
                VertexId = vertexId,
            };

            if (filled)
            {
                rectangle.openGLType = BeginMode.TriangleStrip;
                rectangle.graphicElement = "RectangleFilled";
            }
            else
            {
                rectangle.openGLType = BeginMode.LineLoop;
                rectangle.graphicElement = "RectangleNotFilled";
            }

            AddVboToItsLayer(ref vboObject, rectangle);
        }
        private Color GetOpenTKColor(AndroidColor color)
        {
            // The Android byte channels 0–255 are passed on to the OpenTK colour constructor.
            return new Color(color.R, color.G, color.B, color.A);
        }
        private float ScaleCharacterWidth(double width)
        {
            // The width is divided by 6 and then scaled by aga.
            return (float)(width / 6d * aga);
        }
        #endregion
    }
}
