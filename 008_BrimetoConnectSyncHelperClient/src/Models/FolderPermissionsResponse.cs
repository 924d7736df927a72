/*
 * One page of permission events, with Cursor holding the X-Cursor header value when the service
 * sends it.
 */
namespace Brimeto.Connect.SyncHelper.Client.Models
{
    public class FolderPermissionsResponse
    {
        public FolderPermissionsResponse()
        {
            this.FolderPermissions = new FolderPermissions[] { };
        }

        public string Cursor { get; set; }

        public FolderPermissions[] FolderPermissions { get; set; }
    }
}
