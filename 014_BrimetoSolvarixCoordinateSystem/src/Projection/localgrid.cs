/*
 * Local grid projection on the WGS84 ellipsoid. Forward, it copies wgs84 into newobs, projects it
 * with Transverse Mercator, adds the map offset and, when iswgs84 is true, applies the calib
 * calibration to get local 2D and height values. Inverse first maps newc back to world coordinates
 * through calib, then removes the offset and unprojects. Inverse always needs calib; forward needs
 * it only when iswgs84 is true. Local scale is always 1.0.
 */
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.CoordinateSystem.Projection
{
  public class localgrid : mercator
  {
    /// <summary>
    /// Calibration applied after projection; null makes inversetransform fail, and transform fail
    /// when iswgs84 is true.
    /// </summary>
    public gpscalibrec calib;

    public localgrid()
    {
      this.ID = ProjectionType.LocalGrid;
      this.EsriName = "Local_Grid";
      this.MeridianLongitudeUsed = true;
      this.OriginLatitudeUsed = true;
      this.FalseEastingUsed = true;
      this.FalseNorthingUsed = true;
      this.distortfactorUsed = true;
      // The ellipsoid is fixed to WGS84 here, whatever datum is set later.
      this.DefineWGS84Ellipsoid(ref this._dRec);
    }

    public override double GetlocalScale(gpsnode gref)
    {
      return 1.0;
    }

    public override bool transform(ref gpsnode gref, bool iswgs84, IRtcmOnlineTransformation rtcmOnlineTrafo)
    {
      // local is a ref alias, so copyfrom writes the WGS84 value straight into gref.grec.newobs.
      ref earthcoord local = ref gref.grec.newobs;
      earthcoord wgs84 = gref.grec.wgs84;
      local.copyfrom(wgs84);
      if (!this.TransverseMercator(ref gref, true))
        return false;
      this.AddMapOffset(ref gref, false);
      // When iswgs84 is false, the result is the offset grid coordinate with no calibration.
      if (!iswgs84)
        return true;
      return this.WGS84TransformationChecks(ref gref);
    }

    public override bool inversetransform(ref gpsnode gref, IRtcmOnlineTransformation rtcmOnlineTrafo)
    {
      // Reverse order of transform: calibration undone, offset off, then unprojected.
      if (!this.LocalGridInverseTransformationChecks(ref gref))
        return false;
      this.SubtractMapOffset(ref gref, false);
      if (!this.InverseTransverseMercator(ref gref, true))
        return false;
      return SolvarixMath.EarthCoordOK(Parser.Parse(gref.grec.newobs));
    }

    private bool LocalGridInverseTransformationChecks(ref gpsnode gref)
    {
      gpscalibrec gcalib = this.calib;
      int noCalibration;
      if (gcalib == null)
        noCalibration = 1;
      else
        noCalibration = 0;
      if (noCalibration != 0)
        return false;
      coord local = default(coord);
      // The world coordinate built in a fresh coord replaces newc before the offset is removed.
      gpstools.Local3dToWorld(gref.grec.newc, ref local, gcalib.gcal);
      gref.grec.newc = local;
      return true;
    }

    private bool WGS84TransformationChecks(ref gpsnode gref)
    {
      gpscalibrec gcalib = this.calib;
      int noCalibration;
      if (gcalib == null)
        noCalibration = 1;
      else
        noCalibration = 0;
      if (noCalibration != 0)
        return false;
      coord newc = default(coord);
      // Both steps read the unchanged projected newc and write into the separate newc local, so
      // the height step still sees world values; the result replaces gref.grec.newc only after
      // both have run.
      gpstools.WorldToLocal2d(ref newc, gref.grec.newc, gcalib.gcal);
      gpstools.WorldToLocal1d(ref newc, gref.grec.newc, gcalib.gcal);
      gref.grec.newc.copyfrom(newc);
      return true;
    }
  }
}
