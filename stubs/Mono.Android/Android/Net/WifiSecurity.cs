// Stand-in for the Android platform API (Android.Net.Wifi): the Wi-Fi security constants a network configuration is
// built from, and the supplicant state of the connection (there is no Wi-Fi radio, so it stays disconnected).
using System;
using Android.Runtime;

namespace Android.Net.Wifi
{
	public enum AuthAlgorithmType
	{
		Open = 0,
		Shared = 1,
		Leap = 2,
	}

	public enum KeyManagementType
	{
		None = 0,
		WpaPsk = 1,
		WpaEap = 2,
		Ieee8021x = 3,
	}

	public enum GroupCipherType
	{
		Wep40 = 0,
		Wep104 = 1,
		Tkip = 2,
		Ccmp = 3,
	}

	[Register ("android/net/wifi/SupplicantState", DoNotGenerateAcw = true)]
	public sealed partial class SupplicantState : global::Java.Lang.Object
	{
		public static SupplicantState Disconnected { get; } = new SupplicantState ("DISCONNECTED");
		public static SupplicantState Completed { get; } = new SupplicantState ("COMPLETED");

		readonly string name;
		SupplicantState (string name) { this.name = name; }
		public override string ToString () => name;
	}

	public partial class WifiInfo
	{
		public SupplicantState SupplicantState { get; internal set; } = SupplicantState.Disconnected;
	}
}
