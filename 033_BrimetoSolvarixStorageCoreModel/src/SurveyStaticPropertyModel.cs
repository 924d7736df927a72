/*
 * Extends BasePropertyModel with per-survey settings: offsets and scale, total station options,
 * resource file names, three TocConfig objects, unit types and a height reduction type. Unlike the
 * sibling models, every reference property here gets a non-null default.
 */
namespace Brimeto.Solvarix.Storage.Core.Model
{
    public class SurveyStaticPropertyModel : BasePropertyModel
    {
        public double Theoht { get; set; }
        public double Staffht { get; set; }
        public double Lroffset { get; set; }
        public double Fboffset { get; set; }
        public double Mapscale { get; set; }
        public int TotalStationDisplayIndex { get; set; }
        public int TotalStationTypeIndex { get; set; }
        public int TotalStationOptionIndex { get; set; }
        public bool TotalStationRemoteTrigger { get; set; }
        public bool TotalStationLock { get; set; }
        public bool TotalStationHoldOffsets { get; set; }
        public bool TotalStationKeepOnTop { get; set; }
        public bool TotalStationIgnoreHor { get; set; }
        public bool TotalStationIgnoreVert { get; set; }
        /// <summary>
        /// This is the only flag defaulting to true; every other boolean here starts false.
        /// </summary>
        public bool TotalStationExpand { get; set; } = true;
        /// <summary>
        /// Every string property from here on starts empty rather than null, so an unset name reads
        /// as an empty string.
        /// </summary>
        public string FileNameLayer { get; set; } = string.Empty;
        public string FileNameSymbol { get; set; } = string.Empty;
        public string FileNameSchema { get; set; } = string.Empty;
        public string FileNameCodes { get; set; } = string.Empty;
        public string FileNameSofCodes { get; set; } = string.Empty;
        public string FileNameTemplate { get; set; } = string.Empty;
        public string FileNamePointStyles { get; set; } = string.Empty;
        public string FileNameLineStyles { get; set; } = string.Empty;
        public string LocalLanguage { get; set; } = string.Empty;
        public string FileNameGisDisplay { get; set; } = string.Empty;
        public string FileNameValidTests { get; set; } = string.Empty;
        public string FilenameLsgpl { get; set; } = string.Empty;
        public string FilenameGisSearch { get; set; } = string.Empty;
        /// <summary>
        /// Each model builds its own three TocConfig instances, so changing one model's config
        /// leaves other models untouched.
        /// </summary>
        public TocConfig RasterConfig { get; set; } = new TocConfig();
        public TocConfig VectorConfig { get; set; } = new TocConfig();
        public TocConfig WmsConfig { get; set; } = new TocConfig();
        /// <summary>
        /// Both unit properties default to metres, while AvgProjectionHeight starts at zero and
        /// AreaHeightReductionType at the enum's zero value.
        /// </summary>
        public Types.DistUnitType HorizontalUnits { get; set; } = Types.DistUnitType.METRES;
        public Types.DistUnitType VerticalUnits { get; set; } = Types.DistUnitType.METRES;
        public double AvgProjectionHeight { get; set; }
        public Types.AreaHeightReductionType AreaHeightReductionType { get; set; }

    }
}
