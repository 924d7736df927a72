/*
 * Holds two coord endpoints, c0 and c1, together as one value.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public struct line
    {
        public coord c0;
        public coord c1;
    }
}
