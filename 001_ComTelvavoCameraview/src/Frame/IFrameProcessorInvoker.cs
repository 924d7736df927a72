/*
 * Lets managed code call a Java object that implements the FrameProcessor interface, and lets Java
 * calls on a managed implementer reach managed code. The constructor checks the handle's type and
 * keeps a global reference to the object's own class. Process uses that reference to look up and
 * cache the Java method ID, then calls it. Calls from Java arrive through the static n_ method,
 * which finds the managed peer and forwards the wrapped Frame. Dispose frees the class reference
 * and then lets the base release the object handle.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Frame {

	[global::Android.Runtime.Register ("com/telvavo/cameraview/frame/FrameProcessor", DoNotGenerateAcw=true)]
	internal partial class IFrameProcessorInvoker : global::Java.Lang.Object, global::Com.Telvavo.Cameraview.Frame.IFrameProcessor {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/frame/FrameProcessor", typeof (IFrameProcessorInvoker));

		/// <summary>
		/// Handle of the FrameProcessor interface class itself, used only to test incoming handles;
		/// class_ref below holds the object's concrete class instead.
		/// </summary>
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
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		IntPtr class_ref;

		public static new global::Com.Telvavo.Cameraview.Frame.IFrameProcessor? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Frame.IFrameProcessor> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Validate runs as the base constructor's argument, so a handle to an object that does
			// not implement FrameProcessor is rejected before any wrapper takes ownership of it.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.telvavo.cameraview.frame.FrameProcessor"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing after the delete makes a second Dispose skip DeleteGlobalRef instead of
			// freeing the same reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IFrameProcessorInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is valid only in the current JNI
			// frame. It is promoted to a global one so it outlives this constructor, and the local
			// one is dropped at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_Process_Lcom_telvavo_cameraview_frame_Frame_;
		#pragma warning disable 0169
		static Delegate GetProcess_Lcom_telvavo_cameraview_frame_Frame_Handler ()
		{
			// The wrapper delegate is built once and kept in a static field, so every lookup
			// returns the same instance and it stays reachable while Java may call through it.
			if (cb_Process_Lcom_telvavo_cameraview_frame_Frame_ == null)
				cb_Process_Lcom_telvavo_cameraview_frame_Frame_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Process_Lcom_telvavo_cameraview_frame_Frame_);
			return cb_Process_Lcom_telvavo_cameraview_frame_Frame_;
		}

		static void n_Process_Lcom_telvavo_cameraview_frame_Frame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Both handles are borrowed from Java (DoNotTransfer), so the wrappers never delete
			// them; a zero Frame handle yields a null p0.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Frame.IFrameProcessor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Frame.Frame> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Process (p0);
		}
		#pragma warning restore 0169

		IntPtr id_Process_Lcom_telvavo_cameraview_frame_Frame_;
		public unsafe void Process (global::Com.Telvavo.Cameraview.Frame.Frame? p0)
		{
			// Looked up on the object's concrete class on the first call and reused afterwards;
			// the field is per instance, so each wrapper does its own single lookup.
			if (id_Process_Lcom_telvavo_cameraview_frame_Frame_ == IntPtr.Zero)
				id_Process_Lcom_telvavo_cameraview_frame_Frame_ = JNIEnv.GetMethodID (class_ref, "process", "(Lcom/telvavo/cameraview/frame/Frame;)V");
			JValue* __args = stackalloc JValue [1];
			// A null frame is sent as a zero handle, which Java receives as null.
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_Process_Lcom_telvavo_cameraview_frame_Frame_, __args);
		}
	}
}
