using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model
{
    public partial class escode
    {
        /// <summary>
        /// In polymix capture, switches the next segment between a straight line and an arc: an
        /// arc after placed points continues from the last one (PAST_ARC3). False when the current
        /// graphic takes no such switch.
        /// </summary>
        public bool processRequest_PolyArcToggle()
        {
            if (!usepolymix)
            {
                return false;
            }

            switch (CurrentGraphic)
            {
                case EscodeType.PolyLine:
                    CurrentGraphic = PointsPlaced > 0 ? EscodeType.PAST_ARC3 : EscodeType.ARC3;
                    break;
                case EscodeType.ARC3:
                case EscodeType.PAST_ARC3:
                    CurrentGraphic = EscodeType.PolyLine;
                    break;
                default:
                    return false;
            }

            RemainingNodes = GetRemainingNodesforGFx(CurrentGraphic);
            return true;
        }

        /// <summary>
        /// Takes newgraphic as the graphic the next points build. False when it is no graphic the
        /// feature code names (EscodeTypeName; e.g. the export format the strip's graphic picker
        /// answers with) or already the current one.
        /// </summary>
        public bool processRequest_ChangeGraphic(EscodeType newgraphic)
        {
            if (EscodeTypeName(newgraphic) == "" || newgraphic == CurrentGraphic)
            {
                return false;
            }

            CurrentGraphic = newgraphic;
            RemainingNodes = GetRemainingNodesforGFx(CurrentGraphic);
            return true;
        }

        /// <summary>
        /// Builds the replacement section from the placed points, without storing it; null when
        /// the points do not make a graphic.
        /// </summary>
        public graphics commitOnReplaceSection()
        {
            if (!OKtoEndSectionReplace)
            {
                return null;
            }

            return createpolygraphics();
        }

        /// <summary>
        /// Tidies up before the code is taken out of the worker's list: its temporary graphic goes
        /// and its placed points are dropped.
        /// </summary>
        public void clearupforremove()
        {
            RemoveSavedTempGraphic(intface.EscodeWorker.EscodeIndex);
            ThePointsList.Clear();
            Started = false;
            RemainingNodes = GetRemainingNodesforGFx(CurrentGraphic);
        }

        /// <summary>
        /// Puts back the temporary graphic of the placed points for list position index.
        /// </summary>
        public void tempgfx_restore(int index)
        {
            if (intface.LastSavedTemporaryElements == null)
            {
                return;
            }

            RemoveSavedTempGraphic(index);
            if (ThePointsList.Count < 1)
            {
                return;
            }

            var nodes = new System.Collections.Generic.List<int>(ThePointsList.Count);
            foreach (escodepoint point in ThePointsList)
            {
                nodes.Add(point.NodeIndex);
            }

            SetFixedGraphicToSavedTempGraphic(nodes, store.GetLayerIndex(definition.LayerName),
                store.GetLineStyleModelFromString(definition.StyleName),
                store.GetAreaStyleModelFromString(definition.AreaStyleName), index);
        }
    }
}
