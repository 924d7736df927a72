// Stand-in for the Android platform API (Android.Hardware.Usb): the devices attached are those the host attaches
// (none by default); permission is whatever the host grants.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Hardware.Usb
{
	[Register ("android/hardware/usb/UsbDevice", DoNotGenerateAcw = true)]
	public partial class UsbDevice : global::Java.Lang.Object
	{
		public UsbDevice (string deviceName, int vendorId, int productId, string productName, string serialNumber) { DeviceName = deviceName; VendorId = vendorId; ProductId = productId; ProductName = productName; SerialNumber = serialNumber; }
		protected UsbDevice (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public string DeviceName { get; }
		public int VendorId { get; }
		public int ProductId { get; }
		public string ProductName { get; }
		public string SerialNumber { get; }
		public string ManufacturerName { get; set; }
		public int DeviceId => DeviceName?.GetHashCode () ?? 0;
	}

	[Register ("android/hardware/usb/UsbAccessory", DoNotGenerateAcw = true)]
	public partial class UsbAccessory : global::Java.Lang.Object
	{
		public UsbAccessory (string manufacturer, string model) { Manufacturer = manufacturer; Model = model; }
		protected UsbAccessory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public string Manufacturer { get; }
		public string Model { get; }
		public string Serial { get; set; }
		public string Version { get; set; }
		public string Description { get; set; }
	}

	[Register ("android/hardware/usb/UsbManager", DoNotGenerateAcw = true)]
	public partial class UsbManager : global::Java.Lang.Object
	{
		public const string ActionUsbDeviceAttached = "android.hardware.usb.action.USB_DEVICE_ATTACHED";
		public const string ActionUsbDeviceDetached = "android.hardware.usb.action.USB_DEVICE_DETACHED";
		public const string ExtraDevice = "device";
		public const string ExtraPermissionGranted = "permission";

		readonly Dictionary<string, UsbDevice> devices = new Dictionary<string, UsbDevice> ();
		readonly List<UsbAccessory> accessories = new List<UsbAccessory> ();
		readonly HashSet<object> permitted = new HashSet<object> ();

		internal UsbManager () { }
		protected UsbManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public IDictionary<string, UsbDevice> DeviceList => new Dictionary<string, UsbDevice> (devices);
		public UsbAccessory [] GetAccessoryList () => accessories.Count == 0 ? null : accessories.ToArray ();
		public bool HasPermission (UsbDevice device) => permitted.Contains (device);
		public bool HasPermission (UsbAccessory accessory) => permitted.Contains (accessory);

		// The answer to a permission request comes back as the pending intent's broadcast, with the grant.
		public void RequestPermission (UsbDevice device, global::Android.App.PendingIntent pi) => Answer (device, pi);
		public void RequestPermission (UsbAccessory accessory, global::Android.App.PendingIntent pi) => Answer (accessory, pi);
		void Answer (global::Java.Lang.Object target, global::Android.App.PendingIntent pi)
		{
			if (pi == null) return;
			var intent = new global::Android.Content.Intent (pi.Intent);
			intent.PutExtra (ExtraPermissionGranted, permitted.Contains (target));
			// The device extra is always null in this stub; Android puts the UsbDevice that the
			// request was for there.
			if (target is UsbDevice d) intent.PutExtra (ExtraDevice, (global::Android.OS.IParcelable) null);
			pi.Context.SendBroadcast (intent);
		}

		// Host side.
		public void Attach (UsbDevice device, bool permission) { devices [device.DeviceName] = device; if (permission) permitted.Add (device); }
		public void Attach (UsbAccessory accessory, bool permission) { accessories.Add (accessory); if (permission) permitted.Add (accessory); }
	}
}
