namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The result of saving the features of a template. Members are the names the code reads.
    /// </summary>
    public enum ProcessFeatureSaveResult
    {
        Successful = 0,
        Updated = 1,
        UpdatedNeedRestart = 2,
        Saved = 3,
        ApplicationError = 4,
        errorcannotfinddb = 5,
        ErrorsaveLibrary = 6,
        Failed = 7,
        SavedLocally = 8,
    }
}
