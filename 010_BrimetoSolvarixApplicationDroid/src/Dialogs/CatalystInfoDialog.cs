/*
 * Builds and fills a Catalyst status dialog with four checks: services connected, antenna
 * connected, hardware compatible and license active. OnCreateView reads each check from the
 * injected catalyst utilities and licensing services, then sets text and success icons and records
 * the result in a boolean field. Calc fills in the license rows and is called from OnCreateView
 * after the hardware check, so the summary line below it sees every flag. In DA2 mode the services
 * and antenna rows are hidden, and only hardware and license decide the summary. The cancel,
 * restart and help buttons share one handler, and only restart invokes the caller's callback.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Core.Interfaces;
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public partial class CatalystInfoDialog :InSphereDialogFragment
    {
        /// <summary>
        /// Services are resolved from DependencyManager in every constructor, so they are already
        /// set before OnCreateView runs.
        /// </summary>
        private readonly IDiagnostics.IDiagnostics diagnostics;
        private readonly IBrimetoLicensingV2 licensing;
        private readonly ICatalystUtilities catalystUtilities;

        /// <summary>
        /// Android can recreate a fragment through its public parameterless constructor; in that
        /// case DA2 mode is off and no close callback exists.
        /// </summary>
        public CatalystInfoDialog()
        {
            diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            solvarix = DependencyManager.Get<Core.Model.Interfaces.ISolvarix>();
            licensing = DependencyManager.Get<IBrimetoLicensingV2>();
            catalystUtilities = DependencyManager.Get<ICatalystUtilities>();
            closeCallback = null;
            isCatalystDA2 = false;
        }

        public CatalystInfoDialog(bool isCatalystDA2)
        {
            diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            solvarix = DependencyManager.Get<Core.Model.Interfaces.ISolvarix>();
            licensing = DependencyManager.Get<IBrimetoLicensingV2>();
            catalystUtilities = DependencyManager.Get<ICatalystUtilities>();
            closeCallback = null;
            this.isCatalystDA2 = isCatalystDA2;
        }

        /// <summary>
        /// Chains to the DA2 constructor for service lookup and then stores the callback, which
        /// DialogCancel_Click invokes only for the restart button.
        /// </summary>
        public CatalystInfoDialog(Action callback, bool isCatalystDA2)
            : this(isCatalystDA2)
        {
            closeCallback = callback;
        }

        private readonly Core.Model.Interfaces.ISolvarix solvarix;
        /// <summary>
        /// Stays null until OnCreateView inflates the layout; Calc returns early while it is null.
        /// </summary>
        private View rootView;
        private readonly Action closeCallback;
        /// <summary>
        /// The check flags start false and are only ever set to true by OnCreateView and Calc;
        /// nothing here clears them again.
        /// </summary>
        private bool servicesConnected;
        private bool hardwareCompatible;
        private bool licenseActive;
        private bool antennaConnected;
        private bool isCatalystDA2;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
                Bundle savedInstanceState)
        {
            // The base view is not returned; the inflated CatalystInfo layout replaces it as the
            // dialog content.
            View baseView = base.OnCreateView(inflater, container, savedInstanceState);

            rootView = inflater.Inflate(Resource.Layout.CatalystInfo_Layout, container, false);
            Dialog.SetTitle(Resources.GetString(Resource.String.CatalystInfo));

            try
            {
                string serialNumber;
                string antennaType;
                // Outside DA2 mode, the compatibility, status and license rows are made visible
                // first, so each branch below only adjusts text and images.
                if (!isCatalystDA2)
                {
                    (rootView.FindViewById<TextView>(Resource.Id.catalystCompatibility)).Visibility = ViewStates.Visible;
                    (rootView.FindViewById<ImageView>(Resource.Id.statusImage)).Visibility = ViewStates.Visible;
                    (rootView.FindViewById<RelativeLayout>(Resource.Id.catalystLicenseStatus)).Visibility = ViewStates.Visible;

                    // Only Installed counts as connected; NotInstalled and every other state leave
                    // servicesConnected false and show an error or disconnected message.
                    ServiceStates serviceState = catalystUtilities.ServiceState; 
                    switch (serviceState)
                    {
                        case ServiceStates.Installed:
                            rootView.FindViewById<TextView>(Resource.Id.catalystCompatibility).Text = Resources.GetString(Resource.String.CatalystServicesConnected);

                            rootView.FindViewById<ImageView>(Resource.Id.statusImage).SetImageResource(Resource.Drawable.status_successful);
                            (rootView.FindViewById<RelativeLayout>(Resource.Id.catalystLicenseStatus)).Visibility = ViewStates.Gone;

                            servicesConnected = true;
                            break;
                        case ServiceStates.NotInstalled:
                            rootView.FindViewById<TextView>(Resource.Id.catalystCompatibility).Text = Resources.GetString(Resource.String.CatalystServicesInitError);
                            break;
                        default:
                            rootView.FindViewById<TextView>(Resource.Id.catalystCompatibility).Text = Resources.GetString(Resource.String.CatalystServicesDisconnected);
                            break;
                    }

                    (rootView.FindViewById<SolvarixButton>(Resource.Id.licenseSubscribe)).Visibility = ViewStates.Gone;
                    (rootView.FindViewById<TextView>(Resource.Id.deviceSN)).Visibility = ViewStates.Visible;
                    (rootView.FindViewById<ImageView>(Resource.Id.deviceSNCheckOK)).Visibility = ViewStates.Visible;
                    // The antenna check also fills the serial number and antenna type through out
                    // parameters, and both are shown on the deviceSN row below.
                    var state = catalystUtilities.IsAntennaConnected(out serialNumber, out antennaType, true);

                    switch (state)
                    {
                        case HardwareAlertStates.Green:
                            rootView.FindViewById<ImageView>(Resource.Id.deviceSNCheckOK).SetImageResource(Resource.Drawable.status_successful);
                            antennaConnected = true;
                            break;
                        // Amber counts as connected only when the application test settings are
                        // on; otherwise the flag keeps its false default and no success icon is
                        // set.
                        case HardwareAlertStates.Amber:
                            if (Core.Model.Model.Instance.ApplicationManager.testSettings)
                            {
                                antennaConnected = true;
                            }
                            break;
                        default:
                            antennaConnected = false;
                            break;
                    }
                    // Serial number and antenna type are joined with no separator between them.
                    rootView.FindViewById<TextView>(Resource.Id.deviceSN).Text = serialNumber + antennaType;
                }
                else
                {
                    (rootView.FindViewById<TextView>(Resource.Id.catalystCompatibility)).Visibility = ViewStates.Gone;
                    (rootView.FindViewById<TextView>(Resource.Id.deviceSN)).Visibility = ViewStates.Gone;
                    (rootView.FindViewById<ImageView>(Resource.Id.statusImage)).Visibility = ViewStates.Gone;
                    (rootView.FindViewById<RelativeLayout>(Resource.Id.catalystLicenseStatus)).Visibility = ViewStates.Gone;
                    (rootView.FindViewById<ImageView>(Resource.Id.deviceSNCheckOK)).Visibility = ViewStates.Gone;
                }

                // Green and Amber both count as compatible, and only Red fails; on Red the
                // compatibility text and icon keep their layout defaults.
                if (catalystUtilities.IsHardwareCompatible(out string compatibility) != HardwareAlertStates.Red)
                {
                    rootView.FindViewById<TextView>(Resource.Id.deviceCompatibility).Text = compatibility;
                    rootView.FindViewById<ImageView>(Resource.Id.deviceCompatibilityCheckOK).SetImageResource(Resource.Drawable.status_successful);
                    hardwareCompatible = true;

                }

                // Calc must run before the summary below, because it is the only place that sets
                // licenseActive.
                Calc();
                // DA2 needs only hardware and license. For example, DA2 with hardware true and
                // license false shows the not-all-passed text, while both true hides the summary
                // row.
                if (isCatalystDA2 && (!hardwareCompatible || !licenseActive))
                {
                    rootView.FindViewById<TextView>(Resource.Id.allStatusChecksPassed).Text = Resources.GetString(Resource.String.CatalystTitleNotAllChecksPassed);
                }
                else
                {
                    // Reached with DA2 only when both of its checks passed; outside DA2, all four
                    // flags must be true to hide the summary, else the warning text is shown.
                    if (isCatalystDA2 || (hardwareCompatible && licenseActive && servicesConnected && antennaConnected))
                    {
                        (rootView.FindViewById<LinearLayout>(Resource.Id.allStatusChecksPassedLayout)).Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        rootView.FindViewById<TextView>(Resource.Id.allStatusChecksPassed).Text = Resources.GetString(Resource.String.CatalystTitleNotAllChecksPassed);
                    }
                }

                SolvarixButton dialogCancel = (SolvarixButton)rootView.FindViewById(Resource.Id.cancelInfoDialog);
                // ButtonFunction tags each button, so the shared click handler can tell restart
                // apart from close and help.
                dialogCancel.ButtonFunction = M_buttonbarfunc.CATALYST;
                dialogCancel.Click += DialogCancel_Click;
                SolvarixButton dialogRestartConnection = (SolvarixButton)rootView.FindViewById(Resource.Id.helpRestartConnection);
                dialogRestartConnection.ButtonFunction = M_buttonbarfunc.RESTARTCONNECTION;
                dialogRestartConnection.Click += DialogCancel_Click;

                SolvarixButton dialogHelp = (SolvarixButton)rootView.FindViewById(Resource.Id.helpInfoDialog);
                // Calc may already have hidden the help button for RTKBaseV2; this branch only
                // sets its function and handler and leaves that visibility unchanged.
                if (!isCatalystDA2)
                {
                    dialogHelp.ButtonFunction = M_buttonbarfunc.M_help;
                    dialogHelp.Click += DialogCancel_Click;
                }
                else
                {
                    dialogHelp.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {
                // Any failure during setup is logged at Information level, and the partly filled
                // view is still returned.
                diagnostics.CommonDiagnostics(ex, "CatalystInfoDialog", DiagnosticsLevel.Information);
            }
            return rootView;
        }

        /// <summary>
        /// Checks up to 1000 times, with no delay, whether the GNSS unit exists and is running. On
        /// the first hit it awaits a license refresh, re-runs Calc and stops; if the unit never
        /// runs, nothing changes.
        /// </summary>
        async void RestartConnection()
        {
            for (int i = 0; i < 1000; i++)
            {
                if (solvarix.GNSSUnit != null && solvarix.GNSSUnit.Running)
                {
                    await solvarix.GNSSUnit.RefreshCatalystLicense();
                    Calc();
                    break;
                }
            }
        }

        /// <summary>
        /// Guards against a missing view, context, current activity or resources, so a call after
        /// teardown does nothing instead of throwing.
        /// </summary>
        void Calc()
        {
            View view = rootView;
            if (view != null)
            {
                Context context = Context;
                if (context == null) return;

                var activity = SolvarixApplication.CurrentActivity;
                if (activity == null) return;

                // Falls back to the current activity's resources when the fragment has none.
                Android.Content.Res.Resources resources = Resources ?? SolvarixApplication.CurrentActivity.Resources;
                if (resources == null) return;

                // RTKBaseV2 is treated as active whatever the subscription state, shows the
                // license row, hooks the subscribe button and hides help.
                if (licensing.CatalystLicenseInfo.SubscriptionType == SKU.RTKBaseV2)
                {
                    rootView.FindViewById<TextView>(Resource.Id.licenseExpirationStatus).Text = resources.GetString(Resource.String.CatalystActive) + ", \n" + licensing.CatalystLicenseInfo.LicenseName;
                    rootView.FindViewById<ImageView>(Resource.Id.licenseExpirationCheckOK).SetImageResource(Resource.Drawable.status_successful);
                    (rootView.FindViewById<RelativeLayout>(Resource.Id.catalystLicenseStatus)).Visibility = ViewStates.Visible;
                    licenseActive = true;
                    ((SolvarixButton)rootView.FindViewById(Resource.Id.licenseSubscribe)).Click += LicenseSubscribe_Click;
                    (rootView.FindViewById<SolvarixButton>(Resource.Id.helpInfoDialog)).Visibility = ViewStates.Gone;
                }
                else
                {
                    // Only Active and ExpiredIn60Days set licenseActive and the success icon;
                    // Expired and ExpiredIn90Days show their message and leave the flag unchanged.
                    switch (catalystUtilities.SubscriptionState)
                    {
                        case SubscriptionStates.Active:
                            rootView.FindViewById<TextView>(Resource.Id.licenseExpirationStatus).Text = resources.GetString(Resource.String.CatalystActive) + ", \n" + licensing.CatalystLicenseInfo.LicenseName;
                            rootView.FindViewById<ImageView>(Resource.Id.licenseExpirationCheckOK).SetImageResource(Resource.Drawable.status_successful);
                            licenseActive = true; break;
                        case SubscriptionStates.Expired:
                            rootView.FindViewById<TextView>(Resource.Id.licenseExpirationStatus).Text = resources.GetString(Resource.String.CatalystLicenseExpired);
                            break;
                        case SubscriptionStates.ExpiredIn90Days:
                            rootView.FindViewById<TextView>(Resource.Id.licenseExpirationStatus).Text = resources.GetString(Resource.String.CatalystExpiringIn90Days);
                            break;
                        case SubscriptionStates.ExpiredIn60Days:
                            // RTKGo shows the expiry as a local date and time, while other types
                            // show the remaining day count followed by the days-left label. Both
                            // end with the license name and "cm".
                            if (licensing.CatalystLicenseInfo.SubscriptionType == SKU.RTKGo)
                            {
                                TextView expirationDaysTextView = rootView.FindViewById<TextView>(Resource.Id.licenseExpirationStatus);
                                var expirationDays = new[] { resources.GetString(Resource.String.CatalystLicenseActiveOn), ", ", licensing.CatalystLicenseInfo.UTCExpiredDateTime.ToLocalTime().ToString(), ".\n", licensing.CatalystLicenseInfo.LicenseName, "cm" };
                                // Joins all six parts with no extra separators: label, comma,
                                // date, period and newline, name, unit.
                                expirationDaysTextView.Text = $"{expirationDays[0]}{expirationDays[1]}{expirationDays[2]}{expirationDays[3]}{expirationDays[4]}{expirationDays[5]}";
                            }
                            else
                            {
                                TextView expirationDaysTextView = rootView.FindViewById<TextView>(Resource.Id.licenseExpirationStatus);
                                var expirationDays = new[] { resources.GetString(Resource.String.CatalystLicenseActiveOn), ", ", licensing.CatalystLicenseInfo.DaysUntilExpired.ToString(), resources.GetString(Resource.String.License_days_left), ".\n", licensing.CatalystLicenseInfo.LicenseName, "cm" };
                                // The array has seven parts here, and all seven are joined in
                                // order.
                                expirationDaysTextView.Text = $"{expirationDays[0]}{expirationDays[1]}{expirationDays[2]}{expirationDays[3]}{expirationDays[4]}{expirationDays[5]}{expirationDays[6]}";
                            }
                            rootView.FindViewById<ImageView>(Resource.Id.licenseExpirationCheckOK).SetImageResource(Resource.Drawable.status_successful);
                            licenseActive = true;
                            break;
                        default:
                            break;
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Close, restart and help all close the dialog; restart hands back to the caller's
        /// callback, which starts the connection again.
        /// </summary>
        private void DialogCancel_Click(object sender, EventArgs e)
        {
            // The button's function is read before Dismiss, so the restart check does not depend
            // on the dialog state after closing.
            var function = ((SolvarixButton)sender).ButtonFunction;
            Dismiss();
            if (function == M_buttonbarfunc.RESTARTCONNECTION)
            {
                // The callback is optional; when none was given, restart only closes the dialog.
                closeCallback?.Invoke();
            }
        }

        /// <summary>
        /// Closes the dialog without invoking the close callback.
        /// </summary>
        private void LicenseSubscribe_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        /// <summary>
        /// Empty override; all text on this dialog is written in OnCreateView and Calc.
        /// </summary>
        public override void ReferenceStrings()
        {

        }
    }
}
