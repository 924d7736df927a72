/*
 * Holds a bilateration node for a survey record: two base nodes, each with its index, a copy of
 * its coordinate and a distance, plus the lefthandside flag. WriteAllData and the reader
 * constructor use the same field order after the common node data.
 */
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public class rec_bilatnode:rec_node
    {
        public int base1 = -1;
        public int base2 = -1;

        public double dist1;
        public double dist2;

        public bool lhs;

        /// <summary>
        /// Created up front because the live-node constructor fills them with CopyFrom, and the
        /// reader constructor replaces them.
        /// </summary>
        public compact_coord c1 = new compact_coord();
        public compact_coord c2 = new compact_coord();

        public rec_bilatnode(int cindex, coord cc, uint statusflags, pointdatarec pd, bilatnode bn, store st) : base(cindex, cc, statusflags, pd)
        {
            base1 = bn.base1;
            c1.CopyFrom(st.coordAtIndex(bn.base1));

            base2 = bn.base2;
            c2.CopyFrom(st.coordAtIndex(bn.base2));

            dist1 = bn.dist1;
            dist2 = bn.dist2;

            lhs = bn.lefthandside;
        }

        public rec_bilatnode(surveyreader sr) : base(sr)
        {
            base1 = sr.ReadInteger();
            c1 = sr.ReadCompactCoord();
            dist1 = sr.ReadDouble();

            base2 = sr.ReadInteger();
            c2 = sr.ReadCompactCoord();
            dist2 = sr.ReadDouble();

            lhs = sr.ReadBoolean();
        }

        // Type of point - used to discriminate on record replay
        public override PointType MyType
        {
            get { return PointType.Bilateration; }
        }


        /// <summary>
        /// Base data goes first so the reader constructor, which calls base(sr) before its own
        /// reads, sees the fields in the order they were written.
        /// </summary>
        public override void WriteAllData(surveywriter sw)
        {
            base.WriteAllData(sw);

            sw.Write(base1);
            sw.WriteCompactCoord(c1);
            sw.Write(dist1);

            sw.Write(base2);
            sw.WriteCompactCoord(c2);
            sw.Write(dist2);

            sw.Write(lhs); 
        }
    }
}
