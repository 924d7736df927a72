using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.StringExtension;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Model.Feature;
using Brimeto.Solvarix.Storage.Core.Model.Styles;

namespace Brimeto.Solvarix.Storage.Pdt11.TemplateWorker
{

  public class TemplateFeatureFileWorker
	{

		#region Fields

		private readonly TemplateDataContainer _templateDataContainer;

		private readonly IDiagnostics.IDiagnostics _diagnostics;

		#endregion

		#region Constructor

		public TemplateFeatureFileWorker(IDiagnostics.IDiagnostics diagnostics, TemplateDataContainer templateDataContainer)
		{
			_templateDataContainer = templateDataContainer;
			_diagnostics = diagnostics;
		}

		#endregion

		#region Public

		/// <summary>
		/// Reads and parses the text of the feature file.
		/// Supports the feature file versions 1.0, 2.0 and 3.0.
		/// </summary>
		/// <param name="featureFilePath">The full path to the feature file.</param>
		/// <returns>The list of feature group models.</returns>
		public List<FeatureGroupModel> ReadFeatureGroupModelList(string featureFilePath)
		{
			List<string> fileText = File.ReadAllLines(featureFilePath).ToList();

			List<FeatureGroupModel> result = new List<FeatureGroupModel>();

			foreach (string textLine in fileText)
			{
				// Lines starting with "*" are comments and are skipped before the group check.
				if (textLine.StartsWith("*"))
				{
					continue;
				}
				
				if (textLine.StartsWith("$"))
				{
					result.Add(this.FeatureGroupGenerator(textLine));
					continue;
				}

				// Feature lines that appear before the first "$" group line have no group to join
				// and are dropped.
				FeatureGroupModel currentModel = result.Any() ? result.Last() : null;

				if (currentModel == null)
				{
					continue;
				}

				// Lines too short for their version come back as null and are skipped; the
				// diagnostics call records them.
				FeatureModel currentFeatureModel = this.FeatureModelGenerator(textLine);

				if (currentFeatureModel != null)
				{
					currentModel.FeatureModelList.Add(currentFeatureModel);
				}
			}

			return result;
		}

		/// <summary>
		/// Generates list of strings presenting the feature group models as text of the feature file.
		/// </summary>
		/// <param name="featureFilePath">The path for generated file (will be deleted if exists).</param>
		/// <param name="featureGroupModelList">The list of models to write to the new feature file.</param>
		/// <param name="model10">Flag to generate feature file version 1.0 if needed.</param>
		public void WriteFeatureGroupModelList(string featureFilePath, List<FeatureGroupModel> featureGroupModelList, bool model10 = false)
		{
			List<string> result = new List<string>();

			foreach (FeatureGroupModel featureGroupModel in featureGroupModelList)
			{
				// Each group is written as its "$" line followed by its feature lines;
				// ReadFeatureGroupModelList depends on this order to attach features to the group
				// above.
				result.AddRange(this.GenerateFeatureGroupString(featureGroupModel, model10));
			}

			// An existing file is removed first, so the output never keeps stale lines from it.
			if (File.Exists(featureFilePath))
			{
				File.Delete(featureFilePath);
			}
			
			File.WriteAllLines(featureFilePath, result);
		}

		#endregion

		#region Private

		/// <summary>
		/// Generates the feature group model by the text of the feature group line presented in the feature file.
		/// </summary>
		/// <param name="featureGroupString">The line of feature file containing group model.</param>
		/// <returns>The feature group model.</returns>
		private FeatureGroupModel FeatureGroupGenerator(string featureGroupString)
		{
			// "$EscodePen - General" => "EscodePen - General"
			return new FeatureGroupModel
			{
				Name = featureGroupString.Substring(1),
				FeatureModelList = new List<FeatureModel>()
			};
		}

