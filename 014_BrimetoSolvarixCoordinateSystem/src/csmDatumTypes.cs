/*
 * Enumerates datum types, with explicit and implicit integer values.
 */
using Brimeto.Solvarix.CoordinateSystem.Model;

namespace Brimeto.Solvarix.CoordinateSystem
{
    public enum csmDatumTypes
    {
        /// <summary>
        /// The rest count up from 0, so cdtWgs84 is 0 and cdtRtcmDatum is 6.
        /// </summary>
        cdtUnknown = -1,
        cdtWgs84,
        cdtMolodensky,
        cdtMultipleRegression,
        cdtSevenParameter,
        cdtGridDatum,
        cdtIRecordWgs84TypeUnusedHere,
        cdtRtcmDatum,
    }

}
