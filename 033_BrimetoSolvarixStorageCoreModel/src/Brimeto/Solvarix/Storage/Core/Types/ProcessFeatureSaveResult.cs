namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// ProcessFeatureSaveResult. Members are the names the code reads; a name the code also reads under another spelling
    /// is kept once with its value and the other spellings stand for the same value.
    /// </summary>
    public enum ProcessFeatureSaveResult
    {
        Ok = 0,
        OK = Ok,
        Updated = 1,
        UpdatedNeedRestart = 2,
        Saved = 3,
        ApplicationError = 4,
        errorcannotfinddb = 5,
        ErrorsaveLibrary = 6,
        Failed = 7,
        SavedLocally = 8,
        Successful = 9,
    }
}
