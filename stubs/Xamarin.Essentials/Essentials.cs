// Stand-in for Xamarin.Essentials on Android: main-thread calls run on the host's UI loop; connectivity,
// permissions and vibration ask the Android stand-in, as Essentials asks Android.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Xamarin.Essentials
{
	public static class Platform
	{
		static Activity current;
		static readonly Dictionary<int, TaskCompletionSource<Permission []>> pending = new Dictionary<int, TaskCompletionSource<Permission []>> ();
		static int nextRequestCode = 1100;

		public static Context AppContext => global::Android.App.Application.Context;
		public static Activity CurrentActivity => ActivityHost.Current ?? current;

		public static void Init (Activity activity, Bundle bundle) => current = activity;
		/// <summary>
		/// This overload does nothing in this stub, whereas Essentials uses it to register for the
		/// application's activity lifecycle callbacks so it can track the current activity.
		/// </summary>
		public static void Init (global::Android.App.Application application) { }

		public static void OnRequestPermissionsResult (int requestCode, string [] permissions, Permission [] grantResults)
		{
			TaskCompletionSource<Permission []> tcs;
			lock (pending) {
				if (!pending.TryGetValue (requestCode, out tcs))
					return;
				pending.Remove (requestCode);
			}
			tcs.TrySetResult (grantResults);
		}

		internal static Task<Permission []> RequestPermissions (string [] permissions)
		{
			var activity = CurrentActivity ?? throw new PermissionException ("You need to call Xamarin.Essentials.Platform.Init (Activity, Bundle) before requesting permissions.");
			var tcs = new TaskCompletionSource<Permission []> (TaskCreationOptions.RunContinuationsAsynchronously);
			int code;
			lock (pending) {
				code = nextRequestCode++;
				pending [code] = tcs;
			}
			activity.RequestPermissions (permissions, code);
			return tcs.Task;
		}
	}

	public static class MainThread
	{
		public static bool IsMainThread => Looper.MainLooper.IsCurrentThread;

		public static void BeginInvokeOnMainThread (Action action)
		{
			if (IsMainThread) action ();
			else new Handler (Looper.MainLooper).Post (action);
		}

		public static Task InvokeOnMainThreadAsync (Action action)
		{
			if (IsMainThread) { action (); return Task.CompletedTask; }
			var tcs = new TaskCompletionSource<bool> (TaskCreationOptions.RunContinuationsAsynchronously);
			BeginInvokeOnMainThread (() => { try { action (); tcs.TrySetResult (true); } catch (Exception e) { tcs.TrySetException (e); } });
			return tcs.Task;
		}

		public static Task<T> InvokeOnMainThreadAsync<T> (Func<T> func)
		{
			if (IsMainThread) return Task.FromResult (func ());
			var tcs = new TaskCompletionSource<T> (TaskCreationOptions.RunContinuationsAsynchronously);
			BeginInvokeOnMainThread (() => { try { tcs.TrySetResult (func ()); } catch (Exception e) { tcs.TrySetException (e); } });
			return tcs.Task;
		}

		public static Task InvokeOnMainThreadAsync (Func<Task> funcTask)
		{
			if (IsMainThread) return funcTask ();
			var tcs = new TaskCompletionSource<bool> (TaskCreationOptions.RunContinuationsAsynchronously);
			BeginInvokeOnMainThread (async () => { try { await funcTask ().ConfigureAwait (false); tcs.TrySetResult (true); } catch (Exception e) { tcs.TrySetException (e); } });
			return tcs.Task;
		}

		public static Task<T> InvokeOnMainThreadAsync<T> (Func<Task<T>> funcTask)
		{
			if (IsMainThread) return funcTask ();
			var tcs = new TaskCompletionSource<T> (TaskCreationOptions.RunContinuationsAsynchronously);
			BeginInvokeOnMainThread (async () => { try { tcs.TrySetResult (await funcTask ().ConfigureAwait (false)); } catch (Exception e) { tcs.TrySetException (e); } });
			return tcs.Task;
		}
	}

	public enum NetworkAccess
	{
		Unknown = 0,
		None = 1,
		Local = 2,
		ConstrainedInternet = 3,
		Internet = 4,
	}

	public enum ConnectionProfile
	{
		Unknown = 0,
		Bluetooth = 1,
		Cellular = 2,
		Ethernet = 3,
		WiFi = 4,
	}

	public static class Connectivity
	{
		static global::Android.Net.ConnectivityManager Manager => (global::Android.Net.ConnectivityManager) Platform.AppContext?.GetSystemService (Context.ConnectivityService);

		/// <summary>
		/// Only Internet or None comes back here, unlike Essentials, which can also report Local,
		/// ConstrainedInternet or Unknown from the network's capabilities.
		/// </summary>
		public static NetworkAccess NetworkAccess {
			get {
				var manager = Manager;
				var connected = manager != null ? manager.ActiveNetworkInfo?.IsConnected == true : global::Android.Net.ConnectivityManager.Network != null;
				return connected ? NetworkAccess.Internet : NetworkAccess.None;
			}
		}

		public static IEnumerable<ConnectionProfile> ConnectionProfiles {
			get {
				switch (global::Android.Net.ConnectivityManager.Network) {
				case global::Android.Net.ConnectivityType.Wifi: yield return ConnectionProfile.WiFi; break;
				case global::Android.Net.ConnectivityType.Ethernet: yield return ConnectionProfile.Ethernet; break;
				case global::Android.Net.ConnectivityType.Mobile: yield return ConnectionProfile.Cellular; break;
				}
			}
		}
	}

	public enum PermissionStatus
	{
		Unknown = 0,
		Denied = 1,
		Disabled = 2,
		Granted = 3,
		Restricted = 4,
	}

	public class PermissionException : UnauthorizedAccessException
	{
		public PermissionException (string message) : base (message) { }
	}

	public static partial class Permissions
	{
		public static Task<PermissionStatus> CheckStatusAsync<TPermission> () where TPermission : BasePermission, new () => new TPermission ().CheckStatusAsync ();
		public static Task<PermissionStatus> RequestAsync<TPermission> () where TPermission : BasePermission, new () => new TPermission ().RequestAsync ();
		public static bool ShouldShowRationale<TPermission> () where TPermission : BasePermission, new () => new TPermission ().ShouldShowRationale ();

		public abstract class BasePermission
		{
			public abstract Task<PermissionStatus> CheckStatusAsync ();
			public abstract Task<PermissionStatus> RequestAsync ();
			public abstract void EnsureDeclared ();
			public abstract bool ShouldShowRationale ();
		}

		public partial class BasePlatformPermission : BasePermission
		{
			public virtual (string androidPermission, bool isRuntime) [] RequiredPermissions { get; } = new (string, bool) [0];

			public override Task<PermissionStatus> CheckStatusAsync ()
			{
				var context = Platform.AppContext;
				foreach (var (permission, isRuntime) in RequiredPermissions)
					if (isRuntime && context.CheckSelfPermission (permission) != Permission.Granted)
						return Task.FromResult (PermissionStatus.Denied);
				return Task.FromResult (PermissionStatus.Granted);
			}

			public override async Task<PermissionStatus> RequestAsync ()
			{
				if (await CheckStatusAsync () == PermissionStatus.Granted)
					return PermissionStatus.Granted;
				var runtime = RequiredPermissions.Where (p => p.isRuntime).Select (p => p.androidPermission).ToArray ();
				var results = await Platform.RequestPermissions (runtime);
				return results.Length > 0 && results.All (r => r == Permission.Granted) ? PermissionStatus.Granted : PermissionStatus.Denied;
			}

			/// <summary>
			/// Empty here, unlike Essentials, which throws a PermissionException when a required
			/// permission is not declared in the app manifest.
			/// </summary>
			public override void EnsureDeclared () { }
			public override bool ShouldShowRationale () => RequiredPermissions.Any (p => Platform.CurrentActivity?.ShouldShowRequestPermissionRationale (p.androidPermission) == true);
		}

		public partial class Camera : BasePlatformPermission
		{
			public override (string androidPermission, bool isRuntime) [] RequiredPermissions => new [] { (global::Android.Manifest.Permission.Camera, true) };
		}

		public partial class LocationWhenInUse : BasePlatformPermission
		{
			public override (string androidPermission, bool isRuntime) [] RequiredPermissions => new [] { (global::Android.Manifest.Permission.AccessCoarseLocation, true), (global::Android.Manifest.Permission.AccessFineLocation, true) };
		}

		public partial class StorageRead : BasePlatformPermission
		{
			public override (string androidPermission, bool isRuntime) [] RequiredPermissions => new [] { (global::Android.Manifest.Permission.ReadExternalStorage, true) };
		}

		public partial class StorageWrite : BasePlatformPermission
		{
			public override (string androidPermission, bool isRuntime) [] RequiredPermissions => new [] { (global::Android.Manifest.Permission.WriteExternalStorage, true) };
		}
	}

	public static class Vibration
	{
		public static void Vibrate () => Vibrate (TimeSpan.FromMilliseconds (500));
		public static void Vibrate (double duration) => Vibrate (TimeSpan.FromMilliseconds (duration));
		public static void Vibrate (TimeSpan duration)
		{
			var vibrator = (global::Android.OS.Vibrator) Platform.AppContext?.GetSystemService (Context.VibratorService);
			vibrator?.Vibrate ((long) duration.TotalMilliseconds);
		}
		public static void Cancel () => ((global::Android.OS.Vibrator) Platform.AppContext?.GetSystemService (Context.VibratorService))?.Cancel ();
	}
}
