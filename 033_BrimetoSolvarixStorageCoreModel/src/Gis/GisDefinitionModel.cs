/*
 * Describes a whole GIS definition: its name and label, the element list that defines its fields,
 * and text settings for shape, symbol, page, file, geometry and grouping. The element list is
 * typed to the base element class, so it can hold any of the typed element subclasses side by
 * side. Readers must check each item's runtime type to reach defaults, ranges or selections. Every
 * property wraps a field with no checks.
 */
using System.Collections.Generic;
namespace Brimeto.Solvarix.Storage.Core.Model.Gis
{
	public class GisDefinitionModel
	{
		private string name;

		private string label;

		/// <summary>
		/// Null until assigned, so callers must set a list before adding elements.
		/// </summary>
		private List<GisDefinitionElementModel> definitionElementModelList;

		private string shapeParameters;

		private string symbolLink;

		private string origin;

		private string pageProperties;

		private string filePath;

		private string charID;

		/// <summary>
		/// Changes only when set directly, and no setter here flips it when other properties
		/// change.
		/// </summary>
		private bool changed;

		private string dBFHeaderVersion;

		private string geometryType;

		private string group;

		private string textLink;

		/// <summary>
		/// Kept apart from each element's own ExtendedType, and nothing here relates the two.
		/// </summary>
		private string extendedType;

		/// <summary>
		/// ExternalId and ExternalSeriesId are free text with no format check.
		/// </summary>
		private string externalId;

		private string externalSeriesId;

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

		public string Label
		{
			get
			{
				return label;
			}
			set
			{
				label = value;
			}
		}

		public List<GisDefinitionElementModel> DefinitionElementModelList
		{
			get
			{
				return definitionElementModelList;
			}
			set
			{
				definitionElementModelList = value;
			}
		}

		public string ShapeParameters
		{
			get
			{
				return shapeParameters;
			}
			set
			{
				shapeParameters = value;
			}
		}

		public string SymbolLink
		{
			get
			{
				return symbolLink;
			}
			set
			{
				symbolLink = value;
			}
		}

		public string Origin
		{
			get
			{
				return origin;
			}
			set
			{
				origin = value;
			}
		}

		public string PageProperties
		{
			get
			{
				return pageProperties;
			}
			set
			{
				pageProperties = value;
			}
		}

		public string FilePath
		{
			get
			{
				return filePath;
			}
			set
			{
				filePath = value;
			}
		}

		public string CharID
		{
			get
			{
				return charID;
			}
			set
			{
				charID = value;
			}
		}

		public bool Changed
		{
			get
			{
				return changed;
			}
			set
			{
				changed = value;
			}
		}

		public string DBFHeaderVersion
		{
			get
			{
				return dBFHeaderVersion;
			}
			set
			{
				dBFHeaderVersion = value;
			}
		}

		public string GeometryType
		{
			get
			{
				return geometryType;
			}
			set
			{
				geometryType = value;
			}
		}

		public string Group
		{
			get
			{
				return group;
			}
			set
			{
				group = value;
			}
		}

		public string TextLink
		{
			get
			{
				return textLink;
			}
			set
			{
				textLink = value;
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

		public string ExternalId
		{
			get
			{
				return externalId;
			}
			set
			{
				externalId = value;
			}
		}

		public string ExternalSeriesId
		{
			get
			{
				return externalSeriesId;
			}
			set
			{
				externalSeriesId = value;
			}
		}
	}
}
