/*
 * Holds a deserialized service reply: a CoordinateSystem object under the JSON key
 * "coordinateSystem" and a list of strings under "csib". Both are kept in plain backing fields
 * with no checks.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Brimeto.Solvarix.CoordinateSystem.Model
{
	public class CoordinateSystemServiceResponse : csmBase
	{
		private CoordinateSystem _coordinateSystem;

		private List<string> _csib;

		[JsonProperty("coordinateSystem")]
		public CoordinateSystem CoordinateSystem
		{
			get
			{
				return _coordinateSystem;
			}
			set
			{
				_coordinateSystem = value;
			}
		}

		[JsonProperty("csib")]
		public List<string> Csib
		{
			get
			{
				return _csib;
			}
			set
			{
				_csib = value;
			}
		}
	}
}
