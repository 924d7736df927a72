/*
 * Wraps a Java object that implements the FilterCameraPreview interface so managed code can call
 * it through JNI, and lets Java call into managed implementations of the same interface. The
 * constructor checks the handle's class, then keeps a global reference to the object's runtime
 * class. Each outgoing call looks up its method ID lazily against that class and invokes it on the
 * wrapped handle. The static n_ methods work in the other direction: they resolve the Java
 * receiver and arguments to managed peers and forward to the interface member. Dispose frees the
 * cached class reference before the base disposes the object handle.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Preview {

	[global::Android.Runtime.Register ("com/telvavo/cameraview/preview/FilterCameraPreview", DoNotGenerateAcw=true)]
	internal partial class IFilterCameraPreviewInvoker : global::Java.Lang.Object, global::Com.Telvavo.Cameraview.Preview.IFilterCameraPreview {
		/// <summary>
		/// Binds this type to the Java interface name; java_class_ref exposes that interface's
		/// class handle, which Validate tests against.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/preview/FilterCameraPreview", typeof (IFilterCameraPreviewInvoker));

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
			// Returns the wrapped object's concrete class captured in the constructor, not the
			// interface class held by _members.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference owned by this instance; it is zero before the constructor runs and
		/// again after Dispose.
		/// </summary>
		IntPtr class_ref;

		public static new global::Com.Telvavo.Cameraview.Preview.IFilterCameraPreview? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Preview.IFilterCameraPreview> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Rejects a handle whose object does not implement the interface, so a mismatched
			// handle fails here, with its Java class name in the message, rather than at the first
			// method call.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.telvavo.cameraview.preview.FilterCameraPreview"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The zero check plus the reset make repeated Dispose calls harmless, because the same
			// global reference is never deleted twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate runs inside the base-constructor argument, so an invalid handle throws before
		/// the base constructor ever receives it.
		/// </summary>
		public IFilterCameraPreviewInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference that is valid only in the current JNI frame;
			// it is promoted to a global reference so later calls can use it, and the local copy
			// is then freed.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_SetFilter_Lcom_telvavo_cameraview_filter_Filter_;
		#pragma warning disable 0169
		/// <summary>
		/// Builds the native-callable delegate for n_SetFilter on first request and returns the
		/// cached static instance afterwards.
		/// </summary>
		static Delegate GetSetFilter_Lcom_telvavo_cameraview_filter_Filter_Handler ()
		{
			if (cb_SetFilter_Lcom_telvavo_cameraview_filter_Filter_ == null)
				cb_SetFilter_Lcom_telvavo_cameraview_filter_Filter_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetFilter_Lcom_telvavo_cameraview_filter_Filter_);
			return cb_SetFilter_Lcom_telvavo_cameraview_filter_Filter_;
		}

		/// <summary>
		/// Runs when Java calls setFilter on a managed implementation; DoNotTransfer leaves both
		/// references owned by the JNI caller, and a null filter reference arrives as a null p0.
		/// </summary>
		static void n_SetFilter_Lcom_telvavo_cameraview_filter_Filter_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Preview.IFilterCameraPreview> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.IFilter> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetFilter (p0);
		}
		#pragma warning restore 0169

		IntPtr id_SetFilter_Lcom_telvavo_cameraview_filter_Filter_;
		public unsafe void SetFilter (global::Com.Telvavo.Cameraview.Filter.IFilter? p0)
		{
			// The method ID is resolved once per instance against class_ref and then reused;
			// IntPtr.Zero means it has not been looked up yet.
			if (id_SetFilter_Lcom_telvavo_cameraview_filter_Filter_ == IntPtr.Zero)
				id_SetFilter_Lcom_telvavo_cameraview_filter_Filter_ = JNIEnv.GetMethodID (class_ref, "setFilter", "(Lcom/telvavo/cameraview/filter/Filter;)V");
			JValue* __args = stackalloc JValue [1];
			// A null managed filter is sent to Java as a null reference rather than dereferenced.
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_SetFilter_Lcom_telvavo_cameraview_filter_Filter_, __args);
		}

		static Delegate? cb_GetCurrentFilter;
		#pragma warning disable 0169
		static Delegate GetGetCurrentFilterHandler ()
		{
			if (cb_GetCurrentFilter == null)
				cb_GetCurrentFilter = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCurrentFilter);
			return cb_GetCurrentFilter;
		}

		static IntPtr n_GetCurrentFilter (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Preview.IFilterCameraPreview> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle gives the Java caller a fresh local reference to the current
			// filter, or zero when it is null.
			return JNIEnv.ToLocalJniHandle (__this.CurrentFilter);
		}
		#pragma warning restore 0169

		IntPtr id_GetCurrentFilter;
		public unsafe global::Com.Telvavo.Cameraview.Filter.IFilter? CurrentFilter {
			get {
				if (id_GetCurrentFilter == IntPtr.Zero)
					id_GetCurrentFilter = JNIEnv.GetMethodID (class_ref, "getCurrentFilter", "()Lcom/telvavo/cameraview/filter/Filter;");
				// TransferLocalRef lets GetObject take ownership of the local reference returned
				// by getCurrentFilter, so it is released after wrapping; a null Java result yields
				// null.
				var __ret = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.IFilter> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_GetCurrentFilter), JniHandleOwnership.TransferLocalRef);
				return __ret;
			}
		}
	}
}
