/*
 * Rebinds graphics whose LayerIndex points into LayerModel10List to the same-named layer in
 * LayerModelList, and gives each graphic style indexes into StyleModelList.
 * SetupLsgForPdn10Graphics first builds a map from lower-cased "ExternalId@@Name" keys to style
 * indexes, then walks every graphic. Shape-like kinds get line and area styles looked up by layer
 * name, with default fallbacks. Points, symbols and texts go to helpers that reuse a matching
 * style or append a new one. The helpers read and extend both StyleModelList and the shared map,
 * so a style created for one graphic is found by later ones. GetConstructRecs separately keeps
 * only three construct types before passing each to ParseConstructRec.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Construction;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;
using Brimeto.Solvarix.Storage.Core.Model.Layer;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools.ConstructRec;
using DiagnosticsLevel = Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public partial class store : IStore
    {
        /// <summary>
        /// Reads LayerModel10List, LayerModelList and StyleModelList, so all three must be filled
        /// first. It overwrites LayerIndex on every graphic, so a second call would read the new
        /// indexes as LayerModel10List positions.
        /// </summary>
        private void SetupLsgForPdn10Graphics(ProjectDataContainer container)
        {
            int layerIndex;
            int styleIndexline;
            int i;
            // Maps each style key to the first index that carries it; a later style with the same
            // key is skipped, so lookups always return the earliest one.
            var styleMap =
            new Dictionary<string, int>();
            for (i = 0; i < container.StyleModelList.Count; i++)
            {
                var styleModel = container.StyleModelList[i];
                var key = GetStyleKey(styleModel);
                if (!styleMap.ContainsKey(key))
                    styleMap.Add(key, i);
            }

            // By GetStyleKey, this key belongs to a style with an empty ExternalId and the name
            // l_default in any letter case. When no such style exists, -1 is kept and later
            // written as StyleIndex.
            if (!styleMap.TryGetValue("@@l_default", out int styleIndexdefault))
                styleIndexdefault = -1;

            if (!styleMap.TryGetValue("@@a_default", out int styleIndexdefaultarea))
                styleIndexdefaultarea = -1;

            foreach (var graphicModel in container.GraphicModelList)
            {
                // The old index is kept in a local because every style lookup below uses the
                // LayerModel10List name, while LayerIndex is replaced further down.
                layerIndex = graphicModel.LayerIndex;
                // Layers are matched by name, not by position. If layerIndex is outside
                // LayerModel10List, this line throws.
                int layerIndexNew = container.LayerModelList.FindIndex(l => l.Name == container.LayerModel10List[layerIndex].Name);
                // When the layer is missing, the graphic moves to layer 0. The line and area
                // lookups still use the old layer's name, but the point, symbol and text helpers
                // get layerIndexNew, so they use layer 0's name and colour.
                if (layerIndexNew < 0)
                {
                    diagnostics.CommonDiagnostics("SetupLsgForPdn10Graphics", $"layer \"{container.LayerModel10List[layerIndex].Name}\" not found, use index 0 instead", DiagnosticsLevel.Warning);
                    layerIndexNew = 0;
                }
                graphicModel.LayerIndex = layerIndexNew;
                // Each branch in this chain does the same thing. For a layer named "Walls",
                // StyleIndex comes from key "@@l_walls" and AreaStyleIndex from "@@a_walls"; if a
                // key is absent, the default index is used, which may be -1. Graphic kinds that
                // none of the branches name keep their style indexes unchanged.
                if (graphicModel is Rect2GraphicModel rect2GraphicModel)
                {
                    if (styleMap.TryGetValue("@@l_" + container.LayerModel10List[layerIndex].Name.ToLower(), out styleIndexline))
                        graphicModel.StyleIndex = styleIndexline;
                    else
                        graphicModel.StyleIndex = styleIndexdefault;
                    if (styleMap.TryGetValue("@@a_" + container.LayerModel10List[layerIndex].Name.ToLower(), out int styleIndexarea))
                        graphicModel.AreaStyleIndex = styleIndexarea;
                    else
                        graphicModel.AreaStyleIndex = styleIndexdefaultarea;
                }
                else if (graphicModel is Rect3GraphicModel rect3GraphicModel)
                {
                    if (styleMap.TryGetValue("@@l_" + container.LayerModel10List[layerIndex].Name.ToLower(), out styleIndexline))
                        graphicModel.StyleIndex = styleIndexline;
                    else
                        graphicModel.StyleIndex = styleIndexdefault;
                    if (styleMap.TryGetValue("@@a_" + container.LayerModel10List[layerIndex].Name.ToLower(), out int styleIndexarea))
                        graphicModel.AreaStyleIndex = styleIndexarea;
                    else
                        graphicModel.AreaStyleIndex = styleIndexdefaultarea;
                }
                else if (graphicModel is CircleGraphicModel)
                {
                    if (styleMap.TryGetValue("@@l_" + container.LayerModel10List[layerIndex].Name.ToLower(), out styleIndexline))
                        graphicModel.StyleIndex = styleIndexline;
                    else
                        graphicModel.StyleIndex = styleIndexdefault;
                    if (styleMap.TryGetValue("@@a_" + container.LayerModel10List[layerIndex].Name.ToLower(), out int styleIndexarea))
                        graphicModel.AreaStyleIndex = styleIndexarea;
                    else
                        graphicModel.AreaStyleIndex = styleIndexdefaultarea;
                }
                else if (graphicModel is Circle2GraphicModel)
                {
                    if (styleMap.TryGetValue("@@l_" + container.LayerModel10List[layerIndex].Name.ToLower(), out styleIndexline))
                        graphicModel.StyleIndex = styleIndexline;
                    else
                        graphicModel.StyleIndex = styleIndexdefault;
                    if (styleMap.TryGetValue("@@a_" + container.LayerModel10List[layerIndex].Name.ToLower(), out int styleIndexarea))
                        graphicModel.AreaStyleIndex = styleIndexarea;
                    else
                        graphicModel.AreaStyleIndex = styleIndexdefaultarea;
                }
                else if (graphicModel is Circle3GraphicModel)
                {
                    if (styleMap.TryGetValue("@@l_" + container.LayerModel10List[layerIndex].Name.ToLower(), out styleIndexline))
                        graphicModel.StyleIndex = styleIndexline;
                    else
                        graphicModel.StyleIndex = styleIndexdefault;
                    if (styleMap.TryGetValue("@@a_" + container.LayerModel10List[layerIndex].Name.ToLower(), out int styleIndexarea))
                        graphicModel.AreaStyleIndex = styleIndexarea;
                    else
                        graphicModel.AreaStyleIndex = styleIndexdefaultarea;
                }
                else if (graphicModel is Arc3GraphicModel)
                {
                    if (styleMap.TryGetValue("@@l_" + container.LayerModel10List[layerIndex].Name.ToLower(), out styleIndexline))
                        graphicModel.StyleIndex = styleIndexline;
                    else
                        graphicModel.StyleIndex = styleIndexdefault;
                    if (styleMap.TryGetValue("@@a_" + container.LayerModel10List[layerIndex].Name.ToLower(), out int styleIndexarea))
                        graphicModel.AreaStyleIndex = styleIndexarea;
                    else
                        graphicModel.AreaStyleIndex = styleIndexdefaultarea;
                }
                else if (graphicModel is DimLenGraphicModel)
                {
                    if (styleMap.TryGetValue("@@l_" + container.LayerModel10List[layerIndex].Name.ToLower(), out styleIndexline))
                        graphicModel.StyleIndex = styleIndexline;
                    else
                        graphicModel.StyleIndex = styleIndexdefault;
                    if (styleMap.TryGetValue("@@a_" + container.LayerModel10List[layerIndex].Name.ToLower(), out int styleIndexarea))
                        graphicModel.AreaStyleIndex = styleIndexarea;
                    else
                        graphicModel.AreaStyleIndex = styleIndexdefaultarea;
                }
                else if (graphicModel is PolyMixGraphicModel)
                {
                    if (styleMap.TryGetValue("@@l_" + container.LayerModel10List[layerIndex].Name.ToLower(), out styleIndexline))
                        graphicModel.StyleIndex = styleIndexline;
                    else
                        graphicModel.StyleIndex = styleIndexdefault;
                    if (styleMap.TryGetValue("@@a_" + container.LayerModel10List[layerIndex].Name.ToLower(), out int styleIndexarea))
                        graphicModel.AreaStyleIndex = styleIndexarea;
                    else
                        graphicModel.AreaStyleIndex = styleIndexdefaultarea;
                }
                else if (graphicModel is FlowLineGraphicModel)
                {
                    if (styleMap.TryGetValue("@@l_" + container.LayerModel10List[layerIndex].Name.ToLower(), out styleIndexline))
                        graphicModel.StyleIndex = styleIndexline;
                    else
                        graphicModel.StyleIndex = styleIndexdefault;
                    if (styleMap.TryGetValue("@@a_" + container.LayerModel10List[layerIndex].Name.ToLower(), out int styleIndexarea))
                        graphicModel.AreaStyleIndex = styleIndexarea;
                    else
                        graphicModel.AreaStyleIndex = styleIndexdefaultarea;
                }
                else if (graphicModel is LineGraphicModel || graphicModel is PolyLineGraphicModel)
                {
                    if (styleMap.TryGetValue("@@l_" + container.LayerModel10List[layerIndex].Name.ToLower(), out styleIndexline))
                        graphicModel.StyleIndex = styleIndexline;
                    else
                        graphicModel.StyleIndex = styleIndexdefault;
                    if (styleMap.TryGetValue("@@a_" + container.LayerModel10List[layerIndex].Name.ToLower(), out int styleIndexarea))
                        graphicModel.AreaStyleIndex = styleIndexarea;
                    else
                        graphicModel.AreaStyleIndex = styleIndexdefaultarea;
                }
                else if (graphicModel is PointGraphicModel pointGraphicModel)
                    SetupPointStyle(layerIndexNew, pointGraphicModel, styleMap, container);
                else if (graphicModel is SymbolGraphicModel symbolGraphicModel)
                    SetupSymbolStyle(layerIndexNew, symbolGraphicModel, styleMap, container);
                else if (graphicModel is TextGraphicModel textGraphicModel)
                    SetupTextStyle(layerIndexNew, graphicModel, textGraphicModel.TextSpecification, styleMap, container);
                else if (graphicModel is PermStrGraphicModel permStrModel)
                    SetupTextStyle(layerIndexNew, graphicModel, permStrModel.TextSpecification, styleMap, container);
            }
        }
        /// <summary>
        /// A plain point takes the first default point style without a symbol in the layer colour;
        /// when there is none, such a style named "P_layer" is made for it.
        /// </summary>
        private void SetupPointStyle(int layerIndex, PointGraphicModel pointGraphicModel, Dictionary<string, int> styleMap, ProjectDataContainer container)
        {
            // layerIndex here is already the LayerModelList index, so the colour and name come
            // from the current layer, not the old one.
            LayerModel layerModel = container.LayerModelList[layerIndex];
            // The first style that passes every check wins, so the order of styles in the list
            // decides which one is reused.
            for (int index = 0; index < container.StyleModelList.Count; ++index)
            {
                StylePointModel found = container.StyleModelList[index] as StylePointModel;
                if (found == null)
                    continue;
                // Only styles without a symbol count as plain point styles; symbol styles are
                // handled by SetupSymbolStyle.
                if (!string.IsNullOrEmpty(found.SymbolName))
                    continue;
                if (!string.Equals(found.PointStyle, "default", StringComparison.InvariantCultureIgnoreCase))
                    continue;
                if (found.PointColor == layerModel.LayerColor)
                {
                    pointGraphicModel.StyleIndex = index;
                    return;
                }
            }
            // The new style's key is "@@p_" plus the lower-cased layer name, e.g. "@@p_walls" for
            // layer "Walls".
            StylePointModel stylePointModel = new StylePointModel { ExternalId = "", Name = "P_" + layerModel.Name, PointColor = layerModel.LayerColor, PointStyle = "default", SymbolColor = layerModel.LayerColor, SymbolName = "" };
            container.StyleModelList.Add(stylePointModel);
            // Styles are only appended, so this index is the new style and indexes already given
            // to other graphics still point at the same styles.
            pointGraphicModel.StyleIndex = container.StyleModelList.Count - 1;
            string key = GetStyleKey(stylePointModel);
            // If a style with this key already exists (for example, one of the same name whose
            // colour did not match), the map keeps the older index and later key lookups return
            // that one.
            if (styleMap.ContainsKey(key))
                return;
            styleMap.Add(key, pointGraphicModel.StyleIndex);
        }
        private void SetupSymbolStyle(int layerIndex, SymbolGraphicModel symbolGraphicModel, Dictionary<string, int> styleMap, ProjectDataContainer container)
        {
            LayerModel layerModel = container.LayerModelList[layerIndex];
            // This search does not compare symbol width, height or rotation. Any style with the
            // same symbol name and layer colour is reused, whatever its size.
            int existingIndex = FindSymbolStyleIndex(container, symbolGraphicModel, layerModel);
            if (existingIndex >= 0)
            {
                symbolGraphicModel.StyleIndex = existingIndex;
                return;
            }
            // First candidate name, e.g. "P_Valve | Walls" for macro "Valve" on layer "Walls".
            string styleName = "P_" + symbolGraphicModel.MacroRectangle.Name + " | " + layerModel.Name;
            StylePointModel stylePointModel = null;
            bool searching = true;
            int counter = 1;
            while (searching)
            {
                // From the second pass on, the counter is added with no separator: "P_Valve |
                // Walls2", then "P_Valve | Walls3", and so on.
                if (counter > 1)
                {
                    styleName = "P_" + symbolGraphicModel.MacroRectangle.Name + " | " + layerModel.Name + counter.ToString();
                    stylePointModel = null;
                }
                // The key has nothing before "@@", so only styles with an empty ExternalId can be
                // found by name here.
                if (styleMap.TryGetValue("@@" + styleName.ToLower(), out int styleIndex))
                {
                    styleIndex = styleMap["@@" + styleName.ToLower()];
                    stylePointModel = container.StyleModelList[styleIndex] as StylePointModel;
                }
                // This is null when the name is unused or when it belongs to a style that is not a
                // point style. Either way the loop ends, and the current name is used for the new
                // style.
                if (stylePointModel != null)
                {
                    // Width, height and rotation must each match within 0.0001 for a same-named
                    // style to be reused.
                    if (Math.Abs(symbolGraphicModel.MacroRectangle.Width - stylePointModel.SymbolWidth) < 0.0001 &&
                        Math.Abs(symbolGraphicModel.MacroRectangle.Height - stylePointModel.SymbolHeight) < 0.0001 &&
                        Math.Abs(symbolGraphicModel.MacroRectangle.Rotation - stylePointModel.SymbolRotation) < 0.0001)
                    {
                        symbolGraphicModel.StyleIndex = styleIndex;
                        return;
                    }
                    // A same-named style with a different size or rotation is not reused; the next
                    // numbered name is tried instead.
                    ++counter;
                }
                else
                    searching = false;
            }
            // Point and symbol colours both come from the layer, so FindSymbolStyleIndex will
            // match this style for later symbols of the same macro and layer colour.
            stylePointModel = new StylePointModel { ExternalId = "", Name = styleName, PointColor = layerModel.LayerColor, PointStyle = "default", SymbolColor = layerModel.LayerColor, SymbolName = symbolGraphicModel.MacroRectangle.Name, SymbolHeight = symbolGraphicModel.MacroRectangle.Height, SymbolWidth = symbolGraphicModel.MacroRectangle.Width, SymbolRotation = symbolGraphicModel.MacroRectangle.Rotation };
            container.StyleModelList.Add(stylePointModel);
            symbolGraphicModel.StyleIndex = container.StyleModelList.Count - 1;
            string key = GetStyleKey(stylePointModel);
            // If the chosen name already belongs to a style that is not a point style, its key is
            // already in the map. The map then keeps that earlier index.
            if (styleMap.ContainsKey(key))
                return;
            styleMap.Add(key, symbolGraphicModel.StyleIndex);
        }
        private void SetupTextStyle(int layerIndex, BaseGraphicModel graphicModel, TextSpecification textSpecification, Dictionary<string, int> styleMap, ProjectDataContainer container)
        {
            LayerModel layerModel = container.LayerModelList[layerIndex];
            // First candidate name, e.g. "T_Arial | Walls" for font Arial on layer "Walls"; later
            // candidates add 2, 3, … directly after the layer name.
            string styleName = "T_" + textSpecification.FontName + " | " + layerModel.Name;
            StyleTextModel styleTextModel = null;
            bool searching = true;
            int counter = 1;
            while (searching)
            {
                if (counter > 1)
                {
                    styleName = "T_" + textSpecification.FontName + " | " + layerModel.Name + counter.ToString();
                    styleTextModel = null;
                }

                // As with symbols, only styles with an empty ExternalId are found. A hit that is
                // not a text style ends the search.
                if (styleMap.TryGetValue("@@" + styleName.ToLower(), out int styleIndex))
                {
                    styleIndex = styleMap["@@" + styleName.ToLower()];
                    styleTextModel = container.StyleModelList[styleIndex]
                                as StyleTextModel;
                }
                else
                    styleTextModel = null;
                if (styleTextModel != null)
                {
                    // Height is compared within 0.0001. The font name is compared with case, and
                    // the colour is checked against the style's TextColor. Alignment and
                    // LineAlignment are not compared, so texts that differ only in alignment share
                    // the first style found.
                    if (Math.Abs(textSpecification.Height - (styleTextModel.TextSpecification.Height)) < 0.0001
                    && (textSpecification.ForegroundColor == styleTextModel.TextColor)
                    && textSpecification.Bold == styleTextModel.TextSpecification.Bold
                    && textSpecification.Italic == styleTextModel.TextSpecification.Italic
                    && textSpecification.Underline == styleTextModel.TextSpecification.Underline
                    && string.Equals(textSpecification.FontName, styleTextModel.TextSpecification.FontName))
                    {
                        graphicModel.StyleIndex = styleIndex;
                        return;
                    }
                    ++counter;
                }
                else
                    searching = false;
            }
            // The new style copies the alignments along with the compared fields. Its colour is
            // stored in TextColor, not in the copied TextSpecification.
            styleTextModel = new StyleTextModel
            {
                ExternalId = "",
                Name = styleName,
                TextColor = textSpecification.ForegroundColor,
                TextSpecification = new TextSpecification()
                {
                    FontName = textSpecification.FontName,
                    Height = textSpecification.Height,
                    Alignment = textSpecification.Alignment,
                    LineAlignment = textSpecification.LineAlignment,
                    Bold = textSpecification.Bold,
                    Italic = textSpecification.Italic,
                    Underline = textSpecification.Underline,
                }
            };
            // Appended like the other helpers' styles, so its index is Count - 1 and earlier
            // indexes stay valid.
            container.StyleModelList.Add(styleTextModel);
            graphicModel.StyleIndex = container.StyleModelList.Count
                - 1;
            string key = GetStyleKey(styleTextModel);
            // If the chosen name collides with a style that is not a text style, the key already
            // exists and the map keeps the earlier index.
            if (styleMap.ContainsKey(key))
                return;
            styleMap.Add(key, graphicModel.StyleIndex);
        }
        /// <summary>
        /// Scans StyleModelList in order and returns the index of the first point style that
        /// matches on symbol name (ignoring case), a "default" point style, and point and symbol
        /// colours equal to the layer colour. Returns -1 when none matches.
        /// </summary>
        private int FindSymbolStyleIndex(ProjectDataContainer container, SymbolGraphicModel symbolGraphicModel, LayerModel layerModel)
        {
            StylePointModel stylePointModel = default;
            int index = 0;
            for (; index < container.StyleModelList.Count; ++index)
            {
                stylePointModel = container.StyleModelList[index] as StylePointModel;
                if ((stylePointModel == null))
                    continue;
                if (!string.Equals(stylePointModel.SymbolName, symbolGraphicModel.MacroRectangle.Name, StringComparison.InvariantCultureIgnoreCase))
                    continue;
                if (!string.Equals(stylePointModel.PointStyle, "default", StringComparison.InvariantCultureIgnoreCase))
                    continue;
                if (!(stylePointModel.PointColor == layerModel.LayerColor))
                    continue;
                // Both colours must equal the layer colour; a style with the right point colour
                // but another symbol colour is passed over.
                if ((stylePointModel.SymbolColor == layerModel.LayerColor))
                    return index;
            }
            return -1;
        }
        private string GetStyleKey(StyleModel styleModel) => $"{styleModel.ExternalId.ToLower()}@@{styleModel.Name.ToLower()}";
        /// <summary>
        /// Keeps the input order. Models of other construct types are dropped without a message, so
        /// the result can be shorter than the input.
        /// </summary>
        private List<ConstructRec> GetConstructRecs(List<BaseConstructionModel> constructionModels) => constructionModels.Where(IsSupportedConstruction).Select(ParseConstructRec).ToList();
        /// <summary>
        /// Accepts only DirectCoordCircle3, DirectCoordCurvedLine3 and DeltaCoordinate; every other
        /// ConstructType returns false.
        /// </summary>
        private bool IsSupportedConstruction(BaseConstructionModel constructionModel)
        {
            ConstructType constructType = constructionModel.ConstructionType;
            if (constructType == ConstructType.DirectCoordCircle3)
                return true;
            if (constructionModel.ConstructionType == ConstructType.DirectCoordCurvedLine3)
                return true;
            return constructionModel.ConstructionType == ConstructType.DeltaCoordinate;
        }
    }
}
