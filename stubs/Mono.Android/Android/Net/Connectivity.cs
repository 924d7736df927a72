// Stand-in for the Android platform API (Android.Net connectivity and Wi-Fi): the network state is what the host
// sets (connected by default, as this machine is); there is no Wi-Fi radio, so scans find nothing.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Net
{
	public enum ConnectivityType
	{
		Mobile = 0,
		Wifi = 1,
		Ethernet = 9,
	}

	[Register ("android/net/NetworkInfo", DoNotGenerateAcw = true)]
	public partial class NetworkInfo : global::Java.Lang.Object
	{
		internal NetworkInfo (ConnectivityType type, bool connected) { Type = type; IsConnected = connected; }
		protected NetworkInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public ConnectivityType Type { get; }
		public string TypeName => Type == ConnectivityType.Wifi ? "WIFI" : Type == ConnectivityType.Ethernet ? "ETHERNET" : "MOBILE";
		public bool IsConnected { get; }
		public bool IsConnectedOrConnecting => IsConnected;
		public bool IsAvailable => IsConnected;
	}

	[Register ("android/net/ConnectivityManager", DoNotGenerateAcw = true)]
	public partial class ConnectivityManager : global::Java.Lang.Object
	{
		public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";

		internal ConnectivityManager () { }
		protected ConnectivityManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		// Host side: the network the device has (null: none).
		public static ConnectivityType? Network { get; set; } = ConnectivityType.Ethernet;

		public NetworkInfo ActiveNetworkInfo => Network is ConnectivityType t ? new NetworkInfo (t, true) : null;
		/// <summary>
		/// Always returns an object, marked connected only for the type set as Network; Android
		/// gives null for a type the device does not support.
		/// </summary>
		public NetworkInfo GetNetworkInfo (ConnectivityType type) => new NetworkInfo (type, Network == type);
		public NetworkInfo [] GetAllNetworkInfo () => Network is ConnectivityType t ? new [] { new NetworkInfo (t, true) } : new NetworkInfo [0];
		public bool IsActiveNetworkMetered => Network == ConnectivityType.Mobile;
	}
}

namespace Android.Net.Wifi
{
	[Register ("android/net/wifi/ScanResult", DoNotGenerateAcw = true)]
	public partial class ScanResult : global::Java.Lang.Object
	{
		public ScanResult () { }
		protected ScanResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public string Ssid { get; set; }
		public string Bssid { get; set; }
		public string Capabilities { get; set; }
		public int Frequency { get; set; }
		public int Level { get; set; }
	}

	[Register ("android/net/wifi/WifiConfiguration", DoNotGenerateAcw = true)]
	public partial class WifiConfiguration : global::Java.Lang.Object
	{
		public WifiConfiguration () { }
		protected WifiConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public string Ssid { get; set; }
		public string Bssid { get; set; }
		public string PreSharedKey { get; set; }
		public int Priority { get; set; }
		public int NetworkId { get; set; } = -1;
		public global::Java.Util.BitSet AllowedAuthAlgorithms { get; } = new global::Java.Util.BitSet ();
		public global::Java.Util.BitSet AllowedGroupCiphers { get; } = new global::Java.Util.BitSet ();
		public global::Java.Util.BitSet AllowedKeyManagement { get; } = new global::Java.Util.BitSet ();
		public global::Java.Util.BitSet AllowedPairwiseCiphers { get; } = new global::Java.Util.BitSet ();
		public global::Java.Util.BitSet AllowedProtocols { get; } = new global::Java.Util.BitSet ();
	}

	[Register ("android/net/wifi/WifiInfo", DoNotGenerateAcw = true)]
	public partial class WifiInfo : global::Java.Lang.Object
	{
		internal WifiInfo () { }
		protected WifiInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public string SSID { get; internal set; } = "<unknown ssid>";
		public string BSSID { get; internal set; }
		public int NetworkId { get; internal set; } = -1;
		public int IpAddress { get; internal set; }
		public int Rssi { get; internal set; } = -127;
		public int LinkSpeed { get; internal set; } = -1;
		public string MacAddress => "02:00:00:00:00:00";
	}

	[Register ("android/net/DhcpInfo", DoNotGenerateAcw = true)]
	public partial class DhcpInfo : global::Java.Lang.Object
	{
		public DhcpInfo () { }
		protected DhcpInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public int IpAddress { get; set; }
		public int Gateway { get; set; }
		public int Netmask { get; set; }
		public int Dns1 { get; set; }
		public int Dns2 { get; set; }
		public int ServerAddress { get; set; }
	}

	// No Wi-Fi radio: networks added are kept, scans find nothing, nothing connects.
	[Register ("android/net/wifi/WifiManager", DoNotGenerateAcw = true)]
	public partial class WifiManager : global::Java.Lang.Object
	{
		public const string ScanResultsAvailableAction = "android.net.wifi.SCAN_RESULTS";
		public const string NetworkStateChangedAction = "android.net.wifi.STATE_CHANGE";
		public const string WifiStateChangedAction = "android.net.wifi.WIFI_STATE_CHANGED";

		readonly List<WifiConfiguration> configured = new List<WifiConfiguration> ();
		internal WifiManager () { }
		protected WifiManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public bool IsWifiEnabled { get; private set; }
		/// <summary>
		/// Always stores the value and returns true; for apps targeting API level Q or later,
		/// Android returns false and leaves the radio as it was.
		/// </summary>
		public bool SetWifiEnabled (bool enabled) { IsWifiEnabled = enabled; return true; }
		public WifiInfo ConnectionInfo { get; } = new WifiInfo ();
		public DhcpInfo DhcpInfo { get; } = new DhcpInfo ();
		public IList<ScanResult> ScanResults => new List<ScanResult> ();
		/// <summary>
		/// Returns a fixed-size copy of the kept list, so it cannot change what is kept; for apps
		/// targeting Q or later, Android returns an empty list.
		/// </summary>
		public IList<WifiConfiguration> ConfiguredNetworks => configured.ToArray ();
		public bool StartScan () => false;
		/// <summary>
		/// Accepts any configuration and returns its index in the kept list, also writing it into
		/// NetworkId; Android returns -1 to apps targeting Q or later.
		/// </summary>
		public int AddNetwork (WifiConfiguration config) { config.NetworkId = configured.Count; configured.Add (config); return config.NetworkId; }
		public bool RemoveNetwork (int netId) => configured.RemoveAll (c => c.NetworkId == netId) > 0;
		public bool EnableNetwork (int netId, bool attemptConnect) => false;
		public bool Disconnect () => true;
		public bool Reconnect () => false;
	}
}

namespace Java.Util
{
	[Register ("java/util/BitSet", DoNotGenerateAcw = true)]
	public partial class BitSet : global::Java.Lang.Object
	{
		readonly System.Collections.Generic.HashSet<int> bits = new System.Collections.Generic.HashSet<int> ();
		public BitSet () { }
		protected BitSet (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public void Set (int bitIndex) => bits.Add (bitIndex);
		public void Set (int bitIndex, bool value) { if (value) bits.Add (bitIndex); else bits.Remove (bitIndex); }
		public bool Get (int bitIndex) => bits.Contains (bitIndex);
		public void Clear (int bitIndex) => bits.Remove (bitIndex);
		public void Clear () => bits.Clear ();
		public int Cardinality () => bits.Count;
	}
}
