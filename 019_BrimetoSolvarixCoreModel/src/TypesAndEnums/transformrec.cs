/*
 * Wraps a single scalingrec field, named scale, in its own struct.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public struct transformrec
    {
        public scalingrec scale;
    }
}
