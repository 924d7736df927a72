/*
 * One listing page; FolderItems starts empty, and a null or empty Cursor ends paging.
 */
namespace Brimeto.Connect.SyncHelper.Client.Models
{
    public class FolderItemsResponse
    {
        public FolderItemsResponse()
        {
            this.FolderItems = new FolderItem[] { };
        }

        public string Cursor { get; set; }

        public FolderItem[] FolderItems { get; set; }
    }
}
