using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model
{
    public partial class escode
    {
        /// <summary>
        /// Resets the capture once a graphic has been built from it, as the end of
        /// createpolygraphics does: the extend target and the placed points are cleared, and
        /// RemainingNodes follows the current type again.
        /// </summary>
        private void CleanUp()
        {
            extend_gfx = -1;
            extend_node = -1;
            extend_isend = true;
            ThePointsList.Clear();
            Started = false;
            if (CurrentGraphic == EscodeType.PAST_ARC3) CurrentGraphic = EscodeType.ARC3;
            RemainingNodes = GetRemainingNodesforGFx(CurrentGraphic);
        }

        /// <summary>
        /// Stores the one-node graphic of the current type (point, symbol or circle; an oriented
        /// symbol takes the first two placed nodes) on the definition's layer and styles.
        /// </summary>
        private void placepointgraphic()
        {
            if (ThePointsList.Count < 1)
            {
                return;
            }
            int layerindex = store.GetLayerIndex(definition.LayerName);
            int lineStyle = store.GetLineStyleModelFromString(definition.StyleName);
            int areaStyle = store.GetAreaStyleModelFromString(definition.AreaStyleName);
            int n1 = ThePointsList[0].NodeIndex;
            graphics g = null;
            switch (CurrentGraphic)
            {
                case EscodeType.Point:
                    g = new graphicspoint(graphicFactory.GetGraphicWrapper(GraphicType.GraphPoint), n1, layerindex, lineStyle, areaStyle);
                    break;
                case EscodeType.SymbolType:
                    g = new graphicssymbol(graphicFactory.GetGraphicWrapper(GraphicType.GraphSymbol), n1, layerindex, lineStyle, areaStyle, SymbolName, SymbolHeight, definition.SymbolWidth, definition.SymbolRotation);
                    break;
                case EscodeType.OrientedSymbolType:
                    if (ThePointsList.Count < 2)
                    {
                        return;
                    }
                    g = new graphicssymbol(graphicFactory.GetGraphicWrapper(GraphicType.GraphSymbol), n1, ThePointsList[1].NodeIndex, layerindex, lineStyle, areaStyle, SymbolName);
                    break;
                case EscodeType.Circle:
                    g = new graphicscircle(graphicFactory.GetGraphicWrapper(GraphicType.GraphCircle), n1, CircleRadius, layerindex, lineStyle, areaStyle);
                    break;
            }
            if (g != null)
            {
                intface.Send_ESCodeEnding_Event(Name);
                PreviousGFXindex = store.REA_AddGraphicWithOrWithoutGIS(g, this, false);
            }
        }

        /// <summary>
        /// Stores textToUse as a text graphic at the first placed node, sized and turned as the
        /// definition gives.
        /// </summary>
        private void placetextgraphic(string textToUse)
        {
            if (ThePointsList.Count < 1)
            {
                return;
            }
            int layerindex = store.GetLayerIndex(definition.LayerName);
            int lineStyle = store.GetLineStyleModelFromString(definition.StyleName);
            int areaStyle = store.GetAreaStyleModelFromString(definition.AreaStyleName);
            macrorec m = new macrorec();
            m.name = textToUse;
            m.ht = definition.TextHeight;
            m.rot = definition.TextRotation;
            graphicstext g = new graphicstext(graphicFactory.GetGraphicWrapper(GraphicType.GraphText), ThePointsList[0].NodeIndex, layerindex, lineStyle, areaStyle, m);
            intface.Send_ESCodeEnding_Event(Name);
            PreviousGFXindex = store.REA_AddGraphicWithOrWithoutGIS(g, this, false);
        }
    }
}
