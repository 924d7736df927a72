/*
 * Draws 2D map primitives anchored at a geographic coordinate: text labels, image sticky notes,
 * single points, polylines, polygon borders and ellipses. Each method converts the coordinate to a
 * plane point and returns silently if the coordinate or its conversion is invalid. Shape geometry
 * is given as pixel offsets from that anchor and turned into planar offsets before drawing. The
 * current methods draw into a layer and then add an object holding the anchor and the offsets or
 * radii to that layer's VBO list. The [Obsolete] variants instead write into a caller-supplied
 * VBOGraphicObject by ref and stamp the anchor and offsets onto its elements.
 */
using Android.Content;
using Android.Opengl;
using Android.OS;
using Android.Util;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Platform.Android;
using System;
using System.Security.Cryptography;
using Xamarin.Essentials;
using AndroidGraphics = Android.Graphics;
using Context = Android.Content.Context;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Interface;
using Android.Graphics;
using Android.Widget;
using System.Drawing;
using Brimeto.Solvarix.Core.Utils;

namespace Brimeto.Solvarix.MapView.Droid
{
    public partial class MapView : AndroidGameView, IMapView
    {
        /// <summary>
        /// 2D Text Overload to supports more graphics types
        /// </summary>
        public void DrawText(SolvarixRenderType layer, Coordinate pointCoordinate, string text, AndroidGraphics.Color textColor, float textSize, bool graphicElement, int currentIndex = -1)
        {
            // The text must not be null, since Equals is called on it; an empty string draws
            // nothing.
            if (pointCoordinate.IsValid() == false || text.Equals(string.Empty)) return;

            var point = ConvertToPlaneCoordinate(pointCoordinate);

            // A valid coordinate can still fail conversion, so the plane point is checked
            // separately.
            if (point.IsValid() == false) return;

            // These three layers go through the border-rectangle text path with a per-layer text
            // list. Every other layer builds a standalone graphic object in the default branch.
            switch (layer)
            {
                case SolvarixRenderType.SolvarixGraphic:
                case SolvarixRenderType.SolvarixGISLabels:
                case SolvarixRenderType.TemporaryGraphic:
                    {
                        // objectBufferIsNew separates a freshly created buffer, which must be
                        // registered after drawing, from one taken from _textBuffers, which only
                        // has its length extended.
                        bool objectBufferIsNew = false;
                        VBOBufferObject vboBufferText = null;

                        // Text from SolvarixGraphic and TemporaryGraphic goes to a dedicated text
                        // layer. GIS labels stay on their own layer.
                        var layerToUse = SolvarixRenderType.SolvarixText;
                        if(layer == SolvarixRenderType.SolvarixGISLabels)
                        {
                            layerToUse = SolvarixRenderType.SolvarixGISLabels;
                        }
                        
                        if(layer == SolvarixRenderType.TemporaryGraphic)
                        {
                            layerToUse = SolvarixRenderType.TemporaryGraphicText;
                            // The key is whatever GetGflag returns followed by the index digits.
                            // With the default currentIndex of -1, every unindexed temporary text
                            // with the same flag maps to the same key ending in "-1" and shares
                            // one buffer.
                            var key = GetGflag(graphicElement) + currentIndex.ToString();
                            if (_textBuffers.ContainsKey(key) == false)
                            {
                                // A new buffer is stamped with currentIndex but is not put into
                                // _textBuffers here. It is registered at the
                                // AddObjectToSolvarixVboList call only if the text is actually
                                // drawn.
                                vboBufferText = CreateNewVBOBufferObjectWithSolvarixID(currentIndex, "2DText", true);
                                objectBufferIsNew = true;
                            }
                            else
                            {
                                //use the old one, with tthem together for faster rendering
                                vboBufferText = _textBuffers[key];
                            }
                        }

                        // The slot index is read before the text is written. A new buffer
                        // therefore records the list it was created against, not the state after
                        // this text was added.
                        var listIndex = GetTextList(layerToUse, false);

                        // Only a true return from DrawBorderRectangleVBO leads to the version bump
                        // and the buffer bookkeeping. A failed draw leaves a newly created buffer
                        // unregistered and a reused buffer's length unchanged.
                        if (DrawBorderRectangleVBO(point, layerToUse, text, ConvertDroidColor(textColor), textSize, 0.00085f, false, graphicElement))
                        {
                            //A new version of the text layer makes the next frame upload it
                            GetBuffersIndex(layerToUse, true);
                            // For SolvarixGraphic and GIS labels no buffer was created, so once
                            // the layer version is bumped there is nothing more to record.
                            if (vboBufferText == null) break;
                            if (objectBufferIsNew)
                            {
                                // The new buffer records the text-list slot read before drawing,
                                // and its length is counted in characters of this first text.
                                vboBufferText.ListIndex = listIndex;
                                vboBufferText.ObjectLength = text.Length;

                                AddObjectToSolvarixVboList(layerToUse, vboBufferText);
                            }
                            else
                            {
                                // Lengths accumulate across calls that share a key: drawing "AB"
                                // and then "CDE" under one key leaves ObjectLength at 2 and then
                                // 5.
                                vboBufferText.ObjectLength += text.Length;

                                // Reusing a buffer only rewrites an entry in _textBuffers, so writes to it
                                // are serialised here. The creation path registers through
                                // AddBufferToLayer instead.
                                lock (_textBuffers) // get ownership of the lock
                                {
                                    _textBuffers[vboBufferText.SolvarixID] = vboBufferText;
                                }
                            }
                        }
                        break;
                    }
                default:
                    {
                        // Each call in this branch creates its own graphic object, so
                        // default-branch text is never merged with earlier text.
                        var vboGraphicText = CreateNewVBOGraphicObjectWithSolvarixID(currentIndex, "2DText", true);

                        // GetFontSize maps the requested text size to a drawing font size. The
                        // focus-layer check below can still override it.
                        int drawingFontSize = GetFontSize(textSize);

                        if (layer == SolvarixRenderType.FocusGraphic)
                        {
                            // On the focus layer a requested size of exactly 1 is replaced by the
                            // small font size, overriding GetFontSize.
                            if (textSize.Equals(1))
                            {
                                drawingFontSize = _mapViewHelper.FontSizeSmall;
                            }
                        }

                        // Load2DStringPoint fills the object by ref. The cast below expects
                        // element 0 to be the VBOTextObject it produced, and would throw
                        // otherwise.
                        Load2DStringPoint(ref vboGraphicText, point, text, textColor, drawingFontSize, DrawingTextStyles.None, graphicElement);

                        //Point text should always appear at around the same position on the screen
                        if (layer == SolvarixRenderType.SolvarixGraphic)
                            ((VBOTextObject)vboGraphicText.vboGraphicElements[0]).textValue = string.Empty;

                        // Text is only added for SolvarixGraphic and FocusGraphic. Any other layer
                        // reaching the default branch builds the object but never adds it to a
                        // layer.
                        if (layer == SolvarixRenderType.SolvarixGraphic)
                            AddObjectToLayer(SolvarixRenderType.SolvarixText, vboGraphicText);
                        else if (layer == SolvarixRenderType.FocusGraphic)
                            AddObjectToLayer(SolvarixRenderType.FocusGraphicText, vboGraphicText);
                        break;
                    }
            }
        }