		/// <summary>
		/// Converts feature group model into list of strings presenting the text lines in the feature file.
		/// </summary>
		/// <param name="featureGroup">The feature group model to convert into feature file text.</param>
		/// <param name="generateModel10">Flag to generate the text of the feature file version 1.0.</param>
		/// <returns>The list of strings ready to save into new feature file.</returns>
		private List<string> GenerateFeatureGroupString(FeatureGroupModel featureGroup, bool generateModel10)
		{
			List<string> result = new List<string>
			{
				"$" + featureGroup.Name
			};

			foreach (FeatureModel featureModel in featureGroup.FeatureModelList)
			{
				string featureModelString = this.FeatureModelString(featureModel, generateModel10);
				// Only empty lines are dropped; FeatureModelStringV1 and FeatureModelStringV3
				// always return text, so every feature is written.
				if (!string.IsNullOrEmpty(featureModelString))
				{
					result.Add(featureModelString);
				}
			}

			return result;
		}

		/// <summary>
		/// Generates the feature model from the text line of the feature file supporting the versions 1.0, 2.0 and 3.0.
		/// </summary>
		/// <param name="textLine">The string containing feature model data in feature file syntax.</param>
		/// <returns>The feature model.</returns>
		private FeatureModel FeatureModelGenerator(string textLine)
		{
			// [3],"EscodePen.PIPES.GRVMH","GasSewerStorm.H.PIPES.GRVMH","gs_pipes","line_1_2mm","","p""GasSewerStormH",17,"@@t_grvmh",1,1,"0",1,"GRVMH"

			string[] escodeDetails = textLine.Split(',');

			// Fields are split on every comma, so a quoted value that itself contains a comma is
			// cut into two fields and every later index shifts by one. Only the opening quote and
			// text before it, and the closing quote and text after it, are trimmed; inner quotes
			// stay in the value.
			List<string> parsedPenDetails = escodeDetails.Select(rawString =>
			{
				if (rawString.StartsWith("\""))
				{
					rawString = rawString.Remove(0, rawString.IndexOf("\"", StringComparison.InvariantCulture) + 1);
				}

				if (rawString.EndsWith("\""))
				{
					rawString = rawString.Remove(rawString.LastIndexOf("\"", StringComparison.InvariantCulture));
				}

				return rawString;
			}).ToList();
			
			if (string.Equals(parsedPenDetails[0], "[3]"))
			{
				return this.ReadFeatureModelV3(parsedPenDetails);
			}
			
			if (string.Equals(parsedPenDetails[0], "[2]"))
			{
				return this.ReadFeatureModelV2(parsedPenDetails);
			}

			return this.ReadFeatureModelV1(parsedPenDetails);
		}

		/// <summary>
		/// Converts the feature model into the text line of the feature file.
		/// </summary>
		/// <param name="featureModel">The feature model to generate the text of the feature model.</param>
		/// <param name="isFeatureModelV1">Flag containing information to generate the text of the old version file or not (supports only "1.0" version).</param>
		/// <returns>The text of the feature model.</returns>
		private string FeatureModelString(FeatureModel featureModel, bool isFeatureModelV1)
		{
			return isFeatureModelV1 ? this.FeatureModelStringV1(featureModel) : this.FeatureModelStringV3(featureModel);
		}

