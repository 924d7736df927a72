// Stands in for the Android host (the system's part of running the app, no more): it creates the app's
// Application subclass through its (IntPtr, JniHandleOwnership) constructor, calls OnCreate, starts the activity
// marked [Activity (MainLauncher = true)]; ActivityHost runs each started activity's lifecycle on the one UI loop.
// It prints each screen shown (activity, visible views with their text, dialogs, toasts) and delivers user events.
//
// Usage: AndroidHost [--app <assembly.dll>] [<events file> | -]
//   --app   the app assembly (default: Brimeto.Solvarix.Application.Droid, referenced or beside the host)
//   events  a file of user events; without one (or with -) they are read from standard input.
//
// Events, one a line; blank lines and lines starting with # are skipped. <view> is an id name from the app's
// Resource.Id (e.g. loginButton) or the id number; <id>#<n> is the n-th view shown with that id (from 0).
//   click <view>                         a tap on the view (one that takes no clicks hands it to its nearest parent that does)
//   longclick <view> [<n>]               a long press on the view (on the n-th row of a recycler view)
//   type <view> <text>                   the view takes focus and its text becomes <text>
//   key <view> done|go|next|search|send  the keyboard's action key while typing into the view
//   key <keycode>                        a key of the device (its Keycode name, e.g. Camera) pressed and released
//   item <view> <n>                      the n-th row of a list or recycler view, or the n-th entry of a spinner (from 0)
//   item <n>                             the n-th item of the dialog shown
//   button positive|negative|neutral     a button of the dialog shown
//   date <yyyy-mm-dd>                    the date picker shown turns to the date (its OK button sets it)
//   time <hh:mm>                         the time picker shown turns to the time (its OK button sets it)
//   menu <item id>                       an item of the activity's options menu (one with a collapsible action view,
//                                        e.g. a search, then shows it expanded)
//   tap <x> <y> [<ms>]                   a touch at x, y (pixels) on the map (the surface view shown), held <ms>
//                                        milliseconds (60 unless given; 600 makes a long press)
//   touch <view> <x> <y>                 a finger put down and lifted at x, y (pixels) in the view (e.g. color_picker_view)
//   swipe <view> <dx>                    a finger put on the view's centre and drawn <dx> pixels across (left if negative),
//                                        then lifted: down, moves and up go to the view as Android's touch dispatch hands them
//   grant <permission> ...               the user allows permissions (android.permission.CAMERA or CAMERA)
//   location <lat> <lon> [<alt> [<m> [<n>]]]
//                                        a fix (degrees, metres, accuracy <m>) from the phone's GPS with <n> satellites
//                                        (8 unless given) used, as the emulator's `geo fix` gives one (its GPS is on)
//   back                                 the Back key (to the dialog shown, else to the top activity)
//   wait <ms>                            lets the app run for <ms> milliseconds
//   wait <view>                          lets the app run until the view is shown
//   start <activity> [--ei|--ez|--es <key> <value>]...
//                                        starts an activity of the app by its class name, as `adb shell am start` would,
//                                        with the extras given (a try that begins behind the licence check)
// On a Forms page (an embedded Xamarin.Forms page) the events name its elements: <view> is an element's AutomationId,
// x:Name, text (an image button's: its image file) or type name; the page prints its visible elements and list rows.
//   click <view> [<n>]                   a tap on the element (in the n-th row of a list), or on its nearest parent that
//                                        takes taps (a button, a tap gesture, a list's row, whose item it selects)
//   type <view> <text>                   the entry's text becomes <text>
//   item <view> <n>                      a tap on the n-th row of the list (ListView, CollectionView)
// After each event the host lets the UI loop run for half a second and prints the screen when it changed. An event
// whose view, dialog or map is not shown yet waits for it, as a user would, up to half a minute.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using Java.Interop;

namespace AndroidHost
{
	static class Program
	{
		const string DefaultApp = "Brimeto.Solvarix.Application.Droid";
		static readonly HashSet<SurfaceView> surfaces = new HashSet<SurfaceView> ();
		static string lastScreen;
		static int toastsPrinted;
		static Type [] appTypes;
		static Application app;

