/*
 * Implements the map-view calls that add node markers, move GNSS cursors, edit or clear temporary
 * and label graphics, and convert guidance-circle distances between metres and pixels. Each change
 * goes into a shared collection of the view's state (node buffers, cursor table, per-layer graphic
 * dictionaries) while holding a lock on that collection. The _verticesChanged and Render flags are
 * then raised. GetSolvarixGraphicElementList is the single map from a render layer to its
 * dictionary, so the clear, recolour and exists calls all reach the same dictionary for a given
 * layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using OpenTK.Platform.Android;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Interface;
using RenderBitmapType = Brimeto.Solvarix.MapView.Rendering.BitmapType;

namespace Brimeto.Solvarix.MapView.Droid
{
    /// <summary>
    /// IMapView members that stood in no piece: nodes of the project on the map, GNSS cursors,
    /// temporary graphics, scale settings and stopping the render loop.
    /// </summary>
    public partial class MapView : AndroidGameView, IMapView
    {
        /// <summary>
        /// Each low-pass update moves the cursor 30% of the way to the new fix: from easting 100
        /// towards a fix at 110, it lands at 103.
        /// </summary>
        private const float GNSSLowPassFactor = 0.3f;
        /// <summary>
        /// Null until SetMapScaleSteps is called.
        /// </summary>
        private double[] _mapScaleSteps;
        /// <summary>
        /// Reset by ClearGISLabelTextGraphics and reported by RenderGISLabelsDone.
        /// </summary>
        private bool _gisLabelsRendered;

        public GeographicBoundingBox GeoBoundingBoxToRenderNodes { get; set; }

        /// <summary>Nodes are drawn from the quick-draw level (ShowNodesInMap) up.</summary>
        public bool AllowDrawNodes
        {
            get { return Zoom >= ShowNodesInMap; }
        }

        private void ClearOpenGlErrors()
        {
            // GL.GetError hands back one queued error per call, so the loop drains the queue; a
            // later check then reports only errors raised after this point.
            while (OpenTK.Graphics.ES30.GL.GetError() != OpenTK.Graphics.ES30.ErrorCode.NoError)
            {
            }
        }

        private void StopRenderLoop()
        {
            // The stopped flag is set before the base render loop is paused.
            RenderingStopped = true;
            base.Pause();
        }

        public void StopRenderLoopAndDeleteLists()
        {
            // The loop is stopped before the graphics are released, then the GNSS cursor mode is
            // flipped.
            StopRenderLoop();
            ClearGraphicObjects();
            GNSSCursorModeFlip();
        }

        public void SetImperialUnits(bool value)
        {
            // The unit switch changes the formatter for the whole view; the vertices are flagged
            // for rebuilding so the text reflects it.
            UnitFormatter.ImperialUnits = value;
            _verticesChanged = true;
            Render = true;
        }

        public void SetMapScaleSteps(double[] steps)
        {
            _mapScaleSteps = steps;
            _verticesChanged = true;
            Render = true;
        }

        /// <summary>
        /// Creates the marker of one node at its WGS84 position and its label; -1 as the index adds
        /// the node after the ones the map holds.
        /// </summary>
        public void GenerateNode(Coordinate coordWgs84, string pointName, int currentNodeIndex, RenderBitmapType type, string graphicName, Color pointTextColor)
        {
            // A null or invalid position draws nothing and raises no render flags.
            if (coordWgs84 == null || !coordWgs84.IsValid())
                return;

            PlaneCoordinate plane = ConvertToPlaneCoordinate(coordWgs84);
            // -1 with five buffers held gives index 5. A given index such as 2 is used as is, and
            // the same index ties the label to the node.
            int index = currentNodeIndex > -1 ? currentNodeIndex : _nodeBuffers.Count;
            // An empty graphic name falls back to "Node".
            VBONodeObject node = CreateNewVBONodeObjectWithSolvarixID(index, string.IsNullOrEmpty(graphicName) ? "Node" : graphicName);
            node.Nodetype = (int)type;
            node.ListIndex = index;
            node.CentroidX = plane.easting;
            node.CentroidY = plane.northing;
            node.CentroidZ = plane.level;

            lock (_nodeBuffers)
            {
                // Stored by SolvarixID, so a node with an ID already present replaces the earlier
                // one.
                _nodeBuffers[node.SolvarixID] = node;
            }

            // A label is drawn only when a name is given, in the node-text layer at scale 1.
            if (!string.IsNullOrEmpty(pointName))
                DrawText(SolvarixRenderType.SolvarixNodeText, coordWgs84, pointName, pointTextColor, 1f, false, index);

            _verticesChanged = true;
            Render = true;
        }

        /// <summary>
        /// These Draw... wrappers differ only in the graphic name and marker type; only the GNSS
        /// measured point uses the RTK marker.
        /// </summary>
        public void DrawExtendPoint(Coordinate coordWgs84, string pointName, Color pointTextColor, int currentNodeIndex = -1)
        {
            GenerateNode(coordWgs84, pointName, currentNodeIndex, RenderBitmapType.NODE_BITMAP_ID, "ExtendPoint", pointTextColor);
        }

        public void DrawBilaterationPoint(Coordinate coordWgs84, string pointName, Color pointTextColor, int currentNodeIndex = -1)
        {
            GenerateNode(coordWgs84, pointName, currentNodeIndex, RenderBitmapType.NODE_BITMAP_ID, "BilaterationPoint", pointTextColor);
        }

        public void DrawBearingPoint(Coordinate coordWgs84, string pointName, Color pointTextColor, int currentNodeIndex = -1)
        {
            GenerateNode(coordWgs84, pointName, currentNodeIndex, RenderBitmapType.NODE_BITMAP_ID, "BearingPoint", pointTextColor);
        }

        public void DrawChainAndOffsetPoint(Coordinate coordWgs84, string pointName, Color pointTextColor, int currentNodeIndex = -1)
        {
            GenerateNode(coordWgs84, pointName, currentNodeIndex, RenderBitmapType.NODE_BITMAP_ID, "ChainAndOffsetPoint", pointTextColor);
        }

        public void DrawGNSSMeasuredPoint(Coordinate coordWgs84, string pointName, Color pointTextColor, int currentNodeIndex = -1)
        {
            GenerateNode(coordWgs84, pointName, currentNodeIndex, RenderBitmapType.RTK, "GNSSMeasuredPoint", pointTextColor);
        }

        public void DrawConstructionPoint(Coordinate coordWgs84, string pointName, Color pointTextColor, int currentNodeIndex = -1)
        {
            GenerateNode(coordWgs84, pointName, currentNodeIndex, RenderBitmapType.NODE_BITMAP_ID, "ConstructionPoint", pointTextColor);
        }

        public void DrawFreeNode(Coordinate coordWgs84, string pointName, Color pointTextColor, int currentNodeIndex = -1)
        {
            GenerateNode(coordWgs84, pointName, currentNodeIndex, RenderBitmapType.NODE_BITMAP_ID, "FreeNode", pointTextColor);
        }

        /// <summary>
        /// Moves (or creates) the GNSS cursor of the identifier to the new position; withLowPass
        /// moves it part of the way from where it was.
        /// </summary>
        public void UpdateGNSSCursor(int GNSSIdentifier, int GNSSMode, double GNSSlatitude, double GNSSlongitude, double GNSSheight, bool withLowPass)
        {
            // The projection is computed before the lock is taken.
            PlaneCoordinate plane = CalculateMercator(GNSSlatitude, GNSSlongitude);
            lock (_gnssCursors)
            {
                GNSSCursor cursor;
                // A new cursor is placed straight at the fix, with no smoothing even when
                // withLowPass is set.
                if (!_gnssCursors.TryGetValue(GNSSIdentifier, out cursor))
                {
                    cursor = new GNSSCursor(GNSSIdentifier, GNSSlatitude, GNSSlongitude, GNSSheight, (float)plane.easting, (float)plane.northing, 0f, GNSSMode);
                    _gnssCursors.Add(GNSSIdentifier, cursor);
                }
                else if (withLowPass)
                {
                    cursor.Easting += (plane.easting - cursor.Easting) * GNSSLowPassFactor;
                    cursor.Northing += (plane.northing - cursor.Northing) * GNSSLowPassFactor;
                    // Latitude and longitude are derived back from the smoothed plane position, so
                    // they match where the cursor is drawn rather than the raw fix.
                    Coordinate smoothed = PlaneCoordToMapCoord(new PlaneCoordinate(cursor.Easting, cursor.Northing, 0.0));
                    cursor.Latitude = smoothed.Latitude;
                    cursor.Longitude = smoothed.Longitude;
                }
                else
                {
                    cursor.Easting = plane.easting;
                    cursor.Northing = plane.northing;
                    cursor.Latitude = GNSSlatitude;
                    cursor.Longitude = GNSSlongitude;
                }
                // Height and mode always take the latest fix, unsmoothed.
                cursor.GNSSHeight = GNSSheight;
                cursor.GNSSMode = GNSSMode;
            }
            // Raises only Render; the cursor change does not set _verticesChanged.
            Render = true;
        }

        public bool ExistsTemporaryElement(int gfxID)
        {
            var temporary = GetSolvarixGraphicElementList(SolvarixRenderType.TemporaryGraphic, false);
            if (temporary == null)
                return false;
            lock (temporary)
            {
                // Temporary graphics are keyed "T" plus the id, so id 7 is "T7".
                return temporary.ContainsKey("T" + gfxID);
            }
        }

        public void ChangeColorOfTemporaryElement(int gfxID, Color newColor)
        {
            var temporary = GetSolvarixGraphicElementList(SolvarixRenderType.TemporaryGraphic, false);
            if (temporary == null)
                return;
            lock (temporary)
            {
                VBOGraphicObject graphic;
                if (!temporary.TryGetValue("T" + gfxID, out graphic))
                    return;
                foreach (VBOObject element in graphic.vboGraphicElements)
                    element.color = newColor;
            }
            _verticesChanged = true;
            Render = true;
        }

        /// <summary>
        /// Removes the highlight markers of nodes; unless onlyHighLighted, the temporary graphics
        /// too.
        /// </summary>
        public void ClearTemporarySolvarixGraphics(bool onlyHighLighted)
        {
            // Node highlight markers are cleared first and always; the temporary graphics follow
            // only when onlyHighLighted is false.
            ClearGraphicElements(SolvarixRenderType.TemporaryNodeMarker, false);
            if (!onlyHighLighted)
                ClearGraphicElements(SolvarixRenderType.TemporaryGraphic, false);
        }

        /// <summary>Releases and removes every graphic of a layer.</summary>
        private void ClearGraphicElements(SolvarixRenderType layer, bool hasDepth)
        {
            var graphics = GetSolvarixGraphicElementList(layer, false);
            if (graphics == null)
                return;
            lock (graphics)
            {
                // Every graphic is released before the dictionary is emptied.
                foreach (VBOGraphicObject graphic in graphics.Values)
                    ReleaseVBOGraphicElementObject(graphic, true, hasDepth);
                graphics.Clear();
            }
            _verticesChanged = true;
            Render = true;
        }

        public void ClearTemporarySolvarixGraphicsOverList(List<int> graphiclist)
        {
            var temporary = GetSolvarixGraphicElementList(SolvarixRenderType.TemporaryGraphic, false);
            if (temporary == null || graphiclist == null)
                return;
            lock (temporary)
            {
                foreach (int id in graphiclist)
                    temporary.Remove("T" + id);
            }
            _verticesChanged = true;
            Render = true;
        }

        public void ClearGISLabelTextGraphics()
        {
            ClearGraphicElements(SolvarixRenderType.SolvarixGISLabels, false);
            // RenderGISLabelsDone reports false from here until the flag is set again.
            _gisLabelsRendered = false;
        }

        public bool RenderGISLabelsDone()
        {
            return _gisLabelsRendered;
        }

        public void RedrawSpecificElement(bool isNode, int identifier, bool renderMap = false)
        {
            // Raises the specific-render event with the identifier and isNode; the two trailing
            // arguments are passed as false. Without subscribers nothing happens.
            _onSolvarixRenderSpecificGraphic?.Invoke(this, new SolvarixRenderIDEventArgs(this, identifier, isNode, false, false));
            if (renderMap)
                Render = true;
        }

        /// <summary>
        /// The radius in pixels of the guidance circle that shows the distance; the fine circles
        /// use a tenth of the distance steps.
        /// </summary>
        public int GetFixedCircleRadius(bool first, double distance, bool showFineCircles)
        {
            double pixelsPerMeter = PixelsPerMeter;
            // A scale that is not positive gives -1 instead of a radius.
            if (pixelsPerMeter <= 0)
                return -1;
            double meters = showFineCircles ? distance / 10.0 : distance;
            // 5 m at 20 px/m gives 100 px; with fine circles it is 0.5 m, giving 10 px.
            return (int)Math.Round(meters * pixelsPerMeter);
        }

        public double GetFixedCircleDistAsMeterValue(int fixedRadius, bool showFineCircles)
        {
            double pixelsPerMeter = PixelsPerMeter;
            // A negative radius or an unusable scale gives -1.
            if (pixelsPerMeter <= 0 || fixedRadius < 0)
                return -1;
            double meters = fixedRadius / pixelsPerMeter;
            // Inverse of GetFixedCircleRadius: 10 px at 20 px/m is 0.5 m, and with fine circles
            // that becomes 5 m again.
            return showFineCircles ? meters * 10.0 : meters;
        }
        /// <summary>
        /// The graphics of a render layer by their SolvarixID. The second argument is not needed
        /// to find the layer.
        /// </summary>
        private Dictionary<string, VBOGraphicObject> GetSolvarixGraphicElementList(SolvarixRenderType layer, bool focusLayer)
        {
            switch (layer)
            {
                case SolvarixRenderType.Tiles:
                    return _tileGraphics;
                case SolvarixRenderType.PointWithGraphic:
                    return _pointWithGraphicObjects;
                case SolvarixRenderType.SolvarixPointBitmaps:
                    return _pointBitmapGraphics;
                case SolvarixRenderType.FocusGraphic:
                    return _focusGraphics;
                case SolvarixRenderType.FocusGraphicText:
                    return _focusTextGraphics;
                case SolvarixRenderType.StoredStakedPoints:
                    return _storedStakedPointGraphics;
                case SolvarixRenderType.StakeFixedGraphics:
                    return _stakeFixedGraphics;
                case SolvarixRenderType.TemporaryGraphic:
                    return _temporaryGraphics;
                case SolvarixRenderType.TemporaryNodeMarker:
                    return _temporaryNodeMarkerGraphics;
                case SolvarixRenderType.ConstructionGraphic:
                    return _constructionGraphics;
                // The three legend layers share one dictionary.
                case SolvarixRenderType.LegendText:
                case SolvarixRenderType.LegendMapScale:
                case SolvarixRenderType.LegendCompass:
                    return m_dcLegendObjects;
                case SolvarixRenderType.SolvarixGISLabels:
                    return _gisLabelGraphics;
                // Any layer without its own dictionary shares the general one.
                default:
                    return _solvarixGraphics;
            }
        }
        // config entries holding the tint colours of the red, amber and green GNSS cursors
        private readonly string GnssCursorRedColorKey = "gnssCursorRedColor";
        private readonly string GnssCursorAmberColorKey = "gnssCursorAmberColor";
        private readonly string GnssCursorGreenColorKey = "gnssCursorGreenColor";

        /// <summary>An Android colour as the GL colour (channels 0..1).</summary>
        private OpenTK.Graphics.Color4 ConvertDroidColor(Color color)
        {
            // Each byte channel is divided by 255, so 128 becomes about 0.502.
            return new OpenTK.Graphics.Color4(color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f);
        }

        private float[] ConvertColorToFloatArray(Color color)
        {
            return new[] { color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f };
        }

        private int ConvertDpToPixel(float dp)
        {
            // The dp value is rounded to whole dp before conversion, so 1.6 dp converts as 2 dp.
            return MapViewHelper.DpToPx((int)Math.Round(dp), _context);
        }
    }
}
