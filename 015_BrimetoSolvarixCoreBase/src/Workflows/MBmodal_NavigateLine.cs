/*
 * Drives a map-side "navigate line" workflow: the user picks a line graphic as a corridor,
 * optionally sets a horizontal tolerance, and then switches into a navigation mode that tracks
 * live GNSS positions against that corridor. Outside navigation mode, changing the selection or
 * the tolerance rebuilds the corridor through the stakeout service. Inside navigation mode, each
 * new position only recomputes the offset result against the corridor already built. Both paths
 * end in _RedrawGraphics, which repaints the focus layer in red, pink or green. Measured points go
 * through VerifyAndLogPoint, which hands AddMeasuredNode to the interface as the accept callback
 * that stores the node.
 */
using Brimeto.Solvarix;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Core.Base.GraphicWrapper;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using Kolor = System.Drawing.Color;

namespace Brimeto.Solvarix.Core.Base.Workflows
{
    public partial class MBmodal_NavigateLine : MBmodal_Parent
    {
        private readonly ITranslationManager _translationManager;
        private readonly INotificationManager _notificationManager;
        private readonly IGNSSDriverModel _gNSSDriverModel;
        private readonly ICompassUnit _compassUnit;
        private readonly INavigationManager _navigationManager;
        /// <summary>
        /// Index of the chosen corridor graphic in Store.GraphicList; -1 means no graphic has been
        /// picked yet.
        /// </summary>
        private int _graphicIndex = -1;
        /// <summary>
        /// Non-null while the corridor button is latched and the map is in graphic search mode;
        /// _receivedNewCoords ignores taps while it is null.
        /// </summary>
        private Nullable<M_buttonbarfunc> _currentButtonLatched;
        private NavigateLineCorridorDefinition _navigationCorridor;
        private NavigateLineReturnResult _navigationResult;
        private bool _compassAlreadyRunning;
        private readonly bool _continuous;
        private graphics _selectedGraphic;
        /// <summary>
        /// Null means the tolerance follows the global stakeout horizontal limit; a value means the
        /// user set a different one.
        /// </summary>
        private Nullable<double> _toleranceOverride;
        private bool _isCalibrateModeUp = false;
        /// <summary>
        /// Stays invalid until the first GNSS position arrives in navigation mode, so nothing
        /// position-based is drawn before then.
        /// </summary>
        private coord _currentFocus = coord.Invalid;

        public MBmodal_NavigateLine(ISolvarix intface, bool isAutoScroll) : base(intface)
        {
            this._translationManager = DependencyManager.Get<ITranslationManager>();
            this._notificationManager = DependencyManager.Get<INotificationManager>();
            this._gNSSDriverModel = DependencyManager.Get<IGNSSDriverModel>();
            this._compassUnit = DependencyManager.Get<ICompassUnit>();
            this._navigationManager = DependencyManager.Get<INavigationManager>();
            this.SetMyFunction(toolboxtypes.navigateline, toolboxcategory.measure);
            // Map taps reach _receivedNewCoords through this subscription; ClearHandlers removes
            // it again.
            this.Intface.SendCoords += _receivedNewCoords;
            // Calibrate mode is still false here, so the corridor-selection button set is sent.
            this._SendVisualParams();
            // The constructor's flag is kept so that CancelProcesses can restore it; continuous
            // mode is switched off while the workflow runs.
            this._continuous = isAutoScroll;
            this._SendContinuous(false);
            this.Intface.SendFocusGraphic(true);
        }

