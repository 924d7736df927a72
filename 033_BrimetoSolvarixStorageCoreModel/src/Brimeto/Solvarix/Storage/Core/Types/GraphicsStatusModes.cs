namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The state of a graphic (created, changed, deleted, hidden ...); GraphicsstatusHelper marks its
    /// deleted form. Members are the names the code reads.
    /// </summary>
    public enum GraphicsStatusModes
    {
        GraphicUnspec = 0,
        GSMforcedeleted = 1,
        GSMstaledeleted = 2,
        GSMdeleted = 3,
        GSMnone = 4,
        GSMvisible = 5,
        GSMchipped = 6,
        GSM_hidden = 7,
        GraphicCreated = 8,
        GraphicChanged = 9,
        GraphicDeleted = 10,
        ObjectUnspec = 11,
        NotDisplayed = 12,
        Resource = 13,
        MAPPED_EXPORT_SUCCESSFULLY_NEW = 14,
        MAPPED_EXPORT_SUCCESSFULLY_MODIFIED = 15,
        MAPPED_EXPORT_SUCCESSFULLY_CHANGED = 16,
        MAPPED_EXPORT_SUCCESSFULLY_DISABLED = 17,
        MAPPED_EXPORT_SUCCESSFULLY_DELETED = 18,
        MAPPED_EXPORT_SUCCESSFULLY = 19,
        SAVED = 20,
    }
}
