/*
 * Swiss oblique Mercator projection, derived straight from projection rather than mercator.
 * Forward, it optionally shifts to the local datum, projects in place on gref and then adds the
 * map offset. Inverse runs these steps in reverse: it subtracts the offset, unprojects and
 * converts back from the local datum. It then checks that newobs parses to a valid earth
 * coordinate. Local scale is always 1.0.
 */
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.CoordinateSystem.Projection
{
  public class obliquemercswiss : projection
  {
    public obliquemercswiss()
    {
      this.ID = ProjectionType.OBLIQUEMERCSWISS;
      this.EsriName = "Swiss_Oblique_Mercator";
      this.FalseEastingUsed = true;
      this.FalseNorthingUsed = true;
      this.distortfactorUsed = true;
    }

    public override double GetlocalScale(gpsnode gref)
    {
      return 1.0;
    }

    /// <summary>
    /// Fails with an empty datum; as in the other projections, the datum shift only runs when
    /// iswgs84 is false, otherwise newobs is projected as it is.
    /// </summary>
    public override bool transform(ref gpsnode gref, bool iswgs84, IRtcmOnlineTransformation rtcmOnlineTrafo)
    {
      int datumMissing;
      if (this._datum.Length == 0)
        datumMissing = 1;
      else
        datumMissing = 0;
      if (datumMissing != 0)
        return false;
      // num2 first holds whether a shift is needed, then is reused for the conversion result.
      int num2 = !iswgs84 ? 1 : 0;
      if (num2 != 0)
      {
        if ((num2 = this.ConvertToLocalDatum(ref gref, rtcmOnlineTrafo) ? 1 : 0) == 0)
          return false;
      }
      int projectionFailed;
      if (this.ObliqueMercatorSwiss(ref gref))
        projectionFailed = 0;
      else
        projectionFailed = 1;
      if (projectionFailed != 0)
        return false;
      // The offset is added only after a successful projection, with the same true flag that
      // SubtractMapOffset gets, so both directions use the same offset mode.
      this.AddMapOffset(ref gref, true);
      return true;
    }

    public override bool inversetransform(ref gpsnode gref, IRtcmOnlineTransformation rtcmOnlineTrafo)
    {
      int num;
      if (this._datum.Length == 0)
        num = 1;
      else
        num = 0;
      if (num != 0)
        return false;
      // The offset is removed first, so the inverse projection works on unshifted grid values.
      this.SubtractMapOffset(ref gref, true);
      if (!this.InverseObliqueMercatorSwiss(ref gref))
        return false;
      // Inverse always converts back to WGS84; transform shifts only when iswgs84 is false.
      if (!this.ConvertFromLocalDatum(ref gref, rtcmOnlineTrafo))
        return false;
      // Even after all steps succeed, the result is false if newobs does not parse to a valid
      // earth coordinate.
      return (num = !SolvarixMath.EarthCoordOK(Parser.Parse(gref.grec.newobs)) ? 1 : 0) == 0;
    }
  }
}
