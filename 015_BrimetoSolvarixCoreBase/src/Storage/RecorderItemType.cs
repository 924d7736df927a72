namespace Brimeto.Solvarix.Core.Base.Storage
{
    /// <summary>
    /// the types of item that can be recorded
    /// somethings are marked as extendable, this means that it can be read,
    /// but if its unknown there is nothing that a playback can do with them.
    /// However the content can be easily extracted in a "known" key type form
    /// for direct query.
    /// future additions should be done with entirely new keys.
    /// </summary>
    public enum recorderitemtype : byte
    {
        /// <summary>
        /// Values are persisted in recordings, so existing numbers must never be changed or reused.
        /// </summary>
        none = 0,
        sessionstart = 1,
        sessionend = 2,
        importstart = 3,
        importend = 4,
        processstart = 5,
        processend = 6,
        configpack = 7,
        configpack_update = 8,
        /// <summary>
        /// Gaps such as 9 and 11 are left unused, so new kinds go into fresh numbers rather than
        /// these.
        /// </summary>
        pointdata_update = 10,
        pointdata_changenode = 12,
        recalcnodegfx = 13,
        node_add = 20,
        node_remove = 21,
        node_replace = 22,
        node_deletelist = 23,
        gfx_add = 30,
        gfx_remove = 31,
        gfx_replace = 32,
        gfx_remember = 33,
        gfx_textadjust = 34,
        gfx_afteradjust = 35,
        gfx_nodereplaced = 36,
        extra_add = 40,
        extra_remove = 41,
        extra_replace = 42,
        construct_add = 50,
        construct_remove = 51,
        construct_replace = 52,
        calib_add = 60,
        calib_remove = 61,
        calib_replace = 62,
        verify_add = 70,
        verify_remove = 71,
        verify_replace = 72,
        gistable_add = 80,
        gis_add = 90,
        gis_remove = 91,
        gis_replace = 92,
        feat_addfeat = 100,
        feat_removefeat = 102,
        feat_removeall = 103,
        feat_addnode = 105,
        feat_undo = 106,
        feat_redo = 107,
        feat_complete = 108,
        feat_changecurrent = 109,
        feat_changegfx = 110,
        feat_pregis = 111,
        /// <summary>
        /// Sits inside the feature range although it belongs to the display pack, so the number
        /// alone does not give the group.
        /// </summary>
        displaypack_update = 112,
        dim_add = 115,
        dim_remember = 116,
        dim_replace = 117,
        dim_remove = 118
    }
}
