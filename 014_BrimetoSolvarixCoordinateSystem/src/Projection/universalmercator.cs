/*
 * Reuses mercator's flags and EsriName for UTM, but calls UniversalMercator and its inverse with
 * no map offset step in either direction. The inverse still converts the datum back and checks the
 * coordinate with EarthCoordOK. Without a datum, the scale falls back to 1.0 instead of calling
 * TransverseMercatorScale.
 */
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;


namespace Brimeto.Solvarix.CoordinateSystem.Projection
{
    public class universalmercator : mercator
    {
        /// <summary>
        /// Only ID changes. All parameter flags and EsriName still come from the mercator
        /// constructor.
        /// </summary>
        public universalmercator()
        { ID = Storage.Core.Types.ProjectionType.UTM; }

        /// <summary>
        /// With a zero-length _datum, the method gives 1.0. Otherwise it returns
        /// TransverseMercatorScale of gref, reached through utml.
        /// </summary>
        public override double GetlocalScale(Core.Model.Nodes.gpsnode gref)
        {
            var utml = new gpsnode();
            if (_datum.Length > 0)
                utml = gref;
            else
                return 1.0;
            return this.TransverseMercatorScale(utml);
        }

        public override bool transform(ref Core.Model.Nodes.gpsnode gref, bool iswgs84, Core.Model.Interfaces.IRtcmOnlineTransformation rtcmOnlineTrafo)
        {
            if (_datum.Length > 0)
            {
                if (!iswgs84)
                {
                    if (!ConvertToLocalDatum(ref gref, rtcmOnlineTrafo))
                        return false;
                }
                // No AddMapOffset follows, so false easting and northing are not added by this
                // class.
                if (!UniversalMercator(ref gref))
                    return false;
                return true;
            }
            return false;
        }

        public override bool inversetransform(ref Core.Model.Nodes.gpsnode gref, Core.Model.Interfaces.IRtcmOnlineTransformation rtcmOnlineTrafo)
        {
            if (_datum.Length > 0)
            {
                // No offset is subtracted first, which matches transform.
                if (!InverseUniversalMercator(ref gref))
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
