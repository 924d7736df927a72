/*
 * Names the processing step an export runs, one member per target output format or variant. An
 * ExportFileType refers to it.
 */
namespace Brimeto.Solvarix.Core.Cloud.Model.Processor
{
    public enum ProcessType
    {
        /// <summary>
        /// None is value zero, so an unset ProcessType reads as None.
        /// </summary>
        None,
        ToPdt,
        ToDxf,
        ToDwg,
        ToPdf,
        ToShp,
        ToPtz,
        ToCsv,
        ToCsvPENElvC,
        ToCsvPNEElvC,
        ToCsvPCNEElv,
        ToCsvPLLElvC,
        ToKmz,
        ToGml,
        ToNas,
        ToOsni,
        ToDutch,
        ToInVeKos,
        ToReports,
        ToUnv,
        ToTzp,
        ToUserCsv,
        ToCsvAll,
        GeoJson
    }
}
