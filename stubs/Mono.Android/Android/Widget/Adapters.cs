// Stand-in for the Android platform API (Android.Widget adapters and adapter views): an adapter view holds its
// adapter and selection; item clicks and selections the host delivers raise the item events and listeners.
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Content;
using Android.Database;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public interface IAdapter : IJavaObject
	{
		int Count { get; }
		bool HasStableIds { get; }
		bool IsEmpty { get; }
		int ViewTypeCount { get; }
		global::Java.Lang.Object GetItem (int position);
		long GetItemId (int position);
		int GetItemViewType (int position);
		View GetView (int position, View convertView, ViewGroup parent);
		void RegisterDataSetObserver (DataSetObserver observer);
		void UnregisterDataSetObserver (DataSetObserver observer);
	}

	public interface IListAdapter : IAdapter
	{
		bool AreAllItemsEnabled ();
		bool IsEnabled (int position);
	}

	public interface ISpinnerAdapter : IAdapter
	{
		View GetDropDownView (int position, View convertView, ViewGroup parent);
	}

	[Register ("android/widget/BaseAdapter", DoNotGenerateAcw = true)]
	public abstract partial class BaseAdapter : global::Java.Lang.Object, IListAdapter, ISpinnerAdapter
	{
		readonly List<DataSetObserver> observers = new List<DataSetObserver> ();

		protected BaseAdapter () { }
		protected BaseAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public abstract int Count { get; }
		public abstract global::Java.Lang.Object GetItem (int position);
		public abstract long GetItemId (int position);
		public abstract View GetView (int position, View convertView, ViewGroup parent);
		public virtual View GetDropDownView (int position, View convertView, ViewGroup parent) => GetView (position, convertView, parent);
		public virtual bool HasStableIds => false;
		public virtual bool IsEmpty => Count == 0;
		public virtual int ViewTypeCount => 1;
		public virtual int GetItemViewType (int position) => 0;
		public virtual bool AreAllItemsEnabled () => true;
		public virtual bool IsEnabled (int position) => true;
		public virtual void RegisterDataSetObserver (DataSetObserver observer) { lock (observers) observers.Add (observer); }
		public virtual void UnregisterDataSetObserver (DataSetObserver observer) { lock (observers) observers.Remove (observer); }
		public virtual void NotifyDataSetChanged () { DataSetObserver [] o; lock (observers) o = observers.ToArray (); foreach (var x in o) x.OnChanged (); }
		public virtual void NotifyDataSetInvalidated () { DataSetObserver [] o; lock (observers) o = observers.ToArray (); foreach (var x in o) x.OnInvalidated (); }
	}

	public abstract partial class BaseAdapter<T> : BaseAdapter
	{
		protected BaseAdapter () { }
		protected BaseAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public abstract T this [int position] { get; }
		public override global::Java.Lang.Object GetItem (int position) => JavaObjectOf (this [position]);
		internal static global::Java.Lang.Object JavaObjectOf (object value) => value switch { null => null, global::Java.Lang.Object o => o, string s => new global::Java.Lang.String (s), int i => new global::Java.Lang.Integer (i), _ => new JavaObjectWrapper (value) };
	}

	// A managed value handed to Java where it expects an object (what JavaObject wrappers do in Xamarin).
	public sealed class JavaObjectWrapper : global::Java.Lang.Object
	{
		public JavaObjectWrapper (object value) { Instance = value; }
		public object Instance { get; }
		public override string ToString () => Instance?.ToString ();
	}

	[Register ("android/widget/ArrayAdapter", DoNotGenerateAcw = true)]
	public partial class ArrayAdapter : BaseAdapter
	{
		protected readonly List<object> items;
		readonly Context context;
		readonly int resource, textViewResourceId;
		int dropDownResource;

		public ArrayAdapter (Context context, int textViewResourceId) : this (context, textViewResourceId, 0, (IList) null) { }
		public ArrayAdapter (Context context, int resource, int textViewResourceId) : this (context, resource, textViewResourceId, (IList) null) { }
		public ArrayAdapter (Context context, int textViewResourceId, global::Java.Lang.Object [] objects) : this (context, textViewResourceId, 0, objects) { }
		public ArrayAdapter (Context context, int textViewResourceId, IList objects) : this (context, textViewResourceId, 0, objects) { }
		public ArrayAdapter (Context context, int resource, int textViewResourceId, IList objects)
		{
			this.context = context;
			this.resource = dropDownResource = resource;
			this.textViewResourceId = textViewResourceId;
			items = new List<object> ();
			if (objects != null) foreach (var o in objects) items.Add (o);
		}
		protected ArrayAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { items = new List<object> (); }

		public Context Context => context;
		public bool NotifyOnChange { get; set; } = true;
		public override int Count => items.Count;
		public override global::Java.Lang.Object GetItem (int position) => BaseAdapter<object>.JavaObjectOf (items [position]);
		public override long GetItemId (int position) => position;
		public void SetDropDownViewResource (int resource) => dropDownResource = resource;

		protected void Changed () { if (NotifyOnChange) NotifyDataSetChanged (); }
		public void Add (global::Java.Lang.Object item) { items.Add (item); Changed (); }
		public void Clear () { items.Clear (); Changed (); }
		public void Insert (global::Java.Lang.Object item, int index) { items.Insert (index, item); Changed (); }
		public void Remove (global::Java.Lang.Object item) { items.Remove (item); Changed (); }
		public int GetPosition (global::Java.Lang.Object item) => items.IndexOf (item);

		protected View CreateView (int position, View convertView, ViewGroup parent, int layout)
		{
			var view = convertView ?? LayoutInflater.From (context).Inflate (layout, parent, false);
			var text = textViewResourceId == 0 ? view as TextView : view.FindViewById<TextView> (textViewResourceId);
			if (text == null)
				throw new global::Java.Lang.IllegalStateException ("ArrayAdapter requires the resource ID to be a TextView");
			text.Text = items [position]?.ToString ();
			return view;
		}

		public override View GetView (int position, View convertView, ViewGroup parent) => CreateView (position, convertView, parent, resource);
		public override View GetDropDownView (int position, View convertView, ViewGroup parent) => CreateView (position, convertView, parent, dropDownResource);

		public static ArrayAdapter CreateFromResource (Context context, int textArrayResId, int textViewResId)
			=> new ArrayAdapter (context, textViewResId, context.Resources.GetStringArray (textArrayResId));
	}

	public partial class ArrayAdapter<T> : ArrayAdapter
	{
		public ArrayAdapter (Context context, int textViewResourceId) : base (context, textViewResourceId) { }
		public ArrayAdapter (Context context, int resource, int textViewResourceId) : base (context, resource, textViewResourceId) { }
		public ArrayAdapter (Context context, int textViewResourceId, T [] objects) : base (context, textViewResourceId, (IList) objects) { }
		public ArrayAdapter (Context context, int textViewResourceId, IList<T> objects) : base (context, textViewResourceId, (IList) (objects as IList ?? new List<T> (objects))) { }
		public ArrayAdapter (Context context, int resource, int textViewResourceId, T [] objects) : base (context, resource, textViewResourceId, (IList) objects) { }
		public ArrayAdapter (Context context, int resource, int textViewResourceId, IList<T> objects) : base (context, resource, textViewResourceId, (IList) (objects as IList ?? new List<T> (objects))) { }
		protected ArrayAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public new T GetItem (int position) => (T) items [position];
		public T this [int position] => (T) items [position];
		public void Add (T item) { items.Add (item); Changed (); }
		public void AddAll (ICollection<T> collection) { foreach (var i in collection) items.Add (i); Changed (); }
		public void Insert (T item, int index) { items.Insert (index, item); Changed (); }
		public void Remove (T item) { items.Remove (item); Changed (); }
		public int GetPosition (T item) => items.IndexOf (item);
		public void Sort (Comparison<T> comparison) { var l = items.ConvertAll (i => (T) i); l.Sort (comparison); items.Clear (); foreach (var i in l) items.Add (i); Changed (); }
		public LayoutInflater LayoutInflater => LayoutInflater.From (Context);
	}

	[Register ("android/widget/AdapterView", DoNotGenerateAcw = true)]
	public abstract partial class AdapterView : ViewGroup
	{
		public const int InvalidPosition = -1;
		public const long InvalidRowId = long.MinValue;

		IOnItemClickListener itemClickListener;
		IOnItemLongClickListener itemLongClickListener;
		IOnItemSelectedListener itemSelectedListener;
		int selected = InvalidPosition;
		readonly Observer observer;

		protected AdapterView (Context context) : base (context) { observer = new Observer (this); }
		protected AdapterView (Context context, IAttributeSet attrs) : base (context, attrs) { observer = new Observer (this); }
		protected AdapterView (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { observer = new Observer (this); }
		protected AdapterView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { observer = new Observer (this); }

		internal IAdapter RawAdapter { get; private set; }
		internal void SetRawAdapter (IAdapter adapter)
		{
			RawAdapter?.UnregisterDataSetObserver (observer);
			RawAdapter = adapter;
			adapter?.RegisterDataSetObserver (observer);
			// As Android's setAdapter forgets the old selection, a new adapter's first row is told as selected even at the same position.
			selected = adapter != null && adapter.Count > 0 && SelectsFirst ? 0 : InvalidPosition;
			if (selected != InvalidPosition)
				FireSelected ();
		}

		internal virtual bool SelectsFirst => false;

		sealed class Observer : DataSetObserver
		{
			readonly AdapterView owner;
			public Observer (AdapterView owner) { this.owner = owner; }
			public override void OnChanged () => owner.DataChanged ();
			public override void OnInvalidated () => owner.DataChanged ();
		}

		void DataChanged ()
		{
			var n = Count;
			if (selected >= n) { selected = n == 0 ? InvalidPosition : n - 1; FireSelected (); }
			else if (selected == InvalidPosition && n > 0 && SelectsFirst) { selected = 0; FireSelected (); }
		}

		public int Count => RawAdapter?.Count ?? 0;
		public virtual int SelectedItemPosition => selected;
		public virtual long SelectedItemId => selected < 0 || RawAdapter == null ? InvalidRowId : RawAdapter.GetItemId (selected);
		public virtual global::Java.Lang.Object SelectedItem => selected < 0 || RawAdapter == null ? null : RawAdapter.GetItem (selected);
		/// <summary>
		/// SelectedView always gives null in this stub, while Android's spinners return the child
		/// view that shows the selected row.
		/// </summary>
		public virtual View SelectedView => null;
		public global::Java.Lang.Object GetItemAtPosition (int position) => RawAdapter == null || position < 0 ? null : RawAdapter.GetItem (position);
		public long GetItemIdAtPosition (int position) => RawAdapter == null || position < 0 ? InvalidRowId : RawAdapter.GetItemId (position);
		/// <summary>
		/// Both visible positions are fixed here: the first is always 0 and the last is always
		/// Count - 1, as if every row were on screen, whereas Android reports the rows actually
		/// laid out after scrolling.
		/// </summary>
		public int FirstVisiblePosition => 0;
		public int LastVisiblePosition => Count - 1;

		public virtual void SetSelection (int position)
		{
			if (position < 0 || position >= Count) {
				if (Count == 0) selected = InvalidPosition;
				return;
			}
			if (selected == position)
				return;
			selected = position;
			FireSelected ();
		}

		void FireSelected ()
		{
			if (selected == InvalidPosition) {
				itemSelectedListener?.OnNothingSelected (this);
				NothingSelected?.Invoke (this, new NothingSelectedEventArgs (this));
				return;
			}
			var pos = selected;
			var id = GetItemIdAtPosition (pos);
			// Android tells the selection listener on the next layout pass; it does so here on the UI loop.
			global::Android.OS.Looper.MainLooper.Enqueue (() => {
				if (pos != selected) return;
				// The selection listener and the ItemSelected event always get null as the view in
				// this stub, unlike Android, which passes the view of the selected row.
				itemSelectedListener?.OnItemSelected (this, null, pos, id);
				ItemSelected?.Invoke (this, new ItemSelectedEventArgs (this, null, pos, id));
			});
		}

		public void SetOnItemClickListener (IOnItemClickListener l) => itemClickListener = l;
		public IOnItemClickListener OnItemClickListener { get => itemClickListener; set => itemClickListener = value; }
		public void SetOnItemLongClickListener (IOnItemLongClickListener l) => itemLongClickListener = l;
		public void SetOnItemSelectedListener (IOnItemSelectedListener l) => itemSelectedListener = l;
		public IOnItemSelectedListener OnItemSelectedListener { get => itemSelectedListener; set => itemSelectedListener = value; }

		public event EventHandler<ItemClickEventArgs> ItemClick;
		public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
		public event EventHandler<ItemSelectedEventArgs> ItemSelected;
		public event EventHandler<NothingSelectedEventArgs> NothingSelected;

		// Host side: the user taps or long-presses the item at a position.
		public virtual bool PerformItemClick (View view, int position, long id)
		{
			var handled = false;
			if (itemClickListener != null) { itemClickListener.OnItemClick (this, view, position, id); handled = true; }
			if (ItemClick != null) { ItemClick (this, new ItemClickEventArgs (this, view, position, id)); handled = true; }
			return handled;
		}

		public bool PerformItemLongClick (View view, int position, long id)
		{
			var handled = itemLongClickListener?.OnItemLongClick (this, view, position, id) ?? false;
			if (ItemLongClick != null) { var a = new ItemLongClickEventArgs (true, this, view, position, id); ItemLongClick (this, a); handled |= a.Handled; }
			return handled;
		}

		public interface IOnItemClickListener : IJavaObject { void OnItemClick (AdapterView parent, View view, int position, long id); }
		public interface IOnItemLongClickListener : IJavaObject { bool OnItemLongClick (AdapterView parent, View view, int position, long id); }
		public interface IOnItemSelectedListener : IJavaObject { void OnItemSelected (AdapterView parent, View view, int position, long id); void OnNothingSelected (AdapterView parent); }

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs (AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}

		public class ItemLongClickEventArgs : EventArgs
		{
			public ItemLongClickEventArgs (bool handled, AdapterView parent, View view, int position, long id) { Handled = handled; Parent = parent; View = view; Position = position; Id = id; }
			public bool Handled { get; set; }
			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}

		public class ItemSelectedEventArgs : EventArgs
		{
			public ItemSelectedEventArgs (AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}

		public class NothingSelectedEventArgs : EventArgs
		{
			public NothingSelectedEventArgs (AdapterView parent) { Parent = parent; }
			public AdapterView Parent { get; }
		}
	}

	public abstract partial class AdapterView<T> : AdapterView where T : class, IAdapter
	{
		protected AdapterView (Context context) : base (context) { }
		protected AdapterView (Context context, IAttributeSet attrs) : base (context, attrs) { }
		protected AdapterView (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { }
		protected AdapterView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public virtual T Adapter { get => (T) RawAdapter; set => SetRawAdapter (value); }
	}

	[Register ("android/widget/AbsListView", DoNotGenerateAcw = true)]
	public abstract partial class AbsListView : AdapterView<IListAdapter>
	{
		protected AbsListView (Context context) : base (context) { }
		protected AbsListView (Context context, IAttributeSet attrs) : base (context, attrs) { }
		protected AbsListView (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { }
		protected AbsListView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		readonly HashSet<int> checkedItems = new HashSet<int> ();
		public ChoiceMode ChoiceMode { get; set; }
		/// <summary>
		/// Returns whichever checked position the set yields first, in any choice mode. Android
		/// gives InvalidPosition unless the list is in single choice mode with exactly one item
		/// checked.
		/// </summary>
		public int CheckedItemPosition { get { foreach (var i in checkedItems) return i; return InvalidPosition; } }
		public int CheckedItemCount => checkedItems.Count;
		public bool IsItemChecked (int position) => checkedItems.Contains (position);
		public void SetItemChecked (int position, bool value)
		{
			// Checks are recorded even when ChoiceMode is None, whereas Android ignores
			// setItemChecked in that mode.
			if (ChoiceMode == ChoiceMode.Single && value) checkedItems.Clear ();
			if (value) checkedItems.Add (position); else checkedItems.Remove (position);
		}
		public void ClearChoices () => checkedItems.Clear ();
		public bool FastScrollEnabled { get; set; }
		public bool SmoothScrollbarEnabled { get; set; }
		/// <summary>
		/// Empty body: nothing scrolls here, while Android smoothly scrolls the list to the
		/// position.
		/// </summary>
		public void SmoothScrollToPosition (int position) { }

		public override bool PerformItemClick (View view, int position, long id)
		{
			if (ChoiceMode == ChoiceMode.Single) SetItemChecked (position, true);
			else if (ChoiceMode == ChoiceMode.Multiple) SetItemChecked (position, !IsItemChecked (position));
			return base.PerformItemClick (view, position, id);
		}

		[Register ("android/widget/AbsListView$LayoutParams", DoNotGenerateAcw = true)]
		public new partial class LayoutParams : ViewGroup.LayoutParams
		{
			public LayoutParams (int w, int h) : base (w, h) { }
			public LayoutParams (ViewGroup.LayoutParams source) : base (source) { }
			protected LayoutParams (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		}
	}

	public enum ChoiceMode
	{
		None = 0,
		Single = 1,
		Multiple = 2,
		MultipleModal = 3,
	}

	[Register ("android/widget/ListView", DoNotGenerateAcw = true)]
	public partial class ListView : AbsListView
	{
		public ListView (Context context) : base (context) { }
		public ListView (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public ListView (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { }
		protected ListView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public global::Android.Graphics.Drawables.Drawable Divider { get; set; }
		public int DividerHeight { get; set; }
		/// <summary>
		/// Header and footer calls both have empty bodies, so the views are dropped and item
		/// positions are not shifted. Android instead adds them as extra rows and wraps the
		/// adapter.
		/// </summary>
		public void AddHeaderView (View v) { }
		public void AddFooterView (View v) { }
	}

	[Register ("android/widget/GridView", DoNotGenerateAcw = true)]
	public partial class GridView : AbsListView
	{
		public GridView (Context context) : base (context) { }
		public GridView (Context context, IAttributeSet attrs) : base (context, attrs) { }
		protected GridView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public int NumColumns { get; set; } = 1;
		public void SetNumColumns (int numColumns) => NumColumns = numColumns;
	}

	[Register ("android/widget/AbsSpinner", DoNotGenerateAcw = true)]
	public abstract partial class AbsSpinner : AdapterView<ISpinnerAdapter>
	{
		protected AbsSpinner (Context context) : base (context) { }
		protected AbsSpinner (Context context, IAttributeSet attrs) : base (context, attrs) { }
		protected AbsSpinner (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { }
		protected AbsSpinner (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		internal override bool SelectsFirst => true;
		public void SetSelection (int position, bool animate) => SetSelection (position);
	}

	[Register ("android/widget/Spinner", DoNotGenerateAcw = true)]
	public partial class Spinner : AbsSpinner
	{
		public Spinner (Context context) : base (context) { }
		public Spinner (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public Spinner (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { }
		protected Spinner (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public string Prompt { get; set; }
		public void SetPromptId (int promptId) => Prompt = Context.GetString (promptId);
		public bool PerformClickOpensDropDown => true;
	}
}

namespace Android.Database
{
	[Register ("android/database/DataSetObserver", DoNotGenerateAcw = true)]
	public abstract partial class DataSetObserver : global::Java.Lang.Object
	{
		protected DataSetObserver () { }
		protected DataSetObserver (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public virtual void OnChanged () { }
		public virtual void OnInvalidated () { }
	}

	public sealed class EmptyCursor : global::Java.Lang.Object, ICursor
	{
		readonly string [] columns;
		public EmptyCursor (string [] columns) { this.columns = columns ?? new string [0]; }
		public int Count => 0;
		public bool MoveToFirst () => false;
		public bool MoveToNext () => false;
		public int GetColumnIndex (string columnName) => Array.IndexOf (columns, columnName);
		public string GetString (int columnIndex) => throw new global::Java.Lang.IndexOutOfBoundsException ("Index 0 requested, with a size of 0");
		public long GetLong (int columnIndex) => throw new global::Java.Lang.IndexOutOfBoundsException ("Index 0 requested, with a size of 0");
		public void Close () { }
	}

	public interface ICursor : IJavaObject
	{
		int Count { get; }
		bool MoveToFirst ();
		bool MoveToNext ();
		int GetColumnIndex (string columnName);
		string GetString (int columnIndex);
		long GetLong (int columnIndex);
		void Close ();
	}
}
