// Stand-in for the Android platform API (Android.Content.ClipData, Android.Bluetooth.BluetoothClass).
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Content
{
	[Register ("android/content/ClipData", DoNotGenerateAcw = true)]
	public partial class ClipData : global::Java.Lang.Object
	{
		/// <summary>
		/// Items hold text only here, whereas Android clip items can also carry an intent or a URI.
		/// </summary>
		readonly List<string> items = new List<string> ();
		ClipData (string label, string text) { Label = label; items.Add (text); }
		protected ClipData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public string Label { get; }
		public int ItemCount => items.Count;
		public string GetItemText (int index) => items [index];
		public static ClipData NewPlainText (string label, string text) => new ClipData (label, text);
	}
}

namespace Android.Bluetooth
{
	[Register ("android/bluetooth/BluetoothClass", DoNotGenerateAcw = true)]
	public sealed partial class BluetoothClass : global::Java.Lang.Object
	{
		public BluetoothClass (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public int DeviceClass { get; internal set; }
		public int MajorDeviceClass { get; internal set; }
	}
}
