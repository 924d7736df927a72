/*
 * Draws the Solvarix store onto an Android map view: nodes, graphics, construction records,
 * stakeout and verify points, GIS attribute labels, and the temporary elements of the last save. A
 * single static instance holds the map view, the store, and colors and styles read once from
 * Android resources, configuration and the default template styles. Public entry points check
 * bounds and visibility, then hand off to private per-item methods, which pick a Draw* helper by
 * point or graphic type. Each helper converts node coordinates to WGS84 render coordinates and
 * calls the map view. The fields currentSolvarixRenderType, lastSavedIndex and lastStakeoutIndex
 * carry the target layer and element id from the dispatcher into those helpers, so they must be
 * set just before each helper runs. Graphics cache their projected outline in MapCoordinates,
 * which is rebuilt when their node coordinates or the zoom level change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Brimeto.GeodeticXWrapper;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid;
using Brimeto.Solvarix.MapView.Droid.Interface;
using Brimeto.Solvarix.Storage.Core.Helper;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Pdt11.TemplateWorker;
using Brimeto.Solvarix.Tools.ConstructRec;
using Color = Android.Graphics.Color;
using SolvarixModel = Brimeto.Solvarix.Core.Model.Model;

namespace Brimeto.Solvarix.Application.Droid
{
    public partial class StoreDrawing
    {
        /// <summary>
        /// Resolved once when the object is built. Instance refreshes the map view, solvarix and
        /// the graphics factory, but not these two services.
        /// </summary>
        readonly IDiagnostics.IDiagnostics _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
        readonly IFolderProvider.IFolderProvider _folderProvider = DependencyManager.Get<IFolderProvider.IFolderProvider>();

        #region FIELDS

        /// <summary>
        /// The constructor assigns this as well as Instance. ClearInstance sets it back to null, so
        /// the next Instance call builds a new object and reads colors and styles again.
        /// </summary>
        private static StoreDrawing instance;
        private ISolvarix solvarix;
        private IStore solvarixStore;
        private IMapView mapView;

        /// <summary>
        /// Base pen width for stakeout rings and construction lines, and the multiplier in
        /// CalcBrimetoGraphicWidth: a style PenWidth of 2 becomes a drawn width of 6.
        /// </summary>
        private readonly float subRecSize = 3f;
        /// <summary>
        /// Diameter passed to DrawEllipse for snap highlights, stakeout and verify circles, and the
        /// end rings of temporary elements.
        /// </summary>
        private readonly float recSize    = 13f;
        /// <summary>
        /// Diameter of the inner ring drawn for points verified more than once, and of the ring
        /// that marks the last node placed.
        /// </summary>
        private readonly float verifySize = 10f;

        /// <summary>
        /// drawNode sets this to the index of the node it is drawing. The node draw calls on the
        /// map view receive it as the element id. It stays -1 until the first node is reached.
        /// </summary>
        private int lastStakeoutIndex = -1;
        /// <summary>
        /// DrawGraphic sets this to the store index of the graphic before it dispatches. Every
        /// Draw* helper passes it to the map view as the element id, so the drawn shapes can be
        /// traced back to that store graphic.
        /// </summary>
        private int lastSavedIndex    = -1;

        /// <summary>
        /// Layer that every graphic helper draws into. It stays DynamicGraphic except for the
        /// single temporary draw in DrawSpecificGraphic and DrawSpecificGraphicWhite.
        /// </summary>
        private SolvarixRenderType currentSolvarixRenderType = SolvarixRenderType.DynamicGraphic;

        /// <summary>
        /// setColors fills these from resources or a fixed palette. The constructor sets labelColor
        /// and nodeTextColor afterwards from configuration.
        /// </summary>
        private Color textColor;
        private Color lineColor;
        private Color freePointColor;
        private Color extendPointColor;
        private Color outlineColor;
        private Color gnssMeasuredPointColor;
        private Color labelColor;
        private Color nodeTextColor;
        private IGraphicsFactory _graphicsFactory;

        /// <summary>
        /// Fallback styles taken from the default template styles. The draw helpers use them when
        /// the store has no style at a graphic's style index.
        /// </summary>
        private StylePointModel stylePointModel;
        private StylePolyLineModel stylePolyLineModel;
        private StyleTextModel styleTextModel;

        /// <summary>
        /// updateNodeCounter adds one per node drawn, by type. DrawNodes logs the totals and resets
        /// them to zero, so each logged figure covers every node drawn since the previous DrawNodes
        /// finished, including any drawn through DrawSpecificNode.
        /// </summary>
        private int _extendHzPoints;
        private int _bilaterationPoints;
        private int _bearingPoints;
        private int _chainAndOffsetPoints;
        private int _gnssPoints;
        private int _constructionPointsNumber;
        private int _freePoints;

        #endregion

        #region

        /// <summary>
        /// Retrieve singleton instance of Store 
        /// </summary>
        public static StoreDrawing Instance(IMapView mapView, Context context)
        {
            // An existing instance keeps its colors and styles but is pointed at the caller's map
            // view and freshly resolved services. The context is not used on this path.
            if (instance != null)
            {
                instance.mapView = mapView;
                instance.solvarix = DependencyManager.Get<ISolvarix>();
                instance.solvarixStore = instance.solvarix.Store;
                instance._graphicsFactory = DependencyManager.Get<IGraphicsFactory>();
            }
            if (instance == null)
            {
                // The constructor also stores itself in instance, so this assignment and the
                // return below refer to the same object.
                instance = new StoreDrawing(mapView, context);
            }
            return instance;
        }

        /// <summary>
        /// Detaches the map view from the old object before dropping it. Every draw method returns
        /// early when mapView is null, so any code still holding the old reference draws nothing.
        /// </summary>
        public void ClearInstance()
        {
            if (instance != null)
            {
                instance.mapView = null;
            }
            instance = null;
        }

        /// <summary>
        /// Order matters here: setColors has to run before labelColor is read, because labelColor
        /// falls back to extendPointColor.
        /// </summary>
        public StoreDrawing(IMapView mapView, Context context)
        {
            _graphicsFactory = DependencyManager.Get<IGraphicsFactory>();
            this.mapView = mapView;
            solvarix = DependencyManager.Get<ISolvarix>();
            solvarixStore = solvarix.Store;
            instance = this;
            // With a non-null context and fromLsg true, colors come from app resources. Otherwise
            // the fixed palette in setColors is used.
            setColors(context, true);
            // Configuration overrides the defaults. A missing or unparsable entry keeps
            // extendPointColor for labels and the pointTextColor resource for node text.
            labelColor = CreateColorFromConfig("LabelColor", extendPointColor);
            nodeTextColor = CreateColorFromConfig("PointTextColor", ColorHelper.GetColor(context, Resource.Color.pointTextColor));
            // Find returns the first style of each kind, or null if the default list has none. The
            // draw helpers then keep using whatever style the store returns.
            List<StyleModel> styleList = new TemplateLsgFileWorker(_diagnostics).GenerateDefaultStyles();
            stylePointModel = styleList.Find(s => s is StylePointModel) as StylePointModel;
            stylePolyLineModel = styleList.Find(s => s is StylePolyLineModel) as StylePolyLineModel;
            styleTextModel = styleList.Find(s => s is StyleTextModel) as StyleTextModel;
        }

        /// <summary>
        /// Looks up keyInConfig in Tools.config. If the key is found, the value is parsed with
        /// Android's Color.ParseColor, for example "#FF0000" or "#80FF0000". A parse failure is
        /// logged and the default is returned, as it is when the key is missing.
        /// </summary>
        private Color CreateColorFromConfig(string keyInConfig, Color defaultColor)
        {
            string hexColor = String.Empty;
            if (Tools.config.FindEntry(keyInConfig, ref hexColor))
            {
                try
                {
                    return Color.ParseColor(hexColor);
                }
                catch (Exception e)
                {
                    _diagnostics.CommonDiagnostics(e);
                }
            }

            return defaultColor;
        }

        /// <summary>
        /// Sets the six base colors. In the fixed palette outlineColor equals textColor (blue), so
        /// outlines and text share one color there.
        /// </summary>
        private void setColors(Context context, bool fromLsg)
        {
            if (context != null && fromLsg)
            {
                textColor = ColorHelper.GetColor(context, Resource.Color.pointTextColor);
                gnssMeasuredPointColor = ColorHelper.GetColor(context, 2131034169);
                lineColor = ColorHelper.GetColor(context, 2131034172);
                extendPointColor = ColorHelper.GetColor(context, 2131034161);
                freePointColor = ColorHelper.GetColor(context, 2131034170);
                outlineColor = ColorHelper.GetColor(context, 2131034162);
            }
            else
            {
                textColor = Color.Blue;
                extendPointColor = Color.LightBlue;
                lineColor = Color.Red;
                gnssMeasuredPointColor = Color.Green;
                outlineColor = textColor;
                freePointColor = Color.LightGreen;
            }
        }
        #endregion

        /// <summary>
        /// Draws nothing while nodes are hidden through ApplicationManager.shownodes. Rejects -1
        /// and indices past the end. Any other negative index is rejected by drawNode's own range
        /// check.
        /// </summary>
        public void DrawSpecificNode(int identifier)
        {
            if (mapView == null || solvarixStore == null || 
                !SolvarixModel.Instance.ApplicationManager.shownodes) return;

            if (identifier == -1 || identifier > solvarixStore.NodeCount - 1)
            {
                return;
            }

            drawNode(identifier, false);
        }

        /// <summary>
        /// Draws every node from startIndex to the end of the store. NodeCount is read again on
        /// each pass of the loop. The progress bar advances once per index, even for nodes drawNode
        /// skips.
        /// </summary>
        public void DrawNodes(int startIndex, ProgressDialog progressDialog)
        {
            if (mapView == null || !SolvarixModel.Instance.ApplicationManager.shownodes)
            {
                return;
            }

            if (startIndex >= solvarixStore.NodeCount)
                return;

            for (int i = startIndex; i < solvarixStore.NodeCount; i++)
            {
                drawNode(i, false);

                if (progressDialog != null)
                    progressDialog.IncrementProgressBy(1);
            }

            // Logs a per-type summary, then resets each counter right after it is logged so the
            // next pass starts from zero.
            _diagnostics.LaunchpadDiagnostics("Database points:");

            _diagnostics.LaunchpadDiagnostics("Free points: " + _freePoints);
            _freePoints = 0;
            _diagnostics.LaunchpadDiagnostics("Extend Hz points: " + _extendHzPoints);
            _extendHzPoints = 0;
            _diagnostics.LaunchpadDiagnostics("Bilateration points: " + _bilaterationPoints);
            _bilaterationPoints = 0;
            _diagnostics.LaunchpadDiagnostics("Bearing points: " + _bearingPoints);
            _bearingPoints = 0;
            _diagnostics.LaunchpadDiagnostics("Chain and offset points: " + _chainAndOffsetPoints);
            _chainAndOffsetPoints = 0;
            _diagnostics.LaunchpadDiagnostics("GNSS points: " + _gnssPoints);
            _gnssPoints = 0;
            _diagnostics.LaunchpadDiagnostics("Construction points: " + _constructionPointsNumber);
            _constructionPointsNumber = 0;
        }

        /// <summary>
        /// Deleted nodes (status below zero) are skipped unless drawDeleted is set. Both callers in
        /// this class pass false.
        /// </summary>
        private void drawNode(int i, bool drawDeleted)
        {
            if (mapView == null)
                return;

            if (i < 0 || i >= solvarixStore.NodeCount)
                return;

            // The store entry is cast directly to freenode. A null result ends the call without
            // drawing.
            freenode node = (freenode)solvarixStore.NODE_GetData(i, Brimeto.Solvarix.Storage.Core.Types.PointType.FreeNode);
            if (node == null)
                return;

            try
            {
                if (node.status < 0 && !drawDeleted)
                    return;

                // Set before the coordinate-type filter, so lastStakeoutIndex also moves on to
                // nodes that turn out not to be drawn.
                lastStakeoutIndex = i;

                int coordType = node.c.type;
                // Nodes whose coordinate type is 11, 17 or 18 are neither drawn nor counted.
                if (coordType == 11 || coordType == 17 || coordType == 18)
                    return;

                updateNodeCounter(node);
            }
            catch (Exception e)
            {
                // An exception while reading or drawing one node shows a warning toast and is
                // logged. DrawNodes then continues with the next index.
                solvarix.SendNotification("Find nodes to render: " + e.Message, ToastType.Warning);
                _diagnostics.CommonDiagnostics(e, "Find nodes to render");
            }
        }

        /// <summary>
        /// Draws one node and adds it to its type's counter. The position comes from
        /// RendercoordWGS84, but validity is checked on the store coordinate c. Node types missing
        /// from the switch below are neither drawn nor counted.
        /// </summary>
        private void updateNodeCounter(freenode node) // draw node
        {
            if (mapView == null || solvarixStore == null || node == null)
                return;

            string formattedID = solvarixStore.GetFormattedPointIDfromFreenode(node);

            Coordinate coordinate = new Coordinate(node.RendercoordWGS84.lat, node.RendercoordWGS84.lon, node.RendercoordWGS84.alt);

            coord coordXYZ = node.c;
            if (!coordXYZ.IsValid())
            {
                _diagnostics.LaunchpadDiagnostics("loadnodes");
                return;
            }

            // Free nodes are handled before the switch and return straight away. Every other type
            // goes through the switch.
            if (node.mytype == (int)PointType.FreeNode)
            {
                mapView.DrawFreeNode(coordinate, formattedID, nodeTextColor, lastStakeoutIndex);
                _freePoints++;
                return;
            }

            switch (node.mytype)
            {
                case (int)PointType.Extend_Hz:
                    mapView.DrawExtendPoint(coordinate, formattedID, nodeTextColor, lastStakeoutIndex);
                    _extendHzPoints++;
                    break;
                case (int)PointType.Bilateration:
                    mapView.DrawBilaterationPoint(coordinate, formattedID, nodeTextColor, lastStakeoutIndex);
                    _bilaterationPoints++;
                    break;
                case (int)PointType.Bearing:
                    mapView.DrawBearingPoint(coordinate, formattedID, nodeTextColor, lastStakeoutIndex);
                    _bearingPoints++;
                    break;
                case (int)PointType.Chain:
                    mapView.DrawChainAndOffsetPoint(coordinate, formattedID, nodeTextColor, lastStakeoutIndex);
                    _chainAndOffsetPoints++;
                    break;
                case (int)PointType.GNSS_Measured_Point:
                    mapView.DrawGNSSMeasuredPoint(coordinate, formattedID, nodeTextColor, lastStakeoutIndex);
                    _gnssPoints++;
                    break;
                case (int)PointType.Construction_Point:
                    mapView.DrawConstructionPoint(coordinate, formattedID, nodeTextColor, lastStakeoutIndex);
                    _constructionPointsNumber++;
                    break;
            }
        }

        /// <summary>
        /// Returns true only when it drew a new highlight circle. If the node already has a
        /// temporary element, it is only recolored, to white or lineColor, and the result is false.
        /// Example: the first call for node 5 draws and returns true; a second call with drawWhite
        /// false turns the same circle lineColor and returns false.
        /// </summary>
        public bool DrawHighLightOfSnappedNode(int identifier, bool drawWhite, bool clearTemp = true)
        {
            if (mapView == null)
                return false;

            if (identifier == -1 || identifier > solvarixStore.NodeCount - 1)
                return false;

            if (!mapView.ExistsTemporaryElement(identifier))
            {
                // With clearTemp set, all other temporary graphics are removed first, so the new
                // circle is the only temporary element shown.
                if (clearTemp)
                    mapView.ClearTemporarySolvarixGraphics(true);

                drawWhiteCircle(identifier, drawWhite);
                return true;
            }

            var color = drawWhite ? Color.White : lineColor;
            mapView.ChangeColorOfTemporaryElement(identifier, color);
            return false;
        }

        /// <summary>
        /// Draws an unfilled ring of diameter recSize and pen width 3 around the node, in white or
        /// lineColor. The ring is tagged with the node index so that ExistsTemporaryElement finds
        /// it on later calls.
        /// </summary>
        private void drawWhiteCircle(int identifier, bool drawWhite)
        {
            freenode node = (freenode)solvarixStore.NODE_GetData(identifier, Brimeto.Solvarix.Storage.Core.Types.PointType.FreeNode);
            if (node == null)
                return;

            var renderCoordWGS84 = node.RendercoordWGS84;
            Coordinate screenCoord = new Coordinate(renderCoordWGS84.lat, renderCoordWGS84.lon, renderCoordWGS84.alt);

            float width = 3.0f;
            var color = drawWhite ? Color.White : lineColor;

            // Draw outer circle
            mapView.DrawEllipse(SolvarixRenderType.TemporaryGraphicPointOwn, screenCoord, recSize, recSize, width, color,
                false, 0, identifier);
        }

        /// <summary>
        /// Without isTempElement, the graphic is drawn on the dynamic layer and its GIS label is
        /// refreshed. With it, an existing temporary element is only recolored, otherwise the
        /// graphic is drawn fresh on the temporary layer.
        /// </summary>
        public void DrawSpecificGraphic(int identifier, bool isTempElement, bool isHighlighted, bool clearTemp = true)
        {
            if (mapView == null || identifier == -1 || identifier > solvarixStore.GraphicCount - 1)
                return;

            if (!isTempElement)
            {
                // Not highlighted, so a graphic marked deleted is skipped.
                DrawGraphic(identifier, false, false, true);
                // Passing the identifier limits RenderGisDisplayData to labels attached to this
                // one graphic.
                RenderGisDisplayData(false, identifier);
                return;
            }

            // Template (file.lsg) or snapped edit point or edit point
            if (mapView.ExistsTemporaryElement(identifier))
            {
                // A highlighted element turns lineColor. Otherwise it goes back to the color of
                // its own line style.
                var color = isHighlighted ? lineColor : getGraphicColor(identifier, false);
                mapView.ChangeColorOfTemporaryElement(identifier, color);
                return;
            }

            if (clearTemp)
                mapView.ClearTemporarySolvarixGraphics(true);

            // DrawGraphic and the Draw* helpers read currentSolvarixRenderType, so it is switched to
            // TemporaryGraphic only for this one call. It is reset right after so later draws go
            // back to the dynamic layer. DrawGraphic catches its own exceptions, so the reset line
            // is always reached.
            currentSolvarixRenderType = SolvarixRenderType.TemporaryGraphic;
            DrawGraphic(identifier, false, false, true);
            currentSolvarixRenderType = SolvarixRenderType.DynamicGraphic;
        }

        /// <summary>
        /// Follows the same three paths as DrawSpecificGraphic, but draws with drawWhite set, so
        /// every style color becomes white. The non-temporary path does not refresh GIS labels.
        /// </summary>
        public void DrawSpecificGraphicWhite(int identifier, bool isTempElement, bool clearTemp = true)
        {
            if (mapView == null || solvarixStore == null ||
                identifier == -1 || identifier > solvarixStore.GraphicCount - 1) return;

            // select graphic for erase recognition in map
            if (!isTempElement)
            {
                DrawGraphic(identifier, false, true, true);
                return;
            }

            if (mapView.ExistsTemporaryElement(identifier))
            {
                // getGraphicColor with drawWhite true returns white while keeping the alpha of the
                // graphic's style color.
                mapView.ChangeColorOfTemporaryElement(identifier, getGraphicColor(identifier, true));
                return;
            }

            if (clearTemp)
                mapView.ClearTemporarySolvarixGraphics(true);

            // Same temporary-layer switch as in DrawSpecificGraphic.
            currentSolvarixRenderType = SolvarixRenderType.TemporaryGraphic;
            DrawGraphic(identifier, false, true, true);
            currentSolvarixRenderType = SolvarixRenderType.DynamicGraphic;
        }

        /// <summary>
        /// Draws every graphic from startIndex, advancing the progress bar once per index. GIS
        /// labels are rendered once after the whole loop, and only when the map view shows
        /// comments.
        /// </summary>
        public void DrawGraphics(bool useThreshold, int startIndex, ProgressDialog progressDialog)
        {
            if (mapView == null || solvarixStore == null ||
                startIndex >= solvarixStore.GraphicCount) return;

            for (int i = startIndex; i < solvarixStore.GraphicCount; i++)
            {
                DrawGraphic(i, false, false, useThreshold);

                if (progressDialog != null)
                    progressDialog.IncrementProgressBy(1);
            }

            if (mapView.ShowCommentsInMap)
                RenderGisDisplayData(false);
        }

        /// <summary>
        /// Skips graphics marked deleted unless isHighlighted is set. Every caller in this class
        /// passes false.
        /// </summary>
        private void DrawGraphic(int identifier, bool isHighlighted, bool drawWhite, bool useThreshold)
        {
            if (mapView == null || solvarixStore == null)
                return;

            if (identifier < 0 || identifier >= solvarixStore.GraphicCount)
                return;

            var graphic = solvarixStore.GFX_GetData(identifier);
            // GraphicModelList is read at the same index as the GFX data, so the two must stay
            // parallel. The model supplies the layer index used for the visibility check.
            var graphicModel = solvarixStore.GraphicModelList[identifier];

            if (graphic == null ||
                (GraphicsstatusHelper.IsDeleted(graphic.status) && !isHighlighted))
            {
                return;
            }

            try
            {
                // Set before dispatch so the Draw* helpers tag their shapes with this graphic's
                // index.
                lastSavedIndex = identifier;
                FillGraphicAreaOrStyle(graphic, graphicModel, drawWhite, useThreshold);
            }
            catch (Exception e)
            {
                // Failures are caught here, so loops over many graphics go on, and the caller's
                // code after the call still runs.
                solvarix.SendNotification("Find graphics to render: " + e.Message, ToastType.Warning);
                _diagnostics.CommonDiagnostics(e,"Find graphics to render");
            }
        }

        /// <summary>
        /// Rejects -1 and indices past the end of the construction list, then draws without
        /// forcing.
        /// </summary>
        public void DrawSpecificConstructionGraphic(int identifier)
        {
            if (mapView == null || solvarixStore == null) return;

            if (identifier == -1 || identifier > solvarixStore.ConstructionCount - 1)
            {
                return;
            }

            drawConstruction(identifier, false);
        }

        /// <summary>
        /// Draws every construction record and stops as soon as the map view reports that rendering
        /// was stopped.
        /// </summary>
        public void DrawConstructionGraphics(System.Drawing.Rectangle rect)
        {
            if (mapView == null || solvarixStore == null) return;

            for (int i = 0; i < solvarixStore.ConstructionCount; i++)
            {
                if (mapView.RenderingStopped)
                    return;

                drawConstruction(i, false);
            }
        }

        /// <summary>
        /// Skips records whose ConstructType casts to a negative number, unless forceDraw is set.
        /// Both callers pass false.
        /// </summary>
        private void drawConstruction(int identifier, bool forceDraw)
        {
            if (mapView == null || solvarixStore == null)
                return;

            if (identifier < 0 || identifier >= solvarixStore.ConstructionCount)
                return;

            ConstructRec constructRec = solvarixStore.CNST_GetData(identifier) as ConstructRec;

            if (constructRec == null)
                return;

            if ((int)constructRec.ConstructType < 0 && !forceDraw)
            {
                return;
            }

            // The record index is passed down as the element id for the map view.
            DrawConstrution(constructRec, identifier);
        }

        /// <summary>
        /// The identifier indexes the stakeout's StakedPointList, not the store. The list entry
        /// holds the store node index.
        /// </summary>
        public void DrawSpecificStoredStakeoutPoint(int identifier)
        {
            if (mapView == null) return;

            if (identifier == -1 || identifier > solvarix.Stakeout.StakedPointCount - 1)
            {
                return;
            }

            drawStakeoutPoint(identifier, false);
        }

        /// <summary>
        /// Draws every staked point in list order and stops early once the map view reports that
        /// rendering was stopped.
        /// </summary>
        public void DrawSavedStakeoutPoints()
        {
            if (mapView == null)
                return;

            for (int i = 0; i < solvarix.Stakeout.StakedPointCount; i++)
            {
                if (mapView.RenderingStopped)
                    return;

                drawStakeoutPoint(i, false);
            }
        }

        private void drawStakeoutPoint(int identifier, bool drawDeleted)
        {
            if (mapView == null)
                return;

            if (identifier < 0 || identifier >= solvarix.Stakeout.StakedPointCount)
                return;

            // Two-step lookup: list position, then store node index, then node data. An entry that
            // does not resolve to a freenode draws nothing.
            var nodeIndex = solvarix.Stakeout.StakedPointList[identifier];
            var node = solvarixStore.NODE_GetData(nodeIndex, Brimeto.Solvarix.Storage.Core.Types.PointType.FreeNode) as freenode;

            if (node == null) return;

            if (node.status < 0 && !drawDeleted)
                return;

            drawStakeoutNode(node, false);
        }

        /// <summary>
        /// Draws every verified point, with the same early stop as DrawSavedStakeoutPoints.
        /// </summary>
        public void DrawSavedVerifyPoints()
        {
            if (mapView == null) return;
            for (int i = 0; i < solvarix.Stakeout.VerifedPointCount; i++)
            {
                if (mapView.RenderingStopped)
                    return;

                DrawVeryfyPointsList(i, false);
            }
        }

        private void DrawVeryfyPointsList(int identifier, bool drawDeleted)
        {
            if (mapView == null)
                return;

            if (identifier < 0 || identifier >= solvarix.Stakeout.VerifedPointCount)
                return;

            // VerifedPointList maps the list position to a store node index, in the same way as
            // StakedPointList.
            var nodeIndex = solvarix.Stakeout.VerifedPointList[identifier];
            var node = solvarixStore.NODE_GetData(nodeIndex, Brimeto.Solvarix.Storage.Core.Types.PointType.FreeNode) as freenode;

            if (node == null) return;

            if (node.status < 0 && !drawDeleted)
                return;

            drawStakeoutNode(node, true);
        }

        /// <summary>
        /// For each GIS table definition, collects the field indices that checked display models
        /// ask for. For each data record of that table, it joins the record's display values for
        /// those fields into one label and draws it at the centre of every graphic linked to the
        /// record. currentGraphicId limits drawing to one graphic. Nothing is drawn until the map
        /// view reports its previous label pass as done.
        /// </summary>
        public void RenderGisDisplayData(bool startRendering, int? currentGraphicId = null)
        {
            if (mapView == null || !mapView.RenderGISLabelsDone())
                return;

            bool startFillLabel = false;

            if (solvarix.GisMain == null || solvarix.Store.GisDefinitionModelList == null ||
                solvarix.Store.GisDataModelList == null) return;

            foreach (var defModel in solvarix.Store.GisDefinitionModelList)
            {
                var visibleFieldsIndices = new List<int>();
                var visibleFieldNames = new List<string>();

                foreach (var gisDisplayModel in solvarixStore.GisDisplayModelList)
                {
                    // Unchecked display models and models with no attribute names contribute
                    // nothing.
                    if (!gisDisplayModel.IsChecked || gisDisplayModel.AttributeNameList.Count <= 0)
                        continue;

                    // A TableName of "*" matches every table definition. Any other name must equal
                    // the definition's name exactly.
                    var isAll = string.Equals(gisDisplayModel.TableName, "*", StringComparison.InvariantCulture);
                    if (!isAll)
                    {
                        if (
                        !string.Equals(gisDisplayModel.TableName, defModel.Name,
                            StringComparison.InvariantCulture))
                            continue;
                    }

                    for (int fieldIndex = 0; fieldIndex < defModel.DefinitionElementModelList.Count;
                        fieldIndex++)
                    {
                        // visibleFieldNames collects table names, not field names: the
                        // definition's name is added once, as soon as any of its fields matches.
                        // Records are later filtered by it.
                        if (gisDisplayModel.AttributeNameList.Contains(defModel.DefinitionElementModelList[fieldIndex].Name))
                        {
                            visibleFieldsIndices.Add(fieldIndex);
                            if(!visibleFieldNames.Contains(defModel.Name))
                                visibleFieldNames.Add(defModel.Name);
                        }
                    }

                    // A model naming the table ends the search after it, even if it matched no
                    // field. A "*" model ends it only once fields were found. Example: with "*"
                    // listing A before "Pipes" listing B, table Pipes shows only A.
                    if (!isAll)
                        break;

                    if(visibleFieldsIndices.Count > 0)
                        break;
                }

                // A table with no visible fields gets no labels.
                if (visibleFieldsIndices.Count <= 0)
                    continue;

                //get records and render on map
                foreach (var recModel in solvarix.Store.GisDataModelList)
                {
                    // Only records of this definition's table are labelled.
                    if (!visibleFieldNames.Contains(recModel.TableName))
                        continue;

                    List<string> visibleRecords = new List<string>();
                    foreach (var visibleFieldIndex in visibleFieldsIndices)
                    {
                        string untaggedAttr = string.Empty;
                        // Field index 0 is never shown, and any index beyond the record's values
                        // is ignored. Example: visible indices {0, 2} on a record with three
                        // values use only value 2.
                        if (visibleFieldIndex > 0 &&
                            visibleFieldIndex < recModel.GisRecordValueList.Count)
                        {
                            if (visibleFieldNames.Contains(recModel.TableName))
                            {
                                untaggedAttr =
                                    solvarix.GisMain.GisDisplayValueFromGisRecord(recModel
                                        .GisRecordValueList[
                                            visibleFieldIndex]);
                            }
                        }

                        // Empty display values are dropped, so no empty segment appears between
                        // the separators.
                        if (!string.IsNullOrEmpty(untaggedAttr))
                            visibleRecords.Add(untaggedAttr);
                    }

                    // A record with no linked graphics has nowhere to place a label.
                    var graphicsIndices = solvarix.GisMain.GIS_GraphicsIndicesFrom_GisRecord(recModel);

                    if (graphicsIndices.Count <= 0)
                        continue;

                    // Example: display values "A12" and "Steel" give the label "A12;Steel".
                    string labelText = string.Join(";", visibleRecords);

                    foreach (var graficIndex in graphicsIndices)
                    {
                        // When one graphic is requested, other graphics linked to the same record
                        // are left alone.
                        if (currentGraphicId.HasValue && graficIndex != currentGraphicId.Value)
                            continue;

                        var solvarixGraphic = solvarix.Store.GFX_GetData(graficIndex);

                        if (solvarixGraphic == null)
                            continue;

                        // Graphics on a hidden layer get no label. A graphic whose layer is not
                        // found is still labelled.
                        var layer = solvarixStore.GetLayer(solvarixGraphic.LayerIndex);
                        if (layer != null)
                        {
                            if (!layer.Visibility)
                                continue;
                        }

                        // The bounds are recomputed from the nodes before they are read, so the
                        // label follows nodes that have moved.
                        _graphicsFactory.GetGraphicWrapper(solvarixGraphic).calcBoundsFromNodes();
                        if (solvarixGraphic.bound.isvalidrect())
                        {
                            // middle of bound, should be render coordinates
                            var coord = new coord((solvarixGraphic.bound.mincoord.x + solvarixGraphic.bound.maxcoord.x) / 2, (solvarixGraphic.bound.mincoord.y + solvarixGraphic.bound.maxcoord.y) / 2, 0);
                            //to WGS 84
                            var earth = DrawingHelper.Instance.CalculateWGS84PositionKeepCalibration(coord);
                            // A centre that does not convert to a valid WGS84 position is skipped.
                            if (!earth.IsValid())
                                continue;

                            // Set once at least one label has been placed. It is only read after
                            // all loops end.
                            startFillLabel = true;

                            // For "sticky_note" tables, the label text is used as a file name in
                            // the project's media folder. The note gets a second coordinate 0.0002
                            // degrees north and east of the anchor.
                            if (string.Equals(defModel.ExtendedType, "sticky_note"))
                            {
                                var file = System.IO.Path.Combine(_folderProvider.GetProjectMediaFolder(solvarix.ProjectName), labelText);
                                mapView.DrawStickyNote(SolvarixRenderType.GisLabelOwn, earth, new Coordinate(earth.Latitude + 0.0002, earth.Longitude + 0.0002), file);
                            }
                            else
                            {
                                // draw
                                mapView.DrawText(SolvarixRenderType.GisLabelDynamic, earth, labelText, labelColor, 10, true, graficIndex);
                            }
                        }
                    }
                }
            }

            // GPU label filling starts only if the caller asked for it and at least one label was
            // placed.
            if(startFillLabel && startRendering)
              mapView.FillTextGISLabelGPU = true;
        }

        #region plot freenodes

        /// <summary>
        /// A verify point gets a filled circle in extendPointColor, an outline ring and, when
        /// verified more than once, an inner ring of verifySize. A stakeout point gets a filled
        /// circle in freePointColor with a ring in gnssMeasuredPointColor.
        /// </summary>
        private void drawStakeoutNode(freenode node, bool isVerifyPoint)
        {
            if (mapView == null || node == null)
                return;

            coord c = node.c;
            // Validity is checked on the store coordinate, although the drawing position comes
            // from RendercoordWGS84.
            if (!c.IsValid())
                return;

            int alpha = 50;
            float width = subRecSize;
            Color stakeoutColor = freePointColor;
            // Android.Graphics.Color is a struct, so setting A changes only this local copy, not
            // the color fields.
            stakeoutColor.A = 80;
            Color verifyColor = extendPointColor;
            verifyColor.A = 80;

            Coordinate coordXYZ = new Coordinate(node.RendercoordWGS84.lat, node.RendercoordWGS84.lon, node.RendercoordWGS84.alt);

            if (isVerifyPoint)
            {
                mapView.DrawEllipse(SolvarixRenderType.StakeoutPoint, coordXYZ, recSize, recSize, width, verifyColor, true, alpha, -1);

                if (node.VerifiedCount > 1)
                    mapView.DrawEllipse(SolvarixRenderType.StakeoutPoint, coordXYZ, verifySize, verifySize, width, outlineColor, false, 0, -1);

                mapView.DrawEllipse(SolvarixRenderType.StakeoutPoint, coordXYZ, recSize, recSize, width, outlineColor, false, 0, -1);
                return;
            }

            mapView.DrawEllipse(SolvarixRenderType.StakeoutPoint, coordXYZ, recSize, recSize, width, stakeoutColor, true, alpha, -1);
            mapView.DrawEllipse(SolvarixRenderType.StakeoutPoint, coordXYZ, recSize, recSize, width, gnssMeasuredPointColor, false, 0, -1);
        }
        #endregion

        #region plot graphics

        /// <summary>
        /// Compares the current coordinates of the graphic's nodes with RefPlaneMapCoordinates. If
        /// any differs, the counts differ, or the zoom level changed, the reference list is
        /// replaced and MapCoordinates is emptied, so the calling Draw* helper rebuilds its cached
        /// outline. Does nothing when the graphic has no reference list.
        /// </summary>
        private void ResetMapCoordinatesIfChanged(graphics gfx)
        {
            List<coord> currentCoords = new List<coord>();
            if (gfx == null || solvarixStore == null)
                return;

            bool changed = false;
            List<coord> refCoords = gfx.RefPlaneMapCoordinates;
            if (refCoords == null)
                return;

            foreach (int nodeIndex in gfx.nodes)
            {
                coord nodeCoord = default(coord);
                // Nodes whose coordinate cannot be read are left out of currentCoords, so it can
                // be shorter than the node list.
                if (solvarixStore.coordAtIndex(ref nodeCoord, nodeIndex))
                    currentCoords.Add(nodeCoord);
            }

            // The count check uses the node list, not currentCoords. Example: four nodes and four
            // references, with the third node moved, marks the graphic changed at index 2.
            if (gfx.nodes.Count == refCoords.Count)
            {
                int index = 0;
                foreach (coord nodeCoord in currentCoords)
                {
                    if (!DrawingHelper.Instance.ExistsReferenzCoordinateInGraphicObject(refCoords, index, nodeCoord))
                    {
                        changed = true;
                        break;
                    }
                    index++;
                }
            }
            else
            {
                changed = true;
            }

            // A zoom change forces the rebuild even when no node has moved.
            if (!changed && !SolvarixModel.Instance.StoreManager.zoomLevelChanged)
                return;

            gfx.RefPlaneMapCoordinates.Clear();
            gfx.RefPlaneMapCoordinates.AddRange(currentCoords);

            // An empty MapCoordinates makes the Draw* helpers take their Count < 1 branch and
            // project the outline again.
            for (int i = gfx.MapCoordinates.Count - 1; i >= 0; i--)
                gfx.MapCoordinates.RemoveAt(i);
        }

        /// <summary>
        /// Returns the color of the graphic's line style as an Android color, white with the same
        /// alpha when drawWhite is set, or Transparent when the index is out of range or the
        /// graphic is missing.
        /// </summary>
        private Color getGraphicColor(int identifier, bool drawWhite)
        {
            Color color = Color.Transparent;
            if (identifier < 0 || identifier >= solvarixStore.GraphicCount)
                return color;

            var gfx = solvarixStore.GFX_GetData(identifier);
            if (gfx == null)
                return color;

            System.Drawing.Color styleColor = solvarixStore.GetStyleColor(gfx.LineStyleIndex);
            if (drawWhite)
                styleColor = ConvertToWhiteColor(styleColor);

            color.A = styleColor.A;
            color.R = styleColor.R;
            color.G = styleColor.G;
            color.B = styleColor.B;
            return color;
        }

        /// <summary>
        /// Skips graphics without nodes and graphics whose layer, looked up through the model's
        /// LayerIndex, is hidden. Then it picks the draw helper by graphic type. Types without a
        /// case are logged and not drawn.
        /// </summary>
        private void FillGraphicAreaOrStyle(graphics graphic, BaseGraphicModel graphicModel, bool useWhite, bool useThreshold)
        {
            if (mapView == null || solvarixStore == null || graphic == null ||
                graphic.nodes.Count <= 0 || solvarix == null)
            {
                return;
            }

            if (!solvarixStore.GetLayer(graphicModel.LayerIndex).Visibility)
                return;

            switch (graphic.id)
            {
                case GraphicType.GraphPoint:
                    DrawPoint(graphic, useWhite);
                    break;
                case GraphicType.Ellipse2Point:
                    DrawEllipse2Point(graphic, useWhite);
                    break;
                case GraphicType.Circle2Point:
                    DrawEllipse(graphic, useWhite);
                    break;
                case GraphicType.Arc3PointEllipse:
                    DrawArcEllipse(graphic, useWhite);
                    break;
                case GraphicType.Arc3Point:
                    DrawArc(graphic, useWhite);
                    break;
                case GraphicType.GraphPolyPolyline:
                    DrawPolyLine(graphic, useWhite);
                    break;
                case GraphicType.GraphLine:
                    DrawLine(graphic, useWhite);
                    break;
                case GraphicType.GFX_POLYOBJECT:
                    DrawPolyObject(graphic, useWhite);
                    break;
                case GraphicType.BearingLineInfinite:
                    DrawBearingLine(graphic, useWhite);
                    break;
                case GraphicType.Text2Point:
                    DrawText(graphic, useWhite);
                    break;
                case GraphicType.GraphPolyMix:
                    DrawPolyMix(graphic, useWhite);
                    break;
                case GraphicType.Rect2Point:
                    DrawRect(graphic, useWhite);
                    break;
                case GraphicType.ExtendHzLineInfinite:
                    DrawExtendHzLine(graphic, useWhite);
                    break;
                default:
                    _diagnostics.LaunchpadDiagnostics("Count graphics, uncatched graphic: " + graphic.id.ToString());
                    break;
            }
        }

        /// <summary>
        /// Collects the WGS84 render position of each node of the graphic, leaving out missing and
        /// deleted nodes. The result can therefore be shorter than gfx.nodes.
        /// </summary>
        private List<Coordinate> getGraphicRecPoints(graphics gfx)
        {
            List<Coordinate> recPoints = new List<Coordinate>();

            foreach (int nodeIndex in gfx.nodes)
            {
                freenode node = (freenode) solvarixStore.NODE_GetData(nodeIndex, Brimeto.Solvarix.Storage.Core.Types.PointType.FreeNode);

                if (node == null)
                    continue;
                if (node.status < 0)
                    continue;

                Coordinate recPoint = new Coordinate(node.RendercoordWGS84.lat, node.RendercoordWGS84.lon, node.RendercoordWGS84.alt);
                recPoints.Add(recPoint);
            }
            return recPoints;
        }

        /// <summary>
        /// Draws the straight line through the node positions, with no cached outline. The default
        /// line style is used when the store has none at the index.
        /// </summary>
        private void DrawLine(graphics g, bool drawWhite)
        {
            var styleLine = solvarixStore.GetLineStyleModel(g.LineStyleIndex);
            var solvarixLine = g as graphicsline;

            if (solvarixLine == null)
                return;

            if (styleLine == null)
                styleLine = stylePolyLineModel;

            List<Coordinate> pointList = getGraphicRecPoints(solvarixLine);

            float linewidth = CalcBrimetoGraphicWidth((float)styleLine.PenWidth, drawWhite);
            Color linecolor = createAndroidColorFromGraphic(convertColor(styleLine.LineColor, drawWhite));
            mapView.DrawSingleLine(currentSolvarixRenderType, pointList, linewidth, linecolor, lastSavedIndex);
        }

        /// <summary>
        /// The rectangle outline is built once through generateRectangle, stored as
        /// MapCoordinates[0], and reused until ResetMapCoordinatesIfChanged empties the cache.
        /// </summary>
        private void DrawRect(graphics g, bool drawWhite)
        {
            StylePolyLineModel lineStyle = solvarixStore.GetLineStyleModel(g.LineStyleIndex);
            StyleAreaModel areaStyle = solvarixStore.GetAreaStyleModel(g.AreaStyleIndex);
            graphicsrect2 graphicsrect2 = g as graphicsrect2;
            var graphicWrapper = _graphicsFactory.GetGraphicWrapper(g);

            // Must run before the cache check so moved nodes or a new zoom level invalidate the
            // stored outline.
            ResetMapCoordinatesIfChanged(g);

            //generate edges from rec start and rec end
            List<earthcoord> edgesPoints = new List<earthcoord>();
            if (g.MapCoordinates.Count < 1)
            {
                if (graphicWrapper == null)
                    return;
                List<earthcoord> rectPoints = new List<earthcoord>();
                if (DrawingHelper.Instance.FillSavedGraphicMapCoordinates(graphicWrapper.generateRectangle(), ref rectPoints, false))
                {
                    edgesPoints.AddRange(rectPoints);
                    g.MapCoordinates.Add(rectPoints);
                }
            }
            else
            {
                edgesPoints.AddRange(g.MapCoordinates[0]);
            }

            List<Coordinate> pointList = getGraphicRecPoints(graphicsrect2);
            // pointList is passed by ref, so what is drawn is whatever GetRenderCoordinates leaves
            // in it. If the call fails, nothing is drawn.
            if (!DrawingHelper.Instance.GetRenderCoordinates(edgesPoints, ref pointList))
                return;

            // DrawBrimetoGraphicArea returns true only for a solid fill. A filled rectangle gets
            // no outline, and any other rectangle gets a closed polyline.
            if (DrawBrimetoGraphicArea(areaStyle, pointList, drawWhite, true)) return;

            DrawBrimetoGraphicLine(lineStyle, pointList, drawWhite, true, true);
        }

        /// <summary>
        /// Flattens all exploded parts of the poly object into one coordinate list and caches its
        /// projection as MapCoordinates[0], as DrawRect does.
        /// </summary>
        private void DrawPolyObject(graphics g, bool drawWhite)
        {
            StylePolyLineModel lineStyle = solvarixStore.GetLineStyleModel(g.LineStyleIndex);
            StyleAreaModel areaStyle = solvarixStore.GetAreaStyleModel(g.AreaStyleIndex);
            graphicspolyobject graphic = g as graphicspolyobject;
            IGraphicWrapper graphicWrapper = _graphicsFactory.GetGraphicWrapper(g);

            ResetMapCoordinatesIfChanged(g);

            List<earthcoord> edgesPoints = new List<earthcoord>();
            if (g.MapCoordinates.Count < 1)
            {
                if (graphicWrapper == null)
                    return;

                var input = graphicWrapper.Exploded();
                if (input != null)
                {
                    List<coord> allNodes = new List<coord>();
                    foreach (List<coord> coordList in input)
                    {
                        allNodes.AddRange(coordList);
                    }
                    List<earthcoord> objectPoints = new List<earthcoord>();
                    if (DrawingHelper.Instance.FillSavedGraphicMapCoordinates(allNodes, ref objectPoints, false))
                    {
                        edgesPoints.AddRange(objectPoints);
                        g.MapCoordinates.Add(objectPoints);
                    }
                }
            }
            else
            {
                edgesPoints.AddRange(g.MapCoordinates[0]);
            }

            List<Coordinate> pointList = getGraphicRecPoints(graphic);
            if (!DrawingHelper.Instance.GetRenderCoordinates(edgesPoints, ref pointList))
                return;

            // Only a shape whose first and last render points are equal may be filled. An open
            // shape, or a closed one without a solid fill, is drawn as an open polyline.
            if (Equals(pointList[0], pointList[pointList.Count - 1]))
            {
                if (DrawBrimetoGraphicArea(areaStyle, pointList, drawWhite, true)) return;
            }

            DrawBrimetoGraphicLine(lineStyle, pointList, drawWhite, false, true);
        }

        /// <summary>
        /// The arc is turned into curve points by generatecurve, cached like the other shapes, and
        /// drawn only as an open line.
        /// </summary>
        private void DrawArc(graphics g, in bool drawWhite)
        {
            StylePolyLineModel lineStyle = solvarixStore.GetLineStyleModel(g.LineStyleIndex);
            var graphicsArc3Point = g as graphicsarc3;
            if (graphicsArc3Point == null)
                return;

            if (lineStyle == null)
                lineStyle = stylePolyLineModel;

            ResetMapCoordinatesIfChanged(g);

            List<earthcoord> edgesPoints = new List<earthcoord>();
            if (g.MapCoordinates.Count < 1)
            {
                var pvlArc3Point = _graphicsFactory.GetGraphicWrapper(g);
                if (pvlArc3Point == null)
                    return;

                List<coord> curvePoints = new List<coord>();
                if (pvlArc3Point.generatecurve(ref curvePoints))
                {
                    List<earthcoord> arcPoints = new List<earthcoord>();
                    if (DrawingHelper.Instance.FillSavedGraphicMapCoordinates(curvePoints, ref arcPoints, false))
                    {
                        edgesPoints.AddRange(arcPoints);
                        g.MapCoordinates.Add(arcPoints);
                    }
                }
            }
            else
            {
                edgesPoints.AddRange(g.MapCoordinates[0]);
            }

            List<Coordinate> pointList = getGraphicRecPoints(graphicsArc3Point);
            if (DrawingHelper.Instance.GetRenderCoordinates(edgesPoints, ref pointList))
                DrawBrimetoGraphicLine(lineStyle, pointList, drawWhite, false, true);
        }

        /// <summary>
        /// Draws straight from the node positions with no cached outline, so
        /// ResetMapCoordinatesIfChanged is not needed here.
        /// </summary>
        private void DrawPolyLine(graphics g, bool drawWhite)
        {
            StylePolyLineModel lineStyle = solvarixStore.GetLineStyleModel(g.LineStyleIndex);
            graphicspolyline graphicspolyline = g as graphicspolyline;
            if (graphicspolyline == null)
                return;

            if (lineStyle == null)
                lineStyle = stylePolyLineModel;

            List<Coordinate> pointList = getGraphicRecPoints(graphicspolyline);
            DrawBrimetoGraphicLine(lineStyle, pointList, drawWhite, false, true);
        }

        /// <summary>
        /// Each exploded part is projected and drawn on its own. The projections are not stored in
        /// MapCoordinates. isSinglePart tells the map view whether the graphic has exactly one
        /// part.
        /// </summary>
        private void DrawPolyMix(graphics g, bool drawWhite)
        {
            graphicspolymix graphicspolymix = g as graphicspolymix;
            if (graphicspolymix == null)
                return;

            var worker = _graphicsFactory.GetGraphicWrapper(graphicspolymix);
            if (worker == null)
                return;

            ResetMapCoordinatesIfChanged(graphicspolymix);

            var input = worker.Exploded();
            if (input == null)
                return;

            bool isSinglePart = input.Count == 1;

            foreach (var coordinates in input)
            {
                List<earthcoord> edgesPoints = new List<earthcoord>();
                List<earthcoord> partPoints = new List<earthcoord>();
                // If projection fails, edgesPoints stays empty for this part and the render
                // coordinates are built from the nodes alone.
                if (DrawingHelper.Instance.FillSavedGraphicMapCoordinates(coordinates, ref partPoints, false))
                {
                    edgesPoints.AddRange(partPoints);
                }

                // Rebuilt from all of the graphic's nodes for every part, because
                // GetRenderCoordinates may change the list it is given.
                List<Coordinate> pointList = getGraphicRecPoints(graphicspolymix);
                if (!DrawingHelper.Instance.GetRenderCoordinates(edgesPoints, ref pointList))
                    continue;

                StylePolyLineModel polyLineModel = solvarixStore.GetLineStyleModel(g.LineStyleIndex);
                StyleAreaModel areaModel = solvarixStore.GetAreaStyleModel(g.AreaStyleIndex);

                // Example: a closed area with a solid fill is drawn as a filled area only, while
                // an open polymix, or one whose fill is not solid, is drawn as a line.
                if (!graphicspolymix.IsClosedArea || !DrawBrimetoGraphicArea(areaModel, pointList, drawWhite, isSinglePart))
                    DrawBrimetoGraphicLine(polyLineModel, pointList, drawWhite, false, isSinglePart);
            }
        }

        /// <summary>
        /// Needs at least two nodes, and generatecurve must succeed. The cached outline is then
        /// generated from the first node as centre and the wrapper's Radius.
        /// </summary>
        private void DrawEllipse(graphics g, bool drawWhite)
        {
            StylePolyLineModel lineStyle = solvarixStore.GetLineStyleModel(g.LineStyleIndex);
            StyleAreaModel areaStyle = solvarixStore.GetAreaStyleModel(g.AreaStyleIndex);
            graphicscircle2 graphicscircle2 = g as graphicscircle2;
            
            if (g.nodes.Count <= 1)
                return;

            var graphicWrapper = _graphicsFactory.GetGraphicWrapper(graphicscircle2);
            if (graphicWrapper == null)
                return;
            List<coord> edgesCoord = new List<coord>();
            if (!graphicWrapper.generatecurve(ref edgesCoord))
                return;

            ResetMapCoordinatesIfChanged(g);

            List<earthcoord> edgesPoints = new List<earthcoord>();
            if (g.MapCoordinates.Count < 1)
            {
                // Node 0 is taken as the centre of the circle.
                coord centre = solvarixStore.coordAtIndex(g.nodes[0]);

                List<earthcoord> circlePoints = new List<earthcoord>();
                if (DrawingHelper.Instance.GeneratePolyLineFromCircleCentreRad(centre, graphicWrapper.Radius, ref circlePoints))
                {
                    edgesPoints.AddRange(circlePoints);
                    g.MapCoordinates.Add(circlePoints);
                }
            }
            else
            {
                edgesPoints.AddRange(g.MapCoordinates[0]);
            }

            List<Coordinate> pointList = getGraphicRecPoints(graphicscircle2);
            if (!DrawingHelper.Instance.GetRenderCoordinates(edgesPoints, ref pointList))
                return;

            // As with rectangles, a solid fill replaces the outline, and anything else is drawn as
            // a closed polyline.
            if (DrawBrimetoGraphicArea(areaStyle, pointList, drawWhite, true)) return;

            DrawBrimetoGraphicLine(lineStyle, pointList, drawWhite, true, true);
        }

        /// <summary>
        /// The text style is looked up with the graphic's LineStyleIndex. Invalid text graphics are
        /// skipped. The text is drawn at the first node's position.
        /// </summary>
        private void DrawText(graphics g, bool drawWhite)
        {
            StyleTextModel styleModel = solvarixStore.GetTextStyleModel(g.LineStyleIndex);
            var graphicstext = g as graphicstext;

            if (graphicstext == null || !g.valid)
                return;

            if (styleModel == null)
                styleModel = styleTextModel;

            string text = graphicstext.textspec.Text;

            float height = (float)graphicstext.textspec.Height;
            Color color = createAndroidColorFromGraphic(convertColor(styleModel.TextColor, drawWhite));
            // Small heights are doubled: 3 becomes 6, while 5 and above stay unchanged.
            if (height < 5)
            {
                height *= 2;
            }

            List<Coordinate> pointList = getGraphicRecPoints(graphicstext);
            mapView.DrawText(currentSolvarixRenderType, pointList[0], text, color, height, true, lastSavedIndex);
        }

        /// <summary>
        /// Looks up the point symbol named by the style, ignoring case, and falls back to
        /// "TinyCross". If neither exists, the miss is logged and DrawPointSymbol draws a plain
        /// dot.
        /// </summary>
        private void DrawPoint(graphics g, in bool drawWhite)
        {
            StylePointModel styleModel = solvarixStore.GetPointStyleModel(g.LineStyleIndex);
            var graphicspoint = g as graphicspoint;

            if (graphicspoint == null)
            {
                return;
            }

            if (styleModel == null)
                styleModel = stylePointModel;
            
            List<Coordinate> pointList = getGraphicRecPoints(graphicspoint);
            if (!g.valid || pointList.Count <= 0) return;

            var stylePointDrawModelList = solvarixStore.StylePointDrawModelList;
            StylePointDrawModel stylePointDrawModel =
                stylePointDrawModelList.Find(p => p.Name.Equals(styleModel.PointStyle,
                    StringComparison.InvariantCultureIgnoreCase));
            if (stylePointDrawModel == null)
                stylePointDrawModel = stylePointDrawModelList.Find(p => p.Name.Equals("TinyCross",
                    StringComparison.InvariantCultureIgnoreCase));
            if (stylePointDrawModel == null)
            {
                _diagnostics.CommonDiagnostics("StoreDrawing", "stylePointDrawModel not found");
            }
                
            // The symbol width is scaled like a pen width, for example a width of 2 becomes 6, or
            // 12 when drawn white.
            float pointSize = CalcBrimetoGraphicWidth((float)styleModel.SymbolWidth, drawWhite);
            Color color = createAndroidColorFromGraphic(convertColor(styleModel.PointColor, drawWhite));
            DrawPointSymbol(pointList[0], pointSize, color, currentSolvarixRenderType, stylePointDrawModel, lastSavedIndex);
        }

        /// <summary>
        /// Fills the outline only for a Solid fill style and returns true when it did. A false
        /// result tells the caller to draw an outline instead. The edge width is 3, or 6 when drawn
        /// white.
        /// </summary>
        private bool DrawBrimetoGraphicArea(StyleAreaModel areaStyle, List<Coordinate> pointList, bool drawWhite, bool singlePart = true)
        {
            if (mapView == null || areaStyle == null || pointList == null || pointList.Count == 0)
                return false;

            if (areaStyle.LayerFillStyle != LayerFillStyle.Solid)
                return false;

            float width = CalcBrimetoGraphicWidth(1f, drawWhite);
            Color fillColor = createAndroidColorFromGraphic(convertColor(areaStyle.FillColor, drawWhite));
            int transparency = areaStyle.FillTransparency;
            mapView.DrawPolylineArea(currentSolvarixRenderType, pointList, width, fillColor, transparency, lastSavedIndex, singlePart);
            return true;
        }

        /// <summary>
        /// Falls back to the default line style when none is given. Returns false only when there
        /// is no map view or no point to draw.
        /// </summary>
        private bool DrawBrimetoGraphicLine(StylePolyLineModel lineStyle, List<Coordinate> pointList, bool drawWhite, bool isClosed, bool singlePart = true)
        {
            if (mapView == null || pointList == null || pointList.Count == 0)
                return false;

            if (lineStyle == null)
                lineStyle = stylePolyLineModel;

            float width = CalcBrimetoGraphicWidth((float)lineStyle.PenWidth, drawWhite);
            Color color = createAndroidColorFromGraphic(convertColor(lineStyle.LineColor, drawWhite));
            mapView.DrawPolyline(currentSolvarixRenderType, pointList, width, color, isClosed, lastSavedIndex, singlePart);
            return true;
        }

        /// <summary>
        /// Multiplies by subRecSize. When drawing white, it applies a factor that shrinks as the
        /// width grows: PenWidth 0.02 gives 0.06, then 12; 1 gives 3, then 6; 3 gives 9, then 3.6;
        /// 50 gives 150, then 15; 200 gives 600, then 12.
        /// </summary>
        private float CalcBrimetoGraphicWidth(float width, bool drawWhite)
        {
            width = width * subRecSize;
            if (!drawWhite)
                return width;

            float factor = 2f;
            // The branches are checked in order and only the first match applies, which is why ">
            // 300" comes before "> 100".
            if (width < 0.1f)
                factor *= 100f;
            else if (width < 1f)
                factor *= 10f;
            else if (width > 300f)
                factor *= 0.01f;
            else if (width > 100f)
                factor *= 0.05f;
            else if (width > 20f)
                factor *= 0.1f;
            else if (width > 6f)
                factor *= 0.2f;

            return width * factor;
        }

        /// <summary>
        /// White in the colour's own transparency, for drawing a graphic out.
        /// </summary>
        private static System.Drawing.Color ConvertToWhiteColor(System.Drawing.Color color)
        {
            // Example: ARGB (128, 10, 20, 30) becomes (128, 255, 255, 255).
            return System.Drawing.Color.FromArgb(color.A, 255, 255, 255);
        }

        /// <summary>
        /// Returns the color unchanged unless drawWhite is set.
        /// </summary>
        private System.Drawing.Color convertColor(System.Drawing.Color color, bool drawWhite)
        {
            if (!drawWhite)
                return color;

            return ConvertToWhiteColor(color);
        }

        /// <summary>
        /// Draws a point symbol from its element list. On the dynamic layer, polyline and ellipse
        /// elements are drawn directly as template shapes. All other elements, and all elements on
        /// other layers, are collected in one VBO object that is added to a layer at the end.
        /// </summary>
        private void DrawPointSymbol(Coordinate coord, float penSize, Color color, SolvarixRenderType solvarixRenderType, StylePointDrawModel stylePointDrawModel, int lastSavedIndex)
        {
            float textScale = 5f;
            bool useDynamicTemplate = false;

            // The temporary and dynamic layers map to their PointOwn variants, and only the
            // dynamic layer uses the template calls. Any other layer is left as it is.
            if (solvarixRenderType == SolvarixRenderType.TemporaryGraphic)
            {
                solvarixRenderType = SolvarixRenderType.TemporaryGraphicPointOwn;
            }
            else if (solvarixRenderType == SolvarixRenderType.DynamicGraphic)
            {
                solvarixRenderType = SolvarixRenderType.DynamicGraphicPointOwn;
                useDynamicTemplate = true;
            }

            // With no symbol or an empty one, a single dot is drawn instead. The pen size is
            // truncated to an int.
            if (stylePointDrawModel == null || stylePointDrawModel.PointStyleDrawElementModelList.Count <= 0)
            {
                mapView.DrawSinglePoint(solvarixRenderType, coord, color, (int)penSize, true, lastSavedIndex);
                return;
            }

            // Created before the loop and tagged with the graphic index. The deprecated, area,
            // text and bitmap calls draw into it by ref.
            VBOGraphicObject graphicObject = mapView.CreateNewVBOGraphicObjectWithSolvarixID(lastSavedIndex, "GraphicPoint", true);
            bool firstDrawElement = true;
            foreach (var drawElement in stylePointDrawModel.PointStyleDrawElementModelList)
            {
                switch (drawElement.PointStyleDrawType)
                {
                    case PointStyleDrawType.PolyLine:
                    {
                        // The symbol's points are converted to System.Drawing.Point and passed
                        // with the anchor coordinate.
                        var drawPolyline =
                            drawElement.StylePointDrawPointModelList.Select(p => new System.Drawing.Point(p.X, p.Y))
                                .ToList();
                        if (useDynamicTemplate)
                        {
                            mapView.DrawGraphicPointPolyLine(solvarixRenderType, coord, drawPolyline, penSize,
                                color, lastSavedIndex, false);
                            // Once any element takes the template path, the collected object is
                            // not added to a layer at the end.
                            firstDrawElement = false;
                            continue;
                        }

                        mapView.DrawGraphicPointPolyLineDeprecated(ref graphicObject, coord, drawPolyline, penSize,
                            color);
                        continue;
                    }
                    case PointStyleDrawType.Area:
                        var drawPolyarea =
                            drawElement.StylePointDrawPointModelList.Select(p => new System.Drawing.Point(p.X, p.Y))
                                .ToList();
                        mapView.DrawGraphicPointArea(solvarixRenderType, ref graphicObject, coord, drawPolyarea,
                            penSize, color);
                        continue;
                    case PointStyleDrawType.Ellipse:
                    {
                        var drawEllipse =
                            drawElement.StylePointDrawPointModelList.Select(p => new System.Drawing.Point(p.X, p.Y))
                                .ToList();
                        if (useDynamicTemplate)
                        {
                            mapView.DrawGraphicPointEllipse(solvarixRenderType, coord, drawEllipse, penSize,
                                color, lastSavedIndex);
                            firstDrawElement = false;
                            continue;
                        }

                        mapView.DrawGraphicPointEllipseDeprecated(solvarixRenderType, ref graphicObject, coord,
                            drawEllipse, penSize, color, false);
                        continue;
                    }
                    // Filled ellipses always go into the collected object, with filled set,
                    // whatever the layer.
                    case PointStyleDrawType.FilledEllipse:
                    {
                        var drawFilledEllipse =
                            drawElement.StylePointDrawPointModelList.Select(p => new System.Drawing.Point(p.X, p.Y))
                                .ToList();
                        mapView.DrawGraphicPointEllipseDeprecated(solvarixRenderType, ref graphicObject, coord,
                            drawFilledEllipse, penSize, color, true);
                        continue;
                    }
                    case PointStyleDrawType.Text:
                        // Element heights are scaled by 5, so a height of 2 draws at 10.
                        var height = drawElement.Height * textScale;
                        mapView.DrawGraphicPointText(solvarixRenderType, ref graphicObject, coord,
                            drawElement.Text, color, (float) height, true);
                        continue;
                    case PointStyleDrawType.Bitmap:
                        // On the temporary layer a bitmap is replaced by a single dot. Elsewhere
                        // the layer variable becomes StaticGraphic, which later elements and the
                        // final AddObjectToLayer then use.
                        if (solvarixRenderType == SolvarixRenderType.TemporaryGraphicPointOwn)
                        {
                            mapView.DrawSinglePoint(SolvarixRenderType.TemporaryGraphic, coord, color, (int) penSize,
                                true, lastSavedIndex);
                        }
                        else
                        {
                            solvarixRenderType = SolvarixRenderType.StaticGraphic;
                            mapView.DrawGraphicPointBitmap(ref graphicObject, coord, drawElement.BitmapSource);
                        }

                        continue;
                }
            }

            if (firstDrawElement)
                mapView.AddObjectToLayer(solvarixRenderType, graphicObject);
        }

        /// <summary>
        /// Construction records are drawn on the Highlight layer: circles from NodeA and Radius,
        /// three-point arcs as closed polylines, Hold as a single point of size 10, and any other
        /// type as a line from NodeA to NodeB. Coordinates are converted with
        /// CalculateWGS84PositionKeepCalibration, not taken from node render coordinates.
        /// </summary>
        private void DrawConstrution(ConstructRec constructRec, int lastSavedIndex)
        {
            if (mapView == null || solvarixStore == null || constructRec == null)
                return;

            List<Coordinate> pointList = new List<Coordinate>();
            List<Coordinate> linePoints = new List<Coordinate>();

            Color color;
            float penSize = subRecSize;

            // Connect, Parallel and Bearing records use lineColor. Every other type uses
            // freePointColor.
            switch (constructRec.ConstructType)
            {
                case ConstructType.Connect:
                case ConstructType.Parallel:
                case ConstructType.Bearing:
                    color = lineColor;
                    break;
                default:
                    color = freePointColor;
                    break;
            }

            linePoints.Clear();

            switch (constructRec.ConstructType)
            {
                case ConstructType.Circle:
                case ConstructType.ConnectingCircle:
                    if (DrawingHelper.Instance.GeneratePolyLineFromCircleCentreRad(constructRec.NodeA, constructRec.Radius, ref pointList))
                        mapView.DrawPolyline(SolvarixRenderType.Highlight, pointList, penSize, color, true, lastSavedIndex, true);
                    break;

                case ConstructType.Tangent3_Arc:
                    List<coord> points = new List<coord>() { constructRec.Node1, constructRec.Node2, constructRec.Node3 };
                    if (DrawingHelper.Instance.GeneratePolyLineFromCircle3Points(points, ref pointList))
                        mapView.DrawPolyline(SolvarixRenderType.Highlight, pointList, penSize, color, true, lastSavedIndex, true);
                    break;

                case ConstructType.Hold:
                    Coordinate single = DrawingHelper.Instance.CalculateWGS84PositionKeepCalibration(constructRec.NodeA);
                    int pointSize = 10;
                    mapView.DrawSinglePoint(SolvarixRenderType.Highlight, single, color, pointSize, false, lastSavedIndex);
                    break;

                default:
                    Coordinate startPoint = DrawingHelper.Instance.CalculateWGS84PositionKeepCalibration(constructRec.NodeA);
                    linePoints.Add(startPoint);
                    Coordinate endPoint = DrawingHelper.Instance.CalculateWGS84PositionKeepCalibration(constructRec.NodeB);
                    linePoints.Add(endPoint);
                    mapView.DrawSingleLine(SolvarixRenderType.Highlight, linePoints, penSize, color, lastSavedIndex);
                    break;
            }
        }

        /// <summary>
        /// Converts store node indices to map coordinates. Returns false when the conversion fails,
        /// and callers then draw nothing.
        /// </summary>
        private bool ConvertPointsToMapPoints(List<int> nodeIndices, ref List<Coordinate> pointList)
        {
            return DrawingHelper.Instance.ConvertPointsToMapPoints(solvarixStore, nodeIndices, ref pointList);
        }

        /// <summary>
        /// Converts a System.Drawing color to an Android color, for the map view calls.
        /// </summary>
        private Color createAndroidColorFromGraphic(System.Drawing.Color color)
        {
            return DrawingHelper.Instance.ConvertColorToAndroidColor(color);
        }
        #endregion

        #region STORE LAST SAVED GRAPHIC ELEMENT OR BINDING POINTS

        /// <summary>
        /// Both lists are cleared together under the lock on LastSavedTemporaryElements.
        /// RenderLastSavedGraphicElement reads them with the same index, so they must stay the same
        /// length. The map's temporary graphics are cleared after the lock is released.
        /// </summary>
        public void REAClearTemp()
        {
            if (mapView == null || solvarix == null)
                return;
            var tempElements = solvarix.LastSavedTemporaryElements;
            var lockTaken = false;
            try
            {
                // Monitor.Exit runs only when the lock was actually taken, so a failed Enter does
                // not release a lock this thread does not hold.
                Monitor.Enter(tempElements, ref lockTaken);
                solvarix.LastSavedTemporaryElements.Clear();
                solvarix.LastSavedTemporaryEscodeIndics.Clear();
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(tempElements);
            }
            mapView.ClearTemporarySolvarixGraphics(false);
        }

        /// <summary>
        /// Draws each last-saved temporary element as an outline on the TemporaryGraphic layer. The
        /// lock is held for the whole pass, so REAClearTemp cannot empty the lists mid-loop.
        /// RenderLastNodePlaced runs at the end even when there are no elements.
        /// </summary>
        public void RenderLastSavedGraphicElement(bool clearTempGraphic = true,
            ProgressDialog progressDialog = null)
        {
            if (mapView == null || solvarix == null)
                return;

            if (clearTempGraphic)
                mapView.ClearTemporarySolvarixGraphics(false);

            var tempElements = solvarix.LastSavedTemporaryElements;
            var lockTaken = false;
            try
            {
                Monitor.Enter(tempElements, ref lockTaken);
                if (solvarix.LastSavedTemporaryElements.Count > 0)
                {
                    // Switched on for the drawing loop and off again after it.
                    mapView.UseTemporarySolvarixGraphic = true;

                    // Temporary outlines are 6 wide, twice subRecSize.
                    float lineWidth = subRecSize * 2f;
                    // Starts from outlineColor. With a store, each element keeps that alpha but
                    // takes its RGB from its own line style.
                    Color color = outlineColor;
                    List<coord> coordsList = new List<coord>();
                    List<Coordinate> pointList = new List<Coordinate>();
                    List<geoErrorCode> errors = new List<geoErrorCode>();

                    for (int i = 0; i < solvarix.LastSavedTemporaryElements.Count; i++)
                    {
                        // LastSavedTemporaryEscodeIndics runs parallel to the element list. The
                        // split-line index adds rings at both ends; the point index adds a ring at
                        // the last point, except for elements with no nodes.
                        var isSplitLineRendering = solvarix.LastSavedTemporaryEscodeIndics[i] == solvarix.EscodeWorker.SplitLineEscodeIndex;
                        var isPointRendering = solvarix.LastSavedTemporaryEscodeIndics[i] == solvarix.EscodeWorker.EscodeIndex;

                        var gfx = solvarix.LastSavedTemporaryElements[i];
                        coordsList.Clear();
                        pointList.Clear();
                        if (gfx.nodes.Count < 1)
                            isPointRendering = false;

                        if (solvarixStore == null)
                        {
                            color = outlineColor;
                        }
                        else
                        {
                            var graphColor = solvarixStore.GetStyleColor(gfx.LineStyleIndex);
                            color.R = graphColor.R;
                            color.G = graphColor.G;
                            color.B = graphColor.B;
                        }

                        var pvlWorker = _graphicsFactory.GetGraphicWrapper(gfx);
                        // Only polylines, poly objects and poly mixes are drawn. Other types draw
                        // nothing, but the progress bar still advances.
                        switch (gfx.id)
                        {
                            case GraphicType.GraphPolyPolyline:
                                // Polylines are projected straight from their node indices. The
                                // other two types are exploded into coordinates and go through
                                // GenerateRenderCoordinates.
                                if (ConvertPointsToMapPoints(gfx.nodes, ref pointList))
                                {
                                    mapView.DrawPolyline(SolvarixRenderType.TemporaryGraphic, pointList,
                                        lineWidth, color, false, -1, true);
                                    if (isPointRendering)
                                        mapView.DrawEllipse(SolvarixRenderType.TemporaryGraphicPointOwn,
                                            pointList[pointList.Count - 1], recSize, recSize,
                                            subRecSize, color, false, 0, -1);
                                    if (isSplitLineRendering)
                                    {
                                        mapView.DrawEllipse(SolvarixRenderType.TemporaryGraphicPointOwn, pointList[0],
                                            recSize, recSize, subRecSize, color, false, 0, -1);
                                        mapView.DrawEllipse(SolvarixRenderType.TemporaryGraphicPointOwn,
                                            pointList[pointList.Count - 1], recSize, recSize,
                                            subRecSize, color, false, 0, -1);
                                    }
                                }
                                break;
                            case GraphicType.GFX_POLYOBJECT:
                                if (pvlWorker != null)
                                {
                                    foreach (var coords in pvlWorker.Exploded())
                                    {
                                        foreach (var c in coords)
                                            coordsList.Add(c);
                                    }
                                    geoErrorCode geoError;
                                    if (DrawingHelper.Instance.GenerateRenderCoordinates(coordsList, ref pointList, out geoError, false))
                                    {
                                        mapView.DrawPolyline(SolvarixRenderType.TemporaryGraphic, pointList,
                                            lineWidth, color, false, -1, true);
                                        if (isPointRendering)
                                            mapView.DrawEllipse(SolvarixRenderType.TemporaryGraphicPointOwn, pointList[pointList.Count - 1],
                                                recSize, recSize, subRecSize, color, false, 0, -1);
                                        // Each distinct coordinate error is kept once. Example:
                                        // two elements failing with the same code produce a single
                                        // log entry after the loop.
                                        if (geoError != geoErrorCode.GDE_SUCCESS && errors.All(e => e != geoError))
                                            errors.Add(geoError);
                                    }
                                }
                                break;
                            case GraphicType.GraphPolyMix:
                                if (pvlWorker != null)
                                {
                                    List<List<coord>> list = pvlWorker.Exploded();
                                    if (list.Count > 0)
                                    {
                                        foreach (List<coord> item in list)
                                            coordsList.AddRange(item);
                                        geoErrorCode geoError2;
                                        if (DrawingHelper.Instance.GenerateRenderCoordinates(coordsList, ref pointList, out geoError2, false))
                                        {
                                            mapView.DrawPolyline(SolvarixRenderType.TemporaryGraphic, pointList,
                                                lineWidth, color, false, -1, true);
                                            if (isPointRendering)
                                                mapView.DrawEllipse(SolvarixRenderType.TemporaryGraphicPointOwn, pointList[pointList.Count - 1],
                                                    recSize, recSize, subRecSize, color, false, 0, -1);
                                            if (geoError2 != geoErrorCode.GDE_SUCCESS && errors.All(e => e != geoError2))
                                                errors.Add(geoError2);
                                        }
                                    }
                                }
                                break;
                        }

                        if (progressDialog != null)
                            progressDialog.IncrementProgressBy(1);
                    }

                    mapView.UseTemporarySolvarixGraphic = false;
                    foreach (var error in errors)
                        _diagnostics.CommonDiagnostics("CoordinateSystem, DeriveWGS84FromCoordKeepCalibration: ",
                            error.ToString());
                }

                // Runs while the lock is still held, after any temporary elements have been drawn.
                RenderLastNodePlaced(false);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(tempElements);
            }
        }

        /// <summary>
        /// Marks the node at solvarix.LatestNodeIndex with a lineColor ring of verifySize on the
        /// temporary point layer. A negative index draws nothing.
        /// </summary>
        public void RenderLastNodePlaced(bool withClear)
        {
            if (mapView == null || solvarixStore == null || solvarix == null)
                return;

            if (withClear)
                mapView.ClearTemporarySolvarixGraphics(false);

            if (solvarix.LatestNodeIndex < 0)
                return;

            try
            {
                var freeNode =
                    (freenode)solvarixStore.NODE_GetData(solvarix.LatestNodeIndex, Brimeto.Solvarix.Storage.Core.Types.PointType.FreeNode);

                if (freeNode != null)
                {
                    // Only the listed point types are marked; any other type returns without
                    // drawing. If the node lookup returns null, this filter is skipped and drawing
                    // depends on ConvertPointsToMapPoints alone.
                    switch (freeNode.pointType)
                    {
                        //only render specific points
                        case PointType.FreeNode:
                        case PointType.Bilateration:
                        case PointType.Chain:
                        case PointType.Extend_Hz:
                        case PointType.GNSS_Measured_Point:
                        case PointType.Construction_Point:
                            break;

                        default:
                            return;
                    }
                }

                var nodeNumber = new List<int>(1);
                nodeNumber.Add(solvarix.LatestNodeIndex);

                var pointList = new List<Coordinate>(1);
                if (ConvertPointsToMapPoints(nodeNumber, ref pointList))
                    mapView.DrawEllipse(SolvarixRenderType.TemporaryGraphicPointOwn, pointList[0], verifySize, verifySize, subRecSize,
                        lineColor, false, 0, -1);
            }
            catch (Exception e)
            {
                // A failure shows a warning toast and is logged instead of being passed on to the
                // caller.
                solvarix.SendNotification("RenderLastNodePlaced: " + e.Message, ToastType.Warning);
                _diagnostics.LaunchpadDiagnostics(e, "");
            }
        }
        #endregion
    }
}
