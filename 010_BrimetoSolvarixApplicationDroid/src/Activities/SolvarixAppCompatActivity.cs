/*
 * Provides the base behaviour for the app's activities. The constructor fetches diagnostics, toast
 * and translation services from the dependency manager. AttachBaseContext applies the app
 * language, and OnCreate initialises Xamarin.Essentials, hooks crash logging, sets the title and
 * sets or clears keep-screen-on. Lifecycle work comes in pairs: the unhandled-exception handler is
 * added in OnCreate and removed in OnDestroy, and the connectivity receiver is registered in
 * OnResume and unregistered in OnPause. Subclasses also get helpers for the OpenGL ES check, ABI
 * logging, bar heights, a main-thread progress dialog and toast notifications.
 */
using System;
using Android.OS;
using Android.App;
using Android.Text;
using Android.Views;
using Android.Runtime;
using Android.Content;
using Android.Graphics;
using Xamarin.Essentials;
using Android.Content.PM;

using Orientation = Android.Content.Res.Orientation;

using AndroidX.AppCompat.App;

using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;

using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.Application.Views;
using Brimeto.Solvarix.Application.Droid.Helper;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Application.Droid.Fragments;
using Brimeto.Solvarix.Application.Droid.Implementations;

using Android.Content.Res;
using Brimeto.Solvarix.Core.Model.Interfaces;
using System.Runtime.InteropServices.ComTypes;
using static Brimeto.Solvarix.Core.Model.Model;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Driver;
using Brimeto.Solvarix.Core.Driver.Droid;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Interfaces;

namespace Brimeto.Solvarix.Application.Droid.Activities
{
    /// <summary>
    /// Base activity providing the behaviour shared by the app's activities
    /// </summary>
    [Activity(Label = "@string/ApplicationName")]
    public abstract partial class SolvarixAppCompatActivity : AppCompatActivity
    {
        #region Variables
        protected string diagTag = "SolvarixAppCompatActivity";
        protected const string HELPURL = "https://help.geodocs.example/SolvarixForAndroid/en/Content/SystemOverview.htm";
        protected ISolvarix _intaface;

        /// <summary>
        /// Each activity instance owns its own receiver, which OnResume registers and OnPause
        /// unregisters.
        /// </summary>
        protected Brimeto.Solvarix.Core.Driver.Droid.NetworkStateReceiver networkReceiver = new Brimeto.Solvarix.Core.Driver.Droid.NetworkStateReceiver();

        #endregion

        #region Private Variables
        private readonly IDiagnostics.IDiagnostics d_diagnostics;
        private readonly ITranslationManager m_TranslationManager;
        private readonly IToastManager m_ToastManager = null;

        /// <summary>
        /// At most one progress dialog is tracked; null means none is showing, and this is what
        /// ShowProgressDialogHandlerAction checks before creating another.
        /// </summary>
        private Brimeto.Solvarix.Application.Droid.Dialogs.ProgressBox m_ProgressBoxDialogNew;

        #endregion

        #region Constructors
        public SolvarixAppCompatActivity()
        {
            d_diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            m_ToastManager = DependencyManager.Get<IToastManager>();
            m_TranslationManager = DependencyManager.Get<ITranslationManager>();
        }
        #endregion

        #region OnCreate, OnPause, OnResume

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Xamarin.Essentials must be initialised here before its APIs, such as MainThread used
            // by the handlers below, are called for this activity.
            Xamarin.Essentials.Platform.Init(this, bundle);

            // The event is static, so the handler added here keeps this activity referenced until
            // OnDestroy removes it.
            Android.Runtime.AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironment_UnhandledExceptionRaiser;

            setTitle();

            ManageDisplayStandby();
        }

        /// <summary>
        /// Set the window title.
        /// Call this function before setContentView() in OnCreate()
        /// </summary>
        private void setTitle()
        {
            try
            {
                // A LabelRes of 0 means the manifest gives this activity no label resource, and
                // the title is left as it is.
                int result = PackageManager.GetActivityInfo(ComponentName, PackageInfoFlags.MetaData).LabelRes;
                if (result != 0)
                    this.SetTitle(result);
            }
            catch (PackageManager.NameNotFoundException)
            {
                d_diagnostics.CommonDiagnostics("SolvarixActivity", "name not found resetting title");
            }
        }

