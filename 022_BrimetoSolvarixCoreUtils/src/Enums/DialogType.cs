/*
 * Numbers the dialogs passed as the first argument to INavigationManager.ShowDialog and
 * ShowSelectionDialog; every member has an explicit value, so changing a number changes which
 * dialog an existing integer maps to.
 */
namespace Brimeto.Solvarix.Core.Utils.Enums
{
    public enum DialogType
    {
        ProjectCreationPending = 0,
        CloudServiceSettings = 1,
        ProjectUploadSelection = 2,
        DownloadingTemplatesPending = 3,
        DownloadingUserCoordinatesPending = 4,
        LoggingOut = 5,
        ProjectDelete = 6,
        LoadingAnimation = 7,
        ProjectDownload = 8,
        CancelingAnimation = 9,
        TemplateSelection = 10,
        UserCrsSelection = 11,
        BrimetoConnectServerLocationSelection = 12,
        BrimetoConnectLicenseSelection = 13,
        GnssPhotoRequiresUnitRunning = 14,
        RepairProjectAnimation = 15,
        SavingAnimation = 16,
        GisRelationshipTableSelection = 17,
        LicenseCheckInProgressDialog = 18,
        RtxPlateSelection = 19,
        // Read by the app (010) under these names, which stood under no name here.
        UpdatingProjects = 43,
        GnssReceiver = 44,
        OpenFile = 45,
        Connecting = 46,
        DownloadingProject = 47,
        SystemInfoPage = 50,
        SystemDiagnosticsDialog = 51,
        ExportingProject = 52,
        UpdateSaveLicense = 53,
        /// <summary>
        /// DeleteLicense is 54, so a member added after it without a value gets 55; 20 to 42, 48
        /// and 49 name no dialog.
        /// </summary>
        DeleteLicense = 54,
    }
}
