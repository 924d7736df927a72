namespace Brimeto.Solvarix.Core.Utils.Enums
{
    /// <summary>
    /// The numbers are set explicitly, so values can be stored or passed on without depending on
    /// member order.
    /// </summary>
    public enum CurrentProgressType
    {
        None = 0,
        Uploading = 1,
        PreparingUpload = 2,
        Downloading = 3,
        Deleting = 4,
        Saving = 5,
        Repairing = 6,
        CreatingBrimetoConnectProject = 7,
        // Read by the app (010) under these names, which stood under no name here.
        CloudDownload = 16,
        CloudUpload = 17,
        CloudSnapshot = 18,
        ApplyChanges = 19,
        SyncDeletedProject = 20,
        MovePenAnnotationPoint = 21,
    }
}