		static int Main (string [] args)
		{
			string appPath = null, eventsPath = null;
			for (int i = 0; i < args.Length; i++) {
				if (args [i] == "--app" && i + 1 < args.Length) appPath = args [++i];
				else eventsPath = args [i];
			}

			Type [] types;
			try {
				types = appTypes = Types (LoadApp (appPath));
			} catch (Exception e) when (e is FileNotFoundException || e is BadImageFormatException) {
				Console.Error.WriteLine (e.Message);
				return 2;
			}
			var appType = types.FirstOrDefault (t => typeof (Application).IsAssignableFrom (t) && t.IsDefined (typeof (ApplicationAttribute), false))
				?? types.FirstOrDefault (t => typeof (Application).IsAssignableFrom (t) && !t.IsAbstract);
			var launcher = types.FirstOrDefault (t => typeof (Activity).IsAssignableFrom (t) && (t.GetCustomAttribute<ActivityAttribute> (false)?.MainLauncher ?? false));
			if (launcher == null) {
				Console.Error.WriteLine ("No activity with [Activity (MainLauncher = true)] in the app.");
				return 2;
			}
			ActivityHost.LauncherType = launcher;
			ActivityHost.ActivityResumed += a => new Handler (Looper.MainLooper).Post (ShowScreen);
			ActivityHost.ActivityDestroyed += a => SyncSurfaces ();

			Looper.MainLooper.RunAndWait (() => {
				app = appType == null ? new Application () : (Application) NewPeer (appType);
				app.OnCreate ();
			});
			var intent = Intent.MakeMainActivity (new ComponentName (app.PackageName, launcher));
			intent.AddFlags (ActivityFlags.NewTask);
			ActivityHost.Start (app, intent, -1, null);
			Settle (1000);

			var failures = 0;
			using (var input = eventsPath == null || eventsPath == "-" ? Console.In : new StreamReader (eventsPath)) {
				string line;
				while ((line = input.ReadLine ()) != null) {
					line = line.Trim ();
					if (line.Length == 0 || line.StartsWith ("#", StringComparison.Ordinal))
						continue;
					Console.WriteLine ("> " + line);
					for (var patience = DateTime.UtcNow.AddSeconds (30);;) {
						try {
							Deliver (line);
						} catch (Exception e) {
							while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
							if (e is NotShownException && DateTime.UtcNow < patience) {
								Settle (250, false);
								continue;
							}
							Console.WriteLine ("! " + e.Message);
							failures++;
						}
						break;
					}
					Settle (500);
				}
			}
			return failures == 0 ? 0 : 1;
		}

		static Assembly LoadApp (string path)
		{
			if (path == null) {
				try { return Assembly.Load (DefaultApp); } catch (FileNotFoundException) { }
				path = Path.Combine (AppContext.BaseDirectory, DefaultApp + ".dll");
			}
			path = Path.GetFullPath (path);
			if (!File.Exists (path))
				throw new FileNotFoundException ("No app assembly " + path + " (give one with --app <assembly.dll>)");
			// The app's other assemblies: from its deps.json (packages too), else beside it.
			var resolver = new AssemblyDependencyResolver (path);
			AssemblyLoadContext.Default.Resolving += (context, name) => {
				var file = resolver.ResolveAssemblyToPath (name) ?? Path.Combine (Path.GetDirectoryName (path), name.Name + ".dll");
				return File.Exists (file) ? context.LoadFromAssemblyPath (file) : null;
			};
			return AssemblyLoadContext.Default.LoadFromAssemblyPath (path);
		}

		static Type [] Types (Assembly a)
		{
			try { return a.GetTypes (); } catch (ReflectionTypeLoadException e) { return e.Types.Where (t => t != null).ToArray (); }
		}

		// The Java side makes the Application and hands it to managed code: a peer made through (IntPtr, JniHandleOwnership).
		static object NewPeer (Type t)
		{
			try {
				return typeof (JniHost).GetMethod (nameof (JniHost.NewPeer)).MakeGenericMethod (t).Invoke (null, null);
			} catch (TargetInvocationException e) {
				throw e.InnerException;
			}
		}

