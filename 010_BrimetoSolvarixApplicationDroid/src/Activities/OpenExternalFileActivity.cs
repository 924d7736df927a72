/*
 * Opens one file from the app's storage in another app. A caller builds the launch Intent with
 * NewIntent, which carries the file path; OnCreate reads the path back and OnResume does all the
 * work. OnResume checks the path, turns it into a content URI through the package's ".provider"
 * FileProvider and looks up a MIME type. It then offers the file through a system chooser. Every
 * path through OnResume ends in Finish, so the activity shows nothing of its own.
 */
using Android.Content;
using Android.OS;
using AndroidX.Core.Content;
using System;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics.Types;

namespace Brimeto.Solvarix.Application.Droid.Activities
{
    [Android.App.Activity(ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation
        | Android.Content.PM.ConfigChanges.ScreenSize
        | Android.Content.PM.ConfigChanges.KeyboardHidden,
        HardwareAccelerated = false)]
    public class OpenExternalFileActivity : Android.App.Activity
    {
        /// <summary>
        /// Extra key written by NewIntent and read by OnCreate; both sides must use this same key.
        /// </summary>
        private static readonly string FILEDIRECTORY = "FILE_DIRECTORY";
        private readonly IDiagnostics.IDiagnostics diag;
        private string directoryPath;

        internal static Intent NewIntent(string directoryPath)
        {
            Intent intent = new Intent(Android.App.Application.Context, typeof(OpenExternalFileActivity));
            intent.PutExtra(FILEDIRECTORY, directoryPath);

            return intent;
        }

        public OpenExternalFileActivity()
        {
            diag = DependencyManager.Get<IDiagnostics.IDiagnostics>();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Despite the field name, this holds a file path (checked with File.Exists below); it
            // is null if the extra was absent.
            directoryPath = Intent.GetStringExtra(FILEDIRECTORY);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Each early exit finishes the activity at once, so a bad launch leaves nothing on
            // screen.
            if ((String.IsNullOrEmpty(directoryPath)))
            {
                Finish();
                return;
            }
            if ((!System.IO.File.Exists(directoryPath)))
            {
                Finish();
                return;
            }
            Java.IO.File file = new Java.IO.File(directoryPath);
            // The authority is the package name plus ".provider" and must match a FileProvider
            // declared for this package, or GetUriForFile throws.
            Android.Net.Uri uriForFile = FileProvider.GetUriForFile(this, (this.ApplicationContext.PackageName + ".provider"), file);

            string mimeType = MimeTypeMapper.GetMimeTypeFromFile(directoryPath);
            // A file whose type the mapper cannot resolve is not offered to other apps.
            if ((String.IsNullOrEmpty(mimeType)))
            {
                Finish();
                return;
            }
            Intent intent = new Intent(Intent.ActionView);
            intent.SetDataAndType(uriForFile, mimeType);
            intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearWhenTaskReset);
            intent.SetFlags(ActivityFlags.GrantReadUriPermission);
            try
            {
                // Any exception from starting the chooser is logged only, so control still reaches
                // the Finish below.
                this.StartActivity(Intent.CreateChooser(intent, "Select app..."));
            }
            catch (Exception ex)
            {
                diag.CommonDiagnostics(ex, "failed to open Application Chooser");
            }
            Finish();
        }
    }
}
