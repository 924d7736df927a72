namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The result of reading one part of a project or template. Members are the names the code reads.
    /// </summary>
    public enum FileReadStatusType
    {
        NotFound = 0,
        Success = 1,
        Error = 2,
        Denied = 3,
        Partly = 4,
    }
}