        /// <summary>
        /// Builds a fresh instance after a graphic has been picked from a selection list. The
        /// tolerance is copied through the property setter, which recomputes the override. A
        /// non-negative index wins over the one from the old instance, and -1 keeps the old index;
        /// the graphic at the index is selected as a direct tap selects it.
        /// </summary>
        private MBmodal_NavigateLine(MBmodal_NavigateLine otherInstance, int currentGraphicIndex = -1) : this(otherInstance.Intface, otherInstance._continuous)
        {
            // The backing property is read and written here, so the setter compares the value with
            // the global limit again and re-derives the override and the latched tolerance button.
            this._tolerance = otherInstance._tolerance;
            if (currentGraphicIndex >= 0)
            {
                this._graphicIndex = currentGraphicIndex;
            }
            else
            {
                this._graphicIndex = otherInstance._graphicIndex;
            }
            if (this._graphicIndex >= 0)
                this._SelectCorridorGraphic(this._graphicIndex);
        }
        #region "Properties"
        /// <summary>
        /// Read back after each selection step in _SelectCorridorGraphic to check that the index
        /// being processed is still the current one.
        /// </summary>
        private int _currentGraphicIndex
        {
            get { return _graphicIndex; }
        }
        private graphics _currentSelect
        {
            get { return _selectedGraphic; }
            set
            {
                // Every assignment refreshes the latched buttons and recomputes the corridor, or
                // the result in navigation mode, before redrawing.
                _selectedGraphic = value;
                this._SendLatchedButtons();
                this._RecalculateNavigateLine();
            }
        }
        private double _tolerance
        {
            // With no override the value is taken from the live global limit, so a later change to
            // that limit is picked up.
            get { return _toleranceOverride ?? Brimeto.Solvarix.Core.Model.Model.Instance.StakeoutModel.stakeout_Hlimit; }
            set
            {
                // Example with a global limit of 0.05: setting 0.10 stores an override of 0.10 and
                // latches the tolerance button, and setting 0.05 clears the override. A NaN
                // difference compares false, so it also clears the override.
                double differAmount = Math.Abs(value - Brimeto.Solvarix.Core.Model.Model.Instance.StakeoutModel.stakeout_Hlimit);
                if (differAmount > 0)
                    _toleranceOverride = value;
                else
                    _toleranceOverride = null;
                this._SendLatchedButtons();
                this._RecalculateNavigateLine();
            }
        }
        #endregion
        #region "GNSS Calibration"
        private bool _calibrateModeUp
        {
            get { return _isCalibrateModeUp; }
            // The setter has side effects. Entering calibrate mode subscribes to GNSS positions
            // and starts the compass. Leaving it unsubscribes, recalculates and stops the compass.
            // Setting false twice unsubscribes twice; only leaving a mode that was up stops the
            // compass.
            set
            {
                bool wasUp = this._isCalibrateModeUp;
                this._isCalibrateModeUp = value;
                this._SendVisualParams();
                if (value)
                {
                    this.Intface.GNSSUnit.NewGPSEvent += this.NewGPSEvents;
                    // Remembers whether the compass was already on, so that leaving the mode stops
                    // only a compass that this setter started.
                    this._compassAlreadyRunning = this._compassUnit.Running;
                    this._compassUnit.StartCompass();
                }
                else
                {
                    this.Intface.GNSSUnit.NewGPSEvent -= this.NewGPSEvents;
                    this._RecalculateNavigateLine();
                    if (wasUp && this._compassAlreadyRunning == false)
                    {
                        this._compassUnit.StopCompass();
                        this.Intface.SendGeneralSignal(this, GeneralSignal.navigateLineCorridorNeedRecalculation);
                    }
                }
            }
        }
        private void NewGPSEvents(object sender, NewGPSEventArgs e)
        {
            // Each fix moves the current position, and the position setter triggers a full
            // recalculation and redraw.
            this._currentPosition = e.gps.grec.newc;
        }
        private coord _currentPosition
        {
            get { return _currentFocus; }
            set { _currentFocus = value; this._RecalculateNavigateLine(); }
        }
        #endregion
        public override double? CurrentNavigationOffset => _navigationResult?.HorizontalOffset;

        public override double? CurrentNavigationDistance
        {
            get
            {
                // Null both when no result exists and when the result reports no chain value.
                if (_navigationResult == null || _navigationResult.HasChain == false)
                    return null;
                return _navigationResult?.Chain;
            }
        }

