/*
 * A Json.NET converter that picks the concrete geometry class from the "type" member and then lets
 * the serializer fill that instance. The object is buffered as a JObject, so "type" can appear
 * anywhere among its members. CanWrite is false, so the serializer writes geometries itself and
 * never calls WriteJson.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FenraLor.Features.API.Converters
{
	/// <summary>
	/// Reads a JSON geometry into the concrete Geometry class its "type" member names (Point,
	/// LineString, Polygon, MultiPoint, MultiLineString, MultiPolygon, GeometryCollection). Writing
	/// is left to the serializer.
	/// </summary>
	public class GeometryCreationConverter : JsonConverter
	{
		public override bool CanWrite => false;

		public override bool CanConvert(Type objectType) => typeof(Geometry).IsAssignableFrom(objectType);

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			// A JSON null gives a null geometry without loading anything.
			if (reader.TokenType == JsonToken.Null)
				return null;

			var jObject = JObject.Load(reader);
			// The member name is matched ignoring case, but the switch compares the value exactly,
			// so "point" throws. A missing member gives null and reaches the default case.
			var type = jObject.GetValue("type", StringComparison.OrdinalIgnoreCase)?.ToString();
			Geometry geometry;
			switch (type)
			{
				case nameof(Point):
					geometry = new Point();
					break;
				case nameof(LineString):
					geometry = new LineString();
					break;
				case nameof(Polygon):
					geometry = new Polygon();
					break;
				case nameof(MultiPoint):
					geometry = new MultiPoint();
					break;
				case nameof(MultiLineString):
					geometry = new MultiLineString();
					break;
				case nameof(MultiPolygon):
					geometry = new MultiPolygon();
					break;
				case nameof(GeometryCollection):
					geometry = new GeometryCollection();
					break;
				default:
					throw new JsonSerializationException($"Unknown geometry type '{type}'");
			}

			// The buffered object is replayed through a new reader so Populate can fill the
			// instance created above.
			using (var objectReader = jObject.CreateReader())
				serializer.Populate(objectReader, geometry);
			return geometry;
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
			=> throw new NotSupportedException();
	}
}
