/*
 * Reuses the base picker's grid of buttons for a stakeout menu with one active entry. OnCreateView
 * takes the view built by the base class, turns the first button into a scan-result action and
 * hides the rest, then wires clicks through ButtonEvents. Button_Click reacts only to that
 * function tag, producing a stakeout report and closing the dialog.
 */
using System;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Base;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public class StakeoutPickerDialog : SolvarixPickerDialog
    {
        private View _view;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var x = base.OnCreateView(inflater, container, savedInstanceState);
            _view = x;

            // If the base picker built no view, no button is configured.
            if(_view == null)
            {
                return null;
            }

            // CurrentContext is set before the drawable lookup below, which loads the icon through
            // it.
            var currentContext = _view.Context;
            CurrentContext = currentContext;
            // Only the first button stays active: it is relabelled, tagged with mnuScanRTKResult
            // so Button_Click can recognise it, and given a top icon.
            if(SolvarixButton0 != null)
            {
                ((TextView)SolvarixButton0).Text = GetString(Resource.String.App_LabelScanRtkResult);
                SolvarixButton0.ButtonFunction = M_buttonbarfunc.mnuScanRTKResult;
                ((TextView)SolvarixButton0).SetCompoundDrawablesWithIntrinsicBounds(null, ContextCompat.GetDrawable(CurrentContext, Resource.Drawable.svg_export_rtk_outline), null, null);
            }
            // Buttons 1 and 2 are Invisible and keep their space, while 3 to 8 are Gone and free
            // theirs.
            if(SolvarixButton1 != null)
            {
                ((View)SolvarixButton1).Visibility = ViewStates.Invisible;
            }
            if (SolvarixButton2 != null)
            {
                ((View)SolvarixButton2).Visibility = ViewStates.Invisible;
            }
            if (SolvarixButton3 != null)
            {
                ((View)SolvarixButton3).Visibility = ViewStates.Gone;
            }
            if (SolvarixButton4 != null)
            {
                ((View)SolvarixButton4).Visibility = ViewStates.Gone;
            }
            if (SolvarixButton5 != null)
            {
                ((View)SolvarixButton5).Visibility = ViewStates.Gone;
            }
            if (SolvarixButton6 != null)
            {
                ((View)SolvarixButton6).Visibility = ViewStates.Gone;
            }
            if (SolvarixButton7 != null)
            {
                ((View)SolvarixButton7).Visibility = ViewStates.Gone;
            }
            if (SolvarixButton8 != null)
            {
                ((View)SolvarixButton8).Visibility = ViewStates.Gone;
            }

            ButtonEvents(_view);

            return _view;
        }

        public override void ReferenceStrings()
        {
            Dialog.SetTitle(GetString(Resource.String.App_LabelStakeout));
        }

        protected override void Button_Click(object sender, EventArgs e)
        {
            var pb = (SolvarixButton)sender;
            if (pb == null)
            {
                return;
            }

            // Builds a report from the application's iSolvarix instance, prepares it, runs
            // DoStakeoutResult with true and closes; any other function tag is ignored.
            if (pb.ButtonFunction == M_buttonbarfunc.mnuScanRTKResult)
            {
                var reporter = new StakeoutReport(Model.Instance.ApplicationManager.iSolvarix);
                reporter.Prepare();
                reporter.DoStakeoutResult(true);
                Dismiss();
            }
        }
    }
}
