namespace Brimeto.Solvarix.Core.Model
{
    /// <summary>
    /// Says which action a graphic selection is meant for. none means no selection action is
    /// pending.
    /// </summary>
    public enum GFXselfunc
    {
        none,
        forDelete,
        forAddGIS,
        forDeleteGIS,
        forEditGIS,
        forViewGIS,
        forAddGISAuto,
        forNodeSelect,
        forEditGraphic,
        forSplitLinear,
        forSplitLineGraphic,
        // Read by the engine (015) under these names, which stood under no name here.
        INTERNAL = 12,
        LineFixing = 13,
        LineSplit = 14,
        PointGenation = 15,
        ReplaceSection = 16,
        select = 17,
        selectheads = 18,
        // Read by the app (010) under these names, which stood under no name here.
        SELECTFORSNAP = 38,
        GIS_SHOW = 39,
        GIS_EDIT = 40,
        EDITGIS = 41,
        DELETE = 42,
        EDIT = 43,
        VIEW = 44,
        ADDGIS = 45,
    }
}
