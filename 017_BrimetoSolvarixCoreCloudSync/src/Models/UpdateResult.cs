/*
 * Holds two upload outcomes side by side, one for the cloud copy and one for the local copy, so
 * each can be reported independently. Both stay at the enum's default value until set.
 */
namespace Brimeto.Solvarix.Core.Cloud.Sync.Models
{
    using Enums;

    public class UpdateResult
    {
        private UploadStatus uploadStatusCloud;
        private UploadStatus uploadStatusLocal;

        public UploadStatus UploadStatusCloud
        {
            get
            {
                return uploadStatusCloud;
            }
            set
            {
                uploadStatusCloud = value;
            }
        }

        public UploadStatus UploadStatusLocal
        {
            get
            {
                return uploadStatusLocal;
            }
            set
            {
                uploadStatusLocal = value;
            }
        }
    }
}
