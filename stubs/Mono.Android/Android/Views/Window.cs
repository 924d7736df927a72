// Stand-in for the Android platform API (Android.Views windows, window manager, display, menus): a window holds
// its content view under a decor view, its flags and soft-input mode; the display is a fixed-size screen.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;

namespace Android.Views
{
	[Flags]
	public enum SoftInput
	{
		StateUnspecified = 0, StateUnchanged = 1, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, StateAlwaysVisible = 5,
		AdjustUnspecified = 0, AdjustResize = 16, AdjustPan = 32, AdjustNothing = 48,
	}

	[Flags]
	public enum WindowManagerFlags
	{
		AllowLockWhileScreenOn = 1, DimBehind = 2, BlurBehind = 4, NotFocusable = 8, NotTouchable = 16, NotTouchModal = 32,
		KeepScreenOn = 128, LayoutInScreen = 256, LayoutNoLimits = 512, Fullscreen = 1024, ForceNotFullscreen = 2048,
		Secure = 8192, ShowWhenLocked = 524288, TurnScreenOn = 2097152, DismissKeyguard = 4194304,
		TranslucentStatus = 67108864, TranslucentNavigation = 134217728, DrawsSystemBarBackgrounds = -2147483648,
	}

	public enum SurfaceOrientation
	{
		Rotation0 = 0,
		Rotation90 = 1,
		Rotation180 = 2,
		Rotation270 = 3,
	}

	public enum WindowFeatures
	{
		OptionsPanel = 0, NoTitle = 1, Progress = 2, LeftIcon = 3, RightIcon = 4, IndeterminateProgress = 5,
		ContextMenu = 6, CustomTitle = 7, ActionBar = 8, ActionBarOverlay = 9, ActionModeOverlay = 10,
	}

	[Register ("android/view/Window", DoNotGenerateAcw = true)]
	public partial class Window : global::Java.Lang.Object
	{
		readonly Context context;
		readonly global::Android.Widget.FrameLayout decor;

		public Window (Context context)
		{
			this.context = context;
			decor = new global::Android.Widget.FrameLayout (context);
			decor.IsAttachedToWindow = true;
			decor.Layout (0, 0, Display.ScreenWidth, Display.ScreenHeight);
		}

		protected Window (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public Context Context => context;
		public View DecorView => decor;
		public View CurrentFocus { get; internal set; }
		public WindowManagerFlags Flags { get; private set; }
		public SoftInput SoftInputMode { get; private set; }
		public GravityFlags Gravity { get; private set; }
		public int LayoutWidth { get; private set; } = -1;
		public int LayoutHeight { get; private set; } = -1;
		public global::Android.Graphics.Color StatusBarColor { get; set; }
		public global::Android.Graphics.Color NavigationBarColor { get; set; }
		public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams ();

		public void SetContentView (View view)
		{
			decor.RemoveAllViews ();
			if (actionBar != null)
				decor.AddView (actionBar);
			if (view != null)
				decor.AddView (view);
		}

		// The action bar above the content holds the options menu's action views (each shown while its item is, see MenuItem).
		global::Android.Widget.LinearLayout actionBar;

		internal void SetActionViews (IMenu menu)
		{
			if (actionBar == null)
				decor.AddView (actionBar = new global::Android.Widget.LinearLayout (context), 0);
			actionBar.RemoveAllViews ();
			for (int i = 0; menu != null && i < menu.Size (); i++)
				if (menu.GetItem (i) is MenuItem item && item.ActionView != null)
					actionBar.AddView (item.Slot);
			// The bar is laid out across the screen's top, 56 dp high, its views in it.
			actionBar.Layout (0, 0, Display.ScreenWidth, 56);
		}

		// The decor stands for the window's content frame, android.R.id.content, which holds the content view.
		public View FindViewById (int id) => id == global::Android.Resource.Id.Content ? decor : decor.FindViewById (id);
		public void AddFlags (WindowManagerFlags flags) => Flags |= flags;
		public void ClearFlags (WindowManagerFlags flags) => Flags &= ~flags;
		public void SetFlags (WindowManagerFlags flags, WindowManagerFlags mask) => Flags = (Flags & ~mask) | (flags & mask);
		public void SetSoftInputMode (SoftInput mode) => SoftInputMode = mode;
		public void SetGravity (GravityFlags gravity) => Gravity = gravity;
		public void SetLayout (int width, int height) { LayoutWidth = width; LayoutHeight = height; }
		public void SetBackgroundDrawable (global::Android.Graphics.Drawables.Drawable drawable) => decor.Background = drawable;
		public void SetBackgroundDrawableResource (int resId) => decor.SetBackgroundResource (resId);
		/// <summary>
		/// Always true here and never throws, while Android returns whether the feature is
		/// supported and throws once content has been added.
		/// </summary>
		public bool RequestFeature (WindowFeatures featureId) => true;
		public void SetStatusBarColor (global::Android.Graphics.Color color) => StatusBarColor = color;
	}