		/// <summary>
		/// Reads the feature model from the text line of feature file parsed. Supports feature file version 1.0.
		/// </summary>
		/// <param name="requiredText">The list of strings being the parsed text line of feature file.</param>
		/// <returns>The feature model.</returns>
		private FeatureModel ReadFeatureModelV1(List<string> requiredText)
		{
			// Version 1 lines have no tag: name, layer, GIS name, feature and type sit at indexes
			// 0 to 4, with optional type-specific fields after them.
			if (requiredText.Count < 5)
			{
				this._diagnostics.CommonDiagnostics("ReadFeatureModelV2", string.Format("not enough values to generate the feature: {0}", requiredText.Count), DiagnosticsLevel.None);

				return null;
			}

			FeatureModel featureModel = new FeatureModel
			{
				Name = requiredText[0]
			};

			if (featureModel.Name.StartsWith("%"))
			{
				featureModel.IsFavorite = true;
				featureModel.Name = featureModel.Name.Substring(1);
			}

			// Version 1 names layer and styles only indirectly, so they are derived with a "@@"
			// prefix and lower-cased, e.g. a Text feature "GRVMH" gets style "@@t_grvmh".
			featureModel.LayerName = "@@" + requiredText[1].ToLowerInvariant();

			featureModel.EscodeType = this.StringToEscodeType(requiredText[4]);
			
			EscodeType escodeType = featureModel.EscodeType;

			switch (escodeType)
			{
				case EscodeType.Point:
				case EscodeType.Symbol1:
				case EscodeType.Symbol2:
					featureModel.StyleName = "@@p_" + featureModel.Name.ToLowerInvariant();
					break;
				case EscodeType.Text:
					featureModel.StyleName = "@@t_" + featureModel.Name.ToLowerInvariant();
					break;
				default:
					featureModel.StyleName = "@@l_" + featureModel.Name.ToLowerInvariant();
					break;
			}

			featureModel.GisName = requiredText[2];
			if (int.TryParse(requiredText[3], out int enumValue))
			{
				if (Enum.IsDefined(typeof(EscodeFeature), enumValue))
				{
					featureModel.EscodeFeature = (EscodeFeature)enumValue;
				}
			}

			// The area style is derived only for Area features; other features keep whatever
			// default AreaStyleName the model has.
			if (featureModel.EscodeFeature == EscodeFeature.Area)
			{
				featureModel.AreaStyleName = "@@a_" + featureModel.Name.ToLowerInvariant();
			}

			escodeType = featureModel.EscodeType;
			switch (escodeType)
			{
				case EscodeType.Point:
					if (requiredText.Count > 5)
					{
						featureModel.SymbolName = requiredText[5];
					}

					if (requiredText.Count > 6)
					{
						featureModel.DefaultPointCode = requiredText[6];
					}

					break;
				case EscodeType.Symbol1:
					if (requiredText.Count > 5)
					{
						featureModel.SymbolName = requiredText[5];
					}

					if (requiredText.Count > 6)
					{
						featureModel.Height = this.RequiredConvertionWithDoubleValue(requiredText[6], 1);
					}

					if (requiredText.Count > 7)
					{
						featureModel.Width = this.RequiredConvertionWithDoubleValue(requiredText[7], 1);
					}

					if (requiredText.Count > 8)
					{
						featureModel.RotationOrRadius = this.RequiredConvertionWithDoubleValue(requiredText[8], 0);
					}

					if (requiredText.Count > 9)
					{
						featureModel.DefaultPointCode = requiredText[9];
					}

					break;
				case EscodeType.Symbol2:
					if (requiredText.Count > 5)
					{
						featureModel.SymbolName = requiredText[5];
					}

					// Symbol2 carries no sizes in the file, so fixed unit size and zero rotation
					// are used.
					featureModel.Height = 1.0;
					featureModel.RotationOrRadius = 0.0;
					featureModel.Width = 1.0;
					if (requiredText.Count > 6)
					{
						featureModel.DefaultPointCode = requiredText[6];
					}

					break;
				case EscodeType.Text:
					if (requiredText.Count > 5)
					{
						featureModel.Width = this.RequiredConvertionWithDoubleValue(requiredText[5], 1);
					}

					if (requiredText.Count > 6)
					{
						featureModel.RotationOrRadius = this.RequiredConvertionWithDoubleValue(requiredText[6], 0);
					}

					break;
				case EscodeType.PolyLine:
				case EscodeType.Curve:
				case EscodeType.Arc:
				case EscodeType.Circle2:
				case EscodeType.Circle3:
				case EscodeType.Rectangle3:
					if (requiredText.Count > 5)
					{
						featureModel.DefaultPointCode = requiredText[5];
					}

					break;
				case EscodeType.Circle1:
					if (requiredText.Count > 5)
					{
						featureModel.RotationOrRadius = this.RequiredConvertionWithDoubleValue(requiredText[5], 0);
					}

					if (requiredText.Count > 6)
					{
						featureModel.DefaultPointCode = requiredText[6];
					}

					break;
				case EscodeType.Rectangle2:
					if (requiredText.Count > 5)
					{
						featureModel.Height = this.RequiredConvertionWithDoubleValue(requiredText[5], 0);
					}

					if (requiredText.Count > 6)
					{
						featureModel.DefaultPointCode = requiredText[6];
					}

					break;
			}

			return featureModel;
		}

