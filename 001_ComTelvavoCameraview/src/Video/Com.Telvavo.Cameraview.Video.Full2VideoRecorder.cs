/*
 * Exposes the Java class com/telvavo/cameraview/video/Full2VideoRecorder, a FullVideoRecorder
 * built from a Camera2Engine and a string camera id, to managed code over JNI. Each Java method it
 * wraps has three parts: a managed member that invokes the Java method through the shared _members
 * table, a static n_ entry point through which Java calls back into managed code, and a handler
 * getter that lazily creates and caches the delegate for that entry point. Besides
 * ApplyVideoSource and GetCamcorderProfile it exposes InputSurface and CreateInputSurface, which
 * return an Android Surface or null. The nested PrepareException wraps a Java exception class of
 * the same name and has only the handle constructor the runtime uses.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Video
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.video']/class[@name='Full2VideoRecorder']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/video/Full2VideoRecorder", DoNotGenerateAcw=true)]
	public class Full2VideoRecorder : global::Com.Telvavo.Cameraview.Video.FullVideoRecorder {
		/// <summary>
		/// JNI lookup table for this Java class; all members of Full2VideoRecorder resolve through
		/// it, while the nested PrepareException keeps a separate table of its own.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/video/Full2VideoRecorder", typeof (Full2VideoRecorder));

		/// <summary>
		/// The `new` modifier hides the base class_ref so this name yields Full2VideoRecorder's JNI
		/// class handle.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// These three overrides return this class's own table, class handle and managed type in
		/// place of the base class values, so lookups and the runtime's type checks refer to
		/// Full2VideoRecorder.
		/// </summary>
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
		/// Wraps an existing Java object for the runtime; transfer decides who owns the passed
		/// reference.
		/// </summary>
		protected Full2VideoRecorder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.video']/class[@name='Full2VideoRecorder']/constructor[@name='Full2VideoRecorder' and count(parameter)=2 and parameter[1][@type='com.telvavo.cameraview.engine.Camera2Engine'] and parameter[2][@type='java.lang.String']]"
		[Register (".ctor", "(Lcom/telvavo/cameraview/engine/Camera2Engine;Ljava/lang/String;)V", "")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1422:This call site is reachable on all platforms. 'Camera2Engine' is unsupported on: 'android' 21.0 and later", Justification = "Constructor is only called if instantiated.")]
		public unsafe Full2VideoRecorder (global::Com.Telvavo.Cameraview.Engine.Camera2Engine engine, string? cameraId) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When a Java peer is already bound, the constructor returns at once and creates no
			// second Java instance.
			if (Handle != IntPtr.Zero)
				return;

			// The Java String is created before the try so the finally block can always delete it,
			// whether construction succeeds or throws.
			IntPtr native_cameraId = JNIEnv.NewString (cameraId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((engine == null) ? IntPtr.Zero : ((global::Java.Lang.Object) engine).Handle);
				__args [1] = new JniArgumentValue (native_cameraId);
				// StartCreateInstance obtains the Java object for the runtime type from GetType(),
				// SetHandle binds it to this wrapper and takes over the local reference, and
				// FinishCreateInstance completes construction; the signature string must be
				// identical in both calls.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/telvavo/cameraview/engine/Camera2Engine;Ljava/lang/String;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/telvavo/cameraview/engine/Camera2Engine;Ljava/lang/String;)V", this, __args);
			} finally {
				// Deleting the local reference to the camera id string frees only this JNI frame's
				// reference, and KeepAlive holds engine until its handle has been used.
				JNIEnv.DeleteLocalRef (native_cameraId);
				global::System.GC.KeepAlive (engine);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to getInputSurface, created on first request.
		/// </summary>
		static Delegate? cb_getInputSurface;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the InputSurface getter; after the first call it
		/// returns the cached delegate.
		/// </summary>
		static Delegate GetGetInputSurfaceHandler ()
		{
			if (cb_getInputSurface == null)
				cb_getInputSurface = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetInputSurface);
			return cb_getInputSurface;
		}

		/// <summary>
		/// Finds the managed wrapper for native__this, reads InputSurface (so a managed override
		/// runs) and returns the result to Java as a new local reference.
		/// </summary>
		static IntPtr n_GetInputSurface (IntPtr jnienv, IntPtr native__this)
		{
			Full2VideoRecorder __this = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Video.Full2VideoRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.InputSurface);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video']/class[@name='Full2VideoRecorder']/method[@name='getInputSurface' and count(parameter)=0]"
		public virtual unsafe global::Android.Views.Surface? InputSurface {
			[Register ("getInputSurface", "()Landroid/view/Surface;", "GetGetInputSurfaceHandler")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1422:This call site is reachable on all platforms. 'Camera2Engine' is unsupported on: 'android' 21.0 and later", Justification = "Method is only called if managed instance is initialized.")]
			get {
				// The key joins the Java method name and its no-argument signature; with no
				// parameters, null is passed in place of an argument array.
				const string __id = "getInputSurface.()Landroid/view/Surface;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Unlike GetCamcorderProfile, there is no ! here, so a null Java result comes back
				// as a null Surface, as the nullable type allows.
				return global::Java.Lang.Object.GetObject<global::Android.Views.Surface> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to applyVideoSource on this class.
		/// </summary>
		static Delegate? cb_applyVideoSource_Lcom_telvavo_cameraview_VideoResult_Stub_Landroid_media_MediaRecorder_;
#pragma warning disable 0169
		static Delegate GetApplyVideoSource_Lcom_telvavo_cameraview_VideoResult_Stub_Landroid_media_MediaRecorder_Handler ()
		{
			if (cb_applyVideoSource_Lcom_telvavo_cameraview_VideoResult_Stub_Landroid_media_MediaRecorder_ == null)
				cb_applyVideoSource_Lcom_telvavo_cameraview_VideoResult_Stub_Landroid_media_MediaRecorder_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_ApplyVideoSource_Lcom_telvavo_cameraview_VideoResult_Stub_Landroid_media_MediaRecorder_);
			return cb_applyVideoSource_Lcom_telvavo_cameraview_VideoResult_Stub_Landroid_media_MediaRecorder_;
		}

		/// <summary>
		/// Java-side entry: wraps this, stub and mediaRecorder without taking over their references
		/// and calls the virtual ApplyVideoSource; the ! operators do not stop a null from passing
		/// through.
		/// </summary>
		static void n_ApplyVideoSource_Lcom_telvavo_cameraview_VideoResult_Stub_Landroid_media_MediaRecorder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_stub, IntPtr native_mediaRecorder)
		{
			Full2VideoRecorder __this = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Video.Full2VideoRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.VideoResult.Stub? stub = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.VideoResult.Stub> (native_stub, JniHandleOwnership.DoNotTransfer);
			global::Android.Media.MediaRecorder? mediaRecorder = global::Java.Lang.Object.GetObject<global::Android.Media.MediaRecorder> (native_mediaRecorder, JniHandleOwnership.DoNotTransfer);
			__this.ApplyVideoSource (stub!, mediaRecorder!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video']/class[@name='Full2VideoRecorder']/method[@name='applyVideoSource' and count(parameter)=2 and parameter[1][@type='com.telvavo.cameraview.VideoResult.Stub'] and parameter[2][@type='android.media.MediaRecorder']]"
		[Register ("applyVideoSource", "(Lcom/telvavo/cameraview/VideoResult$Stub;Landroid/media/MediaRecorder;)V", "GetApplyVideoSource_Lcom_telvavo_cameraview_VideoResult_Stub_Landroid_media_MediaRecorder_Handler")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1422:This call site is reachable on all platforms. 'Camera2Engine' is unsupported on: 'android' 21.0 and later", Justification = "Method is only called if managed instance is initialized.")]
		protected override unsafe void ApplyVideoSource (global::Com.Telvavo.Cameraview.VideoResult.Stub? stub, global::Android.Media.MediaRecorder? mediaRecorder)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((stub == null) ? IntPtr.Zero : ((global::Java.Lang.Object) stub).Handle);
				__args [1] = new JniArgumentValue ((mediaRecorder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mediaRecorder).Handle);
				// Invokes the Java applyVideoSource with both handles; null arguments are passed
				// as null references.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("applyVideoSource.(Lcom/telvavo/cameraview/VideoResult$Stub;Landroid/media/MediaRecorder;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (stub);
				// Both KeepAlive calls hold the arguments until the call has returned.
				global::System.GC.KeepAlive (mediaRecorder);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to createInputSurface.
		/// </summary>
		static Delegate? cb_createInputSurface_Lcom_telvavo_cameraview_VideoResult_Stub_;
#pragma warning disable 0169
		static Delegate GetCreateInputSurface_Lcom_telvavo_cameraview_VideoResult_Stub_Handler ()
		{
			if (cb_createInputSurface_Lcom_telvavo_cameraview_VideoResult_Stub_ == null)
				cb_createInputSurface_Lcom_telvavo_cameraview_VideoResult_Stub_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateInputSurface_Lcom_telvavo_cameraview_VideoResult_Stub_);
			return cb_createInputSurface_Lcom_telvavo_cameraview_VideoResult_Stub_;
		}

		/// <summary>
		/// Calls the managed CreateInputSurface with the wrapped stub and returns its Surface to
		/// Java as a new local reference.
		/// </summary>
		static IntPtr n_CreateInputSurface_Lcom_telvavo_cameraview_VideoResult_Stub_ (IntPtr jnienv, IntPtr native__this, IntPtr native_stub)
		{
			Full2VideoRecorder __this = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Video.Full2VideoRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.VideoResult.Stub? stub = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.VideoResult.Stub> (native_stub, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CreateInputSurface (stub!));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video']/class[@name='Full2VideoRecorder']/method[@name='createInputSurface' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.VideoResult.Stub']]"
		[Register ("createInputSurface", "(Lcom/telvavo/cameraview/VideoResult$Stub;)Landroid/view/Surface;", "GetCreateInputSurface_Lcom_telvavo_cameraview_VideoResult_Stub_Handler")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1422:This call site is reachable on all platforms. 'Camera2Engine' is unsupported on: 'android' 21.0 and later", Justification = "Method is only called if managed instance is initialized.")]
		public virtual unsafe global::Android.Views.Surface? CreateInputSurface (global::Com.Telvavo.Cameraview.VideoResult.Stub? stub)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((stub == null) ? IntPtr.Zero : ((global::Java.Lang.Object) stub).Handle);
				// CreateInputSurface is public virtual while ApplyVideoSource and
				// GetCamcorderProfile are protected overrides, so any managed caller can invoke
				// it.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createInputSurface.(Lcom/telvavo/cameraview/VideoResult$Stub;)Landroid/view/Surface;", this, __args);
				// TransferLocalRef lets the wrapper take over the returned reference; a null Java
				// result yields null.
				return global::Java.Lang.Object.GetObject<global::Android.Views.Surface> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (stub);
			}
		}

		static Delegate? cb_getCamcorderProfile_Lcom_telvavo_cameraview_VideoResult_Stub_;
#pragma warning disable 0169
		static Delegate GetGetCamcorderProfile_Lcom_telvavo_cameraview_VideoResult_Stub_Handler ()
		{
			if (cb_getCamcorderProfile_Lcom_telvavo_cameraview_VideoResult_Stub_ == null)
				cb_getCamcorderProfile_Lcom_telvavo_cameraview_VideoResult_Stub_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetCamcorderProfile_Lcom_telvavo_cameraview_VideoResult_Stub_);
			return cb_getCamcorderProfile_Lcom_telvavo_cameraview_VideoResult_Stub_;
		}

		static IntPtr n_GetCamcorderProfile_Lcom_telvavo_cameraview_VideoResult_Stub_ (IntPtr jnienv, IntPtr native__this, IntPtr native_stub)
		{
			Full2VideoRecorder __this = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Video.Full2VideoRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.VideoResult.Stub? stub = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.VideoResult.Stub> (native_stub, JniHandleOwnership.DoNotTransfer);
			// Java-to-managed entry for getCamcorderProfile; the managed result goes back to Java
			// as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.GetCamcorderProfile (stub!));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video']/class[@name='Full2VideoRecorder']/method[@name='getCamcorderProfile' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.VideoResult.Stub']]"
		[Register ("getCamcorderProfile", "(Lcom/telvavo/cameraview/VideoResult$Stub;)Landroid/media/CamcorderProfile;", "GetGetCamcorderProfile_Lcom_telvavo_cameraview_VideoResult_Stub_Handler")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1422:This call site is reachable on all platforms. 'Camera2Engine' is unsupported on: 'android' 21.0 and later", Justification = "Method is only called if managed instance is initialized.")]
		protected override unsafe global::Android.Media.CamcorderProfile GetCamcorderProfile (global::Com.Telvavo.Cameraview.VideoResult.Stub? stub)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((stub == null) ? IntPtr.Zero : ((global::Java.Lang.Object) stub).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getCamcorderProfile.(Lcom/telvavo/cameraview/VideoResult$Stub;)Landroid/media/CamcorderProfile;", this, __args);
				// The wrapper takes over the returned local reference; the ! only hides the
				// nullable warning, so a null result still yields null.
				return global::Java.Lang.Object.GetObject<global::Android.Media.CamcorderProfile> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				global::System.GC.KeepAlive (stub);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.video']/class[@name='Full2VideoRecorder.PrepareException']"
		[global::Android.Runtime.Register ("com/telvavo/cameraview/video/Full2VideoRecorder$PrepareException", DoNotGenerateAcw=true)]
		public class PrepareException : Java.Lang.Exception {
			/// <summary>
			/// Separate lookup table for the nested Java class Full2VideoRecorder$PrepareException,
			/// which is a Java.Lang.Exception; it is unrelated to the outer class's table.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/video/Full2VideoRecorder$PrepareException", typeof (PrepareException));

			/// <summary>
			/// Hides the inherited class_ref so the name yields the nested exception class's JNI
			/// handle.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// These overrides point lookups and type checks at PrepareException instead of
			/// Java.Lang.Exception.
			/// </summary>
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
			/// The only constructor shown, so managed code gets PrepareException instances by
			/// wrapping Java objects, such as exceptions thrown on the Java side, rather than by
			/// creating new ones.
			/// </summary>
			protected PrepareException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}

	}
}
