/*
 * Carries a bounding box read from JSON as four whole-number limits under the keys minLat, minLon,
 * maxLat and maxLon. The setters store the values as given, with no check that each minimum is
 * below its maximum.
 */
using Newtonsoft.Json;

namespace Brimeto.Solvarix.CoordinateSystem.Model
{
	public class Extents
	{
		private long _minLat;

		private long _minLon;

		private long _maxLat;

		private long _maxLon;

		[JsonProperty("minLat")]
		public long MinLat
		{
			get
			{
				return _minLat;
			}
			set
			{
				_minLat = value;
			}
		}

		[JsonProperty("minLon")]
		public long MinLon
		{
			get
			{
				return _minLon;
			}
			set
			{
				_minLon = value;
			}
		}

		[JsonProperty("maxLat")]
		public long MaxLat
		{
			get
			{
				return _maxLat;
			}
			set
			{
				_maxLat = value;
			}
		}

		[JsonProperty("maxLon")]
		public long MaxLon
		{
			get
			{
				return _maxLon;
			}
			set
			{
				_maxLon = value;
			}
		}
	}
}