        private void _SendVisualParams()
        {
            List<M_buttonbarfunc> buts;
            MainButtonMode setToMode = MainButtonMode.stakeoutGPS;
            EntryMode = setToMode;

            // The button bar always has six slots; unused ones are filled with zero.
            M_buttonbarfunc[] functions = _calibrateModeUp
                ? new[] { M_buttonbarfunc.NAVIGATE_LINE_EXIT, M_buttonbarfunc.gnss_calibration_clear, M_buttonbarfunc.gnss_calibration_save, M_buttonbarfunc.zero, M_buttonbarfunc.zero, M_buttonbarfunc.zero }
                : new[] { M_buttonbarfunc.navigateline_corridorline_selected, M_buttonbarfunc.navigate_line_tolerance, M_buttonbarfunc.navigation_line_corridor, M_buttonbarfunc.zero, M_buttonbarfunc.zero, M_buttonbarfunc.zero };
            MainButtonCollectSubMode subMode = _calibrateModeUp ? MainButtonCollectSubMode.navigateline_navigate : MainButtonCollectSubMode.navigateline;

            //send message
            buts = Intface.prepare_MB_List(functions[0], functions[1], functions[2], functions[3], functions[4], functions[5]);
            // The modal restores to collect mode and switches to stakeoutGPS, with a sub-mode that
            // tells corridor setup and active navigation apart.
            MainModalEventArgs messa = new MainModalEventArgs() { message = "", buts = buts, latchme = M_buttonbarfunc.zero, topstripaction = false, restoremode = MainButtonMode.collect, submode = subMode, settomode = MainButtonMode.stakeoutGPS };

            Intface.SendMainModalEvent(messa);
        }
        private void _SendContinuous(bool needContinuous)
        {
            Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.NavigationLineContinuous_changed, needContinuous);
        }
        #region Parent Overrides 
        protected override void ClearHandlers()
        {
            Intface.SendCoords -= this._receivedNewCoords;
        }
        public override bool Recalculate()
        {
            return false;
        }
        public override bool HandleBack()
        {
            // Back steps down one level at a time. It first leaves navigation mode, then closes
            // outright if nothing is selected, and otherwise asks whether to stop or exit.
            List<string> choice = null;

            if (_calibrateModeUp)
            {
                this._GoNoNavigate();
                return true;
            }
            if (this._currentSelect == null)
            {
                this._Close();
                return true;
            }

            // Request should this stop navigating or close completely - No/Yes
            string alertQuestion = _translationManager.GetTranslationFromId("exit_navigate_line");

            choice = new List<string>() { _translationManager.GetTranslationFromId("_gl_No"), _translationManager.GetTranslationFromId("_gl_Yes") };

            // The answer reaches _SetStateForNoNavigate as an integer.
            _navigationManager.ShowChoiceAlert(alertQuestion, string.Empty, choice, _SetStateForNoNavigate, null);
            return true;
        }
        private void _receivedNewCoords(object sender, SendCoordsEventArgs e)
        {
            // Taps count only while the corridor button is latched; otherwise they belong to other
            // map handling.
            if (this._currentButtonLatched == null)
                return;
            // An index of -1 means nothing was hit, so a message is shown and search mode stays
            // active for another tap.
            if (e.graphicindex == -1)
            {
                this._notificationManager.SendSolvarixNotification(_translationManager.GetTranslationFromId("_messx51"), ToastType.Success);
                return;
            }

            // A usable hit ends search mode and puts the snap back to graphics and position.
            Store.endsearchmode(this);
            Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.RequestSnap, new RequestSnapEventArgs(messageid.new_position, snapPointMode.graphicsAndPosition));

            // A single hit is selected in place without leaving this workflow.
            if (e.graphicindex >= 0)
            {
                this._graphicIndex = e.graphicindex;
                this._SelectCorridorGraphic(e.graphicindex);
                return;
            }