	[Register ("android/view/WindowManager$LayoutParams", DoNotGenerateAcw = true)]
	public partial class WindowManagerLayoutParams : ViewGroup.LayoutParams
	{
		public WindowManagerLayoutParams () : base (-1, -1) { }
		protected WindowManagerLayoutParams (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public float ScreenBrightness { get; set; } = -1f;
		public float DimAmount { get; set; }
		public WindowManagerFlags Flags { get; set; }
		public GravityFlags Gravity { get; set; }
		public int X { get; set; }
		public int Y { get; set; }
	}

	public interface IViewManager : IJavaObject
	{
		void AddView (View view, ViewGroup.LayoutParams @params);
		void RemoveView (View view);
		void UpdateViewLayout (View view, ViewGroup.LayoutParams @params);
	}

	public interface IWindowManager : IViewManager
	{
		Display DefaultDisplay { get; }
	}

	sealed class WindowManager : global::Java.Lang.Object, IWindowManager
	{
		readonly List<View> views = new List<View> ();
		public Display DefaultDisplay { get; } = new Display ();
		/// <summary>
		/// Adding a view twice lists it twice here, and removing a view that was never added does
		/// nothing, while Android's window manager throws in both cases.
		/// </summary>
		public void AddView (View view, ViewGroup.LayoutParams @params) { view.LayoutParameters = @params; views.Add (view); view.IsAttachedToWindow = true; }
		public void RemoveView (View view) { views.Remove (view); view.IsAttachedToWindow = false; }
		public void UpdateViewLayout (View view, ViewGroup.LayoutParams @params) => view.LayoutParameters = @params;
	}

	// The screen: 1080 x 1920 pixels at 160 dpi, portrait, unless the host changes it.
	[Register ("android/view/Display", DoNotGenerateAcw = true)]
	public sealed partial class Display : global::Java.Lang.Object
	{
		internal static int ScreenWidth = 1080, ScreenHeight = 1920;
		public Display () { }
		public Display (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public SurfaceOrientation Rotation { get; set; } = SurfaceOrientation.Rotation0;
		public int DisplayId => 0;
		public int Width => ScreenWidth;
		public int Height => ScreenHeight;
		public float RefreshRate => 60f;
		public void GetSize (global::Android.Graphics.Point outSize) => outSize?.Set (ScreenWidth, ScreenHeight);
		public void GetRealSize (global::Android.Graphics.Point outSize) => outSize?.Set (ScreenWidth, ScreenHeight);
		/// <summary>
		/// Only the pixel sizes are filled here, and the density and dpi fields keep whatever the
		/// caller set, while Android fills every field.
		/// </summary>
		public void GetMetrics (global::Android.Util.DisplayMetrics outMetrics) { if (outMetrics != null) { outMetrics.WidthPixels = ScreenWidth; outMetrics.HeightPixels = ScreenHeight; } }
		public void GetRealMetrics (global::Android.Util.DisplayMetrics outMetrics) => GetMetrics (outMetrics);
		public static void SetScreenSize (int width, int height) { ScreenWidth = width; ScreenHeight = height; }
	}

	public interface IMenuItem : IJavaObject
	{
		int ItemId { get; }
		int GroupId { get; }
		int Order { get; }
		global::Java.Lang.ICharSequence TitleFormatted { get; }
		bool IsChecked { get; }
		bool IsEnabled { get; }
		bool IsVisible { get; }
		bool IsCheckable { get; }
		View ActionView { get; }
		IMenuItem SetTitle (string title);
		IMenuItem SetTitle (int title);
		IMenuItem SetChecked (bool @checked);
		IMenuItem SetCheckable (bool checkable);
		IMenuItem SetEnabled (bool enabled);
		IMenuItem SetVisible (bool visible);
		IMenuItem SetIcon (int iconRes);
		IMenuItem SetIcon (global::Android.Graphics.Drawables.Drawable icon);
		IMenuItem SetShowAsActionFlags (ShowAsAction actionEnum);
		IMenuItem SetOnActionExpandListener (IMenuItemOnActionExpandListener listener);
		IMenuItem SetActionView (View view);
		bool ExpandActionView ();
		bool CollapseActionView ();
		bool IsActionViewExpanded { get; }
	}