        /// <summary>
        /// Supporting Language translation
        /// </summary>
        /// <param name="context"></param>
        protected override void AttachBaseContext(Context context)
        {
            // The language wrap depends on the concrete TranslationManager_Android set in the
            // constructor; with any other manager the method returns before base.AttachBaseContext
            // is reached.
            if (!(m_TranslationManager is TranslationManager_Android) || m_TranslationManager == null)
                return;
            Context tContext = context;
            // If the language setup throws, the error is logged and the original context is
            // attached unchanged.
            try
            {
                tContext = ((TranslationManager_Android)m_TranslationManager).SetLanguageConfigurationToApp(context);
            }
            catch (Exception e)
            {
                d_diagnostics.CommonDiagnostics(e, "SolvarixActivity");
            }

            base.AttachBaseContext(tContext);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Connectivity broadcasts are received only while the activity is in the foreground;
            // each registration here is matched by the UnregisterReceiver call in OnPause.
            RegisterReceiver(networkReceiver, new IntentFilter("android.net.conn.CONNECTIVITY_CHANGE"));
        }

        protected override void OnPause()
        {
            base.OnPause();
            UnregisterReceiver(networkReceiver);
        }

        protected override void OnDestroy()
        {
            Android.Runtime.AndroidEnvironment.UnhandledExceptionRaiser -= AndroidEnvironment_UnhandledExceptionRaiser;
            base.OnDestroy();
        }
        #endregion

        protected void InitTGLForActivity()
        {
            TGLConfig.PreLoadLibs();
        }

        /// <summary>
        /// Function to check whether the device requests at least Open GL ES 3.0.
        /// </summary>
        protected bool DetectOpenGLES30()
        {
            var configurations = ((ActivityManager)GetSystemService(Context.ActivityService)).DeviceConfigurationInfo;

            d_diagnostics.CommonDiagnostics("OpenGLES, available Open GL ES version: " + configurations.GlEsVersion);
            d_diagnostics.CommonDiagnostics("OpenGLES, used Open GL ES version: 0x" + configurations.ReqGlEsVersion.ToString("X"));
            d_diagnostics.CommonDiagnostics("OpenGLES, required Open GL ES version: 0x30000");

            // ReqGlEsVersion keeps the major version in the upper 16 bits, so 0x20000 (2.0) gives
            // false, while 0x30000 (3.0) or 0x30002 (3.2) gives true.
            return configurations.ReqGlEsVersion >= 0x30000;
        }

        /// <summary>
        /// Function to provide information about the supported CPU architectures in a specific device.
        /// </summary>
        protected void DetectSupportedAbis()
        {
            // The supported ABIs are joined with ';' and the first one is taken as the one in use.
            // For example, ["arm64-v8a","armeabi-v7a"] becomes "arm64-v8a;armeabi-v7a", with
            // "arm64-v8a (64-bit)" logged as used.
            var usedAbi = string.Empty;

            // Moved inside trying to use SupportedAbis for later API levels, since in a 64-bit capable
            // api device in 32-bit mode, the CpuAbi always returns 32-bit
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                var trienseAbiList = Build.SupportedAbis;

                if (trienseAbiList != null)
                {
                    var trienseAbiListAsString = string.Empty;
                    //loop through the list of architectures
                    foreach (var trienseAbi in trienseAbiList)
                    {
                        if (!string.IsNullOrEmpty(trienseAbiListAsString))
                        {
                            trienseAbiListAsString += ";";
                        }

                        trienseAbiListAsString += trienseAbi;
                    }

                    if (!string.IsNullOrEmpty(trienseAbiListAsString))
                    {
                        usedAbi = trienseAbiListAsString.Split(';')[0];

                        d_diagnostics.CommonEvent("Android Abis, supported: " + trienseAbiListAsString);
                        d_diagnostics.CommonDiagnostics("Android Abis, supported: " + trienseAbiListAsString);
                    }
                }
            }
            else
            {
#pragma warning disable CS0618 // Typ oder Element ist veraltet
                usedAbi = Android.OS.Build.CpuAbi;
#pragma warning restore CS0618 // Typ oder Element ist veraltet
            }

            // With a null or empty ABI list nothing is logged as used and DeviceArchitecture keeps
            // its previous value.
            if (string.IsNullOrEmpty(usedAbi))
            {
                return;
            }

            //remember cpu architecture
            d_diagnostics.DeviceArchitecture = usedAbi;

