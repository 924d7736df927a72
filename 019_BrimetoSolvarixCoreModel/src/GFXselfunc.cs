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
        EXTERNAL = 11,
        INTERNAL = 12,
        LineFixing = 13,
        LineSplit = 14,
        PointGenation = 15,
        ReplaceSection = 16,
        select = 17,
        selectheads = 18,
    }
}
