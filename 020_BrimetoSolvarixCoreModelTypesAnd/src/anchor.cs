/*
 * Anchor positions, from centre at 0 through anchorpoint at 5; an unassigned field means centre.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum anchor
    {
        centre = 0,
        bottomleft = 1,
        topleft = 2,
        bottomright = 3,
        topright = 4,
        anchorpoint = 5
    }
}
