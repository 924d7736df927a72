// Stand-in for the Android platform API (AndroidX.AppCompat): the compat activity with its support action bar,
// the drawer toggle, search view and toolbar.
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.AppCompat.App
{
	[Register ("androidx/appcompat/app/AppCompatActivity", DoNotGenerateAcw = true)]
	public partial class AppCompatActivity : global::AndroidX.Fragment.App.FragmentActivity
	{
		ActionBar supportActionBar;

		public AppCompatActivity () { }
		protected AppCompatActivity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		// Compat themes have no window action bar; the support one stands in its place.
		public override global::Android.App.ActionBar ActionBar => null;
		public virtual ActionBar SupportActionBar => supportActionBar ??= new WindowActionBar (this);
		/// <summary>
		/// Unlike AndroidX, the new support action bar does not take the activity's current title,
		/// so the toolbar's title stays unset until Title is assigned. A null toolbar still yields
		/// a bar here, where AndroidX clears the support action bar.
		/// </summary>
		public virtual void SetSupportActionBar (global::AndroidX.AppCompat.Widget.Toolbar toolbar) => supportActionBar = new WindowActionBar (this) { Toolbar = toolbar };
		public override string Title { get => base.Title; set { base.Title = value; if (supportActionBar != null) supportActionBar.Title = value; } }
		/// <summary>
		/// Always gives true and ignores the feature, while AndroidX can return false for a feature
		/// the window does not support.
		/// </summary>
		public bool SupportRequestWindowFeature (int featureId) => true;
		public virtual void SupportInvalidateOptionsMenu () => InvalidateOptionsMenu ();
		public virtual bool OnSupportNavigateUp () { OnBackPressed (); return true; }
		/// <summary>
		/// Every activity gets the same shared delegate here, whereas AndroidX gives each activity
		/// its own.
		/// </summary>
		public AppCompatDelegate Delegate => AppCompatDelegate.Instance;
	}

	[Register ("androidx/appcompat/app/AppCompatDelegate", DoNotGenerateAcw = true)]
	public partial class AppCompatDelegate : global::Java.Lang.Object
	{
		internal static AppCompatDelegate Instance { get; } = new AppCompatDelegate ();
		public static int DefaultNightMode { get; set; } = -1;
		public static bool CompatVectorFromResourcesEnabled { get; set; }
		public const int ModeNightNo = 1;
		public const int ModeNightYes = 2;
		public const int ModeNightFollowSystem = -1;
	}

	[Register ("androidx/appcompat/app/ActionBar", DoNotGenerateAcw = true)]
	public abstract partial class ActionBar : global::Java.Lang.Object
	{
		protected ActionBar () { }
		protected ActionBar (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public abstract string Title { get; set; }
		public abstract string Subtitle { get; set; }
		public abstract int Height { get; }
		public abstract bool IsShowing { get; }
		public abstract int DisplayOptions { get; set; }
		public abstract void SetTitle (int resId);
		public abstract void Show ();
		public abstract void Hide ();
		public abstract void SetDisplayHomeAsUpEnabled (bool showHomeAsUp);
		public abstract void SetHomeButtonEnabled (bool enabled);
		public abstract void SetDisplayShowTitleEnabled (bool showTitle);
		public abstract void SetDisplayShowHomeEnabled (bool showHome);
		public abstract void SetHomeAsUpIndicator (int resId);
		public abstract void SetHomeAsUpIndicator (global::Android.Graphics.Drawables.Drawable indicator);
		public abstract void SetBackgroundDrawable (global::Android.Graphics.Drawables.Drawable d);
		public abstract void SetIcon (int resId);
	}

	sealed class WindowActionBar : ActionBar
	{
		readonly Context context;
		public WindowActionBar (Context context) { this.context = context; }
		public global::AndroidX.AppCompat.Widget.Toolbar Toolbar { get; set; }
		string title;
		public override string Title { get => title; set { title = value; if (Toolbar != null) Toolbar.Title = value; } }
		public override string Subtitle { get; set; }
		/// <summary>
		/// A fixed height while showing, not one measured from a laid-out bar.
		/// </summary>
		public override int Height => IsShowing ? 56 : 0;
		public override bool IsShowing => showing;
		bool showing = true;
		public override int DisplayOptions { get; set; }
		public bool HomeAsUp { get; private set; }
		public override void SetTitle (int resId) => Title = context.GetString (resId);
		public override void Show () => showing = true;
		public override void Hide () => showing = false;
		/// <summary>
		/// Only HomeAsUp is recorded; DisplayOptions is not updated by this or the setters below,
		/// unlike AndroidX, where they change the display flags.
		/// </summary>
		public override void SetDisplayHomeAsUpEnabled (bool showHomeAsUp) => HomeAsUp = showHomeAsUp;
		public override void SetHomeButtonEnabled (bool enabled) { }
		public override void SetDisplayShowTitleEnabled (bool showTitle) { }
		public override void SetDisplayShowHomeEnabled (bool showHome) { }
		public override void SetHomeAsUpIndicator (int resId) { }
		public override void SetHomeAsUpIndicator (global::Android.Graphics.Drawables.Drawable indicator) { }
		public override void SetBackgroundDrawable (global::Android.Graphics.Drawables.Drawable d) { }
		public override void SetIcon (int resId) { }
	}

	[Register ("androidx/appcompat/app/ActionBarDrawerToggle", DoNotGenerateAcw = true)]
	public partial class ActionBarDrawerToggle : global::Java.Lang.Object, global::AndroidX.DrawerLayout.Widget.DrawerLayout.IDrawerListener
	{
		readonly global::AndroidX.DrawerLayout.Widget.DrawerLayout drawer;
		public ActionBarDrawerToggle (global::Android.App.Activity activity, global::AndroidX.DrawerLayout.Widget.DrawerLayout drawerLayout, int openDrawerContentDescRes, int closeDrawerContentDescRes) { drawer = drawerLayout; }
		/// <summary>
		/// The toolbar is ignored, so its navigation button does not toggle the drawer as it does
		/// in AndroidX.
		/// </summary>
		public ActionBarDrawerToggle (global::Android.App.Activity activity, global::AndroidX.DrawerLayout.Widget.DrawerLayout drawerLayout, global::AndroidX.AppCompat.Widget.Toolbar toolbar, int openDrawerContentDescRes, int closeDrawerContentDescRes) { drawer = drawerLayout; }
		protected ActionBarDrawerToggle (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public bool DrawerIndicatorEnabled { get; set; } = true;
		/// <summary>
		/// Does nothing here; AndroidX syncs the indicator with the drawer's open state.
		/// </summary>
		public void SyncState () { }
		public bool OnOptionsItemSelected (IMenuItem item)
		{
			if (item != null && item.ItemId == global::Android.Resource.Id.Home && DrawerIndicatorEnabled) {
				if (drawer.IsDrawerOpen ((int) GravityFlags.Start)) drawer.CloseDrawers (); else drawer.OpenDrawer ((int) GravityFlags.Start);
				return true;
			}
			return false;
		}
		public virtual void OnDrawerClosed (global::Android.Views.View drawerView) { }
		public virtual void OnDrawerOpened (global::Android.Views.View drawerView) { }
		public virtual void OnDrawerSlide (global::Android.Views.View drawerView, float slideOffset) { }
		public virtual void OnDrawerStateChanged (int newState) { }
	}
}

namespace AndroidX.AppCompat.View
{
	[Register ("androidx/appcompat/view/ContextThemeWrapper", DoNotGenerateAcw = true)]
	public partial class ContextThemeWrapper : global::Android.Content.ContextWrapper
	{
		public ContextThemeWrapper (Context @base, int themeResId) : base (@base) { }
		protected ContextThemeWrapper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}
}

namespace AndroidX.AppCompat.Widget
{
	[Register ("androidx/appcompat/widget/Toolbar", DoNotGenerateAcw = true)]
	public partial class Toolbar : ViewGroup
	{
		public Toolbar (Context context) : base (context) { }
		public Toolbar (Context context, IAttributeSet attrs) : base (context, attrs) { }
		protected Toolbar (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public string Title { get; set; }
		public string Subtitle { get; set; }
		public IMenu Menu { get; } = new global::Android.Views.Menu (null);
		public event EventHandler NavigationClick;
		public void PerformNavigationClick () => NavigationClick?.Invoke (this, EventArgs.Empty);
	}

	// The query text the user types, in its text field (search_src_text, as appcompat's has): what is typed there is
	// the query, and the keyboard's action key submits it.
	[Register ("androidx/appcompat/widget/SearchView", DoNotGenerateAcw = true)]
	public partial class SearchView : global::Android.Widget.LinearLayout
	{
		string query = "";
		global::Android.Widget.EditText text;
		public SearchView (Context context) : base (context) { AddQueryText (context); }
		public SearchView (Context context, IAttributeSet attrs) : base (context, attrs) { AddQueryText (context); }
		protected SearchView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public string Query => query;
		public string QueryHint { get; set; }
		public bool Iconified { get; set; } = true;
		public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;
		public event EventHandler<QueryTextSubmitEventArgs> QueryTextSubmit;
		public void SetQuery (string text, bool submit)
		{
			query = text ?? "";
			if (this.text != null && this.text.Text != query) this.text.Text = query;
			QueryTextChange?.Invoke (this, new QueryTextChangeEventArgs (false, query));
			// Submits even an empty or blank query, which AndroidX's SearchView does not submit.
			if (submit) QueryTextSubmit?.Invoke (this, new QueryTextSubmitEventArgs (false, query));
		}

		void AddQueryText (Context context)
		{
			text = new global::Android.Widget.EditText (context) { Id = global::Android.Content.Res.ResourceTable.Identifier ("id", "search_src_text") };
			text.TextChanged += (s, e) => { if (text.Text != query) SetQuery (text.Text, false); };
			text.EditorAction += (s, e) => SetQuery (text.Text, true);
			AddView (text);
		}

		public class QueryTextChangeEventArgs : EventArgs
		{
			public QueryTextChangeEventArgs (bool handled, string newText) { Handled = handled; NewText = newText; }
			public bool Handled { get; set; }
			public string NewText { get; }
		}

		public class QueryTextSubmitEventArgs : EventArgs
		{
			public QueryTextSubmitEventArgs (bool handled, string query) { Handled = handled; Query = query; }
			public bool Handled { get; set; }
			public string Query { get; }
		}
	}
}
