using System;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base
{
    public partial class GISSolvarixGeneratedFields
    {
        /// <summary>
        /// An NTRIP-corrected position counts when the corrections were applied: RTK fixed or
        /// float, or differential.
        /// </summary>
        protected bool GoodForNtrip(GpsQuality quality)
        {
            if (quality == GpsQuality.RTKFIX || quality == GpsQuality.RTKFLOAT || quality == GpsQuality.DGPS)
                return true;
            return false;
        }
    }

    /// <summary>
    /// The generated-field kind a GIS field's advanced type names (the GIScontroltype member of
    /// that name, in any letter case); gis_none for any other text.
    /// </summary>
    public static class GisType
    {
        public static GIScontroltype GetGisControlType(string advancedType)
        {
            if (!string.IsNullOrEmpty(advancedType) && Enum.TryParse(advancedType.Trim(), true, out GIScontroltype controlType))
                return controlType;
            return GIScontroltype.gis_none;
        }
    }
}
