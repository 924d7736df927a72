// Stand-in for the Android platform API: the system's activity and service management. StartActivity creates
// the next activity and runs its lifecycle on the UI loop; Finish pauses, stops and destroys it, resumes the
// one below and hands it the result it asked for.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;

namespace Android.App
{
	/// <summary>
	/// Keeps one back stack of activities and a table of running services, and posts each lifecycle
	/// step onto the main loop, so a call made from an activity takes effect after the current loop
	/// item ends.
	/// </summary>
	public static class ActivityHost
	{
		static readonly List<Activity> stack = new List<Activity> ();
		internal static readonly List<Application.IActivityLifecycleCallbacks> Callbacks = new List<Application.IActivityLifecycleCallbacks> ();

		// Raised on the UI loop after an activity has resumed (the host prints the screen then).
		public static event Action<Activity> ActivityResumed;
		public static event Action<Activity> ActivityDestroyed;

		public static Type LauncherType { get; set; }
		public static Activity Current { get { lock (stack) return stack.Count == 0 ? null : stack [stack.Count - 1]; } }
		public static IReadOnlyList<Activity> Stack { get { lock (stack) return stack.ToArray (); } }

		static void Post (Action a) => Looper.MainLooper.Enqueue (a);

		public static void Start (Context from, Intent intent, int requestCode, Bundle options)
		{
			if (intent == null)
				throw new global::Java.Lang.NullPointerException ("intent");
			// Only explicit intents are found in this stub: one naming just an action throws
			// ActivityNotFoundException, while Android looks it up in the installed intent
			// filters.
			var type = intent.Component?.ManagedType;
			if (type == null && intent.Component?.ClassName != null)
				type = AppDomain.CurrentDomain.GetAssemblies ().Select (a => a.GetType (intent.Component.ClassName, false)).FirstOrDefault (t => t != null);
			if (type == null || !typeof (Activity).IsAssignableFrom (type))
				throw new ActivityNotFoundException ("No Activity found to handle " + Describe (intent));

			var caller = from as Activity;
			Post (() => Launch (type, new Intent (intent), caller, requestCode));
		}

		static string Describe (Intent i) => "Intent { " + (i.Action != null ? "act=" + i.Action + " " : "") + (i.Data != null ? "dat=" + i.Data + " " : "") + (i.Component != null ? "cmp=" + i.Component.FlattenToString () + " " : "") + "}";

		static void Launch (Type type, Intent intent, Activity caller, int requestCode)
		{
			if ((intent.Flags & ActivityFlags.ClearTask) != 0)
				foreach (var a in Stack.Reverse ())
					Destroy (a);
			else if ((intent.Flags & ActivityFlags.ClearTop) != 0) {
				// This stub always keeps the existing activity and hands it the new intent.
				// Android does that only for single-top launches and otherwise finishes and
				// re-creates it.
				var existing = Stack.LastOrDefault (a => a.GetType () == type);
				if (existing != null) {
					foreach (var a in Stack.Reverse ().TakeWhile (a => a != existing))
						Destroy (a);
					existing.PerformNewIntent (intent);
					existing.Intent = intent;
					if (!existing.IsResumed) { existing.PerformRestart (); existing.PerformStart (); Resume (existing); }
					return;
				}
			}

			var below = Current;
			if (below != null && below.IsResumed)
				below.PerformPause ();

			var activity = (Activity) Activator.CreateInstance (type);
			activity.Attach (AppEnvironment.Current.Application ?? (Context) below);
			activity.Intent = intent;
			activity.Caller = caller;
			activity.RequestCode = requestCode;
			lock (stack) stack.Add (activity);

			activity.PerformCreate (null);
			foreach (var c in Callbacks.ToArray ()) c.OnActivityCreated (activity, null);
			if (activity.IsFinishing)
				return;
			activity.PerformStart ();
			foreach (var c in Callbacks.ToArray ()) c.OnActivityStarted (activity);
			Resume (activity);
			if (below != null && !below.IsFinishing) {
				below.PerformSaveInstanceState (below.SavedState = new Bundle ());
				below.PerformStop ();
				if ((intent.Flags & ActivityFlags.NoHistory) != 0 || IsNoHistory (below))
					Destroy (below);
			}
		}

		static bool IsNoHistory (Activity a) => (Attribute.GetCustomAttribute (a.GetType (), typeof (ActivityAttribute)) as ActivityAttribute)?.NoHistory == true;

		// The options menu the activity shows (null while it shows none).
		public static global::Android.Views.IMenu OptionsMenu (Activity activity) => activity.OptionsMenu;

		static void Resume (Activity activity)
		{
			activity.PerformResume ();
			if (!activity.OptionsMenuMade) activity.MakeOptionsMenu ();
			foreach (var c in Callbacks.ToArray ()) c.OnActivityResumed (activity);
			ActivityResumed?.Invoke (activity);
		}