		/// <summary>
		/// Reads the feature model from the text line of feature file parsed. Supports feature file version 2.0.
		/// </summary>
		/// <param name="requiredText">The list of strings being the parsed text line of feature file.</param>
		/// <returns>The feature model.</returns>
		private FeatureModel ReadFeatureModelV2(List<string> requiredText)
		{
			// Version 2 lines hold the tag plus six fields; anything after index 6 is ignored, so
			// a version 2 line has no symbol, sizes or point code.
			if (requiredText.Count < 7)
			{
				this._diagnostics.CommonDiagnostics("ReadFeatureModelV2", string.Format("not enough values to generate the feature: {0}", requiredText.Count), DiagnosticsLevel.None);

				return null;
			}

			FeatureModel featureModel = new FeatureModel
			{
				Name = requiredText[1]
			};

			if (featureModel.Name.StartsWith("%"))
			{
				featureModel.IsFavorite = true;
				featureModel.Name = featureModel.Name.Substring(1);
			}

			featureModel.LayerName = requiredText[2];
			featureModel.StyleName = requiredText[3];
			featureModel.GisName = requiredText[4];

			if (int.TryParse(requiredText[5], out int enumValue))
			{
				if (Enum.IsDefined(typeof(EscodeFeature), enumValue))
				{
					featureModel.EscodeFeature = (EscodeFeature)enumValue;
				}
			}

			featureModel.EscodeType = this.StringToEscodeType(requiredText[6]);

			// Version 2 lines carry no separate fixed or initial variant, so every Text and
			// Symbol1 feature is treated as post-adjusted; on rewrite they become TEXTFIXED and
			// SYMBOL1INITIAL.
			featureModel.PostAdjust = featureModel.EscodeType == EscodeType.Text || featureModel.EscodeType == EscodeType.Symbol1;

			return featureModel;
		}

