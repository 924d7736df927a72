// Stand-in for the Android platform API (Android.OS device info, storage, clocks, power, vibration, tasks).
using System;
using System.Threading.Tasks;
using Android.Runtime;

namespace Android.OS
{
	public enum BuildVersionCodes
	{
		Base = 1, Kitkat = 19, KitkatWatch = 20, Lollipop = 21, LollipopMr1 = 22, M = 23, N = 24, NMr1 = 25,
		O = 26, OMr1 = 27, P = 28, Q = 29, R = 30, S = 31, SV2 = 32, Tiramisu = 33, UpsideDownCake = 34,
		CurDevelopment = 10000,
	}

	// The device this runs on: a generic Android 13 device (the host may set its model and serial).
	public static class Build
	{
		public const string Unknown = "unknown";
		public static string Manufacturer { get; set; } = "generic";
		public static string Brand { get; set; } = "generic";
		public static string Model { get; set; } = "Android host";
		public static string Device { get; set; } = "generic";
		public static string Product { get; set; } = "generic";
		public static string Hardware { get; set; } = "generic";
		public static string Board { get; set; } = Unknown;
		public static string Fingerprint { get; set; } = "generic/generic/generic:13/host/1:user/release-keys";
		public static string Id { get; set; } = "host";
		[Obsolete] public static string Serial { get; set; } = Unknown;
		[Obsolete] public static string CpuAbi => SupportedAbis [0];
		public static string [] SupportedAbis => new [] { System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture == System.Runtime.InteropServices.Architecture.Arm64 ? "arm64-v8a" : "x86_64" };
		public static string GetSerial () => throw new global::Java.Lang.SecurityException ("getSerial: The user does not meet the requirements to access device identifiers.");

		public static class VERSION
		{
			public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.Tiramisu;
			[Obsolete] public static string Sdk => ((int) SdkInt).ToString ();
			public static string Release { get; set; } = "13";
			public static string Incremental { get; set; } = "1";
			public static string Codename => "REL";
		}
	}

	public static class Environment
	{
		public const string MediaMounted = "mounted";
		public const string MediaUnmounted = "unmounted";
		public const string MediaRemoved = "removed";
		public static string DirectoryDownloads => "Download";
		public static string DirectoryDocuments => "Documents";
		public static string DirectoryPictures => "Pictures";
		public static string DirectoryDcim => "DCIM";

		// External storage is a folder beside the app's data.
		public static global::Java.IO.File ExternalStorageDirectory => global::Android.App.AppEnvironment.Current.Dir ("../../sdcard");
		public static global::Java.IO.File DataDirectory => new global::Java.IO.File (global::Android.App.AppEnvironment.Current.DataDir);
		public static global::Java.IO.File RootDirectory => new global::Java.IO.File ("/");
		public static string ExternalStorageState => MediaMounted;
		public static string GetExternalStorageState (global::Java.IO.File path) => MediaMounted;
		public static bool IsExternalStorageManager => false;
		public static global::Java.IO.File GetExternalStoragePublicDirectory (string type)
		{
			// As on a device: the standard public folders exist, any other is returned without being made.
			var d = System.IO.Path.Combine (ExternalStorageDirectory.AbsolutePath, type ?? "");
			if (type == DirectoryDownloads || type == DirectoryDocuments || type == DirectoryPictures || type == DirectoryDcim)
				System.IO.Directory.CreateDirectory (d);
			return new global::Java.IO.File (d);
		}
	}

	public static class SystemClock
	{
		/// <summary>
		/// Counting starts when this class is first used, not at boot, so ElapsedRealtime and
		/// UptimeMillis begin near zero and always agree; on Android, uptime leaves out deep sleep.
		/// </summary>
		static readonly System.Diagnostics.Stopwatch boot = System.Diagnostics.Stopwatch.StartNew ();
		public static long ElapsedRealtime () => boot.ElapsedMilliseconds;
		public static long ElapsedRealtimeNanos () => boot.ElapsedTicks * (1000000000L / System.Diagnostics.Stopwatch.Frequency);
		public static long UptimeMillis () => boot.ElapsedMilliseconds;
		/// <summary>
		/// Thread.Sleep throws ThreadInterruptedException when the thread is interrupted, whereas
		/// Android's SystemClock.sleep keeps sleeping and defers the interrupt.
		/// </summary>
		public static void Sleep (long ms) => System.Threading.Thread.Sleep ((int) ms);
	}

	public static class Process
	{
		public static int MyPid () => System.Environment.ProcessId;
		public static int MyUid () => 10000;
		public static void KillProcess (int pid) { if (pid == MyPid ()) System.Environment.Exit (0); }
	}

	[Register ("android/os/PowerManager", DoNotGenerateAcw = true)]
	public sealed partial class PowerManager : global::Java.Lang.Object
	{
		internal PowerManager () { }
		public PowerManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public bool IsInteractive => true;
		public bool IsPowerSaveMode => false;
		public bool IsIgnoringBatteryOptimizations (string packageName) => false;
		public WakeLock NewWakeLock (WakeLockFlags levelAndFlags, string tag) => new WakeLock (tag);

