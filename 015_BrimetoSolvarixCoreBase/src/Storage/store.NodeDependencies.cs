using Brimeto.GeodeticXWrapper;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Core.Base.GraphicWrapper;
using Brimeto.Vce.Geometry;
using Brimeto.Solvarix.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Tools;
namespace Brimeto.Solvarix.Core.Base.Storage
{
    public partial class store : IStore
    {
        private void NODE_SetFreenodepos(int index)
        {
            basenode newnode;
            resnode resnode = null;
            if (index >= WRAP.NODE_FreenodeCount || index < 0)
            {
                return;
            }

            freenode fnode = (freenode)WRAP.NODE_GetData(index, PointType.FreeNode);
            if (fnode.status < 0)
            {
                return;
            }

            coord co = new coord(fnode.c);
            bool ok = false;
            // GNSS (geo) coordinates are left untouched; only resection (line-referenced) coordinates are recomputed
            // and written back.
            if (fnode.c.type != (int)PointType.GNSS)
            {
                fnode.recalcflag = true;
                // The node is flagged for recalculation before its source data are read.
                newnode = MoreDataAtPointNumberOK(fnode);
                // Only a lineref coordinate is assumed to carry a resection record, which the cast
                // below relies on.
                if (fnode.c.type == (int)PointType.Resection)
                {
                    ok = true;
                    resnode = (resnode)newnode;
                    fnode.c = resnode.recalculate(this);
                }
            }

            if (ok)
            {
                // The position from before the recalculation is passed along with the updated node
                // so the store can tell where the point was.
                WRAP.NODE_ReplaceData(
                    fnode,
                    index,
                    fnode,
                    index,
                    GetPointRecordFromFreenode(fnode),
                    PointType.FreeNode,
                    co,
                    this);
                // The modified flag is set only when a position was actually rewritten.
                Model.Model.Instance.ApplicationManager.modified = true;
            }
        }
        private void NODE_SetNodespos(int index)
        {
            coord co;
            if (index >= WRAP.NODE_FreenodeCount || index < 0)
            {
                return;
            }

            freenode fnode = (freenode)WRAP.NODE_GetData(index, PointType.FreeNode);
            co = new coord(fnode.c);
            // Sets the node type to 1 and writes the node back at the same index, keeping the old
            // coordinate as the previous position.
            fnode.mytype = 1;
            WRAP.NODE_ReplaceData(
                fnode,
                index,
                fnode,
                index,
                GetPointRecordFromFreenode(fnode),
                PointType.FreeNode,
                co,
                this);
        }

        /// <summary>
        /// Sets the wolrd normal
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="nodeStart">The node start.</param>
        /// <param name="nodeEnd">The node end.</param>
        /// <returns>The <see cref="NormalNode"/>.</returns>
        public NormalNode CalculateNormal(int index, int nodeStart, int nodeEnd)
        {
            freenode fnStart = null;
            freenode fnEnd = null;
            freenode fnNode = (freenode)this.NODE_GetData(index, PointType.FreeNode);
            fnStart = (freenode)this.NODE_GetData(nodeStart, PointType.FreeNode);
            fnEnd = (freenode)this.NODE_GetData(nodeEnd, PointType.FreeNode);
            if (fnNode == null || fnStart == null || fnEnd == null)
            {
                return null;
            }

            CoordinateModel np;
            SolvarixCogo.Normal(Parser.Parse(fnStart.c), Parser.Parse(fnEnd.c), Parser.Parse(fnNode.c), out np);

            // A foot outside the start-end segment gives no normal node, so callers receive null
            // both for missing nodes and for feet off the line.
            if (geometry.PointOnLine(Parser.Parse(np), fnStart.c, fnEnd.c) == false)
            {
                return null;
            }

            // The construction holds the start, end and measured node indices, the measured
            // point's coordinate and the computed foot.
            NormalNode nn = new NormalNode(new normalnode(nodeStart, nodeEnd, index), fnNode.c, Parser.Parse(np));

            return nn;
        }

        /// <summary>
        /// Sets the distances.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="nodeStart">The node start.</param>
        /// <param name="nodeEnd">The node end.</param>
        /// <returns>The <see cref="bilatnode"/>.</returns>
        public bilatnode CalculateDistances(int index, int nodeStart, int nodeEnd)
        {
            freenode fnStart;
            freenode fnEnd;

            freenode fnode = (freenode)this.NODE_GetData(index, PointType.FreeNode);
            fnStart = (freenode)NODE_GetData(nodeStart, PointType.FreeNode);
            fnEnd = (freenode)NODE_GetData(nodeEnd, PointType.FreeNode);

            if (fnode == null || fnStart == null || fnEnd == null)
            {
                return null;
            }

            double ds, de;
            // Both distances are 3D; for example, a point at (3,4,0) with start at (0,0,0) gives
            // ds = 5.
            ds = SolvarixCogo.Distancexyz(Parser.Parse(fnode.c), Parser.Parse(fnStart.c));
            de = SolvarixCogo.Distancexyz(Parser.Parse(fnode.c), Parser.Parse(fnEnd.c));
            return new bilatnode(nodeStart, ds, nodeEnd, de, true);
        }

