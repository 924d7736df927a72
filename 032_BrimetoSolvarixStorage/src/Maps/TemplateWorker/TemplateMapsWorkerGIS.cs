/*
 * Turns the templates returned by a Connect Maps service into storage models and adds them to a
 * shared TemplateDataContainer. ReadAll fetches the templates and sends each one through
 * ReadTemplateData. ReadTemplateData calls ReadGisModel first, which builds a GIS definition with
 * one element per supported field and stores it in GisDefinitionModelList. It then calls
 * ReadFeatureModel, which builds a feature that refers to that definition by name. All features
 * from one ReadAll call go into a single FeatureGroupModel. Every field converter shares
 * ReadGisDefinitionElementModel for the common properties. Null input is reported through
 * diagnostics and yields null or an empty string instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Brimeto.Connect.Maps;
using Brimeto.Connect.Maps.Model;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Base;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Feature;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Maps.TemplateWorker
{
	public partial class TemplateMapsWorkerGIS : GisFileWorkerBase
	{
		private const string tag = "[TemplateMapsWorkerGIS]";

		/// <summary>
		/// Prefix for point style names; ReadFeatureModel builds the same form, "P_" followed by
		/// the layer name.
		/// </summary>
		private const string pointPrefix = "P_";

		/// <summary>
		/// Prefix for line style names, which areas also use as their outline style.
		/// </summary>
		private const string linePrefix = "L_";

		/// <summary>
		/// Prefix for the extra fill style name given to area features.
		/// </summary>
		private const string areaPrefix = "A_";

		private const string textPrefix = "T_";

		/// <summary>
		/// Template source; ReadAll is the only method here that calls it.
		/// </summary>
		private readonly IConnectMaps connectMapsService;

		private readonly IDiagnostics.IDiagnostics m_diagnostics;

		/// <summary>
		/// Output container shared with the rest of the worker; this class only appends to its
		/// lists and never clears them.
		/// </summary>
		private readonly TemplateDataContainer m_data;

		public TemplateMapsWorkerGIS(IDiagnostics.IDiagnostics diagnostics, IConnectMaps connectMaps, TemplateDataContainer templateDataContainer)
		{
			m_diagnostics = diagnostics;
			connectMapsService = connectMaps;
			m_data = templateDataContainer;
		}

		/// <summary>
		/// Each call creates a new feature group. Calling it twice therefore adds two groups to the
		/// container, and every GIS definition is stored again.
		/// </summary>
		public async Task ReadAll(string brimetoConnectProjectId, string workspaceId)
		{
			TemplatesModel templates = await connectMapsService.GetTemplates(brimetoConnectProjectId, workspaceId);
			// A null result is logged, and the method returns without adding a group.
			if (templates == null)
			{
				m_diagnostics.CommonDiagnostics("[TemplateMapsWorkerGIS]", "ReadAll: templates == null");
				return;
			}
			// This one group receives the features of every template in this call. It is added to
			// the container even if no template produced a feature.
			FeatureGroupModel featureGroup = new FeatureGroupModel();
			foreach (TemplateItem list in templates.Items)
			{
				ReadTemplateData(list, featureGroup);
			}
			m_data.FeatureGroupModelList.Add(featureGroup);
		}

		private void ReadTemplateData(TemplateItem item, FeatureGroupModel featureGroup, string layerName = null)
		{
			if (featureGroup == null || item?.Template == null)
			{
				m_diagnostics.CommonDiagnostics("[TemplateMapsWorkerGIS]", "ReadTemplateData: feature group == null or item?.Template == null");
				return;
			}
			// A template whose name matches a feature already in this group is skipped before any
			// GIS definition is built, so the first template with a given name wins. The
			// comparison is ordinal and case-sensitive.
			if (ExistsCurrentTemplate(item.Template.Name, featureGroup))
			{
				return;
			}
			// The GIS definition is built and stored first. The name it returns becomes the
			// feature's GisName, which links the feature to its definition.
			string gisName = ReadGisModel(item);
			// On a new group the list is still null here, so the duplicate check above reports
			// this through diagnostics and returns false.
			if (featureGroup.FeatureModelList == null)
			{
				featureGroup.FeatureModelList = new List<FeatureModel>();
			}
			// ReadAll passes no layer name, so ReadFeatureModel falls back to "default".
			FeatureModel featureModel = ReadFeatureModel(item.Template, gisName, layerName);
			if (featureModel == null)
			{
				// At this point the GIS definition for this template has already been added to the
				// container.
				m_diagnostics.CommonDiagnostics("[TemplateMapsWorkerGIS]", "ReadTemplateData: feature == null: gisName:" + gisName + " layerName: " + layerName);
				return;
			}
			featureGroup.FeatureModelList.Add(featureModel);
		}

		private bool ExistsCurrentTemplate(string templateName, FeatureGroupModel featureGroup)
		{
			if (featureGroup == null || featureGroup.FeatureModelList == null)
			{
				m_diagnostics.CommonDiagnostics("[TemplateMapsWorkerGIS]", "ExistsCurrentTemplate: featureGroup or featureModelList == null");
				return false;
			}
			return featureGroup.FeatureModelList.Exists((FeatureModel item) => string.Equals(item.Name, templateName));
		}

		private FeatureModel ReadFeatureModel(TemplateItemTemplate item, string gisName, string layerName)
		{
			if (item == null)
			{
				m_diagnostics.CommonDiagnostics("[TemplateMapsWorkerGIS]", "ReadFeatureModel: item == null: gisName:" + gisName + " layerName: " + layerName);
				return null;
			}
			if (string.IsNullOrEmpty(layerName))
			{
				layerName = "default";
			}
			// EscodeFeature and EscodeType are both derived from the template's geometry type.
			// Height and Width are fixed at 1.0.
			FeatureModel featureModel = new FeatureModel
			{
				Name = item.Name,
				GisName = gisName,
				EscodeFeature = GetFeatureEscodeFeature(item.GeometryType),
				EscodeType = GetFeatureEscodeType(item.GeometryType),
				LayerName = layerName,
				Height = 1.0,
				Width = 1.0,
				IsFavorite = true
			};
			// Example on layer "default": a line gets StyleName "L_default". An area gets
			// "L_default" plus AreaStyleName "A_default". Any other geometry gets "P_default".
			switch (featureModel.EscodeFeature)
			{
			case EscodeFeature.Line:
				featureModel.StyleName = "L_" + layerName;
				break;
			case EscodeFeature.Area:
				featureModel.StyleName = "L_" + layerName;
				featureModel.AreaStyleName = "A_" + layerName;
				break;
			default:
				featureModel.StyleName = "P_" + layerName;
				break;
			}
			return featureModel;
		}

		private EscodeFeature GetFeatureEscodeFeature(TemplateGeometrytype templateGeometrytype)
		{
			// Any value other than Line or Area, including Point, maps to Point.
			switch (templateGeometrytype)
			{
			case TemplateGeometrytype.Line:
				return EscodeFeature.Line;
			case TemplateGeometrytype.Area:
				return EscodeFeature.Area;
			default:
				return EscodeFeature.Point;
			}
		}

		private EscodeType GetFeatureEscodeType(TemplateGeometrytype templateGeometrytype)
		{
			// Lines and areas both count as Linear, and every other geometry counts as Feature.
			switch (templateGeometrytype)
			{
			case TemplateGeometrytype.Line:
				return EscodeType.Linear;
			case TemplateGeometrytype.Area:
				return EscodeType.Linear;
			default:
				return EscodeType.Feature;
			}
		}

		/// <summary>
		/// Reads the GIS definition model of a template and returns its name.
		/// </summary>
		public string ReadGisModel(TemplateItem item)
		{
			// Only the item itself is checked here. ReadTemplateData has already rejected items
			// whose Template is null before calling this.
			if (item == null)
			{
				m_diagnostics.CommonDiagnostics("[TemplateMapsWorkerGIS]", "ReadGisModel: item == null");
				return string.Empty;
			}
			GisDefinitionModel gisModel = new GisDefinitionModel
			{
				Name = item.Template.Name,
				Origin = "Connect Maps",
				DefinitionElementModelList = new List<GisDefinitionElementModel>(),
				GeometryType = GetGeometryType(item.Template.GeometryType),
				ExternalId = item.Id,
				ExternalSeriesId = item.SeriesId.ToString()
			};
			AddStandardFields(gisModel);
			// A null field list is replaced on the template item itself, so the loop simply adds
			// no elements.
			if (item.Template.Fields == null)
			{
				item.Template.Fields = new List<TemplateItemField>();
			}
			// pageNumber is the page given to each element. It starts at 1 and only moves on after
			// a GnssDeviceModel field. rank is the 1-based position among the elements actually
			// added.
			int pageNumber = 1;
			int rank = 1;
			// Collects the display name of each GnssDeviceModel field, each one preceded by ';'.
			string pageProperties = string.Empty;
			foreach (TemplateItemField field in item.Template.Fields)
			{
				GisDefinitionElementModel gisDefinitionElementModel = null;
				// Field types without a case here produce no element and advance neither rank nor
				// page.
				switch (field.Type)
				{
				case TemplateFieldTypeEnum.Choice:
					gisDefinitionElementModel = ReadChoiseTextModel(field, pageNumber, rank);
					break;
				case TemplateFieldTypeEnum.DateTime:
					gisDefinitionElementModel = ReadDateTimeModel(field, pageNumber, rank);
					break;
				case TemplateFieldTypeEnum.Text:
					gisDefinitionElementModel = ReadTextModel(field, pageNumber, rank);
					break;
				case TemplateFieldTypeEnum.Code128:
					gisDefinitionElementModel = ReadBaseCodeModel(field, pageNumber, rank);
					break;
				case TemplateFieldTypeEnum.WholeNumber:
				case TemplateFieldTypeEnum.NumericGnssMeanRms2d:
				case TemplateFieldTypeEnum.GnssMeanRms3d:
					// A Scale above zero selects a decimal element; a zero or missing scale
					// selects a whole-number element. GetTypeFromConnectFieldType applies the same
					// rule, so SystemType stays consistent with the element class.
					if (field.Scale > 0)
					{
						gisDefinitionElementModel = ReadDecimalModel(field, pageNumber, rank);
					}
					else
					{
						gisDefinitionElementModel = ReadNumberModel(field, pageNumber, rank);
					}
					break;
				case TemplateFieldTypeEnum.YesNo:
					gisDefinitionElementModel = ReadYesNoModel(field, pageNumber, rank);
					break;
				case TemplateFieldTypeEnum.Signature:
					gisDefinitionElementModel = ReadSignatureModel(field, pageNumber, rank);
					break;
				case TemplateFieldTypeEnum.Photo:
					gisDefinitionElementModel = ReadPhotoModel(field, pageNumber, rank);
					break;
				case TemplateFieldTypeEnum.Auto:
					gisDefinitionElementModel = ReadAutoFieldModel(field, pageNumber, rank);
					break;
				case TemplateFieldTypeEnum.GnssDeviceModel:
					// Adds no element. Example: Text A, GnssDeviceModel "Rx", Text B gives A on
					// page 1 at rank 1, B on page 2 at rank 2, and pageProperties ";Rx".
					pageProperties = AddPageProperties(field, pageProperties);
					pageNumber++;
					break;
				}
				if (gisDefinitionElementModel != null)
				{
					if (field.Type != TemplateFieldTypeEnum.SurveyEquipment && field.Type != TemplateFieldTypeEnum.GnssDeviceModel)
					{
						rank++;
					}
					// The count before adding, so SourceIndex is the element's 0-based position in
					// the list.
					gisDefinitionElementModel.SourceIndex = gisModel.DefinitionElementModelList.Count;
					gisModel.DefinitionElementModelList.Add(gisDefinitionElementModel);
					// PageProperties is written only when an element is added. A GnssDeviceModel
					// field that follows the last element is therefore not included.
					gisModel.PageProperties = pageProperties;
				}
			}
			// The definition is stored even when it has no field elements.
			m_data.GisDefinitionModelList.Add(gisModel);
			return gisModel.Name;
		}

		private GisDefinitionElementModel ReadBaseCodeModel(TemplateItemField field, in int pageNumber, int rank)
		{
			if (field == null)
			{
				m_diagnostics.CommonDiagnostics("[TemplateMapsWorkerGIS]", "ReadBaseCodeModel: field == null");
				return null;
			}
			GisDefinitionStringElementModel gisDefinitionStringElementModel = ReadGisDefinitionElementModel<GisDefinitionStringElementModel>(field, pageNumber, rank);
			gisDefinitionStringElementModel.DefaultTo = ReadAsString(field.DefaultValue);
			// Without a Length the barcode text is limited to 1000 characters.
			gisDefinitionStringElementModel.MaxLength = (int)((!field.Length.HasValue) ? 1000 : field.Length.Value);
			gisDefinitionStringElementModel.GisType = "barcode";
			return gisDefinitionStringElementModel;
		}

		private string AddPageProperties(TemplateItemField field, string pageProperties)
		{
			string arg = pageProperties;
			// Example: "" with "Rx" gives ";Rx", and a later "Base" gives ";Rx;Base".
			return arg + ";" + field.DisplayName;
		}

		private string GetGeometryType(TemplateGeometrytype fieldType)
		{
			switch (fieldType)
			{
			case TemplateGeometrytype.Point:
				return "symbol";
			case TemplateGeometrytype.Area:
				return "area group";
			case TemplateGeometrytype.Line:
				return "linear group";
			default:
				// Geometry types outside the three listed cases give an empty string.
				return string.Empty;
			}
		}

		public GisDefinitionStringExtListElementModel ReadChoiseTextModel(TemplateItemField field, int pageNumber, int rank)
		{
			if (field == null)
			{
				m_diagnostics.CommonDiagnostics("[TemplateMapsWorkerGIS]", "ReadChoiseTextModel: field == null");
				return null;
			}
			GisDefinitionStringExtListElementModel gisDefinitionStringExtListElementModel = ReadGisDefinitionElementModel<GisDefinitionStringExtListElementModel>(field, pageNumber, rank);
			gisDefinitionStringExtListElementModel.AllowMultiSelect = field.AllowMultiSelect.GetValueOrDefault();
			gisDefinitionStringExtListElementModel.ShowValueAndDescription = ListExtDisplayValueType.Value;
			gisDefinitionStringExtListElementModel.Selection = new Dictionary<string, string>();
			string defaultValue = string.Empty;
			// Each choice text serves as both key and display value. Repeated texts make
			// Dictionary.Add throw ArgumentException.
			foreach (TemplateItemValue value in field.Values)
			{
				gisDefinitionStringExtListElementModel.Selection.Add(value.Text, value.Text);
				// If several values are marked as default, the last one wins.
				if (value.Default)
				{
					defaultValue = value.Text;
				}
			}
			// A missing AllowNonDomainValues counts as false, so the list is then restricted to
			// its choices.
			gisDefinitionStringExtListElementModel.LimitToList = !field.AllowNonDomainValues.GetValueOrDefault();
			if (!string.IsNullOrEmpty(defaultValue))
			{
				gisDefinitionStringExtListElementModel.DefaultTo = defaultValue;
			}
			// A maximum length is only relevant when free entry is allowed; it is 1000 when Length
			// is absent.
			if (!gisDefinitionStringExtListElementModel.LimitToList)
			{
				gisDefinitionStringExtListElementModel.MaxLength = (int)((!field.Length.HasValue) ? 1000 : field.Length.Value);
			}
			return gisDefinitionStringExtListElementModel;
		}

		public GisDefinitionStringElementModel ReadTextModel(TemplateItemField field, int pageNumber, int rank)
		{
			if (field == null)
			{
				m_diagnostics.CommonDiagnostics("[TemplateMapsWorkerGIS]", "ReadTextModel: field == null");
				return null;
			}
			GisDefinitionStringElementModel gisDefinitionStringElementModel = ReadGisDefinitionElementModel<GisDefinitionStringElementModel>(field, pageNumber, rank);
			gisDefinitionStringElementModel.DefaultTo = ReadAsString(field.DefaultValue);
			// Without a Length the text is limited to 1000 characters.
			gisDefinitionStringElementModel.MaxLength = (int)((!field.Length.HasValue) ? 1000 : field.Length.Value);
			return gisDefinitionStringElementModel;
		}

		private string ReadAsString(object value)
		{
			// Null gives an empty string, and any other value goes through Convert.ToString.
			if (value != null)
			{
				return Convert.ToString(value);
			}
			return string.Empty;
		}

		public GisDefinitionDateTimeElementModel ReadDateTimeModel(TemplateItemField field, int pageNumber, int rank)
		{
			if (field == null)
			{
				m_diagnostics.CommonDiagnostics("[TemplateMapsWorkerGIS]", "ReadDateTimeModel: field == null");
				return null;
			}
			GisDefinitionDateTimeElementModel gisDefinitionDateTimeElementModel = ReadGisDefinitionElementModel<GisDefinitionDateTimeElementModel>(field, pageNumber, rank);
			gisDefinitionDateTimeElementModel.DateTimeFormat = "yyyy-MM-dd";
			gisDefinitionDateTimeElementModel.DefaultTo = ReadAsString(field.DefaultValue);
			// A missing UseCurrentDate counts as false.
			gisDefinitionDateTimeElementModel.UseCurrentDate = field.UseCurrentDate.GetValueOrDefault();
			gisDefinitionDateTimeElementModel.RangeFrom = (DateTime?)field.Minimum;
			gisDefinitionDateTimeElementModel.RangeTo = (DateTime?)field.Maximum;
			// This is the only converter that can set AutoIncrement to true, replacing the false
			// from the common builder. It does so only for UpdateDatetime model types.
			gisDefinitionDateTimeElementModel.AutoIncrement = field.ModelType == TemplateFieldModelType.UpdateDatetime;
			return gisDefinitionDateTimeElementModel;
		}

		public GisDefinitionLongElementModel ReadNumberModel(TemplateItemField field, int pageNumber, int rank)
		{
			if (field == null)
			{
				m_diagnostics.CommonDiagnostics("[TemplateMapsWorkerGIS]", "ReadNumberModel: field == null");
				return null;
			}
			GisDefinitionLongElementModel gisDefinitionLongElementModel = ReadGisDefinitionElementModel<GisDefinitionLongElementModel>(field, pageNumber, rank);
			// Convert.ToInt32 turns a null default into 0.
			gisDefinitionLongElementModel.DefaultTo = Convert.ToInt32(field.DefaultValue);
			// A missing NumberType becomes that enum's default value before the cast to int.
			gisDefinitionLongElementModel.NumberType = (int)field.NumberType.GetValueOrDefault();
			return gisDefinitionLongElementModel;
		}

		public GisDefinitionDecimalElementModel ReadDecimalModel(TemplateItemField field, int pageNumber, int rank)
		{
			if (field == null)
			{
				m_diagnostics.CommonDiagnostics("[TemplateMapsWorkerGIS]", "ReadDecimalModel: field == null");
				return null;
			}
			GisDefinitionDecimalElementModel gisDefinitionDecimalElementModel = ReadGisDefinitionElementModel<GisDefinitionDecimalElementModel>(field, pageNumber, rank);
			gisDefinitionDecimalElementModel.NumberType = (int)field.NumberType.GetValueOrDefault();
			gisDefinitionDecimalElementModel.RangeFrom = (double?)field.Minimum;
			gisDefinitionDecimalElementModel.RangeTo = (double?)field.Maximum;
			// DecimalPlaces takes the Scale, which is above zero whenever this method is reached
			// from ReadGisModel.
			gisDefinitionDecimalElementModel.DecimalPlaces = (int)field.Scale.GetValueOrDefault();
			// Uses invariant culture, so a string such as "1.5" parses the same under any locale.
			// A null default becomes 0.
			gisDefinitionDecimalElementModel.DefaultTo = Convert.ToDouble(field.DefaultValue, NumberFormatInfo.InvariantInfo);
			// Units are set only for General, Angle and Length, falling back to "Meters" or
			// "Degree". Other number types leave Units unset.
			switch (field.NumberType.GetValueOrDefault())
			{
			case TemplateNumberType.General:
				gisDefinitionDecimalElementModel.Units = (field.DistanceUnit ?? "Meters");
				break;
			case TemplateNumberType.Angle:
				gisDefinitionDecimalElementModel.Units = (field.AngleUnit ?? "Degree");
				break;
			case TemplateNumberType.Length:
				gisDefinitionDecimalElementModel.Units = (field.DistanceUnit ?? "Meters");
				break;
			}
			return gisDefinitionDecimalElementModel;
		}

		public GisDefinitionStringElementModel ReadYesNoModel(TemplateItemField field, int pageNumber, int rank)
		{
			if (field == null)
			{
				m_diagnostics.CommonDiagnostics("[TemplateMapsWorkerGIS]", "ReadYesNoModel: field == null");
				return null;
			}
			GisDefinitionStringElementModel gisDefinitionStringElementModel = ReadGisDefinitionElementModel<GisDefinitionStringElementModel>(field, pageNumber, rank);
			if (field.DefaultValue != null)
			{
				// Example: a default of true gives "DEFAULT TRUE" and false gives "DEFAULT FALSE".
				// A null default leaves DefaultTo null.
				bool value = Convert.ToBoolean(field.DefaultValue);
				gisDefinitionStringElementModel.DefaultTo = ((!value) ? "DEFAULT FALSE" : "DEFAULT TRUE");
			}
			else
			{
				gisDefinitionStringElementModel.DefaultTo = null;
			}
			return gisDefinitionStringElementModel;
		}

		public GisDefinitionStringElementModel ReadPhotoModel(TemplateItemField field, int pageNumber, int rank)
		{
			if (field == null)
			{
				m_diagnostics.CommonDiagnostics("[TemplateMapsWorkerGIS]", "ReadPhotoModel: field == null");
				return null;
			}
			GisDefinitionStringElementModel gisDefinitionStringElementModel = ReadGisDefinitionElementModel<GisDefinitionStringElementModel>(field, pageNumber, rank);
			gisDefinitionStringElementModel.DefaultTo = ReadAsString(field.DefaultValue);
			gisDefinitionStringElementModel.GisType = "photo";
			// The multiple-images flag is copied directly from the template field.
			gisDefinitionStringElementModel.AllowMultipleImages = field.AllowMultipleImages;
			return gisDefinitionStringElementModel;
		}

		public GisDefinitionStringElementModel ReadSignatureModel(TemplateItemField field, int pageNumber, int rank)
		{
			if (field == null)
			{
				m_diagnostics.CommonDiagnostics("[TemplateMapsWorkerGIS]", "ReadSignatureModel: field == null");
				return null;
			}
			GisDefinitionStringElementModel gisDefinitionStringElementModel = ReadGisDefinitionElementModel<GisDefinitionStringElementModel>(field, pageNumber, rank);
			gisDefinitionStringElementModel.DefaultTo = ReadAsString(field.DefaultValue);
			gisDefinitionStringElementModel.GisType = "sketch";
			return gisDefinitionStringElementModel;
		}

		public GisDefinitionStringElementModel ReadAutoFieldModel(TemplateItemField field, int pageNumber, int rank)
		{
			if (field == null)
			{
				m_diagnostics.CommonDiagnostics("[TemplateMapsWorkerGIS]", "ReadAutoFieldModel: field == null");
				return null;
			}
			GisDefinitionStringElementModel gisDefinitionStringElementModel = ReadGisDefinitionElementModel<GisDefinitionStringElementModel>(field, pageNumber, rank);
			gisDefinitionStringElementModel.DefaultTo = ReadAsString(field.DefaultValue);
			gisDefinitionStringElementModel.GisType = "SolvaRix Generated";
			// A missing IsUtc counts as false, which selects the local-time key names.
			gisDefinitionStringElementModel.AdvancedType = GetAdvancedType(field.ModelType, field.IsUtc.GetValueOrDefault());
			// Auto fields are always read-only, whatever the template field's own ReadOnly says.
			gisDefinitionStringElementModel.ReadOnly = true;
			return gisDefinitionStringElementModel;
		}

		private T ReadGisDefinitionElementModel<T>(TemplateItemField field, int pageNumber, int rank) where T : GisDefinitionElementModel, new()
		{
			if (field == null)
			{
				m_diagnostics.CommonDiagnostics("[TemplateMapsWorkerGIS]", "ReadGisDefinitionElementModel: field == null");
				return default(T);
			}
			// Fills the properties shared by all element kinds. The callers then overwrite
			// GisType, DefaultTo and the other type-specific values. Hidden is true only when
			// IsVisible is explicitly false, and AutoIncrement always starts false.
			T result = new T
			{
				Name = field.Name,
				LabelName = field.DisplayName,
				ReadOnly = field.ReadOnly,
				AutoIncrement = false,
				SystemType = GetTypeFromConnectFieldType(field),
				GisType = string.Empty,
				ExtendedType = string.Empty,
				AdvancedType = string.Empty,
				Hidden = !(field.IsVisible ?? true),
				PageNumber = pageNumber,
				Rank = rank,
				Compulsory = field.Required,
				CollectionMethod = "Manual",
				DefaultToPrevious = field.RepeatField.GetValueOrDefault()
			};
			return result;
		}

		private string GetAdvancedType(TemplateFieldModelType? type, bool isUtcKey)
		{
			// A null model type returns an empty string without any diagnostic.
			if (type.HasValue)
			{
				switch (type.Value)
				{
				// Example: UpdateDatetime with isUtcKey true gives "updateDateTimeUtcKey", and
				// with false gives "updateDateTimeKey".
				case TemplateFieldModelType.UpdateDatetime:
					if (!isUtcKey)
					{
						return "updateDateTimeKey";
					}
					return "updateDateTimeUtcKey";
				case TemplateFieldModelType.DeviceType:
					return "gnss model";
				case TemplateFieldModelType.DeviceId:
					return "gnss serialnumber";
				case TemplateFieldModelType.CorrectionStatus:
					return "gnssQuality";
				case TemplateFieldModelType.Pdop:
					return "gnss pdop";
				case TemplateFieldModelType.Hdop:
					return "gnss hdop";
				case TemplateFieldModelType.EstimatedAccuracy:
					return "gnss mean rms";
				case TemplateFieldModelType.CorrectionSource:
					return "GNSS Correction";
				case TemplateFieldModelType.CollectedBy:
					return "collectedBy";
				case TemplateFieldModelType.EstimatedVerticalPrecision:
					return "gnssMeanRms3d";
				case TemplateFieldModelType.CreationDatetime:
					if (!isUtcKey)
					{
						return "datetime";
					}
					return "dateTimeUtcKey";
				}
				// Reached only for model types without a case above. The result is then an empty
				// AdvancedType.
				m_diagnostics.CommonDiagnostics($"TemplateFieldModelType currently not supported: {type}");
			}
			return string.Empty;
		}

		private Type GetTypeFromConnectFieldType(TemplateItemField value)
		{
			if (value == null)
			{
				m_diagnostics.CommonDiagnostics("[TemplateMapsWorkerGIS]", "GetTypeFromConnectFieldType: value == null");
				return null;
			}
			// Choice, Text, Code128, Photo, Signature, Auto and any other type not listed map to
			// string.
			switch (value.Type)
			{
			case TemplateFieldTypeEnum.DateTime:
				return typeof(DateTime);
			case TemplateFieldTypeEnum.YesNo:
				return typeof(bool);
			case TemplateFieldTypeEnum.WholeNumber:
			case TemplateFieldTypeEnum.NumericGnssMeanRms2d:
			case TemplateFieldTypeEnum.GnssMeanRms3d:
				if (value.Scale > 0)
				{
					return typeof(double);
				}
				return typeof(int);
			default:
				return typeof(string);
			}
		}
	}
}
