/*
 * Ties a coord to a LocationType and a LocationQuality, and maps a GNSS node's reported quality
 * onto a LocationQuality.
 */
using System;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public class SolvarixLocation
    {
        public coord Coordinates;

        public LocationType Type;
        public LocationQuality Quality;

        public SolvarixLocation()
        {
        }

        public SolvarixLocation(coord coordinates, LocationType type, LocationQuality quality)
        {
            Coordinates = coordinates;
            Type = type;
            Quality = quality;
        }

        /// <summary>
        /// Checks gnssDriverModel.Allocated first and returns gnss_no_position without reading node
        /// when it is false, so node may then be null, but gnssDriverModel may not. Otherwise
        /// node.grec.quality is sorted into fixed, differential or autonomous; for example,
        /// RTKFLOAT gives gnss_differential and GPS gives gnss_autonomous.
        /// </summary>
        public static LocationQuality QualityFromGNSS(Brimeto.Solvarix.Core.Model.Nodes.gpsnode node, IGNSSDriverModel gnssDriverModel)
        {
            if (!gnssDriverModel.Allocated)
            {
                return LocationQuality.gnss_no_position;
            }

            switch (node.grec.quality)
            {
                case GpsQuality.RTKFIX:
                case GpsQuality.RANGE_BASED:
                case GpsQuality.RANGE_BASED_HI_ACC:
                    return LocationQuality.gnss_differential_fixed;
                case GpsQuality.RTKFLOAT:
                case GpsQuality.DGPS:
                case GpsQuality.DR_QUALITY:
                case GpsQuality.FLOAT_RTK_INTERNAL:
                case GpsQuality.DR_RTK:
                    return LocationQuality.gnss_differential;
                case GpsQuality.GPS:
                    return LocationQuality.gnss_autonomous;
                // Any other GpsQuality value falls back to gnss_no_position.
                default:
                    return LocationQuality.gnss_no_position;
            }
        }
    }
}
