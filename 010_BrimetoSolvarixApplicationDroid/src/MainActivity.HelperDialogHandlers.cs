/*
 * Manages the main button bar and turns dialog answers into app actions for MainActivity, working
 * through the shared _activity and _intaface references. MainButtonEnableAll saves each button's
 * enabled flag in enabledStore when disabling and restores those flags when re-enabling, so a
 * disable call has to come before the matching enable for the restore to mean anything.
 * UpdateButtonEvents removes a button's handlers and then attaches click and long-click handlers
 * according to its current function. ChangeCalibrationButton shows the calibration point count.
 * The three dialog handlers switch on ChoiceAlertID and the pressed button and pass the result on
 * to activity, EscodeWorker or calibration operations.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Xamarin.Essentials;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Application.Droid.Activities;
using Brimeto.Solvarix.Application.Droid.Fragments;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;

namespace Brimeto.Solvarix.Application.Droid
{
    public partial class MainActivity : SolvarixActivity, IObserver<GNSSPositionData>, IObserver<GNSSSatelliteData>,
        MapViewFragment.MainActivityCallback, DisplayFragment.MainActivityCallback,
        TolerancesFragment.MainActivityCallback, ApplicationFragment.MainActivityCallback, GNSSFragment.MainActivityCallback
    {
        public partial class MainActivityHelper
        {
            #region Methods

            /// <summary>
            /// Method to enabled/disable all the main buttons
            /// </summary>
            public void MainButtonEnableAll(bool enable)
            {
                // Enabling restores the snapshot taken by the last disable call; disabling takes a
                // new snapshot and then greys out every button.
                if (enable)
                {
                    // Checks whether every valid slot among the fixed 12 is already enabled. If it
                    // is, nothing is restored, so a second enable call cannot apply an old
                    // snapshot. For example, if buttons 0 to 11 are all enabled and enabledStore
                    // holds false for slot 3, slot 3 stays enabled.
                    bool allEnabled = true;
                    for (int i = 0; i < 12; i++)
                    {
                        if (VerifyMainButton(i))
                        {
                            allEnabled = allEnabled && _activity.MainButtons[i].Enabled;
                            if (!allEnabled)
                            {
                                // One disabled valid button is enough to know a restore is needed,
                                // so the scan stops there.
                                break;
                            }
                        }
                    }

                    if (allEnabled)
                    {
                        return;
                    }

                    // Puts back the flags saved by the disable path. Slots past MainButtons.Count,
                    // and null buttons, are skipped because VerifyMainButton rejects them.
                    for (int i = 0; i < 12; i++)
                    {
                        if (VerifyMainButton(i))
                        {
                            _activity.MainButtons[i].Enabled = enabledStore[i];
                        }
                    }
                }
                else
                {
                    // Records the enabled state of each slot before anything changes; invalid
                    // slots are stored as false so the array holds no leftover value.
                    for (int i = 0; i < 12; i++)
                    {
                        if (VerifyMainButton(i))
                        {
                            enabledStore[i] = _activity.MainButtons[i].Enabled;
                        }
                        else
                        {
                            enabledStore[i] = false;
                        }
                    }

                    // Disables only after the whole snapshot is taken, so the saved values are the
                    // states the user actually saw.
                    for (int i = 0; i < 12; i++)
                    {
                        if (VerifyMainButton(i))
                        {
                            _activity.MainButtons[i].Enabled = false;
                        }
                    }
                }
            }

            /// <summary>
            /// Method to verify if the specified index is a valid button main on the _activity
            /// </summary>
            public bool VerifyMainButton(int index)
            {
                // A slot is valid when the index is below the list count and the entry there is
                // not null. For example, with 10 buttons, index 10 or 11 returns false.
                int maxButtons = _activity.MainButtons.Count;

                if (maxButtons > index)
                {
                    if (_activity.MainButtons[index] != null)
                    {
                        return true;
                    }
                }

                return false;
            }

            /// <summary>
            /// Method to update the buttons events when the function changes
            /// </summary>
            public void UpdateButtonEvents(SolvarixButton BTN)
            {
                // Removes the existing subscriptions first. In C#, each += adds another
                // subscription, so running this on every function change without removal would
                // make one tap fire MainButton_Click more than once.
                if (BTN.HasOnClickListeners || BTN.LongClickable)
                {
                    BTN.Clickable = false;
                    BTN.Click -= _activity.MainButton_Click;
                    BTN.LongClickable = false;
                    BTN.LongClick -= _activity.MainButton_LongClick;
                    BTN.LongClickBadge = false;
                }

                // The button's current function decides which gestures it answers to.
                ButtonEvent button_event = GetButtonEventsFromMButtonbarFunc(BTN.ButtonFunction);

                // The long-click badge is shown in every case that attaches a long-click handler.
                // The default case attaches nothing and leaves the button as the reset above left
                // it.
                switch (button_event)
                {
                    case ButtonEvent.ClickEvent:
                        BTN.Clickable = true;
                        BTN.Click += _activity.MainButton_Click;
                        break;
                    case ButtonEvent.LongClickEvent:
                        BTN.LongClickable = true;
                        BTN.LongClick += _activity.MainButton_LongClick;
                        BTN.LongClickBadge = true;
                        break;
                    case ButtonEvent.BothClickEvent:
                        BTN.Clickable = true;
                        BTN.LongClickable = true;
                        BTN.Click += _activity.MainButton_Click;
                        BTN.LongClick += _activity.MainButton_LongClick;
                        BTN.LongClickBadge = true;
                        break;
                    default:
                        break;
                }
            }

            /// <summary>
            /// Method to change the text on the Calibration button to reflect the number of calibration points.
            /// </summary>
            /// <param name="count">The number of calibration points.</param>
            public void ChangeCalibrationButton(int count)
            {
                // The count is stored on the interface object before the buttons are updated, when
                // that object exists.
                if (_intaface != null)
                    _intaface.CalibrationCount = count;
                // Both the calibrate and redo-calibration buttons show the count against a fixed
                // 3. For example, count 2 gives the text "2/3".
                foreach (SolvarixButton button in _activity.MainButtons)
                {
                    if (button != null)
                    {
                        if ((button.ButtonFunction == M_buttonbarfunc.GPS_CalibrateCoordSys) ||
                            (button.ButtonFunction == M_buttonbarfunc.GPS_RedoCalibration))
                        {
                            // use Invoke so that scrolling layout will not access from non main thread.
                            MainThread.BeginInvokeOnMainThread(() =>
                            {
                                button.Text = $"{count}/3";
                            });
                        }
                    }
                }
            }

            /// <summary>
            /// In every case here, button 1 is the confirming answer; any other button closes the
            /// alert and does nothing.
            /// </summary>
            public void ChoiceAlert_Handler(int buttonID, ChoiceAlertID functionID, object data)
            {
                string name, curName;

                switch (functionID)
                {
                    case ChoiceAlertID.DketFinder:
                        if (buttonID == 1)
                        {
                            _activity.OpenSettingGNSSDatacorrection();
                        }
                        break;
                    case ChoiceAlertID.iFeatureClose:
                        if (buttonID == 1)
                        {
                            // The alert's data carries the callback to run once feature closing
                            // has finished; if data is null, no callback is stored.
                            _intaface.EscodeWorker.FeatureEndCallback = (IFeatureEndCallback?)data ?? default(IFeatureEndCallback);
                            _intaface.EscodeWorker.FeatureEndGraphicID = -1;

                            // Closes all open feature types and gets back the graphic ids that
                            // must be redrawn on the map.
                            List<int> al = _intaface.EscodeWorker.ESCODE_Close_AllOpenTypes();
                            if (MapContainerHelper != null)
                                MapContainerHelper.RenderGraphicList(al);

                            // If GIS graphics are still waiting, their automatic close and
                            // attribute flow run first. Otherwise the end callback is handled
                            // straight away.
                            if (_intaface.EscodeWorker.GraphicGISList.Count > 0)
                            {
                                _activity.CheckEscodeGraphicGISListForAutomaticClose();
                                _activity.AddGISAndShowGISObjectsAutomatic();
                            }
                            else
                            {
                                HandleIFeatureEndCallback();
                            }
                        }
                        break;
                    case ChoiceAlertID.ExitCreateLayer:
                        {
                            if (buttonID == 1)
                            {
                                // Leaving layer creation returns the user to the main home
                                // function.
                                ReactMainHome(this, M_buttonbarfunc.MainHome);
                            }
                        }
                        break;
                    case ChoiceAlertID.iFeatureChangeCode:
                        {
                            // For this alert, the data is the new code name as a string; without
                            // it, nothing changes.
                            if (buttonID == 1 && data != null)
                            {
                                try
                                {
                                    // The old code's name is read before it is removed, so the
                                    // last point can be recorded under the old code and capture
                                    // can continue under the new one.
                                    name = _intaface.EscodeWorker.ESCODE_GetCurrentCode().Name;
                                    string newName = (string)data;
                                    _intaface.EscodeWorker.ESCODE_RemoveCurrent();
                                    _intaface.EscodeWorker.ESCODE_Add(newName);

                                    curName = _intaface.EscodeWorker.ESCODE_GetCurrentCode().Name;
                                    _activity.UpdateiFeatureButtons(13);
                                    _activity.InactiveFeatureVisibility(true, 13);

                                    _activity.iFeatRecordPoint(escoderecordtype.CaptureLast, name);
                                    _activity.iFeatRecordPoint(escoderecordtype.Capture, curName);
                                }
                                catch (Exception Dex)
                                {
                                    // Any failure during the swap is reported to diagnostics, and
                                    // the point recording that follows it is skipped.
                                    _diagnostics.CommonDiagnostics(Dex);
                                    return;
                                }
                            }
                        }
                        break;
                    case ChoiceAlertID.iFeatureExitCode:
                        {
                            if (buttonID == 1)
                            {
                                // The name is read before removal so that the closing CaptureLast
                                // record is still tagged with the code being exited.
                                curName = _intaface.EscodeWorker.ESCODE_GetCurrentCode().Name;
                                _intaface.EscodeWorker.ESCODE_RemoveCurrent();
                                _activity.UpdateiFeatureButtons(16);
                                _activity.InactiveFeatureVisibility(true, 16);
                                _activity.iFeatRecordPoint(escoderecordtype.CaptureLast, curName);
                            }
                        }
                        break;
                    case ChoiceAlertID.iFeatureResetMode:
                        {
                            if (buttonID == 1)
                            {
                                // Resetting clears every active code and sets the index to -1. It
                                // then refreshes the buttons, clears temporary graphics, stops
                                // recording and signals ActiveEscodeChange so listeners pick up
                                // the empty state.
                                _intaface.EscodeWorker.EscodeIndex = -1;
                                _intaface.EscodeWorker.Escodes.Clear();
                                _activity.UpdateiFeatureButtons(18);
                                _activity.InactiveFeatureVisibility(true, 18);
                                _activity.ClearTemps();
                                _activity.iFeatRecordPoint(escoderecordtype.Stop);
                                _intaface.SendGeneralSignal(this, GeneralSignal.ActiveEscodeChange);
                            }
                        }
                        break;
                    case ChoiceAlertID.LeaveSnapMode:
                        {
                            if (buttonID == 1)
                            {
                                // Switches off snap and free-node mode, then tells listeners that
                                // the main home function was chosen.
                                DisableSnapAndFreeNodeMode(true);
                                if (_intaface != null)
                                    _intaface.BroadcastMainButtonEvent(M_buttonbarfunc.MainHome);
                            }
                        }
                        break;
                    case ChoiceAlertID.CloseStakeOutFunctionality:
                        {
                            if (buttonID == 1)
                            {
                                // Confirming ends stakeout mode through the activity.
                                _activity.ExitStakeoutFunctionality();
                            }
                        }
                        break;
                    case ChoiceAlertID.CoordSYS_SaveInitSol:
                        {
                            if (buttonID == 1)
                            {
                                // Confirming saving the initial solution starts the IMU
                                // calibration step.
                                _activity.StartIMUCalibrationOverTMM();
                            }
                        }
                        break;
                    case ChoiceAlertID.ReplaceGFX:
                        {
                            if (buttonID == 1)
                            {
                                // Confirming ends replace-graphics mode through the activity.
                                _activity.ExitReplaceGFXFunctionality();
                            }
                        }
                        break;
                    default:
                        break;
                }
            }

            /// <summary>
            /// Unlike the alert handler, the meaning of buttonID depends on the case here, and for
            /// ChooseCalibration the choice arrives in data rather than in buttonID.
            /// </summary>
            public void ChoiceDialog_Handler(int buttonID, ChoiceAlertID functionID, object data)
            {

                CalibrationValues calibrationValues;

                switch (functionID)
                {
                    case ChoiceAlertID.ChooseCalibration:
                        {
                            // Casting data assumes the dialog passed a CalibrationValues value.
                            calibrationValues = (CalibrationValues)data;
                            switch (calibrationValues)
                            {
                                // Entering coordinates and reusing a reference share one path: the
                                // session is reset to -1 and the calibration modal opens with
                                // true. The flat-earth choice opens the same modal with false and
                                // leaves the session as it is.
                                case CalibrationValues.EnterCoordinates:
                                case CalibrationValues.ReuseCalReference:
                                    _gnssSettingsManager.gpscalibsession = -1;
                                    _intaface.MBmodal = new MBmodal_GNSScalibration(_intaface, true);
                                    break;
                                case CalibrationValues.CalibrateAgain:
                                    // Calibrating again drops the current calibration record and
                                    // the residual distribution. It then recalculates the survey
                                    // in TestSiteCalibration mode and redraws the map so the old
                                    // calibration no longer shows.
                                    _gnssSettingsManager.gpscalibsession = -1;
                                    _gnssSettingsManager.current_gpscalibrec = null;
                                    _coordinateSystemManager.DistributionOfResidualsGNSS = null;
                                    _intaface.Store.RecalculateSurvey(Brimeto.Solvarix.Core.Model.TypesAndEnums.RecalculationMode.TestSiteCalibration, 0);
                                    _intaface.RedrawMap(RedrawMapMode.RedrawMap);
                                    break;
                                case CalibrationValues.UseCalFile:
                                    // Loading a calibration file opens a file chooser, whose
                                    // answer arrives later through SpinnerDialog_Handler.
                                    _intaface.PresentChooseCalibrationToLoad();
                                    break;
                                case CalibrationValues.UseFlatEarthRef:
                                    _intaface.MBmodal = new MBmodal_GNSScalibration(_intaface, false);
                                    break;
                                default:
                                    break;
                            }
                        }
                        break;
                    case ChoiceAlertID.StakeOutSurvey:
                        {
                            // Button 0 restarts the stakeout, button 1 exits it, and button 2
                            // restarts total-station tracking.
                            if (buttonID == 0)
                            {
                                _activity.RestartStakeOutFunctionality();
                            }
                            else if (buttonID == 1)
                            {

                                _activity.ExitStakeoutFunctionality();
                            }
                            else if (buttonID == 2)
                            {
                                // Restarting tracking only applies to non-GNSS stakeout, and it is
                                // skipped when no total-station unit is connected.
                                if (!_intaface.Stakeout.IsGNSS)
                                {
                                    ITSUnit tsUnitFromIntaface = _intaface.TSUnit;
                                    if (tsUnitFromIntaface == null)
                                        return;
                                    tsUnitFromIntaface.RestartTracking();
                                }
                            }
                        }
                        break;
                    case ChoiceAlertID.STAKEOUT_INCOMPLETE:
                        {
                            // The engine's discard question (yes, no, exit): yes drops the point
                            // being staked and starts over, exit ends the stakeout, no carries on.
                            if (buttonID == 0)
                                _activity.RestartStakeOutFunctionality();
                            else if (buttonID == 2)
                                _activity.ExitStakeoutFunctionality();
                        }
                        break;
                    case ChoiceAlertID.MoveGFXNode:
                        {
                            // Buttons 0 and 1 both start moving the node and differ only in the
                            // flag passed on. Any other button ends the move with an invalid
                            // coordinate.
                            if (buttonID == 0)
                            {
                                _intaface.EditFunctionWorker.StartMoveNode(false);
                            }
                            else if (buttonID == 1)
                            {
                                _intaface.EditFunctionWorker.StartMoveNode(true);
                            }
                            else
                            {
                                HandleFinishMoveNodeFunction(coord.Invalid, false);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }

            /// <summary>
            /// /This method is called when a selection has been made from the spinner dialogue when the user had selected a name dialogue
            /// </summary>
            public void SpinnerDialog_Handler(int buttonID, int selectedID, ChoiceAlertID functionID, object data)
            {
                FileInfo[] fileInfos;

                // Only button 0 confirms a selection; any other button dismisses the dialog
                // without action.
                if (buttonID == 0)
                {
                    switch (functionID)
                    {
                        case ChoiceAlertID.LoadCalibrationFileToUse:
                            {
                                // The as cast gives null when data is not a FileInfo array, so the
                                // load is skipped. selectedID is used as an index into that array
                                // to pick the file whose full path is passed on.
                                if ((fileInfos = data as FileInfo[]) != null)
                                {
                                    _intaface.PresentLoadCalibration(fileInfos[selectedID].FullName);
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            #endregion
        }

    }/*End of MainActivity class*/
}/*End of namespace*/
