namespace Brimeto.Solvarix.TypesAndEnums
{
    /// <summary>
    /// Error is a final state alongside Finished.
    /// </summary>
    public enum ProjectFileStatus
    {
        NotStarted,
        Running,
        Finished,
        Error,
    }
}