		/// <summary>
		/// Reads the feature model from the text line of feature file parsed. Supports feature file version 3.0.
		/// </summary>
		/// <param name="requiredText">The list of strings being the parsed text line of feature file.</param>
		/// <returns>The feature model.</returns>
		private FeatureModel ReadFeatureModelV3(List<string> requiredText)
		{
			// Nine values is the shortest version 3 line: tag, name, layer, style, area style, GIS
			// name, feature, type and one type-specific or point-code field.
			if (requiredText.Count < 9)
			{
				this._diagnostics.CommonDiagnostics("ReadFeatureModelV3", string.Format("not enough values to generate the feature: {0}", requiredText.Count), DiagnosticsLevel.None);

				return null;
			}

			FeatureModel featureModel = new FeatureModel
			{
				Name = requiredText[1]
			};

			if (featureModel.Name.StartsWith("%"))
			{
				featureModel.IsFavorite = true;
				featureModel.Name = featureModel.Name.Substring(1);
			}

			featureModel.LayerName = requiredText[2];
			featureModel.StyleName = requiredText[3];
			featureModel.AreaStyleName = requiredText[4];
			featureModel.GisName = requiredText[5];

			if (int.TryParse(requiredText[6], out int enumValue))
			{
				if (Enum.IsDefined(typeof(EscodeFeature), enumValue))
				{
					featureModel.EscodeFeature = (EscodeFeature)enumValue;
				}
			}

			featureModel.EscodeType = this.StringToEscodeType(requiredText[7]);

			// PostAdjust is taken from the raw type text, because StringToEscodeType folds
			// TEXTFIXED into Text and SYMBOL1INITIAL into Symbol1 and loses the distinction.
			// GetEscodeTypeText writes it back from this flag.
			featureModel.PostAdjust = this.IsEqualTextField(requiredText[7]);

			EscodeType escodeType = featureModel.EscodeType;

			switch (escodeType)
			{
				case EscodeType.Symbol1:
				{
					featureModel.SymbolName = requiredText[8];
					// Must run after SymbolName is set: a non-empty symbol from the file skips the
					// style lookup.
					this.FeatureModelSetDefaultStyleImage(featureModel);
					
					if (requiredText.Count > 9)
					{
						featureModel.Height = this.RequiredConvertionWithDoubleValue(requiredText[9]);
					}

					if (requiredText.Count > 10)
					{
						featureModel.Width = this.RequiredConvertionWithDoubleValue(requiredText[10]);
					}

					if (requiredText.Count > 11)
					{
						featureModel.RotationOrRadius = this.RequiredConvertionWithDoubleValue(requiredText[11]);
					}

					break;
				}

				case EscodeType.Symbol2:
					// Symbol2 and Point store no symbol in version 3 lines, so the name is cleared
					// and then filled from the style default.
					featureModel.SymbolName = string.Empty;
					featureModel.Height = 1.0;
					this.FeatureModelSetDefaultStyleImage(featureModel);

					featureModel.Width = 1.0;
					featureModel.RotationOrRadius = 0.0;
					break;

				case EscodeType.Circle1:
					// Circle1 and Rect2 carry one numeric value at index 8; the point code follows
					// at 9.
					featureModel.RotationOrRadius = this.RequiredConvertionWithDoubleValue(requiredText[8], 0);
					break;

				case EscodeType.Point:
					featureModel.SymbolName = string.Empty;
					this.FeatureModelSetDefaultStyleImage(featureModel);
					break;

				case EscodeType.Rectangle2:
					featureModel.Height = this.RequiredConvertionWithDoubleValue(requiredText[8], 0);
					break;

				case EscodeType.Text:
					// Width and rotation are written at 8 and 9 before the point code; a line with
					// only one of them (10 values) cannot tell which, so both stay unset.
					if (requiredText.Count == 11)
					{
						featureModel.Width = this.RequiredConvertionWithDoubleValue(requiredText[8], 1);
						featureModel.RotationOrRadius = this.RequiredConvertionWithDoubleValue(requiredText[9], 0);
					}

					break;
			}

			featureModel.DefaultPointCode = this.GetDefaultPointCodeV3(requiredText);
			
			return featureModel;
		}

		/// <summary>
		/// Updates the default style image for the feature model required.
		/// </summary>
		/// <param name="enlargedModel">The model containing style and symbol names to build style data container.</param>
		private void FeatureModelSetDefaultStyleImage(FeatureModel enlargedModel)
		{
			// Without a template container no style defaults can be filled in, and the symbol name
			// stays as read.
			if (_templateDataContainer == null)
			{
				return;
			}

			// A symbol already read from the file takes precedence over the style default.
			if (!string.IsNullOrEmpty(enlargedModel.SymbolName))
			{
				return;
			}

			// Style names are stored with a "@@" prefix, while the template container is looked up
			// without it, e.g. "@@t_grvmh" is looked up as "t_grvmh".
			string styleName = enlargedModel.StyleName.Replace("@@", "");

			StylePointModel styleModel = this._templateDataContainer.GetStyleModel(styleName) as StylePointModel;

			if (styleModel == null)
			{
				return;
			}

			// Point features take the style's point style; Symbol1 and Symbol2 take its symbol
			// name.
			string symbolName = enlargedModel.EscodeType != EscodeType.Point ? styleModel.SymbolName : styleModel.PointStyle;

			if (string.IsNullOrEmpty(symbolName))
			{
				return;
			}
			
			enlargedModel.SymbolName = symbolName;
		}

