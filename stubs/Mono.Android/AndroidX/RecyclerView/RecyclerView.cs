// Stand-in for the Android platform API (AndroidX.RecyclerView): with no screen to fill, the recycler view
// creates and binds a holder for every item of its adapter, keeps the item views as its children, and rebinds
// when the adapter reports changes while it is in a window (or not yet put in one; a whole data-set change at the
// next layout pass): one taken out of its window lays out no more.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
	[Register ("androidx/recyclerview/widget/RecyclerView", DoNotGenerateAcw = true)]
	public partial class RecyclerView : ViewGroup
	{
		public const int NoPosition = -1;
		public const int Horizontal = 0;
		public const int Vertical = 1;

		Adapter adapter;
		readonly List<ViewHolder> holders = new List<ViewHolder> ();
		readonly List<ItemDecoration> decorations = new List<ItemDecoration> ();

		public RecyclerView (Context context) : base (context) { }
		public RecyclerView (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public RecyclerView (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle) { }
		protected RecyclerView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public LayoutManager GetLayoutManager () => layoutManager;
		LayoutManager layoutManager;
		public void SetLayoutManager (LayoutManager layout) { layoutManager = layout; if (layout != null) layout.recycler = this; }
		public Adapter GetAdapter () => adapter;
		public bool HasFixedSize { get; private set; }
		public void SetHasFixedSize (bool hasFixedSize) => HasFixedSize = hasFixedSize;
		public int ItemDecorationCount => decorations.Count;

		public void SetAdapter (Adapter adapter)
		{
			this.adapter?.Detach (this);
			this.adapter = adapter;
			adapter?.Attach (this);
			Rebind ();
		}

		internal void Rebind ()
		{
			foreach (var h in holders) { h.position = NoPosition; h.owner = null; }
			holders.Clear ();
			RemoveAllViews ();
			if (adapter == null)
				return;
			var n = adapter.ItemCount;
			for (int i = 0; i < n; i++) {
				// Android creates holders only for items on screen and reuses recycled ones; here
				// each rebuild creates new ones for all items.
				var h = adapter.OnCreateViewHolder (this, adapter.GetItemViewType (i));
				h.owner = this;
				h.position = i;
				h.ItemViewType = adapter.GetItemViewType (i);
				adapter.OnBindViewHolder (h, i);
				holders.Add (h);
				if (h.ItemView.Parent is ViewGroup g) g.RemoveView (h.ItemView);
				AddView (h.ItemView);
			}
		}

		// As Android's, a change of the whole data set is laid out at the next layout pass (a post on the UI loop), with
		// the adapter as it is then; the changes before it are laid out once.
		bool rebindPosted;
		internal void RebindLater ()
		{
			if (rebindPosted)
				return;
			rebindPosted = true;
			new global::Android.OS.Handler (global::Android.OS.Looper.MainLooper).Post (() => {
				rebindPosted = false;
				if (IsAttachedToWindow || !wasAttached)
					Rebind ();
			});
		}

		internal void RebindAt (int position)
		{
			// Android rebinds the changed item at the next layout pass; this stub rebinds it at
			// once.
			if (position >= 0 && position < holders.Count)
				adapter.OnBindViewHolder (holders [position], position);
			else
				Rebind ();
		}

		public ViewHolder FindViewHolderForAdapterPosition (int position) => position >= 0 && position < holders.Count ? holders [position] : null;
		public ViewHolder FindViewHolderForLayoutPosition (int position) => FindViewHolderForAdapterPosition (position);
		public ViewHolder GetChildViewHolder (View child) => holders.Find (h => h.ItemView == child);
		public int GetChildAdapterPosition (View child) => GetChildViewHolder (child)?.AdapterPosition ?? NoPosition;
		public int GetChildLayoutPosition (View child) => GetChildAdapterPosition (child);
		/// <summary>
		/// Decorations are only kept: this stub never asks them for offsets or has them draw,
		/// unlike Android.
		/// </summary>
		public void AddItemDecoration (ItemDecoration decor) => decorations.Add (decor);
		public void RemoveItemDecoration (ItemDecoration decor) => decorations.Remove (decor);
		/// <summary>
		/// Scrolling does nothing and scroll listeners are dropped, so OnScrolled is never called,
		/// where Android calls it even after a layout.
		/// </summary>
		public void ScrollToPosition (int position) { }
		public void SmoothScrollToPosition (int position) { }
		public void AddOnScrollListener (OnScrollListener listener) { }

		[Register ("androidx/recyclerview/widget/RecyclerView$Adapter", DoNotGenerateAcw = true)]
		public abstract partial class Adapter : global::Java.Lang.Object
		{
			readonly List<RecyclerView> attached = new List<RecyclerView> ();
			protected Adapter () { }
			protected Adapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

			public abstract int ItemCount { get; }
			public abstract ViewHolder OnCreateViewHolder (ViewGroup parent, int viewType);
			public abstract void OnBindViewHolder (ViewHolder holder, int position);
			public virtual int GetItemViewType (int position) => 0;
			public virtual long GetItemId (int position) => NoPosition;
			public bool HasStableIds { get; set; }
			public virtual void OnAttachedToRecyclerView (RecyclerView recyclerView) { }
			public virtual void OnDetachedFromRecyclerView (RecyclerView recyclerView) { }

			internal void Attach (RecyclerView r) { attached.Add (r); OnAttachedToRecyclerView (r); }
			internal void Detach (RecyclerView r) { attached.Remove (r); OnDetachedFromRecyclerView (r); }

			public void NotifyDataSetChanged () { foreach (var r in attached.ToArray ()) r.RebindLater (); }
			public void NotifyItemChanged (int position) { foreach (var r in attached.ToArray ()) if (r.IsAttachedToWindow || !r.wasAttached) r.RebindAt (position); }
			/// <summary>
			/// The payload is dropped: Android binds through the payload overload of
			/// OnBindViewHolder, which this stub does not call.
			/// </summary>
			public void NotifyItemChanged (int position, global::Java.Lang.Object payload) => NotifyItemChanged (position);
			/// <summary>
			/// Android updates inserted, removed, moved and range-changed items one by one, with
			/// animations; here each becomes a whole data-set change, rebuilt at the next post.
			/// </summary>
			public void NotifyItemInserted (int position) => NotifyDataSetChanged ();
			public void NotifyItemRemoved (int position) => NotifyDataSetChanged ();
			public void NotifyItemMoved (int fromPosition, int toPosition) => NotifyDataSetChanged ();
			public void NotifyItemRangeChanged (int positionStart, int itemCount) => NotifyDataSetChanged ();
			public void NotifyItemRangeInserted (int positionStart, int itemCount) => NotifyDataSetChanged ();
			public void NotifyItemRangeRemoved (int positionStart, int itemCount) => NotifyDataSetChanged ();
		}

		[Register ("androidx/recyclerview/widget/RecyclerView$ViewHolder", DoNotGenerateAcw = true)]
		public abstract partial class ViewHolder : global::Java.Lang.Object
		{
			internal RecyclerView owner;
			internal int position = NoPosition;

			protected ViewHolder (View itemView)
			{
				ItemView = itemView ?? throw new global::Java.Lang.IllegalArgumentException ("itemView may not be null");
			}
			protected ViewHolder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

			public View ItemView { get; }
			public int AdapterPosition => owner == null ? NoPosition : position;
			public int AbsoluteAdapterPosition => AdapterPosition;
			public int BindingAdapterPosition => AdapterPosition;
			public int LayoutPosition => position;
			public int ItemViewType { get; internal set; }
			public long ItemId => owner?.adapter?.GetItemId (position) ?? NoPosition;
			public bool IsRecyclable { get; set; } = true;
		}

		[Register ("androidx/recyclerview/widget/RecyclerView$LayoutManager", DoNotGenerateAcw = true)]
		public abstract partial class LayoutManager : global::Java.Lang.Object
		{
			internal RecyclerView recycler;
			protected LayoutManager () { }
			protected LayoutManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
			public int ChildCount => recycler?.ChildCount ?? 0;
			public View GetChildAt (int index) => recycler?.GetChildAt (index);
			public int ItemCount => recycler?.adapter?.ItemCount ?? 0;
			public virtual void ScrollToPosition (int position) { }
			public View FindViewByPosition (int position) => recycler?.FindViewHolderForAdapterPosition (position)?.ItemView;
		}

		[Register ("androidx/recyclerview/widget/RecyclerView$ItemDecoration", DoNotGenerateAcw = true)]
		public abstract partial class ItemDecoration : global::Java.Lang.Object
		{
			protected ItemDecoration () { }
			protected ItemDecoration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
			public virtual void OnDraw (Canvas c, RecyclerView parent, State state) { }
			public virtual void OnDrawOver (Canvas c, RecyclerView parent, State state) { }
			public virtual void GetItemOffsets (Rect outRect, View view, RecyclerView parent, State state) => outRect.Set (0, 0, 0, 0);
		}

		[Register ("androidx/recyclerview/widget/RecyclerView$State", DoNotGenerateAcw = true)]
		public partial class State : global::Java.Lang.Object
		{
			public State () { }
			protected State (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
			public int ItemCount { get; internal set; }
		}

		[Register ("androidx/recyclerview/widget/RecyclerView$LayoutParams", DoNotGenerateAcw = true)]
		public new partial class LayoutParams : MarginLayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height) { }
			public LayoutParams (ViewGroup.LayoutParams source) : base (source) { }
			protected LayoutParams (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		}

		[Register ("androidx/recyclerview/widget/RecyclerView$OnScrollListener", DoNotGenerateAcw = true)]
		public abstract partial class OnScrollListener : global::Java.Lang.Object
		{
			protected OnScrollListener () { }
			protected OnScrollListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
			public virtual void OnScrolled (RecyclerView recyclerView, int dx, int dy) { }
			public virtual void OnScrollStateChanged (RecyclerView recyclerView, int newState) { }
		}
	}

	[Register ("androidx/recyclerview/widget/LinearLayoutManager", DoNotGenerateAcw = true)]
	public partial class LinearLayoutManager : RecyclerView.LayoutManager
	{
		public const int Horizontal = 0;
		public const int Vertical = 1;
		public LinearLayoutManager (Context context) { }
		public LinearLayoutManager (Context context, int orientation, bool reverseLayout) { Orientation = orientation; ReverseLayout = reverseLayout; }
		protected LinearLayoutManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public int Orientation { get; set; } = Vertical;
		public bool ReverseLayout { get; set; }
		public bool StackFromEnd { get; set; }
		/// <summary>
		/// All items are laid out, so the first and last items always count as visible, where
		/// Android reports only those on screen.
		/// </summary>
		public int FindFirstVisibleItemPosition () => ItemCount == 0 ? RecyclerView.NoPosition : 0;
		public int FindLastVisibleItemPosition () => ItemCount - 1;
		public int FindFirstCompletelyVisibleItemPosition () => FindFirstVisibleItemPosition ();
		public int FindLastCompletelyVisibleItemPosition () => FindLastVisibleItemPosition ();
	}

	[Register ("androidx/recyclerview/widget/GridLayoutManager", DoNotGenerateAcw = true)]
	public partial class GridLayoutManager : LinearLayoutManager
	{
		public GridLayoutManager (Context context, int spanCount) : base (context) { SpanCount = spanCount; }
		protected GridLayoutManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public int SpanCount { get; set; }
	}

	[Register ("androidx/recyclerview/widget/DividerItemDecoration", DoNotGenerateAcw = true)]
	public partial class DividerItemDecoration : RecyclerView.ItemDecoration
	{
		public const int Horizontal = 0;
		public const int Vertical = 1;
		public DividerItemDecoration (Context context, int orientation) { Orientation = orientation; }
		protected DividerItemDecoration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public int Orientation { get; set; }
		/// <summary>
		/// The drawable is ignored and offsets stay zero; Android's divider draws it and leaves
		/// room for it.
		/// </summary>
		public void SetDrawable (global::Android.Graphics.Drawables.Drawable drawable) { }
	}
}

