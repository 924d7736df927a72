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
        EDITGIS = 41,
        // The app's names for the actions above: the map query sends GIS_SHOW/GIS_EDIT and its
        // selection handler reads VIEW/EDIT, so each pair is the one action.
        GIS_SHOW = forViewGIS,
        VIEW = forViewGIS,
        GIS_EDIT = forEditGIS,
        EDIT = forEditGIS,
        DELETE = forDelete,
        ADDGIS = forAddGIS,
    }
}