		/// <summary>
		/// Converts feature model into text line of the feature file syntax.
		/// </summary>
		/// <param name="featureModel">The model to convert into text line of the feature file.</param>
		/// <returns>The text line of feature file syntax.</returns>
		private string FeatureModelStringV1(FeatureModel featureModel)
		{
			string result;

			string featureName = featureModel.Name;

			if (featureModel.IsFavorite)
			{
				featureName = "%" + featureName;
			}

			result = "\"" + featureName + "\"," + "\"" + featureModel.LayerName + "\"," + "\"" + featureModel.GisName + "\"," + $"{(int)featureModel.EscodeFeature}," + this.GetEscodeTypeText(featureModel) + ",";

			EscodeType featureModelEscodeType = featureModel.EscodeType;

			switch (featureModelEscodeType)
			{
				case EscodeType.Point:
				case EscodeType.Symbol2:
					// Only version 1 writes the Point and Symbol2 symbol name; version 3 relies on
					// the style default when the file is read back.
					result = result + "\"" + featureModel.SymbolName + "\",";
					break;
				case EscodeType.Symbol1:
					result = result + this.GetTextStyleData(featureModel) + ",";
					break;
				case EscodeType.Circle1:
					// Numbers are written with '.' in their shortest exact form, while Symbol1
					// sizes use two decimals through ConvertToString("F2").
					result += featureModel.RotationOrRadius.ConvertToString(string.Empty) + ",";
					break;
				case EscodeType.Text:
					// Negative width or rotation is left out of the line; with only one of them
					// written, a version 3 reader sees 10 values and finds no point code.
					if (featureModel.Width >= 0)
					{
						result += featureModel.Width.ConvertToString(string.Empty) + ",";
					}

					if (featureModel.RotationOrRadius >= 0)
					{
						result += featureModel.RotationOrRadius.ConvertToString(string.Empty) + ",";
					}

					break;
				case EscodeType.Rectangle2:
					result += featureModel.Height.ConvertToString(string.Empty) + ",";
					break;
			}

			result = result + "\"" + featureModel.DefaultPointCode + "\"";
			return result;
		}

		/// <summary>
		/// Converts feature model into text line of the feature file syntax.
		/// </summary>
		/// <param name="featureModel">The model to convert into text line of the feature file.</param>
		/// <returns>The text line of feature file syntax.</returns>
		private string FeatureModelStringV3(FeatureModel featureModel)
		{
			string result;

			string featureName = featureModel.Name;

			if (featureModel.IsFavorite)
			{
				featureName = "%" + featureName;
			}

			// Field order must match ReadFeatureModelV3 indexes: tag, name, layer, style, area
			// style, GIS name, feature number, type, then type fields and the point code last.
			result = "[3]," + "\"" + featureName + "\"," + "\"" + featureModel.LayerName + "\"," + "\"" + featureModel.StyleName + "\"," + $"\"{featureModel.AreaStyleName}\",\"{featureModel.GisName}\",{(int)featureModel.EscodeFeature}," + this.GetEscodeTypeText(featureModel) + ",";

			EscodeType featureModelEscodeType = featureModel.EscodeType;

			switch (featureModelEscodeType)
			{
				case EscodeType.Symbol1:
					result = result + $"{this.GetTextStyleData(featureModel)}" + ",";
					break;
				case EscodeType.Circle1:
					result += featureModel.RotationOrRadius.ConvertToString(string.Empty) + ",";
					break;
				case EscodeType.Text:
					if (featureModel.Width >= 0)
					{
						result += featureModel.Width.ConvertToString(string.Empty) + ",";
					}

					if (featureModel.RotationOrRadius >= 0)
					{
						result += featureModel.RotationOrRadius.ConvertToString(string.Empty) + ",";
					}

					break;
				case EscodeType.Rectangle2:
				{
					result += featureModel.Height.ConvertToString(string.Empty) + ",";
					break;
				}
			}
			
			result = result + "\"" + featureModel.DefaultPointCode + "\"";
			
			return result;
		}

