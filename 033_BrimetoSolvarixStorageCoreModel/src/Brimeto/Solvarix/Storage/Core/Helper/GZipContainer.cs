/*
 * Packs files into one gzip-compressed stream as back-to-back records and unpacks them again.
 * CompressDirectory and CompressFileList open the output file, wrap it in a GZipStream and call
 * CompressFile once per file. DecompressToDirectory opens the container and calls DecompressFile
 * repeatedly until it returns false. There is no index or separator between records, so the layout
 * CompressFile writes must match, field by field, what DecompressFile reads. Integers and chars
 * pass through BitConverter and so use the machine's byte order. Packing also stamps the container
 * with the newest last-write time among its inputs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using Brimeto.Solvarix.IDiagnostics;

namespace Brimeto.Solvarix.Storage.Core.Helper
{
    /// <summary>
    /// To hold the container, where all files are packed into one file
    /// and also can be unpacked.
    /// </summary>
    public class GZipContainer
    {
        /// <summary>
        /// Called with each file's relative path just before CompressDirectory packs that file.
        /// </summary>
        public delegate void ProgressDelegate(string sMessage);

        /// <summary>
        /// To write file into container
        /// </summary>
        public static void CompressFile(string sDir, string sRelativePath, GZipStream zipStream)
        {
            //Compress file name
            char[] chars = sRelativePath.ToCharArray();
            // Each record starts with the path length in chars as a 4-byte int, then each char as
            // 2 UTF-16 bytes; for example "a.txt" takes 4 + 10 bytes before the size field.
            zipStream.Write(BitConverter.GetBytes(chars.Length), 0, sizeof(int));
            foreach (char c in chars)
            {
                zipStream.Write(BitConverter.GetBytes(c), 0, sizeof(char));
            }

            //Compress file content
            FileInfo fi = new FileInfo(Path.Combine(sDir, sRelativePath));
            using (FileStream inFile = fi.OpenRead())
            {
                int size = (int)fi.Length;
                // The content length is written before the timestamp, and DecompressFile reads
                // them in that same order; it uses this count to know where the content ends and
                // the next record begins.
                zipStream.Write(BitConverter.GetBytes(size), 0, sizeof(int));

                byte[] buffer = new byte[4096];

                //Write file date
                DateTime dt = fi.LastWriteTime;
                // The last-write time is stored as 8 bytes of ticks, so DecompressFile can compare
                // it with an existing file on disk.
                zipStream.Write(BitConverter.GetBytes(dt.Ticks), 0, sizeof(long));

                int n;
                // Copies the content in 4096-byte chunks until Read returns 0 at end of file.
                while ((n = inFile.Read(buffer, 0, buffer.Length)) != 0)
                {
                    zipStream.Write(buffer, 0, n);
                }
            }
        }

        /// <summary>
        /// Reads until count bytes are in buffer or the stream ends, since a single GZipStream read
        /// may return fewer bytes than asked; a result below count means the data ran out.
        /// </summary>
        private static int ReadFully(Stream stream, byte[] buffer, int count)
        {
            int total = 0;
            while (total < count)
            {
                int n = stream.Read(buffer, total, count - total);
                if (n <= 0)
                    break;
                total += n;
            }
            return total;
        }

        /// <summary>
        /// To write the file out of the container.
        /// </summary>
        public static bool DecompressFile(IDiagnostics.IDiagnostics diagnostics, string sDir, GZipStream zipStream, bool overwriteNewer, out string fileName, out DateTime lastWriteTime)
        {
            fileName = String.Empty;
            lastWriteTime = DateTime.Now;

            byte[] buffer = new byte[4];
            // Fewer than 4 bytes here is the normal end of the container, and returning false ends
            // the loop in DecompressToDirectory.
            if (ReadFully(zipStream, buffer, 4) < 4)
                return false;

            //Decompress file name
            int len = BitConverter.ToInt32(buffer, 0);
            buffer = new byte[2];
            int rLen = 0;
            StringBuilder sb = new StringBuilder();
            // Reads len two-byte chars to rebuild the path; if the stream ends mid-name the method
            // returns false with fileName still empty.
            while (rLen < len)
            {
                if (ReadFully(zipStream, buffer, 2) < 2)
                    return false;
                char curChar = BitConverter.ToChar(buffer, 0);
                sb.Append(curChar);
                rLen++;
            }
            string sRelativePath = sb.ToString();
            fileName = sRelativePath;

            int size = 0;

            try
            {
                buffer = new byte[4];
                if (ReadFully(zipStream, buffer, 4) < 4)
                    return false;

                //Decompress file content
                size = BitConverter.ToInt32(buffer, 0);
            }
            catch (Exception ex)
            {
                // If reading the size throws, the error is logged and size stays 0, so no content
                // is read for this record.
                diagnostics.CommonDiagnostics(ex);
            }

            #region Read file last write time

            try
            {
                buffer = new byte[8];
                if (ReadFully(zipStream, buffer, 8) < 8)
                    return false;

                long ticks = BitConverter.ToInt64(buffer, 0);
                lastWriteTime = new DateTime(ticks);
            }
            catch
            {
                // An unreadable timestamp falls back to the current time, so an existing file is
                // then normally treated as older.
                lastWriteTime = DateTime.Now;
            }

            #endregion

            string sFile = Path.Combine(sDir, sRelativePath);
            // sRoot is the full target directory with exactly one trailing separator, so a path
            // such as C:\data2\x does not match the root C:\data\; a record whose resolved path
            // falls outside sRoot gets no directory and no file, though its content is still read.
            string sRoot = Path.GetFullPath(sDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            bool bInside = Path.GetFullPath(sFile).StartsWith(sRoot, StringComparison.OrdinalIgnoreCase);
            string sFileDir = Path.GetDirectoryName(sFile);
            if (bInside && !Directory.Exists(sFileDir))
                Directory.CreateDirectory(sFileDir);

            bool bOpenNewFile = bInside;
            if (!overwriteNewer)
            {
                if (File.Exists(sFile))
                {
                    FileInfo fi = new FileInfo(sFile);

                    // When overwriting newer files is off, an existing file with the same or a
                    // later write time is kept, and this record's content is read and discarded.
                    if (fi.LastWriteTime >= lastWriteTime)
                        bOpenNewFile = false;
                }
            }

            FileStream outFile = null;

            if (bOpenNewFile)
                outFile = new FileStream(sFile, FileMode.Create, FileAccess.Write, FileShare.None);

            buffer = new byte[4096];

            // The content is always consumed, even when it is not written, so the stream ends up
            // at the start of the next record.
            while (size > 0)
            {
                int toRead;
                if (size < 4096)
                    toRead = size;
                else
                    toRead = 4096;

                int curRead;
                curRead = ReadFully(zipStream, buffer, toRead);
                // A short read means the container is truncated; the method returns false and no
                // further file is attempted.
                if (curRead != toRead)
                    return false;

                if (bOpenNewFile && outFile != null)
                    outFile.Write(buffer, 0, curRead);

                size -= curRead;
            }

            if (outFile != null)
                outFile.Close();

            return true;
        }

        /// <summary>
        /// To pack the Directory, means compress using GZip into file.
        /// </summary>
        public static void CompressDirectory(IDiagnostics.IDiagnostics diagnostics, string sInDir, string sOutFile, ProgressDelegate progress = null)
        {
            // Only files directly in sInDir are listed, because this overload searches the top
            // directory only.
            var files = Directory.GetFiles(sInDir, "*.*");
            // This is the index where the relative path begins. For sInDir C:\data (7 chars) it is
            // 8, so C:\data\a.txt yields a.txt; with a trailing separator, C:\data\ (8 chars), it
            // is also 8.
            int relPathStart = sInDir[sInDir.Length - 1] == Path.DirectorySeparatorChar ? sInDir.Length : sInDir.Length + 1;

            // Tracks the newest write time among the packed files; starting at tick 0 lets the
            // first file always replace it.
            DateTime maxDate = new DateTime(0);

            using (FileStream outFile = new FileStream(sOutFile, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                using (GZipStream zipStream = new GZipStream(outFile, CompressionMode.Compress))
                {
                    foreach (string s in files)
                    {
                        FileInfo fi = new FileInfo(s);
                        if (fi.LastWriteTime > maxDate)
                            maxDate = fi.LastWriteTime;

                        string sRelPath = s.Substring(relPathStart);

                        if (progress != null)
                            progress(sRelPath);

                        CompressFile(sInDir, sRelPath, zipStream);
                    }
                }
            }
            try
            {
                // The stamp is applied only after both streams are disposed and all data is
                // flushed to the file.
                File.SetLastWriteTime(sOutFile, maxDate);
            }
            catch (Exception ex)
            {
                // A failure to set the time is logged rather than thrown, because the container
                // itself is already complete.
                diagnostics.CommonDiagnostics(ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// To pack all the files specified as single packed file.
        /// </summary>
        public static void CompressFileList(IDiagnostics.IDiagnostics diagnostics, string[] sFiles, string sOutFile)
        {
            DateTime maxDate = new DateTime(0);
            using (FileStream outFile = new FileStream(sOutFile, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                using (GZipStream zipStream = new GZipStream(outFile, CompressionMode.Compress))
                {
                    for (int i = 0; i < sFiles.Length; i++)
                    {
                        string sFullPath = sFiles[i];
                        FileInfo fi = new FileInfo(sFullPath);

                        if (fi.LastWriteTime > maxDate)
                            maxDate = fi.LastWriteTime;

                        string directory = Path.GetDirectoryName(sFullPath);
                        // Each file is stored under its bare file name, so folder structure is
                        // dropped and all files unpack into one directory.
                        string relative = Path.GetFileName(sFullPath);
                        CompressFile(directory, relative, zipStream);
                    }
                }
            }
            try
            {
                File.SetLastWriteTime(sOutFile, maxDate);
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// To unpack the container into the directory, the reverse of CompressDirectory. Returns
        /// the names of the files in the container, also those an existing newer file kept from
        /// being written when overwrite is false. On failure the error is logged and the names
        /// read so far are returned.
        /// </summary>
        public static List<string> DecompressToDirectory(IDiagnostics.IDiagnostics diagnostics, string sCompressedFile, string sDir, bool overwrite)
        {
            List<string> ret = new List<string>();
            // Null or empty inputs return an empty list without touching the disk.
            if (String.IsNullOrEmpty(sCompressedFile) || String.IsNullOrEmpty(sDir))
                return ret;

            try
            {
                if (!Directory.Exists(sDir))
                    Directory.CreateDirectory(sDir);

                using (FileStream inFile = new FileStream(sCompressedFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (GZipStream zipStream = new GZipStream(inFile, CompressionMode.Decompress))
                    {
                        // The write-time output is discarded; the loop stops at the first false,
                        // whether from the normal end or from a truncated record.
                        while (DecompressFile(diagnostics, sDir, zipStream, overwrite, out string fileName, out _))
                        {
                            ret.Add(fileName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors such as a missing or non-gzip file are logged, and the names collected
                // before the failure are still returned.
                diagnostics.CommonDiagnostics(ex);
            }

            return ret;
        }
    }
}
