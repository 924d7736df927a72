using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using System.Linq;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.TypesAndEnums;
using static Android.Views.View;

namespace Brimeto.Solvarix.Application.Droid.Fragments
{ 
    public class AboutFragment : SolvarixPropertyFragment
	{
		private readonly IDiagnostics.IDiagnostics diagnostics;
		private readonly IBrimetoLicensingV2 brimetoLicensing;
		/// <summary>
		/// Holds the inflated layout set in OnCreateView; ReferenceStrings reads it, so it is null
		/// until OnCreateView has run.
		/// </summary>
		View view;

		public AboutFragment()
		{
			diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
			brimetoLicensing = DependencyManager.Get<IBrimetoLicensingV2>();

        }
			
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
            view = base.OnCreateView(inflater, container, savedInstanceState);
            diagnostics.CommonDiagnostics("Fragment", "About started", DiagnosticsLevel.Critical);
            view = inflater.Inflate(Resource.Layout.FragmentAbout, container, false);

            // Compares exact runtime types, so padding is added only when the host is MainActivity
            // itself and not a subclass.
            if (((object)Activity).GetType() == typeof(MainActivity))
            {
                view = StatusAndActionBarPadding(view);
            }

            PackageManager manager = view.Context.PackageManager;


            string versionText = "";

            // Default texts: licLine1 stays as shown unless a Solvarix license is found; empty
            // second and third lines end up hidden.
            string licLine1 = "Solvarix for Android";
            string licLine2 = "";
            string licLine3 = "";
            // Set to false by the default switch case to stop the license loop early.
            bool shouldUpdate = true;

            try
            {
                PackageInfo info = manager.GetPackageInfo(view.Context.PackageName, 0);

                // For example, version name "2.3" and version code 41 give "<app name>: 2.3.41".
                versionText = versionText + Resources.GetString(Resource.String.brndAppName) + ": " + info.VersionName + "." + info.VersionCode;

                view.FindViewById<TextView>(Resource.Id.textClient).Text = versionText;

                // The MachineControl flavor shows one fixed license string and skips the
                // per-license loop, so lines two and three stay empty and are hidden.
                if (brimetoLicensing.LicenseFlavor == LicensingFlavor.MachineControl)
                {
                    licLine1 = Resources.GetString(Resource.String.brndLicense);
                }
                else
                {
                    using (var translateLicense = (from l in brimetoLicensing.LicenseInfos
                                                   where l.Type == LicenseTypes.Solvarix
                                                    || l.Type == LicenseTypes.Product
                                                   select l).GetEnumerator())
                    {
                        // Later licenses overwrite earlier ones, so the last Solvarix license in
                        // LicenseInfos decides licLine1 and licLine2 unless a default case ends
                        // the loop first.
                        while (translateLicense.MoveNext() && shouldUpdate)
                        {
                            if (translateLicense.Current.Type == LicenseTypes.Solvarix)
                            {
                                licLine1 = translateLicense.Current.LicenseName;
                                if (!string.IsNullOrEmpty(translateLicense.Current.SourceType))
                                {
                                    // For example, a SourceType of "DEMO-30" turns "Name" into
                                    // "Name (DEMO-30)".
                                    if (translateLicense.Current.SourceType.Contains("DEMO"))
                                    {
                                        licLine1 += " (" + translateLicense.Current.SourceType + ")";
                                    }
                                }
                            }
                            switch (translateLicense.Current.SubscriptionState)
                            {
                                case SubscriptionStates.Valid:
                                    if (translateLicense.Current.Type == LicenseTypes.Solvarix)
                                    {
                                        licLine2 = Resources.GetString(Resource.String.licenseValidUntil);
                                    }
                                    else
                                    {
                                        licLine3 = translateLicense.Current.LicenseName;
                                    }
                                    break;

                                // Expired and TrialActive share the same text; DaysUntilExpired of
                                // 12 yields ": 12 day(s)".
                                case SubscriptionStates.Expired:
                                case SubscriptionStates.TrialActive:
                                    if (translateLicense.Current.Type == LicenseTypes.Solvarix)
                                    {
                                        licLine2 = Resources.GetString(Resource.String.evlPrdDaysRmng) + ": " + translateLicense.Current.DaysUntilExpired + " day(s)";
                                    }
                                    else
                                    {
                                        licLine3 = Resources.GetString(Resource.String.tryMchCtlVrsnAct) + ": " + translateLicense.Current.DaysUntilExpired + " day(s)";
                                    }
                                    break;

                                // Any other subscription state marks the license as not active,
                                // clears line three and stops the loop, so no further licenses are
                                // read.
                                default:
                                    licLine2 = Resources.GetString(Resource.String.licenseNotActive);
                                    licLine3 = string.Empty;
                                    shouldUpdate = false;
                                    break;
                            }
                        }
                    }
                }

                view.FindViewById<TextView>(Resource.Id.textLicense).Text = licLine1;

                // Text is written only when non-empty; the visibility lines below hide the view in
                // the empty case anyway.
                if (!string.IsNullOrEmpty(licLine2))
                {
                    view.FindViewById<TextView>(Resource.Id.textExpiration).Text = licLine2;
                }

                if (!string.IsNullOrEmpty(licLine3))
                {
                    view.FindViewById<TextView>(Resource.Id.textMachineControl).Text = licLine3;
                }

                view.FindViewById<TextView>(Resource.Id.textExpiration).Visibility = string.IsNullOrEmpty(licLine2) ? ViewStates.Gone : ViewStates.Visible;
                view.FindViewById<TextView>(Resource.Id.textMachineControl).Visibility = string.IsNullOrEmpty(licLine3) ? ViewStates.Gone : ViewStates.Visible;

                // This label shows only while the timeBomb flag is set.
                view.FindViewById<TextView>(Resource.Id.fieldForce).Visibility = Model.Instance.ApplicationManager.timeBomb ? ViewStates.Visible : ViewStates.Gone;
            }
            catch (Exception ex)
            {
                // An exception anywhere in the block is logged and the remaining assignments are
                // skipped, but the button wiring below still runs.
                diagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.Critical);
            }

