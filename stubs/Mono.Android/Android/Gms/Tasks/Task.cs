// Stand-in for the Android platform API (Android.Gms.Tasks, Google Play services tasks): a task completes once
// with a result or an exception and then tells its listeners.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Gms.Tasks
{
	public interface IOnCompleteListener : IJavaObject { void OnComplete (Task task); }
	public interface IOnSuccessListener : IJavaObject { void OnSuccess (global::Java.Lang.Object result); }
	public interface IOnFailureListener : IJavaObject { void OnFailure (global::Java.Lang.Exception e); }
	public interface IOnCanceledListener : IJavaObject { void OnCanceled (); }

	[Register ("com/google/android/gms/tasks/Task", DoNotGenerateAcw = true)]
	public abstract partial class Task : global::Java.Lang.Object
	{
		protected Task () { }
		protected Task (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public abstract bool IsComplete { get; }
		public abstract bool IsSuccessful { get; }
		public abstract bool IsCanceled { get; }
		public abstract global::Java.Lang.Object Result { get; }
		public abstract global::Java.Lang.Exception Exception { get; }
		public abstract Task AddOnCompleteListener (IOnCompleteListener listener);
		public abstract Task AddOnSuccessListener (IOnSuccessListener listener);
		public abstract Task AddOnFailureListener (IOnFailureListener listener);
		public virtual Task AddOnCanceledListener (IOnCanceledListener listener) => this;
	}

	sealed class CompletionTask : Task
	{
		readonly List<Action> pending = new List<Action> ();
		bool complete, canceled;
		global::Java.Lang.Object result;
		global::Java.Lang.Exception exception;

		public override bool IsComplete { get { lock (pending) return complete; } }
		public override bool IsSuccessful { get { lock (pending) return complete && !canceled && exception == null; } }
		public override bool IsCanceled { get { lock (pending) return canceled; } }
		public override global::Java.Lang.Object Result {
			get {
				lock (pending) {
					if (!complete) throw new global::Java.Lang.IllegalStateException ("Task is not yet complete");
					if (exception != null) throw new RuntimeExecutionException (exception);
					return result;
				}
			}
		}
		public override global::Java.Lang.Exception Exception { get { lock (pending) return exception; } }

		/// <summary>
		/// Listeners run synchronously. If the task is already complete they run at once on the
		/// calling thread; otherwise they run on whichever thread calls TryComplete. Play services
		/// instead calls them on the main application thread.
		/// </summary>
		Task When (Action a)
		{
			lock (pending) {
				if (!complete) { pending.Add (a); return this; }
			}
			a ();
			return this;
		}

		public override Task AddOnCompleteListener (IOnCompleteListener listener) => When (() => listener.OnComplete (this));
		public override Task AddOnSuccessListener (IOnSuccessListener listener) => When (() => { if (IsSuccessful) listener.OnSuccess (result); });
		public override Task AddOnFailureListener (IOnFailureListener listener) => When (() => { if (exception != null) listener.OnFailure (exception); });
		public override Task AddOnCanceledListener (IOnCanceledListener listener) => When (() => { if (canceled) listener.OnCanceled (); });

		internal bool TryComplete (global::Java.Lang.Object result, global::Java.Lang.Exception exception, bool canceled)
		{
			Action [] run;
			lock (pending) {
				if (complete) return false;
				complete = true;
				this.result = result;
				this.exception = exception;
				this.canceled = canceled;
				run = pending.ToArray ();
				pending.Clear ();
			}
			foreach (var a in run) a ();
			return true;
		}
	}

	[Register ("com/google/android/gms/tasks/TaskCompletionSource", DoNotGenerateAcw = true)]
	public partial class TaskCompletionSource : global::Java.Lang.Object
	{
		readonly CompletionTask task = new CompletionTask ();
		public TaskCompletionSource () { }
		protected TaskCompletionSource (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public Task Task => task;
		public void SetResult (global::Java.Lang.Object result) { if (!task.TryComplete (result, null, false)) throw new global::Java.Lang.IllegalStateException ("Task is already complete"); }
		public bool TrySetResult (global::Java.Lang.Object result) => task.TryComplete (result, null, false);
		public void SetException (global::Java.Lang.Exception e) { if (!task.TryComplete (null, e, false)) throw new global::Java.Lang.IllegalStateException ("Task is already complete"); }
		public bool TrySetException (global::Java.Lang.Exception e) => task.TryComplete (null, e, false);
	}

	[Register ("com/google/android/gms/tasks/RuntimeExecutionException", DoNotGenerateAcw = true)]
	public partial class RuntimeExecutionException : global::Java.Lang.RuntimeException
	{
		public RuntimeExecutionException (global::Java.Lang.Throwable cause) : base (cause) { }
		protected RuntimeExecutionException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}
}
