namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// LoadingError. Members are the names the code reads; a name the code also reads under another spelling
    /// is kept once with its value and the other spellings stand for the same value.
    /// </summary>
    public enum LoadingError
    {
        Cancelled = 0,
        Mismatch = 1,
        Ok = 2,
        errNone = 3,
        PdtZipInvalidFile = 4,
        BadFormat = 5,
        TooNewVersion = 6,
        TooOldVersion = 7,
        NotSupportedProjection = 8,
        NotSupportedVersion = 9,
        ParsingAborted = 10,
        BadTemplateFormat = 11,
        NoError = 12,
    }
}
