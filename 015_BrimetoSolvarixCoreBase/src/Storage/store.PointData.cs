/*
 * Reads the point number, formatted point ID, code and notes of free nodes from the shared
 * Pointsystem, and adds new free nodes to node storage. Each accessor first checks for a null node
 * and a null Pointsystem, then reads by the node's pnr_index.
 * GetPointDataFromNodeIndexOrResectionFixed falls back to a related node when a node has no text
 * of its own. For a resection that is the original fixed node; for ptBSH it is the verify object
 * that checks the node; for GNSS it is the plane coordinate of a calibration observation, and a
 * suffix is added in the last two cases. NodeAdd builds the freenode at the next free index,
 * reserves a pending point record when point numbering is active, and adds the node to the spatial
 * index when pointsdirty is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Base.GraphicWrapper;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.SpatialIndex;
using Brimeto.Solvarix.SpatialIndex.Common;
using Brimeto.Vce.Geometry;
using Brimeto.Solvarix.CoordinateSystem;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public partial class store : IStore
    {
        /// <summary>
        /// Returns the point number text for the node's pnr_index in the current wipcontext, or an
        /// empty string when the node or Pointsystem is null.
        /// </summary>
        public string GetPointNumberFromFreenode(freenode free)
        {
            if (free == null)
            {
                return String.Empty;
            }
            if (Pointsystem == null)
            {
                return String.Empty;
            }

            return (Pointsystem.getpointnumberstring(free.pnr_index, wipcontext));
        }

        /// <summary>
        /// Uses the same guards as GetPointNumberFromFreenode, but returns the display strip format
        /// of the point ID instead of the raw number.
        /// </summary>
        public string GetFormattedPointIDfromFreenode(freenode free)
        {
            if (free == null)
            {
                return String.Empty;
            }
            if (Pointsystem == null)
            {
                return String.Empty;
            }

            return (Pointsystem.getdisplaystripformatted(free.pnr_index));
        }

        /// <summary>
        /// Returns the code stored under the node's pnr_index, or an empty string when the node or
        /// Pointsystem is missing.
        /// </summary>
        public string GetPointCodeFromFreenode(freenode free)
        {
            if (free == null)
            {
                return String.Empty;
            }
            if (Pointsystem == null)
            {
                return String.Empty;
            }

            return (Pointsystem.GetCode(free.pnr_index, false));

        }

        /// <summary>
        /// noteindex picks which note of the node's record is read; it is passed to GetNote as is,
        /// without a range check here.
        /// </summary>
        public string GetPointNoteFromFreenode(int noteindex, freenode free)
        {
            if (free == null)
            {
                return String.Empty;
            }
            if (Pointsystem == null)
            {
                return String.Empty;
            }


            return (Pointsystem.GetNote(noteindex, free.pnr_index));
        }

        /// <summary>
        /// Returns null rather than an empty record when the node or Pointsystem is missing, or
        /// when pnr_index is negative, which is taken to mean the node has no point record.
        /// </summary>
        private pointdatarec GetPointRecordFromFreenode(freenode rs)
        {
            if (rs == null)
            {
                return null;
            }
            if (Pointsystem == null)
            {
                return null;
            }
            if (rs.pnr_index < 0)
            {
                return (null);
            }

            // A new record is created for each call and filled by GetRecord through the ref
            // parameter.
            var rec = new pointdatarec();
            Pointsystem.GetRecord(ref rec, rs.pnr_index);

            return (rec);

        }

        /// <summary>
        /// getnumber selects the point number (true) or the code (false); formatted matters only
        /// when getnumber is true. An empty string means nothing could be found, neither on the
        /// node nor on its fallback.
        /// </summary>
        public string GetPointDataFromNodeIndexOrResectionFixed(int nodeindex, bool getnumber, bool formatted)
        {
            var node = GetAnyFreenode(nodeindex);

            // This loop body runs at most once: every case of the switch returns, and the break
            // after it leaves the loop, so it acts as a block that can be left early.
            while (node != null)
            {
                if (Pointsystem == null)
                {
                    return String.Empty;
                }
                string ret = string.Empty;
                if (!getnumber)
                {
                    ret = Pointsystem.GetCode(node.pnr_index, false);
                }
                else
                {
                    ret = Pointsystem.getpointnumberstring(node.pnr_index, wipcontext);
                    // Formatted text is requested only when a raw number exists, so a node without
                    // a number never gets a formatted ID.
                    if (ret != string.Empty && formatted)
                    {
                        ret = Pointsystem.getdisplaystripformatted(node.pnr_index);
                    }


                }

                if (ret != string.Empty)
                {
                    return ret;
                }
                // The fallbacks below run only when the node's own number or code came back empty.
                switch (node.c.type)
                {
                    case (byte)PointType.ptRESZ:
                        {
                            // MoreDataAtPointNumberOK supplies the resection data; when it is
                            // null, the result is empty.
                            resnode nextnoder = (resnode)MoreDataAtPointNumberOK(node);
                            if (nextnoder == null)
                            {
                                return String.Empty;
                            }

                            // The fixed node's code or number is returned without any suffix,
                            // unlike the ptBSH and GNSS cases.
                            int nodet = nextnoder.GetOriginalFixedNodeIndex();
                            var fn = GetAnyFreenode(nodet);
                            if (fn == null)
                            {
                                return String.Empty;
                            }
                            if (!getnumber)
                            {
                                return Pointsystem.GetCode(fn.pnr_index, false);
                            }
                            if (formatted)
                            {
                                return Pointsystem.getdisplaystripformatted(fn.pnr_index);
                            }
                            else
                            {
                                return Pointsystem.getpointnumberstring(fn.pnr_index, wipcontext);
                            }


                        }
                    case (byte)PointType.ptBSH:
                        {
                            // Getpointref finds the verify object whose checks reference this
                            // node's common_index, and returns that object's node index.
                            int bshref = Getpointref(node.common_index);

                            if (bshref < 0)
                            {
                                return String.Empty;
                            }
                            var node2 = GetAnyFreenode(bshref);
                            if (node2 == null)
                            {
                                return String.Empty;
                            }
                            // A backsight has no code fallback: with getnumber false the result is
                            // empty even when the referenced node was found.
                            if (!getnumber)
                            {
                                return String.Empty;
                            }
                            if (formatted)
                            {
                                ret = Pointsystem.getdisplaystripformatted(node2.pnr_index);
                            }
                            else
                            {
                                ret = Pointsystem.getpointnumberstring(node2.pnr_index, wipcontext);
                            }

                            if (String.IsNullOrEmpty(ret))
                            {
                                return String.Empty;
                            }

                            // Example: number "100" with a Verified check for this node gives
                            // "100_vft", and with a Stacked check gives "100_stk".
                            ret += this.atRef(node2, node.common_index);

                            return ret;
                        }
                    case (byte)PointType.GNSS:
                        {
                            // Only GNSS nodes without their own point record (pnr_index of -1) use
                            // the calibration fallback; a GNSS node that has a record with empty
                            // text returns empty.
                            if (node.pnr_index != -1)
                            {
                                return String.Empty;
                            }

                            int refer = Getcalibref(node.common_index);
                            if (refer < 0)
                            {
                                return String.Empty;
                            }
                            var refnode = GetAnyFreenode(refer);
                            if (refnode == null)
                            {
                                return String.Empty;
                            }

                            if (!getnumber)
                            {
                                return String.Empty;
                            }
                            if (formatted)
                            {
                                ret = Pointsystem.getdisplaystripformatted(refnode.pnr_index);
                            }
                            else
                            {
                                ret = Pointsystem.getpointnumberstring(refnode.pnr_index, wipcontext);
                            }

                            // The "_cal" suffix is added only to non-empty text. Example: plane
                            // point "25" gives "25_cal".
                            if (!String.IsNullOrEmpty(ret))
                            {
                                ret += "_cal";
                            }

                            return ret;

                        }
                }
                break;
            }
            return string.Empty;

        }

        /// <summary>
        /// Finds the first check on the reference node's verify data whose nodeindex equals index,
        /// and maps its flag to a suffix. With no verify data or no matching check the result is
        /// empty. Any flag other than Verified or Stacked gives "_unknown".
        /// </summary>
        private string atRef(freenode refnode, int index)
        {
            string ret = "";

            // The verify data is looked up by the reference node's pnr_index, not by its node
            // index.
            verifyobject nodev = WRAP.VERI_GetData(refnode.pnr_index);

            if (nodev == null)
            {
                return ret;
            }

            verifycheckrec check = nodev.checks.FirstOrDefault(it => it.nodeindex == index);
            if (check == null)
            {
                return ret;
            }

            VerifyType vef = check.flagtype;

            if (vef == VerifyType.Verified)
            {
                ret = "_vft";
            }
            else
            {
                if (vef == VerifyType.Stacked)
                {
                    ret = "_stk";
                }
                else
                {
                    ret = "_unknown";
                }
            }
            return ret;

        }

        /// <summary>
        /// Scans every verify object and its checks in list order and returns the nodeindex of the
        /// first object with a matching check. Objects with a negative nodeindex are skipped.
        /// Returns -1 when nothing matches, and the cost grows with the total number of checks.
        /// </summary>
        private int Getpointref(int common_index)
        {
            StoreWrapper.verifycollection verifycollection = WRAP.VERI_GetList;

            if (verifycollection != null)
            {
                foreach (verifyobject nodev in verifycollection)
                {
                    if (nodev != null)
                    {
                        foreach (verifycheckrec check in nodev.checks)
                        {
                            if (check != null && nodev.nodeindex > -1)
                            {
                                if (check.nodeindex == common_index)
                                {
                                    return nodev.nodeindex;
                                }
                            }

                        }
                    }
                }
            }

            return (-1);
        }

        /// <summary>
        /// Scans calibrations in list order and returns the planecoordindex of the first
        /// observation whose measuredcoordindex equals common_index. Negative measured indices
        /// never match, and -1 means no match.
        /// </summary>
        private int Getcalibref(int common_index)
        {
            List<gpscalibrec> calibrations = WRAP.CAL_GetList;
            if (calibrations != null)
            {
                foreach (gpscalibrec calib in calibrations)
                {
                    if (calib != null)
                    {
                        foreach (calibobsrec obs in calib.obs)
                        {
                            if (obs.measuredcoordindex > -1)
                            {
                                if (obs.measuredcoordindex == common_index)
                                {
                                    return obs.planecoordindex;
                                }
                            }
                        }
                    }
                }
            }

            return (-1);

        }


        /// <summary>
        /// Valid indices run from 0 to NODE_FreenodeCount minus one. Example: with 10 free nodes,
        /// index 10 or -1 returns null.
        /// </summary>
        public freenode GetAnyFreenode(int nodeindex)
        {
            if ((nodeindex < 0) || (nodeindex >= WRAP.NODE_FreenodeCount))
            {
                return (null);
            }

            return ((freenode)WRAP.NODE_GetData(nodeindex, PointType.FreeNode));
        }

        //node storage

        private int NodeAdd(coord a, ref bool newpointnumberactive, ref freenode newnode, ref pointdatarec pointrecord)
        {
            // ptREFR and ptBSH coords are added without a point record (map3d false). Every other
            // type gets one when point numbering is active.
            bool map3d = true;

            switch (a.type)
            {
                case (byte)PointType.ptREFR:
                case (byte)PointType.ptBSH:
                    map3d = false;
                    break;
                default:
                    break;
            }
            return NodeAdd(a, ref newpointnumberactive, map3d, ref newnode, ref pointrecord);
        }

        private int NodeAdd(coord a, ref bool newpointnumberactive, bool map3d, ref freenode newnode, ref pointdatarec pointrecord)
        {

            // rt and rs both start as the current free node count, which is the index the new node
            // takes. rs becomes -1 on failure, while rt is only used to reserve the pending
            // record.
            int rt;
            int rs;
            // Returns -1 before anything is created when iface is null.
            if (iface == null)
            {
                return -1;
            }
            rt = WRAP.NODE_FreenodeCount;
            rs = WRAP.NODE_FreenodeCount;

            // newnode reaches the caller through ref before storage is tried, so the caller holds
            // the object even if adding fails.
            newnode = new freenode(a, rs, this);                        
            newnode.Is2D = Model.Model.Instance.ApplicationManager.Mode2D;            
            if (map3d)
            {
                if (Pointsystem != null)
                {
                    if (Model.Model.Instance.ApplicationManager.pointnumberactive)
                    {
                        // The pending record is read by common_index before AddPendingRecord
                        // reserves a record at rt. pnr_id and newpointnumberactive are set only
                        // when that reservation returns a non-negative index; otherwise they keep
                        // their earlier values.
                        pointrecord = Pointsystem.GetPending(newnode.common_index);
                        newnode.pnr_index = Pointsystem.AddPendingRecord(rt);
                        if (newnode.pnr_index >= 0)
                        {
                            newnode.pnr_id = (byte)Model.Model.Instance.ApplicationManager.pnformat;
                            newpointnumberactive = Pointsystem.needsretrofit();
                        }
                    }
                }
            }
            // extra_index is set only for types strictly above ptFREENODE, up to the last node
            // list (hidden points, 23), and below the number of node lists. It holds the position
            // the node will take in that type's list.
            if ((int)a.type > (int)PointType.FreeNode && ((int)a.type <= (int)PointType.HiddenPoint) && (int)a.type < WRAP.NODE_AllListsCount)
            {
                newnode.extra_index = WRAP.NODE_ListCount(a.type);
            }

            try
            {
                // Only FreeNode-type coords are passed to NODE_AddData here. Other types still get
                // a freenode object and, where the rule above applies, an extra_index.
                if (a.type == (byte)PointType.FreeNode)
                {
                    WRAP.NODE_AddData(newnode, newnode, pointrecord, a.type, null, this);
                }
                // The modified flag is set for any type, but it is skipped when NODE_AddData
                // throws.
                Model.Model.Instance.ApplicationManager.modified = true;
            }
            catch (Exception x)
            {
                // On an exception the failure goes to diagnostics at System level, -1 is returned,
                // and the spatial index is left unchanged.
                rs = -1;
                diagnostics.CommonDiagnostics(x, "Add node failed[1].", DiagnosticsLevel.System);
            }


            if ((pointsdirty) && (rs > -1))
            {
                // The spatial index entry uses the node index with 2D x/y only, and it is added
                // only when pointsdirty is set.
                spatialNodeIndex.Add(new PointD(a.x, a.y), rs);

            }
            // Returns the new node's index, or -1 when iface was null or storage threw.
            return (rs);
        }


    }

}
