/*
 * Stores X, Y and Z doubles and an integer Type defaulting to 1.
 */
namespace Brimeto.Solvarix.Storage.Core.Model
{
    public class CoordinateModel
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public int Type { get; set; } = 1;
    }
}
