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
    }
}
