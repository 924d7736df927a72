/*
 * Hosts a portrait camera screen that another activity opens for a result. It takes or retakes one
 * photo through a Camera2Fragment, then returns the image path. For a measured point it also
 * returns a GPS node as JSON and a camera direction. LaunchWithResult passes the measure-point
 * flag and node id as extras; OnCreate reads them, builds the fragment and attaches it, reusing
 * any fragment the manager already holds under the same tag. Finish gathers the fragment's state
 * into the result intent, while the back key either returns to retake mode or closes without
 * building that result.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using Newtonsoft.Json;
using Brimeto.Solvarix.Application.Droid.Fragments;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Xamarin.Essentials;
using Android.Views;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Utils.Interfaces;

namespace Brimeto.Solvarix.Application.Droid.Activities
{
    [Activity(Label = "CameraActivity", Theme = "@style/ThemeMaterial", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, HardwareAccelerated = true)]
    public partial class CameraActivity : AppCompatActivity
    {
        /// <summary>
        /// The caller matches this request code in its activity-result handling; the three public
        /// keys below name the extras it reads from the reply.
        /// </summary>
        public const int CameraActivityRequestCode = 23;
        public const string GpsNode = "GPS_NODE";
        public const string ImagePath = "IMAGE_PATH";
        public const string CameraDirection = "CAMERA_DIRECTION";
        /// <summary>
        /// These two keys are private because they only carry values from LaunchWithResult to
        /// OnCreate.
        /// </summary>
        const string CurrentNodeId = "CURRENT_NODE_ID";
        const string MeasurePoint = "MEASURE_POINT";

        private readonly IDiagnostics.IDiagnostics _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();

        private readonly IShortCutHandler _shortCutHandler = DependencyManager.Get<IShortCutHandler>();

        private readonly ITranslationManager _translationManager = DependencyManager.Get<ITranslationManager>();

        /// <summary>
        /// Holds the fragment AddFragment ended up using: the one restored under the tag, or the
        /// newly created one.
        /// </summary>
        private AndroidX.Fragment.App.Fragment _cameraFragment;

        public Fragments.Camera2Fragment Camera2Fragment { get; set; }



        /// <summary>
        /// Opens the camera for a result (CameraActivityRequestCode) that the opening screen reads back.
        /// </summary>
        public static void LaunchWithResult(Android.App.Activity activity, bool measurePoint, int currentNodeId = -1)
        {
            var intent = new Intent(activity, typeof(CameraActivity));
            intent.PutExtra(MeasurePoint, measurePoint);
            intent.PutExtra(CurrentNodeId, currentNodeId);
            activity.StartActivityForResult(intent, CameraActivityRequestCode);
        }

        /// <summary>
        /// Binds the views the activity marks with InjectView from its layout.
        /// </summary>
        void ReferenceControls()
        {
            Helper.Cheeseknife.Inject(this);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            int currentNodeId = default;

            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.CameraActivity);

            ReferenceControls();

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            SetLayout();

            SupportActionBar.Hide();

            if (Intent == null)
                throw new ArgumentException("Intent cannot be null");

            var measurePoint = Intent.GetBooleanExtra(MeasurePoint, false);
            // -1 is the default both here and in LaunchWithResult when no node id is given.
            currentNodeId = Intent.GetIntExtra(CurrentNodeId, -1);

            // A fresh fragment is built every time, but AddFragment discards it if one already
            // exists under the tag.
            Camera2Fragment = Fragments.Camera2Fragment.Create(measurePoint, currentNodeId);

            AddFragment("Camera2Fragment", GetCamera2);

            // After a recreation the fragment manager restores the old fragment under the same
            // tag, so AddFragment keeps that one and this line points Camera2Fragment at it
            // instead of the unused new instance.
            Camera2Fragment = (Fragments.Camera2Fragment)_cameraFragment;
        }

        void AddFragment(string tag, Func<AndroidX.Fragment.App.Fragment> fragmentCreationFunc)
        {
            var fragment = SupportFragmentManager.FindFragmentByTag(tag);

            _cameraFragment = fragment;

            // The creation function runs only when nothing is registered under the tag, and its
            // fragment goes into the camera_body container.
            if (_cameraFragment == null)
            {
                _cameraFragment = fragmentCreationFunc();
                SupportFragmentManager.BeginTransaction().Add(Resource.Id.camera_body, _cameraFragment, tag).Commit();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            SolvarixApplication.CurrentActivity = this;
        }

        protected override void OnPause()
        {
            base.OnPause();

            GC.Collect(0);
        }

        protected override void OnStop()
        {
            base.OnStop();

            GC.Collect(0);
        }

        protected override void AttachBaseContext(Context context)
        {
            Context ctx;
            try
            {
                // The 'as' cast yields null if the translation manager returns something that is
                // not an Android Context.
                ctx = _translationManager.SetLanguageConfigurationToApp(context) as Android.Content.Context;
            }
            catch (Java.Lang.Exception ex)
            {
                // On a Java exception the error is logged and the unmodified context is used
                // instead.
                _diagnostics.CommonDiagnostics(ex, nameof(CameraActivity), IDiagnostics.Types.DiagnosticsLevel.Error);
                ctx = context;
            }
            if (ctx == null)
                return;
            base.AttachBaseContext(ctx);
        }

        public void ShortCutTakePicture()
        {
            // A shortcut press after a shot ends the screen with its result instead of taking
            // another picture.
            if (Camera2Fragment.CameraViewModel.PictureTaken == true)
            {
                Finish();
                return;
            }

            Camera2Fragment?.TakePicture(); ;

        }

        void SetLayout()
        {
            if (Window == null)
                throw new ArgumentException("Window cannot be null");

            // Keep-screen-on follows the application manager's setting and is cleared explicitly
            // when the setting is off.
            if (Model.Instance.ApplicationManager.keepDisplayOn)
            {
                Window.AddFlags(WindowManagerFlags.KeepScreenOn);
            }
            else
            {
                Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
            }
        }

        public override void Finish()
        {
            string GpsNodeString = null;
            // The result starts as Ok and any missing piece downgrades it to Canceled, yet
            // whatever was collected still goes into the extras.
            var result = Result.Ok;
            var bundle = new Android.OS.Bundle();
            var localIntent = new Intent();

            if (Camera2Fragment.CameraViewModel.PictureTaken == true)
            {
                bundle.PutString(ImagePath, Camera2Fragment.CameraViewModel.ImageFileName);
            }
            else
            {
                result = Result.Canceled;
            }

            // A photo for a field (no measured point) returns only the image path and skips the GPS
            // and direction checks; a measured point (a GNSS photo) needs both.
            if (!Camera2Fragment.CameraViewModel.MeasurePoint)
            {
                localIntent.PutExtras(bundle);
                SetResult(result, localIntent);
                // base.Finish is used because calling Finish would re-enter this override; it is
                // posted to the main thread after SetResult has stored the reply.
                MainThread.BeginInvokeOnMainThread(base.Finish);
                return;
            }

            //Add GPS node to Bundle as json string
            if (Camera2Fragment.GpsNode != null)
            {
                // These three flags are forced true before serialization, so the JSON the caller
                // reads always has them set.
                Camera2Fragment.GpsNode.grec.ageok = true;
                Camera2Fragment.GpsNode.grec.pointageok = true;
                Camera2Fragment.GpsNode.grec.withinlimits = true;
                GpsNodeString = JsonConvert.SerializeObject(Camera2Fragment.GpsNode);
                bundle.PutString(GpsNode, GpsNodeString);
            }
            else
            {
                result = Result.Canceled;
            }

            // Example: a measured point with a photo and a GPS node but no orientation returns
            // Canceled, with the image path and GPS JSON still in the extras.
            if (Camera2Fragment.Orientation.HasValue)
                bundle.PutDouble(CameraDirection, Camera2Fragment.Orientation.Value);
            else
                result = Result.Canceled;

            localIntent.PutExtras(bundle);

            SetResult(result, localIntent);
            MainThread.BeginInvokeOnMainThread(base.Finish);
        }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (_shortCutHandler.HandleShortCut(keyCode.ToString()))
            {
                return true;
            }

            return base.OnKeyDown(keyCode, e);
        }

        public override void OnBackPressed()
        {
            // With a shot taken, back discards it into retake mode. Otherwise base.Finish skips
            // the override, so SetResult never runs and the caller gets Android's default canceled
            // result.
            if ((Camera2Fragment != null) && (Camera2Fragment.CameraViewModel.PictureTaken == true))
            {
                Camera2Fragment.RetakePicture();
                return;
            }

            base.Finish();
        }

        AndroidX.Fragment.App.Fragment GetCamera2()
        {
            // Returns the instance made in OnCreate; AddFragment calls this only when no fragment
            // is registered under the tag.
            return Camera2Fragment;
        }
    }
}
