/*
 * Records the replacement of one node in the store so that the change can be written to a survey
 * file, read back and replayed later. The first constructor takes a type-specific snapshot of the
 * new node's data, together with the index and coordinate of the node it replaces. SaveItem and
 * the reading constructor keep the same field order. Replay looks up the old node by that index
 * and coordinate, then rebuilds a free node, GNSS node or verify node from the snapshot and swaps
 * it in through the store's wrapper.
 */
using System;
using Brimeto.Solvarix.Core.Base;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;
using Brimeto.Vce.Geometry;
using Constants = Brimeto.Solvarix.Core.Model.Constants;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public class
    recorder_replace_node : recorderitem
    {
        /// <summary>
        /// Diagnostics service taken from the dependency manager when the object is built, and used
        /// to log exceptions caught while snapshots are built or read.
        /// </summary>
        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics _diags = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
        /// <summary>
        /// Free-node index carried with the record; Replay does nothing and returns false while it
        /// is negative, as it is by default.
        /// </summary>
        protected int Freeindexval = -1;
        /// <summary>
        /// Index and coordinate of the node as it stood before replacement, which Replay uses to
        /// find that node again.
        /// </summary>
        protected compact_gfxnoderef NodeInfoToBeReplaced;

        /// <summary>
        /// Point-type byte captured with the snapshot; it picks the snapshot class when loading and
        /// the branch taken in Replay.
        /// </summary>
        private
        byte z;

        /// <summary>
        /// Builds a snapshot only when both the node and its free-node data are given. Every
        /// snapshot takes the free node's common index, coordinate and flags, plus pd.
        /// </summary>
        public
        recorder_replace_node (object theData, object freeData, pointdatarec pd, int indexVal, int findexVal, coord cToBeReplaced, store st) : base (recorderitemtype.node_replace, theData, indexVal) // note: we're insisting that the free node index stays the same
        {
            itemtype = recorderitemtype.node_replace;
            indexval = indexVal;
            Freeindexval = findexVal;
            // The base receives the raw node, but thedata is cleared so that it only ever holds a
            // rec_* snapshot, never the live node.
            thedata = null;

            basenode thenode = null;

            if (theData != null)
            {
                thenode = (basenode) theData;
            }

            if (thenode != null && freeData != null)
            {
                freenode freestruc = (freenode) freeData;
                // If the node is not one of the handled types, z is still recorded, but thedata
                // stays null through the default case.
                z = pointconv.ToByte (thenode.CurrentPointType);

                try
                {
                    switch (thenode.CurrentPointType)
                    {
                        case PointType.FreeNode:
                            thedata = new rec_node (freestruc.common_index, freestruc.c, freestruc.flags, pd);

                            break;
                        case PointType.Bearing:
                            // Each cast assumes the node's class matches its CurrentPointType; a
                            // mismatch throws and is caught and logged below, leaving thedata
                            // null.
                            bearingnode border = (bearingnode) theData;
                            rec_bearingnode rb = new rec_bearingnode (freestruc.common_index, freestruc.c, freestruc.flags,
                                                                      pd, border, st);
                            thedata = rb;

                            break;
                        case PointType.Bilateration:
                            bilatnode bpd = (bilatnode) theData;
                            rec_bilatnode rbl = new rec_bilatnode (freestruc.common_index, freestruc.c, freestruc.flags, pd, bpd, st);
                            thedata = rbl;

                            break;

                        case PointType.Chain:
                            chainnode ccpd = (chainnode) theData;
                            rec_chainnode cc = new rec_chainnode (freestruc.common_index, freestruc.c, freestruc.flags, pd, ccpd, st);
                            thedata = cc;

                            break;

                        case PointType.Normal:
                            normalnode ipd = (normalnode) theData;
                            rec_normalnode rn = new rec_normalnode (freestruc.common_index, freestruc.c, freestruc.flags, pd, ipd, st);
                            thedata = rn;

                            break;

                        case PointType.kshape:
                            constructnode csd = (constructnode) theData;
                            rec_constructnode rc = new rec_constructnode (freestruc.common_index, freestruc.c, freestruc.flags, pd, csd, st);
                            thedata = rc;

                            break;

                        case PointType.Extend:
                            extendnode epd = (extendnode) theData;
                            rec_extendnode ext = new rec_extendnode (freestruc.common_index, freestruc.c, freestruc.flags, pd, epd, st);
                            thedata = ext;

                            break;

                        case PointType.GNSS:
                            gpsnode gp = (gpsnode) theData;
                            // The GNSS snapshot stores the node's grec record instead of the node
                            // and the store.
                            rec_gpsnode grec = new rec_gpsnode (freestruc.common_index, freestruc.c, freestruc.flags, pd, gp.grec);
                            thedata = grec;

                            break;

                        case PointType.VerifyGPS:
                            verifygpsnode vgpsd = (verifygpsnode) theData;
                            // No verify parcel is given to the verify snapshot.
                            rec_vgpsnode vgrec = new rec_vgpsnode (freestruc.common_index, freestruc.c, freestruc.flags, pd, vgpsd.grec, (verify_parcel) null);
                            thedata = vgrec;

                            break;

                        case PointType.HiddenPoint:
                            hiddenpointnode hpd = (hiddenpointnode) theData;
                            rec_hiddennode hpn = new rec_hiddennode (freestruc.common_index, freestruc.c, freestruc.flags, pd, hpd, st);
                            thedata = hpn;

                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Logged with an empty message at Low level; construction goes on, so the
                    // description and NodeInfoToBeReplaced are still set.
                    _diags.CommonDiagnostics (ex, "", DiagnosticsLevel.Low);
                }
            }

            // For indexVal 12 this gives "Replace node:12".
            description = "Replace node:" + indexval.ToString ();
            NodeInfoToBeReplaced = new compact_gfxnoderef (indexval, cToBeReplaced);
        }

        /// <summary>
        /// Reads fields in the order SaveItem writes them: base data, index, free index, type byte,
        /// typed snapshot, then the node reference.
        /// </summary>
        public
        recorder_replace_node (surveyreader sr) : base (sr)
        {
            itemtype = recorderitemtype.node_replace;
            indexval = sr.ReadInteger ();
            Freeindexval = sr.ReadInteger ();
            thedata = null;
            z = sr.ReadByte ();

            try
            {
                // The type byte alone decides which snapshot reader takes the bytes that follow.
                switch (pointconv.FromByte (z))
                {
                    case PointType.FreeNode:
                        thedata = new rec_node (sr);

                        break;
                    case PointType.Bearing:
                        thedata = new rec_bearingnode (sr);

                        break;
                    case PointType.Bilateration:
                        thedata = new rec_bilatnode (sr);

                        break;

                    case PointType.Chain:
                        thedata = new rec_chainnode (sr);

                        break;

                    case PointType.Normal:
                        thedata = new rec_normalnode (sr);

                        break;

                    case PointType.kshape:
                        thedata = new rec_constructnode(sr);

                        break;

                    case PointType.Extend:
                        thedata = new rec_extendnode (sr);

                        break;

                    case PointType.GNSS:
                        thedata = new rec_gpsnode (sr);

                        break;

                    case PointType.VerifyGPS:
                        thedata = new rec_vgpsnode (sr);

                        break;

                    case PointType.HiddenPoint:
                        thedata = new rec_hiddennode (sr);

                        break;
                    default:
                        thedata = null;

                        break;
                }

                // Read last because SaveItem writes it after the snapshot. If an exception is
                // thrown before this point, it stays null, and Replay then returns false.
                NodeInfoToBeReplaced = new compact_gfxnoderef (sr);
            }
            catch (Exception ex)
            {
                _diags.CommonDiagnostics (ex,
                                          "", DiagnosticsLevel.Low);
            }

            // Description is set even when reading failed.
            description = "Replace node:" + indexval.ToString ();
        }

        public override
        string Description
        {
            get
            {
                coord c = default (coord);

                // Every snapshot is handled through rec_node, so its common index, coordinate and
                // type are available whatever the subtype.
                rec_node node = (rec_node) thedata;

                // Without a snapshot only the index is known, as in "Replace node:12".
                if (node == null)
                {
                    return base.Description;
                }

                // Copies the coordinate into a local so that formatting does not touch the
                // snapshot.
                c.copyfrom (node.c);

                // With index 12, common index 7 and a free-node snapshot, this gives the node-type
                // name, then "[12] {7}", then the E:, N: and L: values formatted with "F2".
                return ("Replace " + SolvarixString.getnodename ((int) node.MyType) + " [" + indexval.ToString () + "] {" + node.commonindex.ToString () + "} " + c.ToENLstring ("F2", "E:", "N:", "L:"));
            }
        }

        /// <summary>
        /// The write order here must match the reading constructor exactly, or later items in the
        /// file would be misread.
        /// </summary>
        public override
        void SaveItem (surveywriter sw)
        {
            base.SaveItem (sw);

            sw.Write (indexval);
            sw.Write (Freeindexval);

            rec_node node = (rec_node) thedata;

            if (node != null)
            {
                // The type is taken from the snapshot's MyType, not from z, so the saved byte
                // always matches the data written after it.
                sw.Write (pointconv.ToByte (node.MyType));
                node.WriteAllData (sw);
            }
            else
            {
                // Without a snapshot the type byte is still written (255, read back as no type), so
                // the reader takes no node data and stays in step.
                sw.Write (pointconv.ToByte (PointType.undefined));
            }

            // Written after the snapshot in every case, matching the reader.
            NodeInfoToBeReplaced.Write (sw);
        }

        /// <summary>
        /// Returns true only when the old node is found, its free node exists, a snapshot is
        /// present and the saved type is FreeNode, GNSS or VerifyGPS. Any other recorded type, such
        /// as Bearing or Chain, returns false.
        /// </summary>
        public override bool Replay (ISolvarix pm, store st)
        {
            // When the replay diagnostic flag is on, each handled item is traced.
            bool lpDiag = Constants.ReplayDiag;

            if (lpDiag) tempdiag ("**recorder_replace_node --HANDLED--");

            // The free index is checked against zero, so a record built with findexVal -1 is
            // skipped and falls through to the final return false.
            int nodeCount = Freeindexval;
            int nc = 0;

            if (nodeCount >= nc)
            {
                if (NodeInfoToBeReplaced != null)
                {
                    int indexOfOldNode = -1;

                    // Fast path: if the node at the recorded index still has the same coordinate
                    // and type, it is the one to replace.
                    coord cactual = st.coordAtIndex (indexval);

                    if (cactual.IdenticalCoordAndType (NodeInfoToBeReplaced.c.AsCoord) == true)
                    {
                        indexOfOldNode = indexval;
                    }

                    if (indexOfOldNode < 0)
                    {
                        // Otherwise the store is searched for the recorded coordinate; a negative
                        // result means the node is gone.
                        indexOfOldNode = st.NodeExistsReverse (NodeInfoToBeReplaced.c.AsCoord);
                    }

                    if (indexOfOldNode >= 0)
                    {
                        if (thedata != null)
                        {
                            // The old free node provides the point-record index, id and extra
                            // index that the new node inherits.
                            freenode olfreenode = (freenode) st.WRAP.NODE_GetData (indexOfOldNode, PointType.FreeNode);

                            if (olfreenode != null)
                            {
                                freenode newfreenode = null;

                                // Placeholder record kept when the snapshot carries no point data.
                                pointdatarec newdata = new pointdatarec (-1, -1);
                                rec_node thec = (rec_node) thedata;

                                try
                                {
                                    if (thec.pointData != null)
                                    {
                                        // Copies the snapshot's point number, code, notes and
                                        // strings into a fresh record tied to the old node's
                                        // index.
                                        newdata = new pointdatarec (thec.pointData.point_number,
                                                                    thec.pointData.point_number_string,
                                                                    thec.pointData.point_code, thec.pointData.note1,
                                                                    thec.pointData.note2, thec.pointData.note3,
                                                                    thec.pointData.strings,
                                                                    "", indexOfOldNode);

                                        // The range entry uses the string number in alphanumeric
                                        // point systems and the numeric number otherwise, so point
                                        // 105 is added as "105".
                                        string olt_nt = st.Pointsystem.is_alphanumeric==true ? thec.pointData.point_number_string: thec.pointData.point_number.ToString (); ;

                                        // Overwrites the point record at the old free node's slot
                                        // rather than adding a new one, then registers the number
                                        // in the used range. Failures here are ignored and
                                        // replacement continues.
                                        st.Pointsystem.ReplaceRecord (newdata, olfreenode.pnr_index);
                                        st.Pointsystem.AddToRange (olt_nt,st.Pointsystem.is_alphanumeric); 
                                    }
                                }
                                catch
                                {
                                }

                                // z, not the snapshot's own type, picks the kind of node that is
                                // rebuilt.
                                switch (pointconv.FromByte (z))
                                {
                                    case PointType.FreeNode:
                                        rec_node node = (rec_node) thedata;
                                        // The new free node keeps the old node's index and
                                        // bookkeeping indices but takes the snapshot's coordinate
                                        // and flags.
                                        newfreenode = new freenode (node.c.AsCoord, indexOfOldNode, st);
                                        newfreenode.pnr_index = olfreenode.pnr_index;
                                        newfreenode.pnr_id = olfreenode.pnr_id;
                                        newfreenode.extra_index = olfreenode.extra_index;
                                        newfreenode.flags = node.flags;
                                        st.WRAP.NODE_ReplaceData (newfreenode, indexOfOldNode, newfreenode,
                                                                  indexOfOldNode, newdata, PointType.FreeNode,
                                                                  NodeInfoToBeReplaced.c.AsCoord, st);

                                        // WARNING.... IF THIS WAS A VERIFY OR GPS NODE, WE ARE SIMPLY REPLACING IT WITH A FREE NODE
                                        return true;

                                    case PointType.GNSS:
                                        rec_gpsnode rgrec = (rec_gpsnode) thedata;
                                        newfreenode = new freenode (rgrec.c.AsCoord, indexOfOldNode, st);
                                        newfreenode.pnr_index = olfreenode.pnr_index;
                                        newfreenode.pnr_id = olfreenode.pnr_id;
                                        newfreenode.extra_index = olfreenode.extra_index;
                                        newfreenode.flags = rgrec.flags;

                                        // The GPS record is rebuilt from the snapshot and given
                                        // the old node's index. It is stored at the old free
                                        // node's extra index, so the free node and its GPS data
                                        // stay linked.
                                        gpsnode grecout = new gpsnode (rgrec.gpscrec);
                                        grecout.common_index = indexOfOldNode;
                                        st.WRAP.NODE_ReplaceData (grecout, olfreenode.extra_index, newfreenode,
                                                                  indexOfOldNode, newdata, PointType.GNSS,
                                                                  NodeInfoToBeReplaced.c.AsCoord, st);

                                        return true;

                                    case PointType.VerifyGPS:
                                        rec_vgpsnode rvgrec = (rec_vgpsnode) thedata;
                                        newfreenode = new freenode (rvgrec.c.AsCoord, indexOfOldNode, st);
                                        newfreenode.pnr_index = olfreenode.pnr_index;
                                        newfreenode.pnr_id = olfreenode.pnr_id;
                                        newfreenode.extra_index = olfreenode.extra_index;
                                        newfreenode.flags = rvgrec.flags;

                                        // A verify node wraps a GPS node rebuilt the same way, and
                                        // is stored at the same extra index.
                                        gpsnode gprec = new gpsnode (rvgrec.gpscrec);
                                        gprec.common_index = indexOfOldNode;
                                        verifygpsnode gpsrec = new verifygpsnode (gprec);
                                        st.WRAP.NODE_ReplaceData (gpsrec, olfreenode.extra_index, newfreenode,
                                                                  indexOfOldNode, newdata, PointType.VerifyGPS,
                                                                  NodeInfoToBeReplaced.c.AsCoord, st);

                                        return true;

                                    default:
                                        // Snapshot types without a branch here are not replayed.
                                        return false;
                                }
                            }
                            else
                            {
                                // Each of the following false returns means a required lookup or
                                // piece of data was missing: the old free node, the snapshot, the
                                // old node, or the node reference.
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            return false;
        }
    }
}
