/*
 * Contract for the settings hub around the active coordinate system. It holds the current
 * projection, datum and ICoordinateSystem, default latitude and longitude, projection and
 * area-height reduction settings, and the preset, datum and geoid file names. It also holds the
 * axis negation flags, horizontal and vertical units, and the residual distributions for TS and
 * GNSS.
 */
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    public interface ICoordinateSystemManager
    {
        bool checkCoordSystemDatabase { get; set; }

        double latitude_default { get; set; }

        double longitude_default { get; set; }

        IProjection current_projection { get; set; }

        datumrec current_datum { get; set; }

        ICoordinateSystem coordinateSystem { get; set; }

        ProjectionReductionType projectionreductionType { get; set; }

        AreaHeightReductionType areaHeightReductionType { get; set; }

        double areaReductionHeight { get; set; }

        bool projectionreduction { get; set; }

        string presetfile { get; set; }

        string datumfile { get; set; }

        string geoidpresetfile { get; set; }

        bool UseSolvarixProjection { get; set; }

        bool UseBrimetoGeodeticLibrary { get; set; }

        bool ENegate { get; set; }

        bool NNegate { get; set; }

        DistUnitType crsHorizontalUnit { get; set; }

        DistUnitType crsVerticallUnit { get; set; }

        IDistributionOfResiduals DistributionOfResidualsTS { get; set; }

        IDistributionOfResiduals DistributionOfResidualsGNSS { get; set; }
    }
}
