/*
 * Processes each node placed while a feature is being entered. It saves an undo snapshot, adds the
 * node, and counts down the nodes the current graphic still needs. When the count reaches zero, it
 * places a point graphic, asks for text, commits a shape, or switches to a two-node arc. For line
 * and area features, the placed node is also added to a temporary polyline kept in the interface's
 * LastSavedTemporaryElements list, under a lock on that list, and the map is redrawn. Text and
 * permanent stations stop at AskForText, and node_handler_Continued finishes them once the text
 * arrives. GetRemainingNodesforGFx supplies the node count for each graphic type.
 */
using System.Collections.Generic;
using System.Threading;

using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model.Storage;

namespace Brimeto.Solvarix.Core.Model
{
    public partial class escode
    {
        /// <summary>
        /// index is the node index to add; a negative index adds no node but still runs the
        /// countdown. messback is set to progress markers, so a caller can tell which exit was
        /// taken.
        /// </summary>
        public void node_handler(int index, ref string messback)
        {
            messback = "node_handler START";

            // While a split is pending and no points have been placed, the call returns at once
            // with messback still "node_handler START", leaving history, redo state and counts
            // untouched.
            if (intface.EscodeWorker.SplitPending && PointsPlaced == 0)
            {
                return;
            }
            _ = intface.EscodeWorker.ExtendRequested;
            // This snapshot of the point count is a field, not a local, so both closing checks
            // here and in node_handler_Continued can send a change event when the count has moved
            // since this call began.
            Mem_PointsPlaced = PointsPlaced;
            // changeEventSent becomes true once a change event has been sent in this call, so the closing
            // check does not send a second one. growTemporaryPolyline asks for the temporary boundary polyline to
            // be grown.
            var changeEventSent = false;
            AllowRedo = false;
            var growTemporaryPolyline = false;
            RedoGFXindex = -1;
            // Placing a node discards any redo path: history entries from UndoIndex onward are
            // removed. For example, with 5 entries and UndoIndex 3, entries 3 and 4 go and 3
            // remain.
            if (UndoIndex >= 0)
            {
                while (TheHistoryList.Count > UndoIndex)
                {
                    TheHistoryList.RemoveAt(TheHistoryList.Count - 1);
                }
                UndoIndex = -1;
            }
            // Freehand mode returns before a snapshot is recorded, but after redo has already been
            // disabled and the history trimmed.
            if (InFreehand)
            {
                messback = "node_handler EXIT1";
                return;
            }
            // The snapshot is taken before the node is added, so undoing it restores the state as
            // it was before this node.
            TheHistoryList.Add(new escodeURrecord(ThePointsList, RemainingNodes, CurrentGraphic, extend_gfx, extend_node, extend_isend));
            // Once the list exceeds maxhistory, the oldest entry is dropped, so at most maxhistory
            // snapshots are kept.
            if (TheHistoryList.Count > escodeconstants.maxhistory)
            {
                TheHistoryList.RemoveAt(0);
            }
            if (index >= 0)
            {
                AddNodeIndex(new escodepoint(index, CurrentGraphic));
            }
            Started = PointsPlaced > 0;
            // A RemainingNodes value of zero or less, such as -1 for open-ended types like
            // polylines, never counts down. For line and area features those nodes only grow the
            // polyline.
            if (RemainingNodes > 0)
            {
                RemainingNodes--;
                if (RemainingNodes == 0)
                {
                    // For point features, a graphic whose count hits zero is either placed at once
                    // or waits for its text.
                    if (definition.FeatureType == EscodeFeature.Point)
                    {
                        switch (CurrentGraphic)
                        {
                            case EscodeType.Point:
                            case EscodeType.SymbolType:
                            case EscodeType.OrientedSymbolType:
                            case EscodeType.Circle:
                                // After placing, the graphic is reset for the next one: Started is
                                // cleared, the node indices are emptied, and the count restarts at
                                // the same graphic's node count. In EntryMenu mode no event is
                                // sent here, so the closing check decides.
                                placepointgraphic();
                                Started = false;
                                ClearNodeIndices();
                                RemainingNodes = GetRemainingNodesforGFx(CurrentGraphic);
                                if (Model.Instance.ApplicationManager.mainButtonMode != MainButtonMode.EntryMenu)
                                {
                                    intface.Send_ESChange_Event();
                                    changeEventSent = true;
                                }
                                break;

                            case EscodeType.PermanentStation:
                            case EscodeType.Text:
                                // Nothing is reset here; RemainingNodes stays at zero until
                                // node_handler_Continued receives the text.
                                intface.EscodeWorker.AskForText(this);
                                break;
                        }
                    }
                    else if (definition.FeatureType == EscodeFeature.Line || definition.FeatureType == EscodeFeature.Area)
                    {
                        switch (CurrentGraphic)
                        {
                            // A text graphic inside a line or area feature is placed right away
                            // and reset, without sending a change event here.
                            case EscodeType.Text:
                                placepointgraphic();
                                Started = false;
                                ClearNodeIndices();
                                RemainingNodes = GetRemainingNodesforGFx(CurrentGraphic);
                                break;

                            // When an arc has all its nodes, it switches to a two-node QRarc.
                            // growTemporaryPolyline is set so the node that completed it is also added to the
                            // boundary polyline.
                            case EscodeType.Arc:
                            case EscodeType.QRarc:
                                growTemporaryPolyline = true;
                                CurrentGraphic = EscodeType.QRarc;
                                RemainingNodes = GetRemainingNodesforGFx(CurrentGraphic);
                                intface.Send_ESChange_Event();
                                changeEventSent = true;
                                break;

                            case EscodeType.Circle1:
                                // If the radius is valid, the shape is committed with false and
                                // the one-node count restarts. Otherwise it is committed with true
                                // and RemainingNodes stays at zero.
                                if (CircleRadValid)
                                {
                                    _ = CircleRadius;
                                    commitpolygraphics(false, false);
                                    RemainingNodes = GetRemainingNodesforGFx(CurrentGraphic);
                                    intface.Send_ESChange_Event();
                                    changeEventSent = true;
                                }
                                else
                                {
                                    commitpolygraphics(true, false);
                                }
                                break;

                            // These shapes are committed as soon as their last node arrives, and
                            // the count restarts: 2 nodes for Circle2, 3 for Circle3 and
                            // Rectangle3.
                            case EscodeType.Circle2:
                            case EscodeType.Circle3:
                            case EscodeType.Rectangle3:
                                commitpolygraphics(false, false);
                                RemainingNodes = GetRemainingNodesforGFx(CurrentGraphic);
                                intface.Send_ESChange_Event();
                                changeEventSent = true;
                                break;

                            case EscodeType.Rectangle2:
                                // Rectangle2 follows the same pattern as Circle1, gated on
                                // RectHeightValid instead of the radius.
                                if (RectHeightValid)
                                {
                                    commitpolygraphics(false, false);
                                    RemainingNodes = GetRemainingNodesforGFx(CurrentGraphic);
                                    intface.Send_ESChange_Event();
                                    changeEventSent = true;
                                }
                                else
                                {
                                    commitpolygraphics(true, false);
                                }
                                break;

                            // Any other graphic that completes switches to a QRarc. For example, a
                            // Line needs 2 nodes; after the second one, the count hits zero and
                            // the next segment becomes a 2-node QRarc.
                            default:
                                CurrentGraphic = EscodeType.QRarc;
                                RemainingNodes = GetRemainingNodesforGFx(CurrentGraphic);
                                intface.Send_ESChange_Event();
                                changeEventSent = true;
                                break;
                        }
                    }
                }
                else
                {
                    // Intermediate nodes of a multi-node graphic are added to the temporary
                    // polyline as they arrive.
                    growTemporaryPolyline = true;
                }
            }
            else if (definition.FeatureType == EscodeFeature.Line || definition.FeatureType == EscodeFeature.Area)
            {
                growTemporaryPolyline = true;
            }

            // The list reference is captured once, so the same object is both locked and released.
            // lockTaken ensures the finally block calls Exit only if Enter succeeded.
            List<graphics> lastSavedTemporaryElements = intface.LastSavedTemporaryElements;
            bool lockTaken = false;
            try
            {
                Monitor.Enter(lastSavedTemporaryElements, ref lockTaken);
                if (growTemporaryPolyline && intface.LastSavedTemporaryElements != null)
                {
                    // Layer and style indices are looked up from the definition's names and are
                    // used if a new polyline has to be built.
                    int layerIndex = store.GetLayerIndex(definition.LayerName);
                    int lineStyleModelFromString = store.GetLineStyleModelFromString(definition.StyleName);
                    int areaStyleModelFromString = store.GetAreaStyleModelFromString(definition.AreaStyleName);
                    // lastPlacedIndex is the index of the node just placed. For example, with three points
                    // placed, it is 2.
                    int lastPlacedIndex = PointsPlaced - 1;
                    graphicspolyline graphicspolyline = null;
                    // polygonIndex is the position of the temporary element found for the active
                    // escode index; -1 means a new polyline must be created.
                    int polygonIndex = FindIndexForEscodeIndex(intface.EscodeWorker.EscodeIndex);
                    switch (CurrentGraphic)
                    {
                        case EscodeType.PolyLine:
                        case EscodeType.Curve:
                        case EscodeType.Arc:
                        case EscodeType.Circle1:
                        case EscodeType.Circle2:
                        case EscodeType.Circle3:
                        case EscodeType.QRarc:
                        case EscodeType.Rectangle2:
                        case EscodeType.Rectangle3:
                            // During a section replace or a split, if the node just placed is the
                            // section's start node, a new polyline is forced instead of extending
                            // the one found.
                            if ((intface.EscodeWorker.ReplaceSectionPending || intface.EscodeWorker.SplitPending)
                                && ThePointsList[lastPlacedIndex].NodeIndex == intface.EscodeWorker.ReplaceSectionData.StartNodeIndex)
                            {
                                polygonIndex = -1;
                            }
                            if (polygonIndex == -1)
                            {
                                // The new polyline holds every node placed so far, indices 0
                                // through lastPlacedIndex; with three points placed, it starts
                                // with three nodes.
                                List<int> nodeIndices = new List<int>();
                                for (int i = 0; i <= lastPlacedIndex; i++)
                                {
                                    nodeIndices.Add(ThePointsList[i].NodeIndex);
                                }
                                // This overrides the layer taken from the definition with the
                                // layer of the worker's active escode.
                                layerIndex = store.GetLayerIndex(intface.EscodeWorker.Escodes[intface.EscodeWorker.EscodeIndex].LayerName);
                                graphicspolyline = new graphicspolyline(graphicFactory.GetGraphicWrapper(GraphicType.GraphPolyPolyline), nodeIndices, layerIndex, lineStyleModelFromString, areaStyleModelFromString);
                                intface.LastSavedTemporaryElements.Add(graphicspolyline);
                                // The new polyline and its escode index are appended to the two
                                // lists together.
                                intface.LastSavedTemporaryEscodeIndics.Add(intface.EscodeWorker.EscodeIndex);
                            }
                            else if (intface.LastSavedTemporaryElements[polygonIndex].id == GraphicType.GraphPolyPolyline)
                            {
                                graphicspolyline = (graphicspolyline)intface.LastSavedTemporaryElements[polygonIndex];
                                graphicspolyline.addnode(ThePointsList[lastPlacedIndex].NodeIndex);
                            }
                            break;
                    }
                    if (graphicspolyline != null)
                    {
                        // A redraw happens only when a polyline was created or extended.
                        // CurrentGraphicID is first set to int.MaxValue and IsNodeIndex is
                        // cleared.
                        intface.CurrentGraphicID = int.MaxValue;
                        intface.IsNodeIndex = false;
                        intface.RedrawMap(RedrawMapMode.NoZoom);
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(lastSavedTemporaryElements);
                }
            }

            // This catches any point-count change not already reported by the switch, so this
            // method itself sends at most one change event per call.
            if (!changeEventSent && PointsPlaced != Mem_PointsPlaced)
            {
                intface.Send_ESChange_Event();
            }
            // Once no points remain and an earlier graphic index is known, that graphic is made
            // current again and the map is redrawn.
            if (PointsPlaced == 0 && PreviousGFXindex > -1 && intface.CurrentGraphicID != PreviousGFXindex)
            {
                intface.CurrentGraphicID = PreviousGFXindex;
                intface.IsNodeIndex = false;
                intface.RedrawMap(RedrawMapMode.NoZoom);
            }

            messback = "node_handler END";
        }

        /// <summary>
        /// Returns how many nodes a graphic type needs before it completes. -1 marks open-ended
        /// types, and any type not listed, which node_handler never counts down.
        /// </summary>
        private int GetRemainingNodesforGFx(EscodeType f)
        {
            switch (f)
            {
                case EscodeType.Point:
                case EscodeType.PermanentStation:
                case EscodeType.Text:
                case EscodeType.SymbolType:
                case EscodeType.Circle:
                case EscodeType.Circle1:
                    return 1;
                case EscodeType.Line:
                case EscodeType.OrientedSymbolType:
                case EscodeType.Circle2:
                case EscodeType.QRarc:
                case EscodeType.Rectangle2:
                    return 2;
                case EscodeType.Arc:
                case EscodeType.Circle3:
                case EscodeType.Rectangle3:
                    return 3;
                case EscodeType.None:
                case EscodeType.PolyLine:
                case EscodeType.Curve:
                    return -1;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Gives a display name per graphic type, with variants grouped under one name, such as all
        /// circle forms as "Circle". Unlisted types return an empty string.
        /// </summary>
        public string EscodeTypeName(EscodeType etype)
        {
            switch (etype)
            {
                case EscodeType.Arc:
                case EscodeType.QRarc:
                case EscodeType.QRcurve:
                    return "Arc";
                case EscodeType.Circle:
                case EscodeType.Circle1:
                case EscodeType.Circle2:
                case EscodeType.Circle3:
                    return "Circle";
                case EscodeType.Curve:
                    return "Curve";
                case EscodeType.Line:
                    return "Line";
                case EscodeType.PermanentStation:
                    return "Perm. Stn.";
                case EscodeType.Point:
                    return "Point";
                case EscodeType.PolyLine:
                    return "Polyline";
                case EscodeType.Rectangle2:
                case EscodeType.Rectangle3:
                    return "Rectangle";
                case EscodeType.SymbolType:
                case EscodeType.OrientedSymbolType:
                    return "SymbolType";
                case EscodeType.Text:
                    return "Text";
                default:
                    return "";
            }
        }

        /// <summary>
        /// This finishes a text graphic or a permanent station after its text has been asked for. A
        /// null value leaves everything unchanged, while an empty string places no text but still
        /// resets the graphic for the next one.
        /// </summary>
        public void node_handler_Continued(string textToUse)
        {
            if (textToUse == null)
            {
                return;
            }
            var changeEventSent = false;
            AllowRedo = false;
            // Only a point feature still on Text or PermanentStation is finished here; in any
            // other state only the closing checks run.
            if (definition.FeatureType == EscodeFeature.Point && (CurrentGraphic == EscodeType.Text || CurrentGraphic == EscodeType.PermanentStation))
            {
                if (textToUse != "")
                {
                    placetextgraphic(textToUse);
                }
                Started = false;
                ClearNodeIndices();
                // As in node_handler, the count restarts at the same graphic's node count, ready
                // for the next placement.
                RemainingNodes = GetRemainingNodesforGFx(CurrentGraphic);
                if (Model.Instance.ApplicationManager.mainButtonMode != MainButtonMode.EntryMenu)
                {
                    intface.Send_ESChange_Event();
                    changeEventSent = true;
                }
            }
            // Compares with Mem_PointsPlaced, which was recorded by the most recent node_handler
            // call, so a change since then is reported once.
            if (!changeEventSent && PointsPlaced != Mem_PointsPlaced)
            {
                intface.Send_ESChange_Event();
            }
            // Same restoration of the earlier graphic as at the end of node_handler.
            if (PointsPlaced == 0 && PreviousGFXindex > -1 && intface.CurrentGraphicID != PreviousGFXindex)
            {
                intface.CurrentGraphicID = PreviousGFXindex;
                intface.IsNodeIndex = false;
                intface.RedrawMap(RedrawMapMode.NoZoom);
            }
        }
    }
}
