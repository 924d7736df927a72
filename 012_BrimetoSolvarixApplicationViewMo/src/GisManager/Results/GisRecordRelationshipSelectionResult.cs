/*
 * Result of a relationship selection: a deleted-record flag and a list of selected index strings.
 */
using System.Collections.Generic;

namespace Brimeto.Solvarix.Application.ViewModels.GisManager.Results
{
    public class GisRecordRelationshipSelectionResult
    {
        public bool DeletedGisRecord { get; set; }

        public List<string> SolvarixSelectedIndexList { get; set; }
    }
}
