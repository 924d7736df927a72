/*
 * Holds a node index with an optional coordinate and reads or writes it as a binary record in
 * which a negative index means no coordinate follows.
 */
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public class compact_gfxnoderef
    {
        public int nindex = -1;
        public compact_coord c = new compact_coord();
        public compact_gfxnoderef()
        {
        }
        public compact_gfxnoderef(surveyreader sr)
        {
            this.nindex = sr.ReadInteger();
            // A negative index, such as the default -1, ends the record here, so c keeps the
            // coordinate created by the field initializer.
            if (this.nindex >= 0)
            {
                this.c = sr.ReadCompactCoord();
            }
        }
        public compact_gfxnoderef(int index, compact_coord cc)
        {
            this.nindex = index;
            // A new compact_coord is built from cc's values, so later changes to cc do not reach
            // this object.
            this.c = new compact_coord(cc.x, cc.y, cc.z, cc.type);
        }
        public compact_gfxnoderef(int index, coord cc)
        {
            this.nindex = index;
            this.c.CopyFrom(cc);
        }
        public void Write(surveywriter sw)
        {
            sw.Write(this.nindex);
            // This test matches the reader's, so an index of -1 is written as the integer alone.
            if (this.nindex >= 0)
            {
                sw.WriteCompactCoord(this.c);
            }
        }
    }
}
