/*
 * Shows the accept dialog for a staked-out or verified point. It compares the horizontal error,
 * and the vertical error when that axis is used, against the limits for the operation type, marks
 * each axis with a good or bad image and preselects a point-change mode. OnCreateView inflates the
 * layout, fills the three-entry mode spinner, wires both buttons to one click handler and then
 * calls SetData with the event arguments given at construction. The spinner handler keeps
 * mode_selected current. Save passes the copied GPS or total-station node, together with that
 * mode, to the model for logging, while Cancel discards the stakeout or closes its canvas instead.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Application.GUI.Droid.Controls;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;
using static Xamarin.Essentials.Permissions;


namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public class Info_Verify : InSphereDialogFragment
    {
        #region fields and properties
        private readonly IDiagnostics.IDiagnostics diagnosticsManager;
        private ISolvarix solvarixModel;
        private View contentView;
        private Spinner spinner1;
        /// <summary>
        /// Starting mode only: every branch of SetData replaces it, and the spinner handler updates
        /// it on each selection.
        /// </summary>
        VerifyAcceptMode mode_selected = VerifyAcceptMode.OverwritePointNorthEastHeight;

        /// <summary>
        /// Event arguments that OnCreateView passes to SetData; the parameterless constructor
        /// supplies a freshly constructed instance.
        /// </summary>
        readonly Core.Model.StakeoutAcceptEventArgs args_;
        stakeoutoptype optype_;
        bool isGPS_;
        /// <summary>
        /// When true, SetData preselects adding a new point instead of deriving the mode from the
        /// check results.
        /// </summary>
        bool defaultToNew;
        Core.Model.Nodes.gpsnode isNode;
        totstnnode tsnode_;
        Brimeto.Solvarix.Core.Model.TypesAndEnums.coord tsnodecoord_;

        #endregion fields and properties

        #region constructors and destructor
        /// <summary>
        /// Android recreates fragments through a public parameterless constructor; this one
        /// defaults to preselecting the add-new-point mode.
        /// </summary>
        public Info_Verify()
        {
            diagnosticsManager = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();

            args_ = new Core.Model.StakeoutAcceptEventArgs();
            contentView = null;
            solvarixModel = Core.Model.Model.Instance.ApplicationManager.iSolvarix;
            defaultToNew = true;
        }

        /// <summary>
        /// Normal entry point: keeps the stakeout results to display and whether the add-new-point
        /// mode is preselected.
        /// </summary>
        public Info_Verify(Core.Model.StakeoutAcceptEventArgs e, bool defaultToNew)
        {
            diagnosticsManager = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();

            this.solvarixModel = Core.Model.Model.Instance.ApplicationManager.iSolvarix;
            this.contentView = null;
            args_ = e;
            this.defaultToNew = defaultToNew;
        }
        #endregion constructors and destructor

        #region public methods
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base call records a context and tints the platform title divider; its view is
            // discarded and the inflated layout is returned instead.
            View v = base.OnCreateView(inflater, container, savedInstanceState);
            contentView = inflater.Inflate(Resource.Layout.layout_accept_no_tol, container, false);
            if (contentView != null) CurrentContext = contentView.Context;

            solvarixModel = Core.Model.Model.Instance.ApplicationManager.iSolvarix;

            // Without a layout none of the views below can be found, so null is returned and no
            // data is set.
            if (contentView == null) return contentView;

            spinner1 = contentView.FindViewById<Spinner>(Resource.Id.spAccState_mode);

            // The spinner is filled before SetData selects an index in it.
            this.FillSpinner1();

            SolvarixButton buttonOK = contentView.FindViewById<SolvarixButton>(Resource.Id.btnAccState_OK);
            buttonOK.ButtonFunction = M_buttonbarfunc.B2011_ButtonCustom;
            buttonOK.Click += this.OKClick;

            // Hooked before SetData, so the SetSelection there can also raise ItemSelected. Both
            // paths give the same mode.
            spinner1.ItemSelected += Spinner1_ItemSelected;

            SolvarixButton buttonCancel = contentView.FindViewById<SolvarixButton>(Resource.Id.btnAccState_cancel);
            buttonCancel.ButtonFunction = M_buttonbarfunc.B2012_ButtonCustom;
            // Cancel shares the OK handler, which tells the two buttons apart by their
            // ButtonFunction.
            buttonCancel.Click += this.OKClick;

            this.SetData(args_);

            return contentView;
        }

        public override void ReferenceStrings()
        {
            // Runs from the base OnResume after the view exists; a failure while finding or
            // setting a view is reported to diagnostics instead of being thrown.
            try
            {
                contentView.FindViewById<TextView>(Resource.Id.lblAccept_State).Text = this.GetString(Resource.String.D0098_AcceptState_Caption);
                contentView.FindViewById<TextView>(Resource.Id.txtAccState_O_caption).Text = this.GetString(Resource.String.D0098_Accept_OLimit);
                contentView.FindViewById<TextView>(Resource.Id.txtAccState_Herror_caption).Text = this.GetString(Resource.String.D0098_Accept_Error);
                contentView.FindViewById<TextView>(Resource.Id.txtAccState_Hlimit_caption).Text = this.GetString(Resource.String.D0098_Accept_Limit);
                contentView.FindViewById<TextView>(Resource.Id.txtAccState_Verror_caption).Text = this.GetString(Resource.String.D0098_Accept_Error);
                contentView.FindViewById<TextView>(Resource.Id.txtAccState_Vlimit_caption).Text = this.GetString(Resource.String.D0098_Accept_Limit);
                contentView.FindViewById<TextView>(Resource.Id.txtAccState_Opos_caption).Text = this.GetString(Resource.String.D0098_Accept_OPosition);
                ((Button)contentView.FindViewById<SolvarixButton>(Resource.Id.btnAccState_OK)).Text = this.GetString(Resource.String.General_Save);
                ((Button)contentView.FindViewById<SolvarixButton>(Resource.Id.btnAccState_cancel)).Text = this.GetString(Resource.String.General_Cancel);
                contentView.FindViewById<Spinner>(Resource.Id.spAccState_mode).Prompt = this.GetString(Resource.String.D0098_Accept_OLimit);
            }
            catch (Exception ex)
            {
                diagnosticsManager.CommonDiagnostics(ex);
            }
        }

        public void SetData(Core.Model.StakeoutAcceptEventArgs e)
        {
            // Only the node for the point's kind is copied, and OKClick later reads the one that
            // matches isGPS_.
            optype_ = e.OpType;
            isGPS_ = e.IsGps;
            if (isGPS_)
            {
                //Copy parameters for gps
                isNode = new gpsnode(e.node);
            }
            else
            {
                //Copy parameters for total station
                tsnode_ = new totstnnode(e.tsnode);
                tsnodecoord_.copyfrom(e.tsnodecoord);
            }

            //Update title
            if ((e.h_ok == false) || (e.v_ok == false))
            {
                // The title shows bad when either axis fails (a target without height passes the
                // vertical check).
                Dialog.SetTitle(this.GetString(Resource.String.D0098_BAD));
            }
            else
            {
                Dialog.SetTitle(this.GetString(Resource.String.D0098_GOOD));
            }

            //set image
            var horizonatalImage = contentView.FindViewById<ImageView>(Resource.Id.imgAccState_H);
            var verticalImage = contentView.FindViewById<ImageView>(Resource.Id.imgAccState_V);
            //Data
            var horizontalLimit = contentView.FindViewById<TextView>(Resource.Id.txtAccState_H);
            var horizontalError = contentView.FindViewById<TextView>(Resource.Id.txtAccState_H_caption);
            var verticalLimit = contentView.FindViewById<TextView>(Resource.Id.txtAccState_V);
            var verticalError = contentView.FindViewById<TextView>(Resource.Id.txtAccState_V_caption);


            string limitString = null;
            // A verify submission is measured against the verify limits and any other operation
            // against the stakeout limits, each formatted in the current distance unit.
            if (optype_ == stakeoutoptype.verifysubmit)
            {
                SolvarixString.DisplayDistance(Core.Model.Model.Instance.StakeoutModel.verify_Hlimit, ref limitString,
                    Core.Model.Model.Instance.UnitManager.distanceunit);
                horizontalLimit.Text = limitString + " " + e.unitsuffix;
            }
            else
            {
                SolvarixString.DisplayDistance(Core.Model.Model.Instance.StakeoutModel.stakeout_Hlimit,  ref limitString,
                    Core.Model.Model.Instance.UnitManager.distanceunit);
                horizontalLimit.Text = limitString + " " + e.unitsuffix;
            }

            string errorString = null;
            // The measured error uses the same unit and suffix as the limit, so the two values can
            // be compared directly.
            SolvarixString.DisplayDistance(e.h_err,  ref errorString,
                Core.Model.Model.Instance.UnitManager.distanceunit);
            horizontalError.Text = errorString + " " + e.unitsuffix;

            horizonatalImage.SetImageDrawable(e.h_ok ? GetDrawableById("#AS_GOOD") : GetDrawableById("#AS_BAD"));

            if (e.usevert)
            {
                if (optype_ == stakeoutoptype.verifysubmit)
                {
                    SolvarixString.DisplayDistance(Core.Model.Model.Instance.StakeoutModel.verify_Vlimit, ref limitString,
                        Core.Model.Model.Instance.UnitManager.distanceunit);
                    verticalLimit.Text = limitString + " " + e.unitsuffix;
                }
                else
                {
                    SolvarixString.DisplayDistance(Core.Model.Model.Instance.StakeoutModel.stakeout_Vlimit, ref limitString,
                        Core.Model.Model.Instance.UnitManager.distanceunit);
                    verticalLimit.Text = limitString + " " + e.unitsuffix;
                }

                SolvarixString.DisplayDistance(e.v_err, ref errorString,
                    Core.Model.Model.Instance.UnitManager.distanceunit);
                verticalError.Text = errorString + " " + e.unitsuffix;

                verticalImage.SetImageDrawable(e.v_ok ? GetDrawableById("#AS_GOOD") : GetDrawableById("#AS_BAD"));
            }
            else
            {
                // Without a vertical check, the vertical row shows zeros and the good image.
                verticalLimit.Text = "0.000 " + e.unitsuffix;
                verticalError.Text = "0.000 " + e.unitsuffix;
                verticalImage.SetImageDrawable(GetDrawableById("#AS_GOOD"));
            }

            // The index chosen here must match the entry order from FillSpinner1: 0 full position,
            // 1 horizontal only, 2 new point.
            int modeChecked;
            //If Auto point append 
            if (defaultToNew)
            { 
                mode_selected = VerifyAcceptMode.AddNewUpwardPointAtRecordedGNSSPosition;
                modeChecked = 2;
            }
            else
            {
                // Worked cases: h_ok, usevert and v_ok all true give a full overwrite at index 0;
                // h_ok true with usevert false, or with v_ok false, gives horizontal-only at index
                // 1; h_ok false gives no change.
                if (e.h_ok && e.usevert && e.v_ok)
                {
                    mode_selected = VerifyAcceptMode.OverwritePointNorthEastHeight;
                    modeChecked = 0;
                }
                else if (e.h_ok && (!(e.usevert && e.v_ok)))
                {
                    mode_selected = VerifyAcceptMode.OverwritePointNothEast;
                    modeChecked = 1;
                }
                else
                {
                    // The spinner shows index 0, and its report of that index keeps this mode
                    // (Spinner1_ItemSelected); only the user's pick of an entry replaces it.
                    mode_selected = VerifyAcceptMode.DoNotMakeAnyPointChanges;
                    modeChecked = 0;
                }
            }
            spinner1.SetSelection(modeChecked);

        }

        #endregion public methods

        #region private methods

        private void FillSpinner1() { FillSpinner1(spinner1); }
        /// <summary>
        /// Builds the three mode entries in the index order that SetData and Spinner1_ItemSelected
        /// rely on; a null spinner is left unfilled.
        /// </summary>
        private void FillSpinner1(Spinner spin)
        {
            if (spin != null)
            {
                List<string> colors = new List<string>(3);

                colors.Add(this.GetString(Resource.String.D0098_ChangeFullPosition));
                colors.Add(this.GetString(Resource.String.D0098_ChangeHorizontalOnly));
                colors.Add(this.GetString(Resource.String.D0098_AddNewPointAtUpPosition));

                var adapter = new ArrayAdapter<string>(contentView.Context, Resource.Layout.spinner_prompt6, colors);
                spin.Adapter = adapter;
            }
        }

        /// <summary>
        /// Save (B2011) logs the point with the chosen mode through the GPS or total-station call
        /// that matches isGPS_. Cancel (B2012) discards a GPS stakeout or signals that the
        /// total-station canvas should close. Any other button function returns without dismissing
        /// the dialog.
        /// </summary>
        void OKClick(object sender, EventArgs e)
        {
            SolvarixButton i = (SolvarixButton)sender;
            switch (i.ButtonFunction)
            {
                case M_buttonbarfunc.B2011_ButtonCustom:
                    if (isGPS_)
                        solvarixModel.RemotelogStakeoutGPSpoint(isNode, optype_, mode_selected);
                    else
                        solvarixModel.RemotelogStakeoutTSpoint(tsnode_, tsnodecoord_, optype_, mode_selected);
                    break;

                case M_buttonbarfunc.B2012_ButtonCustom:
                    if (isGPS_ == true)
                    {
                        solvarixModel.Stakeout.HandleBackPressedOrDiscard();
                    }
                    if (isGPS_ == false)
                        solvarixModel.SendGeneralSignal(this, GeneralSignal.CloseChildCanvas);
                    break;

                default: return;
            };

            Dismiss();
        }

        /// <summary>
        /// Maps spinner indexes back to modes in FillSpinner1's order; an index outside 0 to 2
        /// means no change.
        /// </summary>
        void Spinner1_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            switch (e.Position)
            {
                case 0:
                   // The spinner reports the index SetData chose; for a point failing its checks that is no change.
                   if (mode_selected != VerifyAcceptMode.DoNotMakeAnyPointChanges)
                       mode_selected = VerifyAcceptMode.OverwritePointNorthEastHeight;//full coords
                    break;

                case 1:
                   mode_selected = VerifyAcceptMode.OverwritePointNothEast;//H only
                    break;

                case 2:
                   mode_selected = VerifyAcceptMode.AddNewUpwardPointAtRecordedGNSSPosition;
                    break;

                default:
                 mode_selected = VerifyAcceptMode.DoNotMakeAnyPointChanges;//no change
                    break;

            }

        }

        /// <summary>
        /// Resolves a name such as "#AS_GOOD" by stripping the leading '#' and reading the matching
        /// static field of Resource.Drawable by reflection.
        /// </summary>
        Drawable GetDrawableById(string iString)
        {
            Drawable d = null;

            if (iString != "")
            {
                string drawableName = iString.TrimStart('#');

                try
                {
                    // Type.GetField returns null for an unknown name, so GetValue then throws, the
                    // catch yields a null drawable, and SetImageDrawable leaves the image empty.
                    var fildId = (int)typeof(Resource.Drawable).GetField(drawableName).GetValue(null);

                    // Only positive resource ids are loaded; any other id also returns null.
                    if (fildId > 0)
                    {
                        d = ContextCompat.GetDrawable((Android.Content.Context)Activity, fildId);
                    }
                }
                catch (Exception e)
                {
                    d = null;
                }

            }
            return d;
        }
        #endregion private methods
    }
}
