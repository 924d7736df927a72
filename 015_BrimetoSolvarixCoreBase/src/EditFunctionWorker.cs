/*
 * Drives three interactive edits on stored graphics: replacing a section between two picked nodes,
 * splitting a line, and moving a node. For a replace or split, FindGFXObjectToEdit narrows the
 * graphics that the store returns for the picked start and end nodes. It then either forwards the
 * one match with a follow-up signal or opens a selection dialog. ReplaceSelectGraphic or
 * StartSplitLine then builds a temporary escode from the chosen graphic's nodes and hands it to
 * the Solvarix escode worker. A node move runs MoveNode, then StartMoveNode, which parks the
 * worker's escodes, and finally FinishMoveNode, which moves the node and restores them. The
 * instance keeps the picked node index and the active and duplicate flags between these calls.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Escode;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Helper;
using Brimeto.Solvarix.Storage.Core.Model.Layer;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base
{
    public class EditFunctionWorker : IEditfunctionWorker
    {
        /// <summary>
        /// Used only to report exceptions caught in FindGFXObjectToEdit.
        /// </summary>
        private readonly IDiagnostics.IDiagnostics _idiagnostics;

        private readonly INotificationManager notificationManager;

        private readonly ITranslationManager translationManager;

        /// <summary>
        /// Provides the escode worker, signals, dialogs and redraws; MoveNode and FinishMoveNode
        /// also reach the store through it rather than through _MyStore.
        /// </summary>
        private readonly ISolvarix _MySolvarix;

        /// <summary>
        /// Read once from the ISolvarix passed to the constructor.
        /// </summary>
        private readonly IStore _MyStore;

        /// <summary>
        /// Node index chosen by MoveNode, or -1 when no move is pending; FinishMoveNode only moves
        /// a node when this is zero or more, and resets it to -1 afterwards.
        /// </summary>
        private int TempGraphicIndex = -1;

        /// <summary>
        /// Set from StartMoveNode's moveNodeDuplicate argument and passed to the store's
        /// MoveNodeMakeFree; MoveNode and FinishMoveNode reset it to false.
        /// </summary>
        private bool searchForFinalGraphic;

        /// <summary>
        /// True from StartMoveNode until FinishMoveNode; while it is true, a second StartMoveNode
        /// keeps the escodes already parked instead of overwriting the stash with the now empty
        /// live list.
        /// </summary>
        public bool MoveNodeActive { get; set; }

        /// <summary>
        /// Set by StartSplitLine once a graphic is found, and left true by FinishSplitLine only
        /// while a split is still pending.
        /// </summary>
        public bool SplitLineActive { get; set; }

        private int tempGraphicIndex
        {
            get => TempGraphicIndex;
            set => TempGraphicIndex = value;
        }

        private bool SearchForFinalGraphic
        {
            get => searchForFinalGraphic;
            set => searchForFinalGraphic = value;
        }

        /// <summary>
        /// Services come from DependencyManager, and the store used by most methods is read from
        /// the given ISolvarix at this point; all flags start false and no node is picked.
        /// </summary>
        public EditFunctionWorker(ISolvarix intaface)
        {
            _idiagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            tempGraphicIndex = -1;
            _MySolvarix = intaface;
            notificationManager = DependencyManager.Get<INotificationManager>();
            translationManager = DependencyManager.Get<ITranslationManager>();
            _MyStore = intaface.Store;
            SearchForFinalGraphic = false;
            SplitLineActive = false;
            MoveNodeActive = false;
        }

        /// <summary>
        /// Drops from the store's candidate list every polymix graphic that has an ELEMENT whose
        /// second node is the picked start or end node, and warns if any were dropped. One
        /// remaining candidate is stored as RSS.GFXindex and forwarded with the next signal;
        /// several open MBmodal_GraphicSelect. Example: three found, one polymix dropped, two left,
        /// so the warning shows and the selection dialog opens.
        /// </summary>
        public void FindGFXObjectToEdit(ReplaceSectionType RSS, GeneralSignalPlus signal)
        {
            // areasOnly and includeCurves select which search the store runs: replace-section asks with false,
            // true and every other signal with true, false.
            var areasOnly = true;
            var includeCurves = false;
            if (signal == GeneralSignalPlus.ReplaceSectionStart)
            {
                areasOnly = false;
                includeCurves = true;
            }

            // A null request returns silently, before the store is queried.
            if (RSS == null)
            {
                return;
            }

            try
            {
                var candidates = _MyStore.Request_PolyGraphics_ContainingStartEndNodes(RSS, areasOnly, includeCurves);
                var foundCount = candidates.Count;
                // i only advances when the current candidate is kept, because RemoveAt shifts the
                // next candidate into slot i.
                var i = 0;
                graphics graphics = null;
                var touchesPickedNode = false;
                while (i < candidates.Count)
                {
                    touchesPickedNode = false;
                    // Indices the store cannot resolve stay in the list and count as kept.
                    graphics = _MyStore.GFX_GetData(candidates[i]);
                    if (graphics == null)
                    {
                        i++;
                        continue;
                    }

                    // Only polymix graphics can be dropped; every other graphic type is kept.
                    if (graphics.id == GraphicType.GraphPolyMix)
                    {
                        var pmelist = (graphicspolymix)graphics;
                        foreach (polymixelement element in pmelist.pmelist)
                        {
                            switch (element.pmtype)
                            {
                                case PolymixType.ELEMENT:
                                    // Only ELEMENT entries are tested, and only at node position
                                    // 1; POINT and Arc entries never mark the graphic.
                                    if (!touchesPickedNode && (element.nodelist[1] == RSS.StartNodeIndex ||
                                                   element.nodelist[1] == RSS.EndNodeIndex))
                                    {
                                        touchesPickedNode = true;
                                    }

                                    break;
                                case PolymixType.POINT:
                                    break;
                                case PolymixType.Arc:
                                    break;
                            }
                        }
                    }

                    if (touchesPickedNode)
                    {
                        candidates.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }

                // A smaller count means at least one polymix graphic was dropped; signals other
                // than the two starts get no warning.
                if (candidates.Count != foundCount)
                {
                    if (signal == GeneralSignalPlus.ReplaceSectionStart)
                    {
                        notificationManager.SendSolvarixNotification(
                            translationManager.GetTranslationFromId("_err021"), ToastType.Warning);
                    }
                    else if (signal == GeneralSignalPlus.SplitLineStart)
                    {
                        notificationManager.SendSolvarixNotification(translationManager.GetTranslationFromId("_err025"),
                            ToastType.Warning);
                    }
                }

                // When every found candidate was dropped, neither this branch nor the _messx51
                // error runs, so the warning above is the only message.
                if (candidates.Count > 0)
                {
                    if (candidates.Count == 1)
                    {
                        // With a signal other than the two starts, the index is stored but no
                        // follow-up signal is sent.
                        RSS.GFXindex = candidates[0];
                        if (signal == GeneralSignalPlus.ReplaceSectionStart)
                        {
                            _MySolvarix.SendGeneralSignalPlus(this,
                                GeneralSignalPlus.ReplaceSectionStartToReplaceSectionSearchGFX, RSS);
                        }
                        else
                        {
                            if (signal == GeneralSignalPlus.SplitLineStart)
                            {
                                _MySolvarix.SendGeneralSignalPlus(this,
                                    GeneralSignalPlus.SplitLineStartToSplitLineSearchGFX, RSS);
                            }
                        }
                    }
                    else if (signal == GeneralSignalPlus.SplitLineStart)
                    {
                        // The same list and RSS go to the selection dialog, with INTERNAL for a
                        // split and ReplaceSection for a replace.
                        _MySolvarix.MBmodal = new MBmodal_GraphicSelect(_MySolvarix, candidates, GFXselfunc.INTERNAL, null, RSS);
                    }
                    else if (signal == GeneralSignalPlus.ReplaceSectionStart)
                    {
                        _MySolvarix.MBmodal = new MBmodal_GraphicSelect(_MySolvarix, candidates, GFXselfunc.ReplaceSection, null, RSS);
                    }
                }
                else if (foundCount == 0)
                {
                    // Reached only when the store found no candidate at all.
                    notificationManager.SendSolvarixNotification(translationManager.GetTranslationFromId("_messx51"),
                        ToastType.Error);
                }
            }
            catch (Exception e)
            {
                // Exceptions from the store lookups or the casts are logged here and not rethrown.
                _idiagnostics.CommonDiagnostics(e, "FindGFXObjectToEdit start/end pick");
            }
        }

        /// <summary>
        /// Reports to respond_selectroute whether the chosen graphic is a closed area; a missing
        /// graphic or a type not listed below counts as closed.
        /// </summary>
        public void StartGFXReplace(ReplaceSectionType RSS)
        {
            if (RSS == null) return;
            var isClosedArea = true;
            var graphics = _MyStore.GFX_GetData(RSS.GFXindex);
            if (graphics != null)
            {
                var id = graphics.id;

                switch (id)
                {
                    case GraphicType.GraphPolyPolyline:
                        isClosedArea = ((graphicspolyline) graphics).IsClosedArea(_MyStore);
                        break;
                    case GraphicType.GFX_POLYOBJECT:
                        isClosedArea = ((graphicspolyobject) graphics).IsClosedArea(_MyStore);
                        break;
                    case GraphicType.GraphPolyMix:
                        // Polymix exposes IsClosedArea as a property, while the polyline and
                        // polyobject types compute it with the store.
                        isClosedArea = ((graphicspolymix) graphics).IsClosedArea;
                        break;
                }
            }

            _MySolvarix.respond_selectroute(RSS, isClosedArea);
        }

        /// <summary>
        /// Builds the node lists that outline the section from RSS.EndNodeIndex to
        /// RSS.StartNodeIndex on the chosen graphic and loads them into a temporary escode. Polymix
        /// graphics with arcs give per-element runs; all other graphics give one flat list. For
        /// ReplaceSectionNoSplit on an open line, that list is rebuilt into two end pieces.
        /// </summary>
        public void ReplaceSelectGraphic(ReplaceSectionType RSS, GeneralSignalPlus signal)
        {
            if (RSS == null) return;
            var graphics = _MyStore.GFX_GetData(RSS.GFXindex);
            if (graphics == null) return;
            // The request is copied into the escode worker, and the two pending flags are set from
            // the signal, so at most one of them is true.
            _MySolvarix.EscodeWorker.ReplaceSectionData.CopyFrom(RSS);
            _MySolvarix.EscodeWorker.SplitPending = signal == GeneralSignalPlus.SplitLineStartToSplitLineSearchGFX;
            _MySolvarix.EscodeWorker.ReplaceSectionPending = signal == GeneralSignalPlus.ReplaceSectionNoSplit;
            Model.Model.Instance.ApplicationManager.FeatureCollect = true;
            var type = EscodeFeature.GRAPHIC;
            var escodeType = EscodeType.PolyLine;
            graphicspolymix graphicspolymix = null;
            var hasArc = false;
            // Polyobjects get the SPLITLINE escode type; polymix and polyline graphics keep
            // PolyLine.
            if (graphics.id == GraphicType.GFX_POLYOBJECT)
            {
                escodeType = EscodeType.SPLITLINE;
            }
            else if (graphics.id == GraphicType.GraphPolyMix)
            {
                graphicspolymix = (graphicspolymix)graphics;
                // OptimiseElements runs before the arc check, so the check and the runs below see
                // the optimised element list.
                graphicspolymix.OptimiseElements();
                foreach (polymixelement element in graphicspolymix.pmelist)
                {
                    if (!hasArc && element.pmtype == PolymixType.Arc)
                    {
                        hasArc = true;
                    }
                }
            }

            var sectionNodes = new List<int>();
            var elementRuns = new List<List<int>>();
            // hasArc can only be true for a polymix, so graphicspolymix is set whenever this
            // branch runs.
            if (hasArc)
            {
                var elementNodeLists = new List<List<int>>();
                foreach (polymixelement element in graphicspolymix.pmelist)
                {
                    if (element.pmtype != PolymixType.Arc)
                    {
                        var elementNodes = new List<int>(element.nodelist.Count);
                        foreach (var node in element.nodelist)
                        {
                            elementNodes.Add(node);
                        }

                        // Reversing each element and then the element order walks the whole shape
                        // in the opposite direction while keeping each element's nodes together.
                        if (RSS.reversewind)
                        {
                            elementNodes.Reverse();
                        }

                        elementNodeLists.Add(elementNodes);
                    }
                }

                if (RSS.reversewind)
                {
                    elementNodeLists.Reverse();
                }

                var endElement = -1;
                var endNode = -1;
                var endFound = false;
                // The first occurrence of the end node, by element and then by position, is where
                // the walk starts; later matches, such as a node shared by neighbouring elements,
                // are ignored.
                for (var i = 0; i < elementNodeLists.Count; i++)
                {
                    for (var j = 0; j < elementNodeLists[i].Count; j++)
                    {
                        if (!endFound && RSS.EndNodeIndex == elementNodeLists[i][j])
                        {
                            endElement = i;
                            endNode = j;
                            endFound = true;
                        }
                    }
                }

                // Example: elements [1,2,3] and [3,4,5], end 2, start 4: the walk collects 2 and 3
                // and closes run [2,3] at the element end. It then collects 3 and stops at 4, so
                // the final run becomes [3,4].
                var elementIndex = endElement;
                var nodeIndex = endNode;
                var run = new List<int>();
                // The walk starts at the end node, runs forward and wraps from the last element
                // back to the first, so it only stops if the start node is found; if the end node
                // was not found, endElement stays -1 and indexing throws.
                while (RSS.StartNodeIndex != elementNodeLists[elementIndex][nodeIndex])
                {
                    run.Add(elementNodeLists[elementIndex][nodeIndex]);
                    nodeIndex++;
                    if (nodeIndex >= elementNodeLists[elementIndex].Count)
                    {
                        elementIndex++;
                        nodeIndex = 0;
                        elementRuns.Add(run);
                        run = new List<int>();
                        if (elementIndex >= elementNodeLists.Count)
                        {
                            elementIndex = 0;
                        }
                    }
                }

                // The loop stops before adding the start node, so it is appended here to close the
                // last run.
                run.Add(RSS.StartNodeIndex);
                elementRuns.Add(run);
            }
            else
            {
                // A copy is reversed, so the stored graphic's node order stays as it is.
                var nodes = new List<int>(graphics.nodes.Count);
                foreach (var node in graphics.nodes)
                {
                    nodes.Add(node);
                }

                if (RSS.reversewind)
                {
                    nodes.Reverse();
                }

                // Only the first match of the end node is kept.
                var endPosition = -1;
                for (var k = 0; k < nodes.Count; k++)
                {
                    if (endPosition < 0 && RSS.EndNodeIndex == nodes[k])
                    {
                        endPosition = k;
                    }
                }

                var position = endPosition;
                // Example: nodes 10,11,12,13 with end 12 and start 11 give 12,13,10, wrapping past
                // the last node; the start node is added below only for the two signals listed
                // there.
                while (RSS.StartNodeIndex != nodes[position])
                {
                    sectionNodes.Add(nodes[position]);
                    position++;
                    if (position >= nodes.Count)
                    {
                        position = 0;
                    }
                }

                // Other signals leave the start node out of the section.
                if (signal == GeneralSignalPlus.ReplaceSectionNoSplit ||
                    signal == GeneralSignalPlus.SplitLineStartToSplitLineSearchGFX)
                {
                    sectionNodes.Add(RSS.StartNodeIndex);
                }
            }

            // A missing layer or line style falls back to a fixed name, and a missing area style
            // to an empty name.
            LayerModel layer = _MyStore.GetLayer(graphics.LayerIndex);
            StylePolyLineModel styleLineModel = _MyStore.GetLineStyleModel(graphics.LineStyleIndex);
            StyleAreaModel styleAreaModel = _MyStore.GetAreaStyleModel(graphics.AreaStyleIndex);
            var layerName = layer != null ? layer.Name : "default";
            var lineStyleName = styleLineModel != null ? styleLineModel.Name : "L_default";
            var areaStyleName = styleAreaModel != null ? styleAreaModel.Name : string.Empty;

            var escodeDefinition =
                new EscodeDefinition("X------X", layerName, lineStyleName, areaStyleName, ""
                    , type, escodeType, false, "", false);
            // otherPiece stays empty unless an open line is replaced without a split.
            List<int> otherPiece = new List<int>();
            switch (signal)
            {
                case GeneralSignalPlus.ReplaceSectionNoSplit:
                {
                    var startAt = -1;
                    var endAt = -1;
                    // Positions come from the stored node order, not from the possibly reversed
                    // copy above.
                    for (var l = 0; l < graphics.nodes.Count; l++)
                    {
                        if (startAt < 0 && graphics.nodes[l] == RSS.StartNodeIndex)
                        {
                            startAt = l;
                        }

                        if (endAt < 0 && graphics.nodes[l] == RSS.EndNodeIndex)
                        {
                            endAt = l;
                        }
                    }

                    // For an open line the walked section is discarded. Without reversewind, nodes
                    // 1 to 6 with start at index 1 and end at index 4 give section 5,6 and
                    // otherPiece 1,2. With reversewind the section runs from the end node back to
                    // the first node, and otherPiece from the last node back to the start node.
                    if (!RSS.ReplaceIsClosedArea)
                    {
                        sectionNodes.Clear();
                        if (RSS.reversewind)
                        {
                            for (var m = endAt; m >= 0; m--)
                            {
                                sectionNodes.Add(graphics.nodes[m]);
                            }

                            for (var n = graphics.nodes.Count - 1; n >= startAt; n--)
                            {
                                otherPiece.Add(graphics.nodes[n]);
                            }
                        }
                        else
                        {
                            for (var m = endAt; m < graphics.nodes.Count; m++)
                            {
                                sectionNodes.Add(graphics.nodes[m]);
                            }

                            for (var n = 0; n <= startAt; n++)
                            {
                                otherPiece.Add(graphics.nodes[n]);
                            }
                        }
                    }

                    break;
                }
                // A split keeps the walked section as built above.
                case GeneralSignalPlus.SplitLineStartToSplitLineSearchGFX:
                    break;
            }

            // The filled escode is handed to the escode worker first, and only then is the start
            // node reported to the worker's node handler.
            var escode = new escode(_MySolvarix, DependencyManager.Get<IGraphicsFactory>(), escodeDefinition, 999);
            escode.FillTemporayGraphicToEditGraphics(sectionNodes, otherPiece, elementRuns, -1);
            _MySolvarix.EscodeWorker.FillReplaceGraphicIFeature(escode);
            _MySolvarix.EscodeWorker.NodeIndexEventHandler(RSS.StartNodeIndex);
        }

        /// <summary>
        /// Records the picked node and checks every non-deleted free node other than itself for one
        /// whose required nodes include it. Without such a dependant the move starts at once. With
        /// one, a three-option choice dialog is shown and StartMoveNode is not called here.
        /// </summary>
        public void MoveNode(MoveNodeType moveData)
        {
            if (moveData == null)
            {
                return;
            }

            tempGraphicIndex = moveData.nodeIndex;
            var noDependant = true;
            for (var i = 0; i < _MySolvarix.Store.NODE_FreenodeCount; i++)
            {
                // After the first dependant is found, the remaining iterations are skipped.
                if (!noDependant || i == moveData.nodeIndex)
                {
                    continue;
                }

                var freenode = (freenode) _MySolvarix.Store.NODE_GetData(i, PointType.LINE);
                if (freenode != null && !PointsstatusHelper.IsDeleted(freenode.status))
                {
                    List<int> requiredNodes = freenode.AllRequiredNodes(_MySolvarix.Store);
                    if (requiredNodes.Count > 0 && requiredNodes.Contains(tempGraphicIndex))
                    {
                        noDependant = false;
                    }
                }
            }

            // Reset here so a move started from this method never carries an earlier duplicate
            // flag.
            SearchForFinalGraphic = false;
            if (!noDependant)
            {
                List<string> options = new List<string>
                {
                    translationManager.GetTranslationFromId("_messBx192"),
                    translationManager.GetTranslationFromId("_messBx193"),
                    translationManager.GetTranslationFromId("_Cancel")
                };

                _MySolvarix.ChoiceDialog(translationManager.GetTranslationFromId("edit_movenode"),
                    translationManager.GetTranslationFromId("_messBx191"), options,
                    ChoiceAlertID.CHOURGENTSIMPLEMOVENODE, null);
            }
            else
            {
                StartMoveNode(false);
            }
        }

        /// <summary>
        /// Parks the worker's escodes in EscodeTempStore, empties the live list and saves
        /// EscodeIndex; FinishMoveNode reverses each of these steps.
        /// </summary>
        public void StartMoveNode(bool moveNodeDuplicate)
        {
            if (!MoveNodeActive)
            {
                List<escode> escodeTempStore = _MySolvarix.EscodeWorker.EscodeTempStore;
                escodeTempStore.Clear();
                foreach (escode escode in _MySolvarix.EscodeWorker.Escodes)
                {
                    escodeTempStore.Add(escode);
                }

                _MySolvarix.EscodeWorker.Escodes.Clear();
                _MySolvarix.EscodeWorker.BeforeMoveEscodeIndex = _MySolvarix.EscodeWorker.EscodeIndex;
                // After the clear the count is zero, so the index becomes -1.
                _MySolvarix.EscodeWorker.EscodeIndex = _MySolvarix.EscodeWorker.Escodes.Count - 1;
            }

            // Kept until FinishMoveNode passes it to the store.
            SearchForFinalGraphic = moveNodeDuplicate;
            MoveNodeActive = true;
            notificationManager.SendSolvarixNotification(
                translationManager.GetTranslationFromId("_messBx195"), ToastType.Info);
        }

        /// <summary>
        /// Opens a split on the first graphic in LSSplit.GFXindices. The request is copied into the
        /// escode worker and a split is marked pending. A two-node temporary graphic from the start
        /// node to the end node is then added as the split-line feature.
        /// </summary>
        public void StartSplitLine(LineSplitType LSSplit)
        {
            if (LSSplit == null || !LSSplit.Valid)
            {
                notificationManager.SendSolvarixNotification(
                    translationManager.GetTranslationFromId("_err028"), ToastType.Error);
                return;
            }

            graphics graphics = _MyStore.GFX_GetData(LSSplit.GFXindices[0]);
            // A missing graphic returns silently, before SplitLineActive or SplitPending are set.
            if (graphics == null)
            {
                return;
            }

            _MySolvarix.EscodeWorker.LineSplitData.CopyFrom(LSSplit);
            _MySolvarix.EscodeWorker.SplitPending = true;
            var feature = EscodeFeature.GRAPHIC;
            var escodeType = EscodeType.REPLACESECTION;
            SplitLineActive = true;
            LayerModel layer = _MyStore.GetLayer(graphics.LayerIndex);
            StylePolyLineModel styleLineModel = _MyStore.GetLineStyleModel(graphics.LineStyleIndex);
            StyleAreaModel styleAreaModel = _MyStore.GetAreaStyleModel(graphics.AreaStyleIndex);
            string layerName = layer != null ? layer.Name : "default";
            var lineStyleName = styleLineModel != null ? styleLineModel.Name : "L_default";
            var areaStyleName = styleAreaModel != null ? styleAreaModel.Name : string.Empty;
            EscodeDefinition escodeDefinition =
                new EscodeDefinition("empty", layerName, lineStyleName, areaStyleName, "",
                    feature, escodeType, false, "", false);
            escode escode = new escode(_MySolvarix, DependencyManager.Get<IGraphicsFactory>(), escodeDefinition, 9999);
            List<int> rewind = new List<int>();
            rewind.Add(LSSplit.StartNodeIndex);
            rewind.Add(LSSplit.EndNodeIndex);
            // Unlike ReplaceSelectGraphic, no other piece or element runs are passed, and the
            // escode's own UniqueID is given in place of -1.
            escode.FillTemporayGraphicToEditGraphics(rewind, null, null, escode.UniqueID);
            _MySolvarix.EscodeWorker.AddSplitLineGraphicIFeature(escode);
            notificationManager.SendSolvarixNotification(
                translationManager.GetTranslationFromId("_messBx196"), ToastType.Info);
        }

        /// <summary>
        /// SplitLineActive ends true only when PerformSplitLineAtNode reports success and the
        /// worker still has a split pending. Because it is set false first, the last branch always
        /// applies in that case. Example: a done split with nothing pending leaves it false.
        /// </summary>
        public void FinishSplitLine(coord node)
        {
            SplitLineActive = false;
            var splitDone = _MySolvarix.EscodeWorker.PerformSplitLineAtNode(node, true);
            if (!_MySolvarix.EscodeWorker.SplitPending | !splitDone)
            {
                SplitLineActive = false;
            }
            else if (!SplitLineActive)
            {
                SplitLineActive = true;
            }
        }

        /// <summary>
        /// Ends a node move: the node picked by MoveNode is moved to c (an invalid c, as sent on
        /// cancel, moves nothing), and the escodes saved by StartMoveNode are put back.
        /// </summary>
        public void FinishMoveNode(coord c, bool isGNSSPoint)
        {
            // The move uses the duplicate flag set by StartMoveNode, so it must run before the
            // flags are reset below.
            if (MoveNodeActive && tempGraphicIndex >= 0)
            {
                _MySolvarix.Store.MoveNodeMakeFree(SearchForFinalGraphic, tempGraphicIndex, c, isGNSSPoint);
            }

            if (MoveNodeActive)
            {
                List<escode> escodeTempStore = _MySolvarix.EscodeWorker.EscodeTempStore;
                _MySolvarix.EscodeWorker.Escodes.Clear();
                foreach (escode escode in escodeTempStore)
                {
                    _MySolvarix.EscodeWorker.Escodes.Add(escode);
                }

                escodeTempStore.Clear();
                // The index saved by StartMoveNode is restored after the live list has been
                // rebuilt from the stash.
                _MySolvarix.EscodeWorker.EscodeIndex = _MySolvarix.EscodeWorker.BeforeMoveEscodeIndex;
            }

            // All move state is reset even when no move was active, so a call without a started
            // move still leaves the worker idle.
            tempGraphicIndex = -1;
            SearchForFinalGraphic = false;
            MoveNodeActive = false;
            // The map is redrawn after every call, whether or not a node was moved.
            _MySolvarix.RedrawMap(RedrawMapMode.UpdateStoreOnly);
        }
    }
}
