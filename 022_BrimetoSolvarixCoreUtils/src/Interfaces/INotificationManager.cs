namespace Brimeto.Solvarix.Core.Utils.Interfaces
{
    /// <summary>
    /// Notifications are identified by the int from SendNotification, which RemoveNotification and
    /// the notificationId argument take back.
    /// </summary>
    public interface INotificationManager
    {
        /// <summary>
        /// Use this to send Notification to the system
        /// Parameter none: It werent tested or used yet. And could be not fully implemented.
        /// The helpmethod SendEncoreNotification* will fill out all values with proper default and will provide a more simple interface
        /// </summary>
        /// <returns>Identifier of the Notification</returns>
        int SendNotification(
            NotificationType type,
            string title,
            string message,
            string tickerMessage = null,
            string received = null,
            bool alert = false,
            int? notificationId = null,
            int? progressInPercent = null,
            NotificationAction notificationAction = NotificationAction.None,
            string notificationActionParameter = null,
            string extendedText = null
        );

        /// <summary>
        /// Use this if you want to remove a Notification
        /// Local: This works only if your module runs (Ex: we close a project while our task is still in progress. the notification will be removed if we finish our work after closing)
        /// </summary>
        void RemoveNotification(int notificationIdentifier, int afterSeconds = 0);

        /// <summary>
        /// You can use this, if you want to send a Solvarix Notification to the user (also known as toast)
        /// </summary>
        void SendSolvarixNotification(string text, Solvarix.Core.Model.TypesAndEnums.ToastType type);
    }
}