        /// <summary>
        /// Adds a sticky note
        /// </summary>
        public void DrawStickyNote(SolvarixRenderType solvarixStickyNotes, Coordinate upperLeftCoordinate, Coordinate lowerRightCoordinate, string imageFilePath)
        {
            // Both corners must be valid and the path non-empty. A null path would throw here
            // because Equals is called on it.
            if (upperLeftCoordinate.IsValid() == false ||
                lowerRightCoordinate.IsValid() == false ||
                imageFilePath.Equals(string.Empty)) return;

            // Both a failed load and a result that is not an AndroidImage give null, so nothing is
            // drawn.
            var img = AndroidImageProxy.Instance.FromFile(imageFilePath, true) as AndroidImage;
            if (img == null || img.Bmp == null) return;

            // The two missing corners mix the given ones. For example, upper-left (10, 20) and
            // lower-right (5, 30) give upper-right (10, 30) and lower-left (5, 20).
            var bbox = new GeographicBoundingBox()
            {
                UpperLeft = upperLeftCoordinate,
                UpperRight = new Coordinate(upperLeftCoordinate.Latitude, lowerRightCoordinate.Longitude),
                LowerLeft = new Coordinate(lowerRightCoordinate.Latitude, upperLeftCoordinate.Longitude),
                LowerRight = lowerRightCoordinate
            };

            var projectedPoints = ProjectCoordinateArrayToPlane(bbox, false);

            // A null result means the box could not be projected; the indexes 0 to 3 below are
            // passed on in the order the projection returns them.
            if (projectedPoints == null) return;


            // The bitmap is uploaded as a texture first, and that texture is then placed on the
            // four projected corners.
            AddStickyNote(LoadTileOsmTexture(img.Bmp, true), projectedPoints[0], projectedPoints[1], projectedPoints[2], projectedPoints[3]);
        }

