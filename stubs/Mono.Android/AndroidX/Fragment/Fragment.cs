// Stand-in for the Android platform API (AndroidX.Fragment): fragments, their manager and transactions. A
// committed transaction runs on the UI loop: added fragments are attached, created, get their view put into
// the container, and follow the activity's lifecycle; removed ones are taken down.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace AndroidX.Fragment.App
{
	[Register ("androidx/fragment/app/Fragment", DoNotGenerateAcw = true)]
	public partial class Fragment : global::Java.Lang.Object, global::AndroidX.Lifecycle.ILifecycleOwner
	{
		internal FragmentActivity host;
		internal FragmentManager manager;
		FragmentManager child;
		global::AndroidX.Lifecycle.LifecycleRegistry lifecycle;
		internal int state;   // 0 none, 1 created, 2 view, 3 started, 4 resumed

		public Fragment () { }
		protected Fragment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public global::AndroidX.Lifecycle.Lifecycle Lifecycle => lifecycle ??= new global::AndroidX.Lifecycle.LifecycleRegistry (this);
		public FragmentActivity Activity => host;
		public Context Context => host;
		public FragmentActivity RequireActivity () => host ?? throw new global::Java.Lang.IllegalStateException ("Fragment " + this + " not attached to an activity.");
		public Context RequireContext () => RequireActivity ();
		public global::Android.Content.Res.Resources Resources => RequireContext ().Resources;
		public Bundle Arguments { get; set; }
		public string Tag { get; internal set; }
		public int Id { get; internal set; }
		public View View { get; internal set; }
		public bool IsAdded => host != null && !IsRemoving;
		public bool IsDetached { get; internal set; }
		public bool IsRemoving { get; internal set; }
		public bool IsResumed => state >= 4;
		public bool IsVisible => IsAdded && View != null && View.Visibility == ViewStates.Visible;
		public bool IsHidden { get; internal set; }
		public bool RetainInstance { get; set; }
		public bool HasOptionsMenu { get; private set; }
		public FragmentManager ParentFragmentManager => manager ?? throw new global::Java.Lang.IllegalStateException ("Fragment " + this + " not associated with a fragment manager.");
		[Obsolete] public FragmentManager FragmentManager => manager;
		public FragmentManager ChildFragmentManager => child ??= new FragmentManager (host, this);
		public Fragment ParentFragment { get; internal set; }
		public Fragment TargetFragment { get; private set; }
		public int TargetRequestCode { get; private set; }
		public LayoutInflater LayoutInflater => LayoutInflater.From (host);

		public string GetString (int resId) => RequireContext ().GetString (resId);
		public string GetString (int resId, params global::Java.Lang.Object [] formatArgs) => RequireContext ().GetString (resId, formatArgs);
		public void SetHasOptionsMenu (bool hasMenu) => HasOptionsMenu = hasMenu;
		public void SetTargetFragment (Fragment fragment, int requestCode) { TargetFragment = fragment; TargetRequestCode = requestCode; }
		public void StartActivity (Intent intent) => RequireActivity ().StartActivity (intent);
		/// <summary>
		/// Only one fragment result is tracked at a time, and a second call before the result
		/// arrives replaces the first. AndroidX routes each request back to its own fragment.
		/// </summary>
		public void StartActivityForResult (Intent intent, int requestCode) { RequireActivity ().PendingFragmentResult = (this, requestCode); RequireActivity ().StartActivityForResult (intent, requestCode); }
		public void RequestPermissions (string [] permissions, int requestCode)
		{
			// No dialog is shown: the permissions' current grant state is read and reported back
			// on the UI loop, where AndroidX asks the user.
			var results = Array.ConvertAll (permissions, p => RequireContext ().CheckSelfPermission (p));
			Looper.MainLooper.Enqueue (() => OnRequestPermissionsResult (requestCode, permissions, results));
		}

		public virtual void OnAttach (Context context) { }
		[Obsolete] public virtual void OnAttach (global::Android.App.Activity activity) { }
		public virtual void OnCreate (Bundle savedInstanceState) { }
		public virtual View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
		public virtual void OnViewCreated (View view, Bundle savedInstanceState) { }
		public virtual void OnActivityCreated (Bundle savedInstanceState) { }
		public virtual void OnViewStateRestored (Bundle savedInstanceState) { }
		public virtual void OnStart () { }
		public virtual void OnResume () { }
		public virtual void OnPause () { }
		public virtual void OnStop () { }
		public virtual void OnDestroyView () { }
		public virtual void OnDestroy () { }
		public virtual void OnDetach () { }
		public virtual void OnSaveInstanceState (Bundle outState) { }
		public virtual void OnHiddenChanged (bool hidden) { }
		public virtual void OnActivityResult (int requestCode, int resultCode, Intent data) => OnActivityResult (requestCode, (Result) resultCode, data);
		public virtual void OnActivityResult (int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
		public virtual void OnRequestPermissionsResult (int requestCode, string [] permissions, [GeneratedEnum] global::Android.Content.PM.Permission [] grantResults) { }
		public virtual void OnCreateOptionsMenu (IMenu menu, MenuInflater inflater) { }
		public virtual void OnPrepareOptionsMenu (IMenu menu) { }
		public virtual bool OnOptionsItemSelected (IMenuItem item) => false;
		public virtual void OnConfigurationChanged (global::Android.Content.Res.Configuration newConfig) { }

		// Moves the fragment up to a state (1 created, 2 view made, 3 started, 4 resumed) or down to one.
		internal void MoveTo (int target, ViewGroup container)
		{
			while (state < target) {
				switch (state) {
				case 0:
					OnAttach ((Context) host);
#pragma warning disable 612
					// Both overloads are called here, so an override of the Context one that skips
					// base still gets the Activity one, unlike AndroidX, where the base Context
					// overload makes that call.
					OnAttach ((global::Android.App.Activity) host);
#pragma warning restore 612
					// Lifecycle steps always pass a null bundle, so saved state is never restored
					// into the fragment.
					OnCreate (null);
					((global::AndroidX.Lifecycle.LifecycleRegistry) Lifecycle).HandleLifecycleEvent (global::AndroidX.Lifecycle.Lifecycle.Event.OnCreate);
					state = 1;
					break;
				case 1:
					CreateView (container);
					OnActivityCreated (null);
					OnViewStateRestored (null);
					state = 2;
					break;
				case 2:
					OnStart ();
					((global::AndroidX.Lifecycle.LifecycleRegistry) Lifecycle).HandleLifecycleEvent (global::AndroidX.Lifecycle.Lifecycle.Event.OnStart);
					child?.Dispatch (3);
					state = 3;
					break;
				case 3:
					OnResume ();
					((global::AndroidX.Lifecycle.LifecycleRegistry) Lifecycle).HandleLifecycleEvent (global::AndroidX.Lifecycle.Lifecycle.Event.OnResume);
					child?.Dispatch (4);
					state = 4;
					break;
				}
			}
			while (state > target) {
				switch (state) {
				case 4:
					child?.Dispatch (3);
					((global::AndroidX.Lifecycle.LifecycleRegistry) Lifecycle).HandleLifecycleEvent (global::AndroidX.Lifecycle.Lifecycle.Event.OnPause);
					OnPause ();
					state = 3;
					break;
				case 3:
					child?.Dispatch (2);
					((global::AndroidX.Lifecycle.LifecycleRegistry) Lifecycle).HandleLifecycleEvent (global::AndroidX.Lifecycle.Lifecycle.Event.OnStop);
					OnStop ();
					state = 2;
					break;
				case 2:
					child?.Dispatch (0);
					OnDestroyView ();
					if (View?.Parent is ViewGroup g)
						g.RemoveView (View);
					View = null;
					state = 1;
					break;
				case 1:
					((global::AndroidX.Lifecycle.LifecycleRegistry) Lifecycle).HandleLifecycleEvent (global::AndroidX.Lifecycle.Lifecycle.Event.OnDestroy);
					OnDestroy ();
					OnDetach ();
					state = 0;
					break;
				}
			}
		}

		/// <summary>The fragment whose view is being inflated: a &lt;fragment&gt; of its layout becomes its child.</summary>
		[ThreadStatic] internal static Fragment Inflating;

		internal virtual void CreateView (ViewGroup container)
		{
			var outer = Inflating;
			Inflating = this;
			try { View = OnCreateView (LayoutInflater, container, null); } finally { Inflating = outer; }
			if (View != null) {
				if (container != null && View.Parent == null)
					container.AddView (View);
				OnViewCreated (View, null);
			}
		}
	}

	[Register ("androidx/fragment/app/FragmentActivity", DoNotGenerateAcw = true)]
	public partial class FragmentActivity : global::AndroidX.Activity.ComponentActivity
	{
		FragmentManager fragments;
		internal (Fragment Fragment, int RequestCode)? PendingFragmentResult;

		public FragmentActivity () { }
		protected FragmentActivity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public FragmentManager SupportFragmentManager => fragments ??= new FragmentManager (this, null);
		internal int Stage { get; private set; }

		internal override void Dispatch (LifecycleStage stage)
		{
			base.Dispatch (stage);
			Stage = stage switch { LifecycleStage.Created => 2, LifecycleStage.Started => 3, LifecycleStage.Resumed => 4, LifecycleStage.Paused => 3, LifecycleStage.Stopped => 2, _ => 0 };
			fragments?.Dispatch (Stage);
		}

		protected override void OnActivityResult (int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
			base.OnActivityResult (requestCode, resultCode, data);
			if (PendingFragmentResult is (Fragment f, int code) && code == requestCode) {
				PendingFragmentResult = null;
				f.OnActivityResult (requestCode, (int) resultCode, data);
			}
		}
	}

	[Register ("androidx/fragment/app/FragmentManager", DoNotGenerateAcw = true)]
	public partial class FragmentManager : global::Java.Lang.Object
	{
		readonly FragmentActivity host;
		readonly Fragment parent;
		readonly List<(Fragment Fragment, int Container)> added = new List<(Fragment, int)> ();
		readonly Stack<List<Action>> backStack = new Stack<List<Action>> ();
		int stage;

		internal FragmentManager (FragmentActivity host, Fragment parent) { this.host = host; this.parent = parent; stage = parent?.state ?? host?.Stage ?? 0; }
		protected FragmentManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public IList<Fragment> Fragments => added.Select (a => a.Fragment).ToList ();
		public int BackStackEntryCount => backStack.Count;
		/// <summary>
		/// Always false, where AndroidX turns true once the host's state is saved.
		/// </summary>
		public bool IsDestroyed => stage == 0 && host != null && host.IsDestroyed;
		public bool IsStateSaved => false;

		public FragmentTransaction BeginTransaction () => new FragmentTransaction (this);
		public Fragment FindFragmentByTag (string tag) => added.Select (a => a.Fragment).LastOrDefault (f => f.Tag == tag);
		public Fragment FindFragmentById (int id) => added.Select (a => a.Fragment).LastOrDefault (f => f.Id == id || (f.View != null && f.View.Id == id));
		/// <summary>
		/// Runs nothing and returns false. AndroidX executes queued transactions at once, whereas
		/// here a committed transaction runs only when the UI loop reaches it.
		/// </summary>
		public bool ExecutePendingTransactions () => false;

		public bool PopBackStackImmediate ()
		{
			if (backStack.Count == 0) return false;
			foreach (var undo in backStack.Pop ()) undo ();
			return true;
		}

		public void PopBackStack () => Looper.MainLooper.Enqueue (() => PopBackStackImmediate ());

		ViewGroup Container (int id) => id == 0 ? null : (parent?.View?.FindViewById (id) ?? host?.FindViewById (id)) as ViewGroup;

		internal void Add (Fragment f, int containerId, string tag)
		{
			if (f.manager != null && f.manager != this)
				throw new global::Java.Lang.IllegalStateException ("Fragment already added: " + f);
			f.host = host;
			f.manager = this;
			f.ParentFragment = parent;
			f.Tag = tag ?? f.Tag;
			f.Id = containerId;
			f.IsRemoving = false;
			added.Add ((f, containerId));
			f.MoveTo (Math.Max (1, stage), Container (containerId));
		}

		internal void Remove (Fragment f)
		{
			var i = added.FindIndex (a => a.Fragment == f);
			if (i < 0) return;
			f.IsRemoving = true;
			added.RemoveAt (i);
			f.MoveTo (0, null);
			f.host = null;
			f.manager = null;
		}

		internal IEnumerable<Fragment> InContainer (int containerId) => added.Where (a => a.Container == containerId).Select (a => a.Fragment).ToList ();

		internal void PushBackStack (List<Action> undo) => backStack.Push (undo);

		internal void Dispatch (int target)
		{
			stage = target;
			foreach (var (f, c) in added.ToList ())
				f.MoveTo (Math.Max (target, target == 0 ? 0 : 1), Container (c));
		}
	}

	[Register ("androidx/fragment/app/FragmentTransaction", DoNotGenerateAcw = true)]
	public partial class FragmentTransaction : global::Java.Lang.Object
	{
		readonly FragmentManager manager;
		readonly List<Func<List<Action>, int>> ops = new List<Func<List<Action>, int>> ();
		bool addToBackStack, committed;

		internal FragmentTransaction (FragmentManager manager) { this.manager = manager; }
		protected FragmentTransaction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		FragmentTransaction Op (Action<List<Action>> op) { ops.Add (u => { op (u); return 0; }); return this; }

		public FragmentTransaction Add (int containerViewId, Fragment fragment) => Add (containerViewId, fragment, null);
		public FragmentTransaction Add (Fragment fragment, string tag) => Add (0, fragment, tag);
		public FragmentTransaction Add (int containerViewId, Fragment fragment, string tag) => Op (u => { manager.Add (fragment, containerViewId, tag); u.Add (() => manager.Remove (fragment)); });
		public FragmentTransaction Replace (int containerViewId, Fragment fragment) => Replace (containerViewId, fragment, null);
		public FragmentTransaction Replace (int containerViewId, Fragment fragment, string tag) => Op (u => {
			var old = manager.InContainer (containerViewId).ToList ();
			foreach (var f in old) manager.Remove (f);
			manager.Add (fragment, containerViewId, tag);
			u.Add (() => { manager.Remove (fragment); foreach (var f in old) manager.Add (f, containerViewId, f.Tag); });
		});
		public FragmentTransaction Remove (Fragment fragment) => Op (u => { var c = fragment.Id; manager.Remove (fragment); u.Add (() => manager.Add (fragment, c, fragment.Tag)); });
		/// <summary>
		/// Hide and Show are not undone when the back stack is popped, while AndroidX reverses them
		/// with the rest of the transaction.
		/// </summary>
		public FragmentTransaction Hide (Fragment fragment) => Op (u => { fragment.IsHidden = true; if (fragment.View != null) fragment.View.Visibility = ViewStates.Gone; fragment.OnHiddenChanged (true); });
		public FragmentTransaction Show (Fragment fragment) => Op (u => { fragment.IsHidden = false; if (fragment.View != null) fragment.View.Visibility = ViewStates.Visible; fragment.OnHiddenChanged (false); });
		/// <summary>
		/// The view is torn down, but Attach does not build it again as AndroidX does, and neither
		/// op is undone on pop.
		/// </summary>
		public FragmentTransaction Detach (Fragment fragment) => Op (u => { fragment.IsDetached = true; fragment.MoveTo (1, null); });
		public FragmentTransaction Attach (Fragment fragment) => Op (u => { fragment.IsDetached = false; });
		public FragmentTransaction AddToBackStack (string name) { addToBackStack = true; return this; }
		public FragmentTransaction SetCustomAnimations (int enter, int exit) => this;
		public FragmentTransaction SetCustomAnimations (int enter, int exit, int popEnter, int popExit) => this;
		public FragmentTransaction SetTransition (int transit) => this;
		public FragmentTransaction SetReorderingAllowed (bool reorderingAllowed) => this;

		void Run ()
		{
			var undo = new List<Action> ();
			foreach (var op in ops) op (undo);
			undo.Reverse ();
			if (addToBackStack) manager.PushBackStack (undo);
		}

		public int Commit ()
		{
			// Returns 0 rather than the back stack entry's id, or a negative value when the
			// transaction was not added to the back stack.
			if (committed) throw new global::Java.Lang.IllegalStateException ("commit already called");
			committed = true;
			Looper.MainLooper.Enqueue (Run);
			return 0;
		}

		public int CommitAllowingStateLoss () => Commit ();
		/// <summary>
		/// No check against AddToBackStack here, although AndroidX's CommitNow throws for a
		/// transaction added to the back stack.
		/// </summary>
		public void CommitNow () { committed = true; Run (); }
		public void CommitNowAllowingStateLoss () => CommitNow ();
	}

	[Register ("androidx/fragment/app/DialogFragment", DoNotGenerateAcw = true)]
	public partial class DialogFragment : Fragment, IDialogInterfaceOnCancelListener, IDialogInterfaceOnDismissListener
	{
		public DialogFragment () { }
		protected DialogFragment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public Dialog Dialog { get; private set; }
		public bool Cancelable { get; set; } = true;
		public bool ShowsDialog { get; set; } = true;
		public Dialog RequireDialog () => Dialog ?? throw new global::Java.Lang.IllegalStateException ("DialogFragment " + this + " does not have a Dialog.");

		public virtual Dialog OnCreateDialog (Bundle savedInstanceState) => new Dialog (RequireContext ());
		public virtual void OnCancel (IDialogInterface dialog) { }
		public virtual void OnDismiss (IDialogInterface dialog) { var m = manager; if (m != null && !IsRemoving) global::Android.OS.Looper.MainLooper.Enqueue (() => m.Remove (this)); }
		public void SetStyle (int style, int theme) { }

		public virtual void Show (FragmentManager manager, string tag) => manager.BeginTransaction ().Add (this, tag).Commit ();
		public virtual int Show (FragmentTransaction transaction, string tag) => transaction.Add (this, tag).Commit ();
		public void ShowNow (FragmentManager manager, string tag) => manager.BeginTransaction ().Add (this, tag).CommitNow ();

		public virtual void Dismiss ()
		{
			// The dismissal is a fragment transaction, which runs on the UI loop.
			if (!global::Android.OS.Looper.MainLooper.IsCurrentThread) {
				global::Android.OS.Looper.MainLooper.Enqueue (Dismiss);
				return;
			}
			var d = Dialog;
			Dialog = null;
			d?.Dismiss ();
			// The removal is committed, not run at once (here and in OnDismiss): the fragment pauses
			// after the caller's code that follows Dismiss has run.
			var m = manager;
			if (m != null && !IsRemoving) global::Android.OS.Looper.MainLooper.Enqueue (() => m.Remove (this));
		}

		public void DismissAllowingStateLoss () => Dismiss ();

		internal override void CreateView (ViewGroup container)
		{
			if (!ShowsDialog) { base.CreateView (container); return; }
			Dialog = OnCreateDialog (null);
			View = OnCreateView (LayoutInflater.From (Dialog.Context), null, null);
			if (View != null) {
				Dialog.SetContentView (View);
				OnViewCreated (View, null);
			}
			Dialog.SetCancelable (Cancelable);
			Dialog.SetOnCancelListener (this);
			Dialog.SetOnDismissListener (this);
		}

		public override void OnStart () { base.OnStart (); Dialog?.Show (); }
		public override void OnStop () { base.OnStop (); Dialog?.Hide (); }
		public override void OnDestroyView () { base.OnDestroyView (); var d = Dialog; Dialog = null; d?.Dismiss (); }
	}

	[Register ("androidx/fragment/app/FragmentPagerAdapter", DoNotGenerateAcw = true)]
	public abstract partial class FragmentPagerAdapter : global::AndroidX.ViewPager.Widget.PagerAdapter
	{
		public const int BehaviorSetUserVisibleHint = 0;
		public const int BehaviorResumeOnlyCurrentFragment = 1;

		readonly FragmentManager manager;
		protected FragmentPagerAdapter (FragmentManager fm) { manager = fm; }
		/// <summary>
		/// The behavior is ignored, so every page's fragment follows the host up to resumed, not
		/// only the current one.
		/// </summary>
		protected FragmentPagerAdapter (FragmentManager fm, int behavior) { manager = fm; }
		protected FragmentPagerAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public abstract Fragment GetItem (int position);
		public virtual long GetItemId (int position) => position;

		public override global::Java.Lang.Object InstantiateItem (ViewGroup container, int position)
		{
			var tag = "android:switcher:" + container.Id + ":" + GetItemId (position);
			var f = manager.FindFragmentByTag (tag) ?? GetItem (position);
			if (f.manager == null)
				manager.Add (f, container.Id, tag);
			return f;
		}

		/// <summary>
		/// Removes the fragment outright, where AndroidX only detaches it and keeps its state. A
		/// page that comes back therefore misses FindFragmentByTag, and GetItem builds a new one.
		/// </summary>
		public override void DestroyItem (ViewGroup container, int position, global::Java.Lang.Object @object) => manager.Remove ((Fragment) @object);
		public override bool IsViewFromObject (View view, global::Java.Lang.Object @object) => ((Fragment) @object).View == view;
	}
}

namespace AndroidX.Activity
{
	[Register ("androidx/activity/ComponentActivity", DoNotGenerateAcw = true)]
	public partial class ComponentActivity : global::AndroidX.Core.App.ComponentActivity, global::AndroidX.Lifecycle.ILifecycleOwner
	{
		global::AndroidX.Lifecycle.LifecycleRegistry lifecycle;
		public ComponentActivity () { }
		protected ComponentActivity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public global::AndroidX.Lifecycle.Lifecycle Lifecycle => lifecycle ??= new global::AndroidX.Lifecycle.LifecycleRegistry (this);

		internal override void Dispatch (LifecycleStage stage)
		{
			var r = (global::AndroidX.Lifecycle.LifecycleRegistry) Lifecycle;
			switch (stage) {
			case LifecycleStage.Created: r.HandleLifecycleEvent (global::AndroidX.Lifecycle.Lifecycle.Event.OnCreate); break;
			case LifecycleStage.Started: r.HandleLifecycleEvent (global::AndroidX.Lifecycle.Lifecycle.Event.OnStart); break;
			case LifecycleStage.Resumed: r.HandleLifecycleEvent (global::AndroidX.Lifecycle.Lifecycle.Event.OnResume); break;
			case LifecycleStage.Paused: r.HandleLifecycleEvent (global::AndroidX.Lifecycle.Lifecycle.Event.OnPause); break;
			case LifecycleStage.Stopped: r.HandleLifecycleEvent (global::AndroidX.Lifecycle.Lifecycle.Event.OnStop); break;
			case LifecycleStage.Destroyed: r.HandleLifecycleEvent (global::AndroidX.Lifecycle.Lifecycle.Event.OnDestroy); break;
			}
		}
	}
}

namespace AndroidX.Core.App
{
	[Register ("androidx/core/app/ComponentActivity", DoNotGenerateAcw = true)]
	public partial class ComponentActivity : global::Android.App.Activity
	{
		public ComponentActivity () { }
		protected ComponentActivity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}
}
