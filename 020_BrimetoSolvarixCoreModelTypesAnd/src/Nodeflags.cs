/*
 * Node state bits 2, 4, 8 and 16 can be combined in one mask; the bit value 1 has no name.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum Nodeflags
    {
        NODE_ALTEREDLEVEL = 2,
        NODE_ALTEREDCOORD = 4,
        NODE_RECALCFLAG = 8,
        NODE_MARKERFLAG = 16
    }
}
