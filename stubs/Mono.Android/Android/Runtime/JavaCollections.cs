// Stand-in for the Android platform API (Android.Runtime Java collections): lists and sets handed to "Java"
// are kept in the handle table and read back from it.
using System;
using System.Collections;
using System.Collections.Generic;
using Java.Interop;

namespace Android.Runtime
{
	[Register ("java/util/ArrayList", DoNotGenerateAcw = true)]
	public class JavaList : global::Java.Lang.Object, IList
	{
		protected readonly List<object> items;
		public JavaList () { items = new List<object> (); }
		public JavaList (IEnumerable items) { this.items = new List<object> (); foreach (var i in items) this.items.Add (i); }
		/// <summary>
		/// Copies what the handle's stored value holds at construction, so later changes on either
		/// side are not shared; Xamarin.Android's JavaList reads and writes the Java list itself.
		/// </summary>
		public JavaList (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer | JniHandleOwnership.DoNotRegister)
		{
			items = new List<object> ();
			if (PeerTable.Peek (handle) is IEnumerable e)
				foreach (var i in e) items.Add (i);
		}

		public static IList FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			var v = PeerTable.Peek (handle);
			return v == null ? null : v as IList ?? new JavaList ((IEnumerable) v);
		}

		public static IntPtr ToLocalJniHandle (IList items)
		{
			if (items == null) return IntPtr.Zero;
			return items is IJavaObject o ? o.Handle : new JavaList (items).Handle;
		}

		public object this [int index] { get => items [index]; set => items [index] = value; }
		public bool IsFixedSize => false;
		public bool IsReadOnly => false;
		public int Count => items.Count;
		public bool IsSynchronized => false;
		public object SyncRoot => items;
		public int Add (object value) { items.Add (value); return items.Count - 1; }
		public void Clear () => items.Clear ();
		public bool Contains (object value) => items.Contains (value);
		public void CopyTo (Array array, int index) => ((ICollection) items).CopyTo (array, index);
		public IEnumerator GetEnumerator () => items.GetEnumerator ();
		public int IndexOf (object value) => items.IndexOf (value);
		public void Insert (int index, object value) => items.Insert (index, value);
		public void Remove (object value) => items.Remove (value);
		public void RemoveAt (int index) => items.RemoveAt (index);
		public int Size () => items.Count;
	}

	[Register ("java/util/ArrayList", DoNotGenerateAcw = true)]
	public class JavaList<T> : JavaList, IList<T>
	{
		public JavaList () { }
		public JavaList (IEnumerable<T> items) : base (items) { }
		public JavaList (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		public static new IList<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			var v = PeerTable.Peek (handle);
			return v == null ? null : v as IList<T> ?? new JavaList<T> (Cast ((IEnumerable) v));
		}

		static IEnumerable<T> Cast (IEnumerable e) { foreach (var i in e) yield return (T) i; }

		public static IntPtr ToLocalJniHandle (IList<T> items)
		{
			if (items == null) return IntPtr.Zero;
			return items is IJavaObject o ? o.Handle : new JavaList<T> (items).Handle;
		}

		public new T this [int index] { get => (T) items [index]; set => items [index] = value; }
		public void Add (T item) => items.Add (item);
		public bool Contains (T item) => items.Contains (item);
		public void CopyTo (T [] array, int arrayIndex) { for (int i = 0; i < items.Count; i++) array [arrayIndex + i] = (T) items [i]; }
		public int IndexOf (T item) => items.IndexOf (item);
		public void Insert (int index, T item) => items.Insert (index, item);
		public bool Remove (T item) => items.Remove (item);
		public new IEnumerator<T> GetEnumerator () { foreach (var i in items) yield return (T) i; }
	}

	[Register ("java/util/Collection", DoNotGenerateAcw = true)]
	public class JavaCollection : JavaList, ICollection
	{
		public JavaCollection () { }
		public JavaCollection (IEnumerable items) : base (items) { }
		public JavaCollection (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		public static new ICollection FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			var v = PeerTable.Peek (handle);
			return v == null ? null : v as ICollection ?? new JavaCollection ((IEnumerable) v);
		}

		public static IntPtr ToLocalJniHandle (ICollection items)
		{
			if (items == null) return IntPtr.Zero;
			return items is IJavaObject o ? o.Handle : new JavaCollection (items).Handle;
		}
	}

	[Register ("java/util/Collection", DoNotGenerateAcw = true)]
	public class JavaCollection<T> : JavaList<T>, ICollection<T>
	{
		public JavaCollection () { }
		public JavaCollection (IEnumerable<T> items) : base (items) { }
		public JavaCollection (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		public static new ICollection<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			var v = PeerTable.Peek (handle);
			return v == null ? null : v as ICollection<T> ?? new JavaCollection<T> (Cast ((IEnumerable) v));
		}

		static IEnumerable<T> Cast (IEnumerable e) { foreach (var i in e) yield return (T) i; }

		public static IntPtr ToLocalJniHandle (ICollection<T> items)
		{
			if (items == null) return IntPtr.Zero;
			return items is IJavaObject o ? o.Handle : new JavaCollection<T> (items).Handle;
		}
	}

	[Register ("java/util/HashSet", DoNotGenerateAcw = true)]
	public class JavaSet : JavaCollection
	{
		public JavaSet () { }
		/// <summary>
		/// Duplicates are dropped only here: Add, Insert and the handle constructor keep them,
		/// unlike a Java HashSet, which never holds one element twice.
		/// </summary>
		public JavaSet (IEnumerable items) { foreach (var i in items) if (!Contains (i)) Add (i); }
		public JavaSet (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		public static new ICollection FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			var v = PeerTable.Peek (handle);
			return v == null ? null : v as ICollection ?? new JavaSet ((IEnumerable) v);
		}

		public static new IntPtr ToLocalJniHandle (ICollection items)
		{
			if (items == null) return IntPtr.Zero;
			return items is IJavaObject o ? o.Handle : new JavaSet (items).Handle;
		}
	}

	[Register ("java/util/HashSet", DoNotGenerateAcw = true)]
	public class JavaSet<T> : JavaCollection<T>
	{
		public JavaSet () { }
		public JavaSet (IEnumerable<T> items) { foreach (var i in items) if (!Contains (i)) Add (i); }
		public JavaSet (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		public static new ICollection<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			var v = PeerTable.Peek (handle);
			return v == null ? null : v as ICollection<T> ?? new JavaSet<T> (Cast ((IEnumerable) v));
		}

		static IEnumerable<T> Cast (IEnumerable e) { foreach (var i in e) yield return (T) i; }

		public static new IntPtr ToLocalJniHandle (ICollection<T> items)
		{
			if (items == null) return IntPtr.Zero;
			return items is IJavaObject o ? o.Handle : new JavaSet<T> (items).Handle;
		}
	}

	public sealed class JavaArray<T> : JavaList<T>
	{
		public JavaArray (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
		public JavaArray (IEnumerable<T> items) : base (items) { }

		public static new IList<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			var v = PeerTable.Peek (handle);
			return v == null ? null : v as IList<T> ?? new JavaArray<T> (handle, transfer);
		}

		public static new IntPtr ToLocalJniHandle (IList<T> value)
			=> value == null ? IntPtr.Zero : PeerTable.NewHandle (new List<T> (value).ToArray ());
	}
}
