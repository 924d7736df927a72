/*
 * Defines two small value types: dTriangle, three ints that Reset sets to zero, and line3d, two
 * coords with a layer index.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public struct dTriangle
    {
        public int vv0;
        public int vv1;
        public int vv2;

        public void Reset()
        {
            vv0 = 0;
            vv1 = 0;
            vv2 = 0;
        }
    }

    public struct line3d
    {
        public coord c1;
        public coord c2;
        public int layerindex;

        public line3d(coord see1,
                      coord see2,
                      int layer)
        {
            c1 = see1;
            c2 = see2;
            layerindex = layer;
        }
    }
}
