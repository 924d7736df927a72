/*
 * Provides project storage operations on the store: transformation and graphics accessors pass
 * through to WRAP, and the remaining methods delete, restore and link nodes and graphics. Deleting
 * a free node blanks its point data record and removes its number from the point range. It also
 * flags the node status as deleted, keeping the old record so RestoreFreenode can put both back.
 * Graphic deletion filters indices through IsGraphicDeletable, deletes each graphic, flags the GIS
 * record that lists it, and registers the batch with undelete. RemoveNodes deletes photo files
 * referenced by dependent graphics, then hands the nodes to REA_DeleteNodes_Entry.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Brimeto.Solvarix.StringExtension;
using Brimeto.Solvarix.Storage.Pdt11;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.Storage.Results;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Storage.Core.Helper;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Types;
using File = System.IO.File;

namespace Brimeto.Solvarix.Core.Base.Storage;

public partial class store : IStore
{
    public void ChangeVerticalUnits()
    {
        // The survey property only picks up csMgr's vertical unit when this method is called.
        ProjectDataContainer.SurveyStaticProperty.VerticalUnits = csMgr.crsVerticallUnit;
    }

    public bool TransformationEnabled
    {
        get
        {
            return WRAP.TRF_Enabled;
        }
        set
        {
            WRAP.TRF_Enabled = value;
        }
    }

    public gpscalibrec GetTransformation()
    {
        return WRAP.TRF_GetData();
    }

    public int GraphicCount
    {
        get
        {
            return WRAP.GFX_ListCount;
        }
    }

    public List<graphics> GraphicList
    {
        get
        {
            // Casts each wrapper element to graphics, so a non-graphics element throws
            // InvalidCastException. Each get builds a new List, so adding or removing items does
            // not change the wrapper's list.
            return WRAP.GFX_GetList.Cast<object>().Select((gr) => (graphics)gr).ToList<graphics>();
        }
    }

    public int LastNodeRendered
    {
        get
        {
            // Reads and writes the shared lastIndex field directly, with no range check.
            return lastIndex;
        }
        set
        {
            lastIndex = value;
        }
    }

    public bool VERI_GetVerifyCollection(int target, ref List<verifycheckrec> vercol, ref bool incpin)
    {
        return WRAP.VERI_GetVerifyCollection(target, ref vercol, ref incpin);
    }

    // Special for stakeout
    public void VERI_FillStakedAndVerifiedNodes()
    {
        // An empty verify list adds nothing to Stakeout.
        if (WRAP.VERI_ListCount <= 0)
        {
            return;
        }

        foreach (verifyobject verifyobject in WRAP.VERI_GetList)
        {
            if (verifyobject is null)
            {
                continue;
            }

            freenode freenode = GetAnyFreenode(verifyobject.nodeindex);
            if (freenode is null)
            {
                continue;
            }

            // Nodes with a negative status are skipped before either stakeout list is filled.
            if (freenode.status < 0)
            {
                continue;
            }

            // The staked check runs before the HasVerifyNode test, so staked nodes are reported
            // even when they have no verify node.
            if (freenode.NodeState == nodestate.staked)
            {
                iface.Stakeout.AddStakedNode(freenode.common_index);
            }

            if (!freenode.HasVerifyNode)
            {
                continue;
            }

            // Only PASS or FAIL counts as verified; a staked node fails this test, so each node
            // lands in at most one stakeout list.
            if (freenode.NodeState is not (nodestate.PASS or nodestate.FAIL))
            {
                continue;
            }

            iface.Stakeout.AddVerifiedNode(freenode.common_index);
        }
    }

    // Special for resection nodes
    private void LinkResectionNodes()
    {
        List<basenode> freeNodes = new();
        // The loop walks this copied list, so free nodes that Addfreenode creates inside the loop
        // are not visited.
        freeNodes.AddRange(WRAP.NODE_GetList(PointType.FreeNode));
        foreach (freenode freenode in freeNodes)
        {
            if (freenode.status < 0)
            {
                continue;
            }

            if (freenode.pointType != PointType.Resection)
            {
                continue;
            }

            resnode resnode = (resnode)MoreDataAtPointNumberOK(freenode);
            if (resnode is null)
            {
                continue;
            }

            int fixedIndex = resnode.GetOriginalFixedNodeIndex();
            // An out-of-range fixed index gets a new free node at the resection's coordinate, and
            // that node then receives the back-link to the resection.
            if (fixedIndex < 0 || fixedIndex >= WRAP.NODE_FreenodeCount)
            {
                fixedIndex = Addfreenode(freenode.c);
            }

            ((freenode)WRAP.NODE_GetData(fixedIndex, PointType.FreeNode)).resection_index = freenode.common_index;
        }
    }

    // Delete
    private undeleteNoderecord MarkFreenodeDeleted(int nodeIndex)
    {
        // The record carries the node index even when nothing is deleted, so an out-of-range or
        // already-deleted node returns a record with no saved point data.
        undeleteNoderecord undeleteNoderecord = new(nodeIndex);
        if (nodeIndex < 0 || nodeIndex >= WRAP.NODE_FreenodeCount)
        {
            return undeleteNoderecord;
        }

        freenode freenode = (freenode)WRAP.NODE_GetData(nodeIndex, PointType.FreeNode);
        // Coordinate snapshot taken before any change, passed to NODE_ReplaceData along with the
        // updated node.
        coord coord = new(freenode.c);
        if (PointsstatusHelper.IsDeleted(freenode.status))
        {
            return undeleteNoderecord;
        }

        if (freenode.pnr_index >= 0)
        {
            // The current record is copied into the undo record before it is overwritten with a
            // blank one.
            pointdatarec pointdatarec = new();
            Pointsystem.GetRecord(ref pointdatarec, freenode.pnr_index);
            undeleteNoderecord.PDR.copyfrom(pointdatarec);
            undeleteNoderecord.PDRindex = freenode.pnr_index;

            // The number is read first because the blank replacement record would no longer carry
            // it.
            string point_number_string = pointdatarec.point_number_string;
            // Mark point as deleted
            Pointsystem.ReplaceRecord(new pointdatarec(), freenode.pnr_index);

            // Remove
            Pointsystem.RemoveNumberFromRange(point_number_string, Pointsystem.is_alphanumeric);

            // Unlinks the node from the point system so its number can be reused while it is
            // deleted.
            freenode.pnr_index = -1;
        }

        freenode.status = PointsstatusHelper.ToDeleted(freenode.status);

        WRAP.NODE_ReplaceData(
            freenode,
            nodeIndex,
            freenode,
            nodeIndex,
            GetPointRecordFromFreenode(freenode),
            PointType.FreeNode,
            coord,
            this);

        return undeleteNoderecord;
    }

    // UnDelete
    private bool RestoreFreenode(undeleteNoderecord record)
    {
        if (record.NodeIndex < 0 || record.NodeIndex >= WRAP.NODE_FreenodeCount)
        {
            return false;
        }

        freenode freenode = (freenode)WRAP.NODE_GetData(record.NodeIndex, PointType.FreeNode);
        coord coordTmp = new(freenode.c);
        // Reverses the status flag set by MarkFreenodeDeleted.
        freenode.status = PointsstatusHelper.FromDeleted(freenode.status);
        if (record.PDRindex >= 0)
        {
            // Mirrors deletion: relinks the saved record index, writes the saved record back over
            // the blank one and returns the number to the range.
            freenode.pnr_index = record.PDRindex;
            string point_number_string = record.PDR.point_number_string;
            // Overwrite the record that had been marked as deleted
            Pointsystem.ReplaceRecord(record.PDR, freenode.pnr_index);

            // Add it to the range
            Pointsystem.AddToRange(point_number_string, Pointsystem.is_alphanumeric);
        }

        WRAP.NODE_ReplaceData(
            freenode,
            record.NodeIndex,
            freenode,
            record.NodeIndex,
            GetPointRecordFromFreenode(freenode),
            PointType.FreeNode,
            coordTmp,
            this);

        return true;
    }

    private bool IsGraphicDeletable(int graphicIndex)
    {
        if (graphicIndex < 0 || graphicIndex >= WRAP.GFX_ListCount)
        {
            return false;
        }

        graphics graphics = WRAP.GFX_GetData(graphicIndex);
        if (graphics is null)
        {
            return false;
        }

        // Returns false for out-of-range indices, missing graphics, and graphics that
        // REA_validAndNotFrozen rejects.
        return graphics.REA_validAndNotFrozen(this);
    }

    private List<undeleteGISrecord> MarkGisRecordsDeleted(List<int> graphicIndices)
    {
        GisRecordModel gis = null;
        List<undeleteGISrecord> gisUndo = new();
        foreach (var index in graphicIndices)
        {
            DeleteGraphic(index);

            // The graphic's record is the one whose graphic ids hold the index; graphics with no
            // record are deleted without a GIS change.
            gis = GisDataModelList.FirstOrDefault(x => x.SolvarixGraphicIdList != null && x.SolvarixGraphicIdList.Contains(index));

            if (gis is null)
            {
                continue;
            }

            // The GIS record stays in GisDataModelList and only its deleted flag changes.
            gis.SolvarixDeleted = GISstatusHelper.ToDeleted(gis.SolvarixDeleted);
        }

        return gisUndo;
    }

    // Delete
    public void REA_DeleteGraphics_Entry(List<int> gfxindices)
    {
        if (gfxindices.Count < 1)
        {
            return;
        }

        // Sorts the caller's list in place, then reverses it to descending order, e.g. [3, 7, 5]
        // becomes [7, 5, 3], so graphics are processed from the highest index down.
        gfxindices.Sort();
        gfxindices.Reverse();
        try
        {
            List<int> indices = [];
            foreach (var index in gfxindices)
            {
                if (IsGraphicDeletable(index))
                {
                    indices.Add(index);
                }
            }

            List<undeleteGISrecord> gisUndo = MarkGisRecordsDeleted(indices);
            // Registers the batch with undelete as graphics only, with an empty node list.
            undelete.AddMixedBag(new List<undeleteNoderecord>(), indices, gisUndo);
        }
        catch (Exception ex)
        {
            // Exceptions are logged at LOW level and not rethrown; graphics deleted before the
            // failure stay deleted and the batch is not registered.
            diagnostics.CommonDiagnostics(ex, "Error during deletion", DiagnosticsLevel.LOW);
        }
    }

    public List<int> FindAllGraphicDependenies(List<int> nodeindices, bool usefixedNodeCount)
    {
        return GraphicsUsingNodes(nodeindices, usefixedNodeCount);
    }

    public RemoveNodeResult RemoveNodes(List<int> indexList)
    {
        // If any index belongs to the calibration, the method returns null and deletes nothing.
        if (indexList.Any(IndexInCalibration))
        {
            return null;
        }
        // Identify all nodes and gis records connected with any of the given nodes in indexList
        List<int> dependencies = FindAllGraphicDependenies(indexList, true);
        // The same query with the flag false gives the second graphic list. File info comes from
        // the first list when it has entries, otherwise from this one.
        List<int> lines = FindAllGraphicDependenies(indexList, false);
        List<GISdatainfo> files = [];
        if (dependencies.Count > 0)
        {
            files = dependencies.SelectMany(index => GetGraphicFileInfo(index)).ToList();
        }
        else
        {
            files = lines.SelectMany(index => GetGraphicFileInfo(index)).ToList();;
        }

        foreach (GISdatainfo file in files)
        {
            // Only entries whose extendedtype exactly equals "photo" are handled. dataval is
            // joined to the project media folder, and files that do not exist are skipped.
            if (String.Equals(file.extendedtype, "photo"))
            {
                string combine = Path.Combine(folderProvider.GetProjectMediaFolder(iface.ProjectName), file.dataval.ToString()!);
                if (File.Exists(combine))
                {
                    File.Delete(combine);
                }
            }
        }

        // Photo files are removed before the nodes are deleted. The result reports both graphic
        // lists and the original node indices.
        REA_DeleteNodes_Entry(indexList);
        return new RemoveNodeResult
        {
            FixedGraphicsList = dependencies,
            NormalGraphicsList = lines,
            NodeList = indexList
        };
    }
}