namespace AndroidX.ViewPager.Widget
{
	// The pager instantiates the page at its current item and tells its listeners when the page changes.
	[Register ("androidx/viewpager/widget/ViewPager", DoNotGenerateAcw = true)]
	public partial class ViewPager : ViewGroup
	{
		PagerAdapter adapter;
		int current;
		readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener> ();
		readonly Dictionary<int, global::Java.Lang.Object> pages = new Dictionary<int, global::Java.Lang.Object> ();

		public ViewPager (Context context) : base (context) { }
		public ViewPager (Context context, IAttributeSet attrs) : base (context, attrs) { }
		protected ViewPager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public PagerAdapter Adapter {
			get => adapter;
			set {
				if (adapter != null)
					foreach (var kv in pages) adapter.DestroyItem (this, kv.Key, kv.Value);
				pages.Clear ();
				adapter = value;
				current = 0;
				Populate ();
			}
		}

		/// <summary>
		/// Android raises a limit below 1 to 1; this stub takes any value, and with 0 keeps only
		/// the current page.
		/// </summary>
		public int OffscreenPageLimit { get; set; } = 1;

		public int CurrentItem {
			get => current;
			set => SetCurrentItem (value, true);
		}

		/// <summary>
		/// smoothScroll is ignored: the page changes at once and listeners get only OnPageSelected,
		/// never OnPageScrolled or OnPageScrollStateChanged, unlike Android.
		/// </summary>
		public void SetCurrentItem (int item, bool smoothScroll)
		{
			if (adapter == null || adapter.Count == 0) return;
			item = Math.Max (0, Math.Min (adapter.Count - 1, item));
			if (item == current && pages.Count > 0) return;
			current = item;
			Populate ();
			foreach (var l in listeners.ToArray ()) l.OnPageSelected (item);
			PageSelected?.Invoke (this, new PageSelectedEventArgs (item));
		}

