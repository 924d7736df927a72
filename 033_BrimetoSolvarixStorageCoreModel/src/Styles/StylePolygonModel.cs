namespace Brimeto.Solvarix.Storage.Core.Model.Styles
{
    /// <summary>
    /// Specifies the style for a polygon in Zdf.
    /// </summary>
    public class StylePolygonModel : StyleModel
    {
    }
}
