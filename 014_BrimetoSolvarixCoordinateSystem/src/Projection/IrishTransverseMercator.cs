/*
 * Converts WGS84 positions to Irish Transverse Mercator grid coordinates and back, with no datum
 * conversion step in either direction. transform puts the WGS84 coordinate in newobs and projects
 * it into newc. inversetransform unprojects newc into newobs, copies that to wgs84 and then checks
 * that it is a valid earth coordinate.
 */
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Mathematics;
using System.Resources;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.CoordinateSystem.Projection
{
  public class IrishTransverseMercator : mercator
  {
    public IrishTransverseMercator()
    {
      this.ID = ProjectionType.IRE_TRANS_MERC;
    }

    /// <summary>
    /// With an empty _datum the scale is fixed at 1.0. Otherwise the Transverse Mercator scale is
    /// computed for gref.
    /// </summary>
    public override double GetlocalScale(gpsnode gref)
    {
      gpsnode type = new gpsnode();
      int datumMissing;
      if (this._datum.Length == 0)
        datumMissing = 1;
      else
        datumMissing = 0;
      if (datumMissing != 0)
        return 1.0;
      type = gref;
      return TransverseMercatorScale(type);
    }

    public override bool transform(ref gpsnode gref, bool iswgs84, IRtcmOnlineTransformation rtcmOnlineTrafo)
    {
      gpsrec grec = gref.grec;
      earthcoord wgs84 = gref.grec.wgs84;
      grec.newobs = wgs84;
      int projectionFailed;
      // GetITM reads newobs and writes the grid result into newc by reference; false means the
      // projection failed.
      if (this.GetITM(gref.grec.newobs, ref gref.grec.newc))
        projectionFailed = 0;
      else
        projectionFailed = 1;
      return projectionFailed == 0;
    }

    public override bool inversetransform(ref gpsnode gref, IRtcmOnlineTransformation rtcmOnlineTrafo)
    {
      int num;
      if (this.GetInverseITM(ref gref.grec.newobs, gref.grec.newc))
        num = 0;
      else
        num = 1;
      if (num != 0)
        return false;
      // wgs84 is overwritten before the validity check, so on a false return it already holds the
      // unchecked result.
      gref.grec.wgs84 = gref.grec.newobs;
      return (num = !SolvarixMath.EarthCoordOK(Parser.Parse(gref.grec.newobs)) ? 1 : 0) == 0;
    }
  }
}