		[Register ("android/os/PowerManager$WakeLock", DoNotGenerateAcw = true)]
		public sealed partial class WakeLock : global::Java.Lang.Object
		{
			int count;
			internal WakeLock (string tag) { Tag = tag; }
			public WakeLock (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
			public string Tag { get; }
			public bool IsHeld => count > 0;
			public void Acquire () => count++;
			/// <summary>
			/// The timeout is ignored, so the count stays raised until Release; Android lets go of
			/// the lock when the timeout runs out.
			/// </summary>
			public void Acquire (long timeout) => count++;
			public void Release () { if (count == 0) throw new global::Java.Lang.RuntimeException ("WakeLock under-locked " + Tag); count--; }
			/// <summary>
			/// Ignored, so the lock always counts references; on Android, after false, one Release
			/// undoes any number of Acquire calls.
			/// </summary>
			public void SetReferenceCounted (bool value) { }
		}
	}

	[Flags]
	public enum WakeLockFlags
	{
		Partial = 1,
		ScreenDim = 6,
		ScreenBright = 10,
		Full = 26,
		AcquireCausesWakeup = 268435456,
		OnAfterRelease = 536870912,
	}

	// No vibrator on this machine: a vibration asked for is recorded.
	[Register ("android/os/Vibrator", DoNotGenerateAcw = true)]
	public partial class Vibrator : global::Java.Lang.Object
	{
		internal Vibrator () { }
		protected Vibrator (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public bool HasVibrator () => false;
		public long LastDuration { get; private set; }
		public void Vibrate (long milliseconds) => LastDuration = milliseconds;
		public void Vibrate (VibrationEffect vibe) => LastDuration = vibe?.Duration ?? 0;
		public void Cancel () { }
	}

	[Register ("android/os/VibrationEffect", DoNotGenerateAcw = true)]
	public partial class VibrationEffect : global::Java.Lang.Object
	{
		public const int DefaultAmplitude = -1;
		VibrationEffect (long duration) { Duration = duration; }
		protected VibrationEffect (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		internal long Duration { get; }
		/// <summary>
		/// Amplitude is ignored and nothing is checked; Android throws IllegalArgumentException for
		/// a duration of zero or less or an amplitude out of range.
		/// </summary>
		public static VibrationEffect CreateOneShot (long milliseconds, int amplitude) => new VibrationEffect (milliseconds);
	}

	// AsyncTask: DoInBackground on a pool thread, OnPreExecute/OnPostExecute/OnProgressUpdate on the UI loop.
	[Register ("android/os/AsyncTask", DoNotGenerateAcw = true)]
	public abstract partial class AsyncTask : global::Java.Lang.Object
	{
		protected AsyncTask () { }
		protected AsyncTask (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public bool IsCancelled { get; private set; }
		public AsyncTaskStatus GetStatus () => status;
		AsyncTaskStatus status = AsyncTaskStatus.Pending;

		protected abstract global::Java.Lang.Object DoInBackground (params global::Java.Lang.Object [] @params);
		protected virtual void OnPreExecute () { }
		protected virtual void OnPostExecute (global::Java.Lang.Object result) { }
		protected virtual void OnProgressUpdate (params global::Java.Lang.Object [] values) { }
		protected virtual void OnCancelled () { }
		protected void PublishProgress (params global::Java.Lang.Object [] values) { if (!IsCancelled) Looper.MainLooper.Enqueue (() => OnProgressUpdate (values)); }
		public bool Cancel (bool mayInterruptIfRunning) { if (status == AsyncTaskStatus.Finished) return false; IsCancelled = true; return true; }

		public AsyncTask Execute (params global::Java.Lang.Object [] @params)
		{
			if (status != AsyncTaskStatus.Pending)
				throw new global::Java.Lang.IllegalStateException ("Cannot execute task: the task is already running or has been executed.");
			status = AsyncTaskStatus.Running;
			OnPreExecute ();
			// Every executed task gets its own pool task, so several run at once, whereas
			// Android's Execute runs tasks one at a time on a serial executor.
			Task.Run (() => {
				var result = DoInBackground (@params);
				Looper.MainLooper.Enqueue (() => {
					status = AsyncTaskStatus.Finished;
					if (IsCancelled) OnCancelled (); else OnPostExecute (result);
				});
			});
			return this;
		}
	}

	public enum AsyncTaskStatus
	{
		Pending = 0,
		Running = 1,
		Finished = 2,
	}
}

namespace Java.Lang
{
	[Register ("java/lang/SecurityException", DoNotGenerateAcw = true)]
	public partial class SecurityException : RuntimeException
	{
		public SecurityException () { }
		public SecurityException (string message) : base (message) { }
		protected SecurityException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}
}
