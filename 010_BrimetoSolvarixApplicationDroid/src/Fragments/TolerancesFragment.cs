/*
 * Edits six distance limits held on Model.Instance (horizontal and vertical, for calibration,
 * stakeout and verification) and saves them when OK is pressed. OnCreateView finds the six fields,
 * hooks a focus handler to each, and fills their hints with the stored limits in the current
 * display unit; BackToScreen refreshes those hints. When a non-empty field gains focus, its text
 * is rewritten from the display unit to metres by TryConvertToMetres, which records each metres
 * text it writes so that text is not converted again. ButtonClick reads all six fields as metres
 * and writes them to the model only if every one parsed. It then saves and asks the host, found
 * during OnAttach, to show the map view.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Globalization;
using Tools = Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Application.GUI.Droid;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using DiagnosticsService = Brimeto.Solvarix.IDiagnostics.IDiagnostics;
using DiagnosticsTypes = Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Core.Base;

namespace Brimeto.Solvarix.Application.Droid.Fragments
{
    /// <summary>
    /// The six field references are null until OnCreateView runs, which is why UpdateHints, the
    /// focus handlers and ButtonClick each check them before use.
    /// </summary>
    public class TolerancesFragment : SolvarixPropertyFragment
    {
        /// <summary>
        /// Resolved once in the constructor; used to log the page start and any exception caught in
        /// SetCallback.
        /// </summary>
        private readonly DiagnosticsService diagnostics;
        /// <summary>
        /// Set by SetCallback only when the attaching context implements the interface; both
        /// ButtonClick branches call it without a null check, so the host must implement it.
        /// </summary>
        private MainActivityCallback mainActivityCallback;
        /// <summary>
        /// Resolved in the constructor; UpdateHints skips every hint when it is null, and
        /// ButtonClick uses it for warnings and as the argument to ModelSerialiser.Save.
        /// </summary>
        private ISolvarix solvarix;
        private View rootView;
        /// <summary>
        /// Each of the six fields pairs with one stored limit on the calibration or stakeout model
        /// and with one focus handler of its own.
        /// </summary>
        private EditText calibrationHorizontalEdit;
        private EditText calibrationVerticalEdit;
        private EditText stakeoutHorizontalEdit;
        private EditText stakeoutVerticalEdit;
        private EditText verifyHorizontalEdit;
        private EditText verifyVerticalEdit;
        // The metres texts TryConvertToMetres has written, so a field holding one is not converted again.
        private readonly HashSet<string> metresTexts = new HashSet<string>();

        /// <summary>
        /// Both services are fetched here, before any lifecycle call, so they are ready for
        /// OnAttach, OnCreateView and the handlers.
        /// </summary>
        public TolerancesFragment()
        {
            diagnostics = DependencyManager.Get<DiagnosticsService>();
            solvarix = DependencyManager.Get<ISolvarix>();
        }

        /// <summary>
        /// From API level 23 the platform calls OnAttach(Context), whose base call also reaches
        /// this overload, so returning here keeps SetCallback to one run per attach; on older
        /// levels only this overload is called.
        /// </summary>
        public override void OnAttach(Activity activity)
        {
            base.OnAttach(activity);
            if ((int)Build.VERSION.SdkInt > 22)
            {
                return;
            }

            SetCallback(activity);
        }

        /// <summary>
        /// Runs on levels that call the Context overload; the callback is taken after the base
        /// attach has finished.
        /// </summary>
        public override void OnAttach(Context activity)
        {
            base.OnAttach(activity);

            SetCallback(activity);
        }

        /// <summary>
        /// Stores the context as the callback only when it implements MainActivityCallback; any
        /// other context leaves the field as it was. An exception is logged as a UI exception and
        /// not rethrown.
        /// </summary>
        private void SetCallback(Context context)
        {
            try
            {
                if (context is MainActivityCallback)
                {
                    mainActivityCallback = context as MainActivityCallback;
                }
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex, "", DiagnosticsTypes.DiagnosticsLevel.UI_Exception);
            }
        }

        /// <summary>
        /// Builds the page: the six limit fields, whose hints show the stored limits, and the OK and
        /// Cancel buttons ButtonClick serves.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager adds the returned view to
            // container itself.
            rootView = inflater.Inflate(Resource.Layout.TolerancesFragmentLayout, container, false);
            diagnostics.CommonDiagnostics("Fragment", "Tolerances started");

            calibrationHorizontalEdit = rootView.FindViewById<EditText>(Resource.Id.CalibHLimitVal);
            calibrationVerticalEdit = rootView.FindViewById<EditText>(Resource.Id.CalibVLimitVal);
            stakeoutHorizontalEdit = rootView.FindViewById<EditText>(Resource.Id.StakeFineHLimitVal);
            stakeoutVerticalEdit = rootView.FindViewById<EditText>(Resource.Id.StakeFineVLimitVal);
            verifyHorizontalEdit = rootView.FindViewById<EditText>(Resource.Id.VerifyHLimitVal);
            verifyVerticalEdit = rootView.FindViewById<EditText>(Resource.Id.VerifyVLimitVal);
            // Each field has its own handler, so a focus change converts only that field's text.
            calibrationHorizontalEdit.FocusChange += CalibrationHorizontalFocusChange;
            calibrationVerticalEdit.FocusChange += CalibrationVerticalFocusChange;
            stakeoutHorizontalEdit.FocusChange += StakeoutHorizontalFocusChange;
            stakeoutVerticalEdit.FocusChange += StakeoutVerticalFocusChange;
            verifyHorizontalEdit.FocusChange += VerifyHorizontalFocusChange;
            verifyVerticalEdit.FocusChange += VerifyVerticalFocusChange;
            // Called after the fields are found, since UpdateHints skips any field that is still
            // null.
            UpdateHints();

            // OK and Cancel share ButtonClick, which tells them apart only by the ButtonFunction
            // set here, so each assignment must come before its Click hookup is used.
            SolvarixButton okButton = rootView.FindViewById<SolvarixButton>(GUI.Droid.Resource.Id.OK);
            okButton.ButtonFunction = M_buttonbarfunc.OK;
            okButton.Click += ButtonClick;
            SolvarixButton cancelButton = rootView.FindViewById<SolvarixButton>(GUI.Droid.Resource.Id.Cancel);
            cancelButton.ButtonFunction = M_buttonbarfunc.Cancel;
            cancelButton.Click += ButtonClick;
            return rootView;
        }

        public override void ReferenceStrings()
        {

        }

        /// <summary>
        /// Reads the stored limits and the current distance unit again, so the hints follow any
        /// change made while the page was hidden.
        /// </summary>
        public override void BackToScreen()
        {
            UpdateHints();
        }

        /// <summary>
        /// Each hint is a stored limit, kept in metres, formatted by DisplayDistance in the current
        /// unit. Typed text is not touched: a hint shows only while its field is empty, and
        /// ButtonClick reads that hint back for an empty field.
        /// </summary>
        private void UpdateHints()
        {
            // Only the presence of solvarix is checked here; the values themselves come from
            // Model.Instance.
            if (solvarix != null)
            {
                // Each field is checked on its own, so the hints of fields that were found are
                // still set if another was not.
                if (calibrationHorizontalEdit != null)
                {
                    ((TextView)calibrationHorizontalEdit).Hint = Tools.SolvarixString.DisplayDistance(Model.Instance.CalibrationModel.GNSS_calibration_Hlimit, Model.Instance.UnitManager.distanceunit);
                }
                if (calibrationVerticalEdit != null)
                {
                    ((TextView)calibrationVerticalEdit).Hint = Tools.SolvarixString.DisplayDistance(Model.Instance.CalibrationModel.GNSS_calibration_Vlimit, Model.Instance.UnitManager.distanceunit);
                }
                if (stakeoutHorizontalEdit != null)
                {
                    ((TextView)stakeoutHorizontalEdit).Hint = Tools.SolvarixString.DisplayDistance(Model.Instance.StakeoutModel.stakeout_Hlimit, Model.Instance.UnitManager.distanceunit);
                }
                if (stakeoutVerticalEdit != null)
                {
                    ((TextView)stakeoutVerticalEdit).Hint = Tools.SolvarixString.DisplayDistance(Model.Instance.StakeoutModel.stakeout_Vlimit, Model.Instance.UnitManager.distanceunit);
                }
                if (verifyHorizontalEdit != null)
                {
                    ((TextView)verifyHorizontalEdit).Hint = Tools.SolvarixString.DisplayDistance(Model.Instance.StakeoutModel.verify_Hlimit, Model.Instance.UnitManager.distanceunit);
                }
                if (verifyVerticalEdit != null)
                {
                    ((TextView)verifyVerticalEdit).Hint = Tools.SolvarixString.DisplayDistance(Model.Instance.StakeoutModel.verify_Vlimit, Model.Instance.UnitManager.distanceunit);
                }
            }
        }

        /// <summary>
        /// The event fires on both gaining and losing focus, but only gaining it with non-empty
        /// text acts. A value typed, left and revisited becomes its metres text with three
        /// decimals; a further visit keeps that text because it is recorded in metresTexts. If
        /// conversion fails, the typed text stays.
        /// </summary>
        private void CalibrationHorizontalFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (calibrationHorizontalEdit != null)
            {
                if (e.HasFocus && !((TextView)calibrationHorizontalEdit).Text.Equals(""))
                {
                    if (TryConvertToMetres(((TextView)calibrationHorizontalEdit).Text, out var metres))
                    {
                        ((TextView)calibrationHorizontalEdit).Text = metres;
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as CalibrationHorizontalFocusChange, applied to the calibration vertical
        /// field.
        /// </summary>
        private void CalibrationVerticalFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (calibrationVerticalEdit != null)
            {
                if (e.HasFocus && !((TextView)calibrationVerticalEdit).Text.Equals(""))
                {
                    if (TryConvertToMetres(((TextView)calibrationVerticalEdit).Text, out var metres))
                    {
                        ((TextView)calibrationVerticalEdit).Text = metres;
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as CalibrationHorizontalFocusChange, applied to the stakeout horizontal
        /// field.
        /// </summary>
        private void StakeoutHorizontalFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (stakeoutHorizontalEdit != null)
            {
                if (e.HasFocus && !((TextView)stakeoutHorizontalEdit).Text.Equals(""))
                {
                    if (TryConvertToMetres(((TextView)stakeoutHorizontalEdit).Text, out var metres))
                    {
                        ((TextView)stakeoutHorizontalEdit).Text = metres;
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as CalibrationHorizontalFocusChange, applied to the stakeout vertical field.
        /// </summary>
        private void StakeoutVerticalFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (stakeoutVerticalEdit != null)
            {
                if (e.HasFocus && !((TextView)stakeoutVerticalEdit).Text.Equals(""))
                {
                    if (TryConvertToMetres(((TextView)stakeoutVerticalEdit).Text, out var metres))
                    {
                        ((TextView)stakeoutVerticalEdit).Text = metres;
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as CalibrationHorizontalFocusChange, applied to the verify horizontal field.
        /// </summary>
        private void VerifyHorizontalFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (verifyHorizontalEdit != null)
            {
                if (e.HasFocus && !((TextView)verifyHorizontalEdit).Text.Equals(""))
                {
                    if (TryConvertToMetres(((TextView)verifyHorizontalEdit).Text, out var metres))
                    {
                        ((TextView)verifyHorizontalEdit).Text = metres;
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as CalibrationHorizontalFocusChange, applied to the verify vertical field.
        /// </summary>
        private void VerifyVerticalFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (verifyVerticalEdit != null)
            {
                if (e.HasFocus && !((TextView)verifyVerticalEdit).Text.Equals(""))
                {
                    if (TryConvertToMetres(((TextView)verifyVerticalEdit).Text, out var metres))
                    {
                        ((TextView)verifyVerticalEdit).Text = metres;
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites a field's text from the chosen distance unit to metres so the field holds what
        /// ButtonClick saves. Returns false and leaves metresText empty when the text is a metres
        /// text this method wrote before or does not parse; the caller then keeps the text as it is.
        /// </summary>
        private bool TryConvertToMetres(string text, out string metresText)
        {
            bool converted = false;
            string result = "";
            // An out parameter must be set before any return, so it is assigned here before the
            // early return below.
            metresText = result;

            // Text this method wrote below is taken as already in metres. This stops a field from
            // being converted a second time each time it regains focus. For example, "2.5" is
            // converted to "0.762", and that "0.762" is then kept.
            if (text.Contains("."))
            {
                // The match is on the exact string, so "0.762" and "0.7620" count as different
                // texts here.
                if (metresTexts.Contains(text))
                {
                    converted = false;
                }
                else
                {
                    converted = true;
                }
            }
            else
            {
                // A text with no dot cannot be one written below, because F3 in the invariant
                // culture always has a dot; so "3", for instance, always goes on to conversion.
                converted = true;
            }

            if (!converted)
            {
                return converted;
            }

            try
            {
                // Parsing uses the invariant culture, so the decimal mark is a dot whatever the
                // device locale; text that is not a number throws and is caught below.
                double value = Convert.ToDouble(text, CultureInfo.InvariantCulture.NumberFormat);

                // Converts from the model's current distance unit, the same unit UpdateHints uses
                // to format the hints.
                value = SolvarixUnits.ConvertToMetres(value, Model.Instance.UnitManager.distanceunit);

                // Three fixed decimals (e.g. 3.048 gives "3.048"); the text is remembered for the
                // check above.
                metresText = value.ToString("F3", CultureInfo.InvariantCulture.NumberFormat);
                // HashSet.Add ignores a text already present; nothing in this class clears the
                // set, so it lasts as long as the fragment.
                metresTexts.Add(metresText);
            }
            catch
            {
                // Any exception from parsing or converting ends as false with metresText still
                // empty, so callers keep the original text.
                converted = false;
            }

            return converted;
        }

        /// <summary>
        /// Reads a field's text as metres, converting it first unless it is already in metres form.
        /// </summary>
        private double ReadFieldMetres(string text)
        {
            // Text already recorded as metres, or text that fails to convert, keeps its original
            // form and is parsed as is; text that cannot be parsed then throws here, and
            // ButtonClick catches it.
            if (TryConvertToMetres(text, out var metres))
            {
                text = metres;
            }
            return Convert.ToDouble(text, CultureInfo.InvariantCulture.NumberFormat);
        }

        /// <summary>
        /// OK parses all six fields before anything is written. A field with text is converted to
        /// metres unless it is already in the metres form its focus handler writes. An empty field falls back to
        /// its hint, which is in the display unit, so the hint is converted to metres. If any field
        /// fails, the model is left unchanged and the screen stays open.
        /// </summary>
        private void ButtonClick(object sender, EventArgs e)
        {
            // Starting from the stored limits lets a field that was never found keep its stored
            // value when all six are written back.
            double calibrationHLimit = Model.Instance.CalibrationModel.GNSS_calibration_Hlimit;
            double calibrationVLimit = Model.Instance.CalibrationModel.GNSS_calibration_Vlimit;
            double stakeoutHLimit = Model.Instance.StakeoutModel.stakeout_Hlimit;
            double stakeoutVLimit = Model.Instance.StakeoutModel.stakeout_Vlimit;
            double verifyHLimit = Model.Instance.StakeoutModel.verify_Hlimit;
            double verifyVLimit = Model.Instance.StakeoutModel.verify_Vlimit;
            // Set by any field that fails and checked only after all six have been read, so either
            // every limit is written or none is.
            bool hasError = false;

            // sender must be a SolvarixButton; any other sender fails the cast. Functions other than
            // OK and Cancel do nothing.
            switch (((SolvarixButton)sender).ButtonFunction)
            {
                // Each field is read in its own try, so one bad field does not stop the others
                // from being checked, and each bad field raises its own warning.
                case M_buttonbarfunc.OK:
                    {
                        if (calibrationHorizontalEdit != null)
                        {
                            try
                            {
                                // Empty text means the field was left alone, so its hint stands in
                                // for the stored value.
                                if (!((TextView)calibrationHorizontalEdit).Text.Equals(string.Empty))
                                {
                                    calibrationHLimit = ReadFieldMetres(((TextView)calibrationHorizontalEdit).Text);
                                }
                                else
                                {
                                    // The hint is the DisplayDistance text from UpdateHints; if it
                                    // does not parse as a plain invariant number, the catch treats
                                    // the field as invalid.
                                    calibrationHLimit = SolvarixUnits.ConvertToMetres(Convert.ToDouble(((TextView)calibrationHorizontalEdit).Hint, CultureInfo.InvariantCulture.NumberFormat), Model.Instance.UnitManager.distanceunit);
                                }
                            }
                            catch
                            {
                                // The warning does not close the page, so the user can correct the
                                // field and press OK again.
                                solvarix.messx_SimpleWarning(GetString(Resource.String.Incomplete), GetString(Resource.String.Invalid_value));
                                hasError = true;
                            }
                        }
                        // Same steps as the calibration horizontal field, for the calibration
                        // vertical limit.
                        if (calibrationVerticalEdit != null)
                        {
                            try
                            {
                                if (!((TextView)calibrationVerticalEdit).Text.Equals(string.Empty))
                                {
                                    calibrationVLimit = ReadFieldMetres(((TextView)calibrationVerticalEdit).Text);
                                }
                                else
                                {
                                    calibrationVLimit = SolvarixUnits.ConvertToMetres(Convert.ToDouble(((TextView)calibrationVerticalEdit).Hint, CultureInfo.InvariantCulture.NumberFormat), Model.Instance.UnitManager.distanceunit);
                                }
                            }
                            catch
                            {
                                solvarix.messx_SimpleWarning(GetString(Resource.String.Incomplete), GetString(Resource.String.Invalid_value));
                                hasError = true;
                            }
                        }
                        // Same steps again, for the stakeout horizontal limit.
                        if (stakeoutHorizontalEdit != null)
                        {
                            try
                            {
                                if (!((TextView)stakeoutHorizontalEdit).Text.Equals(string.Empty))
                                {
                                    stakeoutHLimit = ReadFieldMetres(((TextView)stakeoutHorizontalEdit).Text);
                                }
                                else
                                {
                                    stakeoutHLimit = SolvarixUnits.ConvertToMetres(Convert.ToDouble(((TextView)stakeoutHorizontalEdit).Hint, CultureInfo.InvariantCulture.NumberFormat), Model.Instance.UnitManager.distanceunit);
                                }
                            }
                            catch
                            {
                                solvarix.messx_SimpleWarning(GetString(Resource.String.Incomplete), GetString(Resource.String.Invalid_value));
                                hasError = true;
                            }
                        }
                        // Same steps again, for the stakeout vertical limit.
                        if (stakeoutVerticalEdit != null)
                        {
                            try
                            {
                                if (!((TextView)stakeoutVerticalEdit).Text.Equals(string.Empty))
                                {
                                    stakeoutVLimit = ReadFieldMetres(((TextView)stakeoutVerticalEdit).Text);
                                }
                                else
                                {
                                    stakeoutVLimit = SolvarixUnits.ConvertToMetres(Convert.ToDouble(((TextView)stakeoutVerticalEdit).Hint, CultureInfo.InvariantCulture.NumberFormat), Model.Instance.UnitManager.distanceunit);
                                }
                            }
                            catch
                            {
                                solvarix.messx_SimpleWarning(GetString(Resource.String.Incomplete), GetString(Resource.String.Invalid_value));
                                hasError = true;
                            }
                        }
                        // Same steps again, for the verify horizontal limit.
                        if (verifyHorizontalEdit != null)
                        {
                            try
                            {
                                if (!((TextView)verifyHorizontalEdit).Text.Equals(string.Empty))
                                {
                                    verifyHLimit = ReadFieldMetres(((TextView)verifyHorizontalEdit).Text);
                                }
                                else
                                {
                                    verifyHLimit = SolvarixUnits.ConvertToMetres(Convert.ToDouble(((TextView)verifyHorizontalEdit).Hint, CultureInfo.InvariantCulture.NumberFormat), Model.Instance.UnitManager.distanceunit);
                                }
                            }
                            catch
                            {
                                solvarix.messx_SimpleWarning(GetString(Resource.String.Incomplete), GetString(Resource.String.Invalid_value));
                                hasError = true;
                            }
                        }
                        // Same steps again, for the verify vertical limit.
                        if (verifyVerticalEdit != null)
                        {
                            try
                            {
                                if (!((TextView)verifyVerticalEdit).Text.Equals(string.Empty))
                                {
                                    verifyVLimit = ReadFieldMetres(((TextView)verifyVerticalEdit).Text);
                                }
                                else
                                {
                                    verifyVLimit = SolvarixUnits.ConvertToMetres(Convert.ToDouble(((TextView)verifyVerticalEdit).Hint, CultureInfo.InvariantCulture.NumberFormat), Model.Instance.UnitManager.distanceunit);
                                }
                            }
                            catch
                            {
                                solvarix.messx_SimpleWarning(GetString(Resource.String.Incomplete), GetString(Resource.String.Invalid_value));
                                hasError = true;
                            }
                        }
                        // Reached after all six reads; a single failure leaves every limit on the
                        // model as it was.
                        if (!hasError)
                        {
                            Model.Instance.CalibrationModel.GNSS_calibration_Hlimit = calibrationHLimit;
                            Model.Instance.CalibrationModel.GNSS_calibration_Vlimit = calibrationVLimit;
                            Model.Instance.StakeoutModel.stakeout_Hlimit = stakeoutHLimit;
                            Model.Instance.StakeoutModel.stakeout_Vlimit = stakeoutVLimit;
                            Model.Instance.StakeoutModel.verify_Hlimit = verifyHLimit;
                            Model.Instance.StakeoutModel.verify_Vlimit = verifyVLimit;

                            // Both saves run only after all six limits are set on the model.
                            ModelSerialiser.Save(solvarix);
                            ModelSerialiser.ForceSaveConfigFile();

                            // The page closes only on success; after an error the user stays on
                            // it.
                            mainActivityCallback.ShowMapView();
                        }
                    }
                    break;

                // Cancel writes nothing to the model and saves nothing; it only returns to the map
                // view.
                case M_buttonbarfunc.Cancel:
                    {
                        mainActivityCallback.ShowMapView();
                    }
                    break;
            }
        }

        /// <summary>
        /// Implemented by the host activity so this page can switch back to the map; SetCallback
        /// takes it from the attaching context.
        /// </summary>
        public interface MainActivityCallback
        {
            void ShowMapView();
        }
    }
}
