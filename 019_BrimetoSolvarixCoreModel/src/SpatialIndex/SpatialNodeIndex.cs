using System;
using System.Collections.Generic;
using Brimeto.Solvarix.SpatialIndex.Common;
using QTreeEntry = Brimeto.Solvarix.SpatialIndex.QTreePointD.QTreePointD;

namespace Brimeto.Solvarix.SpatialIndex
{
    /// <summary>
    /// Finds the points near a coordinate. The points are kept in square cells of CellSize, so a
    /// query looks only at the cells the search area touches.
    /// </summary>
    public class SpatialNodeIndex
    {
        private const double CellSize = 10.0;

        private readonly Dictionary<(long, long), List<QTreeEntry>> cells = new Dictionary<(long, long), List<QTreeEntry>>();

        private static long Cell(double v)
        {
            return (long)Math.Floor(v / CellSize);
        }

        public void Add(PointD point, int index)
        {
            var key = (Cell(point.X), Cell(point.Y));
            if (!cells.TryGetValue(key, out List<QTreeEntry> list))
            {
                list = new List<QTreeEntry>();
                cells[key] = list;
            }
            list.Add(new QTreeEntry(point, index));
        }

        public void Clear()
        {
            cells.Clear();
        }

        /// <summary>
        /// The points within radius of centre: within the circle when circular is set, else within
        /// the square of side 2 × radius around it.
        /// </summary>
        public List<QTreeEntry> GetNodeIndexesAroundCoordinate(PointD centre, bool circular, double radius)
        {
            List<QTreeEntry> found = new List<QTreeEntry>();
            if (cells.Count == 0 || radius < 0 || double.IsNaN(radius))
            {
                return found;
            }
            long minX = Cell(centre.X - radius), maxX = Cell(centre.X + radius);
            long minY = Cell(centre.Y - radius), maxY = Cell(centre.Y + radius);
            if ((maxX - minX + 1) * (maxY - minY + 1) > cells.Count)
            {
                // A search area wider than the filled cells: look at every filled cell instead.
                foreach (List<QTreeEntry> list in cells.Values)
                {
                    Collect(list, centre, circular, radius, found);
                }
                return found;
            }
            for (long cx = minX; cx <= maxX; cx++)
            {
                for (long cy = minY; cy <= maxY; cy++)
                {
                    if (cells.TryGetValue((cx, cy), out List<QTreeEntry> list))
                    {
                        Collect(list, centre, circular, radius, found);
                    }
                }
            }
            return found;
        }

        private static void Collect(List<QTreeEntry> list, PointD centre, bool circular, double radius, List<QTreeEntry> found)
        {
            foreach (QTreeEntry entry in list)
            {
                double dx = entry.Point.X - centre.X;
                double dy = entry.Point.Y - centre.Y;
                bool inside = circular ? dx * dx + dy * dy <= radius * radius : Math.Abs(dx) <= radius && Math.Abs(dy) <= radius;
                if (inside)
                {
                    found.Add(entry);
                }
            }
        }
    }
}