		void Populate ()
		{
			if (adapter == null || adapter.Count == 0) return;
			adapter.StartUpdate (this);
			for (int i = Math.Max (0, current - OffscreenPageLimit); i <= Math.Min (adapter.Count - 1, current + OffscreenPageLimit); i++)
				if (!pages.ContainsKey (i))
					pages [i] = adapter.InstantiateItem (this, i);
			foreach (var k in new List<int> (pages.Keys))
				if (Math.Abs (k - current) > OffscreenPageLimit) { adapter.DestroyItem (this, k, pages [k]); pages.Remove (k); }
			adapter.SetPrimaryItem (this, current, pages [current]);
			adapter.FinishUpdate (this);
		}

		internal void DataSetChanged ()
		{
			foreach (var kv in new List<KeyValuePair<int, global::Java.Lang.Object>> (pages))
				if (adapter.GetItemPosition (kv.Value) == PagerAdapter.PositionNone || kv.Key >= adapter.Count) { adapter.DestroyItem (this, kv.Key, kv.Value); pages.Remove (kv.Key); }
			if (current >= adapter.Count) current = Math.Max (0, adapter.Count - 1);
			Populate ();
		}

		public void AddOnPageChangeListener (IOnPageChangeListener listener) => listeners.Add (listener);
		public void RemoveOnPageChangeListener (IOnPageChangeListener listener) => listeners.Remove (listener);
		public void ClearOnPageChangeListeners () => listeners.Clear ();
		public event EventHandler<PageSelectedEventArgs> PageSelected;