            // Any other negative index with a list of candidates closes this modal and opens a
            // graphic selection list.
            this.Close(false);
            Intface.SendFocusGraphic(false);
            Intface.SendMainButtonUpdate();
            Intface.MBmodal = new MBmodal_GraphicSelect(Intface, e.glist, GFXselfunc.select, (selectedIndex, selected) =>
            {
                // When the list returns no choice, -1 is passed on and the copy constructor keeps
                // the previous index.
                int graphicIndex = -1;
                if (selectedIndex >= 0)
                    graphicIndex = e.glist[selectedIndex];
                Intface.MBmodal = new MBmodal_NavigateLine(this, graphicIndex);
            }, null);
        }
        protected override void BroadcastHandler(object sender, MainButtonEventArgs e)
        {
            var usingfunc = e.func;
            this._ProcessFunction(usingfunc);
        }
        protected override void CancelProcesses()
        {
            // Search mode is ended only if a button latch started it.
            if (this._currentButtonLatched != null)
                Store.endsearchmode(this);
            this._SendContinuous(_continuous);
            // Leaving navigation mode here also unsubscribes from GNSS and stops a compass that
            // this workflow started.
            this._calibrateModeUp = false;
            this._currentButtonLatched = null;
            Store.cancelallselections();
            Store.cancelallselections();
            Store.killfocus();
            Intface.RedrawMap(RedrawMapMode.Full);
        }
        #endregion
        private void _SelectCorridorGraphic(int graphicIndex)
        {
            graphics selected = Store.GraphicList[graphicIndex];
            // The single graphic is selected first, so there is a corridor even when the graphic
            // has no linked parts.
            this._currentSelect = selected;
            var polymix = new graphicspolymix(DependencyManager.Get<IGraphicsFactory>().GetGraphicWrapper(GraphicType.GraphPolyMix));
            if (this._currentGraphicIndex != graphicIndex)
                return;
            // The GIS layer may map one index to several graphic ids; fewer than two means the
            // single graphic already selected stays as it is.
            var graphicIds = Intface.GisMain.GetCorrespondingGraphicIdList(graphicIndex);
            if (graphicIds == null || graphicIds.Count < 2)
                return;
            var parts = new List<graphics>();
            foreach (var graphicId in graphicIds)
                parts.Add(Store.GraphicList[graphicId]);
            // Each part becomes a line element of one polymix, so the corridor is built over all
            // parts together.
            foreach (var part in parts)
                polymix.pmelist.Add(new polymixelement(PolymixType.line, part.nodes));
            if (this._currentGraphicIndex != graphicIndex)
                return;
            // This second assignment recalculates and redraws again with the combined geometry.
            this._currentSelect = polymix;
        }
        private void _SendLatchedButtons()
        {
            // The corridor button shows as latched whenever a selection exists, and the tolerance
            // button whenever an override is set.
            Intface.Send_LatchButton_Event(M_buttonbarfunc.navigateline_corridorline_selected, this._currentSelect != null);
            Intface.Send_LatchButton_Event(M_buttonbarfunc.navigate_line_tolerance, this._toleranceOverride != null);
        }
        private void _ProcessFunction(M_buttonbarfunc func)
        {
            switch (func)
            {
                case M_buttonbarfunc.navigateline_corridorline_selected: this._TurnOnLatchedButton(func); break;
                case M_buttonbarfunc.navigate_line_tolerance: this._SetNavigateLineTolerance(); break;
                case M_buttonbarfunc.navigation_line_corridor: this._OpenNavigating(); break;
                // These two functions come from the back-button choice alert through
                // _SetStateForNoNavigate.
                case M_buttonbarfunc.gs_functions_settolerance: this._GoNoNavigate(); break;
                case M_buttonbarfunc.gs_functions_ok: this._Close(); break;
                default: break;
            }
        }
        private void _SetNavigateLineTolerance()
        {
            var _titletoken = _translationManager.GetTranslationFromId("navigate_line_tolerance");
            Action<Brimeto.Solvarix.Core.Model.TypesAndEnums.DialogResult, object> _action = this._HandleToleranceCallback;
            // The current tolerance is shown with up to three decimals; for example 1.23456 gives
            // "1.235", and 0 formats as an empty string under "#.###".
            var _messag = this._tolerance.ToString("#.###");

            Intface.KeypadDistanceDismissfirst(_titletoken, _messag, Brimeto.Solvarix.Core.Model.Model.Instance.UnitManager.distanceunit, true, true, true, _action);
        }
        private void _OpenNavigating()
        {
            // Navigation needs a selection and a corridor built from it; otherwise the button does
            // nothing.
            if (this._currentSelect == null || this._navigationCorridor == null)
                return;
            this._SendContinuous(true);
            // This must follow _SendContinuous, because the setter swaps the button bar and starts
            // GNSS and compass input.
            this._calibrateModeUp = true;
        }
        private void _TurnOnLatchedButton(M_buttonbarfunc func)
        {
            // Any earlier latch is undone first, so only one search is active at a time.
            this._TurnOffLatchedButton();
            Intface.SendNotification(_translationManager.GetTranslationFromId("select_graphic_notification"), ToastType.Info);
            this._currentButtonLatched = func;
            // While picking, snapping is limited to graphics, so a tap hits a line rather than a
            // position.
            Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.RequestSnap, new RequestSnapEventArgs(messageid.select_graphic, snapPointMode.graphics));
            Intface.Send_LatchButton_Event(func, true);
            Store.Request_Node_in_Circle(false);
        }
        private void _TurnOffLatchedButton()
        {
            // Nothing is undone unless a button is latched.
            if (this._currentButtonLatched == null)
                return;
            if (this._currentSelect != null)
                Intface.Send_LatchButton_Event(M_buttonbarfunc.navigateline_corridorline_selected, false);
            Store.endsearchmode(this);
            Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.RequestSnap, new RequestSnapEventArgs(messageid.select_graphic, snapPointMode.graphicsAndPosition));
        }
        private void _GoNoNavigate()
        {
            this._SendContinuous(false);
            // The setter already resends the button bar. The explicit calls that follow repeat the
            // redraw with a map refresh and restore the latched state of the corridor buttons.
            this._calibrateModeUp = false;
            this._SendVisualParams();
            this._RedrawGraphics(true);
            this._SendLatchedButtons();
        }
        private void _HandleToleranceCallback(Brimeto.Solvarix.Core.Model.TypesAndEnums.DialogResult result, object returnValue)
        {
            // A cancelled keypad leaves the tolerance unchanged.
            if (result != Brimeto.Solvarix.Core.Model.TypesAndEnums.DialogResult.OK)
                return;
            double value;
            if (double.TryParse(returnValue.ToString(), out value))
            {
                this._tolerance = value;
            }
            else
            {
                // Text that does not parse resets to the global limit, and the setter then clears
                // the override.
                this._tolerance = Brimeto.Solvarix.Core.Model.Model.Instance.StakeoutModel.stakeout_Hlimit;
            }
        }
        private void _RecalculateNavigateLine()
        {
            // In navigation mode the corridor is not rebuilt, so the result is measured against
            // the corridor built before the mode was entered. Leaving the mode recalculates, which
            // rebuilds it.
            if (this._calibrateModeUp)
                this._navigationResult = this._CalculateNavigationResult();
            else
                this._navigationCorridor = this._CalculateNavigationCorridor();
            this._RedrawGraphics(true);
        }
        private void _RedrawGraphics(bool refreshMap = false)
        {
            Kolor olcolor = default;
            var store = this.Store;
            // Starts a fresh focus set with this type; everything added below goes into it.
            var addType = 46;
            store.newfocus(addType);
            var allDone = true;
            var corridorResult = this._navigationResult;
            // The sign is dropped, so both sides of the line use the same tolerance comparison.
            var offset = corridorResult?.HorizontalOffset == null ? (double?)null : Math.Abs(this._navigationResult.HorizontalOffset);
            // Example with a tolerance of 0.05: an offset of -0.03 gives 0.03 and green, 0.05 or
            // more gives pink, and no result gives pink.
            var shouldHighlight = (offset == null || offset.Value >= this._tolerance) ? Kolor.LightPink : Kolor.LightGreen;
            // Corridor waypoints are drawn red and both side lines in the highlight colour,
            // including outside navigation mode.
            if (this._navigationCorridor?.WaypointGraphics != null)
            {
                Store.addtofocus(this._navigationCorridor.WaypointList, Kolor.Red, false);
                allDone = false;
            }
            if(this._navigationCorridor?.WaypointLeftList != null)
            {
                Store.addtofocus(this._navigationCorridor.WaypointLeftList, shouldHighlight, false);
                allDone = false;
            }
            if (this._navigationCorridor?.WaypointRightList != null)
            {
                Store.addtofocus(this._navigationCorridor.WaypointRightList, shouldHighlight, false);
                allDone = false;
            }
            // The green segment from the current position to its perpendicular foot on the line
            // appears only in navigation mode with a valid fix and a valid perpendicular.
            if (this._calibrateModeUp == true)
            {
                if (this._currentPosition.IsValid())
                {
                    if (this._navigationResult?.Perpendicular.IsValid() == true)
                    {
                        Store.addtofocus(new List<coord>() { this._currentPosition, this._navigationResult.Perpendicular }, Kolor.Green, false);
                        allDone = false;
                    }
                }
            }
            
            
            if (this._calibrateModeUp == true)
            {
                if (this._currentPosition.IsValid())
                {
                    if (this._navigationResult?.Perpendicular.IsValid() == true)
                    {
                        // The chain waypoints of the result are drawn red under the same
                        // conditions as the perpendicular segment.
                        Store.addtofocus(this._navigationResult.ChainWaypoints, Kolor.Red, true);
                        allDone = false;
                    }
                }
            }
            if (this._calibrateModeUp == true)
            {
                if (this._currentPosition.IsValid())
                {
                    if (this._navigationCorridor?.AreaCoords != null)
                    {
                        // The translucent area fill uses <=, while the colour test uses >=. An
                        // offset exactly equal to the tolerance therefore fills the area in pink.
                        if (offset != null && offset.Value <= this._tolerance)
                        {
                            //display line
                            olcolor = Kolor.FromArgb(40, shouldHighlight);
                            Store.addtofocus(this._navigationCorridor.AreaCoords, olcolor, false);
                            allDone = false;
                        }
                    }
                }
            }
            // When nothing was added, the focus gets a single invalid coordinate in red.
            if (allDone == true)
                Store.addtofocus(coord.Invalid, Kolor.Red);
            if (refreshMap)
            {
                // A map refresh also clears the current node and graphic id before heights are
                // recalculated.
                Intface.IsNodeIndex = false;
                Intface.CurrentGraphicID = -1;
                Intface.RedrawMap(RedrawMapMode.RecalculateHeights);
            }
        }
        private NavigateLineCorridorDefinition _CalculateNavigationCorridor()
        {
            if (this._currentSelect == null)
                return null;
            // The corridor width comes from the effective tolerance, so any change to the override
            // rebuilds the corridor outside navigation mode.
            return Intface.Stakeout.CalculateNavigateLineCorridor(_currentSelect, this._tolerance) ;
        }
        private NavigateLineReturnResult _CalculateNavigationResult()
        {
            // No corridor, or a corridor with no waypoint graphics, gives no result; drawing and
            // the distance properties then treat the position as unknown.
            if (this._navigationCorridor == null || this._navigationCorridor.WaypointGraphics == null || (this._navigationCorridor.WaypointGraphics.Any() == false ))
                return null;
            var waypoint = this._currentPosition;
            if (waypoint.IsValid() == false || this._navigationCorridor == null)
                return null;
            // The position is tested against the corridor's waypoint graphics with the current
            // effective tolerance.
            return Intface.Stakeout.VerifyIfPositionInsideNavigateLineCorridor(this._navigationCorridor.WaypointGraphics, _currentPosition, this._tolerance);
        }
        public override void VerifyAndLogPoint(gpsnode gnssNode, bool averaged)
        {
            var theresult = _navigationResult;
            // Without a navigation result or a node, no accept request is sent.
            if (theresult == null || gnssNode == null)
                return;
            var stakeoutInfo = Brimeto.Solvarix.Core.Model.Model.Instance.StakeoutModel;
            var horizontalDistance = theresult.HorizontalOffset;
            // The effective tolerance and the global limit are passed separately; they differ only
            // while an override is set.
            var horizontalConstraint = this._tolerance;
            var hasReferenceGraphic = theresult.HasChain;
            var referenceDistance = theresult.Chain;
            var horizontalTolerance = stakeoutInfo.stakeout_Hlimit;
            var hasVerticalConstrait = theresult.HasVerticalOffset;
            var verticalOffset = theresult.VerticalOffset;
            var verticalTolerance = stakeoutInfo.stakeout_Vlimit;
            // AddMeasuredNode is handed over as the callback that stores the point once the line
            // accept step completes.
            Intface.SendStakeoutLineAcceptWanted(gnssNode, horizontalDistance , horizontalConstraint,hasReferenceGraphic,  referenceDistance, horizontalTolerance, hasVerticalConstrait, verticalOffset, verticalTolerance, averaged, AddMeasuredNode);
        }
        public void AddMeasuredNode(gpsnode node, bool averaged)
        {
            // A new gpsnode is built from the incoming one and stored together with the current
            // sensor settings and the sensor value.
            var modifiedNode = new gpsnode(node);
            var func1 = this._gNSSDriverModel.Sensor_Use;
            var func = this._gNSSDriverModel.Sensor_Add;
            var b = this._gNSSDriverModel.Sensor_UseRef;
            var func2 = this._gNSSDriverModel.Sensor_RefLevel;
            var calculatedLevel = Intface.SensorGetValue();
            Intface.Send_ESDisableCode_Event();
            var hmm = this.Store;
            // The node is added at the position held in its record; the returned id is then used
            // for storing and feature logging.
            var globalNodeId = hmm.AddGPSnode(modifiedNode.grec.newc, modifiedNode, func1, func, b, func2, calculatedLevel, false);
            Intface.StoreAndFeatureLogNode(globalNodeId, averaged);
            Intface.SendGeneralSignal(this, GeneralSignal.showcaptureanimation);
        }
        private void _SetStateForNoNavigate(int screenVal)
        {
            // Value 1 broadcasts the function that _ProcessFunction maps to _GoNoNavigate, and
            // value 2 the one mapped to _Close. Any other value does nothing.
            switch (screenVal)
            {
                case 1:
                    Intface.BroadcastMainButtonEvent(M_buttonbarfunc.gs_functions_settolerance);
                    return;
                case 2:
                    Intface.BroadcastMainButtonEvent(M_buttonbarfunc.gs_functions_ok);
                    return;
            }
        }
    }
}
