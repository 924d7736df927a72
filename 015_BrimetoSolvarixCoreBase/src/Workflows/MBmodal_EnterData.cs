/*
 * Runs a modal dialog in which the user types in one coordinate, either as grid easting, northing
 * and elevation or as latitude, longitude and height, and then hands it on. A button press starts
 * one of the entry chains. Each keypad's callback stores its value and opens the next keypad, so
 * control moves from OnXCoordTakenPopup to OnYCoordTakenPopup to OnHeightTakenPopup. The shared
 * field md records which keypad type the next callback should expect, and three flags record which
 * values have been accepted. A geodetic entry is converted to a grid coordinate at the end, and
 * the finished coordinate goes either to an active move-node or split-line edit or to the point
 * number check.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Vce.Geometry;

namespace Brimeto.Solvarix.Core.Base.Workflows
{
    public partial class MBmodal_EnterData : MBmodal_Parent
    {
        private readonly IDiagnostics.IDiagnostics diagnostics;
        ICoordinateSystemManager _iCoordinateSystemManager;
        ITranslationManager _iTranslation;
        INavigationManager _INavigation;
        IGNSSDriverModel _IGNSSDriver;
        /// <summary>
        /// Holds the grid coordinate being built. On the geodetic path it is rebuilt from
        /// _earthLocal at the end, so in both cases it is the value that is validated and handed
        /// on.
        /// </summary>
        coord _cooTemp;
        /// <summary>
        /// Collects latitude and longitude in radians and the height as entered.
        /// </summary>
        earthcoord _earthLocal;
        /// <summary>
        /// Each flag is set once its step's value is accepted: messageDone for the first value,
        /// secondmessagedone for the second and thirdmessagedone for the height. All three must be
        /// true before a coordinate is handed on, and HandleBack asks for confirmation as soon as
        /// any of them is set.
        /// </summary>
        bool messageDone;
        bool secondmessagedone;
        bool thirdmessagedone;
        /// <summary>
        /// Chooses between the geodetic and grid handling in OnHeightTakenPopup and picks the label
        /// of the height prompt in onElevation.
        /// </summary>
        bool geodeticinput;

        /// <summary>
        /// The keypad type the next callback dispatches on. Grid entry keeps it at Distance
        /// throughout, while the geodetic chain steps from Latitude to Longitude (or their DMS
        /// forms) and then to Distance for the height.
        /// </summary>
        Keypadtype md = Keypadtype.Distance;

        public MBmodal_EnterData(ISolvarix iface, bool allowlocal) : base(iface)
        {
            this.diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            _iCoordinateSystemManager = DependencyManager.Get<ICoordinateSystemManager>();
            _iTranslation = DependencyManager.Get<ITranslationManager>();
            _INavigation = DependencyManager.Get<INavigationManager>();
            _IGNSSDriver = DependencyManager.Get<IGNSSDriverModel>();

            // log that ENTRY button has been pressed:
            this.diagnostics.CommonDiagnostics("EnterData: start", DiagnosticsLevel.Debug);
            SetMyFunction(toolboxtypes.EnterData, toolboxcategory.enter);

            List<M_buttonbarfunc> lbf;

            // allowlocal only decides whether the fourth slot of the opening button bar offers
            // MB_More. The bar is sent at once so the user can pick the entry path.
            if (allowlocal)
            {
                lbf = Intface.prepare_MB_List(M_buttonbarfunc.MB_Northing, M_buttonbarfunc.MB_Latitude, M_buttonbarfunc.MB_Elevation, M_buttonbarfunc.MB_More, M_buttonbarfunc.none, M_buttonbarfunc.MB_Cancel);
            }
            else
            {
                lbf = Intface.prepare_MB_List(M_buttonbarfunc.MB_Northing, M_buttonbarfunc.MB_Latitude, M_buttonbarfunc.MB_Elevation, M_buttonbarfunc.none, M_buttonbarfunc.none, M_buttonbarfunc.MB_Cancel);
            }
            Intface.SendMainModalEvent("", lbf, 0, false, EntryMode);
        }

        public override string Name => _iTranslation.GetTranslationFromId("_modalName4");  // Enter Data

        public override bool Recalculate() => false;

        /// <summary>
        /// With nothing entered yet, Back cancels straight away. Once any value has been accepted,
        /// the user is first asked whether to discard, and OnResult sends a Discard choice through
        /// the same cancel broadcast.
        /// </summary>
        public override bool HandleBack()
        {
            // back pressed by either hardware (Android) or software (iOS)
            if (!messageDone && !secondmessagedone && !thirdmessagedone)
            {
                Intface.BroadcastMainButtonEvent(M_buttonbarfunc.MB_Cancel);
                return true;
            }
            List<string> actions = new List<string>();

            string header = _iTranslation.GetTranslationFromId("_gl_Discard");
            string msg = Name + " " + _iTranslation.GetTranslationFromId("_isActive") + ".";

            actions.Add(header);
            actions.Add(_iTranslation.GetTranslationFromId("_Cancel"));

            _INavigation.ShowChoiceAlert(Name, msg, actions, OnResult);
            return true;
        }
        #region Message handling

        protected override void BroadcastHandler(object sender, MainButtonEventArgs fe)
        {
            var e = fe.func;            // get the required action

            switch (e)
            {
                case M_buttonbarfunc.MB_Latitude:
                    onLatlon();
                    break;

                case M_buttonbarfunc.MB_Northing:
                    onNorthing();
                    break;

                case M_buttonbarfunc.MB_Elevation:
                    onElevation();
                    break;

                case M_buttonbarfunc.MB_FootSteps:
                    OnMoveHere();
                    break;

                case M_buttonbarfunc.MB_LampsOn:
                    OnLampOn();
                    break;

                case M_buttonbarfunc.MB_LamposOff:
                    OnLampOff();
                    break;

                // MB_More swaps in a second bar with lamp, compass and footsteps buttons.
                // MB_Compass below brings back the entry buttons, this time with MB_FootSteps in
                // the fifth slot.
                case M_buttonbarfunc.MB_More:
                    {
                        List<M_buttonbarfunc> lbf = Intface.prepare_MB_List(M_buttonbarfunc.MB_Northing, M_buttonbarfunc.MB_LampsOn, M_buttonbarfunc.MB_LamposOff, M_buttonbarfunc.MB_Compass, M_buttonbarfunc.MB_FootSteps, M_buttonbarfunc.MB_Cancel);

                        Intface.SendMainModalEvent("", lbf, 0, false, EntryMode);
                    }

                    break;

                case M_buttonbarfunc.MB_Compass:
                    {
                        List<M_buttonbarfunc> lbf = Intface.prepare_MB_List(M_buttonbarfunc.MB_Northing, M_buttonbarfunc.MB_Latitude, M_buttonbarfunc.MB_Elevation, M_buttonbarfunc.MB_More, M_buttonbarfunc.MB_FootSteps, M_buttonbarfunc.MB_Cancel);

                        Intface.SendMainModalEvent("", lbf, 0, false, EntryMode);
                    }

                    break;

                case M_buttonbarfunc.MB_Cancel:
                    onCancel();
                    break;
            }
        }

        #endregion

        #region Handle UI state

        protected override void HideInterface()
        {
        }

        protected override void ShowInterface()
        {
        }

        protected override void ClearInterface()
        {
        }

        #endregion

        #region Clean-up
        /// <summary>
        /// Clears all handlers associated with this instance.
        /// </summary>
        protected override void ClearHandlers()
        {
            // no-op
        }

        /// <summary>
        /// Cancels any processing which may be on-going in this instance.
        /// </summary>
        protected override void CancelProcesses()
        {
            // clear any selected points:
            Intface.Store.cancelallselections();
        }

        /// <summary>
        /// Releases any resources in use by this instance.
        /// </summary>
        protected override void CleanupResources()
        {
            // no-op
        }
        #endregion

        #region Private methods

        private void OnMoveHere()
        {
            // do nothing now
        }

        /// <summary>
        /// Clears selections and redraws the map; the sender and event arguments are not read.
        /// </summary>
        private void Store_TheNumber(object sender, EventArgs e)
        {
            CancelButtonAction();
        }

        private void CancelButtonAction()
        {
            // clear any selected points:
            Intface.Store.cancelallselections();
            Intface.RedrawMap(RedrawMapMode.Immediate);
        }

        /// <summary>
        /// Starts the geodetic chain. All step flags are cleared and the earth coordinate is zeroed
        /// so values from an earlier entry are not reused, then the latitude keypad reports to
        /// OnXCoordTakenPopup.
        /// </summary>
        void onLatlon()
        {
            messageDone = false;
            secondmessagedone = false;
            thirdmessagedone = false;
            _earthLocal = new earthcoord(0, 0, 0);
            geodeticinput = true;
            string body = _iTranslation.GetTranslationFromId("_EnterData1");
            md = Keypadtype.Latitude;

            Intface.KeypadLatLon(body, "", md, OnXCoordTakenPopup);
        }

        void onNorthing()
        {
            messageDone = false;
            secondmessagedone = false;
            thirdmessagedone = false;
            // A grid entry starts from a zeroed coordinate and leaves the geodetic branch.
            _cooTemp = new coord(0, 0, 0);
            geodeticinput = false;
            md = Keypadtype.Distance;

            // While the unit test manager is active, no keypad is shown and doubleValue1 is passed
            // straight in as the first value. The later steps likewise take doubleValue2 and
            // doubleValue3.
            if (Brimeto.Solvarix.Core.Model.Model.Instance.UnitTestManager.active)
            {
                OnXCoordTakenPopup(DialogResult.OK, Brimeto.Solvarix.Core.Model.Model.Instance.UnitTestManager.doubleValue1);
                return;
            }

            // The first grid prompt is labelled as the easting and its value is stored in x. The
            // northing that follows goes to y.
            Intface.KeypadDistance(_iTranslation.GetTranslationFromId("_Easting"), "", _iCoordinateSystemManager.crsHorizontalUnit, true, true, true, OnXCoordTakenPopup);
        }

        /// <summary>
        /// Asks again for the height of the coordinate being entered; with no easting and
        /// northing (or latitude and longitude) taken yet the height step cancels.
        /// </summary>
        void onElevation()
        {
            // Only the height flag is cleared, so the first two values stay in place and a fresh
            // height can replace an earlier one.
            thirdmessagedone = false;
            md = Keypadtype.Distance;

            if (Brimeto.Solvarix.Core.Model.Model.Instance.UnitTestManager.active)
            {
                OnHeightTakenPopup(DialogResult.OK, Brimeto.Solvarix.Core.Model.Model.Instance.UnitTestManager.doubleValue3);
                return;
            }

            // The prompt reads height for geodetic entry and elevation for grid entry, and uses
            // the system's vertical unit either way.
            Intface.KeypadDistance(_iTranslation.GetTranslationFromId(geodeticinput ? "_gl_Height" : "_Elevation"), "", _iCoordinateSystemManager.crsVerticallUnit, true, true, true, OnHeightTakenPopup);
        }

        private void OnLampOff()
        {
            // do nothing now
        }

        private void OnLampOn()
        {
            // do nothing now
        }

        private void OnXCoordTakenPopup(DialogResult result, object value)
        {
            // Any result other than OK abandons the whole entry through onCancel.
            if (result != DialogResult.OK)
            {
                messageDone = false;
                onCancel();
                return;
            }

            string footer;
            Keypadtype next = Keypadtype.Distance;
            double entered = (double)value;
            Keypadtype current = md;

            // The branch follows md, not geodeticinput. A keypad type that matches neither branch
            // opens no further prompt and only resets md to Distance.
            if (current == Keypadtype.Distance)
            {
                // The grid path reuses the X/Y/Z of _cooTemp.
                _cooTemp.x = entered;
                messageDone = true;
                footer = _iTranslation.GetTranslationFromId("_Northing");

                if (Brimeto.Solvarix.Core.Model.Model.Instance.UnitTestManager.active)
                {
                    OnYCoordTakenPopup(DialogResult.OK, Brimeto.Solvarix.Core.Model.Model.Instance.UnitTestManager.doubleValue2);
                    return;
                }

                Intface.KeypadDistanceDismissfirst(footer, "", _iCoordinateSystemManager.crsHorizontalUnit, true, true, true, OnYCoordTakenPopup);
            }
            else if (current == Keypadtype.Latitude || current == Keypadtype.LatitudeDMS)
            {
                // Latitude arrives in degrees and is kept in radians; for example, 45 becomes
                // about 0.7854.
                _earthLocal.lat = SolvarixUnits.DegreesToRadians(entered);
                messageDone = true;
                footer = _iTranslation.GetTranslationFromId("_EnterData2");
                // A DMS latitude keypad leads to a DMS longitude keypad, so both angles are
                // entered in the same style.
                next = md == Keypadtype.LatitudeDMS ? Keypadtype.LongitudeDMS : Keypadtype.Longitude;

                if (Brimeto.Solvarix.Core.Model.Model.Instance.UnitTestManager.active)
                {
                    OnYCoordTakenPopup(DialogResult.OK, Brimeto.Solvarix.Core.Model.Model.Instance.UnitTestManager.doubleValue2);
                    return;
                }

                Intface.KeypadLatLon(footer, "", next, OnYCoordTakenPopup);
            }

            // md is updated after the next keypad has been opened, so the following callback
            // dispatches on the longitude or grid type. In unit test mode the early return above
            // skips this assignment.
            md = next;
        }

        private void OnYCoordTakenPopup(DialogResult result, object value)
        {
            if (result != DialogResult.OK)
            {
                secondmessagedone = false;
                onCancel();
                return;
            }

            string footer = "";
            // next is never changed below, so after this step md is Distance on both paths, which
            // is the only type OnHeightTakenPopup stores a height for.
            Keypadtype next = Keypadtype.Distance;
            double entered = (double)value;
            Keypadtype current = md;

            if (current == Keypadtype.Distance)
            {
                _cooTemp.y = entered;
                secondmessagedone = true;
                footer = _iTranslation.GetTranslationFromId("_Elevation");

                if (Brimeto.Solvarix.Core.Model.Model.Instance.UnitTestManager.active)
                {
                    OnHeightTakenPopup(DialogResult.OK, Brimeto.Solvarix.Core.Model.Model.Instance.UnitTestManager.doubleValue3);
                    return;
                }

                Intface.KeypadDistanceDismissfirst(footer, "", _iCoordinateSystemManager.crsVerticallUnit, true, true, true, OnHeightTakenPopup);
            }
            else if (current == Keypadtype.Longitude || current == Keypadtype.LongitudeDMS)
            {
                // Longitude is converted from degrees to radians in the same way as latitude.
                _earthLocal.lon = SolvarixUnits.DegreesToRadians(entered);
                secondmessagedone = true;
                footer = _iTranslation.GetTranslationFromId("_gl_Height");

                if (Brimeto.Solvarix.Core.Model.Model.Instance.UnitTestManager.active)
                {
                    OnHeightTakenPopup(DialogResult.OK, Brimeto.Solvarix.Core.Model.Model.Instance.UnitTestManager.doubleValue3);
                    return;
                }

                // The geodetic height prompt uses the vertical unit of the coordinate system, like
                // the grid elevation prompt.
                Intface.KeypadDistanceDismissfirst(footer, "", _iCoordinateSystemManager.crsVerticallUnit, true, true, true, OnHeightTakenPopup);
            }

            md = next;
        }

        private void OnHeightTakenPopup(DialogResult result, object value)
        {
            if (result == DialogResult.OK)
            {
                double height = (double)value;

                // A height is stored only when md is Distance. For any other type thirdmessagedone
                // is left as it was.
                if (md == Keypadtype.Distance)
                {
                    thirdmessagedone = true;

                    if (geodeticinput)
                    {
                        _earthLocal.alt = height;
                        // On the geodetic path, the grid coordinate comes from _earthLocal as a
                        // whole and is not filled in step by step.
                        _cooTemp = new coord(0, 0, 0);

                        // derive the grid coordinate without any time dependent transformation
                        bool timeDependent = Intface.CoordinateSystem.IsTimeDependentTransformation;
                        Intface.CoordinateSystem.IsTimeDependentTransformation = false;
                        _cooTemp.copyfrom(Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.iSolvarix.CoordinateSystem.DeriveCoordFromWGS84WithNoCalibration(_earthLocal));
                        // The flag on Intface.CoordinateSystem is saved before the derivation and
                        // put back right after it, so it is switched off only for this one call.
                        Intface.CoordinateSystem.IsTimeDependentTransformation = timeDependent;
                    }
                    else
                    {
                        _cooTemp.z = height;
                    }
                }
            }
            else
            {
                thirdmessagedone = false;
            }

            // All three steps must be done and the coordinate must be valid, otherwise the modal
            // closes without handing anything on. For example, a height entered through
            // onElevation before any easting leaves messageDone false and ends here.
            if (!_cooTemp.IsValid() || !messageDone || !secondmessagedone || !thirdmessagedone)
            {
                onCancel();
                return;
            }

            // if we are moving a node or splitting a line, hand over the coordinate
            if (Intface.EditFunctionWorker.MoveNodeActive || Intface.EditFunctionWorker.SplitLineActive)
            {
                // The modal is closed before the signal is sent. If both edits are active, both
                // signals go out with the same coordinate.
                Close(true);

                if (Intface.EditFunctionWorker.MoveNodeActive)
                    Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.MOVEPOINT_DONE, _cooTemp);

                if (Intface.EditFunctionWorker.SplitLineActive)
                    Intface.SendGeneralSignalPlus(this, GeneralSignalPlus.SPLIT_LINE_DONE, _cooTemp);

                return;
            }

            // In base mode the modal closes directly instead of through onCancel, so no base
            // configuration restart is started here. The coordinate still goes to the point number
            // check.
            if (true == _IGNSSDriver.BaseMode)
            {
                Close(true);
                Intface.SendPNRCodeCheck(Brimeto.Solvarix.Core.Model.TypesAndEnums.PointNumberAlertID.EnterData, _cooTemp);
                return;
            }

            // Outside edits and base mode, the coordinate goes to the point number check and
            // onCancel then closes the modal.
            Intface.SendPNRCodeCheck(Brimeto.Solvarix.Core.Model.TypesAndEnums.PointNumberAlertID.EnterData, _cooTemp);
            onCancel();
        }

        /// <summary>
        /// Shared exit for abandoned and finished entries: it closes the modal and, when the GNSS
        /// driver is in base mode, restarts the base configuration modal.
        /// </summary>
        void onCancel()
        {
            Close(true);

            // resume the base configuration when running as a base
            if (_IGNSSDriver.BaseMode)
            {
                Intface.ReStartModalStartBaseConfiguration();
            }
        }

        /// <summary>
        /// Handles action when the user presses the Back button (on Android).
        /// </summary>
        /// <param name="result">
        /// User Selection on MessageBox.
        /// </param>
        private void OnResult(int result)
        {
            if (result != 1)        // not Discard
            {
                return;
            }
            // Discard reuses the MB_Cancel broadcast, so it leaves by the same path as the Cancel
            // button.
            Intface.BroadcastMainButtonEvent(M_buttonbarfunc.MB_Cancel);
        }

        #endregion

    }

}
