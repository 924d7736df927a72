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
        CreatingBrimetoConnectProject = 7
    }
}