            // append architecture information for easier readability in logs
            var deviceBitness = usedAbi.Contains("64") ? " (64-bit)" : " (32-bit)";

            d_diagnostics.CommonEvent("Android Abis, used: " + usedAbi);

            d_diagnostics.CommonDiagnostics("Android Abis, used: " + usedAbi + deviceBitness);
        }

        /// <summary>
        /// The system's status bar height in pixels, 0 where the system names none.
        /// </summary>
        protected int StatusBarHeight()
        {
            // GetIdentifier returns 0 when no such dimension exists, which the check below maps to
            // a height of 0.
            int resourceId = Resources.GetIdentifier("status_bar_height", "dimen", "android");
            return resourceId > 0 ? Resources.GetDimensionPixelSize(resourceId) : 0;
        }

        protected int SetStatusBarPadding(View view, int multiplier = 1)
        {
            // Only the top padding is set, and left, right and bottom are overwritten with 0. For
            // example, a 24 px status bar with multiplier 2 gives 48 px of top padding, and 48 is
            // returned.
            view.SetPadding(0, StatusBarHeight() * multiplier, 0, 0);

            return StatusBarHeight() * multiplier;
        }

        protected int ActionBarHeight()
        {
            if (ActionBar != null)
                return ActionBar.Height;

            return 0;
        }

        protected void ManageDisplayStandby()
        {
            // The setting is read each time this runs, which is once per OnCreate. Clearing the
            // flag in the else branch removes any keep-screen-on set earlier on this window.
            if (Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.keepDisplayOn)
            {
                Window.AddFlags(WindowManagerFlags.KeepScreenOn);
            }
            else
            {
                Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
            }
        }

        #region Eventhandling
        protected void ShowProgressDialogHandler(object sender, MessBoxSlaveEventArgs e)
        {
            // Dialogs have to be created and dismissed on the UI thread, so events raised on
            // worker threads are posted to the main thread first.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                ShowProgressDialogHandlerAction(e);
            });
        }

        /// <summary>
        /// Shows a progress dialog when called from another object than the ProjectSelection.
        /// </summary>
        /// <param name="e">Contains the settings for the progress dialog</param>
        protected void ShowProgressDialogHandlerAction(MessBoxSlaveEventArgs e)
        {
            try
            {
                // A close request sets the field to null in finally, so even if Dismiss throws,
                // the next open request creates a fresh dialog. An open request while a dialog is
                // already shown is ignored, and its title and percentage are not applied.
                if (e.Close)
                {
                    //A different thread can create the activity and a different thread can close it, so it causes an error
                    try
                    {
                        if (m_ProgressBoxDialogNew != null)
                            m_ProgressBoxDialogNew.Dismiss();
                    }
                    catch (Exception eDissmissCatch)
                    {
                        d_diagnostics.CommonDiagnostics(eDissmissCatch, "");
                    }
                    finally
                    {
                        m_ProgressBoxDialogNew = null;
                    }
                }
                else if (m_ProgressBoxDialogNew == null)
                {
                    m_ProgressBoxDialogNew = new Brimeto.Solvarix.Application.Droid.Dialogs.ProgressBox(this, e.SubTitle, e.Title, e.percentage, e.ShowPercent, e.ShowNumbers);
                    m_ProgressBoxDialogNew.Show();
                }
            }
            catch (Exception ee) { d_diagnostics.CommonDiagnostics(ee, ""); }
        }

        protected void NotificationEventHandler(object sender, NotificationEventArgs e)
        {
            // Every notification becomes a short toast showing the event's text and type.
            m_ToastManager.ShowToastShort(e.Text, e.Type);
        }
        #endregion

        #region Enums
        protected enum ActivityStyle
        {
            None,
            Splash,
            Project,
            Main
        }
        #endregion
        #region Eventhandling

        /// <summary>
        /// Save crash dump
        /// </summary>
        private void AndroidEnvironment_UnhandledExceptionRaiser(object sender, RaiseThrowableEventArgs e)
        {
            // The exception is logged and false is stored under the appCrashLastTimeKnown key.
            // e.Handled is left unset, so the exception still reaches the runtime's default
            // handling.
            d_diagnostics.CommonDiagnostics(e.Exception, "CrashDump:");
            config.UpdateEntry(ConfigurationKeyEnum.appCrashLastTimeKnown.ToString(), false);
        }
        #endregion

    }
}
