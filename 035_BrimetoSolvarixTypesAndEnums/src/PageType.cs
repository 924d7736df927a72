/*
 * Enumerates page kinds; the StringEnumConverter attribute makes Json.NET write and read each
 * value by its member name, such as "ProjectMap", not by its number.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Brimeto.Solvarix.TypesAndEnums
{
    /// <summary>
    /// Tells for sure what page type this is.  
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum PageType
    {
        /// <summary>
        /// Renaming a member changes the JSON string it maps to, while reordering members changes
        /// only the numeric values.
        /// </summary>
        ProjectMap,
        ProjectExport,
        ProjectCreate,
        LaunchPadProjectSelection,
        LaunchPadSettings,
        LaunchPadSystem,
        LaunchPadAbout,
        ProjectDetails,
        Camera,
        Sketch,
        LinkOutHelpPage,
        LinkOutiFeatureVideo,
        LinkOutYoutube,
        WhereToBy,
        /// <summary>
        /// Serializes with this exact casing, "openWebPage".
        /// </summary>
        openWebPage,
        getStarted,
        AcceptLegalAgreementLinkOut,
        buySolvarixLinkOut,
        projectImportPage,
        wssImportPage,
        gnssReceiverConfigPage,
        CreateSubscription,
        SolvarixSubscription,
        OomAdmSetting,
        OomFileManager,
        DataCollection,
        TemplatePage,
        SelectCoordinateSystem,
        FeatureUpgrade
    }
}
