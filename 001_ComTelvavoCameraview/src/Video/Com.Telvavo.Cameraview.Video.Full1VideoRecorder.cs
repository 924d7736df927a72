/*
 * Exposes the Java class com/telvavo/cameraview/video/Full1VideoRecorder to managed code as a
 * subclass of FullVideoRecorder and relays calls across JNI in both directions. Managed calls to
 * ApplyVideoSource and GetCamcorderProfile pack their arguments into a stack-allocated JNI
 * argument array and invoke the Java method through the shared _members table. Java calls come
 * back through the static n_ methods, which the runtime reaches via the handler getters named in
 * each Register attribute. The public constructor creates the Java peer from a Camera1Engine, a
 * camera and an id, while the protected constructor wraps a Java object that already exists.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Video
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.video']/class[@name='Full1VideoRecorder']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/video/Full1VideoRecorder", DoNotGenerateAcw=true)]
	public class Full1VideoRecorder : global::Com.Telvavo.Cameraview.Video.FullVideoRecorder {
		/// <summary>
		/// Per-type table of JNI lookups for this Java class; every property, constructor and
		/// method call below resolves through it, so its class name must match the Java class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/video/Full1VideoRecorder", typeof (Full1VideoRecorder));

		/// <summary>
		/// The `new` modifier hides the base class's class_ref, so code naming
		/// Full1VideoRecorder.class_ref gets this class's JNI handle and not FullVideoRecorder's.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// JniPeerMembers, ThresholdClass and ThresholdType return this class's own table, JNI
		/// class handle and managed type, overriding the base values so lookups and the runtime's
		/// type checks refer to Full1VideoRecorder.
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
		/// Used by the runtime to wrap an existing Java object; transfer decides whether the
		/// wrapper takes over the passed reference or leaves it to the caller.
		/// </summary>
		protected Full1VideoRecorder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.video']/class[@name='Full1VideoRecorder']/constructor[@name='Full1VideoRecorder' and count(parameter)=3 and parameter[1][@type='com.telvavo.cameraview.engine.Camera1Engine'] and parameter[2][@type='android.hardware.Camera'] and parameter[3][@type='int']]"
		[Register (".ctor", "(Lcom/telvavo/cameraview/engine/Camera1Engine;Landroid/hardware/Camera;I)V", "")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1422:This call site is reachable on all platforms. 'Camera1Engine' is unsupported on: 'android' 21.0 and later", Justification = "Constructor is only called if instantiated.")]
		public unsafe Full1VideoRecorder (global::Com.Telvavo.Cameraview.Engine.Camera1Engine engine, global::Android.Hardware.Camera? camera, int cameraId) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java peer is already bound to this object, so creating
			// another Java instance is skipped.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Three JNI argument slots live on the stack; a null engine or camera is passed as
				// a null reference (IntPtr.Zero) and cameraId is passed by value.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((engine == null) ? IntPtr.Zero : ((global::Java.Lang.Object) engine).Handle);
				__args [1] = new JniArgumentValue ((camera == null) ? IntPtr.Zero : ((global::Java.Lang.Object) camera).Handle);
				__args [2] = new JniArgumentValue (cameraId);
				// Construction takes three ordered steps: StartCreateInstance obtains the Java
				// object for the runtime type from GetType(), SetHandle binds it to this wrapper
				// and takes over the local reference, and FinishCreateInstance completes
				// construction with the same signature and arguments.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/telvavo/cameraview/engine/Camera1Engine;Landroid/hardware/Camera;I)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/telvavo/cameraview/engine/Camera1Engine;Landroid/hardware/Camera;I)V", this, __args);
			} finally {
				// KeepAlive keeps engine and camera reachable until the JNI calls return, so the
				// raw handles copied into __args stay valid.
				global::System.GC.KeepAlive (engine);
				global::System.GC.KeepAlive (camera);
			}
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed applyVideoSource callback, built on first
		/// request and reused afterwards.
		/// </summary>
		static Delegate? cb_applyVideoSource_Lcom_telvavo_cameraview_VideoResult_Stub_Landroid_media_MediaRecorder_;
#pragma warning disable 0169
		static Delegate GetApplyVideoSource_Lcom_telvavo_cameraview_VideoResult_Stub_Landroid_media_MediaRecorder_Handler ()
		{
			// The runtime calls this getter by the name given in ApplyVideoSource's Register
			// attribute; the null check means every later call returns the same delegate.
			if (cb_applyVideoSource_Lcom_telvavo_cameraview_VideoResult_Stub_Landroid_media_MediaRecorder_ == null)
				cb_applyVideoSource_Lcom_telvavo_cameraview_VideoResult_Stub_Landroid_media_MediaRecorder_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_ApplyVideoSource_Lcom_telvavo_cameraview_VideoResult_Stub_Landroid_media_MediaRecorder_);
			return cb_applyVideoSource_Lcom_telvavo_cameraview_VideoResult_Stub_Landroid_media_MediaRecorder_;
		}

		/// <summary>
		/// Runs when Java dispatches applyVideoSource to this object: it looks up the managed
		/// wrapper for native__this, wraps both arguments without taking over their references, and
		/// calls the virtual ApplyVideoSource so a managed override handles it.
		/// </summary>
		static void n_ApplyVideoSource_Lcom_telvavo_cameraview_VideoResult_Stub_Landroid_media_MediaRecorder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_stub, IntPtr native_mediaRecorder)
		{
			Full1VideoRecorder __this = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Video.Full1VideoRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.VideoResult.Stub? stub = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.VideoResult.Stub> (native_stub, JniHandleOwnership.DoNotTransfer);
			global::Android.Media.MediaRecorder? mediaRecorder = global::Java.Lang.Object.GetObject<global::Android.Media.MediaRecorder> (native_mediaRecorder, JniHandleOwnership.DoNotTransfer);
			// The ! operators only silence nullability warnings; a null Java argument still
			// arrives here as null.
			__this.ApplyVideoSource (stub!, mediaRecorder!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video']/class[@name='Full1VideoRecorder']/method[@name='applyVideoSource' and count(parameter)=2 and parameter[1][@type='com.telvavo.cameraview.VideoResult.Stub'] and parameter[2][@type='android.media.MediaRecorder']]"
		[Register ("applyVideoSource", "(Lcom/telvavo/cameraview/VideoResult$Stub;Landroid/media/MediaRecorder;)V", "GetApplyVideoSource_Lcom_telvavo_cameraview_VideoResult_Stub_Landroid_media_MediaRecorder_Handler")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1422:This call site is reachable on all platforms. 'Camera1Engine' is unsupported on: 'android' 21.0 and later", Justification = "Method is only called if managed instance is initialized.")]
		protected override unsafe void ApplyVideoSource (global::Com.Telvavo.Cameraview.VideoResult.Stub? stub, global::Android.Media.MediaRecorder? mediaRecorder)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((stub == null) ? IntPtr.Zero : ((global::Java.Lang.Object) stub).Handle);
				__args [1] = new JniArgumentValue ((mediaRecorder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mediaRecorder).Handle);
				// The lookup key is the Java name plus its JNI signature and must match the
				// Register attribute above; null arguments travel as null references.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("applyVideoSource.(Lcom/telvavo/cameraview/VideoResult$Stub;Landroid/media/MediaRecorder;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (stub);
				global::System.GC.KeepAlive (mediaRecorder);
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

		/// <summary>
		/// Java-to-managed entry for getCamcorderProfile; ToLocalJniHandle turns the managed result
		/// into a new local reference that Java receives as the return value.
		/// </summary>
		static IntPtr n_GetCamcorderProfile_Lcom_telvavo_cameraview_VideoResult_Stub_ (IntPtr jnienv, IntPtr native__this, IntPtr native_stub)
		{
			Full1VideoRecorder __this = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Video.Full1VideoRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.VideoResult.Stub? stub = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.VideoResult.Stub> (native_stub, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetCamcorderProfile (stub!));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video']/class[@name='Full1VideoRecorder']/method[@name='getCamcorderProfile' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.VideoResult.Stub']]"
		[Register ("getCamcorderProfile", "(Lcom/telvavo/cameraview/VideoResult$Stub;)Landroid/media/CamcorderProfile;", "GetGetCamcorderProfile_Lcom_telvavo_cameraview_VideoResult_Stub_Handler")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1422:This call site is reachable on all platforms. 'Camera1Engine' is unsupported on: 'android' 21.0 and later", Justification = "Method is only called if managed instance is initialized.")]
		protected override unsafe global::Android.Media.CamcorderProfile GetCamcorderProfile (global::Com.Telvavo.Cameraview.VideoResult.Stub? stub)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((stub == null) ? IntPtr.Zero : ((global::Java.Lang.Object) stub).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getCamcorderProfile.(Lcom/telvavo/cameraview/VideoResult$Stub;)Landroid/media/CamcorderProfile;", this, __args);
				// TransferLocalRef gives the returned local reference to the wrapper, which takes
				// over its release; the ! only suppresses the nullable warning.
				return global::Java.Lang.Object.GetObject<global::Android.Media.CamcorderProfile> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Keeps stub reachable until the Java call has used its handle.
				global::System.GC.KeepAlive (stub);
			}
		}

	}
}
