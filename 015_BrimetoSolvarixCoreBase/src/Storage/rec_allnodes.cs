/*
 * Holds stored records for chain, normal and construct nodes, which can be read back from a survey
 * stream and replayed into a store. Each record is built from a live node plus the store, or read
 * field by field from a surveyreader after the base record's fields. Every node it refers to is
 * kept both as an index and as a compact copy of that node's coordinate. On replay, ReplayCreate
 * passes each stored index and coordinate to EnsureBaseNode and uses the index it returns. It then
 * adds the node to the store and hands the new node's index to RecreatePointData.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Tools.ConstructRec;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    /// <summary>
    /// Record of a chain node defined by two base nodes, a distance paired with each, and a side
    /// flag.
    /// </summary>
    public class rec_chainnode : rec_node
    {
        /// <summary>
        /// Each base index is stored next to a compact copy of that base's coordinate, read from
        /// the store when the record is captured.
        /// </summary>
        public compact_coord c1;
        public int base1 = -1;
        public double dist1;
        public int base2 = -1;
        public compact_coord c2;
        public double dist2;
        public bool lefthandside;

        /// <summary>
        /// Looks up both base coordinates by index in st, so chainn.base1 and chainn.base2 must be
        /// valid indexes in that store when this runs.
        /// </summary>
        public rec_chainnode(int cindex, coord cc, uint statusflags, pointdatarec pd, chainnode chainn, store st) :
            base(cindex, cc, statusflags, pd)
        {
            base1 = chainn.base1;
            c1 = new compact_coord(st.coordAtIndex(chainn.base1));
            dist1 = chainn.dist1;
            lefthandside = chainn.lefthandside;
            base2 = chainn.base2;
            c2 = new compact_coord(st.coordAtIndex(chainn.base2));
            dist2 = chainn.dist2;
        }

        /// <summary>
        /// Fields are read in this fixed order after the base record's fields, so any writer for
        /// this record has to emit them in the same sequence.
        /// </summary>
        public rec_chainnode(surveyreader sr) : base(sr)
        {
            base1 = sr.ReadInteger();
            c1 = sr.ReadCompactCoord();
            dist1 = sr.ReadDouble();
            base2 = sr.ReadInteger();
            c2 = sr.ReadCompactCoord();
            dist2 = sr.ReadDouble();
            lefthandside = sr.ReadBoolean();
        }

        public override PointType MyType
        {
            get { return PointType.Chain; }
        }

        public override bool ReplayCreate(store st)
        {
            // Both bases are resolved before AddChain is called, and the indexes EnsureBaseNode
            // returns, not the stored ones, become the chain's bases.
            int wbase1 = EnsureBaseNode(base1, c1.AsCoord, st);
            int wbase2 = EnsureBaseNode(base2, c2.AsCoord, st);
            // The index returned by AddChain is handed to RecreatePointData together with the
            // store.
            this.RecreatePointData(st.AddChain(c.AsCoord, wbase1, dist1, wbase2, dist2, lefthandside, 0d, true), st);
            return true;
        }
    }
   

    /// <summary>
    /// Record of a normal node that refers to two base nodes and a reference node, each kept as an
    /// index plus a coordinate.
    /// </summary>
    public class rec_normalnode : rec_node
    {
        public int base1 = -1;
        public compact_coord c1;
        public int base2 = -1;
        public compact_coord c2;
        public int refr = -1;
        public compact_coord cr;

        /// <summary>
        /// All three indexes, including norm.refrnce, are looked up in st, so each must be valid
        /// there.
        /// </summary>
        public rec_normalnode(int cindex, coord cc, uint statusflags, pointdatarec pd, normalnode norm, store st) :
            base(cindex, cc, statusflags, pd)
        {
            base1 = norm.base1;
            c1 = new compact_coord(st.coordAtIndex(norm.base1));
            base2 = norm.base2;
            c2 = new compact_coord(st.coordAtIndex(norm.base2));
            refr = norm.refrnce;
            cr = new compact_coord(st.coordAtIndex(norm.refrnce));
        }

        public rec_normalnode(surveyreader sr) : base(sr)
        {
            base1 = sr.ReadInteger();
            c1 = sr.ReadCompactCoord();
            base2 = sr.ReadInteger();
            c2 = sr.ReadCompactCoord();
            refr = sr.ReadInteger();
            cr = sr.ReadCompactCoord();
        }

        public override PointType MyType
        {
            get { return PointType.Normal; }
        }

        /// <summary>
        /// Writes base1, c1, base2, c2, refr, cr in the same order the reading constructor reads
        /// them; changing one side without the other breaks every later field in the stream.
        /// </summary>
        public override void WriteAllData(surveywriter sw)
        {
            base.WriteAllData(sw);
            sw.Write(base1);
            sw.WriteCompactCoord(c1);
            sw.Write(base2);
            sw.WriteCompactCoord(c2);
            sw.Write(refr);
            sw.WriteCompactCoord(cr);
        }

        public override bool ReplayCreate(store st)
        {
            int wbase1 = EnsureBaseNode(base1, c1.AsCoord, st);
            int wbase2 = EnsureBaseNode(base2, c2.AsCoord, st);
            // The reference node is resolved the same way as the two bases before AddNormal is
            // called.
            int wrefr = EnsureBaseNode(refr, cr.AsCoord, st);
            this.RecreatePointData(st.AddNormal(c.AsCoord, wbase1, wbase2, wrefr, true), st);
            return true;
        }
    }

    /// <summary>
    /// Record of a construct node carrying up to two construct records; either may be null.
    /// </summary>
    public class rec_constructnode : rec_node
    {
        public int intindex;
        public compact_constructrec con1, con2;

        public rec_constructnode(int cindex, coord cc, uint statusflags, pointdatarec pd, constructnode conold, store st) :
            base(cindex, cc, statusflags, pd)
        {
            if (conold.con1 != null)
            {
                con1 = new compact_constructrec(conold.con1, st);
            }
            if (conold.con2 != null)
            {
                con2 = new compact_constructrec(conold.con2, st);
            }
        }

        public rec_constructnode(surveyreader sr) : base(sr)
        {
            // The flag byte says which records follow: 1 means only con1, 2 only con2, 3 both, 0
            // neither. For example, a byte of 2 reads one record into con2 and leaves con1 null.
            byte by = 0;
            intindex = sr.ReadInteger();
            by = sr.ReadByte();
            if (by == 1 || by == 3)
            {
                con1 = new compact_constructrec(sr);
            }
            if (by == 2 || by == 3)
            {
                con2 = new compact_constructrec(sr);
            }
        }

        public override PointType MyType
        {
            get { return PointType.Construct; }
        }

        public override void WriteAllData(surveywriter sw)
        {
            // The flag byte starts at 1 for con1 and adds 2 for con2, so both present gives 3. It
            // is written before the records so the reader knows how many to read.
            byte by = 0;
            base.WriteAllData(sw);
            sw.Write(intindex);
            if (con1 != null)
            {
                by = 1;
            }
            if (con2 != null)
            {
                by += 2;
            }
            sw.Write(by);
            if (con1 !=null )
            {
                con1.Write(sw);
            }
            if (con2 !=null )
            {
                con2.Write(sw);
            }
        }
        public override bool ReplayCreate(store st)
        {
            ConstructRec wcrec = null;
            if (con1 != null)
            {
            // A negative node index marks an unused slot. Such slots skip EnsureBaseNode and are
            // not copied into the new ConstructRec.
            int wnode1 = con1.nodeindex1, wnode2 = con1.nodeindex2, wnode3 = con1.nodeindex3;

            if (wnode1 >=0 )
            {
                wnode1 = this.EnsureBaseNode(con1.nodeindex1, con1.c1.AsCoord, st);
            }
            if (wnode2 >= 0)
            {
                wnode2 = this.EnsureBaseNode(wnode2, con1.c2.AsCoord, st);
            }
            if (wnode3 >= 0)
            {
                wnode3 = this.EnsureBaseNode(wnode3, con1.c3.AsCoord, st);
            }
            // Only slots with a non-negative index get their resolved index and stored coordinate
            // copied in; the rest keep whatever ConstructRec sets by default.
            wcrec = new ConstructRec();
            if (wnode1 >= 0)
            {
                wcrec.NodeIndex1 = wnode1;
                wcrec.Node1.copyfrom(con1.c1);
            }
            if (wnode2 >= 0)
            {
                wcrec.NodeIndex2 = wnode2;
                wcrec.Node2.copyfrom(con1.c2);
            }
            if (wnode3 >= 0)
            {
                wcrec.NodeIndex3 = wnode3;
                wcrec.Node3.copyfrom(con1.c3);
            }
            // The construct type is stored as a number and cast back to the ConstructType enum
            // here.
            wcrec.ConstructType = (ConstructType)con1.contype;
            wcrec.Angle = con1.angle;
            wcrec.SenseCount = con1.sensecount;
            wcrec.Radius = con1.radius;
            wcrec.Offset = con1.offset;
            wcrec.MidPoint = con1.midpoint;
            }



            ConstructRec wcrec2 = null;
            // Rebuilds the second record by the same steps as the first, resolving its nodes
            // before building its ConstructRec.
            if (con2 != null)
            {
            wcrec2 = new ConstructRec();
            int wnode1a = con2.nodeindex1, wnode2a = con2.nodeindex2, wnode3a = con2.nodeindex3;

            if (wnode1a >= 0)
            {
                wnode1a = this.EnsureBaseNode(wnode1a, con2.c1.AsCoord, st);
            }
            if (wnode2a >= 0)
            {
                wnode2a = this.EnsureBaseNode(wnode2a, con2.c2.AsCoord, st);
            }
            if (wnode3a >= 0)
            {
                wnode3a = this.EnsureBaseNode(wnode3a, con2.c3.AsCoord, st);
            }
            if (wnode1a >= 0)
            {
                wcrec2.NodeIndex1 = wnode1a;
                wcrec2.Node1.copyfrom(con2.c1);
            }
            if (wnode2a >= 0)
            {
                wcrec2.NodeIndex2 = wnode2a;
                wcrec2.Node2.copyfrom(con2.c2);
            }
            if (wnode3a >= 0)
            {
                wcrec2.NodeIndex3 = wnode3a;
                wcrec2.Node3.copyfrom(con2.c3);
            }
            wcrec2.ConstructType = (ConstructType)con2.contype;
            wcrec2.Angle = con2.angle;
            wcrec2.SenseCount = con2.sensecount;
            wcrec2.Radius = con2.radius;
            wcrec2.Offset = con2.offset;
            wcrec2.MidPoint = con2.midpoint;
            }
            // Either ConstructRec is still null when its stored record was absent, and it is
            // passed to Addconstruct that way.
            this.RecreatePointData(st.Addconstruct(c.AsCoord, wcrec, wcrec2, true), st);
            return true;


        }
    }
}