		/// <summary>
		/// Converts string feature model escode type into ESCODE_TYPE_E.
		/// </summary>
		/// <param name="escodeTypeText">The string containing the feature model escode type.</param>
		/// <returns>The ESCODE_TYPE_E enum value.</returns>
		private EscodeType StringToEscodeType(string escodeTypeText)
		{
			// Matching ignores case; unknown text gives EscodeType.None, which GetEscodeTypeText
			// writes back as an empty type field.
			string escodeTypeTextUppercase = escodeTypeText.ToUpper();

			switch (escodeTypeTextUppercase)
			{
				case "TEXT" :
					return EscodeType.Text;
				case "TEXTFIXED" :
					return EscodeType.Text;
				case "SYMBOL1" :
					return EscodeType.Symbol1;
				case "SYMBOL2" :
					return EscodeType.Symbol2;
				case "SYMBOL1INITIAL" :
					return EscodeType.Symbol1;
				case "CIRCLE1" :
					return EscodeType.Circle1;
				case "CIRCLE2" :
					return EscodeType.Circle2;
				case "CIRCLE3" :
					return EscodeType.Circle3;
				case "ARC" :
					return EscodeType.Arc;
				case "PERMSTN" :
					return EscodeType.Permstn;
				case "LINE" :
					return EscodeType.Line;
				case "POLYGON" :
					return EscodeType.PolyLine;
				case "POINT" :
					return EscodeType.Point;
				case "CURVE" :
					return EscodeType.Curve;
				case "RECT2" :
					return EscodeType.Rectangle2;
				case "RECT3" :
					return EscodeType.Rectangle3;
			}

			return EscodeType.None;
		}

