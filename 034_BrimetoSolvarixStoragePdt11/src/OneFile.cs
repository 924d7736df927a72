/*
 * Packs a list of files into one binary container and unpacks such a container back into separate
 * files, reporting each step through the injected diagnostics object. Many2One builds the
 * container at a ".temp" path next to the target, with up to two attempts. After a good build it
 * moves any existing target to ".bak", puts the temporary file in its place and then deletes the
 * backup. While packing, CompressGz may gzip each source first, and the container header records
 * whether any entry is gzipped. One2Many reads the header back, extracts the entries into a folder
 * and inflates ".gz" entries with Decompress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Newtonsoft.Json;
using Brimeto.Solvarix.IDiagnostics.Types;
using System.IO.Compression;
using Brimeto.Solvarix.IDiagnostics;
using System.Threading;

namespace Brimeto.Solvarix.Storage.Pdt11
{
    /// <summary>
    /// Has no state besides the diagnostics sink, so one instance can serve several calls. Packing
    /// and unpacking share the header words and the entry layout: name length, UTF-16 name, 64-bit
    /// data length, then the data.
    /// </summary>
    public class OneFile
    {
        /// <summary>
        /// The attempt loop runs from 0 to retryMax inclusive, so a value of 1 gives one first try
        /// plus one retry.
        /// </summary>
        private const int
            retryMax = 1;

        /// <summary>
        /// The first two suffixes are added to the target path to name the work file and the
        /// backup. The third one only labels diagnostics entries and never names a file.
        /// </summary>
        private const string
                temporaryExtension = ".temp",
                backupExtension = ".bak",
                pdtTemporaryExtension = ".pdt.temp";

        /// <summary>
        /// Receives every progress and error record. The packing code calls it before and after
        /// nearly every write, so a failing sink can throw from the middle of a step.
        /// </summary>
        private readonly IDiagnostics.IDiagnostics diagnostics;

        public OneFile(IDiagnostics.IDiagnostics diagnostics)
        {
            this.diagnostics = diagnostics;
        }

        /// <summary>
        /// Returns null if every attempt threw before producing a result. Otherwise it returns the
        /// result of the last attempt, and SavedOk is cleared when the final swap of temp, target
        /// and backup fails.
        /// </summary>
        public Many2OneResult Many2One(string destinationFilePath, List<string> sourceFilePathList,
            bool deleteOriginals)
        {
            Many2OneResult many2OneResult = null;

            string
                temporaryDestinationFilePath = destinationFilePath + temporaryExtension,
                destinationFileBackupPath = destinationFilePath + backupExtension;

            // A backup left from an earlier run is removed first, because File.Move to the ".bak"
            // path further down fails when that path already exists. This delete has no try, so an
            // exception here reaches the caller.
            if (File.Exists(destinationFileBackupPath))
                File.Delete(destinationFileBackupPath);

            for (int i = 0; i <= retryMax; i++)
            {
                // Only the second and later attempts are logged as retries. The number logged is
                // the zero-based attempt index.
                if (i > 0)
                    diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                    {
                        {"FileType", pdtTemporaryExtension},
                        {"Action", "retry writing project file"},
                        {"Status", "running"},
                        {"RetryCount", i.ToString()},
                    });

                try
                {
                    // A leftover work file from a crash or from the previous attempt is removed. A
                    // failed delete is only logged; the build below opens the path with
                    // FileMode.Create, which overwrites old content if the file can be opened at
                    // all.
                    if (File.Exists(temporaryDestinationFilePath))
                        File.Delete(temporaryDestinationFilePath);
                }
                catch (Exception e)
                {
                    diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                    {
                        {"FileType", pdtTemporaryExtension},
                        {"Action", "removing previous temp file"},
                        {"Status", "error"},
                        {"Exception", JsonConvert.SerializeObject(e)}
                    });
                }

                try
                {
                    // BackUpAndStartPdn catches most errors itself and reports them through
                    // SavedOk. This catch only sees what escapes it, such as a failing diagnostics
                    // call before its own try. The result is not reset between attempts, so a
                    // retry that throws here leaves the earlier attempt's result in place.
                    many2OneResult = BackUpAndStartPdn(destinationFilePath, temporaryDestinationFilePath,
                        sourceFilePathList, deleteOriginals);
                }
                catch (Exception e)
                {
                    diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                    {
                        {"FileType", pdtTemporaryExtension},
                        {"Action", "writing project file"},
                        {"Status", "error"},
                        {"Exception", JsonConvert.SerializeObject(e)}
                    });
                }

                // The loop stops at the first build that reports success. Otherwise it falls
                // through to the next attempt or ends with the last failed result.
                if (many2OneResult != null && many2OneResult.SavedOk)
                {
                    break;
                }
            }

            if (many2OneResult == null)
            {
                diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                {
                    {"FileType", ".pdt"},
                    {"Action", "verify many2OneResult"},
                    {"Status", "error"},
                    {"Exception", "many2OneResult is null"}
                });
                return null;
            }

            // The real file is only replaced when the last attempt saved OK and the temp container
            // exists. Otherwise the result is returned as it came from the last attempt.
            if (many2OneResult.SavedOk == false)
                return many2OneResult;

            // A build can report success while the work file is missing, so its existence is
            // checked before the target is touched.
            bool isTemporaryDestinationFilePath = File.Exists(temporaryDestinationFilePath);

            if (isTemporaryDestinationFilePath == false)
            {
                diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                {
                    {"FileType", ".pdt"},
                    {"Action", "verify .pdt.bak"},
                    {"Status", "error"},
                    {"Exception",
                        "temporaryDestinationFilePath does not exist " + temporaryDestinationFilePath}
                });
                return many2OneResult;
            }

            // The current target is moved aside rather than overwritten, so a failed swap still
            // leaves the old content on disk as ".bak".
            if (File.Exists(destinationFilePath))
            {
                try
                {
                    File.Move(destinationFilePath, destinationFileBackupPath);
                }
                catch (Exception e)
                {
                    diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                    {
                        {"FileType", ".pdt"},
                        {"Action", "moving .pdt to .pdt.bak"},
                        {"Status", "error"},
                        {"Exception", JsonConvert.SerializeObject(e)}
                    });
                    // Cleared so the caller does not treat the data as saved. The target file is
                    // still in place at this point.
                    many2OneResult.SavedOk = false;
                    return many2OneResult;
                }
            }

            try
            {
                // The target path is free here, either because it never existed or because it was
                // just moved to ".bak".
                File.Move(temporaryDestinationFilePath, destinationFilePath);
            }
            catch (Exception e)
            {
                diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                {
                    {"FileType", ".pdt"},
                    {"Action", "moving .pdt.temp to .pdt"},
                    {"Status", "error"},
                    {"Exception", JsonConvert.SerializeObject(e)}
                });
                // If this move fails after the old target was moved aside, the previous content is
                // left only under the ".bak" name.
                many2OneResult.SavedOk = false;
                return many2OneResult;
            }

            // When no target existed before the call, no backup was made. This branch then logs an
            // error entry and returns with SavedOk still true.
            bool isFileExist = File.Exists(destinationFileBackupPath);

            if (isFileExist == false)
            {
                diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                {
                    {"FileType", ".pdt"},
                    {"Action", "remove .pdt.bak"},
                    {"Status", "error"},
                    {"Exception",
                        "temporaryDestinationFilePath does not exist " + temporaryDestinationFilePath}
                });
                return many2OneResult;
            }

            // remove backup file
            try
            {
                // A failed delete is only logged, and the result still counts as saved because the
                // new target is already in place.
                File.Delete(destinationFileBackupPath);
            }
            catch (Exception e)
            {
                diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                {
                    {"FileType", ".pdt"},
                    {"Action", "removing .pdt.bak"},
                    {"Status", "error"},
                    {"Exception", JsonConvert.SerializeObject(e)}
                });
            }

            return many2OneResult;
        }

        /// <summary>
        /// Builds the container at the temporary path and returns a fresh result. SavedOk is set
        /// only when every entry and both cleanup passes ran without an exception; otherwise it is
        /// false and the partial work file stays on disk. ToDeleteList first collects deletable
        /// originals and, when deleteOriginals is set, ends up holding only those that could not be
        /// removed.
        /// </summary>
        private Many2OneResult BackUpAndStartPdn(string destinationFilePath, string temporaryDestinationFilePath,
            List<string> sourceFilePathList, bool deleteOriginals)
        {
            // Although the label reads "Extensions", the text appended below is the list of source
            // paths.
            string processDescription = $"Many2One start with Parameter: DestinationPath={temporaryDestinationFilePath}; DeleteOriginals={deleteOriginals}";

            if (sourceFilePathList != null && sourceFilePathList.Any())
            {
                processDescription += "; Extensions: " + string.Join(" | ", sourceFilePathList);
            }

            diagnostics.CommonDiagnostics(processDescription);

            // A null list is treated as empty, which produces a container with a header and an
            // entry count of zero.
            if (sourceFilePathList == null)
            {
                sourceFilePathList = new List<string>();
            }

            Many2OneResult many2OneResult = new Many2OneResult(destinationFilePath);

            // Holds the ".gz" name of every source, whether or not compression was kept, so the
            // cleanup pass can remove any gzip file that CompressGz left behind.
            List<string> compressedFileNameSourceFilePathList = new List<string>();

            try
            {
                #region Preparing

                // These are the paths actually packed: the ".gz" path when compression paid off,
                // otherwise the original path.
                List<string> fileListPath = new List<string>();

                bool useGzip = false;

                foreach (string file in sourceFilePathList)
                {
                    string sourceFilePath = file;

                    // If any single file is stored gzipped, the whole container is marked as
                    // compressed through the version word further down.
                    if (CompressGz(file))
                    {
                        sourceFilePath += ".gz";
                        useGzip = true;
                    }

                    fileListPath.Add(sourceFilePath);
                    // Files ending in "INFO.xml" or ".png" are never queued for deletion. The
                    // original path is queued, never the ".gz" copy.
                    if (!file.EndsWith("INFO.xml", StringComparison.InvariantCultureIgnoreCase) &&
                        !file.EndsWith(".png", StringComparison.InvariantCultureIgnoreCase))
                        many2OneResult.ToDeleteList.Add(file);

                    compressedFileNameSourceFilePathList.Add(file + ".gz");
                }

                // The first two words act as a guard that One2Many checks before reading anything
                // else. The third is a version word: 1002 when at least one entry is gzipped,
                // otherwise 1001.
                ushort temp1 = 0x7FFF;
                ushort temp2 = 0x4D50;
                ushort temp3 = useGzip ? (ushort) 1002 : (ushort) 1001;

                diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                {
                    {"FileType", pdtTemporaryExtension},
                    {"Action", "preparing"},
                    {"Status", "running"},
                    {"DestinationPath", temporaryDestinationFilePath}, {"DeleteOriginals", deleteOriginals.ToString()}
                });

                #endregion


                #region File

                // FileMode.Create truncates any existing work file. The writer owns the stream and
                // closes it when the using block ends, including when the block is left by an
                // exception.
                using (BinaryWriter binaryWriter = new BinaryWriter(File.Open(temporaryDestinationFilePath, FileMode.Create)))
                {
                    binaryWriter.Write(temp1);
                    binaryWriter.Write(temp2);
                    binaryWriter.Write(temp3);
                    // The entry count is stored in 16 bits, so it holds at most 65535. A longer
                    // list would wrap the count.
                    binaryWriter.Write((ushort) fileListPath.Count);

                    for (int i = 0; i < fileListPath.Count; i++)
                    {
                        string sourcePath = fileListPath[i];

                        // An empty source path gives an empty stored name. The FileInfo lookup
                        // further down then throws, and that fails the whole build.
                        string filenameInPdt = string.Empty;
                        if (!string.IsNullOrEmpty(sourcePath))
                            filenameInPdt = Path.GetFileName(sourcePath);

                        diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                        {
                            {"FileType", pdtTemporaryExtension},
                            {"Action", "writing files to pdt"},
                            {"Status", "running"},
                            {"DestinationPath", temporaryDestinationFilePath},
                            {"DeleteOriginals", deleteOriginals.ToString()}
                        });


                        //Write filename length

                        diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                        {
                            {"FileType", pdtTemporaryExtension},
                            {"Action", "writing file name size"},
                            {"Status", "running"},
                            {"SourcePath", sourcePath},
                            {"FileSize", filenameInPdt.Length.ToString()}
                        });

                        // The stored length counts UTF-16 code units, not bytes.
                        binaryWriter.Write((ushort)filenameInPdt.Length);

                        diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                        {
                            {"FileType", pdtTemporaryExtension},
                            {"Action", "writing file name size"},
                            {"Status", "finished"},
                            {"SourcePath", sourcePath},
                            {"FileSize", filenameInPdt.Length.ToString()}
                        });

                        //Write filename

                        diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                        {
                            {"FileType", pdtTemporaryExtension},
                            {"Action", "writing file name"},
                            {"Status", "running"},
                            {"SourcePath", sourcePath},
                            {"FileSize", filenameInPdt.Length.ToString()}
                        });

                        // Each character is written as two bytes, so the name takes twice its
                        // length on disk; for example "a.pdn.gz" is 8 units and 16 bytes.
                        char[] nameChars = filenameInPdt.ToCharArray();
                        char nameChar;
                        for (int t = 0; t < nameChars.Length; t++)
                        {
                            nameChar = nameChars[t];
                            binaryWriter.Write((ushort)nameChar);
                        }

                        diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                        {
                            {"FileType", pdtTemporaryExtension},
                            {"Action", "writing file name"},
                            {"Status", "finished"},
                            {"SourcePath", sourcePath},
                            {"FileSize", filenameInPdt.Length.ToString()}
                        });

                        // Recorded after the name, so the expected end below covers only the
                        // 8-byte length field and the data.
                        long startPosition = binaryWriter.BaseStream.Position;


                        // Write file size
                        FileInfo fileInfo = new FileInfo(sourcePath);
                        // Worked example: the stream stands at 100 and the file is 5000 bytes, so
                        // the expected end is 100 + 8 + 5000 = 5108. The length comes from the
                        // file system before the file is opened, so a file that changes size in
                        // between fails the check below.
                        long expectedPosition = startPosition + 8 + fileInfo.Length;


                        //Write file

                        try
                        {
                            if (!binaryWriter.BaseStream.CanWrite)
                            {
                                throw new IOException("Not possible to write to PDT.");
                            }

                            // FileShare.Read lets other readers keep the source open but refuses
                            // writers while it is being copied.
                            using (BinaryReader reader =
                                new BinaryReader(File.Open(sourcePath, FileMode.Open, FileAccess.Read,
                                    FileShare.Read)))
                            {
                                if (!reader.BaseStream.CanRead)
                                {
                                    throw new IOException(
                                        $"Not possible to read from file. File:{sourcePath}");
                                }

                                diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                                {
                                    {"FileType", pdtTemporaryExtension},
                                    {"Action", "writing file size"},
                                    {"Status", "running"},
                                    {"SourcePath", sourcePath},
                                    {"FileSize", filenameInPdt.Length.ToString()},
                                    {"WriterPosition", binaryWriter.BaseStream.Position.ToString()}
                                });

                                // Written as an 8-byte Int64 taken from the open stream, the same
                                // width that One2Many reads back with ReadInt64.
                                binaryWriter.Write(reader.BaseStream.Length);

                                diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                                {
                                    {"FileType", pdtTemporaryExtension},
                                    {"Action", "writing file size"},
                                    {"Status", "finished"},
                                    {"SourcePath", sourcePath},
                                    {"FileSize", filenameInPdt.Length.ToString()},
                                    {"WriterPosition", binaryWriter.BaseStream.Position.ToString()}
                                });

                                // Copy file
                                diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                                {
                                    {"FileType", pdtTemporaryExtension},
                                    {"Action", "writing file data"},
                                    {"Status", "running"},
                                    {"SourcePath", sourcePath},
                                    {"FileSize", filenameInPdt.Length.ToString()},
                                    {"WriterPosition", binaryWriter.BaseStream.Position.ToString()},
                                    {"ReaderPosition", reader.BaseStream.Position.ToString()}
                                });

                                byte[] readBytes;
                                do
                                {
                                    // Reads at most 1 MiB at a time. ReadBytes returns fewer bytes
                                    // near the end and an empty array once the stream is
                                    // exhausted, which ends the loop.
                                    readBytes = reader.ReadBytes(1048576);
                                    diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                                    {
                                        {"FileType", pdtTemporaryExtension},
                                        {"Action", "writing file data"},
                                        {"Status", "running"},
                                        {"SourcePath", sourcePath},
                                        {"FileSize", filenameInPdt.Length.ToString()},
                                        {"WriterPosition", binaryWriter.BaseStream.Position.ToString()},
                                        {"ReaderPosition", reader.BaseStream.Position.ToString()}
                                    });
                                    if (readBytes.Length > 0)
                                    {
                                        binaryWriter.Write(readBytes);
                                    }
                                } while (readBytes.Length > 0);

                                diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                                {
                                    {"FileType", pdtTemporaryExtension},
                                    {"Action", "writing file data"},
                                    {"Status", "finished"},
                                    {"SourcePath", sourcePath},
                                    {"FileSize", filenameInPdt.Length.ToString()},
                                    {"WriterPosition", binaryWriter.BaseStream.Position.ToString()},
                                    {"ReaderPosition", reader.BaseStream.Position.ToString()}
                                });
                            }

                            // Check the number of bytes read/written
                            if (binaryWriter.BaseStream.Position < expectedPosition)
                            {
                                // Fewer bytes than the file system reported were copied, for
                                // example because the file shrank after its length was taken.
                                throw new IOException(
                                    $"Writing file to pdt stopped before end has reached. File:{sourcePath} CurrentPosition:{binaryWriter.BaseStream.Position} ExpectedPosition:{expectedPosition}");
                            }

                            if (binaryWriter.BaseStream.Position > expectedPosition)
                            {
                                // More bytes than expected were copied, for example because the
                                // file grew after its length was taken.
                                throw new IOException(
                                    $"Writing file to pdt took more bytes then expected. File:{sourcePath} CurrentPosition:{binaryWriter.BaseStream.Position} ExpectedPosition:{expectedPosition}");
                            }

                            diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                            {
                                {"FileType", pdtTemporaryExtension},
                                {"Action", "writing files to pdt"},
                                {"Status", "finished"},
                                {"DestinationPath", temporaryDestinationFilePath},
                                {"DeleteOriginals", deleteOriginals.ToString()}
                            });

                        }
                        catch (Exception exception)
                        {
                            // Any entry failure is logged here and rethrown to the outer catch,
                            // which clears SavedOk. The half-written work file stays on disk and
                            // is deleted by Many2One before its next attempt.
                            diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                            {
                                {"FileType", pdtTemporaryExtension},
                                {"Action", "writing files to pdt"},
                                {"Status", "error"},
                                {"DestinationPath", temporaryDestinationFilePath},
                                {"DeleteOriginals", deleteOriginals.ToString()},
                                {"Exception", JsonConvert.SerializeObject(exception)}
                            });
                            diagnostics.CommonDiagnostics(exception, "Error generating pdt file");
                            throw;
                        }
                    }
                }

                #endregion


                #region Clean up original files

                // Originals are removed only after every entry was written into the work file, but
                // before Many2One swaps that file into place.
                if (deleteOriginals)
                {
                    int i = 0;

                    diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                    {
                        {"FileType", pdtTemporaryExtension},
                        {"Action", "deleting original files"},
                        {"Status", "running"},
                        {"DestinationPath", temporaryDestinationFilePath}
                    });


                    // Don't delete the INFO.xml file

                    while (i < many2OneResult.ToDeleteList.Count)
                    {
                        string tempFile = many2OneResult.ToDeleteList[i];

                        if (File.Exists(tempFile))
                        {
                            try
                            {
                                File.Delete(tempFile);
                            }
                            catch (Exception exception)
                            {
                                diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                                {
                                    {"FileType", pdtTemporaryExtension},
                                    {"Action", "deleting original files"},
                                    {"Status", "error"},
                                    {"DestinationPath", temporaryDestinationFilePath},
                                    {"Exception", JsonConvert.SerializeObject(exception)}
                                });
                                diagnostics.CommonDiagnostics(exception, "");
                            }
                        }

                        // The index moves on only past a file that still exists; removed files are
                        // dropped from the list. Example: with [a, b, c] where only b cannot be
                        // deleted, the list ends as [b], so the caller sees exactly the leftovers.
                        if (File.Exists(tempFile))
                            i++;
                        else
                            many2OneResult.ToDeleteList.RemoveAt(i);
                    }

                    diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                    {
                        {"FileType", pdtTemporaryExtension},
                        {"Action", "deleting original files"},
                        {"Status", "finished"},
                        {"DestinationPath", temporaryDestinationFilePath}
                    });
                }

                diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                {
                    {"FileType", pdtTemporaryExtension},
                    {"Action", "deleting compressed files"},
                    {"Status", "running"},
                    {"DestinationPath", temporaryDestinationFilePath}
                });

                // The gzip copies are needed only while they are being copied into the container,
                // so they are removed here. Paths that were never created are skipped by the
                // existence check.
                foreach (string tempFile in compressedFileNameSourceFilePathList)
                {
                    if (File.Exists(tempFile))
                    {
                        try
                        {
                            File.Delete(tempFile);
                        }
                        catch (Exception exception)
                        {
                            diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                            {
                                {"FileType", pdtTemporaryExtension},
                                {"Action", "deleting compressed files"},
                                {"Status", "error"},
                                {"DestinationPath", temporaryDestinationFilePath},
                                {"Exception", JsonConvert.SerializeObject(exception)}
                            });
                            diagnostics.CommonDiagnostics(exception, "");
                        }
                    }
                }

                diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                {
                    {"FileType", pdtTemporaryExtension},
                    {"Action", "deleting compressed files"},
                    {"Status", "finished"},
                    {"DestinationPath", temporaryDestinationFilePath}
                });

                #endregion

                // Reached only when no exception escaped the writing and cleanup steps above.
                many2OneResult.SavedOk = true;
            }
            catch (Exception e)
            {
                diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                {
                    {"FileType", pdtTemporaryExtension},
                    {"Action", "writing"},
                    {"Status", "error"},
                    {"DestinationPath", temporaryDestinationFilePath},
                    {"DeleteOriginals", deleteOriginals.ToString()},
                    {"Exception", JsonConvert.SerializeObject(e)}
                });

                diagnostics.CommonDiagnostics(e, "Many2One");

                // The result keeps whatever ToDeleteList held when the exception was thrown.
                many2OneResult.SavedOk = false;
            }

            diagnostics.CommonDiagnostics("Many2One finished");

            // This final record is written on success and on failure alike; only SavedOk tells the
            // two apart.
            diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
            {
                {"FileType", pdtTemporaryExtension},
                {"Action", "writing"},
                {"Status", "finished"},
                {"DestinationPath", temporaryDestinationFilePath},
                {"DeleteOriginals", deleteOriginals.ToString()}
            });

            return many2OneResult;
        }

        /// <summary>
        /// Returns true only when a ".gz" copy beside the input exists and is smaller than the
        /// input. Files ending in ".png", "_info.xml" or "_mapconfig.ini" are never compressed and
        /// get no copy. For other files the copy is always written and is left on disk even when
        /// false is returned, so the caller has to remove it.
        /// </summary>
        public bool CompressGz(string inputFileName)
        {
            bool needsCompress;

            if (inputFileName.EndsWith(".png", StringComparison.InvariantCultureIgnoreCase))
                return false;

            if (inputFileName.EndsWith("_info.xml", StringComparison.InvariantCultureIgnoreCase))
                return false;

            if (inputFileName.EndsWith("_mapconfig.ini", StringComparison.InvariantCultureIgnoreCase))
                return false;

            FileInfo filename = new FileInfo(inputFileName);
            FileInfo fileDes = new FileInfo(inputFileName + ".gz");

            diagnostics.CommonDiagnostics("Compressing \"" + filename.Name + "\" => \"" + fileDes.Name + "\"");

            diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
            {
                {"FileType", fileDes.Extension},
                {"Action", "compressing"},
                {"Status", "running"},
                {"SourcePath", filename.FullName},
                {"DestinationPath", fileDes.FullName}
            });

            try
            {
                // The gzip stream is the innermost using, so it is disposed and flushes its last
                // block before the target file is closed. The sizes are then compared on the
                // finished file.
                using (FileStream sourceStream = filename.OpenRead())
                {
                    using (FileStream destinationStream = fileDes.Create())
                    {
                        using (GZipStream compressionStream =
                            new GZipStream(destinationStream, CompressionMode.Compress))
                        {
                            byte[] bytes = new byte[4096];
                            int numRead;
                            while ((numRead = sourceStream.Read(bytes, 0, bytes.Length)) != 0)
                            {
                                compressionStream.Write(bytes, 0, numRead);
                            }
                        }
                    }
                }

                // Compression is kept only if it saves space. Example: a 10000-byte input that
                // compresses to 2000 bytes returns true; if the output is not smaller, the
                // original is packed instead.
                needsCompress = fileDes.Length < filename.Length;

                diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                {
                    {"FileType", fileDes.Extension},
                    {"Action", "compressing"},
                    {"Status", "finished"},
                    {"SourcePath", filename.FullName},
                    {"DestinationPath", fileDes.FullName}
                });
            }
            catch (Exception e)
            {
                diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                {
                    {"FileType", fileDes.Extension},
                    {"Action", "compressing"},
                    {"Status", "error"},
                    {"SourcePath", filename.FullName},
                    {"DestinationPath", fileDes.FullName},
                    {"Exception", JsonConvert.SerializeObject(e)}
                });
                diagnostics.CommonDiagnostics(e, "Compress Error");
                // On error the input is packed as it is. A partly written ".gz" copy may remain on
                // disk.
                needsCompress = false;
            }

            return needsCompress;
        }

        /// <summary>
        /// Extracts the entries of a container and returns the paths of the files produced. ".gz"
        /// entries in a compressed container are reported under their inflated names. A missing
        /// source, a bad header, an empty count or a cancellation gives an empty list, while a
        /// failed inflation gives null. When requiredExtensions is given, it is used as a checklist
        /// that is shrunk as entries match, so the caller's list is modified.
        /// </summary>
        public List<string> One2Many(string sourceFilePath,
        List<string> extensions,
        string destinationPath = null,
        List<string> requiredExtensions = null,
        CancellationToken token = default(CancellationToken) )
        {
            string processDescription = "One2Many start with Parameter: SourcePath=" + sourceFilePath;

            // Checked before any other argument handling, so even the start-of-process record is
            // skipped for a missing file.
            if (File.Exists(sourceFilePath) == false)
            {
                diagnostics.CommonDiagnostics("File \"" + sourceFilePath + "\" does not exist!");
                return new List<string>();
            }

            if (extensions != null && extensions.Any())
            {
                processDescription += "; Extensions: " + string.Join(" | ", extensions);
            }

            if (requiredExtensions != null && requiredExtensions.Any())
            {
                processDescription += "; RequiredExtensions: " + string.Join(" | ", requiredExtensions);
            }

            diagnostics.CommonDiagnostics(processDescription);


            if (extensions == null)
            {
                extensions = new List<string>();
            }

            if (string.IsNullOrEmpty(destinationPath))
            {
                destinationPath = string.Empty;
            }

            // With no destination given, entries are written next to the container itself.
            if (string.IsNullOrEmpty(sourceFilePath) == false && string.IsNullOrEmpty(destinationPath))
            {
                destinationPath = Path.GetDirectoryName(sourceFilePath);
            }

            // Set once an inflated entry whose path contains ".pdn" has had its ".gz" deleted. A
            // later exception then empties the returned list instead of returning it partly
            // filled.
            bool dataDeleted = false;

            List<string> uncompressedFileList = new List<string>();

            try
            {
                using (BinaryReader reader = new BinaryReader(File.Open(sourceFilePath, FileMode.Open, FileAccess.Read, FileShare.Read)))
                {
                    // Defaults used when the header is not read in full. They already pass the
                    // guard check and leave the count at zero.
                    ushort version = 1000;
                    ushort guard1 = 0x7FFF;
                    ushort guard2 = 0x4D50;
                    ushort fileCount = 0;
                    ushort firstWord = reader.ReadUInt16();

                    // The value is unsigned, so "<= 0" only matches 0. For first words from 1 to 6
                    // nothing more is read: the defaults pass the guard, the count stays 0 and an
                    // empty list is returned. Any other value must match the guard word exactly,
                    // or the header is rejected.
                    if (firstWord == 0x7FFF || firstWord >= 7 || firstWord <= 0)
                    {
                        guard1 = firstWord;
                        guard2 = reader.ReadUInt16();
                        version = reader.ReadUInt16();
                        fileCount = reader.ReadUInt16();
                    }

                    if (guard1 != 0x7FFF || guard2 != 0x4D50)
                    {
                        diagnostics.CommonDiagnostics("Incorrect header => not a valid PDT file");
                        return uncompressedFileList;
                    }

                    // Only version 1001 means nothing is gzipped; any other version makes ".gz"
                    // entries get inflated.
                    bool isCompressed = version != 1001;
                    // Used below to rename entries so they take the container's own base name.
                    string sourceFileName = Path.GetFileNameWithoutExtension(sourceFilePath);

                    for (int i = 0; i < fileCount; i++)
                    {
                        // Checked before each entry. Files already extracted in this call are
                        // deleted and an empty list is returned, so a cancelled call leaves
                        // nothing behind in the list.
                        if(token.IsCancellationRequested == true)
                        {
                            foreach(var extractedFile in uncompressedFileList)
                            {
                                if (File.Exists(extractedFile))
                                    File.Delete(extractedFile);
                            }

                            uncompressedFileList.Clear();
                            return uncompressedFileList;
                        }

                        // Once every required suffix has been matched, the remaining entries are
                        // not read. A required list that is empty from the start stops at the
                        // first entry, so nothing is extracted.
                        if(requiredExtensions != null && requiredExtensions.Any() == false)
                        {
                            break;
                        }

                        ushort nameLength = reader.ReadUInt16();
                        string sourceFileFullName = "";

                        for (int j = 0; j < nameLength; j++)
                        {
                            // Each name character is read as one 16-bit unit, the reverse of how
                            // Many2One writes it.
                            sourceFileFullName += (char)reader.ReadUInt16();
                        }

                        long fileLength = reader.ReadInt64();

                        if (requiredExtensions != null)
                        {
                            // Suffixes are compared in lower case. The first match is removed from
                            // the caller's list, so a second entry with the same suffix is only
                            // taken if the list names that suffix twice.
                            string matchingRequirement = requiredExtensions.FirstOrDefault(requirement => sourceFileFullName.ToLower().EndsWith(requirement.ToLower()));

                            if (string.IsNullOrEmpty(matchingRequirement) == false)
                                requiredExtensions.Remove(matchingRequirement);
                            else
                            {
                                diagnostics.CommonDiagnostics("Dropping file, not required.");
                                // The data of a skipped entry is stepped over using the length
                                // just read, so the reader stays aligned on the next entry header.
                                reader.BaseStream.Seek(fileLength, SeekOrigin.Current);
                                continue;
                            }
                        }

                        int lastReplacePos;

                        // Example: for a container "proj.pdt", the extensions [".pdn"] and an
                        // entry "old.pdn.gz", the last ".pdn" is found at index 3. The entry does
                        // not start with "proj", so it becomes "proj.pdn.gz". Only the first
                        // matching extension renames an entry.
                        foreach (string targetFileName in extensions)
                        {
                            lastReplacePos = sourceFileFullName.LastIndexOf(targetFileName, StringComparison.InvariantCulture);

                            // A match at index 0 is ignored, because there would be no base name
                            // in front of it to replace.
                            if (lastReplacePos <= 0)
                                continue;

                            if (sourceFileFullName.IndexOf(sourceFileName, StringComparison.InvariantCulture) != 0)
                            {
                                sourceFileFullName = sourceFileName + sourceFileFullName.Substring(lastReplacePos);
                                break;
                            }
                        }

                        string destinationFilePath = Path.Combine(destinationPath, sourceFileFullName);

                        // Rejects names that resolve outside the destination, such as "..\x" or a
                        // rooted path, which Path.Combine would otherwise follow.
                        if (IsInsideFolder(destinationPath, destinationFilePath) == false)
                        {
                            diagnostics.CommonDiagnostics("Dropping file, name points outside the destination folder: " + sourceFileFullName);
                            reader.BaseStream.Seek(fileLength, SeekOrigin.Current);
                            continue;
                        }

                        // FileMode.Create overwrites an existing file of the same name without any
                        // check.
                        using (BinaryWriter writer = new BinaryWriter(File.Open(destinationFilePath, FileMode.Create)))
                        {
                            try
                            {
                                int bufferSize = 1024 * 1024;

                                do
                                {
                                    // Only the last chunk is shortened, so the reader never reads
                                    // past this entry into the next header. A zero length reads
                                    // nothing and stops at once.
                                    if (fileLength < bufferSize)
                                        bufferSize = (int)fileLength;

                                    byte[] buffer = reader.ReadBytes(bufferSize);

                                    fileLength -= buffer.Length;

                                    if (buffer != null && buffer.Length > 0)
                                        writer.Write(buffer);

                                    // An empty read means the container ended early. The file is
                                    // left short, and the next header read at end of stream throws
                                    // into the outer catch.
                                    if (buffer == null || buffer.Length == 0)
                                        break;
                                }
                                while (fileLength > 0);
                            }
                            catch (Exception e)
                            {
                                diagnostics.CommonDiagnostics(e, "Error writing from pdt to file: "+ sourceFileFullName);
                                // This break leaves the entry loop, not just the copy loop.
                                // Extraction stops, and the partly written file is not added to
                                // the list.
                                break;
                            }
                        }

                        if (isCompressed == false)
                        {
                            uncompressedFileList.Add(destinationFilePath);
                        }
                        else if (destinationFilePath.ToLower().EndsWith(".gz") == false)
                        {
                            uncompressedFileList.Add(destinationFilePath);
                        }
                        else
                        {
                            // This little sleep might avoid IOExceptions
                            Thread.Sleep(200);

                            if (Decompress(destinationFilePath) == false)
                            {
                                diagnostics.CommonDiagnostics("FAILED => can not decompress file: " + sourceFileFullName);
                                // Returns null, not an empty list, so callers must handle both.
                                // Files extracted earlier stay on disk and are not reported.
                                return null;
                            }

                            if (destinationFilePath.ToLower().Contains(".pdn"))
                                dataDeleted = true;

                            File.Delete(destinationFilePath);
                            // The reported path drops the last three characters, ".gz", matching
                            // the name Decompress writes to.
                            uncompressedFileList.Add(destinationFilePath.Substring(0, destinationFilePath.Length - 3));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any read or file error ends extraction. The files gathered so far are returned
                // unless dataDeleted is set.
                diagnostics.CommonDiagnostics(e, "Error reading from pdt");

                if(dataDeleted)
                {
                    diagnostics.CommonDiagnostics("No pdn file available -> clearing output list");
                    uncompressedFileList.Clear();
                }
            }

            return uncompressedFileList;
        }

        /// <summary>
        /// Returns true only when filePath resolves under folder. The folder path gets a trailing
        /// separator, so "C:\out" does not also accept "C:\output\a". The comparison ignores case.
        /// An empty folder stands for the current directory.
        /// </summary>
        private static bool IsInsideFolder(string folder, string filePath)
        {
            string folderFullPath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!folderFullPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                folderFullPath += Path.DirectorySeparatorChar;

            string fileFullPath = Path.GetFullPath(filePath);
            return fileFullPath.StartsWith(folderFullPath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Inflates a gzip file into the same path without its last three characters, for example
        /// "a.pdn.gz" to "a.pdn". The input is expected to end in ".gz", because the cut is done by
        /// length. Returns true after the whole stream has been copied and false on any exception,
        /// after logging it.
        /// </summary>
        public bool Decompress(string filename)
        {
            FileInfo fileCompress = new FileInfo(filename);

            string destFileName = fileCompress.FullName;
            string compressFileName = destFileName.Substring(0, destFileName.Length - 3);

            diagnostics.CommonDiagnostics("Decompressing \"" + destFileName + "\" => \"" + compressFileName + "\"");

            try
            {
                using (var originalFileStream = fileCompress.OpenRead())
                {
                    // File.Create overwrites an existing output file of the same name.
                    using (var decompressedFileStream =  File.Create(compressFileName))
                    {
                        using (var decompressionStream = new GZipStream(originalFileStream, CompressionMode.Decompress))
                        {
                            byte[] buffer = new byte[4096];
                            int length;
                            while ((length = decompressionStream.Read(buffer, 0, buffer.Length)) != 0)
                            {
                                decompressedFileStream.Write(buffer, 0, length);
                            }

                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The output file may be left partly written when inflation fails partway.
                diagnostics.CommonDiagnostics(e, "Decompress Error");
            }

            return false;
        }
    }
}
