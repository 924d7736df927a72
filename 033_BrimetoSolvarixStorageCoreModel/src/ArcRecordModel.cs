/*
 * Plain data holder for an arc: two coordinates, a radius, start and end angles, and a degenerate
 * flag.
 */
namespace Brimeto.Solvarix.Storage.Core.Model
{
    public class ArcRecordModel
    {
        public bool Degenerate { get; set; }
        public CoordinateModel Coordinate0 { get; set; } = new CoordinateModel();
        public CoordinateModel Coordinate1 { get; set; } = new CoordinateModel();
        public double Radius { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
    }
}
