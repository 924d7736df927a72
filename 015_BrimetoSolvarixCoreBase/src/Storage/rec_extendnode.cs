/*
 * Turns an extend node into a storage record and back into a live node. A record is built either
 * from a live extendnode and the store, or by reading fields in the order WriteAllData writes
 * them. ReplayCreate then rebuilds the node in a store.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage
{
  public class rec_extendnode : rec_node
  {
    public compact_coord c1;
    public compact_coord c2;
    public int base1 = -1;
    public int base2 = -1;
    public float extend;
    public bool slope;

    public rec_extendnode(
      int cindex,
      coord cc,
      uint statusflags,
      pointdatarec pd,
      extendnode extendn,
      store st)
      : base(cindex, cc, statusflags, pd)
    {
      this.base1 = extendn.base1;
      this.slope = extendn.slope;
      this.base2 = extendn.base2;
      // The extend distance is held as a float, so a replay passes a single-precision value,
      // widened to double, back to AddExtend.
      this.extend = (float) extendn.extend;
      // The base coordinates are captured with the indexes so that ReplayCreate can pass them to
      // EnsureBaseNode.
      this.c1 = new compact_coord(st.coordAtIndex(extendn.base1));
      this.c2 = new compact_coord(st.coordAtIndex(extendn.base2));
    }

    public rec_extendnode(surveyreader sr)
      : base(sr)
    {
      this.base1 = sr.ReadInteger();
      // A coordinate follows a base index in the stream only when the index is zero or more.
      // WriteAllData applies the same test, so the two must change together.
      if (this.base1 >= 0)
        this.c1 = sr.ReadCompactCoord();
      this.base2 = sr.ReadInteger();
      if (this.base2 >= 0)
        this.c2 = sr.ReadCompactCoord();
      this.extend = sr.ReadFloat();
      this.slope = sr.ReadBoolean();
    }

    public override PointType MyType => PointType.Extend;

    public override void WriteAllData(surveywriter sw)
    {
      base.WriteAllData(sw);
      sw.Write(this.base1);
      if (this.base1 >= 0)
        sw.WriteCompactCoord(this.c1);
      sw.Write(this.base2);
      if (this.base2 >= 0)
        sw.WriteCompactCoord(this.c2);
      sw.Write(this.extend);
      sw.Write(this.slope);
    }

    public override bool ReplayCreate(store st)
    {
      // AddExtend receives the indexes that EnsureBaseNode returns, not the recorded base1 and
      // base2.
      int newbaseindex1 = this.EnsureBaseNode(this.base1, this.c1.AsCoord, st);
      int newbaseindex2 = this.EnsureBaseNode(this.base2, this.c2.AsCoord, st);
      this.RecreatePointData(st.AddExtend(this.c.AsCoord, newbaseindex1, newbaseindex2, (double) this.extend, this.slope, true), st);
      return true;
    }
  }
}
