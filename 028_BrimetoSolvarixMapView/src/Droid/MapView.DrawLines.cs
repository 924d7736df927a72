/*
 * Turns map coordinates into lines, polylines, filled areas, points, text and direction arrows,
 * and asks for single graphics to be redrawn. Most public methods check the point count or
 * validity, then convert to plane coordinates with ConvertToPlaneCoordinate(s). The
 * SolvarixGraphic layer is drawn straight through DrawLinesOpenTK or DrawLineOpenTK. Other layers
 * get a VBOGraphicObject tagged with the caller's index from
 * CreateNewVBOGraphicObjectWithSolvarixID, which DrawPolyLineOpenTK or DrawLineOpenTK_Old fills
 * before AddObjectToLayer stores it. The two per-graphic methods only raise
 * _onSolvarixRenderSpecificGraphic, and do nothing while InitialLoading is true.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using OpenTK;
using OpenTK.Graphics.ES30;
using OpenTK.Platform.Android;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Core;
using Brimeto.Solvarix.MapView.Droid.Core.Map;
using Brimeto.Solvarix.MapView.Droid.Interface;
using System.Collections.Generic;
using MapPackDetails = Brimeto.Solvarix.MapView.Droid.Core.Map.MapPackDetails;

namespace Brimeto.Solvarix.MapView.Droid
{
    public partial class MapView : AndroidGameView, IMapView
    {
        /// <summary>
        /// Raises the render-specific-graphic event with the fourth flag set and the last flag
        /// always true; DrawOneGraphic clears the fourth flag and passes the caller's highlight
        /// choice instead.
        /// </summary>
        public void WhiteOutOneGraphic(int gfxID)
        {
            if (InitialLoading == true || gfxID < 0)
                return;

            // The handler is read once into a local, so the null check and the call both use the
            // same delegate.
            var mapRenderIDHandler = _onSolvarixRenderSpecificGraphic;
            mapRenderIDHandler?.Invoke(this,
                new SolvarixRenderIDEventArgs(this, gfxID, false, false, true, true, true));
        }

        public void DrawOneGraphic(int gfxID, bool IsHighlighted)
        {
            if (InitialLoading == true)
                return;

            if (_onSolvarixRenderSpecificGraphic == null || gfxID <= -1)
                return;
            _onSolvarixRenderSpecificGraphic?.Invoke(this,
                new SolvarixRenderIDEventArgs(this, gfxID, false, false, true, false, IsHighlighted));
        }
        
        /// <summary>
        /// Converts the Android colour with ConvertDroidColor and forwards to the overload that
        /// takes the converted colour, passing is_focus through and false as the final argument.
        /// </summary>
        private bool DrawPointLine(PlaneCoordinate point, SolvarixRenderType layer, string objectname, Color inputcolor, float LinewidthIn, float LinewidthOut, bool is_focus = false)
        {
            return DrawPointLine(point, layer, objectname, ConvertDroidColor(inputcolor), LinewidthIn, LinewidthOut, is_focus, false);
        }
        
        // 2DText
        private void DrawTextPointStyles(ref VBOGraphicObject vboGraphicSymbol, PlaneCoordinate centroid, string textLabel, Color inputcolor, int textSize, DrawingTextStyles textStyles, bool usePointStyle = false)
        {
            VBOObject lastGraphic = null;
            // An empty label returns before any text paint is set up, so nothing is appended to
            // the symbol.
            if (textLabel == "")
                return;

            int wpix, hpix;
            // SetupTextPaint may change textSize, since it is passed by ref, and it returns the
            // pixel width and height that StoreText uses.
            SetupTextPaint(textLabel, ref textSize, usePointStyle, out wpix, out hpix);
            StoreText(ref vboGraphicSymbol, -1, textLabel, (float)centroid.easting, (float)centroid.northing, wpix, hpix, inputcolor, textSize, textStyles, usePointStyle, false, 1d);

            // The element just appended is taken to be the text that StoreText stored; it is
            // adjusted only if its element type is "2DText".
            if (vboGraphicSymbol.vboGraphicElements.Count > 0)
            {
                lastGraphic = vboGraphicSymbol.vboGraphicElements[vboGraphicSymbol.vboGraphicElements.Count - 1];
            }

            if ((lastGraphic != null) && (lastGraphic.graphicElement == "2DText"))
            {
                // The centroid is reset to Invalid and then given easting, northing and level from
                // the input. Text stays a fixed size unless point style is used, and it is never
                // rotated.
                lastGraphic.centroidOriginal = PlaneCoordinate.Invalid;
                lastGraphic.centroidOriginal.easting = centroid.easting;
                lastGraphic.centroidOriginal.northing = centroid.northing;
                lastGraphic.centroidOriginal.level = centroid.level;
                lastGraphic.drawfixedSize = !usePointStyle;
                lastGraphic.rotateObject = false;
            }
        }

        [Obsolete]
        public void DrawSymbolPolylineDeprecated(ref VBOGraphicObject vboGraphicSymbol, List<Coordinate> mapPointList, float lineSize, Color currentColor, bool lineLoop = false)
        {
            // A single point or an empty list cannot form a line, so nothing is drawn; the same
            // guard opens every line method below.
            if (mapPointList.Count <= 1)
                return;

            DrawPolyLineOpenTK(ref vboGraphicSymbol, ConvertToPlaneCoordinates(mapPointList), lineSize, currentColor, lineLoop, 0, false);
        }

        public void DrawSymbolPolyline(SolvarixRenderType layer, List<Coordinate> mapPointList, float lineSize, Color currentColor, bool lineLoop = false)
        {
            if (mapPointList.Count <= 1)
                return;

            // Draws straight into the given layer with no transparency and no fill.
            DrawLinesOpenTK(layer, ConvertToPlaneCoordinates(mapPointList), lineSize, ConvertDroidColor(currentColor), lineLoop, 0, false);
        }

        public void DrawSymbolSinglePoint(SolvarixRenderType layer, ref VBOGraphicObject vboGraphicSymbol, Coordinate mapPoint, Color currentColor, int pointSize, bool usePointStyle)
        {
            // Validity is checked both before and after conversion, because a valid map point can
            // still give an invalid plane point.
            if (!mapPoint.IsValid())
                return;

            PlaneCoordinate planePoint = ConvertToPlaneCoordinate(mapPoint);
            if (!planePoint.IsValid())
                return;

            DrawGraphicPoint(layer, ref vboGraphicSymbol, planePoint, currentColor, pointSize, usePointStyle);
        }

        public void DrawSymbolText(SolvarixRenderType layer, ref VBOGraphicObject vboGraphicSymbol, Coordinate mapPoint, string text, Color currentColor, float defaultTextSize, bool graphicElement, int currentIndex = -1)
        {
            if (!mapPoint.IsValid())
                return;

            if (text != "")
            {
                // DrawText is called with the map coordinate itself; the ref symbol object is not
                // passed on.
                DrawText(layer, mapPoint, text, currentColor, defaultTextSize, graphicElement, currentIndex);
            }
        }

        public void DrawSingleLine(SolvarixRenderType layer, List<Coordinate> mapPointList, float lineSize, Color currentColor, int currentIndex = -1)
        {
            if (mapPointList.Count <= 1)
                return;

            // Only the first two points are used; any further points are ignored.
            PlaneCoordinate startPoint = ConvertToPlaneCoordinate(mapPointList[0]);
            PlaneCoordinate endPoint = ConvertToPlaneCoordinate(mapPointList[1]);
            if (!startPoint.IsValid() || !endPoint.IsValid())
                return;

            // The SolvarixGraphic layer is drawn straight into the layer. Other layers get a graphic
            // object tagged with the given ID.
            if (layer == SolvarixRenderType.SolvarixGraphic)
            {
                DrawLineOpenTK(layer, startPoint, endPoint, lineSize, ConvertDroidColor(currentColor));
                return;
            }

            // Other layers get a "Singleline" object tagged with currentIndex, which is -1 by
            // default.
            VBOGraphicObject lineGraphic = CreateNewVBOGraphicObjectWithSolvarixID(currentIndex, "Singleline", true);
            DrawLineOpenTK_Old(ref lineGraphic, startPoint, endPoint, lineSize, currentColor);
            AddObjectToLayer(layer, lineGraphic);
        }

        /// <summary>
        /// The result always goes to FocusGraphic, or to StakeFixedGraphics in stakeout mode, never
        /// to a layer the caller chooses.
        /// </summary>
        public void DrawSingleLineWithArrow(List<Coordinate> pointList, float lineSize, Color currentColor, bool arrowfilled, bool drawWithTransparency = false, int currentIndex = -1)
        {
            if (pointList.Count <= 1)
                return;

            PlaneCoordinate startPoint = ConvertToPlaneCoordinate(pointList[0]);
            PlaneCoordinate endPoint = ConvertToPlaneCoordinate(pointList[1]);

            // Arrow pixel sizes stay 0 for an open arrow; a filled arrow is 4 dp long and 2 dp to
            // each side. At a density of 2 that is 8 px and 4 px.
            int arrowLengthPx = 0;
            int arrowWidthPx = 0;
            if (arrowfilled)
            {
                arrowLengthPx = MapViewHelper.DpToPx(4, _context);
                arrowWidthPx = MapViewHelper.DpToPx(2, _context);
            }

            double dx = endPoint.easting - startPoint.easting;
            double dy = endPoint.northing - startPoint.northing;
            double length = Math.Sqrt(dx * dx + dy * dy);

            // too short for an arrow, only the line is drawn
            if (length < 0.0003 || ConvertPixelToPlanarOffset(arrowLengthPx) > 0f && length < ConvertPixelToPlanarOffset(arrowLengthPx))
            {
                RedrawFocusGraphic();
                VBOGraphicObject shortLineGraphic = CreateNewVBOGraphicObjectWithSolvarixID(currentIndex, "Singleline", true);
                DrawLineOpenTK_Old(ref shortLineGraphic, startPoint, endPoint, lineSize, currentColor);
                AddObjectToLayer(SolvarixRenderType.FocusGraphic, shortLineGraphic);
                return;
            }

            // The midpoint averages all three components, level included.
            PlaneCoordinate midPoint = new PlaneCoordinate((startPoint.easting + endPoint.easting) / 2d,
                                                           (startPoint.northing + endPoint.northing) / 2d,
                                                           (startPoint.level + endPoint.level) / 2d);
            PlaneCoordinate leftPoint;
            PlaneCoordinate rightPoint;
            PlaneCoordinate tipPoint;

            if (arrowfilled)
            {
                // The length vector runs along the line and the width vector is turned 90 degrees
                // from it.
                double angle = Math.Atan2(dy, dx);
                double lengthX = ConvertPixelToPlanarOffset(arrowLengthPx) * Math.Cos(angle);
                double lengthY = ConvertPixelToPlanarOffset(arrowLengthPx) * Math.Sin(angle);
                double widthX = ConvertPixelToPlanarOffset(arrowWidthPx) * Math.Cos(angle + Math.PI / 2);
                double widthY = ConvertPixelToPlanarOffset(arrowWidthPx) * Math.Sin(angle + Math.PI / 2);

                // Moving the midpoint back by half the arrow length centres the head on the line.
                // Example: line (0,0) to (10,0) with a plane length of 2 and width of 1 gives base
                // (4,0), left (4,1), right (4,-1) and tip (6,0).
                midPoint.easting -= lengthX / 2d;
                midPoint.northing -= lengthY / 2d;

                leftPoint = new PlaneCoordinate(midPoint.easting + widthX, midPoint.northing + widthY, midPoint.level);
                rightPoint = new PlaneCoordinate(midPoint.easting - widthX, midPoint.northing - widthY, midPoint.level);
                tipPoint = new PlaneCoordinate(midPoint.easting + lengthX, midPoint.northing + lengthY, midPoint.level);
            }
            else
            {
                // This ratio is 1/6 for any length that reaches here, so each offset is 1/12 of
                // the line vector. Example: (0,0) to (12,0) gives mid (6,0), offset (1,0), tip
                // (7,0), left (6,0.5) and right (6,-0.5).
                double ratio = length / 6d / length;
                double offsetX = (endPoint.easting - midPoint.easting) * ratio;
                double offsetY = (endPoint.northing - midPoint.northing) * ratio;

                leftPoint = new PlaneCoordinate(midPoint.easting - offsetY / 2d, midPoint.northing + offsetX / 2d, midPoint.level);
                rightPoint = new PlaneCoordinate(midPoint.easting + offsetY / 2d, midPoint.northing - offsetX / 2d, midPoint.level);
                tipPoint = new PlaneCoordinate(midPoint.easting + offsetX, midPoint.northing + offsetY, midPoint.level);
            }

            var arrowPoints = new List<PlaneCoordinate>();

            if (arrowfilled)
            {
                VBOGraphicObject lineGraphic = CreateNewVBOGraphicObjectWithSolvarixID(currentIndex, "Singleline", true);
                // Transparency is 30 when requested and 0 otherwise; only the filled arrow uses
                // it.
                int transparency = drawWithTransparency ? 30 : 0;
                // The shaft is a separate "Singleline" object, so the head can be stored as its
                // own "Arrow" or "StakeoutArrow" object.
                arrowPoints.Add(startPoint);
                arrowPoints.Add(endPoint);
                DrawPolyLineOpenTK(ref lineGraphic, arrowPoints, lineSize, currentColor, false, transparency, false);
                AddObjectToLayer(SolvarixRenderType.FocusGraphic, lineGraphic);

                string arrowName = "Arrow";
                if (StakeoutActivated)
                    arrowName = "StakeoutArrow";

                VBOGraphicObject arrowGraphic = CreateNewVBOGraphicObjectWithSolvarixID(currentIndex, arrowName, true);
                // The list is reused for the head, a closed outline mid, left, tip, right, mid
                // that is drawn with loop and fill on.
                arrowPoints.Clear();
                arrowPoints.Add(midPoint);
                arrowPoints.Add(leftPoint);
                arrowPoints.Add(tipPoint);
                arrowPoints.Add(rightPoint);
                arrowPoints.Add(midPoint);

                if (StakeoutActivated)
                {
                    // In stakeout mode, if StakeFixedGraphics already holds elements, no head is
                    // added, though the shaft is already in FocusGraphic.
                    if (GetSolvarixGraphicElementList(SolvarixRenderType.StakeFixedGraphics, false).Count != 0)
                        return;

                    DrawPolyLineOpenTK(ref arrowGraphic, arrowPoints, lineSize, currentColor, true, transparency, true);
                    if (arrowGraphic.vboGraphicElements.Count <= 0)
                        return;

                    VBOObject arrowElement = arrowGraphic.vboGraphicElements[0];
                    if (arrowElement == null)
                        return;

                    // The head element's centroid is set to the line's end point, and the arrow's
                    // pixel length and width are stored as an offset point.
                    arrowElement.centroidOriginal = PlaneCoordinate.Invalid;
                    arrowElement.centroidOriginal.Copyfrom(endPoint);
                    arrowElement.offsetPointList.Add(new System.Drawing.Point(arrowLengthPx, arrowWidthPx));
                    AddObjectToLayer(SolvarixRenderType.StakeFixedGraphics, arrowGraphic);
                    return;
                }

                DrawPolyLineOpenTK(ref arrowGraphic, arrowPoints, lineSize, currentColor, true, transparency, true);
                AddObjectToLayer(SolvarixRenderType.FocusGraphic, arrowGraphic);
                return;
            }

            // An open arrow is a single polyline: start, mid, left, tip, right, mid, end. It is
            // drawn with loop on, no transparency and no fill.
            VBOGraphicObject lineArrowGraphic = CreateNewVBOGraphicObjectWithSolvarixID(currentIndex, "SinglelineArrow", true);
            arrowPoints.Add(startPoint);
            arrowPoints.Add(midPoint);
            arrowPoints.Add(leftPoint);
            arrowPoints.Add(tipPoint);
            arrowPoints.Add(rightPoint);
            arrowPoints.Add(midPoint);
            arrowPoints.Add(endPoint);
            DrawPolyLineOpenTK(ref lineArrowGraphic, arrowPoints, lineSize, currentColor, true, 0, false);
            AddObjectToLayer(SolvarixRenderType.FocusGraphic, lineArrowGraphic);
        }

        public void DrawPolyline(SolvarixRenderType layer, List<Coordinate> mapPointList, float lineSize, Color currentColor, bool lineLoop, int currentIndex = -1, bool replaceGraphicObject = true)
        {
            if (mapPointList.Count <= 1)
                return;

            if (layer == SolvarixRenderType.SolvarixGraphic)
            {
                DrawLinesOpenTK(layer, ConvertToPlaneCoordinates(mapPointList), lineSize, ConvertDroidColor(currentColor), lineLoop, 0, false);
                return;
            }

            bool createNew = true;
            VBOGraphicObject polylineGraphic = null;
            // Only on TemporaryGraphic with replaceGraphicObject false is an existing object with
            // currentIndex drawn into again; otherwise, or if none is found, a new "Polyline"
            // object is made.
            if (layer == SolvarixRenderType.TemporaryGraphic && !replaceGraphicObject)
            {
                polylineGraphic = FindVBOGraphicObject(layer, currentIndex);
                createNew = polylineGraphic == null;
            }

            if (createNew)
                polylineGraphic = CreateNewVBOGraphicObjectWithSolvarixID(currentIndex, "Polyline", true);

            DrawPolyLineOpenTK(ref polylineGraphic, ConvertToPlaneCoordinates(mapPointList), lineSize, currentColor, lineLoop, 0, false);
            // AddObjectToLayer is called for a reused object too.
            AddObjectToLayer(layer, polylineGraphic);
        }

        public void DrawPolylineArea(SolvarixRenderType layer, List<Coordinate> mapPointList, float lineSize, Color currentColor, int transparencyPercent, int currentIndex = -1, bool replaceGraphicObject = true)
        {
            if (mapPointList.Count <= 1)
                return;

            if (layer == SolvarixRenderType.SolvarixGraphic)
            {
                // An area is drawn with fill on, loop off and the caller's transparencyPercent.
                DrawLinesOpenTK(layer, ConvertToPlaneCoordinates(mapPointList), lineSize, ConvertDroidColor(currentColor), false, transparencyPercent, true);
                return;
            }

            bool createNew = true;
            VBOGraphicObject areaGraphic = null;
            // Reuse follows the same rule as DrawPolyline, with new objects tagged "PolylineArea".
            if (layer == SolvarixRenderType.TemporaryGraphic && !replaceGraphicObject)
            {
                areaGraphic = FindVBOGraphicObject(layer, currentIndex);
                createNew = areaGraphic == null;
            }

            if (createNew)
                areaGraphic = CreateNewVBOGraphicObjectWithSolvarixID(currentIndex, "PolylineArea", true);

            DrawPolyLineOpenTK(ref areaGraphic, ConvertToPlaneCoordinates(mapPointList), lineSize, currentColor, false, transparencyPercent, true);
            AddObjectToLayer(layer, areaGraphic);
        }
    }
}
