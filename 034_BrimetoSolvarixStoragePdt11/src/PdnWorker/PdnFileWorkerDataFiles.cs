/*
 * Reads and writes the media-file block of a PDN stream, which is an Int32 entry count followed
 * by, for each entry, a name, an Int32 capsule type, an Int64 content length and that many content
 * bytes. ReadDataFiles copies each entry's content into a folder chosen by capsule type.
 * WriteDataFiles reads each file back from that folder into the same layout. Both methods use
 * GetFolderPath to pick the folder and IsInsideFolder to reject names that resolve outside it. The
 * PDN file name without its extension picks the project media folder.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;

#endregion

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    public class PdnFileWorkerDataFiles
    {
        #region Private Fields

        private readonly IFolderProvider.IFolderProvider _folderProvider;
        private readonly IDiagnostics.IDiagnostics _diagnostics;

        #endregion

        #region Constructor

        public PdnFileWorkerDataFiles(IDiagnostics.IDiagnostics diagnostics, IFolderProvider.IFolderProvider folderProvider)
        {
            _folderProvider = folderProvider;
            _diagnostics = diagnostics;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns a model for every entry read, including skipped ones, so the list length equals
        /// the stored count. Only named entries with positive length that resolve inside their
        /// folder are written to disk, overwriting any existing file.
        /// </summary>
        public List<MediaFileModel> ReadDataFiles(PdnBinaryReader readStream, CancellationToken token)
        {
            // GetFileNameWithoutExtension returns null only for a null path, so a reader without a
            // path is rejected before any bytes are consumed.
            var filename = Path.GetFileNameWithoutExtension(readStream.PdnPath);
            if (filename == null)
            {
                throw new ArgumentNullException();
            }
            var mediaFileModelList = new List<MediaFileModel>();
            int count;
            var currentFileIndex = 0;

            count = readStream.ReadInt32();
            while (currentFileIndex < count)
            {
                var mediaFileModel = new MediaFileModel();

                mediaFileModel.FileName = readStream.ReadString();
                mediaFileModel.CapsuleType = (CapsuleType) readStream.ReadInt32();

                mediaFileModelList.Add(mediaFileModel);

                // The stored length is 64-bit but is cast to int here, because ReadBytes takes an
                // int count.
                var fileContentLength = (int) readStream.ReadInt64();

                // Placeholder and laser-scan entries still carry a length field and content; both
                // are consumed so every later entry stays aligned.
                if (mediaFileModel.FileName.ToLower().Equals("[undefined]"))
                {
                    readStream.ReadBytes(Math.Max(fileContentLength, 0));
                    currentFileIndex++;
                    continue;
                }

                if (mediaFileModel.CapsuleType == CapsuleType.LaserScan)
                {
                    readStream.ReadBytes(Math.Max(fileContentLength, 0));
                    currentFileIndex++;
                    continue;
                }

                // The folder is resolved from the capsule type and the PDN base name, for example
                // "site" for "site.pdn".
                var folderPath = GetFolderPath(mediaFileModel.CapsuleType, filename);

                if (string.IsNullOrEmpty(mediaFileModel.FileName))
                {
                    currentFileIndex++;
                    continue;
                }

                // A zero or negative length has no content bytes after it, so the next entry
                // starts right here.
                if (fileContentLength <= 0)
                {
                    currentFileIndex++;
                    continue;
                }

                // The content is consumed before the containment check, so a rejected name still
                // leaves the stream aligned on the next entry.
                var fileContent = readStream.ReadBytes(fileContentLength);

                var targetName = Path.Combine(folderPath, mediaFileModel.FileName);
                if (!IsInsideFolder(folderPath, targetName))
                {
                    _diagnostics.CommonDiagnostics("ReadDataFiles", "File name outside media folder: " + mediaFileModel.FileName);
                    currentFileIndex++;
                    continue;
                }

                File.WriteAllBytes(
                    targetName,
                    fileContent);

                currentFileIndex++;
            }

            return mediaFileModelList;
        }

        /// <summary>
        /// A null list is written as a count of 0, which the reader treats as an empty block. Every
        /// listed entry is always written. If its file is missing or resolves outside its folder, a
        /// diagnostic is logged and a zero length with no content is stored, which ReadDataFiles
        /// skips on load.
        /// </summary>
        public void WriteDataFiles(PdnBinaryWriter writeStream, List<MediaFileModel> mediaFileModelList)
        {
            if (mediaFileModelList == null)
            {
                writeStream.Write(0);
                return;
            }
            var filename = Path.GetFileNameWithoutExtension(writeStream.PdnPath);
            if (filename == null)
            {
                throw new ArgumentNullException();
            }

            writeStream.Write(mediaFileModelList.Count);

            foreach (var mediaFileModel in mediaFileModelList)
            {
                string fullName;

                //Write Filename
                writeStream.Write(mediaFileModel.FileName);

                //Write Capsule type
                writeStream.Write((int) mediaFileModel.CapsuleType);

                var fileContent = new byte[0];
                var folderPath = GetFolderPath(mediaFileModel.CapsuleType, filename);
                fullName =
                    Path.Combine(folderPath, mediaFileModel.FileName);

                if (!IsInsideFolder(folderPath, fullName))
                {
                    _diagnostics.CommonDiagnostics("WriteDataFiles", "File name outside media folder: " + fullName);
                }
                else if (File.Exists(fullName))
                {
                    fileContent = File.ReadAllBytes(fullName);
                }
                else
                {
                    _diagnostics.CommonDiagnostics("WriteDataFiles", "File does not exist: " + fullName);
                }

                //Write content
                writeStream.Write((long) fileContent.Length);
                writeStream.Write(fileContent);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Resolves both paths to absolute form and checks the target's prefix case-insensitively.
        /// An empty folder means the current directory. The appended separator stops "C:\media2\a"
        /// from matching "C:\media". Also, "C:\media\..\x" normalises to "C:\x" and is rejected.
        /// </summary>
        private static bool IsInsideFolder(string folderPath, string fullName)
        {
            var separators = new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(folderPath) ? "." : folderPath)
                               .TrimEnd(separators) + Path.DirectorySeparatorChar;
            var targetPath = Path.GetFullPath(fullName);
            return targetPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// XFile and PostProcessing capsules go to shared provider folders, and every other type
        /// goes to the per-project media folder.
        /// </summary>
        private string GetFolderPath(CapsuleType capsuleType, string filename)
        {
            switch (capsuleType)
            {
                case CapsuleType.XFile:
                    return _folderProvider.XFiles;
                case CapsuleType.PostProcessing:
                    return _folderProvider.PostProcessPath;
                default:
                    return _folderProvider.GetProjectMediaFolder(filename);
            }
        }

        #endregion
    }
}
