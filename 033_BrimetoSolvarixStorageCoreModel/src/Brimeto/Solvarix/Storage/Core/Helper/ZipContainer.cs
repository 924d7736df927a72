/*
 * Packs a list of files into a flat zip archive, and unpacks or lists such archives. The public
 * wrappers report any exception to the diagnostics object, then return false or an empty list.
 * Compression stores each file under its bare name and stamps the archive with the newest write
 * time among the inputs. Decompression writes every named entry straight into one target folder,
 * either replacing or keeping files already there. Listing returns only entry names that carry an
 * extension.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;

namespace Brimeto.Solvarix.Storage.Core.Helper
{
    /// <summary>
    /// class is for compress and decompress file 
    /// </summary>
    public static class ZipContainer
    {
        /// <summary>
        /// zip a file list into one file, add the last file write date to the zip file.
        /// </summary>
        public static bool CompressFileListZip(IDiagnostics.IDiagnostics diagnostics, string[] sFiles, string sOutFile)
        {
            // ZipFile.Open in Create mode fails on an existing file, so any earlier archive is
            // removed first.
            if(File.Exists(sOutFile))
            {
                File.Delete(sOutFile);
            }

            try
            {
                DateTime lastWriteTime;
                // Any failure while packing, such as a listed file that does not exist, lands in
                // the catch below, so the caller gets false rather than an exception.
                CompressFileList(sFiles, sOutFile, out lastWriteTime);
                // The archive takes the newest input time; for example, inputs stamped 10:00 and
                // 10:05 give a zip stamped 10:05.
                File.SetLastWriteTime(sOutFile, lastWriteTime);
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex);
                return false;
            }
            return true;

        }

        /// <summary>
        /// zip file list
        /// </summary>
        private static void CompressFileList(String[] sFiles, String sOutFile, out DateTime zipLastWriteTime)
        {
            Int32 i;
            FileInfo theFileInfo;
            // Tick zero is earlier than any real file time, so the first file always replaces it.
            zipLastWriteTime = new DateTime(0);
            using (ZipArchive archive = ZipFile.Open(sOutFile, ZipArchiveMode.Create))
            {
                for (i = 0; i < sFiles.Length; i++)
                {
                    theFileInfo = new FileInfo(sFiles[i]);
                    if (theFileInfo.LastWriteTime > zipLastWriteTime)
                    {
                        zipLastWriteTime = theFileInfo.LastWriteTime;
                    }
                    // Zero-length files still count toward the newest time but get no entry in the
                    // archive.
                    if (theFileInfo.Length > 0)
                    {
                        // Only the bare file name is stored, so the input folder structure is not
                        // kept.
                        archive.CreateEntryFromFile(theFileInfo.FullName, theFileInfo.Name);
                    }
                }
            }
        }

        /// <summary>
        /// decompress file 
        /// </summary>
        public static List<string> DecompressToDirectory(IDiagnostics.IDiagnostics diagnostics,string sCompressedFile,
            string sDir,bool overwriteNewer)
        {
            try
            {
                List<string> ret = new List<string>();
                DecompressToDirectory(sCompressedFile, sDir, overwriteNewer, out ret);
                return ret;
            }
            catch (Exception ex)
            {
                // Files extracted before an error stay on disk, yet the caller gets an empty list.
                diagnostics.CommonDiagnostics(ex);
            }
            return new List<string>();
                
        }

        /// <summary>
        /// DecompressToDirectory 
        /// </summary>
        private static void DecompressToDirectory(String sCompressedFile, String sDir, bool overwriteNewer, out List<String> ret)
        {
            String targetFileName = null;
            bool bNeedCopy;
            ret = new List<String>();

            if (String.IsNullOrEmpty(sCompressedFile) || String.IsNullOrEmpty(sDir))
            {
                return;
            }

            if (!Directory.Exists(sDir))
            {
                Directory.CreateDirectory(sDir);
            }
            using (ZipArchive archive = ZipFile.OpenRead(sCompressedFile))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    // Entry folder paths are dropped. Entries that share a name write to the same
                    // target file. Folder entries, which have an empty name, are skipped.
                    if (String.IsNullOrEmpty(entry.Name))
                    {
                        continue;
                    }
                    targetFileName = Path.Combine(sDir, entry.Name);
                    bNeedCopy = true;

                    if (File.Exists(targetFileName))
                    {
                        // When true, an existing file is replaced whatever its age; when false, it
                        // is kept and its name is still reported below.
                        if (overwriteNewer == true)
                        {
                            // ExtractToFile without the overwrite flag throws on an existing file,
                            // which is why the file is deleted first.
                            File.Delete(targetFileName);
                        }
                        else
                        {
                            bNeedCopy = false;
                        }
                    }

                    if (bNeedCopy)
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(targetFileName));
                        entry.ExtractToFile(targetFileName);
                    }

                    // Reported names include kept files, so the list shows every named entry in
                    // the archive, not just the ones written.
                    ret.Add(entry.Name);
                }
            }
            

        }

        /// <summary>
        /// GetFileNames in compressed file 
        /// </summary>
        public static List<string> GetFileNames(IDiagnostics.IDiagnostics diagnostics, string sCompressedFile,
           bool overwriteNewer)
        {
            try
            {
                List<string> ret = new List<string>();
                GetFileNames(sCompressedFile, out ret);
                return ret;
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex);
            }
            // Any read error returns an empty list, which looks the same as an archive with no
            // entries that have an extension.
            return new List<string>();
        }


        /// <summary>
        /// GetFileNames in compressed file 
        /// </summary>
        private static void GetFileNames(String sCompressedFile,out List<String> ret)
        {
            ret = new List<String>();

            // FileShare.Read lets other readers keep the archive open while its entries are
            // listed.
            using (var fileStream = File.Open(sCompressedFile, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (ZipArchive archive = new ZipArchive(fileStream, ZipArchiveMode.Read))
                {
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        //Will ignore folders and entries without extension within archive.
                        if (Path.HasExtension(entry.Name))
                        {
                            ret.Add(entry.Name);
                        }
                    }
                }
            }
        }
    }
}
