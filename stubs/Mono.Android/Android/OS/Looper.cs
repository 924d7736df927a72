// Stand-in for the Android platform API (Android.OS Looper/Handler): one UI loop, a thread of its own that runs
// the posted work in order. Work posted from the UI thread itself is queued behind the running item.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Android.Runtime;

namespace Android.OS
{
	[Register ("android/os/Looper", DoNotGenerateAcw = true)]
	public sealed class Looper : global::Java.Lang.Object
	{
		static readonly Lazy<Looper> main = new Lazy<Looper> (() => new Looper (true));
		[ThreadStatic] static Looper current;

		readonly BlockingCollection<Action> queue = new BlockingCollection<Action> ();
		readonly List<(DateTime When, Action Work, object Token)> delayed = new List<(DateTime, Action, object)> ();
		readonly Timer timer;

		public Looper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		Looper (bool start)
		{
			timer = new Timer (_ => Tick (), null, Timeout.Infinite, Timeout.Infinite);
			Thread = new Thread (Run) { IsBackground = true, Name = "main" };
			Thread.Start ();
		}

		public static Looper MainLooper => main.Value;
		public static Looper MyLooper () => current;
		/// <summary>
		/// Prepare and Loop do nothing here, so MyLooper stays null on every thread but the main
		/// loop's, unlike Android, where Prepare gives the calling thread its own looper.
		/// </summary>
		public static void Prepare () { }
		public static void Loop () { }

		public Thread Thread { get; }
		public bool IsCurrentThread => Thread.CurrentThread == Thread;

		void Run ()
		{
			current = this;
			foreach (var work in queue.GetConsumingEnumerable ()) {
				try {
					work ();
				} catch (Exception e) {
					// When Raise returns false, the error is only written out and the loop goes
					// on, whereas on Android an uncaught exception on the main thread ends the
					// app.
					if (!global::Android.Runtime.AndroidEnvironment.Raise (e))
						Console.Error.WriteLine ("Unhandled exception on the UI loop: " + e);
				}
			}
		}

		internal void Enqueue (Action work) => queue.Add (work);

		internal void EnqueueDelayed (Action work, long delayMillis, object token)
		{
			if (delayMillis <= 0) {
				Enqueue (work);
				return;
			}
			lock (delayed) {
				delayed.Add ((DateTime.UtcNow.AddMilliseconds (delayMillis), work, token));
				Schedule ();
			}
		}

		internal void Remove (object token)
		{
			lock (delayed)
				delayed.RemoveAll (d => Equals (d.Token, token));
		}

		void Schedule ()
		{
			if (delayed.Count == 0)
				return;
			var next = DateTime.MaxValue;
			foreach (var d in delayed)
				if (d.When < next) next = d.When;
			var ms = Math.Max (0, (long) (next - DateTime.UtcNow).TotalMilliseconds);
			timer.Change (ms, Timeout.Infinite);
		}

		void Tick ()
		{
			lock (delayed) {
				var now = DateTime.UtcNow;
				var due = delayed.FindAll (d => d.When <= now);
				delayed.RemoveAll (d => d.When <= now);
				foreach (var d in due)
					Enqueue (d.Work);
				Schedule ();
			}
		}

		// Runs the work on the UI loop and waits for it (the host uses this to drive lifecycles).
		public void RunAndWait (Action work)
		{
			if (IsCurrentThread) {
				work ();
				return;
			}
			Exception error = null;
			using (var done = new ManualResetEventSlim ()) {
				Enqueue (() => { try { work (); } catch (Exception e) { error = e; } finally { done.Set (); } });
				done.Wait ();
			}
			if (error != null)
				throw error;
		}
	}

	[Register ("android/os/Message", DoNotGenerateAcw = true)]
	public sealed class Message : global::Java.Lang.Object
	{
		public Message () { }
		public Message (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public int What { get; set; }
		public int Arg1 { get; set; }
		public int Arg2 { get; set; }
		public global::Java.Lang.Object Obj { get; set; }
		public Bundle Data { get; set; }
		public Handler Target { get; set; }
		public static Message Obtain () => new Message ();
		public static Message Obtain (Handler h, int what) => new Message { Target = h, What = what };
		public static Message Obtain (Handler h, int what, global::Java.Lang.Object obj) => new Message { Target = h, What = what, Obj = obj };
		public void SendToTarget () => Target?.SendMessage (this);
	}

	[Register ("android/os/Handler", DoNotGenerateAcw = true)]
	public partial class Handler : global::Java.Lang.Object
	{
		readonly Looper looper;
		readonly Action<Message> callback;

		/// <summary>
		/// On a thread with no looper this falls back to the main looper, where Android throws a
		/// RuntimeException asking for Looper.prepare.
		/// </summary>
		public Handler () : this (Looper.MyLooper () ?? Looper.MainLooper) { }
		public Handler (Looper looper) { this.looper = looper ?? Looper.MainLooper; }
		public Handler (Action<Message> handler) : this () { callback = handler; }
		public Handler (Looper looper, Action<Message> handler) : this (looper) { callback = handler; }
		protected Handler (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { looper = Looper.MainLooper; }

		public Looper Looper => looper;

		public bool Post (Action action) { looper.Enqueue (action); return true; }
		public bool Post (global::Java.Lang.IRunnable r) { looper.Enqueue (r.Run); return true; }
		public bool PostDelayed (Action action, long delayMillis) { looper.EnqueueDelayed (action, delayMillis, action); return true; }
		public bool PostDelayed (global::Java.Lang.IRunnable r, long delayMillis) { looper.EnqueueDelayed (r.Run, delayMillis, r); return true; }
		public void RemoveCallbacks (global::Java.Lang.IRunnable r) => looper.Remove (r);
		public void RemoveCallbacks (Action action) => looper.Remove (action);
		/// <summary>
		/// Does nothing, while Android removes the pending callbacks and messages posted with that
		/// token, or all of them for null.
		/// </summary>
		public void RemoveCallbacksAndMessages (global::Java.Lang.Object token) { }

		public bool SendMessage (Message msg) { msg.Target = this; looper.Enqueue (() => DispatchMessage (msg)); return true; }
		public bool SendEmptyMessage (int what) => SendMessage (new Message { What = what });
		public bool SendMessageDelayed (Message msg, long delayMillis) { msg.Target = this; looper.EnqueueDelayed (() => DispatchMessage (msg), delayMillis, msg); return true; }
		public bool SendEmptyMessageDelayed (int what, long delayMillis) => SendMessageDelayed (new Message { What = what }, delayMillis);
		public Message ObtainMessage (int what) => new Message { Target = this, What = what };
		public Message ObtainMessage (int what, global::Java.Lang.Object obj) => new Message { Target = this, What = what, Obj = obj };

		public virtual void DispatchMessage (Message msg)
		{
			if (callback != null)
				callback (msg);
			else
				HandleMessage (msg);
		}

		public virtual void HandleMessage (Message msg) { }
	}
}
