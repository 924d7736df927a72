// Stand-in for the Android platform API (Android.Locations): there is no GNSS chip on this machine. Providers
// are enabled as the host sets them; listeners get the fixes and satellite status the host delivers (Deliver).
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;

namespace Android.Locations
{
	public interface ILocationListener : IJavaObject
	{
		void OnLocationChanged (Location location);
		void OnProviderDisabled (string provider);
		void OnProviderEnabled (string provider);
		void OnStatusChanged (string provider, [GeneratedEnum] Availability status, Bundle extras);
	}

	public enum Availability
	{
		OutOfService = 0,
		TemporarilyUnavailable = 1,
		Available = 2,
	}

	public enum GnssConstellationType
	{
		Unknown = 0, Gps = 1, Sbas = 2, Glonass = 3, Qzss = 4, Beidou = 5, Galileo = 6, Irnss = 7,
	}

	public enum GpsEvent
	{
		Started = 1,
		Stopped = 2,
		FirstFix = 3,
		SatelliteStatus = 4,
	}

	public class LocationChangedEventArgs : EventArgs { public LocationChangedEventArgs (Location location) { Location = location; } public Location Location { get; } }
	public class ProviderDisabledEventArgs : EventArgs { public ProviderDisabledEventArgs (string provider) { Provider = provider; } public string Provider { get; } }
	public class ProviderEnabledEventArgs : EventArgs { public ProviderEnabledEventArgs (string provider) { Provider = provider; } public string Provider { get; } }
	public class StatusChangedEventArgs : EventArgs
	{
		public StatusChangedEventArgs (string provider, Availability status, Bundle extras) { Provider = provider; Status = status; Extras = extras; }
		public string Provider { get; }
		public Availability Status { get; }
		public Bundle Extras { get; }
	}

	// One satellite as the status reports it.
	public readonly struct Satellite
	{
		public Satellite (GnssConstellationType constellation, int svid, float cn0, float elevation, float azimuth, bool usedInFix)
		{ Constellation = constellation; Svid = svid; Cn0DbHz = cn0; Elevation = elevation; Azimuth = azimuth; UsedInFix = usedInFix; }
		public GnssConstellationType Constellation { get; }
		public int Svid { get; }
		public float Cn0DbHz { get; }
		public float Elevation { get; }
		public float Azimuth { get; }
		public bool UsedInFix { get; }
	}

