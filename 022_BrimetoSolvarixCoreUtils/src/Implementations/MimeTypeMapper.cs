using System;
using System.Collections.Generic;
using System.IO;

namespace Brimeto.Solvarix.Core.Utils
{
    /// <summary>
    /// The MIME type of a stored file, from its extension, so a viewer app can be matched to it. Unknown
    /// extensions give null.
    /// </summary>
    public static class MimeTypeMapper
    {
        private static readonly Dictionary<string, string> MimeTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".pdf", "application/pdf" },
            { ".txt", "text/plain" },
            { ".log", "text/plain" },
            { ".csv", "text/csv" },
            { ".xml", "text/xml" },
            { ".html", "text/html" },
            { ".htm", "text/html" },
            { ".json", "application/json" },
            { ".zip", "application/zip" },
            { ".jpg", "image/jpeg" },
            { ".jpeg", "image/jpeg" },
            { ".png", "image/png" },
            { ".kml", "application/vnd.google-earth.kml+xml" },
            { ".kmz", "application/vnd.google-earth.kmz" },
            { ".dxf", "image/vnd.dxf" },
        };

        public static string GetMimeTypeFromFile(string path)
        {
            return MimeTypes.TryGetValue(Path.GetExtension(path ?? string.Empty), out var mimeType) ? mimeType : null;
        }
    }
}
