/*
 * Removes free nodes from the store and records what is needed to undo the removal. It also offers
 * smaller store operations: replacing a graphic in place, clearing and querying the construction
 * list, clearing focus lists, and listing the nodes a node depends on. Deletion runs through the
 * wrapper first. Then, with recording switched off, it collects dependent nodes and graphics,
 * marks GIS records and nodes as deleted, and hands the collected records to the undelete store as
 * one bag. REA_ManagedUndelete takes such an undelete object and restores its nodes. NodesRQ uses
 * AddDistinct to build a duplicate-free list of required node indices.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Feature;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Core.Base.GraphicWrapper;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.SpatialIndex;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Model.Verify;
using Kolor = System.Drawing.Color;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    using Model = Brimeto.Solvarix.Core.Model.Model;

    public partial class store : IStore
    {
        // DELETE FUNCTION
        // goes through each node index in the list in turn
        // attempts to remove it.
        public void REA_DeleteNodes_Entry(List<int> nodeindices)
        {
            int lowestnode = -1;
            bool recordstate;
            List<int> tempapplyundeleteindex, tempreplaceindex, lotsofnodes;
            List<undeleteGISrecord> tempundeleteGIS;
            List<undeleteNoderecord> tempundeleteNode;

            freenode freenode;
            FreeNodeModel fnode;

            // remove 'points' from the list
            for (int i = 0; i < nodeindices.Count;)
            {
                // Filtering changes the caller's own list, so after the call it no longer holds
                // out-of-range indices. i advances only when nothing was removed, because RemoveAt
                // shifts the next entry into position i. Example: with 5 free nodes, [2, -1, 7, 4]
                // becomes [2, 4].
                if (nodeindices[i] < 0 || nodeindices[i] >= WRAP.NODE_FreenodeCount)
                {
                    nodeindices.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }

            // With nothing left to delete, the wrapper, the recording flag and the modified flag
            // are left untouched.
            if (nodeindices.Count < 1) return;

            // use new wrapper delete function
            WRAP.NODE_DeleteList(nodeindices, this);

            // switch off recording
            recordstate = WRAP.RecordingEnabled;
            // Recording stays off for the bookkeeping below, and the saved state is put back after
            // the try block. Because the catch swallows the exception, that restore also runs
            // after a failure.
            WRAP.RecordingEnabled = false;
            // The application is marked modified before the bookkeeping starts, so it stays marked
            // even if a later step fails.
            Model.Instance.ApplicationManager.modified = true;

            try
            {
                // Dependent collection is optional and set by the store manager. The recursive
                // setting is passed on to AddDependents, which fills lotsofnodes.
                if (Model.Instance.StoreManager.DeleteNode_CheckDependents)
                {
                    // build together a list of additional nodes dependent on the ones we are deleting
                    lotsofnodes = new List<int>();
                    AddDependents(nodeindices, ref lotsofnodes, Model.Instance.StoreManager.DeleteNode_CheckRecursive);
                    if (lotsofnodes.Count > 0)
                    {
                        // Sorting ascending puts the smallest dependent index first for the
                        // comparison below, and dependents are then deleted from lowest to highest
                        // index.
                        lotsofnodes.Sort();

                        if (lotsofnodes[0] < lowestnode)
                        {
                            lowestnode = lotsofnodes[0];
                        }

                        foreach (var node in lotsofnodes)
                        {
                            DeleteDependents(node);
                        }
                    }
                }

                // The same search runs twice. The list from true feeds MarkGisRecordsDeleted and
                // the undelete bag. The list from false is passed only to replacesortorder.
                tempapplyundeleteindex = FindAllGraphicDependenies(nodeindices, true);
                tempreplaceindex = FindAllGraphicDependenies(nodeindices, false);
                // Both lists end up in descending order, so the highest graphic index comes first
                // when MarkGisRecordsDeleted and replacesortorder walk them.
                tempapplyundeleteindex.Sort();
                tempapplyundeleteindex.Reverse();
                tempreplaceindex.Sort();
                tempreplaceindex.Reverse();

                // PREPARE UNDELETE
                tempundeleteGIS = MarkGisRecordsDeleted(tempapplyundeleteindex);
                replacesortorder(tempreplaceindex, nodeindices);
                tempundeleteNode = new List<undeleteNoderecord>(nodeindices.Count);

                // Only the FreeNodeModel entries are kept, and NodeArray[node] below treats a free
                // node index as a position in this filtered list. This relies on the order of
                // FreeNodeModel entries in NodeList matching the free node numbering.
                var NodeArray = ProjectDataContainer.NodeList.Where(x => x is FreeNodeModel).Cast<FreeNodeModel>().ToList();

                foreach (var node in nodeindices)
                {
                    if (node < lowestnode)
                    {
                        lowestnode = node;
                    }

                    // add node itself to undelete
                    tempundeleteNode.Add(MarkFreenodeDeleted(node));

                    // get flag values associated with node for later construction
                    freenode = GetAnyFreenode(node);
                    // Flags are copied from the store's freenode record onto the model node only
                    // when both exist; otherwise the model keeps its current flags.
                    fnode = NodeArray[node];
                    if (freenode != null && fnode != null)
                        fnode.Flags = freenode.flags;
                }

                // add the mixed bag to the undelete object
                undelete.AddMixedBag(tempundeleteNode, tempapplyundeleteindex, tempundeleteGIS);
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the caller gets no signal that deletion
                // stopped part-way. The undelete bag is only added if every step before it
                // succeeded.
                diagnostics.CommonDiagnostics(ex, "Error during deletion");
            }

            WRAP.RecordingEnabled = recordstate;
        }

        /// <summary>
        /// Called for, if required, a delete performed on the classic int-based Solvarix
        /// dataset has created a list of things to restore in order to undelete that action
        /// </summary>
        /// <param name="undel"></param>
        /// <returns>
        /// data on restoration
        /// </returns>
        public lastgood REA_ManagedUndelete(undeleteobject undel)
        {
            lastgood RetVal = new lastgood();
            var currentObject = undel;
            // A null undelete object yields a result with haderror set and neither index filled
            // in.
            if (currentObject == null)
            {
                RetVal.haderror = true;
                return RetVal;
            }

            // The earliest node index is read before any node is restored.
            RetVal.nodeindex = undel.getearliestnode;

            // Only node records are restored here. For graphics, only the earliest index is
            // reported back in gfxindex.
            foreach (var node in undel.Nodes)
            {
                RestoreFreenode(node);
            }

            RetVal.gfxindex = undel.getearliestgfx;

            return RetVal;
        }

        //****************************************************************
        // specific update to store:	allows replacement of 
        // given graphic with a modified graphic
        //
        // checks that index is in bounds,
        // pauses the store while the graphic is written
        //
        // **************************************************************
        public void DirectReplaceGraphic(int replaceindex, Brimeto.Solvarix.Core.Model.Storage.graphics newgfx)
        {
            bool OldPauseState = WRAP.PausedState;
            // A switch on true with a single case acts as a block that break can leave early. An
            // out-of-range index therefore skips the write but still reaches the restore of the
            // previous pause state. Example: with 10 graphics, index 10 or -1 is skipped, while
            // index 9 is replaced.
            switch (true)
            {
                case true:
                    WRAP.PausedState = true;
                    if (replaceindex < 0) break;
                    if (replaceindex >= WRAP.GFX_ListCount) break;
                    WRAP.GFX_ReplaceData(newgfx, replaceindex, this);
                    break;
            }

            WRAP.PausedState = OldPauseState;
        }

        public void CNST_ClearList()
        {
            // WRAP is read once into a local, so the null check and the call use the same
            // reference.
            var df = WRAP;
            if (df == null) return;
            df.CNST_ClearList();
        }

        public bool CNST_HasSome()
        {
            // A missing wrapper counts as an empty construction list.
            if (WRAP == null) return false;
            return WRAP.CNST_ListCount > 0;
        }

        // clear up focus lists
        public void fokusClear()
        {
            focus tempf = fokus;
            if (tempf != null)
            {
                fokus.Clear();

                // colormap is cleared only when labels is non-null; if labels is null, the
                // colormap is left as it is.
                if (fokus.labels != null)
                {
                    fokus.labels.Clear();

                    List<Kolor> df;
                    if ((df = fokus.colormap) != null)
                    {
                        df.Clear();
                    }
                }
            }
        }

        public List<object> CNST_GetIntersectionsWithCurrent(int index1)
        {
            // A fresh empty list is returned instead of null, so callers can enumerate the result
            // without a check.
            if (WRAP == null) return new List<object>(0);
            var RetVal = WRAP.GetIntersectionsWithCurrent(index1);
            return RetVal;
        }

        /// <summary>
        /// Appends each item of a that b does not yet hold, keeping first-seen order, so repeats
        /// within a are also dropped. Example: a = [3, 5, 3] and b = [5] leaves b = [5, 3]. Each
        /// Contains scans b, so the cost grows with the product of both lengths.
        /// </summary>
        private void AddDistinct(List<int> a, List<int> b)
        {
            foreach (var m in a)
            {
                if (!b.Contains(m))
                    b.Add(m);
            }
        }

        // Returns the indices of all nodes which this node relies on
        // within Solvarix
        public List<int> NodesRQ(int common_index)
        {
            List<int> RetVal = new List<int>(0);
            // common_index must name an existing free node. The result is cast directly and
            // pointType is read with no null check.
            var point1 = (freenode)NODE_GetData(common_index, PointType.STANDARD);
            switch (true)
            {
                case true:
                    // Standard point types depend on nothing. Each derived type keeps its details
                    // in a separate record found through extra_index and read with the matching
                    // PointType; both total station variants use the TotalStation record.
                    switch (point1.pointType)
                    {
                        case PointType.STANDARD:
                        case PointType.STANDARD_FIXEDHEIGHT:
                        case PointType.STANDARD_ADJUSTED:
                        case PointType.STANDARD_ADJUSTED_FIXEDHEIGHT:
                            RetVal = new List<int>(0);
                            break;

                        case PointType.Bilateration:
                            var node9 = (bilatnode)NODE_GetData(point1.extra_index, PointType.Bilateration);
                            if (node9 != null)
                            {
                                AddDistinct(node9.RequiredNodes, RetVal);
                            }

                            break;

                        case PointType.Chain:
                            var node8 = (chainnode)NODE_GetData(point1.extra_index, PointType.Chain);
                            if (node8 != null)
                            {
                                AddDistinct(node8.RequiredNodes, RetVal);
                            }

                            break;

                        case PointType.Extend:
                            var node7 = (extendnode)NODE_GetData(point1.extra_index, PointType.Extend);
                            if (node7 != null)
                            {
                                AddDistinct(node7.RequiredNodes, RetVal);
                            }

                            break;

                        case PointType.Normal:
                            var node6 = (normalnode)NODE_GetData(point1.extra_index, PointType.Normal);
                            if (node6 != null)
                            {
                                AddDistinct(node6.RequiredNodes, RetVal);
                            }

                            break;

                        case PointType.TotalStation:
                        case PointType.TSTATION_FIXEDHEIGHT:
                            var node5 = (totstnnode)NODE_GetData(point1.extra_index, PointType.TotalStation);
                            if (node5 != null)
                            {
                                AddDistinct(node5.RequiredNodes, RetVal);
                            }

                            break;

                        case PointType.Bearing:
                            var node4 = (bearingnode)NODE_GetData(point1.extra_index, PointType.Bearing);
                            if (node4 != null)
                            {
                                AddDistinct(node4.RequiredNodes, RetVal);
                            }

                            break;

                        case PointType.HiddenPoint:
                            var node3 = (hiddenpointnode)NODE_GetData(point1.extra_index, PointType.HiddenPoint);
                            if (node3 != null)
                            {
                                AddDistinct(node3.RequiredNodes, RetVal);
                            }

                            break;

                        case PointType.Construct:
                            var node2 = (Brimeto.Solvarix.Tools.constructnode)NODE_GetData(point1.extra_index, PointType.Construct);
                            if (node2 != null)
                            {
                                AddDistinct(node2.RequiredNodes, RetVal);
                            }

                            break;

                        case PointType.Resection:
                            var node = (resnode)NODE_GetData(point1.extra_index, PointType.Resection);
                            if (node != null)
                            {
                                AddDistinct(node.RequiredNodes, RetVal);
                            }

                            break;

                        // Point types not listed here report no required nodes.
                        default:
                            break;
                    }

                    break;
            }

            return RetVal;
        }
    }
}