	[Flags]
	public enum ShowAsAction
	{
		Never = 0,
		IfRoom = 1,
		Always = 2,
		WithText = 4,
		CollapseActionView = 8,
	}

	public interface IMenuItemOnActionExpandListener : IJavaObject
	{
		bool OnMenuItemActionCollapse (IMenuItem item);
		bool OnMenuItemActionExpand (IMenuItem item);
	}

	public interface IMenu : IJavaObject
	{
		int Size ();
		IMenuItem GetItem (int index);
		IMenuItem FindItem (int id);
		IMenuItem Add (string title);
		IMenuItem Add (int groupId, int itemId, int order, string title);
		IMenuItem Add (int groupId, int itemId, int order, int titleRes);
		void RemoveItem (int id);
		void Clear ();
		bool HasVisibleItems { get; }
		void SetGroupVisible (int group, bool visible);
	}

	public interface IContextMenu : IMenu
	{
		IContextMenu SetHeaderTitle (string title);
	}

	public interface IContextMenuContextMenuInfo : IJavaObject
	{
	}

	// A menu keeps its items in order; the host selects one through the activity's OnOptionsItemSelected.
	public sealed class Menu : global::Java.Lang.Object, IContextMenu
	{
		readonly Context context;
		readonly List<MenuItem> items = new List<MenuItem> ();
		public Menu (Context context) { this.context = context; }
		public string HeaderTitle { get; private set; }
		public int Size () => items.Count;
		public IMenuItem GetItem (int index) => items [index];
		public IMenuItem FindItem (int id) => items.Find (i => i.ItemId == id);
		public IMenuItem Add (string title) => Add (0, 0, 0, title);
		/// <summary>
		/// Items are appended in call order here, while Android inserts them sorted by their order
		/// value.
		/// </summary>
		public IMenuItem Add (int groupId, int itemId, int order, string title) { var i = new MenuItem (context, groupId, itemId, order, title); items.Add (i); return i; }
		public IMenuItem Add (int groupId, int itemId, int order, int titleRes) => Add (groupId, itemId, order, context?.GetString (titleRes));
		public void RemoveItem (int id) => items.RemoveAll (i => i.ItemId == id);
		public void Clear () => items.Clear ();
		public bool HasVisibleItems => items.Exists (i => i.IsVisible);
		public void SetGroupVisible (int group, bool visible) { foreach (var i in items) if (i.GroupId == group) i.SetVisible (visible); }
		public IContextMenu SetHeaderTitle (string title) { HeaderTitle = title; return this; }
	}

