/*
 * Reads and writes a comma-separated template file that mixes point-symbol, line-pattern, group,
 * layer and style records, and keeps each kind in its own public list. ReadAll clears the five
 * lists, splits every line on commas and strips the quotes around each field. It then sends the
 * line to a Read* parser chosen by its prefix, and finally adds default point and line styles if
 * those lists are still empty. WriteAll turns the lists back into lines in a fixed order: point
 * symbols, line patterns, groups, layers, styles. UpgradeToLsgTemplate instead fills the lists
 * from separate older layer, point and line text files, then writes them with WriteAll.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using IDiagnostics = Brimeto.Solvarix.IDiagnostics.IDiagnostics;
using LayerFillStyle = Brimeto.Solvarix.Storage.Core.Types.LayerFillStyle;
using PatternElement = Brimeto.Solvarix.Storage.Core.Types.PatternElement;
using PointStyleDrawType = Brimeto.Solvarix.Storage.Core.Types.PointStyleDrawType;
using StringAlignment = Brimeto.Solvarix.Storage.Core.Types.StringAlignment;
using LayerModel = Brimeto.Solvarix.Storage.Core.Model.Layer.LayerModel;
using LayerModel10 = Brimeto.Solvarix.Storage.Core.Model.Layer.LayerModel10;
using GroupModel = Brimeto.Solvarix.Storage.Core.Model.Group.GroupModel;
using FeatureGroupModel = Brimeto.Solvarix.Storage.Core.Model.Feature.FeatureGroupModel;
using FeatureModel = Brimeto.Solvarix.Storage.Core.Model.Feature.FeatureModel;
using StyleLineDrawActionModel = Brimeto.Solvarix.Storage.Core.Model.Styles.StyleLineDrawActionModel;
using StyleLineDrawModel = Brimeto.Solvarix.Storage.Core.Model.Styles.StyleLineDrawModel;
using StylePointDrawElementModel = Brimeto.Solvarix.Storage.Core.Model.Styles.StylePointDrawElementModel;
using StylePointDrawModel = Brimeto.Solvarix.Storage.Core.Model.Styles.StylePointDrawModel;
using StylePointDrawPointModel = Brimeto.Solvarix.Storage.Core.Model.Styles.StylePointDrawPointModel;
using StylePolygonModel = Brimeto.Solvarix.Storage.Core.Model.Styles.StylePolygonModel;
using StylePolyLineModel = Brimeto.Solvarix.Storage.Core.Model.Styles.StylePolyLineModel;
using StylePointModel = Brimeto.Solvarix.Storage.Core.Model.Styles.StylePointModel;
using StyleTextModel = Brimeto.Solvarix.Storage.Core.Model.Styles.StyleTextModel;
using StyleAreaModel = Brimeto.Solvarix.Storage.Core.Model.Styles.StyleAreaModel;
using StyleModel = Brimeto.Solvarix.Storage.Core.Model.Styles.StyleModel;
using TextSpecification = Brimeto.Solvarix.Storage.Core.Model.Styles.TextSpecification;
using SolvarixStringExtension = Brimeto.Solvarix.StringExtension.SolvarixStringExtension;

namespace Brimeto.Solvarix.Storage.Pdt11.TemplateWorker
{
    /// <summary>
    /// Templates lsg文件转换类
    /// </summary>
    public partial class TemplateLsgFileWorker
    {
        /// <summary>
        /// Only passed on to the PdnFileWorkerStyle and TemplateFeatureFileWorker instances this
        /// class creates; nothing here reports through it directly.
        /// </summary>
        private readonly IDiagnostics.IDiagnostics m_diagnostics;
        /// <summary>
        /// The five lists are the worker's shared state: ReadAll and the V1 readers fill them, and
        /// WriteAll emits them. The setters and CreateDefaultPointAndLineStyles replace the list
        /// instance, so a reference a caller took earlier keeps pointing to the old list.
        /// </summary>
        private List<StylePointDrawModel> _stylePointDrawModelList = new List<StylePointDrawModel>();
        private List<StyleLineDrawModel> _styleLineDrawModelList = new List<StyleLineDrawModel>();
        private List<GroupModel> _groupModelList = new List<GroupModel>();
        private List<LayerModel> _layerModelList = new List<LayerModel>();
        private List<StyleModel> _styleModelList = new List<StyleModel>();

        public List<StylePointDrawModel> StylePointDrawModelList
        {
            get { return _stylePointDrawModelList; }
            set { _stylePointDrawModelList = value; }
        }

        public List<StyleLineDrawModel> StyleLineDrawModelList
        {
            get { return _styleLineDrawModelList; }
            set { _styleLineDrawModelList = value; }
        }

        public List<GroupModel> GroupModelList
        {
            get { return _groupModelList; }
            set { _groupModelList = value; }
        }

        public List<LayerModel> LayerModelList
        {
            get { return _layerModelList; }
            set { _layerModelList = value; }
        }

        public List<StyleModel> StyleModelList
        {
            get { return _styleModelList; }
            set { _styleModelList = value; }
        }

        public TemplateLsgFileWorker(IDiagnostics.IDiagnostics diagnostics)
        {
            m_diagnostics = diagnostics;
        }

        /// <summary>
        /// 读取Templates lsg文件
        /// </summary>
        public void ReadAll(string lsgFilePath)
        {
            // All lines are read before the lists are cleared, so if the file cannot be read the
            // exception leaves the previous contents in place.
            var contentList = File.ReadAllLines(lsgFilePath).ToList();
            StylePointDrawModelList.Clear();
            StyleLineDrawModelList.Clear();
            GroupModelList.Clear();
            LayerModelList.Clear();
            StyleModelList.Clear();
            foreach (var item in contentList)
            {
                // Fields are split on every comma and lose one leading and one trailing quote
                // each. For example, GROUP,"G1","Roads",T becomes GROUP, G1, Roads, T. A comma
                // inside a quoted value still splits that value into two fields.
                var line = item.Split(',').Select(TrimLeadingQuotation).Select(TrimTrailingQuotation).ToList();
                // Records are dispatched on their first three characters, upper-cased. A line
                // shorter than three characters, including an empty line, is padded and matches
                // no prefix. Lines with any other prefix are skipped.
                switch (item.ToUpper().PadRight(3).Substring(0, 3))
                {
                    // The prefix includes the comma, so a line such as PSX,... is not a point
                    // symbol. The three-letter prefixes below match whole keywords such as GROUP
                    // or LAYER, and each parser checks the full first token itself.
                    case "PS,":
                        StylePointDrawModelList.Add(ReadStylePointDrawModel(line));
                        break;
                    case "LS,":
                        StyleLineDrawModelList.Add(ReadStyleLineDrawModel(line));
                        break;
                    // Any line starting with GRO reaches ReadGroupModel. If its first token is not
                    // exactly GROUP, a GroupModel with unset fields is still added.
                    case "GRO":
                        GroupModelList.Add(ReadGroupModel(line));
                        break;
                    case "LAY":
                        LayerModelList.Add(ReadLayerModel(line));
                        break;
                    // ReadStyleModel returns null for an unknown STYLE_ kind, and that null is
                    // added. WriteStyleModel maps null to null, so WriteAll drops it again.
                    case "STY":
                        StyleModelList.Add(ReadStyleModel(line));
                        break;
                }
            }

            // Runs after every line is parsed, so after ReadAll the point and line lists hold at
            // least the built-in default entry.
            CreateDefaultPointAndLineStyles();
        }

        /// <summary>
        /// Public so callers that fill the lists another way can apply the same defaults. Each list
        /// is replaced only when it is empty, so existing entries are never mixed with the
        /// defaults.
        /// </summary>
        public void CreateDefaultPointAndLineStyles()
        {
            //还原默认符号样式
            if (StylePointDrawModelList.Count == 0)
            {
                StylePointDrawModelList = ReadDefaultStylePointDrawModel();
            }

            //还原默认线样式
            if (StyleLineDrawModelList.Count == 0)
            {
                StyleLineDrawModelList = ReadDefaultStyleLineDrawModel();
            }
        }

        /// <summary>
        /// 写入Templates lsg文件
        /// </summary>
        public void WriteAll(string lsgPath)
        {
            // The output order is fixed: point symbols, line patterns, groups, layers, styles. It
            // does not follow the order in which records appeared in a file that was read.
            var contentList = new List<string>();
            foreach (var item in StylePointDrawModelList)
            {
                var line = WriteStylePointDrawModel(item);
                // Writers return null or empty to drop a record, for example the group named
                // default or a null style entry.
                if (!string.IsNullOrEmpty(line))
                {
                    contentList.Add(line);
                }
            }

            foreach (var item in StyleLineDrawModelList)
            {
                var line = WriteStyleLineDrawModel(item);
                if (!string.IsNullOrEmpty(line))
                {
                    contentList.Add(line);
                }
            }

            foreach (var item in GroupModelList)
            {
                var line = WriteGroupModel(item);
                if (!string.IsNullOrEmpty(line))
                {
                    contentList.Add(line);
                }
            }

            foreach (var item in LayerModelList)
            {
                var line = WriteLayerModel(item);
                if (!string.IsNullOrEmpty(line))
                {
                    contentList.Add(line);
                }
            }

            foreach (var item in StyleModelList)
            {
                var line = WriteStyleModel(item);
                if (!string.IsNullOrEmpty(line))
                {
                    contentList.Add(line);
                }
            }

            if (File.Exists(lsgPath))
            {
                //存在则先删除
                File.Delete(lsgPath);
            }
            // File.WriteAllLines writes with its default UTF-8 encoding, one record per line.
            File.WriteAllLines(lsgPath, contentList);
        }

        /// <summary>
        /// 去掉字段开头的引号
        /// </summary>
        private static string TrimLeadingQuotation(string value)
        {
            // A value that starts with a quote has IndexOf equal to 0, so exactly one character is
            // removed. For example, "abc becomes abc, and ""x becomes "x.
            if (!value.StartsWith("\""))
            {
                return value;
            }

            return value.Remove(0, value.IndexOf("\"", StringComparison.InvariantCulture) + 1);
        }

        /// <summary>
        /// 去掉字段结尾的引号
        /// </summary>
        private static string TrimTrailingQuotation(string value)
        {
            if (!value.EndsWith("\""))
            {
                return value;
            }

            // A value that ends with a quote has LastIndexOf at its last position, so only that
            // character is cut. A lone quote is emptied by the leading trim first and then passes
            // through unchanged here.
            return value.Remove(value.LastIndexOf("\"", StringComparison.InvariantCulture));
        }

        #region StyleLineDrawModel
        /// <summary>
        /// 读取画线样式
        /// </summary>
        private StyleLineDrawModel ReadStyleLineDrawModel(List<string> list)
        {
            // Expects the layout LS,NAME,COUNT,(CMD,X,Y)×COUNT. The name comes from index 1 and
            // the count from index 2. A line with fewer than three fields makes the list indexing
            // throw ArgumentOutOfRangeException.
            var result = new StyleLineDrawModel();

            // PATTERN_NAME
            result.Name = list[1];

            // For example, LS,"Dash",2,M,0,0,D,10,0 gives the pattern Dash with Move(0,0) and
            // Draw(10,0).
            result.StyleLineDrawActionModelList = ReadStyleLineDrawActionModelList(list);

            return result;
        }

        /// <summary>
        /// 写入画线样式
        /// </summary>
        private string WriteStyleLineDrawModel(StyleLineDrawModel model)
        {
            var valueList = new List<string>();

            // LS,
            valueList.Add("LS");

            // PATTERN_NAME
            valueList.Add(AddQuotation(model.Name));

            valueList.AddRange(WriteStyleLineDrawActionModelList(model.StyleLineDrawActionModelList));

            return string.Join(",", valueList);
        }
        #endregion StyleLineDrawModel

        #region StyleLineDrawActionModel
        /// <summary>
        /// 读取画线命令列表
        /// </summary>
        private List<StyleLineDrawActionModel> ReadStyleLineDrawActionModelList(List<string> line)
        {
            // A non-integer count yields an empty action list rather than an error. Otherwise each
            // action consumes exactly three fields, starting at index 3, and a count larger than
            // the remaining fields throws when the index runs past the end.
            var result = new List<StyleLineDrawActionModel>();

            // PATTERN_COUNT
            if (!int.TryParse(line[2], out var patternCount))
            {
                return result;
            }

            int index = 3;

            // PATTERN_DEFINITIONS
            for (int i = 0; i < patternCount; i++)
            {
                // MOVE/DRAW
                var patternElement = ReadPatternElement(line[index++]);

                // X
                if (!int.TryParse(line[index++], out var x))
                {
                    x = 0;
                }

                // Y
                if (!int.TryParse(line[index++], out var y))
                {
                    y = 0;
                }

                // An unknown command letter is dropped, but its X and Y fields have already been
                // consumed, so the following triples stay aligned. The written count then shrinks
                // on the next save.
                if (patternElement != PatternElement.None)
                {
                    result.Add(new StyleLineDrawActionModel
                    {
                        X = x,
                        Y = y,
                        PatternElement = patternElement
                    });
                }
            }

            return result;
        }

        /// <summary>
        /// 写入画线命令列表
        /// </summary>
        private List<string> WriteStyleLineDrawActionModelList(List<StyleLineDrawActionModel> list)
        {
            // The count written is list.Count, and every element writes three fields. A None
            // element writes an empty command, which ReadPatternElement maps back to None, so that
            // element is dropped when the file is read again.
            var result = new List<string>();

            // PATTERN_COUNT
            result.Add(list.Count.ToString());

            foreach (var item in list)
            {
                // MOVE/DRAW
                result.Add(WritePatternElement(item.PatternElement));

                // X = LAST_X 
                result.Add(item.X.ToString(CultureInfo.InvariantCulture));

                // Y = LAST_Y
                result.Add(item.Y.ToString(CultureInfo.InvariantCulture));
            }

            return result;
        }
        #endregion StyleLineDrawActionModel

        #region PatternElement
        /// <summary>
        /// 读取画线命令
        /// </summary>
        private PatternElement ReadPatternElement(string value)
        {
            // ToUpper makes the single-letter codes case-insensitive, so m and M both give Move.
            // Any other text, including an empty field, gives None.
            var command = value.ToUpper();
            switch (command)
            {
                case "M":
                    // MOVE
                    return PatternElement.Move;
                case "D":
                    // DRAW
                    return PatternElement.Draw;
                case "R":
                    // SOLIDRECT
                    return PatternElement.SolidRect;
                default:
                    // NONE
                    return PatternElement.None;
            }
        }

        /// <summary>
        /// 写入画线命令
        /// </summary>
        private string WritePatternElement(PatternElement value)
        {
            // Inverse of ReadPatternElement: None and any other value write an empty field.
            switch (value)
            {
                case PatternElement.Move:
                    // MOVE
                    return "M";
                case PatternElement.Draw:
                    // DRAW
                    return "D";
                case PatternElement.SolidRect:
                    // SOLIDRECT
                    return "R";
                default:
                    // NONE
                    return "";
            }
        }
        #endregion PatternElement

        #region StylePointDrawModel
        /// <summary>
        /// 读取符号样式
        /// </summary>
        private StylePointDrawModel ReadStylePointDrawModel(List<string> list)
        {
            // Expects PS,NAME,COUNT followed by COUNT element definitions whose field counts
            // depend on each element's keyword. The name and count come from indexes 1 and 2 as in
            // the line-pattern reader.
            var result = new StylePointDrawModel();

            // PS_NAME
            result.Name = list[1];

            result.PointStyleDrawElementModelList = ReadStylePointDrawElementModelList(list);

            return result;
        }

        /// <summary>
        /// 写入符号样式
        /// </summary>
        private string WriteStylePointDrawModel(StylePointDrawModel model)
        {
            var valueList = new List<string>();

            // PS,
            valueList.Add("PS");

            // PS_NAME
            valueList.Add(AddQuotation(model.Name));

            valueList.AddRange(WriteStylePointDrawElementModelList(model.PointStyleDrawElementModelList));

            return string.Join(",", valueList);
        }
        #endregion StylePointDrawModel

        #region StylePointDrawElementModel
        /// <summary>
        /// 读取符号元素列表
        /// </summary>
        private List<StylePointDrawElementModel> ReadStylePointDrawElementModelList(List<string> line)
        {
            // Walks the fields with one running index. Each element starts with a shape keyword.
            // BM takes one name field, TX takes text, height and alignment, and every other
            // keyword takes NUM_POINTS followed by that many X,Y pairs. For example,
            // PS,"Cross",2,P,2,-1,0,1,0,P,2,0,-1,0,1 gives two two-point polylines.
            var result = new List<StylePointDrawElementModel>();

            // POINT_COUNT
            if (!int.TryParse(line[2], out var pointCount))
            {
                return result;
            }

            int index = 3;

            // POINT_DEFINITIONS
            for (int i = 0; i < pointCount; i++)
            {
                var model = new StylePointDrawElementModel
                {
                    // SHAPE_KEYWORD
                    PointStyleDrawType = ReadPointStyleType(line[index++]),
                    StylePointDrawPointModelList = new List<StylePointDrawPointModel>()
                };

                // The keyword decides how many of the following fields belong to this element, so
                // the running index stays aligned only if each branch consumes exactly what the
                // writer emitted.
                switch (model.PointStyleDrawType)
                {
                    case PointStyleDrawType.Bitmap:
                        // BITMAP_SYMBOL_NAME
                        model.BitmapSource = line[index++];
                        break;
                    case PointStyleDrawType.Text:
                        // TEXT_STRING
                        model.Text = line[index++];

                        // CHARACTER_HEIGHT
                        if (!double.TryParse(line[index++], NumberStyles.Any,
                            CultureInfo.InvariantCulture, out var height))
                        {
                            // An unparseable character height falls back to 5.0, and an
                            // unparseable alignment to 0.
                            height = 5.0;
                        }
                        model.Height = height;

                        // ALIGNMENT
                        if (!int.TryParse(line[index++], out var alignment))
                        {
                            alignment = 0;
                        }
                        model.Alignment = alignment;
                        break;
                    // Covers P, FP, E and FE as well as None. An unknown keyword is therefore read
                    // as a point-list element of type None and still added.
                    default:
                        // NUM_POINTS
                        if (!int.TryParse(line[index++], out var numPoints))
                        {
                            // This continue applies to the enclosing for loop, so an element with
                            // a non-integer point count is not added. At that point only its
                            // keyword and count fields have been consumed.
                            continue;
                        }

                        for (int j = 0; j < numPoints; j++)
                        {
                            // X1_POINT
                            if (!int.TryParse(line[index++], out var x1Point))
                            {
                                x1Point = 0;
                            }

                            // Y1_POINT
                            if (!int.TryParse(line[index++], out var y1Point))
                            {
                                y1Point = 0;
                            }

                            model.StylePointDrawPointModelList.Add(new StylePointDrawPointModel
                            {
                                X = x1Point,
                                Y = y1Point
                            });
                        }
                        break;
                }

                result.Add(model);
            }

            return result;
        }

        /// <summary>
        /// 写入符号元素列表
        /// </summary>
        private List<string> WriteStylePointDrawElementModelList(List<StylePointDrawElementModel> list)
        {
            // Mirrors the reader field for field. Bitmap names and text are quoted, and the
            // character height is formatted with the invariant culture so the reader's invariant
            // parse accepts it.
            var result = new List<string>();

            // POINT_COUNT
            result.Add(list.Count.ToString());

            foreach (var item in list)
            {
                // SHAPE_KEYWORD
                result.Add(WritePointStyleType(item.PointStyleDrawType));
                
                switch (item.PointStyleDrawType)
                {
                    case PointStyleDrawType.Bitmap:
                        // BITMAP_SYMBOL_NAME
                        result.Add(AddQuotation(item.BitmapSource));
                        break;
                    case PointStyleDrawType.Text:
                        // TEXT_STRING
                        result.Add(AddQuotation(item.Text));

                        // CHARACTER_HEIGHT
                        result.Add(item.Height.ToString(CultureInfo.InvariantCulture));

                        // ALIGNMENT
                        result.Add(item.Alignment.ToString());
                        break;
                    default:
                        // NUM_POINTS
                        result.Add(item.StylePointDrawPointModelList.Count.ToString());

                        foreach (var point in item.StylePointDrawPointModelList)
                        {
                            // X1_POINT
                            result.Add(point.X.ToString());

                            // Y1_POINT
                            result.Add(point.Y.ToString());
                        }
                        break;
                }
            }

            return result;
        }
        #endregion StylePointDrawElementModel

        #region PointStyleType
        /// <summary>
        /// 读取符号样式类型
        /// </summary>
        private PointStyleDrawType ReadPointStyleType(string value)
        {
            // Unlike ReadPatternElement, this match is case-sensitive: p or fp give None. None is
            // written back as an empty keyword.
            switch (value)
            {
                case "P":
                    return PointStyleDrawType.Poly;
                case "FP":
                    return PointStyleDrawType.FilledPoly;
                case "E":
                    return PointStyleDrawType.Ellipse;
                case "FE":
                    return PointStyleDrawType.FilledEllipse;
                case "BM":
                    return PointStyleDrawType.Bitmap;
                case "TX":
                    return PointStyleDrawType.Text;
                default:
                    return PointStyleDrawType.None;
            }
        }

        /// <summary>
        /// 写入符号样式类型
        /// </summary>
        private string WritePointStyleType(PointStyleDrawType value)
        {
            // Inverse of ReadPointStyleType, so the six known kinds round-trip. None is written as
            // an empty keyword.
            switch (value)
            {
                case PointStyleDrawType.Poly:
                    return "P";
                case PointStyleDrawType.FilledPoly:
                    return "FP";
                case PointStyleDrawType.Ellipse:
                    return "E";
                case PointStyleDrawType.FilledEllipse:
                    return "FE";
                case PointStyleDrawType.Bitmap:
                    return "BM";
                case PointStyleDrawType.Text:
                    return "TX";
                default:
                    return string.Empty;
            }
        }
        #endregion PointStyleType

        #region GroupModel
        /// <summary>
        /// 读取分组模型
        /// </summary>
        private GroupModel ReadGroupModel(List<string> value)
        {
            // ExternalId and Name are set only when at least three fields exist. Visible becomes
            // true only if a fourth field starts with T or t, for example TRUE or t. Otherwise
            // each keeps its default.
            var result = new GroupModel();
            // The token is upper-cased and then compared ordinally, so group, Group and GROUP all
            // match.
            if (value.Any() && string.Equals(value[0].ToUpper(), "GROUP"))
            {
                if (value.Count > 2)
                {
                    result.ExternalId = value[1];
                    result.Name = value[2];
                }

                if (value.Count > 3 &&
                    value[3].StartsWith("T", StringComparison.InvariantCultureIgnoreCase))
                {
                    result.Visible = true;
                }
            }

            return result;
        }

        /// <summary>
        /// 写入分组模型
        /// </summary>
        private string WriteGroupModel(GroupModel value)
        {
            // The comparison is case-sensitive, so only a group named exactly default is dropped
            // from the file. Default or DEFAULT is still written.
            if (string.Equals(value.Name, "default"))
            {
                return null;
            }

            string visibility = "F";
            if (value.Visible)
            {
                visibility = "T";
            }

            // Values are wrapped in quotes with no escaping. The reader removes one quote from
            // each side of each field.
            return $"GROUP,\"{value.ExternalId}\",\"{value.Name}\",{visibility}";
        }
        #endregion GroupModel

        #region LayerModel
        /// <summary>
        /// 读取图层模型
        /// </summary>
        private LayerModel ReadLayerModel(List<string> value)
        {
            // Expects LAYER,ID,NAME,VISIBLE,VSCALE,PRIORITY,LOCKED,GROUPID,GROUPNAME,COLOR. For
            // example, LAYER,"L1","Roads",T,1,5,F,"G1","Main",$FF0000 gives a visible, unlocked
            // layer with priority 5 and a red color.
            var result = new LayerModel();

            if (value.Any() && string.Equals(value[0].ToUpper(), "LAYER"))
            {
                if (value.Count > 2)
                {
                    result.ExternalId = value[1];
                    result.Name = value[2];
                }

                if (value.Count > 3)
                {
                    if (value[3].ToUpper().StartsWith("T"))
                    {
                        result.Visibility = true;
                    }
                }

                if (value.Count > 4)
                {
                    if (int.TryParse(value[4], out int verticalScale))
                    {
                        result.VerticalScale = verticalScale;
                    }
                }

                // A missing or non-integer priority becomes -1, while a bad vertical scale leaves
                // the property at its default.
                if (value.Count > 5 && int.TryParse(value[5], out int priority))
                {
                    result.Priority = priority;
                }
                else
                {
                    result.Priority = -1;
                }

                if (value.Count > 6)
                {
                    if (value[6].ToUpper().StartsWith("T"))
                    {
                        result.Locked = true;
                    }
                }

                // Group id and name are read only together, so a line ending after the group id
                // keeps neither.
                if (value.Count > 8)
                {
                    result.GroupId = value[7];
                    result.GroupName = value[8];
                }

                if (value.Count > 9)
                {
                    result.LayerColor = ReadColorByString(value[9]);
                }
            }

            return result;
        }

        /// <summary>
        /// 写入图层模型
        /// </summary>
        private string WriteLayerModel(LayerModel value)
        {
            string visibility = "F";
            string locked = "F";

            if (value.Visibility)
            {
                visibility = "T";
            }

            if (value.Locked)
            {
                locked = "T";
            }

            // Writes the fields in the same order ReadLayerModel reads them. Booleans become T or
            // F, and the color is written through WriteColor.
            return $"LAYER,\"{value.ExternalId}\",\"{value.Name}\",{visibility},{value.VerticalScale},{value.Priority},{locked},\"{value.GroupId}\",\"{value.GroupName}\",{WriteColor(value.LayerColor)}";
        }

        /// <summary>
        /// 将表示一个RGB颜色的字符串$RRGGBB转换成对应的颜色
        /// </summary>
        /// <param name="hex"></param>
        /// <returns></returns>
        private static Color ReadColorByString(string hex)
        {
            // Only the first seven characters are used. For example, $FF8000 gives (255,128,0).
            // Text without a leading $, or shorter than seven characters, gives Black. A $
            // followed by non-hex digits makes Convert.ToInt32 throw FormatException.
            if (hex.Length < 7)
            {
                return Color.Black;
            }

            if (hex[0] == '$')
            {
                var r = hex.Substring(1, 2);
                var g = hex.Substring(3, 2);
                var b = hex.Substring(5, 2);

                return Color.FromArgb(Convert.ToInt32(r, 16), Convert.ToInt32(g, 16), Convert.ToInt32(b, 16));
            }

            return Color.Black;
        }

        /// <summary>
        /// Writes a color as $RRGGBB, the form ReadColorByString reads; alpha is not kept.
        /// </summary>
        private static string WriteColor(Color color)
        {
            // Color.FromArgb(255,128,0) is written as $FF8000. Color.Empty has zero components and
            // is written as $000000, which reads back as Black.
            return $"${color.R:X2}{color.G:X2}{color.B:X2}";
        }
        #endregion LayerModel

        #region StyleModel
        /// <summary>
        /// 读取非线、面、点、文字样式
        /// </summary>
        private StyleModel ReadStyleModel(List<string> value)
        {
            // The kind is picked by the full first token, upper-cased. Any other STYLE_ kind, or a
            // STY line without the STYLE_ prefix, returns null.
            if (value.Any() && value[0].ToUpper().StartsWith("STYLE_"))
            {
                switch (value[0].ToUpper())
                {
                    case "STYLE_P":
                        return ReadStylePointModel(value);
                    case "STYLE_T":
                        return ReadStyleTextModel(value);
                    case "STYLE_L":
                        return ReadStylePolyLineModel(value);
                    case "STYLE_G":
                        return ReadStylePolygonModel(value);
                    case "STYLE_A":
                        return ReadStyleAreaModel(value);
                }
            }

            return null;
        }

        /// <summary>
        /// 写入非线、面、点、文字样式
        /// </summary>
        private string WriteStyleModel(StyleModel value)
        {
            // Dispatches on the runtime type. A null entry, or any other StyleModel subtype,
            // returns null, and WriteAll skips it.
            switch (value)
            {
                case StylePointModel m:
                    return WriteStylePointModel(m);
                case StyleTextModel m:
                    return WriteStyleTextModel(m);
                case StylePolyLineModel m:
                    return WriteStylePolyLineModel(m);
                case StylePolygonModel m:
                    return WriteStylePolygonModel(m);
                case StyleAreaModel m:
                    return WriteStyleAreaModel(m);
                default:
                    return null;
            }
        }
        #endregion StyleModel

        #region StylePointModel
        /// <summary>
        /// 读取点样式
        /// </summary>
        private StylePointModel ReadStylePointModel(List<string> value)
        {
            // ReadCommonStyleProperties returns the instance it was given, so this cast always
            // matches. Expected layout:
            // STYLE_P,ID,NAME,POINTCOLOR,POINTSTYLE,SYMBOLCOLOR,SYMBOLNAME,WIDTH,HEIGHT,ROTATION.
            // A number that fails ConvertToDouble leaves that property at its default.
            var result = (StylePointModel)ReadCommonStyleProperties(value, new StylePointModel());
            if (value.Count > 3)
            {
                result.PointColor = ReadColorByString(value[3]);
            }
            if (value.Count > 4)
            {
                result.PointStyle = value[4];
            }
            if (value.Count > 5)
            {
                result.SymbolColor = ReadColorByString(value[5]);
            }
            if (value.Count > 6)
            {
                result.SymbolName = value[6];
            }
            if (value.Count > 7)
            {
                if (SolvarixStringExtension.ConvertToDouble(value[7], out var symbolWidth))
                {
                    result.SymbolWidth = symbolWidth;
                }
            }
            if (value.Count > 8)
            {
                if (SolvarixStringExtension.ConvertToDouble(value[8], out var symbolHeight))
                {
                    result.SymbolHeight = symbolHeight;
                }
            }
            if (value.Count > 9)
            {
                if (SolvarixStringExtension.ConvertToDouble(value[9], out var symbolRotation))
                {
                    result.SymbolRotation = symbolRotation;
                }
            }

            return result;
        }

        /// <summary>
        /// 写入点样式
        /// </summary>
        private string WriteStylePointModel(StylePointModel value)
        {
            // Writes fields in the order ReadStylePointModel reads them. PointStyle and SymbolName
            // are quoted.
            return "STYLE_P,\"" + value.ExternalId + "\",\"" + value.Name + "\"," + WriteColor(value.PointColor) + ",\"" + value.PointStyle + "\","
                   + WriteColor(value.SymbolColor) + ",\"" + value.SymbolName + "\"," + SolvarixStringExtension.ConvertToString(value.SymbolWidth, string.Empty) + ","
                   + SolvarixStringExtension.ConvertToString(value.SymbolHeight, string.Empty) + "," + SolvarixStringExtension.ConvertToString(value.SymbolRotation, string.Empty);
        }
        #endregion StylePointModel

        #region StyleTextModel
        /// <summary>
        /// 读取文字样式
        /// </summary>
        private StyleTextModel ReadStyleTextModel(List<string> value)
        {
            // Expected layout:
            // STYLE_T,ID,NAME,COLOR,FONT,HEIGHT,LINEALIGN,ALIGN,BOLD,ITALIC,UNDERLINE. The
            // TextSpecification is created even for a short line, so it is never left null by this
            // reader.
            var result = (StyleTextModel)ReadCommonStyleProperties(value, new StyleTextModel());
            if (value.Count > 3)
            {
                result.TextColor = ReadColorByString(value[3]);
            }
            result.TextSpecification = new TextSpecification();
            if (value.Count > 4)
            {
                result.TextSpecification.FontName = value[4];
            }
            if (value.Count > 5)
            {
                if (SolvarixStringExtension.ConvertToDouble(value[5], out var height))
                {
                    result.TextSpecification.Height = height;
                }
            }
            if (value.Count > 6)
            {
                if (int.TryParse(value[6], out int lineAlignment))
                {
                    // An integer that is not a defined StringAlignment gives Center for line
                    // alignment and None for alignment. A non-integer field leaves the default.
                    if (Enum.IsDefined(typeof(StringAlignment), lineAlignment))
                    {
                        result.TextSpecification.LineAlignment = (StringAlignment)Enum.ToObject(typeof(StringAlignment), lineAlignment);
                    }
                    else
                    {
                        result.TextSpecification.LineAlignment = StringAlignment.Center;
                    }
                }
            }
            if (value.Count > 7)
            {
                if (int.TryParse(value[7], out int alignment))
                {
                    if (Enum.IsDefined(typeof(StringAlignment), alignment))
                    {
                        result.TextSpecification.Alignment = (StringAlignment)Enum.ToObject(typeof(StringAlignment), alignment);
                    }
                    else
                    {
                        result.TextSpecification.Alignment = StringAlignment.None;
                    }
                }
            }
            if (value.Count > 8)
            {
                if (value[8].ToUpper().StartsWith("T"))
                {
                    result.TextSpecification.Bold = true;
                }
            }
            if (value.Count > 9)
            {
                if (value[9].ToUpper().StartsWith("T"))
                {
                    result.TextSpecification.Italic = true;
                }
            }
            if (value.Count > 10)
            {
                if (value[10].ToUpper().StartsWith("T"))
                {
                    result.TextSpecification.Underline = true;
                }
            }

            return result;
        }

        /// <summary>
        /// 写入文字样式
        /// </summary>
        private string WriteStyleTextModel(StyleTextModel value)
        {
            string bold = "F";
            if (value.TextSpecification.Bold)
            {
                bold = "T";
            }

            string italic = "F";
            if (value.TextSpecification.Italic)
            {
                italic = "T";
            }

            string underline = "F";
            if (value.TextSpecification.Underline)
            {
                underline = "T";
            }

            // Unlike the other text fields, the font name is written without quotes. The
            // alignments are written as integers, so they read back through the Enum.IsDefined
            // checks above. The height uses the F3 format.
            return "STYLE_T,\"" + value.ExternalId + "\",\"" + value.Name + "\"," + WriteColor(value.TextColor) + ","
                   + value.TextSpecification.FontName + "," + $"{SolvarixStringExtension.ConvertToString(value.TextSpecification.Height, "F3")},{(int)value.TextSpecification.LineAlignment},{(int)value.TextSpecification.Alignment},{bold},{italic},{underline}";
        }
        #endregion StyleTextModel

        #region StylePolyLineModel
        /// <summary>
        /// 读取线样式
        /// </summary>
        private StylePolyLineModel ReadStylePolyLineModel(List<string> value)
        {
            // Expected layout: STYLE_L,ID,NAME,COLOR,LINESTYLE,PENLENGTH,PENWIDTH,PENTHICKNESS.
            // Numbers that fail ConvertToDouble leave the defaults.
            var result = (StylePolyLineModel)ReadCommonStyleProperties(value, new StylePolyLineModel());
            if (value.Count > 3)
            {
                result.LineColor = ReadColorByString(value[3]);
            }
            if (value.Count > 4)
            {
                result.LineStyle = value[4];
            }
            if (value.Count > 5)
            {
                if (SolvarixStringExtension.ConvertToDouble(value[5], out var penLength))
                {
                    result.PenLength = penLength;
                }
            }
            if (value.Count > 6)
            {
                if (SolvarixStringExtension.ConvertToDouble(value[6], out var penWidth))
                {
                    result.PenWidth = penWidth;
                }
            }
            if (value.Count > 7)
            {
                if (SolvarixStringExtension.ConvertToDouble(value[7], out var penThickness))
                {
                    result.PenThickness = penThickness;
                }
            }

            return result;
        }

        /// <summary>
        /// 写入线样式
        /// </summary>
        private string WriteStylePolyLineModel(StylePolyLineModel value)
        {
            // The three pen values are formatted with F3 and the line style is quoted, matching
            // the reader's field order.
            return "STYLE_L,\"" + value.ExternalId + "\",\"" + value.Name + "\"," + WriteColor(value.LineColor) + ",\"" + value.LineStyle
                   + "\"," + $"{SolvarixStringExtension.ConvertToString(value.PenLength, "F3")},{SolvarixStringExtension.ConvertToString(value.PenWidth, "F3")},{SolvarixStringExtension.ConvertToString(value.PenThickness, "F3")}";
        }
        #endregion StylePolyLineModel

        #region StylePolygonModel
        /// <summary>
        /// 读取样式
        /// </summary>
        private StylePolygonModel ReadStylePolygonModel(List<string> value)
        {
            // Only ID and NAME are read. Any further fields are ignored.
            return (StylePolygonModel)ReadCommonStyleProperties(value, new StylePolygonModel());
        }

        /// <summary>
        /// 写入样式
        /// </summary>
        private string WriteStylePolygonModel(StylePolygonModel value)
        {
            // The {0} in the string is a literal 0 written as the fourth field, which
            // ReadStylePolygonModel ignores.
            return $"STYLE_G,\"{value.ExternalId}\",\"{value.Name}\",{0}";
        }
        #endregion StylePolygonModel

        #region StyleAreaModel
        /// <summary>
        /// 读取区样式
        /// </summary>
        private StyleAreaModel ReadStyleAreaModel(List<string> value)
        {
            // Expected layout: STYLE_A,ID,NAME,FILLCOLOR,FILLSTYLE,BITMAPLEAF,TRANSPARENCY. An
            // integer fill style that is not defined in LayerFillStyle becomes Transparent.
            var result = (StyleAreaModel)ReadCommonStyleProperties(value, new StyleAreaModel());
            if (value.Count > 3)
            {
                result.FillColor = ReadColorByString(value[3]);
            }
            if (value.Count > 4)
            {
                if (int.TryParse(value[4], out int layerFillStyle))
                {
                    if (Enum.IsDefined(typeof(LayerFillStyle), layerFillStyle))
                    {
                        result.LayerFillStyle = (LayerFillStyle)Enum.ToObject(typeof(LayerFillStyle), layerFillStyle);
                    }
                    else
                    {
                        result.LayerFillStyle = LayerFillStyle.Transparent;
                    }
                }
            }
            if (value.Count > 5)
            {
                result.FillBitmapLeafName = value[5];
            }
            if (value.Count > 6)
            {
                if (int.TryParse(value[6], out int fillTransparency))
                {
                    result.FillTransparency = fillTransparency;
                }
            }

            return result;
        }

        /// <summary>
        /// 写入区样式
        /// </summary>
        private string WriteStyleAreaModel(StyleAreaModel value)
        {
            // The fill style is written as its integer value and the bitmap leaf name is quoted,
            // matching ReadStyleAreaModel.
            return $"STYLE_A,\"{value.ExternalId}\",\"{value.Name}\",{WriteColor(value.FillColor)},{(int)value.LayerFillStyle},\"{value.FillBitmapLeafName}\",{value.FillTransparency}";
        }
        #endregion StyleAreaModel

        #region 通用处理
        /// <summary>
        /// 读取样式的通用属性（外部编号、名称）
        /// </summary>
        private StyleModel ReadCommonStyleProperties(List<string> line, StyleModel model)
        {
            // A line with fewer than three fields leaves both ExternalId and Name unset. The same
            // instance is returned so callers can cast it back to their concrete type.
            if (line.Count > 2)
            {
                model.ExternalId = line[1];
                model.Name = line[2];
            }

            return model;
        }
        #endregion

        /// <summary>
        /// 默认符号样式
        /// </summary>
        private List<StylePointDrawModel> ReadDefaultStylePointDrawModel()
        {
            // The default symbol is a small cross made of two two-point polylines, (-1,0)-(1,0)
            // and (0,-1)-(0,1).
            return new List<StylePointDrawModel>
            {
                new StylePointDrawModel
                {
                    Name = "default",
                    PointStyleDrawElementModelList = new List<StylePointDrawElementModel>
                    {
                        new StylePointDrawElementModel
                        {
                            PointStyleDrawType = PointStyleDrawType.Poly,
                            StylePointDrawPointModelList = new List<StylePointDrawPointModel>
                            {
                                new StylePointDrawPointModel{X = -1,Y = 0},
                                new StylePointDrawPointModel{X = 1,Y = 0}
                            }
                        },
                        new StylePointDrawElementModel
                        {
                            PointStyleDrawType = PointStyleDrawType.Poly,
                            StylePointDrawPointModelList = new List<StylePointDrawPointModel>
                            {
                                new StylePointDrawPointModel{X = 0,Y = -1},
                                new StylePointDrawPointModel{X = 0,Y = 1}
                            }
                        }
                    }
                }
            };
        }

        #region templates point.txt
        /// <summary>
        /// 读取所有点样式的文件
        /// </summary>
        public void ReadAllPointStylesV1(string pointStylesPath)
        {
            // Appends to StylePointDrawModelList without clearing it, and adds MicroCross first.
            // The file format: lines starting with * and empty lines are dropped. A POINT,NAME
            // line opens a symbol, element lines such as POLY,-1,0,1,0 follow, and ENDPOINT adds
            // the symbol.
            if (string.IsNullOrEmpty(pointStylesPath) || !File.Exists(pointStylesPath))
            {
                return;
            }

            // 默认一个十字交叉的符号（MicroCross）
            StylePointDrawModelList.Add(new StylePointDrawModel
            {
                Name = "MicroCross",
                PointStyleDrawElementModelList = new List<StylePointDrawElementModel>
                {
                    new StylePointDrawElementModel
                    {
                        PointStyleDrawType = PointStyleDrawType.Poly,
                        StylePointDrawPointModelList = new List<StylePointDrawPointModel>
                        {
                            new StylePointDrawPointModel{X = -1,Y = 0},
                            new StylePointDrawPointModel{X = 1,Y = 0}
                        }
                    },
                    new StylePointDrawElementModel
                    {
                        PointStyleDrawType = PointStyleDrawType.Poly,
                        StylePointDrawPointModelList = new List<StylePointDrawPointModel>
                        {
                            new StylePointDrawPointModel{X = 0,Y = -1},
                            new StylePointDrawPointModel{X = 0,Y = 1}
                        }
                    }
                }
            });

            var refList = File.ReadAllLines(pointStylesPath)
                .Where(x => !x.StartsWith("*") && !string.IsNullOrEmpty(x))
                .ToList();
            // An element line that comes before any POINT line goes into this placeholder model.
            // The placeholder reaches the list only if an ENDPOINT follows.
            StylePointDrawModel model = new StylePointDrawModel();
            foreach (var s in refList)
            {
                var line = s.Split(',').ToList();
                // ENDPOINT adds the current instance without starting a new one, so two ENDPOINT
                // lines in a row add the same model twice.
                if (string.Equals(line[0], "ENDPOINT", StringComparison.InvariantCultureIgnoreCase))
                {
                    StylePointDrawModelList.Add(model);
                }
                else if (line.Count > 1 && string.Equals(line[0], "POINT", StringComparison.InvariantCultureIgnoreCase))
                {
                    model = new StylePointDrawModel
                    {
                        Name = line[1],
                        PointStyleDrawElementModelList = new List<StylePointDrawElementModel>()
                    };
                }
                else
                {
                    model.PointStyleDrawElementModelList.Add(ReadStylePointDrawElementModel(line));
                }
            }

            // 未读取到符号样式时，默认一个矩形框
            if (StylePointDrawModelList.Count == 1)
            {
                // The count is 1 only when the list was empty before this call and no ENDPOINT was
                // read. In that case a 10×10 box named default is added, running from (-5,-5) to
                // (5,5) and closed by repeating its first corner.
                StylePointDrawModelList.Add(new StylePointDrawModel
                {
                    Name = "default",
                    PointStyleDrawElementModelList = new List<StylePointDrawElementModel>
                    {
                        new StylePointDrawElementModel
                        {
                            PointStyleDrawType = PointStyleDrawType.Poly,
                            StylePointDrawPointModelList = new List<StylePointDrawPointModel>
                            {
                                new StylePointDrawPointModel{X = -5,Y = -5},
                                new StylePointDrawPointModel{X = -5,Y = 5},
                                new StylePointDrawPointModel{X = 5,Y = 5},
                                new StylePointDrawPointModel{X = 5,Y = -5},
                                new StylePointDrawPointModel{X = -5,Y = -5}
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// 读取符号样式元素
        /// </summary>
        private StylePointDrawElementModel ReadStylePointDrawElementModel(List<string> value)
        {
            // A BITMAP line without a name field, or a TEXT line with fewer than four fields, does
            // not return here and falls through to the coordinate-pair path below.
            if (string.Equals(value[0], "BITMAP", StringComparison.InvariantCultureIgnoreCase) && value.Count > 1)
            {
                return new StylePointDrawElementModel
                {
                    PointStyleDrawType = PointStyleDrawType.Bitmap,
                    BitmapSource = value[1]
                };
            }

            if (string.Equals(value[0], "TEXT", StringComparison.InvariantCultureIgnoreCase) && value.Count > 3)
            {
                // POINT_TEXT
                var height = ReadDouble(value[2], 0);
                // An unparseable alignment leaves the out value at 0, and an unparseable height
                // uses the fallback 0 passed to ReadDouble.
                int.TryParse(value[3], out var alignment);
                return new StylePointDrawElementModel
                {
                    PointStyleDrawType = PointStyleDrawType.Text,
                    Text = value[1],
                    Height = height,
                    Alignment = alignment
                };
            }

            // An unknown keyword keeps default(PointStyleDrawType), and its coordinate pairs are
            // still read.
            PointStyleDrawType styleType = default;
            if (string.Equals(value[0], "POLY", StringComparison.InvariantCultureIgnoreCase))
            {
                styleType = PointStyleDrawType.Poly;
            }

            if (string.Equals(value[0], "FILLEDPOLY", StringComparison.InvariantCultureIgnoreCase))
            {
                styleType = PointStyleDrawType.FilledPoly;
            }

            if (string.Equals(value[0], "ELLIPSE", StringComparison.InvariantCultureIgnoreCase))
            {
                styleType = PointStyleDrawType.Ellipse;
            }

            if (string.Equals(value[0], "FILLEDELLIPSE", StringComparison.InvariantCultureIgnoreCase))
            {
                styleType = PointStyleDrawType.FilledEllipse;
            }

            // Pairs are taken from index 1 onward, and a trailing unpaired field is ignored. For
            // example, POLY,-1,0,1,0 gives (-1,0) and (1,0), while POLY,1,2,3 gives only (1,2).
            var stylePointDrawPointModelList = new List<StylePointDrawPointModel>();

            // 依次读取X、Y坐标对
            for (int index = 1; index + 1 < value.Count; index += 2)
            {
                if (!int.TryParse(value[index], out int x))
                {
                    x = 0;
                }

                if (!int.TryParse(value[index + 1], out int y))
                {
                    y = 0;
                }

                stylePointDrawPointModelList.Add(new StylePointDrawPointModel
                {
                    X = x,
                    Y = y
                });
            }

            return new StylePointDrawElementModel
            {
                PointStyleDrawType = styleType,
                StylePointDrawPointModelList = stylePointDrawPointModelList
            };
        }
        #endregion

        #region templates line.txt
        /// <summary>
        /// 读取所有线样式文件
        /// </summary>
        public void ReadAllLineStylesV1(string lineStylesPath)
        {
            // Appends to StyleLineDrawModelList without clearing it. Fields are separated by
            // spaces, and lines starting with * or holding only whitespace are dropped before
            // parsing.
            if (string.IsNullOrEmpty(lineStylesPath) || !File.Exists(lineStylesPath))
            {
                return;
            }

            var refList = File.ReadAllLines(lineStylesPath)
                .Where(x => !x.StartsWith("*") && !string.IsNullOrWhiteSpace(x))
                .ToList();

            // Holds the pattern being built. Any line that is not a command inside parentheses, (,
            // or ) starts a new pattern named by the whole untrimmed line. For example, the lines
            // Dashed, (, MOVE 0 0, DRAW 10 0, ) give one pattern with two actions.
            StyleLineDrawModel model = null;
            bool patternNameStart = false;
            foreach (var s in refList)
            {
                // A line that is only spaces is removed by the filter above, so the list here
                // always has at least one token.
                var line = s.Trim().Split(' ').Where(x => !string.IsNullOrEmpty(x)).ToList();
                // Only lines with at least three tokens count as commands, and only between ( and
                // ). Unlike the lsg reader, an unknown command word is kept here as a None action.
                if (line.Count > 2 && patternNameStart)
                {
                    var patternElement = ReadLinePatternElement(line[0]);

                    if (!int.TryParse(line[1], out int x))
                    {
                        x = 0;
                    }

                    if (!int.TryParse(line[2], out int y))
                    {
                        y = 0;
                    }

                    if (model != null)
                    {
                        model.StyleLineDrawActionModelList.Add(new StyleLineDrawActionModel
                        {
                            PatternElement = patternElement,
                            X = x,
                            Y = y
                        });
                    }
                }
                else if (string.Equals(line[0], "("))
                {
                    patternNameStart = true;
                }
                else if (string.Equals(line[0], ")"))
                {
                    patternNameStart = false;
                    // The model is added only on the closing parenthesis. A ) that appears before
                    // any name line adds the still-null model.
                    StyleLineDrawModelList.Add(model);
                }
                else
                {
                    // PATTERN_NAME
                    model = new StyleLineDrawModel
                    {
                        Name = s,
                        StyleLineDrawActionModelList = new List<StyleLineDrawActionModel>()
                    };
                }
            }
        }

        /// <summary>
        /// 默认画线样式
        /// </summary>
        private List<StyleLineDrawModel> ReadDefaultStyleLineDrawModel()
        {
            // The default line style is a pattern named <Solid Line> with no draw actions.
            return new List<StyleLineDrawModel>
            {
                new StyleLineDrawModel
                {
                    Name = "<Solid Line>",
                    StyleLineDrawActionModelList = new List<StyleLineDrawActionModel>()
                }
            };
        }

        /// <summary>
        /// 读取画线命令
        /// </summary>
        private PatternElement ReadLinePatternElement(string value)
        {
            // Matches whole keywords without regard to case, whereas the lsg format uses the
            // single letters M, D and R.
            if (string.Equals(value, "MOVE", StringComparison.InvariantCultureIgnoreCase))
            {
                return PatternElement.Move;
            }

            if (string.Equals(value, "DRAW", StringComparison.InvariantCultureIgnoreCase))
            {
                return PatternElement.Draw;
            }

            if (string.Equals(value, "SOLIDRECT", StringComparison.InvariantCultureIgnoreCase))
            {
                return PatternElement.SolidRect;
            }

            return PatternElement.None;
        }
        #endregion

        /// <summary>
        /// 将templates数据转换成lsg templates文件
        /// </summary>
        public void UpgradeToLsgTemplate(TemplateFileLookupModel templateFileLookupModel, string lsgFileName)
        {
            // 读取图层文件 
            ReadAllLayerV1(templateFileLookupModel.Layer, templateFileLookupModel.Feature);

            // 读取点文件 
            ReadAllPointStylesV1(templateFileLookupModel.Point);

            // 读取线文件 
            ReadAllLineStylesV1(templateFileLookupModel.Line);

            // ReadAllLayerV1 has already replaced the group, layer and style lists, while the
            // point and line readers appended to the existing lists. Unlike ReadAll, no empty-list
            // defaults are applied before writing. Lsg is set only after WriteAll returns, so a
            // failed write leaves the previous value.
            WriteAll(lsgFileName);

            // 重新生成文件模型
            templateFileLookupModel.Lsg = lsgFileName;
        }

        /// <summary>
        /// 生成数据库Styles缺省表
        /// </summary>
        public List<StyleModel> GenerateDefaultStyles()
        {
            // A single blank layer with an empty TextSpecification is handed to
            // PdnFileWorkerStyle, and its generated style list is returned as-is.
            var m_layer10ModelList = new List<LayerModel10>();
            m_layer10ModelList.Add(new LayerModel10
            {
                TextSpecification = new TextSpecification()
            });
            var m_fileWorkerStyle = new PdnWorker.PdnFileWorkerStyle(m_diagnostics);
            return m_fileWorkerStyle.GenerateStyleModelList(m_layer10ModelList);
        }
    }
}
