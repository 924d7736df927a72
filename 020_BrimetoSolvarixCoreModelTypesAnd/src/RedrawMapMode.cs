namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum RedrawMapMode
    {
        /// <summary>
        /// Starts at 0, so asneeded is the default value.
        /// </summary>
        asneeded = 0,
        clearOverlay = 1,
        focus = 2,
        fromscratch = 3,
        nodeMarker = 4,
        stakeGraphics = 5,
        Full,
        Graphics,
        View,
        InDetail,
        RedrawAll,
        NO_REFRESH_NODES,
        RedrawAfterChangingButWhenNotErasing,
        Redraw,
        ReloadIndexesFromStoreRedrawSelectedTempGraphics,
        NoZoom,
        // Read by the engine (015) under these names, which stood under no name here.
        All = 16,
        ClearActive = 17,
        Complete = 18,
        Default = 19,
        FocusOnly = 20,
        Immediate = 21,
        Interacting = 22,
        ItemsOnly = 23,
        JustRedrawMap = 24,
        Map = 25,
        No_Invalidate_Selection = 26,
        NodesLinesAnnos = 27,
        Normal = 28,
        PRESERVE = 29,
        Partial = 30,
        Production = 31,
        RecalculateHeights = 32,
        RedrawGraphicnow = 33,
        RedrawModel = 34,
        Refresh = 35,
        ResetIndexJustRedraw = 36,
        UpdateStoreOnly = 37,
        kill = 38,
        // Read by the store (015 Storage) under this name, which stood under no name here.
        FromFilteringUpdate = 39,
        // Asked for by the receiver driver (018) under this name, which stands under no name here.
        VectorsOnly = 40,
        // Read by the map view (028) under these names, which stood under no name here.
        FullWithPointBitmaps = 41,
        PrepareStakeout = 42,
        FinishStakeout = 43,
        NewStakevectors = 44,
        // Read by the app (010) under these names, which stood under no name here.
        RedrawMap = 90,
        Pinch = 91,
        centerStakedPoint = 92,
        Focusobjects = 93,
    }
}
