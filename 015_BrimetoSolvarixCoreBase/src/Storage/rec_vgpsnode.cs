/*
 * Extends the GNSS record with a verification parcel that holds a setoutnode, a flag type and an
 * accept mode. The parcel is written after the GNSS block and read back in that order.
 * ReplayCreate adds either a plain GNSS node or a verify node, depending on whether the parcel is
 * marked used.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage
{
  public class rec_vgpsnode : rec_gpsnode
  {
    private verify_parcel verparcel;

    public rec_vgpsnode(
      int cindex,
      coord cc,
      uint statusflags,
      pointdatarec pd,
      gpsrec origgpsrec,
      verify_parcel verparcel)
      : base(cindex, cc, statusflags, pd, origgpsrec)
    {
      // A null parcel is replaced by a default one. Otherwise a new parcel is built from the
      // passed one's fields, so the record holds its own instance.
      if (verparcel == null)
        this.verparcel = new verify_parcel();
      else
        this.verparcel = new verify_parcel(verparcel.setoutnode, verparcel.flagtype, verparcel.acceptmode, verparcel.setoutc.AsCoord);
    }

    public rec_vgpsnode(surveyreader sr)
      : base(sr)
    {
      this.verparcel = new verify_parcel(sr);
    }

    public override PointType MyType => PointType.VerifyGPS;

    public override void WriteAllData(surveywriter sw)
    {
      base.WriteAllData(sw);
      if (this.verparcel != null)
      {
        this.verparcel.Write(sw);
      }
      else
      {
        // When there is no parcel, a single false is written in its place.
        sw.Write(false);
      }
    }

    public override bool ReplayCreate(store st)
    {
      int newbaseindex = 0;
      gpsnode thenode = new gpsnode((compact_gpsrec) this.gpscrec);
      // An unused parcel replays exactly like rec_gpsnode, including the sensor settings.
      if (!this.verparcel.used)
      {
        this.RecreatePointData(st.AddGPSnode(this.c.AsCoord, thenode, this.gpscrec.sensor_use, this.gpscrec.sensor_addoffset, this.gpscrec.sensor_useref, this.gpscrec.sensor_reflevel, this.gpscrec.sensor_offset, true), st);
      }
      else
      {
        // The verify path passes the flag type and accept mode but none of the sensor settings.
        newbaseindex = this.EnsureBaseNode(this.verparcel.setoutnode, this.verparcel.setoutc.AsCoord, st);
        this.RecreatePointData(st.AddverifyGPSnode(newbaseindex, this.c.AsCoord, thenode, this.verparcel.flagtype, this.verparcel.acceptmode), st);
      }
      return true;
    }
  }
}
