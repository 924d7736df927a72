/*
 * Compares coordinates either within a small per-axis tolerance or by exact equality, in 2D or in
 * 3D.
 */
using System;
using Brimeto.Solvarix.Storage.Core.Model;

namespace Brimeto.Solvarix.Mathematics
{
    public static class CoordinateCompare
    {
        private const double Tolerance = 0.0005;

        public static bool VirtuallyIdentical(CoordinateModel coordinateModel0, CoordinateModel coordinateModel1)
        {
            var deltaX = coordinateModel0.X - coordinateModel1.X;
            var deltaY = coordinateModel0.Y - coordinateModel1.Y;
            var deltaZ = coordinateModel0.Z - coordinateModel1.Z;
            // Each axis must differ by strictly less than 0.0005, so X values 1.0 and 1.0004 match
            // but 1.0 and 1.0005 do not.
            return Math.Abs(deltaX) < Tolerance && Math.Abs(deltaY) < Tolerance && Math.Abs(deltaZ) < Tolerance;
        }

        public static bool IdenticalXYCoord(CoordinateModel coordinateModel0, CoordinateModel coordinateModel1)
        {
            // Uses double.Equals rather than ==, so NaN matches NaN; Z is ignored.
            return coordinateModel0.X.Equals(coordinateModel1.X) && coordinateModel0.Y.Equals(coordinateModel1.Y);
        }

        public static bool IdenticalCoord(CoordinateModel coordinateModel0, CoordinateModel coordinateModel1)
        {
            // Same test as IdenticalXYCoord, but Z must match exactly as well.
            return coordinateModel0.X.Equals(coordinateModel1.X) && coordinateModel0.Y.Equals(coordinateModel1.Y) &&
                   coordinateModel0.Z.Equals(coordinateModel1.Z);
        }
    }
}
