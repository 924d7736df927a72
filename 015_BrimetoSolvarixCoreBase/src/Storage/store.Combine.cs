/*
 * Packs a saved survey's files into one archive and later deletes the originals. It also holds
 * helpers for project info, calibration files and node searches. Combine gathers the files that
 * share a base name, hands them to OneFile.Many2One and records each result in M21Result.
 * CleanupOldFiles later walks M21Result, deletes the listed originals only when none is newer than
 * the archive, and then clears the list, so Combine must run first for anything to be removed. The
 * node searches read freenodes from WRAP by index and skip any with a negative status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Vce.Geometry;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Storage.Pdt11;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Storage.Pdt11.PdnWorker;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Core.Model.Info;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Storage.Pdt11.InfoXmlWorker;
using Newtonsoft.Json;
using static Brimeto.Solvarix.Core.Model.Constants;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public partial class store : IStore
    {        
        public bool Combine(string fullfilename, bool deleteoriginals, bool ResetRecording, SaveSurveyCaller caller)
        {
            if (REAdiag2) diagnostics.tpdiagwriteClocked("Combine Start [" + caller.ToString() + "]");
            if (REAdiag2) diagnostics.tpdiagwriteClocked("   " + fullfilename);
            if (REAdiag2) diagnostics.tpdiagwriteClocked("   deleteoriginals:" + deleteoriginals.ToString());
            if (REAdiag2) diagnostics.tpdiagwriteClocked("   ResetRecording:" + ResetRecording.ToString());
            
            // When the path yields an empty name, the project name becomes the base for both the
            // archive and the source lookup.
            var savefilename = SafePath.GetFileNameWithoutExtension(fullfilename);
            if (savefilename == string.Empty)
                savefilename = iface.ProjectName;

            // The archive name is built under MySolvarixDir, while the source files are looked up
            // beside fullfilename.
            string tempfilename = SolvarixConversion.PDTfilename(this.folderProvider.MySolvarixDir, savefilename);

            string tempFileName_basename = System.IO.Path.Combine(SafePath.GetDirectoryName(fullfilename), savefilename);
            if (REAdiag2) diagnostics.tpdiagwriteClocked("   basename" + tempFileName_basename);
            // As a side effect this deletes any _MapConfig.ini with the same base name before the
            // list is built.
            List<string> subfiles = this.getfilenamesmatchingspecificcase(tempFileName_basename, false);
          

            // The png goes in at index 0, and the INFO xml is later inserted ahead of it. The
            // final order is INFO xml, png, survey files, RTCM file, then template copies.
            if (System.IO.File.Exists(tempFileName_basename + ".png"))
                subfiles.Insert(0, tempFileName_basename + ".png"); // --- first the png

            // This check runs after the png is added but before the INFO xml, so a png alone is
            // enough to continue, while an INFO xml alone returns false without touching
            // M21Result.
            if (subfiles.Count < 1)
                return false;

            if (System.IO.File.Exists(tempFileName_basename + "_INFO.xml"))
                subfiles.Insert(0, tempFileName_basename + "_INFO.xml");

            // The project's copy of its template is packed as creation packed it; it stays beside
            // the project unless the originals are deleted.
            var templateCopies = Brimeto.Solvarix.Storage.Pdt11.Types.TemplateDataExtension.LocalTemplateFileExtension
                .Select(ext => tempFileName_basename + ext).Where(System.IO.File.Exists).Except(subfiles).ToList();
            // Except keeps a template copy from being listed twice. The list is kept so the same
            // files can be taken off ToDeleteList after a good save.
            subfiles.AddRange(templateCopies);

            var m2o = new OneFile(diagnostics).Many2One(tempfilename, subfiles, deleteoriginals);

            this.folderProvider.RemoveFileFromMediaGallery(System.IO.Path.Combine(this.folderProvider.MySolvarixDir, tempfilename + ".pdt"));

            // The result is stored even when saving failed; CleanupOldFiles skips results whose
            // SavedOk is false.
            M21Result.Add(m2o);

            if (!m2o.SavedOk)
            {
                if (REAdiag2) diagnostics.tpdiagwriteClocked("Combine End BAD");
                return false;
            }
            // Taking the template copies off ToDeleteList means CleanupOldFiles never deletes
            // them.
            m2o.ToDeleteList.RemoveAll(templateCopies.Contains);

            string recname = null;
            if (ResetRecording)
            {
                // Recording restarts under the archive name. When the caller is LoadSurvey,
                // recording is also switched off and any .rec file under that name is removed.
                WRAP.RestartRecording(tempfilename, iface);

                if (caller == SaveSurveyCaller.LoadSurvey)
                {
                    WRAP.RecordingEnabled = false;

                    recname = System.IO.Path.ChangeExtension(tempfilename, ".rec");
                    if (System.IO.File.Exists(recname))
                        System.IO.File.Delete(recname);
                }
            }

            if (REAdiag2) diagnostics.tpdiagwriteClocked("Combine End GOOD");
            return true;
        }

        /// <summary>
        /// Only results of earlier Combine calls are handled. For each good result whose archive
        /// exists, its originals are deleted as a whole set, or none are.
        /// </summary>
        public void CleanupOldFiles()
        {
            foreach (var m2o in M21Result)
            {
                if (!m2o.SavedOk)
                    continue;

                // If the archive is missing, no originals are deleted, but the media folder below
                // is still removed.
                if (System.IO.File.Exists(m2o.PdtName))
                {
                    var wtime_pdt = System.IO.File.GetLastWriteTime(m2o.PdtName);

                    bool comp = false;

                    foreach (var oldfilename in m2o.ToDeleteList)
                    {
                        // Once any original is newer than the archive, the rest are skipped and
                        // none are deleted. For example, with the archive written at 10:00 and one
                        // original at 10:05, comp becomes true and every original is kept.
                        if (comp) continue;
                        if (!System.IO.File.Exists(oldfilename))
                            continue;

                        var wtime_old = System.IO.File.GetLastWriteTime(oldfilename);

                        if (wtime_old.CompareTo(wtime_pdt) > 0)
                            comp = true;
                    }

                    if (!comp)
                    {
                        foreach (var oldfilename in m2o.ToDeleteList)
                        {
                            // Each delete has its own try, so one failure is logged and the
                            // remaining files are still attempted.
                            try
                            {
                                System.IO.File.Delete(oldfilename);
                            }
                            catch (Exception excp)
                            {
                                diagnostics.CommonDiagnostics(excp);
                            }
                        }
                    }
                }

                // This runs for every result with SavedOk, whether or not originals were deleted,
                // using the project name current at cleanup time.
                folderProvider.DeleteProjectMediaFolder(System.IO.Path.GetFileNameWithoutExtension(iface.ProjectName));
            }
            // Clearing the list stops a later call from acting on the same results again.
            M21Result.Clear();
        }

        private List<string> getfilenamesmatchingspecificcase(string indexfilename, bool ssix)
        {
            if (System.IO.File.Exists(indexfilename + "_MapConfig.ini"))
                System.IO.File.Delete(indexfilename + "_MapConfig.ini");

            List<string> retval = new List<string>();


            {
                // ssix selects which survey extension list is probed. A file is added only if it
                // exists, in the list's own order.
                foreach (var ext in SolvarixConversion.SurveyFileExtensionList(ssix))
                {
                    if (System.IO.File.Exists(indexfilename + ext))
                        retval.Add(indexfilename + ext);
                }
            }
            if (FileNameRTCMOnlineTransformation != string.Empty)
            {
                // Here indexfilename is used as a folder and the RTCM file name is looked up
                // inside it, not as a suffix.
                var fileNameRTCMTransformationPath = System.IO.Path.Combine(indexfilename, FileNameRTCMOnlineTransformation);
                if (System.IO.File.Exists(fileNameRTCMTransformationPath))
                    retval.Add(fileNameRTCMTransformationPath);
            }

            return retval;
        }

        /// <summary>
        /// Progress is reported through SaveProjectDiagnostics as preparing, running, finished, or
        /// as no data or failed. An exception is logged, not thrown, and false is returned.
        /// </summary>
        private bool SaveProjectInfo(string pName, ProjectInfoModel projectInfoModel)
        {
            diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
            {
                { "FileType", "_INFO.xml" },
                { "Action", "writing data" },
                { "Status", "preparing" }
            });
            if (projectInfoModel == null)
            {
                diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                {
                    { "FileType", "_INFO.xml" },
                    { "Action", "writing data" },
                    { "Status", "no data" }
                });
                return false;
            }

            try
            {
                // LastModified is stamped in UTC on the caller's model before writing, so it
                // changes even if the write then fails.
                projectInfoModel.LastModified = DateTimeOffset.UtcNow;
                string fileNameProjectInfo = System.IO.Path.Combine(this.folderProvider.MySolvarixDir, pName + "_INFO.xml");

                InfoXmlFileWorker infoXmlWorker = new InfoXmlFileWorker(this.diagnostics, fileNameProjectInfo);

                diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                {
                    { "FileType", "_INFO.xml" },
                    { "Action", "writing data" },
                    { "Status", "running" }
                });

                infoXmlWorker.WriteProjectInfoModel(projectInfoModel);
                
                diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                {
                    { "FileType", "_INFO.xml" },
                    { "Action", "writing data" },
                    { "Status", "finished" }
                });

              
                return true;
            }
            catch (Exception excp)
            {
                diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                {
                    { "FileType", "_INFO.xml" },
                    { "Action", "writing data" },
                    { "Status", "failed" },
                    { "Exception", excp.ToString() }
                });
            }

            return false;
        }

        public bool SerializeCalibration(string name, int calibIndex)
        {
            var w = new surveywriter(name);

            return w.WriteCalibration(this, calibIndex);
        }

        /// <summary>
        /// Returns 4002 when the calibration reads under that version and 0 otherwise, so callers
        /// can test for zero.
        /// </summary>
        public int DeserializeCalibration(string name)
        {
            var r = new surveyreader(name);

            if (!r.ReadCalibration(this, (PdnVersion)4002))
                return 0;
            else
                return 4002;
        }

        /// <summary>
        /// Linear scan for the first freenode whose x and y both equal the search values exactly,
        /// with no tolerance, and whose status is not negative. Returns null when none match.
        /// </summary>
        public freenode GetExactCoordThatsValid(coord c)
        {
            int i = 0;

            for (; i < this.WRAP.NODE_FreenodeCount; i++)
            {
                freenode node = (freenode)WRAP.NODE_GetData(i, PointType.FreeNode);

                var c2 = node.c;

                if (!c2.x.Equals(c.x))
                    continue;


                if (node.status < 0)
                    continue;

                c2 = node.c;
                if (c2.y.Equals(c.y))
                    return node; // exact match
            }

            return null;
        }

        /// <summary>
        /// Appends to the caller's lists without clearing them and returns how many nodes fell
        /// within searchdis.
        /// </summary>
        int GetNodesAroundCoordSortedByDistance(coord search, ref List<coord> Resuktlistcoords, ref List<int> Resultlistindex, double searchdis)
        {
            int cnt = 0;

            // Squared distances are compared so no square root is needed. With searchdis 2, sdis
            // is 4, so a node offset by (1, 1) has df 2 and is kept.
            double sdis = searchdis * searchdis;

            List<DistanceCoordClass> nearby = new List<DistanceCoordClass>();

            int j = 0;

            for (; j < this.NodeCount; j++)
            {
                freenode node =(freenode) this.WRAP.NODE_GetData(j, PointType.FreeNode);
                    

                if (node.status < 0)
                    continue;

                var df = Brimeto.Solvarix.Mathematics.SolvarixMath.sqr(node.c.x - search.x) + Brimeto.Solvarix.Mathematics.SolvarixMath.sqr(node.c.y - search.y);

                if (df > sdis)
                    continue;

                DistanceCoordClass dcc = new DistanceCoordClass(df, node.c, j);
                nearby.Add(dcc);
                cnt++;
            }

            var icdc = new IncreasingDistanceCoordClass();


            // The list is ordered by the IncreasingDistanceCoordClass comparer before it is copied
            // out, so the output lists stay aligned by position.
            nearby.Sort(icdc);

            foreach (var lidx in nearby)
            {
                if (lidx.index < 0)
                    continue;

                Resuktlistcoords.Add(lidx.c);
                Resultlistindex.Add(lidx.index);
            }


            return cnt;
        }

        /// <summary>
        /// Unlike the node search, both output lists are cleared first. The return value is the
        /// number of resection points kept.
        /// </summary>
        int GetResolutionsAroundCoordSortedByDistance(coord search, bool ssix, ref List<coord> resultCoords, ref List<int> resultIndexes, double searchDist)
        {
            List<coord> coordList = new List<coord>();

            resultIndexes.Clear();

            resultCoords.Clear();

            List<int> idList = new List<int>();       

            // coordList and idList are filled in parallel, so the same position in each refers to
            // the same point.
            if (InternalGetNearestCoordsWithIndices(search, PointType.Resection, ref coordList, ref idList, searchDist) <= 0)
            {
                
                return 0;
            }

            for (int lidx = 0; lidx < idList.Count; lidx++)
            {

                var node = GetAnyFreenode(idList[lidx]);

                if (node == null || node.pointType != PointType.Resection)
                    continue;

                bool conditionsMet = true;
                resnode resoluteNode = (resnode)this.MoreDataAtPointNumberOK(node);

                // With ssix set, only resections of type SubSixUnknown pass. Otherwise every
                // resection found within range is kept.
                if (ssix)
                    conditionsMet = resoluteNode.TypeOfResection == ResectionType.SubSixUnknown;

                if (!conditionsMet)
                    continue;
                
                resultIndexes.Add(idList[lidx]);
                resultCoords.Add(coordList[lidx]);
            }

            return resultIndexes.Count;
        }
    }
}
