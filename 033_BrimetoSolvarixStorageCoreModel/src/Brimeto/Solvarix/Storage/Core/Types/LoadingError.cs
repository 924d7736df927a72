namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// Why loading a project failed. Members are the names the code reads; where it reads one under
    /// several spellings, the other spellings stand for the same value.
    /// </summary>
    public enum LoadingError
    {
        NoError = 0,
        errNone = NoError,
        Ok = NoError,
        Cancelled = 1,
        Mismatch = 2,
        PdtZipInvalidFile = 3,
        BadFormat = 4,
        TooNewVersion = 5,
        TooOldVersion = 6,
        NotSupportedProjection = 7,
        NotSupportedVersion = 8,
        ParsingAborted = 9,
        BadTemplateFormat = 10,
    }
}
