/*
 * Plain input for a relationship selection: the GIS table, the relationship index name and type, a
 * list of related value GUIDs, and the source record's id and table name.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Application.ViewModels.GisManager.Input
{
    public class GisRecordRelationshipSelectionInput
    {
        public string GisTable { get; set; }

        public string RelationshipIndexName { get; set; }

        public RelationshipType RelationshipType { get; set; }

        public List<string> RelatedValueGuidList { get; set; }

        public string SourceGisId { get; set; }

        public string SourceTableName { get; set; }
    }
}