	[Register ("android/location/GnssStatus", DoNotGenerateAcw = true)]
	public sealed partial class GnssStatus : global::Java.Lang.Object
	{
		readonly Satellite [] satellites;
		public GnssStatus (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { satellites = new Satellite [0]; }
		public GnssStatus (IEnumerable<Satellite> satellites) { this.satellites = new List<Satellite> (satellites).ToArray (); }
		public int SatelliteCount => satellites.Length;
		public GnssConstellationType GetConstellationType (int satelliteIndex) => satellites [satelliteIndex].Constellation;
		public int GetSvid (int satelliteIndex) => satellites [satelliteIndex].Svid;
		public float GetCn0DbHz (int satelliteIndex) => satellites [satelliteIndex].Cn0DbHz;
		public float GetElevationDegrees (int satelliteIndex) => satellites [satelliteIndex].Elevation;
		public float GetAzimuthDegrees (int satelliteIndex) => satellites [satelliteIndex].Azimuth;
		public bool UsedInFix (int satelliteIndex) => satellites [satelliteIndex].UsedInFix;

		[Register ("android/location/GnssStatus$Callback", DoNotGenerateAcw = true)]
		public abstract partial class Callback : global::Java.Lang.Object
		{
			protected Callback () { }
			protected Callback (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
			public virtual void OnStarted () { }
			public virtual void OnStopped () { }
			public virtual void OnFirstFix (int ttffMillis) { }
			public virtual void OnSatelliteStatusChanged (GnssStatus status) { }
		}
	}

	[Register ("android/location/GpsSatellite", DoNotGenerateAcw = true)]
	public sealed partial class GpsSatellite : global::Java.Lang.Object
	{
		readonly bool used;
		internal GpsSatellite (Satellite s) { Prn = s.Svid; Snr = s.Cn0DbHz; Elevation = s.Elevation; Azimuth = s.Azimuth; used = s.UsedInFix; }
		public GpsSatellite (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public int Prn { get; }
		public float Snr { get; }
		public float Elevation { get; }
		public float Azimuth { get; }
		public bool UsedInFix () => used;
	}

	[Register ("android/location/GpsStatus", DoNotGenerateAcw = true)]
	public sealed partial class GpsStatus : global::Java.Lang.Object
	{
		internal GpsStatus (IEnumerable<GpsSatellite> satellites) { Satellites = new global::Java.Util.JavaIterable<GpsSatellite> (satellites); }
		public GpsStatus (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { Satellites = new global::Java.Util.JavaIterable<GpsSatellite> (new GpsSatellite [0]); }
		public global::Java.Util.JavaIterable<GpsSatellite> Satellites { get; }
		public int MaxSatellites => 255;
		public int TimeToFirstFix { get; internal set; }

		public interface IListener : IJavaObject
		{
			void OnGpsStatusChanged ([GeneratedEnum] GpsEvent e);
		}
	}

	[Register ("android/location/LocationManager", DoNotGenerateAcw = true)]
	public partial class LocationManager : global::Java.Lang.Object
	{
		public const string GpsProvider = "gps";
		public const string NetworkProvider = "network";
		public const string PassiveProvider = "passive";
		public const string FusedProvider = "fused";
		public const string ProvidersChangedAction = "android.location.PROVIDERS_CHANGED";

		readonly Dictionary<string, bool> enabled = new Dictionary<string, bool> { [GpsProvider] = false, [NetworkProvider] = false, [PassiveProvider] = true };
		readonly Dictionary<string, Location> last = new Dictionary<string, Location> ();
		readonly List<(string Provider, ILocationListener Listener)> listeners = new List<(string, ILocationListener)> ();
		readonly List<GnssStatus.Callback> gnssCallbacks = new List<GnssStatus.Callback> ();
		readonly List<GpsStatus.IListener> gpsListeners = new List<GpsStatus.IListener> ();
		GpsStatus lastGpsStatus = new GpsStatus (new GpsSatellite [0]);

		internal LocationManager () { }
		protected LocationManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public IList<string> AllProviders => new List<string> (enabled.Keys);
		public IList<string> GetProviders (bool enabledOnly) { var l = new List<string> (); foreach (var kv in enabled) if (!enabledOnly || kv.Value) l.Add (kv.Key); return l; }
		public bool IsProviderEnabled (string provider) => provider != null && enabled.TryGetValue (provider, out var e) && e;
		public bool IsLocationEnabled => IsProviderEnabled (GpsProvider) || IsProviderEnabled (NetworkProvider);
		public Location GetLastKnownLocation (string provider) => provider != null && last.TryGetValue (provider, out var l) ? new Location (l) : null;

		public void RequestLocationUpdates (string provider, long minTimeMs, float minDistanceM, ILocationListener listener) => RequestLocationUpdates (provider, minTimeMs, minDistanceM, listener, null);
		/// <summary>
		/// minTimeMs, minDistanceM and looper are ignored in this stub, and every fix goes to the
		/// main looper. Android throttles by time and distance and calls back on the given looper.
		/// </summary>
		public void RequestLocationUpdates (string provider, long minTimeMs, float minDistanceM, ILocationListener listener, Looper looper)
		{
			if (!enabled.ContainsKey (provider ?? ""))
				throw new global::Java.Lang.IllegalArgumentException ("provider doesn't exist: " + provider);
			// A listener that registers again is added a second time and hears each fix twice;
			// Android replaces its earlier registration.
			lock (listeners) listeners.Add ((provider, listener));
		}
		public void RemoveUpdates (ILocationListener listener) { lock (listeners) listeners.RemoveAll (l => l.Listener == listener); }
		public bool RegisterGnssStatusCallback (GnssStatus.Callback callback) { lock (gnssCallbacks) gnssCallbacks.Add (callback); return true; }
		/// <summary>
		/// The handler is ignored in this stub, and callbacks run on the main looper.
		/// </summary>
		public bool RegisterGnssStatusCallback (GnssStatus.Callback callback, Handler handler) => RegisterGnssStatusCallback (callback);
		public void UnregisterGnssStatusCallback (GnssStatus.Callback callback) { lock (gnssCallbacks) gnssCallbacks.Remove (callback); }
		public bool AddGpsStatusListener (GpsStatus.IListener listener) { lock (gpsListeners) gpsListeners.Add (listener); return true; }
		public void RemoveGpsStatusListener (GpsStatus.IListener listener) { lock (gpsListeners) gpsListeners.Remove (listener); }
		/// <summary>
		/// The argument is ignored in this stub and the shared last status is returned; Android
		/// fills the status that is passed in.
		/// </summary>
		public GpsStatus GetGpsStatus (GpsStatus status) => lastGpsStatus;

		// Host side: turns a provider on or off, delivers a fix or a satellite status on the UI loop.
		public void SetProviderEnabled (string provider, bool on)
		{
			enabled [provider] = on;
			(string, ILocationListener) [] ls;
			lock (listeners) ls = listeners.ToArray ();
			foreach (var (p, l) in ls)
				if (p == provider)
					Looper.MainLooper.Enqueue (() => { if (on) l.OnProviderEnabled (p); else l.OnProviderDisabled (p); });
		}

		public void Deliver (Location location)
		{
			var provider = location.Provider ?? GpsProvider;
			if (!IsProviderEnabled (provider))
				return;
			last [provider] = new Location (location);
			(string, ILocationListener) [] ls;
			lock (listeners) ls = listeners.ToArray ();
			foreach (var (p, l) in ls)
				if (p == provider || p == PassiveProvider)
					Looper.MainLooper.Enqueue (() => l.OnLocationChanged (new Location (location)));
		}

		public void Deliver (IEnumerable<Satellite> satellites)
		{
			var list = new List<Satellite> (satellites);
			var gnss = new GnssStatus (list);
			lastGpsStatus = new GpsStatus (list.ConvertAll (s => new GpsSatellite (s)));
			GnssStatus.Callback [] cs;
			lock (gnssCallbacks) cs = gnssCallbacks.ToArray ();
			foreach (var c in cs) Looper.MainLooper.Enqueue (() => c.OnSatelliteStatusChanged (gnss));
			GpsStatus.IListener [] gs;
			lock (gpsListeners) gs = gpsListeners.ToArray ();
			foreach (var g in gs) Looper.MainLooper.Enqueue (() => g.OnGpsStatusChanged (GpsEvent.SatelliteStatus));
		}
	}
}

namespace Android.Gms.Common.Apis
{
	[Register ("com/google/android/gms/common/api/ApiException", DoNotGenerateAcw = true)]
	public partial class ApiException : global::Java.Lang.Exception
	{
		/// <summary>
		/// The message is the status message alone in this stub; Play services prefixes it with the
		/// status code and a colon.
		/// </summary>
		public ApiException (Statuses status) : base (status?.StatusMessage) { Status = status; }
		protected ApiException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public Statuses Status { get; }
		public int StatusCode => Status?.StatusCode ?? 0;
	}

	[Register ("com/google/android/gms/common/api/ResolvableApiException", DoNotGenerateAcw = true)]
	public partial class ResolvableApiException : ApiException
	{
		public ResolvableApiException (Statuses status) : base (status) { }
		protected ResolvableApiException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		/// <summary>
		/// This stub opens the location settings screen; Play services starts the status's own
		/// resolution intent.
		/// </summary>
		public void StartResolutionForResult (global::Android.App.Activity activity, int requestCode) => activity.StartActivityForResult (new global::Android.Content.Intent (global::Android.Provider.Settings.ActionLocationSourceSettings), requestCode);
	}

	[Register ("com/google/android/gms/common/api/Status", DoNotGenerateAcw = true)]
	public sealed partial class Statuses : global::Java.Lang.Object
	{
		public Statuses (int statusCode, string statusMessage) { StatusCode = statusCode; StatusMessage = statusMessage; }
		public Statuses (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public int StatusCode { get; }
		public string StatusMessage { get; }
	}

	public static class CommonStatusCodes
	{
		public const int Success = 0;
		public const int ResolutionRequired = 6;
		public const int Error = 13;
	}
}

namespace Android.Gms.Location
{
	[Register ("com/google/android/gms/location/LocationRequest", DoNotGenerateAcw = true)]
	public sealed partial class LocationRequest : global::Java.Lang.Object
	{
		public const int PriorityHighAccuracy = 100;
		public const int PriorityBalancedPowerAccuracy = 102;
		public const int PriorityLowPower = 104;
		public const int PriorityNoPower = 105;

		LocationRequest () { }
		public LocationRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public static LocationRequest Create () => new LocationRequest ();
		public int Priority { get; private set; } = PriorityBalancedPowerAccuracy;
		public long Interval { get; private set; } = 3600000;
		public long FastestInterval { get; private set; } = 600000;
		public LocationRequest SetPriority (int priority) { Priority = priority; return this; }
		/// <summary>
		/// FastestInterval stays unchanged here; in Play services, unless a fastest interval was
		/// set, it becomes a sixth of the new interval.
		/// </summary>
		public LocationRequest SetInterval (long millis) { Interval = millis; return this; }
		public LocationRequest SetFastestInterval (long millis) { FastestInterval = millis; return this; }
	}

	[Register ("com/google/android/gms/location/LocationSettingsRequest", DoNotGenerateAcw = true)]
	public sealed partial class LocationSettingsRequest : global::Java.Lang.Object
	{
		internal readonly List<LocationRequest> requests = new List<LocationRequest> ();
		LocationSettingsRequest () { }
		public LocationSettingsRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		[Register ("com/google/android/gms/location/LocationSettingsRequest$Builder", DoNotGenerateAcw = true)]
		public sealed partial class Builder : global::Java.Lang.Object
		{
			readonly LocationSettingsRequest request = new LocationSettingsRequest ();
			public Builder () { }
			public Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
			public Builder AddLocationRequest (LocationRequest request) { this.request.requests.Add (request); return this; }
			/// <summary>
			/// The flag is ignored in this stub.
			/// </summary>
			public Builder SetAlwaysShow (bool show) => this;
			public LocationSettingsRequest Build () => request;
		}
	}

	[Register ("com/google/android/gms/location/LocationSettingsResponse", DoNotGenerateAcw = true)]
	public partial class LocationSettingsResponse : global::Java.Lang.Object
	{
		public LocationSettingsResponse () { }
		protected LocationSettingsResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		// A response is given only when the GPS provider is on.
		public LocationSettingsStates LocationSettingsStates { get; } = new LocationSettingsStates { IsGpsUsable = true, IsGpsPresent = true, IsLocationUsable = true, IsLocationPresent = true };
	}

	[Register ("com/google/android/gms/location/LocationSettingsStates", DoNotGenerateAcw = true)]
	public partial class LocationSettingsStates : global::Java.Lang.Object
	{
		public bool IsGpsUsable { get; internal set; }
		public bool IsGpsPresent { get; internal set; }
		public bool IsLocationUsable { get; internal set; }
		public bool IsLocationPresent { get; internal set; }
	}

	public static class LocationSettingsStatusCodes
	{
		public const int SettingsChangeUnavailable = 8502;
	}

	// Location settings are satisfied when the GPS provider is on; otherwise the answer is a resolvable error.
	[Register ("com/google/android/gms/location/SettingsClient", DoNotGenerateAcw = true)]
	public partial class SettingsClient : global::Java.Lang.Object
	{
		readonly global::Android.Content.Context context;
		internal SettingsClient (global::Android.Content.Context context) { this.context = context; }
		protected SettingsClient (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		/// <summary>
		/// The request's contents are ignored in this stub, and the task it returns has already
		/// completed, whereas Play services completes it later.
		/// </summary>
		public global::Android.Gms.Tasks.Task CheckLocationSettings (LocationSettingsRequest request)
		{
			var tcs = new global::Android.Gms.Tasks.TaskCompletionSource ();
			var lm = (global::Android.Locations.LocationManager) context.GetSystemService (global::Android.Content.Context.LocationService);
			if (lm.IsProviderEnabled (global::Android.Locations.LocationManager.GpsProvider))
				tcs.SetResult (new LocationSettingsResponse ());
			else
				tcs.SetException (new global::Android.Gms.Common.Apis.ResolvableApiException (new global::Android.Gms.Common.Apis.Statuses (global::Android.Gms.Common.Apis.CommonStatusCodes.ResolutionRequired, "RESOLUTION_REQUIRED")));
			return tcs.Task;
		}

		public System.Threading.Tasks.Task<LocationSettingsResponse> CheckLocationSettingsAsync (LocationSettingsRequest request)
		{
			var t = CheckLocationSettings (request);
			return t.IsSuccessful ? System.Threading.Tasks.Task.FromResult ((LocationSettingsResponse) t.Result) : System.Threading.Tasks.Task.FromException<LocationSettingsResponse> (t.Exception);
		}
	}

	public static class LocationServices
	{
		public static SettingsClient GetSettingsClient (global::Android.Content.Context context) => new SettingsClient (context);
	}
}
