// Stand-in for the Android platform API: the device services Context.GetSystemService hands out.
using Android.Content;

namespace Android.App
{
	static partial class SystemServicesDevices
	{
		static partial void CreateDevice (string name, Context context, ref global::Java.Lang.Object service)
		{
			// Only these eight names build a manager here; any other name leaves service
			// unchanged.
			switch (name) {
			case Context.ConnectivityService: service = new global::Android.Net.ConnectivityManager (); break;
			case Context.WifiService: service = new global::Android.Net.Wifi.WifiManager (); break;
			case Context.UsbService: service = new global::Android.Hardware.Usb.UsbManager (); break;
			case Context.LocationService: service = new global::Android.Locations.LocationManager (); break;
			case Context.SensorService: service = new global::Android.Hardware.SensorManager (); break;
			case Context.PowerService: service = new global::Android.OS.PowerManager (); break;
			case Context.VibratorService: service = new global::Android.OS.Vibrator (); break;
			case Context.CameraService: service = new global::Android.Hardware.Camera2.CameraManager (); break;
			}
		}
	}
}
