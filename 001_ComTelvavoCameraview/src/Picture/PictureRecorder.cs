/*
 * Binds an abstract Java picture recorder and its result listener interface to managed types. A
 * recorder is built from a result stub and a listener. Take is abstract and dispatched virtually:
 * a managed subclass overrides it and Java reaches that override through n_Take, while
 * PictureRecorderInvoker forwards Take to the Java implementation when a Java-created recorder
 * reaches managed code. The listener binding also works both ways: IPictureResultListenerInvoker
 * calls a Java listener from managed code, and its n_ methods let Java deliver shutter and result
 * callbacks to a managed listener. IsTakingPicture always runs the Java base implementation, not
 * an override.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Picture {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.picture']/class[@name='PictureRecorder']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/picture/PictureRecorder", DoNotGenerateAcw=true)]
	public abstract partial class PictureRecorder : global::Java.Lang.Object {
		// Metadata.xml XPath interface reference: path="/api/package[@name='com.telvavo.cameraview.picture']/interface[@name='PictureRecorder.PictureResultListener']"
		[Register ("com/telvavo/cameraview/picture/PictureRecorder$PictureResultListener", "", "Com.Telvavo.Cameraview.Picture.PictureRecorder/IPictureResultListenerInvoker")]
		public interface IPictureResultListener : IJavaObject, IJavaPeerable {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.picture']/interface[@name='PictureRecorder.PictureResultListener']/method[@name='onPictureShutter' and count(parameter)=1]"
			[Register ("onPictureShutter", "(Z)V", "GetOnPictureShutter_ZHandler:Com.Telvavo.Cameraview.Picture.PictureRecorder/IPictureResultListenerInvoker, Com.TelvaVo.CameraView")]
			void OnPictureShutter (bool didPlaySound);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.picture']/interface[@name='PictureRecorder.PictureResultListener']/method[@name='onPictureResult' and count(parameter)=2]"
			[Register ("onPictureResult", "(Lcom/telvavo/cameraview/PictureResult$Stub;Ljava/lang/Exception;)V", "GetOnPictureResult_Lcom_telvavo_cameraview_PictureResult_Stub_Ljava_lang_Exception_Handler:Com.Telvavo.Cameraview.Picture.PictureRecorder/IPictureResultListenerInvoker, Com.TelvaVo.CameraView")]
			void OnPictureResult (global::Com.Telvavo.Cameraview.PictureResult.Stub? result, global::Java.Lang.Exception? error);
		}

		[global::Android.Runtime.Register ("com/telvavo/cameraview/picture/PictureRecorder$PictureResultListener", DoNotGenerateAcw=true)]
		internal partial class IPictureResultListenerInvoker : global::Java.Lang.Object, global::Com.Telvavo.Cameraview.Picture.PictureRecorder.IPictureResultListener {
			/// <summary>
			/// Binds this invoker to the nested Java listener interface once per type;
			/// java_class_ref below supplies that interface's class for Validate.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/picture/PictureRecorder$PictureResultListener", typeof (IPictureResultListenerInvoker));

			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				// Returns the cached class of the wrapped instance rather than the interface
				// class, so method lookups resolve against the implementing type.
				get { return class_ref; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Global class reference held for this wrapper's lifetime; created in the constructor
			/// and released in Dispose.
			/// </summary>
			IntPtr class_ref;

			public static new global::Com.Telvavo.Cameraview.Picture.PictureRecorder.IPictureResultListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Picture.PictureRecorder.IPictureResultListener> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				// Checked before the base constructor stores the handle, so an object that is not
				// a listener throws InvalidCastException instead of becoming a wrapper.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.telvavo.cameraview.picture.PictureRecorder.PictureResultListener"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// Resetting to zero after the delete means a repeated Dispose does not free the
				// reference a second time.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IPictureResultListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// The class comes back as a local reference; it is promoted to a global one so it
				// outlives the current JNI frame, and the local one is freed immediately.
				IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate? cb_onPictureShutter_Z;
			#pragma warning disable 0169
			static Delegate GetOnPictureShutter_ZHandler ()
			{
				// The delegate is created on the first request and the same instance is returned
				// for every later registration.
				if (cb_onPictureShutter_Z == null)
					cb_onPictureShutter_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_OnPictureShutter_Z);
				return cb_onPictureShutter_Z;
			}

			static void n_OnPictureShutter_Z (IntPtr jnienv, IntPtr native__this, bool didPlaySound)
			{
				// Finds the managed listener behind the Java receiver; DoNotTransfer leaves the
				// caller's reference untouched.
				var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Picture.PictureRecorder.IPictureResultListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.OnPictureShutter (didPlaySound);
			}
			#pragma warning restore 0169

			IntPtr id_onPictureShutter_Z;
			public unsafe void OnPictureShutter (bool didPlaySound)
			{
				if (id_onPictureShutter_Z == IntPtr.Zero)
					id_onPictureShutter_Z = JNIEnv.GetMethodID (class_ref, "onPictureShutter", "(Z)V");
				JValue* __args = stackalloc JValue [1];
				// The bool is marshalled as a Java boolean, the Z in the signature.
				__args [0] = new JValue (didPlaySound);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onPictureShutter_Z, __args);
			}

			static Delegate? cb_onPictureResult_Lcom_telvavo_cameraview_PictureResult_Stub_Ljava_lang_Exception_;
			#pragma warning disable 0169
			static Delegate GetOnPictureResult_Lcom_telvavo_cameraview_PictureResult_Stub_Ljava_lang_Exception_Handler ()
			{
				if (cb_onPictureResult_Lcom_telvavo_cameraview_PictureResult_Stub_Ljava_lang_Exception_ == null)
					cb_onPictureResult_Lcom_telvavo_cameraview_PictureResult_Stub_Ljava_lang_Exception_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnPictureResult_Lcom_telvavo_cameraview_PictureResult_Stub_Ljava_lang_Exception_);
				return cb_onPictureResult_Lcom_telvavo_cameraview_PictureResult_Stub_Ljava_lang_Exception_;
			}

			static void n_OnPictureResult_Lcom_telvavo_cameraview_PictureResult_Stub_Ljava_lang_Exception_ (IntPtr jnienv, IntPtr native__this, IntPtr native_result, IntPtr native_error)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Picture.PictureRecorder.IPictureResultListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Either handle may be zero, in which case GetObject yields null, so the managed
				// listener must accept a null result or a null error.
				var result = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.PictureResult.Stub> (native_result, JniHandleOwnership.DoNotTransfer);
				var error = global::Java.Lang.Object.GetObject<global::Java.Lang.Exception> (native_error, JniHandleOwnership.DoNotTransfer);
				__this.OnPictureResult (result, error);
			}
			#pragma warning restore 0169

			IntPtr id_onPictureResult_Lcom_telvavo_cameraview_PictureResult_Stub_Ljava_lang_Exception_;
			public unsafe void OnPictureResult (global::Com.Telvavo.Cameraview.PictureResult.Stub? result, global::Java.Lang.Exception? error)
			{
				if (id_onPictureResult_Lcom_telvavo_cameraview_PictureResult_Stub_Ljava_lang_Exception_ == IntPtr.Zero)
					id_onPictureResult_Lcom_telvavo_cameraview_PictureResult_Stub_Ljava_lang_Exception_ = JNIEnv.GetMethodID (class_ref, "onPictureResult", "(Lcom/telvavo/cameraview/PictureResult$Stub;Ljava/lang/Exception;)V");
				JValue* __args = stackalloc JValue [2];
				// Null managed values become zero handles, which Java receives as null.
				__args [0] = new JValue ((result == null) ? IntPtr.Zero : result.Handle);
				__args [1] = new JValue ((error == null) ? IntPtr.Zero : error.Handle);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onPictureResult_Lcom_telvavo_cameraview_PictureResult_Stub_Ljava_lang_Exception_, __args);
			}
		}

		/// <summary>
		/// Member cache for the Java recorder class, used by the constructor and IsTakingPicture to
		/// find and invoke Java members.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/picture/PictureRecorder", typeof (global::Com.Telvavo.Cameraview.Picture.PictureRecorder));

		/// <summary>
		/// The new modifier hides the inherited class_ref; this one always returns the Java
		/// recorder class, never the class of a particular instance.
		/// </summary>
		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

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
		/// Used when an existing Java recorder is wrapped; the transfer mode decides whether this
		/// peer takes over the given reference.
		/// </summary>
		protected PictureRecorder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.picture']/class[@name='PictureRecorder']/constructor[@name='PictureRecorder' and count(parameter)=2]"
		[Register (".ctor", "(Lcom/telvavo/cameraview/PictureResult$Stub;Lcom/telvavo/cameraview/picture/PictureRecorder$PictureResultListener;)V", "")]
		public unsafe PictureRecorder (global::Com.Telvavo.Cameraview.PictureResult.Stub? stub, global::Com.Telvavo.Cameraview.Picture.PictureRecorder.IPictureResultListener? listener) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Lcom/telvavo/cameraview/PictureResult$Stub;Lcom/telvavo/cameraview/picture/PictureRecorder$PictureResultListener;)V";

			// If a handle is already attached, the Java side created this object first, so no
			// second Java instance is constructed.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((stub == null) ? IntPtr.Zero : stub.Handle);
				__args [1] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : listener.Handle);
				// StartCreateInstance chooses the Java class from the runtime managed type, so a
				// managed subclass gets its own Java counterpart; SetHandle then takes ownership
				// of the returned local reference.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// FinishCreateInstance runs the Java constructor with the same stub and listener
				// if StartCreateInstance only allocated the object, now that the handle is
				// attached to this peer.
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Keeps both arguments reachable until Java has used their handles; if either
				// wrapper were collected mid-call, its reference could be freed too early.
				global::System.GC.KeepAlive (stub);
				global::System.GC.KeepAlive (listener);
			}
		}

		static Delegate? cb_take;
		#pragma warning disable 0169
		static Delegate GetTakeHandler ()
		{
			// Creates the delegate Java uses to reach a managed Take override on the first request
			// and caches it.
			if (cb_take == null)
				cb_take = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Take);
			return cb_take;
		}

		static void n_Take (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed recorder behind the Java receiver and calls its Take, so a managed
			// subclass's override runs.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Picture.PictureRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Take ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.picture']/class[@name='PictureRecorder']/method[@name='take' and count(parameter)=0]"
		[Register ("take", "()V", "GetTakeHandler")]
		public abstract void Take ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.picture']/class[@name='PictureRecorder']/method[@name='isTakingPicture' and count(parameter)=0]"
		public unsafe bool IsTakingPicture {
			[Register ("isTakingPicture", "()Z", "")]
			get {
				// The id is the Java method name joined to its JNI signature; the member cache
				// resolves the method ID from it and keeps it.
				const string __id = "isTakingPicture.()Z";
				// Nonvirtual: this always runs the Java base-class isTakingPicture even when a
				// Java subclass overrides it; null means no arguments.
				var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}
	}

	[global::Android.Runtime.Register ("com/telvavo/cameraview/picture/PictureRecorder", DoNotGenerateAcw=true)]
	internal partial class PictureRecorderInvoker : global::Com.Telvavo.Cameraview.Picture.PictureRecorder {
		/// <summary>
		/// Gives the abstract recorder a concrete managed type, so a Java recorder of unknown
		/// concrete class can still be wrapped when it reaches managed code.
		/// </summary>
		public PictureRecorderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Separate member cache keyed to this invoker type rather than to the abstract recorder.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/picture/PictureRecorder", typeof (PictureRecorderInvoker));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.picture']/class[@name='PictureRecorder']/method[@name='take' and count(parameter)=0]"
		[Register ("take", "()V", "GetTakeHandler")]
		public override unsafe void Take ()
		{
			const string __id = "take.()V";
			// Virtual dispatch, so the Java object's own take implementation runs.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}
	}

}
