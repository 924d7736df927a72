/*
 * Bundles an integer index, a name, three double values and an rboxrec bound in one value type.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public struct SymbolRec
    {
        public int index;
        public string name;
        public double ht;
        public double wd;
        public double rot;
        public rboxrec Bound;
    }
}
