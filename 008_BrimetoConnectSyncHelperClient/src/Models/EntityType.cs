namespace Brimeto.Connect.SyncHelper.Client.Models
{
    /// <summary>
    /// Wire values for item types; the structure listings request only File and Folder.
    /// </summary>
    public static class EntityType
    {
        public const string File = "FILE";

        public const string Folder = "FOLDER";

        public const string Todo = "TODO";
    }
}
