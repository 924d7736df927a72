/*
 * Stores latitude, longitude and altitude as doubles, with no validation of their ranges.
 */
namespace Brimeto.Solvarix.Storage.Core.Model
{
    using System.Diagnostics.CodeAnalysis;

    public class EarthCoordinateModel
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }
    }
}
