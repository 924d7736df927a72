/*
 * Handles the feature-type, end and point-number buttons of the main activity's coding strip. A
 * feature-type click toggles line and arc on a started code whose graphic allows it, or warns for
 * vertex graphics. Before the code has started, it opens a graphic picker, and the picked graphic
 * comes back through FeatureGFXPicker_Handler to the escode worker. An end click rejects short
 * closed codes, turns an end with no placed point into an extend request, finishes a pending
 * section replace, or ends the code normally. Long clicks flip the close-on-end flag or
 * point-number use. State is shared through the escode worker behind _intaface and the application
 * manager singleton.
 */
using System;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

using AndroidX.Fragment.App;

using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.MapView.Droid;
using Brimeto.Solvarix.Application.Droid.Fragments;
using Brimeto.Solvarix.Application.Droid.Views;
using Brimeto.Solvarix.Application.Droid.Activities;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Application.GUI.Droid.Controls;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.IDiagnostics.Types;
using ColorHelper = Brimeto.Solvarix.Application.GUI.Droid.Controls.ColorHelper;


namespace Brimeto.Solvarix.Application.Droid
{
    public partial class MainActivity : SolvarixActivity, IObserver<GNSSPositionData>, IObserver<GNSSSatelliteData>
        , MapViewFragment.MainActivityCallback, DisplayFragment.MainActivityCallback, TolerancesFragment.MainActivityCallback,
        ApplicationFragment.MainActivityCallback, GNSSFragment.MainActivityCallback
    {
        /// <summary>
        /// Opens the graphic picker for the code at EscodeIndex, which is the same entry
        /// ESCODE_GetCurrentCode returns in iFeatType_Click. Points, and any feature other than
        /// Line or ARC, open nothing. Any exception, including a bad index, is passed to
        /// diagnostics.
        /// </summary>
        public void CodeChangeGraphic(Object sender)
        {
            try
            {
                EscodeFeature feature = _intaface.EscodeWorker.Escodes[_intaface.EscodeWorker.EscodeIndex].FeatureType;
                if (feature != EscodeFeature.Point)
                {
                    var ft = SupportFragmentManager.BeginTransaction();
                    switch (feature)
                    {
                        case EscodeFeature.Line:
                            // Line and ARC build the same picker with the feature recipient, so
                            // FeatureGFXPicker_Handler receives the result either way.
                            var GFXDialogL = new GFXPickerDialog(FeatureGFXPicker_Handler, GFXPickerRecipient.feature);
                            GFXDialogL.Show(ft, "Select Graphic");
                            break;
                        case EscodeFeature.ARC:
                            var GFXDialogA = new GFXPickerDialog(FeatureGFXPicker_Handler, GFXPickerRecipient.feature);
                            GFXDialogA.Show(ft, "Select Graphic");
                            break;
                    }
                }
            }
            catch (Exception SCP_ex)
            {
                _diagnostics.CommonDiagnostics(SCP_ex);
            }
        }
        /// <summary>
        /// Acts only on a non-null result addressed to the feature recipient. The data is cast to
        /// EscodeType, and None leaves the graphic and the strip icons unchanged.
        /// </summary>
        private void FeatureGFXPicker_Handler(GFXPickerRecipient recipID, Object data)
        {
            if (data != null)
            {
                if (recipID == GFXPickerRecipient.feature)
                {
                    EscodeType gr = (EscodeType)data;
                    if (gr != EscodeType.None)
                    {
                        _intaface.EscodeWorker.ESCODE_GraphicChanged(gr);
                        SetiFeatureStripIcons(4);                   //switch to graphic must change the on/off setting
                    }
                }
            }
        }
        private void iFeatType_Click(object sender, EventArgs e)
        {
            // Coding buttons respond only in Work or Spot mode; every other mode shows the
            // wrong-mode warning and does nothing else.
            if ((Model.Instance.ApplicationManager.mainButtonMode == MainButtonMode.Work) || (Model.Instance.ApplicationManager.mainButtonMode == MainButtonMode.Spot))
            {
                // Coding must be active and EscodeIndex must be inside Escodes before the current
                // code is read. For example, an index of -1 or one equal to Count skips the action
                // silently.
                if ((_intaface.EscodeWorker.CodingActive) && (_intaface.EscodeWorker.EscodeIndex >= 0) && (_intaface.EscodeWorker.EscodeIndex < _intaface.EscodeWorker.Escodes.Count))
                {
                    try
                    {
                        escode activeescode = _intaface.EscodeWorker.ESCODE_GetCurrentCode();
                        if (activeescode != null)               //change feature type
                        {
                            if (activeescode.Started)
                            {
                                EscodeType graf = activeescode.CurrentGraphic;
                                switch (graf)
                                {
                                    // Only the cL, cLA and cVA graphics can switch between line
                                    // and arc. Both feature cases send the same toggle request to
                                    // the worker, and a Point feature falls through with no
                                    // action.
                                    case EscodeType.cL:
                                    case EscodeType.cLA:
                                    case EscodeType.cVA:
                                        EscodeFeature feature = activeescode.FeatureType;

                                        switch (feature)
                                        {
                                            case EscodeFeature.Line:
                                                _intaface.EscodeWorker.ESCODE_RequestPolyArcToggle();
                                                break;
                                            case EscodeFeature.ARC:
                                                _intaface.EscodeWorker.ESCODE_RequestPolyArcToggle();
                                                break;
                                        }
                                        break;
                                    // Vertex graphics cannot change feature type, so the user only
                                    // gets a warning toast and the code is left as it is.
                                    case EscodeType.cVertA:
                                    case EscodeType.cVertLA:
                                    case EscodeType.cVertVA:
                                    case EscodeType.cVertLALA:
                                    case EscodeType.cVertPLA:
                                        _toastManager.ShowToastShort(GetString(Resource.String.string_WorkGFXIncompatibleWithFeature), ToastType.Warning);
                                        break;
                                }
                            }
                            else
                            {
                                // A code that has not started yet can still change its graphic, so
                                // the click opens the picker instead of toggling.
                                CodeChangeGraphic(sender);
                            }
                        }
                    }
                    catch (Exception SCP_ex)
                    {
                        _diagnostics.CommonDiagnostics(SCP_ex);
                    }
                }
            }
            else
            {
                WrongModeWarning();
            }
        }

        private void IFeaturePNR_Click(object sender, EventArgs e)
        {
            // The alert starts from the store's current point number and uses the single-edit ID.
            // The edited value is returned through PointNumberAlert_Handler.
            var PNRAlert = new PointNumberAlert(this, GetString(Resource.String.string_PNSelect), GetString(Resource.String.string_PNOk), PointNumberAlert_Handler, this._intaface.Store.Pointsystem.Currentnumber, PointNumberAlertID.SinglePointNumberEdit, null);
        }

        private void IFeaturePNR_LongClick(object sender, EventArgs e)
        {
            PNRActiveSwitchState();
        }

        /// <summary>
        /// Reads the model flag and calls PNRActiveState with the opposite value, then shows a
        /// toast that names the new state.
        /// </summary>
        public void PNRActiveSwitchState()
        {
            if (Model.Instance.ApplicationManager.pointnumberactive)
            {
                PNRActiveState(false);
                _toastManager.ShowToastShort(GetString(Resource.String.string_PointsetNotInUse), ToastType.Info);
            }
            else
            {
                PNRActiveState(true);
                _toastManager.ShowToastShort(GetString(Resource.String.string_PointsetInUse), ToastType.Info);
            }
        }

        public void PNRActiveState(bool state)
        {
             // The button sits in the menu item's action view. The lookup gives null when _menu is
             // null, so the colour and listener steps below are skipped while the model flag is
             // still set.
             var IFeaturePNR = _menu?.FindItem(Resource.Id.btn_ifeaturepnr_item).ActionView.FindViewById<Button>(Resource.Id.btn_ifeaturepnr);
            if (state == false)
            {
                Model.Instance.ApplicationManager.pointnumberactive = false;
                if (IFeaturePNR != null)
                {
                    IFeaturePNR.SetTextColor(ColorHelper.GetColor(this, Resource.Color.GeneralButton_Inactive_Text));
                    // The HasOnClickListeners checks keep the handler attached at most once.
                    // Calling PNRActiveState(true) twice still leaves a single click handler, and
                    // turning it off detaches it so only the long click stays live.
                    if (IFeaturePNR.HasOnClickListeners) IFeaturePNR.Click -= IFeaturePNR_Click;
                }
            }
            else
            {
                Model.Instance.ApplicationManager.pointnumberactive = true;
                if (_intaface.Store.Pointsystem.Currentformat == PtnoFormat.EMPTY)      //Empty is not allowed as a format
                {
                    // When the format is forced to FREE, the current number is reset to the
                    // application default so it matches the new format.
                    _intaface.Store.Pointsystem.Currentformat = PtnoFormat.FREE;
                    _intaface.Store.Pointsystem.Currentnumber = Model.Instance.ApplicationManager.defaultPointNumber;
                }
                if (IFeaturePNR != null)
                {
                    IFeaturePNR.SetTextColor(ColorHelper.GetColor(this, Resource.Color.GeneralButton_Active_Text));
                    if (!IFeaturePNR.HasOnClickListeners) IFeaturePNR.Click += IFeaturePNR_Click;
                }
            }
        }

        /// <summary>
        /// Leaves replace mode by clearing the worker's replace data and both the replace and split
        /// pending flags. Only after that does it hard-reset the buttons, because ResetiFeatButtons
        /// reads the worker's code list.
        /// </summary>
        private void ExitReplaceGFXFunctionality()
        {
            if (_intaface.EscodeWorker != null)
            {
                _intaface.EscodeWorker.ResetReplaceSectionDataAndFixedEscode();

                _intaface.EscodeWorker.ReplaceSectionPending = false;
                _intaface.EscodeWorker.SplitPending = false;
                ResetiFeatButtons();
            }
        }
        private void ResetiFeatButtons()            //hard reset
        {
            // The code count taken here decides between staying in the coding state and going
            // fully inactive once the temporary map drawing is cleared.
            int CurrEscs = _intaface.EscodeWorker.Escodes.Count;
            //clear
            MapContainer?.REATempClear();
            if (CurrEscs > 0)
            {
                UpdateiFeatureButtons(EscodeButtonState.coding);
            }
            else
            {
                // With no codes left, the strip goes inactive, the inactive feature controls are
                // shown, and the state change is signalled as false.
                UpdateiFeatureButtons(EscodeButtonState.inactive);
                InactiveFeatureVisibility(true, EscodeButtonState.inactive);
                SignalStateChange(false);
                //diagnostics as info
                _diagnostics.CommonDiagnostics("ClearITemp cleared!", "", DiagnosticsLevel.Information);
            }
        }

        /// <summary>
        /// Ends or extends the current code. Like the feature-type click, it runs only in Work or
        /// Spot mode.
        /// </summary>
        private void iFeatEnd_Click(object sender, EventArgs e)
        {
            if ((Model.Instance.ApplicationManager.mainButtonMode == MainButtonMode.Work) || (Model.Instance.ApplicationManager.mainButtonMode == MainButtonMode.Spot))
            {
                escode activeescode = _intaface.EscodeWorker.ESCODE_GetCurrentCode();
                if (activeescode != null)
                {
                    // A code that closes on end needs at least three points. With one or two
                    // placed points the end is refused, while zero points passes on to the extend
                    // check below.
                    if ((activeescode.CloseOnEnd) && (activeescode.PointsPlaced > 0) && (activeescode.PointsPlaced < 3))
                    {
                        _toastManager.ShowToastShort(GetString(Resource.String.string_MAPEscodeToShort), ToastType.Warning);
                        return;                                                                                         //done
                    }

                    EscodeFeature feature = activeescode.FeatureType;
                    Boolean exactend = false;

                    switch (feature)
                    {
                        case EscodeFeature.Line:
                        case EscodeFeature.ARC:
                            EscodeType gra = activeescode.CurrentGraphic;
                            switch (gra)
                            {
                                case EscodeType.cE:
                                case EscodeType.cL:
                                case EscodeType.cVertA:
                                case EscodeType.cLA:
                                case EscodeType.cVA:
                                case EscodeType.cELD:
                                    // For lines and arcs drawn with these graphics, ending before
                                    // any point is placed becomes an extend request. For example,
                                    // a Line coded with cL and 0 points never reaches
                                    // ESCODE_EndClose.
                                    exactend = activeescode.PointsPlaced < 1;
                                    break;
                            }
                            break;
                    }
                    if (exactend)
                    {
                        if (_intaface != null)
                        {
                            _intaface.EscodeWorker.ESCODE_RequestExtend();
                        }

                        //leave dialogue and return so the after dialog called function will display the captured data
                        if (_mainActivityHelper != null) _mainActivityHelper.SetForiFeatureExtend();
                        // Returning here keeps the buttons in their current state, so the function
                        // run after the dialog can show the captured data.
                        return;
                    }

                    if (_intaface.EscodeWorker.ReplaceSectionPending)                                       //put replaced section and reset buttons and states
                    {
                        // The buttons are reset only when the worker reports the replace
                        // succeeded. Otherwise nothing is cleared here, and the early return also
                        // skips the inactive update.
                        if (_intaface.EscodeWorker.PerformSectionReplace())
                        {
                            ResetiFeatButtons();
                        }
                        return;
                    }
                    else                                                //normal end escode
                    {
                        // A normal end passes false to ESCODE_EndClose, after which the strip
                        // buttons go to the inactive state.
                        if (_intaface != null) _intaface.EscodeWorker.ESCODE_EndClose(false);
                    }
                    UpdateiFeatureButtons(EscodeButtonState.inactive);
                }
            }
            else
            {
                WrongModeWarning();
            }
        }

        private void iFeat_End_LongClick(object sender, View.LongClickEventArgs e)
        {
            // Toggling close-on-end is blocked while a section replace or split is pending. It
            // also needs the same active, in-range index check as the feature-type click.
            if ((_intaface.EscodeWorker.ReplaceSectionPending == false) && (_intaface.EscodeWorker.SplitPending == false))
            {
                if ((_intaface.EscodeWorker.CodingActive) && (_intaface.EscodeWorker.EscodeIndex >= 0) && (_intaface.EscodeWorker.EscodeIndex < _intaface.EscodeWorker.Escodes.Count))
                {
                    try
                    {
                        var CurrEsc = _intaface.EscodeWorker.Escodes[_intaface.EscodeWorker.EscodeIndex];
                        // The flipped CloseOnEnd decides whether iFeatEnd_Click enforces its
                        // three-point minimum. Refreshing strip icon 5 then shows the new setting.
                        CurrEsc.CloseOnEnd = !CurrEsc.CloseOnEnd;
                        SetiFeatureStripIcons(5);
                    }
                    catch (Exception SCP_ex)
                    {
                        _diagnostics.CommonDiagnostics(SCP_ex);
                    }
                }
            }
        }
    }
}
