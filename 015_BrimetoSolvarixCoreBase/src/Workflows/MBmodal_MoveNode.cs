/*
 * A modal step that lets the user pick an existing node and then hands it on as a move request.
 * The constructor shows the button bar, subscribes to coordinate and mouse events and calls Start,
 * which turns on snapping and asks the store for a node pick. When coordinates arrive,
 * send_coord_handler ends the search, stores the first coordinate through Store.EnsureNodeExists
 * and redraws the focus marks. The ADDNODE latch then closes the step and broadcasts a MoveNode
 * event with the index and coordinate, while back or CHANGE_STATION closes without sending it. The
 * stillsearching flag, shared by Start, cleanupfunc, CancelProcesses and the coordinate handler,
 * decides whether search mode still has to be ended.
 */
using Brimeto.Solvarix.Core.Base.Storage;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Vce.Geometry;
using System.Collections.Generic;
using Brimeto.Solvarix.IDiagnostics;
using Kolor = System.Drawing.Color;

namespace Brimeto.Solvarix.Core.Base.Workflows
{
    using IDiagnostics = Brimeto.Solvarix.IDiagnostics.IDiagnostics;

    public partial class MBmodal_MoveNode : MBmodal_Parent
    {
        private readonly IDiagnostics m_diagnostics;
        private readonly ITranslationManager translationManager;
        INotificationManager NoMan;
        /// <summary>
        /// Copy of the picked coordinate; it only means something while isCoordPicked is true.
        /// </summary>
        coord coordPicked;
        bool isCoordPicked;

        /// <summary>
        /// Index returned by Store.EnsureNodeExists; a negative value means no node, and
        /// isCoordPicked follows it.
        /// </summary>
        int IndexInCoords;

        /// <summary>
        /// True from Start until the next coordinate delivery or cancel, and guards the calls to
        /// endsearchmode.
        /// </summary>
        bool stillsearching;

        /// <summary>
        /// Cached button list, rebuilt by ReCreateButtons when null or empty.
        /// </summary>
        List<M_buttonbarfunc> bbl;

        public MBmodal_MoveNode(ISolvarix iface) : base(iface)
        {
            m_diagnostics = DependencyManager.Get<IDiagnostics>();
            translationManager = DependencyManager.Get<ITranslationManager>();
            NoMan = DependencyManager.Get<INotificationManager>();
            m_diagnostics.CommonDiagnostics("Start move node function");

            bbl = prepbuttbarlist();
            Intface.SendMainModalEvent("", bbl, M_buttonbarfunc.NO, false, EntryMode);
            SetMyFunction(toolboxtypes.movenode, toolboxcategory.node);
            // Both handlers are attached before Start so that the reply to its pick request is
            // received; ClearHandlers detaches the same two.
            Intface.SendCoords += send_coord_handler;
            Intface.MouseDownEvent += mouse_down_handler;
            Intface.SendFocusGraphic(true);
            this.Start();
        }

        public override string Name => translationManager.GetTranslationFromId("edit_movenode");

        /// <summary>
        /// There is nothing to recompute here, so this always reports false.
        /// </summary>
        public override bool Recalculate()
        {
            return false;
        }

        protected override void BroadcastHandler(object sender, MainButtonEventArgs e)
        {
            M_buttonbarfunc which_buttpressed = e.func;

            switch (which_buttpressed)
            {
                // Pressing the move latch again restarts the pick, ending any search still
                // running.
                case M_buttonbarfunc.MOVENODE_latch:
                    this.Start();
                    break;
                case M_buttonbarfunc.ADDNODE_latch:
                    // The move is confirmed only once a node has been picked; otherwise the user
                    // is told to try again and the step stays open.
                    if (isCoordPicked)
                    {
                        m_diagnostics.CommonEvent("Start_MOVE_NODE");
                        Close(true);
                        Intface.SendFocusGraphic(false);
                        // The event carries the stored index and coordinate, which stay set after
                        // Close and focus cleanup.
                        Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.MoveNode_Event,
                            new MoveNodeType(IndexInCoords, coordPicked));
                    }
                    else
                    {
                        NoMan.SendSolvarixNotification("No node selected. Try again!",
                            ToastType.Info);
                    }

                    break;
                case M_buttonbarfunc.CHANGE_STATION:
                    Close(true);
                    Intface.SendFocusGraphic(false);
                    break;
            }
        }

        public override bool HandleBack()
        {
            // Returns true to report the back press as handled.
            Close(true);
            Intface.SendFocusGraphic(false);
            return true;
        }

        protected override void ClearHandlers()
        {
            Intface.SendCoords -= send_coord_handler;
            Intface.MouseDownEvent -= mouse_down_handler;
        }

        /// <summary>
        /// Ends search mode only if it is active, then drops selections and the focus marks.
        /// </summary>
        protected override void CancelProcesses()
        {
            if (stillsearching)
            {
                Intface.Store.endsearchmode(this);
            }

            stillsearching = false;
            Intface.Store.cancelallselections();
            move_point();
        }