            var btnBack = view.FindViewById<GUI.Droid.Buttons.SolvarixButton>(GUI.Droid.Resource.Id.CRS_OK);
            // ButtonClickHandle acts only on this function value, which is set here.
            btnBack.ButtonFunction = M_buttonbarfunc.M_About;
            btnBack.Click += ButtonClickHandle;

			return view;
		}

		/// <summary>
		/// Fills the static texts into the view stored by OnCreateView; any failure, such as a
		/// missing view, is logged and not rethrown.
		/// </summary>
		public override void ReferenceStrings()
		{
            try
            {
                view.FindViewById<TextView>(Resource.Id.textCopyright).Text = Resources.GetString(Resource.String.textCopyright);
                view.FindViewById<TextView>(Resource.Id.textOpenSource).Text = Resources.GetString(Resource.String.openSoure);
                view.FindViewById<TextView>(Resource.Id.textTPSDK).Text = Model.Instance.ApplicationManager.TPSDKVersion;

                view.FindViewById<GUI.Droid.Buttons.SolvarixButton>(Resource.Id.BtnBack).Text = Resources.GetString(Resource.String.Commit);
            }
            catch (Exception ex)
            {
            diagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.Critical);
            }  
		}

		public override void BackToScreen()
		{
		}

		void ButtonClickHandle(object sender, EventArgs e)
		{
			M_buttonbarfunc btnFunction = ((GUI.Droid.Buttons.SolvarixButton)sender).ButtonFunction;

			if (btnFunction == M_buttonbarfunc.M_About)
			{
				// Under MainActivity, the handler switches to the map view and returns without a
				// back press or a window flag change.
				if (((object)Activity).GetType() == typeof(MainActivity))
				{
					((MainActivity)Activity).ShowMapView();
					return;

				}
				// Reapplies the keep-screen-on setting to the window before leaving the screen
				// through back navigation.
				KeepScreenSync();
				((Android.App.Activity)Activity).OnBackPressed();
			}
		}

		private void KeepScreenSync()
		{
			// Adds or clears KeepScreenOn to match the keepDisplayOn setting, so the flag is
			// correct whichever way it was left.
			if (Model.Instance.ApplicationManager.keepDisplayOn)
			{
				((Android.App.Activity)Activity).Window.AddFlags(Android.Views.WindowManagerFlags.KeepScreenOn);
			}
			else
			{
				((Android.App.Activity)Activity).Window.ClearFlags(Android.Views.WindowManagerFlags.KeepScreenOn);
			}
		}
	}
}
