namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The storage state of a GIS record, stored as its number in the GisStatus field: 0 old, 1 new, 2
    /// changed, 4 deleted and 5 to 7 deleted from old, new and changed (see GISstatusHelper). Members
    /// are the names the code reads.
    /// </summary>
    public enum GisStatusModes
    {
        GIS_UNKNOWN = -1,
        GIS_OLD = 0,
        GIS_NEW = 1,
        GIS_CHANGED = 2,
        Keep = 3,
        GIS_DELETED = 4,
        GIS_DELETED_FROM_OLD = 5,
        GIS_DELETED_FROM_NEW = 6,
        GIS_DELETED_FROM_CHANGED = 7,
        None = 8,
        MAPPED_EXPORT_SUCCESSFULLY_NEW = 9,
        MAPPED_EXPORT_SUCCESSFULLY_MODIFIED = 10,
        MAPPED_EXPORT_SUCCESSFULLY_DISABLED = 11,
        MAPPED_EXPORT_SUCCESSFULLY_DELETED = 12,
        MAPPED_EXPORT_SUCCESSFULLY_CHANGED = 13,
        MAPPED_EXPORT_SUCCESSFULLY = 14,
        MAPPED_EXPORT_SUCCESSFULLY_EXPORTED = 15,
    }
}
