/*
 * Stores a minimum and a maximum corner coordinate as a rectangular box; it computes nothing
 * itself.
 */
using Brimeto.Solvarix.Storage.Core.Model.PointData;

namespace Brimeto.Solvarix.Storage.Core.Model
{
    public class RectangleBoxModel
    {
        public const                double                   HugeVal = 1e+38;
        /// <summary>
        /// Both corners start as null until a caller sets them.
        /// </summary>
        private           CoordinateModel mMin;
        private           CoordinateModel mMax;


        public CoordinateModel MinimumCoordinateModel
        {
            get => mMin;
            set => mMin = value;
        }

        public CoordinateModel MaximumCoordinateModel
        {
            get => mMax;
            set => mMax = value;
        }
    }
}
