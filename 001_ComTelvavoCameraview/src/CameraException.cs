/*
 * Wraps a Java RuntimeException subclass so managed code can create, throw and inspect it through
 * JNI. Every Java call goes through the shared _members table, which holds the class reference and
 * looks up constructors and methods by their JNI signature strings. The three public constructors
 * each create a new Java object and bind this wrapper to it. The protected (IntPtr,
 * JniHandleOwnership) constructor only wraps an object that already exists. Reason and
 * IsUnrecoverable read values from the Java object, and each has a static handler pair that lets
 * Java call into a managed subclass overriding it.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraException']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/CameraException", DoNotGenerateAcw=true)]
	public partial class CameraException : global::Java.Lang.RuntimeException {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraException']/field[@name='REASON_UNKNOWN']"
		[Register ("REASON_UNKNOWN")]
		public const int ReasonUnknown = 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraException']/field[@name='REASON_FAILED_TO_CONNECT']"
		[Register ("REASON_FAILED_TO_CONNECT")]
		public const int ReasonFailedToConnect = 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraException']/field[@name='REASON_FAILED_TO_START_PREVIEW']"
		[Register ("REASON_FAILED_TO_START_PREVIEW")]
		public const int ReasonFailedToStartPreview = 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraException']/field[@name='REASON_DISCONNECTED']"
		[Register ("REASON_DISCONNECTED")]
		public const int ReasonDisconnected = 3;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraException']/field[@name='REASON_PICTURE_FAILED']"
		[Register ("REASON_PICTURE_FAILED")]
		public const int ReasonPictureFailed = 4;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraException']/field[@name='REASON_VIDEO_FAILED']"
		[Register ("REASON_VIDEO_FAILED")]
		public const int ReasonVideoFailed = 5;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraException']/field[@name='REASON_NO_CAMERA']"
		[Register ("REASON_NO_CAMERA")]
		public const int ReasonNoCamera = 6;

		/// <summary>
		/// Ties the Java class name to this managed type once per process; class_ref, the threshold
		/// properties, every constructor and both getters reach Java only through this instance.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/CameraException", typeof (global::Com.Telvavo.Cameraview.CameraException));

		/// <summary>
		/// Raw JNI handle of the Java class, shared by all instances; `new` hides the inherited
		/// member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdClass, reports the Java class and managed type this wrapper
		/// binds, which the runtime compares with an instance's actual type when it dispatches
		/// calls.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer states whether this wrapper takes over
		/// the given reference. No Java object is created here.
		/// </summary>
		protected CameraException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraException']/constructor[@name='CameraException' and count(parameter)=1]"
		[Register (".ctor", "(Ljava/lang/Throwable;)V", "")]
		public unsafe CameraException (global::Java.Lang.Throwable? cause) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Ljava/lang/Throwable;)V";

			// The base call leaves Handle at zero, so a non-zero Handle here means a Java object
			// is already bound to this wrapper; returning early avoids creating a second Java
			// instance.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null cause is sent as a null Java reference, so the Java constructor receives
				// a null Throwable.
				__args [0] = new JniArgumentValue ((cause == null) ? IntPtr.Zero : cause.Handle);
				// StartCreateInstance creates the Java object for this runtime type, SetHandle
				// makes this wrapper own the returned local reference, and FinishCreateInstance
				// completes construction. The handle must be set before the finish step because
				// that step acts on this wrapper.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Keeps the managed cause wrapper reachable until the JNI calls return, so its
				// Java reference cannot be released while only its raw handle is in use.
				global::System.GC.KeepAlive (cause);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraException']/constructor[@name='CameraException' and count(parameter)=2]"
		[Register (".ctor", "(Ljava/lang/Throwable;I)V", "")]
		public unsafe CameraException (global::Java.Lang.Throwable? cause, int reason) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Ljava/lang/Throwable;I)V";

			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((cause == null) ? IntPtr.Zero : cause.Handle);
				// Argument slots follow the signature (Throwable, int): slot 0 holds the cause and
				// slot 1 the reason. For example, (null, ReasonNoCamera) sends a null reference
				// and 6.
				__args [1] = new JniArgumentValue (reason);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (cause);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraException']/constructor[@name='CameraException' and count(parameter)=1]"
		[Register (".ctor", "(I)V", "")]
		public unsafe CameraException (int reason) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Uses the same creation steps with only an int argument; no managed object is passed,
			// so there is nothing to keep alive.
			const string __id = "(I)V";

			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (reason);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate that lets Java's getReason reach a managed override; it is created on first
		/// request and reused afterwards.
		/// </summary>
		static Delegate? cb_getReason;
		#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on Reason, so the runtime asks for it when it hooks up a
		/// managed subclass that overrides the property.
		/// </summary>
		static Delegate GetReasonHandler ()
		{
			if (cb_getReason == null)
				cb_getReason = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Reason);
			return cb_getReason;
		}

		/// <summary>
		/// Entry point from Java: finds the managed peer for the Java this reference without taking
		/// ownership of it, then returns that peer's Reason, which runs any managed override.
		/// </summary>
		static int n_Reason (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraException> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Reason;
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraException']/method[@name='getReason' and count(parameter)=0]"
		public virtual unsafe int Reason {
			[Register ("getReason", "()I", "GetReasonHandler")]
			get {
				const string __id = "getReason.()I";
				// Calls Java's getReason on this object. The result can be compared with the
				// Reason* constants above, which mirror the Java REASON_* fields 0 to 6.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Delegate that lets Java's isUnrecoverable reach a managed override, built lazily in the
		/// same way as cb_getReason.
		/// </summary>
		static Delegate? cb_isUnrecoverable;
		#pragma warning disable 0169
		static Delegate GetIsUnrecoverableHandler ()
		{
			if (cb_isUnrecoverable == null)
				cb_isUnrecoverable = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsUnrecoverable);
			return cb_isUnrecoverable;
		}

		/// <summary>
		/// Mirrors n_Reason for isUnrecoverable: it resolves the managed peer from the Java
		/// reference and returns the boolean from the managed property.
		/// </summary>
		static bool n_IsUnrecoverable (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraException> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsUnrecoverable;
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraException']/method[@name='isUnrecoverable' and count(parameter)=0]"
		public virtual unsafe bool IsUnrecoverable {
			[Register ("isUnrecoverable", "()Z", "GetIsUnrecoverableHandler")]
			get {
				const string __id = "isUnrecoverable.()Z";
				// Returns the Java object's isUnrecoverable result as a managed bool. A managed
				// override of this property replaces it for managed callers and, through the
				// handler above, for Java callers too.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}
	}

}
