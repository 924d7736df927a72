/*
 * Shows and edits the GNSS quality settings held by the injected GNSS driver model: the elevation
 * mask, a fix-mode seek bar and, when the Solvarix operations object reports Gives2Drms, amber and
 * green RMS limits. GetView binds the widgets, fills them from the model and wires the handlers;
 * it runs from OnCreateView or from the wizard-page constructor. The widget flag that GetView sets
 * decides which RMS layout is shown and which fields are read back later. Moving the seek bar
 * calls SetRMSValues, which rewrites the suggestion labels and, in that mode, the preset RMS
 * values. OK runs StoreValues, which validates the input, writes the model and saves the
 * configuration.
 */
using System;
using System.Globalization;
using Android.Locations;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.Application.Droid.Fragments;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Base;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Diagnostics;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Mathematics.Types;
using Brimeto.Solvarix.Tools;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public partial class GNSSQualityDialog : InSphereDialogFragment
    {
        /// <summary>
        /// The services are resolved once, when the dialog object is constructed, and all handlers
        /// share them for the dialog's lifetime.
        /// </summary>
        private readonly IDiagnostics.IDiagnostics iDiagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
        private readonly INotificationManager iNotification = DependencyManager.Get<INotificationManager>();
        private readonly IGNSSDriverModel gnssModel = DependencyManager.Get<IGNSSDriverModel>();
        private readonly IToastManager iToast = DependencyManager.Get<IToastManager>();
        /// <summary>
        /// Can be null; GetView then picks the layout without editable RMS fields.
        /// </summary>
        private readonly ISolvarix solvarixOperations = Model.Instance.ApplicationManager.iSolvarix;

        /// <summary>
        /// Root view that every FindViewById lookup goes through. OnCreateView or the wizard-page
        /// constructor sets it, and it must be set before GetView or ReferenceStrings runs.
        /// </summary>
        private View gnssQualityDialogView;
        private EditText rmsAmberView;
        private EditText rmsGreenView;
        private EditText elevMaskView;
        private SeekBar fixModeView;
        /// <summary>
        /// The same unit is used to display the mask and to parse it back in StoreValues, so a
        /// value shown in gons is also read as gons before it is converted to degrees.
        /// </summary>
        private angleunittype angle;
        /// <summary>
        /// True only when the Solvarix operations object exists and reports Gives2Drms. It selects
        /// the layout, whether the RMS edit boxes are bound, the label set in SetRMSValues and
        /// whether StoreValues reads the RMS limits.
        /// </summary>
        private bool widget;

        /// <summary>
        /// The mask is shown and entered in gons or mils when those are chosen, otherwise (radians,
        /// degrees as DMS or degree-minute) as decimal degrees.
        /// </summary>
        public GNSSQualityDialog()
        {
            angle = Model.Instance.UnitManager.angleunit;
            if (angle != angleunittype.GONS && angle != angleunittype.MILS) angle = angleunittype.DECIMALDEGREE;
        }

        /// <summary>
        /// Binds the content of a view supplied by a wizard page straight away, skipping the title
        /// and inflate steps of OnCreateView; Invalidate then requests a redraw with the filled
        /// values.
        /// </summary>
        public GNSSQualityDialog(View wizardPage)
        {
            gnssQualityDialogView = wizardPage;
            angle = Model.Instance.UnitManager.angleunit;
            if (angle != angleunittype.GONS && angle != angleunittype.MILS) angle = angleunittype.DECIMALDEGREE;
            GetView();
            ReferenceStrings();
            gnssQualityDialogView.Invalidate();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Android.OS.Bundle savedInstanceState)
        {
            gnssQualityDialogView = base.OnCreateView(inflater, container, savedInstanceState);

            Dialog.SetTitle(((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.GNSSQuality));

            // The inflated layout replaces what the base call returned and becomes the root that
            // GetView searches.
            gnssQualityDialogView = inflater.Inflate(Resource.Layout.DialogGNSSQuality, container, false);

            return GetView();
        }

        /// <summary>
        /// Any exception, such as a null from a missing view id, goes to diagnostics, and the
        /// partly bound view is still returned, so the dialog opens even when binding stops
        /// halfway.
        /// </summary>
        private View GetView()
        {
            try
            {
                EditText elevMask = gnssQualityDialogView.FindViewById<EditText>(Resource.Id.gnss_elevamask_edittext);
                elevMaskView = elevMask;
                elevMaskView.Text = SolvarixString.DisplayAngle(gnssModel.gpselevmask, angle);
                // widget must be settled here, before SetRMSValues runs below, because that method
                // branches on it.
                if (solvarixOperations != null && solvarixOperations.Gives2Drms)
                {
                    widget = true;
                }
                else widget = false;


                LinearLayout rms2D = gnssQualityDialogView.FindViewById<LinearLayout>(Resource.Id.gnsscalc_2d_LinearLayout);
                LinearLayout rms3D = gnssQualityDialogView.FindViewById<LinearLayout>(Resource.Id.gnsscalc_3d_LinearLayout);

                // Only this branch binds the RMS edit boxes; otherwise rmsAmberView and
                // rmsGreenView stay null, and UpdateParameters and SetRMSValues skip them.
                if (widget == true)
                {
                    rms2D.Visibility = ViewStates.Gone;
                    rms3D.Visibility = ViewStates.Visible;

                    // Checking and reformatting happen when focus leaves each box, not on every
                    // keystroke.
                    EditText RMSAmber = gnssQualityDialogView.FindViewById<EditText>(Resource.Id.gnssrms_amberAbs_edittext);
                    RMSAmber.FocusChange += RMSAmberFocusChange;
                    rmsAmberView = RMSAmber;
                    EditText RMSGreen = gnssQualityDialogView.FindViewById<EditText>(Resource.Id.gnssrms_greenAbs_edittext);
                    RMSGreen.FocusChange += RMSGreenFocusChange;
                    rmsGreenView = RMSGreen;


                }
                else
                {
                    rms2D.Visibility = ViewStates.Visible;
                    rms3D.Visibility = ViewStates.Gone;
                }

                SeekBar FixMode = gnssQualityDialogView.FindViewById<SeekBar>(Resource.Id.gnssFixMode_seekBar1);
                // The handler is attached before SetFixMode, so setting Progress to a different
                // value can already call SetRMSValues through it.
                FixMode.ProgressChanged += SeekBar_Click;
                fixModeView = FixMode;
                SetFixMode(gnssModel.gpscursor_fixmode);
                // Called directly so the labels match the stored mode even if no progress change
                // is raised.
                SetRMSValues(gnssModel.gpscursor_fixmode);
                // Must follow SetRMSValues: that call writes preset RMS values into the boxes, and
                // this one overwrites them with the stored model limits, so the dialog opens
                // showing what is saved rather than the presets.
                UpdateParameters();

                // Both buttons share ButtonBar_Click, which tells them apart by the ButtonFunction
                // assigned here.
                SolvarixButton btnGNSSQFOk = gnssQualityDialogView.FindViewById<SolvarixButton>(Resource.Id.gnss_ApplyBtn);
                btnGNSSQFOk.ButtonFunction = M_buttonbarfunc.bebok;
                btnGNSSQFOk.Click += ButtonBar_Click;

                SolvarixButton gnssQFCancel = gnssQualityDialogView.FindViewById<SolvarixButton>(Resource.Id.gnss_CancelBtn);
                gnssQFCancel.ButtonFunction = M_buttonbarfunc.bebcancel;
                gnssQFCancel.Click += ButtonBar_Click;
            }
            catch (Exception e)
            {
                iDiagnostics.CommonDiagnostics(e);
            }

            return gnssQualityDialogView;
        }

        /// <summary>
        /// Puts the short unit name for the dialog's angle unit next to the mask field, matching
        /// the unit DisplayAngle used to fill it.
        /// </summary>
        public override void ReferenceStrings()
        {
            try
            {
                gnssQualityDialogView.FindViewById<TextView>(Resource.Id.gnss_Angle_Label).Text = SolvarixString.getunitsShort(angle);
            }
            catch (Exception e)
            {
                iDiagnostics.CommonDiagnostics(e);
            }
        }

        /// <summary>
        /// The seek bar's progress is the fix-mode number, the same integer stored in
        /// gpscursor_fixmode and passed to SetRMSValues.
        /// </summary>
        private void SetFixMode(int fixMode)
        {
            if (fixModeView != null) fixModeView.Progress = fixMode;
        }

        /// <summary>
        /// The invariant culture gives a '.' separator and F2 gives exactly two decimals, which is
        /// the form the focus handlers leave unchanged and StoreValues parses.
        /// </summary>
        private void UpdateParameters()
        {
            if (rmsAmberView != null) rmsAmberView.Text = gnssModel.gpsmaxrms_amber.ToString("F2", NumberFormatInfo.InvariantInfo);
            if (rmsGreenView != null) rmsGreenView.Text = gnssModel.gpsmaxrms_green.ToString("F2", NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Maps a fix mode (the seek bar progress) to the suggestion label texts and, when widget
        /// is true, to preset amber and green limits; modes not listed fall through to the
        /// defaults.
        /// </summary>
        private void SetRMSValues(int rmsValue)
        {
            TextView GNSSQGradeLabels = gnssQualityDialogView.FindViewById<TextView>(Resource.Id.gnssqGradeLabels);
            TextView suggestedGreen = gnssQualityDialogView.FindViewById<TextView>(Resource.Id.gnssqSuggestedGreen);
            TextView suggestedAmber = gnssQualityDialogView.FindViewById<TextView>(Resource.Id.gnssqSuggestedAmber);

            // Returns quietly if the layout lacks any of the three labels, which leaves the RMS
            // boxes untouched too.
            if (GNSSQGradeLabels == null || suggestedAmber == null || suggestedGreen == null) return;

            if (widget == true)
            {
                GNSSQGradeLabels.Text = ((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.rms3DLabel);

                // Example: mode 3 gives green label rmsGreen3DLabel, amber label
                // rmsGreen3DMilLabel and presets amber 1.00, green 0.05; mode 0 gives rms3DLabel
                // for both labels and presets 10.00 and 5.00.
                if (rmsValue == 2 || rmsValue == 3)
                {
                    suggestedGreen.Text = ((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.rmsGreen3DLabel);
                }
                else if (rmsValue == 4)
                {
                    suggestedGreen.Text = ((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.rmsGreen3DMilLabel);
                }
                else
                {
                    suggestedGreen.Text = ((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.rms3DLabel);
                }

                if (rmsValue == 1 || rmsValue == 2)
                {
                    suggestedAmber.Text = ((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.rmsGreen3DLabel);
                }
                else if (rmsValue == 3 || rmsValue == 4)
                {
                    suggestedAmber.Text = ((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.rmsGreen3DMilLabel);
                }
                else
                {
                    suggestedAmber.Text = ((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.rms3DLabel);
                }

                // The presets need the bound edit boxes; without them only the labels change.
                if (rmsAmberView == null || rmsGreenView == null) return;

                // Each preset keeps green strictly below amber, the condition StoreValues
                // enforces, so an unchanged preset passes that check. The presets replace anything
                // the user typed whenever the seek bar moves.
                switch (rmsValue)
                {
                    case 2:
                        rmsAmberView.Text = "5.00";
                        rmsGreenView.Text = "1.00";
                        break;

                    case 3:
                        rmsAmberView.Text = "1.00";
                        rmsGreenView.Text = "0.05";
                        break;

                    case 4:
                        rmsAmberView.Text = "0.08";
                        rmsGreenView.Text = "0.03";
                        break;

                    default:
                        rmsAmberView.Text = "10.00";
                        rmsGreenView.Text = "5.00";
                        break;
                }
            }
            else
            {
                // Without editable RMS fields only the labels change. Example: mode 4 gives grade
                // label rms3DLabel, green rmsAmber3DLabel and amber rmsGreenLabel; mode 0 gives
                // rms2DLabel, AmberRMSLabel and rms3DLabel.
                if (rmsValue >= 2 && rmsValue <= 4)
                {
                    GNSSQGradeLabels.Text = ((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.rms3DLabel);
                }
                else
                {
                    GNSSQGradeLabels.Text = ((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.rms2DLabel);
                }

                switch (rmsValue)
                {
                    case 0:
                        suggestedGreen.Text = ((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.AmberRMSLabel);
                        break;
                    case 1:
                        suggestedGreen.Text = ((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.rms3DLabel);
                        break;
                    case 4:
                        suggestedGreen.Text = ((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.rmsAmber3DLabel);
                        break;
                    default:
                        suggestedGreen.Text = ((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.rmsGreen3DLabel);
                        break;
                }

                switch (rmsValue)
                {
                    case 0:
                        suggestedAmber.Text = ((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.rms3DLabel);
                        break;
                    case 1:
                        suggestedAmber.Text = ((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.rmsGreen3DLabel);
                        break;
                    case 2:
                        suggestedAmber.Text = ((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.rmsAmber3DLabel);
                        break;
                    default:
                        suggestedAmber.Text = ((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.rmsGreenLabel);
                        break;
                }
            }
        }

        // OK stores the values and closes only when StoreValues succeeds; cancel closes without
        // storing.
        private void ButtonBar_Click(object sender, EventArgs e)
        {
            if (((SolvarixButton)sender).ButtonFunction == M_buttonbarfunc.bebok && !StoreValues())
            {
                return;
            }
            Dismiss();
        }

        /// <summary>
        /// Runs for every progress change, whether it comes from the user or from SetFixMode, so in
        /// the RMS mode moving the bar resets the boxes to presets.
        /// </summary>
        public void SeekBar_Click(object sender, SeekBar.ProgressChangedEventArgs e)
        {
            SetRMSValues(e.Progress);
        }

        /// <summary>
        /// When focus leaves the box, text without exactly two digits after its first '.' is
        /// parsed, converted from the current distance unit to metres and rewritten with two
        /// decimals. Example: '1.5' has its '.' at index 1, not at length minus 3 = 0, so it is
        /// reparsed; '1.50' matches and is left alone, unconverted.
        /// </summary>
        private void RMSAmberFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (rmsAmberView != null && !e.HasFocus && rmsAmberView.Text != null)
            {
                string RMSVal = rmsAmberView.Text;
                // Empty text has no '.', so it reaches the parse, which throws and leads to the
                // warning below.
                if (!RMSVal.Contains(".") || RMSVal.IndexOf(".") != RMSVal.Length - 3)
                {
                    try
                    {
                        double tmpValue = Convert.ToDouble(RMSVal, NumberFormatInfo.InvariantInfo);
                        tmpValue = SolvarixUnits.ConvertToMetres(tmpValue, Model.Instance.UnitManager.distanceunit);

                        rmsAmberView.Text = tmpValue.ToString("F2", NumberFormatInfo.InvariantInfo);
                    }
                    catch
                    {
                        // A parse failure only warns; the text stays as typed, and StoreValues
                        // warns again and skips saving when OK is pressed.
                        solvarixOperations.messx_SimpleWarning(((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.invalid_input_caption),
                            ((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.yesno_caption));
                    }
                }
            }
        }

        /// <summary>
        /// Same rules as RMSAmberFocusChange, applied to the green box.
        /// </summary>
        private void RMSGreenFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (rmsGreenView != null && !e.HasFocus && rmsGreenView.Text != null)
            {
                string RMSVal = rmsGreenView.Text;
                if (!RMSVal.Contains(".") || RMSVal.IndexOf(".") != RMSVal.Length - 3)
                {
                    try
                    {
                        double tmpValue = Convert.ToDouble(RMSVal, NumberFormatInfo.InvariantInfo);
                        tmpValue = SolvarixUnits.ConvertToMetres(tmpValue, Model.Instance.UnitManager.distanceunit);
                        rmsGreenView.Text = tmpValue.ToString("F2", NumberFormatInfo.InvariantInfo);
                    }
                    catch
                    {
                        solvarixOperations.messx_SimpleWarning(((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.invalid_input_caption),
                            ((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.yesno_caption));
                    }
                }
            }
        }

        /// <summary>
        /// Reads the widgets, validates them and writes the model. It returns false only when the
        /// elevation mask is out of range or an exception escapes the inner blocks; in those cases
        /// ButtonBar_Click keeps the dialog open.
        /// </summary>
        public bool StoreValues()
        {
            // -1 means the mask field was not read, and the model's mask is written back only when
            // threshold differs from it.
            double threshold = -1;
            double rmsAmber;
            double rmsGreen;
            int fixMode;
            bool invalidSettings = false;
            bool storeSuccess = false;

            try
            {
                // Because these start from the model's values, any field not read below is saved
                // back unchanged.
                rmsAmber = gnssModel.gpsmaxrms_amber;
                rmsGreen = gnssModel.gpsmaxrms_green;
                fixMode = gnssModel.gpscursor_fixmode;

                // Without the Solvarix operations object, nothing is validated or saved, and the
                // dialog is treated as successfully stored.
                if (solvarixOperations == null)
                {
                    return true;
                }

                if (fixModeView != null)
                {
                    fixMode = fixModeView.Progress;
                }

                if (elevMaskView != null)
                {
                    try
                    {
                        // The mask is read in the unit the dialog shows it in.
                        threshold = Convert.ToDouble(elevMaskView.Text, NumberFormatInfo.InvariantInfo);
                        // The value is converted to degrees before the range check, so
                        // gpselevmaskMin, gpselevmaskMax and the stored mask are compared in
                        // degrees; DisplayAngle turns the limits back into the dialog's unit only
                        // for the message.
                        threshold = Brimeto.Solvarix.Mathematics.SolvarixUnits.ConvertToDegree(threshold, angle);

                        if (threshold < gnssModel.gpselevmaskMin || threshold > gnssModel.gpselevmaskMax)
                        {
                            iNotification.SendSolvarixNotification(((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.ElevationMaskRange) + " (" +
                                SolvarixString.DisplayAngle(gnssModel.gpselevmaskMin, angle) +
                                SolvarixString.getunitsShort(angle) + " - " +
                                SolvarixString.DisplayAngle(gnssModel.gpselevmaskMax, angle) +
                                SolvarixString.getunitsShort(angle) + ")", ToastType.Warning);
                            // An out-of-range mask stops the method here, before anything is
                            // stored.
                            return false;
                        }
                    }
                    catch
                    {
                        // An unreadable mask warns and blocks saving but does not return, so the
                        // RMS boxes are still checked and can raise their own warnings.
                        solvarixOperations.messx_SimpleWarning(((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.invalid_input_caption),
                            ((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.yesno_caption));
                        invalidSettings = true;
                    }
                }

                // RMS limits are read only when the edit boxes exist; otherwise the model's values
                // pass through unchanged.
                if (widget == true)
                {
                    try
                    {
                        rmsAmber = Convert.ToDouble(rmsAmberView.Text, NumberFormatInfo.InvariantInfo);
                    }
                    catch
                    {
                        solvarixOperations.messx_SimpleWarning(((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.invalid_input_caption),
                                ((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.yesno_caption));
                        invalidSettings = true;
                    }

                    try
                    {
                        rmsGreen = Convert.ToDouble(rmsGreenView.Text, NumberFormatInfo.InvariantInfo);
                    }
                    catch
                    {
                        solvarixOperations.messx_SimpleWarning(((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.invalid_input_caption),
                                ((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.yesno_caption));
                        invalidSettings = true;
                    }

                    // Green must be strictly below amber, so 1.00 for both is rejected. If a parse
                    // failed above, the comparison uses the model value kept for that field.
                    if (rmsGreen >= rmsAmber)
                    {
                        solvarixOperations.messx_SimpleWarning(((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.RMS_comparison_error),
                          ((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.yesno_caption));
                        invalidSettings = true;
                    }
                }

                // Either all the writes happen or none do, so a single invalid field leaves every
                // stored setting as it was.
                if (!invalidSettings)
                {
                    gnssModel.gpsmaxrms_amber = rmsAmber;
                    gnssModel.gpsmaxrms_green = rmsGreen;

                    if (!threshold.Equals(-1))
                    {
                        gnssModel.gpselevmask = threshold;

                        if (solvarixOperations != null)
                        {
                            // The operations object gets the same value in degrees as the model.
                            solvarixOperations.ElevationMask = threshold;
                        }
                    }
                    gnssModel.gpscursor_fixmode = fixMode;
                    // The save runs only after every model field is updated, so it writes the
                    // whole set together.
                    ModelSerialiser.saveSolvarixGNSSQuality();
                    ModelSerialiser.ForceSaveConfigFile();
                }

                // Reached both after saving and after invalidSettings skipped saving, so in both
                // cases OK closes the dialog once any warnings have been shown.
                storeSuccess = true;
            }
            catch (Exception e)
            {
                // Any exception not handled by the inner blocks is reported by toast and
                // diagnostics and makes the method return false.
                iToast.ShowToastShort(((Android.Content.Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.problem_with_value), ToastType.Error);
                iDiagnostics.CommonDiagnostics(e);
                storeSuccess = false;
            }

            return storeSuccess;
        }
    }
}
