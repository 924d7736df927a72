/*
 * Principal type strings for users and groups.
 */
namespace Brimeto.Connect.SyncHelper.Client.Models
{
    public static class PrincipalType
    {
        public const string User = "USER";

        public const string Group = "GROUP";
    }
}