		static void Destroy (Activity a)
		{
			a.IsFinishing = true;
			if (a.IsResumed) a.PerformPause ();
			if (a.IsStarted && !a.IsStopped) a.PerformStop ();
			a.PerformDestroy ();
			// The windows of a destroyed activity go with it, its dialogs' too (Android's leaked windows).
			foreach (var d in Dialog.Showing) if (d.Context == a) d.Hide ();
			lock (stack) stack.Remove (a);
			foreach (var c in Callbacks.ToArray ()) c.OnActivityDestroyed (a);
			ActivityDestroyed?.Invoke (a);
		}

		public static void Finish (Activity activity)
		{
			if (activity.IsFinishing)
				return;
			activity.IsFinishing = true;
			Post (() => {
				lock (stack)
					if (!stack.Contains (activity))
						return;
				var wasTop = Current == activity;
				Destroy (activity);
				var top = Current;
				if (top == null)
					return;
				// As Android (9 on) does, a stopped caller is started again before it gets the result, just before it resumes.
				if (wasTop && !top.IsResumed && top.IsStopped) {
					top.PerformRestart ();
					top.PerformStart ();
				}
				if (activity.Caller == top && activity.RequestCode >= 0)
					top.PerformActivityResult (activity.RequestCode, activity.ResultCode, activity.ResultData);
				if (wasTop && !top.IsResumed)
					Resume (top);
			});
		}

		public static void FinishAll ()
		{
			foreach (var a in Stack)
				a.IsFinishing = true;
			Post (() => { foreach (var a in Stack.Reverse ()) Destroy (a); });
		}

		public static void Recreate (Activity activity)
		{
			Post (() => {
				var state = new Bundle ();
				activity.PerformSaveInstanceState (state);
				Destroy (activity);
				activity.IsFinishing = false;
				activity.IsDestroyed = false;
				var fresh = (Activity) Activator.CreateInstance (activity.GetType ());
				fresh.Attach (AppEnvironment.Current.Application);
				fresh.Intent = activity.Intent;
				fresh.Caller = activity.Caller;
				fresh.RequestCode = activity.RequestCode;
				lock (stack) stack.Add (fresh);
				fresh.PerformCreate (state);
				fresh.PerformStart ();
				Resume (fresh);
			});
		}

		// Host side: the Back key on the top activity.
		public static void PressBack () => Post (() => Current?.OnBackPressed ());
	}

	public static class ServiceHost
	{
		static readonly Dictionary<Type, Service> running = new Dictionary<Type, Service> ();
		static readonly Dictionary<IServiceConnection, (Service Service, Intent Intent)> bound = new Dictionary<IServiceConnection, (Service, Intent)> ();
		static int startId;

		public static IReadOnlyCollection<Service> Running { get { lock (running) return running.Values.ToArray (); } }

		static Type Resolve (Intent intent)
		{
			var type = intent?.Component?.ManagedType;
			if (type == null || !typeof (Service).IsAssignableFrom (type))
				return null;
			return type;
		}

		static Service Ensure (Type type)
		{
			lock (running) {
				if (running.TryGetValue (type, out var s))
					return s;
				s = (Service) Activator.CreateInstance (type, true);
				s.Attach (AppEnvironment.Current.Application);
				running [type] = s;
				s.OnCreate ();
				return s;
			}
		}

		internal static ComponentName Start (Context context, Intent intent)
		{
			var type = Resolve (intent);
			if (type == null)
				return null;
			Looper.MainLooper.Enqueue (() => Ensure (type).OnStartCommand (intent, 0, ++startId));
			return intent.Component;
		}

		internal static bool Stop (Intent intent)
		{
			var type = Resolve (intent);
			Service s;
			lock (running)
				if (type == null || !running.TryGetValue (type, out s))
					return false;
			Looper.MainLooper.Enqueue (() => StopInstance (s));
			return true;
		}

		internal static void StopInstance (Service s)
		{
			lock (running) {
				if (!running.Remove (s.GetType ()))
					return;
			}
			s.OnDestroy ();
		}

		internal static bool Bind (Context context, Intent intent, IServiceConnection conn)
		{
			var type = Resolve (intent);
			if (type == null)
				return false;
			Looper.MainLooper.Enqueue (() => {
				var s = Ensure (type);
				var binder = s.OnBind (intent);
				lock (bound) bound [conn] = (s, intent);
				conn.OnServiceConnected (intent.Component, binder);
			});
			return true;
		}

		internal static void Unbind (IServiceConnection conn)
		{
			(Service Service, Intent Intent) b;
			lock (bound) {
				if (!bound.TryGetValue (conn, out b))
					throw new global::Java.Lang.IllegalArgumentException ("Service not registered: " + conn);
				bound.Remove (conn);
			}
			// In this stub the service keeps running after its last client unbinds. Android
			// destroys a service that was only bound and never started.
			Looper.MainLooper.Enqueue (() => b.Service.OnUnbind (b.Intent));
		}
	}
}