        public override void CleanPrematureSearchExit()
        {
            // Ends search mode without checking stillsearching.
            Intface.Store.endsearchmode(this);
        }

        public override void RedrawFocusGraphics()
        {
            make_focus();
        }

        public override void ReCreateButtons()
        {
            if (bbl == null || bbl.Count == 0)
            {
                bbl = prepbuttbarlist();
            }

            Intface.SendMainModalEvent("", bbl, M_buttonbarfunc.NO, false, EntryMode);

            Intface.SendFocusGraphic(true);
            // The move latch is shown pressed only when a node is already picked.
            Intface.Send_LatchButton_Event(M_buttonbarfunc.MOVENODE_latch, isCoordPicked);
        }

        void mouse_down_handler(object sender, MouseCoordEventArgs e)
        {
            // Redraws only when there is a picked node to show.
            if (isCoordPicked)
            {
                refresh_focus();
            }
        }

        public void send_coord_handler(object sender, SendCoordsEventArgs e)
        {
            // Search mode and snapping are switched off on any delivery; if no search was running,
            // the store is sent a null request instead.
            if (stillsearching)
            {
                Intface.Store.endsearchmode(this);
                Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.RequestSnap_Event,
                    new RequestSnapEventArgs(messageid.nullmessid, snapPointMode.nosnap));
            }
            else
            {
                Intface.Store.Request_Null();
            }

            if (e.list.Count > 0)
            {
                // Only the first coordinate of the list is used.
                coord k = e.list[0];

                // Only replies to the move_event request with a non-negative type count as a pick.
                if ((e.messID == messageid.move_event) && (k.type >= 0))
                {
                    // A late reply after the search ended only redraws and leaves the stored pick
                    // unchanged.
                    if (stillsearching)
                    {
                        coordPicked = new coord(k.x, k.y, k.z, k.type);
                        // For example, an index of 3 marks the node as picked, while -1 leaves
                        // isCoordPicked false.
                        IndexInCoords = Store.EnsureNodeExists(coordPicked);
                        isCoordPicked = IndexInCoords >= 0;
                    }

                    refresh_focus();
                }
            }
            else
            {
                Intface.SendTopMessageStripEvent(
                    translationManager.GetTranslationFromId("_tbds_Mess14") + "\n" +
                    translationManager.GetTranslationFromId("_tbds_Mess15"), true, 0, ToastType.Info);
                // With an empty list during a search and no earlier pick, the move latch is
                // released.
                if (stillsearching)
                {
                    if (!isCoordPicked)
                    {
                        isCoordPicked = false;
                        Intface.Send_LatchButton_Event(M_buttonbarfunc.MOVENODE_latch, isCoordPicked);
                    }
                }
            }

            // Every delivery ends the search, so a later reply cannot replace the pick until Start
            // runs again.
            stillsearching = false;
        }

        private void Start()
        {
            // Any earlier search is ended first so that two are never active at once.
            cleanupfunc();

            Intface.Send_LatchButton_Event(M_buttonbarfunc.MOVENODE_latch, true);

            stillsearching = true;

            // The move_event id asked for here is the one send_coord_handler checks for.
            Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.RequestSnap_Event,
                new RequestSnapEventArgs(messageid.move_event, snapPointMode.startmoving));

            Intface.Store.Request_Node_in_Circle_MoveNode(
                translationManager.GetTranslationFromId("_messBx194" //"Select point to move", 
                ));
        }

        /// <summary>
        /// Leaves stillsearching as it is; Start sets it right afterwards.
        /// </summary>
        private void cleanupfunc()
        {
            if (stillsearching)
            {
                Intface.Store.endsearchmode(this);

                Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.RequestSnap_Event,
                    new RequestSnapEventArgs(messageid.nullmessid, snapPointMode.nosnap));
            }
        }

        private List<M_buttonbarfunc> prepbuttbarlist()
        {
            // Buttons, in order: restart pick, confirm move, change station.
            return Intface.prepare_MB_List(M_buttonbarfunc.MOVENODE_latch, M_buttonbarfunc.ADDNODE_latch,
                M_buttonbarfunc.CHANGE_STATION);
        }

        void make_focus()
        {
            IStore store = Store;
            int found = 50;

            // Starts a new focus set; every earlier mark is replaced.
            store.newfocus(found);
            
            if (!isCoordPicked)
            {
                // Without a pick an invalid placeholder is added, so the focus set has the same
                // entries either way.
                Store.addtofocus(coord.Invalid);
            }
            else
            {
                Store.addtofocus(coordPicked, Kolor.Red);
            }
            Store.addtofocus(coord.Invalid, Kolor.Red);
            // The graphic selection is cleared before the map is redrawn.
            Intface.IsNodeIndex = false;
            Intface.CurrentGraphicID = -1;
            Intface.RedrawMap(RedrawMapMode.Default);
        }

        void refresh_focus()
        {
            make_focus();
        }

        /// <summary>
        /// Drops the focus marks of the picked node; the picked node itself is kept, as the move
        /// event is sent with it after the step has closed.
        /// </summary>
        void move_point()
        {
            Store.killfocus();
        }
    }
}
