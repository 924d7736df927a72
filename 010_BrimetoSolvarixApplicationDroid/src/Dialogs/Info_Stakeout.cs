/*
 * Shows the outcome of a stakeout check in a dialog. It lists the horizontal and vertical limits
 * and errors in the current distance unit, with a good or bad icon for each. The constructor
 * stores the event arguments. OnCreateView inflates the layout, fills it through
 * ShowStakeoutResult, and wires the accept and restart buttons to one click handler.
 * ShowStakeoutResult also saves the operation type and either the GPS or the total-station node
 * into fields, and the click handler reads these later. Accept logs the saved point remotely,
 * restart discards or cancels the stakeout, and every click dismisses the dialog.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using System;
using System.Runtime;
using Brimeto.Solvarix.Application.Droid;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public class Info_Stakeout : InSphereDialogFragment
    {
        #region Private_members
        /// <summary>
        /// Resolved from the dependency container when the dialog object is constructed, through
        /// the field initializer.
        /// </summary>
        private readonly IDiagnostics.IDiagnostics diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
        private View rootView = null;
        /// <summary>
        /// When the parameterless constructor is used, this is an empty StakeoutAcceptEventArgs, so
        /// the dialog shows default values.
        /// </summary>
        private readonly StakeoutAcceptEventArgs stakeoutArgs;
        private Core.Model.TypesAndEnums.stakeoutoptype opType;
        /// <summary>
        /// isGps decides which node fields are filled. GPS fills gpsNode; otherwise tsNode and
        /// tsNodeCoord are filled. The other set stays unset.
        /// </summary>
        private bool isGps = false;
        private gpsnode gpsNode;
        private totstnnode tsNode;
        private Core.Model.TypesAndEnums.coord tsNodeCoord;
        #endregion
        #region Constructors
        public Info_Stakeout()
        {
            rootView = null;
            stakeoutArgs = new StakeoutAcceptEventArgs();
        }
        /// <summary>
        /// The given instance is kept by reference and only read when the view is created.
        /// </summary>
        public Info_Stakeout(StakeoutAcceptEventArgs e)
        {
            rootView = null;
            stakeoutArgs = e;

        }
        #endregion
        #region Overloaded_events
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            rootView = base.OnCreateView(inflater, container, savedInstanceState);
            // The inflated layout replaces the base view, and attachToRoot is false so the dialog
            // attaches it itself.
            rootView = inflater.Inflate(Resource.Layout.dlg_stakeout_info, container, false);
            if (rootView != null)
            {
                CurrentContext = rootView.Context;
            }
            // Runs before the null check below and reads rootView without checking it, so the
            // layout must have inflated.
            ShowStakeoutResult(stakeoutArgs);
            if (rootView != null)
            {
                // Both buttons share OnButtonClick, which switches on the ButtonFunction assigned
                // here.
                SolvarixButton Button_Acc = rootView.FindViewById<SolvarixButton>(Resource.Id.overflow_Acc);
                if (Button_Acc != null)
                {
                    Button_Acc.ButtonFunction = Core.Model.TypesAndEnums.M_buttonbarfunc.overpop_accept;
                    Button_Acc.Click += OnButtonClick;
                }
                SolvarixButton Button_go_home = rootView.FindViewById<SolvarixButton>(Resource.Id.overflow_Home);
                if (Button_go_home != null)
                {
                    Button_go_home.ButtonFunction = Core.Model.TypesAndEnums.M_buttonbarfunc.overpop_restart;
                    Button_go_home.Click += OnButtonClick;
                }
            }
            return rootView;
        }

        #endregion

        #region Private Reference data
        public override void ReferenceStrings()
        {
        }
        #endregion
        /// <summary>
        /// Fills the title, texts and icons from args and saves the state that OnButtonClick needs.
        /// Limits come from the stakeout model, and errors come from args. Missing views are
        /// skipped one by one.
        /// </summary>
        private void ShowStakeoutResult(StakeoutAcceptEventArgs args)
        {

            string hLimitText = "";
            string hErrText = "";
            double vLimit;
            string vLimitText = "";
            string vErrText = "";
            this.opType = args.OpType;
            this.isGps = args.IsGps;
            if (args.IsGps)
            {
                // A new node is built from the argument and kept for remote logging when the user
                // accepts.
                this.gpsNode = new gpsnode(args.node);
            }
            else
            {
                this.tsNode = new totstnnode(args.tsnode);
                this.tsNodeCoord.copyfrom(args.tsnodecoord);
            }
            // The title uses CLOSE_POINT_2 only when both the horizontal and vertical checks pass.
            // If either fails, it uses CLOSE_POINT_3.
            if (args.h_ok && args.v_ok)
            {
                Dialog.SetTitle(this.GetString(Resource.String.TEXT_STAKEOUT_CLOSE_POINT_2));
            }
            else
            {
                this.Dialog.SetTitle(this.GetString(Resource.String.TEXT_STAKEOUT_CLOSE_POINT_3));
            }
            ImageView imageView_h = this.rootView.FindViewById<ImageView>(Resource.Id.imageView_h_ok);
            ImageView imageView_v = this.rootView.FindViewById<ImageView>(Resource.Id.imageView_v_ok);
            TextView tv_h_limit = this.rootView.FindViewById<TextView>(Resource.Id.tv_h_limit);
            TextView tv_h_err = this.rootView.FindViewById<TextView>(Resource.Id.tv_h_err);
            TextView tv_v_limit = this.rootView.FindViewById<TextView>(Resource.Id.tv_v_limit);
            TextView tv_v_err = this.rootView.FindViewById<TextView>(Resource.Id.tv_v_err);
            // With opType verifysubmit the verify_Hlimit is shown; any other type shows
            // stakeout_Hlimit.
            double hLimit = Core.Model.Model.Instance.StakeoutModel.stakeout_Hlimit;
            if (this.opType == Core.Model.TypesAndEnums.stakeoutoptype.verifysubmit)
            {
                hLimit = Core.Model.Model.Instance.StakeoutModel.verify_Hlimit;
            }
            SolvarixString.DisplayDistance(hLimit, ref hLimitText, Core.Model.Model.Instance.UnitManager.distanceunit, 3);
            if (tv_h_limit != null)
            {
                // The text reads as the formatted value, a space, then args.unitsuffix.
                tv_h_limit.Text = string.Concat(new string[]
                {
                    hLimitText,
                    " ",
                    args.unitsuffix
                });
            }
            SolvarixString.DisplayDistance(args.h_err, ref hErrText, Core.Model.Model.Instance.UnitManager.distanceunit, 3);
            if (tv_h_err != null)
            {
                tv_h_err.Text = string.Concat(new string[]
                {
                    hErrText,
                    " ",
                    args.unitsuffix
                });
            }
            if (imageView_h != null)
            {
                // The names keep a leading '#', which GetDrawableByName strips before the resource
                // lookup.
                imageView_h.SetImageDrawable(this.GetDrawableByName(args.h_ok ? "#AS_GOOD" : "#AS_BAD"));
            }
            // When usevert is false, the vertical row shows fixed zero texts and a good icon
            // whatever v_ok holds.
            if (args.usevert)
            {
                // Chooses the vertical limit by opType, the same way as the horizontal one.
                if (this.opType == Core.Model.TypesAndEnums.stakeoutoptype.verifysubmit)
                {
                    vLimit = Core.Model.Model.Instance.StakeoutModel.verify_Vlimit;
                }
                else
                {
                    vLimit = Core.Model.Model.Instance.StakeoutModel.stakeout_Vlimit;
                }
                SolvarixString.DisplayDistance(vLimit, ref vLimitText, Core.Model.Model.Instance.UnitManager.distanceunit, 3);
                if (tv_v_limit != null)
                {
                    tv_v_limit.Text = string.Concat(new string[]
                    {
                        vLimitText,
                        " ",
                        args.unitsuffix
                    });
                }
                SolvarixString.DisplayDistance(args.v_err, ref vErrText, Core.Model.Model.Instance.UnitManager.distanceunit, 3);
                if (tv_v_err != null)
                {
                    tv_v_err.Text = string.Concat(new string[]
                    {
                        vErrText,
                        " ",
                        args.unitsuffix
                    });
                }
                if (imageView_v != null)
                {
                    imageView_v.SetImageDrawable(this.GetDrawableByName(args.v_ok ? "#AS_GOOD" : "#AS_BAD"));
                    return;
                }
            }
            else
            {
                if (tv_v_limit != null)
                {
                    tv_v_limit.Text = "0.000 " + args.unitsuffix;
                }
                if (tv_v_err != null)
                {
                    tv_v_err.Text = "0.000 " + args.unitsuffix;
                }
                if (imageView_v != null)
                {
                    imageView_v.SetImageDrawable(this.GetDrawableByName("#AS_GOOD"));
                }
            }
        }
        /// <summary>
        /// Acts on the ButtonFunction of the sender. Accept logs the saved GPS or total-station
        /// point with opType and accept mode. Restart calls HandleBackPressedOrDiscard for GPS, or
        /// sends Stakeout_Cancel otherwise. Any other function only closes the dialog.
        /// </summary>
        private void OnButtonClick(object sender, EventArgs e)
        {
            Core.Model.TypesAndEnums.M_buttonbarfunc buttonFunction = ((SolvarixButton)sender).ButtonFunction;
            if (buttonFunction != Core.Model.TypesAndEnums.M_buttonbarfunc.overpop_restart)
            {
                if (buttonFunction == Core.Model.TypesAndEnums.M_buttonbarfunc.overpop_accept)
                {
                    if (this.isGps)
                    {
                        Core.Model.Model.Instance.ApplicationManager.iSolvarix.RemotelogStakeoutGPSpoint(this.gpsNode, this.opType, VerifyAcceptMode.accept);
                    }
                    else
                    {
                        Core.Model.Model.Instance.ApplicationManager.iSolvarix.RemotelogStakeoutTSpoint(this.tsNode, this.tsNodeCoord, this.opType, VerifyAcceptMode.accept);
                    }
                }
            }
            else if (this.isGps)
            {
                Core.Model.Model.Instance.ApplicationManager.iSolvarix.Stakeout.HandleBackPressedOrDiscard();
            }
            else
            {
                Core.Model.Model.Instance.ApplicationManager.iSolvarix.SendGeneralSignal(this, GeneralSignal.Stakeout_Cancel);
            }
            // Reached on every path, so the dialog closes after any button.
            this.Dismiss();
        }
        /// <summary>
        /// Looks up a drawable by the name of a field on Resource.Drawable using reflection. For
        /// example, "#AS_GOOD" looks up field AS_GOOD. It returns null for a null or empty name, an
        /// id of zero or less, or any exception, including a missing field.
        /// </summary>
        private Drawable GetDrawableByName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            string drawableName = name.TrimStart(new char[]
            {
                '#'
            });
            Drawable drawable;
            try
            {
                int resId = (int)typeof(Resource.Drawable).GetField(drawableName).GetValue(null);
                if (resId <= 0)
                {
                    return null;
                }
                // Loads the drawable with the hosting Activity as the context.
                drawable = ContextCompat.GetDrawable(this.Activity, resId);
            }
            catch
            {
                return null;
            }
            return drawable;
        }
    }
}
