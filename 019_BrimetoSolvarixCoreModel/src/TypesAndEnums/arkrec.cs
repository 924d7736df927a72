/*
 * Keeps a degenerate flag beside two coord values and three doubles, and no code here checks that
 * they agree.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public struct arkrec
    {
        public bool degenerate;
        public coord c0;
        public coord c1;
        public double r;
        public double startang;
        public double endang;
    }
}
