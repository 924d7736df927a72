// Stand-in for the Android platform API (Java.Util.Concurrent and Java.Util collections used by bindings).
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Java.Util.Concurrent
{
	public interface ICallable : IJavaObject
	{
		global::Java.Lang.Object Call ();
	}

	public interface IExecutor : IJavaObject
	{
		void Execute (global::Java.Lang.IRunnable command);
	}
}

namespace Java.Util
{
	[Register ("java/util/ArrayDeque", DoNotGenerateAcw = true)]
	public partial class ArrayDeque : global::Java.Lang.Object
	{
		readonly LinkedList<global::Java.Lang.Object> items = new LinkedList<global::Java.Lang.Object> ();
		public ArrayDeque () { }
		protected ArrayDeque (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public int Size () => items.Count;
		public bool IsEmpty => items.Count == 0;
		/// <summary>
		/// Add, AddFirst and AddLast all take null here, while Java's ArrayDeque throws
		/// NullPointerException for a null element.
		/// </summary>
		public bool Add (global::Java.Lang.Object e) { items.AddLast (e); return true; }
		public void AddFirst (global::Java.Lang.Object e) => items.AddFirst (e);
		public void AddLast (global::Java.Lang.Object e) => items.AddLast (e);
		public global::Java.Lang.Object PeekFirst () => items.First?.Value;
		public global::Java.Lang.Object PeekLast () => items.Last?.Value;
		public global::Java.Lang.Object PollFirst () { var v = items.First?.Value; if (items.Count > 0) items.RemoveFirst (); return v; }
		public global::Java.Lang.Object PollLast () { var v = items.Last?.Value; if (items.Count > 0) items.RemoveLast (); return v; }
		public void Clear () => items.Clear ();
	}
}
