namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    /// <summary>
    /// Not sure if this is actually being used anywhere right now
    /// </summary>
    public enum SyncState
    {
        /// <summary>
        /// Unknown is 0 and is the default.
        /// </summary>
        Unknown = 0,
        Synched = 1,

        LocalNewer = 2,
        CloudNewer = 3,

        CloudOnly = 4,
        LocalOnly = 5,

        FieldDataAvailable = 6,
        InField = 7
    }
}
