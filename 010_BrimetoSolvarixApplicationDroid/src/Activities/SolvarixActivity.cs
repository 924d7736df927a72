/*
 * Abstract base activity for the app's screens. AttachBaseContext applies the app language when
 * the Android translation manager is in use, before OnCreate runs. OnCreate starts
 * Xamarin.Essentials, sets the title from the manifest label, applies the keep-screen-on setting
 * and hooks a crash logger that OnDestroy removes. OnResume registers the network receiver, which
 * OnPause unregisters, and calls the subclass's ReferenceStrings. Subclasses also get helpers for
 * an OpenGL ES 3.0 check, ABI logging, wrapping the content in a drawer layout, bar heights, and
 * handlers that show a progress dialog or a toast.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using System;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Application.Droid.Implementations;
using Brimeto.Solvarix.Core.Driver.Droid;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Interfaces;

namespace Brimeto.Solvarix.Application.Droid.Activities
{
    [Android.App.Activity(Label = "@string/ApplicationName")]
    public abstract partial class SolvarixActivity : FragmentActivity
    {
        private readonly IDiagnostics.IDiagnostics diag;
        /// <summary>
        /// Resolved in the constructor because AttachBaseContext runs before OnCreate and already
        /// needs it.
        /// </summary>
        private readonly ITranslationManager translationManager;
        private readonly IToastManager toastManager;
        protected ISolvarix _intaface;
        /// <summary>
        /// Registered on each OnResume and unregistered on each OnPause; the calls must stay
        /// paired, since unregistering a receiver that is not registered throws.
        /// </summary>
        protected NetworkStateReceiver networkReceiver = new NetworkStateReceiver();
        protected string diagTag = "SolvarixActivity";
        protected const string HELPURL = "https://help.mapping.example/SolvarixForAndroid/en/Content/SystemOverview.htm";
        /// <summary>
        /// The progress dialog currently shown, or null; at most one is open at a time.
        /// </summary>
        private ProgressBox progressBox;

        /// <summary>
        /// Abstract hook run on every OnResume, after the network receiver is registered.
        /// </summary>
        public abstract void ReferenceStrings();

        public SolvarixActivity()
        {
            diag = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            translationManager = DependencyManager.Get<ITranslationManager>();
            toastManager = DependencyManager.Get<IToastManager>();
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Must run before anything else uses Xamarin.Essentials; OnRequestPermissionsResult
            // forwards permission results to it.
            Xamarin.Essentials.Platform.Init(this, bundle);
            ShowActionBar();
            ManageDisplayStandby();
            // The event is static, so it is removed again in OnDestroy; otherwise it would keep
            // destroyed activities reachable and log a crash once per leftover instance.
            AndroidEnvironment.UnhandledExceptionRaiser += UnhandledExceptionRaiser;
        }

        private void ShowActionBar()
        {
            try
            {
                // LabelRes is 0 when the manifest entry has no label resource, and then the title
                // is left as it is.
                int labelRes = PackageManager.GetActivityInfo(ComponentName, Android.Content.PM.PackageInfoFlags.MetaData).LabelRes;
                if (labelRes != 0)
                {
                    SetTitle(labelRes);
                }
            }
            catch (Android.Content.PM.PackageManager.NameNotFoundException)
            {
                diag.CommonDiagnostics("SolvarixActivity", "name not found resetting title");
            }
        }

        /// Attach base context with Locale language
        ///
        protected override void AttachBaseContext(Context context)
        {
            // Only the Android implementation can build a localized context; with any other
            // translation manager the context is passed on unchanged.
            if ((!(translationManager is TranslationManager_Android translationManagerForAndroid)))
            {
                base.AttachBaseContext(context);
                return;
            }

            // If SetLanguageConfigurationToApp throws, the original context is attached, so the
            // activity still starts.
            Context configContext = context;
            try
            {
                configContext = translationManagerForAndroid.SetLanguageConfigurationToApp(context);
            }
            catch (Exception e)
            {
                diag.CommonDiagnostics(e, "SolvarixActivity");
            }

            base.AttachBaseContext(configContext);
        }

        protected override void OnResume()
        {
            base.OnResume();

            RegisterReceiver(networkReceiver, new IntentFilter(Android.Net.ConnectivityManager.ConnectivityAction));
            ReferenceStrings();
        }

        protected override void OnPause()
        {
            base.OnPause();
            UnregisterReceiver(networkReceiver);
        }

        protected override void OnDestroy()
        {
            AndroidEnvironment.UnhandledExceptionRaiser -= UnhandledExceptionRaiser;

            base.OnDestroy();
        }


        protected void InitTGLForActivity()
        {
            TGLConfig.PreLoadLibs();
        }

        protected bool DetectOpenGLES30()
        {
            Android.Content.PM.ConfigurationInfo configurationInfo = ((Android.App.ActivityManager)GetSystemService(Android.Content.Context.ActivityService)).DeviceConfigurationInfo;
            diag.CommonDiagnostics("OpenGLES, available Open GL ES version: " + configurationInfo.GlEsVersion);
            diag.CommonDiagnostics("OpenGLES, used Open GL ES version: 0x" + configurationInfo.ReqGlEsVersion.ToString("X"));
            diag.CommonDiagnostics("OpenGLES, required Open GL ES version: 0x30000");
            // ReqGlEsVersion holds the major version in the upper 16 bits and the minor version in
            // the lower 16, so 0x30000 is 3.0; for example, 0x30002 (3.2) also passes this test.
            return configurationInfo.ReqGlEsVersion >= 0x30000;
        }

        protected void DetectSupportedAbis()
        {
            string architecture = String.Empty;
            // From Lollipop onward the ABIs come from SupportedAbis, most preferred first. Older
            // systems report only CpuAbi, which is marked obsolete, hence warning 618 is
            // suppressed.
            if ((Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop))
            {
                System.Collections.Generic.IList<string> supportedAbis = Build.SupportedAbis;
                if (((supportedAbis == null)
                   == false))
                {
                    string supportedAbisAsString = string.Empty;
                    // Joins the ABIs with ';'. For example, "arm64-v8a" and "armeabi-v7a" give
                    // "arm64-v8a;armeabi-v7a", and the first entry, "arm64-v8a", becomes the
                    // architecture.
                    foreach (string abi in supportedAbis)
                    {
                        if ((String.IsNullOrEmpty(supportedAbisAsString) == false))
                        {
                            supportedAbisAsString += ";";
                        }
                        supportedAbisAsString += abi;
                    }
                    if ((String.IsNullOrEmpty(supportedAbisAsString) == false))
                    {
                        architecture = supportedAbisAsString.Split(';')[0];
                        diag.CommonDiagnostics("Android Abis, supported: " + supportedAbisAsString);
                        diag.CommonEvent("Android Abis, supported: " + supportedAbisAsString);
                    }
                }
            }
            else
            {
#pragma warning disable 618
                architecture = Build.CpuAbi;
#pragma warning restore 618
            }
            if ((string.IsNullOrEmpty(architecture) == false))
            {
                // DeviceArchitecture receives the bare ABI name, before the bitness suffix is
                // added.
                diag.DeviceArchitecture = architecture;
                // Bitness is read from the name: "arm64-v8a" and "x86_64" contain "64" and get "
                // (64-bit)", while "armeabi-v7a" and "x86" get " (32-bit)".
                string bits = ((architecture.Contains("64") == true) ? " (64-bit)" : " (32-bit)");
                architecture += bits;
                diag.CommonDiagnostics("Android Abis, used: " + architecture);
                diag.CommonEvent("Android Abis, used: " + architecture);
            }
        }

        protected void NavDrawerOnTop(ActivityStyle style)
        {
            View view;
            FrameLayout frameLayout;

            // Chooses the wrapper layout and its content frame; Splash and None return without
            // changing the view tree.
            switch (style)
            {
                case ActivityStyle.Project:
                    view = LayoutInflater.Inflate(Resource.Layout.activity_native_navigation_side_code, null);
                    frameLayout = view.FindViewById<FrameLayout>(Resource.Id.frm_main_content_side);
                    break;
                case ActivityStyle.Main:
                    view = LayoutInflater.Inflate(Resource.Layout.activity_custom1, null);
                    frameLayout = view.FindViewById<FrameLayout>(Resource.Id.frm_main_content);
                    break;
                default: return;
            }

            // add original view to frame view

            ViewGroup windowDecorView = (ViewGroup)Window.DecorView;
            // The decor view's first child is the activity's current content. It must be removed
            // from its parent before AddView, because a view can have only one parent. The wrapper
            // then takes its place.
            View baseView = windowDecorView.GetChildAt(0);
            windowDecorView.RemoveView(baseView);
            frameLayout.AddView(baseView);

            windowDecorView.AddView(view);
        }

        /// <summary>
        /// The system's status bar height in pixels, 0 where the system names none.
        /// </summary>
        protected int StatusBarHeight()
        {
            // GetIdentifier returns 0 when the platform defines no such dimension.
            int resourceId = Resources.GetIdentifier("status_bar_height", "dimen", "android");
            return resourceId > 0 ? Resources.GetDimensionPixelSize(resourceId) : 0;
        }

        /// <summary>
        /// Logs the crash; the exception is not marked handled, so the app still terminates.
        /// </summary>
        private void UnhandledExceptionRaiser(object sender, RaiseThrowableEventArgs e)
        {
            diag.CommonDiagnostics(e.Exception, "CrashDump:");
        }

        protected int SetStatusBarPadding(View view, int multiplier = 1)
        {
            // For example, with a 24 px status bar and multiplier 2, the top padding is 48 and 48
            // is returned. The other sides are set to 0, replacing any existing padding.
            view.SetPadding(0, StatusBarHeight() * multiplier, 0, 0);
            return (StatusBarHeight() * multiplier);
        }

        protected int ActionBarHeight()
        {
            // ActionBar is null when the theme has no action bar, and the height is then reported
            // as 0.
            if ((this.ActionBar == null) == false)
            {
                return ActionBar.Height;
            }

            return 0;
        }

        protected void ManageDisplayStandby()
        {
            // Reads the setting at each call; since it is protected, a subclass can call it again
            // to apply a changed setting.
            if ((Core.Model.Model.Instance.ApplicationManager.keepDisplayOn) == true)
            {
                Window.AddFlags(Android.Views.WindowManagerFlags.KeepScreenOn);
                return;
            }

            Window.ClearFlags(Android.Views.WindowManagerFlags.KeepScreenOn);
        }

        protected void ShowProgressDialogHandler(object sender, MessBoxSlaveEventArgs e)
        {
            // The event may be raised off the UI thread, but dialogs must be created and dismissed
            // on the main thread, so the work is posted there.
            Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() => ShowProgressDialogHandlerAction(e));
        }

        protected void ShowProgressDialogHandlerAction(MessBoxSlaveEventArgs e)
        {
            try
            {
                // A close request dismisses the dialog, and the finally block clears the reference
                // even if Dismiss throws, so the next open request can create a new dialog.
                if ((e.Close == true))
                {
                    try
                    {
                        if ((progressBox == null) == false)
                        {
                            progressBox.Dismiss();
                        }
                    }
                    catch (Exception ex)
                    {
                        diag.CommonDiagnostics(ex, "");

                    }
                    finally
                    {
                        progressBox = null;
                    }
                    return;
                }

                // While a dialog is open, further open requests are ignored, including any new
                // title or percentage they carry.
                if ((progressBox == null) == false)
                {
                    return;
                }

                progressBox = new ProgressBox(this, e.SubTitle, e.Title, e.percentage, e.ShowPercent, e.ShowNumbers);
                progressBox.Show();
            }
            catch (Exception ex)
            {
                diag.CommonDiagnostics(ex, "");
            }
        }

        protected void NotificationEventHandler(object sender, NotificationEventArgs e)
        {
            toastManager.ShowToastShort(e.Text, e.Type);
        }

        public override void OnRequestPermissionsResult(Int32 requestCode, String[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            // Forwarding to Xamarin.Essentials lets its pending permission requests complete
            // before the base handling runs.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected enum ActivityStyle
        {
            None,
            Splash,
            Project,
            Main
        }
    }
}
