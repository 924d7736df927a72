/*
 * Records a hidden point as a node record plus a compact hidden-point block, built from the live
 * node and the store. That block is written and read after the base fields. ReplayCreate resolves
 * the five nodes the block refers to through EnsureBaseNode. It then adds the hidden point to a
 * store with the new indexes and the stored mode, extend and distances.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage
{
  public class rec_hiddennode : rec_node
  {
    public compact_hiddenrec hdnrec;

    public rec_hiddennode(
      int cindex,
      coord cc,
      uint statusflags,
      pointdatarec pd,
      hiddenpointnode orighdnode,
      store st)
      : base(cindex, cc, statusflags, pd)
    {
      this.hdnrec = new compact_hiddenrec(orighdnode, st);
    }

    public rec_hiddennode(surveyreader sr)
      : base(sr)
    {
      this.hdnrec = new compact_hiddenrec(sr);
    }

    public override PointType MyType => PointType.HiddenPoint;

    public override void WriteAllData(surveywriter sw)
    {
      base.WriteAllData(sw);
      this.hdnrec.Write(sw);
    }

    public override bool ReplayCreate(store st)
    {
      // The inst_nodeindex node is resolved first, then Base1 to Base4 in order. AddHiddenPoint
      // takes the results in that same order, around the mode and coordinate.
      int newbaseindex1 = this.EnsureBaseNode(this.hdnrec.inst_nodeindex, this.hdnrec.Instc.AsCoord, st);
      int newbaseindex2 = this.EnsureBaseNode(this.hdnrec.Base1, this.hdnrec.Base1c.AsCoord, st);
      int newbaseindex3 = this.EnsureBaseNode(this.hdnrec.Base2, this.hdnrec.Base2c.AsCoord, st);
      int newbaseindex4 = this.EnsureBaseNode(this.hdnrec.Base3, this.hdnrec.Base3c.AsCoord, st);
      int newbaseindex5 = this.EnsureBaseNode(this.hdnrec.Base4, this.hdnrec.Base4c.AsCoord, st);
      this.RecreatePointData(st.AddHiddenPoint(newbaseindex1, this.hdnrec.Mode, this.c.AsCoord, newbaseindex2, newbaseindex3, newbaseindex4, newbaseindex5, this.hdnrec.Extend, this.hdnrec.Dist12, this.hdnrec.Dist23, this.hdnrec.Dist34, true), st);
      return true;
    }
  }
}
