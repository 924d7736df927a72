/*
 * Converts a gpsnode in place between geographic coordinates and Albers equal-area grid
 * coordinates, using helpers inherited from projection. The forward path runs the optional datum
 * conversion, then the projection, then the map offset. The inverse path runs the same steps in
 * reverse order and then checks the result. Any step that returns false ends the call with false.
 */
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;


namespace Brimeto.Solvarix.CoordinateSystem.Projection
{
    public class albersequalarea : projection
    {
        /// <summary>
        /// Marks which settings this projection reads: origin latitude, meridian, OriginLength,
        /// false easting and northing, and two standard parallels.
        /// </summary>
        public albersequalarea()
        {
            ID = Storage.Core.Types.ProjectionType.AlbersEqualArea;
            EsriName = "Albers";
            OriginLatitudeUsed = true;
            MeridianLongitudeUsed = true;
            OriginLengthUsed = true;
            FalseEastingUsed = true;
            FalseNorthingUsed = true;
            northparallelUsed = true;
            southparallelUsed = true;
        }

        /// <summary>
        /// Gives a fixed 1.0, so callers get no per-point scale correction here.
        /// </summary>
        public override double GetlocalScale(Core.Model.Nodes.gpsnode gref)
        {
            return 1.0;
        }

        public override bool transform(ref Core.Model.Nodes.gpsnode gref, bool iswgs84, Core.Model.Interfaces.IRtcmOnlineTransformation rtcmOnlineTrafo)
        {
            // When _datum has zero length, the method returns false without calling any helper.
            if (_datum.Length > 0)
            {
                // When iswgs84 is true, the datum conversion is skipped and gref is projected as
                // given.
                if (!iswgs84)
                {
                    if (!ConvertToLocalDatum(ref gref, rtcmOnlineTrafo))
                        return false;
                }
                if (!AlbersEqualArea(ref gref, true))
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
                // The offset comes off first because transform adds it last.
                SubtractMapOffset(ref gref, true);
                if (!InverseAlbersEqualArea(ref gref, true))
                    return false;
                if (!ConvertFromLocalDatum(ref gref, rtcmOnlineTrafo))
                    return false;
                // Only the inverse path checks its output, parsing gref.grec.newobs for
                // SolvarixMath.EarthCoordOK.
                if (!SolvarixMath.EarthCoordOK(Parser.Parse(gref.grec.newobs)))
                    return false;
                return true;
            }
            return false;
        }
    }
}