		public interface IOnPageChangeListener : IJavaObject
		{
			void OnPageScrollStateChanged (int state);
			void OnPageScrolled (int position, float positionOffset, int positionOffsetPixels);
			void OnPageSelected (int position);
		}

		public class PageSelectedEventArgs : EventArgs
		{
			public PageSelectedEventArgs (int position) { Position = position; }
			public int Position { get; }
		}
	}

	[Register ("androidx/viewpager/widget/PagerAdapter", DoNotGenerateAcw = true)]
	public abstract partial class PagerAdapter : global::Java.Lang.Object
	{
		public const int PositionUnchanged = -1;
		public const int PositionNone = -2;
		readonly List<ViewPager> pagers = new List<ViewPager> ();

		protected PagerAdapter () { }
		protected PagerAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public abstract int Count { get; }
		public abstract bool IsViewFromObject (View view, global::Java.Lang.Object @object);
		public virtual global::Java.Lang.Object InstantiateItem (ViewGroup container, int position) => InstantiateItem ((View) container, position);
		public virtual void DestroyItem (ViewGroup container, int position, global::Java.Lang.Object @object) => DestroyItem ((View) container, position, @object);
		[Obsolete] public virtual global::Java.Lang.Object InstantiateItem (View container, int position) => throw new global::Java.Lang.UnsupportedOperationException ("Required method instantiateItem was not overridden");
		[Obsolete] public virtual void DestroyItem (View container, int position, global::Java.Lang.Object @object) => throw new global::Java.Lang.UnsupportedOperationException ("Required method destroyItem was not overridden");
		public virtual void SetPrimaryItem (ViewGroup container, int position, global::Java.Lang.Object @object) { }
		/// <summary>
		/// A pager is registered here, at its first populate, not when the adapter is set as in
		/// Android: a pager whose adapter was empty then, or an override skipping this base call,
		/// never hears NotifyDataSetChanged.
		/// </summary>
		public virtual void StartUpdate (ViewGroup container) { if (container is ViewPager p && !pagers.Contains (p)) pagers.Add (p); }
		public virtual void FinishUpdate (ViewGroup container) { }
		public virtual int GetItemPosition (global::Java.Lang.Object @object) => PositionUnchanged;
		public virtual global::Java.Lang.ICharSequence GetPageTitleFormatted (int position) => null;
		public string GetPageTitle (int position) => GetPageTitleFormatted (position)?.ToString ();
		public virtual void NotifyDataSetChanged () { foreach (var p in pagers.ToArray ()) if (p.Adapter == this) p.DataSetChanged (); }
	}
}

namespace Java.Lang
{
	[Register ("java/lang/UnsupportedOperationException", DoNotGenerateAcw = true)]
	public partial class UnsupportedOperationException : RuntimeException
	{
		public UnsupportedOperationException () { }
		public UnsupportedOperationException (string message) : base (message) { }
		protected UnsupportedOperationException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}
}
