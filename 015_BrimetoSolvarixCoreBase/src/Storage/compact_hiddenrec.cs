/*
 * Holds a compact snapshot of a hiddenpointnode that can be written and read back: its instrument
 * node index, a mode, up to four base node indices with coordinates copied from the store, and the
 * Extend and distance values narrowed to float. The constructor taking a hiddenpointnode looks up
 * each nonnegative index in the store. The surveyreader constructor rebuilds the record from a
 * stream, and Write emits the fields in the same order that constructor consumes them.
 */
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model.Nodes;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public class compact_hiddenrec
    {
        /// <summary>
        /// Each coordinate is set only when its index is nonnegative; a negative index leaves it
        /// null, and it is skipped on both write and read.
        /// </summary>
        public compact_coord Instc;
        public compact_coord Base1c;
        public compact_coord Base2c;
        public compact_coord Base3c;
        public compact_coord Base4c;
        public int inst_nodeindex = -1;
        public int Mode = -1;
        public int Base1 = -1;
        public int Base2 = -1;
        public int Base3 = -1;
        public int Base4 = -1;
        public float Extend;
        public float Dist12;
        public float Dist23;
        public float Dist34;

        public compact_hiddenrec(hiddenpointnode hpnold, store st)
        {
            inst_nodeindex = hpnold.inst_nodeindex;
            if (inst_nodeindex >= 0)
                Instc = new compact_coord(st.coordAtIndex(inst_nodeindex));

            Mode = hpnold.Mode;
            Base1 = hpnold.Base1;
            if (Base1 >= 0)
                Base1c = new compact_coord(st.coordAtIndex(Base1));

            Base2 = hpnold.Base2;
            if (Base2 >= 0)
                Base2c = new compact_coord(st.coordAtIndex(Base2));

            Base3 = hpnold.Base3;
            if (Base3 >= 0)
                Base3c = new compact_coord(st.coordAtIndex(Base3));

            Base4 = hpnold.Base4;
            if (Base4 >= 0)
                Base4c = new compact_coord(st.coordAtIndex(Base4));

            // Extend and the three distances lose precision beyond about seven significant digits
            // when cast to float.
            Extend = (float)hpnold.Extend;
            Dist12 = (float)hpnold.Dist12;
            Dist23 = (float)hpnold.Dist23;
            Dist34 = (float)hpnold.Dist34;
        }
        public compact_hiddenrec(surveyreader sr)
        {
            // The instrument coordinate follows its own index immediately, before Mode, whereas
            // the base coordinates come only after all four base indices.
            inst_nodeindex = sr.ReadInteger();
            if (inst_nodeindex >= 0)
                Instc = sr.ReadCompactCoord();

            Mode = sr.ReadInteger();
            Base1 = sr.ReadInteger();
            Base2 = sr.ReadInteger();
            Base3 = sr.ReadInteger();
            Base4 = sr.ReadInteger();

            // With Base1=3, Base2=8 and Base3=Base4=-1, the stream carries two base coordinates,
            // Base1c and then Base2c.
            if (Base1 >= 0)
                Base1c = sr.ReadCompactCoord();

            if (Base2 >= 0)
                Base2c = sr.ReadCompactCoord();

            if (Base3 >= 0)
                Base3c = sr.ReadCompactCoord();

            if (Base4 >= 0)
                Base4c = sr.ReadCompactCoord();

            Extend = sr.ReadFloat();
            Dist12 = sr.ReadFloat();
            Dist23 = sr.ReadFloat();
            Dist34 = sr.ReadFloat();
        }
        public void Write(surveywriter sw)
        {
            sw.Write(inst_nodeindex);
            if (inst_nodeindex >= 0)
                sw.WriteCompactCoord(Instc);

            sw.Write(Mode);
            sw.Write(Base1);
            sw.Write(Base2);
            sw.Write(Base3);
            sw.Write(Base4);

            if (Base1 >= 0)
                sw.WriteCompactCoord(Base1c);

            if (Base2 >= 0)
                sw.WriteCompactCoord(Base2c);

            if (Base3 >= 0)
                sw.WriteCompactCoord(Base3c);

            if (Base4 >= 0)
                sw.WriteCompactCoord(Base4c);

            sw.Write(Extend);
            sw.Write(Dist12);
            sw.Write(Dist23);
            sw.Write(Dist34);
        }
    }
}
