/*
 * Repairs and checks the data the store keeps in WRAP. RepairSurvey backs up the .pdt and .rec
 * files, clears WRAP, reloads and replays a recording, then records the given escodes again as
 * feature additions through Recorder_FeatAdd, which sends each recorder item type to WRAP's forced
 * or normal feature recorder. EnsureDataIntegrity walks the symbol, layer, free node,
 * verification, graphics and construction lists and puts a placeholder in place of each null
 * entry, so indexes stay aligned. It then logs how many it replaced. Node repairs rewrite a free
 * node at its own index through RecorderAddRemoveContour or RecorderLandPoint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Core.Model.Interfaces;
using System.IO;
using Brimeto.Solvarix.Tools.ConstructRec;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Model.Layer;
using Brimeto.Solvarix.Storage.Core.Model.Symbol;
using Brimeto.Solvarix.Core.Base.GraphicWrapper;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public partial class store : IStore
    {
        /// <summary>
        /// Always returns a result with both backup paths set. Repaired is true only if the reload,
        /// the replay and the storing of every escode finish without an exception. Failures in the
        /// backups or the replay go to diagnostics and are not rethrown.
        /// </summary>
        private RepairDataResult RepairSurvey(string ffile, List<escode> escodes)
        {
            var     dresult = new RepairDataResult();
            string? dname;
            iface.SendLoadingTextUpdate("_messx252");
            diagnostics.CommonEvent("RepairSurvey", null);
            WRAP.Clear(); //Throw away existing structures
            if (ffile.ToLower().EndsWith(@"_bak.rec")) {  //"bak" alone could be part of the project dir
                // Strips "_bak.rec" (8 characters), so "site_bak.rec" gives "site". Repairing from
                // a backup then makes a new .pdt backup under the same name.
                dname = ffile.Substring(0, ffile.Length - 8);
            } else {
                // Otherwise the last four characters are stripped, as for ".rec", so "site.rec"
                // gives "site". A name shorter than four characters makes Substring throw here,
                // outside any try block and before any backup is made.
                dname = ffile.Substring(0, ffile.Length - 4);
            }

            #region Make BACK-UPS
            // Both paths are set even when the source file is missing or the copy fails, so a
            // caller can't take them as proof that the backups exist.
            dresult.BackupPdt = dname + "_bak.pdt";
            dresult.BackupRec = dname + "_bak.rec";

            if (File.Exists(dname + ".pdt")) {
                try {
                    // The copy overwrites any earlier backup. When repairing from "_bak.rec", the
                    // backup of the .rec is left as it is, since it is the file being replayed.
                    File.Copy(dname + ".pdt", dresult.BackupPdt, true);
                } catch (System.Exception e) {
                    diagnostics.CommonDiagnostics(e);
                }
            }
            // The ToLower check is the same one used to build dname, so "Site_BAK.REC" is handled
            // the same way as "site_bak.rec".
            if (File.Exists(dname + ".rec") && !ffile.ToLower().EndsWith(@"_bak.rec")) {
                try {
                    File.Copy(dname + ".rec", dresult.BackupRec, true);
                } catch (System.Exception e) {
                    diagnostics.CommonDiagnostics(e);
                }
            }
            #endregion

            // Reload, replay and escode storing share one try. A failure partway through leaves
            // WRAP partly rebuilt, and Repaired stays false.
            try {
                //1 Load it
                WRAP.Reload(ffile); //its a REC base-name
                WRAP.Replay(iface, this); //Replay the recording on the new structures

                if (Constants.REAdiag6) {
                    diagnostics.tpdiagwriteClocked("---IN RepairSurvey, before StartRecording---");
                    diagnostics.tpdiagwriteClocked("---" + dname + ".pdt ---");
                    diagnostics.tpdiagwriteClocked("---IN RepairSurvey, before escode storing---");
                }

                //2 Store the escodes
                foreach (escode plyesc in escodes) {
                    if (Constants.REAdiag6) {
                        diagnostics.tpdiagwriteClocked("--- " + plyesc.Name + " ---");
                    }
                    compact_escode comesc = new compact_escode(plyesc);
                    Recorder_FeatAdd(recorderitemtype.feat_addfeat, comesc, -1);
                }
                if (Constants.REAdiag6) {
                    diagnostics.tpdiagwriteClocked("---IN RepairSurvey, after escode storing---");
                }
                dresult.Repaired = true;

            } catch (System.Exception e) {
                diagnostics.CommonDiagnostics(e);
            }
            
            if (Constants.REAdiag2)
            {
                diagnostics.tpdiagwriteClocked("RepairSurvey END");
            }
            return dresult;
        }

        public object CreateRecorderGISrow(GisDefinitionModel gisdef, GisRecordModel gisrecord, List<int> GFXindices)
        {
            return WRAP.CreateRecorderGISrow(gisdef, gisrecord, GFXindices);
        }
        /// <summary>
        /// Same as the overload above, but with an empty list of graphic indices.
        /// </summary>
        public object CreateRecorderGISrow(GisDefinitionModel gisdef, GisRecordModel gisrecord)
        {
            return WRAP.CreateRecorderGISrow(gisdef, gisrecord, new List<int>());
        }
        /// <summary>
        /// recitemtype arrives as object and must hold a boxed recorderitemtype. Any other type
        /// makes the cast throw InvalidCastException, and null makes it throw
        /// NullReferenceException.
        /// </summary>
        public void Recorder_Add(object recitemtype, object gisrow, int gid)
        {
            recorderitemtype dclass = (recorderitemtype)recitemtype;
            WRAP.Recorder.Add(dclass, gisrow, gid);
        }

        public void Recorder_FeatAdd(object recitemtype, object thedata, int index)
        {
            // The diagnostics line copes with null, but the cast on the next line still throws for
            // a null recitemtype.
            if (Constants.REAdiag6)    {    diagnostics.tpdiagwriteClocked("Recorder_FeatAdd Start " + (recitemtype == null ? "" : recitemtype.ToString()));    }
            recorderitemtype dclass = (recorderitemtype)recitemtype;
            switch (dclass)
            {
                // For feat_addfeat, null data is skipped and non-null data goes to the forced
                // recorder. Exceptions from the recorder are swallowed, so one bad item doesn't
                // break a caller's loop, such as the escode loop in RepairSurvey.
                case recorderitemtype.feat_addfeat:
                    if (thedata == null){
                        break;
                    }
                    try {
                        if (Constants.REAdiag6) { diagnostics.tpdiagwriteClocked(">>feat_addfeat"); }
                        this.WRAP.iFeatureRecorderForced(dclass, thedata, index);
                    }
                    catch (Exception)
                    {
                    }
                    break;
                case recorderitemtype.feat_removefeat:
                    if (dclass == recorderitemtype.feat_removefeat)
                    {
                        if (thedata != null)
                        {
                            try
                            {
                                if (Constants.REAdiag6) { diagnostics.tpdiagwriteClocked(">>feat_removefeat"); }
                                this.WRAP.iFeatureRecorderForced(dclass, thedata, index);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    break;
                case recorderitemtype.feat_removeall:
                    try
                    {
                        if (Constants.REAdiag6) { diagnostics.tpdiagwriteClocked(">>feat_removeall"); }
                        // feat_removeall always passes null data, whatever thedata holds.
                        WRAP.iFeatureRecorderForced(dclass, null, index);
                    }
                    catch
                    {
                    }
                    break;
                // These four types use the non-forced iFeatureRecorder. Their data is passed on
                // even when it is null, and exceptions are swallowed as above.
                case recorderitemtype.feat_addnode:
                case recorderitemtype.feat_undo:
                case recorderitemtype.feat_redo:
                case recorderitemtype.feat_complete:
                        try
                        {
                            this.WRAP.iFeatureRecorder(dclass, thedata, index);
                        }
                        catch (Exception)
                        {
                        }
                    break;
                // feat_changecurrent, feat_changegfx, feat_pregis and any other value record
                // nothing and only reach the end log.
                case recorderitemtype.feat_changecurrent:
                    break; /* can be ignored */
                case recorderitemtype.feat_changegfx:
                    break; /* can essentialy be ignored, too. */
                case recorderitemtype.feat_pregis:
                    break; /* can also be ignored */
                default:
                    break;
            }
            if (Constants.REAdiag6) { diagnostics.tpdiagwriteClocked("Recorder_FeatAdd End " + (recitemtype == null ? "" : recitemtype.ToString()));    }
        }

        /// <summary>
        /// Checks only the index range, not the entry itself, so deleted or null entries still
        /// count. With NODE_FreenodeCount 10, index 9 gives true and index 10 gives false.
        /// </summary>
        public bool NodeExistsRegardlessOfStatus(int nodeindex)
        {
            if (nodeindex < 0 || nodeindex >= WRAP.NODE_FreenodeCount)
                return false;
            return true;
        }

        /// <summary>
        /// Beyond the range check, the free node entry must be non-null and have a status of zero
        /// or more. A negative status counts as invalid.
        /// </summary>
        public bool IsValidNodeIndex(int index)
        {
            if (index < 0 || index >= WRAP.NODE_FreenodeCount)
                return false;

            freenode? nodedata = (freenode?)WRAP.NODE_GetData(index, PointType.FreeNode);
            if (nodedata == null)
            {
                return false;
            }

            return nodedata.status >= 0;
        }

        /// <summary>
        /// Marks a graphic as deleted by passing its status through GraphicsstatusHelper.ToDeleted
        /// and writing the entry back with GFX_ReplaceData. An index out of range is ignored.
        /// </summary>
        public void InvalidateGraphic(int index)
        {
            if (index < 0 || index >= WRAP.GFX_ListCount)
                return;
            graphics? gfxdata = WRAP.GFX_GetData(index);
            gfxdata.status = Brimeto.Solvarix.Storage.Core.Helper.GraphicsstatusHelper.ToDeleted(gfxdata.status);
            WRAP.GFX_ReplaceData(gfxdata, index, this);
        }

        /// <summary>
        /// The reverse of InvalidateGraphic: the status goes through
        /// GraphicsstatusHelper.FromDeleted and is written back at the same index.
        /// </summary>
        public void ValidateGraphic(int index)
        {
            if (index < 0 || index >= WRAP.GFX_ListCount)
                return;
            graphics? gfxdata = WRAP.GFX_GetData(index);
            gfxdata.status = Brimeto.Solvarix.Storage.Core.Helper.GraphicsstatusHelper.FromDeleted(gfxdata.status);
            WRAP.GFX_ReplaceData(gfxdata, index, this);
        }

        #region node repair helpers, used by the integrity check
        /// <summary>
        /// Overwrites the free node at contourIndex with a 2D node at the origin whose status is
        /// marked deleted. It does nothing unless both the node store and the free node list are
        /// loaded. The same object is passed as the new data and as the vanilla data, and the point
        /// record is built from it.
        /// </summary>
        private void RecorderAddRemoveContour(int contourIndex)
        {
            if (!WRAP.NODE_StoreValid) return; //node needs to be loaded.
            if (!WRAP.NODE_ListValid(PointType.FreeNode)) return; //freenode list needs to be loaded.
            coord d = new coord(0, 0, 0, 1);
            coord bogus = new coord(0, 0, 0, 998);
            freenode d2 = new freenode(d, contourIndex, this);
            d2.Is2D = true;
            d2.status = Brimeto.Solvarix.Storage.Core.Helper.PointsstatusHelper.ToDeleted(d2.status);
            freenode vanillaData = d2;
            WRAP.NODE_ReplaceData(d2, contourIndex, vanillaData, contourIndex, GetPointRecordFromFreenode(vanillaData), PointType.FreeNode, bogus, this);
        }

        /// <summary>
        /// Overwrites the free node at contourIndex with a live node at the given coordinates and
        /// status 0, so its position survives. Its 2D flag follows the application's Mode2D. The
        /// same load checks as RecorderAddRemoveContour apply.
        /// </summary>
        private void RecorderLandPoint(
            int contourIndex,
            double x,
            double y,
            double z)
        {
            if (!WRAP.NODE_StoreValid) return; //node needs to be loaded.
            if (!WRAP.NODE_ListValid(PointType.FreeNode)) return; //freenode list needs to be loaded.
            coord d = new coord(x, y, z, 1);
            coord bogus = new coord(0, 0, 0, 998);
            freenode d2 = new freenode(d, contourIndex, this);
            d2.Is2D = Model.Model.Instance.ApplicationManager.Mode2D;
            d2.status = 0;
            freenode vanillaData = d2;
            WRAP.NODE_ReplaceData(d2, contourIndex, vanillaData, contourIndex, GetPointRecordFromFreenode(vanillaData), PointType.FreeNode, bogus, this);
        }
        #endregion

        /// <summary>
        /// Each list is scanned by index, and null entries are replaced in place so indexes held
        /// elsewhere still point at the same slot. Sections whose store isn't loaded are skipped.
        /// One try covers every section, so an exception stops the sections after it, but the
        /// counts so far are still logged below.
        /// </summary>
        public void EnsureDataIntegrity()
        {
            int replacedcountsymbols = 0;
            int replacedcountlayers = 0;
            int replacedcountnodes = 0;
            int replacedcountverify = 0;
            int replacedcountgraphics = 0;
            int replacedcountconstructions = 0;

            try
            {
                if (SymbolModelList != null)
                {
                    for (int i = 0; i < SymbolModelList.Count; ++i)
                    {
                        if (SymbolModelList[i] == null)
                        {
                            // RemoveAt followed by Insert at the same index keeps the list length
                            // and positions. For index 3 the placeholder is named "dud3" and
                            // flagged with InvalidId.
                            BaseSymbolModel dud = new BaseSymbolModel { Name = string.Format("dud{0}", i), BaseX = 0.0, BaseY = 0.0 };
                            SymbolModelList.RemoveAt(i);
                            SymbolModelList.Insert(i, dud);

                            dud.InvalidId = true;
                            replacedcountsymbols++;
                        }
                    }
                }

                if (this.LayerModelList != null)
                {
                    for (int i = 0; i < this.LayerModelList.Count; ++i)
                    {
                        if (this.LayerModelList[i] == null)
                        {
                            // Layer placeholders are built the same way and named "dud" plus the
                            // index, but get no InvalidId flag.
                            LayerModel dud = new LayerModel();
                            this.LayerModelList.RemoveAt(i);
                            this.LayerModelList.Insert(i, dud);

                            dud.Name = "dud" + i.ToString();
                            replacedcountlayers++;
                        }
                    } 
                }

                if (WRAP.NODE_StoreValid)
                {
                    if (WRAP.NODE_ListValid(PointType.FreeNode))
                    {
                        // A null free node becomes a deleted placeholder. A node whose extra index
                        // is negative is left alone. An extra index past the end of its list turns
                        // the node into a deleted placeholder. An extra index that is in range but
                        // points at a null entry turns the node into a live point at the same x,
                        // y, z.
                        for (int i = 0; i < WRAP.NODE_FreenodeCount; ++i)
                        {
                            freenode? fn = (freenode?)this.WRAP.NODE_GetData(i, PointType.FreeNode);
                            if (fn == null)
                            {
                                this.RecorderAddRemoveContour(i);
                                ++replacedcountnodes;
                                continue;
                            }

                            // ResolveExtra reads the node's extra_index again from the same slot.
                            // A negative value marks a landpoint.
                            int j = this.ResolveExtra(i);
                            if (j < 0)
                            {
                                continue;//it was a landpoint, which has no extra
                            }
                            // The extra list is chosen by the node's point type fn.c.type. If that
                            // list holds 5 entries, an extra index of 5 is out of range and the
                            // node is replaced, while index 4 goes on to the null check.
                            int countextras = this.WRAP.NODE_ListCount(fn.c.type);
                            if (j < 0 || j >= countextras)
                            {
                                this.RecorderAddRemoveContour(i);
                                ++replacedcountnodes;
                            }
                            else if (this.WRAP.NODE_GetData(j, fn.c.type) == null)
                            {
                                this.RecorderLandPoint(i, fn.c.x, fn.c.y, fn.c.z);
                                ++replacedcountnodes;
                            }
                        }
                    }
                }

                if (this.WRAP.VERI_StoreValid)
                {
                    for (int i = 0; i < this.WRAP.VERI_ListCount; ++i)
                    {
                        // A null verification is replaced by a default verifyobject at the same
                        // index.
                        if (this.WRAP.VERI_GetData(i) == null)
                        {
                            verifyobject replaceej = new verifyobject();
                            this.WRAP.VERI_ReplaceData(replaceej, i);
                            ++replacedcountverify;
                        }
                    }
                }

                if (this.WRAP.GFX_StoreValid)
                {
                    for (int i = 0; i < this.WRAP.GFX_ListCount; ++i)
                    {

                        if (this.WRAP.GFX_GetData(i) == null)
                        {
                            // The graphics placeholder is a graphicspoint with pointindex 0 and
                            // its status cast from -1.
                            graphicspoint replaceej = new graphicspoint();
                            replaceej.pointindex = 0;
                            replaceej.status = (GraphicsStatusModes)(-1);
                            this.WRAP.GFX_ReplaceData(replaceej, i, this);
                            ++replacedcountgraphics;
                        }
                    }
                }

                if (this.WRAP.CNST_StoreValid)
                {
                    for (int i = 0; i < this.WRAP.CNST_ListCount; ++i)
                    {
                        if (this.WRAP.CNST_GetData(i) == null)
                        {
                            // A null construction is replaced by a ConstructPoint built with this
                            // store and 0.
                            ConstructPoint replaceej = new ConstructPoint(this, 0);
                            this.WRAP.CNST_ReplaceData(replaceej, i);
                            ++replacedcountconstructions;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex, string.Concat(new string[]
                {
                    "Store, ",
                    ex.Source,
                    " Error trying to fix data integrity problems with incoming data. Application will try to fix these!"
                }));
            }

        // A summary is logged only when at least one entry in any section was replaced. A clean
        // pass writes nothing.
        if (replacedcountsymbols > 0 || replacedcountlayers > 0 || replacedcountnodes > 0 || replacedcountverify > 0 || replacedcountgraphics > 0 || replacedcountconstructions > 0)
            {
                diagnostics.CommonDiagnostics("Store", string.Concat(new string[]
                {
                    "Integrity check fixed ",
                    replacedcountsymbols.ToString(),
                    " symbols, ",
                    replacedcountlayers.ToString(),
                    " layers, ",
                    replacedcountnodes.ToString(),
                    " nodes, ",
                    replacedcountverify.ToString(),
                    " verifications, ",
                    replacedcountgraphics.ToString(),
                    " graphics, ",
                    replacedcountconstructions.ToString(),
                    " constructions."
                }));
            }
        }

        /// <summary>
        /// Returns -1 for an index outside the free node range, and otherwise the node's
        /// extra_index.
        /// </summary>
        private int ResolveExtra(int index)
        {
            if (index < 0 || index >= this.WRAP.NODE_FreenodeCount)
                return -1;

            freenode? fnode = (freenode?)this.WRAP.NODE_GetData(index, PointType.FreeNode);
            return fnode.extra_index;
        }
    }
}
