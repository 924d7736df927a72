/*
 * Moves and recomputes free point nodes held in the store's node lists. MoveNodeMakeFree either
 * splits a node, or rewrites it in place. In a split, a new node takes over the old node's
 * identity, point-number record and graphics references. In both cases it marks the affected
 * graphics changed, recomputes their bounds and asks the map to redraw. RecalculateNode and
 * RecalculateGNSSNode read a node, rebuild its coordinate from the data behind its coordinate
 * type, and write it back through WRAP.NODE_ReplaceData with the prior coordinate. A write-back
 * also raises the application-wide modified flag.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Helper;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public partial class store : IStore
    {
        /// <summary>
        /// Input that fails a check returns without change. With moveNodeDuplicate false, the
        /// original node stays at its position as a free node with a new guid and no point record.
        /// A second node takes its guid, point number and every graphics reference. With
        /// moveNodeDuplicate true, the node keeps its index and its contents are replaced.
        /// isGNSSPoint makes both paths use the last free node instead of one built from
        /// replacementpos.
        /// </summary>
        public void MoveNodeMakeFree(
            bool moveNodeDuplicate,
            int orignodeindex,
            coord replacementpos,
            bool isGNSSPoint
            )
        {
            // Any exception ends the method and goes to diagnostics at info level, so the caller
            // never sees an error and steps already applied stay applied.
            try
            {
                if (orignodeindex < 0)
                {
                    return;
                }

                // Valid indices run from 0 to NODE_FreenodeCount - 1; an index equal to the count
                // is rejected.
                if (orignodeindex >= WRAP.NODE_FreenodeCount)
                {
                    return;
                }

                if (!replacementpos.IsValid())
                {
                    return;
                }

                var orignode =
                    (freenode)
                    iface.Store.NODE_GetData(orignodeindex, PointType.point);
                int nugetindex;
                freenode nnode;
                if (!moveNodeDuplicate)
                {
                    if (!isGNSSPoint)
                    {
                        // Addfreenode appends a node at replacementpos and returns its index,
                        // which becomes the target of every reference moved below.
                        nugetindex = iface.Store.Addfreenode(replacementpos);
                    }
                    else
                    {
                        // For GNSS points the last free node is used as the new node, so
                        // replacementpos only has to pass the validity check above.
                        nugetindex = NODE_FreenodeCount - 1;
                    }

                    nnode = (freenode)NODE_GetData(nugetindex, PointType.point);
                    // The guid moves to the new node and the original gets a fresh one, so the two
                    // nodes never share a guid.
                    nnode.guid = orignode.guid;
                    orignode.guid = Guid.NewGuid();
                    nnode.pnr_index = orignode.pnr_index;
                    nnode.pnr_id = orignode.pnr_id;
                    var record = new pointdatarec();
                    // The pnr_index >= 0 test skips nodes without a point number; for the rest,
                    // the record is repointed at nugetindex through SwitchRecordDifferentNode.
                    if (orignode.pnr_index >= 0 &&
                        Pointsystem.GetRecord(ref record, orignode.pnr_index) &&
                        record != null)
                    {
                        record.node_index = nugetindex;
                        Pointsystem.SwitchRecordDifferentNode(record, orignode.pnr_index);
                    }

                    // With pnr_index at -1 the original no longer claims the point number it just
                    // handed over.
                    orignode.pnr_index = -1;
                    // Both indices are marked so poly graphics that hold either node are flagged
                    // changed.
                    MarkGraphicsContainingNodeChanged(orignodeindex);
                    MarkGraphicsContainingNodeChanged(nugetindex);
                    // Each graphic is scanned, and every occurrence of the old index is replaced,
                    // not just the first. For example, nodes [4, 7, 4] with orignodeindex 4 and
                    // nugetindex 12 become [12, 7, 12].
                    for (var gindex = 0;
                         gindex < GFX_ListCount;
                         gindex++)
                    {
                        var gfx = GFX_GetData(gindex);
                        if (gfx == null)
                        {
                            continue;
                        }

                        if (!gfx.nodes.Contains(orignodeindex))
                        {
                            continue;
                        }

                        for (var i = 0;
                             i < gfx.nodes.Count;
                             i++)
                        {
                            if (gfx.nodes[i] == orignodeindex)
                            {
                                gfx.nodes[i] = nugetindex;
                            }
                        }

                        // Poly-mix graphics keep a separate node list per element, so those lists
                        // are rewired too and the graphic is marked changed for each entry
                        // replaced.
                        if (gfx.id == GraphicType.GraphPolyMix)
                        {
                            var gpoly = (graphicspolymix)gfx;
                            foreach (var pmele in gpoly.pmelist)
                            {
                                for (var i = 0;
                                     i < pmele.nodelist.Count;
                                     i++)
                                {
                                    if (pmele.nodelist[i] != orignodeindex)
                                    {
                                        continue;
                                    }

                                    pmele.nodelist[i] = nugetindex;
                                    gfx.status =
                                        GraphicsstatusHelper.TryToChanged(gfx.status);
                                }
                            }
                        }

                        // Bounds are recomputed after rewiring because the graphic now refers to a
                        // node at a different position.
                        var grapher = graphicsFactory.GetGraphicWrapper(gfx);
                        if (grapher != null)
                        {
                            grapher.RecalcBounds();
                        }

                        // Both indices are recorded against this graphic, the one it left and the
                        // one it now uses.
                        WRAP.AddRecalculatedBoundsforNode(orignodeindex, gindex);
                        WRAP.AddRecalculatedBoundsforNode(nugetindex, gindex);
                    }
                }
                else
                {
                    var pointNodes = WRAP.NODE_GetList(PointType.point);
                    if (isGNSSPoint)
                    {
                        // The newest entries, the last free node and the last GNSS node, are taken
                        // as the fresh measurement that replaces the node at orignodeindex.
                        var lastpoint = (freenode)NODE_GetData(NODE_FreenodeCount - 1, PointType.point);
                        var nlist = WRAP.NODE_GetList(PointType.GNSS);

                        if (nlist != null && lastpoint != null)
                        {
                            var gp = (gpsnode)nlist[nlist.Count - 1];
                            // The GNSS node is repointed to the original index. The replacement
                            // copies lastpoint's data but keeps the original's common index, guid
                            // and point-number link, with status 1.
                            gp.common_index = orignodeindex;
                            var replacement = new freenode(lastpoint, this)
                            {
                                common_index = orignode.common_index, guid = orignode.guid, pnr_index = orignode.pnr_index,
                                pnr_id = orignode.pnr_id, status = 1
                            };
                            // This writes gp into the GNSS list at its last slot and the
                            // replacement at orignodeindex, passing orignode.c as the prior
                            // coordinate.
                            WRAP.NODE_ReplaceData(
                                gp,
                                nlist.Count - 1,
                                replacement,
                                orignodeindex,
                                GetPointRecordFromFreenode(lastpoint),
                                PointType.GNSS, orignode.c, this);
                            if (pointNodes != null)
                            {
                                // The point list is updated directly as well, so the slot at
                                // orignodeindex holds the same replacement object.
                                pointNodes[orignodeindex] = replacement;
                                // The last free node has been absorbed into orignodeindex, so it
                                // is marked deleted and retyped as a plain point rather than
                                // removed, which keeps every index stable.
                                var mod = (freenode)pointNodes[NODE_FreenodeCount - 1];
                                if (mod != null)
                                {
                                    mod.status = PointsstatusHelper.ToDeleted(mod.status);
                                    mod.pointType = PointType.point;
                                    pointNodes[NODE_FreenodeCount - 1] = mod;
                                    // The project data model for that node is found by guid and
                                    // given the same flags; if no model has that guid, only the
                                    // in-memory node changes.
                                    var index = this.ProjectDataContainer.NodeList.FindIndex(
                                        a => a.Guid == mod.guid);
                                    if (index >= 0)
                                    {
                                        var nodeModel =
                                            (FreeNodeModel)this.ProjectDataContainer.NodeList[index];
                                        nodeModel.Flags = mod.flags;
                                        nodeModel.Coordinate.Type = 1;
                                        nodeModel.PinCoordinate.Type = 1;
                                        this.ProjectDataContainer.NodeList[index] = nodeModel;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without GNSS the node is rebuilt at replacementpos with the original's
                        // identity and point-number link, then written back at the same index.
                        var newnode = new freenode(replacementpos, -1, this)
                        {
                            guid = orignode.guid, common_index = orignode.common_index, status = 1, pnr_index = orignode.pnr_index,
                            pnr_id = orignode.pnr_id, pointType = PointType.point
                        };
                        WRAP.NODE_ReplaceData(newnode, orignodeindex, newnode, orignodeindex, GetPointRecordFromFreenode(newnode),
                            PointType.point, orignode.c, this);
                        if (pointNodes != null)
                        {
                            pointNodes[orignodeindex] = newnode;
                        }
                    }

                    // Only orignodeindex needs marking here, since the node never changed index
                    // and graphics references stay valid.
                    MarkGraphicsContainingNodeChanged(orignodeindex);
                    RecalculatePlusUpdateGFXBounds(orignodeindex);
                    WRAP.AddRecalculatedNodesandBounds(orignodeindex);
                }

                // Both branches end with a redraw request in asneeded mode.
                iface.RedrawMap(RedrawMapMode.asneeded);
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex, nameof(MoveNodeMakeFree), DiagnosticsLevel.info);
            }
        }

        /// <summary>
        /// Flags every poly graphic reported as holding the node. TryToChanged is applied to the
        /// current status, so the helper decides whether the flag can move.
        /// </summary>
        private void MarkGraphicsContainingNodeChanged(int nodeIndex)
        {
            List<int> lgfx = Request_PolyGraphics_ContainingNode(nodeIndex);
            foreach (var item in lgfx)
            {
                var gfx = GFX_GetData(item);
                gfx.status = GraphicsstatusHelper.TryToChanged(gfx.status);
            }
        }

        /// <summary>
        /// Recomputes bounds for each graphic returned by GraphicsUsingNode for a valid node index.
        /// Missing graphics and graphics without a wrapper are skipped, and an empty list returns
        /// at once.
        /// </summary>
        public void RecalculatePlusUpdateGFXBounds(int startnodeindex)
        {
            if (startnodeindex < 0)
            {
                return;
            }

            if (startnodeindex >= WRAP.NODE_FreenodeCount)
            {
                return;
            }

            var glist = GraphicsUsingNode(startnodeindex);
            if (glist.Count <= 0)
            {
                return;
            }

            foreach (var graphics in glist)
            {
                var gfx = WRAP.GFX_GetData(graphics);
                if (gfx == null)
                {
                    continue;
                }

                var graph =
                    this.graphicsFactory.GetGraphicWrapper(gfx);
                if (graph == null)
                {
                    continue;
                }

                graph.RecalcBounds();
            }
        }

        /// <summary>
        /// Rebuilds one node's coordinate from the data type recorded in node.c.type. It writes the
        /// node back only if the coordinate changed or a verify adjustment applied.
        /// </summary>
        private void RecalculateNode(int nodeindex, bool checkVerify)
        {
            if (nodeindex < 0)
            {
                return;
            }

            if (nodeindex >= WRAP.NODE_FreenodeCount)
            {
                return;
            }

            bool changed;
            var node = (freenode)WRAP.NODE_GetData(nodeindex, PointType.point);
            // Both copies are taken before node.c is overwritten: one for the change test and one
            // passed on as the prior coordinate.
            var lastknowncoordinate = new coord(node.c);
            coord p2 = new coord(node.c);

            // Nodes with negative status are left as they are.
            if (node.status < 0)
            {
                return;
            }

            changed = false;
            // A type other than plain point means the coordinate is derived.
            // MoreDataAtPointNumberOK supplies the data node, which is cast to the class that each
            // case below expects.
            if (node.c.type != (int)PointType.point)
            {
                node.recalcflag = true;
                var cnode = MoreDataAtPointNumberOK(node);
                changed = true;
                var type = (PointType)node.c.type;
                switch (type)
                {
                case PointType.Bearing:
                    node.c = NodeCalculations.recalculate(this, (bilatnode)cnode);
                    break;
                case PointType.Chain:
                    node.c = NodeCalculations.recalculate(this, (bearingnode)cnode);
                    break;
                case PointType.bearingandDistance:
                    node.c = NodeCalculations.recalculate(this, (chainnode)cnode);
                    break;
                case PointType.interception:
                    node.c = NodeCalculations.recalculate(this, (normalnode)cnode);
                    break;
                case PointType.Construct:
                    var construct = (constructnode)cnode;
                    node.c = construct.recalculate(this);
                    break;
                case PointType.Extend:
                    node.c = NodeCalculations.recalculate(this, (extendnode)cnode);
                    break;
                case PointType.GNSS:
                    node.c = NodeCalculations.recalculate(this, iface.CoordinateSystem, (gpsnode)cnode);
                    break;
                case PointType.residual:
                    var residual = (resnode)cnode;
                    node.c = residual.recalculate(this);
                    break;
                case PointType.setupTotalStation:
                    var station = (totstnnode)cnode;
                    node.c = NodeCalculations.recalculate(this, station);
                    break;
                case PointType.HiddenPoint:
                    node.c = NodeCalculations.recalculate(this, (hiddenpointnode)cnode);
                    break;
                case PointType.totalStationCheckPoint:
                    node.c = NodeCalculations.recalculate(this, (verifytotstnnode)cnode);
                    break;
                // These kinds keep their coordinate, so the node counts as unchanged.
                case PointType.hiddenLine:
                case PointType.contourLine:
                case PointType.cuttingLine:
                case PointType.controlLine:
                case PointType.turnPoint:
                case PointType.seperatorPoint:
                case PointType.totalStationVertex:
                    changed = false;
                    break;
                // Types not listed fall back to the node's own recalculate.
                default:
                    node.c = node.recalculate(this);
                    break;
                }

                if (changed)
                {
                    // A derived node counts as changed only if the result differs from the earlier
                    // coordinate, which avoids needless write-backs.
                    changed = !lastknowncoordinate.IdenticalCoord(node.c);
                }
            }
            else
            {
                // Plain points always go through the transformation and always count as changed,
                // without comparing coordinates.
                changed = true;
                node.c = NodeCalculations.recalculateTransformation(this, node);
            }

            var hadAdjustByVerify = false;
            if (checkVerify)
            {
                if (WRAP.VERI_StoreValid && WRAP.VERI_ListCount > 0)
                {
                    // Finding any verify object with this node index sets HasVerifyNode. The flag
                    // is never cleared here, so a value set earlier also triggers the adjustment.
                    foreach (verifyobject vobj in WRAP.VERI_GetList)
                    {
                        if (vobj.nodeindex == nodeindex)
                        {
                            node.HasVerifyNode = true;
                            break;
                        }
                    }
                }

                if (node.HasVerifyNode)
                {
                    hadAdjustByVerify = NodeCalculations.AdjustByVerify(this, node);
                }
            }

            // Nothing is written when the coordinate is unchanged and no verify adjustment was
            // made.
            if (!changed && !hadAdjustByVerify)
            {
                return;
            }

            WRAP.NODE_ReplaceData(node, nodeindex, node, nodeindex, GetPointRecordFromFreenode(node), PointType.point, p2, this);
            // The global modified flag is set after each write-back.
            Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.modified = true;
        }

        /// <summary>
        /// Returns a coordinate without storing it. Null gives coord.Invalid, non-GNSS nodes return
        /// their stored coordinate, and GNSS nodes are recomputed in the current coordinate system.
        /// </summary>
        public coord RecalculateGNSSPosition(basenode node)
        {
            if (node == null)
            {
                return coord.Invalid;
            }

            if (node.CurrentPointType != PointType.GNSS)
            {
                return ((freenode)node).c;
            }

            return NodeCalculations.recalculate(this, iface.CoordinateSystem, (gpsnode)node);
        }

        /// <summary>
        /// A GNSS-only version of RecalculateNode. It writes back after any GNSS recompute without
        /// comparing coordinates, and it returns early when no data node is found.
        /// </summary>
        private void RecalculateGNSSNode(int nodeindex)
        {
            if (nodeindex < 0)
            {
                return;
            }

            if (nodeindex >= WRAP.NODE_FreenodeCount)
            {
                return;
            }

            var node = (freenode)WRAP.NODE_GetData(nodeindex, PointType.point);
            coord p2 = new coord(node.c);
            bool recalculated;
            basenode cnode;
            gpsnode gnss;

            if (node.status < 0)
            {
                return;
            }

            recalculated = false;
            if (node.c.type != (int)PointType.point)
            {
                node.recalcflag = true;
                cnode = MoreDataAtPointNumberOK(node);
                if (cnode == null)
                {
                    return;
                }

                recalculated = true;
                if (node.c.type == (int)PointType.GNSS)
                {
                    gnss = (gpsnode)cnode;
                    node.c = NodeCalculations.recalculate(this, iface.CoordinateSystem, gnss);
                }
                else
                {
                    // Derived nodes of other types are left for RecalculateNode, so nothing is
                    // written for them here.
                    recalculated = false;
                }
            }

            if (!recalculated)
            {
                return;
            }

            WRAP.NODE_ReplaceData(node, nodeindex, node, nodeindex, GetPointRecordFromFreenode(node), PointType.point, p2, this);
            Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.modified = true;
        }
    }
}
