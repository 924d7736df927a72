/*
 * Represents a titled point whose latitude and longitude are stored in a Coordinate object, and
 * gives its distance to the current marker or to the last valid position.
 */
using System;

namespace Brimeto.Solvarix.MapView.Core
{
    public class Waypoint    {
        public double Latitude
        {
            get { return Coordinate.Latitude; }
            set { Coordinate.Latitude = value; }
        }

        public double Longitude
        {
            get { return Coordinate.Longitude; }
            set { Coordinate.Longitude = value; }
        }

        /// <summary>
        /// Initialized at declaration so that the Latitude and Longitude setters used in the
        /// constructors can write into it.
        /// </summary>
        public Coordinate Coordinate = new Coordinate();

        public string Title;
        public string Description;

        public Waypoint()
        {
            Latitude = Longitude = 0.0;
            Description = "";
        }

        public Waypoint(string description, double latitude, double longitude, string title)
        {
            Latitude = latitude;

            Longitude = longitude;
            Description = description;
            Title = title;
        }

        public float Distance
        {
            get
            {
                // Uses the marker when it is valid and otherwise falls back to the last valid
                // position; the WGS84 distance is narrowed to float.
                Coordinate compare = Global.Marker.IsValid() ? Global.Marker : Global.LastValidPosition;
                return (float)Datum.WGS84.Distance(Latitude, Longitude, compare.Latitude, compare.Longitude);
            }
        }

        public override bool Equals(Object obj)
        {
            // Equality compares only the exact runtime type and Title, so two waypoints at
            // different places with the same title count as equal.
            return obj.GetType() == GetType() && ((Waypoint)obj).Title == Title;
        }
    }
}
