/*
 * Projects a gpsnode in place to and from transverse Mercator grid coordinates, and computes a
 * per-point scale. The forward path optionally converts the datum, projects, then adds the map
 * offset. The inverse path subtracts the offset, inverts the projection, converts the datum back
 * and checks the result. Subclasses such as universalmercator reuse its constructor flags and
 * EsriName.
 */
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;

namespace Brimeto.Solvarix.CoordinateSystem.Projection
{
    public class mercator : projection
    {
        #region Construction
        /// <summary>
        /// OriginLengthUsed is never set here. distortfactorUsed is set, which the Lambert
        /// one-parallel class also sets.
        /// </summary>
        public mercator()
        { 
            ID = Storage.Core.Types.ProjectionType.Mercator;
            OriginLatitudeUsed = true;
            MeridianLongitudeUsed = true;
            distortfactorUsed = true;
            FalseEastingUsed = true;
            FalseNorthingUsed = true;
            EsriName = "Transverse_Mercator";
        }
        #endregion

        /// <summary>
        /// Unlike the conic classes, the scale comes from TransverseMercatorScale at gref's
        /// position rather than a constant.
        /// </summary>
        public override double GetlocalScale(Core.Model.Nodes.gpsnode gref)
        {
            return TransverseMercatorScale(gref);
        }

        public override bool transform(ref Core.Model.Nodes.gpsnode gref, bool iswgs84, Core.Model.Interfaces.IRtcmOnlineTransformation rtcmOnlineTrafo)
        {
            if (_datum.Length > 0)
            {
                // The datum step is skipped when iswgs84 is true. If ConvertToLocalDatum fails,
                // the call returns false before projecting.
                if (!iswgs84)
                {
                    if (!ConvertToLocalDatum(ref gref, rtcmOnlineTrafo))
                        return false;
                }
                if (!TransverseMercator(ref gref, true))
                    return false;
                AddMapOffset(ref gref, true);
                return true;
            }
            return false;
        }

        public override bool inversetransform(ref Core.Model.Nodes.gpsnode gref, Core.Model.Interfaces.IRtcmOnlineTransformation rtcmOnlineTrafo)
        {
            if (_datum.Length > 0)
            {
                // The offset comes off before InverseTransverseMercator, mirroring transform's
                // order.
                SubtractMapOffset(ref gref, true);
                if (!InverseTransverseMercator(ref gref, true))
                    return false;
                if (!ConvertFromLocalDatum(ref gref, rtcmOnlineTrafo))
                    return false;
                if (!SolvarixMath.EarthCoordOK(Parser.Parse(gref.grec.newobs)))
                    return false;
                return true;
            }
            return false;
        }
    }
}