        /// <summary>
        /// Check for endpoint of construction nodes.
        /// </summary>
        /// <param name="index">The index to check.</param>
        /// <param name="list">The list of depending points if there are any.</param>
        /// <returns>True or False.</returns>
        private bool FNODE_CheckEndpoint(int index, ref List<int> list)
        {
            bool found = false;
            // Scans every freenode on each call, so a full recursive walk costs one scan per
            // dependent found.
            for (int i = 0; i < WRAP.NODE_FreenodeCount; i++)
            {
                try
                {
                    // A node is never reported as its own dependent.
                    if (i == index)
                    {
                        continue;
                    }

                    freenode fn = (freenode)WRAP.NODE_GetData(i, PointType.FreeNode);
                    if (fn.status < 0)
                    {
                        continue;
                    }

                    // The type-specific record is read only to ask whether it was built from
                    // index; node types not listed below never count as dependents.
                    basenode dd = MoreDataAtPointNumberOK(fn);
                    bool newIndex = false;
                    switch (fn.mytype)
                    {
                        case (int)PointType.Bilateration:
                            newIndex = ((bilatnode)dd).childof(index);
                            break;
                        case (int)PointType.Bearing:
                            newIndex = ((bearingnode)dd).childof(index);
                            break;
                        case (int)PointType.Chain:
                            newIndex = ((chainnode)dd).childof(index);
                            break;
                        case (int)PointType.Normal:
                            newIndex = ((normalnode)dd).childof(index);
                            break;
                        case (int)PointType.Construct:
                            newIndex = ((constructnode)dd).childof(index);
                            break;
                        case (int)PointType.Extend:
                            newIndex = ((extendnode)dd).childof(index);
                            break;
                        case (int)PointType.HiddenPoint:
                            newIndex = ((hiddenpointnode)dd).childof(index);
                            break;
                        case (int)PointType.Resection:
                            newIndex = ((resnode)dd).childof(index);
                            break;
                        case (int)PointType.TotalStation:
                            newIndex = ((totstnnode)dd).childof(index);
                            break;
                        default:
                            break;
                    }

                    if (newIndex)
                    {
                        // Keeps the list free of duplicates, which is what lets the recursive walk
                        // in ListAllDependencies terminate on shared or cyclic dependencies.
                        if (!list.Contains(i))
                        {
                            list.Add(i);
                        }

                        found = true;
                    }
                }
                catch (Exception xc)
                {
                    this.diagnostics.CommonDiagnostics(xc, string.Empty, DiagnosticsLevel.Critical);
                    // One failing node clears the result for the whole scan, although indices
                    // already added to the list stay there.
                    found = false;
                }
            }

            return found;
        }

        /// <summary>
        /// Get the dependencies
        /// </summary>
        /// <param name="index">Index of the source node</param>
        /// <param name="list">List of target nodes</param>
        /// <param name="recursive">Is the detection recursive?</param>
        public void ListAllDependencies(int index, ref List<int> list, bool recursive)
        {
            // A false result ends the search before any recursion, and it is also false when any
            // node read in the scan threw, even if dependents were found earlier in that scan.
            if (FNODE_CheckEndpoint(index, ref list) == false)
            {
                return;
            }

            if (recursive == false)
            {
                return;
            }

            // The loop bound is re-read every pass, so indices appended by FNODE_CheckEndpoint are
            // scanned in turn, giving a breadth-first walk of all descendants; duplicates are
            // never added, so the walk stops once no new dependents appear.
            for (int i = 0; i < list.Count; i++)
            {
                FNODE_CheckEndpoint(list[i], ref list);
            }
        }

        /// <summary>
        /// Removes the endpoint list.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <param name="collection">The collection.</param>
        /// <param name="recursive">if set to <c>true</c> [recursive].</param>
        private void FNODE_RemoveEndpointlist(List<int> list, ref List<int> collection, bool recursive)
        {
            foreach (int index in list)
            {
                this.ListAllDependencies(index, ref collection, recursive);
            }
        }

        /// <summary>
        /// Removes the node at index together with the nodes built from it (with recursive, also
        /// the nodes built from those).
        /// </summary>
        private void FNODE_RemoveEndpoint(int index, bool recursive)
        {
            List<int> collection = new List<int> { index };
            this.FNODE_RemoveEndpointlist(new List<int> { index }, ref collection, recursive);
            this.REA_DeleteNodes_Entry(collection);
        }

