namespace Brimeto.Solvarix.StringExtension.Type
{
    /// <summary>
    /// How an angle is shown as text: decimal degrees (degs, ddd), degrees minutes seconds (dms),
    /// or degrees minutes seconds with the hemisphere letter of a latitude or a longitude.
    /// </summary>
    public enum displayangleunittype
    {
        degs,
        ddd,
        dms,
        LatDegMinSec,
        LonDegMinSec
    }
}
