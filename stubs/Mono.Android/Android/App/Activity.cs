// Stand-in for the Android platform API (Android.App Application, Activity, Service): the lifecycle methods are
// virtual and are called by ActivityHost/ServiceHost on the UI loop, as the Android system calls them.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
	/// <summary>
	/// Imitates Android's Application, Activity and Service so app code runs off a device:
	/// lifecycle steps, menus, results and permissions are driven by ActivityHost, ServiceHost and
	/// AppEnvironment on the main loop, not by the system.
	/// </summary>
	internal enum LifecycleStage
	{
		Created,
		Started,
		Resumed,
		Paused,
		Stopped,
		Destroyed,
	}

	public enum Result
	{
		Canceled = 0,
		Ok = -1,
		FirstUser = 1,
	}

	[Register ("android/app/Application", DoNotGenerateAcw = true)]
	public partial class Application : ContextWrapper
	{
		public Application () : base ((Context) null) { Register (); }
		protected Application (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { Register (); }

		void Register ()
		{
			if (AppEnvironment.Current.Application == null)
				AppEnvironment.Current.Application = this;
		}

		public static Context Context => AppEnvironment.Current.Application;
		public static global::Android.OS.Handler SynchronizationContext => new global::Android.OS.Handler (global::Android.OS.Looper.MainLooper);

		public virtual void OnCreate () { }
		public virtual void OnTerminate () { }
		public virtual void OnLowMemory () { }
		public virtual void OnTrimMemory (TrimMemory level) { }
		public virtual void OnConfigurationChanged (global::Android.Content.Res.Configuration newConfig) { }
		public void RegisterActivityLifecycleCallbacks (IActivityLifecycleCallbacks callback) => ActivityHost.Callbacks.Add (callback);
		public void UnregisterActivityLifecycleCallbacks (IActivityLifecycleCallbacks callback) => ActivityHost.Callbacks.Remove (callback);

		public interface IActivityLifecycleCallbacks : IJavaObject
		{
			void OnActivityCreated (Activity activity, Bundle savedInstanceState);
			void OnActivityStarted (Activity activity);
			void OnActivityResumed (Activity activity);
			void OnActivityPaused (Activity activity);
			void OnActivityStopped (Activity activity);
			void OnActivitySaveInstanceState (Activity activity, Bundle outState);
			void OnActivityDestroyed (Activity activity);
		}
	}

	public enum TrimMemory
	{
		Complete = 80,
		Moderate = 60,
		Background = 40,
		UiHidden = 20,
		RunningCritical = 15,
		RunningLow = 10,
		RunningModerate = 5,
	}

	[Register ("android/app/Activity", DoNotGenerateAcw = true)]
	public partial class Activity : ContextThemeWrapper
	{
		Window window;
		Intent intent;

		public Activity () { }
		protected Activity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		internal Activity Caller { get; set; }
		internal int RequestCode { get; set; } = -1;
		internal Result ResultCode { get; private set; } = Result.Canceled;
		internal Intent ResultData { get; private set; }
		internal Bundle SavedState { get; set; }
		public bool IsFinishing { get; internal set; }
		public bool IsDestroyed { get; internal set; }
		internal bool IsResumed { get; set; }

		public virtual Intent Intent { get => intent; set => intent = value; }
		public virtual Window Window => window ??= new Window (this);
		public virtual IWindowManager WindowManager => (IWindowManager) GetSystemService (WindowService);
		public virtual LayoutInflater LayoutInflater => global::Android.Views.LayoutInflater.From (this);
		public virtual MenuInflater MenuInflater => new MenuInflater (this);
		// The window's action bar that the app's (non-compat) themes give an activity.
		public virtual ActionBar ActionBar => actionBar ??= new WindowActionBar ();
		ActionBar actionBar;
		public virtual ComponentName ComponentName => new ComponentName (PackageName, GetType ());
		public virtual ComponentName CallingActivity => Caller == null || RequestCode < 0 ? null : Caller.ComponentName;
		public virtual global::Android.App.Application Application => AppEnvironment.Current.Application;
		public virtual global::Android.Content.PM.ScreenOrientation RequestedOrientation { get; set; } = global::Android.Content.PM.ScreenOrientation.Unspecified;

		string title;
		public virtual string Title { get => title; set => title = value; }
		public void SetTitle (int titleId) => Title = GetString (titleId);
		public virtual global::Java.Lang.ICharSequence TitleFormatted { get => title == null ? null : new global::Java.Lang.String (title); set => title = value?.ToString (); }

		public virtual void SetContentView (int layoutResID) => Window.SetContentView (LayoutInflater.Inflate (layoutResID, null));
		public virtual void SetContentView (View view) => Window.SetContentView (view);
		public virtual void SetContentView (View view, ViewGroup.LayoutParams @params) { view.LayoutParameters = @params; Window.SetContentView (view); }
		public virtual View FindViewById (int id) => Window.FindViewById (id);
		public T FindViewById<T> (int id) where T : View => FindViewById (id) as T;

		public void RunOnUiThread (Action action)
		{
			if (Looper.MainLooper.IsCurrentThread) action ();
			else Looper.MainLooper.Enqueue (action);
		}

		public void RunOnUiThread (global::Java.Lang.IRunnable action) => RunOnUiThread (action.Run);

		public virtual void StartActivityForResult (Intent intent, int requestCode) => ActivityHost.Start (this, intent, requestCode, null);
		public virtual void StartActivityForResult (Intent intent, int requestCode, Bundle options) => ActivityHost.Start (this, intent, requestCode, options);
		public void StartActivityForResult (Type activityType, int requestCode) => StartActivityForResult (new Intent (this, activityType), requestCode);
		public void SetResult (Result resultCode) { ResultCode = resultCode; ResultData = null; }
		public void SetResult (Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }

		public virtual void Finish () => ActivityHost.Finish (this);
		public virtual void FinishAffinity () => ActivityHost.FinishAll ();
		public virtual void FinishAndRemoveTask () => ActivityHost.Finish (this);
		public virtual void Recreate () => ActivityHost.Recreate (this);
		/// <summary>
		/// This stub only returns true and moves nothing, unlike Android, which sends the task
		/// behind the others.
		/// </summary>
		public virtual bool MoveTaskToBack (bool nonRoot) => true;
		// The action bar's options menu: made when the activity is first shown and made again (on the UI loop) when the
		// app invalidates it; its action views are shown in the window's action bar.
		bool optionsMenuMade, optionsMenuPending;
		internal bool OptionsMenuMade => optionsMenuMade;
		internal IMenu OptionsMenu { get; private set; }
		public virtual void InvalidateOptionsMenu ()
		{
			if (!optionsMenuMade || optionsMenuPending) return;
			optionsMenuPending = true;
			Looper.MainLooper.Enqueue (MakeOptionsMenu);
		}

		internal void MakeOptionsMenu ()
		{
			optionsMenuMade = true;
			optionsMenuPending = false;
			if (IsDestroyed) return;
			var menu = new Menu (this);
			OptionsMenu = OnCreateOptionsMenu (menu) && OnPrepareOptionsMenu (menu) ? menu : null;
			Window.SetActionViews (OptionsMenu);
		}
		/// <summary>
		/// This stub does nothing here, unlike Android, which makes a long press on the view open
		/// its context menu. Here the menu opens only through OpenContextMenu.
		/// </summary>
		public virtual void RegisterForContextMenu (View view) { }
		public virtual void UnregisterForContextMenu (View view) { }
		// Android shows a context menu as a dialog of its items, headed by its title; the item taken goes to OnContextItemSelected.
		public virtual void OpenContextMenu (View view)
		{
			var menu = new Menu (this);
			OnCreateContextMenu (menu, view, null);
			var items = new List<IMenuItem> ();
			for (int i = 0; i < menu.Size (); i++)
				if (menu.GetItem (i).IsVisible) items.Add (menu.GetItem (i));
			if (items.Count > 0)
				new AlertDialog.Builder (this).SetTitle (menu.HeaderTitle).SetItems (items.ConvertAll (i => i.TitleFormatted?.ToString ()).ToArray (), (s, e) => OnContextItemSelected (items [e.Which])).Show ();
		}
		/// <summary>
		/// These have empty bodies in this stub. Android opens and closes the overflow menu and
		/// plays the given transition animations.
		/// </summary>
		public virtual void OpenOptionsMenu () { }
		public virtual void CloseOptionsMenu () { }
		public virtual void OverridePendingTransition (int enterAnim, int exitAnim) { }

		// Runtime permissions: the result is delivered on the UI loop with what the environment has granted.
		public void RequestPermissions (string [] permissions, int requestCode)
		{
			// No dialog is shown in this stub: each result is read straight from what
			// AppEnvironment has granted, while Android asks the user.
			var results = Array.ConvertAll (permissions, p => CheckSelfPermission (p));
			Looper.MainLooper.Enqueue (() => OnRequestPermissionsResult (requestCode, permissions, results));
		}

		/// <summary>
		/// This is always false in this stub. Android answers true after the user has denied the
		/// permission without choosing not to be asked again.
		/// </summary>
		public virtual bool ShouldShowRequestPermissionRationale (string permission) => false;

		protected virtual void OnCreate (Bundle savedInstanceState) { }
		protected virtual void OnPostCreate (Bundle savedInstanceState) { }
		protected virtual void OnStart () { }
		protected virtual void OnRestart () { }
		protected virtual void OnResume () { }
		protected virtual void OnPostResume () { }
		protected virtual void OnPause () { }
		protected virtual void OnStop () { }
		protected virtual void OnDestroy () { }
		protected virtual void OnNewIntent (Intent intent) { }
		protected virtual void OnSaveInstanceState (Bundle outState) { }
		protected virtual void OnRestoreInstanceState (Bundle savedInstanceState) { }
		protected virtual void OnActivityResult (int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
		protected virtual void OnUserLeaveHint () { }
		public virtual void OnBackPressed () => Finish ();
		public virtual void OnRequestPermissionsResult (int requestCode, string [] permissions, [GeneratedEnum] global::Android.Content.PM.Permission [] grantResults) { }
		public virtual bool OnCreateOptionsMenu (IMenu menu) => true;
		public virtual bool OnPrepareOptionsMenu (IMenu menu) => true;
		public virtual bool OnOptionsItemSelected (IMenuItem item) => false;
		public virtual void OnCreateContextMenu (IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo) { }
		public virtual bool OnContextItemSelected (IMenuItem item) => false;
		/// <summary>
		/// In this stub, Back acts on key down. Android, for apps built for 2.0 and later, starts
		/// tracking on key down and calls OnBackPressed on key up.
		/// </summary>
		public virtual bool OnKeyDown ([GeneratedEnum] Keycode keyCode, KeyEvent e)
		{
			if (keyCode == Keycode.Back) { OnBackPressed (); return true; }
			return false;
		}
		public virtual bool OnKeyUp ([GeneratedEnum] Keycode keyCode, KeyEvent e) => false;
		public virtual bool DispatchKeyEvent (KeyEvent e) => e.Action == KeyEventActions.Down ? OnKeyDown (e.KeyCode, e) : OnKeyUp (e.KeyCode, e);
		public virtual bool DispatchTouchEvent (MotionEvent ev) => Window.DecorView.DispatchTouchEvent (ev);
		public virtual void OnWindowFocusChanged (bool hasFocus) { }
		public virtual void OnConfigurationChanged (global::Android.Content.Res.Configuration newConfig) { }
		public virtual void OnUserInteraction () { }
		public virtual void OnLowMemory () { }
		public virtual void OnAttachedToWindow () { }

		// What the system does at each step; ActivityHost calls these on the UI loop.
		internal void PerformCreate (Bundle state) { OnCreate (state); Dispatch (LifecycleStage.Created); OnPostCreate (state); }
		internal bool IsStopped { get; private set; }
		internal bool IsStarted { get; private set; }
		internal void PerformStart () { IsStopped = false; IsStarted = true; OnStart (); Dispatch (LifecycleStage.Started); }
		internal void PerformRestart () => OnRestart ();
		internal void PerformResume () { OnResume (); IsResumed = true; Dispatch (LifecycleStage.Resumed); OnPostResume (); }
		internal void PerformPause () { IsResumed = false; Dispatch (LifecycleStage.Paused); OnPause (); }
		internal void PerformStop () { IsStopped = true; Dispatch (LifecycleStage.Stopped); OnStop (); }
		internal void PerformDestroy () { IsDestroyed = true; Dispatch (LifecycleStage.Destroyed); OnDestroy (); }

		// FragmentActivity hands each step on to its fragments.
		internal virtual void Dispatch (LifecycleStage stage) { }
		internal void PerformNewIntent (Intent i) => OnNewIntent (i);
		internal void PerformSaveInstanceState (Bundle b) => OnSaveInstanceState (b);
		internal void PerformActivityResult (int requestCode, Result resultCode, Intent data) => OnActivityResult (requestCode, resultCode, data);
	}

	[Register ("android/app/Service", DoNotGenerateAcw = true)]
	public abstract partial class Service : ContextWrapper
	{
		protected Service () : base ((Context) null) { }
		protected Service (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public virtual global::Android.App.Application Application => AppEnvironment.Current.Application;
		public virtual void OnCreate () { }
		[return: GeneratedEnum]
		public virtual StartCommandResult OnStartCommand (Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
		public abstract IBinder OnBind (Intent intent);
		public virtual bool OnUnbind (Intent intent) => false;
		public virtual void OnRebind (Intent intent) { }
		public virtual void OnDestroy () { }
		public virtual void OnTaskRemoved (Intent rootIntent) { }
		public void StopSelf () => ServiceHost.StopInstance (this);
		/// <summary>
		/// The startId is ignored in this stub, so the service always stops. Android stops it only
		/// when startId is the most recent start.
		/// </summary>
		public void StopSelf (int startId) => ServiceHost.StopInstance (this);
		/// <summary>
		/// This stub only keeps the notification, while Android posts it and raises the service to
		/// the foreground.
		/// </summary>
		public void StartForeground (int id, Notification notification) => Foreground = notification;
		public void StartForeground (int id, Notification notification, global::Android.Content.PM.ForegroundService foregroundServiceType) => Foreground = notification;
		/// <summary>
		/// The flag is ignored in this stub and the notification is always dropped. Android keeps
		/// it shown when asked not to remove it (or to detach it).
		/// </summary>
		public void StopForeground (bool removeNotification) => Foreground = null;
		public void StopForeground (StopForegroundFlags flags) => Foreground = null;
		internal Notification Foreground { get; private set; }
	}

	public enum StartCommandResult
	{
		StickyCompatibility = 0,
		Sticky = 1,
		NotSticky = 2,
		RedeliverIntent = 3,
	}

	[Flags]
	public enum StartCommandFlags
	{
		Redelivery = 1,
		Retry = 2,
	}

	[Flags]
	public enum StopForegroundFlags
	{
		Remove = 1,
		Detach = 2,
	}
}

namespace Android.Content.PM
{
	public enum ForegroundService
	{
		TypeNone = 0,
		TypeDataSync = 1,
		TypeLocation = 8,
		TypeConnectedDevice = 16,
	}
}
