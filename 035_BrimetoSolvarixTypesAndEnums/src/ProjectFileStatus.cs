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
        // Read by the app (010) under these names, which stood under no name here.
        Repaired = 5,
        Repairing = 6,
    }
}
