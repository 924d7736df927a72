/*
 * This part of the main Android activity tears down and restores its state across the activity
 * lifecycle and handles results returned from child screens. OnStop detaches the activity's
 * handlers from the _intaface events and ends its GNSS observation, and OnDestroy then releases
 * the launch token source and map container and drops held references. OnRestoreInstanceState
 * reads bundle keys back into the fragment id, search text, map modes and GNSS subscriptions, then
 * sets the action bar title for the restored fragment. OnActivityResult turns camera and
 * sticky-note results into an external measured point, then handles any label redraw or node
 * deletion the returned intent asks for.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Newtonsoft.Json;
using Brimeto.Solvarix.Application.Droid.Activities;
using Brimeto.Solvarix.Application.Droid.Fragments;
using Brimeto.Solvarix.Application.GUI.Droid;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Models;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.IDiagnostics.Types;

namespace Brimeto.Solvarix.Application.Droid
{
    public partial class MainActivity : SolvarixActivity, IObserver<GNSSPositionData>, IObserver<GNSSSatelliteData>, MapViewFragment.MainActivityCallback, DisplayFragment.MainActivityCallback, TolerancesFragment.MainActivityCallback, ApplicationFragment.MainActivityCallback, GNSSFragment.MainActivityCallback
    {
        protected override void OnStop()
        {
            // The base call runs first; the handlers below are then removed so events raised while
            // the activity is stopped no longer reach it.
            base.OnStop();

            // Each removal takes off one attachment of that handler, so a handler attached twice
            // to the same event would stay attached once after this.
            _intaface.ChoiceDialogEvent -= ShowChoiceDialog;
            _intaface.ChoiceDialogWithHandlerEvent -= ShowChoiceDialogWithHandler;

            _intaface.SendData -= PNRCodeEventHandler;
            _intaface.StakeoutAccept_Event -= StakeOutAccept_Event;
            _intaface.StartIMUCalibrationsOverTMMEvent -= StartTMMForCalibrations;

            // Unsubscribe runs only when a GNSS subscription exists, which OnRestoreInstanceState
            // creates through Subscribe when GNSS is on.
            if (_unsubscriber != null)
            { Unsubscribe(); }

            _intaface.UpdateStakeoutDistanceUI -= UpdateStakeoutDistanceUI;
            _intaface.queryGISProcess -= _intaface_queryGISProcess;

            _intaface.MainModalEnsureEvent -= MainModalEnsureHandler;
            _intaface.GNSSProgressEvent -= GNSSProgressUpdate_Event;

            _intaface.ShowMapOptionMenuEvent -= ShowMapOptionContextMenu;
            _intaface.SendCoords -= ContextMenuNodeHandler;

            _intaface.ShowSkyplot -= SkyplotHandler;
            _intaface.ShowNotSupportedMessageEvent -= ShowNotSupportedMessage;

            _intaface.PointNumberUpdateEvent -= PointNumberUpdateEventHandler;
            _intaface.MainButtonUpdateEvent -= MainButtonUpdate_Event;

            _intaface.GISforIncompleteFeatureEvent -= _intaface_GISforIncompleteFeatureEvent;
            _intaface.NotificationEvent -= NotificationEventHandler;

            _intaface.GNSSrunningEvent -= GNSSrunningEventHandler;
            _intaface.GNSSButtonOffEvent -= GNSSButtonOffEventHandler;
            _intaface.ShowDialogEvent -= ShowDialogHandler;
            _intaface.ShowStakeProgressUI -= ShowStakeoutProgressbar;
            _intaface.UpdateStakeProgressUI -= UpdateStakeoutProgressbar;

            _intaface.GNSSStartEvent -= GNSSStartEventHandler;
            _intaface.GNSSSignalEvent -= GNSSSignalEventHandler;

            _intaface.GNSSNumberOfSatellitesEvent -= GNSSNumberOfSatellitesEventHandler;
            _intaface.GNSSNotCorrectNTRIPModeEvent -= GNSSNotCorrectNTRIPModeEventHandler;
            _intaface.SpinnerDialogEvent -= ShowSpinnerDialog;

            // This handler hangs on the action bar expand listener rather than on _intaface, so it
            // has to be removed from that object.
            _actionBarExpandListener.HomeAsUpOnBack -= HomeAsUpOnBackHandler;
            _intaface.LatchButtonEvent -= LatchButtonEventHandler;
            _intaface.ActionBarEvent -= ActionBarEventHandler;

            _intaface.RoverAntHtChangedEvent -= GNSSAntHtChangedEvent;
            _intaface.AddGISdialogEvent -= _intaface_AddGISdialogEvent;
            _intaface.AddGISexistingEvent -= _intaface_AddGISexistingEvent;

            _intaface.ESChange_Event -= _intaface_ESChange_Event;
            _intaface.iFeatureExtendProcess -= _intaface_iFeatureExtendProcess;

            _intaface.MainModalStateEvent -= MainModalStateEventHandler;
            _intaface.MainModalEnableEvent -= MainModalEnableHandler;
            _intaface.StakeoutLineAccept_Event -= StakeoutLineAccept_Event;

            _intaface.StakeoutCenter -= SetCurrentStakeOutCenter;

            _intaface.TopMessageEvent -= ShowTopMessageEvent;
            _intaface.GeneralSignalEvent -= GeneralSignalEventHandler;

            _intaface.MessageBoxSlaveEvent -= ShowMessageBoxSlaveHandler;
            _intaface.ProgressDialogEvent -= ShowProgressDialogHandler;

            _intaface.MessageBoxEvent -= ShowMessageBoxHandler;
            _intaface.ChoiceAlertEvent -= ShowChoiceAlert;

            _intaface.GeneralSignalPlusEvent -= GeneralSignalPlusEventHandler;
            _intaface.GFXselectedEvent -= _intaface_GFXselectedEvent;

            // Logged only after all handlers are detached.
            _diagnostics.CommonDiagnostics(diagTag, "Stop", DiagnosticsLevel.Information);

        }

        protected override void OnDestroy()
        {
            _diagnostics.CommonDiagnostics(diagTag, "Destroy", DiagnosticsLevel.Information);
            // The token source is disposed only if one exists, and the field is cleared so no
            // later code reaches a disposed source.
            if (_launchCancellationTokenSource is not null)
            {
                _launchCancellationTokenSource.Dispose();
                _launchCancellationTokenSource = null;
            }

            // The null-conditional call skips disposal when no map container was created.
            MapContainer?.Dispose();

            // Clearing these references lets the helper, project model, last centre position and
            // render timer be collected with the activity.
            _mainActivityHelper = null;
            _solvarixProjectModel = null;

            _lastCalculateCenterPosition = null;
            _renderTimer = null;

            // The base class is destroyed last, after this activity's own resources are released.
            base.OnDestroy();
        }

        /// <summary>
        /// Runs callback once the project can be left; a null callback is allowed and simply does
        /// nothing.
        /// </summary>
        private void LeaveProject(Action callback)
        {
            if (_intaface.GNSS_ON)
            {
                // When GNSS is on, the callback is not run here but wrapped and handed to
                // TurnOffGNSS, so it runs only when that method invokes the action.
                Action turnOffGNSSAction = () =>
                {
                    callback?.Invoke();
                };
                _intaface.TurnOffGNSS(turnOffGNSSAction);
            }
            else
            {
                callback?.Invoke();
            }
        }

        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);

            MainActivity _mainContainer = this;

            // GetInt returns 0 for a missing "lastFragment" key, so a bundle without it restores
            // whichever FragID has the value 0.
            int iLastFrag = savedInstanceState.GetInt("lastFragment");
            _mainContainer._fragmentId = (FragID)iLastFrag;

            try
            {
                // The search text box sits inside the action view of the search-bar menu item; any
                // failure here, such as a null _menu, is swallowed by the empty catch and the
                // restore goes on without the saved code.
                EditText tagTextView1 = (EditText)(_menu.FindItem(Resource.Id.action_text_searchbar_toggle).ActionView.FindViewById<EditText>(Resource.Id.text_searchbar));
                // A missing "code" key restores an empty search text.
                string sRefTextCode = savedInstanceState.GetString("code") ?? string.Empty;
                tagTextView1.Text = sRefTextCode;
            }
            catch { };

            // Both map modes default to off when their keys are missing.
            _intaface.SetFreeNodes = savedInstanceState.GetBoolean("freenodeMode", false);

            _intaface.SnapMapPoints = savedInstanceState.GetBoolean("snapMode", false);
            _collectionMode123 = savedInstanceState.GetBoolean("collect123", false);

            // The FREE and SNAP latch buttons are set again only in collect mode with the map view
            // restored, so the button bar matches the restored flags.
            if (Model.Instance.ApplicationManager.mainButtonMode == MainButtonMode.collect)
            {
                if (_fragmentId == FragID.mapview)
                {
                    if (_intaface.SetFreeNodes)
                    {
                        _intaface.Send_LatchButton_Event(M_buttonbarfunc.M_FREE, true);
                    }

                    if (_intaface.SnapMapPoints)
                    {
                        _intaface.Send_LatchButton_Event(M_buttonbarfunc.M_SNAP, true);
                    }
                }
            }

            // Defaults to hidden when the key is missing.
            _iFeatureVisible = savedInstanceState.GetBoolean("IFeatureVisible", false);

            //Resume GNSS
            if (_intaface.GNSS_ON)
            {
                // GNSSUnit is cast to both observable interfaces, so the activity receives
                // position and satellite data as two separate subscriptions.
                Subscribe((IObservable<GNSSPositionData>)_intaface.GNSSUnit);
                Subscribe((IObservable<GNSSSatelliteData>)_intaface.GNSSUnit);
            }

            string sTitleValue = string.Empty;

            // Map view and receiver get an empty title; any fragment id not listed also leaves the
            // title empty.
            switch (_fragmentId)
            {
                case FragID.mapview:
                    sTitleValue = string.Empty;
                    break;
                case FragID.StakeoutInprogress:
                    sTitleValue = this.Resources.GetString(Resource.String.stakeout);
                    break;
                case FragID.display:
                    sTitleValue = this.Resources.GetString(Resource.String.sortmap);
                    break;
                case FragID.CodeList:
                    sTitleValue = this.Resources.GetString(Resource.String.page);
                    break;
                case FragID.tolerances:
                    sTitleValue = this.Resources.GetString(Resource.String.tolerance);
                    break;
                case FragID.application:
                    sTitleValue = this.Resources.GetString(Resource.String.application_specific);
                    break;
                case FragID.CorrectionServices:
                    sTitleValue = this.Resources.GetString(Resource.String.correction_services);
                    break;
                case FragID.NtripSettingEditing:
                    sTitleValue = this.Resources.GetString(Resource.String.ntrip_settings);
                    break;
                case FragID.BluetoothIO:
                    sTitleValue = this.Resources.GetString(Resource.String.gnss);
                    break;
                case FragID.MeasureTypes:
                    sTitleValue = this.Resources.GetString(Resource.String.gnss_settings_title);
                    break;
                case FragID.Available8mAz:
                    sTitleValue = this.Resources.GetString(Resource.String.measure_types);
                    break;
                case FragID.Receiver:
                    sTitleValue = string.Empty;
                    break;
                case FragID.inclinometer:
                    sTitleValue = this.Resources.GetString(Resource.String.Inclinometer);
                    break;
                default:
                    break;
            }

            // Both the action bar and the _title field get the same value.
            this.ActionBar.Title = _title = sTitleValue;
        }


        /// <summary>
        /// Holds the node ids for DeleteNodes; it is set from a returned intent just before that
        /// call.
        /// </summary>
        private List<int> DeleteNodeIdList { get; set; }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent intent)
        {
            // Request 2000, a null intent or any result other than OK goes straight to the base
            // class, so none of the extras below are read in those cases.
            if (requestCode == 2000 || intent == null || resultCode != Result.Ok)
            {
                base.OnActivityResult(requestCode, resultCode, intent);
                return;
            }

            // Request 23 returns a GNSS node as JSON together with a photo path and camera
            // direction.
            if (requestCode == 23)
            {
                string nodeJsonString = intent.GetStringExtra("GPS_NODE");
                string imagePath = intent.GetStringExtra("IMAGE_PATH");
                // A missing direction reads as -1, so the point is built only for a direction of 0
                // or more; for example 0 is accepted and -1 is not.
                double imageDirection = intent.GetDoubleExtra("CAMERA_DIRECTION", -1);

                if (!string.IsNullOrEmpty(nodeJsonString) && (!string.IsNullOrEmpty(imagePath) && imageDirection >= 0))
                {
                    ExternalMeasuredImagePoint externalMeasuredPoint =
                        new ExternalMeasuredImagePoint
                        {
                            GpsNode = JsonConvert.DeserializeObject<gpsnode>(nodeJsonString),
                            ImagePath = imagePath,
                            ImageDirection = imageDirection
                        };

                    // The measured point is placed on _intaface before AcceptWaypoint is called.
                    _intaface.ExternalMeasuredPoint = externalMeasuredPoint;
                    AcceptWaypoint();
                }
            }
            else if (requestCode == 103)
            {
                // Request 103 returns a drawn view whose file name becomes the sticky note's image
                // path, with no check on it.
                var drawnViewResult = Android.Dialog.Results.DrawViewResult.FromIntent(intent);
                ExternalMeasuredStickyNotePoint externalStickyNoteMeasuredPoint =
                    new ExternalMeasuredStickyNotePoint
                    {
                        ImagePath = drawnViewResult.FileName
                    };

                _intaface.ExternalMeasuredPoint = externalStickyNoteMeasuredPoint;
                // As with the camera point, the external point is set before SaveFreeNode runs.
                SaveFreeNode();
            }

            // These extras are read for every accepted result, whatever the request code,
            // including 23 and 103 after their own handling.
            var redrawGISLabels = intent.GetBooleanExtra("REDRAW_GISLABELS", false);
            var deleteNodeListJsonString = intent.GetStringExtra("DELETE_NODE_ID_LIST");
            if (redrawGISLabels)
            {
                RedrawGISLabels();
            }

            if (!string.IsNullOrEmpty(deleteNodeListJsonString))
            {
                // The nodes the child screen deleted with their feature (a GNSS photo deleted or
                // retaken) are taken out of the store; a null or empty list deletes nothing.
                var deleteNodeIdList = JsonConvert.DeserializeObject<List<int>>(deleteNodeListJsonString);
                if (deleteNodeIdList is not null && deleteNodeIdList.Any())
                {
                    // DeleteNodes is called only after the property holds the new list.
                    DeleteNodeIdList = deleteNodeIdList;
                    DeleteNodes();
                }
            }

            base.OnActivityResult(requestCode, resultCode, intent);
        }

        /// <summary>
        /// Sets the map context-menu flag back to its first-time state.
        /// </summary>
        public void ResetFlagOfContextMenu()
        {
            _mapContextMenuFirstTime = true;
        }

    }
}