		/// <summary>
		/// Checks the the feature model ESCODE_TYPE is text type or not.
		/// </summary>
		/// <param name="escodeTypeText">The string containing the feature model ESCODE_TYPE_E.</param>
		/// <returns>true if model is text model or false.</returns>
		private bool IsEqualTextField(string escodeTypeText)
		{
			string escodeTypeTextUppercase = escodeTypeText.ToUpper();
			if (string.Equals(escodeTypeTextUppercase, "TEXTFIXED"))
			{
				return true;
			}

			if (string.Equals(escodeTypeTextUppercase, "SYMBOL1INITIAL"))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Converts ESCODE_TYPE_E of the feature model to be written in the feature file.
		/// </summary>
		/// <param name="featureModel">The feature model to get the escode type from.</param>
		/// <returns>The converted text of the escode type.</returns>
		private string GetEscodeTypeText(FeatureModel featureModel)
		{
			EscodeType escodeType = featureModel.EscodeType;
			switch (escodeType)
			{
				case EscodeType.PolyLine:
					return "POLYGON";
				case EscodeType.Point:
					return "POINT";
				case EscodeType.Curve:
					return "CURVE";
				case EscodeType.Text:
					return featureModel.PostAdjust ? "TEXTFIXED" : "TEXT";
				case EscodeType.Symbol1:
					return featureModel.PostAdjust ? "SYMBOL1INITIAL" : "SYMBOL1";
				case EscodeType.Symbol2:
					return "SYMBOL2";
				case EscodeType.Circle1:
					return "CIRCLE1";
				case EscodeType.Circle2:
					return "CIRCLE2";
				case EscodeType.Circle3:
					return "CIRCLE3";
				case EscodeType.Arc:
					return "ARC";
				case EscodeType.Line:
					return "LINE";
				case EscodeType.Permstn:
					return "PERMSTN";
				case EscodeType.Rectangle2:
					return "RECT2";
				case EscodeType.Rectangle3:
					return "RECT3";
				default:
					// None and other unmapped types are written as an empty field, which reads
					// back as None.
					return "";
			}
		}

		/// <summary>
		/// Parses the string into double value of settings.
		/// </summary>
		/// <param name="valueText">The value to parse.</param>
		/// <param name="DefaultValue">The value to be used if string is empty.</param>
		/// <returns>The double value parsed.</returns>
		private double RequiredConvertionWithDoubleValue(string valueText, double DefaultValue = 1)
		{
			return valueText.ConvertToDouble(DefaultValue);
		}

		/// <summary>
		/// Gets the default point code from the parsed list of string text.
		/// </summary>
		/// <param name="stringValueOfBox">The list of strings containing parsed text of feature models.</param>
		/// <returns>The default point code value.</returns>
		private string GetDefaultPointCodeV3(List<string> stringValueOfBox)
		{
			// The type is parsed again from field 7 rather than taken from the model, so this
			// method stays correct if the model's type is later changed by the caller.
			EscodeType escodeType = this.StringToEscodeType(stringValueOfBox[7]);

			int index;

			switch (escodeType)
			{
				case EscodeType.Circle1:
				case EscodeType.Rectangle2:
					index = 9;
					break;
				case EscodeType.Text:
					// A version 3 text line carries either no size fields (9 values, code at index
					// 8) or both width and rotation (11 values, code at index 10). Any other count
					// yields index -1, so the default point code comes back empty.
					if (stringValueOfBox.Count == 11)
					{
						index = 10;
					}
					else if (stringValueOfBox.Count == 9)
					{
						index = 8;
					}
					else
					{
						index = -1;
					}

					break;
				case EscodeType.Symbol1:
					// Symbol1 lines hold symbol, height, width and rotation at indexes 8 to 11, so
					// the code follows at 12; a shorter line gives an empty code through
					// GetTextDataByIndex.
					index = 12;
					break;
				default:
					index = 8;
					break;
			}

			return this.GetTextDataByIndex(stringValueOfBox, index);
		}

		/// <summary>
		/// Parses the text into FeatureModel style image properties.
		/// </summary>
		/// <param name="feature">The feature model to put information into its properties.</param>
		/// <returns>The text line containing information to be added into feature file text.</returns>
		private string GetTextStyleData(FeatureModel feature)
		{
			return "\"" + feature.SymbolName + "\"," + feature.Height.ConvertToString("F2") + "," + feature.Width.ConvertToString("F2") + "," + feature.RotationOrRadius.ConvertToString("F2");
		}

		/// <summary>
		/// Gets the text value for the specified index in the list of strings.
		/// </summary>
		/// <param name="stringValueOfBox">The list of strings storing feature model data.</param>
		/// <param name="index">The index in the list of strings.</param>
		/// <returns>The string text value of model property or empty string if the value not exists.</returns>
		private string GetTextDataByIndex(List<string> stringValueOfBox, int index)
		{
		  // Index 0 is refused as well as -1; field 0 is always the "[3]" tag, never a point code.
		  if ((index > 0) && (index < stringValueOfBox.Count))
			{
			  return stringValueOfBox[index];
			}

			return string.Empty;
		}

		#endregion

		/// <summary>
		/// Any readable version is rewritten as version 3, because the default model10 is false.
		/// Source and destination may be the same path, since the source is read completely before
		/// the destination is deleted.
		/// </summary>
		public void UpgradeToFeatureV3(string sourcePath, string destinationPath)
		{
			List<FeatureGroupModel> featureGroupModelList = this.ReadFeatureGroupModelList(sourcePath);
			this.WriteFeatureGroupModelList(destinationPath, featureGroupModelList);
		}
				
	}
}
