using System;
using System.Collections.Generic;
using Brimeto.Solvarix.SpatialIndex.Common;

namespace Brimeto.Solvarix.SpatialIndex
{
    /// <summary>
    /// Finds the rectangles (graphic extents) near a coordinate. Each index holds one rectangle;
    /// adding under an index already held replaces its rectangle.
    /// </summary>
    public class SpatialRectangleIndex
    {
        public class Entry
        {
            public Entry(RectangleD rectangle, int index)
            {
                Rectangle = rectangle;
                Index = index;
            }

            public RectangleD Rectangle { get; }

            public int Index { get; }
        }

        private readonly Dictionary<int, Entry> entries = new Dictionary<int, Entry>();

        public void Add(RectangleD rectangle, int index)
        {
            entries[index] = new Entry(rectangle, index);
        }

        public void Remove(int index)
        {
            entries.Remove(index);
        }

        public void Clear()
        {
            entries.Clear();
        }

        /// <summary>
        /// The rectangles that come within radius of centre (measured to the nearest point of the
        /// rectangle): within the circle when circular is set, else within the square of side
        /// 2 × radius around it. Ordered by index.
        /// </summary>
        public List<Entry> GetNodeIndexesAroundCoordinate(PointD centre, bool circular, double radius)
        {
            List<Entry> found = new List<Entry>();
            foreach (Entry entry in entries.Values)
            {
                RectangleD r = entry.Rectangle;
                double dx = Math.Max(Math.Max(r.X - centre.X, 0.0), centre.X - (r.X + r.Width));
                double dy = Math.Max(Math.Max(r.Y - centre.Y, 0.0), centre.Y - (r.Y + r.Height));
                bool inside = circular ? dx * dx + dy * dy <= radius * radius : dx <= radius && dy <= radius;
                if (inside)
                {
                    found.Add(entry);
                }
            }
            found.Sort((a, b) => a.Index.CompareTo(b.Index));
            return found;
        }
    }
}
