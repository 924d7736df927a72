/*
 * Projects a gpsnode's geodetic position onto stereographic grid coordinates and back, with the
 * steps in mirrored order. Forward, the node is shifted to the local datum unless iswgs84 is set,
 * then projected, then the map offset is added. Inverse, the offset is removed, the projection
 * inverted, the datum shift undone and the resulting earth coordinate checked. Both directions
 * return false when no datum is set.
 */
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model.Interfaces;

using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;
namespace Brimeto.Solvarix.CoordinateSystem.Projection
{
    public class stereographic : projection
    {
        public stereographic()
        {
            ID = Storage.Core.Types.ProjectionType.Csd_Stereographic;
            FalseEastingUsed = true;
            sfactorUsed = true;
            FalseNorthingUsed = true;
            EsriName = "Stereographic";
        }
        /// <summary>
        /// The local scale is reported as a constant 1 rather than computed per point.
        /// </summary>
        public override double GetlocalScale(gpsnode gref)
        {
            return 1;
        }
        public override bool transform(ref gpsnode gref, bool iswgs84, IRtcmOnlineTransformation rtcmOnlineTrafo)
        {
            if (_datum.Length <= 0)
                return false;

            // As in the other projections, the datum shift runs only when iswgs84 is false;
            // otherwise newobs goes straight into the projection.
            if (!iswgs84)
            {
                if (!ConvertToLocalDatum(ref gref, rtcmOnlineTrafo))
                    return false;
            }

            if (!StereoGraphic(ref gref))
                return false;

            AddMapOffset(ref gref, true);

            return true;
        }

        public override bool inversetransform(ref gpsnode gref, IRtcmOnlineTransformation rtcmOnlineTrafo)
        {
            if (_datum.Length <= 0)
                return false;

            this.SubtractMapOffset(ref gref, true);

            if (!InverseStereographic(ref gref))
                return false;

            if (!ConvertFromLocalDatum(ref gref, rtcmOnlineTrafo))
                return false;

            // The result is accepted only if the parsed newobs passes EarthCoordOK; on failure
            // gref has already been rewritten by the steps above.
            if (!(SolvarixMath.EarthCoordOK(Parser.Parse(gref.grec.newobs))))
                return false;

            return true;
        }
    }

}
