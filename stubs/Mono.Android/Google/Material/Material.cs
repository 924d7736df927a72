// Stand-in for the Android platform API (Google.Android.Material): snackbars (recorded like toasts), bottom
// sheets, floating action button, tabs, app bar.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Google.Android.Material.Snackbar
{
	[Register ("com/google/android/material/snackbar/Snackbar", DoNotGenerateAcw = true)]
	public sealed partial class Snackbar : global::Java.Lang.Object
	{
		public const int LengthIndefinite = -2;
		public const int LengthShort = -1;
		public const int LengthLong = 0;

		static readonly List<Snackbar> shown = new List<Snackbar> ();
		public static IReadOnlyList<Snackbar> History { get { lock (shown) return shown.ToArray (); } }

		Action<View> action;
		public Snackbar (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		Snackbar (View parent, string text, int duration)
		{
			Text = text;
			Duration = duration;
			// As Material builds it: the bar's layout holds a content layout with the message view (snackbar_text).
			var content = new global::Android.Widget.LinearLayout (parent?.Context);
			content.AddView (new global::Android.Widget.TextView (parent?.Context) { Id = global::Android.Content.Res.ResourceTable.Identifier ("id", "snackbar_text"), Text = text });
			var layout = new global::Android.Widget.FrameLayout (parent?.Context);
			layout.AddView (content);
			View = layout;
		}

		public string Text { get; private set; }
		public int Duration { get; set; }
		public View View { get; }
		public string ActionText { get; private set; }
		public bool IsShown { get; private set; }

		/// <summary>
		/// Material throws when it can find no parent from the view; this stub accepts a null view
		/// and builds the bar with no context.
		/// </summary>
		public static Snackbar Make (View view, string text, int duration) => new Snackbar (view, text, duration);
		public static Snackbar Make (View view, global::Java.Lang.ICharSequence text, int duration) => Make (view, text?.ToString (), duration);
		public static Snackbar Make (View view, int resId, int duration) => Make (view, view.Context.GetString (resId), duration);
		/// <summary>
		/// Only Text changes here, and the snackbar_text view keeps the message given to Make;
		/// Material updates that view.
		/// </summary>
		public Snackbar SetText (string message) { Text = message; return this; }
		public Snackbar SetText (global::Java.Lang.ICharSequence message) => SetText (message?.ToString ());
		public Snackbar SetAction (string text, Action<View> clickHandler) { ActionText = text; action = clickHandler; return this; }
		public Snackbar SetAction (global::Java.Lang.ICharSequence text, Action<View> clickHandler) => SetAction (text?.ToString (), clickHandler);
		public Snackbar SetAction (int resId, Action<View> clickHandler) => SetAction (View.Context.GetString (resId), clickHandler);
		/// <summary>
		/// The color is ignored here; Material applies it to the action button's text.
		/// </summary>
		public Snackbar SetActionTextColor (global::Android.Graphics.Color color) => this;
		/// <summary>
		/// Nothing is displayed here and Duration never ends the bar, as it would in Material. Each
		/// call adds the bar to History, and it stays there after Dismiss.
		/// </summary>
		public void Show () { IsShown = true; lock (shown) shown.Add (this); }
		public void Dismiss () => IsShown = false;

		// Host side: the user taps the snackbar's action.
		public void PerformAction () { action?.Invoke (View); Dismiss (); }
	}
}

namespace Google.Android.Material.BottomSheet
{
	[Register ("com/google/android/material/bottomsheet/BottomSheetDialog", DoNotGenerateAcw = true)]
	public partial class BottomSheetDialog : global::AndroidX.AppCompat.App.AppCompatDialog
	{
		public BottomSheetDialog (Context context) : base (context) { }
		public BottomSheetDialog (Context context, int theme) : base (context, theme) { }
		protected BottomSheetDialog (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("com/google/android/material/bottomsheet/BottomSheetDialogFragment", DoNotGenerateAcw = true)]
	public partial class BottomSheetDialogFragment : global::AndroidX.AppCompat.App.AppCompatDialogFragment
	{
		public BottomSheetDialogFragment () { }
		protected BottomSheetDialogFragment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		/// <summary>
		/// The fragment's theme is not passed on here, unlike Material, which builds the dialog
		/// with getTheme().
		/// </summary>
		public override global::Android.App.Dialog OnCreateDialog (Bundle savedInstanceState) => new BottomSheetDialog (RequireContext ());
	}
}

namespace AndroidX.AppCompat.App
{
	[Register ("androidx/appcompat/app/AppCompatDialog", DoNotGenerateAcw = true)]
	public partial class AppCompatDialog : global::Android.App.Dialog
	{
		public AppCompatDialog (Context context) : base (context) { }
		public AppCompatDialog (Context context, int theme) : base (context, theme) { }
		protected AppCompatDialog (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("androidx/appcompat/app/AppCompatDialogFragment", DoNotGenerateAcw = true)]
	public partial class AppCompatDialogFragment : global::AndroidX.Fragment.App.DialogFragment
	{
		public AppCompatDialogFragment () { }
		protected AppCompatDialogFragment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public override global::Android.App.Dialog OnCreateDialog (Bundle savedInstanceState) => new AppCompatDialog (RequireContext ());
	}
}

namespace Google.Android.Material.FloatingActionButton
{
	[Register ("com/google/android/material/floatingactionbutton/FloatingActionButton", DoNotGenerateAcw = true)]
	public partial class FloatingActionButton : global::Android.Widget.ImageButton
	{
		public FloatingActionButton (Context context) : base (context) { }
		public FloatingActionButton (Context context, IAttributeSet attrs) : base (context, attrs) { }
		protected FloatingActionButton (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public bool IsOrWillBeHidden => Visibility != ViewStates.Visible;
		public bool IsOrWillBeShown => Visibility == ViewStates.Visible;
		public void Show () => Visibility = ViewStates.Visible;
		public void Hide () => Visibility = ViewStates.Gone;
	}
}

namespace Google.Android.Material.Tabs
{
	[Register ("com/google/android/material/tabs/TabLayout", DoNotGenerateAcw = true)]
	public partial class TabLayout : global::Android.Widget.HorizontalScrollView
	{
		readonly List<Tab> tabs = new List<Tab> ();
		int selected = -1;
		global::AndroidX.ViewPager.Widget.ViewPager pager;

		public TabLayout (Context context) : base (context) { }
		public TabLayout (Context context, IAttributeSet attrs) : base (context, attrs) { }
		protected TabLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public int TabCount => tabs.Count;
		public int SelectedTabPosition => selected;
		public Tab GetTabAt (int index) => index >= 0 && index < tabs.Count ? tabs [index] : null;
		public Tab NewTab () => new Tab (this);
		public void AddTab (Tab tab) { tab.Position = tabs.Count; tabs.Add (tab); if (selected < 0) SelectTab (tab); }
		public void RemoveAllTabs () { tabs.Clear (); selected = -1; }
		/// <summary>
		/// Empty here; Material moves the indicator and scrolls the strip.
		/// </summary>
		public void SetScrollPosition (int position, float positionOffset, bool updateSelectedText) { }
		public event EventHandler<TabSelectedEventArgs> TabSelected;
		public event EventHandler<TabUnselectedEventArgs> TabUnselected;

		public void SelectTab (Tab tab)
		{
			var i = tabs.IndexOf (tab);
			if (i < 0 || i == selected) return;
			var old = selected >= 0 && selected < tabs.Count ? tabs [selected] : null;
			selected = i;
			if (old != null) TabUnselected?.Invoke (this, new TabUnselectedEventArgs (old));
			TabSelected?.Invoke (this, new TabSelectedEventArgs (tab));
			if (pager != null && pager.CurrentItem != i) pager.CurrentItem = i;
		}

		/// <summary>
		/// Each call adds one more PageSelected handler and never removes the handler from an
		/// earlier pager, whereas Material takes its listener off the previous pager.
		/// </summary>
		public void SetupWithViewPager (global::AndroidX.ViewPager.Widget.ViewPager viewPager)
		{
			pager = viewPager;
			RemoveAllTabs ();
			var a = viewPager?.Adapter;
			if (a == null) return;
			for (int i = 0; i < a.Count; i++)
				AddTab (NewTab ().SetText (a.GetPageTitle (i)));
			viewPager.PageSelected += (s, e) => SelectTab (GetTabAt (e.Position));
		}

		public sealed class Tab : global::Java.Lang.Object
		{
			readonly TabLayout parent;
			internal Tab (TabLayout parent) { this.parent = parent; }
			public int Position { get; internal set; }
			public string Text { get; private set; }
			public global::Java.Lang.Object Tag { get; set; }
			public View CustomView { get; private set; }
			public bool IsSelected => parent.selected == Position;
			public Tab SetText (string text) { Text = text; return this; }
			public Tab SetText (int resId) { Text = parent.Context.GetString (resId); return this; }
			public Tab SetIcon (int resId) => this;
			public Tab SetCustomView (View view) { CustomView = view; return this; }
			public void Select () => parent.SelectTab (this);
		}

		public class TabSelectedEventArgs : EventArgs { public TabSelectedEventArgs (Tab tab) { Tab = tab; } public Tab Tab { get; } }
		public class TabUnselectedEventArgs : EventArgs { public TabUnselectedEventArgs (Tab tab) { Tab = tab; } public Tab Tab { get; } }
	}
}

namespace Google.Android.Material.AppBar
{
	[Register ("com/google/android/material/appbar/AppBarLayout", DoNotGenerateAcw = true)]
	public partial class AppBarLayout : global::Android.Widget.LinearLayout
	{
		public AppBarLayout (Context context) : base (context) { }
		public AppBarLayout (Context context, IAttributeSet attrs) : base (context, attrs) { }
		protected AppBarLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public event EventHandler<OffsetChangedEventArgs> OffsetChanged;
		/// <summary>
		/// Material slides the layout, with animation, by its total scroll range; here nothing
		/// moves and OffsetChanged fires once with 0 or minus Height.
		/// </summary>
		public void SetExpanded (bool expanded) => OffsetChanged?.Invoke (this, new OffsetChangedEventArgs (this, expanded ? 0 : -Height));

		public class OffsetChangedEventArgs : EventArgs
		{
			public OffsetChangedEventArgs (AppBarLayout appBarLayout, int verticalOffset) { AppBarLayout = appBarLayout; VerticalOffset = verticalOffset; }
			public AppBarLayout AppBarLayout { get; }
			public int VerticalOffset { get; }
		}
	}

	[Register ("com/google/android/material/appbar/CollapsingToolbarLayout", DoNotGenerateAcw = true)]
	public partial class CollapsingToolbarLayout : global::Android.Widget.FrameLayout
	{
		public CollapsingToolbarLayout (Context context) : base (context) { }
		public CollapsingToolbarLayout (Context context, IAttributeSet attrs) : base (context, attrs) { }
		protected CollapsingToolbarLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public string Title { get; set; }
	}
}
