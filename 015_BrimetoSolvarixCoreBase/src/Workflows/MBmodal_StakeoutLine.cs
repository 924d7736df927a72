/*
 * Drives the interactive setup and measurement of a stakeout line. The user snaps two reference
 * nodes on the map and may add a through-node, and can type an offset, an oblique angle or a
 * prolongation; each change rebuilds a StakeoutLineDefinition through Intface.Stakeout. The
 * property setters are the hub: every input setter ends in RecalculateStakeoutLine. During setup
 * that call rebuilds the definition; once Measure switches MeasureToLine on, it keeps the
 * definition fixed and evaluates each incoming GNSS position against it into navigationResult.
 * UpdateAuxiliaryCoordsOnMap then draws the points, the tolerance band and the measured position
 * with its perpendicular. Button clicks arrive through BroadcastHandler, snapped nodes through
 * Intface_SendCoords (with pendingSnapFunction naming the point to fill), and keypad dialogs call
 * back into the Handle methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;
using Kolor = System.Drawing.Color;

namespace Brimeto.Solvarix.Core.Base.Workflows
{
    public partial class MBmodal_StakeoutLine : MBmodal_Parent
    {
        private readonly ITranslationManager translationManager;
        private readonly IGNSSDriverModel gnssDriverModel;
        private readonly ICompassUnit compassUnit;
        private readonly INavigationManager navigationManager;
        /// <summary>
        /// Which point the next snapped map node fills: first node, second node or through-node. It
        /// is null when no snap is pending, and Intface_SendCoords ignores incoming coordinates
        /// while it is null.
        /// </summary>
        private M_buttonbarfunc? pendingSnapFunction;
        private StakeoutLineDefinition stakeoutLineDefinition;
        /// <summary>
        /// Position of the measured point relative to the line. It is only set while measuring and
        /// is reset to null whenever the definition is rebuilt, so the public offset and distance
        /// properties return null during setup.
        /// </summary>
        private NavigateStakeoutLineReturnResult navigationResult;
        private coord p1 = coord.Invalid;
        private coord p2 = coord.Invalid;
        private coord angularPoint = coord.Invalid;
        private coord distancePoint = coord.Invalid;
        /// <summary>
        /// Records whether the compass was already running when measuring started, so leaving
        /// measurement stops it only if it was off before.
        /// </summary>
        private bool compassWasRunning;
        /// <summary>
        /// Sent with the stakeout signal when CancelProcesses runs.
        /// </summary>
        private readonly bool isAutoScroll;
        /// <summary>
        /// Counts map mouse-downs. The line calculations receive its remainder: modulo 2 in
        /// parallel mode, modulo 4 in oblique mode.
        /// </summary>
        private int clickCount;
        private StakeoutLineType stakeoutLineMode;
        private bool measureToLine;
        /// <summary>
        /// Shared by the parallel and oblique modes; in parallel mode it is not used while a
        /// through-node is set.
        /// </summary>
        private double wantedOffset;
        private double wantedAngularAngle;
        private double wantedProlongation;

        /// <summary>
        /// Resolves the services and takes the stakeout-line tool. It subscribes to the map
        /// coordinate and mouse events, which ClearHandlers removes again.
        /// </summary>
        public MBmodal_StakeoutLine(ISolvarix intface, bool isAutoScroll) : base(intface)
        {
            this.translationManager = DependencyManager.Get<ITranslationManager>();
            this.gnssDriverModel = DependencyManager.Get<IGNSSDriverModel>();
            this.compassUnit = DependencyManager.Get<ICompassUnit>();
            this.navigationManager = DependencyManager.Get<INavigationManager>();
            // Clears any focus overlay left behind before this workflow draws its own.
            Store.killfocus();
            SetMyFunction(toolboxtypes.seltool, toolboxcategory.stakeoutline);
            intface.SendCoords += this.Intface_SendCoords;
            intface.MouseDownEvent += this.Intface_MouseDownEvent;

            // Flips the mode away from its default value. The setter also builds the six-button
            // bar, sends the latches and runs a first recalculation, which yields no definition
            // while no reference points are set.
            this.WantedStakeoutLineMode = this.WantedStakeoutLineMode == StakeoutLineType.parallel ? StakeoutLineType.ObliqueAngle : StakeoutLineType.parallel;

            this.isAutoScroll = isAutoScroll;
            // Starts with the stakeout signal off; Measure turns it on.
            this.SendStakeoutSignal(false);
            this.Intface.SendFocusGraphic(true);
        }

        private coord P1
        {
            get
            {
                return this.p1;
            }
            set
            {
                // The incoming point is stored first so ReferencePointsCoincide checks it against
                // P2. A coincident pair clears P1 instead of keeping the new value.
                this.p1 = value;
                if (this.ReferencePointsCoincide()) this.p1 = coord.Invalid;
                // The latch follows the stored value, so a rejected coincident point leaves the
                // node 1 button unlatched.
                this.Intface.Send_LatchButton_Event(M_buttonbarfunc.STAKEOUT_LINE_NODE1, this.P1.IsValid());
                // Filling the point ends any pending snap.
                this.pendingSnapFunction = null;
                this.UpdateButtons();
                this.RecalculateStakeoutLine();
            }
        }

        private coord AngularPoint
        {
            get
            {
                return this.angularPoint;
            }
            set
            {
                this.angularPoint = value;
                this.Intface.Send_LatchButton_Event(M_buttonbarfunc.STAKEOUT_LINE_PARALLEL_THROUGHNODE, this.AngularPoint.IsValid());
                // An invalid point only unlatches the button; it neither resets the offset nor
                // recalculates.
                if (!AngularPoint.IsValid()) return;
                // A through-node and an offset exclude each other. Setting a through-node zeroes
                // the offset here, and the WantedOffset setter clears the through-node.
                this.wantedOffset = 0d;
                this.pendingSnapFunction = null;
                this.UpdateButtons();
                this.RecalculateStakeoutLine();
            }
        }

        private coord DistancePoint
        {
            get
            {
                return this.distancePoint;
            }
            set
            {
                this.distancePoint = value;
                // Each GNSS fix lands here while measuring. The recalculation then updates
                // navigationResult and the map, not the line.
                this.RecalculateStakeoutLine();
            }
        }

        public chainoffset CurrentOffset
        {
            get
            {
                // Null outside measuring, or until a valid position has been evaluated.
                if (this.navigationResult == null) return null;
                return this.navigationResult.Chainoffset;
            }
        }

        public override double? CurrentNavigationOffset
        {
            get
            {
                if (this.navigationResult == null) return null;
                return this.navigationResult.Chainoffset.offset;
            }
        }

        public override double? CurrentNavigationDistance
        {
            get
            {
                if (this.navigationResult == null) return null;
                return this.navigationResult.Chainoffset.chain;
            }
        }

        private int GoogleRelatedClickCount
        {
            get
            {
                return this.clickCount;
            }
            set
            {
                // Every change recalculates. In setup mode each map click can therefore change the
                // line that gets built; while measuring only the position is re-evaluated.
                this.clickCount = value;
                this.UpdateButtons();
                this.RecalculateStakeoutLine();
            }
        }

        private StakeoutLineType WantedStakeoutLineMode
        {
            get
            {
                return this.stakeoutLineMode;
            }
            set
            {
                this.stakeoutLineMode = value;
                // The button set depends on the mode, so it is rebuilt before the latches are
                // sent.
                this.CreateButtons();
                this.UpdateButtons();
                this.RecalculateStakeoutLine();
            }
        }

        private bool MeasureToLine
        {
            get
            {
                return this.measureToLine;
            }
            set
            {
                // Read before the assignment so the else branch knows whether measurement is
                // actually ending or the flag is only being set false again.
                bool wasMeasuring = this.measureToLine;
                this.measureToLine = value;
                this.CreateButtons();
                if (this.MeasureToLine)
                {
                    // Each GNSS fix becomes the DistancePoint and triggers a re-evaluation against
                    // the fixed line.
                    this.Intface.GNSSUnit.NewGPSEvent += this.NewGpshandlerForCompass;
                    this.compassWasRunning = this.compassUnit.Running;
                    this.compassUnit.StartCompass();
                }
                else
                {
                    this.Intface.GNSSUnit.NewGPSEvent -= this.NewGpshandlerForCompass;
                    // With the flag already false, this rebuilds the definition from the current
                    // inputs and clears navigationResult.
                    this.RecalculateStakeoutLine();
                    // The compass is stopped only when measuring ends and it was not running
                    // before measuring began.
                    if (wasMeasuring && this.compassWasRunning == false)
                    {
                        this.compassUnit.StopCompass();
                        this.Intface.SendGeneralSignal(this, GeneralSignal.RefreshAuxiliaryViews);
                    }
                }
            }
        }
        
        private void NewGpshandlerForCompass(object sender, NewGPSEventArgs e)
        {
            this.DistancePoint = e.gps.grec.newc;
        }

        private double WantedOffset
        {
            get
            {
                return this.wantedOffset;
            }
            set
            {
                this.wantedOffset = value;
                // Writes the field rather than AngularPoint. The AngularPoint setter's offset
                // reset therefore does not run, and UpdateButtons refreshes the through-node latch
                // instead.
                this.angularPoint = coord.Invalid;
                this.UpdateButtons();
                this.RecalculateStakeoutLine();
            }
        }

        private double WantedAngularAngle
        {
            get
            {
                return this.wantedAngularAngle;
            }
            set
            {
                this.wantedAngularAngle = value;
                this.UpdateButtons();
                this.RecalculateStakeoutLine();
            }
        }

        private double WantedProlongation
        {
            get
            {
                return this.wantedProlongation;
            }
            set
            {
                // The prolongation is passed to every line calculation, in both modes.
                this.wantedProlongation = value;
                this.UpdateButtons();
                this.RecalculateStakeoutLine();
            }
        }

        /// <summary>
        /// Each mouse-down on the map increments the counter, and the increment recalculates the
        /// line.
        /// </summary>
        private void Intface_MouseDownEvent(object sender, MouseCoordEventArgs e) { ++this.GoogleRelatedClickCount; }

        private void CreateButtons()
        {
            // Measuring takes priority over the mode. During setup, the mode chooses between the
            // parallel and oblique button sets, each filling six slots.
            var submode = MainButtonCollectSubMode.StakeoutLineSetup;
            this.EntryMode = MainButtonMode.STAKE_OUT_LINE;
            M_buttonbarfunc[] buttons = null;

            if (this.MeasureToLine)
            {
                submode = MainButtonCollectSubMode.StakeoutLineMeasure;
                buttons = new[]
                {
                    M_buttonbarfunc.StakeoutMeasure, M_buttonbarfunc.Prompt, M_buttonbarfunc.StakeoutAverage,
                    M_buttonbarfunc.Invalid, M_buttonbarfunc.Invalid, M_buttonbarfunc.Invalid
                };
            }
            else if (this.WantedStakeoutLineMode == StakeoutLineType.parallel)
            {
                buttons = new[]
                {
                    M_buttonbarfunc.STAKEOUT_LINE_NODE1, M_buttonbarfunc.STAKEOUT_LINE_NODE2, M_buttonbarfunc.STAKEOUT_LINE_PARALLEL_OFFSET,
                    M_buttonbarfunc.STAKEOUT_LINE_PARALLEL_THROUGHNODE, M_buttonbarfunc.STAKEOUT_LINE_NODEOFFSET, M_buttonbarfunc.STAKEOUT_LINE_OK
                };
            }
            else if (this.WantedStakeoutLineMode == StakeoutLineType.ObliqueAngle)
            {
                buttons = new[]
                {
                    M_buttonbarfunc.STAKEOUT_LINE_NODE1, M_buttonbarfunc.STAKEOUT_LINE_NODE2, M_buttonbarfunc.STAKEOUT_LINE_ANGLED_ANGLE,
                    M_buttonbarfunc.STAKEOUT_LINE_ANGLED_OFFSET, M_buttonbarfunc.STAKEOUT_LINE_NODEOFFSET, M_buttonbarfunc.STAKEOUT_LINE_OK
                };
            }

            // A mode other than parallel or oblique sends no button bar, although EntryMode has
            // already been set.
            if (buttons == null) return;

            // Six buttons are always passed, which is why the measuring set pads its last three
            // slots with Invalid.
            var buts = this.Intface.prepare_MB_List(buttons[0], buttons[1], buttons[2], buttons[3], buttons[4], buttons[5]);
            var args = new MainModalEventArgs
            {
                message = "",
                buts = buts,
                latchme = M_buttonbarfunc.Invalid,
                topstripaction = false,
                restoremode = MainButtonMode.Navigate,
                submode = submode,
                settomode = MainButtonMode.STAKE_OUT_LINE
            };
            this.Intface.SendMainModalEvent(args);
        }

        /// <summary>
        /// Sends ExtipRepaint carrying the stakeout state: true once measuring has started, false
        /// during setup.
        /// </summary>
        private void SendStakeoutSignal(bool ok)
        {
            this.Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.ExtipRepaint, ok);
        }

        /// <summary>
        /// The engine's events for the measured position against the line
        /// (Stakeout.UpdateSO_displayToLineAction: REFRESH_OF_THE_GRAPH, or OFFSET_FROM_LINE far from it):
        /// the offset and the chainage (the event's offsetY and offsetX) go to the app's stakeout result row.
        /// </summary>
        public void StartServiceStakeOut(StakeoutEventArgs fe)
        {
            // A null event, or one without a valid chain offset, leaves the result row as it is.
            if (fe == null || !fe.chainOffValid) return;
            var unit = Model.Model.Instance.UnitManager.distanceunit;
            // Formats a metre value in the user's distance unit, followed by that unit's short
            // name.
            string Distance(double metres) => $"{Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(metres, unit)} {Brimeto.Solvarix.Tools.SolvarixString.getunitsShort(unit)}";
            this.Intface.SendUpdateGFXselect(this.translationManager.GetTranslationFromId("_gl_Offset"),
                new twostr(Distance(fe.offsetY), this.translationManager.GetTranslationFromId("_G_chain") + " " + Distance(fe.offsetX)));
        }

        protected override void ClearHandlers()
        {
            // Removes the map subscriptions made in the constructor; the GNSS handler is removed
            // when MeasureToLine is set to false.
            this.Intface.SendCoords -= this.Intface_SendCoords;
            this.Intface.MouseDownEvent -= this.Intface_MouseDownEvent;
        }

        public override bool Recalculate() { return false; }

        public override string Name { get { return this.translationManager.GetTranslationFromId("_modalName5"); } }

        public override bool HandleBack()
        {
            // Back is always consumed. It first leaves measurement; otherwise it exits directly
            // when neither reference point is set, and asks for confirmation when at least one is.
            if (this.MeasureToLine)
            {
                this.killWanted();
                return true;
            }

            bool hasP1 = this.P1.IsValid();
            if (!hasP1 && !this.P2.IsValid())
            {
                this.ExistStakeoutMode();
                return true;
            }

            string message = this.translationManager.GetTranslationFromId("exit_stakeout_line");
            var alerts = new List<string> { this.translationManager.GetTranslationFromId("_gl_No"), this.translationManager.GetTranslationFromId("_gl_Yes") };
            // The chosen index arrives in OnExitChoiceClicked.
            this.navigationManager.ShowChoiceAlert(message, string.Empty, alerts, this.OnExitChoiceClicked, null);
            return true;
        }

        private void ExistStakeoutMode()
        {
            // Closes the workflow, drops the map focus and returns the main buttons to Navigate
            // mode.
            this.Close(true);
            Intface.SendFocusGraphic(false);
            Model.Model.Instance.ApplicationManager.mainButtonMode = MainButtonMode.Navigate;
            Intface.SendMainButtonUpdate();
        }

        protected override void BroadcastHandler(object sender, MainButtonEventArgs fe) { this.ReceivedClick(fe.func, fe.LongClick); }

        private void ReceivedClick(M_buttonbarfunc buttonbarfunc, bool longClick = false)
        {
            // A long click on any button toggles between the parallel and oblique modes,
            // regardless of which button was pressed.
            if (longClick)
            {
                WantedStakeoutLineMode = WantedStakeoutLineMode == StakeoutLineType.parallel ? StakeoutLineType.ObliqueAngle : StakeoutLineType.parallel;
                return;
            }
            switch (buttonbarfunc)
            {
                case M_buttonbarfunc.STAKEOUT_LINE_OK:
                    this.Measure();
                    break;
                case M_buttonbarfunc.STAKEOUT_LINE_NODE1:
                case M_buttonbarfunc.STAKEOUT_LINE_NODE2:
                case M_buttonbarfunc.STAKEOUT_LINE_PARALLEL_THROUGHNODE:
                    // These buttons start a map snap; the selected node arrives later through
                    // Intface_SendCoords.
                    this.CallForMapSnap(buttonbarfunc);
                    break;
                case M_buttonbarfunc.STAKEOUT_LINE_PARALLEL_OFFSET:
                    this.OpenParallelOffsetKeypad(false);
                    break;
                case M_buttonbarfunc.STAKEOUT_LINE_NODEOFFSET:
                    this.OpenDistanceOffsetOfStakeoutNodeKeypad();
                    break;
                case M_buttonbarfunc.STAKEOUT_LINE_ANGLED_OFFSET:
                    this.OpenParallelOffsetKeypad(true);
                    break;
                case M_buttonbarfunc.STAKEOUT_LINE_ANGLED_ANGLE:
                    this.OpenOBObliqueAngleKeypad();
                    break;
                case M_buttonbarfunc.STAKEOUT_LINE_EXIT:
                    this.ExistStakeoutMode();
                    break;
                case M_buttonbarfunc.BackSpace:
                    this.killWanted();
                    break;
            }
        }

        /// <summary>
        /// Rebuilding the buttons ends measurement first; the MeasureToLine setter then recreates
        /// the setup button bar.
        /// </summary>
        public override void ReCreateButtons() { this.killWanted(); }

        /// <summary>
        /// Latches each button whose input is set: points by validity, numeric inputs by being
        /// non-zero. An offset or angle of exactly 0 therefore shows as unset.
        /// </summary>
        private void UpdateButtons()
        {
            // set valid and invalid
            this.Intface.Send_LatchButton_Event(M_buttonbarfunc.STAKEOUT_LINE_NODE1, this.P1.IsValid());

            this.Intface.Send_LatchButton_Event(M_buttonbarfunc.STAKEOUT_LINE_NODE2, this.P2.IsValid());

            // Only the buttons present in the current mode are latched; the node offset and node
            // buttons exist in both sets.
            if (this.WantedStakeoutLineMode == StakeoutLineType.parallel)
            {
                this.Intface.Send_LatchButton_Event(
                    M_buttonbarfunc.STAKEOUT_LINE_PARALLEL_OFFSET,
                    Math.Abs(this.WantedOffset) > 0);
                this.Intface.Send_LatchButton_Event(
                    M_buttonbarfunc.STAKEOUT_LINE_PARALLEL_THROUGHNODE,
                    this.AngularPoint.IsValid());
            }

            if (this.WantedStakeoutLineMode == StakeoutLineType.ObliqueAngle)
            {
                this.Intface.Send_LatchButton_Event(
                   M_buttonbarfunc.STAKEOUT_LINE_ANGLED_ANGLE,
                   Math.Abs(this.WantedAngularAngle) > 0);

                this.Intface.Send_LatchButton_Event(
                    M_buttonbarfunc.STAKEOUT_LINE_ANGLED_OFFSET,
                    Math.Abs(this.WantedOffset) > 0);
            }

            this.Intface.Send_LatchButton_Event(M_buttonbarfunc.STAKEOUT_LINE_NODEOFFSET,
                Math.Abs(this.WantedProlongation) > 0);
        }

        private void Measure()
        {
            StakeoutLineDefinition selectedStakeoutLine = this.stakeoutLineDefinition;
            // Without a line definition, for example while a reference point is missing, the OK
            // button does nothing.
            if (selectedStakeoutLine == null) return;
            this.SendStakeoutSignal(true);
            // From here on, RecalculateStakeoutLine keeps the definition and only evaluates GNSS
            // positions against it.
            this.MeasureToLine = true;
        }

        private void OpenParallelOffsetKeypad(bool angularMode)
        {
            // Parallel and oblique offsets share WantedOffset and this handler; only the prompt
            // text differs.
            Action<DialogResult, object> onDistanceClose = this.HandleWantedStakeoutLineOffset;
            var txt = this.translationManager.GetTranslationFromId(angularMode ? "stakeout_line_angular_offset" : "stakeout_line_parallel_offset");
            // The current value is prefilled with at most three decimals, so 1.23456 shows as
            // 1.235.
            var value = this.WantedOffset.ToString("#.###");

            this.Intface.KeypadDistanceDismissfirst(
                    txt, value, Model.Model.Instance.UnitManager.distanceunit, true, true,
                    true, onDistanceClose);
        }

        private void OpenOBObliqueAngleKeypad()
        {
            Action<DialogResult, object> onAngleClose = this.HandleWantedAngularAngle;
            var txt = this.translationManager.GetTranslationFromId("stakeout_line_angular_angle");
            // Prefilled with one decimal, so 12.34 shows as 12.3.
            var value = this.WantedAngularAngle.ToString("##.#");

            this.Intface.KeypadAngle(txt, value, Model.Model.Instance.UnitManager.angleunit, true, onAngleClose);
        }

        private void OpenDistanceOffsetOfStakeoutNodeKeypad()
        {
            var txt = this.translationManager.GetTranslationFromId("stakeout_line_node_offset");
            Action<DialogResult, object> onDistanceClose = this.HandleStakeoutNodeOffsetChange;
            var value = this.WantedProlongation.ToString("#.###");

            this.Intface.KeypadDistanceDismissfirst(txt, value, Model.Model.Instance.UnitManager.distanceunit,
                true, true, true, onDistanceClose);
        }

        private void killWanted()
        {
            // Turns the stakeout signal off and leaves measurement. It then forces a map redraw,
            // so the overlay is refreshed even when no points are set.
            this.SendStakeoutSignal(false);
            this.MeasureToLine = false;
            this.UpdateAuxiliaryCoordsOnMap(true);
            this.UpdateButtons();
        }

        private void HandleWantedStakeoutLineOffset(DialogResult dr, object receivedButtonValue)
        {
            // A cancelled dialog changes nothing.
            if (dr != DialogResult.OK) return;

            var returnValueAsDouble = 0d;
            // On OK the offset is first reset to 0, which also clears the through-node, so
            // unparsable input ends with a zero offset. A parsed value then replaces it, causing a
            // second recalculation.
            this.WantedOffset = returnValueAsDouble;
            if (double.TryParse(receivedButtonValue.ToString(), out returnValueAsDouble))
            {
                this.WantedOffset = returnValueAsDouble;
            }
        }

        private void HandleWantedAngularAngle(DialogResult dr, object receivedButtonValue)
        {
            if (dr != DialogResult.OK) return;

            var returnValueAsDouble = 0d;
            this.WantedAngularAngle = returnValueAsDouble;
            // Parsing follows the current culture; if it fails, the angle stays at the 0 set
            // above.
            var canBeConvertedToDouble = double.TryParse(receivedButtonValue.ToString(), out returnValueAsDouble);
            if (!canBeConvertedToDouble) return;
            // Folds the angle into the range from 0 up to 360. For example, 725 has 360 subtracted
            // twice to give 5, and -30 has 360 added once to give 330.
            for (; returnValueAsDouble >= 360d; returnValueAsDouble -= 360d)
            {
            }
            while (returnValueAsDouble < 0d)
            {
                returnValueAsDouble += 360d;
            }
            this.WantedAngularAngle = returnValueAsDouble;
        }

        private void HandleStakeoutNodeOffsetChange(DialogResult dr, object receivedButtonValue)
        {
            if (dr != DialogResult.OK) return;

            var returnValueAsDouble = 0d;
            // Same reset-then-parse order as the offset: unparsable input leaves the prolongation
            // at 0.
            this.WantedProlongation = returnValueAsDouble;
            if (double.TryParse(receivedButtonValue.ToString(), out returnValueAsDouble))
            {
                this.WantedProlongation = returnValueAsDouble;
            }
        }

        private void RecalculateStakeoutLine()
        {
            // During setup the line is rebuilt and any earlier position result is dropped. While
            // measuring, the line stays fixed and only the measured position is evaluated.
            if (!MeasureToLine)
            {
                this.stakeoutLineDefinition = this.CalculateNewStakeoutLineDefinition();
                this.navigationResult = null;
            }
            else
            {
                this.navigationResult = this.UpdatePositionInformation();
            }
            // The overlay is rebuilt in both cases; the map itself is redrawn only when something
            // is drawn.
            this.UpdateAuxiliaryCoordsOnMap();
        }

        private StakeoutLineDefinition CalculateNewStakeoutLineDefinition()
        {
            // Both reference points are required; without them there is no definition to measure
            // against.
            if (!this.P1.IsValid()) return null;
            if (!this.P2.IsValid()) return null;

            StakeoutLineDefinition definition = null;
            // The horizontal stakeout limit goes to the engine as the tolerance;
            // UpdateAuxiliaryCoordsOnMap colours the band using the same limit.
            var tol = Model.Model.Instance.StakeoutModel.stakeout_Hlimit;
            var stakeoutMode = this.stakeoutLineMode;
            if (stakeoutMode == StakeoutLineType.parallel)
            {
                // A through-node takes precedence; this branch does not pass WantedOffset.
                if (this.AngularPoint.IsValid())
                    definition = Intface.Stakeout.CalculateStakeoutLineParallelThroughNode(P1, P2, this.AngularPoint, this.WantedProlongation, tol);
                else
                    definition = Intface.Stakeout.CalculateStakeoutLineParallel(P1, P2, this.WantedOffset, this.WantedProlongation, tol, GoogleRelatedClickCount % 2 == 0);
            }
            else if (stakeoutMode == StakeoutLineType.ObliqueAngle)
            {
                // The click count modulo 4 cycles through 0 to 3 as clicks arrive; for example, 6
                // clicks give 2.
                definition = Intface.Stakeout.CalculateStakeoutLineOblique(P1, P2, this.WantedOffset, this.WantedAngularAngle, this.WantedProlongation, tol, GoogleRelatedClickCount % 4);
            }

            return definition;
        }

        private NavigateStakeoutLineReturnResult UpdatePositionInformation()
        {
            // Needs both a definition and a valid GNSS position; the position is evaluated against
            // the definition's start and end points.
            if (this.stakeoutLineDefinition == null) return null;
            if (!this.DistancePoint.IsValid()) return null;

            return Intface.Stakeout.UpdateSO_displayToLineAction(this.DistancePoint, this.stakeoutLineDefinition.StakeoutLineStart, this.stakeoutLineDefinition.StakeoutLineEnd);
        }

        private void UpdateAuxiliaryCoordsOnMap(bool force = false)
        {
            var store = this.Store;
            // All overlay entries go into focus 45, which is created anew on each call.
            const int ID = 45;
            store.newfocus(ID);

            // A position is inside tolerance when its absolute offset is below the horizontal
            // limit. With a limit of 0.05, an offset of -0.03 is inside (light green) and 0.07 is
            // outside (light pink); with no position result it counts as outside.
            var isInsideTolerance = this.navigationResult != null && Math.Abs(this.navigationResult.Chainoffset.offset) < Model.Model.Instance.StakeoutModel.stakeout_Hlimit;
            var measuredDistanceColor = isInsideTolerance ? Kolor.LightGreen : Kolor.LightPink;

            // Each item adds either the real point or an invalid placeholder of the same count, so
            // every call adds twelve point entries in a fixed order. Any set point, the line, the
            // start node or the band sets force.
            if (this.P1.IsValid())
            {
                store.addtofocus(P1, Kolor.Red, "1");
                force = true;
            }
            else
                store.addtofocus(coord.Invalid, Kolor.Red);

            if (this.P2.IsValid())
            {
                store.addtofocus(P2, Kolor.Red, "2");
                force = true;
            }
            else
                store.addtofocus(coord.Invalid, Kolor.Red);

            coord localCoord;
            if (this.AngularPoint.IsValid())
                store.addtofocus(AngularPoint, Kolor.Red);
            else
                store.addtofocus(coord.Invalid, Kolor.Red);

            if (this.stakeoutLineDefinition != null)
            {
                store.addtofocus(stakeoutLineDefinition.StakeoutLineStart, Kolor.Red);
                store.addtofocus(stakeoutLineDefinition.StakeoutLineEnd, Kolor.Red);
                force = true;
            }
            else
            {
                store.addtofocus(coord.Invalid, Kolor.Red);
                store.addtofocus(coord.Invalid, Kolor.Red);
            }

            // The S marker is drawn at the engine's LineStakeoutNode, and only when the definition
            // has a valid StartCoordinate.
            var hasStartCoordinate = false;
            if (this.stakeoutLineDefinition != null)
            {
                localCoord = stakeoutLineDefinition.StartCoordinate;
                hasStartCoordinate = localCoord.IsValid();
            }

            if (hasStartCoordinate)
            {
                store.addtofocus(Intface.Stakeout.LineStakeoutNode, Kolor.Red, "S");
                force = true;
            }
            else
                store.addtofocus(coord.Invalid, Kolor.Red);

            if (this.stakeoutLineDefinition != null)
            {
                store.addtofocus(stakeoutLineDefinition.StakeoutLineToleranceLeftStart, measuredDistanceColor);
                store.addtofocus(stakeoutLineDefinition.StakeoutLineToleranceLeftEnd, measuredDistanceColor);
                force = true;
            }
            else
            {
                store.addtofocus(coord.Invalid, Kolor.Red);
                store.addtofocus(coord.Invalid, Kolor.Red);
            }

            if (this.stakeoutLineDefinition != null)
            {
                store.addtofocus(stakeoutLineDefinition.StakeoutLineToleranceRightStart, measuredDistanceColor);
                store.addtofocus(stakeoutLineDefinition.StakeoutLineToleranceRightEnd, measuredDistanceColor);
                force = true;
            }
            else
            {
                store.addtofocus(coord.Invalid, Kolor.Red);
                store.addtofocus(coord.Invalid, Kolor.Red);
            }

            // The measured position and its foot on the line appear only with a position result,
            // and a result is only produced while a definition exists.
            if (this.navigationResult != null)
            {
                store.addtofocus(this.DistancePoint, Kolor.Green);
                store.addtofocus(navigationResult.Perpendicular, Kolor.Green);
            }
            else
            {
                store.addtofocus(coord.Invalid, Kolor.Green);
                store.addtofocus(coord.Invalid, Kolor.Green);
            }

            if (isInsideTolerance && this.stakeoutLineDefinition != null)
            {
                // The band is filled with its colour at alpha 40 of 255. The corners run left
                // start, left end, right end, right start, so the outline goes around the band.
                var mp = Kolor.FromArgb(40, measuredDistanceColor);
                store.addtofocus(new List<coord>() { stakeoutLineDefinition.StakeoutLineToleranceLeftStart, stakeoutLineDefinition.StakeoutLineToleranceLeftEnd, stakeoutLineDefinition.StakeoutLineToleranceRightEnd, stakeoutLineDefinition.StakeoutLineToleranceRightStart }, mp, false);
            }

            // When nothing set force, for example with no points, the focus is rebuilt but the map
            // is not redrawn.
            if (force)
            {
                this.Intface.IsNodeIndex = false;
                this.Intface.CurrentGraphicID = -1;
                this.Intface.RedrawMap(RedrawMapMode.JustRedrawMap);
            }
        }

        private void Intface_SendCoords(object sender, SendCoordsEventArgs e)
        {
            // Completes a snap started by CallForMapSnap: it ends the search, switches the snap
            // display back, and hands the first found node to the pending point's setter.
            if (this.pendingSnapFunction == null) return;

            this.Store.endsearchmode(this);
            this.Intface.SendGeneralSignalPlus(
                this,
                GeneralSignalPlus.SnapModeChangeRequested,
                new RequestSnapEventArgs(messageid.none, snapPointMode.ShowActionSearch));

            var hasSearchResults = e.list.Any();

            // if there are no nodes nearby
            if (!hasSearchResults || e.messID != messageid.NodeWasFound)
            {
                this.pendingSnapFunction = null;
                return;
            }

            const int RESULTINDEX = 0;
            var destinationNode = e.list[RESULTINDEX];
            // A node with a negative type is rejected and the snap is cancelled.
            if (destinationNode.type < 0)
            {
                this.pendingSnapFunction = null;
                return;
            }

            // A new coord is built from the result's values before it is assigned.
            var copyOfDestinationNode = new coord(destinationNode.x, destinationNode.y, destinationNode.z, destinationNode.type);

            // Assigning through the setters runs the full update; the P1 and AngularPoint setters
            // clear pendingSnapFunction themselves.
            if (this.pendingSnapFunction == M_buttonbarfunc.STAKEOUT_LINE_NODE1)
            {
                this.P1 = copyOfDestinationNode;
            }

            if (this.pendingSnapFunction == M_buttonbarfunc.STAKEOUT_LINE_NODE2)
            {
                this.P2 = copyOfDestinationNode;
            }

            if (this.pendingSnapFunction == M_buttonbarfunc.STAKEOUT_LINE_PARALLEL_THROUGHNODE)
            {
                this.AngularPoint = copyOfDestinationNode;
            }
        }

        private bool ReferencePointsCoincide()
        {
            // Points are only compared when both are valid; a missing point never counts as
            // coincident.
            if (!this.P1.IsValid() || !this.P2.IsValid()) return false;

            // Points that coincide in x and y cannot define a line. A two-line message is shown on
            // the top strip, and the P1 setter then drops the new point.
            if (SolvarixMath.coincidentxy(Parser.Parse(this.P1), Parser.Parse(this.P2)))
            {
                string info1 = this.translationManager.GetTranslationFromId("_BilatMess3");
                string info2 = this.translationManager.GetTranslationFromId("_BilatMess4");
                Intface.SendTopMessageStripEvent(info1 + "\n" + info2, true, 2000, true);
                return true;
            }

            var distance = SolvarixMath.sqrt(SolvarixMath.sqr(this.P1.x - this.P2.x) + SolvarixMath.sqr(this.P1.y - this.P2.y));

            return false;
        }

        private void CallForMapSnap(M_buttonbarfunc buttonbarfunc)
        {
            // Closes any snap still pending before a new one starts, so only one point waits for a
            // node at a time.
            this.REceivedMapClick();

            // The prompt defaults to the first-node text; node 2 and the through-node have their
            // own texts.
            var messageId = "_ra_ref1";
            if (buttonbarfunc == M_buttonbarfunc.STAKEOUT_LINE_NODE2)
                messageId = "_ra_ref2";
            else if (buttonbarfunc == M_buttonbarfunc.STAKEOUT_LINE_PARALLEL_THROUGHNODE)
                messageId = "_ra_thro";
            this.Intface.SendNotification(this.translationManager.GetTranslationFromId(messageId), ToastType.Warning);

            this.pendingSnapFunction = buttonbarfunc;
            this.Intface.SendGeneralSignalPlus(
                this,
                GeneralSignalPlus.SnapModeChangeRequested,
                new RequestSnapEventArgs(messageid.NodeWasFound, snapPointMode.StartActionSearch));
            // The button stays latched while the snap is pending; REceivedMapClick unlatches it
            // again if the point remains unset.
            this.Intface.Send_LatchButton_Event(buttonbarfunc, true);
            this.Store.Request_Node_in_Circle(false);
        }

        private void REceivedMapClick()
        {
            if (this.pendingSnapFunction == null) return;

            // Unlatches the pending button only when its point was never filled, so a point set
            // earlier stays latched.
            switch (this.pendingSnapFunction)
            {
                case M_buttonbarfunc.STAKEOUT_LINE_NODE1:
                    if ((!this.P1.IsValid()))
                    {
                        this.Intface.Send_LatchButton_Event(M_buttonbarfunc.STAKEOUT_LINE_NODE1, false);
                    }
                    break;
                case M_buttonbarfunc.STAKEOUT_LINE_NODE2:
                    if ((!this.P2.IsValid()))
                    {
                        this.Intface.Send_LatchButton_Event(M_buttonbarfunc.STAKEOUT_LINE_NODE2, false);
                    }
                    break;
                case M_buttonbarfunc.STAKEOUT_LINE_PARALLEL_THROUGHNODE:
                    if ((!this.AngularPoint.IsValid()))
                    {
                        this.Intface.Send_LatchButton_Event(M_buttonbarfunc.STAKEOUT_LINE_PARALLEL_THROUGHNODE, false);
                    }
                    break;
            }

            this.Store.endsearchmode(this);

            this.Intface.SendGeneralSignalPlus(
                this,
                GeneralSignalPlus.SnapModeChangeRequested,
                new RequestSnapEventArgs(messageid.NodeWasFound, snapPointMode.ShowActionSearch));
        }

        protected override void CancelProcesses()
        {
            // A pending snap still holds the map in search mode, so that is ended first.
            if (this.pendingSnapFunction != null)
            {
                this.Store.endsearchmode(this);
            }
            this.SendStakeoutSignal(this.isAutoScroll);

            // Leaving measurement unsubscribes from GNSS and may stop the compass. The overlay it
            // redraws is then cleared by killfocus and the final map reset.
            this.MeasureToLine = false;
            this.pendingSnapFunction = null;
            this.Store.cancelallselections();
            this.Store.cancelallselections();
            this.Store.killfocus();
            this.Intface.RedrawMap(RedrawMapMode.ResetIndexJustRedraw);
        }

        public override void VerifyAndLogPoint(gpsnode gnssNode, bool averaged)
        {
            StakeoutModel sm = Model.Model.Instance.StakeoutModel;
            // Logs only when a position result exists, that is, while measuring after at least one
            // GNSS position has been evaluated.
            if (sm == null || gnssNode == null || this.navigationResult == null)
                return;
            double offset = this.navigationResult.Chainoffset.offset;
            double stakeoutHlimit = sm.stakeout_Hlimit;
            double sdist = this.navigationResult.Chainoffset.chain;
            double stakeoutHlimit1 = sm.stakeout_Hlimit;
            bool hasVerticalOffset = this.navigationResult.Chainoffset.hasVerticalOffset;
            double vertoffset = this.navigationResult.Chainoffset.vertoffset;
            double stakeoutVlimit = sm.stakeout_Vlimit;
            // Passes the horizontal limit for both the offset and the chain checks, and the
            // vertical offset with its own limit. AddMeasuredNode is handed over as the callback.
            this.Intface.SendStakeoutLineAcceptWanted(gnssNode, offset, stakeoutHlimit, true, sdist, stakeoutHlimit1, hasVerticalOffset,
                vertoffset, stakeoutVlimit, averaged, new Action<gpsnode, bool>(this.AddMeasuredNode));
        }

        private void OnExitChoiceClicked(int index)
        {
            // Only choice index 2 broadcasts the exit button; any other index keeps the workflow
            // open.
            if (index != 2) return;
            this.Intface.BroadcastMainButtonEvent(M_buttonbarfunc.STAKEOUT_LINE_EXIT);
        }
    }
}
