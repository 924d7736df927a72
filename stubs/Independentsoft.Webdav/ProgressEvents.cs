// Stand-in for Independentsoft.Webdav (WebDAV client library, not served): progress events of
// downloads and uploads, counting the bytes moved so far.
using System;

namespace Independentsoft.Webdav
{
    public delegate void UploadProgressEventHandler(object sender, UploadProgressEventArgs e);

    public delegate void DownloadProgressEventHandler(object sender, DownloadProgressEventArgs e);

    public class UploadProgressEventArgs : EventArgs
    {
        internal UploadProgressEventArgs(long bytesSent)
        {
            BytesSent = bytesSent;
        }

        public long BytesSent { get; }
    }

    public class DownloadProgressEventArgs : EventArgs
    {
        internal DownloadProgressEventArgs(long progress)
        {
            Progress = progress;
        }

        /// <summary>Bytes received so far.</summary>
        public long Progress { get; }
    }
}
