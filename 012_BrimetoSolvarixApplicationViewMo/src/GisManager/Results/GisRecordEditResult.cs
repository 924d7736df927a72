/*
 * Result carrying a source record id and a changed flag.
 */
namespace Brimeto.Solvarix.Application.ViewModels.GisManager.Results
{
    public class GisRecordEditResult
    {
        public string SourceGisId { get; set; }

        public bool GisChanged { get; set; }
    }
}
