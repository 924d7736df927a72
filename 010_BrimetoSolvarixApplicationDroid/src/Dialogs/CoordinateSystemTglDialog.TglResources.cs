/*
 * Finds out which missing grid files the coordinate system web service can supply and how large
 * they are, then lists them in the dialog with readable sizes. CheckTglResourceStatusAsync fills
 * the shared _csmGridfiles list from _missingFiles and posts DisplayTglResourcesAvailable to the
 * main thread, which reads that list to build the list adapter. If any file reports no size, a
 * toast is shown and the same text is kept in _infoMessage. ApplySystemSelection raises
 * suppressOnDatumChange around ApplySystemAndZone for zoned systems, and both download handlers
 * make the same HandleDownloadButtonClickAsync(true) call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Brimeto.Solvarix.Application.Droid.Views;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Brimeto.CsdManagementWrapper;
using Brimeto.Solvarix.CoordinateSystem;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Locations;
using Brimeto.Solvarix.Tools;
using Xamarin.Essentials;
using Android.App;
using AndroidX.Core.App;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Android.Gms.Common.Apis;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public partial class CoordinateSystemTglDialog: InSphereDialogFragment
    {
        /// <summary>
        /// 1 &lt;&lt; 20 is 1,048,576 bytes; here it serves only as the threshold between KB and MB
        /// display.
        /// </summary>
        private const long CHUNK_SIZE = 1 << 20; // 1 MB

        private async Task CheckTglResourceStatusAsync()
        {
            try
            {
                _diagnostics.CommonDiagnostics("Wait for TGL WebAPI Step 1",
                    DiagnosticsLevel.Debug);


                // The service is created the first time a check runs and reused after that.
                if (_coordinateSystemService == null)
                {
                    _coordinateSystemService = CoordinateSystemService.Instance(false, true);
                }

                // Kickstart the web API with this one little request.  "dummy" is a deliberately bogus
                // filename, we're only acting in this request to get the server's authentication
                // handshake going or cached in advance.
                var dummySize = await _coordinateSystemService.GetFileSize("dummy");

               

                _diagnostics.CommonDiagnostics("Wait for TGL WebAPI Step 2", DiagnosticsLevel.Debug);

                // Cleared before refilling so that a repeated check does not add the same files
                // twice.
                _csmGridfiles.Clear();

                foreach (string fileName in _missingFiles)
                {
                    // Get the file size (in bytes) of the requested Geodetic [TGL resource] file.
                    var size = await _coordinateSystemService.GetFileSize(fileName);

                    _diagnostics.CommonDiagnostics("Wait for TGL WebAPI Step 3: "+ size.ToString(), DiagnosticsLevel.Debug);

                    var resourceFile = new csmGridfile
                    {
                        file_name = fileName,
                        file_size = size,
                        url = _coordinateSystemService.ServiceUrl + "coordinatesystems/geodataFiles?filename=" + fileName
                    };

                    // size never came back, no point in storing this in resource list.
                    if (resourceFile.file_size == 0) continue;

                    _csmGridfiles.Add(resourceFile);
                }

                // The flag is set before the display is posted, and the list update goes through
                // the main thread because Android views may only be changed there.
                checkedTheTGLStatus = true;
                MainThread.BeginInvokeOnMainThread(DisplayTglResourcesAvailable);

                // The counts differ when at least one file returned size 0 and was skipped, for
                // example 3 missing files with only 2 sizes returned.
                if (_csmGridfiles.Count != _missingFiles.Count)
                {
                    // This text is used as is when there is no current activity to load the
                    // localized string from.
                    string toast = "Requested file not available on server";
                    if (SolvarixApplication.CurrentActivity != null)
                    {
                        toast = SolvarixApplication.CurrentActivity.GetString(Resource.String.project_selection_tglerror_DG0);
                    }

                    ShowBadNewsToast(toast);
                    this._infoMessage = toast;
                }
            }
            catch (Exception ex)
            {
                // An exception from any request ends the whole check, so the list is not
                // displayed; entries already added stay in _csmGridfiles.
                _diagnostics.CommonDiagnostics("Wait for TGL WebAPI failed: " + ex.Message, DiagnosticsLevel.Debug);
                ShowBadNewsToast(ex.Message);
                this._infoMessage = ex.Message;
            }
        }

        private void DisplayTglResourcesAvailable()
        {
            var adapterList = new List<FileListItem>();
            for (int i = 0; i < _csmGridfiles.Count; i++)
            {

                var resourceFile = _csmGridfiles[i];

                string fileSize;
                // For example, 524,288 bytes gives "512.0 KB" and 3,145,728 bytes gives "3.0 MB";
                // the invariant format always uses a dot as the decimal separator.
                if (resourceFile.file_size < CHUNK_SIZE)
                {
                    double fileSizeKb = resourceFile.file_size / 1024.0;
                    fileSize = fileSizeKb.ToString("F1", System.Globalization.NumberFormatInfo.InvariantInfo) + " KB";
                }
                else
                {
                    double fileSizeMb = resourceFile.file_size / 1024.0 / 1024.0;
                    fileSize = fileSizeMb.ToString("F1", System.Globalization.NumberFormatInfo.InvariantInfo) + " MB";
                }

                FileListItem CoordinateSystemCell = new FileListItem(resourceFile.file_name, fileSize);
                
                adapterList.Add(CoordinateSystemCell);
            }


            // Each call builds a new adapter that replaces the one shown before.
            sysListAdapter = new DialogResourceFileSystemListAdapter(
                    HostActivity,
                    adapterList, Resource.Layout.gls_list_row);
            _missingGridFilesListView.Adapter = (IListAdapter)sysListAdapter;
        }

        private void EnableDisableUi()
        {
            _okButton.Text = SolvarixApplication.CurrentActivity.GetString(Resource.String.Global_Apply);

            _haluBottom.Visibility = ViewStates.Visible;

            _systemSelectionLayout.Invalidate();

            // Sets the OK button text to Apply, shows the bottom area and switches the flipper
            // back to its first child.
            _viewFlipper.DisplayedChild = 0;
        }

        /// <summary>
        /// This is the method used to (load) apply the coordnate system settings from the dialog to the global program context.
        /// </summary>
        private void ApplySystemSelection()
        {
            // suppressOnDatumChange is set only for the duration of the ApplySystemAndZone call,
            // and only for zoned systems.
            bool isZonedSystem = IsTglZonedSystem;
            if (isZonedSystem)
            {
                suppressOnDatumChange = true;
            }

            ApplySystemAndZone(_selectedSystem, _selectedZone);

            if (IsTglZonedSystem)
            {
                suppressOnDatumChange = false;
            }
        }

        private void OnDownloadDatumFileButtonClickHandler()
        {
            // Both download handlers make this same call with true.
            HandleDownloadButtonClickAsync(true);
        }

        private void DownloadFileButtonClickHandler()
        {
            HandleDownloadButtonClickAsync(true);
        }
    }
}
