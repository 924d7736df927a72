/*
 * Holds a key, name and url that are set once by the constructor and then read back through
 * get-only properties.
 */
namespace Brimeto.Solvarix.Diagnostics
{
	public class TelviTroParam : Brimeto.Solvarix.IDiagnostics.ITelviTroParam
	{
		private readonly string key;
		private readonly string name;
		private readonly string url;
		/// <summary>
		/// Arguments are stored as given without checks, so null or empty values come back
		/// unchanged from the properties.
		/// </summary>
		public TelviTroParam(string key, string name, string url)
		{
			this.key = key;
			this.name = name;
			this.url = url;
		}
		public string Key
		{
			get
			{
				return key;
			}
		}
		public string Name
		{
			get
			{
				return name;
			}
		}
		public string Url
		{
			get
			{
				return url;
			}
		}
	}
}
