/*
 * Posts Android status-bar notifications and cancels them. Each NotificationType is mapped to one
 * of six notification channels and to a small icon. The constructor registers the channels on
 * Android 8.0 (API 26) and later, so they exist before any notification is sent. SendNotification
 * builds a notification, can add progress, expanded text and a tap action from GetPendingIntent,
 * and posts it under a given or random id. It returns that id so RemoveNotification can cancel it,
 * either at once or after a delay through a one-shot timer. SendSolvarixNotification posts nothing
 * and forwards the text to the injected toast manager.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using AndroidX.Core.App;
using Brimeto.Solvarix.Application.Droid.Activities;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Application.GUI.Droid;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Interfaces;
using Xamarin.Essentials;
using AndroidApplication = Android.App.Application;

namespace Brimeto.Solvarix.Application.Droid.Implementations
{
    public class NotificationManager_Android : INotificationManager
    {
        /// <summary>
        /// Used only by SendSolvarixNotification.
        /// </summary>
        readonly IToastManager toastManager;

        /// <summary>
        /// GetChannelId hands out these ids and CreateNotificationChannel registers them, so a new
        /// channel needs an entry in both places.
        /// </summary>
        readonly string ChannelIdUnknown = "CHANNEL_ID_UNKNOWN";
        readonly string ChannelIdDevice = "CHANNEL_ID_DEVICE";
        readonly string ChannelIdProcessing = "CHANNEL_ID_PROCESSING";
        readonly string ChannelIdDataTransfair = "CHANNEL_ID_DATA_TRANSFAIR";
        readonly string ChannelIdCalibration = "CHANNEL_ID_CALIBRATION";
        readonly string ChannelIdInformation = "CHANNEL_ID_INFORMATION";

        public NotificationManager_Android(IToastManager toastManager)
        {
            this.toastManager = toastManager;

            // Each new instance registers the channels again; Android keeps the importance and
            // sound of a channel that already exists.
            CreateNotificationChannel();
        }

        /// <summary>
        /// Pass the returned id back as notificationId to update the same notification in place,
        /// for example to advance its progress, or pass it to RemoveNotification. Empty
        /// tickerMessage and extendedText are skipped.
        /// </summary>
        public int SendNotification(NotificationType type, string title, string message, string tickerMessage = null,
            string received = null, bool alert = false, int? notificationId = null, int? progressInPercent = null,
            NotificationAction notificationAction = NotificationAction.None,
            String notificationActionParameter = null, string extendedText = null)
        {
            NotificationManager manager = GetNotificationManager();
            var builder = new NotificationCompat.Builder(AndroidApplication.Context, GetChannelId(type));
            // Repeated posts under the same id, such as progress updates, alert only the first
            // time.
            builder.SetOnlyAlertOnce(true);

            builder.SetContentTitle(title);
            builder.SetContentText(message);

            // The large icon is decoded from a fixed app drawable resource id.
            builder.SetLargeIcon(BitmapFactory.DecodeResource(AndroidApplication.Context.ApplicationContext.Resources, 2131165511));

            // For the Progress type with a non-empty received, this style is replaced further
            // down, because the last SetStyle call wins.
            if (!string.IsNullOrEmpty(extendedText))
            {
                builder.SetStyle(new NotificationCompat.BigTextStyle().BigText(extendedText));
            }
            // A negative value such as -1 gives an indeterminate bar, and 42 gives a determinate
            // bar at 42 of 100. Null calls SetProgress(0, 0, false), which shows no bar and
            // removes any bar left by an earlier post under the same id.
            if (progressInPercent != null && progressInPercent < 0)
            {
                builder.SetProgress(0, 0, true);
            }
            else if (progressInPercent != null)
            {
                builder.SetProgress(100, (int)progressInPercent, false);
            }
            else
            {
                builder.SetProgress(0, 0, false);
            }

            if (!string.IsNullOrEmpty(tickerMessage))
                builder.SetTicker(tickerMessage);

            // A negative progress value also counts as containing progress when the icon is
            // chosen.
            builder.SetSmallIcon(GetResourceIdForIcon(type, alert, progressInPercent != null));

            if (type == NotificationType.Progress)
            {
                // The expanded view shows the message and received on two lines, for example
                // "Processing" then "3 of 10".
                if (!string.IsNullOrEmpty(received))
                {
                    builder.SetStyle(new NotificationCompat.BigTextStyle().BigText(message + "\n" + received));
                }
            }

            // Only NotificationAction.None yields null, and then the notification has no tap
            // action and is not auto-cancelled.
            var pendingIntent = GetPendingIntent(notificationAction, notificationActionParameter);
            if (pendingIntent != null)
            {
                builder.SetContentIntent(pendingIntent);
                // The notification is dismissed when the user taps it.
                builder.SetAutoCancel(true);
            }


            //Unique Notification ID
            if (notificationId == null)
                notificationId = Guid.NewGuid().GetHashCode();

            // Vibrates on every Calibration call, progress updates under the same id included.
            if (type == NotificationType.Calibration)
            {
                Vibration.Vibrate();
            }

            // Notify with an id that is already showing replaces that notification.
            manager.Notify((int)notificationId, builder.Build());

            return (int)notificationId;
        }

        /// <summary>
        /// An unhandled enum value throws ArgumentOutOfRangeException, which leaves
        /// SendNotification before anything is posted.
        /// </summary>
        private PendingIntent GetPendingIntent(NotificationAction type, String parameter = null)
        {
            Intent intent;
            switch (type)
            {
                case NotificationAction.None:
                    return null;
                case NotificationAction.OpenPNM:
                    intent = OpenExternalFileActivity.NewIntent(parameter);
                    // A distinct request code per call gives every OpenPNM notification its own
                    // PendingIntent, so each one keeps its own file parameter.
                    return PendingIntent.GetActivity(AndroidApplication.Context, Guid.NewGuid().GetHashCode(), intent, PendingIntentFlags.Immutable);
                case NotificationAction.OpenApp:
                    // Targets the type of the activity that is current when the notification is
                    // sent. ClearTop with SingleTop brings an existing instance of it forward
                    // instead of stacking a new one.
                    intent = new Intent(SolvarixApplication.CurrentActivity, SolvarixApplication.CurrentActivity.GetType());
                    intent.AddFlags(ActivityFlags.ClearTop);
                    intent.AddFlags(ActivityFlags.SingleTop);

                    // Every OpenApp intent uses request code 0; the intent carries no extras, so
                    // reusing one PendingIntent loses nothing.
                    return PendingIntent.GetActivity(AndroidApplication.Context, 0, intent, PendingIntentFlags.Immutable);

                default:
                    throw new ArgumentOutOfRangeException(nameof(type));
            }
        }

        public void RemoveNotification(int notificationIdentifier, int afterSeconds = 0)
        {
            // Zero or negative delays cancel at once. Otherwise, for example, 5 seconds becomes a
            // 5000 ms interval. The timer fires on a thread-pool thread after this method has
            // returned.
            if (afterSeconds < 1)
            {
                RemoveNotification(notificationIdentifier);
            }
            else
            {
                Timer timer = new Timer();

                timer.Elapsed += delegate { RemoveNotification(notificationIdentifier); };

                var timeSpan = TimeSpan.FromSeconds(afterSeconds);
                timer.Interval = timeSpan.TotalMilliseconds;
                // AutoReset false makes the timer fire once.
                timer.AutoReset = false;
                timer.Enabled = true;
            }
        }

        /// <summary>
        /// Shows a short toast instead of a status-bar notification.
        /// </summary>
        public void SendSolvarixNotification(String text, ToastType type)
        {
            toastManager.ShowToastShort(text, type);
        }

        /// <summary>
        /// Shared by the immediate and the delayed cancel paths.
        /// </summary>
        void RemoveNotification(int notificationIdentifier)
        {
            var manager = GetNotificationManager();
            manager.Cancel(notificationIdentifier);
        }

        /// <summary>
        /// Several types share a channel. Information and both event types go to Data Transfer, and
        /// Critical and Success go to Information. Any type not listed falls back to the generic
        /// channel.
        /// </summary>
        string GetChannelId(NotificationType type)
        {
            switch (type)
            {
                case NotificationType.BrimetoDevice:
                    return ChannelIdDevice;
                case NotificationType.Progress:
                    return ChannelIdProcessing;
                case NotificationType.BrimetoEvent:
                case NotificationType.Information:
                case NotificationType.BrimetoEventNotification:
                    return ChannelIdDataTransfair;
                case NotificationType.Critical:
                case NotificationType.Success:
                    return ChannelIdInformation;
                case NotificationType.Calibration:
                    return ChannelIdCalibration;
                default:
                    return ChannelIdUnknown;
            }
        }

        NotificationManager GetNotificationManager()
        {
            // The constructor calls this on Android 8.0 and later, so this exception there also
            // stops construction.
            if (!(AndroidApplication.Context.GetSystemService(Context.NotificationService) is NotificationManager manager))
                throw new Exception("NotificationManager could not be retrieved");

            return manager;
        }

        void CreateNotificationChannel()
        {
#pragma warning disable XA0001 // Find issues with Android API usage and recommend alternatives
            var sdkVersion = (int)Build.VERSION.SdkInt;
#pragma warning restore XA0001 // Find issues with Android API usage and recommend alternatives

            // Channels do not exist before API 26, so nothing is registered there.
            if (sdkVersion < (int)BuildVersionCodes.O)
            {
                return;
            }

            NotificationManager notificationManager = GetNotificationManager();
            // Calibration and Information use High importance and the rest use Default.
            List<NotificationChannel> notificationChannels = new List<NotificationChannel>()
            {
                new NotificationChannel(ChannelIdUnknown, "Generic Notification", NotificationImportance.Default),
                new NotificationChannel(ChannelIdDevice, "Brimeto Devices", NotificationImportance.Default),
                new NotificationChannel(ChannelIdProcessing, "Brimeto Processing", NotificationImportance.Default),
                new NotificationChannel(ChannelIdDataTransfair, "Data Transfer", NotificationImportance.Default),
                new NotificationChannel(ChannelIdCalibration, "Calibration", NotificationImportance.High),
                new NotificationChannel(ChannelIdInformation, "Information", NotificationImportance.High)
            };

            foreach (NotificationChannel notificationChannel in notificationChannels)
            {
                // Clears the sound of each channel. Android keeps the settings of a channel it
                // already has, so changing the sound or importance here does not affect channels
                // an earlier run already created.
                notificationChannel.SetSound(null, null);
                notificationManager.CreateNotificationChannel(notificationChannel);
            }
        }

        /// <summary>
        /// For BrimetoDevice, alert chooses between two app icons. Event, Information and Success
        /// pick in-progress or done system icons by containsProgress. For example, Information with
        /// progress 40 gets StatSysUpload and with null progress gets StatSysUploadDone.
        /// </summary>
        int GetResourceIdForIcon(NotificationType type, bool alert, bool containsProgress)
        {
            switch (type)
            {
                case NotificationType.BrimetoDevice:
                    return alert ? 2131165547 : 2131165546;
                case NotificationType.Progress:
                    return 2131165549;
                case NotificationType.BrimetoEventNotification:
                    return containsProgress ? Android.Resource.Drawable.StatSysDownload : Android.Resource.Drawable.StatSysDownloadDone;
                case NotificationType.Success:
                    return containsProgress ? Android.Resource.Drawable.StatSysDownload : 2131165548;
                case NotificationType.BrimetoEvent:
                case NotificationType.Information:
                    return containsProgress ? Android.Resource.Drawable.StatSysUpload : Android.Resource.Drawable.StatSysUploadDone;
                case NotificationType.Calibration:
                    return Android.Resource.Drawable.IcMenuCompass;
                case NotificationType.Critical:
                    return 2131165384;
                default:
                    return 2131165548;
            }
        }
    }
}
