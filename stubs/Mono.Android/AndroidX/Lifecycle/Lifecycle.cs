// Stand-in for the Android platform API (AndroidX.Lifecycle): a lifecycle holds its state and tells observers.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace AndroidX.Lifecycle
{
	public interface ILifecycleObserver : IJavaObject
	{
	}

	public interface ILifecycleOwner : IJavaObject
	{
		Lifecycle Lifecycle { get; }
	}

	public interface ILifecycleEventObserver : ILifecycleObserver
	{
		void OnStateChanged (ILifecycleOwner source, Lifecycle.Event e);
	}

	[Register ("androidx/lifecycle/Lifecycle", DoNotGenerateAcw = true)]
	public abstract partial class Lifecycle : global::Java.Lang.Object
	{
		protected Lifecycle () { }
		protected Lifecycle (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public abstract State CurrentState { get; }
		public abstract void AddObserver (ILifecycleObserver observer);
		public abstract void RemoveObserver (ILifecycleObserver observer);

		public sealed class State
		{
			readonly int order;
			readonly string name;
			State (int order, string name) { this.order = order; this.name = name; }
			public static State Destroyed { get; } = new State (0, "DESTROYED");
			public static State Initialized { get; } = new State (1, "INITIALIZED");
			public static State Created { get; } = new State (2, "CREATED");
			public static State Started { get; } = new State (3, "STARTED");
			public static State Resumed { get; } = new State (4, "RESUMED");
			public bool IsAtLeast (State state) => order >= state.order;
			public override string ToString () => name;
		}

		public sealed class Event
		{
			readonly string name;
			Event (string name) { this.name = name; }
			public static Event OnCreate { get; } = new Event ("ON_CREATE");
			public static Event OnStart { get; } = new Event ("ON_START");
			public static Event OnResume { get; } = new Event ("ON_RESUME");
			public static Event OnPause { get; } = new Event ("ON_PAUSE");
			public static Event OnStop { get; } = new Event ("ON_STOP");
			public static Event OnDestroy { get; } = new Event ("ON_DESTROY");
			public static Event OnAny { get; } = new Event ("ON_ANY");
			public override string ToString () => name;
		}
	}

	// The whole app's lifecycle; the host moves it with the activities.
	[Register ("androidx/lifecycle/ProcessLifecycleOwner", DoNotGenerateAcw = true)]
	public sealed partial class ProcessLifecycleOwner : global::Java.Lang.Object, ILifecycleOwner
	{
		static readonly ProcessLifecycleOwner instance = new ProcessLifecycleOwner ();
		ProcessLifecycleOwner () { Lifecycle = new LifecycleRegistry (this); }
		public static ILifecycleOwner Get () => instance;
		public Lifecycle Lifecycle { get; }
	}

	[Register ("androidx/lifecycle/LifecycleRegistry", DoNotGenerateAcw = true)]
	public partial class LifecycleRegistry : Lifecycle
	{
		readonly ILifecycleOwner owner;
		readonly List<ILifecycleObserver> observers = new List<ILifecycleObserver> ();
		State state = State.Initialized;

		public LifecycleRegistry (ILifecycleOwner provider) { owner = provider; }
		protected LifecycleRegistry (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public override State CurrentState => state;
		/// <summary>
		/// Android's registry replays events to a new observer up to the current state at once;
		/// this stub only adds it, so it hears nothing until the next event.
		/// </summary>
		public override void AddObserver (ILifecycleObserver observer) { if (!observers.Contains (observer)) observers.Add (observer); }
		public override void RemoveObserver (ILifecycleObserver observer) => observers.Remove (observer);

		public void HandleLifecycleEvent (Event e)
		{
			// Android ignores a move to the same state, throws on OnAny and sends every step
			// between states; here every call notifies with just the given event.
			if (e == Event.OnCreate || e == Event.OnStop) state = State.Created;
			else if (e == Event.OnStart || e == Event.OnPause) state = State.Started;
			else if (e == Event.OnResume) state = State.Resumed;
			else if (e == Event.OnDestroy) state = State.Destroyed;
			foreach (var o in observers.ToArray ())
				(o as ILifecycleEventObserver)?.OnStateChanged (owner, e);
		}
	}
}
