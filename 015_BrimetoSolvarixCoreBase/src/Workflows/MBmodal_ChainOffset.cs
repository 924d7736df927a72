/*
 * Runs an interactive chain-and-offset tool that builds a new node from two picked nodes, a chain
 * distance and an offset. Button-bar presses arrive in BroadcastHandler and start node picking,
 * keypad entry, node creation or exit. Picked coordinates come back through send_coord_handler,
 * and mouse clicks flip the offset side once all four inputs are set. Every change ends in
 * update_Focus, which redraws the markers, computes the candidate point and sets _solutionCoord
 * and _isSolutionCreated, which create_node then relies on. The event subscriptions made in the
 * constructor are removed again in ClearHandlers.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.IDiagnostics;
using Kolor = System.Drawing.Color;

namespace Brimeto.Solvarix.Core.Base.Workflows
{
    public partial class MBmodal_ChainOffset : MBmodal_Parent
    {
        /// <summary>
        /// These services are fetched once from DependencyManager in the constructor and never
        /// replaced.
        /// </summary>
        private readonly IDiagnostics.IDiagnostics _diagnostics;
        private readonly ICoordinateSystemManager _coordinateSystem;
        private readonly Core.Utils.Interfaces.ITranslationManager _translationManager;
        private readonly Core.Utils.Interfaces.INavigationManager _navigationManager;

        /// <summary>
        /// Created with due time and period of -1 (Timeout.Infinite), so it does not fire unless
        /// changed; CleanupResources disposes it and sets it to null.
        /// </summary>
        private Timer _timer;
        /// <summary>
        /// A node counts as selected only after send_coord_handler accepts a picked coordinate and
        /// nodes_coincide does not report it at the same XY as the other selected node.
        /// </summary>
        private bool _startNodeSelected;
        private coord _startCoord;
        private bool _chainSet;
        private double _chain;
        private bool _endNodeSelected;
        private coord _endCoord;
        private bool _offsetSet;
        private double _offset;
        /// <summary>
        /// Written only by update_Focus when the offset point is valid; create_node passes it on to
        /// the point-number check or to a node move.
        /// </summary>
        private coord _solutionCoord;
        /// <summary>
        /// Cleared at the start of every update_Focus and set again only when a valid offset point
        /// results, so it reflects the most recent redraw.
        /// </summary>
        private bool _isSolutionCreated;
        /// <summary>
        /// Both IDs stay -1 until a node is picked, then come from Store.EnsureNodeExists.
        /// </summary>
        private int _startNodeID;
        private int _endNodeID;
        /// <summary>
        /// True while a node pick is pending; send_coord_handler uses these flags to decide which
        /// end receives the coordinate and clears both afterwards.
        /// </summary>
        private bool _selectingStartNode;
        private bool _selectingEndNode;
        /// <summary>
        /// Flipped by mouse clicks once all inputs are set, and fed to the offset calculation and
        /// to ChainAndOffsetType; reset to false on each accepted offset.
        /// </summary>
        private bool _swapSide;
        /// <summary>
        /// Set only in HandleBack when all four inputs are present; it decides whether CH_CREATE
        /// also closes the tool.
        /// </summary>
        private bool _acceptAllowed;
        /// <summary>
        /// Kept so ReCreateButtons can resend the same bar without rebuilding it.
        /// </summary>
        private List<M_buttonbarfunc> _buttons;

        public MBmodal_ChainOffset(ISolvarix iface) : base(iface)
        {
            _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            _coordinateSystem = DependencyManager.Get<ICoordinateSystemManager>();
            _translationManager = DependencyManager.Get<Core.Utils.Interfaces.ITranslationManager>();
            _navigationManager = DependencyManager.Get<Core.Utils.Interfaces.INavigationManager>();

            _diagnostics.CommonDiagnostics("ChainOffset: start", DiagnosticsLevel.Info);

            _timer = new Timer(StopTimer, null, -1, -1);

            _startNodeSelected = false;
            _chainSet = false;
            _chain = 0.0;
            _endNodeSelected = false;
            _offsetSet = false;
            _offset = 0.0;

            _startNodeID = -1;
            _endNodeID = -1;

            _selectingStartNode = false;
            _selectingEndNode = false;

            SetMyFunction(toolboxtypes.chainoffset, toolboxcategory.createnode);

            // Both subscriptions are undone in ClearHandlers.
            Intface.SendCoords += send_coord_handler;
            Intface.MouseDownEvent += Work_on_mouse_down;

            _buttons = Intface.prepare_MB_List(
                M_buttonbarfunc.CH_NODE1,
                M_buttonbarfunc.CH_NODE2,
                M_buttonbarfunc.CH_CHAIN,
                M_buttonbarfunc.CH_OFFSET,
                M_buttonbarfunc.CH_CREATE,
                M_buttonbarfunc.CH_EXIT);

            // Shows the button bar with no function latched.
            Intface.SendMainModalEvent("", _buttons, M_buttonbarfunc.none, false, EntryMode);
            Intface.SendFocusGraphic(true);
        }

        public override string Name => _translationManager.GetTranslationFromId("_modalName2");

        /// <summary>
        /// With any input entered, Back asks the user instead of exiting; in both branches the back
        /// press is reported as handled.
        /// </summary>
        public override bool HandleBack()
        {
            if (_startNodeSelected || _endNodeSelected || _offsetSet || _chainSet)
            {
                var _options = new List<string>();

                string _discardTranslation = _translationManager.GetTranslationFromId("_gl_Discard");

                string _cancelTranslation = _translationManager.GetTranslationFromId("_Cancel");

                string _acceptTranslation = _translationManager.GetTranslationFromId("_gl_Accept") + " " + _translationManager.GetTranslationFromId("Solution");

                var _prompt = Name + " " + _translationManager.GetTranslationFromId("_isActive") + ".";

                bool _allowedToAccept = false;

                // Accept is offered only when both nodes, chain and offset are set; it is then the
                // first option and shifts Discard and Cancel down by one.
                if (_startNodeSelected && _endNodeSelected && _chainSet && _offsetSet)
                {
                    _allowedToAccept = true;
                    _options.Add(_acceptTranslation);
                    _acceptAllowed = true;
                }

                _options.Add(_discardTranslation);
                _options.Add(_cancelTranslation);

                // The callback treats i as a 1-based position: with Accept shown, 1 creates and 2
                // discards; without it, 1 discards. Cancel matches no branch and leaves the tool
                // open.
                _navigationManager.ShowChoiceAlert(Name, _prompt, _options, i =>
                {
                    if (_allowedToAccept)
                    {
                        if (i == 1)
                        {
                            Intface.BroadcastMainButtonEvent(M_buttonbarfunc.CH_CREATE);
                        }
                        else if (i == 2)
                        {
                            Intface.BroadcastMainButtonEvent(M_buttonbarfunc.CH_EXIT);
                        }
                    }
                    else if (i == 1)
                    {
                        Intface.BroadcastMainButtonEvent(M_buttonbarfunc.CH_EXIT);
                    }
                }, null);
                return true;
            }
            else
            {
                // With nothing entered, Back exits at once without a prompt.
                Intface.BroadcastMainButtonEvent(M_buttonbarfunc.CH_EXIT);
                return true;
            }
        }

        protected override void BroadcastHandler(object sender, MainButtonEventArgs fe)
        {
            switch (fe.func)
            {
                case M_buttonbarfunc.CH_NODE1:
                    select_start_node();
                    break;
                case M_buttonbarfunc.CH_NODE2:
                    select_end_node();
                    break;
                case M_buttonbarfunc.CH_CHAIN:
                    enter_chain();
                    break;
                case M_buttonbarfunc.CH_OFFSET:
                    enter_offset();
                    break;
                case M_buttonbarfunc.CH_CREATE:
                    // create_node runs first; closing here happens only if _acceptAllowed was set
                    // in HandleBack, so a plain button-bar create leaves the tool open for further
                    // points.
                    create_node();
                    if (_acceptAllowed)
                    {
                        Close(true);
                        Intface.SendFocusGraphic(false);
                    }
                    break;
                case M_buttonbarfunc.CH_EXIT:
                    Close(true);
                    Intface.SendFocusGraphic(false);
                    break;
            }
        }

        protected override void ClearHandlers()
        {
            Intface.SendCoords -= send_coord_handler;
            Intface.MouseDownEvent -= Work_on_mouse_down;
        }

        /// <summary>
        /// A pending node pick is ended in the store before the flags are cleared, then all
        /// selections and the focus graphics are dropped.
        /// </summary>
        protected override void CancelProcesses()
        {
            if (_selectingStartNode || _selectingEndNode)
            {
                Intface.Store.endsearchmode(this);
            }

            _selectingStartNode = false;
            _selectingEndNode = false;

            Intface.Store.cancelallselections();
            clear_selection();
        }

        protected override void CleanupResources()
        {
            _timer.Dispose();
            _timer = null;
        }

        public override void CleanPrematureSearchExit()
        {
            Intface.Store.endsearchmode(this);
        }

        /// <summary>
        /// No recalculation is done here; the method always returns false.
        /// </summary>
        public override bool Recalculate()
        {
            return false;
        }

        public override void RedrawFocusGraphics()
        {
            update_Focus();
        }

        public override void ReCreateButtons()
        {
            // The list is rebuilt only when missing or empty, with the same six functions as in
            // the constructor.
            if (_buttons == null || _buttons.Count < 1)
                _buttons = Intface.prepare_MB_List(M_buttonbarfunc.CH_NODE1, M_buttonbarfunc.CH_NODE2, M_buttonbarfunc.CH_CHAIN, M_buttonbarfunc.CH_OFFSET, M_buttonbarfunc.CH_CREATE, M_buttonbarfunc.CH_EXIT);

            Intface.SendMainModalEvent("", _buttons, M_buttonbarfunc.none, false, EntryMode);
            Intface.SendFocusGraphic(true);
            // Re-latching from the state flags makes the rebuilt bar show which inputs are already
            // set.
            Intface.Send_LatchButton_Event(M_buttonbarfunc.CH_NODE1, _startNodeSelected);
            Intface.Send_LatchButton_Event(M_buttonbarfunc.CH_NODE2, _endNodeSelected);
            Intface.Send_LatchButton_Event(M_buttonbarfunc.CH_CHAIN, _chainSet);
            Intface.Send_LatchButton_Event(M_buttonbarfunc.CH_OFFSET, _offsetSet);
        }

        private void StopTimer(object stateInfo)
        {
        }

        private void Work_on_mouse_down(object sender, MouseCoordEventArgs e)
        {
            // Clicks are ignored until both nodes, chain and offset are set; after that each click
            // moves the candidate to the other side and redraws it.
            if (_startNodeSelected && _endNodeSelected && _chainSet && _offsetSet)
            {
                redraw_Focus();
                _swapSide = !_swapSide;
                refreshFocusGraphics();
            }
        }

        public void send_coord_handler(object sender, SendCoordsEventArgs e)
        {
            // Any reply ends a pending node search and returns snapping to simple mode; without a
            // pending pick the store request is nulled instead.
            if (_selectingStartNode || _selectingEndNode)
            {
                Intface.Store.endsearchmode(this);
                Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.SendSnapMode, new RequestSnapEventArgs(messageid.none, snapPointMode.Simple));
            }
            else
            {
                Intface.Store.Request_Null();
            }

            if (e.list.Count > 0)
            {
                coord testCoord = e.list[0];

                // Only a node-request reply with a non-negative type is used; other replies just
                // fall through to clearing the picking flags below.
                if ((e.messID == messageid.request_node) && (testCoord.type >= 0))
                {
                    redraw_Focus();

                    if (_selectingStartNode)
                    {
                        _startCoord = new coord(testCoord.x, testCoord.y, testCoord.z, testCoord.type);
                        _startNodeID = Store.EnsureNodeExists(_startCoord);
                        // nodes_coincide sees the previous _startNodeSelected: on a first pick it
                        // is false, so the check returns false and the start becomes selected; on
                        // a re-pick with both ends set, a start at the end node's XY leaves the
                        // start unselected.
                        _startNodeSelected = !nodes_coincide();
                        _selectingStartNode = false;
                    }
                    else if (_selectingEndNode)
                    {
                        _endCoord = new coord(testCoord.x, testCoord.y, testCoord.z, testCoord.type);
                        _endNodeID = Store.EnsureNodeExists(_endCoord);
                        _endNodeSelected = !nodes_coincide();
                        _selectingEndNode = false;
                    }

                    refreshFocusGraphics();
                }
            }
            else
            {
                // An empty reply shows a message and unlatches the pick button only if that end
                // had not been selected before, so an earlier valid pick keeps its latch.
                Intface.SendTopMessageStripEvent(_translationManager.GetTranslationFromId("_tbds_Mess14") + "\n" + _translationManager.GetTranslationFromId("_tbds_Mess15"), true, 1000, false);
                if (_selectingStartNode && !_startNodeSelected)
                {
                    Intface.Send_LatchButton_Event(M_buttonbarfunc.CH_NODE1, false);
                }
                else if (_selectingEndNode && !_endNodeSelected)
                {
                    Intface.Send_LatchButton_Event(M_buttonbarfunc.CH_NODE2, false);
                }
            }
            // Picking ends after every reply, whether or not a node was taken.
            _selectingStartNode = false;
            _selectingEndNode = false;
        }

        private void select_start_node()
        {
            // Any pick already pending is ended first, so only one node search runs at a time.
            end_node_search();

            Intface.Send_LatchButton_Event(M_buttonbarfunc.CH_NODE1, true);//latch this one

            _selectingStartNode = true;
            _selectingEndNode = false;

            // Snapping switches to nodes before the store is asked for a node, and the reply comes
            // back through send_coord_handler.
            Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.SendSnapMode, new RequestSnapEventArgs(messageid.request_node, snapPointMode.NODE));

            Intface.Store.Request_Node_in_Circle(false);
        }

        private void select_end_node()
        {
            end_node_search();

            Intface.Send_LatchButton_Event(M_buttonbarfunc.CH_NODE2, true);//latch this one

            _selectingStartNode = false;
            _selectingEndNode = true;

            Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.SendSnapMode, new RequestSnapEventArgs(messageid.request_node, snapPointMode.NODE));

            Intface.Store.Request_Node_in_Circle(false);
        }

        private void enter_chain()
        {
            // In unit-test mode the keypad is skipped and the test value is fed straight to the
            // callback as if accepted.
            if (Core.Model.Model.Instance.UnitTestManager.active)
            {
                Distance_selected(DialogResult.Accepted, Core.Model.Model.Instance.UnitTestManager.doubleValue1);
                return;
            }

            Intface.Send_LatchButton_Event(M_buttonbarfunc.CH_CHAIN, true);//latch this one
            // The keypad result arrives later in Distance_selected.
            Intface.KeypadDistance(_translationManager.GetTranslationFromId("_KeypadChainLength"), "", Core.Model.Model.Instance.UnitManager.distanceunit, true, true, true, Distance_selected);
        }

        private void Distance_selected(DialogResult keypadResult, object theValue)
        {
            if (keypadResult == DialogResult.Accepted)
            {
                try
                {
                    _chainSet = true;
                    // This is an unboxing cast: a value that is not a boxed double throws, the
                    // exception is swallowed, and control falls through to the reset below.
                    _chain = (double)theValue;
                    Intface.RedrawMap(RedrawMapMode.focus);
                    refreshFocusGraphics();
                    return;
                }
                catch
                {
                }
            }

            // A cancelled or unusable entry clears the chain, redraws and unlatches the button.
            _chainSet = false;
            _chain = 0.0;
            Intface.RedrawMap(RedrawMapMode.focus);
            refreshFocusGraphics();

            Intface.Send_LatchButton_Event(M_buttonbarfunc.CH_CHAIN, false);
        }

        private void enter_offset()
        {
            if (Core.Model.Model.Instance.UnitTestManager.active)
            {
                // Uses the same test value as enter_chain, so in unit-test mode chain and offset
                // are equal.
                GetOffset_selected(DialogResult.Accepted, Core.Model.Model.Instance.UnitTestManager.doubleValue1);
                return;
            }

            Intface.Send_LatchButton_Event(M_buttonbarfunc.CH_OFFSET, true);//latch this one
            Intface.KeypadDistance(_translationManager.GetTranslationFromId("_gl_OffsetChain"), "", Core.Model.Model.Instance.UnitManager.distanceunit, true, true, true, GetOffset_selected);
        }

        private void GetOffset_selected(DialogResult keypadResult, object theValue)
        {
            if (keypadResult == DialogResult.Accepted)
            {
                try
                {
                    _offsetSet = true;
                    _offset = (double)theValue;
                    // An accepted offset resets the side, so a new offset always starts on the
                    // default side.
                    _swapSide = false;
                    Intface.RedrawMap(RedrawMapMode.focus);
                    refreshFocusGraphics();
                    return;
                }
                catch
                {
                }
            }

            _offsetSet = false;
            _offset = 0.0;
            Intface.RedrawMap(RedrawMapMode.focus);
            refreshFocusGraphics();

            Intface.Send_LatchButton_Event(M_buttonbarfunc.CH_OFFSET, false);
        }

        /// <summary>
        /// Ends the search and snap mode only when a pick is pending, leaving other store state
        /// alone.
        /// </summary>
        private void end_node_search()
        {
            if (_selectingStartNode || _selectingEndNode)
            {
                Intface.Store.endsearchmode(this);
                Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.SendSnapMode, new RequestSnapEventArgs(messageid.none, snapPointMode.Simple));
            }
        }

        private void create_node()
        {
            _diagnostics.CommonDiagnostics("Chain and Offset: create node", DiagnosticsLevel.Info);

            // Without a valid offset point from the last redraw, only a message is shown and
            // nothing changes. Example: both nodes and a chain of 25 but no offset give only the
            // on-line marker, so this path is taken.
            if (!_isSolutionCreated)
            {
                string _mess = _translationManager.GetTranslationFromId("_ChainOffsetMess1");
                string _to_show = _translationManager.GetTranslationFromId("_ChainOffsetMess2");

                Intface.SendTopMessageStripEvent(_mess + "\n" + _to_show, true, 2000, true);
                return;
            }

            _isSolutionCreated = false;

            //Set everything back to its initial state
            _chainSet = false;
            // Chain and offset are cleared but both nodes stay selected, so further points along
            // the same line need only new chain and offset values.
            _offsetSet = false;
            Intface.Send_LatchButton_Event(M_buttonbarfunc.CH_CHAIN, false);
            Intface.Send_LatchButton_Event(M_buttonbarfunc.CH_OFFSET, false);

            // Values are copied before zeroing so the created record still carries the entered
            // chain and offset.
            double tempChain = _chain;
            double tempOffset = _offset;

            _chain = 0.0;
            _offset = 0.0;

            if (Core.Model.Model.Instance.ApplicationManager.createnode_focus)
            {
                refreshFocusGraphics();
            }

            // Normal case: with no move or split edit active, the data goes to the point-number
            // check and the tool stays open.
            if (!Intface.EditFunctionWorker.MoveNodeActive && !Intface.EditFunctionWorker.SplitLineActive)
            {
                var ChainAndOffsetData = new ChainAndOffsetType(_solutionCoord, _startNodeID, _endNodeID, tempChain, tempOffset, _swapSide, false);
                Intface.SendPNRCodeCheck(PointNumberAlertID.ChainAndOffset, ChainAndOffsetData);
                return;
            }

            // During a move or split edit the tool closes first, then hands the solution point to
            // that edit.
            Close(true);

            if (Intface.EditFunctionWorker.MoveNodeActive)
            {
                Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.MoveTheseNodes, _solutionCoord);
            }

            if (Intface.EditFunctionWorker.SplitLineActive)
            {
                var ChainAndOffsetData = new ChainAndOffsetType(_solutionCoord, _startNodeID, _endNodeID, tempChain, tempOffset, _swapSide, false);
                Intface.SendPNRCodeCheck(PointNumberAlertID.ChainAndOffset, ChainAndOffsetData);
            }
        }

        private bool nodes_coincide()
        {
            // Coincidence is only checked when both ends are selected; otherwise it reports false.
            if (!_startNodeSelected || !_endNodeSelected)
            {
                return false;
            }

            // Only XY is compared, so nodes differing only in height count as coincident.
            if (SolvarixMath.coincidentxy(Parser.Parse(_startCoord), Parser.Parse(_endCoord)))
            {
                string message = _translationManager.GetTranslationFromId("_BilatMess3");
                string detail = _translationManager.GetTranslationFromId("_BilatMess4");
                Intface.SendTopMessageStripEvent(message + "\n" + detail, true, 2000, true);

                return true;
            }

            return false;
        }

        private void update_Focus()
        {
            // Cleared first so a stale solution never survives a redraw that cannot compute one.
            _isSolutionCreated = false;

            bool _everythingExists = false;

            // Starts a fresh focus set; the slots labelled 1 and 2 are always added, with
            // coord.Invalid placeholders for a missing node, so the labels keep their positions.
            Store.newfocus(44);

            if (_startNodeSelected)
            {
                Store.addtofocus(_startCoord, Kolor.Red, "1");
            }
            else
            {
                Store.addtofocus(coord.Invalid, Kolor.Red, "1");
            }

            if (_endNodeSelected)
            {
                Store.addtofocus(_endCoord, Kolor.Red, "2");
            }
            else
            {
                Store.addtofocus(coord.Invalid, Kolor.Red, "2");
            }

            if (_startNodeSelected || _endNodeSelected)
            {
                _everythingExists = true;
            }

            // The first call, with offset 0.0, marks the chain position; the nested call with
            // _offset and _swapSide gives the candidate, and only a valid result becomes the
            // solution.
            if (_startNodeSelected && _endNodeSelected && _chainSet)
            {
                SolvarixCogo.ChainAndOffset(out CoordinateModel infoModel, Parser.Parse(_startCoord), Parser.Parse(_endCoord), _chain, 0.0, 0.0, _coordinateSystem.projectionreductionType, _coordinateSystem.coordinateSystem.FalseEasting, _coordinateSystem.coordinateSystem.ZoneOriginScale);

                coord temp = Parser.Parse(infoModel);
                if (temp.IsValid())
                {
                    Store.addtofocus(temp, Kolor.Red, "");
                }

                if (_offsetSet)
                {
                    SolvarixCogo.ChainAndOffset(out CoordinateModel _newModel, Parser.Parse(_startCoord), Parser.Parse(_endCoord), _chain, _offset, 0.0, _swapSide, _coordinateSystem.projectionreductionType, _coordinateSystem.coordinateSystem.FalseEasting, _coordinateSystem.coordinateSystem.ZoneOriginScale);

                    coord temp2 = Parser.Parse(_newModel);

                    if (temp2.IsValid())
                    {
                        Store.addtofocus(temp2, Kolor.Red, "");

                        _solutionCoord = temp2;

                        _isSolutionCreated = true;

                        _everythingExists = true;
                    }
                }
            }

            // _everythingExists is true when at least one node is selected or a valid offset point
            // was found; only then are the node index and graphic ID reset and the map redrawn
            // normally.
            if (_everythingExists)
            {
                Intface.IsNodeIndex = false;
                Intface.CurrentGraphicID = -1;
                Intface.RedrawMap(RedrawMapMode.Normal);
            }
        }

        /// <summary>
        /// Both helpers only call update_Focus; each caller recomputes the whole focus set.
        /// </summary>
        private void refreshFocusGraphics()
        {
            update_Focus();
        }

        private void redraw_Focus()
        {
            update_Focus();
        }

        /// <summary>
        /// Removes the focus graphics without touching the stored selections or entered values.
        /// </summary>
        private void clear_selection()
        {
            Store.killfocus();
        }
    }
}
