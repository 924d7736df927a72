namespace Brimeto.Solvarix.MapView.Droid
{
    public enum DrawingTextStyles
    {
        None = 0,
        ShadingBlack = 1,
        ShadingRed = 2,
        Borders = 3,
    }

    /// <summary>
    /// Render layers of the map; each drawing call names the layer its object is added to.
    /// </summary>
    public enum SolvarixRenderType
    {
        Tiles = 0,
        TemporaryGraphic = 1,
        TemporaryNodeMarker = 2,
        SolvarixGraphic = 3,
        SolvarixNodes = 4,
        PointWithGraphic = 5,
        SolvarixText = 6,
        ConstructionGraphic = 7,
        FocusGraphic = 8,
        GNSSCursor = 9,
        LegendText = 10,
        LegendMapScale = 11,
        LegendCompass = 12,
        FocusGraphicText = 13,
        TemporaryGraphicText = 14,
        SolvarixNodeText = 15,
        StoredStakedPoints = 16,
        StakeFixedGraphics = 17,
        RasterBackground = 18,
        SolvarixGISLabels = 19,
        SolvarixPointBitmaps = 20,
        SolvarixStickyNotes = 21,
        // Read by the map view under these names, which stood under no name here.
        Buffer = 22,
        TextBufferObjects = 23,
        FocusGraphicTextItems = 24,
        SolvarixSmallSummarySnapPoints = 25,
        SolvarixLargeSummarySnapPoints = 26,
        LoftingGraphic = 27,
        GridGraphic = 28,
        FixedGraphic = 29,
        SlopeGraphic = 30,
        ModelGraphic = 31,
        CornerGraphicFixed = 32,
        // Read by the app (010) under these names, which stood under no name here.
        CURRENT_FOCUS = 66,
        ALWAYS_OPAQUE = 67,
        IV2 = 68,
        TemporaryGraphicPointOwn = 69,
        DynamicGraphic = 70,
        DynamicGraphicPointOwn = 71,
        StaticGraphic = 72,
        Highlight = 73,
        GisLabelOwn = 74,
        GisLabelDynamic = 75,
        StakeoutPoint = 76,
    }

    /// <summary>
    /// Reason a smooth zoom animation runs; None means no animated zoom is in progress.
    /// </summary>
    public enum SmoothZoomMode
    {
        None = 0,
        ZoomIn = 1,
        ZoomOut = 2,
        StakeOut = 3,
        SnapPoints = 4,
    }

    public enum SnapRenderMode
    {
        /// <summary>
        /// Sentinel outside the defined modes; the two real modes start at 1, so a zero value
        /// matches neither mode nor None.
        /// </summary>
        None = -1,
        ShowOnlyLastPoint = 1,
        ShowOnlyAllPoints = 2,
        // Read by the app (010) under these names, which stood under no name here.
        Circle = 6,
        Default = 7,
        PreSelection = 8,
    }

    public enum UpdateMapParameter
    {
        none = 0,
        zoomScale = 1,
        zoomChanged = 2,
        snapRadius = 3,
        // The app (010) reads the map's values under these names: the scale, the zoom change and the
        // snap radius in metres, which it keeps as its search radius.
        ActualScale = zoomScale,
        ZoomLevelChanged = zoomChanged,
        PegOffset = snapRadius,
    }
}
