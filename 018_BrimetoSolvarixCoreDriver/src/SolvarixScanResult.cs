using System;
using System.Text;
using Android.Net.Wifi;

namespace Brimeto.Solvarix.Core.Driver
{
	/**
	 * ScanResult carries all information about a successfull scan. It includes contents of the
	 * preferences and SSID of the found access point. During any scan, such a record is created for
	 * all access points found
	 */
	public class SolvarixScanResult
	{
		string mSsid;
		string mCapabilities;
		int mFrequency;
		int mLevel;
		string mBSSID;
		/**
		 * Constructs an empty SolvarixScanResult. Texts are set to empty strings, level
		 * (signal strength) and frequency are set to 0.
		 */
		public SolvarixScanResult ()
		{
			Ssid = "";
			Bssid = "";
			Capabilities = "";
			Level = 0;
			Frequency = 0;
		}

		public string Ssid {
			get { return mSsid; }
			set { mSsid = value;}
		}

		public string Capabilities {
			get { return mCapabilities; }
			set { mCapabilities = value; }
		}

		public int Frequency {
			get { return mFrequency; }
			set { mFrequency = value; }
		}

		public int Level {
			get { return mLevel; }
			set { mLevel = value; }
		}

		public string Bssid {
			get { return mBSSID; }
			set { mBSSID = value; }
		}
		/**
		 * Constructs a SolvarixScanResult object from a scan result which contains SSID,
		 * preferences, level (power) and frequency of a found access point.
		 */
		public SolvarixScanResult (ScanResult scanResult)
		{
			Ssid = scanResult.Ssid;
			Bssid = scanResult.Bssid;
			Capabilities = scanResult.Capabilities;
			Level = scanResult.Level;
			Frequency = scanResult.Frequency;
		}

		public SolvarixScanResult (string SSID, string BSSID, string capabilities, int level, int frequency)
		{
			Ssid = SSID;
			Bssid = BSSID;
			Capabilities = capabilities;
			Level = level;
			Frequency = frequency;
		}
		/**
		 * Serializes the SolvarixScanResult into a String that can be read back with
		 * FromString.
		 */
		public override string ToString ()
		{
			StringBuilder stringBuilder = new StringBuilder();
			string none = "<none>";

			stringBuilder.Append("SSID: ").Append
				(Ssid == null ? none : Ssid).Append(", BSSID: ").
					Append(Bssid == null ? none : Bssid).
						Append(", Capabilities: ").
						Append(Capabilities == null ? none : Capabilities).
						Append(", Level: ").
						Append(Level).
						Append(", Frequency: ").
						Append(Frequency);

			return stringBuilder.ToString ();
		}

		/**
		 * Takes a string created with toString and returns a SolvarixScanResult.
		 * @param Serserialized WifiNetwork
		 * @return The WifiNetwork as a SolvarixScanResult.
		 */
		public static SolvarixScanResult FromString (string parameter)
		{
			// Splitting on every comma means an SSID or capabilities text that holds a comma gives
			// more than five parts, and the whole line is rejected.
			string[] propertyPairs = parameter.Split (',');

			// Exactly five parts are required; any other count returns null rather than a partial
			// record.
			if (propertyPairs.Length != 5) {
				return null;
			}

			// Fields with no matching prefix keep the empty-constructor defaults of empty text and
			// 0.
			SolvarixScanResult network = new SolvarixScanResult();

			for (int i = 0; i < propertyPairs.Length; i++) {

				string value = propertyPairs [i].Trim ();

				// "BSSID: " does not start with "SSID: ", so the order of these checks does not
				// matter; Replace removes every occurrence of the prefix, not only the first.
				if (value.StartsWith ("SSID: ")) {
					network.Ssid = value.Replace ("SSID: ", "");
				} else if (value.StartsWith ("BSSID: ")) {
					network.Bssid = value.Replace ("BSSID: ", "");
				} else if (value.StartsWith ("Capabilities: ")) {
					network.Capabilities = value.Replace ("Capabilities: ", "");
				} else if (value.StartsWith ("Level: ")) {
					value = value.Replace ("Level: ", "");
					if (value.Contains ("<none>")) {
						network.Level = 0;
					} else {
						int temp = 0;
						// A level or frequency that is not a whole number becomes 0, the same as a
						// missing one.
						network.Level = int.TryParse (value, out temp) ? temp : 0;
					}
				} else if (value.StartsWith ("Frequency: ")) {
					value = value.Replace ("Frequency: ", "");
					if (value.Contains ("<none>")) {
						network.Frequency = 0;
					} else {
						int temp = 0;
						network.Frequency = int.TryParse (value, out temp) ? temp : 0;
					}
				}
			}

			return network;
		}
	}
}
