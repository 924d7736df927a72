/*
 * Holds a compact snapshot of one ConstructRec that can be written and read back: three node
 * indices, the coordinates they point to, and the record's type, flag and measurements narrowed to
 * float. One constructor copies from a live ConstructRec and looks up each nonnegative index in
 * the store. The other rebuilds the record from a surveyreader, and Write emits the fields in
 * exactly the order that constructor reads them.
 */
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Tools.ConstructRec;
using Brimeto.Solvarix.Tools;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public class compact_constructrec
    {
        /// <summary>
        /// Set only when the matching node index is nonnegative; otherwise it stays null and is
        /// neither written nor read.
        /// </summary>
        public compact_coord c1;
        public compact_coord c2;
        public compact_coord c3;
        public int nodeindex1 = -1;
        public int nodeindex2 = -1;
        public int nodeindex3 = -1;
        public byte contype;
        public bool midpoint;
        public float angle;
        public float offset;
        public float radius;
        public int sensecount;

        public compact_constructrec(ConstructRec constrold, store st)
        {
            nodeindex1 = constrold.NodeIndex1;
            if (nodeindex1 >= 0)
                c1 = new compact_coord(st.coordAtIndex(constrold.NodeIndex1));

            nodeindex2 = constrold.NodeIndex2;
            if (nodeindex2 >= 0)
                c2 = new compact_coord(st.coordAtIndex(constrold.NodeIndex2));

            nodeindex3 = constrold.NodeIndex3;
            if (nodeindex3 >= 0)
                c3 = new compact_coord(st.coordAtIndex(constrold.NodeIndex3));

            // Casting double to float keeps about seven significant digits; for example,
            // 1234567.891 becomes 1234567.875.
            angle = (float)(constrold.Angle);
            // The type is stored in one byte, so only codes 0 to 255 round-trip unchanged.
            contype = (byte)constrold.ConstructType;
            midpoint = constrold.MidPoint;
            offset = (float)(constrold.Offset);
            radius = (float)(constrold.Radius);
            sensecount = constrold.SenseCount;
        }
        public compact_constructrec(surveyreader sr)
        {
            nodeindex1 = sr.ReadInteger();
            nodeindex2 = sr.ReadInteger();
            nodeindex3 = sr.ReadInteger();

            // All three indices come first, then only the coordinates whose index is nonnegative;
            // with indices 5, -1 and 7 the stream holds c1 then c3, so Write must keep the same
            // order.
            if (nodeindex1 >= 0)
                c1 = sr.ReadCompactCoord();

            if (nodeindex2 >= 0)
                c2 = sr.ReadCompactCoord();

            if (nodeindex3 >= 0)
                c3 = sr.ReadCompactCoord();

            contype = sr.ReadByte();
            midpoint = sr.ReadBoolean();
            angle = sr.ReadFloat();
            offset = sr.ReadFloat();
            radius = sr.ReadFloat();
            sensecount = sr.ReadInteger();
        }
        public void Write(surveywriter sw)
        {
            sw.Write(nodeindex1);
            sw.Write(nodeindex2);
            sw.Write(nodeindex3);

            if (nodeindex1 >= 0)
                sw.WriteCompactCoord(c1);

            if (nodeindex2 >= 0)
                sw.WriteCompactCoord(c2);

            if (nodeindex3 >= 0)
                sw.WriteCompactCoord(c3);

            sw.Write(contype);
            sw.Write(midpoint);
            sw.Write(angle);
            sw.Write(offset);
            sw.Write(radius);
            sw.Write(sensecount);
        }
    }
}
