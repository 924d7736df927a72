namespace Brimeto.Solvarix.StringExtension
{
    /// <summary>
    /// What an ESChange_Event tells the coding view (carried as the event's int value).
    /// </summary>
    public enum EsMultiPurpose
    {
        None = 0,
        ShowUndoRedo = 1,
        ShowCmd = 2,
        ClearAllUndos = 3,
        UpdateIcons = 4,
    }
}
