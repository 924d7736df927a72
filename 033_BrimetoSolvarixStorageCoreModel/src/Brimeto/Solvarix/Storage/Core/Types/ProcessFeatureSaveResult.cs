namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The result of saving the features of a template. Members are the names the code reads; where it
    /// reads one under several spellings, the other spellings stand for the same value.
    /// </summary>
    public enum ProcessFeatureSaveResult
    {
        Successful = 0,
        Ok = Successful,
        OK = Successful,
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
