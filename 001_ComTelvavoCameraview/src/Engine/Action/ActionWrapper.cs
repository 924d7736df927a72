/*
 * Exposes the Java class com/telvavo/cameraview/engine/action/ActionWrapper to managed code as an
 * abstract BaseAction whose Action property maps to Java's getAction. Calls run both ways. When
 * Java calls getAction on an object backed by a managed subclass, the runtime uses
 * GetGetActionHandler to reach n_GetAction, which finds the managed peer and returns its Action.
 * ActionWrapperInvoker covers Java objects that have no managed subclass, and it invokes getAction
 * on the Java side through JNI. Each type keeps its own static _members, which caches the JNI
 * class and method lookups.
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
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/action/ActionWrapper", DoNotGenerateAcw=true)]
	public abstract class ActionWrapper : global::Com.Telvavo.Cameraview.Engine.Action.BaseAction {

		/// <summary>
		/// Holds the cached JNI lookups for this type, and class_ref, ThresholdClass, ThresholdType
		/// and the constructor all read from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/action/ActionWrapper", typeof (ActionWrapper));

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


		/// <summary>
		/// Wraps a Java reference that already exists, and transfer decides whether this peer takes
		/// ownership of the handle.
		/// </summary>
		protected ActionWrapper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe ActionWrapper () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means the base constructor already bound this peer to a Java
			// object, so creating another one would leave two Java objects for one peer.
			if (Handle != IntPtr.Zero)
				return;

			// The three calls must run in this order: find the Java class for the runtime type,
			// which may be a managed subclass, then adopt the new local reference, then run the
			// Java no-argument constructor.
			var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// This delegate is created on the first request and reused on every later Java callback.
		/// </summary>
		static Delegate? cb_getAction;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on the Action getter names this method, and that is how the
		/// runtime finds the callback to bind to Java's getAction.
		/// </summary>
		static Delegate GetGetActionHandler ()
		{
			if (cb_getAction == null)
				cb_getAction = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAction);
			return cb_getAction;
		}

		static IntPtr n_GetAction (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the Java caller still owns native__this.
			var __this = GetObject<ActionWrapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A fresh local reference is handed back to Java as the return value.
			return JNIEnv.ToLocalJniHandle (__this.Action);
		}
#pragma warning restore 0169

		public abstract global::Com.Telvavo.Cameraview.Engine.Action.BaseAction Action {
			[Register ("getAction", "()Lcom/telvavo/cameraview/engine/action/BaseAction;", "GetGetActionHandler")]
			get;
		}

	}

	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/action/ActionWrapper", DoNotGenerateAcw=true)]
	internal class ActionWrapperInvoker : ActionWrapper {
		public ActionWrapperInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/action/ActionWrapper", typeof (ActionWrapperInvoker));

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public override unsafe global::Com.Telvavo.Cameraview.Engine.Action.BaseAction Action {
			[Register ("getAction", "()Lcom/telvavo/cameraview/engine/action/BaseAction;", "GetGetActionHandler")]
			get {
				const string __id = "getAction.()Lcom/telvavo/cameraview/engine/action/BaseAction;";
		
			// The call dispatches virtually on the Java object, so whatever getAction its Java
			// class defines is the one that runs.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// The wrapper takes over the returned local reference, and the ! asserts that
			// getAction does not return null.
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.BaseAction> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

	}
}
