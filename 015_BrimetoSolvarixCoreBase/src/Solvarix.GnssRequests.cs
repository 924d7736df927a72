/*
 * Turns the GNSS unit's position rating into one of three outcomes: a warning toast, direct
 * acceptance, or a choice dialog that lets the user accept a position outside the limits.
 * GNSSRequestPointcoords fills in a missing node or rating from _gnssUnit, may divert to the
 * camera page through HandleExtendedType, and may stop at the online-transformation alert. It then
 * sends the remaining ratings to their outcomes. The small helpers wrap _gnssUnit and do nothing,
 * or return false, null or zero, when it is null. The rest of the class raises UI and escode
 * events only when they have subscribers.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.StringExtension;

namespace Brimeto.Solvarix.Core.Base
{
    using Model = Brimeto.Solvarix.Core.Model.Model;
    using Tools = Brimeto.Solvarix.Tools;
    public partial class Solvarix : ISolvarix
    {
        //starts gnss pos request for accept and cont 
        private void GNSSRequestPointcoords(gpsnode givennode = null, PosAcceptability givenPOSACC = 0)
        {
            // Both arguments are copied to locals so they can be replaced below, while the dialog
            // callback at the end still captures the node that was actually used.
            var GPSnode = givennode;
            var gnodeacceptance = givenPOSACC;

            // When _satCount is -1, GNSS is started without the function needing it, and no position
            // request is made.
            if (_satCount == -1)
            {
                StartGPS(false);
                return;
            }

            // When the current escode's GIS definition has the gnss_photo extended type, the
            // camera page opens and no position is requested or rated.
            if (HandleExtendedType("gnss_photo"))
                return;

            // If either argument is missing, both are replaced: a node given with a zero
            // acceptance is dropped for the current node from _gnssUnit.
            if (GPSnode == null || gnodeacceptance == 0)
            {
                // In radial mode the unit is not asked to rate the position, so a radial request
                // is accepted without any RMS or tilt check.
                if (Model.Instance.ApplicationManager.mainButtonMode == MainButtonMode.Existing_point_radial)
                    gnodeacceptance = PosAcceptability.Radial_POS_REQUEST_accepted;
                else
                    gnodeacceptance = ReturnAcceptabilityOfPosition();

                // This is null when _gnssUnit is null. Outside radial mode the acceptance is then
                // zero, and the method ends at the out-of-bounds toast before GPSnode is
                // dereferenced.
                GPSnode = ReturnCurrentGNSSnode();

                // The online-transformation check runs only when the caller passed no node or no
                // acceptance. A caller that supplies both skips it, even if _store.UseRTCMOnlineTrafo
                // is set and _rtcmOnlineTransformation is missing or not initialised.
                if (_store.UseRTCMOnlineTrafo && (_rtcmOnlineTransformation == null || !_rtcmOnlineTransformation.Initialised))
                {
                    var title = _translationManager.GetTranslationFromId("_RTCM_OT");
                    var message = _translationManager.GetTranslationFromId("_RTCM_nodata");
                    var theme = "AS_BAD";
                    var buttons = new List<string>
                    {
                        _translationManager.GetTranslationFromId("Picker_Feature.but_disable"),
                        _translationManager.GetTranslationFromId("_PleaseWait")
                    };
                    //"not receiving transformation": no rtcm data
                    _navigationManager.ShowChoiceAlert(title, message, buttons, x =>
                    {
                        //temp disable transformation
                        if (x == 1)
                        {
                            _store.UseRTCMOnlineTrafo = false;
                        }

                        //re-send the GNSS POSITION -REQUEST
                        GNSS_Respond_AcceptClick();

                    }, theme);
                    // Nothing is accepted here. Either button leads to GNSS_Respond_AcceptClick,
                    // and the first button (reported as 1) also clears _store.UseRTCMOnlineTrafo before that
                    // call.
                    return;
                }
            }

            // Zero is what ReturnAcceptabilityOfPosition gives when _gnssUnit is null, so a missing _gnssUnit ends
            // up in the out-of-bounds toast.
            if (gnodeacceptance == 0 || gnodeacceptance == PosAcceptability.Out_of_bounds)
            {
                SendNotification(_translationManager.GetTranslationFromId("PositionOutOfBounds"), ToastType.Warning);
                return;
            }

            // BAD requests and radial requests end here without a dialog. Every other rating falls
            // through to the limit dialog below.
            switch (gnodeacceptance)
            {
                case PosAcceptability.BAD_pos_request:
                    SendNotification(_translationManager.GetTranslationFromId("BadPointMeasurement"), ToastType.Warning);
                    return;
                case PosAcceptability.Radial_POS_REQUEST_accepted:
                    // The same extended-type check as at the start runs again just before a radial
                    // position is accepted directly.
                    if (HandleExtendedType("gnss_photo"))
                        return;
                    // A radial acceptance uses the overload without a node. The unit accepts its
                    // own position, not GPSnode.
                    GNSS_Respond_AcceptClick();
                    return;
            }

            // The sensor value is read now, at request time. The dialog callback captures this
            // local, so a later "accept" passes the value from when the dialog opened, not from
            // when the user taps.
            var SENval = SensorGetValue();

            // strmessage stays null for any rating that the next switch does not list. In that
            // case the method ends with no dialog and nothing accepted.
            string strmessage = null;
            string strmeasvalue;
            string strlimitvalue;
            switch (gnodeacceptance)
            {
                case PosAcceptability.Occupation_POS_REQUEST:
                    // Compares the node's 2D RMS with the green RMS limit. Both are formatted in
                    // the current distance unit, and the unit's short name is appended once.
                    strmeasvalue = Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(GPSnode.grec.rms2D, Model.Instance.UnitManager.distanceunit);
                    strlimitvalue = Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(_gnssDriverModel.gpsmaxrms_green, Model.Instance.UnitManager.distanceunit);
                    strmessage = $"RMS: {strmeasvalue} > {strlimitvalue} {Tools.SolvarixString.getunitsShort(Model.Instance.UnitManager.distanceunit)}";
                    break;
                case PosAcceptability.height_request:
                    // The tilt magnitude is the vector length of the two tilt components: TiltX
                    // 0.03 and TiltY 0.04 give sqrt(0.0009 + 0.0016) = 0.05. It is formatted as a
                    // distance against gpscoll_tiltTolerance.
                    strmeasvalue = Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(Math.Sqrt(GPSnode.grec.tiltSensor.TiltX * GPSnode.grec.tiltSensor.TiltX + GPSnode.grec.tiltSensor.TiltY * GPSnode.grec.tiltSensor.TiltY), Model.Instance.UnitManager.distanceunit);
                    strlimitvalue = Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(_gnssDriverModel.gpscoll_tiltTolerance, Model.Instance.UnitManager.distanceunit);
                    strmessage = $"Tilt: {strmeasvalue} > {strlimitvalue} {Tools.SolvarixString.getunitsShort(Model.Instance.UnitManager.distanceunit)}";
                    break;
                // When both limits are exceeded, the RMS line and the tilt line are joined with a
                // newline into one dialog message.
                case PosAcceptability.Both_POS_REQUEST:
                    {
                        var strRMS = Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(GPSnode.grec.rms2D, Model.Instance.UnitManager.distanceunit);
                        var strRMSlimit = Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(_gnssDriverModel.gpsmaxrms_green, Model.Instance.UnitManager.distanceunit);
                        var strTILT = Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(Math.Sqrt(GPSnode.grec.tiltSensor.TiltX * GPSnode.grec.tiltSensor.TiltX + GPSnode.grec.tiltSensor.TiltY * GPSnode.grec.tiltSensor.TiltY), Model.Instance.UnitManager.distanceunit);
                        var strTILTlimit = Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(_gnssDriverModel.gpscoll_tiltTolerance, Model.Instance.UnitManager.distanceunit);
                        strmessage = $"RMS: {strRMS} > {strRMSlimit} {Tools.SolvarixString.getunitsShort(Model.Instance.UnitManager.distanceunit)}\nTilt: {strTILT} > {strTILTlimit} {Tools.SolvarixString.getunitsShort(Model.Instance.UnitManager.distanceunit)}";
                        break;
                    }
            }

            if (!string.IsNullOrEmpty(strmessage))
            {
                var strmessageTitle = _translationManager.GetTranslationFromId("_messx24");

                var strlist = new List<string>
                {
                    _translationManager.GetTranslationFromId("_messx22"),
                    _translationManager.GetTranslationFromId("_messx23")
                };
                var theme = "AS_BAD";
                // ShowOutcome is a local function, so it sees GPSnode and SENval as they were when
                // the dialog was shown.
                _navigationManager.ShowChoiceAlert(strmessageTitle, strmessage, strlist, ShowOutcome, theme);

                // Choice 1 (_messx22) takes the position in spite of the limits, with the sensor
                // settings as a logged GNSS point uses them; choice 2 leaves it.
                void ShowOutcome(int choice)
                {
                    // Any choice other than 1 does nothing, so closing or declining the dialog
                    // leaves the position unaccepted.
                    if (choice == 1)
                        GNSS_Respond_AcceptClick(GPSnode, _gnssDriverModel.Sensor_Use, _gnssDriverModel.Sensor_Add, _gnssDriverModel.Sensor_UseRef, _gnssDriverModel.Sensor_RefLevel, SENval);
                }
            }
        }

        /// <summary>
        /// Called from StartGPS when the unit is already running. The toast is shown before
        /// TurnOnGNSS is called anyway.
        /// </summary>
        private void IssueNoGPSnode()
        {
            SendNotification(_translationManager.GetTranslationFromId("_messx4"), ToastType.Warning);
        }

        #region functions

        /// <summary>
        /// Returns true only if escode coding is active, the current code has a GIS name with a
        /// definition, and that definition's ExtendedType equals the argument and is gnss_photo or
        /// sticky_note. In that case the camera or sketch page is opened. Every other path returns
        /// false and shows nothing.
        /// </summary>
        public bool HandleExtendedType(string extendedType)
        {
            if (!EscodeWorker.CodingActive)
                return false;

            if (string.IsNullOrEmpty(extendedType))
                return false;

            var escode = EscodeWorker.ESCODE_GetCurrentCode();
            if (escode == null || string.IsNullOrEmpty(escode.GISname))
                return false;

            var thisGisDef = GisMain.GetGisDefinition(escode.GISname);
            if (thisGisDef == null)
                return false;

            if (!string.Equals(thisGisDef.ExtendedType, extendedType))
                return false;

            // string.Equals on two strings compares ordinally and is case-sensitive, so
            // "GNSS_photo" in a GIS definition would not match.
            if (string.Equals(thisGisDef.ExtendedType, "gnss_photo"))
            {
                _navigationManager.ShowCameraPage(true);
                return true;
            }
            else if (string.Equals(thisGisDef.ExtendedType, "sticky_note"))
            {
                _navigationManager.ShowSketchPage();
                return true;
            }

            return false;
        }

        /// <summary>
        /// FindEntry fills bResult only when the config entry exists. A missing entry returns
        /// false, the same as an entry set to false.
        /// </summary>
        public bool IsInVeKosNrwAdminMode()
        {
            bool bResult = false;
            if (Tools.config.FindEntry("Project_InVeKoS_NRW_AdminMode",
                ref bResult))
                return bResult;

            return false;
        }

        /// <summary>
        /// Same lookup as the admin-mode check, under a different config key.
        /// </summary>
        public bool IsInVeKosNrw()
        {
            bool bResult = false;
            if (Tools.config.FindEntry("Project_InVeKoS_NRW",
                ref bResult))
                return bResult;

            return false;
        }

        /// <summary>
        /// A project counts as a maps project exactly when its global CRS id is neither null nor
        /// empty.
        /// </summary>
        public bool IsMapsProject()
        {
            return !string.IsNullOrEmpty(_store.ProjectInfoModel.GlobalCrsId);
        }

        public PosAcceptability ReturnAcceptabilityOfPosition()
        {
            // Without _gnssUnit this returns the default (zero) acceptability, which callers treat as out
            // of bounds.
            return _gnssUnit?.ReportPosAcceptability() ?? default(PosAcceptability);
        }

        public gpsnode ReturnCurrentGNSSnode()
        {
            // The node is built anew from _gnssUnit.oldnode. Null means there is no _gnssUnit, and callers must
            // check for it.
            if (_gnssUnit != null)
                return new gpsnode(_gnssUnit.oldnode);
            return null;
        }

        public bool IsGNSSContinuousTimerRunning()
        {
            if (_gnssUnit == null) return false;
            // With continuous mode off, this reports false without asking _gnssUnit.
            if (_gnssUnit.Continuous != ContinuousMode.OFF)
                return _gnssUnit.IsGNSSContinuousTimerRunning();
            return false;
        }

        public void StopGNSSContinuousTimer()
        {
            if (_gnssUnit == null) return;
            // Pausing is a no-op when _gnssUnit is missing or continuous mode is off.
            if (_gnssUnit.Continuous == ContinuousMode.OFF) return;
            // true pauses the continuous timer. StartGNSSContinuousTimer passes false to resume
            // it.
            _gnssUnit.ContinuousTimerPause(true);
        }

        public void StartGNSSContinuousTimer()
        {
            if (_gnssUnit == null) return;
            // Resuming is a no-op when _gnssUnit is missing or continuous mode is off.
            if (_gnssUnit.Continuous == ContinuousMode.OFF) return;
            _gnssUnit.ContinuousTimerPause(false);
        }

        /// <summary>
        /// Used after the RTCM alert and for radial requests. It asks the unit to accept its own
        /// current position, without a node or sensor settings.
        /// </summary>
        public void GNSS_Respond_AcceptClick()
        {
            if (_gnssUnit == null) { return; }
            _gnssUnit.AcceptPosition(false);
        }

        /// <summary>
        /// Used by the out-of-limits dialog. The given node and the sensor settings read at request
        /// time are passed through, and nothing happens when _gnssUnit is null.
        /// </summary>
        public void GNSS_Respond_AcceptClick(gpsnode gnode, bool useSEN, bool addOFF, bool useREF, double REFlevel, double SENval)
        {
            if (_gnssUnit != null)
                _gnssUnit.AcceptPosition(gnode, useSEN, addOFF, useREF, REFlevel, SENval);
        }

        /// <summary>
        /// Called with false from GNSSRequestPointcoords when _satCount is -1. TurnOnGNSS is called
        /// whether or not the unit is already running. The running case only adds the _messx4 toast
        /// first.
        /// </summary>
        private void StartGPS(bool fuNeedsGPS)
        {
            //start GPS
            if (_gnssUnit != null && _gnssUnit.Running)
                IssueNoGPSnode();
            TurnOnGNSS(fuNeedsGPS);
        }

        public bool Getpendingcodedata(ref pointdatarec pdr)
        {
            return false;
        }

        //model send event

        public void SendLoadingTextUpdate(string text)
        {
            // The text argument is a translation id. It is translated before the event is raised,
            // and without subscribers nothing is translated or sent.
            if (UpdateLoadingTextEvent != null)
            {
                var dataEventArgs = new DataEventArgs(this, _translationManager.GetTranslationFromId(text));
                UpdateLoadingTextEvent(this, dataEventArgs);
            }
        }

        /// <summary>
        /// Both overloads raise the same event, one with a number and comment and the other with a
        /// single code string. Neither raises anything without subscribers.
        /// </summary>
        public void SendPointNumberUpdate(string number, string comment)
        {
            PointNumberUpdateEvent?.Invoke(this, new PointEventArgs(number, comment));
        }

        public void SendPointNumberUpdate(string code)
        {
            PointNumberUpdateEvent?.Invoke(this, new PointEventArgs(code));
        }

        /// <summary>
        /// Only a real change is written: the point-level flag is set and Store.LastNodeRendered is
        /// reset to -1. Passing the current value leaves both untouched.
        /// </summary>
        public void UpdatePNlevelDisplay_Temporary(bool showlevels)
        {
            bool showLevel = showlevels;
            bool hadShowLevel = Model.Instance.ApplicationManager.showPtLevel;
            //temporarily for map
            if (showLevel != hadShowLevel)
            {
                Model.Instance.ApplicationManager.showPtLevel = showlevels;
                Store.LastNodeRendered = -1;
            }
        }

        //-------------------------------------escode events

        #region EscodeWorker
        //add code to pending -send main screen dialog

        public void Send_ESAddCode_Event(string codename)
        {
            // A null or empty code name raises nothing. The add-page and replace-code senders
            // below apply the same guard to their names.
            if (codename != null && codename != "")
            {
                GeneralSignalPlusEventArgs Esargs = new GeneralSignalPlusEventArgs(GeneralSignalPlus.ES_AddCode, codename);
                if (_generalSignalPlusEvent != null)
                    _generalSignalPlusEvent(this, Esargs);
            }
        }

        public void Send_ESAddPage_Event(string pagename)
        {
            if (pagename != null && pagename != "")
            {
                GeneralSignalPlusEventArgs Esargs = new GeneralSignalPlusEventArgs(GeneralSignalPlus.ES_AddPage, pagename);
                if (_generalSignalPlusEvent != null)
                    _generalSignalPlusEvent(this, Esargs);
            }
        }

        public void Send_ESReplaceCode_Event(string codename)
        {
            if (codename != null && codename != "")
            {
                GeneralSignalPlusEventArgs Esargs = new GeneralSignalPlusEventArgs(GeneralSignalPlus.ES_ReplaceCode, codename);
                if (_generalSignalPlusEvent != null)
                    _generalSignalPlusEvent(this, Esargs);
            }
        }

        /// <summary>
        /// Disable, remove and remove-all carry no name and pass null as the payload, so handlers
        /// must not expect a string for these signals.
        /// </summary>
        public void Send_ESDisableCode_Event()
        {
            GeneralSignalPlusEventArgs Esargs = new GeneralSignalPlusEventArgs(GeneralSignalPlus.ES_DisableCode, null);
            if (_generalSignalPlusEvent != null)
                _generalSignalPlusEvent(this, Esargs);
        }

        public void Send_ESRemoveCode_Event()
        {
            GeneralSignalPlusEventArgs Esargs = new GeneralSignalPlusEventArgs(GeneralSignalPlus.ES_RemoveCode, null);
            if (_generalSignalPlusEvent != null)
                _generalSignalPlusEvent(this, Esargs);
        }

        public void Send_ESRemoveAllCode_Event()
        {
            GeneralSignalPlusEventArgs Esargs = new GeneralSignalPlusEventArgs(GeneralSignalPlus.ES_RemoveAllCodes, null);
            if (_generalSignalPlusEvent != null)
                _generalSignalPlusEvent(this, Esargs);
        }

        public void Send_ESCodeEnding_Event()
        {
            if ((ESCodeEnding_Event != null))
            {
                EventArgs Esargs = new EventArgs();
                ESCodeEnding_Event(this, Esargs);
            }
        }

        /// <summary>
        /// The UID is ignored, so this behaves exactly like the parameterless overload.
        /// </summary>
        public void Send_ESCodeEnding_Event(string UID)
        {
            Send_ESCodeEnding_Event();
        }



        public void Send_ESChange_Event()
        {
            if (ESChange_Event != null)
            {
                // Raises a plain change with purpose code 0. The senders below reuse
                // ESChange_Event and are told apart by the EsMultiPurpose code or by the undo/redo
                // overload.
                var multiPurposeEventArgs = new MultiPurposeEventArgs(false, 0);
                ESChange_Event(this, multiPurposeEventArgs);
            }
        }

        public void Send_ESUndoRedoChange_Event(bool undo, bool redo)
        {
            if (ESChange_Event != null)
            {
                // The two flags go to the three-argument constructor, with purpose 0, so handlers
                // get undo and redo availability separately.
                var multiPurposeEventArgs = new MultiPurposeEventArgs(undo, redo, 0);
                ESChange_Event(this, multiPurposeEventArgs);
            }
        }

        public void Send_ESUndoPresent_Event(bool showundo)
        {
            if (ESChange_Event != null)
            {
                // Carries the flag with ShowUndoRedo. The X variant below sends the same flag with
                // ShowCmd.
                var multiPurposeEventArgs = new MultiPurposeEventArgs(showundo, (int)EsMultiPurpose.ShowUndoRedo);
                ESChange_Event(this, multiPurposeEventArgs);
            }
        }

        public void Send_ESUndoPresent_EventX(bool showundo)
        {
            if (ESChange_Event != null)
            {
                var multiPurposeEventArgs = new MultiPurposeEventArgs(showundo, (int)EsMultiPurpose.ShowCmd);
                ESChange_Event(this, multiPurposeEventArgs);
            }
        }

        public void Send_ESClear_Event()
        {
            if (ESChange_Event != null)
            {
                // Clearing undos and updating icons send false as the flag, so only the purpose
                // code matters to handlers.
                var multiPurposeEventArgs = new MultiPurposeEventArgs(false, (int)EsMultiPurpose.ClearAllUndos);
                ESChange_Event(this, multiPurposeEventArgs);
            }
        }

        public void Send_ESUpdateIcons_Event()
        {
            if (ESChange_Event != null)
            {
                var multiPurposeEventArgs = new MultiPurposeEventArgs(false, (int)EsMultiPurpose.UpdateIcons);
                ESChange_Event(this, multiPurposeEventArgs);
            }
        }

        public void Send_ESCreateCircle1_Event(graphicscircle gfx)
        { 
        }

        public void Send_ESCreateRect2_Event(graphicsrect2 gfx)
        {
            
        }

        #endregion

        #endregion
    }
}
