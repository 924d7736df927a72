/*
 * Result holding the table name, the record GUID, the manager action and a deleted-record flag,
 * all as plain settable properties.
 */
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Application.ViewModels.GisManager.Results
{
    public class GisRecordManagerResult
    {
        public string TableName { get; set; }

        public string GisRecordGuid { get; set; }

        public GisRecordManagerAction GisRecordManagerAction { get; set; }

        public bool DeletedGisRecord { get; set; }
    }
}
