namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// GraphicsStatusModes. Members are the names the code reads; a name the code also reads under another spelling
    /// is kept once with its value and the other spellings stand for the same value.
    /// </summary>
    public enum GraphicsStatusModes
    {
        Undefined = 0,
        GSMforcedeleted = 1,
        GSMstaledeleted = 2,
        GSMdeleted = 3,
        GSMnone = 4,
        GSMvisible = 5,
        GSMchipped = 6,
        GSM_hidden = 7,
        GraphicUnspec = 8,
        GraphicCreated = 9,
        GraphicChanged = 10,
        GraphicDeleted = 11,
        ObjectUnspec = 12,
        NotDisplayed = 13,
        Resource = 14,
        MAPPED_EXPORT_SUCCESSFULLY_NEW = 15,
        MAPPED_EXPORT_SUCCESSFULLY_MODIFIED = 16,
        MAPPED_EXPORT_SUCCESSFULLY_CHANGED = 17,
        MAPPED_EXPORT_SUCCESSFULLY_DISABLED = 18,
        MAPPED_EXPORT_SUCCESSFULLY_DELETED = 19,
        MAPPED_EXPORT_SUCCESSFULLY = 20,
        SAVED = 21,
    }
}