		// Lets the UI loop run, then shows what is on the screen.
		static void Settle (int ms, bool show = true)
		{
			for (var end = DateTime.UtcNow.AddMilliseconds (ms); DateTime.UtcNow < end;) {
				Thread.Sleep (50);
				Looper.MainLooper.RunAndWait (() => { });
			}
			if (show)
				Looper.MainLooper.RunAndWait (ShowScreen);
		}

		// What an event is to touch is not on the screen (yet).
		internal sealed class NotShownException : InvalidOperationException
		{
			public NotShownException (string message) : base (message) { }
		}

		static void Deliver (string line)
		{
			var w = line.Split ((char []) null, StringSplitOptions.RemoveEmptyEntries);
			string Arg (int i) => i < w.Length ? w [i] : throw new ArgumentException ("missing argument: " + line);
			var forms = false;
			Ui (() => forms = FormsPages.Deliver (TopDialog ()?.Window.DecorView ?? ActivityHost.Current?.Window.DecorView, w, line));
			if (forms) return;
			switch (w [0].ToLowerInvariant ()) {
			case "click":
				Ui (() => {
					// As Android's touch dispatch, a view that takes no clicks hands the tap to the nearest parent that does;
					// a check box toggles on a click whether or not a listener hears it.
					for (var v = FindView (Arg (1)); !v.PerformClick () && !(v is ICheckable);)
						v = v.Parent as View ?? throw new InvalidOperationException (Arg (1) + " does not take clicks");
				});
				break;
			case "longclick":
				Ui (() => (w.Length > 2 ? RecyclerRow (Arg (1), int.Parse (Arg (2))) : FindView (Arg (1))).PerformLongClick ());
				break;
			case "type":
				var text = line.Substring (line.IndexOf (Arg (1), w [0].Length, StringComparison.Ordinal) + Arg (1).Length).Trim ();
				Ui (() => {
					var tv = FindView (Arg (1)) as TextView ?? throw new InvalidOperationException (Arg (1) + " takes no text");
					tv.RequestFocus ();
					tv.Text = text;
				});
				break;
			case "key" when w.Length == 2:
				// A key of the device (its name in Keycode, e.g. Camera): down then up, to the dialog shown, else the top activity.
				var keycode = (Keycode) Enum.Parse (typeof (Keycode), Arg (1), true);
				Ui (() => {
					if (TopDialog () is Dialog shown) shown.PressKey (keycode);
					else if (ActivityHost.Current is Activity top) {
						top.DispatchKeyEvent (new KeyEvent (KeyEventActions.Down, keycode));
						top.DispatchKeyEvent (new KeyEvent (KeyEventActions.Up, keycode));
					}
				});
				break;
			case "key":
				var action = (Android.Views.InputMethods.ImeAction) Enum.Parse (typeof (Android.Views.InputMethods.ImeAction), Arg (2), true);
				Ui (() => ((TextView) FindView (Arg (1))).OnEditorAction (action));
				break;
			case "item":
				if (w.Length == 2) {
					Ui (() => (TopDialog () as AlertDialog ?? throw new NotShownException ("no dialog with items")).PerformItemClick (int.Parse (Arg (1))));
					break;
				}
				Ui (() => {
					if (FindView (Arg (1)) is AndroidX.RecyclerView.Widget.RecyclerView) {
						RecyclerRow (Arg (1), int.Parse (Arg (2))).PerformClick ();
						return;
					}
					var list = FindView (Arg (1)) as AdapterView ?? throw new InvalidOperationException (Arg (1) + " is no list");
					var n = int.Parse (Arg (2));
					if (n < 0 || n >= list.Count) throw new InvalidOperationException (Arg (1) + " has no item " + n);
					if (list is AbsSpinner) list.SetSelection (n);
					else list.PerformItemClick (Row (list, n), n, list.GetItemIdAtPosition (n));
				});
				break;
			case "button":
				var which = Arg (1).ToLowerInvariant () switch { "positive" => DialogInterface.ButtonPositive, "negative" => DialogInterface.ButtonNegative, "neutral" => DialogInterface.ButtonNeutral, _ => throw new ArgumentException ("button positive|negative|neutral") };
				Ui (() => (TopDialog () as AlertDialog ?? throw new NotShownException ("no dialog shown")).GetButton (which).PerformClick ());
				break;
			case "date":
				var day = DateTime.ParseExact (Arg (1), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
				Ui (() => (TopDialog () as DatePickerDialog ?? throw new NotShownException ("no date picker shown")).UpdateDate (day.Year, day.Month - 1, day.Day));
				break;
			case "time":
				var clock = TimeSpan.ParseExact (Arg (1), "hh\\:mm", System.Globalization.CultureInfo.InvariantCulture);
				Ui (() => (TopDialog () as TimePickerDialog ?? throw new NotShownException ("no time picker shown")).UpdateTime (clock.Hours, clock.Minutes));
				break;
			case "menu":
				Ui (() => {
					var a = ActivityHost.Current;
					// The menu the activity shows, else one made for the press.
					var menu = ActivityHost.OptionsMenu (a);
					if (menu == null) {
						menu = new Menu (a);
						a.OnCreateOptionsMenu (menu);
						a.OnPrepareOptionsMenu (menu);
					}
					var item = menu.FindItem (Id (Arg (1))) ?? throw new InvalidOperationException ("no menu item " + Arg (1));
					a.OnOptionsItemSelected (item);
					// As Android's menu does, an item with a collapsible action view (a search) then expands it.
					if (item.ActionView != null && ((item as MenuItem)?.ShowAsAction & ShowAsAction.CollapseActionView) != 0) item.ExpandActionView ();
				});
				break;
			case "tap":
				float x = float.Parse (Arg (1), System.Globalization.CultureInfo.InvariantCulture), y = float.Parse (Arg (2), System.Globalization.CultureInfo.InvariantCulture);
				SurfaceView map = null;
				var down = System.Environment.TickCount64;
				Ui (() => {
					map = surfaces.FirstOrDefault (s => s.IsShown) ?? throw new NotShownException ("no map shown");
					map.DispatchTouchEvent (MotionEvent.Obtain (down, down, MotionEventActions.Down, x, y, 0));
				});
				Thread.Sleep (w.Length > 3 ? int.Parse (Arg (3)) : 60);
				Ui (() => map.DispatchTouchEvent (MotionEvent.Obtain (down, System.Environment.TickCount64, MotionEventActions.Up, x, y, 0)));
				break;
			case "touch":
				// A finger put down and lifted at x,y in the view's own coordinates (e.g. the colour picker's square);
				// a view not laid out yet takes the screen, as the map's surface does.
				float vx = float.Parse (Arg (2), System.Globalization.CultureInfo.InvariantCulture), vy = float.Parse (Arg (3), System.Globalization.CultureInfo.InvariantCulture);
				Ui (() => {
					var v = FindView (Arg (1));
					if (v.Width == 0 || v.Height == 0) v.Layout (0, 0, new Display ().Width, new Display ().Height);
					var t = System.Environment.TickCount64;
					v.DispatchTouchEvent (MotionEvent.Obtain (t, t, MotionEventActions.Down, vx, vy, 0));
					v.DispatchTouchEvent (MotionEvent.Obtain (t, t, MotionEventActions.Up, vx, vy, 0));
				});
				break;
			case "swipe":
				var dx = float.Parse (Arg (2), System.Globalization.CultureInfo.InvariantCulture);
				View touched = null;
				float sx = 0, sy = 0;
				var downTime = System.Environment.TickCount64;
				// The down goes to the view (its touch listener, else its own handling), else to the nearest parent
				// that takes it; the moves and the up go to the one that took it.
				MotionEvent Touch (View v, MotionEventActions a, float x)
				{
					var e = MotionEvent.Obtain (downTime, System.Environment.TickCount64, a, x, sy, 0);
					var at = new int [2];
					v.GetLocationOnScreen (at);
					e.OffsetLocation (-at [0], -at [1]);
					return e;
				}
				Ui (() => {
					var v = FindView (Arg (1));
					var at = new int [2];
					v.GetLocationOnScreen (at);
					(sx, sy) = (at [0] + v.Width / 2f, at [1] + v.Height / 2f);
					for (touched = v; touched != null && !touched.DispatchTouchEvent (Touch (touched, MotionEventActions.Down, sx)); touched = touched.Parent as View) { }
				});
				for (var step = 1; step <= 4 && touched != null; step++) {
					Thread.Sleep (20);
					Ui (() => touched.DispatchTouchEvent (Touch (touched, MotionEventActions.Move, sx + dx * step / 4)));
				}
				if (touched != null) Ui (() => touched.DispatchTouchEvent (Touch (touched, MotionEventActions.Up, sx + dx)));
				break;
			case "grant":
				AppEnvironment.Current.Grant (w.Skip (1).Select (p => p.Contains ('.') ? p : "android.permission." + p).ToArray ());
				break;
			case "location":
				double Number (int i) => double.Parse (Arg (i), System.Globalization.CultureInfo.InvariantCulture);
				var fix = new Android.Locations.Location (Android.Locations.LocationManager.GpsProvider) { Latitude = Number (1), Longitude = Number (2), Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds () };
				if (w.Length > 3) fix.Altitude = Number (3);
				if (w.Length > 4) fix.Accuracy = (float) Number (4);
				var locations = (Android.Locations.LocationManager) app.GetSystemService (Context.LocationService);
				locations.SetProviderEnabled (Android.Locations.LocationManager.GpsProvider, true);
				var satellites = w.Length > 5 ? int.Parse (Arg (5)) : 8;
				locations.Deliver (Enumerable.Range (1, satellites).Select (n => new Android.Locations.Satellite (Android.Locations.GnssConstellationType.Gps, n, 40, 45, n * 360f / satellites, true)));
				locations.Deliver (fix);
				break;
			case "back":
				var dialog = TopDialog ();
				if (dialog != null) Ui (() => dialog.PressKey (Keycode.Back));
				else ActivityHost.PressBack ();
				break;
			case "wait":
				if (int.TryParse (Arg (1), out var ms))
					Settle (ms);
				else
					Ui (() => FindView (Arg (1)));
				break;
			case "start":
				var activityType = appTypes.FirstOrDefault (t => typeof (Activity).IsAssignableFrom (t) && (t.Name == Arg (1) || t.FullName == Arg (1)))
					?? throw new ArgumentException ("no activity " + Arg (1));
				var startIntent = new Intent (app, activityType).AddFlags (ActivityFlags.NewTask);
				for (var i = 2; i + 2 < w.Length; i += 3)
					_ = w [i] switch { "--ei" => startIntent.PutExtra (w [i + 1], int.Parse (w [i + 2])), "--ez" => startIntent.PutExtra (w [i + 1], bool.Parse (w [i + 2])), "--es" => startIntent.PutExtra (w [i + 1], w [i + 2]), _ => throw new ArgumentException ("start: --ei|--ez|--es <key> <value>") };
				ActivityHost.Start (app, startIntent, -1, null);
				break;
			default:
				throw new ArgumentException ("unknown event: " + line);
			}
		}

		static void Ui (Action a) => Looper.MainLooper.RunAndWait (a);

		// The dialog on top of the top activity (one another activity shows stays in that activity's window).
		static Dialog TopDialog () => Dialog.Showing.LastOrDefault (d => !(d.Context is Activity a) || a == ActivityHost.Current);

		static int Id (string name)
		{
			if (int.TryParse (name, out var n))
				return n;
			var id = ResourceTable.Identifier ("id", name);
			return id != 0 ? id : throw new ArgumentException ("no id " + name);
		}

		// Android hands a touch to the window on top: a dialog shown, else the top activity.
		// A name <id>#<n> is the n-th view shown with that id (from 0); <id> alone is the first.
		static View FindView (string name)
		{
			var at = name.IndexOf ('#');
			var id = Id (at > 0 ? name.Substring (0, at) : name);
			var roots = Dialog.Showing.Reverse ().Select (d => d.Window.DecorView).ToList ();
			if (ActivityHost.Current != null)
				roots.Add (ActivityHost.Current.Window.DecorView);
			foreach (var d in Dialog.Showing.Reverse ().OfType<AlertDialog> ())
				foreach (var b in new [] { DialogInterface.ButtonPositive, DialogInterface.ButtonNegative, DialogInterface.ButtonNeutral })
					if (d.GetButton (b) is Button button && button.Id == id && button.IsShown) return button;
			return roots.SelectMany (root => Shown (root, id)).Skip (at > 0 ? int.Parse (name.Substring (at + 1)) : 0).FirstOrDefault () ?? throw new NotShownException ("no view " + name + " shown");
		}

		// The views with the id among those shown, in order (a hidden one of the same id, e.g. in a list's unused row, is passed over).
		static IEnumerable<View> Shown (View v, int id)
		{
			if (v.Visibility != ViewStates.Visible) yield break;
			if (v.Id == id) { yield return v; yield break; }
			if (v is ViewGroup g)
				for (int i = 0; i < g.ChildCount; i++)
					foreach (var found in Shown (g.GetChildAt (i), id)) yield return found;
		}

		static View Row (AdapterView list, int position)
		{
			var adapter = (list as AdapterView<IListAdapter>)?.Adapter ?? (IAdapter) (list as AdapterView<ISpinnerAdapter>)?.Adapter;
			try { return adapter?.GetView (position, null, list); } catch (Exception) { return null; }
		}

		// On the UI loop: the surface views shown in the top activity get their surface; those gone lose it.
		static void SyncSurfaces ()
		{
			var activity = ActivityHost.Current;
			var shown = new List<SurfaceView> ();
			if (activity != null && !activity.IsFinishing)
				Collect (activity.Window.DecorView, shown);
			foreach (var s in surfaces.Except (shown).ToList ()) { s.DestroySurface (); surfaces.Remove (s); }
			foreach (var s in shown.Where (s => !surfaces.Contains (s))) {
				if (s.Width == 0 || s.Height == 0) {
					var display = new Display ();
					s.Layout (0, 0, display.Width, display.Height);
				}
				surfaces.Add (s);
				s.CreateSurface (s.Width, s.Height);
			}
		}

		// On the UI loop: prints the screen when it differs from the one printed last, and the toasts shown since.
		static void ShowScreen ()
		{
			SyncSurfaces ();
			var activity = ActivityHost.Current;

			var sb = new StringBuilder ();
			if (activity == null)
				sb.AppendLine ("=== (no activity) ===");
			else {
				var label = activity.Title ?? activity.GetType ().GetCustomAttribute<ActivityAttribute> (false)?.Label;
				try { label = ResourceTable.Text (activity, label); } catch (Exception) { }
				sb.AppendLine ("=== " + activity.GetType ().Name + (string.IsNullOrEmpty (label) ? "" : " \"" + label + "\"") + " ===");
				Print (sb, activity.Window.DecorView, 1);
			}
			foreach (var d in Dialog.Showing) {
				sb.AppendLine ("  [dialog]" + (d.Title == null ? "" : " \"" + d.Title + "\""));
				if (d is AlertDialog a) {
					if (a.Message != null) sb.AppendLine ("    " + a.Message);
					if (a is ProgressDialog p && !p.Indeterminate) sb.AppendLine ("    progress " + p.Progress + "/" + p.Max);
					for (int i = 0; a.Items != null && i < a.Items.Length; i++)
						sb.AppendLine ("    " + i + (i == a.CheckedItem ? " (*) " : ": ") + a.Items [i]);
				}
				Print (sb, d.Window.DecorView, 2);
				if (d is AlertDialog ad) {
					var buttons = new [] { ("positive", DialogInterface.ButtonPositive), ("negative", DialogInterface.ButtonNegative), ("neutral", DialogInterface.ButtonNeutral) }
						.Select (b => (b.Item1, View: ad.GetButton (b.Item2))).Where (b => b.View != null && b.View.Visibility == ViewStates.Visible && !string.IsNullOrEmpty (b.View.Text))
						.Select (b => "[" + b.Item1 + ": " + b.View.Text + "]").ToList ();
					if (buttons.Count > 0) sb.AppendLine ("    " + string.Join (" ", buttons));
				}
			}
			var screen = sb.ToString ();
			if (screen != lastScreen)
				Console.Write (screen);
			lastScreen = screen;
			var toasts = Toast.History;
			for (; toastsPrinted < toasts.Count; toastsPrinted++)
				Console.WriteLine ("  [toast] " + (toasts [toastsPrinted].Text ?? Texts (toasts [toastsPrinted].View)));
		}

		// The n-th row (its item view) of a recycler view; a row not built yet (the list still filling) is waited for.
		static View RecyclerRow (string name, int n) =>
			((FindView (name) as AndroidX.RecyclerView.Widget.RecyclerView ?? throw new InvalidOperationException (name + " is no recycler view"))
				.FindViewHolderForAdapterPosition (n) ?? throw new NotShownException (name + " has no row " + n)).ItemView;

		// The texts of a toast's own view (a toast made from a layout has no text of its own).
		static string Texts (View v) => v is TextView t ? t.Text
			: v is ViewGroup g ? string.Join (" ", Enumerable.Range (0, g.ChildCount).Select (i => Texts (g.GetChildAt (i))).Where (x => !string.IsNullOrEmpty (x)))
			: null;

		static void Collect (View v, List<SurfaceView> into)
		{
			if (v.Visibility != ViewStates.Visible) return;
			if (v is SurfaceView s) into.Add (s);
			if (v is ViewGroup g)
				for (int i = 0; i < g.ChildCount; i++) Collect (g.GetChildAt (i), into);
		}

		// One line a view that has an id, a text or items; other layouts only pass their children on.
		static void Print (StringBuilder sb, View v, int depth)
		{
			if (v.Visibility != ViewStates.Visible || FormsPages.Print (sb, v, depth))
				return;
			var line = Describe (v);
			if (line != null)
				sb.Append (' ', depth * 2).AppendLine (line);
			var inner = line == null ? depth : depth + 1;
			if (v is AdapterView list && !(list is AbsSpinner))
				for (int i = 0; i < list.Count && i < 50; i++)
					sb.Append (' ', inner * 2).AppendLine (i + ": " + RowText (list, i));
			else if (v is ViewGroup g)
				for (int i = 0; i < g.ChildCount; i++)
					Print (sb, g.GetChildAt (i), inner);
		}

		static string Describe (View v)
		{
			var parts = new List<string> ();
			if (v.Id != View.NoId)
				parts.Add ("#" + (ResourceTable.NameOf (v.Id) ?? v.Id.ToString ()));
			if (v is TextView t) {
				if (!string.IsNullOrEmpty (t.Text)) parts.Add ("\"" + t.Text + "\"");
				else if (!string.IsNullOrEmpty (t.Hint)) parts.Add ("(hint \"" + t.Hint + "\")");
			}
			if (v is CompoundButton c) parts.Add (c.Checked ? "[x]" : "[ ]");
			if (v is AbsSpinner sp && sp.SelectedItemPosition >= 0) parts.Add ("selected " + sp.SelectedItemPosition + ": " + RowText (sp, sp.SelectedItemPosition));
			if (v is AdapterView a && !(v is AbsSpinner)) parts.Add (a.Count + " rows");
			if (v is SurfaceView s) parts.Add ("(surface " + s.Width + "x" + s.Height + ")");
			if (parts.Count == 0 && !(v is AdapterView) && !(v is TextView))
				return null;
			if (!v.Enabled) parts.Add ("(disabled)");
			return v.GetType ().Name + " " + string.Join (" ", parts);
		}

		static string RowText (AdapterView list, int position)
		{
			var row = Row (list, position);
			var texts = new List<string> ();
			void Texts (View v) { if (v.Visibility != ViewStates.Visible) return; if (v is TextView t && !string.IsNullOrEmpty (t.Text)) texts.Add (t.Text); if (v is ViewGroup g) for (int i = 0; i < g.ChildCount; i++) Texts (g.GetChildAt (i)); }
			if (row != null) Texts (row);
			return texts.Count > 0 ? string.Join (" | ", texts) : list.GetItemAtPosition (position)?.ToString ();
		}
	}
}
