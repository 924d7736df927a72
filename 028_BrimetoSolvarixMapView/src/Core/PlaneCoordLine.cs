/*
 * Represents a line segment between two plane coordinates. Each endpoint is a PlaneCoordinate
 * owned by this line, so changes made through UpdateStart and UpdateFinish touch only this line's
 * endpoints.
 */
namespace Brimeto.Solvarix.MapView.Core
{
    public class PlaneCoordLine
    {
        public PlaneCoordinate start;
        public PlaneCoordinate finish;

        /// <summary>
        /// Copies both arguments through the copy constructor, so later edits to the caller's
        /// objects do not move the line, and a NaN level becomes 0.0.
        /// </summary>
        public PlaneCoordLine(PlaneCoordinate Start, PlaneCoordinate Finish)
        {
            this.start = new PlaneCoordinate(Start);
            this.finish = new PlaneCoordinate(Finish);
        }

        public PlaneCoordLine(float start_e, float start_n, float start_l, float finish_e, float finish_n, float finish_l)
        {
            this.start = new PlaneCoordinate((double)start_e, (double)start_n, (double)start_l);
            this.finish = new PlaneCoordinate((double)finish_e, (double)finish_n, (double)finish_l);
        }

        /// <summary>
        /// Overwrites the fields of the existing start object instead of replacing it, so any
        /// reference already held to start sees the new values.
        /// </summary>
        public void UpdateStart(PlaneCoordinate newstart)
        {
            this.start.easting = newstart.easting;
            this.start.northing = newstart.northing;
            this.start.level = newstart.level;
        }

        public void UpdateFinish(PlaneCoordinate newfinish)
        {
            this.finish.easting = newfinish.easting;
            this.finish.northing = newfinish.northing;
            this.finish.level = newfinish.level;
        }
    }
}
