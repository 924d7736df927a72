/*
 * Records node additions and removals as journal items that can be written to and read back from a
 * survey stream. The live-object constructor of each item builds a rec_node record from the node
 * and its point data, and the reader constructor rebuilds the same record from a surveyreader.
 * SaveItem writes the base fields, then the index, then a point-type byte and the record's data,
 * and reading takes them back in that order. Only the add item can be replayed, through the
 * record's ReplayCreate; the remove item reports that it is unhandled and returns false.
 */
using System;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Core.Model;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    /// <summary>
    /// Journal item for a node addition, keeping a type-specific rec_node subclass in thedata so
    /// the node can be recreated on replay.
    /// </summary>
    public class recorder_add_node : recorderitem
    {
        private readonly IDiagnostics.IDiagnostics diag;
        /// <summary>
        /// theData is the node itself, whose point type picks the record class, and freeData
        /// supplies the common index, coordinate and flags shared by every record; verparcel is
        /// only used for VerifyGPS nodes.
        /// </summary>
        public recorder_add_node(object theData, object freeData, pointdatarec pd, int indexVal, verify_parcel verparcel, store st)
        {
            basenode? node = null;
            freenode? fn = null;
            rec_vgpsnode? rec_gps;
            diag = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            itemtype = recorderitemtype.node_add;
            // These are casts rather than conversions, so a null argument gives a null reference
            // here instead of throwing.
            node = (basenode)theData;
            fn = (freenode)freeData;
            indexval = indexVal;
            thedata = null;

            // If either argument is null, thedata stays null, so Replay returns false and SaveItem
            // writes only the base fields, the index and a no-type byte.
            if (node != null && fn != null)
            {
                try
                {
                    // Each case casts theData again to the subclass named by the point type; if
                    // the object is not that subclass the cast throws InvalidCastException, which
                    // the catch below reports, leaving thedata null.
                    switch (node.CurrentPointType)
                    {
                        case PointType.FreeNode:
                            thedata = new rec_node(fn.common_index, fn.c, fn.flags, pd);
                            break;

                        case
                        PointType.Bearing:
                            bearingnode bnode = (bearingnode)theData;
                            rec_bearingnode rec_bearing;
                            rec_bearing = new rec_bearingnode(fn.common_index, fn.c, fn.flags, pd, bnode, st);
                            thedata = rec_bearing;
                            break;

                        case PointType.Bilateration:
                            bilatnode bilnode = (bilatnode)theData;
                            rec_bilatnode rec_bilat;
                            rec_bilat = new rec_bilatnode(fn.common_index, fn.c, fn.flags, pd, bilnode, st);
                            thedata = rec_bilat;
                            break;

                        case PointType.Chain:
                            chainnode cnode = (chainnode)theData;
                            rec_chainnode rec_chain;
                            rec_chain = new rec_chainnode(fn.common_index, fn.c, fn.flags, pd, cnode, st);
                            thedata = rec_chain;
                            break;

                        case PointType.Normal:
                            normalnode nnode = (normalnode)theData;
                            rec_normalnode rec_normal;
                            rec_normal = new rec_normalnode(fn.common_index, fn.c, fn.flags, pd, nnode, st);
                            thedata = rec_normal;
                            break;

                        case PointType.Construct:
                            constructnode ccnode = (constructnode)theData;
                            rec_constructnode rec_construct;
                            rec_construct = new rec_constructnode(fn.common_index, fn.c, fn.flags, pd, ccnode, st);
                            thedata = rec_construct;
                            break;

                        case PointType.Extend:
                            extendnode exnode = (extendnode)theData;
                            rec_extendnode rec_extend;
                            rec_extend = new rec_extendnode(fn.common_index, fn.c, fn.flags, pd, exnode, st);
                            thedata = rec_extend;
                            break;

                        // GNSS and VerifyGPS records take the node's grec instead of the node and
                        // do not receive st.
                        case PointType.GNSS:
                            gpsnode gpnode = (gpsnode)theData;
                            rec_gpsnode rec_gps1;
                            rec_gps1 = new rec_gpsnode(fn.common_index, fn.c, fn.flags, pd, gpnode.grec);
                            thedata = rec_gps1;
                            break;

                        case PointType.VerifyGPS:
                            verifygpsnode vnode = (verifygpsnode)theData;
                            rec_gps = new rec_vgpsnode(fn.common_index, fn.c, fn.flags, pd, vnode.grec, verparcel);
                            thedata = rec_gps;
                            break;

                        case PointType.HiddenPoint:
                            hiddenpointnode hpn = (hiddenpointnode)theData;
                            rec_hiddennode rec_hpn;
                            rec_hpn = new rec_hiddennode(fn.common_index, fn.c, fn.flags, pd, hpn, st);
                            thedata = rec_hpn;
                            break;

                        // Point types without a case leave thedata null, so this item later saves
                        // with the no-type byte and replays as false.
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // A failure in any record constructor is reported and swallowed, so the item
                    // is still built, with null data.
                    diag.CommonDiagnostics(ex);
                }
            }

            description = "Add node:" + indexval;
        }

        /// <summary>
        /// Reads the fields in the same order SaveItem writes them: base fields through base(sr),
        /// the index, one type byte, and then, if that byte names a known type, the record's own
        /// data.
        /// </summary>
        public recorder_add_node(surveyreader sr) : base(sr)
        {
            diag = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            byte b;
            thedata = null;
            itemtype = recorderitemtype.node_add;
            // For example an index of 12 read here gives the description "Add node:12".
            indexval = sr.ReadInteger();
            b = sr.ReadByte();
            try
            {
                // The byte picks which record class parses the rest of the stream, so a record's
                // MyType has to map back to the class that wrote it or the following reads go out
                // of step.
                switch (pointconv.FromByte(b))
                {
                    case PointType.FreeNode:
                        thedata = new rec_node(sr);
                        break;

                    case PointType.Bearing:
                        thedata = new rec_bearingnode(sr);
                        break;

                    case PointType.Bilateration:
                        thedata = new rec_bilatnode(sr);
                        break;

                    case PointType.Chain:
                        thedata = new rec_chainnode(sr);
                        break;

                    case PointType.Normal:
                        thedata = new rec_normalnode(sr);
                        break;

                    case PointType.Construct:
                        thedata = new rec_constructnode(sr);
                        break;

                    case PointType.Extend:
                        thedata = new rec_extendnode(sr);
                        break;

                    case PointType.GNSS:
                        thedata = new rec_gpsnode(sr);
                        break;

                    case PointType.VerifyGPS:
                        thedata = new rec_vgpsnode(sr);
                        break;
                    case PointType.HiddenPoint:
                        thedata = new rec_hiddennode(sr);
                        break;
                    // An unknown byte, including the no-type byte, reads no record data.
                    default:
                        thedata = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                diag.CommonDiagnostics(ex);
            }

            description = "Add node:" + indexval;
        }

        /// <summary>
        /// Writes base fields, index, type byte and record data, which is the layout the reader
        /// constructor expects.
        /// </summary>
        public override void SaveItem(surveywriter sw)
        {
            rec_node? tnode;
            base.SaveItem(sw);
            sw.Write(indexval);
            tnode = (rec_node?)thedata;
            if (tnode != null)
            {
                sw.Write(pointconv.ToByte(tnode.MyType));
                tnode.WriteAllData(sw);
            }
            else
            {
                // Without a record the type byte is still written (255, read back as no type), so
                // the reader takes no node data and stays in step.
                sw.Write(pointconv.ToByte(PointType.undefined));
            }
        }

        /// <summary>
        /// Succeeds only when a record was built or read and its ReplayCreate on st returns true;
        /// pm is not used.
        /// </summary>
        public override bool Replay(ISolvarix pm, store st)
        {
            rec_node? tnode;
            tnode = (rec_node?)thedata;
            if (Constants.ReplayDiag)
            {
                tempdiag("**recorder_add_node --HANDLED--");
            }

            return tnode != null && tnode.ReplayCreate(st);
        }
    }

    /// <summary>
    /// Journal item for a node removal, keeping a plain rec_node of the removed node's index,
    /// coordinate and flags.
    /// </summary>
    public class recorder_remove_node : recorderitem
    {
        private readonly IDiagnostics.IDiagnostics diag;
        /// <summary>
        /// The base constructor gets the item type, the node and the index; the cast below then
        /// needs theData to be a freenode.
        /// </summary>
        public recorder_remove_node(object theData, int indexVal, pointdatarec pd) : base(recorderitemtype.node_remove, theData, indexVal)
        {
            diag = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            freenode? fn;
            fn = (freenode)theData;
            thedata = new rec_node(fn.common_index, fn.c, fn.flags, pd);
            description = "Remove node:" + indexval;
        }

        /// <summary>
        /// Does not pass sr to the base, so it reads nothing before the index.
        /// </summary>
        public recorder_remove_node(surveyreader sr)
        {
            diag = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            itemtype = recorderitemtype.node_remove;
            indexval = sr.ReadInteger();
            try
            {
                // The type byte is read only to move past it; the data is always parsed as a plain
                // rec_node whatever type it names.
                sr.ReadByte();
                thedata = new rec_node(sr);
            }
            catch (Exception ex)
            {
                diag.CommonDiagnostics(ex);
            }

            description = "Remove node:" + indexval;
        }

        /// <summary>
        /// With a record, the text includes the node-type name and the coordinate formatted with
        /// one decimal and E:, N:, L: labels; without one it falls back to the index alone.
        /// </summary>
        public override string Description
        {
            get
            {
                rec_node? tnode = (rec_node?)thedata;
                if (tnode != null)
                {
                    // The coordinate's type byte is converted to a PointType and then to int for
                    // both the coord and the name lookup.
                    coord tcoord = new coord(tnode.c.x, tnode.c.y, tnode.c.z, (int)pointconv.FromByte(tnode.c.type));
                    return "Remove " + Brimeto.Solvarix.Tools.SolvarixString.getnodename((int)pointconv.FromByte(tnode.c.type)) + " [" + indexval + "] " + tcoord.ToENLstring("F1", "E:", "N:", "L:");
                }

                return "Remove node  [" + indexval + "] ";
            }
        }
        /// <summary>
        /// Writes base fields and index, then the type byte and record only when a record exists;
        /// with no record nothing follows the index.
        /// </summary>
        public override void SaveItem(surveywriter sw)
        {
            rec_node? tnode;
            base.SaveItem(sw);
            sw.Write(indexval);
            tnode = (rec_node?)thedata;
            if (tnode != null)
            {
                sw.Write(pointconv.ToByte(tnode.MyType));
                tnode.WriteAllData(sw);
            }
        }

        /// <summary>
        /// Removals are never replayed: the item always returns false, with a diagnostic when
        /// Constants.ReplayDiag is on.
        /// </summary>
        public override bool Replay(ISolvarix pm, store st)
        {
            if (Constants.ReplayDiag)
            {
                tempdiag("**recorder_remove_node UNHANDLED");
            }

            return false;
        }
    }
}
