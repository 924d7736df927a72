/*
 * Shows a horizontal, non-cancelable progress dialog and keeps it in step with progress events
 * raised by the application's ISolvarix instance. The constructor sets up the dialog and
 * subscribes to ProgressDialogEvent. Each event is moved to the main thread and then either
 * updates title, message and progress through SetControls or, on a close event, unsubscribes and
 * passes the close on to ProgressDialogCommand. Callers use Show, then Dismiss and Dispose.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Application.Droid.Implementations;
using Brimeto.Solvarix.IDiagnostics.Types;
using Xamarin.Essentials;
using Brimeto.Solvarix.Application.GUI.Droid.Controls;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    /// <summary>
    /// Horizontal progress dialog that follows the app's ProgressDialogEvent while the app's solvarix
    /// instance is available.
    /// </summary>
    public class ProgressBox : IDisposable
    {
        /// <summary>
        /// Resolved once in the constructor; every catch block in this class reports through it.
        /// </summary>
        private readonly IDiagnostics.IDiagnostics _diag;
        private const string Source = "ProgressBox ";
        private ProgressDialog _alert;
        /// <summary>
        /// Can be null; then no subscription is made, and the box changes only through its public
        /// methods.
        /// </summary>
        private ISolvarix _solvarix;
        Activity _ower;

        public ProgressBox(Android.App.Activity owner, string message, string title, int max, bool showPercent = false, bool showNumbers = false)
        {
            _diag = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            _ower = owner;
            _alert = new ProgressDialog(_ower);
            _alert.Indeterminate = false;
            _alert.SetProgressStyle(ProgressDialogStyle.Horizontal);
            _alert.SetCancelable(false);

            // Read once here, so a later replacement of the instance is not followed.
            _solvarix = Model.Instance.ApplicationManager.iSolvarix;


            // Values below 2 are replaced by 100. For example, max 0 or 1 gives a 0..100 scale, on
            // which an event percentage of 40 fills 40% of the bar.
            if (max < 2)
                max = 100;


            _alert.Max = max;
            _alert.SetTitle(title);
            _alert.SetMessage(message);



            _alert.SetIndeterminateDrawable(AndroidX.Core.Content.ContextCompat.GetDrawable(owner, Resource.Drawable.progress_circular_color));
            _alert.SetProgressDrawable(AndroidX.Core.Content.ContextCompat.GetDrawable(owner, Resource.Drawable.progress_circular_color));
            // Passing null to these formats hides the "n/max" count and the percent text under the
            // bar.
            if (!showNumbers)
                _alert.SetProgressNumberFormat(null);
            if (!showPercent)
                _alert.SetProgressPercentFormat(null);


            // The subscription stays until a close event arrives in intface_ProgressDialog_Action.
            if (_solvarix != null)
                _solvarix.ProgressDialogEvent += intface_ProgressDialog_Event;
        }

        public void Show()
        {
            if (_alert == null)
                return;

            _alert.Show();

            ConnectControlHelper.AlertDialogTitleDividerHelper(_alert);
        }

        public void Dismiss()
        {
            if (_alert != null)
                _alert.Dismiss();
        }

        /// <summary>
        /// Both text formats are cleared too. Once this has run, the count and percent text stay
        /// hidden even if indeterminate is later set back to false.
        /// </summary>
        public void Inderterminate(bool indeterminate)
        {
            if (_alert != null)
            {
                _alert.Indeterminate = indeterminate;
                _alert.SetProgressNumberFormat(null);
                _alert.SetProgressPercentFormat(null);
            }
        }

        private void intface_ProgressDialog_Event(object sender, MessBoxSlaveEventArgs e)
        {
            try
            {
                // Android views may only be changed on the main thread, so the work is queued
                // there. The catch below covers only the queuing; exceptions inside the action are
                // caught in intface_ProgressDialog_Action.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    intface_ProgressDialog_Action(e);
                }
                );
            }
            catch (Exception ex)
            {
                _diag.CommonDiagnostics("ProgressBox intface_ProgressDialog_Event," + ex.Message, ex.StackTrace,
                    DiagnosticsLevel.General);
            }
        }

        private void intface_ProgressDialog_Action(MessBoxSlaveEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    // The handler is removed first, so later events no longer reach this box. All
                    // fields are then forwarded with Close set; _alert itself is not dismissed
                    // here.
                    if (e.Close)
                    {
                        _solvarix.ProgressDialogEvent -= intface_ProgressDialog_Event;
                        _solvarix.ProgressDialogCommand(e.SubTitle, e.Title, e.Report, e.SubReport, e.IconName, e.percentage, e.Close);
                    }
                    else
                    {
                        SetControls(e.SubTitle, e.Title, e.Report, e.SubReport, e.IconName, e.percentage);
                    }
                }
            }
            catch (Exception ex)
            {
                _diag.CommonDiagnostics("ProgressBox intface_ProgressDialog_Action," + ex.Message, ex.StackTrace,
                    DiagnosticsLevel.General);
            }
        }

        /// <summary>
        /// An empty (not null) title or subtitle is replaced by report or subReport when those are
        /// non-empty. info records the last step reached and is added to the diagnostics message if
        /// anything throws.
        /// </summary>
        protected void SetControls(string subtitle, string title, string report, string subReport, string iconname, int percent)
        {
            string info = string.Empty;

            try
            {
                // For example, title "" with report "Copying" gives the title "Copying". A null
                // title stays null, and the dialog title is then left unchanged.
                if (title != null && title.Equals(string.Empty))
                {
                    if (!report.Equals(string.Empty))
                    {
                        info = "error1";
                        title = report;
                    }
                }

                if (subtitle != null && subtitle.Equals(string.Empty))
                {
                    if (!subReport.Equals(string.Empty))
                    {
                        info = "error2";
                        subtitle = subReport;
                    }
                }


                if (_alert != null)
                {
                    if (title != null)
                    {
                        info = "error3";
                        _alert.SetTitle(title);
                    }

                    // A null or empty subtitle clears the message rather than keeping the previous
                    // one.
                    if (!string.IsNullOrEmpty(subtitle))
                    {
                        info = "error4";
                        _alert.SetMessage(subtitle);
                    }
                    else
                    {
                        info = "error5";
                        _alert.SetMessage(string.Empty);
                    }

                    info = "error6";
                    // A negative percent switches the bar to indeterminate. A percent of exactly
                    // 100 is drawn first and then switched, and both cases return early.
                    if (percent >= 0)
                    {
                        info = "error7";
                        _alert.Progress = percent;
                        if (percent == 100)
                        {
                            Inderterminate(true);
                            return;
                        }
                    }
                    else
                    {
                        Inderterminate(true);
                        return;
                    }

                    // This check handles a Max other than 100. With Max 250, a percent of 250
                    // fills the bar and then switches to indeterminate.
                    if (_alert != null && _alert.Max == percent)
                    {
                        Inderterminate(true);
                    }
                }



            }
            catch (Exception ex)
            {
                _diag.CommonDiagnostics("ProgressBox SetControls (" + info + "), " + ex.Message, ex.StackTrace,
                    DiagnosticsLevel.General);

            }
        }

        /// <summary>
        /// Only the native dialog is released; the event subscription is removed only by a close
        /// event.
        /// </summary>
        public void Dispose()
        {
            if (_alert == null)
                return;

            _alert.Dispose();
        }
    }
}
