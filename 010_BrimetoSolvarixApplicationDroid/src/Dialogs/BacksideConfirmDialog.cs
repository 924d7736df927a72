/*
 * Shows a confirmation dialog for one survey station. It displays the station's name and its
 * easting, northing and elevation in the coordinate system's units, and lets the user pick which
 * distance dimensions to use. The constructor flags choose the title and decide whether the
 * dimension spinner appears. OnCreateView builds the view and wires both buttons, and
 * ReferenceStrings fills the field labels from rootView, so it depends on OnCreateView having run.
 * A button click reports through the callback at most once, then clears it and dismisses the
 * dialog.
 */
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    /// <summary>
    /// Confirmation dialog to Confirm a Backsight Station
    /// </summary>
    public class BacksideConfirmDialog : InSphereDialogFragment
    {
        private readonly IDiagnostics.IDiagnostics diagnostics;
        private readonly ICoordinateSystemManager coordinateSystemManager;
        private View rootView;
        private readonly ISolvarix solvarix;

        /// <summary>
        /// To return is TPSPoint changed by user
        /// </summary>
        private Action<DialogResult, object> callback;
        /// <summary>
        /// Holds the three dimension options, but it is hidden for stand points, and buttons_Click
        /// reads its selected position to pick the reported DimValue.
        /// </summary>
        private Spinner dimSpinner;
        private bool standPoint;
        private bool knownStation;
        /// <summary>
        /// Stays -1 when the parameterless constructor is used, which also leaves standPoint and
        /// knownStation false and callback null.
        /// </summary>
        private int stationIndex = -1;

        /// <summary>
        /// Dim value of Horizontal and Vertical distances
        /// </summary>
        public DimValue dimValue;
        /// <summary>
        /// Read only in OnCreateView, where it helps choose the title.
        /// </summary>
        private OperationMode operationMode;

        public BacksideConfirmDialog()
        {
            diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            coordinateSystemManager = DependencyManager.Get<ICoordinateSystemManager>();
            // With no callback, both buttons only dismiss the dialog and report nothing.
            callback = null;
            solvarix = Model.Instance.ApplicationManager.iSolvarix;
        }

        /// <summary>
        /// nodeIndex is the store index of the station whose name and coordinates are shown.
        /// returnCallback receives OK with the chosen DimValue, or Saved with DV_DISABLED.
        /// </summary>
        public BacksideConfirmDialog(bool isStandPoint, bool isKnownStation, OperationMode mode, int nodeIndex, Action<DialogResult, object> returnCallback)
        {
            diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            // Read in OnCreateView as the store index for both the displayed coordinates and the
            // displayed name.
            stationIndex = nodeIndex;
            standPoint = isStandPoint;
            operationMode = mode;
            knownStation = isKnownStation;
            callback = returnCallback;
            coordinateSystemManager = DependencyManager.Get<ICoordinateSystemManager>();
            solvarix = Model.Instance.ApplicationManager.iSolvarix;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base view is replaced by the inflated layout below; it is what remains in
            // rootView only if inflation throws, and in that case null is returned anyway.
            rootView = base.OnCreateView(inflater, container, savedInstanceState);
            // Title precedence: a stand point wins over Backsight mode, which wins over
            // knownStation; the last two branches set the same string, so any non-stand-point
            // outside Backsight mode gets the IdentifyPoint title.
            if (standPoint)
            {
                Dialog.SetTitle(GetString(Resource.String.TPSDialog_StandPoint_Menu_Label));
            }
            else if (operationMode == OperationMode.Backsight)
            {
                Dialog.SetTitle(GetString(Resource.String.Heading_BacksightStation_Confirm));
            }
            else if (knownStation)
            {
                Dialog.SetTitle(GetString(Resource.String.IdentifyPoint_Backsight_Confirm_Menu_Label));
            }
            else
            {
                Dialog.SetTitle(GetString(Resource.String.IdentifyPoint_Backsight_Confirm_Menu_Label));
            }
            try
            {
                rootView = inflater.Inflate(Resource.Layout.BacksideConfirmDialog, container, attachToRoot: false);
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex);
                // Returning null after logging means no buttons are wired and no coordinates are
                // shown.
                return null;
            }
            // Back presses and outside touches do not close the dialog, so the change and save
            // buttons are the way out.
            Cancelable = false;

            SolvarixButton solvarixButton = (SolvarixButton)rootView.FindViewById(Resource.Id.button_change);
            solvarixButton.ButtonFunction = M_buttonbarfunc.change;
            solvarixButton.Click += buttons_Click;

            SolvarixButton solvarixButton2 = (SolvarixButton)rootView.FindViewById(Resource.Id.button_save);
            solvarixButton2.ButtonFunction = M_buttonbarfunc.save;
            solvarixButton2.Click += buttons_Click;

            string description = string.Empty;
            string description2 = string.Empty;
            string description3 = string.Empty;
            // DisplayCoordinates fills the three strings by ref with the easting, northing and
            // elevation text of this coordinate.
            coord stationCoord = solvarix.Store.coordAtIndex(stationIndex);
            DistUnitType horizontalUnitType = coordinateSystemManager.crsHorizontalUnit;
            DistUnitType verticallUnitType = coordinateSystemManager.crsVerticallUnit;
            SolvarixString.DisplayCoordinates(stationCoord, horizontalUnitType, verticallUnitType, 3, ref description, ref description2, ref description3);

            // Easting and northing take the horizontal unit suffix, while elevation takes the
            // vertical one, because the coordinate system can use different horizontal and
            // vertical units.
            rootView.FindViewById<TextView>(Resource.Id.textView_easting3).Text = description + " " + solvarix.GetSurveyUnitSuffix(horizontalUnitType);
            rootView.FindViewById<TextView>(Resource.Id.textView_northing3).Text = description2 + " " + solvarix.GetSurveyUnitSuffix(horizontalUnitType);
            rootView.FindViewById<TextView>(Resource.Id.textView_elevation3).Text = description3 + " " + solvarix.GetSurveyUnitSuffix(verticallUnitType);

            rootView.FindViewById<TextView>(Resource.Id.textView_name3).Text = solvarix.Store.GetPointDataFromNodeIndexOrResectionFixed(stationIndex, true, true);

            dimSpinner = rootView.FindViewById<Spinner>(Resource.Id.spinner_dim);

            if (standPoint)
            {
                // A stand point gets no adapter and no dimension choice, so dimValue keeps its
                // default here.
                dimSpinner.Visibility = ViewStates.Gone;
            }
            else
            {
                List<string> dimOptions = new List<string>();
                dimOptions.Add(GetString(Resource.String.BacksightConfirm_Dim_Vertical));
                dimOptions.Add(GetString(Resource.String.BacksightConfirm_Dim_Horizontal));
                dimOptions.Add(GetString(Resource.String.BacksightConfirm_Dim_Both));
                dimSpinner.Visibility = ViewStates.Visible;
                ArrayAdapter<string> adapter = new ArrayAdapter<string>(rootView.Context, Resource.Layout.Spinner, dimOptions);
                dimSpinner.Adapter = adapter;
                // Selection and dimValue are set together so they agree before any click: a known
                // station preselects position 1 (horizontal, DV_2D), any other station position 0
                // (vertical, DV_1D).
                dimSpinner.SetSelection(knownStation ? 1 : 0);
                dimValue = (knownStation ? DimValue.DV_2D : DimValue.DV_1D);
            }
            return rootView;
        }

        public override void ReferenceStrings()
        {
            try
            {
                // Only US feet switches the east and north headings to their US variants; the
                // elevation and name labels are the same in every unit.
                if (coordinateSystemManager.crsHorizontalUnit == DistUnitType.USFEET)
                {
                    rootView.FindViewById<TextView>(Resource.Id.textView_easting).Text = GetString(Resource.String.IdentifyPoint_East_Heading_US) + ":";
                    rootView.FindViewById<TextView>(Resource.Id.textView_northing).Text = GetString(Resource.String.IdentifyPoint_North_Heading_US) + ":";
                }
                else
                {
                    rootView.FindViewById<TextView>(Resource.Id.textView_easting).Text = GetString(Resource.String.IdentifyPoint_East_Heading) + ":";
                    rootView.FindViewById<TextView>(Resource.Id.textView_northing).Text = GetString(Resource.String.IdentifyPoint_North_Heading) + ":";
                }
                rootView.FindViewById<TextView>(Resource.Id.textView_elevation).Text = GetString(Resource.String.IdentifyPoint_Elevation_Heading) + ":";
                rootView.FindViewById<TextView>(Resource.Id.textView_name).Text = GetString(Resource.String.DialogID) + ":";
            }
            catch (Exception ex)
            {
                // On failure the exception is logged and any labels not yet set keep their layout
                // text.
                diagnostics.CommonDiagnostics(ex);
            }
        }

        private void buttons_Click(object sender, EventArgs e)
        {
            // Only the change and save functions are assigned in OnCreateView, so any other
            // function value falls through without action.
            switch (((SolvarixButton)sender).ButtonFunction)
            {
                case M_buttonbarfunc.change:
                    if (callback != null)
                    {
                        // Positions follow the adapter order: 0 vertical gives DV_1D, 1 horizontal
                        // gives DV_2D, and 2 both gives DV_3D. A spinner without an adapter, as
                        // for stand points, reports -1 and lands in the default DV_DISABLED.
                        switch (dimSpinner.SelectedItemPosition)
                        {
                            case 0:
                                dimValue = DimValue.DV_1D;
                                break;
                            case 1:
                                dimValue = DimValue.DV_2D;
                                break;
                            case 2:
                                dimValue = DimValue.DV_3D;
                                break;
                            default:
                                dimValue = DimValue.DV_DISABLED;
                                break;
                        }

                        // The DimValue is boxed as object, so the receiver must cast it back.
                        callback(DialogResult.OK, dimValue);
                    }
                    // Clearing the callback before dismissing stops a second tap from reporting a
                    // result again while the dialog is closing.
                    callback = null;
                    Dismiss();
                    break;
                case M_buttonbarfunc.save:
                    if (callback != null)
                    {
                        // Save never carries a distance choice; the caller always receives
                        // DimValue.DV_DISABLED with Saved.
                        callback(DialogResult.Saved, DimValue.DV_DISABLED);
                    }
                    // Cleared for the same reason as after change, so a repeated tap cannot report
                    // Saved twice.
                    callback = null;
                    Dismiss();
                    break;
            }
        }
    }
}
