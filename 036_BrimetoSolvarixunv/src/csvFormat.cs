/*
 * Declares a none value followed by four format values; none comes first, so it is the enum's
 * default.
 */
using Brimeto.Solvarix.CoordinateSystem;

namespace Brimeto.Solvarix.unv
{
    public enum csvFormat
    {
        none,
        PCNEElv,
        PNEElvC,
        PENElvC,
        PLLEC
    }
}
