/*
 * A modal edit step that lets the user pick a start point and an end point on the map, turns each
 * one into a store node, and hands the node pair on through a general signal chosen by the work
 * mode. Both constructors run CommonInit, which hooks the coordinate and redraw events, shows the
 * button bar and focuses the graphic. Button presses reach BroadcastHandler. The start and end
 * buttons call PickStart or PickEnd, which latch the button, set one picking flag and request a
 * snap, and the next SendCoords event records that pick. Splitlinear mode uses its own button ids
 * and submits with TBAR_DO, while the other modes submit with TBAR_BACK.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Tools;
using Kolor = System.Drawing.Color;

namespace Brimeto.Solvarix.Core.Base.Workflows
{
    public partial class MBmodal_StartEnd : MBmodal_Parent
    {
        /// <summary>
        /// Passes -1 as the graphic index, so a partdelete step built this way starts with nothing
        /// in selectedGraphics.
        /// </summary>
        public MBmodal_StartEnd(ISolvarix iface, StartEndMode workmode)
         : base(iface)
        {
            this.CommonInit(workmode, -1);
        }

        /// <summary>
        /// In partdelete mode a non-negative GFXindex is the graphic the step works on; it is
        /// preselected and later sent with the node pair.
        /// </summary>
        public MBmodal_StartEnd(ISolvarix iface, StartEndMode workmode, int GFXindex)
         : base(iface)
        {
            this.CommonInit(workmode, GFXindex);
        }

        private Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics;
        private ITranslationManager translationManager;
        private INotificationManager notificationManager;
        private bool startPicked;
        /// <summary>
        /// Each of these flags becomes true only after send_coord_handler has accepted a point that
        /// does not coincide with the other pick; TBAR_BACK and FetchValidSplittables need both.
        /// </summary>
        private bool endPicked;
        /// <summary>
        /// Only one of pickingStart and pickingEnd is set at a time, because PickStart and PickEnd
        /// each clear the other; send_coord_handler clears both after every event.
        /// </summary>
        private bool pickingStart;
        private bool pickingEnd;
        private coord startCoord;
        private coord endCoord;
        private bool coincident;
        /// <summary>
        /// Store node indices returned by EnsureNodeExists for the picked coordinates; they are the
        /// values sent in the signals.
        /// </summary>
        private int startNode;
        private int endNode;
        private StartEndMode workMode;
        private List<M_buttonbarfunc> buttonList;
        /// <summary>
        /// -1 means no graphic; partdelete passes this value in its ReplaceSectionType.
        /// </summary>
        private int graphicIndex = -1;
        /// <summary>
        /// Filled only for partdelete and emptied by ResetSelection.
        /// </summary>
        private List<graphics> selectedGraphics = new List<graphics>();

        public void CommonInit(StartEndMode workmode, int GFXindex)
        {
            this.diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
            this.translationManager = DependencyManager.Get<ITranslationManager>();
            this.notificationManager = DependencyManager.Get<INotificationManager>();

            // Logs the mode at Info level when the step opens.
            this.diagnostics.CommonDiagnostics("Start/End pick: start GFX " + workmode.ToString(), DiagnosticsLevel.Info);

            this.workMode = workmode;
            this.graphicIndex = GFXindex;

            this.SetMyFunction(toolboxtypes.EDIT, toolboxcategory.EDIT_STARTEND);

            // These subscriptions are removed again in ClearHandlers.
            this.Intface.SendCoords += this.send_coord_handler;
            this.Intface.RedrawMapEndEvent += this.OnRedrawMapEnd;

            this.buttonList = this.BuildButtonList();
            this.Intface.SendMainModalEvent("", this.buttonList, M_buttonbarfunc.NULL, false, EntryMode);
            this.Intface.SendFocusGraphic(true);

            // A partdelete step built without a graphic index skips this, so selectedGraphics
            // stays empty.
            if (this.workMode == StartEndMode.partdelete && this.graphicIndex >= 0)
            {
                this.selectedGraphics.Add(this.Intface.Store.GFX_GetData(this.graphicIndex));
            }
        }

        /// <summary>
        /// The none mode and any unlisted mode both give a single space instead of a translated
        /// title.
        /// </summary>
        public override string Name
        {
            get
            {
                switch (this.workMode)
                {
                    case StartEndMode.none: return " ";
                    case StartEndMode.replace: return this.translationManager.GetTranslationFromId("edit_replace");
                    case StartEndMode.areasplit: return this.translationManager.GetTranslationFromId("edit_areasplit");
                    case StartEndMode.partdelete: return this.translationManager.GetTranslationFromId("edit_partdelete");
                    case StartEndMode.splitlinear: return this.translationManager.GetTranslationFromId("edit_splitline");
                    default: return " ";
                }
            }
        }

        protected override void BroadcastHandler(object sender, MainButtonEventArgs e)
        {
            M_buttonbarfunc msg = e.func;

            switch (msg)
            {
                case M_buttonbarfunc.TBAR_START:
                case M_buttonbarfunc.TBAR_DO_SEL_ON:
                    {
                        this.PickStart();
                        break;
                    }

                case M_buttonbarfunc.TBAR_END:
                case M_buttonbarfunc.TBAR_BACK_SEL_ON:
                    {
                        this.PickEnd();
                        break;
                    }

                // Only splitlinear acts on TBAR_DO; in any other mode the press does nothing.
                case M_buttonbarfunc.TBAR_DO:
                    {
                        if (this.workMode == StartEndMode.splitlinear)
                        {
                            // If no line graphic holds both nodes, for example because a pick is
                            // missing, the list is empty, a notification is shown and the step
                            // stays open.
                            List<int> naklada = this.FetchValidSplittables();

                            if (naklada.Count > 0)
                            {
                                // The step closes and releases graphic focus before the split
                                // signal goes out with the node pair and the graphic indexes.
                                this.Close(true);
                                this.Intface.SendFocusGraphic(false);
                                this.Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.NNZetReplaceSectionEx, new LineSplitType(this.startNode, this.endNode, naklada));
                            }
                            else
                            {
                                this.notificationManager.SendSolvarixNotification(this.translationManager.GetTranslationFromId("_err026"), ToastType.Info);
                            }
                        }

                        break;
                    }

                // TBAR_BACK sends the chosen start and end nodes only when both startPicked and
                // endPicked are set; otherwise the step stays open.
                case M_buttonbarfunc.TBAR_BACK:
                    {
                        if (!this.startPicked || !this.endPicked)
                        {
                            break;
                        }

                        this.Close(true);
                        this.Intface.SendFocusGraphic(false);

                        // Splitlinear has no case here, so in that mode TBAR_BACK closes the step
                        // without sending a signal.
                        switch (this.workMode)
                        {
                            case StartEndMode.none: break;
                            case StartEndMode.replace: this.Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.ReplaceSectionStart, new ReplaceSectionType(this.startNode, this.endNode)); break;
                            case StartEndMode.areasplit: this.Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.NNZetReplaceSectionArea, new ReplaceSectionType(this.startNode, this.endNode)); break;
                            case StartEndMode.partdelete: this.Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.NNZetReplaceSectionPartDelete, new ReplaceSectionType(this.startNode, this.endNode, this.graphicIndex, false)); break;
                        }

                        break;
                    }

                // Closes the step without sending any picks.
                case M_buttonbarfunc.TBAR_UNDO_POINT:
                    {
                        this.Close(true);
                        this.Intface.SendFocusGraphic(false);
                        break;
                    }
            }

            return;
        }

        protected override void ClearHandlers()
        {
            this.Intface.SendCoords -= this.send_coord_handler;
            this.Intface.RedrawMapEndEvent -= this.OnRedrawMapEnd;
        }

        /// <summary>
        /// Runs only while a pick is waiting for a point; it ends search mode, cancels store
        /// selections and then drops both earlier picks through ResetSelection.
        /// </summary>
        protected override void CancelProcesses()
        {
            if (this.pickingStart || this.pickingEnd)
            {
                IStore store = this.Intface.Store;
                store.endsearchmode(this);

                this.pickingStart = false;
                this.pickingEnd = false;

                this.Intface.Store.cancelallselections();
                this.ResetSelection();
            }
        }

        protected override void CleanupResources()
        {
            return;
        }

        /// <summary>
        /// Ends search mode whatever the picking flags say.
        /// </summary>
        public override void CleanPrematureSearchExit()
        {
            this.Intface.Store.endsearchmode(this);
        }

        public override bool Recalculate()
        {
            return true;
        }

        /// <summary>
        /// Keeps an existing non-empty button list and builds a new one only if it is missing or
        /// empty, then resends the bar.
        /// </summary>
        public override void ReCreateButtons()
        {
            List<M_buttonbarfunc> oldlist = this.buttonList;

            if (oldlist == null || oldlist.Count == 0)
            {
                this.buttonList = this.BuildButtonList();
            }

            this.Intface.SendMainModalEvent("", this.buttonList, M_buttonbarfunc.NULL, false, EntryMode);

            // The latch state of the two pick buttons is restored from the pick flags, using the
            // splitlinear ids in that mode.
            M_buttonbarfunc fun8 = M_buttonbarfunc.TBAR_START, fun0 = M_buttonbarfunc.TBAR_END;

            this.Intface.SendFocusGraphic(true);
            if (this.workMode == StartEndMode.splitlinear)
            {
                fun8 = M_buttonbarfunc.TBAR_DO_SEL_ON;
                fun0 = M_buttonbarfunc.TBAR_BACK_SEL_ON;
            }

            this.Intface.Send_LatchButton_Event(fun8, this.startPicked);
            this.Intface.Send_LatchButton_Event(fun0, this.endPicked);
        }

        private void PickStart()
        {
            // Stops a pick already in progress before a new one starts, so only one search is
            // active at a time.
            this.EndSearch();

            M_buttonbarfunc mbfunc = M_buttonbarfunc.TBAR_START;

            if (this.workMode == StartEndMode.splitlinear)
            {
                mbfunc = M_buttonbarfunc.TBAR_DO_SEL_ON;
            }

            this.Intface.Send_LatchButton_Event(mbfunc, true);

            this.pickingStart = true;
            this.pickingEnd = false;

            this.RequestSnap();
        }

        private void PickEnd()
        {
            this.EndSearch();

            M_buttonbarfunc mgfunc = M_buttonbarfunc.TBAR_END;

            if (this.workMode == StartEndMode.splitlinear)
            {
                mgfunc = M_buttonbarfunc.TBAR_BACK_SEL_ON;
            }

            this.Intface.Send_LatchButton_Event(mgfunc, true);

            this.pickingStart = false;
            this.pickingEnd = true;

            this.RequestSnap();
        }

        /// <summary>
        /// The snap request uses DODGE, the only message id that send_coord_handler accepts as a
        /// pick.
        /// </summary>
        private void RequestSnap()
        {
            this.Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.NNZetRequestSnap, new RequestSnapEventArgs(messageid.DODGE, snapPointMode.Use_Only_When_Available));
            this.Intface.Store.Request_Node_in_Circle(false);
        }

        public void send_coord_handler(object sender, SendCoordsEventArgs e)
        {
            // Ends search mode while a pick is active; with no pick active it calls Request_Null
            // instead.
            if (this.pickingStart || this.pickingEnd)
            {
                this.Intface.Store.endsearchmode(this);
            }
            else
            {
                IStore store = this.Intface.Store;
                store.Request_Null();
            }

            coord aim;

            // Only the first coordinate in the event is used.
            if (e.list.Count > 0)
            {
                aim = e.list[0];

                // A coordinate with a negative type, or one sent under another message id, is
                // ignored: nothing is stored and the markers are not refreshed.
                if (e.messID == messageid.DODGE && aim.type >= 0)
                {
                    if (this.pickingStart)
                    {
                        this.startCoord = new coord(aim.x, aim.y, aim.z, aim.type);

                        this.startNode = this.Intface.Store.EnsureNodeExists(this.startCoord);

                        // The flag is set before CheckCoincident because that check runs only when
                        // both flags are true. Example: start at (5,5), then end at (5,5): the
                        // check returns true and startPicked drops back to false, while endPicked
                        // stays set.
                        this.startPicked = true;
                        this.coincident = this.CheckCoincident();

                        this.startPicked = !this.coincident;
                    }
                    else if (this.pickingEnd)
                    {
                        this.endCoord = new coord(aim.x, aim.y, aim.z, aim.type);

                        this.endNode = this.Intface.Store.EnsureNodeExists(this.endCoord);

                        // As with the start pick, a point that coincides with the start leaves
                        // endPicked false, so TBAR_BACK will not submit, although endCoord and
                        // endNode now hold the rejected point.
                        this.endPicked = true;
                        this.coincident = this.CheckCoincident();

                        this.endPicked = !this.coincident;
                    }

                    this.RefreshFocus();
                }
            }
            else
            {
                // An empty list shows a message in the top strip for 1000 ms.
                this.Intface.SendTopMessageStripEvent(this.translationManager.GetTranslationFromId("_tbds_Mess14") + "\n" + this.translationManager.GetTranslationFromId("_tbds_Mess15"), true, 1000, false);

                // The button is unlatched only if this pick had never succeeded; an earlier valid
                // start keeps its latch on.
                if (this.pickingStart && !this.startPicked)
                {
                    M_buttonbarfunc foo = M_buttonbarfunc.TBAR_START;

                    if (this.workMode == StartEndMode.splitlinear)
                    {
                        foo = M_buttonbarfunc.TBAR_DO_SEL_ON;
                    }

                    this.startPicked = false;

                    this.Intface.Send_LatchButton_Event(foo, this.startPicked);
                }

                if (this.pickingEnd && !this.endPicked)
                {
                    M_buttonbarfunc foo = M_buttonbarfunc.TBAR_END;

                    if (this.workMode == StartEndMode.splitlinear)
                    {
                        foo = M_buttonbarfunc.TBAR_BACK_SEL_ON;
                    }

                    this.endPicked = false;

                    this.Intface.Send_LatchButton_Event(foo, this.endPicked);
                }
            }

            // Each button press accepts only one coordinate event; a further point needs another
            // press.
            this.pickingStart = false;
            this.pickingEnd = false;
        }

        /// <summary>
        /// Puts the start and end markers back after each map redraw.
        /// </summary>
        private void OnRedrawMapEnd(object oy, EventArgs oz)
        {
            this.ShowFocus();
        }

        /// <summary>
        /// Both lists share one layout with NULL at each end: two pick buttons, then submit, then
        /// undo.
        /// </summary>
        private List<M_buttonbarfunc> BuildButtonList()
        {
            if (this.workMode == StartEndMode.splitlinear)
            {
                return this.Intface.prepare_MB_List(M_buttonbarfunc.NULL, M_buttonbarfunc.TBAR_DO_SEL_ON, M_buttonbarfunc.TBAR_BACK_SEL_ON, M_buttonbarfunc.TBAR_DO, M_buttonbarfunc.TBAR_UNDO_POINT, M_buttonbarfunc.NULL);
            }
            else
            {
                return this.Intface.prepare_MB_List(M_buttonbarfunc.NULL, M_buttonbarfunc.TBAR_START, M_buttonbarfunc.TBAR_END, M_buttonbarfunc.TBAR_BACK, M_buttonbarfunc.TBAR_UNDO_POINT, M_buttonbarfunc.NULL);
            }
        }

        /// <summary>
        /// Does nothing unless a pick is in progress; otherwise it ends search mode and cancels the
        /// snap with BACKSPACE and Use_Nothing.
        /// </summary>
        private void EndSearch()
        {
            if (!this.pickingStart && !this.pickingEnd)
            {
                return;
            }

            this.Intface.Store.endsearchmode(this);
            this.Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.NNZetRequestSnap, new RequestSnapEventArgs(messageid.BACKSPACE, snapPointMode.Use_Nothing));
        }

        /// <summary>
        /// Returns true, and shows a message for 2000 ms, only when both picks are set and
        /// SolvarixMath.coincidentxy reports the parsed coordinates as coincident.
        /// </summary>
        private bool CheckCoincident()
        {
            string message;
            string ID;

            if (this.startPicked && this.endPicked)
            {
                if (SolvarixMath.coincidentxy(Parser.Parse(this.startCoord), Parser.Parse(this.endCoord)))
                {
                    ID = this.translationManager.GetTranslationFromId("_StartEndMess1");
                    message = this.translationManager.GetTranslationFromId("_StartEndMess2");

                    // Replace and none keep the default title and text, while the other modes show
                    // a mode-specific title above the _StartEndMess1 text.
                    switch (this.workMode)
                    {
                        case StartEndMode.none: break;
                        case StartEndMode.replace: break;
                        case StartEndMode.areasplit: ID = this.translationManager.GetTranslationFromId("_aa_Error"); message = this.translationManager.GetTranslationFromId("_StartEndMess1"); break;
                        case StartEndMode.partdelete: ID = "Part delete"; message = this.translationManager.GetTranslationFromId("_StartEndMess1"); break;
                        case StartEndMode.splitlinear: ID = "Split line"; message = this.translationManager.GetTranslationFromId("_StartEndMess1"); break;
                    }

                    this.Intface.SendTopMessageStripEvent(ID + "\n" + message, true, 2000, true);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Clears the focus markers and adds one marker labelled 1 for the start and one labelled 2
        /// for the end; a missing pick gets coord.Invalid in its slot.
        /// </summary>
        private void ShowFocus()
        {
            IStore store = this.Store;

            store.newfocus(48);

            if (this.startPicked)
            {
                this.Store.addtofocus(this.startCoord, Kolor.Red, "1");
            }
            else
            {
                this.Store.addtofocus(coord.Invalid, Kolor.Red, "1");
            }

            if (this.endPicked)
            {
                this.Store.addtofocus(this.endCoord, Kolor.Red, "2");
            }
            else
            {
                this.Store.addtofocus(coord.Invalid, Kolor.Red, "2");
            }

            // The map is redrawn only when at least one pick exists, after clearing the current
            // node and graphic so that no single item is shown as the current one.
            if (this.startPicked || this.endPicked)
            {
                this.Intface.IsNodeIndex = false;
                this.Intface.CurrentGraphicID = -1;
                this.Intface.RedrawMap(RedrawMapMode.No_Invalidate_Selection);
            }
        }

        /// <summary>
        /// Called after each accepted coordinate event.
        /// </summary>
        private void RefreshFocus()
        {
            this.ShowFocus();
        }

        /// <summary>
        /// The line and polyline graphics that run through both picked nodes; empty until both
        /// are picked.
        /// </summary>
        private List<int> FetchValidSplittables()
        {
            var result = new List<int>();

            if (!this.startPicked || !this.endPicked)
            {
                return result;
            }

            var gfxList = this.Intface.Store.GraphicModelList;

            // The returned values are positions in GraphicModelList, not graphic ids.
            for (int i = 0; i < gfxList.Count; i++)
            {
                var gfx = gfxList[i];

                // Graphics with no node list are skipped. Both nodes must appear, in any order and
                // not always next to each other. Example: a polyline with nodes [3,7,9,12], start
                // 9 and end 3, is included.
                if ((gfx is Brimeto.Solvarix.Storage.Core.Model.Graphic.LineGraphicModel || gfx is Brimeto.Solvarix.Storage.Core.Model.Graphic.PolyLineGraphicModel)
                    && gfx.NodeIndices != null && gfx.NodeIndices.Contains(this.startNode) && gfx.NodeIndices.Contains(this.endNode))
                {
                    result.Add(i);
                }
            }

            return result;
        }

        /// <summary>
        /// Forgets both picks and the graphics chosen for the step, and clears their markers.
        /// </summary>
        private void ResetSelection()
        {
            // Called from CancelProcesses, which stops an unfinished pick, and leaves the step
            // open with both picks empty.
            this.startPicked = false;
            this.endPicked = false;
            this.selectedGraphics.Clear();
            this.Store.killfocus();
        }
    }
}
