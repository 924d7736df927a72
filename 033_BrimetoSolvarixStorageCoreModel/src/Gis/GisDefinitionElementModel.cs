/*
 * Base shape for one field in a GIS definition: naming, display flags, type descriptors, page
 * placement, order and entry rules. Typed subclasses add defaults, ranges and choice lists, and
 * GisDefinitionModel keeps elements of this base type in one list. Every property wraps a field
 * with no checks. Flags such as ReadOnly, Hidden and DoNotDisplay are set independently and can
 * all be true at once.
 */
using System;
namespace Brimeto.Solvarix.Storage.Core.Model.Gis
{
	public class GisDefinitionElementModel
	{
		private string name;

		private string labelName;

		private bool readOnly;

		private bool doNotDisplay;

		private bool hidden;

		private bool autoIncrement;

		/// <summary>
		/// Plain long, so it reads 0 when unset, and nothing here ties it to AutoIncrement being
		/// true.
		/// </summary>
		private long autoIncrementSeed;

		/// <summary>
		/// A runtime Type kept apart from the string GisType, ExtendedType and AdvancedType, and
		/// nothing here keeps them consistent.
		/// </summary>
		private Type systemType;

		private string gisType;

		private string extendedType;

		private string advancedType;

		/// <summary>
		/// PageNumber and Rank are nullable, so an element can be left without a page or order.
		/// SourceIndex below is a plain int that reads 0 until set.
		/// </summary>
		private int? pageNumber;

		private int? rank;

		private bool compulsory;

		private string collectionMethod;

		private int sourceIndex;

		private string fieldAttributes;

		private bool defaultToPrevious;

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public string LabelName
		{
			get
			{
				return labelName;
			}
			set
			{
				labelName = value;
			}
		}

		public bool ReadOnly
		{
			get
			{
				return readOnly;
			}
			set
			{
				readOnly = value;
			}
		}

		public bool DoNotDisplay
		{
			get
			{
				return doNotDisplay;
			}
			set
			{
				doNotDisplay = value;
			}
		}

		public bool Hidden
		{
			get
			{
				return hidden;
			}
			set
			{
				hidden = value;
			}
		}

		public bool AutoIncrement
		{
			get
			{
				return autoIncrement;
			}
			set
			{
				autoIncrement = value;
			}
		}

		public long AutoIncrementSeed
		{
			get
			{
				return autoIncrementSeed;
			}
			set
			{
				autoIncrementSeed = value;
			}
		}

		public Type SystemType
		{
			get
			{
				return systemType;
			}
			set
			{
				systemType = value;
			}
		}

		public string GisType
		{
			get
			{
				return gisType;
			}
			set
			{
				gisType = value;
			}
		}

		public string ExtendedType
		{
			get
			{
				return extendedType;
			}
			set
			{
				extendedType = value;
			}
		}

		public string AdvancedType
		{
			get
			{
				return advancedType;
			}
			set
			{
				advancedType = value;
			}
		}

		public int? PageNumber
		{
			get
			{
				return pageNumber;
			}
			set
			{
				pageNumber = value;
			}
		}

		public int? Rank
		{
			get
			{
				return rank;
			}
			set
			{
				rank = value;
			}
		}

		public bool Compulsory
		{
			get
			{
				return compulsory;
			}
			set
			{
				compulsory = value;
			}
		}

		public string CollectionMethod
		{
			get
			{
				return collectionMethod;
			}
			set
			{
				collectionMethod = value;
			}
		}

		public int SourceIndex
		{
			get
			{
				return sourceIndex;
			}
			set
			{
				sourceIndex = value;
			}
		}

		public string FieldAttributes
		{
			get
			{
				return fieldAttributes;
			}
			set
			{
				fieldAttributes = value;
			}
		}

		public bool DefaultToPrevious
		{
			get
			{
				return defaultToPrevious;
			}
			set
			{
				defaultToPrevious = value;
			}
		}
	}
}
