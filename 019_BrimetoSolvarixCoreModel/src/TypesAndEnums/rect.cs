/*
 * Four integer edges, with nothing here that checks how Left relates to Right or Top to Bottom.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public struct rect
    {
        public int Left;
        public int Right;
        public int Top;
        public int Bottom;
    }
}
