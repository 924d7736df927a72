/*
 * Stores a GNSS point as a node record plus a compact GPS block. The GPS block is written after
 * the base node fields and read back in the same order. ReplayCreate rebuilds a gpsnode from that
 * block and adds it to a store with the sensor settings the block carries.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage
{
  public class rec_gpsnode : rec_node
  {
    public compact_gpsrec_Serialiser gpscrec;

    public rec_gpsnode(
      int cindex,
      coord cc,
      uint statusflags,
      pointdatarec pd,
      gpsrec origgpsrec)
      : base(cindex, cc, statusflags, pd)
    {
      this.gpscrec = new compact_gpsrec_Serialiser(origgpsrec);
    }

    public rec_gpsnode(surveyreader sr)
      : base(sr)
    {
      this.gpscrec = new compact_gpsrec_Serialiser(sr);
    }

    public override PointType MyType => PointType.GNSS;

    public override void WriteAllData(surveywriter sw)
    {
      base.WriteAllData(sw);
      this.gpscrec.Write(sw);
    }

    public override bool ReplayCreate(store st)
    {
      // The serializer is cast to compact_gpsrec to build the live node, and its sensor fields are
      // passed separately to AddGPSnode.
      gpsnode thenode = new gpsnode((compact_gpsrec) this.gpscrec);
      this.RecreatePointData(st.AddGPSnode(this.c.AsCoord, thenode, this.gpscrec.sensor_use, this.gpscrec.sensor_addoffset, this.gpscrec.sensor_useref, this.gpscrec.sensor_reflevel, this.gpscrec.sensor_offset, true), st);
      return true;
    }
  }
}
