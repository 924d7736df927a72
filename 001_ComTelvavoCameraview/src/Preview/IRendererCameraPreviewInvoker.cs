/*
 * Lets managed code drive a Java RendererCameraPreview object, registering and unregistering
 * RendererFrameCallback listeners on it through JNI, and lets Java drive a managed implementation
 * the same way. Construction validates the handle against the interface class and keeps a global
 * reference to the object's actual class. The lazily looked-up method IDs are resolved against
 * that class. Managed callers pass a callback's Handle, while Java callers enter through the
 * static n_ methods, which map the raw references back to managed peers before forwarding. The
 * class reference lives until Dispose, which frees it before the base releases the object.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Preview {

	[global::Android.Runtime.Register ("com/telvavo/cameraview/preview/RendererCameraPreview", DoNotGenerateAcw=true)]
	internal partial class IRendererCameraPreviewInvoker : global::Java.Lang.Object, global::Com.Telvavo.Cameraview.Preview.IRendererCameraPreview {
		/// <summary>
		/// Peer metadata keyed to the RendererCameraPreview interface name; java_class_ref reads
		/// the interface's class handle from it for the instance check in Validate.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/preview/RendererCameraPreview", typeof (IRendererCameraPreviewInvoker));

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
			// Supplies the object's real runtime class from class_ref, rather than the interface
			// class, as the threshold for this peer.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Owned global reference to the wrapped object's class; every method-ID lookup below
		/// depends on it being set, so methods must not be called after Dispose.
		/// </summary>
		IntPtr class_ref;

		public static new global::Com.Telvavo.Cameraview.Preview.IRendererCameraPreview? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Preview.IRendererCameraPreview> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// If the Java object does not implement RendererCameraPreview, this throws
			// InvalidCastException naming the actual Java class, before any wrapper state is
			// built.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.telvavo.cameraview.preview.RendererCameraPreview"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Deletes the global class reference only when one is held and then clears the field,
			// so a second Dispose does nothing extra before delegating to the base.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// The handle passes through Validate before the base constructor stores it, and the class
		/// lookup runs only after the base has taken the handle.
		/// </summary>
		public IRendererCameraPreviewInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			// A global reference is needed because the local one from GetObjectClass expires with
			// the JNI frame; the local reference is deleted right away so frames with many
			// wrappers do not exhaust the local table.
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_AddRendererFrameCallback_Lcom_telvavo_cameraview_preview_RendererFrameCallback_;
		#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate for n_AddRendererFrameCallback on the first request and hands back
		/// the same cached static delegate on later requests.
		/// </summary>
		static Delegate GetAddRendererFrameCallback_Lcom_telvavo_cameraview_preview_RendererFrameCallback_Handler ()
		{
			if (cb_AddRendererFrameCallback_Lcom_telvavo_cameraview_preview_RendererFrameCallback_ == null)
				cb_AddRendererFrameCallback_Lcom_telvavo_cameraview_preview_RendererFrameCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddRendererFrameCallback_Lcom_telvavo_cameraview_preview_RendererFrameCallback_);
			return cb_AddRendererFrameCallback_Lcom_telvavo_cameraview_preview_RendererFrameCallback_;
		}

		/// <summary>
		/// Java-to-managed path for addRendererFrameCallback: the receiver and the callback are
		/// looked up as managed peers without taking ownership of their references, then passed to
		/// the managed implementation.
		/// </summary>
		static void n_AddRendererFrameCallback_Lcom_telvavo_cameraview_preview_RendererFrameCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Preview.IRendererCameraPreview> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Preview.IRendererFrameCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AddRendererFrameCallback (p0);
		}
		#pragma warning restore 0169

		IntPtr id_AddRendererFrameCallback_Lcom_telvavo_cameraview_preview_RendererFrameCallback_;
		public unsafe void AddRendererFrameCallback (global::Com.Telvavo.Cameraview.Preview.IRendererFrameCallback? p0)
		{
			// Looks up addRendererFrameCallback with its exact JNI signature on first use; a
			// signature mismatch would fail at this lookup, not at compile time.
			if (id_AddRendererFrameCallback_Lcom_telvavo_cameraview_preview_RendererFrameCallback_ == IntPtr.Zero)
				id_AddRendererFrameCallback_Lcom_telvavo_cameraview_preview_RendererFrameCallback_ = JNIEnv.GetMethodID (class_ref, "addRendererFrameCallback", "(Lcom/telvavo/cameraview/preview/RendererFrameCallback;)V");
			JValue* __args = stackalloc JValue [1];
			// Only the callback's Java handle crosses JNI; a null callback becomes a null Java
			// reference.
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_AddRendererFrameCallback_Lcom_telvavo_cameraview_preview_RendererFrameCallback_, __args);
		}

		static Delegate? cb_RemoveRendererFrameCallback_Lcom_telvavo_cameraview_preview_RendererFrameCallback_;
		#pragma warning disable 0169
		/// <summary>
		/// Same lazy, cached delegate creation as for the add method, here for
		/// n_RemoveRendererFrameCallback.
		/// </summary>
		static Delegate GetRemoveRendererFrameCallback_Lcom_telvavo_cameraview_preview_RendererFrameCallback_Handler ()
		{
			if (cb_RemoveRendererFrameCallback_Lcom_telvavo_cameraview_preview_RendererFrameCallback_ == null)
				cb_RemoveRendererFrameCallback_Lcom_telvavo_cameraview_preview_RendererFrameCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RemoveRendererFrameCallback_Lcom_telvavo_cameraview_preview_RendererFrameCallback_);
			return cb_RemoveRendererFrameCallback_Lcom_telvavo_cameraview_preview_RendererFrameCallback_;
		}

		/// <summary>
		/// Removal from Java resolves the same kind of peers as the add path, so a managed
		/// implementation receives the managed wrapper of the callback Java passed.
		/// </summary>
		static void n_RemoveRendererFrameCallback_Lcom_telvavo_cameraview_preview_RendererFrameCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Preview.IRendererCameraPreview> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Preview.IRendererFrameCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RemoveRendererFrameCallback (p0);
		}
		#pragma warning restore 0169

		IntPtr id_RemoveRendererFrameCallback_Lcom_telvavo_cameraview_preview_RendererFrameCallback_;
		public unsafe void RemoveRendererFrameCallback (global::Com.Telvavo.Cameraview.Preview.IRendererFrameCallback? p0)
		{
			// Separate cached ID for removeRendererFrameCallback, resolved once per instance like
			// the add method's ID.
			if (id_RemoveRendererFrameCallback_Lcom_telvavo_cameraview_preview_RendererFrameCallback_ == IntPtr.Zero)
				id_RemoveRendererFrameCallback_Lcom_telvavo_cameraview_preview_RendererFrameCallback_ = JNIEnv.GetMethodID (class_ref, "removeRendererFrameCallback", "(Lcom/telvavo/cameraview/preview/RendererFrameCallback;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			// Removal is keyed by the Java object behind p0.Handle, so the callback passed here
			// needs to wrap the same Java object that was added.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_RemoveRendererFrameCallback_Lcom_telvavo_cameraview_preview_RendererFrameCallback_, __args);
		}
	}
}