        /// <summary>
        /// Adds a single graphic point to the collection of points in the scene. Useful for adding
        /// coordinates one at a time. SingleGraphicPoints are not drawn with end markers.
        /// </summary>
        public void DrawSinglePoint(SolvarixRenderType layer, Coordinate coordinate, Android.Graphics.Color pointColor, int pointSize, bool usePointStyle, int currentIndex = -1)
        {
            if (coordinate.IsValid() == false) return;

            var point = ConvertToPlaneCoordinate(coordinate);

            if (point.IsValid() == false) return;

            // The four offsets form a plus-shaped cross with arms pointSize pixels long. A
            // pointSize of 5 gives (0,5), (0,-5), (5,0) and (-5,0). Only the PointWithGraphic path
            // stores them.
            List<System.Drawing.Point> pointOffsetList = new List<System.Drawing.Point>();
            pointOffsetList.Add(new System.Drawing.Point(0, pointSize));
            pointOffsetList.Add(new System.Drawing.Point(0, -pointSize));
            pointOffsetList.Add(new System.Drawing.Point(pointSize, 0));
            pointOffsetList.Add(new System.Drawing.Point(-pointSize, 0));

            if (layer == SolvarixRenderType.SolvarixGraphic || layer == SolvarixRenderType.PointWithGraphic)
            {
                // Points drawn on SolvarixGraphic are moved to PointWithGraphic, so their buffer and
                // their drawing share that layer.
                layer = SolvarixRenderType.PointWithGraphic;

                // The object holding the anchor and the cross offsets is added to the VBO list
                // before the point itself is drawn on the same layer.
                VBOPointWithGraphicObject vboSinglePoint = null;
                vboSinglePoint = CreatePointWithGraphicObjectWithSolvarixID(currentIndex, layer.ToString(), point, pointOffsetList);
                AddObjectToSolvarixVboList(layer, vboSinglePoint); //buffer
                DrawGraphicPoint(layer, point, ConvertColorToFloatArray(pointColor), pointSize, usePointStyle);
            }
            else
            {
                // On other layers the point is drawn into a fresh graphic object by ref and then
                // added to the layer. The cross offsets are not used on this path.
                var vboSinglePoint = CreateNewVBOGraphicObjectWithSolvarixID(currentIndex, "SinglePoint", true);
                DrawGraphicPoint(layer, ref vboSinglePoint, point, pointColor, pointSize, usePointStyle); //draw
                AddObjectToLayer(layer, vboSinglePoint);
            }
        }

        /// <summary>
        /// Adds multiline graphic objects 
        /// </summary>
        /// <param name="vboGraphicPoint"></param>
        /// <param name="pointCoordinate"></param>
        /// <param name="pointOffsetList"></param>
        /// <param name="lineSize"></param>
        /// <param name="pointColor"></param>
        [Obsolete]
        public void DrawGraphicPointPolyLineDeprecated(ref VBOGraphicObject vboGraphicPoint, Coordinate pointCoordinate, List<System.Drawing.Point> pointOffsetList, float lineSize, Android.Graphics.Color pointColor)
        {
            // One offset passes this check but yields no segment, because the loop below runs
            // Count - 1 times.
            if (pointCoordinate.IsValid() == false || pointOffsetList.Count < 1) return;
            var point = ConvertToPlaneCoordinate(pointCoordinate);
            if (point.IsValid() == false) return;

            // bufferIndex counts the segments drawn. objectLength is the number of elements
            // already present, so the elements added for this call start at that index.
            var bufferIndex = 0;
            var objectLength = 0;

            if (vboGraphicPoint.vboGraphicElements.Count > 0)
            {
                objectLength = vboGraphicPoint.vboGraphicElements.Count;
            }

            List<System.Drawing.Point> scaledPointOffsetList = new List<System.Drawing.Point>();

            // Each consecutive pair is one segment. Offsets A, B, C give segments A-B and B-C and
            // a stored list of A, B, B, C.
            for (int i = 0; i < pointOffsetList.Count - 1; i++)
            {
                var pointOffset1 = pointOffsetList[i];
                var pointOffset2 = pointOffsetList[i + 1];

                scaledPointOffsetList.Add(pointOffset1);
                scaledPointOffsetList.Add(pointOffset2);
                // Pixel offsets are converted to planar units. X is added to easting while Y is
                // subtracted from northing, so a positive screen Y moves the point south.
                DrawLineOpenTK_Old(ref vboGraphicPoint,
                    point.easting + ConvertPixelToPlanarOffset(pointOffset1.X),
                    point.northing - ConvertPixelToPlanarOffset(pointOffset1.Y),
                    point.level,
                    point.easting + ConvertPixelToPlanarOffset(pointOffset2.X),
                    point.northing - ConvertPixelToPlanarOffset(pointOffset2.Y),
                    point.level,
                    lineSize,
                    pointColor);

                bufferIndex++;
            }

            // This pass assumes DrawLineOpenTK_Old appended exactly one element per segment.
            // Element objectLength + i receives entries 2i and 2i+1 of the pair list.
            for (int i = 0; i < bufferIndex; i++)
            {
                var vboBuffer = vboGraphicPoint.vboGraphicElements[objectLength + i];
                // A null element ends the method, so that element and every later one get no
                // centroid or offsets.
                if (vboBuffer == null) return;

                // The centroid is reset to Invalid and then filled from the anchor point.
                vboBuffer.centroidOriginal = PlaneCoordinate.Invalid;
                vboBuffer.centroidOriginal.Copyfrom(point);

                vboBuffer.offsetPointList.Add(scaledPointOffsetList[i * 2]); //These get used for preventing re-interpolation
                vboBuffer.offsetPointList.Add(scaledPointOffsetList[(i * 2) + 1]);
            }
        }


