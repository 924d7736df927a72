using System;
using System.IO;
using System.Net.Http.Handlers;

namespace Brimeto.Connect.Client.Common
{
    /// <summary>
    /// A file to upload: its content, form file name, content type, the version it replaces (sent
    /// as If-Match) and an optional progress callback.
    /// </summary>
    public class FileUploadRequest
    {
        public Stream Stream { get; set; }

        public string Name { get; set; }

        public string ContentType { get; set; }

        public string VersionId { get; set; }

        public Action<HttpProgressEventArgs> Progress { get; set; }
    }
}
