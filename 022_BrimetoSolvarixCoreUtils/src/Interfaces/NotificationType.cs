namespace Brimeto.Solvarix.Core.Utils.Interfaces
{
    /// <summary>
    /// Describes which NotificationGroup the actual notification will be sorted in in notification drawer. 
    /// </summary>
    public enum NotificationType
    {
        /// <summary>
        /// Use this groyp for project downloads, questions about downloads, failures, etc
        /// </summary>
        Download,

        /// <summary>
        /// Use this group for project uploads, questions about uploads, failures etc
        /// </summary>
        Upload,
        
        /// <summary>
        /// Members have no explicit numbers, so the values follow declaration order; inserting a
        /// member shifts every later value.
        /// </summary>
        Export,

        /// <summary>
        /// This group is reserved for Gnss battery notifications
        /// </summary>
        GnssBattery,

        /// <summary>
        /// This group is reserved for Rtk related notifications
        /// </summary>
        Rtk,

        /// <summary>
        /// This group is reserved for comapss notifications
        /// </summary>
        CompassCalibration,
        
        /// <summary>
        /// Use this group for general information. 
        /// This group usually doesnt appear in the notification drawer (its usually filtered out by Android)
        /// </summary>
        Information,
        /// <summary>
        /// Its value depends on all the members above it.
        /// </summary>
        SaveProject,
        Warning,
        // Read by the app (010) under these names, which stood under no name here.
        Local = 10,
        Calibration = 11,
        BrimetoDevice = 12,
        Progress = 13,
        BrimetoEvent = 14,
        BrimetoEventNotification = 15,
        Critical = 16,
        Success = 17,
        Navigation = 18,
    }

    /// <summary>
    /// Numbered by declaration order, with None first as value 0 and the default for
    /// SendNotification.
    /// </summary>
    public enum NotificationAction
    {
        None,
        OpenFileExternal,
        OpenSolvarix,
        // Read by the app (010) under these names, which stood under no name here.
        SendDiagnosticsRepairFailure = 4,
        OpenPNM = 5,
        OpenApp = 6,
    }
}
