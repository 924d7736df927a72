namespace Brimeto.Solvarix.TypesAndEnums
{
    /// <summary>
    /// The steps move from Waiting to InProgress to Finished.
    /// </summary>
    public enum LoadProjectStepStatus
    {
        Waiting,
        InProgress,
        Finished
    }
}