        /// <summary>
        /// Removes the controlpointsAndPoints from store.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="recursive">if set to <c>true</c> [recursive].</param>
        private void FNODE_RemoveEndpointcontp(int index, bool recursive)
        {
            if (index >= this.WRAP.NODE_FreenodeCount || index < 0)
            {
                return;
            }

            // Recording is turned off around the bulk removal and the previous state is restored
            // afterwards; nothing here restores it if a removal throws.
            bool oldstate = this.WRAP.RecordingEnabled;
            this.WRAP.RecordingEnabled = false;
            // Every node from index to the end is processed, not just index, and the bound is
            // re-read because removals can change the count.
            for (int i = index; i < this.WRAP.NODE_FreenodeCount; i++)
            {
                this.FNODE_RemoveEndpoint(i, recursive);
            }

            this.WRAP.RecordingEnabled = oldstate;
            // The map is redrawn only when the application is not already flagged as modified.
            if (Model.Model.Instance.ApplicationManager.modified == false)
            {
                this.iface.RedrawMap(RedrawMapMode.FromFilteringUpdate);
            }
        }

        /// <summary>
        /// Add GIS object to the PM store but don't send the object to GIS surface. This method is for advanced use.
        /// </summary>
        /// <param name="gr">The graphics object to save in PM store.</param>
        /// <returns>The index of the PT.</returns>
        /// <remarks>Sets latest recording index in pmstore. Can be used for drawing new graphic side by side.</remarks>
        public int REA_AddGraphicWithoutGIS(graphics gr)
        {
            // Every add path except AddGraphicWithoutGIS_Silent marks the application as modified.
            int index = this.REA_storenewgraphic(gr);

            Model.Model.Instance.ApplicationManager.modified = true;
            return index;
        }

        /// <summary>
        /// Add GIS object to the PM store but don't send the object to GIS surface. This method is for advanced use.
        /// </summary>
        /// <param name="gr">The graphics object to save in PM store.</param>
        /// <param name="tablename">The GIS object name or table name of the end entity.</param>
        /// <returns>The index of the PT.</returns>
        /// <remarks>Sets latest recording index in pmstore. Can be used for drawing new graphic side by side.</remarks>
        public int REA_AddGraphicWithOrWithoutGIS(graphics gr, string tablename)
        {
            int index = this.REA_AddGraphicWithoutGIS(gr);

            // An empty table name stores the graphic without any GIS request.
            if (string.IsNullOrEmpty(tablename))
            {
                return index;
            }

            if (gr != null)
            {
                this.diagnostics.CommonEvent("StoreNewGISData: " + gr.id.ToString(), null);
            }

            // The add request is sent even if the store returned a negative index, since this
            // overload does not check it.
            this.iface.SendGISaddRequest(index, tablename);
            return index;
        }

        /// <summary>
        /// Add GIS object to the PM store but don't send the object to GIS surface. This method is for advanced use.
        /// </summary>
        /// <param name="gr">The graphics object to save in PM store.</param>
        /// <param name="esc">esc object.</param>
        /// <param name="closeGraphicAutomatic">if set to <c>true</c> [close graphic automatic].</param>
        /// <returns>The index of the End definition.</returns>
        /// <remarks>
        /// Sets latest recording index in pmstore.
        /// Can be used for drawing new graphic side by side.
        /// </remarks>
        public int REA_AddGraphicWithOrWithoutGIS(graphics gr, escode esc, bool closeGraphicAutomatic)
        {
            int index = this.REA_AddGraphicWithoutGIS(gr);

            // Send event to corresponding ESCODE object. This is based on PDMP-2256.
            this.iface.Send_ESrecord_Event(escoderecordtype.EndDefintion, esc.Name, -1);

            // The end-definition event has already been sent by this point, so it fires even when
            // the graphic is closed automatically or could not be stored.
            if (closeGraphicAutomatic || index < 0)
            {
                return index;
            }

            if (esc.HasGIS == false
                || string.IsNullOrEmpty(esc.GISname))
            {
                return index;
            }

            if (this.iface.GisMain.HasGisDefinition(esc.GISname) == false)
            {
                return index;
            }

            // Unlike the table-name overload, gr is not null-checked here, so a null graphic that
            // still yields a non-negative index fails at this line.
            this.diagnostics.CommonEvent("StoreNewGISData: " + gr.id.ToString(), null);

            // We need to create new GIS object and there is new PM TP
            if (esc.GisRecordModel == null)
            {
                this.iface.SendGISaddRequest(index, esc.GISname);
            }
            else
            {
                // Existing object must be recreated in GIS map when PT is updated to PM store.
                this.iface.SendGISaddExistingRequest(index, esc.GISname, esc);
            }

            return index;
        }

        /// <summary>
        /// Add GIS object to the PM store but don't send the object to GIS surface. This method is for advanced use.
        /// </summary>
        /// <param name="gr">The graphics object to save in PM store.</param>
        /// <returns>The index of the PT.</returns>
        /// <remarks>Sets latest recording index in pmstore. Can be used for drawing new graphic side by side.</remarks>
        public int AddGraphicWithoutGIS_Silent(graphics gr)
        {
            // Stores the graphic without setting the modified flag, so saving is not prompted by
            // this add.
            int index = this.REA_storenewgraphic(gr);
            return index;
        }
    }
}
