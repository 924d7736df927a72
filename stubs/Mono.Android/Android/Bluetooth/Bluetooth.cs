// Stand-in for the Android platform API (Android.Bluetooth): no Bluetooth radio; the adapter reports the paired
// devices the host gives it and discovery finds nothing.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Bluetooth
{
	[Register ("android/bluetooth/BluetoothDevice", DoNotGenerateAcw = true)]
	public sealed partial class BluetoothDevice : global::Java.Lang.Object
	{
		public const string ActionFound = "android.bluetooth.device.action.FOUND";
		public const string ActionBondStateChanged = "android.bluetooth.device.action.BOND_STATE_CHANGED";
		public const string ExtraDevice = "android.bluetooth.device.extra.DEVICE";

		public BluetoothDevice (string address, string name) { Address = address; Name = name; }
		public BluetoothDevice (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public string Address { get; }
		public string Name { get; }
		public Bond BondState { get; set; } = Bond.Bonded;
	}

	public enum Bond
	{
		None = 10,
		Bonding = 11,
		Bonded = 12,
	}

	[Register ("android/bluetooth/BluetoothAdapter", DoNotGenerateAcw = true)]
	public sealed partial class BluetoothAdapter : global::Java.Lang.Object
	{
		public const string ActionDiscoveryStarted = "android.bluetooth.adapter.action.DISCOVERY_STARTED";
		public const string ActionDiscoveryFinished = "android.bluetooth.adapter.action.DISCOVERY_FINISHED";
		public const string ActionRequestEnable = "android.bluetooth.adapter.action.REQUEST_ENABLE";

		static BluetoothAdapter defaultAdapter;
		readonly List<BluetoothDevice> bonded = new List<BluetoothDevice> ();

		BluetoothAdapter () { }
		public BluetoothAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		// Host side: whether the device has Bluetooth at all (null adapter when not).
		public static bool Present { get; set; } = true;
		public static BluetoothAdapter DefaultAdapter => Present ? defaultAdapter ??= new BluetoothAdapter () : null;

		public bool IsEnabled { get; set; }
		public bool IsDiscovering { get; private set; }
		public string Name { get; set; } = "host";
		public ICollection<BluetoothDevice> BondedDevices => bonded.ToArray ();
		public void AddBondedDevice (BluetoothDevice device) => bonded.Add (device);
		public bool Enable () { IsEnabled = true; return true; }
		public bool Disable () { IsEnabled = false; return true; }
		/// <summary>
		/// This stub always returns false and never starts a scan, so no ActionFound broadcasts
		/// follow; Android returns true once discovery begins.
		/// </summary>
		public bool StartDiscovery () => false;
		public bool CancelDiscovery () { IsDiscovering = false; return true; }
		/// <summary>
		/// This stub does not check the address and makes a device for any string, whereas Android
		/// throws IllegalArgumentException for an invalid address.
		/// </summary>
		public BluetoothDevice GetRemoteDevice (string address) => bonded.Find (d => d.Address == address) ?? new BluetoothDevice (address, null);
		public static bool CheckBluetoothAddress (string address) => address != null && System.Text.RegularExpressions.Regex.IsMatch (address, "^([0-9A-F]{2}:){5}[0-9A-F]{2}$");
	}
}
