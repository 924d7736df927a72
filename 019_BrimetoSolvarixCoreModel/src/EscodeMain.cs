using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model
{
    public partial class escode
    {
        ///обработка оставшихся NTEs и завершение работающих графических объектов
        public bool commitOnEndClose(bool closeEscodeAutomatic)
        {
            extend_close = false;
            // extend_close takes CloseOnEnd only when both extend indices are within the store's
            // ranges. Otherwise it stays false.
            if (extend_gfx >= 0 && extend_gfx < store.GraphicCount && extend_node >= 0 && extend_node < store.NodeCount)
            {
                // if need to close by closenode then need to proceed on to next phase without rendering! 
                extend_close = CloseOnEnd;
            }

            if (CloseOnEnd == false) // then has renderables
            {
                switch (CurrentGraphic)
                {
                    case EscodeType.PolyLine:
                    case EscodeType.Curve:
                        commitpolygraphics(false, closeEscodeAutomatic);
                        return true;
                    case EscodeType.ARC3:
                    case EscodeType.PAST_ARC3:
                        // An open star or sector is only committed when the remaining node count
                        // equals GetRemainingNodesforGFx(CurrentGraphic). Any other count shows a message and returns
                        // false, so nothing is drawn.
                        if (GetRemainingNodesforGFx(CurrentGraphic) == RemainingNodes)
                        {
                            commitpolygraphics(false, closeEscodeAutomatic);
                            return true;
                        }
                        else
                        {
                            intface.Messx_Simple(GetTrlText("_messx14"), GetTrlText("_Notavail")); // for now
                            return false;
                        }
                    default:
                        diagnostics.CommonDiagnostics("Should never see this (D)", DiagnosticsLevel.None);
                        break;
                }
            }
            else
            {
                switch (CurrentGraphic)
                {
                    case EscodeType.PolyLine:
                    case EscodeType.Curve:
                        // Closing a line or pipeline needs at least two placed points. The closure
                        // re-adds the first point's node so the figure ends where it began.
                        if (PointsPlaced >= 2)
                        {
                            AddNodeIndex(new escodepoint(ThePointsList[0].NodeIndex, CurrentGraphic)); // dummy closure for now
                            commitpolygraphics(false, closeEscodeAutomatic);
                            return true;
                        }
                        else
                        {
                            // An automatic close fails quietly, with no message to the user.
                            if (closeEscodeAutomatic == true)
                                return false; // if auto due to ESCDGE cmd then DEFAULT_cancel!

                            intface.Messx_Simple(GetTrlText("_messx15"), GetTrlText("_Notavail"));
                            return false;
                        }
                    case EscodeType.ARC3:
                    case EscodeType.PAST_ARC3:
                        // With one node remaining, the figure is closed on the first point, using
                        // the current graphic type.
                        if (RemainingNodes == 1)
                        {
                            AddNodeIndex(new escodepoint(ThePointsList[0].NodeIndex, CurrentGraphic)); // dummy closure for now
                            commitpolygraphics(false, closeEscodeAutomatic);
                            return true;
                        }
                        if (GetRemainingNodesforGFx(CurrentGraphic) != RemainingNodes)
                        {
                            intface.Messx_Simple(GetTrlText("_messx14"), GetTrlText("_Notavail")); // for now
                            return false;
                        }
                        // Otherwise the first point is added back as an INSERTION point before the
                        // commit.
                        AddNodeIndex(new escodepoint(ThePointsList[0].NodeIndex, EscodeType.INSERTION));
                        commitpolygraphics(false, closeEscodeAutomatic);
                        return true;
                    default:
                        diagnostics.CommonDiagnostics("Should never see this (C)", DiagnosticsLevel.None);
                        break;
                }
            }
            // Reached only for graphic types these switches don't handle. Such types are never
            // committed.
            return false;
        }
        //в undo & redo понадобится добавить обработку установки с мобилы или контроллера. Я имею ввиду случай, когда траектория с мобилы устанавливается на карте, пользователь сщелкивает два  раза и её можно откатить комндной undo. Здесь это не рассматривается, однако в методе undo достаточно определиться с типом узла из его pointid
        public void Undo()
        {
            if (InFreehand)
            {
                return;
            }
            if (PointsPlaced < 1)
            {
                // With no points placed, undo works on the last committed graphic instead of the
                // history list. It hides that graphic and moves its index to RedoGFXindex, so only
                // one step back is possible this way.
                if (PreviousGFXindex < 0)
                {
                    return;
                }
                RedoGFXindex = PreviousGFXindex;
                store.InvalidateGraphic(PreviousGFXindex);
                PreviousGFXindex = -1;
                intface.RedrawMap(RedrawMapMode.Graphics);
                return;
            }
            if (TheHistoryList.Count < 1)
            {
                diagnostics.CommonDiagnostics("_messx64", DiagnosticsLevel.None);
                return;
            }
            if (UndoIndex < 0)
            {
                // The first undo in a run (UndoIndex below zero) saves the live state as a new
                // last entry, so that a later redo has something to return to.
                escodeURrecord r = new escodeURrecord(ThePointsList, RemainingNodes, CurrentGraphic, extend_gfx, extend_node, extend_isend);
                TheHistoryList.Add(r); // prepare a fake'ish entry for return so far as required for any subsequent redo 
                if (TheHistoryList.Count > escodeconstants.maxhistory)
                {
                    TheHistoryList.RemoveAt(0); // no need to keep too many undo buffer records for it to succeed
                }
                // The entry just appended holds the current state, so the one before it (Count -
                // 2) is the last saved state to restore. If the cap has just dropped the oldest
                // entry, the count is unchanged, so this still points at the entry before the new
                // one.
                escodeURrecord rec = TheHistoryList[TheHistoryList.Count - 2]; // index is zero based for collection item restore

                RemainingNodes = rec.Remaining;
                CurrentGraphic = rec.GraphicType;
                extend_gfx = rec.extendinfo.graphicIndex;
                extend_node = rec.extendinfo.nodeIndex;
                extend_isend = rec.extendinfo.endnode;

                rec.ReinstateList(this);

                onestepback(); // loco call for this
                // UndoIndex points at the restored entry, not at the appended one. Redo can then
                // step forward onto the appended entry and get back the state from before the
                // first undo.
                UndoIndex = TheHistoryList.Count - 2; // REMEMBER A LAST DUMMY ADDED WITH ORIGINAL DATA!!
                AllowRedo = true;
                intface.Send_ESChange_Event(); // time to refresh
                intface.RedrawMap(RedrawMapMode.View);
                return;
            }
            // Later undos just move back one entry. Reaching -1 reports that there is nothing left
            // to undo, but UndoIndex stays at -1, so the next undo is treated as the first of a
            // new run.
            UndoIndex = UndoIndex - 1;
            if (UndoIndex < 0)
            {
                diagnostics.CommonDiagnostics("_messx65", DiagnosticsLevel.None);
                return;
            }
            AllowRedo = true;
            escodeURrecord tmp = TheHistoryList[UndoIndex]; // MOVE tmp copy TO restore
            RemainingNodes = tmp.Remaining;
            CurrentGraphic = tmp.GraphicType;
            extend_gfx = tmp.extendinfo.graphicIndex;
            extend_node = tmp.extendinfo.nodeIndex;
            extend_isend = tmp.extendinfo.endnode;

            tmp.ReinstateList(this);

            onestepback(); // loco call for this
            intface.Send_ESChange_Event(); // time to refresh
            intface.RedrawMap(RedrawMapMode.View);
        }
        ///content of the Redo history list will have been changed to have the previous model else it would not have worked
        public void Redo()
        {
            if (InFreehand)
            {
                return;
            }
            if (PointsPlaced < 1 && RedoGFXindex >= 0)
            {
                PreviousGFXindex = RedoGFXindex;
                store.ValidateGraphic(PreviousGFXindex); // time to include the new item
                // Sets lastgfxrendered just below the restored graphic, so the full redraw that
                // follows renders it again.
                store.lastgfxrendered = RedoGFXindex - 1;
                RedoGFXindex = -1;
                intface.RedrawMap(RedrawMapMode.Full);
                return;
            }

            if (AllowRedo == false)
            {
                diagnostics.CommonDiagnostics("_messx66", DiagnosticsLevel.None);
                return;
            }

            if (UndoIndex >= TheHistoryList.Count - 1)
            {
                diagnostics.CommonDiagnostics("_messx67", DiagnosticsLevel.None);
                return;
            }
            int thisUndoIndex = UndoIndex;
            UndoIndex = thisUndoIndex + 1; // weird!, but stated to work in this way inc per last undo, one more for redo

            escodeURrecord tmp = TheHistoryList[UndoIndex]; // MOVE tmp copy TO restore 
            RemainingNodes = tmp.Remaining;
            CurrentGraphic = tmp.GraphicType;
            extend_gfx = tmp.extendinfo.graphicIndex;
            extend_node = tmp.extendinfo.nodeIndex;
            extend_isend = tmp.extendinfo.endnode;

            tmp.ReinstateList(this);

            // Relies on ReinstateList leaving at least one placed point. If PointsPlaced is 0, the
            // index is -1 and reading the list throws.
            onestepforward(ThePointsList[PointsPlaced - 1].NodeIndex); // loco call for this
            // Redo is switched off once the appended live-state entry is reached.
            if (UndoIndex >= TheHistoryList.Count - 1)
            {
                AllowRedo = false;
            }

            intface.Send_ESUndoRedoChange_Event(CanUndo, CanRedo);
            intface.Send_ESChange_Event(); // time to refresh
            intface.RedrawMap(RedrawMapMode.View);
        }

        public bool CanUndo
        {
            get
            {
                // This condition is true when no points are placed. A pending graphic to undo
                // enables undo. If only a redo of a graphic is pending, undo is disabled.
                if (PointsPlaced >= 1 ? false : true)
                {
                    if (PreviousGFXindex >= 0)
                    {
                        return true;
                    }
                    if (RedoGFXindex >= 0)
                    {
                        return false;
                    }
                }

                if (TheHistoryList.Count > 0)
                {
                    // Undo is disabled only when UndoIndex is exactly 0. Both -1 (no undo run yet)
                    // and higher values count as undoable.
                    return (UndoIndex == 0) ? false : true;
                }
                return false;
            }
        }
        public bool CanRedo
        {
            get
            {
                if (PointsPlaced >= 1 ? false : true)
                {
                    if (RedoGFXindex >= 0)
                    {
                        return true;
                    }
                }
                // Without a pending graphic redo, redo needs AllowRedo to be set and a later
                // history entry to move to.
                if (AllowRedo == false)
                {
                    return false;
                }
                if (UndoIndex >= TheHistoryList.Count - 1)
                {
                    return false;
                }
                return true;
            }
        }
    }
}
