/*
 * Bridges the RendererFrameCallback interface across JNI in both directions. It covers filter
 * changes, per-frame notification with a SurfaceTexture plus an int and two floats, and texture
 * creation with an int. Outgoing calls pack their arguments into a stack-allocated JValue array in
 * declaration order and call the method through an ID cached per instance. Incoming calls from
 * Java go through the static n_ methods, whose delegates are built once and cached in static
 * fields. Object handles are mapped to managed peers without taking ownership, while primitive
 * arguments pass through unchanged.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Preview {

	[global::Android.Runtime.Register ("com/telvavo/cameraview/preview/RendererFrameCallback", DoNotGenerateAcw=true)]
	internal partial class IRendererFrameCallbackInvoker : global::Java.Lang.Object, global::Com.Telvavo.Cameraview.Preview.IRendererFrameCallback {
		/// <summary>
		/// Ties this wrapper type to the RendererFrameCallback Java interface; java_class_ref is
		/// the class handle that Validate checks handles against.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/preview/RendererFrameCallback", typeof (IRendererFrameCallbackInvoker));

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
			// Reports the wrapped object's concrete class, captured in the constructor, as the
			// threshold class.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global class reference created by the constructor and released by Dispose; all method
		/// IDs are looked up on it.
		/// </summary>
		IntPtr class_ref;

		public static new global::Com.Telvavo.Cameraview.Preview.IRendererFrameCallback? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Preview.IRendererFrameCallback> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// A handle whose Java object does not implement RendererFrameCallback is rejected with
			// an InvalidCastException carrying its real class name.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.telvavo.cameraview.preview.RendererFrameCallback"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Frees the class reference at most once and zeroes it, then lets the base dispose the
			// object reference itself.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate guards the handle before the base constructor, then the constructor swaps the
		/// temporary class reference for a lasting global one.
		/// </summary>
		public IRendererFrameCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_OnRendererFilterChanged_Lcom_telvavo_cameraview_filter_Filter_;
		#pragma warning disable 0169
		/// <summary>
		/// On first use, wraps n_OnRendererFilterChanged in a JNI-callable delegate and caches it
		/// for all later requests.
		/// </summary>
		static Delegate GetOnRendererFilterChanged_Lcom_telvavo_cameraview_filter_Filter_Handler ()
		{
			if (cb_OnRendererFilterChanged_Lcom_telvavo_cameraview_filter_Filter_ == null)
				cb_OnRendererFilterChanged_Lcom_telvavo_cameraview_filter_Filter_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnRendererFilterChanged_Lcom_telvavo_cameraview_filter_Filter_);
			return cb_OnRendererFilterChanged_Lcom_telvavo_cameraview_filter_Filter_;
		}

		/// <summary>
		/// Called from Java with a filter reference; both references stay owned by Java, and a null
		/// filter is forwarded as null.
		/// </summary>
		static void n_OnRendererFilterChanged_Lcom_telvavo_cameraview_filter_Filter_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Preview.IRendererFrameCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.IFilter> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnRendererFilterChanged (p0);
		}
		#pragma warning restore 0169

		IntPtr id_OnRendererFilterChanged_Lcom_telvavo_cameraview_filter_Filter_;
		public unsafe void OnRendererFilterChanged (global::Com.Telvavo.Cameraview.Filter.IFilter? p0)
		{
			// Resolves onRendererFilterChanged once per instance and keeps the ID; zero signals
			// that no lookup has happened yet.
			if (id_OnRendererFilterChanged_Lcom_telvavo_cameraview_filter_Filter_ == IntPtr.Zero)
				id_OnRendererFilterChanged_Lcom_telvavo_cameraview_filter_Filter_ = JNIEnv.GetMethodID (class_ref, "onRendererFilterChanged", "(Lcom/telvavo/cameraview/filter/Filter;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_OnRendererFilterChanged_Lcom_telvavo_cameraview_filter_Filter_, __args);
		}

		static Delegate? cb_OnRendererFrame_Landroid_graphics_SurfaceTexture_IFF;
		#pragma warning disable 0169
		/// <summary>
		/// Lazily builds and caches the four-argument delegate whose marshal type matches an
		/// object, an int and two floats.
		/// </summary>
		static Delegate GetOnRendererFrame_Landroid_graphics_SurfaceTexture_IFFHandler ()
		{
			if (cb_OnRendererFrame_Landroid_graphics_SurfaceTexture_IFF == null)
				cb_OnRendererFrame_Landroid_graphics_SurfaceTexture_IFF = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIFF_V) n_OnRendererFrame_Landroid_graphics_SurfaceTexture_IFF);
			return cb_OnRendererFrame_Landroid_graphics_SurfaceTexture_IFF;
		}

		/// <summary>
		/// The primitive arguments p1, p2 and p3 arrive already converted and are forwarded
		/// unchanged; only the SurfaceTexture reference needs mapping to a managed object.
		/// </summary>
		static void n_OnRendererFrame_Landroid_graphics_SurfaceTexture_IFF (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, float p2, float p3)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Preview.IRendererFrameCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.SurfaceTexture> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnRendererFrame (p0, p1, p2, p3);
		}
		#pragma warning restore 0169

		IntPtr id_OnRendererFrame_Landroid_graphics_SurfaceTexture_IFF;
		public unsafe void OnRendererFrame (global::Android.Graphics.SurfaceTexture? p0, int p1, float p2, float p3)
		{
			// The signature (Landroid/graphics/SurfaceTexture;IFF)V must match the Java method
			// exactly, in the order texture, int, float, float.
			if (id_OnRendererFrame_Landroid_graphics_SurfaceTexture_IFF == IntPtr.Zero)
				id_OnRendererFrame_Landroid_graphics_SurfaceTexture_IFF = JNIEnv.GetMethodID (class_ref, "onRendererFrame", "(Landroid/graphics/SurfaceTexture;IFF)V");
			// Four JValue slots on the stack, one per parameter, filled in the same order as the
			// JNI signature; the array lives only for this call.
			JValue* __args = stackalloc JValue [4];
			// A null SurfaceTexture is sent as a null reference; the numeric values are boxed into
			// JValue slots by their types.
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			__args [3] = new JValue (p3);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_OnRendererFrame_Landroid_graphics_SurfaceTexture_IFF, __args);
		}

		static Delegate? cb_OnRendererTextureCreated_I;
		#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate for n_OnRendererTextureCreated_I, which takes a single int, after
		/// creating it on the first request.
		/// </summary>
		static Delegate GetOnRendererTextureCreated_IHandler ()
		{
			if (cb_OnRendererTextureCreated_I == null)
				cb_OnRendererTextureCreated_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_OnRendererTextureCreated_I);
			return cb_OnRendererTextureCreated_I;
		}

		/// <summary>
		/// The int value is passed straight through to the managed implementation; there is no
		/// object to resolve apart from the receiver.
		/// </summary>
		static void n_OnRendererTextureCreated_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Preview.IRendererFrameCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnRendererTextureCreated (p0);
		}
		#pragma warning restore 0169

		IntPtr id_OnRendererTextureCreated_I;
		public unsafe void OnRendererTextureCreated (int p0)
		{
			// The onRendererTextureCreated ID is looked up with signature (I)V on the first call
			// and reused afterwards.
			if (id_OnRendererTextureCreated_I == IntPtr.Zero)
				id_OnRendererTextureCreated_I = JNIEnv.GetMethodID (class_ref, "onRendererTextureCreated", "(I)V");
			JValue* __args = stackalloc JValue [1];
			// A single int argument is wrapped in the one JValue slot and passed to the void Java
			// method.
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_OnRendererTextureCreated_I, __args);
		}
	}
}
