/*
 * Access level strings; Full and Read become the listing's permission filter.
 */
namespace Brimeto.Connect.SyncHelper.Client.Models
{
    public static class AccessLevel
    {
        public const string None = "NO_ACCESS";

        public const string Read = "READ";

        public const string Full = "FULL_ACCESS";
    }
}
