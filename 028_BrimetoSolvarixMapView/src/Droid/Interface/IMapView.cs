/*
 * Declares the contract between the app and an Android map view. It covers zoom and bounding-box
 * control, GNSS cursors, snap points, stakeout and raster backgrounds, plus many drawing calls
 * that put points, lines, areas, text, ellipses and images into layers named by
 * SolvarixRenderType. Data flows both ways: callers push state through properties and methods, and
 * the view calls back through events with Solvarix-specific argument types. Several properties are
 * write-only, so a caller cannot read back what it set. No behaviour lives here, so every rule
 * behind these members belongs to the implementing class.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Android.Views;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Core.Map;
using Color = Android.Graphics.Color;
using DrawingPoint = System.Drawing.Point;
using RenderBitmapType = Brimeto.Solvarix.MapView.Rendering.BitmapType;
using RedrawMapMode = Brimeto.Solvarix.Core.Model.TypesAndEnums.RedrawMapMode;

namespace Brimeto.Solvarix.MapView.Droid.Interface
{
    /// <summary>
    /// Implementers must supply every member, including all nineteen events; when a method is
    /// called through an IMapView reference, the default argument values declared here are the ones
    /// that apply.
    /// </summary>
    public interface IMapView
    {
        /// <summary>
        /// Returns the pixel data and reports the image size through the two out parameters, so the
        /// caller gets the dimensions without a second call.
        /// </summary>
        int[] TakeScreenshot(out int width, out int height);
        bool HapticFeedback { get; set; }
        /// <summary>
        /// The [GeneratedEnum] attribute from Android.Runtime marks the argument as a bound Android
        /// enum, here an Android.Views.FeedbackConstants value.
        /// </summary>
        bool PerformHapticFeedback([GeneratedEnum] FeedbackConstants feedbackConstant);
        bool focus1IsActive { get; set; }
        int SnapMode { get; set; }
        bool GNSSAutoscroll { get; set; }
        int ShowNodesInMap { get; set; }
        bool ShowMapViewAgain { get; set; }
        bool UsedInclinometer { get; set; }
        bool ShowCommentsInMap { get; set; }
        /// <summary>
        /// Write-only, like SmoothZoom, Render, StartHighlightingGraphics, the Initial...Count
        /// setters, RotationAngle and RasterBackgroundSelected: callers can set these but cannot
        /// read them back through this interface.
        /// </summary>
        bool OrientationChangedBeforeResume { set; }

        void Resume();
        void Pause();
        void StopRenderLoopAndDeleteLists();
        void DeleteAll();
        void HardZoomToAllGraphics();
        bool ZoomInFixedToBoundingBox(GeographicBoundingBox pointBoundingBox);
        bool ZoomInToBoundingBox(GeographicBoundingBox pointBoundingBox);
        void StartZoomIn();
        void StartZoomOut();
        bool SmoothZoom { set; }
        /// <summary>
        /// Returns an int, the same type as Zoom, so the result can be assigned to Zoom directly.
        /// </summary>
        int GetBestFitZoomLevelOfBoundingBox(GeographicBoundingBox pointBoundingBox);
        bool RenderingStopped { get; set; }
        bool Render { set; }
        void ReloadMapBackgrounds(bool withDelete, bool withRaster);
        bool StartHighlightingGraphics { set; }

        /// <summary>
        /// The keys are ints, the same type as the identifiers that UpdateGNSSCursor and
        /// RemoveGNSSCursor take.
        /// </summary>
        Dictionary<int, GNSSCursor> GNSSCursors { get; }
        /// <summary>
        /// Omitting the argument passes -1; what -1 selects is decided by the implementation.
        /// </summary>
        void RemoveGNSSCursor(int identifier = -1);
        /// <summary>
        /// Unlike the drawing methods, this takes latitude, longitude and height as separate
        /// doubles rather than as a Coordinate.
        /// </summary>
        void UpdateGNSSCursor(int GNSSIdentifier, int GNSSMode, double GNSSlatitude, double GNSSlongitude, double GNSSheight, bool withLowPass);

        void SetButtonHeightOffSet(int currentStatusBarHeight);
        void SetStatusBarOffset(int currentStatusBarOffset);
        void ResetMapViewSize();
        int Width { get; }
        int Height { get; }
        Coordinate Center { get; set; }
        MapProvider CurrentLayer { get; }
        int Zoom { get; set; }
        int MaxZoomlevel { get; }
        int MaxSnapZoomLevel { get; }
        GeographicBoundingBox GeoBoundingBox { get; set; }
        bool MapSettingsChanged { get; set; }
        bool LoadProject { get; set; }
        bool CRSWasChanged { get; set; }
        bool LastProjectLocationAvailable { get; set; }
        void SaveCurrentScreenBoundingBox();
        void SaveCurrentMapConfig();
        /// <summary>
        /// All six WMS settings are passed as strings in one call.
        /// </summary>
        void SetCurrentWMSParameter(string WMSsource, string WMSformat, string WMScrs, string WMSlayer, string WMSstyle, string WMSversion);
        bool SouthAzimuth { get; set; }
        float Orientation { get; set; }
        double PixelsPerMeter { get; }
        void SetImperialUnits(bool value);
        void SetMapScaleSteps(double[] steps);
        bool IsInVeKosNrw { get; set; }

        void RedrawMap(RedrawMapMode mode);
        /// <summary>
        /// A call that omits renderMap passes false.
        /// </summary>
        void RedrawSpecificElement(bool isNode, int identifier, bool renderMap = false);
        void RenderGraphicList(List<int> graphicList);
        void ClearTemporarySolvarixGraphics(bool onlyHighLighted);
        void ClearGISLabelTextGraphics();
        void ClearTemporarySolvarixGraphicsOverList(List<int> graphiclist);
        /// <summary>
        /// This returns an int radius, while GetFixedCircleDistAsMeterValue takes an int radius and
        /// returns a double; both take showFineCircles.
        /// </summary>
        int GetFixedCircleRadius(bool first, double distance, bool showFineCircles);
        double GetFixedCircleDistAsMeterValue(int fixedRadius, bool showFineCircles);

        bool FillNodeGPU { get; set; }
        bool FillGraphicGPU { get; set; }
        bool FillPointGraphicGPU { get; set; }
        bool FillPointWithBitmapGPU { get; set; }
        bool FillOverlayGraphicGPU { get; set; }
        bool FillTextGraphicGPU { get; set; }
        bool FillTextGISLabelGPU { get; set; }
        bool InitialLoading { get; set; }
        int InitialNodeCount { set; }
        int InitialGraphicCount { set; }
        int InitialGraphicElementCount { set; }
        int InitialGraphicPointElementCount { set; }
        bool DisableManualMapRotationGeneral { get; set; }
        float RotationAngle { set; }
        bool RasterBackgroundSelected { set; }
        void InitialRasterTiles(List<int> rastercountList);
        double StoreLastRasterResolution { get; set; }
        bool MapWasMovedBefore { get; set; }
        bool CheckRasterBackgroundToRender(double resolution);
        double GetRasterPixelSizeFromZoomlevel(double[] resolutions);
        bool IsRasterMapTileVisible(GeographicBoundingBox geoBB, int xOffset, int yOffset);
        bool DrawFocusGraphicElements { get; set; }
        bool DrawConstructionGraphicElements { get; set; }
        bool UseTemporarySolvarixGraphic { get; set; }
        void ChangeColorOfTemporaryElement(int gfxID, Color newColor);
        bool ExistsTemporaryElement(int gfxID);
        bool RenderGISLabelsDone();
        GeographicBoundingBox GeoBoundingBoxToRenderNodes { get; set; }
        bool AllowDrawNodes { get; }

        /// <summary>
        /// GenerateNode takes the bitmap type and graphic name explicitly, while the Draw...Point
        /// methods below share one shape: coordinate, name, text color and an optional node index
        /// that defaults to -1.
        /// </summary>
        void GenerateNode(Coordinate coordWgs84, string pointName, int currentNodeIndex, RenderBitmapType type, string graphicName, Color pointTextColor);
        void DrawExtendPoint(Coordinate coordWgs84, string pointName, Color pointTextColor, int currentNodeIndex = -1);
        void DrawBilaterationPoint(Coordinate coordWgs84, string pointName, Color pointTextColor, int currentNodeIndex = -1);
        void DrawBearingPoint(Coordinate coordWgs84, string pointName, Color pointTextColor, int currentNodeIndex = -1);
        void DrawChainAndOffsetPoint(Coordinate coordWgs84, string pointName, Color pointTextColor, int currentNodeIndex = -1);
        void DrawGNSSMeasuredPoint(Coordinate coordWgs84, string pointName, Color pointTextColor, int currentNodeIndex = -1);
        void DrawConstructionPoint(Coordinate coordWgs84, string pointName, Color pointTextColor, int currentNodeIndex = -1);
        void DrawFreeNode(Coordinate coordWgs84, string pointName, Color pointTextColor, int currentNodeIndex = -1);
        /// <summary>
        /// Takes three separate index lists, for fixed graphics, normal graphics and nodes, so one
        /// call covers all three kinds.
        /// </summary>
        void RemoveNodeFromMap(List<int> fixedGraphicList, List<int> normalGraphicList, List<int> nodeList);
        void WhiteOutOneGraphic(int gfxID);
        void DrawOneGraphic(int gfxID, bool highlighted);
        /// <summary>
        /// Builds an empty graphic object keyed by the Solvarix index; it appears in a layer only
        /// after AddObjectToLayer.
        /// </summary>
        VBOGraphicObject CreateNewVBOGraphicObjectWithSolvarixID(int currentGfxIndex, string penmapsymbol, bool isGraphicElement);
        /// <summary>
        /// The rendertype argument picks the layer that the object joins.
        /// </summary>
        void AddObjectToLayer(SolvarixRenderType rendertype, VBOGraphicObject vboGraphicElement);
        /// <summary>
        /// Both flags default to false, so a call that passes only the list sends false for
        /// useGraphics and reduceObjectCounter.
        /// </summary>
        void DeleteSolvarixGraphicsOverIndics(List<int> indexList, bool useGraphics = false, bool reduceObjectCounter = false);

        /// <summary>
        /// The drawing methods use two calling styles. Most take a SolvarixRenderType layer and an
        /// optional currentIndex that defaults to -1. Others take a VBOGraphicObject by ref, so the
        /// implementation may assign a different object to the caller's variable, not only change
        /// the object passed in.
        /// </summary>
        void DrawSymbolPolyline(SolvarixRenderType layer, List<Coordinate> mapPointList, float lineSize, Color currentColor, bool lineLoop = false);
        void DrawSymbolPolylineDeprecated(ref VBOGraphicObject vboGraphicSymbol, List<Coordinate> mapPointList, float lineSize, Color currentColor, bool lineLoop = false);
        void DrawSymbolSinglePoint(SolvarixRenderType layer, ref VBOGraphicObject vboGraphicSymbol, Coordinate mapPoint, Color currentColor, int pointSize, bool usePointStyle);
        void DrawSymbolText(SolvarixRenderType layer, ref VBOGraphicObject vboGraphicSymbol, Coordinate mapPoint, string name, Color currentColor, float defaultTextSize, bool graphicElement, int currentIndex = -1);
        void DrawSingleLine(SolvarixRenderType layer, List<Coordinate> mapPointList, float lineSize, Color currentColor, int currentIndex = -1);
        /// <summary>
        /// Unlike its neighbours, this takes no layer argument, so the implementation chooses the
        /// target layer itself.
        /// </summary>
        void DrawSingleLineWithArrow(List<Coordinate> mapPointList, float lineSize, Color currentColor, bool arrowfilled, bool drawWithTransparency = false, int currentIndex = -1);
        /// <summary>
        /// replaceGraphicObject defaults to true, here and in DrawPolylineArea.
        /// </summary>
        void DrawPolyline(SolvarixRenderType layer, List<Coordinate> tempMapPoints, float lineSize, Color currentColor, bool lineLoop, int currentIndex = -1, bool replaceGraphicObject = true);
        void DrawPolylineArea(SolvarixRenderType layer, List<Coordinate> mapPointList, float lineSize, Color currentColor, int transparencyPercent, int currentIndex = -1, bool replaceGraphicObject = true);
        void DrawText(SolvarixRenderType layer, Coordinate pointCoordinate, string text, Color textColor, float textSize, bool graphicElement, int currentIndex = -1);
        /// <summary>
        /// Takes the layer, the upper-left and lower-right corner coordinates, and an image file
        /// path.
        /// </summary>
        void DrawStickyNote(SolvarixRenderType solvarixStickyNotes, Coordinate upperLeftCoordinate, Coordinate lowerRightCoordinate, string imageFilePath);
        void DrawSinglePoint(SolvarixRenderType layer, Coordinate coordinate, Color pointColor, int pointSize, bool usePointStyle, int currentIndex = -1);
        void DrawGraphicPointPolyLine(SolvarixRenderType layer, Coordinate pointCoordinate, List<DrawingPoint> pointOffsetList, float lineSize, Color pointColor, int currentIndex = -1, bool lineLoop = false);
        void DrawGraphicPointPolyLineDeprecated(ref VBOGraphicObject vboGraphicPoint, Coordinate pointCoordinate, List<DrawingPoint> pointOffsetList, float lineSize, Color pointColor);
        void DrawGraphicPointArea(SolvarixRenderType layer, ref VBOGraphicObject vboGraphicPoint, Coordinate coordinate, List<DrawingPoint> pointOffsetList, float lineSize, Color pointColor);
        void DrawGraphicPointEllipse(SolvarixRenderType layer, Coordinate coordinate, List<DrawingPoint> pointOffsetList, float lineSize, Color pointColor, int currentIndex = -1);
        void DrawGraphicPointEllipseDeprecated(SolvarixRenderType layer, ref VBOGraphicObject vboGraphicPoint, Coordinate pointCoordinate, List<DrawingPoint> pointOffsetList, float lineSize, Color pointColor, bool filled);
        void DrawGraphicPointText(SolvarixRenderType layer, ref VBOGraphicObject vboGraphicPoint, Coordinate coordinate, string text, Color textColor, float textSize, bool graphicElement);
        void DrawGraphicPointBitmap(ref VBOGraphicObject vboGraphicPoint, Coordinate pointCoordinate, string BitmapSource);
        /// <summary>
        /// The two overloads differ only in float versus int sizes. A call like DrawEllipse(layer,
        /// c, 10, 20, 1f, col) binds to the int pixelw/pixelh overload as the exact match.
        /// DrawEllipse(layer, c, 10f, 20, 1f, col) binds to this float one, because the int
        /// converts implicitly to float.
        /// </summary>
        void DrawEllipse(SolvarixRenderType layer, Coordinate pointCoordinate, float width, float height, float lineSize, Color circleColor, bool filled = false, int transparencyPercent = 0, int currentIndex = -1);
        void DrawEllipse(SolvarixRenderType layer, Coordinate pointCoordinate, int pixelw, int pixelh, float lineSize, Color ellipseColor, bool filled = false, int transparencyPercent = 0, int currentIndex = -1);
        /// <summary>
        /// opacity is a float, while DrawPolylineArea and DrawEllipse express transparency as int
        /// percentages.
        /// </summary>
        void DrawImage(SolvarixRenderType rasterBackground, GeographicBoundingBox geoBB, AndroidImage img, bool useTransparentColor, Color transparentColor, float opacity);

        /// <summary>
        /// reCreatePoints defaults to false; mode takes SnapRenderMode values, whose None is -1.
        /// </summary>
        void SetSnappedPoints(List<Coordinate> mapPoints, SnapRenderMode mode, bool reCreatePoints = false);
        bool ClearSnappedPoints();
        void ResetLastZoomInForSnapPoints();

        /// <summary>
        /// SaveLastStakeZoom and ZoomStakeLast take no arguments, so they work only on state held
        /// by the implementation, such as this int value.
        /// </summary>
        int LastSavedStakeZoom { get; set; }
        bool DrawSavedStakeoutPoints { get; set; }
        bool RenderStakeoutText { get; set; }
        bool StakeoutActivated { get; set; }
        bool StakeoutLineActivated { get; set; }
        void ZoomStakeLast();
        void SetNewCenterStakeout(Coordinate newPosition, bool withLowPass);
        /// <summary>
        /// Takes the same arguments as SetNewCenterStakeout but returns a bool.
        /// </summary>
        bool UpdateCenterStakeoutPoint(Coordinate newPosition, bool withLowPass);
        void SetCurrentZoomStakeout(double zoomInFactor);
        void SaveLastStakeZoom();
        /// <summary>
        /// A call without the argument passes false.
        /// </summary>
        void RemoveStoredNavigationPoints(bool orientateMapToNorth = false);

        /// <summary>
        /// Subscribers attach with += and detach with -=, and the implementation raises these
        /// events. Six events share SolvarixRenderEventArgs, the four MapViewOn... events share
        /// MapViewMotionEventArgs, and OnMapConvertPlaneCoordinates and OnGetCenterFromNodes share
        /// SolvarixConvertEventArgs.
        /// </summary>
        event EventHandler<SolvarixSaveMapParameterEventArgs> OnSaveMapParameters;
        /// <summary>
        /// This event and OnScreenShot carry plain EventArgs, so handlers get no payload beyond the
        /// sender.
        /// </summary>
        event EventHandler<EventArgs> OnGetWMSConfigParameters;
        event EventHandler<SolvarixConvertEventArgs> OnMapConvertPlaneCoordinates;
        event EventHandler<SolvarixRenderEventArgs> OnSolvarixRender;
        event EventHandler<SolvarixRenderIDEventArgs> OnSolvarixRenderSpecificGraphic;
        event EventHandler<SolvarixRenderEventArgs> OnSolvarixFocusRender;
        event EventHandler<SolvarixRenderEventArgs> OnSolvarixRasterBackground;
        event EventHandler<SolvarixRenderEventArgs> OnSolvarixConstructionRender;
        event EventHandler<SolvarixConvertEventArgs> OnGetCenterFromNodes;
        event EventHandler<SolvarixRenderEventArgs> OnSolvarixStakeoutPointRender;
        event EventHandler<SolvarixRenderEventArgs> OnStartHighlightingGraphics;
        event EventHandler<MapViewMotionEventArgs> MapViewOnDown;
        event EventHandler<MapViewMotionEventArgs> MapViewOnLongPress;
        event EventHandler<MapViewMotionEventArgs> MapViewOnShowPress;
        event EventHandler<MapViewMotionEventArgs> MapViewOnMove;
        event EventHandler<MapECompassEventArgs> OnECompassAccess;
        event EventHandler<MapViewErrorEventArgs> OnMapViewError;
        event EventHandler<MapViewDiagEventArgs> OnMapViewDiagEvent;
        event EventHandler<EventArgs> OnScreenShot;

        /// <summary>
        /// Returns void, unlike TakeScreenshot, which hands back the pixels and the size directly.
        /// </summary>
        void DoTakeScreenShot();
    }
}
