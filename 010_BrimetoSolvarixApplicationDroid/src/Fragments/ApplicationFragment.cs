/*
 * Shows the stored application settings in checkboxes, spinners and a text field, and writes any
 * changes back when OK is pressed. The settings covered are point numbering, projection reduction,
 * area height reduction and average height, the stakeout threshold, and the horizontal and
 * vertical units. OnCreateView finds the views, wires the handlers and calls RefreshSettings to
 * load stored values; BackToScreen reloads them each time the page returns. While the page is
 * open, two spinner handlers keep the chosen threshold index and area height reduction type in
 * fields. OnButtonClick compares those fields and the other controls with the stored state, writes
 * only what differs, saves the config file, and hands control back to the host through
 * MainActivityCallback.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.Core.Base;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.StringExtension;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;

namespace Brimeto.Solvarix.Application.Droid.Fragments
{
    /// <summary>
    /// The host activity is expected to implement MainActivityCallback, because OnButtonClick calls
    /// it for both buttons without a further check.
    /// </summary>
    public class ApplicationFragment : SolvarixPropertyFragment
    {
        /// <summary>
        /// Resolved once in the constructor from DependencyManager; every caught exception on this
        /// page is passed here with an empty message.
        /// </summary>
        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics;
        private readonly ICoordinateSystemManager coordinateSystemManager;

        /// <summary>
        /// Set by SetCallback only when the attached context implements MainActivityCallback;
        /// otherwise it keeps its previous value, which is null at first.
        /// </summary>
        private MainActivityCallback callback;
        private readonly ISolvarix solvarix;

        private View rootView;
        private CheckBox pointNumberCheckBox;
        private CheckBox projectionReductionCheckBox;
        private Spinner thresholdSpinner;
        private Spinner horizontalUnitSpinner;
        private Spinner verticalUnitSpinner;
        private Spinner areaHeightSpinner;
        private EditText areaHeightEditText;
        /// <summary>
        /// The pending choice from the area height spinner, filled in by OnSpinnerItemSelected and
        /// compared with coordinateSystemManager when OK is pressed.
        /// </summary>
        private AreaHeightReductionType areaHeightReductionType;
        /// <summary>
        /// A stakeout threshold index, not a spinner row: row 0 holds index 14, for example. The
        /// constructor sets it to 0 and RefreshSettings overwrites it from StakeoutModel.
        /// </summary>
        private int thresholdIndex;
        /// <summary>
        /// The spinner rows of the stored units, recorded by SelectUnits. OK changes a unit only
        /// when the selected row differs from these.
        /// </summary>
        private int horizontalUnitIndex;
        private int verticalUnitIndex;

        public ApplicationFragment()
        {
            diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
            coordinateSystemManager = DependencyManager.Get<ICoordinateSystemManager>();
            solvarix = DependencyManager.Get<ISolvarix>();
            rootView = null;
            pointNumberCheckBox = null;
            thresholdSpinner = null;
            thresholdIndex = 0;
            // -1 matches no spinner row, so until SelectUnits runs, any selection would count as a
            // change.
            horizontalUnitIndex = -1;
            verticalUnitIndex = -1;
        }

        public override void OnAttach(Activity activity)
        {
            base.OnAttach(activity);
            // From API 23 the platform also delivers OnAttach(Context), which sets the callback
            // there. This overload therefore sets it only on API 22 and lower, where the Context
            // overload is not called.
            if ((int)Build.VERSION.SdkInt > 22)
            {
                return;
            }
            this.SetCallback(activity);
        }

        public override void OnAttach(Context activity)
        {
            base.OnAttach(activity);
            this.SetCallback(activity);
        }
        private void SetCallback(Context context)
        {
            try
            {
                // The is test makes the as cast non-null here; a host that does not implement the
                // interface leaves callback untouched.
                if (context is MainActivityCallback)
                {
                    callback = context as MainActivityCallback;
                }
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex, "");
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false, so container only supplies layout parameters and the fragment
            // machinery adds the returned view itself.
            rootView = inflater.Inflate(Resource.Layout.ApplicationFragmentLayout, container, false);
            pointNumberCheckBox = rootView.FindViewById<CheckBox>(Resource.Id.PointNumberingCheck);
            projectionReductionCheckBox = rootView.FindViewById<CheckBox>(Resource.Id.CheckProjectionReduction);
            thresholdSpinner = rootView.FindViewById<Spinner>(Resource.Id.spinner);
            horizontalUnitSpinner = rootView.FindViewById<Spinner>(Resource.Id.spinnerHorizontalUnits);
            verticalUnitSpinner = rootView.FindViewById<Spinner>(Resource.Id.spinnerVerticalUnits);
            areaHeightSpinner = rootView.FindViewById<Spinner>(Resource.Id.spinner_area_height);
            areaHeightEditText = rootView.FindViewById<EditText>(Resource.Id.AvgAreaHeightValue);
            // The spinners report the stored values they are set to, then the user's choice; a
            // threshold row stands for the index GetThresholdPosition maps to it.
            areaHeightSpinner.ItemSelected += OnSpinnerItemSelected;
            // Worked example: choosing row 3 ("1m" or "3 ft.") stores index 10, and
            // GetThresholdPosition(10) returns 3, so the two tables are inverses of each other.
            thresholdSpinner.ItemSelected += (sender, e) => thresholdIndex = new[] { 14, 13, 12, 10, 11, 0, 1, 2, 3, 4 }[e.Position];
            // This must come after every FindViewById above, because RefreshSettings dereferences
            // the checkboxes and spinners directly.
            RefreshSettings();

            // OK stores the page and returns to the map; the reset button only returns.
            SolvarixButton okButton = rootView.FindViewById<SolvarixButton>(GUI.Droid.Resource.Id.OK);
            // The ButtonFunction tags let the single OnButtonClick handler tell the two buttons
            // apart.
            okButton.ButtonFunction = M_buttonbarfunc.app_title;
            okButton.Click += OnButtonClick;
            SolvarixButton resetButton = rootView.FindViewById<SolvarixButton>(Resource.Id.DeleteCache);
            resetButton.ButtonFunction = M_buttonbarfunc.reset_cache;
            resetButton.Click += OnButtonClick;
            return rootView;
        }

        /// <summary>
        /// Fills in localised label, prompt and button texts. If any lookup throws, the exception
        /// is logged and the labels after it keep their layout text.
        /// </summary>
        public override void ReferenceStrings()
        {
            try
            {
                rootView.FindViewById<TextView>(Resource.Id.label_qualityhelp).Text = Resources.GetString(Resource.String.ApplicationMessages_QualityHelp);
                ((TextView)rootView.FindViewById<SolvarixButton>(Resource.Id.launch_help)).Text = Resources.GetString(Resource.String.ApplicationMessages_QualityHelpButton);
                rootView.FindViewById<Spinner>(Resource.Id.spinner_area_height).Prompt = Resources.GetString(Resource.String.ApplicationMessages_AreaReductionHeightSettingPrompt);
                rootView.FindViewById<TextView>(Resource.Id.label_units).Text = Resources.GetString(Resource.String.ApplicationMessages_DistanceUnitsSetting);
                rootView.FindViewById<TextView>(Resource.Id.label_vert_units).Text = Resources.GetString(Resource.String.ApplicationMessages_HeightUnitsSetting);
                rootView.FindViewById<TextView>(Resource.Id.label_azimuth).Text = Resources.GetString(Resource.String.ApplicationMessages_AzimuthSetting);
                rootView.FindViewById<TextView>(Resource.Id.label_important).Text = Resources.GetString(Resource.String.ApplicationMessages_ImportantWarning);
                rootView.FindViewById<TextView>(Resource.Id.label_warning).Text = Resources.GetString(Resource.String.ApplicationMessages_ImportantWarning2);
                rootView.FindViewById<TextView>(Resource.Id.label_area_height).Text = Resources.GetString(Resource.String.ApplicationMessage_AreaReductionHeightSettingLabel);
                rootView.FindViewById<TextView>(Resource.Id.label_points_detection_settings).Text = Resources.GetString(Resource.String.NearbyPointsDetectionSettingLabel);
                rootView.FindViewById<TextView>(Resource.Id.label_distance_threshold).Text = Resources.GetString(Resource.String.DistanceThresholdSettingLabel);
                rootView.FindViewById<TextView>(Resource.Id.label_pointer_camera).Text = Resources.GetString(Resource.String.ApplicationMessages_PointerCamera);
                rootView.FindViewById<TextView>(Resource.Id.label_pointer_zp).Text = Resources.GetString(Resource.String.ApplicationMessage_XML_Pointer);
                rootView.FindViewById<TextView>(Resource.Id.label_show_pnr).Text = Resources.GetString(Resource.String.ApplicationMessage_showPointNumberRanges);
                ((TextView)rootView.FindViewById<SolvarixButton>(Resource.Id.DeleteCache)).Text = Resources.GetString(Resource.String.ApplicationMessages_Reset);
                rootView.FindViewById<TextView>(Resource.Id.resetCacheLabel).Text = Resources.GetString(Resource.String.ApplicationMessages_ResetLabel);
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex, "");
            }
        }

        /// <summary>
        /// Reloads the stored values when the page is shown again, so unsaved control changes from
        /// an earlier visit, such as one left through the reset button, are discarded.
        /// </summary>
        public override void BackToScreen()
        {
            RefreshSettings();
        }
        /// <summary>
        /// Each adapter is installed before its SetSelection call, because a selection refers to
        /// the rows just set up. The threshold labels depend on the current distance unit, so they
        /// are rebuilt on every refresh.
        /// </summary>
        private void RefreshSettings()
        {
            pointNumberCheckBox.Checked = Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.pointnumberactive;
            bool projectionReduction = coordinateSystemManager.projectionreduction;
            projectionReductionCheckBox.Checked = projectionReduction;
            SetupAreaHeight();
            if (areaHeightSpinner != null)
            {
                // The enum's integer value is used directly as the row. Its order therefore has to
                // match the rows built in SetupAreaHeight and decoded in OnSpinnerItemSelected.
                areaHeightSpinner.SetSelection((int)solvarix.Store.SurveyStaticPropertyModel.AreaHeightReductionType);
            }
            SetupThresholds();
            // Set directly as well as through the spinner event, so the field is correct even
            // before the selection event fires.
            thresholdIndex = Brimeto.Solvarix.Core.Model.Model.Instance.StakeoutModel.stakeout_threshold_index;
            // For example, stored index 0 maps to row 5, shown as "25 ft." or "10m"; an unknown
            // index falls back to row 3.
            thresholdSpinner.SetSelection(GetThresholdPosition(thresholdIndex));
            SetupUnits();
            SelectUnits();
        }
        private void SetupAreaHeight()
        {
            if (areaHeightSpinner != null)
            {
                // The row order is fixed: 0 Normal, 1 Corrected, 2 Calculated.
                // OnSpinnerItemSelected decodes the same positions.
                List<string> options = new List<string>(3)
                {
                  Resources.GetString(Resource.String.ApplicationMessages_NormalOption),
                  Resources.GetString(Resource.String.ApplicationMessages_CorrectedOption),
                  Resources.GetString(Resource.String.ApplicationMessages_CalculatedOption)
                };
                ArrayAdapter<string> adapter = new ArrayAdapter<string>(rootView.Context, Resource.Layout.list_item_text_view_smaller_text, options);
                areaHeightSpinner.Adapter = adapter;
            }
            if (areaHeightEditText != null)
            {
                double averageHeight = solvarix.Store.SurveyStaticPropertyModel.AvgProjectionHeight;
                // Three decimals with the invariant culture, so the separator is always a point
                // whatever the device locale: 123.4567 becomes "123.457".
                areaHeightEditText.Text = averageHeight.ToString("F3", NumberFormatInfo.InvariantInfo);
            }
        }
        private void SetupThresholds()
        {
            if (thresholdSpinner != null)
            {
                List<string> thresholds = new List<string>(5);
                // FEET and USFEET share the foot list; any other distance unit gets the metre
                // list. Row order must match the position-to-index array in OnCreateView and the
                // value tables in OnButtonClick, where both lists run from smallest to largest.
                switch (Brimeto.Solvarix.Core.Model.Model.Instance.UnitManager.distanceunit)
                {
                  case DistUnitType.FEET:
                  case DistUnitType.USFEET:
                    thresholds.Add("0.5 ft.");
                    thresholds.Add("1 ft.");
                    thresholds.Add("1.5 ft.");
                    thresholds.Add("3 ft.");
                    thresholds.Add("15 ft.");
                    thresholds.Add("25 ft.");
                    thresholds.Add("50 ft.");
                    thresholds.Add("100 ft.");
                    thresholds.Add("150 ft.");
                    thresholds.Add("200 ft.");
                    break;
                  default:
                    thresholds.Add("0.25m");
                    thresholds.Add("0.50m");
                    thresholds.Add("0.75m");
                    thresholds.Add("1m");
                    thresholds.Add("5m");
                    thresholds.Add("10m");
                    thresholds.Add("20m");
                    thresholds.Add("30m");
                    thresholds.Add("50m");
                    thresholds.Add("100m");
                    break;
                }
                ArrayAdapter<string> thresholdAdapter = new ArrayAdapter<string>(rootView.Context, Resource.Layout.list_item_text_view_smaller_text, thresholds);
                thresholdSpinner.Adapter = thresholdAdapter;
            }
        }
        private void SetupUnits()
        {
            try
            {
                // The rows are 0 metres, 1 feet, 2 US feet and 3 inches, the same order
                // SelectUnits writes and OnButtonClick reads. The vertical list below stops at US
                // feet.
                List<string> horizontalUnits = new List<string>()
                {
                  Resources.GetString(Resource.String.unit_metres),
                  Resources.GetString(Resource.String.unit_feet),
                  Resources.GetString(Resource.String.unit_usfeet),
                  Resources.GetString(Resource.String.unit_inches)
                };
                horizontalUnitSpinner.Adapter = new ArrayAdapter<string>(rootView.Context, Resource.Layout.list_item_text_view_smaller_text, horizontalUnits);
                List<string> verticalUnits = new List<string>()
                {
                  Resources.GetString(Resource.String.unit_metres),
                  Resources.GetString(Resource.String.unit_feet),
                  Resources.GetString(Resource.String.unit_usfeet)
                };
                ArrayAdapter<string> verticalAdapter = new ArrayAdapter<string>(rootView.Context, Resource.Layout.list_item_text_view_smaller_text, verticalUnits);
                verticalUnitSpinner.Adapter = verticalAdapter;
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex, "");
            }
        }
        /// <summary>
        /// Inverse of the row-to-index array in OnCreateView. Indices 14, 13, 12, 10 and 11 are the
        /// five small thresholds in rising order, and 0 to 4 are the five large ones. Any other
        /// index falls back to row 3, which is index 10 (1m or 3 ft.).
        /// </summary>
        private int GetThresholdPosition(int index)
        {
            int position = -1;
            switch (index)
            {
              case 0:
                position = 5;
                break;
              case 13:
                position = 1;
                break;
              case 14:
                position = 0;
                break;
              case 12:
                position = 2;
                break;
              case 11:
                position = 4;
                break;
              case 3:
                position = 8;
                break;
              case 1:
                position = 6;
                break;
              case 2:
                position = 7;
                break;
              case 10:
                position = 3;
                break;
              case 4:
                position = 9;
                break;
              default:
                position = 3;
                break;
            }
            return position;
        }
        private void SelectUnits()
        {
            try
            {
                // A unit the switch does not list leaves position at 0, the metres row; the
                // vertical switch below does the same.
                int position = 0;
                DistUnitType unit = coordinateSystemManager.crsHorizontalUnit;
                switch (unit)
                {
                    case DistUnitType.METRES:
                        position = 0;
                        break;
                    case DistUnitType.FEET:
                        position = 1;
                        break;
                    case DistUnitType.USFEET:
                        position = 2;
                        break;
                    case DistUnitType.Inches:
                        position = 3;
                        break;
                }
                // Remembered so that OK acts only when the user has picked a different row.
                horizontalUnitIndex = position;
                horizontalUnitSpinner.SetSelection(position);

                position = 0;
                unit = coordinateSystemManager.crsVerticallUnit;
                switch (unit)
                {
                    case DistUnitType.METRES:
                        position = 0;
                        break;
                    case DistUnitType.FEET:
                        position = 1;
                        break;
                    case DistUnitType.USFEET:
                        position = 2;
                        break;
                }
                verticalUnitIndex = position;
                verticalUnitSpinner.SetSelection(position);
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex, "");
            }
        }
        /// <summary>
        /// Position 1 maps to Corrected and position 2 to Calculated; any other position, including
        /// 0, maps to None.
        /// </summary>
        private void OnSpinnerItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            int position = e.Position;
            switch (position)
            {
                default:
                    areaHeightReductionType = AreaHeightReductionType.None;
                    break;
                case 2:
                    areaHeightReductionType = AreaHeightReductionType.Calculated;
                    break;
                case 1:
                    areaHeightReductionType = AreaHeightReductionType.Corrected;
                    break;
            }
        }

        /// <summary>
        /// Both buttons end with ShowMapView, but only the OK function stores anything.
        /// </summary>
        private void OnButtonClick(object sender, EventArgs e)
        {
            switch (((SolvarixButton)sender).ButtonFunction)
            {
                case M_buttonbarfunc.app_title:
                    double currentThreshold;
                    currentThreshold = Brimeto.Solvarix.Core.Model.Model.Instance.StakeoutModel.stakeout_threshold;
                    double threshold = currentThreshold;
                    if (thresholdSpinner != null)
                    {
                        DistUnitType distanceUnit = Brimeto.Solvarix.Core.Model.Model.Instance.UnitManager.distanceunit;
                        // Turns the saved index into a distance. For feet units the labelled foot
                        // value goes through SolvarixUnits.ConvertToMetres; otherwise the metre
                        // value is used as is. For example, index 11 gives ConvertToMetres(15 ft)
                        // under feet and 5 under metres.
                        switch (distanceUnit)
                        {
                          case DistUnitType.FEET:
                          case DistUnitType.USFEET:
                            switch (thresholdIndex)
                            {
                              case 0:
                                threshold = SolvarixUnits.ConvertToMetres(25d, distanceUnit);
                                break;
                              case 1:
                                threshold = SolvarixUnits.ConvertToMetres(50d, distanceUnit);
                                break;
                              case 2:
                                threshold = SolvarixUnits.ConvertToMetres(100d, distanceUnit);
                                break;
                              case 3:
                                threshold = SolvarixUnits.ConvertToMetres(150d, distanceUnit);
                                break;
                              case 4:
                                threshold = SolvarixUnits.ConvertToMetres(200d, distanceUnit);
                                break;

                              case 10:
                                threshold = SolvarixUnits.ConvertToMetres(3d, distanceUnit);
                                break;
                              case 11:
                                threshold = SolvarixUnits.ConvertToMetres(15d, distanceUnit);
                                break;
                              case 12:
                                threshold = SolvarixUnits.ConvertToMetres(1.5d, distanceUnit);
                                break;
                              case 13:
                                threshold = SolvarixUnits.ConvertToMetres(1d, distanceUnit);
                                break;
                              case 14:
                                threshold = SolvarixUnits.ConvertToMetres(0.5d, distanceUnit);
                                break;
                              // The fallbacks of 3 ft and 1 m are the same row that
                              // GetThresholdPosition uses for an unknown index.
                              default:
                                threshold = SolvarixUnits.ConvertToMetres(3d, distanceUnit);
                                break;
                            }
                            break;
                          default:
                            switch (thresholdIndex)
                            {
                              case 0:
                                threshold = 10;
                                break;
                              case 1:
                                threshold = 20;
                                break;
                              case 2:
                                threshold = 30;
                                break;
                              case 3:
                                threshold = 50;
                                break;
                              case 4:
                                threshold = 100;
                                break;

                              case 10:
                                threshold = 1;
                                break;
                              case 11:
                                threshold = 5;
                                break;
                              case 12:
                                threshold = 0.75;
                                break;
                              case 13:
                                threshold = 0.5;
                                break;
                              case 14:
                                threshold = 0.25;
                                break;
                              default:
                                threshold = 1;
                                break;
                            }
                            break;
                        }
                        Brimeto.Solvarix.Core.Model.Model.Instance.StakeoutModel.stakeout_threshold_index = thresholdIndex;
                        Brimeto.Solvarix.Core.Model.Model.Instance.StakeoutModel.stakeout_threshold = threshold;
                        // Only the index is written to the config entry; the distance is derived
                        // from it again on each save.
                        config.UpdateEntry("SO_threshold", Brimeto.Solvarix.Core.Model.Model.Instance.StakeoutModel.stakeout_threshold_index);
                        // Saving on this page always turns fine circles off and the dynamic
                        // threshold on, whatever threshold was chosen.
                        Brimeto.Solvarix.Core.Model.Model.Instance.StakeoutModel.stakeout_showFineCircles = false;
                        Brimeto.Solvarix.Core.Model.Model.Instance.StakeoutModel.stakeout_dynamic_threshold = true;

                        // Each block from here compares the page with the stored state, so the
                        // config entries and the store's update methods are touched only when
                        // something actually changed.
                        if (coordinateSystemManager.projectionreduction != projectionReductionCheckBox.Checked)
                        {
                            coordinateSystemManager.projectionreduction = projectionReductionCheckBox.Checked;
                            config.UpdateEntry("ProjectionReduction", coordinateSystemManager.projectionreduction);
                            // The coordinate system is reconfigured after the flag is updated and
                            // before the store is told about the change.
                            solvarix.CoordinateSystem.SetupProjectionReduction();
                            solvarix.Store.ChangeProjectReductionType();
                        }

                        if (coordinateSystemManager.areaHeightReductionType != areaHeightReductionType)
                        {
                            coordinateSystemManager.areaHeightReductionType = areaHeightReductionType;
                            solvarix.Store.SurveyStaticPropertyModel.AreaHeightReductionType = areaHeightReductionType;
                            config.UpdateEntry("AreaHeightReductionType", (int)coordinateSystemManager.areaHeightReductionType);
                        }

                        if (areaHeightEditText != null)
                        {
                            double height;
                            // Text that does not parse becomes double.MinValue, which fails the
                            // next test, so the stored height stays as it is. For example, "abc"
                            // changes nothing, and "12.500" against a stored 12.5 is equal, so
                            // nothing is written either.
                            if (!SolvarixStringExtension.ConvertToDouble(areaHeightEditText.Text, out height))
                            {
                                height = double.MinValue;
                            }
                            if (height > double.MinValue)
                            {
                                double currentHeight = coordinateSystemManager.areaReductionHeight;
                                if (!currentHeight.Equals(height))
                                {
                                    coordinateSystemManager.areaReductionHeight = height;
                                    solvarix.Store.SurveyStaticPropertyModel.AvgProjectionHeight = height;
                                    config.UpdateEntry("AreaReductionHeight", coordinateSystemManager.areaReductionHeight);
                                }
                            }
                        }

                        // For an ArrayAdapter the row id equals the row position, so
                        // SelectedItemId can be compared with the remembered row index.
                        if (horizontalUnitSpinner.SelectedItemId != horizontalUnitIndex)
                        {
                            long selectedHorizontal = horizontalUnitSpinner.SelectedItemId;
                            // Position 3, inches, exists only in the horizontal list; an
                            // unexpected id falls back to metres.
                            switch (selectedHorizontal)
                            {
                                case 0:
                                    coordinateSystemManager.crsHorizontalUnit = DistUnitType.METRES;
                                    break;
                                case 1:
                                    coordinateSystemManager.crsHorizontalUnit = DistUnitType.FEET;
                                    break;
                                case 2:
                                    coordinateSystemManager.crsHorizontalUnit = DistUnitType.USFEET;
                                    break;
                                case 3:
                                    coordinateSystemManager.crsHorizontalUnit = DistUnitType.Inches;
                                    break;
                                default:
                                    coordinateSystemManager.crsHorizontalUnit = DistUnitType.METRES;
                                    break;
                            }
                            // Called only after the new unit is assigned, so the store sees the
                            // new value.
                            solvarix.Store.ChangeHorizontalUnits();
                        }

                        if (verticalUnitSpinner.SelectedItemId != verticalUnitIndex)
                        {
                            long selectedVertical = verticalUnitSpinner.SelectedItemId;
                            switch (selectedVertical)
                            {
                                case 0:
                                    coordinateSystemManager.crsVerticallUnit = DistUnitType.METRES;
                                    break;
                                case 1:
                                    coordinateSystemManager.crsVerticallUnit = DistUnitType.FEET;
                                    break;
                                case 2:
                                    coordinateSystemManager.crsVerticallUnit = DistUnitType.USFEET;
                                    break;
                                default:
                                    coordinateSystemManager.crsVerticallUnit = DistUnitType.METRES;
                                    break;
                            }
                            // As with the horizontal unit, no separate config entry is written for
                            // the unit at this point; the file save below follows.
                            solvarix.Store.ChangeVerticalUnits();
                        }
                        // Writes the config file once, after all entries have been updated.
                        ModelSerialiser.ForceSaveConfigFile();
                    }
                    // Runs even when thresholdSpinner is null. The point numbering state is passed
                    // to the host rather than stored on this page.
                    callback.PNRActiveState(pointNumberCheckBox.Checked);
                    callback.ShowMapView();
                    break;
                case M_buttonbarfunc.reset_cache:
                    callback.ShowMapView();
                    break;
            }
        }

        /// <summary>
        /// Implemented by the host activity and picked up in SetCallback. OnButtonClick uses it to
        /// report the point numbering choice and to return to the map.
        /// </summary>
        public interface MainActivityCallback
        {
            void ShowMapView();
            void PNRActiveState(bool state);
        }
    }
}
