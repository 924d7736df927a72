namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// Why loading a project failed. Members are the names the code reads.
    /// </summary>
    public enum LoadingError
    {
        NoError = 0,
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
