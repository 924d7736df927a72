/*
 * Runs the modal GNSS site calibration workflow: it either edits the store's last calibration
 * session or starts a new one, and each observation pairs a reference point picked on the map or
 * by backsight search with a GNSS measurement stored at that point. SendCoordsHandler and the
 * confirm callbacks set the reference in _newObservation, and GeneralSignalHandler completes it
 * when a node is stored, appending it to _calibration. Every change goes through
 * RecalculateCalibration, which solves the parameters, writes them back to the store session and
 * redraws the focus graphics, then refreshcalculation updates the result list and buttons. The
 * static flags are shared by all instances and are reset in the constructor by ResetState. Finish
 * saves the survey; Cancel and a forced close undo the session's changes through
 * RestoreCalibration, using the snapshot taken at opening.
 */
using Kolor = System.Drawing.Color;
namespace Brimeto.Solvarix.Core.Base.Workflows
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Brimeto.Solvarix.CoordinateSystem;
    using Brimeto.Solvarix.Core.Model;
    using Brimeto.Solvarix.Core.Model.Interfaces;
    using Brimeto.Solvarix.Core.Model.Nodes;
    using Brimeto.Solvarix.Core.Model.TypesAndEnums;
    using Brimeto.Solvarix.Core.Tools;
    using Brimeto.Solvarix.Core.Utils.Interfaces;
    using Brimeto.Solvarix.DependencyInjection;
    using Brimeto.Solvarix.IDiagnostics;
    using Brimeto.Solvarix.IFolderProvider;
    using Brimeto.Solvarix.Interfaces;
    using Brimeto.Solvarix.Storage.Core.Types;
    using Brimeto.Solvarix.StringExtension;
    using Brimeto.Solvarix.Tools;
    using Brimeto.Solvarix.TypesAndEnums;

    public partial class MBmodal_GNSScalibration : MBmodal_Parent
    {
        /// <summary>
        /// Node type codes compared with node.c.type when an opened calibration's observations are
        /// scanned for an RTX epoch.
        /// </summary>
        private const int GpsAutonomousPointType = 14;
        private const int GpsDifferentialPointType = 18;
        /// <summary>
        /// A coord.type value on a picked point with a negative index; such a point gets a free
        /// node from AddFreeNodeForced before the workflow uses it.
        /// </summary>
        private const int IncompleteUpdatePointType = 999;

        private readonly IDiagnostics _diagnostics;
        private readonly IFolderProvider _folderProvider;
        private readonly ICoordinateSystemManager _coordinateSystemManager;
        private readonly IGNSSSettingManager _gnssSettingManager;
        private readonly IGNSSDriverModel _gnssModel;
        private readonly IVersionInfo _versionInfo;
        private readonly ISounds _sounds;
        private readonly ITranslationManager _translationManager;
        private readonly INavigationManager _navigationManager;

        /// <summary>
        /// Calibrateleft and StoreNodeleft each hold only finishandsave (added in the constructor),
        /// so they are the argument lists that enable or disable the finish button.
        /// </summary>
        private List<M_buttonbarfunc> Calibrateleft;
        private List<M_buttonbarfunc> StoreNodeleft;

        /// <summary>
        /// These flags are static, so every instance shares them; ResetState clears them at
        /// construction, and the dialog callbacks check _calibrationActive before doing anything.
        /// </summary>
        private static bool _calibrationActive;
        /// <summary>
        /// True once a reference point has been set; a NODE_STORED signal is only turned into an
        /// observation while this holds.
        /// </summary>
        private static bool _targetSelected;
        private static bool _storeNodeOk;
        private static bool _settingsChanged;
        /// <summary>
        /// True when the scale is held at _calibrateScale in the solution instead of being solved
        /// for; ReadCalibrationSettings derives it from the stored calibration type.
        /// </summary>
        private static bool _fixedScale;
        /// <summary>
        /// True while a cross pick on the map may set the reference point; Startmode and
        /// StartBacksightSearch set it, Endmode and a completed pick clear it.
        /// </summary>
        private static bool _selectTargetState;
        private static bool _measurementAccepted;
        private static bool _resultsRequested;
        private static bool _hasTarget;
        /// <summary>
        /// The point level display setting read in ResetState, which ClearInterface puts back when
        /// the modal closes.
        /// </summary>
        private static bool _pointLevelDiagram;

        /// <summary>
        /// Index into _calibration.obs of the observation being replaced; -1 makes
        /// StoreNewObservationToCalibrationRecord append a new one.
        /// </summary>
        private int _selectedObservationIndex;
        /// <summary>
        /// Store session index of the calibration being edited, taken as the store's maximum
        /// session index minus one.
        /// </summary>
        private int _calibrationSession;
        /// <summary>
        /// Node index chosen by the backsight search, held until ReturnCallbackBacksideConfirm
        /// turns it into the reference point.
        /// </summary>
        private int _backsightIndex;
        /// <summary>
        /// Scale passed to the solver when _fixedScale is set; 1 while the scale is free.
        /// </summary>
        private double _calibrateScale;
        private List<mainlistitem> _resultItems;
        /// <summary>
        /// One-shot timer that restarts the backsight search 750 ms after a failed or out-of-state
        /// cross pick; null when none is pending.
        /// </summary>
        private System.Threading.Timer _backsightTimer;
        private coord _targetCoord;
        /// <summary>
        /// The calibration being edited; after the constructor it is the record returned by
        /// Store.GetCurrentGPScalibration.
        /// </summary>
        private gpscalibrec _calibration;
        /// <summary>
        /// Snapshot of the stored calibration taken when an existing one is opened; null for a new
        /// calibration, which RestoreCalibration relies on.
        /// </summary>
        private gpscalibrec _originalCalibration;
        /// <summary>
        /// The observation being assembled: the reference point fills it first, then the GNSS
        /// reading, before it is added to _calibration.obs.
        /// </summary>
        private calibobsrec _newObservation;
        /// <summary>
        /// The store's residual distribution setting as found on opening; the store value is forced
        /// to None during calibration and this value is written back on finish, cancel or forced
        /// close.
        /// </summary>
        private ResidualDistributionType _distributionOfResiduals;
        private List<M_buttonbarfunc> COMMANDSleft;

        public MBmodal_GNSScalibration(ISolvarix iface, bool startNewCalibration)
            : base(iface)
        {
            this._diagnostics = DependencyManager.Get<IDiagnostics>();
            this._folderProvider = DependencyManager.Get<IFolderProvider>();
            this._coordinateSystemManager = DependencyManager.Get<ICoordinateSystemManager>();
            this._gnssSettingManager = DependencyManager.Get<IGNSSSettingManager>();
            this._gnssModel = DependencyManager.Get<IGNSSDriverModel>();
            this._versionInfo = DependencyManager.Get<IVersionInfo>();
            this._sounds = DependencyManager.Get<ISounds>();
            this._translationManager = DependencyManager.Get<ITranslationManager>();
            this._navigationManager = DependencyManager.Get<INavigationManager>();

            iface.SendActionBarUpdate(false);
            this.ResetState();

            _diagnostics.CommonDiagnostics("GNSS site calibration: start ");
            // Set after ResetState, which clears it; the dialog callbacks return early while it is
            // false.
            _calibrationActive = true;

            SetMyFunction(toolboxtypes.GNSScalibration, toolboxcategory.none);
            this.COMMANDSleft = Intface.prepare_MB_List(
                M_buttonbarfunc.nextstep,
                M_buttonbarfunc.separator,
                M_buttonbarfunc.calibratesettings,
                M_buttonbarfunc.calibrationresults,
                M_buttonbarfunc.finishandsave,
                M_buttonbarfunc.Cancel);

            // Show the Modal Dlg
            Intface.SendMainModalEvent(
                "",
                COMMANDSleft,
                M_buttonbarfunc.functionnotdefined,
                false,
                EntryMode,
                MainButtonCollectSubMode.Calibrate);

            // With finishandsave as the only entry, the enable events below and in StoreNodeOK
            // turn just the finish button on or off.
            Calibrateleft.Add(M_buttonbarfunc.finishandsave);
            StoreNodeleft.Add(M_buttonbarfunc.finishandsave);

            // Finish starts disabled; StoreNodeOK enables it once the calibration has
            // observations.
            Intface.SendMainModalEnableEvent(Calibrateleft, false);

            _selectTargetState = true;
            _hasTarget = false;

            // Picks from the map arrive through SendCoordsHandler; ClearHandlers removes this
            // subscription together with the two added later.
            Intface.SendCoords += SendCoordsHandler;
            _distributionOfResiduals = Model.Instance.StoreManager.distributionOfResiduals;

            // Residual distribution is switched off for the duration of the calibration; the saved
            // value is restored when the modal ends.
            Model.Instance.StoreManager.distributionOfResiduals = ResidualDistributionType.None;
            tollim.ObservationExtraPropertyModel = Store.ObservationExtraPropertyModel;

            _calibration = new gpscalibrec();
            // The last session index, or a negative value when the store has none; for example a
            // maximum index of 3 gives session 2.
            _calibrationSession = Store.GetMaxGPSCalibrationSessionIndex() - 1;
            _gnssSettingManager.gpscalibsession = _calibrationSession;

            // An existing session is edited unless a new calibration was asked for; with no
            // session at all a new record is always added.
            if (_calibrationSession >= 0 && !startNewCalibration)
            {
                // This snapshot is taken whenever a stored calibration is opened. Cancel relies
                // on it: without it, RestoreCalibration treats the whole calibration as new and
                // deletes every measured node and the session.
                _originalCalibration = new gpscalibrec();
                // The snapshot and the working record are both filled by CopyFrom from the stored
                // calibration, so changes to _calibration do not reach the snapshot object.
                _originalCalibration.CopyFrom(Store.GetCurrentGPScalibration());

                _calibration.CopyFrom(Store.GetCurrentGPScalibration());
                // The observations' plane and geocentric coordinates are rebuilt from their stored
                // WGS84 readings under the current coordinate system, which ends in a solve that
                // also recalculates the survey.
                ReadCalibrationSettings();
                RecalculateObservationCoordinates();
            }
            else
            {
                Store.AddGPSCalibration(_calibration);
            }

            SelectObservation(-1);

            _calibrationSession = Store.GetMaxGPSCalibrationSessionIndex() - 1;
            _gnssSettingManager.gpscalibsession = _calibrationSession;
            // From here on the workflow works on the record returned by the store rather than on
            // the local record built above.
            _calibration = Store.GetCurrentGPScalibration();

            if (_calibration.gcal.validparams && _calibration.obs.Count > 0)
            {
                // An opened calibration that already solved and has observations enables finish
                // right away.
                StoreNodeOK = true;
            }

            // Each observation gets an RtxEpoch: the node's epoch when its measured node is one of
            // the two GNSS point types and its GNSS data reports network RTX correction, otherwise
            // -1, which marks no epoch.
            foreach (var calibobsrec in _calibration.obs)
            {
                var node = Intface.Store.GetAnyFreenode(calibobsrec.measuredcoordindex);
                if (node != null
                    && (node.c.type == GpsAutonomousPointType || node.c.type == GpsDifferentialPointType))
                {
                    // Any exception while reading the node's GNSS data leaves the observation
                    // without an epoch instead of stopping the constructor.
                    try
                    {
                        var gpsnode = Intface.Store.MoreDataAtPointNumberOK(node) as gpsnode;
                        if (gpsnode != null && gpsnode.grec.CorrectionMode == GpsCorrectionMode.NetworkRtxDifferential)
                        {
                            calibobsrec.RtxEpoch = ((basenode)node).RtxEpoch;
                        }
                        else
                        {
                            calibobsrec.RtxEpoch = -1d;
                        }
                    }
                    catch (Exception)
                    {
                        calibobsrec.RtxEpoch = -1d;
                    }

                    continue;
                }

                calibobsrec.RtxEpoch = -1d;
            }

            Intface.GeneralSignalEvent += GeneralSignalHandler;
            Intface.MouseDownEvent += MouseCommandHandler;

            ReadCalibrationSettings();

            if (_calibration.obs.Count > 0)
            {
                // An opened calibration with observations is solved at once, with the survey
                // recalculated, so the result list, buttons and focus graphics reflect it.
                RecalculateCalibration(true);
                refreshcalculation();
                UpdateFokus();
            }

            // The count sent counts only observations with idtype above 0, that is those used in
            // the solution.
            Intface.SendGeneralSignalPlus(
                this,
                GeneralSignalPlus.ObservationCount,
                Returnnumberofaddedobservations(_calibration));

            // Focus graphics are switched off again by finish and cancel before the modal closes.
            Intface.SendFocusGraphic(true);
        }

        /// <summary>
        /// True once UpdateReferenceBacksightPoint has set a reference point; cleared when a new
        /// target search starts.
        /// </summary>
        public bool HasTarget => _hasTarget;

        public override string Name => _translationManager.GetTranslationFromId("_modalName11");

        /// <summary>
        /// Setting this also enables or disables the finish button, so refreshcalculation keeps the
        /// button in step with whether any observations exist.
        /// </summary>
        protected bool StoreNodeOK
        {
            get
            {
                return _storeNodeOk;
            }

            set
            {
                _storeNodeOk = value;
                Intface.SendMainModalEnableEvent(StoreNodeleft, _storeNodeOk);
            }
        }

        /// <summary>
        /// Brings every field, including the static flags shared between instances, back to its
        /// starting value; the constructor calls it before anything else.
        /// </summary>
        private void ResetState()
        {
            Calibrateleft = new List<M_buttonbarfunc>(1);
            StoreNodeleft = new List<M_buttonbarfunc>(1);

            _calibrationActive = false;
            _targetSelected = false;
            _storeNodeOk = false;
            _settingsChanged = false;
            _fixedScale = false;
            _calibrateScale = 1d;
            _resultItems = new List<mainlistitem>(5);
            _selectTargetState = false;
            _measurementAccepted = false;
            _backsightTimer = null;
            _resultsRequested = false;
            _hasTarget = false;
            _targetCoord = default(coord);
            _calibration = null;
            _originalCalibration = null;
            _newObservation = null;
            _selectedObservationIndex = -1;
            _calibrationSession = -1;
            _backsightIndex = -1;
            // Captured here so ClearInterface can put the point level display back if it changed
            // during the calibration.
            _pointLevelDiagram = Model.Instance.ApplicationManager.showPtLevel;
            _distributionOfResiduals = ResidualDistributionType.None;
        }

        /// <summary>
        /// Only the two types that keep a fixed scale take the stored scale from pars[3]; any other
        /// type leaves the scale free at 1. RecalculateCalibration writes CalibAffineHt2 for a
        /// fixed scale, so a saved fixed-scale calibration reopens as fixed.
        /// </summary>
        private void ReadCalibrationSettings()
        {
            if (_calibration == null)
                return;

            if (_calibration.gcal.ctype == CalibrationType.completelyDefined
                || _calibration.gcal.ctype == CalibrationType.CalibAffineHt2)
            {
                _fixedScale = true;
                _calibrateScale = _calibration.gcal.pars[3];
            }
            else
            {
                _fixedScale = false;
                _calibrateScale = 1d;
            }
        }

        /// <summary>
        /// Solves again without recalculating the survey and refreshes the results; it always
        /// reports true.
        /// </summary>
        public override bool Recalculate()
        {
            bool _async = false;
            RecalculateCalibration(_async);
            refreshcalculation();
            return true;
        }

        /// <summary>
        /// Dispatches the modal's button bar commands; the three result buttons all open the same
        /// results dialog.
        /// </summary>
        protected override void BroadcastHandler(object sender, MainButtonEventArgs e)
        {
            switch (e.func)
            {
                case M_buttonbarfunc.calibrationresults:
                case M_buttonbarfunc.calibrationresultsbad:
                case M_buttonbarfunc.calibrationresultsgood:
                    ShowCalibrationResults(true);
                    break;

                case M_buttonbarfunc.finishandsave:
                    {
                        // The parameters are pushed to the GNSS settings only when the last solve
                        // gave valid parameters; otherwise the modal still closes and the survey
                        // is saved.
                        if (_calibration != null && _calibration.gcal.validparams)
                        {
                            // Solving again with a survey recalculation makes the saved survey use
                            // the final parameters.
                            RecalculateCalibration(true);
                            ShowCalibrationResults(false);

                            // The settings manager gets the session index and the record stored in
                            // that session, making this calibration the current one.
                            _gnssSettingManager.gpscalibsession = _calibrationSession;
                            _gnssSettingManager.current_gpscalibrec = Store.GetGPSCalibration(_calibrationSession);
                            Model.Instance.StoreManager.distributionOfResiduals = _distributionOfResiduals;

                            // With no residual distribution the GNSS distribution is cleared; any
                            // other type sets it up again from the store.
                            if (_distributionOfResiduals == ResidualDistributionType.None)
                                _coordinateSystemManager.DistributionOfResidualsGNSS = null;
                            else
                                Intface.Store.SetupDistributionOfResiduals(true, false);
                        }

                        // Written back on every finish, whether or not the calibration had valid
                        // parameters.
                        Model.Instance.StoreManager.distributionOfResiduals = _distributionOfResiduals;

                        Intface.SendFocusGraphic(false);
                        CloseModal(true, false, true);

                        string div = "";

                        // The save name is the project name, falling back to the last file name
                        // when the project name is null or empty.
                        if (Intface.ProjectName != null)
                        {
                            div = Intface.ProjectName;
                        }

                        if (string.IsNullOrEmpty(div))
                        {
                            if (Model.Instance.ApplicationManager.lastfilename != null)
                            {
                                div = Model.Instance.ApplicationManager.lastfilename;
                            }
                        }

                        // The save result only picks the success or error notification; the modal
                        // is already closed at this point.
                        if (Intface.Store.SaveAndCombine(div, SaveSurveyCaller.Calibrate, false, true).SaveResult)
                        {
                            Intface.SendNotification(_translationManager.GetTranslationFromId("_messx82"), ToastType.Success);
                        }
                        else
                        {
                            Intface.SendNotification(_translationManager.GetTranslationFromId("_messx146"), ToastType.Error);
                        }

                        break;
                    }

                case M_buttonbarfunc.Cancel:
                    {
                        // Undoes the session's changes, after which the survey is recalculated so
                        // points no longer depend on the discarded parameters.
                        RestoreCalibration();
                        Store.RecalculateSurvey(RecalculationMode.IncludeLengthCalc, 0);
                        Model.Instance.StoreManager.distributionOfResiduals = _distributionOfResiduals;
                        Intface.SendFocusGraphic(false);
                        CloseModal(true, false, false);
                        break;
                    }

                case M_buttonbarfunc.nextstep:
                    // Cleared here and set again by UpdateReferenceBacksightPoint once a new
                    // reference point is chosen.
                    Model.Instance.ApplicationManager.gps_mapscroll_collectmode = false;
                    StartBacksightSearch();
                    break;

                case M_buttonbarfunc.calibratesettings:
                    ExecuteCalibrationSettings();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Enables the finish button again.
        /// </summary>
        protected override void ClearDisables()
        {
            Intface.SendMainModalEnableEvent(this.Calibrateleft, true);
        }

        /// <summary>
        /// The point level display is put back to the value captured at construction only when it
        /// differs now, followed by a map redraw.
        /// </summary>
        protected override void ClearInterface()
        {
            bool laststate = Model.Instance.ApplicationManager.showPtLevel;

            if (laststate != _pointLevelDiagram)
            {
                Intface.UpdatePNlevelDisplay_Temporary(_pointLevelDiagram);
                Intface.RedrawMap(RedrawMapMode.Map);
            }

            Intface.SendGeneralSignal(this, GeneralSignal.InterfaceUpdate);
        }

        /// <summary>
        /// Removes the three subscriptions the constructor made and clears the store's selections.
        /// </summary>
        protected override void ClearHandlers()
        {
            Intface.Store.cancelallselections();

            Intface.MouseDownEvent -= MouseCommandHandler;

            Intface.SendCoords -= SendCoordsHandler;

            Intface.GeneralSignalEvent -= GeneralSignalHandler;

            Intface.SendGeneralSignal(this, GeneralSignal.FocusMap);
        }

        protected override void ClearFocus()
        {
            Store.killfocus();
            Intface.RedrawMap(RedrawMapMode.FocusOnly);
        }

        protected override void CancelProcesses()
        {
        }

        protected override void CleanupResources()
        {
        }

        public override void RedrawFocusGraphics()
        {
            this.UpdateFokus();
        }

        /// <summary>
        /// When snap points are over the selection bar nothing is done; otherwise the store's
        /// search mode ends and the snap mode is reset to its drawing state.
        /// </summary>
        public override void CleanPrematureSearchExit()
        {
            if (Intface.SnapPointsOverSelectionBar)
                return;

            Intface.Store.endsearchmode(this);

            Intface.SendGeneralSignalPlus(
                this,
                GeneralSignalPlus.SetModeFindDump,
                new RequestSnapEventArgs(messageid.Unknown, snapPointMode.DrawNow));
        }

        /// <summary>
        /// Used when the modal is closed from outside: the session's changes are undone, the survey
        /// recalculated, any retry timer stopped and the residual distribution setting restored.
        /// </summary>
        public override void PrepareForExternalForcedClose()
        {
            this.RestoreCalibration();
            this.StopCalibration();
            Model.Instance.StoreManager.distributionOfResiduals = _distributionOfResiduals;
        }

        public override void ReCreateButtons()
        {
            // The button list is built again only if it is missing or empty, with the same
            // commands as in the constructor.
            if (this.COMMANDSleft == null || this.COMMANDSleft.Count == 0)
            {
                this.COMMANDSleft = this.Intface.prepare_MB_List(
                    M_buttonbarfunc.nextstep,
                    M_buttonbarfunc.separator,
                    M_buttonbarfunc.calibratesettings,
                    M_buttonbarfunc.calibrationresults,
                    M_buttonbarfunc.finishandsave,
                    M_buttonbarfunc.Cancel);
            }

            Intface.SendMainModalEvent(
                "",
                COMMANDSleft,
                M_buttonbarfunc.functionnotdefined,
                false,
                EntryMode,
                MainButtonCollectSubMode.Calibrate);
        }

        /// <summary>
        /// Limits the map search to the reference nodes of the current observations, so a tap can
        /// only focus a calibration point; with no observations the filter is set but no search
        /// runs.
        /// </summary>
        private void MouseCommandHandler(object sender, MouseCoordEventArgs e)
        {
            var li = new List<int>(0);

            if (_calibration != null)
            {
                li.AddRange(_calibration.obs.Select(a => a.planecoordindex));
            }

            Intface.Store.SetFilterIndices(li);

            if (li.Count > 0)
            {
                // A hit comes back through SendCoordsHandler as UpdateFokusNode, which opens the
                // observation dialog for that point.
                Intface.Store.coresearchfunctions(messageid.UpdateFokusNode, e.SearchRadius, e.coordinate.E, e.coordinate.N);
            }
        }

        private void GeneralSignalHandler(object sender, GeneralSignalEventArgs e)
        {
            switch (e.Signal)
            {
                // A node stored by the GNSS unit becomes the measured half of the pending
                // observation, but only after a reference point has been chosen.
                case GeneralSignal.NODE_STORED:
                    {
                        if (!_targetSelected)
                            return;

                        if (Intface.GNSSUnit == null)
                            return;

                        int mostRecent = Intface.GNSSUnit.CoordStoreMostRecent;

                        // Only CoordStoreMostRecent values 0 to 2 are taken; any other value is
                        // rejected and nothing is added.
                        if (mostRecent < 0 || mostRecent > 2)
                        {
                            _measurementAccepted = false;
                            return;
                        }

                        // new location reading from GNSS, store in the new observation
                        _measurementAccepted = true;

                        // The antenna height and the ellipsoidal position are those of the GNSS
                        // unit at the moment of the signal.
                        _newObservation.antht = this._gnssModel.TotalRoverAntennaHeight;
                        _newObservation.wgs84ell.copyfrom(Intface.GNSSUnit.EarthCoord);

                        // With a time-dependent transformation the coordinate system's RTX epoch
                        // is kept; otherwise -1 marks the observation as having no epoch.
                        if (Intface.CoordinateSystem.IsTimeDependentTransformation)
                        {
                            _newObservation.RtxEpoch = Intface.CoordinateSystem.RtxEpoch;
                        }
                        else
                        {
                            _newObservation.RtxEpoch = -1d;
                        }

                        // The index of the node logGPSpoint has just stored becomes the measured node
                        // of this observation.
                        this.StoreNewObservationToCalibrationRecord(Store.GetLastIndex());
                        // A new object built from the one just added, so the next reading fills a
                        // different object; the reference point and idtype stay, so each further
                        // stored node adds another observation to the same reference until a new
                        // target is chosen.
                        _newObservation = new calibobsrec(_newObservation);
                        refreshcalculation();
                        return;
                    }

                // A new mode start goes back to waiting for a reference point and drops the
                // current target.
                case GeneralSignal.Startmode:
                    _targetSelected = false;
                    _measurementAccepted = false;
                    _selectTargetState = true;
                    _hasTarget = false;
                    return;

                case GeneralSignal.Endmode:
                    _selectTargetState = false;
                    return;
            }
        }

        /// <summary>
        /// Handles picks from the map: a focus pick on an existing calibration point opens its
        /// observation dialog, a backsight pick leads to the confirm dialog, and a cross pick sets
        /// a 3D reference point directly.
        /// </summary>
        private void SendCoordsHandler(object sender, SendCoordsEventArgs e)
        {
            switch (e.messID)
            {
                case messageid.UpdateFokusNode:
                case messageid.UpdateFokusReplace:
                case messageid.UpdateFokusAdd:
                    {
                        // new calibration point choosen
                        if (e.ilist.Count > 0)
                        {
                            // Only the first hit is used.
                            int selindex = e.ilist[0];
                            var newRecord = new calibobsrec();

                            if (_calibration != null)
                            {
                                var gitems = new List<GNSS_obblock>();
                                // GetTargets gives the observation indexes that belong to the
                                // picked node; with none, no dialog opens.
                                List<int> indexes = _calibration.GetTargets(selindex);

                                if (indexes.Count != 0)
                                {
                                    // Where is lazy, so GetObs fills newRecord for each index just
                                    // before the loop body wraps that same record in a block.
                                    foreach (var sindex in indexes.Where(i => _calibration.GetObs(ref newRecord, i)))
                                    {
                                        if (sindex >= 0)
                                        {
                                            gitems.Add(new GNSS_obblock(newRecord, sindex));
                                        }
                                        else
                                        {
                                            gitems.Add(new GNSS_obblock(newRecord, -1));
                                        }
                                    }

                                    // The dialog returns the edited blocks to
                                    // ReturnCallbackGNSSObservation, where each block's xindex
                                    // selects the observation to replace.
                                    Intface.SendShowGNSSObservationDialog(gitems, this.ReturnCallbackGNSSObservation);
                                }
                            }
                        }

                        // A focus pick also cancels a pending backsight retry; the timer is
                        // stopped, disposed and set to null.
                        if (_backsightTimer == null)
                            return;

                        // switch off timer
                        MBmodal_Parent.TimerEnable(ref _backsightTimer, false, 0L);
                        _backsightTimer.Dispose();
                        _backsightTimer = null;
                        return;
                    }

                case messageid.SendBackSightCoords:
                    {
                        // A station point cannot serve as a backsight reference.
                        bool isStation = false;
                        if (e.ilist.Count > 0)
                        {
                            isStation = Store.NodeTypeAtIndex(e.ilist[0]) == PointType.StaPoint;
                        }

                        if (e.ilist.Count < 1 || isStation)
                        {
                            // The message differs for a station point and for no hit; in both
                            // cases any pending retry timer is cancelled.
                            string redo = isStation ? "_messx256" : "_messx47";

                            Intface.SendTopMessageStripEvent(
                                _translationManager.GetTranslationFromId(redo),
                                true,
                                1500,
                                true);
                            _sounds.PlayBeep(SolvarixSoundType.Alert);

                            if (_backsightTimer == null)
                                return;

                            MBmodal_Parent.TimerEnable(ref _backsightTimer, false, 0L);
                            _backsightTimer.Dispose();
                            _backsightTimer = null;
                            return;
                        }

                        // A usable hit ends the search and resets the snap mode before the confirm
                        // dialog is shown.
                        Intface.Store.endsearchmode(this);

                        Intface.SendGeneralSignalPlus(
                            this,
                            GeneralSignalPlus.SetModeFindDump,
                            new RequestSnapEventArgs(messageid.Unknown, snapPointMode.None));

                        _selectTargetState = false;

                        if (e.list.Count <= 0)
                        {
                            Intface.SendTopMessageStripEvent(
                                _translationManager.GetTranslationFromId("_tbds_Mess14") + "\n" + _translationManager.GetTranslationFromId("_tbds_Mess15"),
                                true,
                                1000,
                                true);
                            return;
                        }

                        // A negative index with the incomplete-update type has no node yet, so a
                        // free node is forced into the store and its index replaces the negative
                        // one.
                        if (e.ilist[0] < 0)
                        {
                            coord point = e.list[0];

                            if (point.type == IncompleteUpdatePointType)
                            {
                                e.ilist[0] = Store.AddFreeNodeForced(point);
                            }
                        }

                        // NodeExists gives a negative value when there is no node, which ends in
                        // the warning below.
                        int nodeIndex = Store.NodeExists(e.ilist[0]);

                        if (nodeIndex >= 0)
                        {
                            freenode n = Store.GetAnyFreenode(nodeIndex);

                            if (n != null)
                            {
                                // When the node refers to a resection node that exists, that node
                                // is used as the reference instead, both in the event list and for
                                // the dialog.
                                int resectionIndex = n.resection_index;

                                if (resectionIndex >= 0 && Store.GetAnyFreenode(resectionIndex) != null)
                                {
                                    e.ilist[0] = resectionIndex;
                                    nodeIndex = resectionIndex;
                                }
                            }

                            // Held until ReturnCallbackBacksideConfirm, which reads the coordinate
                            // at this index.
                            _backsightIndex = nodeIndex;
                            Intface.SendShowBacksideConfirmDialog(
                                false,
                                false,
                                OperationMode.Backsight,
                                nodeIndex,
                                this.ReturnCallbackBacksideConfirm);
                            return;
                        }

                        Intface.messx_SimpleWarning("This can't happen!", "GNSS calibration");
                        return;
                    }

                // A cross pick sets the reference point directly as a 3D point, without the
                // backsight confirm dialog.
                case messageid.UpdateFokusCross:
                case messageid.UpdateFokusCrossReplace:
                    {
                        if (e.ilist.Count < 1)
                        {
                            Intface.SendTopMessageStripEvent(
                                _translationManager.GetTranslationFromId("_messx47"),
                                true,
                                1500,
                                true);
                            _sounds.PlayBeep(SolvarixSoundType.Alert);

                            // A missed pick (re)starts the 750 ms one-shot timer, whose callback
                            // starts the backsight search again; any older timer is stopped and
                            // disposed first.
                            if (_backsightTimer != null)
                            {
                                MBmodal_Parent.TimerEnable(ref _backsightTimer, false, 0L);
                                _backsightTimer.Dispose();
                            }

                            // Created with both times at -1, so it does not fire until TimerEnable
                            // starts it.
                            _backsightTimer = new System.Threading.Timer(timer_callback_backsight_timeout, null, -1, -1);
                            MBmodal_Parent.TimerEnable(ref _backsightTimer, true, 750L);
                            return;
                        }

                        // A pick outside the target selection state is not used; it only schedules
                        // the same retry.
                        if (!_selectTargetState)
                        {
                            if (_backsightTimer != null)
                            {
                                MBmodal_Parent.TimerEnable(ref _backsightTimer, false, 0L);
                                _backsightTimer.Dispose();
                            }

                            _backsightTimer = new System.Threading.Timer(timer_callback_backsight_timeout, null, -1, -1);
                            MBmodal_Parent.TimerEnable(ref _backsightTimer, true, 750L);
                            return;
                        }

                        Intface.Store.endsearchmode(this);
                        Intface.SendGeneralSignalPlus(
                            this,
                            GeneralSignalPlus.SetModeFindDump,
                            new RequestSnapEventArgs(messageid.Unknown, snapPointMode.None));

                        _selectTargetState = false;

                        if (e.list.Count <= 0)
                        {
                            Intface.SendTopMessageStripEvent(
                                _translationManager.GetTranslationFromId("_tbds_Mess14") + "\n" + _translationManager.GetTranslationFromId("_tbds_Mess15"),
                                true,
                                1000,
                                true);
                            return;
                        }

                        // As in the backsight branch, an incomplete-update point without a node
                        // gets a forced free node first.
                        if (e.ilist[0] < 0)
                        {
                            coord point = e.list[0];

                            if (point.type == IncompleteUpdatePointType)
                            {
                                e.ilist[0] = Store.AddFreeNodeForced(point);
                            }
                        }

                        int ncn = Store.NodeExists(e.ilist[0]);

                        if (ncn < 0)
                        {
                            Intface.messx_SimpleWarning("This can't happen!", "GNSS calibration");
                            return;
                        }

                        // The picked coordinate itself, not the stored node's coordinate, becomes
                        // the reference, and the point counts in plan and height.
                        _targetCoord = e.list[0];
                        UpdateReferencePoint(ncn, _targetCoord);
                        _targetSelected = true;
                        Intface.SendTopMessageStripEvent(
                            _translationManager.GetTranslationFromId("_messx69"),
                            true,
                            2000,
                            false);
                        Intface.RedrawMap(RedrawMapMode.Map);
                        return;
                    }
            }
        }

        /// <summary>
        /// Applies the observation dialog's result: an observation is replaced only when the
        /// returned block has a valid index and a different idtype, so only changes of use count as
        /// edits.
        /// </summary>
        private void ReturnCallbackGNSSObservation(DialogResult result, object res)
        {
            _diagnostics.CommonDiagnostics("GNSS site calibration: returnCallbackGNSSObservation " + result.ToString());

            // A callback arriving after the calibration ended, or on cancel or without a result,
            // changes nothing.
            if (!_calibrationActive)
                return;

            if (result != DialogResult.OK)
                return;

            if (res == null)
                return;

            bool modfied = false;

            foreach (var item in ((GNSSObservationReturnObject)res).items)
            {
                int replaceIndex = item.xindex;

                if (replaceIndex < 0)
                    continue;

                // Same idtype means the observation is left as it is.
                if (_calibration.obs[replaceIndex].idtype == item.theob.idtype)
                    continue;

                modfied = true;

                _calibration.ReplaceObs(item.theob, replaceIndex);
            }

            // Without any replacement no recalculation is done.
            if (!modfied)
                return;

            _diagnostics.CommonDiagnostics("GNSS site calibration: returnCallbackGNSSObservation modified 1");

            Intface.SendGeneralSignalPlus(
                this,
                GeneralSignalPlus.ObservationCount,
                Returnnumberofaddedobservations(_calibration));

            _diagnostics.CommonDiagnostics("GNSS site calibration: returnCallbackGNSSObservation modified 2");

            // Recalculated without a survey update; the survey is recalculated on finish.
            RecalculateCalibration(false);
            refreshcalculation();
            UpdateFokus();
        }

        /// <summary>
        /// After the backsight confirm dialog, the node chosen by the search becomes the reference
        /// point with the dimension the user picked.
        /// </summary>
        private void ReturnCallbackBacksideConfirm(DialogResult dialogResult, object args)
        {
            _diagnostics.CommonDiagnostics("GNSS site calibration: returnCallbackBacksideConfirm " + dialogResult.ToString());

            if (!_calibrationActive)
                return;

            if (dialogResult != DialogResult.OK)
                return;

            if (args == null)
                return;

            // The dialog returns a DimValue, which UpdateReferenceBacksightPoint maps to the
            // observation's idtype.
            DimValue dim = (DimValue)args;

            // The reference coordinate is read from the store at the saved node index, which may
            // be the resection node chosen in SendCoordsHandler.
            _targetCoord = Store.coordAtIndex(_backsightIndex);

            this.UpdateReferenceBacksightPoint(_backsightIndex, _targetCoord, dim);

            _targetSelected = true;

            Intface.SendTopMessageStripEvent(_translationManager.GetTranslationFromId("_messx69"), true, 2000, false);

            Intface.RedrawMap(RedrawMapMode.Map);

            // Stops any pending retry so it does not restart the search after the reference is
            // set.
            MBmodal_Parent.TimerEnable(ref _backsightTimer, false, 0L);
        }

        /// <summary>
        /// Drops the current target and asks the store for a backsight pick; the snap request makes
        /// the result come back to SendCoordsHandler as SendBackSightCoords. It also runs on the
        /// main thread from the retry timer.
        /// </summary>
        private void StartBacksightSearch()
        {
            _diagnostics.CommonDiagnostics("GNSS site calibration: StartBacksightSearch ");

            _targetSelected = false;
            _measurementAccepted = false;
            _selectTargetState = true;
            _hasTarget = false;

            Intface.SendGeneralSignalPlus(
                this,
                GeneralSignalPlus.SetModeFindDump,
                new RequestSnapEventArgs(messageid.SendBackSightCoords, snapPointMode.Snap));

            Intface.Store.Request_Backsight_in_Circle(_translationManager.GetTranslationFromId("_aa_Srnfts"));
        }

        /// <summary>
        /// The results dialog returns a file name; a non-empty name gets the CSV report written to
        /// it.
        /// </summary>
        private void ReturnCallbackResults(DialogResult result, object obj)
        {
            _diagnostics.CommonDiagnostics("GNSS site calibration: returnCallbackResults " + result.ToString());

            if (!_calibrationActive)
                return;

            if (obj == null)
                return;

            string res = (string)obj;

            if (res != "")
                GenerateCalibrationReportCSV(res);
        }

        // -----------------
        // create a CSV file
        private void GenerateCalibrationReportCSV(string fname)
        {
            _diagnostics.CommonDiagnostics("GNSS site calibration: GenerateCalibrationReport CSV ");

            if (System.IO.File.Exists(fname))
            {
                System.IO.File.Delete(fname);
            }

            string angle = "";
            string angleDeviation = "";

            List<string> ll1 = new List<string>();

            // csshu and csvu keep the coordinate system units for coordinates, while hu and vu
            // serve the distance values and may be changed below.
            DistUnitType csshu = _coordinateSystemManager.crsHorizontalUnit;
            DistUnitType csvu = _coordinateSystemManager.crsVerticallUnit;
            DistUnitType hu = _coordinateSystemManager.crsHorizontalUnit;
            DistUnitType vu = _coordinateSystemManager.crsVerticallUnit;

            // When the horizontal coordinate unit is Grad, distances use the application's
            // distance unit instead.
            if (hu == DistUnitType.Grad)
            {
                hu = Model.Instance.UnitManager.distanceunit;
            }

            ll1.Add(_translationManager.GetTranslationFromId("_GNSS_CalReport"));

            ll1.Add(
                _translationManager.GetTranslationFromId("_Parameters")
                + ","
                + _translationManager.GetTranslationFromId("_gl_Value")
                + ","
                + _translationManager.GetTranslationFromId("StdDev"));

            // The origin rows end in an empty standard deviation column, unlike vertical shift,
            // scale and orientation.
            ll1.Add(
                _translationManager.GetTranslationFromId("_originEasting")
                + ","
                + SolvarixString.DisplayDistance(_calibration.gcal.pars[0], hu, 4)
                + ",");

            ll1.Add(
                _translationManager.GetTranslationFromId("_originNorthing")
                + ","
                + SolvarixString.DisplayDistance(_calibration.gcal.pars[1], hu, 4)
                + ",");

            ll1.Add(
                _translationManager.GetTranslationFromId("_verticalShift") + ","
                + SolvarixString.DisplayDistance(_calibration.gcal.pars[6], vu, 4)
                + ","
                + SolvarixString.DisplayDistance(_calibration.gcal.sdpars[6], vu, 4));

            // Scale is written with nine decimals in the invariant culture, so the decimal point
            // stays a period whatever the device culture.
            ll1.Add(
                _translationManager.GetTranslationFromId("_Scale") + ","
                + _calibration.gcal.pars[3].ToString("F9", System.Globalization.NumberFormatInfo.InvariantInfo)
                + ","
                + _calibration.gcal.sdpars[3].ToString("F9", System.Globalization.NumberFormatInfo.InvariantInfo));

            SolvarixString.DisplayAngleHigh(_calibration.gcal.pars[2], ref angle, Model.Instance.UnitManager.angleunit);
            SolvarixString.DisplayAngleHigh(_calibration.gcal.sdpars[2], ref angleDeviation, Model.Instance.UnitManager.angleunit);

            ll1.Add(
                _translationManager.GetTranslationFromId("_resecorient")
                + ","
                + angle
                + ","
                + angleDeviation);

            ll1.Add(_translationManager.GetTranslationFromId("_aa_CalibP"));

            ll1.Add(
                _translationManager.GetTranslationFromId("_PointNumber") + ","
                + _translationManager.GetTranslationFromId("_gl_Comment") + ","
                + _translationManager.GetTranslationFromId("_Easting") + ","
                + _translationManager.GetTranslationFromId("_Northing") + ","
                + _translationManager.GetTranslationFromId("_Elevation") + ","
                + _translationManager.GetTranslationFromId("_G_local") + " " + _translationManager.GetTranslationFromId("_Easting") + ","
                + _translationManager.GetTranslationFromId("_G_local") + " " + _translationManager.GetTranslationFromId("_Northing") + ","
                + _translationManager.GetTranslationFromId("_G_local") + " " + _translationManager.GetTranslationFromId("_Elevation") + ","
                + _translationManager.GetTranslationFromId("dx") + ","
                + _translationManager.GetTranslationFromId("dy") + ","
                + _translationManager.GetTranslationFromId("dz") + ",");

            string hr = "";
            string hs = "";
            string vp = "";
            string hfr = "";
            string hfs = "";
            string vf = "";

            // Observations without a measured node are left out of the table.
            foreach (var calibobsrec in _calibration.obs)
            {
                if (calibobsrec.measuredcoordindex >= 0)
                {
                    SolvarixString.DisplayCoordinates(calibobsrec.planecoord, csshu, csvu, 4, ref hr, ref hs, ref vp);
                    SolvarixString.DisplayCoordinates(calibobsrec.adjustcoord, csshu, csvu, 4, ref hfr, ref hfs, ref vf);

                    // idtype 2 and 3 fill the plan columns and 1 and 3 the height columns; idtype
                    // 0 leaves every coordinate and residual column empty while the row is still
                    // written.
                    bool horizontal = calibobsrec.idtype >= 2;
                    bool vertical = calibobsrec.idtype == 1 || calibobsrec.idtype == 3;

                    ll1.Add(
                        string.Join(
                            ",",
                            Store.GetPointDataFromNodeIndexOrResectionFixed(calibobsrec.planecoordindex, true, false),
                            Store.GetPointDataFromNodeIndexOrResectionFixed(calibobsrec.planecoordindex, false, false),
                            horizontal ? hr : "",
                            horizontal ? hs : "",
                            vertical ? vp : "",
                            horizontal ? hfr : "",
                            horizontal ? hfs : "",
                            vertical ? vf : "",
                            horizontal ? SolvarixString.DisplayDistance(calibobsrec.residual.E, hu, 4) : "",
                            horizontal ? SolvarixString.DisplayDistance(calibobsrec.residual.N, hu, 4) : "",
                            vertical ? SolvarixString.DisplayDistance(calibobsrec.residual.z, vu, 4) : "")
                        + ",");
                }
            }

            SolvarixString.WriteTextListToFile(fname, ll1);
        }

        /// <summary>
        /// Builds the HTML report as an XElement tree: project and date header, coordinate system
        /// table, parameters with standard deviations and s0, the horizontal and vertical
        /// tolerances, then two table rows per observation with a measured node. It returns null
        /// while the legacy projection is in use, and ShowCalibrationResults then passes an empty
        /// report path.
        /// </summary>
        private XElement ReportInHtmlFormat()
        {
            string crsName = null;
            string zone = null;
            string datum = null;
            string geoid = null;
            string angle = "";
            string angleDeviation = "";

            _diagnostics.CommonDiagnostics("GNSS site calibration: GenerateCalibrationReport HTML ");

            if (_coordinateSystemManager.UseSolvarixProjection)
            {
                _diagnostics.CommonDiagnostics(
                    "GenerateCalibrationReport",
                    "Old Solvarix coordinate system not supported anymore.");

                return null;
            }

            var ret = new XElement(
                "html",
                new XElement("head", new XElement("title", "Solvarix - " + _translationManager.GetTranslationFromId("_GNSS_CalReport"))));

            var bdy = new XElement("body", "");

            var prett = new XElement("div", new XAttribute("style", "position:absolute;top:20px;left:20px;width:800px;"));

            string hus = SolvarixString.getunitsShort(_coordinateSystemManager.crsHorizontalUnit);
            string vus = SolvarixString.getunitsShort(_coordinateSystemManager.crsVerticallUnit);
            string ssh = hus;
            string ssv = vus;
            DistUnitType shu = _coordinateSystemManager.crsHorizontalUnit;
            DistUnitType svu = _coordinateSystemManager.crsVerticallUnit;

            // As in the CSV report, a Grad horizontal unit makes distances and their unit label
            // use the application's distance unit.
            if (shu == DistUnitType.Grad)
            {
                shu = Model.Instance.UnitManager.distanceunit;
                ssh = SolvarixString.getunitsShort(Model.Instance.UnitManager.distanceunit);
            }

            SolvarixString.DisplayAngleHigh(_calibration.gcal.pars[2], ref angle, Model.Instance.UnitManager.angleunit);
            SolvarixString.DisplayAngleHigh(_calibration.gcal.sdpars[2], ref angleDeviation, Model.Instance.UnitManager.angleunit);

            prett.Add(
                new XElement(
                    "div",
                    new XAttribute("style", "width:800px;"),
                    new XElement("h2", new XAttribute("align", "left"), _translationManager.GetTranslationFromId("_GNSS_CalReport"))));

            var headerDiv = new XElement("div", new XAttribute("style", "width:800px;"));

            var headertab2 = new XElement("table");
            headertab2.Add(
                new XElement(
                    "tr",
                    new XElement(
                        "td",
                        new XAttribute("align", "left"),
                        new XAttribute("width", "400"),
                        new XElement("strong", _translationManager.GetTranslationFromId("_newproj1") + ": " + Model.Instance.ApplicationManager.lastfilename)),
                    new XElement(
                        "td",
                        new XAttribute("align", "right"),
                        new XAttribute("width", "400"),
                        new XElement("strong", DateTime.Now.ToShortDateString()))));

            headerDiv.Add(headertab2);

            prett.Add(headerDiv);
            prett.Add(new XElement("br"));

            Intface.CoordinateSystem.GetCoordinateSystemSettings4Display(out crsName, out zone, out datum, out geoid);

            var crsDiv = new XElement("div", new XAttribute("style", "width:400px;"));
            var crsTable = new XElement("table");

            crsTable.Add(
                new XElement(
                    "tr",
                    new XElement("th", new XAttribute("colspan", "5"), new XAttribute("align", "left"), _translationManager.GetTranslationFromId("sc_CRS"))),
                new XElement("tr", new XElement("td", new XAttribute("colspan", "5"), new XElement("hr"))));

            crsTable.Add(
                new XElement(
                    "tr",
                    new XElement("td", new XAttribute("align", "left"), new XAttribute("nowrap", ""), new XAttribute("width", "120"), _translationManager.GetTranslationFromId("sc_CRS") + ":"),
                    new XElement("td", new XAttribute("width", "10"), " "),
                    new XElement("td", new XAttribute("align", "right"), new XAttribute("width", "250"), crsName)));

            crsTable.Add(
                new XElement(
                    "tr",
                    new XElement("td", new XAttribute("align", "left"), new XAttribute("nowrap", ""), new XAttribute("width", "120"), _translationManager.GetTranslationFromId("CRS_Item_Zone") + ":"),
                    new XElement("td", new XAttribute("width", "10"), " "),
                    new XElement("td", new XAttribute("align", "right"), new XAttribute("width", "250"), zone)));

            crsTable.Add(
                new XElement(
                    "tr",
                    new XElement("td", new XAttribute("align", "left"), new XAttribute("nowrap", ""), new XAttribute("width", "120"), _translationManager.GetTranslationFromId("CRS_Item_Datum") + ":"),
                    new XElement("td", new XAttribute("width", "10"), " "),
                    new XElement("td", new XAttribute("align", "right"), new XAttribute("width", "250"), datum)));

            crsTable.Add(
                new XElement(
                    "tr",
                    new XElement("td", new XAttribute("align", "left"), new XAttribute("nowrap", ""), new XAttribute("width", "120"), _translationManager.GetTranslationFromId("CRS_Item_Geoid") + ":"),
                    new XElement("td", new XAttribute("width", "10"), " "),
                    new XElement("td", new XAttribute("align", "right"), new XAttribute("width", "250"), geoid)));

            crsTable.Add(new XElement("tr", new XElement("td", new XAttribute("colspan", "5"), new XElement("hr"))));

            crsDiv.Add(crsTable);

            prett.Add(crsDiv);
            prett.Add(new XElement("br"));

            // pars[0], pars[1] and pars[6] are the origin easting, origin northing and vertical
            // shift, the same slots FillResultList shows.
            string dex = SolvarixString.DisplayDistance(_calibration.gcal.pars[0], shu) + " " + ssh;
            string dey = SolvarixString.DisplayDistance(_calibration.gcal.pars[1], shu) + " " + ssh;
            string dez = SolvarixString.DisplayDistance(_calibration.gcal.pars[6], svu) + " " + ssv;
            string dar = angle + " " + SolvarixString.getunitsShort(Model.Instance.UnitManager.angleunit);

            var headertab3 = new XElement("table");

            headertab3.Add(
                new XElement(
                    "tr",
                    new XElement("th", new XAttribute("colspan", "5"), new XAttribute("align", "left"), _translationManager.GetTranslationFromId("_Parameters"))));

            headertab3.Add(new XElement("tr", new XElement("td", new XAttribute("colspan", "5"), new XElement("hr"))));

            headertab3.Add(
                new XElement(
                    "tr",
                    new XElement("td", new XAttribute("align", "left"), new XAttribute("nowrap", ""), new XAttribute("width", "100"), _translationManager.GetTranslationFromId("_originEasting") + ":"),
                    new XElement("td", new XAttribute("width", "10"), " "),
                    new XElement("td", new XAttribute("align", "right"), new XAttribute("width", "140"), dex),
                    new XElement("td", new XAttribute("width", "10"), " "),
                    new XElement("td", new XAttribute("align", "right"), new XAttribute("width", "120"), "")));

            headertab3.Add(
                new XElement(
                    "tr",
                    new XElement("td", new XAttribute("align", "left"), new XAttribute("nowrap", ""), new XAttribute("width", "100"), _translationManager.GetTranslationFromId("_originNorthing") + ":"),
                    new XElement("td", new XAttribute("width", "10"), " "),
                    new XElement("td", new XAttribute("align", "right"), new XAttribute("width", "140"), dey),
                    new XElement("td", new XAttribute("width", "10"), " "),
                    new XElement("td", new XAttribute("align", "right"), new XAttribute("width", "120"), "")));

            headertab3.Add(
                new XElement(
                    "tr",
                    new XElement("td", new XAttribute("align", "left"), new XAttribute("nowrap", ""), new XAttribute("width", "100"), _translationManager.GetTranslationFromId("_verticalShift") + ":"),
                    new XElement("td", new XAttribute("width", "10"), " "),
                    new XElement("td", new XAttribute("align", "right"), new XAttribute("width", "140"), dez),
                    new XElement("td", new XAttribute("width", "10"), " "),
                    new XElement("td", new XAttribute("align", "right"), new XAttribute("width", "120"), "")));

            headertab3.Add(
                new XElement(
                    "tr",
                    new XElement("td", new XAttribute("align", "left"), new XAttribute("nowrap", ""), new XAttribute("width", "100"), _translationManager.GetTranslationFromId("_Scale") + ":"),
                    new XElement("td", new XAttribute("width", "10"), " "),
                    new XElement(
                        "td",
                        new XAttribute("align", "right"),
                        new XAttribute("width", "140"),
                        _calibration.gcal.pars[3].ToString("F9", System.Globalization.NumberFormatInfo.InvariantInfo)),
                    new XElement("td", new XAttribute("width", "10"), " "),
                    new XElement(
                        "td",
                        new XAttribute("align", "right"),
                        new XAttribute("width", "120"),
                        "+/-" + _calibration.gcal.sdpars[3].ToString("F9", System.Globalization.NumberFormatInfo.InvariantInfo))));

            headertab3.Add(
                new XElement(
                    "tr",
                    new XElement("td", new XAttribute("align", "left"), new XAttribute("nowrap", ""), new XAttribute("width", "100"), _translationManager.GetTranslationFromId("_resecorient") + ":"),
                    new XElement("td", new XAttribute("width", "10"), " "),
                    new XElement("td", new XAttribute("align", "right"), new XAttribute("width", "140"), dar),
                    new XElement("td", new XAttribute("width", "10"), " "),
                    new XElement("td", new XAttribute("align", "right"), new XAttribute("width", "120"), "+/-" + angleDeviation)));

            // s0 of the solution, shown with three decimals.
            headertab3.Add(
                new XElement(
                    "tr",
                    new XElement("td", new XAttribute("align", "left"), new XAttribute("nowrap", ""), new XAttribute("width", "100"), _translationManager.GetTranslationFromId("sc_S0") + ":"),
                    new XElement("td", new XAttribute("width", "10"), " "),
                    new XElement(
                        "td",
                        new XAttribute("align", "right"),
                        new XAttribute("width", "140"),
                        _calibration.gcal.s0.ToString("F3", System.Globalization.NumberFormatInfo.InvariantInfo)),
                    new XElement("td", new XAttribute("width", "10"), " "),
                    new XElement("td", new XAttribute("align", "right"), new XAttribute("width", "120"), "")));

            headertab3.Add(new XElement("tr", new XElement("td", new XAttribute("colspan", "5"), new XElement("hr"))));

            prett.Add(new XElement("div", new XAttribute("style", "width:400px;"), headertab3));
            prett.Add(new XElement("br"));

            // The tolerance rows show the same limits that IsResidualInTolerance applies and that
            // colour the residuals red.
            string hefl = SolvarixString.DisplayDistance(Model.Instance.CalibrationModel.GNSS_calibration_Hlimit, shu) + " " + ssh;
            string effl = SolvarixString.DisplayDistance(Model.Instance.CalibrationModel.GNSS_calibration_Vlimit, svu) + " " + ssv;

            var tolerancesTable = new XElement("table");

            tolerancesTable.Add(
                new XElement(
                    "tr",
                    new XElement("th", new XAttribute("colspan", "5"), new XAttribute("align", "left"), _translationManager.GetTranslationFromId("_P_Tols"))));

            tolerancesTable.Add(new XElement("tr", new XElement("td", new XAttribute("colspan", "5"), new XElement("hr"))));

            tolerancesTable.Add(
                new XElement(
                    "tr",
                    new XElement("td", new XAttribute("align", "left"), new XAttribute("nowrap", ""), new XAttribute("width", "120"), _translationManager.GetTranslationFromId("_H_Phorz") + ":"),
                    new XElement("td", new XAttribute("width", "10"), " "),
                    new XElement("td", new XAttribute("align", "right"), new XAttribute("width", "120"), hefl),
                    new XElement("td", new XAttribute("width", "10"), " "),
                    new XElement("td", new XAttribute("align", "right"), new XAttribute("width", "120"), "")));

            tolerancesTable.Add(
                new XElement(
                    "tr",
                    new XElement("td", new XAttribute("align", "left"), new XAttribute("nowrap", ""), new XAttribute("width", "120"), _translationManager.GetTranslationFromId("_H_Pvert") + ":"),
                    new XElement("td", new XAttribute("width", "10"), " "),
                    new XElement("td", new XAttribute("align", "right"), new XAttribute("width", "120"), effl),
                    new XElement("td", new XAttribute("width", "10"), " "),
                    new XElement("td", new XAttribute("align", "right"), new XAttribute("width", "120"), "")));

            tolerancesTable.Add(new XElement("tr", new XElement("td", new XAttribute("colspan", "5"), new XElement("hr"))));

            prett.Add(new XElement("div", new XAttribute("style", "width:400px;"), tolerancesTable));
            prett.Add(new XElement("br"));

            var calibtab3 = new XElement("div", new XAttribute("style", "width:800px;"));
            var obsTable = new XElement("table");

            obsTable.Add(
                new XElement(
                    "tr",
                    new XElement(
                        "th",
                        new XAttribute("align", "left"),
                        new XAttribute("colspan", "6"),
                        _translationManager.GetTranslationFromId("_gpsobs") + " / " + _translationManager.GetTranslationFromId("_gpsresid"))),
                new XElement("tr", new XElement("td", new XAttribute("colspan", "10"), new XElement("hr"))),
                new XElement(
                    "tr",
                    new XAttribute("align", "center"),
                    new XElement("th", new XAttribute("width", "6%"), _translationManager.GetTranslationFromId("_PointNumber")),
                    new XElement("th", new XAttribute("width", "28%"), new XAttribute("colspan", "2"), _translationManager.GetTranslationFromId("_value_ref")),
                    new XElement("th", new XAttribute("width", "20%"), new XAttribute("colspan", "2"), _translationManager.GetTranslationFromId("_value_act")),
                    new XElement("th", new XAttribute("width", "27%"), new XAttribute("colspan", "3"), _translationManager.GetTranslationFromId("sc_Diff")),
                    new XElement("th", new XAttribute("width", "10%"), ""),
                    new XElement("th", new XAttribute("width", "9%"), "")),
                new XElement(
                    "tr",
                    new XAttribute("align", "center"),
                    new XElement("th", new XAttribute("width", "6%"), ""),
                    new XElement("th", new XAttribute("width", "14%"), _translationManager.GetTranslationFromId("_Easting")),
                    new XElement("th", new XAttribute("width", "14%"), _translationManager.GetTranslationFromId("_Northing")),
                    new XElement("th", new XAttribute("width", "10%"), _translationManager.GetTranslationFromId("_Easting")),
                    new XElement("th", new XAttribute("width", "10%"), _translationManager.GetTranslationFromId("_Northing")),
                    new XElement("th", new XAttribute("width", "9%"), _translationManager.GetTranslationFromId("sc_dE")),
                    new XElement("th", new XAttribute("width", "9%"), _translationManager.GetTranslationFromId("sc_dN")),
                    new XElement("th", new XAttribute("width", "9%"), _translationManager.GetTranslationFromId("dr")),
                    new XElement("th", new XAttribute("width", "10%"), _translationManager.GetTranslationFromId("_Elevation")),
                    new XElement("th", new XAttribute("width", "9%"), _translationManager.GetTranslationFromId("sc_dh"))),
                new XElement(
                    "tr",
                    new XAttribute("align", "center"),
                    new XElement("th", ""),
                    new XElement("th", ""),
                    new XElement("th", ""),
                    new XElement("th", ""),
                    new XElement("th", ""),
                    new XElement("th", "[" + hus + "]"),
                    new XElement("th", "[" + hus + "]"),
                    new XElement("th", "[" + hus + "]"),
                    new XElement("th", "[" + vus + "]"),
                    new XElement("th", "[" + vus + "]")),
                new XElement("tr", new XElement("td", new XAttribute("colspan", "10"), new XElement("hr"))));

            string dwttl = "";
            string dif_e = "";
            string dif_n = "";
            string dif_r = "";
            string ref_z = "";
            string act_z = "";
            string dif_z = "";
            string act_e = "";
            string act_n = "";
            string plane_e = "";
            string plane_n = "";
            string ref_e = "";
            string ref_n = "";
            string ref_h = "";

            foreach (var calibobsrec in _calibration.obs)
            {
                if (calibobsrec.measuredcoordindex >= 0)
                {
                    // indr covers the plan residual columns and indv the height column;
                    // out-of-tolerance values are coloured red.
                    bool indr = IsResidualInTolerance(calibobsrec, 2);
                    bool indv = IsResidualInTolerance(calibobsrec, 1);

                    dwttl = Store.GetPointDataFromNodeIndexOrResectionFixed(calibobsrec.planecoordindex, true, false);
                    dif_e = Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(calibobsrec.residual.E, shu);
                    dif_n = Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(calibobsrec.residual.N, shu);
                    // The radial residual is the length of the E and N residuals; for example E
                    // 0.003 and N 0.004 give 0.005.
                    dif_r = Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(Math.Sqrt(calibobsrec.residual.E * calibobsrec.residual.E + calibobsrec.residual.N * calibobsrec.residual.N), shu);
                    SolvarixString.DisplayCoordinates(calibobsrec.adjustcoord, _coordinateSystemManager.crsHorizontalUnit, _coordinateSystemManager.crsVerticallUnit, 3, ref ref_e, ref ref_n, ref ref_h);
                    // The heights DisplayCoordinates writes into ref_z and act_z are not kept: the
                    // block below sets them from adjustcoord.z and adjustcoordcal.z or leaves them
                    // empty.
                    SolvarixString.DisplayCoordinates(calibobsrec.adjustcoordcal, _coordinateSystemManager.crsHorizontalUnit, _coordinateSystemManager.crsVerticallUnit, 3, ref act_e, ref act_n, ref ref_z);
                    SolvarixString.DisplayCoordinates(calibobsrec.planecoord, _coordinateSystemManager.crsHorizontalUnit, _coordinateSystemManager.crsVerticallUnit, 3, ref plane_e, ref plane_n, ref act_z);

                    if (calibobsrec.idtype == 1 || calibobsrec.idtype == 3)
                    {
                        ref_z = Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(calibobsrec.adjustcoord.z, _coordinateSystemManager.crsVerticallUnit);
                        act_z = Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(calibobsrec.adjustcoordcal.z, _coordinateSystemManager.crsVerticallUnit);
                        dif_z = Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(calibobsrec.residual.z, svu);

                        // A height-only observation keeps its height columns but shows no plan
                        // residuals.
                        if (calibobsrec.idtype == 1)
                        {
                            dif_e = "";
                            dif_n = "";
                            dif_r = "";
                        }
                    }
                    else
                    {
                        ref_z = "";
                        act_z = "";
                        dif_z = "";
                    }

                    // Long measured and plane coordinates are cut to their trailing part; for
                    // example with seven trailing characters 5432101.234 becomes 101.234. The
                    // reference columns always show the full value.
                    if (act_e.Length > 7)
                    {
                        act_e = act_e.Substring(act_e.Length - GetTrailingLength(act_e));
                    }

                    if (act_n.Length > 7)
                    {
                        act_n = act_n.Substring(act_n.Length - GetTrailingLength(act_n));
                    }

                    if (plane_e.Length > 7)
                    {
                        plane_e = plane_e.Substring(plane_e.Length - GetTrailingLength(plane_e));
                    }

                    if (plane_n.Length > 7)
                    {
                        plane_n = plane_n.Substring(plane_n.Length - GetTrailingLength(plane_n));
                    }

                    // Unused observations (idtype 0) are struck through; the second row under each
                    // point carries the plane coordinates and adjustcoordcal.z.
                    obsTable.Add(
                        new XElement(
                            "tr",
                            calibobsrec.idtype == 0
                                ? new XAttribute("style", "text-decoration:line-through")
                                : new XAttribute("style", "text-decoration:none"),
                            new XElement("td", new XAttribute("align", "center"), dwttl),
                            new XElement("td", new XAttribute("align", "right"), ref_e),
                            new XElement("td", new XAttribute("align", "right"), ref_n),
                            new XElement("td", new XAttribute("align", "right"), act_e),
                            new XElement("td", new XAttribute("align", "right"), act_n),
                            new XElement(
                                "td",
                                indr ? new XAttribute("style", "color:black") : new XAttribute("style", "color:red"),
                                new XAttribute("align", "right"),
                                dif_e),
                            new XElement(
                                "td",
                                indr ? new XAttribute("style", "color:black") : new XAttribute("style", "color:red"),
                                new XAttribute("align", "right"),
                                dif_n),
                            new XElement(
                                "td",
                                indr ? new XAttribute("style", "color:black") : new XAttribute("style", "color:red"),
                                new XAttribute("align", "right"),
                                dif_r),
                            new XElement("td", new XAttribute("align", "right"), ref_z),
                            new XElement(
                                "td",
                                indv ? new XAttribute("style", "color:black") : new XAttribute("style", "color:red"),
                                new XAttribute("align", "right"),
                                dif_z)),
                        new XElement(
                            "tr",
                            calibobsrec.idtype == 0
                                ? new XAttribute("style", "text-decoration:line-through")
                                : new XAttribute("style", "text-decoration:none"),
                            new XElement("td", new XAttribute("align", "center"), ""),
                            new XElement("td", new XAttribute("align", "right"), ""),
                            new XElement("td", new XAttribute("align", "right"), ""),
                            new XElement("td", new XAttribute("align", "right"), plane_e),
                            new XElement("td", new XAttribute("align", "right"), plane_n),
                            new XElement("td", new XAttribute("align", "right"), ""),
                            new XElement("td", new XAttribute("align", "right"), ""),
                            new XElement("td", new XAttribute("align", "right"), ""),
                            new XElement("td", new XAttribute("align", "right"), act_z),
                            new XElement("td", new XAttribute("align", "right"), "")));
                }
            }

            obsTable.Add(new XElement("tr", new XElement("td", new XAttribute("colspan", "10"), new XElement("hr"))));

            calibtab3.Add(obsTable);
            prett.Add(calibtab3);
            prett.Add(new XElement("br"));

            prett.Add(
                new XElement(
                    "div",
                    new XAttribute("style", "width:800px;"),
                    new XElement(
                        "h4",
                        new XAttribute("align", "right"),
                        _translationManager.GetTranslationFromId("sc_created_android") + " " + _versionInfo.VersionShort)));

            bdy.Add(prett);
            ret.Add(bdy);

            return ret;
        }

        /// <summary>
        /// Gives how many trailing characters of a coordinate string the report keeps: 7 normally,
        /// or with a Grad horizontal unit everything after the first apostrophe, so 123'45.678
        /// keeps 45.678. Without an apostrophe IndexOf gives -1 and the whole string is kept.
        /// </summary>
        private int GetTrailingLength(string s)
        {
            int mn = 7;

            if (_coordinateSystemManager.crsHorizontalUnit == DistUnitType.Grad)
            {
                mn = s.Length - s.IndexOf("'", 0, StringComparison.CurrentCultureIgnoreCase);
                mn--;
            }

            return mn;
        }

        /// <summary>
        /// Opens the settings dialog with the current scale and fixed-scale flag;
        /// ReturnCallbackSettings takes the answer.
        /// </summary>
        private void ExecuteCalibrationSettings()
        {
            _diagnostics.CommonDiagnostics("GNSS site calibration: DoCalibrationSettings ");

            Intface.SendShowCalibrationSettingsDialog(
                _calibrateScale,
                _fixedScale,
                true,
                this.ReturnCallbackSettings);
        }

        private void ReturnCallbackSettings(DialogResult result, object res)
        {
            _diagnostics.CommonDiagnostics("GNSS site calibration: returnCallbackSettings " + result.ToString());

            if (!_calibrationActive)
                return;

            // New settings are taken only on OK with a GNSSCalibrationSettings result, but the
            // calibration is solved again in every case while the calibration is active.
            if (result == DialogResult.OK)
            {
                GNSSCalibrationSettings cset = res as GNSSCalibrationSettings;
                if (cset != null)
                {
                    _fixedScale = cset.IsFixed;
                    _calibrateScale = cset.Scale;
                }
            }

            RecalculateCalibration(false);
            refreshcalculation();
        }

        /// <summary>
        /// Counts the observations used in the solution, those with idtype above 0.
        /// </summary>
        private int Returnnumberofaddedobservations(gpscalibrec rec)
        {
            return rec.obs.Count(a => a.idtype > 0);
        }

        /// <summary>
        /// Recalculates the survey and stops and disposes any pending retry timer.
        /// </summary>
        private void StopCalibration()
        {
            Store.RecalculateSurvey(RecalculationMode.IncludeLengthCalc, 0);

            if (_backsightTimer != null)
            {
                MBmodal_Parent.TimerEnable(ref _backsightTimer, false, 0L);
                _backsightTimer.Dispose();
            }
        }

        /// <summary>
        /// True when the snapshot taken at opening holds an observation with this measured node
        /// index; always false for a new calibration.
        /// </summary>
        private bool IsOriginalObservation(int measuredIndex)
        {
            if (_originalCalibration == null)
                return false;

            foreach (var co in _originalCalibration.obs)
            {
                if (measuredIndex == co.measuredcoordindex)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Undoes the session: for a new calibration every measured node is deleted, the session
        /// removed and the GNSS settings and residual distribution cleared; for an opened one only
        /// nodes measured since opening are deleted and the snapshot is written back into the
        /// session.
        /// </summary>
        private void RestoreCalibration()
        {
            if (_originalCalibration == null)
            {
                var nodes = new List<int>();

                foreach (var co in _calibration.obs)
                {
                    nodes.Add(co.measuredcoordindex);
                }

                Store.REA_DeleteNodes_Entry(nodes);

                Store.RemoveGPSCalibration(_calibrationSession);
                _gnssSettingManager.gpscalibsession = -1;
                _gnssSettingManager.current_gpscalibrec = null;
                _coordinateSystemManager.DistributionOfResidualsGNSS = null;
                return;
            }

            var addedNodes = new List<int>();

            foreach (var co in _calibration.obs)
            {
                if (!IsOriginalObservation(co.measuredcoordindex))
                {
                    addedNodes.Add(co.measuredcoordindex);
                }
            }

            Store.REA_DeleteNodes_Entry(addedNodes);

            // The snapshot goes back into the session the settings manager holds, which the
            // constructor set to _calibrationSession.
            Store.ReplaceGPSCalibration(_originalCalibration, _gnssSettingManager.gpscalibsession);
        }

        /// <summary>
        /// Rebuilds the focus graphics: the centroid in red when the parameters are valid, and
        /// every observation's reference point coloured gray when unused, red when out of tolerance
        /// and green when inside it.
        /// </summary>
        public void UpdateFokus()
        {
            Store.killfocus();

            if (_calibration.gcal.validparams)
            {
                Store.newfocus(7);
                Store.addtofocus(_calibration.gcal.centroid, Kolor.Red);
            }
            else
            {
                Store.newfocus(16);
            }

            // unused observations first, then those out of tolerance, then the accepted ones
            for (int pass = 0; pass < 3; pass++)
            {
                foreach (var calibobsrec in _calibration.obs)
                {
                    if (calibobsrec.idtype == 0)
                    {
                        if (pass == 0)
                        {
                            Store.addtofocus(calibobsrec.adjustcoord, Kolor.Gray);
                        }
                    }
                    else if (IsResidualInTolerance(calibobsrec, 0))
                    {
                        if (pass == 2)
                        {
                            Store.addtofocus(calibobsrec.adjustcoord, Kolor.Green);
                        }
                    }
                    else if (pass == 1)
                    {
                        Store.addtofocus(calibobsrec.adjustcoord, Kolor.Red);
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the result list and buttons, then ties the finish button to whether any
        /// observations exist, then redraws the focus layer.
        /// </summary>
        public void refreshcalculation()
        {
            _diagnostics.CommonDiagnostics("GNSS site calibration: refreshcalculation");

            FillResultList();
            UpdateResultButtons();
            StoreNodeOK = _calibration.obs.Count > 0;
            Intface.RedrawMap(RedrawMapMode.FocusOnly);
        }

        /// <summary>
        /// Rebuilds the result list from the solved parameters; it is left empty when there is no
        /// calibration, the parameters are invalid, there are no observations or the type is not
        /// one of the five listed. Otherwise it holds four items, or five when heights are
        /// calculated.
        /// </summary>
        private void FillResultList()
        {
            _resultItems.Clear();

            if (_calibration == null)
                return;

            if (!_calibration.gcal.validparams || _calibration.obs.Count <= 0)
                return;

            switch (_calibration.gcal.ctype)
            {
                case CalibrationType.horizontal:
                case CalibrationType.horizontalVertical:
                case CalibrationType.CalibAffine2:
                case CalibrationType.CalibAffineHt2:
                case CalibrationType.completelyDefined:
                    break;

                default:
                    return;
            }

            var easting = new mainlistitem(_translationManager.GetTranslationFromId("_originEasting"), 0d, 0d);
            var northing = new mainlistitem(_translationManager.GetTranslationFromId("_originNorthing"), 0d, 0d);
            var verticalShift = new mainlistitem(_translationManager.GetTranslationFromId("_verticalShift"), 0d, 0d);
            var scale = new mainlistitem(_translationManager.GetTranslationFromId("_Scale"), 0d, 0d);
            var orientation = new mainlistitem(_translationManager.GetTranslationFromId("_resecorient"), 0d, 0d);

            // Each item takes its value and standard deviation from the same pars and sdpars slot:
            // 0 easting, 1 northing, 6 vertical shift, 3 scale, 2 orientation.
            easting.value = _calibration.gcal.pars[0];
            easting.stddev = _calibration.gcal.sdpars[0];
            northing.value = _calibration.gcal.pars[1];
            northing.stddev = _calibration.gcal.sdpars[1];
            verticalShift.value = _calibration.gcal.pars[6];
            verticalShift.stddev = _calibration.gcal.sdpars[6];
            scale.value = _calibration.gcal.pars[3];
            scale.stddev = _calibration.gcal.sdpars[3];
            orientation.value = _calibration.gcal.pars[2];
            orientation.stddev = _calibration.gcal.sdpars[2];

            _resultItems.Add(easting);
            _resultItems.Add(northing);

            // RecalculateCalibration always sets calcht, so after a solve by this workflow the
            // vertical shift is listed.
            if (_calibration.gcal.calcht)
            {
                _resultItems.Add(verticalShift);
            }

            _resultItems.Add(scale);
            _resultItems.Add(orientation);
        }

        /// <summary>
        /// Refreshes the result list and result buttons; with showDialog the results dialog
        /// opens, with the HTML report written to the export folder when one can be made.
        /// </summary>
        private void ShowCalibrationResults(bool showDialog)
        {
            FillResultList();
            UpdateResultButtons();

            if (!showDialog)
                return;

            string report = string.Empty;
            XElement html = ReportInHtmlFormat();

            if (html != null)
            {
                // The report goes to one fixed file name in the export folder, written again each
                // time the results are shown.
                report = System.IO.Path.Combine(_folderProvider.ExportPath, "GNSSCalibrationReport.html");
                html.Save(report);
            }

            Intface.SendShowCalibrationResultsDialog(_resultItems, _calibrationSession, false, report, ReturnCallbackResults);
        }

        /// <summary>
        /// The backsight retry: the timer is stopped and the backsight search started again.
        /// </summary>
        private void timer_callback_backsight_timeout(object state)
        {
            // A System.Threading.Timer calls back on a thread-pool thread, so the search is
            // started on the main thread through BeginInvokeOnMainThread; the timer is stopped
            // first.
            MBmodal_Parent.TimerEnable(ref _backsightTimer, false, 0L);

            if (!_calibrationActive)
                return;

            Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(StartBacksightSearch);
        }

        /// <summary>
        /// A reference point picked on the map counts in plan and height.
        /// </summary>
        private void UpdateReferencePoint(int index, coord c)
        {
            UpdateReferenceBacksightPoint(index, c, DimValue.DV_3D);
        }

        /// <summary>
        /// Starts a fresh observation with the given reference coordinate and node, and maps the
        /// dimension to idtype: 1D to 1 (height only), 2D to 2 (plan only), 3D to 3 (both),
        /// anything else to 0 (unused).
        /// </summary>
        private void UpdateReferenceBacksightPoint(int index, coord c, DimValue dim)
        {
            // Index -1 gives a blank observation and makes the next stored node append rather than
            // replace.
            SelectObservation(-1);

            _newObservation.adjustcoord.copyfrom(c);
            _newObservation.planecoordindex = index;
            _hasTarget = true;
            _targetSelected = true;

            switch (dim)
            {
                case DimValue.DV_1D:
                    _newObservation.idtype = 1;
                    break;

                case DimValue.DV_2D:
                    _newObservation.idtype = 2;
                    break;

                case DimValue.DV_3D:
                    _newObservation.idtype = 3;
                    break;

                default:
                    _newObservation.idtype = 0;
                    break;
            }

            Model.Instance.ApplicationManager.gps_mapscroll_collectmode = true;
        }

        /// <summary>
        /// Shows one of three result buttons: the plain one when no observation is used or the
        /// parameters are invalid, otherwise the good one when every observation is within
        /// tolerance and the bad one when any is not.
        /// </summary>
        private void UpdateResultButtons()
        {
            var hidden = new List<M_buttonbarfunc>();
            bool allInTolerance = false;
            int used = 0;

            foreach (var calibobsrec in _calibration.obs)
            {
                if (calibobsrec.idtype > 0)
                {
                    used++;
                }
            }

            if (used < 1 || !_calibration.gcal.validparams)
            {
                hidden.Add(M_buttonbarfunc.calibrationresultsbad);
                hidden.Add(M_buttonbarfunc.calibrationresultsgood);
                Intface.SendMainModalEnsureEvent(M_buttonbarfunc.calibrationresults, hidden);
                UpdateFokus();
                return;
            }

            allInTolerance = true;

            // Unused observations pass IsResidualInTolerance, since idtype 0 matches none of its
            // checks, so only used observations can make the result bad.
            foreach (var calibobsrec in _calibration.obs)
            {
                allInTolerance = IsResidualInTolerance(calibobsrec, 0);
                if (!allInTolerance)
                    break;
            }

            hidden.Add(M_buttonbarfunc.calibrationresults);
            hidden.Add(allInTolerance ? M_buttonbarfunc.calibrationresultsbad : M_buttonbarfunc.calibrationresultsgood);
            Intface.SendMainModalEnsureEvent(
                allInTolerance ? M_buttonbarfunc.calibrationresultsgood : M_buttonbarfunc.calibrationresultsbad,
                hidden);

            UpdateFokus();
        }

        /// <summary>
        /// A limit whose size is below 1e-10 counts as no limit; otherwise the sizes are compared,
        /// so 0.012 against 0.010 fails and -0.008 against 0.010 passes.
        /// </summary>
        private bool IsWithinLimit(double value, double limit)
        {
            if (Math.Abs(limit) < 1e-10)
                return true;

            return Math.Abs(value) <= Math.Abs(limit);
        }

        /// <summary>
        /// Points the workflow at an observation to replace, or with an index out of range at a new
        /// one; _newObservation is built from the chosen observation or starts blank.
        /// </summary>
        private void SelectObservation(int index)
        {
            if (_calibration == null)
                return;

            _selectedObservationIndex = index;

            if (index >= 0 && index < _calibration.obs.Count)
            {
                _newObservation = new calibobsrec(_calibration.obs[index]);
            }
            else
            {
                _newObservation = new calibobsrec();
            }
        }

        /// <summary>
        /// Solves the calibration with the current scale settings and writes it into the store
        /// session, then refreshes the results, optionally recalculates the survey, sets the
        /// centroid and redraws. It does nothing with no calibration or while the legacy projection
        /// is in use.
        /// </summary>
        private void RecalculateCalibration(bool recalculateSurvey = false)
        {
            _diagnostics.CommonDiagnostics("GNSS site calibration: recalculatecalibration ");

            if (_calibration == null)
                return;

            if (_coordinateSystemManager.UseSolvarixProjection)
            {
                _diagnostics.CommonDiagnostics(
                    "RecalculateCalibration",
                    "Old Solvarix coordinate system not supported anymore.");

                return;
            }

            // A fixed scale always solves as CalibAffineHt2 and a free one as CalibAffine2, which
            // ReadCalibrationSettings maps back to _fixedScale.
            if (_fixedScale)
            {
                _calibration.gcal.ctype = CalibrationType.CalibAffineHt2;
            }
            else
            {
                _calibration.gcal.ctype = CalibrationType.CalibAffine2;
            }

            _calibration.gcal.calcht = true;
            _calibration.gcal.name = Intface.CoordinateSystem.OurPreset.preset;

            // The two solves differ only in the scale: the fixed case passes _calibrateScale, the
            // free case 1 with the fixed flag off.
            if (_fixedScale)
            {
                // When the solver reports failure the method returns before the store is updated,
                // so the session keeps its last stored parameters.
                if (!gpstools.calibrationresolve(ref _calibration, _calibration.gcal.calcht, _fixedScale, _calibrateScale, Intface.CoordinateSystem.OurPreset))
                    return;
            }
            else if (!gpstools.calibrationresolve(ref _calibration, _calibration.gcal.calcht, false, 1d, Intface.CoordinateSystem.OurPreset))
            {
                return;
            }

            Store.ReplaceGPSCalibration(_calibration, _calibrationSession);
            FillResultList();

            if (recalculateSurvey)
            {
                Store.RecalculateSurvey(RecalculationMode.IncludeLengthCalc, 0);
            }

            // The centroid is set after the calibration is written to the store.
            coord centroid = CalculateCentroid();
            _calibration.gcal.centroid.copyfrom(centroid);

            Intface.RedrawMap(RedrawMapMode.FocusOnly);
            UpdateFokus();
        }

        /// <summary>
        /// Averages the reference coordinates of observations that have a measured node and pass
        /// ValidIDadjustplane; for example (100, 200, 10) and (300, 400, 30) give (200, 300, 20).
        /// </summary>
        private coord CalculateCentroid()
        {
            coord centroid = new coord(0d, 0d, 0d);
            int count = 0;

            foreach (var calibobsrec in _calibration.obs)
            {
                if (calibobsrec.measuredcoordindex >= 0 && calibobsrec.ValidIDadjustplane(calibobsrec))
                {
                    centroid.x += calibobsrec.adjustcoord.x;
                    centroid.y += calibobsrec.adjustcoord.y;
                    centroid.z += calibobsrec.adjustcoord.z;
                    count++;
                }
            }

            centroid.x /= count;
            centroid.y /= count;
            centroid.z /= count;

            return centroid;
        }

        /// <summary>
        /// Completes _newObservation with its measured node and the plane and geocentric
        /// coordinates derived from the GNSS reading, then adds it and solves again. A failed
        /// conversion returns without adding, leaving the stored node in the survey.
        /// </summary>
        private void StoreNewObservationToCalibrationRecord(int measuredIndex)
        {
            if (_newObservation == null)
                return;

            _newObservation.measuredcoordindex = measuredIndex;

            // The reading is converted to plane coordinates with no calibration applied, so the
            // solver compares uncalibrated positions with the reference points.
            if (!Intface.CoordinateSystem.ConvertFromLLAToENL(ref _newObservation.planecoord, CalibrationType.None, _newObservation.wgs84ell, true))
                return;

            datum7pt.GetXYZFromLatLonAlt(
                ref _newObservation.wgs84geo.x,
                ref _newObservation.wgs84geo.y,
                ref _newObservation.wgs84geo.z,
                _newObservation.wgs84ell.lat,
                _newObservation.wgs84ell.lon,
                _newObservation.wgs84ell.alt);

            // The reference point in adjustcoord is turned into local geocentric coordinates, the
            // counterpart of the WGS84 geocentric value above.
            if (!Intface.CoordinateSystem.ConvertFromENLToLocalGeocentric(_newObservation.adjustcoord, CalibrationType.None, ref _newObservation.localgeo))
                return;

            if (_selectedObservationIndex < 0)
            {
                _calibration.obs.Add(_newObservation);
            }
            else
            {
                if (_selectedObservationIndex >= _calibration.obs.Count)
                    return;

                // Replacing removes the old observation and appends the new one, so the replaced
                // observation moves to the end of the list.
                _calibration.obs.RemoveAt(_selectedObservationIndex);
                _calibration.obs.Add(_newObservation);
            }

            Intface.SendGeneralSignalPlus(
                this,
                GeneralSignalPlus.ObservationCount,
                Returnnumberofaddedobservations(_calibration));

            RecalculateCalibration(false);
        }

        /// <summary>
        /// Rebuilds the plane and geocentric coordinates of every observation from its stored WGS84
        /// reading under the current coordinate system, then solves with a survey recalculation. A
        /// failed conversion stops the loop and skips the solve.
        /// </summary>
        private void RecalculateObservationCoordinates()
        {
            foreach (var calibobsrec in _calibration.obs)
            {
                if (!Intface.CoordinateSystem.ConvertFromLLAToENL(ref calibobsrec.planecoord, CalibrationType.None, calibobsrec.wgs84ell, true))
                    return;

                datum7pt.GetXYZFromLatLonAlt(
                    ref calibobsrec.wgs84geo.x,
                    ref calibobsrec.wgs84geo.y,
                    ref calibobsrec.wgs84geo.z,
                    calibobsrec.wgs84ell.lat,
                    calibobsrec.wgs84ell.lon,
                    calibobsrec.wgs84ell.alt);

                if (!Intface.CoordinateSystem.ConvertFromENLToLocalGeocentric(calibobsrec.adjustcoord, CalibrationType.None, ref calibobsrec.localgeo))
                    return;
            }

            RecalculateCalibration(true);
        }

        /// <summary>
        /// Checks an observation's residuals against the model's horizontal and vertical limits.
        /// dim 1 lowers idtype 2 and 3 to 1, so only the height residual is checked; dim 2 lowers 3
        /// to 2, so only the plan residuals are; dim 0 keeps the idtype. Type 0 passes every check.
        /// </summary>
        private bool IsResidualInTolerance(calibobsrec gpoi, int dim)
        {
            int type = gpoi.idtype;

            if (dim == 1)
            {
                if (type > 1)
                    type = 1;
            }
            else if (dim == 2 && type > 2)
            {
                type = 2;
            }

            double hlim = Model.Instance.CalibrationModel.GNSS_calibration_Hlimit;
            double vlim = Model.Instance.CalibrationModel.GNSS_calibration_Vlimit;

            if (type == 1)
            {
                if (!IsWithinLimit(gpoi.residual.z, vlim))
                    return false;
            }

            if (type == 2)
            {
                if (!IsWithinLimit(gpoi.residual.x, hlim) || !IsWithinLimit(gpoi.residual.y, hlim))
                    return false;
            }

            if (type == 3)
            {
                if (!IsWithinLimit(gpoi.residual.x, hlim))
                    return false;

                if (!IsWithinLimit(gpoi.residual.y, hlim))
                    return false;

                if (!IsWithinLimit(gpoi.residual.z, vlim))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Only caller 1 acts: it signals the confirmed creation and then broadcasts Cancel, which
        /// runs the cancel path of BroadcastHandler.
        /// </summary>
        private void ManageObjectCreation(int caller)
        {
            if (caller != 1)
                return;

            Intface.SendGeneralSignal(this, GeneralSignal.Create3DFrom6DConfirmed);
            Intface.BroadcastMainButtonEvent(M_buttonbarfunc.Cancel);
        }
    }
}