        /// <summary>
        /// Draws each segment straight into the layer, then records a single object for the whole
        /// line instead of stamping per-segment elements.
        /// </summary>
        public void DrawGraphicPointPolyLine(SolvarixRenderType layer, Coordinate pointCoordinate, List<System.Drawing.Point> pointOffsetList, float lineSize, Android.Graphics.Color pointColor, int currentIndex = -1, bool lineLoop = false)
        {
            if (pointCoordinate.IsValid() == false || pointOffsetList.Count < 1) return;
            var point = ConvertToPlaneCoordinate(pointCoordinate);
            if (point.IsValid() == false) return;

            List<System.Drawing.Point> pointOffsetScaledList = new List<System.Drawing.Point>();

            // Segments are paired as in the deprecated version, so n offsets draw n - 1 lines and
            // store 2(n - 1) points.
            for (int i = 0; i < pointOffsetList.Count - 1; i++)
            {
                var pointOffset1 = pointOffsetList[i];
                var pointOffset2 = pointOffsetList[i + 1];

                pointOffsetScaledList.Add(pointOffset1);
                pointOffsetScaledList.Add(pointOffset2);

                // Colour is converted with ConvertDroidColor for this call, and offsets follow the
                // same sign rule: X east, Y south.
                DrawLineOpenTK(layer,
                    point.easting + ConvertPixelToPlanarOffset(pointOffset1.X),
                    point.northing - ConvertPixelToPlanarOffset(pointOffset1.Y),
                    point.level,
                    point.easting + ConvertPixelToPlanarOffset(pointOffset2.X),
                    point.northing - ConvertPixelToPlanarOffset(pointOffset2.Y),
                    point.level,
                    lineSize,
                    ConvertDroidColor(pointColor));
            }

            // The stored object keeps the anchor and the duplicated pair list in pixel units, not
            // the converted planar coordinates.
            var vboGraphicPointLine = CreatePointWithGraphicObjectWithSolvarixID(currentIndex, layer.ToString(), point, pointOffsetScaledList);

            AddObjectToSolvarixVboList(layer, vboGraphicPointLine);
        }

        //Adds a polygon border
        [Obsolete]
        public void DrawGraphicPointArea(SolvarixRenderType layer, ref VBOGraphicObject vboGraphicPoint, Coordinate pointCoordinate, List<System.Drawing.Point> pointOffsetList, float lineSize, Android.Graphics.Color pointColor) // Objects
        {
            if (pointCoordinate.IsValid() == false && pointOffsetList.Count <= 1) return;

            var point = ConvertToPlaneCoordinate(pointCoordinate);

            if (point.IsValid() == false) return;

            // Each offset becomes an absolute plane coordinate at the anchor's level, with X added
            // to easting and Y subtracted from northing.
            List<PlaneCoordinate> polygonCoordsList = new List<PlaneCoordinate>();

            foreach (System.Drawing.Point b in pointOffsetList)
            {
                var pointOffset = new System.Drawing.Point(b.X, b.Y);
                var x = ConvertPixelToPlanarOffset(pointOffset.X);
                var y = ConvertPixelToPlanarOffset(pointOffset.Y);

                polygonCoordsList.Add(new PlaneCoordinate(point.easting + x, point.northing - y, point.level));
            }

            DrawPolyLineOpenTK(ref vboGraphicPoint, polygonCoordsList, lineSize, pointColor, false, 0, true);
            
            // Only the first element is stamped, and it receives the offsets as given rather than
            // as the paired list used for polylines.
            if (vboGraphicPoint.vboGraphicElements.Count > 0)
            {
                var vboBuffer = vboGraphicPoint.vboGraphicElements[0];
                if (vboBuffer == null) return;

                vboBuffer.centroidOriginal = PlaneCoordinate.Invalid;
                vboBuffer.centroidOriginal.Copyfrom(point);
                vboBuffer.offsetPointList.AddRange(pointOffsetList);
            }
        }

