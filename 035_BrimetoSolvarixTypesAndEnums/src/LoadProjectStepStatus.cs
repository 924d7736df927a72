namespace Brimeto.Solvarix.TypesAndEnums
{
    /// <summary>
    /// The steps move from Waiting to InProgress to Finished.
    /// </summary>
    public enum LoadProjectStepStatus
    {
        Waiting,
        InProgress,
        Finished,
        // Shown by the loading list's row (010) under this name, which stood under no name here.
        Error
    }
}
