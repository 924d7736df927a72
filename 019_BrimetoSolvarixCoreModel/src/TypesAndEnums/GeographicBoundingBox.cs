using System;
using System.Globalization;
using System.Linq;
using Brimeto.Solvarix.TypesAndEnums;
using Math = System.Math;


namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    /// <summary>
    /// 	Encapsulates a bounding latitude and longitude bounding box.
    /// </summary>
    public class GeographicBoundingBox
    {
        /// <summary>
        /// 	Minimum latitude value of the bounding box.
        /// </summary>
        public double MinLatitude = double.MaxValue;

        /// <summary>
        /// 	Maximum latitude value of the bounding box.
        /// </summary>
        public double MaxLatitude = double.MinValue;

        /// <summary>
        /// 	Minimum longitude value of the bounding box.
        /// </summary>
        public double MinLongitude = double.MaxValue;

        /// <summary>
        /// 	Maximum longitude value of the bounding box.
        /// </summary>
        public double MaxLongitude = double.MinValue;

        /// <summary>
        /// 	Coordinate Reference System (CRS) for the coordinates in the bounding box.
        /// </summary>
        public string CRS = string.Empty;

        /// <summary>
        /// 	Flag indicating if the box has been assigned valid latitude/longitude values.
        /// </summary>
        public bool Valid;
        
        /// <summary>
        /// Caller System identification.
        /// </summary>
        public string SystemID = string.Empty;
        
        /// <summary>
        /// 	Constructor for an empty bounding box.
        /// </summary>
        /// <remarks>
        /// 	The Valid flag is left unset, allowing this to be managed by the Add
        /// 	methods. This allows the bounding box to automatically size itself to fit
        /// 	the items it's suppose to Encapsulate and will correctly work with either
        /// 	positive and/or negative latitude and longitude coordinate values.
        /// </remarks>
        public GeographicBoundingBox()
        {
        }

        /// <summary>
        /// 	Constructor required for use in MetaView, to Encapsulate a preselected latitude and
        /// 	longitude for MapPoi usage.
        /// </summary>
        /// <param name="latitude">
        /// 	The starting latitude value of the bounding box.
        /// </param>
        /// <param name="longitude">
        /// 	The starting longitude value of the bounding box.
        /// </param>
        public GeographicBoundingBox(double latitude, double longitude)
        {
            // A single point makes a zero-size box that is already valid, unlike the empty
            // constructor.
            MaxLatitude = MinLatitude = latitude;
            MaxLongitude = MinLongitude = longitude;
            Valid = true;
        }

        /// <summary>
        /// 	Add a latitude and a longitude to the bounding box.
        /// </summary>
        /// <param name="latitude">
        /// 	The latitude to add to the bounding box.
        /// </param>
        /// <param name="longitude">
        /// 	The longitude to add to the bounding box.
        /// </param>
        /// <remarks>
        /// 	For the bounding box start and stop value. For the first coordinate
        /// 	“bbox” will be invalid, any subsequent calls to AddCoordinate will set it to
        /// 	valid and from that point on, the Add methods will manage the min and
        /// 	max values.
        /// </remarks>
        public void Add(double latitude, double longitude)
        {
            // Because the fields start at the opposite extremes, the first point replaces all four
            // bounds, so no separate first-point branch is needed. A NaN argument makes that bound
            // NaN, and Math.Min/Max then keep it NaN.
            MinLatitude = Math.Min(MinLatitude, latitude);
            MaxLatitude = Math.Max(MaxLatitude, latitude);
            MinLongitude = Math.Min(MinLongitude, longitude);
            MaxLongitude = Math.Max(MaxLongitude, longitude);
            Valid = true;
        }

        /// <summary>
        /// 	Allows addition of another bounding box to an existing bounding box.
        /// </summary>
        /// <param name="otherBbox">
        /// 	The other bounding box as source for min/max values to encapsulate.
        /// </param>
        /// <remarks>
        /// 	Handy for combining multiple bounding boxes into a common single bounding
        /// 	box, resulting in a bounding box around those two bounding
        /// 	boxes.
        /// </remarks>
        public void Add(GeographicBoundingBox otherBbox)
        {
            // Adding a box that was never given values leaves this one unchanged, since its bounds
            // are the opposite extremes, yet Valid still becomes true.
            MinLatitude = Math.Min(MinLatitude, otherBbox.MinLatitude);
            MaxLatitude = Math.Max(MaxLatitude, otherBbox.MaxLatitude);
            MinLongitude = Math.Min(MinLongitude, otherBbox.MinLongitude);
            MaxLongitude = Math.Max(MaxLongitude, otherBbox.MaxLongitude);
            Valid = true;
        }

        /// <summary>
        /// 	Gets if a latitude and longitude lie inside this bounding box (edges included).
        /// </summary>
        public bool Contains(double latitude, double longitude)
        {
            return Valid && latitude >= MinLatitude && latitude <= MaxLatitude && longitude >= MinLongitude && longitude <= MaxLongitude;
        }

        /// <summary>
        /// 	Gets if this bounding box's values are equal to another.
        /// </summary>
        /// <param name="obj">
        /// 	A reference to another bounding box to compare.
        /// </param>
        /// <returns>
        /// 	true if this bounding box's values are equal to the other bounding box's
        /// 	values; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            GeographicBoundingBox bbox = obj as GeographicBoundingBox;
            if (bbox == null)
                return false;
            // Doubles are compared exactly, so boxes built from the same points in different order
            // match, but values differing in the last bit do not. SystemID takes no part in
            // equality.
            return bbox.MaxLatitude.Equals(MaxLatitude) &&
                   bbox.MinLatitude.Equals(MinLatitude) &&
                   bbox.MaxLongitude.Equals(MaxLongitude) &&
                   bbox.MinLongitude.Equals(MinLongitude) &&
                   bbox.Valid.Equals(Valid) &&
                   bbox.CRS == CRS;
        }

        /// <summary>
        /// 	Convenience method of returning the encapsulated width of the bounding box.
        /// </summary>
        public double Width
        {
            // Abs hides an inverted box: an empty one yields a huge width, not zero or a negative.
            // No wrap at the antimeridian is handled, so 179 to -179 gives 358, not 2.
            get { return Math.Abs(MaxLongitude - MinLongitude); }
        }

        /// <summary>
        /// 	Convenience method of returning the encapsulated height of the bounding box.
        /// </summary>
        public double Height
        {
            get { return Math.Abs(MaxLatitude - MinLatitude); }
        }

        /// <summary>
        /// 	Converts the bounding box to its comma separated string representation.
        /// </summary>
        /// <returns>
        /// 	A string that represents this bounding box.
        /// </returns>
        public override string ToString()
        {
            // Order is min longitude, min latitude, max longitude, max latitude (x before y), with
            // invariant culture so the comma separators never clash with a decimal comma.
            return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}",
                MinLongitude, MinLatitude, MaxLongitude, MaxLatitude);
        }

        /// <summary>
        /// 	Generates a hash value for this instance.
        /// </summary>
        /// <returns>
        /// 	A hash code for this <see cref="GeographicBoundingBox"/> .
        /// </returns>
        public override int GetHashCode()
        {
            // Truncating cast, so boxes whose values differ only below the scale still hash alike;
            // for an empty box the sums run to infinity and the int conversion is unspecified.
            // Equal boxes still give equal codes because the same fields feed both.
            return (int) ((MinLatitude*10000000.0) + (MinLongitude*13777777.0) +
                          ((MaxLatitude - MinLatitude)*10000000.0));
        }
    }
}
