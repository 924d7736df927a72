/*
 * Scans a directory for .rec files, reads each header through recordinginfo, and keeps a
 * librarycard for each file whose header version equals the current one. Each card holds the
 * file's folder, name, file-system last-write time, a copy of the header and a backup flag. After
 * loading, the cards are ordered newest first by that file-system time, using CardComparer.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public class librarycard
    {
        public recordinginfo Info;
        public bool isBackup;
        public string recordingpath = "";
        public string recordingname = "";
        public DateTime recordinglastwrite = new DateTime(1999, 12, 25);

        public librarycard(string recname, recordinginfo info, bool isbackup)
        {
            FileInfo fileInfo;
            recordingpath = Path.GetDirectoryName(recname);
            recordingname = Path.GetFileName(recname);
            fileInfo = new FileInfo(recname);
            // This is the file-system time, not the header's survey_lastwriteDT, and it is the
            // value CardComparer sorts on.
            recordinglastwrite = fileInfo.LastWriteTime;
            // Info is copied, so the card's header times are whole seconds.
            Info = new recordinginfo(info);
            isBackup = isbackup;
        }
    }

    public class CardComparer : IComparer<librarycard>
    {
        public int Compare(librarycard x, librarycard y)
        {
            // Nulls sort before any card, and two nulls compare equal.
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                return -1;
            }
            if (y == null)
            {
                return 1;
            }
            return x.recordinglastwrite.CompareTo(y.recordinglastwrite);
        }
    }

    public class recordingslibrary
    {
        public List<librarycard> archives = new List<librarycard>();

        public recordingslibrary(string searchpath)
        {
            int fileIndex;
            string filePath;
            recordinginfo info;
            // A missing directory leaves archives empty.
            if (Directory.Exists(searchpath))
            {
                string[] files = Directory.GetFiles(searchpath, "*.rec");
                for (fileIndex = 0; fileIndex < files.Length; fileIndex++)
                {
                    filePath = files[fileIndex];
                    info = new recordinginfo(filePath);
                    // Headers of any other version, including 0 for files that couldn't be opened,
                    // are skipped.
                    if (info.recordversion == recordinginfo.RECORDVERSION)
                    {
                        // Lowercasing makes the suffix check case-insensitive, so DATA_BAK.REC
                        // counts as a backup.
                        archives.Add(new librarycard(filePath, info, filePath.ToLower().EndsWith("_bak.rec")));
                    }
                }
                if (archives.Count > 1)
                {
                    CardComparer comparer = new CardComparer();
                    // Sorting ascending and then reversing puts the most recently written file at
                    // index 0.
                    archives.Sort(0, archives.Count, comparer);
                    archives.Reverse();
                }
            }
        }
    }
}
