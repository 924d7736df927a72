/*
 * Adds the two-standard-parallel Lambert conformal conic projection to lambert. It keeps the same
 * sequence: datum conversion, projection, offset, and the reverse order for the inverse. The
 * projection calls become LambertDoubleConformal and its inverse, neither of which receives
 * isBelgium. The Lambert offset helpers and the ignorecalibration flag are shared with the base
 * class. The base constructor runs first, so its flags and values stay in force unless this
 * constructor overwrites them.
 */
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;

namespace Brimeto.Solvarix.CoordinateSystem.Projection
{
    public class lambertdouble : lambert
    {
        public lambertdouble()
        {
            // ID and EsriName replace the base values. baseparallelUsed and distortfactorUsed stay
            // true from lambert, and north and south parallels are added.
            ID = Storage.Core.Types.ProjectionType.Lambert2;
            EsriName = "Lambert_Conformal_Conic_2SP";
            OriginLatitudeUsed = true;
            MeridianLongitudeUsed = true;
            OriginLengthUsed = true;
            FalseEastingUsed = true;
            FalseNorthingUsed = true;
            northparallelUsed = true;
            southparallelUsed = true;
        }

        /// <summary>
        /// Gives a fixed 1.0, the same as the base class.
        /// </summary>
        public override double GetlocalScale(Core.Model.Nodes.gpsnode gref)
        {
            const double s = 1.0;
            return s;
        }

        public override bool transform(ref Core.Model.Nodes.gpsnode gref, bool iswgs84, Core.Model.Interfaces.IRtcmOnlineTransformation rtcmOnlineTrafo)
        {
            // When _datum has zero length, the method returns false before any conversion.
            if (_datum.Length > 0)
            {
                if (!iswgs84)
                {
                    if (!ConvertToLocalDatum(ref gref, rtcmOnlineTrafo))
                        return false;
                }
                // Unlike the base class, this projection takes no isBelgium argument.
                if (!LambertDoubleConformal(ref gref))
                    return false;
                // The offset still follows ignorecalibration, so calibration is skipped when it is
                // true.
                LambertConformalAddMapOffset(ref gref, !ignorecalibration);
                return true;
            }
            return false;
        }

        public override bool inversetransform(ref Core.Model.Nodes.gpsnode gref, Core.Model.Interfaces.IRtcmOnlineTransformation rtcmOnlineTrafo)
        {
            if (_datum.Length > 0)
            {
                // The offset is subtracted before inverting so that the inverse sees raw projected
                // coordinates.
                LambertConformalSubtractMapOffset(ref gref, !ignorecalibration);
                if (!InverseLambertDoubleConformal(ref gref))
                    return false;
                if (!ConvertFromLocalDatum(ref gref, rtcmOnlineTrafo))
                    return false;
                // The inverse result must pass EarthCoordOK, or the call returns false.
                if (!SolvarixMath.EarthCoordOK(Parser.Parse(gref.grec.newobs)))
                    return false;
                return true;
            }
            return false;
        }
    }
}
