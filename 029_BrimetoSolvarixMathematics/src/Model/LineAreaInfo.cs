/*
 * Stores a perimeter, an unsigned area and a centroid passed in by the caller, exposed through
 * read-only getters; AreaValid marks whether the area is large enough to count.
 */
using System;
using Brimeto.Solvarix.Storage.Core.Model;

namespace Brimeto.Solvarix.Mathematics.Model
{
    public class LineAreaInfo
    {
        double mPerimeter;
        double mArea;
        double mCentroidX;
        double mCentroidY;
        double mCentroidZ;

        Boolean mAreaValid = false;

        public LineAreaInfo(Double perimeter, Double area, double centroid_x, double centroid_y, double centroid_z)
        {
            mPerimeter = perimeter;
            // Absolute value, so a negative signed area such as -12.5 is stored as 12.5.
            mArea = (Double)(Math.Abs(area));
            mCentroidX = centroid_x;
            mCentroidY = centroid_y;
            mCentroidZ = centroid_z;

            // Areas at or below 0.0001 count as none; for example, 0.00005 gives AreaValid false.
            mAreaValid = mArea > 0.0001;
        }

        /// <summary>
        /// A line or a single point: no area, so AreaValid is false.
        /// </summary>
        public LineAreaInfo(Double perimeter, double centroid_x, double centroid_y, double centroid_z)
            : this(perimeter, 0.0, centroid_x, centroid_y, centroid_z)
        {
        }

        public Double Perimeter { get { return mPerimeter; } }
        public Double Area { get { return mArea; } }
        /// <summary>
        /// A new CoordinateModel is built on each read, so changing the returned object does not
        /// alter this record.
        /// </summary>
        public CoordinateModel Centroid { get { return new CoordinateModel { X = mCentroidX, Y = mCentroidY, Z = mCentroidZ }; } }
        public Boolean AreaValid { get { return mAreaValid; } }
    }
}
