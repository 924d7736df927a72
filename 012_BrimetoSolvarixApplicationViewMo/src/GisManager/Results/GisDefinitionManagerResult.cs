/*
 * Result pairing a record manager result with a flag for a deleted record.
 */
namespace Brimeto.Solvarix.Application.ViewModels.GisManager.Results
{
    public class GisDefinitionManagerResult
    {
        public GisRecordManagerResult GisRecordManagerResult { get; set; }

        public bool GisRecordDeleted { get; set; }
    }
}
