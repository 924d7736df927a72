/*
 * Drives an interactive extend tool. Bar buttons start node searches, and the store's coordinate
 * replies fill in a first node and a second node. A keypad supplies a length, and once all three
 * exist SolvarixCogo.Extend computes a new position that is drawn in the focus. The done button
 * hands that position on for point creation, a node move or a line split. The methods share two
 * groups of flags: progress flags (cutNode, bothNode, cutNodeLine) record what has been chosen,
 * and search flags (cutNodeLineactive, cutNodeactive) record which node pick is running.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Core.Model.Interfaces;
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using static Brimeto.Solvarix.Core.Model.Model;
using Brimeto.Solvarix.DependencyInjection;
using Kolor = System.Drawing.Color;

namespace Brimeto.Solvarix.Core.Base.Workflows
{
    /// <summary>
    /// Extend modal workflow.
    /// </summary>
    public partial class MBmodal_Extend : MBmodal_Parent
    {
        /// <summary>
        /// True once the first node (node1) has been picked and it is not coincident with the
        /// second node. ReCreateButtons uses it to latch the first bar button.
        /// </summary>
        private bool cutNode = false;
        /// <summary>
        /// True once a length has been taken from the keypad. It is cleared when the keypad returns
        /// anything else and after each createnode.
        /// </summary>
        private bool cutNodeLine = false;
        /// <summary>
        /// True once the second node (node2) has been picked and it is not coincident with the
        /// first node. ReCreateButtons uses it to latch the second bar button.
        /// </summary>
        private bool bothNode = false;
        /// <summary>
        /// Holds the latest result of nodescoincident from a node pick.
        /// </summary>
        private bool existingnodesonly = false;
        /// <summary>
        /// True while a search for the first node is running; send_coord_handler then stores the
        /// picked coordinate into node1.
        /// </summary>
        private bool cutNodeLineactive = false;
        /// <summary>
        /// True while a search for the second node is running; send_coord_handler then stores the
        /// picked coordinate into node2.
        /// </summary>
        private bool cutNodeactive = false;
        private bool bothNodeactive = false;
        private bool cutmode = false;

        /// <summary>
        /// First selected node.
        /// </summary>
        private coord node1;
        
        /// <summary>
        /// Second selected node.
        /// </summary>
        private coord node2;

        /// <summary>
        /// Node found by extend.
        /// </summary>
        private coord xy;
        
        // value of requested distance
        private double selecteddistance;
        
        // the distance between the two selected nodes
        private double distancecoord2;

        /// <summary>
        /// Snap kinds returned by Store.EnsureNodeExists for each picked node, passed unchanged
        /// into ExtendType when the point is handed on.
        /// </summary>
        private int snapKindNode1 = 0;
        private int snapKindNode2 = 0;
        
        // button bar setup
        private int buttoncountdown;
        // list of buttons , setup on create, recreated if needed with ReCreateButtons
        private List<M_buttonbarfunc> buttonlist;
        private readonly IDiagnostics.IDiagnostics diagnostics;
        private readonly ICoordinateSystemManager coordinateSystemService;
        private readonly INavigationManager navigationManager;
        private readonly Core.Utils.Interfaces.ITranslationManager translationManager;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="iface">Instance of Solvarix model to use as data source</param>
        public MBmodal_Extend(ISolvarix iface,bool slope) : base(iface)
        {
            // Services are resolved once here and kept for the modal's lifetime.
            diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            coordinateSystemService = DependencyManager.Get<ICoordinateSystemManager>();
            navigationManager = DependencyManager.Get<INavigationManager>();
            translationManager = DependencyManager.Get<Core.Utils.Interfaces.ITranslationManager>();

            diagnostics.CommonDiagnostics("Extend: start", DiagnosticsLevel.messaging);

            // These resets repeat the field initialisers, so a fresh modal always starts with
            // nothing picked and no search running.
            cutNode = false;
            cutNodeLine = false;
            bothNode = false;
            existingnodesonly = false;
            distancecoord2 = 0.0;
            cutNodeLineactive = false;
            cutNodeactive = false;
            bothNodeactive = false;
            cutmode = false;
            buttoncountdown = 0;
            // The constructor's slope argument is kept here and passed both to SolvarixCogo.Extend
            // and to ExtendType.
            bothNodeactive = slope;
            xy = coord.Invalid;

            SetMyFunction(toolboxtypes.LINE_EXTEND,toolboxcategory.LINE);
            // These three subscriptions must be matched by the removals in ClearHandlers, or the
            // interface keeps calling into a closed modal.
            Intface.SendCoords += new EventHandler<SendCoordsEventArgs>(send_coord_handler);
            Intface.GeneralSignalEvent += new EventHandler<GeneralSignalEventArgs>(intface_SignalHandler);
            Intface.RedrawMapEndEvent += new EventHandler<EventArgs>(RedrawOnMapHandler);

            // Bar order: first-node search, second-node search, length, done, cancel.
            // BroadcastHandler maps each of these functions to its action.
            buttonlist = Intface.prepare_MB_List( 
                M_buttonbarfunc.EXTEND_cutNodeLineActive,
                M_buttonbarfunc.EXTEND_cutNodeActive,
                M_buttonbarfunc.EXTEND_cutNodeLine_latch_on_off,
                M_buttonbarfunc.done, 
                M_buttonbarfunc.Cancel,
                M_buttonbarfunc.none);
            
            // Shows the bar, then turns the focus graphic on so ReDrawFocusGraphicsExtend output
            // is visible.
            Intface.SendMainModalEvent("",buttonlist, M_buttonbarfunc.none,false,EntryMode);
            Intface.SendFocusGraphic(true);
        }

        private void RedrawOnMapHandler(object sender, System.EventArgs e)
        {
            // Rebuilds the focus after every map redraw, so the picked nodes and the computed
            // point stay on screen.
            ReDrawFocusGraphicsExtend();
        }

       
        private void intface_SignalHandler(object sender, GeneralSignalEventArgs e)
        {
        }



        /// <summary>
        /// The bar buttons, as the sibling modals take theirs: node 1, node 2, length, done and
        /// cancel.
        /// </summary>
        protected override void BroadcastHandler(object sender, MainButtonEventArgs fe)
        {
            // HandleBack also reaches done and Cancel through BroadcastMainButtonEvent, so
            // back-button choices and bar presses take the same paths.
            switch (fe.func)
            {
                case M_buttonbarfunc.EXTEND_cutNodeLineActive: ButtonActivateCutNodeLine(); break;
                case M_buttonbarfunc.EXTEND_cutNodeActive: ButtonActivateCutNode(); break;
                case M_buttonbarfunc.EXTEND_cutNodeLine_latch_on_off: DoubleClickset_distance(); break;
                case M_buttonbarfunc.done: createnode(); break;
                // Cancel closes with true and then hides the focus graphic that the constructor
                // and ReCreateButtons turned on.
                case M_buttonbarfunc.Cancel:
                    Close(true);
                    Intface.SendFocusGraphic(false);
                    break;
            }
        }

        // redraws focus
        public override void RedrawFocusGraphics()
        {
            ReDrawFocusGraphicsExtend();
        }

        /// <summary>
        /// Name of the mode.
        /// </summary>
        public override string Name{get{return translationManager.GetTranslationFromId("_extend");}}
    

        /// <summary>
        /// Recalculate the node's position if the solution exists and all nodes are valid.
        /// </summary>
        /// <returns>Bool - generally whether the calculation succeeded.</returns>
        public override bool Recalculate()
        {
            // no changes for dimention change, return false
            return false;
        }


        /// <summary>
        /// Handlers cleanup.
        /// </summary>
        protected override void ClearHandlers()
        {
            // clean up memory handlers
            Intface.SendCoords -= new EventHandler<SendCoordsEventArgs>(send_coord_handler);
            // Removing with a new delegate instance works because delegates compare equal when
            // target and method match, so each line drops the handler added in the constructor.
            Intface.GeneralSignalEvent -= new EventHandler<GeneralSignalEventArgs>(intface_SignalHandler);
            Intface.RedrawMapEndEvent -= new EventHandler<EventArgs>(RedrawOnMapHandler);
        }

        /// <summary>
        /// Process back button. Handler of the back button click by the surveyor
        /// </summary>
        /// <returns>Bool - whether the button click was handled or overridden.</returns>
        public override bool HandleBack()
        {
            string mess;
            string mess11;
            string mess2;
            string mess3;

            // A confirmation is asked for only when something has been picked or entered; with no
            // progress, back cancels straight away.
            if (cutNode || bothNode || cutNodeLine)
            {
                List<string> choices = new List<string>();

                mess = translationManager.GetTranslationFromId("_gl_Discard");
                mess11 = translationManager.GetTranslationFromId("_Cancel");
                mess2 = translationManager.GetTranslationFromId("_gl_Accept") + " " + translationManager.GetTranslationFromId("Solution");
                mess3 = Name + " " + translationManager.GetTranslationFromId("_isActive") + ".";

                // The accept entry is offered only when a computed point exists, and it is placed
                // first. With accept, choice 1 sends done and 2 sends Cancel; without it, only
                // choice 1 sends Cancel. Any other choice leaves the modal open.
                bool acceptOffered = false;
                if (xy.IsValid())
                {
                    acceptOffered = true;
                    choices.Add(mess2);
                    cutmode = true;
                }
                choices.Add(mess);
                choices.Add(mess11);

                navigationManager.ShowChoiceAlert(Name, mess3, choices, choice =>
                {
                    if (acceptOffered)
                    {
                        switch (choice)
                        {
                            case 1:
                                Intface.BroadcastMainButtonEvent(M_buttonbarfunc.done);
                                return;
                            case 2:
                                Intface.BroadcastMainButtonEvent(M_buttonbarfunc.Cancel);
                                return;
                        }
                        return;
                    }

                    if (choice == 1)
                        Intface.BroadcastMainButtonEvent(M_buttonbarfunc.Cancel);
                }, null);
            }
            else
            {
                Intface.BroadcastMainButtonEvent(M_buttonbarfunc.Cancel);
            }

            // Always reports the back press as handled, even while the choice alert is still open.
            return true;
        }

        /// <summary>
        /// Deals with a cancel due to exit.
        /// </summary>
        protected override void CancelProcesses()
        {
            // The search mode is ended only if a node search is running. The flags are cleared
            // afterwards either way, so a later cancel does not end it twice.
            if(cutNodeLineactive || cutNodeactive)
            {
                IStore ps = Intface.Store;
                ps.endsearchmode(this);
            }
            cutNodeLineactive = false;
            cutNodeactive = false;
            // CancelExtendProcess repeats this call, then kills the focus and forces a full
            // redraw.
            Intface.Store.cancelallselections();
            CancelExtendProcess();
        }

        /// <summary>
        /// Clear Memory references.
        /// </summary>
        protected override void CleanupResources()
        {

        }

        /// <summary>
        /// Control the recreation of the button bar if they have been messed up by a command.
        /// Calls the prepare button list, then send main modal event.
        /// </summary>
        public override void ReCreateButtons()
        {
            // The list is rebuilt only when missing or empty, with the same order as in the
            // constructor.
            if (buttonlist == null || buttonlist.Count == 0)
            {
                buttonlist = Intface.prepare_MB_List(
                    M_buttonbarfunc.EXTEND_cutNodeLineActive,
                    M_buttonbarfunc.EXTEND_cutNodeActive,
                    M_buttonbarfunc.EXTEND_cutNodeLine_latch_on_off,
                    M_buttonbarfunc.done,
                    M_buttonbarfunc.Cancel,
                    M_buttonbarfunc.none);
            }

            Intface.SendMainModalEvent("", buttonlist, M_buttonbarfunc.none, false, EntryMode);
            Intface.SendFocusGraphic(true);
            // Latches follow the progress flags, not the search flags, so a button stays down once
            // its input has been chosen.
            Intface.Send_LatchButton_Event( M_buttonbarfunc.EXTEND_cutNodeLineActive, cutNode);
            Intface.Send_LatchButton_Event( M_buttonbarfunc.EXTEND_cutNodeActive, bothNode);
            Intface.Send_LatchButton_Event( M_buttonbarfunc.EXTEND_cutNodeLine_latch_on_off, cutNodeLine);
        }

        /// <summary>
        /// Callback called when the application has tidied up during a premature general break from a search operation (break search).
        /// </summary>
        public override void CleanPrematureSearchExit()
        {
            // Only the store's search mode is ended here; the search flags keep their values.
            Intface.Store.endsearchmode(this);
        }

        /// <summary>
        /// Callback for buttonbar cut node and line pressed. Starts the search mode.
        /// </summary>
        private void ButtonActivateCutNodeLine()
        {
            // Any running search is ended first, so at most one of the two search flags is true
            // when the new search starts.
            CancelSearch();
            Intface.Send_LatchButton_Event( M_buttonbarfunc.EXTEND_cutNodeLineActive, true);
            cutNodeLineactive = true;
            cutNodeactive = false;
            MenuButtonSnapToNode();
        }

        /// <summary>
        /// Callback for buttonbar cut node pressed.  Starts the search mode
        /// </summary>
        private void ButtonActivateCutNode()
        {
            CancelSearch();
            Intface.Send_LatchButton_Event( M_buttonbarfunc.EXTEND_cutNodeActive, true);
            cutNodeLineactive = false;
            cutNodeactive = true;
            MenuButtonSnapToNode();
        }


        private void MenuButtonSnapToNode()
        {
            // The snap request carries OK_CANCEL_SNAP_UTILITY, which is the message id
            // send_coord_handler requires before it accepts a picked coordinate.
            Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.setSnap, new RequestSnapEventArgs(messageid.OK_CANCEL_SNAP_UTILITY, snapPointMode.NODE));
            Intface.Store.Request_Node_in_Circle(false);
        }

        private void DoubleClickset_distance()
        {
            // if unit test is on replace distance with supplied value and do not show keypad
            if (Model.Model.Instance.UnitTestManager.active)
            {
                // With the test manager active, the keypad is bypassed and its stored value is fed
                // to the same callback as an OK result.
                keypadset_distanceFinished(DialogResult.OK, Model.Model.Instance.UnitTestManager.doubleValue1);
            }
            else
            {
                Intface.Send_LatchButton_Event(M_buttonbarfunc.EXTEND_cutNodeLine_latch_on_off, true);

                Intface.KeypadDistance(translationManager.GetTranslationFromId("_gl_Length"),
                                            "",
                                            Model.Model.Instance.UnitManager.distanceunit,
                                            true,
                                            true,
                                            true,
                                            keypadset_distanceFinished);
            }

        }

        /// <summary>
        /// Keypad return for the length: a taken value latches the length in and redraws the
        /// extended point; anything else clears the length and releases its latch.
        /// </summary>
        private void keypadset_distanceFinished(DialogResult keypadResult, object theValue)
        {
            // Only a boxed double is taken. A keypad result of OK with any other value type falls
            // through to the reset below.
            if (keypadResult == DialogResult.OK && theValue is double)
            {
                selecteddistance = (double)theValue;
                cutNodeLine = true;
                Intface.Send_LatchButton_Event(M_buttonbarfunc.EXTEND_cutNodeLine_latch_on_off, true);
                ExtendFocus();
                return;
            }

            // Any rejected entry drops the length and the computed point, so done then reports
            // that no point exists.
            selecteddistance = 0.0;
            cutNodeLine = false;
            xy = coord.Invalid;
            Intface.Send_LatchButton_Event(M_buttonbarfunc.EXTEND_cutNodeLine_latch_on_off, false);
            ExtendFocus();
        }

        /// <summary>
        /// Create a new node at end of first node.
        /// </summary>
        private void createnode()
        {
            diagnostics.CommonDiagnostics("Extend: create node", DiagnosticsLevel.messaging);

            // Without a computed point, done only shows a message for 2000 and keeps all inputs.
            if (!xy.IsValid())
            {
                string mess = translationManager.GetTranslationFromId("_ExtendMess1");
                string mess2 = translationManager.GetTranslationFromId("_ExtendMess2");
                Intface.SendTopMessageStripEvent(mess + "\n" + mess2, true, 2000, true);
                return;
            }

            // The length latch is cleared before the optional redraw, so that redraw shows both
            // nodes without the extended point. xy is not touched there and still holds the
            // computed position for the steps below.
            cutNodeLine = false;
            Intface.Send_LatchButton_Event(M_buttonbarfunc.EXTEND_cutNodeLine_latch_on_off, false);

            if (Model.Model.Instance.ApplicationManager.createnode_focus)
            {
                ReDrawFocusGraphicsExtend();
            }

            // When a node move or line split is running, the modal closes and the point goes to
            // that operation. Otherwise it goes to the point-number check for a new node.
            if (Intface.EditFunctionWorker.MoveNodeActive || Intface.EditFunctionWorker.SplitLineActive)
            {
                Close(true);

                if (Intface.EditFunctionWorker.MoveNodeActive)
                {
                    Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.moveNodeCoord, xy);
                }

                if (Intface.EditFunctionWorker.SplitLineActive)
                {
                    ExtendType extend = new ExtendType(xy, snapKindNode1, snapKindNode2, selecteddistance, bothNodeactive, false);
                    Intface.SendPNRCodeCheck(PointNumberAlertID.Extend, extend);
                }
            }
            else
            {
                ExtendType extend = new ExtendType(xy, snapKindNode1, snapKindNode2, selecteddistance, bothNodeactive, false);
                Intface.SendPNRCodeCheck(PointNumberAlertID.Extend, extend);
            }

            // Only the length and the point are reset; the nodes stay picked, so entering a new
            // length extends again from the same two nodes.
            selecteddistance = 0.0;
            
            xy = coord.Invalid;
        }

        /// <summary>
        /// Handles response from ok_cancel_snap_utility.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void send_coord_handler(object sender, SendCoordsEventArgs e)
        {
            // Stays true unless the reply holds a usable pick; the reply is then treated as a
            // failed search.
            bool search = true;

            // The search or request mode is ended before the reply is examined, whether or not the
            // reply holds a usable coordinate.
            if (cutNodeLineactive || cutNodeactive)
            {
                Intface.Store.endsearchmode(this);
                Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.setSnap, new RequestSnapEventArgs(messageid.NoCircle, snapPointMode.FROM_CIRCLE));
            }
            else
            {
                Intface.Store.Request_Null();
            }


            if (e.list.Count > 0)
            {
                coord item = e.list[0];

                // Only replies to the OK_CANCEL_SNAP_UTILITY request from MenuButtonSnapToNode
                // count, and only the first coordinate with a type of zero or more is used.
                if (e.messID == messageid.OK_CANCEL_SNAP_UTILITY && item.type >= 0)
                {
                    search = false;

                    if (cutNodeLineactive)
                    {
                        node1 = new coord(item.x, item.y, item.z, item.type);
                        // Records how the node was snapped, for ExtendType.
                        snapKindNode1 = Store.EnsureNodeExists(node1);
                        // cutNode is set before the coincidence check because nodescoincident
                        // returns false unless both progress flags are true. If the two nodes
                        // coincide, the pick is then withdrawn by clearing cutNode.
                        cutNode = true;
                        existingnodesonly = nodescoincident();
                        cutNode = !existingnodesonly;
                    }
                    else if (cutNodeactive)
                    {
                        node2 = new coord(item.x, item.y, item.z, item.type);
                        snapKindNode2 = Store.EnsureNodeExists(node2);
                        bothNode = true;
                        existingnodesonly = nodescoincident();
                        bothNode = !existingnodesonly;
                    }

                    ExtendFocus();
                }
            }

            // On a failed pick a message is shown, and the latch is released only if no node was
            // chosen earlier. The post-search signal then points back at the same node step.
            if (search)
            {
                Intface.SendTopMessageStripEvent(translationManager.GetTranslationFromId("_tbds_Mess14") + "\n" + translationManager.GetTranslationFromId("_tbds_Mess15"), true, 1000, false);

                if (cutNodeLineactive)
                {
                    // A node chosen in an earlier pick keeps its latch down even though this retry
                    // failed.
                    if (!cutNode)
                        Intface.Send_LatchButton_Event(M_buttonbarfunc.EXTEND_cutNodeLineActive, false);
                    Intface.PostSearchSignal = GeneralSignal.Extend_Node1;
                    return;
                }

                if (cutNodeactive)
                {
                    if (!bothNode)
                        Intface.Send_LatchButton_Event(M_buttonbarfunc.EXTEND_cutNodeActive, false);
                    Intface.PostSearchSignal = GeneralSignal.Extend_Node2;
                }
                return;
            }

            // After a successful first-node pick the next step signalled is the second node; after
            // the second node it is the distance.
            if (cutNodeLineactive)
            {
                Intface.PostSearchSignal = GeneralSignal.Extend_Node2;
                return;
            }

            if (cutNodeactive)
            {
                Intface.PostSearchSignal = GeneralSignal.Extend_Distance;
                return;
            }

            // Reached only on a successful pick with no search running.
            cutNodeLineactive = false;
            cutNodeactive = false;
        }

        /// <summary>
        /// Ends a running node search and resets the snap.
        /// </summary>
        private void CancelSearch()
        {
            // Ends the store search and restores the FROM_CIRCLE snap, mirroring the reset at the
            // start of send_coord_handler.
            if (cutNodeLineactive || cutNodeactive)
            {
                Intface.Store.endsearchmode(this);
                Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.setSnap, new RequestSnapEventArgs(messageid.NoCircle, snapPointMode.FROM_CIRCLE));
            }
        }

        /// <summary>
        /// Clears the selections and the focus, then redraws the map.
        /// </summary>
        private void CancelExtendProcess()
        {
            Intface.Store.cancelallselections();
            Store.killfocus();
            Intface.RedrawMap(RedrawMapMode.Full);
        }

        /// <summary>
        /// Checks whether both selected nodes lie on the same position.
        /// Stores the distance between the nodes when they differ.
        /// </summary>
        /// <returns>True if the nodes are coincident.</returns>
        private bool nodescoincident()
        {
            // Until both nodes are picked there is nothing to compare, so the result is false.
            if (!cutNode || !bothNode) return false;

            if (SolvarixMath.coincidentxy(Parser.Parse(node1), Parser.Parse(node2)))
            {
                string mess = translationManager.GetTranslationFromId("_BilatMess3");
                string mess2 = translationManager.GetTranslationFromId("_BilatMess4");
                Intface.Messx_Simple(mess2, mess);
                return true;
            }

            // Planar distance between the two nodes; for nodes at (0,0) and (3,4) it is
            // sqrt(9+16)=5.
            distancecoord2 = SolvarixMath.sqrt(SolvarixMath.sqr(node1.x - node2.x) + SolvarixMath.sqr(node1.y - node2.y));
            return false;
        }

        /// <summary>
        /// Draws the selected nodes and the extended node in the focus.
        /// </summary>
        private void ReDrawFocusGraphicsExtend()
        {
            // The focus always gets three entries: a first-node slot, a second-node slot and the
            // extended point. Invalid coordinates fill the slots that are not yet known.
            Store.newfocus(35);

            // The branches cover all four combinations of cutNode and bothNode. A picked node is
            // drawn labelled "1" or "2", and an unpicked one is drawn invalid.
            if (!cutNode && !bothNode)
            {
                Store.addtofocus(coord.Invalid);
                Store.addtofocus(coord.Invalid);
            }
            else if (cutNode && !bothNode)
            {
                Store.addtofocus(node1, Kolor.Red, "1");
                Store.addtofocus(coord.Invalid, Kolor.Red);
            }
            else if (!cutNode && bothNode)
            {
                Store.addtofocus(node2, Kolor.Red, "2");
                Store.addtofocus(coord.Invalid, Kolor.Red);
            }
            else
            {
                Store.addtofocus(node1, Kolor.Red, "1");
                Store.addtofocus(node2, Kolor.Red, "2");
            }

            // The point is computed only when both nodes and a length exist, using the coordinate
            // system's projection reduction type, false easting and zone origin scale. Otherwise
            // an invalid entry is drawn and xy is left as it was.
            if (cutNode && bothNode && cutNodeLine)
            {
                CoordinateModel result;
                SolvarixCogo.Extend(out result,
                    Parser.Parse(node1),
                    Parser.Parse(node2),
                    selecteddistance,
                    bothNodeactive,
                    coordinateSystemService.projectionreductionType,
                    coordinateSystemService.coordinateSystem.FalseEasting,
                    coordinateSystemService.coordinateSystem.ZoneOriginScale);
                // xy is what createnode and HandleBack test for validity.
                xy = Parser.Parse(result);
                Store.addtofocus(xy, Kolor.Red);
            }
            else
            {
                Store.addtofocus(coord.Invalid, Kolor.Red);
            }

            // Clears the node index and graphic selection on the interface before the normal
            // redraw.
            Intface.IsNodeIndex = false;
            Intface.CurrentGraphicID = -1;
            Intface.RedrawMap(RedrawMapMode.Normal);
        }

        private void ExtendFocus()
        {
            ReDrawFocusGraphicsExtend();
        }
    }
}
