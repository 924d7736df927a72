/*
 * Cloud record for a project stored as a file on WebDAV.
 */
namespace Brimeto.Solvarix.Core.Cloud.Model
{
    public class SolvarixProjectWebDavCloudModel : SolvarixProjectCloudModel
    {
        public string Url { get; set; }

        public string FileName { get; set; }
    }
}
