/*
 * Part of the store class that handles editing of the observation extra-property list, the focus
 * set of coordinates, the survey bounding box, and saving a project to disk. Saving runs
 * SaveAndCombine → getsurveyasgisresult → SerializeData, which fills a SerializeDataResult through
 * a surveywriter for the .pdn file, a PdtFileWorker and the project info writer. The result is
 * then combined into a .pdt file in MySolvarixDir. When a step reports failure, getbackuppath
 * copies the project, media and log files into a timestamped zip in the backup folder. Exceptions
 * in these steps are logged through diagnostics and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Pdt11;
using Kolor = System.Drawing.Color;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public partial class store : IStore
    {
        /// <summary>
        /// Despite its name, this replaces the item at index after. Returns -1 for a null item or
        /// an index outside 0..Count. For example, with three items and after = 1, the new item
        /// goes in at 1 and the old item, now shifted to 2, is removed. With after = 3 (equal to
        /// Count), the item is appended, and the method returns without removing anything or
        /// recording.
        /// </summary>
        private int add_observation_extra(ObservationExtraPropertyModel newitem,
            int after)
        {
            if (newitem == null)
            {
                return -1;
            }

            var Locfrom = after;

            if (Locfrom < 0)
            {
                return -1;
            }

            if (Locfrom > ObservationExtraPropertyModelList.Count)
            {
                return -1;
            }

            // Parsed before the list changes, so the recorder entry is built from the new item
            // itself.
            var myTypedObj = Parser.Parse(newitem);

            ObservationExtraPropertyModelList.Insert(Locfrom, newitem);

            // True only when Locfrom equaled the old Count, meaning there was no existing item to
            // replace.
            if (Locfrom + 1 >= ObservationExtraPropertyModelList.Count)
            {
                return after;
            }

            ObservationExtraPropertyModelList.RemoveAt(Locfrom + 1);

            // The undo recorder gets an extra_replace entry only when WRAP allows it; the list
            // change happens either way.
            if (WRAP.AllowThisAdd)
            {
                WRAP.Recorder.Add(recorderitemtype.extra_replace, myTypedObj,
                    Locfrom);
            }

            return after;
        }

        private void setobsextra(ObservationExtraPropertyModel obsextra) =>
            ObservationExtraPropertyModel = obsextra;

        /// <summary>
        /// Starts a fresh focus of the given type. The coordinate list is cleared and flushed, and
        /// highlight mode is switched off, so following addtofocus calls start from an empty set.
        /// </summary>
        public void newfocus(int ftype)
        {
            fokus.ClearList();
            fokus.flush();
            fokus.ftype = ftype;
            fokus.highlightmode = false;
        }

        public void addtofocus(coord c)
        {
            fokus.AddCoordinate(c);
        }

        public void addtofocus(coord c, Kolor color)
        {
            fokus.AddWithColor(c, color);
        }

        public void addtofocus(coord c, Kolor col, string lbl)
        {
            fokus.AddWithColorAndLabel(c, col, lbl);
        }

        public void addtofocus(coord c, bool hilit, string lbl)
        {
            fokus.AddinHightLightMode(c, hilit, lbl);
        }

        public void addtofocus(List<coord> coords, Kolor color, bool bold = false)
        {
            fokus.AddRangeWithColor(coords, color, bold);
        }

        public void addCircRadtofocus(double radvalue)
        {
            fokus.circrad = radvalue;
        }

        /// <summary>
        /// Unlike newfocus, this also resets branchpoint to -1 and clears the graphic and
        /// construction focus layers.
        /// </summary>
        public void killfocus()
        {
            fokus.Clear();
            fokus.flush();
            fokus.branchpoint = -1;
            graphicfokus.ClearGraphic();
            constructfokus.ClearGraphic();
        }

        /// <summary>
        /// Computes the min/max x and y over free nodes whose status is zero or more. Returns true
        /// only if at least one such node was found.
        /// </summary>
        public bool getsurveylimits(ref rboxrec r)
        {
            // r is reset before any check, so even a false return leaves it as the invalidhuge box
            // rather than the caller's old value.
            r = new rboxrec(rboxrecstart.invalidhuge);

            if (WRAP.NODE_FreenodeCount == 0)
            {
                return false;
            }

            var retval = false;

            foreach (freenode current in WRAP.NODE_GetList(PointType.FreeNode))
            {
                // Nodes with a negative status are left out of the bounds.
                if (current.status < 0)
                {
                    continue;
                }

                retval = true;
                if (current.c.x < r.mincoord.x)
                {
                    r.mincoord.x = current.c.x;
                }

                if (current.c.y < r.mincoord.y)
                {
                    r.mincoord.y = current.c.y;
                }

                if (current.c.x > r.maxcoord.x)
                {
                    r.maxcoord.x = current.c.x;
                }

                if (current.c.y > r.maxcoord.y)
                {
                    r.maxcoord.y = current.c.y;
                }
            }

            return retval;
        }

        /// <summary>
        /// Only registers named files with the writer, one per GIS capsule whose type value is
        /// between 1 and 8; other capsule types are skipped. Does nothing when GisMain is null.
        /// </summary>
        private void SaveAllNodesToWriter(ref surveywriter wri)
        {
            CapsuleType capsuleType = default;

            if (iface.GisMain == null)
            {
                return;
            }

            foreach (GIScapsuleInfo current in iface.GisMain.GIS_GetGIScapsules())
            {
                capsuleType = current.ctype;
                var capsuleIndex = (int)capsuleType;
                if (capsuleIndex < 1 || capsuleIndex > 8)
                {
                    continue;
                }

                wri.AddNamedFile(current.filename, current.ctype);
            }
        }

        /// <summary>
        /// A backup zip is made when serialization fails outright, when FilesSaveResult is false,
        /// or, for callers other than project exchange and background, when SaveResult is false.
        /// Old files are cleaned up only after a full success on those other callers.
        /// </summary>
        public SerializeDataResult SaveAndCombine(string projectName,
            SaveSurveyCaller caller, bool deleteOriginals,
            bool resetRecording)
        {
            var serializeDataResult = this.getsurveyasgisresult(projectName, caller);

            // Serialization threw, so there is no result to combine; a backup is made instead.
            if (serializeDataResult == null)
            {
                return new SerializeDataResult { BackupPath = this.getbackuppath() };
            }

            if (!serializeDataResult.FilesSaveResult)
            {
                serializeDataResult.BackupPath = this.getbackuppath();
                return serializeDataResult;
            }

            var pdtPath = Path.Combine(folderProvider.MySolvarixDir, projectName + ".pdt");

            // Combine runs whenever the files were written, before SaveResult is checked.
            serializeDataResult.Pack = this.Combine(pdtPath, false, true, caller);

            // Project exchange and background saves return here, so they never make a backup for a
            // false SaveResult and never clean up old files.
            if (caller == SaveSurveyCaller.projectexchange || caller == SaveSurveyCaller.background)
            {
                return serializeDataResult;
            }

            if (!serializeDataResult.SaveResult)
            {
                serializeDataResult.BackupPath = this.getbackuppath();
                return serializeDataResult;
            }

            this.CleanupOldFiles();
            return serializeDataResult;
        }

        /// <summary>
        /// Builds a folder named after the project plus a UTC timestamp (yyyyMMdd-HHmmss) and fills
        /// it. The root gets files in MySolvarixDir whose names contain the project name, Media
        /// gets the project media folder, and Log gets the log directory. It then zips the folder.
        /// Each failed copy is logged and skipped, so the backup may be partial.
        /// </summary>
        private string getbackuppath()
        {
            var projectName = this.iface.ProjectName;
            var str = $"{projectName}_{DateTime.UtcNow:yyyyMMdd-HHmmss}";
            var backupDir = Path.Combine(this.folderProvider.Backup, str);
            var zipPath = Path.Combine(this.folderProvider.Backup, str + ".zip");
            try
            {
                Directory.CreateDirectory(backupDir);
                var directoryInfo = new DirectoryInfo(this.folderProvider.MySolvarixDir);
                foreach (var fileInfo in directoryInfo.GetFiles().Where(info => info.Name.Contains(projectName)))
                {
                    try
                    {
                        fileInfo.CopyTo(Path.Combine(backupDir, fileInfo.Name));
                    }
                    catch (Exception ex)
                    {
                        this.diagnostics.CommonDiagnostics(ex,
                            "error fetching project file " + fileInfo.Name,
                            DiagnosticsLevel.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                this.diagnostics.CommonDiagnostics(ex, "error fetching project files",
                    DiagnosticsLevel.Information);
            }

            // If backupDir could not be created above, Directory.CreateDirectory here creates it
            // along with Media.
            var mediaBackupDir = Path.Combine(backupDir, "Media");
            try
            {
                Directory.CreateDirectory(mediaBackupDir);
                var directoryInfo2 = new DirectoryInfo(this.folderProvider.GetProjectMediaFolder(projectName));
                var mediaFiles = directoryInfo2.GetFiles();
                var mediaIndex = 0;
                // The pattern check also guards against a null array before indexing.
                while (mediaFiles is { Length: > 0 } && mediaIndex < mediaFiles.Length)
                {
                    var mediaFile = mediaFiles[mediaIndex];
                    try
                    {
                        mediaFile.CopyTo(Path.Combine(mediaBackupDir, mediaFile.Name));
                    }
                    catch (Exception ex)
                    {
                        this.diagnostics.CommonDiagnostics(ex,
                            "error fetching media file " + mediaFile.Name,
                            DiagnosticsLevel.Information);
                    }

                    mediaIndex++;
                }
            }
            catch (Exception ex)
            {
                this.diagnostics.CommonDiagnostics(ex, "error fetching media files",
                    DiagnosticsLevel.Information);
            }

            var logBackupDir = Path.Combine(backupDir, "Log");
            try
            {
                Directory.CreateDirectory(logBackupDir);
                var logFileDir = this.folderProvider.LogFileDir;
                var directoryInfo3 = new DirectoryInfo(logFileDir);
                var logFiles = directoryInfo3.GetFiles();
                var logIndex = 0;
                while (logFiles is { Length: > 0 } && logIndex < logFiles.Length)
                {
                    var logFile = logFiles[logIndex];
                    try
                    {
                        logFile.CopyTo(Path.Combine(logBackupDir, logFile.Name));
                    }
                    catch (Exception ex)
                    {
                        this.diagnostics.CommonDiagnostics(ex,
                            "error fetching log file " + logFile.Name,
                            DiagnosticsLevel.Information);
                    }

                    logIndex++;
                }
            }
            catch (Exception ex)
            {
                this.diagnostics.CommonDiagnostics(ex, "error fetching log files",
                    DiagnosticsLevel.Information);
            }

            try
            {
                System.IO.Compression.ZipFile.CreateFromDirectory(backupDir, zipPath);
            }
            catch (Exception ex)
            {
                this.diagnostics.CommonDiagnostics(ex, "error zipping files",
                    DiagnosticsLevel.Information);
                // The zip path is returned even though zipping failed, so callers may get a path
                // to a file that does not exist.
                return zipPath;
            }

            // The unzipped folder is deleted only once the zip file is confirmed to exist;
            // otherwise it is left as the backup.
            if (!File.Exists(zipPath))
            {
                return zipPath;
            }

            try
            {
                Directory.Delete(backupDir, true);
            }
            catch (Exception ex)
            {
                this.diagnostics.CommonDiagnostics(ex, "error deleting backup folder",
                    DiagnosticsLevel.Information);
            }

            return zipPath;
        }

        /// <summary>
        /// Returns null only when SerializeData throws. EnsureDataIntegrity sits outside the try,
        /// so its exceptions reach the caller.
        /// </summary>
        private SerializeDataResult getsurveyasgisresult(string fileNameBase,
            SaveSurveyCaller callee)
        {
            this.diagnostics.CommonDiagnostics($"SaveSurvey Start [{callee}]",
                DiagnosticsLevel.Information);
            SerializeDataResult serializeDataResult = null;
            this.EnsureDataIntegrity();
            try
            {
                serializeDataResult = this.SerializeData(fileNameBase);
            }
            catch (Exception arg)
            {
                this.diagnostics.CommonDiagnostics(arg, "error serializing project files",
                    DiagnosticsLevel.Information);
            }

            try
            {
                // The modified flag is cleared only after a successful save, so a failed save
                // keeps the project marked as changed.
                if (serializeDataResult != null && serializeDataResult.SaveResult)
                {
                    Model.Model.Instance.ApplicationManager.modified = false;
                }

                // Only closing a project stores the last used coordinate reference system for the
                // map.
                if (callee == SaveSurveyCaller.closeproject)
                {
                    gnssSettingManager.saveLastUsedCRSSystem = true;
                    csMgr.coordinateSystem.SaveLastUsedCrsSystemForMap();
                }

                // The model and config file are saved even when serialization failed or returned
                // null.
                ModelSerialiser.Save(this.iface);
                ModelSerialiser.ForceSaveConfigFile();
            }
            catch (Exception arg2)
            {
                this.diagnostics.CommonDiagnostics(arg2, "SaveSurvey",
                    DiagnosticsLevel.Information);
                // A failure in the steps after serialization does not change the returned result.
                return serializeDataResult;
            }

            return serializeDataResult;
        }

        /// <summary>
        /// Exceptions are not caught here; getsurveyasgisresult handles them.
        /// </summary>
        private SerializeDataResult SerializeData(string filenamebase)
        {
            if (Constants.REAdiag2)
            {
                this.diagnostics.tpdiagwriteClocked("Serialize Start " + filenamebase);
            }

            var pdnPath = Path.Combine(this.folderProvider.MySolvarixDir, filenamebase + ".pdn");
            var wri = new surveywriter(pdnPath);
            // Named GIS files must be registered with the writer before WriteSurvey runs below.
            this.SaveAllNodesToWriter(ref wri);
            var serializeDataResult = new SerializeDataResult
            {
                GisDefinition = WriteGisSchema(filenamebase)
            };
            var pdtFileWorker =
                new PdtFileWorker(this.diagnostics, this.folderProvider, filenamebase, this.folderProvider.MySolvarixDir);
            serializeDataResult.GisRecord =
                pdtFileWorker.WriteGisRecordModelList(GisDataModelList);
            // The false argument is passed through to WriteSurvey as is.
            serializeDataResult.ProjectData = wri.WriteSurvey(this, false);
            serializeDataResult.ProjectInfo =
                this.SaveProjectInfo(filenamebase, ProjectInfoModel);
            if (Constants.REAdiag2)
            {
                this.diagnostics.tpdiagwriteClocked("Serialize End " + filenamebase);
            }

            return serializeDataResult;
        }
    }
}
