using Brimeto.Solvarix.SpatialIndex.Common;

namespace Brimeto.Solvarix.SpatialIndex.QTreePointD
{
    /// <summary>
    /// One entry found by a spatial index: where it lies and the index it was added under.
    /// </summary>
    public class QTreePointD
    {
        public QTreePointD(PointD point, int index)
        {
            Point = point;
            Index = index;
        }

        public PointD Point { get; }

        public int Index { get; }
    }
}
