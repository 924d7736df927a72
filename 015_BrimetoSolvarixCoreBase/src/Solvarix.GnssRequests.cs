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
            var GPSnode = givennode;
            var gnodeacceptance = givenPOSACC;

            // When z is -1, GNSS is started without the function needing it, and no position
            // request is made.
            if (z == -1)
            {
                StartGPS(false);
                return;
            }

            // A coded feature with the gnss_photo type opens the camera instead of requesting a
            // position.
            if (HandleExtendedType("gnss_photo"))
                return;

            // With no node or no acceptance given, both are taken from the current state. Both are
            // replaced together, so a node passed in alone is discarded.
            if (GPSnode == null || gnodeacceptance == 0)
            {
                if (Model.Instance.ApplicationManager.mainButtonMode == MainButtonMode.Existing_point_radial)
                    gnodeacceptance = PosAcceptability.Radial_POS_REQUEST_accepted;
                else
                    gnodeacceptance = ReturnAcceptabilityOfPosition();

                GPSnode = ReturnCurrentGNSSnode();

                // The online-transformation check runs only when the caller passed no node or no
                // acceptance. A caller that supplies both skips it, even if l.UseRTCMOnlineTrafo
                // is set and t is missing or not initialised.
                if (l.UseRTCMOnlineTrafo && (t == null || !t.Initialised))
                {
                    var title = alr.GetTranslationFromId("_RTCM_OT");
                    var text = alr.GetTranslationFromId("_RTCM_nodata");
                    var theme = "AS_BAD";
                    var buttons = new List<string>
                    {
                        alr.GetTranslationFromId("Picker_Feature.but_disable"),
                        alr.GetTranslationFromId("_PleaseWait")
                    };
                    //"not receiving transformation": no rtcm data
                    alp.ShowChoiceAlert(title, text, buttons, x =>
                    {
                        //temp disable transformation
                        if (x == 1)
                        {
                            l.UseRTCMOnlineTrafo = false;
                        }

                        //re-send the GNSS POSITION -REQUEST
                        GNSS_Respond_AcceptClick();

                    }, theme);
                    // Nothing is accepted here. Either button leads to GNSS_Respond_AcceptClick,
                    // and the first button (reported as 1) also clears l.UseRTCMOnlineTrafo before that
                    // call.
                    return;
                }
            }

            // Zero is what ReturnAcceptabilityOfPosition gives when u is null, so a missing u ends
            // up in the out-of-bounds toast.
            if (gnodeacceptance == 0 || gnodeacceptance == PosAcceptability.Out_of_bounds)
            {
                SendNotification(alr.GetTranslationFromId("PositionOutOfBounds"), ToastType.Warning);
                return;
            }

            // Bad and radial results leave here. Every other value falls through to the limit
            // message below.
            switch (gnodeacceptance)
            {
                case PosAcceptability.BAD_pos_request:
                    SendNotification(alr.GetTranslationFromId("BadPointMeasurement"), ToastType.Warning);
                    return;
                case PosAcceptability.Radial_POS_REQUEST_accepted:
                    if (HandleExtendedType("gnss_photo"))
                        return;
                    GNSS_Respond_AcceptClick();
                    return;
            }

            var SENval = SensorGetValue();

            string strmessage = null;
            string strmeasvalue;
            string strlimitvalue;
            // Only these three cases build a message. Any other acceptance leaves strmessage null,
            // so no dialog is shown and no position is accepted.
            switch (gnodeacceptance)
            {
                case PosAcceptability.Occupation_POS_REQUEST:
                    strmeasvalue = Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(GPSnode.grec.rms2D, Model.Instance.UnitManager.distanceunit);
                    strlimitvalue = Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(alu.gpsmaxrms_green, Model.Instance.UnitManager.distanceunit);
                    // The message always states the measured value as exceeding the limit. It is
                    // formatted in the current distance unit.
                    strmessage = $"RMS: {strmeasvalue} > {strlimitvalue} {Tools.SolvarixString.getunitsShort(Model.Instance.UnitManager.distanceunit)}";
                    break;
                case PosAcceptability.height_request:
                    // The tilt magnitude is the vector length sqrt(TiltX² + TiltY²). For example,
                    // 0.03 and 0.04 give 0.05. It is formatted with the distance unit, the same as
                    // its tolerance.
                    strmeasvalue = Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(Math.Sqrt(GPSnode.grec.tiltSensor.TiltX * GPSnode.grec.tiltSensor.TiltX + GPSnode.grec.tiltSensor.TiltY * GPSnode.grec.tiltSensor.TiltY), Model.Instance.UnitManager.distanceunit);
                    strlimitvalue = Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(alu.gpscoll_tiltTolerance, Model.Instance.UnitManager.distanceunit);
                    strmessage = $"Tilt: {strmeasvalue} > {strlimitvalue} {Tools.SolvarixString.getunitsShort(Model.Instance.UnitManager.distanceunit)}";
                    break;
                case PosAcceptability.Both_POS_REQUEST:
                    {
                        var strRMS = Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(GPSnode.grec.rms2D, Model.Instance.UnitManager.distanceunit);
                        var strRMSlimit = Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(alu.gpsmaxrms_green, Model.Instance.UnitManager.distanceunit);
                        var strTILT = Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(Math.Sqrt(GPSnode.grec.tiltSensor.TiltX * GPSnode.grec.tiltSensor.TiltX + GPSnode.grec.tiltSensor.TiltY * GPSnode.grec.tiltSensor.TiltY), Model.Instance.UnitManager.distanceunit);
                        var strTILTlimit = Brimeto.Solvarix.Tools.SolvarixString.DisplayDistance(alu.gpscoll_tiltTolerance, Model.Instance.UnitManager.distanceunit);
                        strmessage = $"RMS: {strRMS} > {strRMSlimit} {Tools.SolvarixString.getunitsShort(Model.Instance.UnitManager.distanceunit)}\nTilt: {strTILT} > {strTILTlimit} {Tools.SolvarixString.getunitsShort(Model.Instance.UnitManager.distanceunit)}";
                        break;
                    }
            }

            if (!string.IsNullOrEmpty(strmessage))
            {
                var strmessageTitle = alr.GetTranslationFromId("_messx24");

                var strlist = new List<string>
                {
                    alr.GetTranslationFromId("_messx22"),
                    alr.GetTranslationFromId("_messx23")
                };
                var theme = "AS_BAD";
                // The two choices are handled by ShowOutcome, which receives the index of the
                // chosen button.
                alp.ShowChoiceAlert(strmessageTitle, strmessage, strlist, ShowOutcome, theme);

                // Choice 1 (_messx22) takes the position in spite of the limits, with the sensor
                // settings as a logged GNSS point uses them; choice 2 leaves it.
                void ShowOutcome(int choice)
                {
                    if (choice == 1)
                        GNSS_Respond_AcceptClick(GPSnode, alu.Sensor_Use, alu.Sensor_Add, alu.Sensor_UseRef, alu.Sensor_RefLevel, SENval);
                }
            }
        }

        private void IssueNoGPSnode()
        {
            SendNotification(alr.GetTranslationFromId("_messx4"), ToastType.Warning);
        }

        #region functions

        /// <summary>
        /// Returns true only when a page was opened; callers must stop their own processing then.
        /// Coding must be active, and the current code needs a GIS name whose definition has
        /// exactly this extended type. A matching type other than gnss_photo or sticky_note still
        /// returns false.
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

            if (string.Equals(thisGisDef.ExtendedType, "gnss_photo"))
            {
                alp.ShowCameraPage(true);
                return true;
            }
            else if (string.Equals(thisGisDef.ExtendedType, "sticky_note"))
            {
                alp.ShowSketchPage();
                return true;
            }

            return false;
        }

        public bool IsInVeKosNrwAdminMode()
        {
            bool bResult = false;
            // The value counts only if the config entry exists. An absent entry means false.
            if (Tools.config.FindEntry("Project_InVeKoS_NRW_AdminMode",
                ref bResult))
                return bResult;

            return false;
        }

        public bool IsInVeKosNrw()
        {
            bool bResult = false;
            // The value counts only if the config entry exists. An absent entry means false.
            if (Tools.config.FindEntry("Project_InVeKoS_NRW",
                ref bResult))
                return bResult;

            return false;
        }

        public bool IsMapsProject()
        {
            // Any non-empty global CRS id marks the project as a maps project.
            return !string.IsNullOrEmpty(l.ProjectInfoModel.GlobalCrsId);
        }

        public PosAcceptability ReturnAcceptabilityOfPosition()
        {
            // Without u this returns the default (zero) acceptability, which callers treat as out
            // of bounds.
            return u?.ReportPosAcceptability() ?? default(PosAcceptability);
        }

        public gpsnode ReturnCurrentGNSSnode()
        {
            // The node is built anew from u.oldnode. Null means there is no u, and callers must
            // check for it.
            if (u != null)
                return new gpsnode(u.oldnode);
            return null;
        }

        public bool IsGNSSContinuousTimerRunning()
        {
            if (u == null) return false;
            // With continuous mode off, this reports false without asking u.
            if (u.Continuous != ContinuousMode.OFF)
                return u.IsGNSSContinuousTimerRunning();
            return false;
        }

        public void StopGNSSContinuousTimer()
        {
            if (u == null) return;
            // Pausing is a no-op when u is missing or continuous mode is off.
            if (u.Continuous == ContinuousMode.OFF) return;
            u.ContinuousTimerPause(true);
        }

        public void StartGNSSContinuousTimer()
        {
            if (u == null) return;
            // Resuming is a no-op when u is missing or continuous mode is off.
            if (u.Continuous == ContinuousMode.OFF) return;
            u.ContinuousTimerPause(false);
        }

        public void GNSS_Respond_AcceptClick()
        {
            if (u == null) { return; }
            u.AcceptPosition(false);
        }

        public void GNSS_Respond_AcceptClick(gpsnode gnode, bool useSEN, bool addOFF, bool useREF, double REFlevel, double SENval)
        {
            if (u != null)
                u.AcceptPosition(gnode, useSEN, addOFF, useREF, REFlevel, SENval);
        }

        private void StartGPS(bool fuNeedsGPS)
        {
            //start GPS
            if (u != null && u.Running)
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
            if (cl != null)
            {
                // The text is a translation id, not display text.
                var dataEventArgs = new DataEventArgs(this, alr.GetTranslationFromId(text));
                cl(this, dataEventArgs);
            }
        }

        public void SendPointNumberUpdate(string number, string comment)
        {
            bt?.Invoke(this, new PointEventArgs(number, comment));
        }

        public void SendPointNumberUpdate(string code)
        {
            bt?.Invoke(this, new PointEventArgs(code));
        }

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
            // Null or empty names raise no event.
            if (codename != null && codename != "")
            {
                GeneralSignalPlusEventArgs Esargs = new GeneralSignalPlusEventArgs(GeneralSignalPlus.ES_AddCode, codename);
                if (ap != null)
                    ap(this, Esargs);
            }
        }

        public void Send_ESAddPage_Event(string pagename)
        {
            // Null or empty names raise no event.
            if (pagename != null && pagename != "")
            {
                GeneralSignalPlusEventArgs Esargs = new GeneralSignalPlusEventArgs(GeneralSignalPlus.ES_AddPage, pagename);
                if (ap != null)
                    ap(this, Esargs);
            }
        }

        public void Send_ESReplaceCode_Event(string codename)
        {
            // Null or empty names raise no event.
            if (codename != null && codename != "")
            {
                GeneralSignalPlusEventArgs Esargs = new GeneralSignalPlusEventArgs(GeneralSignalPlus.ES_ReplaceCode, codename);
                if (ap != null)
                    ap(this, Esargs);
            }
        }

        public void Send_ESDisableCode_Event()
        {
            GeneralSignalPlusEventArgs Esargs = new GeneralSignalPlusEventArgs(GeneralSignalPlus.ES_DisableCode, null);
            if (ap != null)
                ap(this, Esargs);
        }

        public void Send_ESRemoveCode_Event()
        {
            GeneralSignalPlusEventArgs Esargs = new GeneralSignalPlusEventArgs(GeneralSignalPlus.ES_RemoveCode, null);
            if (ap != null)
                ap(this, Esargs);
        }

        public void Send_ESRemoveAllCode_Event()
        {
            GeneralSignalPlusEventArgs Esargs = new GeneralSignalPlusEventArgs(GeneralSignalPlus.ES_RemoveAllCodes, null);
            if (ap != null)
                ap(this, Esargs);
        }

        public void Send_ESCodeEnding_Event()
        {
            if ((bk != null))
            {
                EventArgs Esargs = new EventArgs();
                bk(this, Esargs);
            }
        }

        public void Send_ESCodeEnding_Event(string UID)
        {
            // The UID is not passed on; this raises the same event as the parameterless overload.
            Send_ESCodeEnding_Event();
        }



        public void Send_ESChange_Event()
        {
            if (bl != null)
            {
                var multiPurposeEventArgs = new MultiPurposeEventArgs(false, 0);
                bl(this, multiPurposeEventArgs);
            }
        }

        public void Send_ESUndoRedoChange_Event(bool undo, bool redo)
        {
            if (bl != null)
            {
                // Both flags are passed as given, so the receiver can enable undo and redo
                // independently.
                var multiPurposeEventArgs = new MultiPurposeEventArgs(undo, redo, 0);
                bl(this, multiPurposeEventArgs);
            }
        }

        public void Send_ESUndoPresent_Event(bool showundo)
        {
            if (bl != null)
            {
                // The flag means showundo here. EsMultiPurpose selects how the receiver reads it.
                var multiPurposeEventArgs = new MultiPurposeEventArgs(showundo, (int)EsMultiPurpose.ShowUndoRedo);
                bl(this, multiPurposeEventArgs);
            }
        }

        public void Send_ESUndoPresent_EventX(bool showundo)
        {
            if (bl != null)
            {
                // Same flag as the undo variant, but tagged ShowCmd.
                var multiPurposeEventArgs = new MultiPurposeEventArgs(showundo, (int)EsMultiPurpose.ShowCmd);
                bl(this, multiPurposeEventArgs);
            }
        }

        public void Send_ESClear_Event()
        {
            if (bl != null)
            {
                var multiPurposeEventArgs = new MultiPurposeEventArgs(false, (int)EsMultiPurpose.ClearAllUndos);
                bl(this, multiPurposeEventArgs);
            }
        }

        public void Send_ESUpdateIcons_Event()
        {
            if (bl != null)
            {
                var multiPurposeEventArgs = new MultiPurposeEventArgs(false, (int)EsMultiPurpose.UpdateIcons);
                bl(this, multiPurposeEventArgs);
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
