using System.IO;
using Brimeto.Solvarix.IDiagnostics;

namespace Brimeto.Solvarix.Storage.Core
{
    /// <summary>
    /// Inflate (aka unzip) a gzip stream and pipe the output to target file.
    /// </summary>
    public class FileExtractor
    {
        const int BUFSIZE = 64 * 1024;

        public FileExtractor()
        {
        }

        /// <summary>
        /// Reads until the gzip stream returns 0, writing every chunk to outStream; neither stream
        /// is closed, so the caller still owns both. An empty compressed stream gives zero bytes
        /// written.
        /// </summary>
        public void Extract(Stream dumpStream, Stream outStream)
        {
                byte[] buf = new byte[BUFSIZE];


                //write the file to the output stream (could be a memory stream, or an actual file)
                using (Stream gzipStream = new System.IO.Compression.GZipStream(dumpStream, System.IO.Compression.CompressionMode.Decompress, true))
                {

                    int numRead;
                    long totalRead = 0;

                    // Read may return fewer than buf.Length bytes before the end, so only numRead
                    // bytes are written each time.
                    while ((numRead = gzipStream.Read(buf, 0, buf.Length)) > 0)
                    {
                        outStream.Write(buf, 0, numRead);
                        totalRead += numRead;
                    }

                    // Flush pushes buffered output to a file-backed target before the method
                    // returns.
                    outStream.Flush();
                    System.Diagnostics.Debug.WriteLine("Decompressed size is {0}", totalRead);
                }
            }
    }
}
