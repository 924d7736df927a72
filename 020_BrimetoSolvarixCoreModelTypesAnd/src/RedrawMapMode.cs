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
    }
}
