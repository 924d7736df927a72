/*
 * Builds groups, layers and styles from an older comma-separated layer file plus a feature file,
 * and writes layer records back in that older format. ReadAllLayerV1 parses each layer line into a
 * LayerModel10 and then replaces GroupModelList, LayerModelList and StyleModelList. Styles come
 * from matching each feature's layer name against the parsed layers. Small helpers parse colors,
 * booleans, doubles and fill styles.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using Brimeto.Solvarix.Storage.Core.Model.Feature;
using Brimeto.Solvarix.Storage.Core.Model.Layer;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.StringExtension;
using Brimeto.Solvarix.Storage.Pdt11.PdnWorker;
using FeatureGroupModel = Brimeto.Solvarix.Storage.Core.Model.Feature.FeatureGroupModel;
using PdnFileWorkerGroup = Brimeto.Solvarix.Storage.Pdt11.PdnWorker.PdnFileWorkerGroup;
using LayerModel = Brimeto.Solvarix.Storage.Core.Model.Layer.LayerModel;
using PdnFileWorkerLayer = Brimeto.Solvarix.Storage.Pdt11.PdnWorker.PdnFileWorkerLayer;
using LayerModel10 = Brimeto.Solvarix.Storage.Core.Model.Layer.LayerModel10;
using SolvarixStringExtension = Brimeto.Solvarix.StringExtension.SolvarixStringExtension;

namespace Brimeto.Solvarix.Storage.Pdt11.TemplateWorker
{
    public partial class TemplateLsgFileWorker
    {
        /// <summary>
        /// Each non-header line is read by position:
        /// NAME,LINECOLOR,%LINESTYLE,PENLENGTH,FROZEN,CONTOUR,TEXTCOLOR,(unused),FONTFLAGS,PENWIDTH×100,THICKNESS,FILLSTYLE,FILLCOLOR,TRANSPARENCY%,FILLBITMAP.
        /// A missing file throws from File.ReadAllLines before any list changes.
        /// </summary>
        public void ReadAllLayerV1(string filePath, string featuresPath)
        {
            var layer10ModelList = new List<LayerModel10>();

            var list = File.ReadAllLines(filePath).ToList();
            foreach (var item in list)
            {
                if (item.ToUpper().StartsWith("HEADER:"))
                {
                    continue;
                }

                var line = item.Split(',').Select(TrimLeadingQuotation).Select(TrimTrailingQuotation).ToList();
                if (line.Count == 0)
                {
                    continue;
                }

                // A blank line splits into one empty field and is skipped.
                if (line.Count == 1 && string.IsNullOrEmpty(line[0]))
                {
                    continue;
                }

                if (line.Count > 2)
                {
                    // If the third field already looks like a color, the name itself contained a
                    // comma and was split in two. The halves are rejoined with a comma and a
                    // space, so "Roads,Main" becomes Roads, Main. Only one such comma is repaired.
                    if (line[2].StartsWith("$"))
                    {
                        line[0] = $"{line[0]}, {line[1]}";
                        line.RemoveAt(1);
                    }
                }

                var layerModel10 = new LayerModel10
                {
                    Name = line[0],
                    TextSpecification = new TextSpecification()
                };

                if (line.Count > 1)
                {
                    // Text that does not start with $ gives Color.Empty rather than Black, which
                    // differs from ReadColorByString.
                    layerModel10.ColorLine = ParseColor(line[1]);
                }

                if (line.Count > 2)
                {
                    // A style without the % prefix is stored as an empty string.
                    layerModel10.LineStyle = ReadLineStyle(line[2]);
                }

                if (line.Count > 3)
                {
                    // 1 is the fallback passed to ConvertToDouble for this field.
                    layerModel10.PenLength = ReadDouble(line[3], 1);
                }

                if (line.Count > 4)
                {
                    layerModel10.Frozen = ReadBool(line[4]);
                }

                if (line.Count > 5)
                {
                    layerModel10.Contour = line[5];
                }

                if (line.Count > 6)
                {
                    layerModel10.ColorText = ParseColor(line[6]);
                }

                if (line.Count > 8)
                {
                    layerModel10.TextSpecification.Bold = HasChar(line[8], "B");
                    layerModel10.TextSpecification.Italic = HasChar(line[8], "I");
                    layerModel10.TextSpecification.Underline = HasChar(line[8], "U");
                }

                if (line.Count > 9)
                {
                    // The file stores width times 100. For example, 25 gives 0.25, and the
                    // fallback 100 gives 1.0. WriteAllLayerModel10 multiplies by 100 again.
                    layerModel10.PenWidth = 1.0 / 100 * ReadDouble(line[9], 100);
                }

                if (line.Count > 10)
                {
                    // 0.001 is the fallback passed to ConvertToDouble.
                    layerModel10.PenThickness = ReadDouble(line[10], 0.001);
                }

                if (line.Count > 11)
                {
                    // Any integer is cast straight to LayerFillStyle, without the Enum.IsDefined
                    // check the lsg reader applies.
                    layerModel10.LayerFillStyle = ReadLayerFillStyle(line[11]);
                }

                if (line.Count > 12)
                {
                    layerModel10.FillColor = ParseColor(line[12]);
                }

                if (line.Count > 13)
                {
                    if (int.TryParse(line[13], out int fillTransparencyPercent))
                    {
                        layerModel10.FillTransparencyPercent = fillTransparencyPercent;
                    }
                }

                if (line.Count > 14)
                {
                    layerModel10.FillBitmapName = line[14];
                }

                layer10ModelList.Add(layerModel10);
            }

            #region Group
            // Groups are generated without reference to the layer file, so any group list read
            // earlier is discarded.
            GroupModelList = new PdnFileWorkerGroup().GenerateGroupModelList();
            #endregion

            #region Layer
            LayerModelList = new PdnFileWorkerLayer().GenerateLayerModelList(layer10ModelList);
            #endregion

            #region Styles
            var fileWorker = new PdnFileWorkerStyle(m_diagnostics);
            // Styles are built from the parsed layers and the feature file through this class's
            // own GenerateStyleModelList.
            StyleModelList = GenerateStyleModelList(layer10ModelList, featuresPath);
            #endregion
        }

        public void WriteAllLayerModel10(string layerFilePath, List<LayerModel10> layer10ModelList)
        {
            var list = new List<string>();
            foreach (var layer10Model in layer10ModelList)
            {
                // The line style is written with a % prefix, which ReadLineStyle removes again.
                // Colors are written as $RRGGBB, which ParseColor reads back.
                var value = $"\"{layer10Model.Name}\" ,{FormatColor(layer10Model.ColorLine)},\"%{layer10Model.LineStyle}\",{layer10Model.PenLength},{layer10Model.Frozen},{layer10Model.Contour},{FormatColor(layer10Model.ColorText)},TRUE,N,{layer10Model.PenWidth * 100}," +
                            $"{layer10Model.PenThickness},{(int)layer10Model.LayerFillStyle},{FormatColor(layer10Model.FillColor)},{layer10Model.FillTransparencyPercent},{layer10Model.FillBitmapName}";
                list.Add(value);
            }
            File.WriteAllLines(layerFilePath, list);
        }

        /// <summary>
        /// 将Layer10Model转换成StyleModel
        /// </summary>
        private List<StyleModel> GenerateStyleModelList(List<LayerModel10> layer10ModelList, string featurePath)
        {
            // If the feature file yields no groups, an empty list is returned without the default
            // styles. Otherwise each feature is matched, case-insensitively and with @ removed, to
            // a parsed layer, then to a layer named default, and is skipped if neither exists.
            var fileWorkerFeature = new TemplateFeatureFileWorker(m_diagnostics, null);
            var featureGroupModelList = fileWorkerFeature.ReadFeatureGroupModelList(featurePath);
            var featureModelList = featureGroupModelList != null
                ? featureGroupModelList.SelectMany(group => group.FeatureModelList).ToList()
                : null;
            var result = new List<StyleModel>();
            if (featureModelList == null)
            {
                return result;
            }

            var list = featureModelList;
            foreach (var item in list)
            {
                var layerName = item.LayerName.Replace("@", "");
                LayerModel10 model = layer10ModelList.FirstOrDefault(x =>
                    string.Equals(x.Name, layerName, StringComparison.InvariantCultureIgnoreCase));
                if (model == null)
                {
                    // default Layer
                    model = layer10ModelList.FirstOrDefault(x =>
                        string.Equals(x.Name, "default", StringComparison.InvariantCultureIgnoreCase));
                    if (model == null)
                    {
                        continue;
                    }
                }

                switch (item.EscodeFeature)
                {
                    case EscodeFeature.Point:
                        switch (item.EscodeType)
                        {
                            // Point nodes use the feature's symbol as PointStyle and fixed 1
                            // values for width, height and rotation. Symbol features below put
                            // their symbol in SymbolName and use the feature's own size and
                            // rotation.
                            case EscodeType.PointNode:
                                result.Add(new StylePointModel()
                                {
                                    Name = $"P_{item.Name}",
                                    PointColor = model.ColorLine,
                                    PointStyle = string.IsNullOrEmpty(item.SymbolName) ? "default" : item.SymbolName,
                                    SymbolColor = model.ColorLine,
                                    SymbolName = "default",
                                    SymbolWidth = 1,
                                    SymbolHeight = 1,
                                    SymbolRotation = 1
                                });
                                break;
                            case EscodeType.NodeText:
                                // The JSON round trip gives each text style its own
                                // TextSpecification copy, so styles from the same layer never
                                // share one instance.
                                var textSpecification = JsonConvert.DeserializeObject<TextSpecification>(JsonConvert.SerializeObject(model.TextSpecification));
                                result.Add(new StyleTextModel() { Name = $"T_{item.Name}", TextColor = model.ColorText, TextSpecification = textSpecification });
                                break;
                            case EscodeType.TerrainSymbol:
                            case EscodeType.VegetationSymbol:
                                result.Add(new StylePointModel()
                                {
                                    Name = $"P_{item.Name}",
                                    PointColor = model.ColorLine,
                                    PointStyle = "default",
                                    SymbolColor = model.ColorLine,
                                    SymbolName = string.IsNullOrEmpty(item.SymbolName) ? "default" : item.SymbolName,
                                    SymbolWidth = item.Width,
                                    SymbolHeight = item.Height,
                                    SymbolRotation = item.RotationOrRadius
                                });
                                break;
                        }
                        break;
                    case EscodeFeature.Line:
                        result.Add(new StylePolyLineModel()
                        {
                            Name = $"L_{item.Name}",
                            LineStyle = model.LineStyle,
                            PenLength = model.PenLength,
                            PenWidth = model.PenWidth,
                            PenThickness = model.PenThickness,
                            LineColor = model.ColorLine
                        });
                        break;
                    // An area produces two styles: an L_ polyline for its outline and an A_ area
                    // for its fill.
                    case EscodeFeature.Area:
                        result.Add(new StylePolyLineModel()
                        {
                            Name = $"L_{item.Name}",
                            LineColor = model.ColorLine,
                            LineStyle = model.LineStyle,
                            PenLength = model.PenLength,
                            PenWidth = model.PenWidth,
                            PenThickness = model.PenThickness
                        });
                        result.Add(new StyleAreaModel()
                        {
                            Name = $"A_{item.Name}",
                            FillColor = model.FillColor,
                            LayerFillStyle = model.LayerFillStyle,
                            FillBitmapLeafName = Path.GetFileName(model.FillBitmapName),
                            FillTransparency = model.FillTransparencyPercent
                        });
                        break;
                }
            }

            // Reached only when features were read. Defaults are added when none of them produced
            // a style, for example when no layer matched.
            if (result.Count < 1)
            {
                result.AddRange(GenerateDefaultStyles());
            }

            return result;
        }

        private static string FormatColor(Color color)
        {
            // Color.Empty becomes an empty field, which ParseColor reads back as Empty. WriteColor
            // would write $000000 instead.
            return color.IsEmpty ? string.Empty : $"${color.R:X2}{color.G:X2}{color.B:X2}";
        }

        private string AddQuotation(string value)
        {
            // Wraps the value in quotes without escaping. A null value gives a pair of empty
            // quotes.
            return $"\"{value}\"";
        }

        /// <summary>
        /// 读取填充样式
        /// </summary>
        private LayerFillStyle ReadLayerFillStyle(string value)
        {
            // An integer outside the defined LayerFillStyle values is cast unchanged. Only
            // non-integer text falls back to Transparent.
            if (int.TryParse(value, out var layerFillStyle))
            {
                return (LayerFillStyle)layerFillStyle;
            }

            return LayerFillStyle.Transparent;
        }

        private bool HasChar(string src, string dest)
        {
            // Case-insensitive substring test. For example, HasChar("bi", "B") and HasChar("bi",
            // "I") are both true.
            var lowerDest = dest.ToLower();
            if (src.ToLower().Contains(lowerDest))
            {
                return true;
            }

            return false;
        }

        private bool ReadBool(string value)
        {
            // bool.TryParse accepts only true or false in any case, with surrounding whitespace
            // allowed. Text such as T or 1 gives false.
            if (bool.TryParse(value, out bool result))
            {
                return result;
            }

            return false;
        }

        private double ReadDouble(string value, double defaultValue = 0)
        {
            return SolvarixStringExtension.ConvertToDouble(value, defaultValue);
        }

        /// <summary>
        /// 读取线样式
        /// </summary>
        private string ReadLineStyle(string value)
        {
            // %Dash gives Dash. Text without the leading % gives an empty string.
            if (value.StartsWith("%"))
            {
                return value.Substring(1);
            }

            return string.Empty;
        }

        /// <summary>
        /// 将表示一个RGB颜色的字符串$RRGGBB转换成对应的颜色
        /// </summary>
        /// <param name="hex"></param>
        /// <returns></returns>
        private Color ParseColor(string hex)
        {
            // For example, $00FF00 gives (0,255,0). Non-hex digits give Color.Empty, but a $ value
            // shorter than seven characters makes Substring throw ArgumentOutOfRangeException.
            if (!hex.StartsWith("$"))
            {
                return Color.Empty;
            }

            if (int.TryParse(hex.Substring(1, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var red) &&
                int.TryParse(hex.Substring(3, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                    out var green) &&
                int.TryParse(hex.Substring(5, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var blue))
            {
                return Color.FromArgb(red, green, blue);
            }

            return Color.Empty;
        }
    }
}
