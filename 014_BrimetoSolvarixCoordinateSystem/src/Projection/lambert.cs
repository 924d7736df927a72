/*
 * Projects a gpsnode in place to and from one-parallel Lambert conformal conic grid coordinates.
 * The forward path optionally converts the datum, projects with LambertConformal2, then adds the
 * Lambert map offset. The inverse path runs those steps in reverse and then validates the
 * geographic result. Both directions depend on the inherited isBelgium and ignorecalibration
 * settings, which reach the projection and offset helpers unchanged.
 */
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;


namespace Brimeto.Solvarix.CoordinateSystem.Projection
{
    public class lambert : projection
    {
        #region Construction
        /// <summary>
        /// This parameter set uses baseparallelUsed and distortfactorUsed. The two-parallel
        /// subclass inherits both flags as true, because this constructor runs before its own.
        /// </summary>
        public lambert()
        { 
            ID = Storage.Core.Types.ProjectionType.Lambert1;
            OriginLatitudeUsed = true;
            MeridianLongitudeUsed = true;
            baseparallelUsed = true;
            distortfactorUsed = true;
            OriginLengthUsed = true;
            FalseEastingUsed = true;
            FalseNorthingUsed = true;
            EsriName = "Lambert_Conformal_Conic_1SP";
        }
        #endregion
        /// <summary>
        /// Gives a constant 1.0 instead of a value computed from gref.
        /// </summary>
        public override double GetlocalScale(Core.Model.Nodes.gpsnode gref)
        {
            const double s = 1.0;
            return s;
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
                // isBelgium is passed straight to the helper, so the same class serves either
                // variant depending on that inherited setting.
                if (!LambertConformal2(ref gref, isBelgium))
                    return false;
                // The offset helper receives !ignorecalibration. For example, ignorecalibration =
                // true passes false.
                LambertConformalAddMapOffset(ref gref, !ignorecalibration);
                return true;
            }
            return false;
        }

        public override bool inversetransform(ref Core.Model.Nodes.gpsnode gref, Core.Model.Interfaces.IRtcmOnlineTransformation rtcmOnlineTrafo)
        {
            if (_datum.Length > 0)
            {
                // The offset is removed with the same flag that transform used to add it, so a
                // round trip stays consistent.
                LambertConformalSubtractMapOffset(ref gref, !ignorecalibration);
                if (!InverseLambertConformal2(ref gref, isBelgium))
                    return false;
                if (!ConvertFromLocalDatum(ref gref, rtcmOnlineTrafo))
                    return false;
                // A coordinate that fails EarthCoordOK after the datum conversion makes the call
                // return false.
                if (!SolvarixMath.EarthCoordOK(Parser.Parse(gref.grec.newobs)))
                    return false;
                return true;
            }
            return false;
        }
    }
}
