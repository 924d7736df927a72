/*
 * Forwards map actions from the activity to the map fragment held in MapContainer, skipping them
 * when no map is present, and switches which one of three zoom-position buttons is shown from the
 * GNSS state and the autoscroll flag. Point snapping runs as a round trip: ShowPointSelectionBar
 * parks the active modal dialog and sub mode, then opens a graphic-selection modal. That modal's
 * callback, SnapSelectedPoint, either snaps the chosen node or ends the selection, then puts the
 * parked dialog back. Other handlers delete nodes through the store, save a free node at the last
 * clicked coordinate, start a repository sync and write a map thumbnail between two diagnostics
 * records. The nested MainActivityHelper gets its services from the dependency manager and maps
 * button functions to images and text through the button bar factory.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Numerics;
using System.Threading.Tasks;
using Brimeto.Solvarix.Application.Droid.Activities;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Application.Droid.Fragments;
using Brimeto.Solvarix.Application.Droid.Helper;
using Brimeto.Solvarix.Application.Droid.Implementations;
using Brimeto.Solvarix.Application.Droid.Views;
using Brimeto.Solvarix.Application.GUI.Droid;
using Brimeto.Solvarix.Core.Base.Interfaces;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Driver;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Mathematics;

namespace Brimeto.Solvarix.Application.Droid
{
    public partial class MainActivity : SolvarixActivity,
                                          IObserver<GNSSPositionData>,
                                          IObserver<GNSSSatelliteData>,
                                          MapViewFragment.MainActivityCallback,
                                          DisplayFragment.MainActivityCallback,
                                          TolerancesFragment.MainActivityCallback,
                                          ApplicationFragment.MainActivityCallback,
                                          GNSSFragment.MainActivityCallback
    {
        /// <summary>
        /// Reads false when there is no map fragment, and the setter does nothing then. Otherwise
        /// it refreshes the zoom-position buttons after setting the flag, so the visible button
        /// matches the new state.
        /// </summary>
        public bool GNSSAutoscroll
        {
            get  => MapContainer?.GNSSAutoscroll ?? false;
            set
            {
                if (MapContainer == null)
                    return;
                MapContainer.GNSSAutoscroll = value;
                UpdateCurrentGnssButtons();
            }
        }

        /// <summary>
        /// GNSS being off wins over autoscroll, and autoscroll wins over the plain on state. For
        /// example, GNSS_ON true with autoscroll false leads to CallToSetGNSSOn. Each choice is
        /// posted to the main thread and not awaited, so the visibility change can happen after
        /// this method returns.
        /// </summary>
        private void UpdateCurrentGnssButtons()
        {
            if (!_intaface.GNSS_ON)
            {
                Xamarin.Essentials.MainThread.InvokeOnMainThreadAsync(CallToSetGNSSOff);
                return;
            }
            if (MapContainer != null && MapContainer.GNSSAutoscroll)
            {
                Xamarin.Essentials.MainThread.InvokeOnMainThreadAsync(CallToSetGNSSRecenter);
                return;
            }
            Xamarin.Essentials.MainThread.InvokeOnMainThreadAsync(CallToSetGNSSOn);
        }

        /// <summary>
        /// Write-only; the value is dropped when there is no map fragment.
        /// </summary>
        public int SnapMode
        {
            set
            {
                if (MapContainer != null)
                    MapContainer.SnapMode = value;
            }
        }
        public void RedrawGISLabels()
        {
            if (MapContainer == null)
                return;

            MapContainer.RedrawGISLabels();
        }
        public void SetWMSandRestartTileRendering()
        {
            if (MapContainer == null)
                return;

            // Passes false to the map's WMS parameter call; nothing happens without a map
            // fragment.
            MapContainer.SetCurrentWMSParameter(false);
        }

        public void LoadRasterBackground()
        {
            if (MapContainer == null)
                return;

            MapContainer.LoadRasterBackground();
        }

        /// <summary>
        /// Returns false when there is no map. The second argument tells the map whether a modal is
        /// active, either the current MBmodal or one parked in _lastModalDialog by
        /// ShowPointSelectionBar. A failed snap also clears the context-menu flag.
        /// </summary>
        public bool SnapCurrentPoint(int nodeIndex)
        {
            bool isSnapped = false;
            if (MapContainer != null)
            {
                isSnapped = MapContainer.SnapCurrentPoint(nodeIndex, _intaface.MBmodal != null || _lastModalDialog != null);
                if (!isSnapped)
                    _intaface.ContextMenuActive = false;
            }
            return isSnapped;
        }

        public void FinishSnapPoints()
        {
            if (MapContainer == null)
                return;

            MapContainer.FinishSnapPoints();

        }

        /// <summary>
        /// A null or empty list does nothing. If a modal is active, it and the current sub mode are
        /// parked so that SnapSelectedPoint can restore them, and the main buttons are hidden. The
        /// selection modal then replaces MBmodal with SnapSelectedPoint as its callback.
        /// </summary>
        public void ShowPointSelectionBar(List<int> pointList)
        {
            if (pointList != null && pointList.Any())
            {
                _intaface.SnapPointsOverSelectionBar = true;

                if (_intaface.MBmodal != null)
                {
                    _lastModalDialog = _intaface.MBmodal;
                    _lastMainButtonSubMode = CollectSubMode;
                    SetMainButtons(MainButtonMode.none);
                }
                if (_mainActivityHelper != null)
                    _mainActivityHelper.CollapseAllActionViews();
                
                _intaface.MBmodal = new MBmodal_GraphicSelect(_intaface, pointList, GFXselfunc.SELECTFORSNAP, SnapSelectedPoint, null);
            }
        }

        /// <summary>
        /// Callback of the selection modal. An index of -1, the default, means no point was picked
        /// and the selection is being ended.
        /// </summary>
        private void SnapSelectedPoint(int currentGFXIndex = -1, bool startNextSelection = false)
        {
            // Any index from 0 up is taken as a node to snap.
            if (currentGFXIndex > -1)
                SnapCurrentPoint(currentGFXIndex);
            else
            {
                // During a line split, the snap ends and temporary graphics are redrawn. The early
                // return skips restoring a parked dialog and relatching the snap button.
                if (_intaface.EditFunctionWorker.SplitLineActive)
                {
                    FinishSnapPoints();
                    MapContainer?.RefreshAllTemporaryData(true, true);
                    return;
                }

                // A tabbed context-menu item started the snap and no dialog is parked, so the menu
                // is closed and the item reset to a fresh ContextMenuItem.
                if (_tabbedContextMenuItem.Id > -1 && _lastModalDialog == null)
                {
                    _intaface.ContextMenuActive = false;
                    _tabbedContextMenuItem = new ContextMenuItem();
                }

                // A parked stakeout dialog has its stakeout restarted before the snap points are
                // finished.
                if (_lastModalDialog != null && _lastModalDialog.Toolboxtype == toolboxtypes.STAKEOUT)
                    RestartStakeOutFunctionality();

                FinishSnapPoints();
            }

            // Restores the state parked by ShowPointSelectionBar: sub mode, dialog and its
            // buttons. The field is cleared so a later selection does not restore the same dialog
            // twice.
            if (_lastModalDialog != null)
            {
                if (_lastModalDialog is MBmodal_Measure)
                    _mainActivityHelper?.CollapseAllActionViews();

                CollectSubMode = _lastMainButtonSubMode;
                _intaface.MBmodal = _lastModalDialog;
                _intaface.MBmodal.ReCreateButtons();
                _lastModalDialog = null;
            }

            // While map-point snapping stays on, the START_SNAP button is latched again so the
            // next selection can begin.
            if (_intaface.SnapMapPoints)
                _intaface.Send_LatchButton_Event(M_buttonbarfunc.START_SNAP, true);
        }

        private void CalltoSetref_GNSS()
        {
            MainControlsVisibility(false);
        }


        private void DeleteNodes()
        {
            // The list is cleared after removal so that the same nodes are not deleted twice.
            // The map takes out the nodes and the graphics standing on them that the store removed
            // (none when a node is used by the calibration).
            var result = _intaface.Store.RemoveNodes(DeleteNodeIdList);
            // A null result leaves the map untouched, but the id list is still cleared below.
            if (result != null)
                MapContainer?.MapView?.RemoveNodeFromMap(result.FixedGraphicsList, result.NormalGraphicsList, result.NodeList);
            DeleteNodeIdList = null;
        }

        private void AcceptWaypoint()
        {
            _intaface.GNSS_Respond_AcceptClick();
        }

        private void SaveFreeNode()
        {
            // Saves at the last tapped map coordinate, then marks that coordinate invalid so the
            // same tap is not saved twice.
            MapContainer.OnSaveFreeNode(MapContainer.LastCoordinateClicked, true);
            MapContainer.LastCoordinateClicked = coord.Invalid;
        }

        private void NewProjectClick()
        {
            // Finishes the activity only while it is running. The sync is then started on the
            // thread pool and not awaited, so this method returns before the sync completes.
            if (_isRunning)
                Finish();

            Task.Run(PerformSyncAsync);
        }

        private Task PerformSyncAsync()
        {
            return _repositoryManager.Sync();
        }

        private graphics GetGraphicsFromIndex(int gfxID)
        {
            return _intaface.Store.GFX_GetData(gfxID);
        }

        private void SwitchToListView()
        {
            SetiFeatureStripIcons(1);
        }

        private void NavigateToGNSS()
        {
            // Reacts only when the current main button bar has a GNSS button, passing no view to
            // the helper.
            if (MainButtons.Any(b => b.ButtonFunction == M_buttonbarfunc.GNSS))
                _mainActivityHelper.ReactGNSS(null, M_buttonbarfunc.GNSS);
        }

        private void OnValueEntered(object o, EventArgs args)
        {
            // The entered value is ignored when the inclinometer fragment is not found by its tag;
            // otherwise the fragment applies the antenna height.
            var inclinoMeterViewFragment = (InclinoMeterViewFragment)SupportFragmentManager.FindFragmentByTag(INCLINOMETER);
            if (inclinoMeterViewFragment == null) return;
            inclinoMeterViewFragment.SetAntennaHeight();
        }

        private void OnValueEntered2(object o, EventArgs args)
        {
            // Same lookup and antenna-height update as OnValueEntered.
            var inclinoMeterViewFragment = (InclinoMeterViewFragment)SupportFragmentManager.FindFragmentByTag(INCLINOMETER);
            if (inclinoMeterViewFragment == null) return;
            inclinoMeterViewFragment.SetAntennaHeight();
        }

        private void BackPressed()
        {
            base.OnBackPressed();
        }

        private void TakeThumbnail()
        {
            // Only the map view writes a thumbnail, between "running" and "finished" diagnostics
            // records. The finished record is written even when MapContainer is null. Every other
            // fragment goes straight to LeaveAfterThumbnail, which this branch does not call.
            switch (_fragmentId)
            {
                case FragID.mapview:
                    _diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                    {
                        { "FileType", ".png" },
                        { "Action", "writing file" },
                        { "Status", "running" }
                    });

                    if (MapContainer != null)
                        MapContainer.Thumbnail();

                    _diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                    {
                        { "FileType", ".png" },
                        { "Action", "writing file" },
                        { "Status", "finished" }
                    });

                    break;
                default:
                    LeaveAfterThumbnail();
                    break;
            }
        }

        private void SwitchToMapView()
        {
            SetiFeatureStripIcons(3);
        }

        private void ClearAllTemporaryGraphic()
        {
            ClearAllTempGraphics(true);
        }

        private void CalibrateIMUOverTMMClick()
        {
            // Any exception from getting the launch intent or starting it is logged and shown to
            // the user as an error toast. Request code 2000 is the value a result handler must
            // match.
            try
            {
                _diagnostics.CommonEvent("Start_Calibrate_IMU_Over_TMM");

                Intent tmmActivity = this.PackageManager.GetLaunchIntentForPackage("com.brimeto.brimetomobilemanager");

                StartActivityForResult(tmmActivity, 2000);
            }
            catch (Exception ex)
            {
                _diagnostics.CommonDiagnostics(ex, "CalibrateIMUOverTMMClick: app <com.brimeto.tmm> not installed");
                _intaface.SendNotification(this.Resources.GetString(Resource.String.TMMnotInstalled), ToastType.Error);
            }
        }

        /// <summary>
        /// Exactly one of the three zoom-position buttons ends up visible; each view is
        /// null-checked, so a missing one is skipped. The same pattern holds for the recenter and
        /// on variants below.
        /// </summary>
        private void CallToSetGNSSOff()
        {
            if (_zoomPositionNoGnssSolvarixImageButton != null)
                _zoomPositionNoGnssSolvarixImageButton.Visibility = ViewStates.Visible;

            if (_zoomPositionSolvarixImageButton != null)
                _zoomPositionSolvarixImageButton.Visibility = ViewStates.Gone;
            
            if (_zoomPositionActiveSolvarixImageButton != null)
                _zoomPositionActiveSolvarixImageButton.Visibility = ViewStates.Gone;
        }

        private void CallToSetGNSSRecenter()
        {
            if (_zoomPositionNoGnssSolvarixImageButton != null)
                _zoomPositionNoGnssSolvarixImageButton.Visibility = ViewStates.Gone;

            if (_zoomPositionSolvarixImageButton != null)
                _zoomPositionSolvarixImageButton.Visibility = ViewStates.Gone;

            if (_zoomPositionActiveSolvarixImageButton != null)
                _zoomPositionActiveSolvarixImageButton.Visibility = ViewStates.Visible;
        }

        private void CallToSetGNSSOn()
        {
            if (_zoomPositionNoGnssSolvarixImageButton != null)
                _zoomPositionNoGnssSolvarixImageButton.Visibility = ViewStates.Gone;

            if (_zoomPositionSolvarixImageButton != null)
                _zoomPositionSolvarixImageButton.Visibility = ViewStates.Visible;

            if (_zoomPositionActiveSolvarixImageButton != null)
                _zoomPositionActiveSolvarixImageButton.Visibility = ViewStates.Gone;
        }

        public partial class MainActivityHelper
        {
            /// <summary>
            /// Services are resolved once in the constructor and kept for the helper's lifetime.
            /// </summary>
            private readonly IDiagnostics.IDiagnostics _diagnostics;
            private readonly ITranslationManager _translationManager;
            private readonly ICoordinateSystemManager _coordinateSystemManager;
            private readonly IGNSSDriverModel _gnssDriverModel;
            private readonly IGNSSSettingManager _gnssSettingsManager;
            private readonly ICatalystUtilities _catalystUtilities;
            private readonly IToastManager _toastManager;
            private readonly IBrimetoLicensingV2 _brimetoLicensingV2;
            private readonly IButtonBarFactory _buttonBarFactory;
            private readonly ISolvarix _intaface;
            /// <summary>
            /// Static, so it is shared by all helper instances; each new helper overwrites it with
            /// its own activity.
            /// </summary>
            private static MainActivity _activity;

            private AndroidX.Fragment.App.FragmentManager _manager;
            private AndroidX.Core.App.NotificationCompat.Builder _notification;
            private NotificationManager _notificationManager;
            private const int _mainButtonImageSizeDp = 60;

            /// <summary>
            /// The activity must be a MainActivity, or the cast throws InvalidCastException. The
            /// fragment manager is captured here from that activity.
            /// </summary>
            public MainActivityHelper(ISolvarix intface, Activity activity)
            {
                _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
                _gnssDriverModel = DependencyManager.Get<IGNSSDriverModel>();
                _toastManager = DependencyManager.Get<IToastManager>();                
                _coordinateSystemManager = DependencyManager.Get<ICoordinateSystemManager>();
                _activity = (MainActivity)activity;
                _intaface = intface;
                _manager = _activity.SupportFragmentManager;
                _gnssSettingsManager = DependencyManager.Get<IGNSSSettingManager>();
                _brimetoLicensingV2 = DependencyManager.Get<IBrimetoLicensingV2>();
                _catalystUtilities = DependencyManager.Get<ICatalystUtilities>();
                _buttonBarFactory = DependencyManager.Get<IButtonBarFactory>();
                _translationManager = DependencyManager.Get<ITranslationManager>();
            }

            /// <summary>
            /// Looked up by tag on each access. It is null when no fragment with that tag exists or
            /// when that fragment is not a MapViewFragment.
            /// </summary>
            private MapViewFragment MapContainerHelper => _manager.FindFragmentByTag(MAPVIEW) as MapViewFragment;

            /// <summary>
            /// Null when there is no map fragment. The getter looks the fragment up again for the
            /// call, so both lookups must find it.
            /// </summary>
            public List<int> MapSize
            {
                get
                {
                    if (MapContainerHelper == null) return null;

                    return MapContainerHelper.GetMapViewSize();
                }
            }

            //Maps a given M_buttonbarfunc to an image.
            public Android.Graphics.Drawables.Drawable GetImageFromMButtonType(M_buttonbarfunc buttonBarFunction)
            {
                var imageId = _buttonBarFactory.GetImageId(buttonBarFunction);               

                // A function with no image id yields a null drawable instead of a failed name
                // lookup.
                if (string.IsNullOrEmpty(imageId))                
                    return null;

                return BIS_GetImageFromNameIfAvailable(imageId);                
            }

            /// <summary>
            /// Returns the factory's string id for the function as is, with no lookup done here.
            /// </summary>
            public string GetTextFromMButtonType(M_buttonbarfunc buttonBarFunction)
            {
                return _buttonBarFactory.GetStringId(buttonBarFunction);
            }

        }
    }
}
