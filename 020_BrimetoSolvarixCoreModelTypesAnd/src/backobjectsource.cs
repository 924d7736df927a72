/*
 * Background object sources with unknown at -1, so an unassigned field holds 0 and reads as shape.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum backobjectsource
    {
        unknown = -1,
        shape = 0,
        dxf = 1
    }
}
