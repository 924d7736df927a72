/*
 * Surface pick actions 0-5; SURFACE_NOPICK at 0 is also the value of an unassigned field.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum Surfacepickmodes
    {
        SURFACE_NOPICK = 0,
        SURFACE_TOGGLETRIANGLE = 1,
        SURFACE_IDCONTOUR = 2,
        SURFACE_DELBRKLINE = 3,
        SURFACE_SWAPEDGE = 4,
        SURFACE_DELLABEL = 5
    }
}
