/*
 * Describes a string element that links to other records. It holds target names in RelationsTo, a
 * RelationshipType, an index name, the display columns and an IsQuery flag.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Types;
namespace Brimeto.Solvarix.Storage.Core.Model.Gis
{
	public class GisDefinitionRelationshipElementModel : GisDefinitionStringElementModel
	{
		/// <summary>
		/// Both lists start empty rather than null, so reads work on a new instance, though the
		/// setters still accept null.
		/// </summary>
		private List<string> relationsTo = new List<string>();

		private RelationshipType relationType;

		private string relationIndexName;

		private List<string> relationDisplayColumns = new List<string>();

		private bool isQuery;

		public List<string> RelationsTo
		{
			get
			{
				return relationsTo;
			}
			set
			{
				relationsTo = value;
			}
		}

		public RelationshipType RelationType
		{
			get
			{
				return relationType;
			}
			set
			{
				relationType = value;
			}
		}

		public string RelationIndexName
		{
			get
			{
				return relationIndexName;
			}
			set
			{
				relationIndexName = value;
			}
		}

		public List<string> RelationDisplayColumns
		{
			get
			{
				return relationDisplayColumns;
			}
			set
			{
				relationDisplayColumns = value;
			}
		}

		public bool IsQuery
		{
			get
			{
				return isQuery;
			}
			set
			{
				isQuery = value;
			}
		}
	}
}
