/*
 * Shows a non-cancelable progress dialog with a title, one text line, a blue progress bar and a
 * close button, fed by the MessageBoxSlaveEvent of the application's ISolvarix object.
 * OnCreateView fills the controls from the constructor values and subscribes to that event; each
 * event is moved to the main thread and either updates the controls through SetControls or, when
 * it asks to close, unsubscribes and forwards a close command. The close button sends that close
 * command itself, and OnDestroyView removes the subscription. Every step catches its exceptions
 * and logs them at INFO level instead of rethrowing.
 */
namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    using Android.Content;
    using Android.Graphics;
    using Android.OS;
    using Android.Views;
    using Android.Widget;
    using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
    using Brimeto.Solvarix.Application.GUI.Droid.Controls;
    using Brimeto.Solvarix.Core.Model;
    using Brimeto.Solvarix.Core.Model.Interfaces;
    using Brimeto.Solvarix.DependencyInjection;
    using Brimeto.Solvarix.ModelTransistion;

    public class MessageBoxSlaveDialog : InSphereDialogFragment
    {
        const string ClassName = @"MessageBoxSlaveDialog ";
        /// <summary>
        /// Resolved in both constructors before Initialize runs, because every catch block below
        /// logs through it.
        /// </summary>
        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics;
        private SolvarixButton closeButton = null;
        private TextView line1TextView = null;
        private ProgressBar progressBar = null;
        private View rootView = null;
        /// <summary>
        /// The readonly title, subtitle and percentage fields keep their empty and zero defaults
        /// when the parameterless constructor is used, so the dialog then falls back to the
        /// resource title and leaves the text line as the layout defines it.
        /// </summary>
        private readonly string subTitle = string.Empty;
        private readonly string title = string.Empty;
        private readonly int percentage = 0;
        private ISolvarix solvarix = null;

        /// <summary>
        /// Android needs a public parameterless constructor to recreate a fragment, which is why
        /// this one exists besides the parameterized one.
        /// </summary>
        public MessageBoxSlaveDialog()
            : base()
        {
            diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
            this.Initialize();
        }

        public MessageBoxSlaveDialog(string subTitle, string title, int percentage)
        {

            this.diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
            this.percentage = percentage;
            this.subTitle = subTitle;
            this.title = title;

            this.Initialize();
        }

        /// <summary>
        /// Clears the control references and fetches the ISolvarix instance from the model's
        /// application manager, which the event subscription and the close command both depend on.
        /// </summary>
        private void Initialize()
        {
            this.closeButton = null;
            this.line1TextView = null;
            this.progressBar = null;
            this.solvarix = Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.iSolvarix;
        }


        /// <summary>
        /// Attaches a key listener that holds this dialog as its boss; if that fails, the error is
        /// logged and the base dialog is still returned.
        /// </summary>
        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            Android.App.Dialog dialog = null;
            dialog = base.OnCreateDialog(savedInstanceState);
            try
            {
                OurOnKeyListener onkeyListener = new OurOnKeyListener();
                onkeyListener.OurBoss = this;

                dialog.SetOnKeyListener(onkeyListener);
            }
            catch (System.Exception ex)
            {
                diagnostics.CommonDiagnostics("MessageBoxSlaveDialog OnCreateDialog," + ex.Message, ex.StackTrace, Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel.INFO);
            }
            return dialog;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            LinearLayout top = null;
            // The base view is replaced at once by the inflated layout, so only the inflated view
            // is returned unless inflation throws.
            rootView = base.OnCreateView(inflater, container, savedInstanceState);
            try
            {
                rootView = inflater.Inflate(Resource.Layout.message_box_slave_dialog, container, false);


                // titel abhandeln
                if (this.title.Equals(string.Empty)) { Dialog.SetTitle(this.GetString(Resource.String.message_box_slave_dialog_title)); }
                else { Dialog.SetTitle(title); };
                // Back, touch outside and the fragment's own Cancelable flag are all disabled, so
                // the dialog can only close through the close command path.
                Dialog.SetCancelable(false);
                Dialog.SetCanceledOnTouchOutside(false);

                this.Cancelable = false;

                top = rootView.FindViewById<LinearLayout>(Resource.Id.message_box_slave_dialog_top);

                if (null != top)
                {
                    // The top section of the layout is hidden for this dialog.
                    top.Visibility = ViewStates.Gone;
                }

                this.closeButton = rootView.FindViewById<SolvarixButton>(Resource.Id.solvarix_close_button);
                if (closeButton is not null)
                {
                    closeButton.Click += this.CloseButton_Click;
                }

                this.line1TextView = rootView.FindViewById<TextView>(Resource.Id.message_box_slave_dialog_line1);
                // An empty subtitle leaves the text line as the layout defines it.
                if (!this.subTitle.Equals(string.Empty))
                {
                    if (this.line1TextView is not null)
                    {
                        this.line1TextView.Text = this.subTitle;
                    }
                }

                this.progressBar = rootView.FindViewById<ProgressBar>(Resource.Id.message_box_progressbar);
                if (this.progressBar is not null)
                {
                    // The progress drawable is tinted blue, and the initial percentage from the
                    // constructor is shown.
                    this.progressBar.ProgressDrawable.SetColorFilter(ColorHelper.GetColor(CurrentContext, Resource.Color.blue), PorterDuff.Mode.SrcIn);
                    this.progressBar.Progress = this.percentage;
                }

                if (this.solvarix is not null)
                {
                    // Subscribing here pairs with the removal in OnDestroyView, so each created
                    // view holds one subscription.
                    this.solvarix.MessageBoxSlaveEvent += new System.EventHandler<MessBoxSlaveEventArgs>(intface_MessBoxSlave_Event);
                }
            }
            catch (System.Exception ex)
            {
                diagnostics.CommonDiagnostics("MessageBoxSlaveDialog OnCreateView," + ex.Message, ex.StackTrace, Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel.INFO);
            }
            return rootView;
        }

        public override void OnDestroyView()
        {
            if (this.solvarix is not null)
            {
                // Removing a freshly created delegate works because delegate equality compares
                // target and method, not instance.
                this.solvarix.MessageBoxSlaveEvent -= new System.EventHandler<MessBoxSlaveEventArgs>(intface_MessBoxSlave_Event);
            }
            base.OnDestroyView();
        }

        /// <summary>
        /// Sets the close button caption to the cancel string; if the view has not been created
        /// yet, the failed lookup is caught and logged.
        /// </summary>
        public override void ReferenceStrings()
        {

            try
            {
                this.rootView.FindViewById<SolvarixButton>(Resource.Id.solvarix_close_button).Text = this.GetString(Resource.String.Button_Cancel);
            }
            catch (System.Exception ex)
            {
                diagnostics.CommonDiagnostics(ex, "MessageBoxSlaveDialog ReferenceStrings", Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel.INFO);
            }
        }

        private void intface_MessBoxSlave_Event(object sender, MessBoxSlaveEventArgs e)
        {
            // A fragment without an activity is detached, so late events are dropped rather than
            // touching views.
            if (this.Activity is null) return;
            try
            {
                // The event may arrive on any thread, so the update is queued onto the main
                // thread, where view changes must run.
                Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() => this.intface_MessBoxSlave_Action(e));
            }
            catch (System.Exception ex)
            {
                diagnostics.CommonDiagnostics("MessageBoxSlaveDialog intface_MessBoxSlave_Event," + ex.Message, ex.StackTrace, Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel.INFO);
            }
        }

        private void intface_MessBoxSlave_Action(MessBoxSlaveEventArgs e)
        {
            try
            {
                if (e is not null)
                {
                    // On close, the subscription is removed first so this instance takes no more
                    // updates, then the event's values are passed on to SendMessBoxSlaveCommand
                    // with the close flag.
                    if (e.Close)
                    {
                        this.solvarix.MessageBoxSlaveEvent -= new System.EventHandler<MessBoxSlaveEventArgs>(intface_MessBoxSlave_Event);
                        this.solvarix.SendMessBoxSlaveCommand(e.SubTitle, e.Title, e.Report, e.SubReport, e.IconName, e.percentage, e.Close);
                    }
                    else
                    {
                        this.SetControls(e.SubTitle, e.Title, e.Report, e.SubReport, e.IconName, e.percentage);
                    }
                }

            }
            catch (System.Exception ex)
            {
                diagnostics.CommonDiagnostics("MessageBoxSlaveDialog intface_MessBoxSlave_Action," + ex.Message, ex.StackTrace, Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel.INFO);
            }
        }

        /// <summary>
        /// Left empty so the back key does nothing while this dialog is shown.
        /// </summary>
        public override void OurOnBackPressed()
        {
            return;
        }

        private void CloseButton_Click(object sender, System.EventArgs e)
        {
            // Sends an empty close command with 100 percent and the close flag set.
            solvarix.SendMessBoxSlaveCommand(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 100, true);
        }

        /// <summary>
        /// Applies one update: an empty title falls back to report and an empty subtitle to
        /// subReport, a null title leaves the dialog title unchanged, and an empty subtitle hides
        /// the text line. Started records the last step reached so that a logged exception names
        /// where it happened.
        /// </summary>
        protected void SetControls(string subtitle, string title, string report, string subReport, string iconname, int percent)
        {
            string Started = string.Empty;
            try
            {
                if (title is not null)
                {
                    if (title.Equals(string.Empty))
                    {
                        if (!report.Equals(string.Empty))
                        {
                            Started = @"error1";
                            title = report;
                        }
                    }

                }
                if (subtitle is not null)
                {
                    if (subtitle.Equals(string.Empty))
                    {
                        if (!subReport.Equals(string.Empty))
                        {
                            Started = @"error2";
                            subtitle = subReport;
                        }
                    }
                }

                if (title is not null)
                {
                    Started = @"error3";
                    Dialog.SetTitle(title);
                }
                if (line1TextView is not null)
                {
                    if (string.IsNullOrEmpty(subtitle))
                    {
                        Started = @"error5";
                        line1TextView.Visibility = ViewStates.Gone;
                        line1TextView.Text = string.Empty;
                    }
                    else
                    {
                        Started = @"error4";
                        line1TextView.Visibility = ViewStates.Visible;
                        line1TextView.Text = subtitle;
                    }
                }
                if (progressBar is not null)
                {
                    Started = @"error6";
                    // Percent from 0 upward shows the bar with that value; -100 or lower hides the
                    // bar and shows the close button; a value from -1 to -99 changes neither. For
                    // example, -100 leaves only the close button visible, while -50 leaves the bar
                    // as it was.
                    if (percent >= 0)
                    {
                        Started = @"error7";
                        progressBar.Visibility = ViewStates.Visible;
                        progressBar.Progress = percent;
                    }
                    else if (percent <= (-100))
                    {
                        Started = @"error8";
                        progressBar.Visibility = ViewStates.Gone;
                        if (closeButton is not null)
                        {
                            Started = @"error9";
                            closeButton.Visibility = ViewStates.Visible;
                        }
                    }




                }
            }
            catch (System.Exception ex)
            {
                diagnostics.CommonDiagnostics("MessageBoxSlaveDialog SetControls (" + Started + "), " + ex.Message, ex.StackTrace, Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel.INFO);
            }
        }
    }

}
