// Stand-in for the Android platform API (Java.Interop runtime): the handle table. With no Java VM, a handle
// is a number the table hands out; it stands for a managed peer, a string or an array made by JNIEnv.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace Java.Interop
{
	// Managed peers are held weakly, as the runtime holds them: one that nothing managed refers to any more is
	// collected, and a later look-up by its handle makes a new wrapper. Strings and arrays handed to "Java" are
	// held until the table is told otherwise, since bound fields keep their handles.
	public static class PeerTable
	{
		static readonly Dictionary<IntPtr, object> table = new Dictionary<IntPtr, object> ();
		static long next = 0x1000;

		static object Wrap (object value) => value is IJavaPeerable ? new WeakReference (value) : value;
		static object Unwrap (object stored) => stored is WeakReference w ? w.Target : stored;

		public static IntPtr NewHandle (object value)
		{
			if (value == null)
				return IntPtr.Zero;
			var h = new IntPtr (Interlocked.Add (ref next, 4));
			lock (table)
				table [h] = Wrap (value);
			return h;
		}

		public static void Set (IntPtr handle, object value)
		{
			if (handle == IntPtr.Zero)
				return;
			lock (table) {
				table [handle] = Wrap (value);
				if (table.Count % 4096 == 0)
					Sweep ();
			}
		}

		static void Sweep ()
		{
			var dead = new List<IntPtr> ();
			foreach (var kv in table)
				if (kv.Value is WeakReference w && !w.IsAlive)
					dead.Add (kv.Key);
			foreach (var h in dead)
				table.Remove (h);
		}

		public static object Peek (IntPtr handle)
		{
			if (handle == IntPtr.Zero)
				return null;
			lock (table)
				return table.TryGetValue (handle, out var v) ? Unwrap (v) : null;
		}

		public static void Remove (IntPtr handle, object value)
		{
			lock (table)
				if (table.TryGetValue (handle, out var v) && ReferenceEquals (Unwrap (v), value))
					table.Remove (handle);
		}

		public static IntPtr HandleOf (object value)
		{
			switch (value) {
			case null: return IntPtr.Zero;
			case IJavaPeerable p: return p.PeerReference.Handle;
			default: return NewHandle (value);
			}
		}

		// The managed peer for a handle: the registered one when it fits, else a new wrapper of the asked
		// type (or of its Invoker) made through its (IntPtr, JniHandleOwnership) constructor.
		public static object GetObject (IntPtr handle, Type type)
		{
			if (handle == IntPtr.Zero)
				return null;
			var v = Peek (handle);
			if (v != null && (type == null || type.IsInstanceOfType (v)))
				return v;
			if (v is string s && type != null && type.IsAssignableFrom (typeof (Java.Lang.String)))
				return new Java.Lang.String (s);
			if (type == null)
				type = typeof (Java.Lang.Object);
			var concrete = ConcreteType (type);
			var ctor = concrete.GetConstructor (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
				new [] { typeof (IntPtr), typeof (global::Android.Runtime.JniHandleOwnership) }, null);
			if (ctor == null)
				throw new InvalidCastException ("No (IntPtr, JniHandleOwnership) constructor on " + concrete.FullName);
			var peer = ctor.Invoke (new object [] { handle, global::Android.Runtime.JniHandleOwnership.DoNotTransfer });
			return peer;
		}

		static Type ConcreteType (Type type)
		{
			if (!type.IsInterface && !type.IsAbstract)
				return type;
			var reg = type.GetCustomAttribute<global::Android.Runtime.RegisterAttribute> (false);
			Type invoker = null;
			if (reg != null && !string.IsNullOrEmpty (reg.Connector) && type.IsInterface)
				invoker = type.Assembly.GetType (reg.Connector.Split (',') [0].Trim ().Replace ('/', '+'), false);
			if (invoker == null) {
				var name = type.IsGenericType ? type.FullName.Substring (0, type.FullName.IndexOf ('`')) : type.FullName;
				invoker = type.Assembly.GetType (name + "Invoker", false);
			}
			if (invoker == null)
				throw new InvalidCastException ("No invoker for " + type.FullName);
			return invoker;
		}
	}

	// What the Java side does when it calls a native method of a managed peer: finds the member registered
	// under the Java name and signature, asks its connector for the marshal delegate and calls it with
	// handles. This is how the host delivers callbacks (listeners, lifecycle) to bound classes.
	public static class JniHost
	{
		// A Java object made on the Java side and handed to managed code: a new handle wrapped as T.
		public static T NewPeer<T> () where T : class, IJavaPeerable
			=> (T) PeerTable.GetObject (PeerTable.NewHandle (new object ()), typeof (T));

		public static object Invoke (IJavaPeerable target, string javaName, string signature, params object [] args)
		{
			for (var t = target.GetType (); t != null; t = t.BaseType) {
				var found = Find (t, target, javaName, signature, args);
				if (found.Item1)
					return found.Item2;
				foreach (var i in t.GetInterfaces ()) {
					found = Find (i, target, javaName, signature, args);
					if (found.Item1)
						return found.Item2;
				}
			}
			throw new MissingMethodException (target.GetType ().FullName, javaName + signature);
		}

		static (bool, object) Find (Type t, IJavaPeerable target, string javaName, string signature, object [] args)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			foreach (var m in t.GetMembers (all)) {
				var reg = m.GetCustomAttribute<global::Android.Runtime.RegisterAttribute> (false);
				if (reg == null || reg.Name != javaName || reg.Signature != signature || string.IsNullOrEmpty (reg.Connector))
					continue;
				var connector = reg.Connector.Split (':');
				var holder = t;
				if (connector.Length > 1) {
					var typeName = connector [1].Split (',') [0].Trim ().Replace ('/', '+');
					holder = t.Assembly.GetType (typeName, false) ?? t;
				}
				var get = holder.GetMethod (connector [0], all);
				if (get == null)
					continue;
				var del = (Delegate) get.Invoke (null, null);
				var call = new object [args.Length + 2];
				call [0] = IntPtr.Zero;
				call [1] = target.PeerReference.Handle;
				var ps = del.Method.GetParameters ();
				for (int i = 0; i < args.Length; i++) {
					var pt = ps [ps.Length - args.Length + i].ParameterType;
					call [i + 2] = pt == typeof (IntPtr) ? PeerTable.HandleOf (args [i]) : args [i];
				}
				var r = del.DynamicInvoke (call);
				if (r is IntPtr h && del.Method.ReturnType == typeof (IntPtr))
					r = PeerTable.Peek (h);
				return (true, r);
			}
			return (false, null);
		}
	}
}
