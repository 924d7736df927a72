/*
 * Calls the static methods sequence, together and timeout on the Java class
 * com/telvavo/cameraview/engine/action/Actions to build a combined BaseAction from other actions.
 * Each call wraps the Java result as a managed BaseAction, which may be null. Sequence and
 * Together marshal their params array into a new Java array and pass it. Afterwards they copy the
 * elements back and free the local reference in a finally block. Every method calls GC.KeepAlive
 * on its managed arguments, so their Java handles stay valid until the JNI call has returned.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;
using static Java.Interop.JniEnvironment;

namespace Com.Telvavo.Cameraview.Engine.Action {
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/action/Actions", DoNotGenerateAcw=true)]
	public class Actions : global::Java.Lang.Object {

		/// <summary>
		/// Caches the JNI lookups for the Java Actions class, and both the static calls and the
		/// constructor go through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/action/Actions", typeof (Actions));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}


		protected Actions (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe Actions () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A peer that already has a handle is bound to an existing Java object, so no second
			// object is created.
			if (Handle != IntPtr.Zero)
				return;

			var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		[global::Android.Runtime.Register ("sequence", "([Lcom/telvavo/cameraview/engine/action/BaseAction;)Lcom/telvavo/cameraview/engine/action/BaseAction;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Engine.Action.BaseAction? Sequence (params global::Com.Telvavo.Cameraview.Engine.Action.BaseAction?[]? actions)
		{
			// Builds a Java BaseAction array from the managed array, which can also be empty or
			// null because actions is nullable.
			IntPtr native_actions = JNIEnv.NewArray (actions);
			try {
				// The single argument slot is allocated on the stack, which avoids a heap
				// allocation for each call.
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_actions);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("sequence.([Lcom/telvavo/cameraview/engine/action/BaseAction;)Lcom/telvavo/cameraview/engine/action/BaseAction;", __args);
				// The returned local reference is adopted by the wrapper, and a null Java result
				// gives null, hence the nullable return type.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.BaseAction> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs only for a non-null managed array: CopyArray writes the Java array's
				// elements back into actions so the caller sees any element the Java side
				// replaced, and then the local array reference is deleted.
				if (actions != null) {
					JNIEnv.CopyArray (native_actions, actions);
					JNIEnv.DeleteLocalRef (native_actions);
				}
				// Keeps the array, and with it the peers of its elements, reachable until the JNI
				// call has finished.
				GC.KeepAlive (actions);
			}
		}

		[global::Android.Runtime.Register ("timeout", "(JLcom/telvavo/cameraview/engine/action/BaseAction;)Lcom/telvavo/cameraview/engine/action/BaseAction;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Engine.Action.BaseAction? Timeout (long timeoutMillis, global::Com.Telvavo.Cameraview.Engine.Action.BaseAction? action)
		{
			try {
				var __args = stackalloc JniArgumentValue [2];
				// Passed as a Java long, matching the J in the signature.
				__args [0] = new JniArgumentValue (timeoutMillis);
				// A null action is sent to Java as a null reference.
				__args [1] = new JniArgumentValue ((action == null) ? IntPtr.Zero : ((global::Android.Runtime.IJavaObject) action).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("timeout.(JLcom/telvavo/cameraview/engine/action/BaseAction;)Lcom/telvavo/cameraview/engine/action/BaseAction;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.BaseAction> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps action alive so its handle cannot be released while the Java call is still
				// reading it.
				GC.KeepAlive (action);
			}
		}

		[global::Android.Runtime.Register ("together", "([Lcom/telvavo/cameraview/engine/action/BaseAction;)Lcom/telvavo/cameraview/engine/action/BaseAction;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Engine.Action.BaseAction? Together (params global::Com.Telvavo.Cameraview.Engine.Action.BaseAction?[]? actions)
		{
			// Marshals the array exactly as Sequence does, and the only difference is that this
			// one calls the Java method together.
			IntPtr native_actions = JNIEnv.NewArray (actions);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_actions);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("together.([Lcom/telvavo/cameraview/engine/action/BaseAction;)Lcom/telvavo/cameraview/engine/action/BaseAction;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.BaseAction> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Sequence's copy-back and cleanup are repeated here, and they apply only when a
				// non-null managed array was passed.
				if (actions != null) {
					JNIEnv.CopyArray (native_actions, actions);
					JNIEnv.DeleteLocalRef (native_actions);
				}
				GC.KeepAlive (actions);
			}
		}

	}
}
