using System;
using System.IO;
using System.Text;

namespace Brimeto.Connect.Maps
{
    /// <summary>
    /// Reads the content bytes of the first part of a multipart body.
    /// </summary>
    public class MultipartParser
    {
        public MultipartParser(Stream stream, string boundary)
        {
            byte[] data;
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                data = memory.ToArray();
            }

            // Latin-1 maps every byte to one char, so indexes in the text are indexes in the data.
            string text = Encoding.Latin1.GetString(data);
            string delimiter = "--" + boundary;
            int start = text.IndexOf(delimiter, StringComparison.Ordinal);
            if (start < 0)
            {
                return;
            }

            int headersEnd = text.IndexOf("\r\n\r\n", start, StringComparison.Ordinal);
            if (headersEnd < 0)
            {
                return;
            }

            int contentStart = headersEnd + 4;
            int contentEnd = text.IndexOf("\r\n" + delimiter, contentStart, StringComparison.Ordinal);
            if (contentEnd < 0)
            {
                return;
            }

            FileContents = new byte[contentEnd - contentStart];
            Array.Copy(data, contentStart, FileContents, 0, FileContents.Length);
        }

        public byte[] FileContents { get; private set; }
    }
}
