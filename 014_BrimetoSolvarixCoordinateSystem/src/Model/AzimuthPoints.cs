/*
 * Defines a JSON data model, mapped by Newtonsoft.Json, for a pair of points, each with a type
 * string, latitude, longitude, height and epoch.
 */
using System;
using Newtonsoft.Json;

namespace Brimeto.Solvarix.CoordinateSystem.Model
{
    public class AzimuthPoints
    {
        [JsonProperty("point1")]
        public Point Point1 { get; set; }

        [JsonProperty("point2")]
        public Point Point2 { get; set; }

    }

    public class Point
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        /// These long properties hold only whole numbers.
        /// </summary>
        [JsonProperty("latitude")]
        public long Latitude { get; set; }

        [JsonProperty("longitude")]
        public long Longitude { get; set; }

        [JsonProperty("height")]
        public long Height { get; set; }

        [JsonProperty("epoch")]
        public long Epoch { get; set; }

    }
}
