// Stand-in for Brimeto.OBVANEX.Elements (outside library): a link from the feature to records of another table.
using System;
using System.Collections.Generic;

namespace Brimeto.OBVANEX.Elements
{
	public class RelationshipElement : StringElement
	{
		public RelationshipElement (string caption, string value, List<string> relationsTo, object relationshipType, string relationIndexName, List<string> displayColumns, bool isQuery, string sourceTableName, string sourceRecordId, bool isSpatial) : base (caption, value)
		{
			RelationsTo = relationsTo ?? new List<string> ();
			RelationshipType = relationshipType;
			RelationIndexName = relationIndexName;
			DisplayColumns = displayColumns ?? new List<string> ();
			IsQuery = isQuery;
			SourceTableName = sourceTableName;
			SourceRecordId = sourceRecordId;
			IsSpatial = isSpatial;
		}

		public List<string> RelationsTo { get; }
		public object RelationshipType { get; }
		public List<string> DisplayColumns { get; }
		public bool IsQuery { get; }
		public bool IsSpatial { get; }
		public string SourceTableName { get; }
		public string SourceRecordId { get; }
		public string RelationIndexName { get; set; }

		/// <summary>Raised with true to add a new record, false to link existing ones.</summary>
		public event EventHandler<bool> AddLinkClicked, AddNewClicked;
		public event EventHandler<string> DeleteClicked, RelationClicked;
		/// <summary>Asked for the display text of the linked records, by key.</summary>
		public event Func<List<string>, string, string, List<string>, Dictionary<string, string>> OnDisplayTextChanged;
		/// <summary>Asked for the text of a query relation.</summary>
		public event Func<string, string, List<string>, object, string> OnQueryRelations;

		/// <summary>A query relation lists the records whose relation points to this one, asked for by this record's key.</summary>
		public Dictionary<string, string> GetDisplayTextDictionary () => OnDisplayTextChanged?.Invoke (RelationsTo,
			IsQuery ? OnQueryRelations?.Invoke (SourceRecordId, SourceTableName, RelationsTo, RelationshipType) : StringValue, RelationIndexName, DisplayColumns) ?? new Dictionary<string, string> ();

		public void OnAddLinkClicked () => AddLinkClicked?.Invoke (this, false);
		public void OnAddNewClicked () => AddNewClicked?.Invoke (this, true);
		public void OnDeleteClicked (string id) => DeleteClicked?.Invoke (this, id);
		public void OnRelationClicked (string id) => RelationClicked?.Invoke (this, id);
	}
}
