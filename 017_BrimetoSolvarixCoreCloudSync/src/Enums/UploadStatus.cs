namespace Brimeto.Solvarix.Core.Cloud.Sync.Enums
{
    /// <summary>
    /// Outcome of saving a project; Unknown is the default before any result.
    /// </summary>
    public enum UploadStatus
    {
        Unknown,
        UploadSuccessful,
        UploadFailedTodo,
        UploadFailedFile,
        UploadFailedNoConnection,
        UploadFailedNoData,
        NotPresentInCloud,
        // Read by the app (010) under these names, which stood under no name here.
        None = 8,
        Success = 9,
    }
}
