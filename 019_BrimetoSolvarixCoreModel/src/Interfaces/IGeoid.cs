/*
 * Describes a geoid grid: name, binary file, start, band and increment in latitude and longitude,
 * storage type, units, precision and a HeightOutside value. GetGeoidHt returns a height through
 * its ref argument, with a bool result and a flag for radian input.
 */
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    public interface IGeoid
    {
        string Name { get; set; }
        string BinaryFile { get; set; }
        bool BinaryFileDone { get; set; }
        double LatBand { get; set; }
        double LonBand { get; set; }
        double LatStart { get; set; }
        double LonStart { get; set; }
        double IncrementLat { get; set; }
        double IncrementLon { get; set; }
        geoidstoragetype StoreType { get; set; }
        DistUnitType Units { get; set; }
        int DataPrecision { get; set; }
        double HeightOutside { get; set; }

        bool GetGeoidHt(double lat, double lon, ref double ht, bool unitsinRads);
    }
}
