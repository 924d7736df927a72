/*
 * Computes a new point from two picked nodes and a distance to each, inside a modal workflow
 * driven by button-bar events. ClickNode1 and ClickNode2 start a snap search, and
 * send_coord_handler fills in the chosen node. Distances come from a keypad callback in MANUAL
 * mode, or otherwise from a background thread that waits on instMeasEvent. Every input change goes
 * through Redraw_FocusGraphics, which rebuilds the focus graphics, runs SolvarixCogo.Bilatsub once
 * all four inputs are set, and updates calculated and third_coord. AddClick then passes that point
 * on, either to the point-number check or to an active move-node or split-line edit.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Mathematics;
using SolvarixModel = Brimeto.Solvarix.Core.Model.Model;
using Kolor = System.Drawing.Color;

namespace Brimeto.Solvarix.Core.Base.Workflows {
	public class MBmodal_Bilateration : MBmodal_Parent {
		#region fields

		private readonly IDiagnostics.IDiagnostics diagnostics;
		private readonly ICoordinateSystemManager coordinateSystemManager;
		private readonly Utils.Interfaces.ITranslationManager translationManager;
		private readonly Utils.Interfaces.INavigationManager navigationManager;
		/// <summary>
		/// The four *_ok flags record which inputs are set. HandleBack closes at once when all four
		/// are false, and ReCreateButtons latches buttons from them.
		/// </summary>
		private bool firstcoord_ok;
		private bool firstdist_ok;
		private bool secondcoord_ok;
		private bool seconddist_ok;
		/// <summary>
		/// Set by CheckNodesCoincide. While it is true, the node flag just set is forced back to
		/// false.
		/// </summary>
		private bool nodes_coincide;
		/// <summary>
		/// True only after Redraw_FocusGraphics has solved the point. AddClick refuses to create a
		/// node without it, and HandleBack offers Accept only with it.
		/// </summary>
		private bool calculated;
		/// <summary>
		/// These flags mark which node the pending snap search will fill. send_coord_handler clears
		/// both after every delivery.
		/// </summary>
		private bool getting_first;
		private bool getting_second;
		/// <summary>
		/// This flag is passed to Bilatsub and BilaterationType. toggle_handler flips it, and in
		/// unit-test mode ClickDist2 takes it from the test manager.
		/// </summary>
		private bool toggle_first_node_index;
		/// <summary>
		/// Set only by the Accept choice in HandleBack, so that BI_CREATE also closes the modal
		/// after adding the node.
		/// </summary>
		private bool close_after_add;
		private bool use_gps;
		private coord first_coord;
		private coord second_coord;
		/// <summary>
		/// third_coord holds the last solved point. third_distance holds the xy length between the
		/// two nodes and is set by CheckNodesCoincide.
		/// </summary>
		private coord third_coord;
		private double first_distance;
		private double second_distance;
		private double third_distance;
		/// <summary>
		/// Node indices returned by Store.EnsureNodeExists, or -1 until a node is picked.
		/// </summary>
		private int first_node_is;
		private int second_node_is;
		private List<M_buttonbarfunc> mMBbilat_buttonList;
		/// <summary>
		/// Static, so every instance shares one event. The measurement thread resets it and then
		/// waits up to 3000 ms for it.
		/// </summary>
		private static readonly AutoResetEvent instMeasEvent = new AutoResetEvent(false);

		#endregion

		/// <summary>
		/// Resolves services, resets all state, registers the toolbox type, subscribes to pick and
		/// mouse events, and shows the six-button bar.
		/// </summary>
		public MBmodal_Bilateration(Model.Interfaces.ISolvarix iface): base(iface) {
			diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
			coordinateSystemManager = DependencyManager.Get<ICoordinateSystemManager>();
			translationManager = DependencyManager.Get<Utils.Interfaces.ITranslationManager>();
			navigationManager = DependencyManager.Get<Utils.Interfaces.INavigationManager>();
			diagnostics.CommonDiagnostics("Bilateration: start", default(DiagnosticsLevel));
			firstcoord_ok = false;
			firstdist_ok = false;
			secondcoord_ok = false;
			seconddist_ok = false;
			nodes_coincide = false;
			third_distance = 0d;
			calculated = false;
			first_node_is = -1;
			second_node_is = -1;
			getting_first = false;
			getting_second = false;
			toggle_first_node_index = true;
			use_gps = false;
			close_after_add = false;
			SetMyFunction(toolboxtypes.Earth_Bilat, toolboxcategory.Picksearch);
			// These subscriptions are removed in ClearHandlers. Without that, a closed instance
			// would keep receiving picks and clicks.
			Intface.SendCoords += new EventHandler<SendCoordsEventArgs>(this.send_coord_handler);
			Intface.MouseDownEvent += new EventHandler<MouseCoordEventArgs>(toggle_handler);
			mMBbilat_buttonList = Intface.prepare_MB_List(M_buttonbarfunc.BI_NODE1, M_buttonbarfunc.BI_NODE2, M_buttonbarfunc.BI_DIST1, M_buttonbarfunc.BI_DIST2, M_buttonbarfunc.BI_CREATE, M_buttonbarfunc.BI_EXIT);
			Intface.SendMainModalEvent("", mMBbilat_buttonList, M_buttonbarfunc.MENU_DD, false, EntryMode);
			if (use_gps) {
				if (!(Intface.GNSSUnit == null)) {
					if (!Intface.GNSSUnit.Running)
						Intface.GNSSUnit.StartGPS();
				}
			}
			Intface.SendFocusGraphic(true);
		}

        public override string Name => translationManager.GetTranslationFromId("_modalName1");

        public override void RedrawFocusGraphics() => Redraw_FocusGraphics();

        /// <summary>
        /// Returns true on both paths, so the back action is always consumed here. With no input
        /// set it exits directly; otherwise it asks the user.
        /// </summary>
        public override bool HandleBack() {
			if (!firstcoord_ok && !secondcoord_ok && !firstdist_ok && !seconddist_ok)
			{
				Intface.BroadcastMainButtonEvent(M_buttonbarfunc.BI_EXIT);
				return true;
			}

			var choices = new List<string>();
			var discardMessage = translationManager.GetTranslationFromId("_gl_Discard");
			var cancelMessage = translationManager.GetTranslationFromId("_Cancel");
			var acceptMessage = translationManager.GetTranslationFromId("_gl_Accept") + " " +
			                    translationManager.GetTranslationFromId("Solution");
			var message = Name + " " + translationManager.GetTranslationFromId("_isActive") + ".";
			var offerAccept = false;
			// Accept is listed first only when a solution exists, which shifts the meaning of the
			// indices in the callback below.
			if (calculated) {
				offerAccept = true;
				choices.Add(acceptMessage);
			}
			choices.Add(discardMessage);
			choices.Add(cancelMessage);

			// The alert reports the choices in order as 1, 2 and 3. With Accept offered: 1 accepts,
			// 2 discards and 3 cancels; without it, 1 discards and 2 cancels. Cancel has no action.
			navigationManager.ShowChoiceAlert(Name, message, choices, index => {
				if (offerAccept) {
					if (index == 1) {
						close_after_add = true;
						Intface.BroadcastMainButtonEvent(M_buttonbarfunc.BI_CREATE);
					}
					else if (index == 2)
						Intface.BroadcastMainButtonEvent(M_buttonbarfunc.BI_EXIT);
				}
				else if (index == 1)
					Intface.BroadcastMainButtonEvent(M_buttonbarfunc.BI_EXIT);
			}, null);
			return true;
		}

        /// <summary>
        /// The distance buttons open the keypad in MANUAL rangefinder mode and start a measurement
        /// thread in any other mode.
        /// </summary>
        protected override void BroadcastHandler(object sender, MainButtonEventArgs fe) {
			M_buttonbarfunc func = fe.func;
			switch (func) {
				case M_buttonbarfunc.BI_NODE1:
					this.ClickNode1();
					break;
				case M_buttonbarfunc.BI_NODE2:
					this.ClickNode2();
					break;
				case M_buttonbarfunc.BI_DIST1:
					if (SolvarixModel.Instance.ApplicationManager.bilaterationmode == rangefindermode.MANUAL)
						this.ClickDist1();
					else
						this.StartDistanceMeasurement1();
					break;
				case M_buttonbarfunc.BI_DIST2:
					if (SolvarixModel.Instance.ApplicationManager.bilaterationmode == rangefindermode.MANUAL)
						this.ClickDist2();
					else
						this.StartDistanceMeasurement2();
					break;
				case M_buttonbarfunc.BI_CREATE:
					this.AddClick();
					// Only the HandleBack Accept path sets close_after_add, so a normal Create
					// keeps the modal open for the next point.
					if (close_after_add) {
						Close(true);
						Intface.SendFocusGraphic(false);
					}
					break;
				case M_buttonbarfunc.BI_EXIT:
					Close(true);
					Intface.SendFocusGraphic(false);
					break;
			}
		}

		protected override void ClearHandlers() {
			Intface.SendCoords -= send_coord_handler;
			Intface.MouseDownEvent -= toggle_handler;
		}

		/// <summary>
		/// Ends search mode only when a pick is pending, then clears both pending flags, the
		/// selections and the focus graphics.
		/// </summary>
		protected override void CancelProcesses() {
			if (getting_first || getting_second)
				Intface.Store.endsearchmode(this);
			getting_first = false;
			getting_second = false;
			Intface.Store.cancelallselections();
			ClearFocus();
		}

		public override void CleanPrematureSearchExit() {
			Intface.Store.endsearchmode(this);
		}

		public override bool Recalculate() => false;

		/// <summary>
		/// Rebuilds the list only when it is missing or empty. The latches are then restored from
		/// the ok flags so the bar shows the current inputs.
		/// </summary>
		public override void ReCreateButtons() {
			if (this.mMBbilat_buttonList == null || this.mMBbilat_buttonList.Count == 0)
				this.mMBbilat_buttonList = Intface.prepare_MB_List(M_buttonbarfunc.BI_NODE1,
					M_buttonbarfunc.BI_NODE2,
					M_buttonbarfunc.BI_DIST1,
					M_buttonbarfunc.BI_DIST2,
					M_buttonbarfunc.BI_CREATE,
					M_buttonbarfunc.BI_EXIT);
			Intface.SendMainModalEvent("", this.mMBbilat_buttonList, M_buttonbarfunc.MENU_DD, false, EntryMode);
			Intface.SendFocusGraphic(true);
			Intface.Send_LatchButton_Event(M_buttonbarfunc.BI_NODE1, this.firstcoord_ok);
			Intface.Send_LatchButton_Event(M_buttonbarfunc.BI_NODE2, this.secondcoord_ok);
			Intface.Send_LatchButton_Event(M_buttonbarfunc.BI_DIST1, this.firstdist_ok);
			Intface.Send_LatchButton_Event(M_buttonbarfunc.BI_DIST2, this.seconddist_ok);
		}

		/// <summary>
		/// Any earlier pending search is ended first. The snap request is tagged BILAT, and
		/// send_coord_handler accepts only coordinates carrying that tag.
		/// </summary>
		private void ClickNode1() {
			resetActiveFlags();
			Intface.Send_LatchButton_Event(M_buttonbarfunc.BI_NODE1, true);
			getting_first = true;
			getting_second = false;
			Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.REQUEST_SNAP_NODE, new RequestSnapEventArgs(messageid.BILAT, snapPointMode.AddBilateration));
			Intface.Store.Request_Node_in_Circle(false);
		}

		private void ClickNode2() {
			resetActiveFlags();
			Intface.Send_LatchButton_Event(M_buttonbarfunc.BI_NODE2, true);
			getting_first = false;
			getting_second = true;
			Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.REQUEST_SNAP_NODE, new RequestSnapEventArgs(messageid.BILAT, snapPointMode.AddBilateration));
			Intface.Store.Request_Node_in_Circle(false);
		}

		/// <summary>
		/// In unit-test mode the keypad is skipped and the test value goes straight to the handler
		/// as if OK had been pressed.
		/// </summary>
		private void ClickDist1() {
			if (SolvarixModel.Instance.UnitTestManager.active) {
				Handle_Dist1_Alert(DialogResult.OK,
					SolvarixModel.Instance.UnitTestManager.doubleValue1);
				return;
			}
			Intface.Send_LatchButton_Event(M_buttonbarfunc.BI_DIST1, true);
			Intface.KeypadDistance(translationManager.GetTranslationFromId("_KeypadN1dist"), "", SolvarixModel.Instance.UnitManager.distanceunit, true, true, true, Handle_Dist1_Alert);
		}

		/// <summary>
		/// On OK the parameter is cast to double, so the keypad must return a boxed double. Cancel
		/// only releases the button latch, keeping any earlier distance.
		/// </summary>
		private void Handle_Dist1_Alert(DialogResult result, object parameter) {
			if (result == DialogResult.OK) {
				firstdist_ok = true;
				first_distance = (double) parameter;
				Intface.RedrawMap(RedrawMapMode.NodesLinesAnnos);
				UpdateSolution();
			}
			else Intface.Send_LatchButton_Event(M_buttonbarfunc.BI_DIST1, false);
		}

		private void ClickDist2() {
			if (SolvarixModel.Instance.UnitTestManager.active) {
				// Lets a test choose the toggle value before the solve that Handle_Dist2_Alert
				// triggers.
				toggle_first_node_index = SolvarixModel.Instance.UnitTestManager.boolValue;
				Handle_Dist2_Alert(DialogResult.OK,
					SolvarixModel.Instance.UnitTestManager.doubleValue1);
				return;
			}
			Intface.Send_LatchButton_Event(M_buttonbarfunc.BI_DIST2, true);
			Intface.KeypadDistance(translationManager.GetTranslationFromId("_KeypadN2dist"), "", SolvarixModel.Instance.UnitManager.distanceunit, true, true, true, Handle_Dist2_Alert);
		}

		private void Handle_Dist2_Alert(DialogResult result, object parameter) {
			if (result == DialogResult.OK) {
				seconddist_ok = true;
				second_distance = (double) parameter;
				Intface.RedrawMap(RedrawMapMode.NodesLinesAnnos);
				UpdateSolution();
			}
			else Intface.Send_LatchButton_Event(M_buttonbarfunc.BI_DIST2, false);
		}

		/// <summary>
		/// Runs on a new thread so that the wait of up to 3 seconds in DistanceMeasureThreadThread
		/// does not block the caller.
		/// </summary>
		private void StartDistanceMeasurement1() {
			Thread thread = new Thread(threadDist1);
			thread.Start();
		}

		private void StartDistanceMeasurement2() {
			Thread thread = new Thread(threadDist2);
			thread.Start();
		}

		/// <summary>
		/// Only Laser mode waits. Any other non-manual mode leaves measured true and returns
		/// without a warning. If the event is not signalled within 3000 ms, a warning is shown.
		/// </summary>
		protected virtual void DistanceMeasureThreadThread(int whichDistance) {
			bool measured = true;
			if (whichDistance == 1) {
				if (SolvarixModel.Instance.ApplicationManager.bilaterationmode == rangefindermode.Laser) {
					instMeasEvent.Reset();
					// Uses the same flag that send_coord_handler reads to choose which node a
					// delivered coordinate fills.
					getting_first = true;
					measured = false;
					if (instMeasEvent.WaitOne(3000, false))
						measured = true;
				}
			}
			else if (SolvarixModel.Instance.ApplicationManager.bilaterationmode == rangefindermode.Laser) {
				instMeasEvent.Reset();
				getting_second = true;
				measured = false;
				if (instMeasEvent.WaitOne(3000, false))
					measured = true;
			}
			if (!measured)
				Intface.messx_SimpleWarning(translationManager.GetTranslationFromId("_BASE07"), translationManager.GetTranslationFromId("_Warning"));
		}

		private void threadDist1() {
			DistanceMeasureThreadThread(1);
		}

		private void threadDist2() {
			DistanceMeasureThreadThread(2);
		}

		/// <summary>
		/// Without a solution it shows a two-line message for 2000 ms and returns. Otherwise it
		/// clears both distances and their latches but keeps the nodes, so the next point can reuse
		/// them.
		/// </summary>
		private void AddClick() {
			diagnostics.CommonDiagnostics("Bilateration: create node", default(DiagnosticsLevel));
			if (!calculated) {
				string message1 = translationManager.GetTranslationFromId("_BilatMess1");
				string message2 = translationManager.GetTranslationFromId("_BilatMess2");
				Intface.SendTopMessageStripEvent(message1 + "\n" + message2, true, 2000, true);
				return;
			}
			calculated = false;
			firstdist_ok = false;
			seconddist_ok = false;
			Intface.Send_LatchButton_Event(M_buttonbarfunc.BI_DIST1, false);
			Intface.Send_LatchButton_Event(M_buttonbarfunc.BI_DIST2, false);
			// The distances are copied before they are zeroed, because BilaterationType below
			// needs the values used for the solve.
			double value1 = first_distance;
			double value2 = second_distance;
			first_distance = 0d;
			second_distance = 0d;
			// With the distances now cleared, the redraw takes the createnode_focus branch and
			// shows the new point in the single-node focus colour.
			if (SolvarixModel.Instance.ApplicationManager.createnode_focus)
				UpdateSolution();
			// When a move-node or split-line edit is active, the modal closes first and the point
			// goes to that edit instead of the usual point-number check.
			if (Intface.EditFunctionWorker.MoveNodeActive || Intface.EditFunctionWorker.SplitLineActive) {
				Close(true);
				if (Intface.EditFunctionWorker.MoveNodeActive)
					Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.MOVE_NODE_TO_COORD, third_coord);
				if (Intface.EditFunctionWorker.SplitLineActive) {
					BilaterationType bilaterationType =
						new BilaterationType(third_coord, first_node_is, value1, second_node_is, value2, toggle_first_node_index, false);
					Intface.SendPNRCodeCheck(PointNumberAlertID.Bilateration, bilaterationType);
				}
			}
			else {
				BilaterationType bilaterationType =
					new BilaterationType(third_coord, first_node_is, value1, second_node_is, value2, toggle_first_node_index, false);
				Intface.SendPNRCodeCheck(PointNumberAlertID.Bilateration, bilaterationType);
			}
		}

		/// <summary>
		/// Acts only once all four inputs are set. It flips the toggle and solves again, so each
		/// click swaps the solution passed to Bilatsub.
		/// </summary>
		private void toggle_handler(object sender, MouseCoordEventArgs e) {
			if (!firstcoord_ok || !secondcoord_ok || !firstdist_ok || !seconddist_ok)
				return;
			RefreshSolution();
			toggle_first_node_index = !toggle_first_node_index;
			UpdateSolution();
		}

		/// <summary>
		/// Handles one pick result. Search mode ends if a pick was pending; otherwise Request_Null
		/// is sent. Only the first coordinate is used, and only if it carries the BILAT tag and a
		/// type of 0 or more.
		/// </summary>
		public void send_coord_handler(object sender, SendCoordsEventArgs e) {
			if (getting_first || getting_second) {
				Intface.Store.endsearchmode(this);
				Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.REQUEST_SNAP_NODE, new RequestSnapEventArgs(messageid.BREAK, snapPointMode.Off));
			}
			else Intface.Store.Request_Null();
			if (e.list.Count > 0) {
				coord tmp_coord = e.list[0];
				if (e.messID == messageid.BILAT && tmp_coord.type >= 0) {
					RefreshSolution();
					if (getting_first) {
						this.first_coord = new coord(tmp_coord.x, tmp_coord.y, tmp_coord.z, tmp_coord.type);
						first_node_is = Store.EnsureNodeExists(first_coord);
						// The ok flag is set for the check against the other node and is false
						// while the two nodes coincide, so the same node cannot be used for both ends.
						firstcoord_ok = true;
						nodes_coincide = CheckNodesCoincide();
						firstcoord_ok = !nodes_coincide;
					}
					else if (getting_second) {
						this.second_coord = new coord(tmp_coord.x, tmp_coord.y, tmp_coord.z, tmp_coord.type);
						// Like the first node, the flag is set for the coincidence check and
						// cleared when both nodes share xy.
						second_node_is = Store.EnsureNodeExists(this.second_coord);
						secondcoord_ok = true;
						nodes_coincide = CheckNodesCoincide();
						secondcoord_ok = !nodes_coincide;
					}
					UpdateSolution();
				}
			}
			else {
				// An empty result shows a message for 1000 ms and releases the pending node button
				// only if that node was not already set.
				Intface.SendTopMessageStripEvent(this.translationManager.GetTranslationFromId("_tbds_Mess14") + "\n" + this.translationManager.GetTranslationFromId("_tbds_Mess15"), true, 1000, false);
				if (getting_first && !firstcoord_ok)
					this.Intface.Send_LatchButton_Event(M_buttonbarfunc.BI_NODE1, false);
				else if (getting_second && !secondcoord_ok)
					this.Intface.Send_LatchButton_Event(M_buttonbarfunc.BI_NODE2, false);
			}
			// Cleared on every path, so each snap request fills at most one node.
			this.getting_first = false;
			this.getting_second = false;
		}
		
		/// <summary>
		/// Leaves getting_first and getting_second unchanged; both callers set them right after. It
		/// only ends search mode and cancels snapping when a pick is pending.
		/// </summary>
		private void resetActiveFlags() {
			if (!getting_first && !getting_second)
				return;
			Intface.Store.endsearchmode(this);
			Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.REQUEST_SNAP_NODE, new RequestSnapEventArgs(messageid.BREAK, snapPointMode.Off));
		}

		private void ClearFocus() {
			Intface.Store.cancelallselections();
			Store.killfocus();
			Intface.RedrawMap(RedrawMapMode.All);
		}

		/// <summary>
		/// Returns false until both nodes are set. When the nodes match in xy it shows a 2000 ms
		/// message and returns true. Otherwise it stores the baseline, e.g. nodes at (0,0) and
		/// (3,4) give third_distance 5.
		/// </summary>
		private bool CheckNodesCoincide() {
			if (!firstcoord_ok || !secondcoord_ok)
				return false;
			if (SolvarixMath.coincidentxy(ModelTransistion.Parser.Parse(first_coord), ModelTransistion.Parser.Parse(second_coord))) {
				string message1 = translationManager.GetTranslationFromId("_BilatMess3");
				string message2 = translationManager.GetTranslationFromId("_BilatMess4");
				Intface.SendTopMessageStripEvent(message1 + "\n" + message2, true, 2000, true);
				return true;
			}
			third_distance = SolvarixMath.sqrt(SolvarixMath.sqr(first_coord.x - second_coord.x) + SolvarixMath.sqr(first_coord.y - second_coord.y));
			return false;
		}

		/// <summary>
		/// Clears calculated first, so any change of input invalidates the old solution until the
		/// solve succeeds again. Each call adds five focus entries in a fixed order: node 1, its
		/// marker, node 2, its marker, and the solution. coord.Invalid fills any slot that has no
		/// value.
		/// </summary>
		private void Redraw_FocusGraphics() {
			calculated = false;
			bool mustRedraw = false;
			Store.newfocus(34);
			coord tmp_first = coord.Invalid;
			coord tmp_second = coord.Invalid;
			Store.newfocus(34);

			if (firstcoord_ok && firstdist_ok) {
				// The marker sits east of the node by the distance, with the same y and z: a node
				// at (100,50) with distance 20 gives (120,50).
				tmp_first.x = first_coord.x + first_distance;
				tmp_first.y = first_coord.y;
				tmp_first.z = first_coord.z;
				Store.addtofocus(first_coord, Kolor.Red, "1");
				Store.addtofocus(tmp_first, Kolor.Red, "");
				mustRedraw = true;
			}
			else if (firstcoord_ok) {
				Store.addtofocus(first_coord, Kolor.Red, "1");
				Store.addtofocus(coord.Invalid, Kolor.Red, "");
				mustRedraw = true;
			}
			else {
				Store.addtofocus(coord.Invalid, Kolor.Red, "1");
				Store.addtofocus(coord.Invalid, Kolor.Red, "");
			}

			if (secondcoord_ok && seconddist_ok) {
				tmp_second.x = second_coord.x + second_distance;
				tmp_second.y = second_coord.y;
				tmp_second.z = second_coord.z;
				Store.addtofocus(second_coord, Kolor.Red, "2");
				Store.addtofocus(tmp_second, Kolor.Red, "");
				mustRedraw = true;
			}
			else if (secondcoord_ok) {
				Store.addtofocus(second_coord, Kolor.Red, "2");
				Store.addtofocus(coord.Invalid, Kolor.Red, "");
				mustRedraw = true;
			}
			else {
				Store.addtofocus(coord.Invalid, Kolor.Red, "2");
				Store.addtofocus(coord.Invalid, Kolor.Red, "");
			}

			// The solve runs only when the distances add up to more than the baseline. With a
			// baseline of 5, distances 2 and 3 give 5, which is not greater, so no solve runs.
			// Bilatsub can still fail, and then the slot stays invalid.
			if (firstcoord_ok && firstdist_ok && secondcoord_ok && seconddist_ok && first_distance + second_distance > third_distance) {
				if (SolvarixCogo.Bilatsub(out var solution, ModelTransistion.Parser.Parse(first_coord), ModelTransistion.Parser.Parse(second_coord), first_distance, second_distance, toggle_first_node_index, coordinateSystemManager.projectionreductionType, coordinateSystemManager.coordinateSystem.FalseEasting, coordinateSystemManager.coordinateSystem.ZoneOriginScale)) {
					coord tmp_created = ModelTransistion.Parser.Parse(solution);
					Store.addtofocus(tmp_created, Kolor.Red, "");
					calculated = true;
					third_coord = tmp_created;
				}
				else {
					Store.addtofocus(coord.Invalid, Kolor.Red, "");
					calculated = false;
				}
				mustRedraw = true;
			}
			else if (firstcoord_ok && secondcoord_ok && SolvarixModel.Instance.ApplicationManager.createnode_focus)
				Store.addtofocus(third_coord, SolvarixModel.Instance.ApplicationManager.nodesinglefocus, "");
			else
				Store.addtofocus(coord.Invalid, Kolor.Red, "");

			// The map is redrawn only if a valid node or solution was added. The createnode_focus
			// branch alone does not set mustRedraw.
			if (!mustRedraw) return;
			Intface.IsNodeIndex = false;
			Intface.CurrentGraphicID = -1;
			Intface.RedrawMap(RedrawMapMode.Interacting);
		}

		/// <summary>
		/// Both this wrapper and RefreshSolution only call Redraw_FocusGraphics.
		/// </summary>
		private void UpdateSolution() {
			Redraw_FocusGraphics();
		}

		private void RefreshSolution() {
			Redraw_FocusGraphics();
		}
	}
}
