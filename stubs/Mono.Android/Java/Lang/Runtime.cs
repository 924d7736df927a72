// Stand-in for the Android platform API (Java.Lang helpers): Character, Math, Runtime, JavaSystem, Thread,
// iterables.
using System;
using Android.Runtime;

namespace Java.Lang
{
	public static class Character
	{
		public static bool IsLetter (char ch) => char.IsLetter (ch);
		public static bool IsDigit (char ch) => char.IsDigit (ch);
		public static bool IsLetterOrDigit (char ch) => char.IsLetterOrDigit (ch);
		public static bool IsWhitespace (char ch) => char.IsWhiteSpace (ch);
		public static bool IsUpperCase (char ch) => char.IsUpper (ch);
		public static bool IsLowerCase (char ch) => char.IsLower (ch);
		public static char ToUpperCase (char ch) => char.ToUpperInvariant (ch);
		public static char ToLowerCase (char ch) => char.ToLowerInvariant (ch);
	}

	public static class Math
	{
		public static double ToDegrees (double angrad) => angrad * 180.0 / System.Math.PI;
		public static double ToRadians (double angdeg) => angdeg * System.Math.PI / 180.0;
	}

	public static class JavaSystem
	{
		public static long CurrentTimeMillis () => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds ();
		public static long NanoTime () => global::Android.OS.SystemClock.ElapsedRealtimeNanos ();
		/// <summary>
		/// Only four keys get fixed answers and every other key gives null, whereas Java returns
		/// its real system properties.
		/// </summary>
		public static string GetProperty (string key) => key switch { "line.separator" => "\n", "file.separator" => "/", "java.vm.version" => "2.1.0", "os.arch" => System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString ().ToLowerInvariant (), _ => null };
		public static void Gc () => GC.Collect ();
	}

	[Register ("java/lang/Runtime", DoNotGenerateAcw = true)]
	public partial class Runtime : Object
	{
		static readonly Runtime current = new Runtime ();
		Runtime () { }
		protected Runtime (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public static Runtime GetRuntime () => current;
		public int AvailableProcessors () => System.Environment.ProcessorCount;
		/// <summary>
		/// These figures come from the .NET garbage-collected heap, not the Java heap that
		/// Android's Runtime reports on.
		/// </summary>
		public long TotalMemory () => GC.GetTotalMemory (false) + GC.GetGCMemoryInfo ().FragmentedBytes;
		public long FreeMemory () => System.Math.Max (0, TotalMemory () - GC.GetTotalMemory (false));
		public long MaxMemory () => GC.GetGCMemoryInfo ().TotalAvailableMemoryBytes;
		public void Gc () => GC.Collect ();
		public void Exit (int status) => System.Environment.Exit (status);
	}

	[Register ("java/lang/Thread", DoNotGenerateAcw = true)]
	public partial class Thread : Object, IRunnable
	{
		readonly System.Threading.Thread thread;
		readonly Action action;
		/// <summary>
		/// Threads are made as background threads, whereas a Java thread is non-daemon unless it is
		/// made from a daemon thread.
		/// </summary>
		public Thread () { thread = new System.Threading.Thread (Run) { IsBackground = true }; }
		public Thread (Action runnable) : this () { action = runnable; }
		public Thread (IRunnable runnable) : this () { action = runnable.Run; }
		protected Thread (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public virtual void Run () => action?.Invoke ();
		public void Start () => thread.Start ();
		public void Join () => thread.Join ();
		public bool IsAlive => thread.IsAlive;
		public string Name { get => thread.Name; set => thread.Name = value; }
		public void Interrupt () => thread.Interrupt ();
		public static void Sleep (long millis) => System.Threading.Thread.Sleep ((int) millis);
		/// <summary>
		/// Each call returns a new, unstarted Thread, not the thread that is calling, unlike Java.
		/// </summary>
		public static Thread CurrentThread () => new Thread ();
	}

	public interface IIterable : global::Android.Runtime.IJavaObject
	{
		global::Java.Util.IIterator Iterator ();
	}
}

namespace Java.Util
{
	public interface IIterator : IJavaObject
	{
		bool HasNext { get; }
		global::Java.Lang.Object Next ();
		void Remove ();
	}

	// A Java Iterable over managed items: walk it with Iterator() or foreach.
	public sealed class JavaIterable<T> : global::Java.Lang.Object, global::Java.Lang.IIterable, System.Collections.Generic.IEnumerable<T> where T : global::Java.Lang.Object
	{
		readonly System.Collections.Generic.List<T> items;
		public JavaIterable (System.Collections.Generic.IEnumerable<T> items) { this.items = new System.Collections.Generic.List<T> (items); }
		public IIterator Iterator () => new Iter (items);
		public System.Collections.Generic.IEnumerator<T> GetEnumerator () => items.GetEnumerator ();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator () => items.GetEnumerator ();

		sealed class Iter : global::Java.Lang.Object, IIterator
		{
			readonly System.Collections.Generic.List<T> items;
			int next;
			public Iter (System.Collections.Generic.List<T> items) { this.items = items; }
			public bool HasNext => next < items.Count;
			public global::Java.Lang.Object Next () => next < items.Count ? items [next++] : throw new NoSuchElementException ();
			public void Remove () { if (next == 0) throw new global::Java.Lang.IllegalStateException (); items.RemoveAt (--next); }
		}
	}

	[Register ("java/util/NoSuchElementException", DoNotGenerateAcw = true)]
	public partial class NoSuchElementException : global::Java.Lang.RuntimeException
	{
		public NoSuchElementException () { }
		public NoSuchElementException (string message) : base (message) { }
		protected NoSuchElementException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}
}
