/*
 * Computes map-coordinate vertex data for overlay objects, writes it into OpenGL ES buffers that
 * already exist, and draws the buffered line graphics. UpdateObjectVertices turns an object's
 * planar centroid and its pixel offsets into a text or marker quad, an ellipse, an arrow, a
 * polyline or a single segment, and overwrites the start of the object's vertex buffer; it does
 * nothing unless the shared _verticesChanged flag is set. RenderGraphicLayer sends most render
 * types to RenderGraphicObjects. For the two buffered types it compares GetBuffersIndex with the
 * last value it saw, so DrawBufferGraphics re-uploads only after a change and sets attribute
 * pointers only on the first nonzero value. DrawBufferGraphics gets its arrays from GetVertex and
 * its ids from GetLineBuffers, may rebuild point-graphic vertices, uploads, draws indexed lines
 * and then resets the GL state it changed. Every GL call is followed by CheckMapGLError.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Util;
using OpenTK.Graphics.ES30;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Interface;

namespace Brimeto.Solvarix.MapView.Droid
{
    public partial class MapView : OpenTK.Platform.Android.AndroidGameView, IMapView
    {
        /// <summary>
        /// Recomputes one object's vertices from its current centroid and the render type, then
        /// writes them from byte offset 0 of its vertex buffer. The buffer is never resized here,
        /// so whoever allocated it must have reserved at least as many floats as the chosen shape
        /// produces. For 2DLine, lineIndex is a 1-based segment number.
        /// </summary>
        private void UpdateObjectVertices(SolvarixRenderType renderType, VBOObject vboObject, int lineIndex = 1)
        {

            // Nothing is recomputed while _verticesChanged is false; the caller must retry once it turns true.
            if (!_verticesChanged)
            {
                return;
            }

            if (vboObject == null)
            {
                return;
            }

            // This is a reference comparison, so only the PlaneCoordinate.Invalid instance itself
            // is skipped; a separate coordinate holding equal values is processed.
            if (!ReferenceEquals(vboObject.centroidOriginal, PlaneCoordinate.Invalid))
            {
                // A nonpositive VertexId means there is no buffer to write into, so nothing is
                // computed.
                if (vboObject.VertexId <= 0)
                {
                    return;
                }

                float size;
                // The text and node types share afy, the cursor uses afz and point bitmaps use
                // aga. The 0 default applies only to types that the next switch sizes by other
                // means or not at all.
                switch (renderType)
                {
                    case SolvarixRenderType.SolvarixNodes:
                    case SolvarixRenderType.SolvarixText:
                    case SolvarixRenderType.FocusGraphicText:
                    case SolvarixRenderType.TemporaryGraphicText:
                    case SolvarixRenderType.SolvarixNodeText:
                        size = afy;
                        break;
                    case SolvarixRenderType.GNSSCursor:
                        size = afz;
                        break;
                    case SolvarixRenderType.SolvarixPointBitmaps:
                        size = aga;
                        break;
                    default:
                        size = 0f;
                        break;
                }

                float[] vertices = null;
                switch (renderType)
                {
                    case SolvarixRenderType.SolvarixNodes:
                    case SolvarixRenderType.SolvarixText:
                    case SolvarixRenderType.GNSSCursor:
                    case SolvarixRenderType.FocusGraphicText:
                    case SolvarixRenderType.TemporaryGraphicText:
                    case SolvarixRenderType.SolvarixNodeText:
                    case SolvarixRenderType.SolvarixPointBitmaps:
                        // Text is drawn as a rectangle whose lower-left corner is offset from the
                        // centroid. Only VBOTextObject instances produce vertices, so any other
                        // object marked 2DText leaves vertices null and nothing is uploaded.
                        if (vboObject.graphicElement.Equals("2DText"))
                        {
                            double offsetX, offsetY, left, bottom;
                            offsetX = 0;
                            // These starting offsets are used only by CalcZoomAdjustments, which
                            // receives them by ref; the fixed-size branch overwrites both before
                            // calling CalcAdustments.
                            offsetY = size / 3;
                            if (vboObject.drawfixedSize)
                            {
                                float scaledSize = size;

                                // Focus text is shifted by the full size on both axes and skips
                                // the rotation-dependent scaling below.
                                if (renderType==SolvarixRenderType.FocusGraphicText)
                                {
                                    offsetX = scaledSize;
                                    offsetY = scaledSize;
                                }
                                else
                                {
                                    var rotation=RotationAngle;
                                    // Scaling happens only when the map is unrotated, and
                                    // scaledSize feeds only the offsets, not the text rectangle's
                                    // width or height. Example: size 2 gives 3, so the offsets are
                                    // -1 and 1. Size 6 gives 6 × (1.7 + 0.02) = 10.32, so the
                                    // offsets are about -3.44 and 3.44. A size of 0.5 or less
                                    // stays unchanged.
                                    if (rotation.Equals(0f))
                                    {
                                        if (scaledSize > .5f && scaledSize <= 3)
                                        {
                                            scaledSize *= 1.5f;
                                        }
                                        else if (scaledSize > 3)
                                        {
                                            // The growth factor is evaluated before the
                                            // multiplication: 1.7 plus one percent of a third of
                                            // the size.
                                            scaledSize *= 1.7f + scaledSize / 3 / 100;
                                        }
                                    }

                                    offsetX = -scaledSize / 3;
                                    offsetY = scaledSize / 3;
                                }
                               CalcAdustments(renderType, ref offsetX, ref offsetY);
                            }
                            else
                            {
                                CalcZoomAdjustments(renderType, size, ref offsetX, ref offsetY);
                            }

                            // The offsets are subtracted, so a negative offsetX places the text to
                            // the right of the centroid. For example, offsetX -3.44 puts left at
                            // easting + 3.44.
                            left = vboObject.centroidOriginal.easting - offsetX;
                            bottom = vboObject.centroidOriginal.northing - offsetY;
                            VBOTextObject textObject = vboObject as VBOTextObject;
                            if (textObject!=null)
                            {
                                float width, height;
                                
                                height = textObject.textHeight;
                                width = textObject.textWidth;
                                if (vboObject.drawfixedSize)
                                {
                                    // Fixed-size text scales its measured size by size/50, or by
                                    // size/15 for focus text. For example, textWidth 100 with size
                                    // 2 gives 4 map units, or about 13.3 for focus text.
                                    // Zoom-dependent text divides by 4.5 instead, so 100 becomes
                                    // about 22.2.
                                    int divisor;
                                    divisor = 50;
                                    if(renderType==SolvarixRenderType.FocusGraphicText)
                                    {
                                        divisor = 15;
                                    }
                                    width = width * size / divisor;
                                    height = height * size / divisor;
                                }
                                else
                                {
                                    width = width / 4.5f;
                                    height = height / 4.5f;
                                }

                                // Twelve floats hold four corners in the order lower-left,
                                // lower-right, upper-left, upper-right, with the centroid level as
                                // z. The drawing code depends on this order and count matching the
                                // buffer.
                                vertices = new float[]{
                                        (float) left,
                                        (float) bottom,
                                        (float) vboObject.centroidOriginal.level,
                                        (float) (left+width),
                                        (float) bottom,
                                        (float) vboObject.centroidOriginal.level,
                                        (float) left,
                                        (float) (bottom+height),
                                        (float) vboObject.centroidOriginal.level,
                                        (float) (left+width),
                                        (float) (bottom+height),
                                        (float) vboObject.centroidOriginal.level
                                    };
                            }
                        }
                        else
                        {
                            // Non-text markers form a square of side 2 × size centred on the
                            // centroid, with corners in the same order as the text quad. For
                            // example, size 1.5 at (100, 200) spans 98.5 to 101.5 in easting and
                            // 198.5 to 201.5 in northing.
                            vertices = new float[]{
                                (float) (vboObject.centroidOriginal.easting-size),
                                (float) (vboObject.centroidOriginal.northing-size),
                                (float) vboObject.centroidOriginal.level,
                                (float) (vboObject.centroidOriginal.easting+size),
                                (float) (vboObject.centroidOriginal.northing-size),
                                (float) vboObject.centroidOriginal.level,
                                (float) (vboObject.centroidOriginal.easting-size),
                                (float) (vboObject.centroidOriginal.northing+size),
                                (float) vboObject.centroidOriginal.level,
                                (float) (vboObject.centroidOriginal.easting+size),
                                (float) (vboObject.centroidOriginal.northing+size),
                                (float) vboObject.centroidOriginal.level
                            };
                        }

                        break;
                    case SolvarixRenderType.TemporaryNodeMarker:
                    case SolvarixRenderType.PointWithGraphic:
                    case SolvarixRenderType.StoredStakedPoints:
                    case SolvarixRenderType.StakeFixedGraphics:
                        // Indexing offsetPointList or GNSSCursors can throw here. The exception is
                        // reported through RaiseOnMapViewError and the diagnostics instead of
                        // propagating, and if vertices was not yet assigned nothing is uploaded.
                        try
                        {
                            float halfWidth=0;
                            float halfHeight = 0;
                            PlaneCoordinate centroid = vboObject.centroidOriginal;
                            System.Drawing.Point point;
                            double midEasting, midNorthing, midLevel, angle, lengthX, lengthY, headX, headY;
                          
                            List<PlaneCoordinate> coordinates = new List<PlaneCoordinate>();
                            // The half axes come from the pixel distance between the first two
                            // offset points. For example, (0,0) and (20,10) give half sizes of 10
                            // and 5 pixels, which are then converted to planar units.
                            if(vboObject.graphicElement.Equals("Ellipse"))
                            {
                                point = vboObject.offsetPointList[1];
                                halfWidth = Math.Abs(point.X - vboObject.offsetPointList[0].X) / 2f;
                                halfHeight = Math.Abs(point.Y - vboObject.offsetPointList[0].Y) / 2f;
                               vertices = CalculateEllipseVertices(centroid, ConvertPixelToPlanarOffset(halfWidth), ConvertPixelToPlanarOffset(halfHeight));
                            }
                            else if(vboObject.graphicElement.Equals("2DPolyLine") ||
                                vboObject.graphicElement.Equals("2DLine") || vboObject.graphicElement.Equals("StakeoutArrow"))
                            {
                                // The arrow lies on the line from GNSSCursors[1] toward the
                                // centroid and is centred on their midpoint. offsetPointList[0].X
                                // sets its length and .Y sets its half head width. Example:
                                // centroid (10,0), cursor (0,0), with conversions of 4 and 1,
                                // gives angle 0 and a midpoint shifted from (5,0) to (3,0). The
                                // closed outline is then (3,0), (3,1), (7,0), (3,-1), (3,0).
                                if(vboObject.graphicElement.Equals("StakeoutArrow"))
                                {
                                    double deltaEasting = centroid.easting - GNSSCursors[1].PlaneCoord.easting;
                                    double deltaNorthing = centroid.northing - GNSSCursors[1].PlaneCoord.northing;
                                    midEasting = (centroid.easting + GNSSCursors[1].PlaneCoord.easting) / 2;
                                    midNorthing = (centroid.northing + GNSSCursors[1].PlaneCoord.northing) / 2;
                                    midLevel = (centroid.level + GNSSCursors[1].PlaneCoord.level) / 2;
                                    angle = Math.Atan2(deltaNorthing, deltaEasting);
                                    point = vboObject.offsetPointList[0];
                                    lengthX = ConvertPixelToPlanarOffset(point.X) * Math.Cos(angle);
                                    point = vboObject.offsetPointList[0];
                                    lengthY = ConvertPixelToPlanarOffset(point.X) * Math.Sin(angle);
                                    point = vboObject.offsetPointList[0];
                                    headX = ConvertPixelToPlanarOffset(point.Y) * Math.Cos(angle + Math.PI / 2);
                                    point = vboObject.offsetPointList[0];
                                    headY = ConvertPixelToPlanarOffset(point.Y) * Math.Sin(angle + Math.PI / 2);
                                    midEasting -= lengthX / 2;
                                    midNorthing -= lengthY / 2;
                                    coordinates.Add(new PlaneCoordinate(midEasting, midNorthing, midLevel));
                                    coordinates.Add(new PlaneCoordinate(midEasting+headX, midNorthing+headY, midLevel));
                                    coordinates.Add(new PlaneCoordinate(midEasting+lengthX, midNorthing+lengthY, midLevel));
                                    coordinates.Add(new PlaneCoordinate(midEasting-headX, midNorthing-headY, midLevel));
                                    coordinates.Add(new PlaneCoordinate(midEasting, midNorthing, midLevel));
                                }
                                else
                                {
                                    // Each pixel offset is added in easting and subtracted in
                                    // northing, because screen y grows downward while northing
                                    // grows upward. A segment's start is skipped when IsEqual
                                    // reports it matches the previous end, so consecutive segments
                                    // do not repeat their shared point. Fewer than two offset
                                    // points leave coordinates empty.
                                    for (int i = 0; i < vboObject.offsetPointList.Count - 1; i++)
                                    {
                                        PlaneCoordinate start, end;
                                        start = new PlaneCoordinate(centroid.easting + ConvertPixelToPlanarOffset(vboObject.offsetPointList[i].X), centroid.northing - ConvertPixelToPlanarOffset(vboObject.offsetPointList[i].Y), centroid.level);
                                        end = new PlaneCoordinate(centroid.easting + ConvertPixelToPlanarOffset(vboObject.offsetPointList[i + 1].X), centroid.northing - ConvertPixelToPlanarOffset(vboObject.offsetPointList[i + 1].Y), centroid.level);
                                        if (coordinates.Count == 0 || !start.IsEqual(coordinates.Last(),0))
                                        {
                                            coordinates.Add(start);
                                        }
                                        coordinates.Add(end);
                                    }
                                }
                                
                                // Polylines and arrows are flattened into consecutive x, y, z
                                // triples, one per collected coordinate.
                                if(vboObject.graphicElement.Equals("2DPolyLine")||
                                    vboObject.graphicElement.Equals("StakeoutArrow"))
                                {
                                    vertices = new float[coordinates.Count * 3];

                                    int coordinateIndex = 0;
                                    for (int vertexIndex = 0; vertexIndex < vertices.Length; vertexIndex += 3)
                                    {
                                        if (coordinateIndex < coordinates.Count)
                                        {
                                            vertices[vertexIndex] = (float)coordinates[coordinateIndex].easting;
                                            vertices[vertexIndex + 1] = (float)coordinates[coordinateIndex].northing;
                                            vertices[vertexIndex + 2] = (float)coordinates[coordinateIndex].level;
                                        }

                                        coordinateIndex++;
                                    }
                                }
                                else if(vboObject.graphicElement.Equals("2DLine"))
                                {
                                    // The segment number is mapped to a coordinate index as
                                    // lineIndex × 2 − 2. For example, 1 becomes 0, 2 becomes 2 and
                                    // 3 becomes 4, and the two coordinates starting there are
                                    // used. A result below 0, or one without a following
                                    // coordinate, leaves vertices null.
                                    lineIndex *= 2;
                                    lineIndex -= 2;
                                    if (lineIndex >= 0 && coordinates.Count > lineIndex + 1)
                                    {
                                        vertices = new float[] {
                                        (float)coordinates[lineIndex].easting,
                                        (float)coordinates[lineIndex].northing,
                                        (float)coordinates[lineIndex].level,
                                        (float)coordinates[lineIndex + 1].easting,
                                        (float)coordinates[lineIndex + 1].northing,
                                        (float)coordinates[lineIndex + 1].level
                                        };
                                    }

                                }
                            }

                            coordinates = null;
                        }
                        catch (Exception ex)
                        {
                            RaiseOnMapViewError(ex, -1);
                            _mapDiagnostics.MapDiagnostics(ex, "Update vertices");
                        }

                        break;
                }

                // A null result covers unhandled render types, non-text objects marked 2DText, an
                // invalid line index and an exception caught above; in each case the buffer keeps
                // its previous contents.
                if (vertices == null)
                {
                    return;
                }

                // Four bytes are written per float. The array buffer is unbound afterwards so
                // later buffer calls do not write into this object's buffer by accident.
                GL.BindBuffer(BufferTarget.ArrayBuffer, vboObject.VertexId);
                CheckMapGLError();
                GL.BufferSubData(BufferTarget.ArrayBuffer, IntPtr.Zero, (IntPtr)(vertices.Length * 4), vertices);
                CheckMapGLError();
                GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
                CheckMapGLError();
                vertices = null;
            }
        }

        /// <summary>
        /// With drawArrays set only the vertex buffer id decides; otherwise both ids must be
        /// nonzero.
        /// </summary>
        private bool HasDrawableBuffers(bool drawArrays, uint indexId, uint vertexId)
        {
            if (drawArrays)
            {
                return vertexId != 0;
            }

            // indexId is unsigned, so this test can only catch 0.
            if (indexId <= 0)
            {
                return false;
            }

            return vertexId != 0;
        }

        /// <summary>
        /// Only SolvarixGraphic and PointWithGraphic draw through DrawBufferGraphics; every other type goes to RenderGraphicObjects
        /// and returns.
        /// </summary>
        private void RenderGraphicLayer(SolvarixRenderType renderType)
        {
            // This stays false unless the buffer index for the type has changed since it was last
            // drawn, and it tells DrawBufferGraphics whether to re-upload.
            bool updateBuffers = false;
            switch (renderType)
            {
                case SolvarixRenderType.SolvarixGraphic:
                    // A result of 0 from GetBuffersIndex means there is nothing to draw for this type.
                    if (GetBuffersIndex(renderType, false) == 0)
                    {
                        return;
                    }

                    if (_drawnGraphicVersion != GetBuffersIndex(renderType, false))
                    {
                        // _bindVertexAttributes becomes true only when the previous value was 0, so vertex
                        // attributes are bound once on the first nonzero result, and buffers are
                        // re-uploaded whenever the value changes.
                        _bindVertexAttributes = _drawnGraphicVersion == 0;
                        updateBuffers = true;
                        _drawnGraphicVersion = GetBuffersIndex(renderType, false);
                    }

                    break;
                case SolvarixRenderType.PointWithGraphic:
                    // PointWithGraphic also runs the RenderGraphicObjects path before its own buffer drawing.
                    RenderGraphicObjects(renderType);
                    if (GetBuffersIndex(renderType, false) == 0)
                    {
                        return;
                    }

                    // This mirrors the SolvarixGraphic case with its own stored value, but
                    // _bindVertexAttributes is shared. When neither value changes, the flag keeps
                    // whatever the most recent change of either type set it to.
                    if (_drawnPointGraphicVersion != GetBuffersIndex(renderType, false))
                    {
                        _bindVertexAttributes = _drawnPointGraphicVersion == 0;
                        updateBuffers = true;
                        _drawnPointGraphicVersion = GetBuffersIndex(renderType, false);
                    }

                    break;
                case SolvarixRenderType.TemporaryGraphic:
                case SolvarixRenderType.TemporaryNodeMarker:
                case SolvarixRenderType.SolvarixNodes:
                case SolvarixRenderType.SolvarixText:
                case SolvarixRenderType.FocusGraphic:
                case SolvarixRenderType.GNSSCursor:
                case SolvarixRenderType.LegendText:
                case SolvarixRenderType.LegendMapScale:
                case SolvarixRenderType.LegendCompass:
                case SolvarixRenderType.FocusGraphicText:
                case SolvarixRenderType.TemporaryGraphicText:
                case SolvarixRenderType.SolvarixNodeText:
                case SolvarixRenderType.StoredStakedPoints:
                case SolvarixRenderType.StakeFixedGraphics:
                default:
                    RenderGraphicObjects(renderType);
                    return;
            }

            // Only SolvarixGraphic and PointWithGraphic reach this call; every other type has
            // already returned.
            DrawBufferGraphics(renderType, updateBuffers);
        }

        /// <summary>
        /// Draws one buffered line layer as indexed GL_LINES from the arrays returned by GetVertex.
        /// It uploads them first when updateBuffers is set, or when point-graphic vertices were
        /// rebuilt.
        /// </summary>
        private void DrawBufferGraphics(SolvarixRenderType renderType, bool updateBuffers)
        {
            if (_graphicLineBuffers == null)
            {
                return;
            }

            if (_graphicLineVaos == null)
            {
                return;
            }

            // ace gates the SolvarixGraphic layer and ack gates the PointWithGraphic layer; while
            // either is false its layer draws nothing.
            if (renderType == SolvarixRenderType.SolvarixGraphic && !ace)
            {
                return;
            }

            if (renderType == SolvarixRenderType.PointWithGraphic && !ack)
            {
                return;
            }

            float[] vertices, colors;
            uint[] indices;
            // All three arrays are needed: positions as x, y, z triples, colours as RGBA
            // quadruples, and unsigned indices that pair vertices into line segments.
            GetVertex(renderType, out vertices, out colors, out indices);
            if (vertices == null || colors == null || indices == null)
            {
                return;
            }

            uint vertexArrayId, vertexBufferId, colorBufferId, indexBufferId;
            GetLineBuffers(renderType, out vertexArrayId, out vertexBufferId, out colorBufferId, out indexBufferId);

            bool verticesUploaded = false;
            // The width is 3, or 6 when IsInVeKosNrw is true. It is reset to 1 at the end so that
            // other drawing is not affected.
            float lineWidth = 3f;
            if (IsInVeKosNrw)
            {
                lineWidth *= 2f;
            }
            GL.LineWidth(lineWidth);
            CheckMapGLError();

            // Point-graphic vertices are rebuilt in place in the array returned by GetVertex, so
            // that array must match this layout. An ellipse is written as segments between
            // consecutive ellipse points, for example 4 points giving 3 segments and 18 floats;
            // other shapes are written as one triple per point. On an exception, verticesUploaded
            // stays false, so an updateBuffers pass still uploads the array.
            if (_verticesChanged && ack && renderType == SolvarixRenderType.PointWithGraphic)
            {
                try
                {
                    int offset = 0;
                    foreach (VBOPointWithGraphicObject pointObject in aeh)
                    {
                        if (pointObject.IsEllipse)
                        {
                            float[] ellipse = CalculateEllipseVertices(pointObject.CentroidX, pointObject.CentroidY, pointObject.CentroidZ, ConvertPixelToPlanarOffset(pointObject.Width),
                                ConvertPixelToPlanarOffset(pointObject.Weight));
                            for (int i = 0; i < ellipse.Length - 3; i += 3)
                            {
                                vertices[offset] = ellipse[i];
                                vertices[offset + 1] = ellipse[i + 1];
                                vertices[offset + 2] = ellipse[i + 2];
                                vertices[offset + 3] = ellipse[i + 3];
                                vertices[offset + 4] = ellipse[i + 4];
                                vertices[offset + 5] = ellipse[i + 5];
                                offset += 6;
                            }
                        }
                        else
                        {
                            foreach (System.Drawing.Point point in pointObject.Pointlist)
                            {
                                vertices[offset] = (float)(pointObject.CentroidX + ConvertPixelToPlanarOffset(point.X));
                                vertices[offset + 1] = (float)(pointObject.CentroidY - ConvertPixelToPlanarOffset(point.Y));
                                vertices[offset + 2] = (float)pointObject.CentroidZ;
                                offset += 3;
                            }
                        }
                    }

                    // Positions are uploaded here, so the updateBuffers step below can skip its
                    // own vertex upload.
                    GL.BindBuffer(BufferTarget.ArrayBuffer, vertexBufferId);
                    CheckMapGLError();
                    GL.BufferSubData(BufferTarget.ArrayBuffer, IntPtr.Zero, (IntPtr)(vertices.Length * 4), vertices);
                    CheckMapGLError();
                    GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
                    CheckMapGLError();
                    verticesUploaded = true;
                }
                catch (Exception ex)
                {
                    RaiseOnMapViewError(ex, -1);
                    _mapDiagnostics.MapDiagnostics(ex, "DrawBufferGraphics");
                }
            }

            // Colors and indices are uploaded only when RenderGraphicLayer saw a changed count; the vertex upload
            // is skipped if the point loop above already did it.
            if (updateBuffers)
            {
                if (!verticesUploaded)
                {
                    GL.BindBuffer(BufferTarget.ArrayBuffer, vertexBufferId);
                    CheckMapGLError();
                    GL.BufferSubData(BufferTarget.ArrayBuffer, IntPtr.Zero, (IntPtr)(vertices.Length * 4), vertices);
                    CheckMapGLError();
                    GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
                    CheckMapGLError();
                }

                // Colours and indices are both 4 bytes per element: floats and unsigned ints.
                GL.BindBuffer(BufferTarget.ArrayBuffer, colorBufferId);
                CheckMapGLError();
                GL.BufferSubData(BufferTarget.ArrayBuffer, IntPtr.Zero, (IntPtr)(colors.Length * 4), colors);
                CheckMapGLError();
                GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
                CheckMapGLError();
                GL.BindBuffer(BufferTarget.ElementArrayBuffer, indexBufferId);
                CheckMapGLError();
                GL.BufferSubData(BufferTarget.ElementArrayBuffer, IntPtr.Zero, (IntPtr)(indices.Length * 4), indices);
                CheckMapGLError();
                GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
                CheckMapGLError();
            }

            // Each index names one endpoint, so the segment count is half the index count; for
            // example, 6 indices draw 3 segments.
            int indexCount = indices.Length;
            bool attributesBound = false;
            GL.BindVertexArray(vertexArrayId);
            CheckMapGLError();
            // Attribute pointers are set only when _bindVertexAttributes is true; otherwise the vertex array object
            // is relied on to keep the layout of position at slot 0 and RGBA colour at slot 1.
            if (_bindVertexAttributes)
            {
                GL.BindBuffer(BufferTarget.ArrayBuffer, vertexBufferId);
                CheckMapGLError();
                // A stride of 0 means tightly packed data: 3 floats per position in slot 0 and 4
                // floats per colour in slot 1.
                GL.VertexAttribPointer(0, 3, VertexAttribPointerType.Float, false, 0, IntPtr.Zero);
                CheckMapGLError();
                GL.EnableVertexAttribArray(0);
                CheckMapGLError();
                GL.BindBuffer(BufferTarget.ArrayBuffer, colorBufferId);
                CheckMapGLError();
                GL.VertexAttribPointer(1, 4, VertexAttribPointerType.Float, false, 0, IntPtr.Zero);
                CheckMapGLError();
                GL.EnableVertexAttribArray(1);
                CheckMapGLError();
                attributesBound = true;
            }

            GL.BindBuffer(BufferTarget.ElementArrayBuffer, indexBufferId);
            CheckMapGLError();
            GL.DrawElements(BeginMode.Lines, indexCount, DrawElementsType.UnsignedInt, IntPtr.Zero);
            CheckMapGLError();
            // The vertex array object is released before the element buffer is unbound. In OpenGL
            // ES 3 the element buffer binding is part of the bound VAO's state, so unbinding the
            // index buffer while a nonzero VAO is bound would clear the VAO's recorded index
            // buffer.
            if (vertexArrayId > 0)
            {
                GL.BindVertexArray(0);
                CheckMapGLError();
            }

            // Only the attribute setup leaves an array buffer bound, so it is released only in
            // that case.
            if (attributesBound)
            {
                GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
                CheckMapGLError();
            }

            GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
            CheckMapGLError();
            // Texture binding and line width are reset so that drawing which follows starts from
            // the default state.
            GL.BindTexture(TextureTarget.Texture2D, 0);
            CheckMapGLError();
            GL.LineWidth(1f);
            CheckMapGLError();
        }
    }
}
