namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// GisStatusModes. Members are the names the code reads; a name the code also reads under another spelling
    /// is kept once with its value and the other spellings stand for the same value.
    /// </summary>
    public enum GisStatusModes
    {
        GIS_UNKNOWN = -1,
        GIS_OLD = 0,
        GIS_NEW = 1,
        GIS_CHANGED = 2,
        GisChanged = GIS_CHANGED,
        Active = 3,
        GIS_DELETED = 4,
        GIS_DELETED_FROM_OLD = 5,
        GIS_DELETED_FROM_NEW = 6,
        GIS_DELETED_FROM_CHANGED = 7,
        GisUnspec = 8,
        GisCreated = 9,
        Keep = 10,
        None = 11,
        MAPPED_EXPORT_SUCCESSFULLY_NEW = 12,
        MAPPED_EXPORT_SUCCESSFULLY_MODIFIED = 13,
        MAPPED_EXPORT_SUCCESSFULLY_DISABLED = 14,
        MAPPED_EXPORT_SUCCESSFULLY_DELETED = 15,
        MAPPED_EXPORT_SUCCESSFULLY_CHANGED = 16,
        MAPPED_EXPORT_SUCCESSFULLY = 17,
        MAPPED_EXPORT_SUCCESSFULLY_EXPORTED = 18,
        Unknown = 19,
    }
}
