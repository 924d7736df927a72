/*
 * Holds a compact snapshot of a totstnnode that can be written and read back: its instrument node
 * index and, when that index is nonnegative, the coordinate it points to in the store, plus
 * staffht, h, v, d, lr, fb and obex_ind. It is built either from a totstnnode and the store or
 * from a surveyreader, and Write emits the fields in the exact order the reader constructor
 * consumes them.
 */
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model.Nodes;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public class compact_tsrec
    {
        public compact_coord inst_position;
        public int inst_nodeindex = -1;
        public float staffht;
        public float v = 90;
        public float h;
        /// <summary>
        /// Unlike the other measurements, d is kept as a double and written with the double
        /// overload, so it is not narrowed.
        /// </summary>
        public double d;
        public float lr;
        public float fb;
        public int obex_ind;

        public compact_tsrec(totstnnode tsnode, store st)
        {
            inst_nodeindex = tsnode.inst_nodeindex;
            if (inst_nodeindex >= 0)
                inst_position = new compact_coord(st.coordAtIndex(inst_nodeindex));

            staffht = (float) tsnode.staffht;
            h = (float)tsnode.h;
            v = (float) tsnode.v;
            d = tsnode.d;
            lr = (float)tsnode.lr;
            fb = (float)tsnode.fb;
            obex_ind = tsnode.obex_ind;
        }
        public compact_tsrec(surveyreader sr)
        {
            inst_nodeindex = sr.ReadInteger();
            if (inst_nodeindex >= 0)
                inst_position = sr.ReadCompactCoord();

            staffht = sr.ReadFloat();
            h = sr.ReadFloat();
            v = sr.ReadFloat();
            d = sr.ReadDouble();
            lr = sr.ReadFloat();
            fb = sr.ReadFloat();
            obex_ind = sr.ReadInteger();
        }
        public void Write(surveywriter sw)
        {
            sw.Write(inst_nodeindex);
            if (inst_nodeindex >= 0)
                sw.WriteCompactCoord(inst_position);

            sw.Write(staffht);
            sw.Write(h);
            sw.Write(v);
            sw.Write(d);
            sw.Write(lr);
            sw.Write(fb);
            sw.Write(obex_ind);
        }
    }
}
