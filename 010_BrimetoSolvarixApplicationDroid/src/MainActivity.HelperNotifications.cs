/*
 * Posts and cancels system notifications for GNSS battery and RTK status, turns RTK position data
 * into a notification showing fix quality, correction age and data volume, and drives edit
 * workflows and home button list rebuilds. The public display updates queue their work on the main
 * thread, and that work builds localized text and calls Notify. Notify fetches the system
 * NotificationManager into the _notificationManager field, which NotificationRemove then uses to
 * cancel by the same id. Moving a node is split into a start and a finish call: the start records
 * LatestNodeIndex and hides inactive feature buttons, and the finish resets the index to -1, turns
 * coding back on and shows the buttons again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Xamarin.Essentials;
using Brimeto.Solvarix.Application.Droid.Activities;
using Brimeto.Solvarix.Application.Droid.Fragments;
using Brimeto.Solvarix.Application.GUI.Droid;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Application.Droid
{
    public partial class MainActivity : SolvarixActivity, IObserver<GNSSPositionData>, IObserver<GNSSSatelliteData>, MapViewFragment.MainActivityCallback, DisplayFragment.MainActivityCallback,
        TolerancesFragment.MainActivityCallback, ApplicationFragment.MainActivityCallback, GNSSFragment.MainActivityCallback
    {
        #region MainActivityHelper Class Functions
        public partial class MainActivityHelper
        {
            // The value is the notification id (see Notify).
            public enum notifyType
            {
                gnssBattery = 1,
                rtk = 2
            }

            /// <summary>
            /// Because the enum value is used as the id for both Notify and Cancel, posting the
            /// same type again replaces the earlier notification of that type.
            /// </summary>
            [Obsolete("Notify is deprecated, please use \"INotificationManager.SendNotification(...)\" via \"DependencyManager.Get<INotificationManager>()\" instead.")]
            public void Notify(notifyType type, string notificationTitle, string notificationMessage, string tickerMessage, string received = "", bool alert = false)
            {
                // Only applied on Android 8 and later through SetOnlyAlertOnce, so re-posting
                // under the same id does not alert again.
                bool quietNotification = true;
                string channelName;
                string title = notificationTitle;
                NotificationImportance important = NotificationImportance.Low;

                // Fetched again on every call; if it is null, nothing is posted and the builder is
                // left unchanged.
                _notificationManager = _activity.GetSystemService(Context.NotificationService) as NotificationManager;

                if (_notificationManager == null)
                    return;

                // Android 8 (API 26) and later need a channel: battery notifications use
                // "channel-02", RTK uses "channel-03" and anything else uses "channel-01", with
                // the title as the channel name and Low importance.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
                {
                    // This is a constant false, so every channel created here has its sound
                    // cleared.
                    bool sound = false;
                    if (type == notifyType.gnssBattery)
                        channelName = "channel-02";
                    else if (type == notifyType.rtk)
                        channelName = "channel-03";
                    else
                        channelName = "channel-01";
                    NotificationChannel nchannel = new NotificationChannel(channelName, title, important);
                    if (!sound)
                        nchannel.SetSound(null, null);
                    // Android treats creating an existing channel id as an update, so calling this
                    // on every Notify does not add duplicate channels.
                    _notificationManager.CreateNotificationChannel(nchannel);
                    _notification = new AndroidX.Core.App.NotificationCompat.Builder(_activity, channelName);
                    _notification.SetOnlyAlertOnce(quietNotification);
                }
                else
                {
                    // Earlier Android versions have no channels, so the builder takes only the
                    // context.
                    _notification = new AndroidX.Core.App.NotificationCompat.Builder(_activity);
                }

                _notification.SetContentTitle(notificationTitle);
                // Content text and ticker are only set when tickerMessage is non-empty, so an
                // empty ticker also drops notificationMessage; tickerMessage must not be null
                // because .Length is read.
                if (tickerMessage.Length > 0)
                {
                    _notification.SetContentText(notificationMessage);
                    _notification.SetTicker(tickerMessage);
                }

                _notification.SetLargeIcon(BitmapFactory.DecodeResource(_activity.ApplicationContext.Resources, Resource.Drawable.Full_Icon));

                switch (type)
                {
                    case notifyType.gnssBattery:
                        // alert selects the low-battery small icon; otherwise the battery-ok icon
                        // is shown.
                        if (!alert)
                            _notification.SetSmallIcon(Resource.Drawable.ic_notification_batteryok);
                        else
                            _notification.SetSmallIcon(Resource.Drawable.ic_notification_batterylow);
                        break;
                    case notifyType.rtk:
                        _notification.SetSmallIcon(Resource.Drawable.ic_notification_rtk);
                        // The received-data line appears only in the expanded big-text style, on a
                        // new line after the message.
                        if (!String.IsNullOrEmpty(received))
                            _notification.SetStyle(new AndroidX.Core.App.NotificationCompat.BigTextStyle().BigText(notificationMessage + "\n" + received));
                        break;
                    default:
                        _notification.SetSmallIcon(Resource.Drawable.ic_notification_default);
                        break;
                }

                // Errors from Build or Notify are passed to diagnostics instead of reaching the
                // caller.
                try
                {
                    _notificationManager.Notify((int)type, _notification.Build());
                }
                catch (System.Exception x)
                {
                    _diagnostics.CommonDiagnostics(x);
                }
            }

            [Obsolete("Notify is deprecated, please use \"INotificationManager.RemoveNotification(...)\" via \"DependencyManager.Get<INotificationManager>()\" instead.")]
            public void NotificationRemove(notifyType type)
            {
                if (_notificationManager != null)
                    _notificationManager.Cancel((int)type);
            }

            public void UpdateRTKStatusDisplay(GNSSPositionData value)
            {
                // The update runs later on the main thread, which touches resources and
                // notifications; this call returns before it runs.
                MainThread.BeginInvokeOnMainThread(() => UpdateRTKStatusDisplayAction(value));
            }

            private void UpdateRTKStatusDisplayAction(GNSSPositionData value)
            {
                // When RTK is not connected, the RTK notification is cancelled and no text is
                // built.
                if (!value.RTKconnected)
                {
                    NotificationRemove(notifyType.rtk);
                    return;
                }

                var qualityStr = String.Empty;
                // Maps the quality to a localized label, with LASERBIAS and VISIONBIAS sharing one
                // label; any unlisted value gives an empty label, so the text then starts with a
                // space.
                switch (value.RTKQuality)
                {
                    case GpsQuality.GPS:
                        qualityStr = _activity.Resources.GetString(Resource.String.GPS_Type_GPS);
                        break;
                    case GpsQuality.DGPS:
                        qualityStr = _activity.Resources.GetString(Resource.String.GPS_Type_DGPS);
                        break;
                    case GpsQuality.RTKFLOAT:
                        qualityStr = _activity.Resources.GetString(Resource.String.GPS_Type_RTKFLOAT);
                        break;
                    case GpsQuality.RTKFIX:
                        qualityStr = _activity.Resources.GetString(Resource.String.GPS_Type_RTKFIX);
                        break;
                    case GpsQuality.LASERBIAS:
                    case GpsQuality.VISIONBIAS:
                        qualityStr = _activity.Resources.GetString(Resource.String.GPS_Type_BIAS);
                        break;
                    case GpsQuality.UNKNOWN:
                        qualityStr = _activity.Resources.GetString(Resource.String.GPS_Type_UNKNOWN);
                        break;
                    case GpsQuality.MANUAL:
                        qualityStr = _activity.Resources.GetString(Resource.String.GPS_Type_MANUEL);
                        break;
                    case GpsQuality.SIMULATION:
                        qualityStr = _activity.Resources.GetString(Resource.String.GPS_Type_SIMULATION);
                        break;
                    case GpsQuality.SBASSINGLE:
                        qualityStr = _activity.Resources.GetString(Resource.String.GPS_Type_SBASSINGLE);
                        break;
                    default:
                        qualityStr = String.Empty;
                        break;
                }
                // Appends FixType's string form plus "D"; for example, the RTKFIX label with a
                // FixType that prints as 3 gives "<RTKFIX label> 3D".
                qualityStr = qualityStr + " " + value.FixType.ToString() + "D";
                var age = value.RTKage;
                // Two decimals in the current culture, for example an age of 1.5 becomes "1.50" or
                // "1,50".
                var RTKAge = age.ToString("F2", NumberFormatInfo.CurrentInfo);
                var received = String.Empty;
                // When zero bytes were received, received stays empty, so Notify adds no big-text
                // section.
                if (value.ReceivedBytes != 0)
                {
                    // Switches to MB from 1024 kB (1,048,576 bytes) upward; 524,288 bytes gives
                    // "512.00 kB", and 2,097,152 bytes gives 2048 kB, shown as "2.00 MB".
                    var kb = (double)(value.ReceivedBytes) / 1024;
                    if (kb >= 1024)
                    {
                        double mb = kb / 1024;
                        received = _activity.Resources.GetString(Resource.String.text_data) + ": " + mb.ToString("F2", NumberFormatInfo.CurrentInfo) + " MB";
                    }
                    else
                    {
                        received = _activity.Resources.GetString(Resource.String.text_data) + ": " + kb.ToString("F2", NumberFormatInfo.CurrentInfo) + " kB";
                    }
                }

                // The message is "FixType: quality, age: x", while the ticker repeats the fix part
                // with no space after the colon; alert is false, which has no effect for the RTK
                // type.
                Notify(notifyType.rtk,
                    _activity.Resources.GetString(Resource.String.text_rtk), _activity.Resources.GetString(Resource.String.GPS_FixType) + ": " + qualityStr + ", " + _activity.Resources.GetString(Resource.String.text_age) + ": " + RTKAge,
                    _activity.Resources.GetString(Resource.String.GPS_FixType) + ":" + qualityStr, received, false);
            }

            public void UpdateBatteryDisplay()
            {
                MainThread.BeginInvokeOnMainThread(UpdateBatteryDisplayAction);
            }

            /// <summary>
            /// Returns -1 when there is no GNSS unit or it is not running; which == 1 reads battery
            /// 1, and any other value reads battery 2. Readings above 100 are clamped to 100, and
            /// values below 0 are returned unchanged.
            /// </summary>
            private int GetGNSSBatteryPercent(int which)
            {
                int zBat = -1;
                if (_intaface.GNSSUnit == null)
                    return zBat;

                if (_intaface.GNSSUnit.Running)
                    zBat = (which == 1 ? _intaface.GNSSUnit.Battery1Percent : _intaface.GNSSUnit.Battery2Percent);
                if (zBat > 100)
                    zBat = 100;
                return zBat;
            }

            public void ShowIFeatureIncompleteChoiceAlert(IFeatureEndCallback callbackType)
            {
                // The choices are added in the order Replace, then Cancel; ChoiceAlert_Handler
                // receives the alert id and callbackType to act on the selection.
                List<string> choices = new List<string>(2);
                choices.Add(_activity.Resources.GetString(Resource.String.Basement_BluetoothChoice_Replace));
                choices.Add(_activity.Resources.GetString(Resource.String.Basement_BluetoothChoice_Cancel));
                var ChoiceAlerts = new Dialogs.ChoiceAlert(_activity, _activity.Resources.GetString(Resource.String.MenuTextIFeatureIncompleteTitle), _activity.Resources.GetString(Resource.String.MenuTextIFeatureIncompleteQuestion), choices, ChoiceAlert_Handler,
                    ChoiceAlertID.iFeatureIncompleteChoice, callbackType);
            }

            public void HandleIFeatureEndCallback()
            {
                if (_intaface.EscodeWorker == null)
                    return;

                // While coding is active and the end callback is not finish, the view is reduced
                // to the current feature and inactive feature buttons are hidden before the
                // callback is acted on.
                if (_intaface.EscodeWorker.CodingActive)
                {
                    IFeatureEndCallback state = _intaface.EscodeWorker.FeatureEndCallback;
                    if (state != IFeatureEndCallback.finish)
                    {
                        ShowOnlyIFeature();
                        _activity._iFeatureVisible = true;
                        _activity.VisibilityInactiveFeatureButtons(this, new MultiPurposeEventArgs(false, 0));
                    }
                }

                // Finish saves and exits the project, and replace starts the replace edit; any
                // other value only reaches the reset below.
                IFeatureEndCallback callbackType = _intaface.EscodeWorker.FeatureEndCallback;

                if (callbackType == IFeatureEndCallback.finish)
                    _activity.SaveAndExitProject();
                else if (callbackType == IFeatureEndCallback.replace)
                    StartReplaceEditFunction();

                // Clears the end-callback fields after they have been handled.
                _intaface.EscodeWorker.ResetIFeatureEndAutoFields();
            }

            #region MoveNode Section 
            public void StartMoveNodeFunction(MoveNodeType moveData)
            {
                // A null move request leaves the node index, the map and the buttons untouched.
                if (moveData == null)
                    return;
                // Marks the node being moved; HandleFinishMoveNodeFunction resets this to -1.
                _intaface.LatestNodeIndex = moveData.nodeIndex;

                _activity.MapContainer?.RefreshAllTemporaryData(false, true);

                _intaface.EditFunctionWorker?.MoveNode(moveData);

                // The button bar switches to the editMove state and inactive feature buttons are
                // hidden until the move finishes.
                _activity.UpdateiFeatureButtons((int)M_buttonbarfunc.editMove);
                _activity.InactiveFeatureVisibility(false, (int)M_buttonbarfunc.editMove);
            }
            public void HandleFinishMoveNodeFunction(coord c, bool isGNSSPoint)
            {
                _intaface.LatestNodeIndex = -1;

                _activity.MapContainer?.RefreshAllTemporaryData(true, true);

                _intaface.EditFunctionWorker?.FinishMoveNode(c, isGNSSPoint);

                // Coding is switched back on once the node has its new coordinate.
                _intaface.EscodeWorker.CodingActive = true;

                _activity.UpdateiFeatureButtons((int)M_buttonbarfunc.editMove);
                // Shows the inactive feature buttons again, undoing their hiding in
                // StartMoveNodeFunction.
                _activity.InactiveFeatureVisibility(true, (int)M_buttonbarfunc.editMove);
            }
            #endregion

            #region SplitLine Section 
            public void HandleFinishSplitLineFunction(coord c)
            {
                // The line is split at coordinate c first, and only then is the temporary map data
                // refreshed, so the refresh reflects the split.
                _intaface.EditFunctionWorker?.FinishSplitLine(c);
                _activity.MapContainer?.RefreshAllTemporaryData(false, true);
            }
            #endregion

            #region Populate Section
            private void populateHomeList() // USED FOR RESETING MAIN HOME
            {
                // Appends one entry per function in _mainHomeSet, each with false as its second
                // argument; MainHome is not cleared here, so existing entries remain.
                M_buttonbarfunc[] bfunc = _activity._mainHomeSet;
                for (int i = 0; i < bfunc.Length; i++)
                {
                    _activity.MainHome.Add(new MainButtonContent(bfunc[i], false));
                }
            }

            private void populateHome123List() // USED FOR RESETING MAIN HOME 123
            {
                // Same as populateHomeList, but it fills MainHome123 from _mainHome123Set and also
                // only appends.
                M_buttonbarfunc[] bfunc = _activity._mainHome123Set;
                for (int i = 0; i < bfunc.Length; i++)
                {
                    _activity.MainHome123.Add(new MainButtonContent(bfunc[i], false));
                }
            }
            #endregion
        }
        #endregion
    }
}
