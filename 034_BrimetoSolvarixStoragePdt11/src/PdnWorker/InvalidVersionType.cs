namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    /// <summary>
    /// Why PdnFileWorker.ReadAll refused a project file (InvalidVersionEvent).
    /// </summary>
    public enum InvalidVersionType
    {
        OldVersion,
        LoadFailure,
        NewVersion
    }
}