	public sealed class MenuItem : global::Java.Lang.Object, IMenuItem
	{
		readonly Context context;
		string title;
		IMenuItemOnActionExpandListener expandListener;
		internal MenuItem (Context context, int groupId, int itemId, int order, string title) { this.context = context; GroupId = groupId; ItemId = itemId; Order = order; this.title = title; }
		public int ItemId { get; }
		public int GroupId { get; }
		public int Order { get; }
		public global::Java.Lang.ICharSequence TitleFormatted => title == null ? null : new global::Java.Lang.String (title);
		public bool IsChecked { get; private set; }
		public bool IsEnabled { get; private set; } = true;
		public bool IsVisible { get; private set; } = true;
		public bool IsCheckable { get; private set; }
		View actionView;
		public View ActionView { get => actionView; private set { actionView = value; slot?.RemoveAllViews (); slot?.AddView (value); ShowActionView (); } }
		public ShowAsAction ShowAsAction { get; private set; }
		// The action bar holds an action view in a slot of the item's, so the view keeps its own visibility as on a device.
		global::Android.Widget.LinearLayout slot;
		internal View Slot { get { if (slot == null) { slot = new global::Android.Widget.LinearLayout (context); slot.AddView (actionView); ShowActionView (); } return slot; } }
		// An action view is shown in the action bar while its item is visible and, for a collapsible one, expanded.
		void ShowActionView () { if (slot != null) slot.Visibility = IsVisible && (IsActionViewExpanded || (ShowAsAction & ShowAsAction.CollapseActionView) == 0) ? ViewStates.Visible : ViewStates.Gone; }
		public IMenuItem SetTitle (string title) { this.title = title; return this; }
		public IMenuItem SetTitle (int title) { this.title = context?.GetString (title); return this; }
		public IMenuItem SetChecked (bool @checked) { IsChecked = @checked; return this; }
		public IMenuItem SetCheckable (bool checkable) { IsCheckable = checkable; return this; }
		public IMenuItem SetEnabled (bool enabled) { IsEnabled = enabled; return this; }
		public IMenuItem SetVisible (bool visible) { IsVisible = visible; ShowActionView (); return this; }
		/// <summary>
		/// Icons are ignored in this stub, while Android stores them on the item.
		/// </summary>
		public IMenuItem SetIcon (int iconRes) => this;
		public IMenuItem SetIcon (global::Android.Graphics.Drawables.Drawable icon) => this;
		public IMenuItem SetShowAsActionFlags (ShowAsAction actionEnum) { ShowAsAction = actionEnum; ShowActionView (); return this; }
		public IMenuItem SetOnActionExpandListener (IMenuItemOnActionExpandListener listener) { expandListener = listener; return this; }
		public IMenuItem SetActionView (View view) { ActionView = view; return this; }
		public bool IsActionViewExpanded { get; private set; }
		/// <summary>
		/// This expands even an item with no action view or without the CollapseActionView flag,
		/// while Android returns false for it without calling the listener.
		/// </summary>
		public bool ExpandActionView () { if (!(expandListener?.OnMenuItemActionExpand (this) ?? true)) return false; IsActionViewExpanded = true; ShowActionView (); return true; }
		public bool CollapseActionView () { if (!(expandListener?.OnMenuItemActionCollapse (this) ?? true)) return false; IsActionViewExpanded = false; ShowActionView (); return true; }
		public override string ToString () => title;
	}

	[Register ("android/view/MenuInflater", DoNotGenerateAcw = true)]
	public partial class MenuInflater : global::Java.Lang.Object
	{
		readonly Context context;
		public MenuInflater (Context context) { this.context = context; }
		protected MenuInflater (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		// Reads the part's menu XML (<item android:id android:title/>) into the menu.
		public void Inflate (int menuRes, IMenu menu)
		{
			// Every item gets group 0, and items inside a group or a submenu are read into this
			// one menu, while Android keeps their group ids and builds submenus. orderInCategory
			// is also ignored: items take their position in the file.
			var xml = global::Android.Content.Res.ResourceTable.LoadXml ("menu", menuRes);
			var order = 0;
			foreach (var e in xml.Root.Descendants ()) {
				if (e.Name.LocalName != "item")
					continue;
				var id = global::Android.Content.Res.ResourceTable.IdOf ((string) e.Attribute (global::Android.Content.Res.ResourceTable.Android + "id"));
				var title = global::Android.Content.Res.ResourceTable.Text (context, (string) e.Attribute (global::Android.Content.Res.ResourceTable.Android + "title"));
				var item = menu.Add (0, id, order++, title);
				if ((string) e.Attribute (global::Android.Content.Res.ResourceTable.Android + "visible") == "false")
					item.SetVisible (false);
				if ((string) e.Attribute (global::Android.Content.Res.ResourceTable.Android + "checkable") == "true")
					item.SetCheckable (true);
				// app:showAsAction flags ("ifRoom|collapseActionView"); app:actionLayout, inflated as the item's action view, or
				// app:actionViewClass, a view of that class.
				var show = (string) e.Attribute (global::Android.Content.Res.ResourceTable.App + "showAsAction");
				if (show != null)
					item.SetShowAsActionFlags ((ShowAsAction) Enum.Parse (typeof (ShowAsAction), show.Replace ('|', ','), true));
				var layout = global::Android.Content.Res.ResourceTable.IdOf ((string) e.Attribute (global::Android.Content.Res.ResourceTable.App + "actionLayout"));
				var viewClass = (string) e.Attribute (global::Android.Content.Res.ResourceTable.App + "actionViewClass");
				if (layout != 0)
					item.SetActionView (LayoutInflater.From (context).Inflate (layout, null));
				else if (viewClass != null)
					item.SetActionView (LayoutInflater.From (context).Create (new System.Xml.Linq.XElement (viewClass)));
			}
		}
	}
}
