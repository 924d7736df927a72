/*
 * Shows license information in a dialog whose visible sections depend on how many strings the
 * caller passes. OnCreateView inflates the layout, hides the loading, connection-error and
 * animation areas, and then fills or hides text sections based on the list size. The OK button
 * carries the ap_ok function, and its click handler runs the optional callback before dismissing.
 * Failures while building the view are logged at Mild level rather than thrown, so a partly set-up
 * view may still be returned.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    /// <summary>
    /// Each constructor resolves diagnostics from DependencyManager; the list and the callback are
    /// both optional and may stay null.
    /// </summary>
    public class LicenseInfoDialog : InSphereDialogFragment
    {
        private readonly IDiagnostics.IDiagnostics diagnostics;

        /// <summary>
        /// Set only in OnCreateView; ReferenceStrings and the lookups all depend on it.
        /// </summary>
        private View CurrentView;
        /// <summary>
        /// Its Count picks the layout variant in OnCreateView, and null leaves every text section
        /// untouched.
        /// </summary>
        private readonly List<string> _list;
        /// <summary>
        /// Runs on OK just before Dismiss; null means OK only closes the dialog.
        /// </summary>
        private readonly Action _callback;
        public LicenseInfoDialog()
        {
            diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            _list = null;
            _callback = null;
        }
        public LicenseInfoDialog(List<string> list)
        {
            diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            _callback = null;
            _list = list;
        }
        public LicenseInfoDialog(Action callback, List<string> list)
        {
            diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            _callback = callback;
            _list = list;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View v = base.OnCreateView(inflater, container, savedInstanceState);
            CurrentView = inflater.Inflate(Resource.Layout.dialog_apLicenseInfoWindow, container, false);

            Dialog.SetTitle(Resources.GetString(Resource.String.LICENSE_COMMON));

            //Hide all the unused controls
            try
            {
                CurrentView.FindViewById<LinearLayout>(Resource.Id.escape_loading_bar).Visibility = ViewStates.Gone;
                CurrentView.FindViewById<LinearLayout>(Resource.Id.escape_connection_error).Visibility = ViewStates.Gone;
                CurrentView.FindViewById<RelativeLayout>(Resource.Id.licenseanimation).Visibility = ViewStates.Gone;

                // A null list skips the switch entirely, so header, body and social media sections
                // keep their layout defaults.
                if (_list != null)
                {
                    // Index 0 is the license text, 1 the license info and 2 the information text.
                    // For example, ["A","B"] sets textViewLicense to "A" and textViewLicenseInfo
                    // to "B" and hides only the body.
                    switch (_list.Count)
                    {
                        // With one string, only the license line shows, and both the header and
                        // body sections are hidden.
                        case (1):
                            CurrentView.FindViewById<TextView>(Resource.Id.textViewLicense).Text = _list[0];
                            CurrentView.FindViewById<LinearLayout>(Resource.Id.llayoutLicenseInfoBody).Visibility = ViewStates.Gone;
                            CurrentView.FindViewById<LinearLayout>(Resource.Id.llayoutLicenseInfoHeader).Visibility = ViewStates.Gone;         
                            break;
                        case (2):
                            CurrentView.FindViewById<TextView>(Resource.Id.textViewLicense).Text = _list[0];
                            CurrentView.FindViewById<TextView>(Resource.Id.textViewLicenseInfo).Text = _list[1];
                           
                            CurrentView.FindViewById<LinearLayout>(Resource.Id.llayoutLicenseInfoBody).Visibility = ViewStates.Gone;            
                            break;
                        // With three strings, every section is filled and nothing is hidden.
                        case (3):
                            CurrentView.FindViewById<TextView>(Resource.Id.textViewLicense).Text = _list[0];
                            CurrentView.FindViewById<TextView>(Resource.Id.tv_information).Text = _list[2];
                            CurrentView.FindViewById<TextView>(Resource.Id.textViewLicenseInfo).Text = _list[1];                         
                            break;
                        // An empty list or one with more than three entries fills no text and
                        // hides the social media, header and body sections.
                        default:
                            CurrentView.FindViewById<LinearLayout>(Resource.Id.llayoutSocialMedia).Visibility = ViewStates.Gone;
                            CurrentView.FindViewById<LinearLayout>(Resource.Id.llayoutLicenseInfoHeader).Visibility = ViewStates.Gone;
                            CurrentView.FindViewById<LinearLayout>(Resource.Id.llayoutLicenseInfoBody).Visibility = ViewStates.Gone;
                            break;
                    }
                    
                }

                
                SolvarixButton Ok = CurrentView.FindViewById<SolvarixButton>(Resource.Id.btn_OK);
                // OK_Action checks this value, so the handler acts only for buttons tagged ap_ok.
                Ok.ButtonFunction = M_buttonbarfunc.ap_ok;
                Ok.Click += new EventHandler(this.OK_Action);
                CurrentView.FindViewById<SolvarixButton>(Resource.Id.btn_site).Visibility = ViewStates.Gone;
                


            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex, "LicenseInfoDialog", IDiagnostics.Types.DiagnosticsLevel.Mild);
            }

            return CurrentView;
        }

        /// <summary>
        /// Depends on CurrentView from OnCreateView; any exception here is logged as Mild rather
        /// than propagated.
        /// </summary>
        public override void ReferenceStrings()
        {
            try
            {
                ((TextView)CurrentView.FindViewById<SolvarixButton>(Resource.Id.btn_OK)).Text = this.Resources.GetString(Resource.String.AP_OK);
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex, "", IDiagnostics.Types.DiagnosticsLevel.Mild);
            }
        }

        /// <summary>
        /// The callback runs before Dismiss, so it executes while the dialog is still attached.
        /// </summary>
        private void OK_Action(object sender, EventArgs e)
        {

            M_buttonbarfunc tag = ((SolvarixButton)sender).ButtonFunction;
            
            if (tag == M_buttonbarfunc.ap_ok)
            {
                if (_callback != null)
                {
                    _callback();
                }
                Dismiss();
            }

        }

    }
}
