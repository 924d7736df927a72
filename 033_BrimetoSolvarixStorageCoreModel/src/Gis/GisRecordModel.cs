/*
 * Holds one stored record of a GIS table: the table name, the ids, the deleted status, the GUID
 * and ETag text, the linked graphic ids and a list of typed field values. The values list holds
 * the base value type, so bool, double and long values sit side by side.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Types;
namespace Brimeto.Solvarix.Storage.Core.Model.Gis
{
	public class GisRecordModel
	{
		private string tableName;

		/// <summary>
		/// Plain int, so a new record has SolvarixId 0 until one is assigned.
		/// </summary>
		private int solvarixId;

		/// <summary>
		/// Null until assigned, like the value list below.
		/// </summary>
		private List<int> solvarixGraphicIdList;

		/// <summary>
		/// An enum field, so a new record starts at that enum's zero value.
		/// </summary>
		private GisStatusModes solvarixDeleted;

		private string solvarixGuid;

		private string solvarixETag;

		private List<GisRecordValueModel> gisRecordValueList;

		public string TableName
		{
			get
			{
				return tableName;
			}
			set
			{
				tableName = value;
			}
		}

		public int SolvarixId
		{
			get
			{
				return solvarixId;
			}
			set
			{
				solvarixId = value;
			}
		}

		public List<int> SolvarixGraphicIdList
		{
			get
			{
				return solvarixGraphicIdList;
			}
			set
			{
				solvarixGraphicIdList = value;
			}
		}

		public GisStatusModes SolvarixDeleted
		{
			get
			{
				return solvarixDeleted;
			}
			set
			{
				solvarixDeleted = value;
			}
		}

		public string SolvarixGuid
		{
			get
			{
				return solvarixGuid;
			}
			set
			{
				solvarixGuid = value;
			}
		}

		public string SolvarixETag
		{
			get
			{
				return solvarixETag;
			}
			set
			{
				solvarixETag = value;
			}
		}

		public List<GisRecordValueModel> GisRecordValueList
		{
			get
			{
				return gisRecordValueList;
			}
			set
			{
				gisRecordValueList = value;
			}
		}
	}
}