        /// <summary>
        /// Adds an ellipse spanned by two screen offsets around the coordinate
        /// </summary>
        public void DrawGraphicPointEllipse(SolvarixRenderType layer, Coordinate pointCoordinate, List<System.Drawing.Point> pointOffsetList, float lineSize, Android.Graphics.Color pointColor, int currentIndex = -1)
        {
            // Exactly two offsets are required; they are treated as opposite corners of the
            // ellipse's bounding box.
            if (pointCoordinate.IsValid() == false || pointOffsetList.Count != 2) return;
            var point = ConvertToPlaneCoordinate(pointCoordinate);
            if (point.IsValid() == false) return;

            // These are integer halves of the offset spans. Offsets (0,0) and (21,10) give radii
            // 10 and 5, because 21 / 2 truncates.
            var circleXRadius = (Math.Abs(pointOffsetList[1].X - pointOffsetList[0].X) / 2);
            var circleYRadius = (Math.Abs(pointOffsetList[1].Y - pointOffsetList[0].Y) / 2);
            // Only the radii are converted to planar units; the ellipse is centred on the anchor
            // point itself, not on the midpoint of the two offsets.
            DrawEllipseOpenTK(layer, point, ConvertPixelToPlanarOffset(circleXRadius), ConvertPixelToPlanarOffset(circleYRadius), pointColor, lineSize, false, 0);

            // The stored object keeps the pixel radii, not the planar ones passed to
            // DrawEllipseOpenTK.
            var vboGraphicEllipse = CreatePointWithGraphicObjectWithSolvarixID(currentIndex, layer.ToString(), point, circleXRadius, circleYRadius);

            AddObjectToSolvarixVboList(layer, vboGraphicEllipse);
        }

        /// <summary>
        /// The most basic ellipsoid or oval, i.e. flattened circle
        /// </summary>
        /// <param name="layer"></param>
        /// <param name="pointCoordinate"></param>
        /// <param name="pointOffsetList"></param>
        /// <param name="lineSize"></param>
        /// <param name="pointColor"></param>
        /// <param name="filled"></param>
        [Obsolete]
        public void DrawGraphicPointEllipseDeprecated(SolvarixRenderType layer, ref VBOGraphicObject vboGraphicPoint, Coordinate pointCoordinate, List<System.Drawing.Point> pointOffsetList, float lineSize, Android.Graphics.Color pointColor, bool filled) // Objects
        {
            if (pointCoordinate.IsValid() == false || pointOffsetList.Count != 2) return;
            var point = ConvertToPlaneCoordinate(pointCoordinate);
            if (point.IsValid() == false) return;

            var pointOffset = pointOffsetList[1];
            var circleXRadius = (Math.Abs(pointOffset.X - pointOffsetList[0].X) / 2);//x is difference from point 1 to point 2 divided by 2
            var circleYRadius = (Math.Abs(pointOffset.Y - pointOffsetList[0].Y) / 2); //y is the difference from point 1 to point 2 divided by 2
            // Unlike the current version, this one passes the filled flag through and draws into
            // the caller's object.
            DrawEllipseOpenTK(layer, ref vboGraphicPoint, point, ConvertPixelToPlanarOffset(circleXRadius), ConvertPixelToPlanarOffset(circleYRadius), pointColor, lineSize, filled, 0);
            // Only the first element is stamped with the anchor and both corner offsets, even if
            // drawing produced several elements.
            if (vboGraphicPoint.vboGraphicElements.Count > 0)
            {
                var vboBuffer = vboGraphicPoint.vboGraphicElements[0];
                if (vboBuffer == null) return;
                vboBuffer.centroidOriginal = PlaneCoordinate.Invalid;
                vboBuffer.centroidOriginal.Copyfrom(point);
                vboBuffer.offsetPointList.AddRange(pointOffsetList);
            }
        }
    }
}
