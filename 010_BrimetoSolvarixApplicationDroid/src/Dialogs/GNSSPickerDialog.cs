/*
 * Builds a GNSS picker dialog whose buttons each get a label, a top icon and a ButtonFunction tag
 * in OnCreateView, and Button_Click dispatches on that tag. Depending on the tag, a click opens
 * another dialog, sends a signal, toggles corrections, switches GNSS off or asks for an antenna
 * height. OnCreateView must run first, because it sets CurrentContext and the tags that the click
 * handler and SetButtonMeasurementMode rely on. The mode button is relabelled again when the mode
 * chooser calls back. The antenna height flows from the keypad to UnitDialog_Distance, which
 * applies it and raises AntennaHeightChanged.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.StringExtension;
using GeneralSignal = Brimeto.Solvarix.Core.Model.GeneralSignal;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public partial class GNSSPickerDialog : SolvarixPickerDialog
    {
        /// <summary>
        /// The four services are resolved once, in the parameterless constructor, and are shared by
        /// every handler below.
        /// </summary>
        private readonly ISolvarix _iSolvarix;
        private readonly IDiagnostics.IDiagnostics _iDiagnostics;
        private readonly IGNSSDriverModel _iGnssDriverModel;
        private readonly IToastManager _iToast;

        /// <summary>
        /// Holds the view built by the base class so OnCreateView can configure it and then return
        /// it.
        /// </summary>
        private View _view;

        public GNSSPickerDialog()
        {
            _iSolvarix = DependencyManager.Get<ISolvarix>();
            _iDiagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            _iGnssDriverModel = DependencyManager.Get<IGNSSDriverModel>();
            _iToast = DependencyManager.Get<IToastManager>();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base class builds the layout; the SolvarixButton fields checked below are
            // expected to be filled by that call.
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            _view = view;

            Dialog.SetTitle(GetString(Resource.String.picker_title_gnss));

            // Without a view there is nothing to configure, so no button is labelled and no events
            // are wired.
            if (_view == null)
            {
                return null;
            }

            // CurrentContext must be set before any ContextCompat.GetDrawable call below,
            // including the one inside SetButtonMeasurementMode.
            CurrentContext = _view.Context;

            // Each button is checked for null, so a layout that lacks a button simply skips its
            // setup.
            if (SolvarixButton0 != null)
            {
                ((TextView)SolvarixButton0).Text = GetString(Resource.String.picker_title_gnss_position);
                SolvarixButton0.ButtonFunction = M_buttonbarfunc.GNSSPICKER_POSITION;
                ((TextView)SolvarixButton0).SetCompoundDrawablesWithIntrinsicBounds(null, ContextCompat.GetDrawable(CurrentContext, Resource.Drawable.game_icon_location), null, null);
            }

            if (SolvarixButton1 != null)
            {
                SolvarixButton1.ButtonFunction = M_buttonbarfunc.GNSSPICKER_SKYPLOT;
                ((TextView)SolvarixButton1).Text = GetString(Resource.String.picker_title_gnss_skyplot);
                ((TextView)SolvarixButton1).SetCompoundDrawablesWithIntrinsicBounds(null, ContextCompat.GetDrawable(CurrentContext, Resource.Drawable.game_icon_satellite), null, null);
            }

            // Second row of buttons
            SetButtonMeasurementMode();

            if (SolvarixButton3 != null)
            {
                SolvarixButton3.ButtonFunction = M_buttonbarfunc.ButtonCorrectionsId;
                // The label follows the current corrections state. For example, with no GNSSUnit
                // or with ConnectedCorr false, the button offers "connect"; with ConnectedCorr
                // true, it offers "disconnect". Button_Click toggles the same state.
                var wasConnect = Model.Instance.ApplicationManager.iSolvarix.GNSSUnit != null && Model.Instance.ApplicationManager.iSolvarix.GNSSUnit.ConnectedCorr;
                if (!wasConnect)
                {
                    ((TextView)SolvarixButton3).Text = GetString(Resource.String.btn_label_connect);
                    ((TextView)SolvarixButton3).SetCompoundDrawablesWithIntrinsicBounds(null, ContextCompat.GetDrawable(CurrentContext, Resource.Drawable.game_icon_connect), null, null);
                }
                else
                {
                    ((TextView)SolvarixButton3).Text = GetString(Resource.String.picker_title_gnss_disconnect);
                    ((TextView)SolvarixButton3).SetCompoundDrawablesWithIntrinsicBounds(null, ContextCompat.GetDrawable(CurrentContext, Resource.Drawable.game_corrections_disconnect), null, null);
                }
            }

            if (SolvarixButton4 != null)
            {
                SolvarixButton4.ButtonFunction = M_buttonbarfunc.ButtonRedoLastPointId;
                ((TextView)SolvarixButton4).Text = GetString(Resource.String.picker_title_gnss_reject_point);
                ((TextView)SolvarixButton4).SetCompoundDrawablesWithIntrinsicBounds(null, ContextCompat.GetDrawable(CurrentContext, Resource.Drawable.game_gnss_reject), null, null);
            }

            if (SolvarixButton5 != null)
            {
                SolvarixButton5.ButtonFunction = M_buttonbarfunc.GNSSPICKER_ANTENNA;
                ((TextView)SolvarixButton5).Text = GetString(Resource.String.physical_antenna_setup);
                ((TextView)SolvarixButton5).SetCompoundDrawablesWithIntrinsicBounds(null, ContextCompat.GetDrawable(CurrentContext, Resource.Drawable.game_icon_antenna), null, null);
            }

            if (SolvarixButton6 != null)
            {
                SolvarixButton6.ButtonFunction = M_buttonbarfunc.GNSSPICKER_STOPGNSS;
                ((TextView)SolvarixButton6).Text = GetString(Resource.String.btn_switch_off);
                ((TextView)SolvarixButton6).SetCompoundDrawablesWithIntrinsicBounds(null, ContextCompat.GetDrawable(CurrentContext, Resource.Drawable.game_shutdown), null, null);
            }

            if (SolvarixButton7 != null)
            {
                SolvarixButton7.ButtonFunction = M_buttonbarfunc.GNSSPICKER_SETTINGS;
                ((TextView)SolvarixButton7).Text = GetString(Resource.String.gnss_config);
                ((TextView)SolvarixButton7).SetCompoundDrawablesWithIntrinsicBounds(null, ContextCompat.GetDrawable(CurrentContext, Resource.Drawable.game_radar), null, null);
            }

            if (SolvarixButton8 != null)
            {
                // Invisible keeps the button's space in the layout while hiding it, so the other
                // buttons keep their positions.
                SolvarixButton8.Visibility = ViewStates.Invisible;
            }

            // Called last, once every button has its function, text and icon.
            ButtonEvents(_view);

            return _view;
        }

        /// <summary>
        /// Called from OnCreateView and again after the mode chooser returns. Only modes 0 to 3
        /// change the text and icon; any other value leaves the button as it was.
        /// </summary>
        private void SetButtonMeasurementMode()
        {
            if (SolvarixButton2 == null)
            {
                return;
            }

            SolvarixButton2.ButtonFunction = M_buttonbarfunc.ButtonContinuousModeId;

            var setMode = _iGnssDriverModel.MeasureModeSettings.gpscoll_mode;
            switch (setMode)
            {
                case 0:
                    ((TextView)SolvarixButton2).Text = GetString(Resource.String.picker_title_gnss_single_point);
                    ((TextView)SolvarixButton2).SetCompoundDrawablesWithIntrinsicBounds(null, ContextCompat.GetDrawable(CurrentContext, Resource.Drawable.game_icon_shortrange), null, null);
                    break;

                case 1:
                    ((TextView)SolvarixButton2).Text = GetString(Resource.String.alert_set_mode_short);
                    ((TextView)SolvarixButton2).SetCompoundDrawablesWithIntrinsicBounds(null, ContextCompat.GetDrawable(CurrentContext, Resource.Drawable.game_gnss_continuous), null, null);
                    break;

                case 2:
                    ((TextView)SolvarixButton2).Text = GetString(Resource.String.alert_region_mode_short);
                    ((TextView)SolvarixButton2).SetCompoundDrawablesWithIntrinsicBounds(null, ContextCompat.GetDrawable(CurrentContext, Resource.Drawable.game_gnss_antpath), null, null);
                    break;

                case 3:
                    ((TextView)SolvarixButton2).Text = GetString(Resource.String.alert_average_mode_short);
                    ((TextView)SolvarixButton2).SetCompoundDrawablesWithIntrinsicBounds(null, ContextCompat.GetDrawable(CurrentContext, Resource.Drawable.game_gnss_timer), null, null);
                    break;
            }
        }

        #region "User Interface"

        /// <summary>
        /// Labels are assigned in OnCreateView, so this override does nothing.
        /// </summary>
        public override void ReferenceStrings()
        {
        }

        protected override void Button_Click(object sender, EventArgs e)
        {
            // Only SolvarixButton senders carry a ButtonFunction; any other sender is ignored and
            // the dialog stays open.
            if (!(sender is SolvarixButton clk))
            {
                return;
            }

            switch (clk.ButtonFunction)
            {
                case M_buttonbarfunc.GNSSPICKER_POSITION:
                    // The transaction is begun before Dismiss and then used to show the position
                    // dialog, so the new dialog replaces this one.
                    var fragTransaction1 = ParentFragmentManager.BeginTransaction();
                    Dismiss();
                    new GNSSPositionDialogFragment().Show(fragTransaction1, "GNSS_Position_Dialog");
                    return;

                case M_buttonbarfunc.GNSSPICKER_SKYPLOT:
                    _iSolvarix.SendShowSkyplot(true);
                    Dismiss();
                    return;

                // Any running collection is stopped before the chooser opens. The dialog stays
                // open so AfterMeasureFunctionSelecting can relabel its mode button.
                case M_buttonbarfunc.ButtonContinuousModeId:
                    StopActiveMeasuring();
                    _iSolvarix.MeasurementMode(GetString(Resource.String.gnss_collect), AfterMeasureFunctionSelecting);
                    return;

                case M_buttonbarfunc.ButtonCorrectionsId:
                    // Toggles corrections. A connected unit is stopped; otherwise corrections
                    // start only if CheckCurrentDataCorrection returns true. With no GNSSUnit
                    // nothing happens, but the dialog is still dismissed.
                    if (_iSolvarix.GNSSUnit != null && _iSolvarix.GNSSUnit.ConnectedCorr)
                    {
                        _iSolvarix.GNSSUnit.StopCorrections();
                    }
                    else if (_iSolvarix.GNSSUnit != null && _iSolvarix.GNSSUnit.CheckCurrentDataCorrection())
                    {
                        _iSolvarix.GNSSUnit.StartCorrections();
                    }

                    Dismiss();
                    return;

                case M_buttonbarfunc.GNSSPICKER_STOPGNSS:
                    _iSolvarix.TurnOffGNSS(null);
                    Dismiss();
                    return;

                case M_buttonbarfunc.GNSSPICKER_SETTINGS:
                    // The same ordering as the position case: begin the transaction, dismiss, then
                    // show the settings dialog.
                    var fragTransaction = ParentFragmentManager.BeginTransaction();
                    Dismiss();
                    new GNSSSettingsDialog().Show(fragTransaction, "GNSS_Settings_Dialog");
                    return;

                case M_buttonbarfunc.GNSSPICKER_ANTENNA:
                    // The height keypad is allowed unless IsInVeKosNrw is true and
                    // IsInVeKosNrwAdminMode is false. It is prefilled with RoverPoleHeight, and
                    // its result goes to UnitDialog_Distance. On the not-supported path the dialog
                    // stays open.
                    if (!_iSolvarix.IsInVeKosNrw() || _iSolvarix.IsInVeKosNrwAdminMode())
                    {
                        _iSolvarix.KeypadDistance(GetString(Resource.String.physical_antenna_setup), _iGnssDriverModel.RoverPoleHeight.ToString(), Model.Instance.UnitManager.distanceunit, true,  true, true,  UnitDialog_Distance);
                        Dismiss();
                    }
                    else
                    {
                        _iSolvarix.SendShowNotSupportedMessage();
                    }
                    return;

                case M_buttonbarfunc.ButtonRedoLastPointId:
                    // This is the inverse of the antenna check. In the restricted case only the
                    // message is shown; otherwise the reject signal is sent and
                    // respond_menu_gpscalib runs before dismissing.
                    if (_iSolvarix.IsInVeKosNrw() && !_iSolvarix.IsInVeKosNrwAdminMode())
                    {
                        _iSolvarix.SendShowNotSupportedMessage();
                    }
                    else
                    {
                        _iSolvarix.SendGeneralSignal(this, GeneralSignal.MenuRejectPoint);
                        _iSolvarix.respond_menu_gpscalib();
                        Dismiss();
                    }
                    return;

                default:
                    // Unknown functions show a toast and then fall through to the Dismiss after
                    // the switch.
                    NotImplementedToast();
                    break;
            }

            Dismiss();
        }

        // The mode chooser answers Accepted with the mode index 0 to 3; the index becomes the
        // collection mode and the mode button shows it.
        private void AfterMeasureFunctionSelecting(DialogResult dlgres, object val)
        {
            if (dlgres != DialogResult.Accepted || !(val is int mode) || mode < 0)
            {
                return;
            }
            // For example, a chooser result of 2 stores gpscoll_mode 2, and the button then shows
            // the region-mode text and icon. A value above 3 is stored but leaves the button's
            // label unchanged.
            _iGnssDriverModel.MeasureModeSettings.gpscoll_mode = mode;
            SetButtonMeasurementMode();
        }

        private void StopActiveMeasuring()
        {
            // A negative gpscoll_count skips stopping entirely; for example, -1 returns here,
            // while 0 or more stops continuous collection.
            if (_iGnssDriverModel.MeasureModeSettings.gpscoll_count < 0)
            {
                return;
            }

            _iSolvarix.StopGNSSContinuous();
            // Averaging is stopped only when a GNSSUnit is present, as in the corrections and
            // antenna-height paths.
            _iSolvarix.GNSSUnit?.StopAveraging("Switch measurement mode");
        }

        private void UnitDialog_Distance(DialogResult dlgres, object val)
        {
            // Any result other than OK, including a cancel, leaves the height unchanged and
            // raises no event.
            if (dlgres != DialogResult.OK)
            {
                return;
            }

            try
            {
                // The cast requires val to be a boxed double. Any other value throws
                // InvalidCastException, which the catch below turns into a warning toast and a
                // diagnostics entry.
                _iSolvarix.UpdateAntennaHeight((double)val);

                if (_iSolvarix.GNSSUnit != null)
                {
                    // The new height is pushed to the receiver only when a GNSSUnit exists; the
                    // stored height is updated either way.
                    _iSolvarix.GNSSUnit.SetAntenntaHeightToReceiver();
                }

                // Raised only after the update and the optional receiver push have succeeded, so a
                // failure in either never fires the event.
                OnAntennaHeightChanged();
            }
            catch (Exception ex)
            {
                // Falls back to the application context when there is no current activity, so the
                // warning string can still be loaded.
                _iToast.ShowToastShort(((Context)SolvarixApplication.CurrentActivity ?? global::Android.App.Application.Context).GetString(Resource.String.string_135), ToastType.Warning);
                _iDiagnostics.CommonDiagnostics(ex);
            }
        }

        /// <summary>
        /// Raised with EventArgs.Empty after a new antenna height has been applied through the
        /// keypad path.
        /// </summary>
        public event EventHandler AntennaHeightChanged;

        protected virtual void OnAntennaHeightChanged()
        {
            // Copying the delegate to a local means a subscriber removed between the null check
            // and the call cannot cause a null invocation.
            var handler = AntennaHeightChanged;
            if (handler == null)
            {
                return;
            }

            handler(this, EventArgs.Empty);
        }

        #endregion
    }
}
