using System.IO;

namespace Brimeto.OBVANEX.Dialog.Common
{
    public partial class ThumbnailCache
    {
        /// <summary>
        /// Readies the cache for the current project folder; with deleteExisting the previews
        /// already there are removed so they are built again.
        /// </summary>
        public void Initialize(bool deleteExisting)
        {
            lock (syncLock)
            {
                if (!deleteExisting || m_ThumbnailPath == null || !Directory.Exists(m_ThumbnailPath))
                    return;

                foreach (var file in Directory.GetFiles(m_ThumbnailPath))
                    File.Delete(file);
            }
        }
    }
}
