/*
 * Wraps a concrete Java video recorder that is built from a camera engine, a renderer preview and
 * an optional overlay, and that also receives renderer frames and encoder events. The public
 * constructor creates the Java object and links it to this managed instance; the protected one
 * wraps a Java object that already exists. Every callback works in both directions. Java invokes a
 * static n_ handler, which finds the managed peer and calls the virtual C# method. That method's
 * own body forwards to the Java implementation through _members. A managed subclass can therefore
 * override any callback and still reach the Java behaviour by calling base.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Com.Telvavo.Cameraview;
using Com.Telvavo.Cameraview.Engine;
using Com.Telvavo.Cameraview.Filter;
using Com.Telvavo.Cameraview.Overlay;
using Com.Telvavo.Cameraview.Preview;
using Com.Telvavo.Cameraview.Video.Encoding;

namespace Com.Telvavo.Cameraview.Video {
    /// <summary>
    /// Implementing the frame-callback and encoder-listener interfaces lets an instance be passed
    /// wherever Java expects either one; the interface members are the virtual callbacks below.
    /// </summary>
    [global::Android.Runtime.Register ("com/telvavo/cameraview/video/SnapshotVideoRecorder", DoNotGenerateAcw=true)]
    public class SnapshotVideoRecorder : global::Com.Telvavo.Cameraview.Video.VideoRecorder, global::Com.Telvavo.Cameraview.Preview.IRendererFrameCallback, global::Com.Telvavo.Cameraview.Video.Encoding.MediaEncoderEngine.IListener {
        /// <summary>
        /// Lookup table for this class's Java fields and methods, matched by name and JNI
        /// signature; each __id and constructor signature string below must match the Java
        /// declaration exactly.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/video/SnapshotVideoRecorder", typeof (SnapshotVideoRecorder));

        /// <summary>
        /// Raw handle of the Java class; new hides the base member so this type reports its own
        /// class.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1708:Identifiers should differ by more than case", Justification = "Conflict between virtual method names in Java interfaces.")]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1708:Identifiers should differ by more than case", Justification = "Conflict between virtual method names in Java interfaces.")]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used by the runtime to wrap an existing Java object without creating a new one.
        /// </summary>
        protected SnapshotVideoRecorder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// The base constructor runs with a zero handle, and overlay may be null, in which case
        /// Java receives null for it.
        /// </summary>
        [Register (".ctor", "(Lcom/telvavo/cameraview/engine/CameraEngine;Lcom/telvavo/cameraview/preview/RendererCameraPreview;Lcom/telvavo/cameraview/overlay/Overlay;)V", "")]
        public unsafe SnapshotVideoRecorder (global::Com.Telvavo.Cameraview.Engine.CameraEngine engine, global::Com.Telvavo.Cameraview.Preview.IRendererCameraPreview preview, global::Com.Telvavo.Cameraview.Overlay.IOverlay? overlay) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // If Handle is already set once the base constructor returns, a Java object already
            // exists for this instance, as when Java itself constructs it and the runtime runs
            // this constructor; returning early keeps a second Java object from being made.
            if (Handle != IntPtr.Zero)
                return;

            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                __args [0] = new JniArgumentValue ((engine == null) ? IntPtr.Zero : ((global::Java.Lang.Object) engine).Handle);
                __args [1] = new JniArgumentValue ((preview == null) ? IntPtr.Zero : ((global::Java.Lang.Object) preview).Handle);
                __args [2] = new JniArgumentValue ((overlay == null) ? IntPtr.Zero : ((global::Java.Lang.Object) overlay).Handle);
                // Passing GetType() lets a managed subclass create an instance of its own Java
                // class. For a subclass, the Java constructor runs only in FinishCreateInstance,
                // after SetHandle has linked this peer, so callbacks made during construction can
                // find this instance.
                var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/telvavo/cameraview/engine/CameraEngine;Lcom/telvavo/cameraview/preview/RendererCameraPreview;Lcom/telvavo/cameraview/overlay/Overlay;)V", ((object) this).GetType (), __args);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(Lcom/telvavo/cameraview/engine/CameraEngine;Lcom/telvavo/cameraview/preview/RendererCameraPreview;Lcom/telvavo/cameraview/overlay/Overlay;)V", this, __args);
            } finally {
                // Keeps the three argument wrappers, and so their handles in __args, alive through
                // both create calls.
                global::System.GC.KeepAlive (engine);
                global::System.GC.KeepAlive (preview);
                global::System.GC.KeepAlive (overlay);
            }
        }

        /// <summary>
        /// Delegate cache for the onEncodingEnd handler, filled on first request and named in the
        /// Register attribute below.
        /// </summary>
        static Delegate? cb_onEncodingEnd_ILjava_lang_Exception_;
#pragma warning disable 0169
        static Delegate GetOnEncodingEnd_ILjava_lang_Exception_Handler ()
        {
            if (cb_onEncodingEnd_ILjava_lang_Exception_ == null)
                cb_onEncodingEnd_ILjava_lang_Exception_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_OnEncodingEnd_ILjava_lang_Exception_);
            return cb_onEncodingEnd_ILjava_lang_Exception_;
        }

        /// <summary>
        /// Java reports the end of encoding with an int reason and an exception. The exception is
        /// wrapped without taking ownership and is null when Java passes null.
        /// </summary>
        static void n_OnEncodingEnd_ILjava_lang_Exception_ (IntPtr jnienv, IntPtr native__this, int stopReason, IntPtr native_e)
        {
            global::Com.Telvavo.Cameraview.Video.SnapshotVideoRecorder __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.SnapshotVideoRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Java.Lang.Exception? e = global::Java.Lang.Object.GetObject<global::Java.Lang.Exception> (native_e, JniHandleOwnership.DoNotTransfer)!;
            __this.OnEncodingEnd (stopReason, e!);
        }
#pragma warning restore 0169

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1708:Identifiers should differ by more than case", Justification = "Conflict between virtual method names in Java interfaces.")]
        [Register ("onEncodingEnd", "(ILjava/lang/Exception;)V", "GetOnEncodingEnd_ILjava_lang_Exception_Handler")]
        public virtual unsafe void OnEncodingEnd (int stopReason, global::Java.Lang.Exception e)
        {
            const string __id = "onEncodingEnd.(ILjava/lang/Exception;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (stopReason);
                __args [1] = new JniArgumentValue ((e == null) ? IntPtr.Zero : ((global::Java.Lang.Throwable) e).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                global::System.GC.KeepAlive (e);
            }
        }

        /// <summary>
        /// Delegate cache for the onEncodingStart handler, filled on first request.
        /// </summary>
        static Delegate? cb_onEncodingStart;
#pragma warning disable 0169
        static Delegate GetOnEncodingStartHandler ()
        {
            if (cb_onEncodingStart == null)
                cb_onEncodingStart = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnEncodingStart);
            return cb_onEncodingStart;
        }

        /// <summary>
        /// Looks up the managed peer without taking ownership of the Java this, then calls the
        /// possibly overridden C# method.
        /// </summary>
        static void n_OnEncodingStart (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.Video.SnapshotVideoRecorder __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.SnapshotVideoRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.OnEncodingStart ();
        }
#pragma warning restore 0169

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1708:Identifiers should differ by more than case", Justification = "Conflict between virtual method names in Java interfaces.")]
        [Register ("onEncodingStart", "()V", "GetOnEncodingStartHandler")]
        public virtual unsafe void OnEncodingStart ()
        {
            const string __id = "onEncodingStart.()V";
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
        }

        /// <summary>
        /// Delegate cache for the onEncodingStop handler, filled on first request.
        /// </summary>
        static Delegate? cb_onEncodingStop;
#pragma warning disable 0169
        static Delegate GetOnEncodingStopHandler ()
        {
            if (cb_onEncodingStop == null)
                cb_onEncodingStop = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnEncodingStop);
            return cb_onEncodingStop;
        }

        static void n_OnEncodingStop (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.Video.SnapshotVideoRecorder __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.SnapshotVideoRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.OnEncodingStop ();
        }
#pragma warning restore 0169

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1708:Identifiers should differ by more than case", Justification = "Conflict between virtual method names in Java interfaces.")]
        [Register ("onEncodingStop", "()V", "GetOnEncodingStopHandler")]
        public virtual unsafe void OnEncodingStop ()
        {
            const string __id = "onEncodingStop.()V";
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
        }

        /// <summary>
        /// Delegate cache for the onRendererFilterChanged handler, filled on first request.
        /// </summary>
        static Delegate? cb_onRendererFilterChanged_Lcom_telvavo_cameraview_filter_Filter_;
#pragma warning disable 0169
        static Delegate GetOnRendererFilterChanged_Lcom_telvavo_cameraview_filter_Filter_Handler ()
        {
            if (cb_onRendererFilterChanged_Lcom_telvavo_cameraview_filter_Filter_ == null)
                cb_onRendererFilterChanged_Lcom_telvavo_cameraview_filter_Filter_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnRendererFilterChanged_Lcom_telvavo_cameraview_filter_Filter_);
            return cb_onRendererFilterChanged_Lcom_telvavo_cameraview_filter_Filter_;
        }

        /// <summary>
        /// The filter reference is wrapped as the IFilter interface without taking ownership, then
        /// handed to the C# method.
        /// </summary>
        static void n_OnRendererFilterChanged_Lcom_telvavo_cameraview_filter_Filter_ (IntPtr jnienv, IntPtr native__this, IntPtr native_filter)
        {
            global::Com.Telvavo.Cameraview.Video.SnapshotVideoRecorder __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.SnapshotVideoRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.Filter.IFilter? filter = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.IFilter> (native_filter, JniHandleOwnership.DoNotTransfer)!;
            __this.OnRendererFilterChanged (filter!);
        }
#pragma warning restore 0169

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1708:Identifiers should differ by more than case", Justification = "Conflict between virtual method names in Java interfaces.")]
        [Register ("onRendererFilterChanged", "(Lcom/telvavo/cameraview/filter/Filter;)V", "GetOnRendererFilterChanged_Lcom_telvavo_cameraview_filter_Filter_Handler")]
        public virtual unsafe void OnRendererFilterChanged (global::Com.Telvavo.Cameraview.Filter.IFilter filter)
        {
            const string __id = "onRendererFilterChanged.(Lcom/telvavo/cameraview/filter/Filter;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((filter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) filter).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                global::System.GC.KeepAlive (filter);
            }
        }

        /// <summary>
        /// Delegate cache for the onRendererFrame handler; its marshal type matches one object, one
        /// int and two float parameters.
        /// </summary>
        static Delegate? cb_onRendererFrame_Landroid_graphics_SurfaceTexture_IFF;
#pragma warning disable 0169
        static Delegate GetOnRendererFrame_Landroid_graphics_SurfaceTexture_IFFHandler ()
        {
            if (cb_onRendererFrame_Landroid_graphics_SurfaceTexture_IFF == null)
                cb_onRendererFrame_Landroid_graphics_SurfaceTexture_IFF = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIFF_V) n_OnRendererFrame_Landroid_graphics_SurfaceTexture_IFF);
            return cb_onRendererFrame_Landroid_graphics_SurfaceTexture_IFF;
        }

        /// <summary>
        /// Java passes a surface texture, an int rotation and two float scale factors; only the
        /// texture needs wrapping, and the three numbers are passed on as they are.
        /// </summary>
        static void n_OnRendererFrame_Landroid_graphics_SurfaceTexture_IFF (IntPtr jnienv, IntPtr native__this, IntPtr native_surfaceTexture, int rotation, float scaleX, float scaleY)
        {
            global::Com.Telvavo.Cameraview.Video.SnapshotVideoRecorder __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.SnapshotVideoRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Android.Graphics.SurfaceTexture? surfaceTexture = global::Java.Lang.Object.GetObject<global::Android.Graphics.SurfaceTexture> (native_surfaceTexture, JniHandleOwnership.DoNotTransfer)!;
            __this.OnRendererFrame (surfaceTexture!, rotation, scaleX, scaleY);
        }
#pragma warning restore 0169

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1708:Identifiers should differ by more than case", Justification = "Conflict between virtual method names in Java interfaces.")]
        [Register ("onRendererFrame", "(Landroid/graphics/SurfaceTexture;IFF)V", "GetOnRendererFrame_Landroid_graphics_SurfaceTexture_IFFHandler")]
        public virtual unsafe void OnRendererFrame (global::Android.Graphics.SurfaceTexture surfaceTexture, int rotation, float scaleX, float scaleY)
        {
            const string __id = "onRendererFrame.(Landroid/graphics/SurfaceTexture;IFF)V";
            try {
                // Four slots in Java parameter order; swapping slots would give Java values for
                // the wrong parameters, since only their types are checked against the signature.
                JniArgumentValue* __args = stackalloc JniArgumentValue [4];
                __args [0] = new JniArgumentValue ((surfaceTexture == null) ? IntPtr.Zero : ((global::Java.Lang.Object) surfaceTexture).Handle);
                __args [1] = new JniArgumentValue (rotation);
                __args [2] = new JniArgumentValue (scaleX);
                __args [3] = new JniArgumentValue (scaleY);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Only the texture needs keeping alive; the three numbers carry no handle.
                global::System.GC.KeepAlive (surfaceTexture);
            }
        }

        /// <summary>
        /// Delegate cache for the onRendererTextureCreated handler, filled on first request.
        /// </summary>
        static Delegate? cb_onRendererTextureCreated_I;
#pragma warning disable 0169
        static Delegate GetOnRendererTextureCreated_IHandler ()
        {
            if (cb_onRendererTextureCreated_I == null)
                cb_onRendererTextureCreated_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_OnRendererTextureCreated_I);
            return cb_onRendererTextureCreated_I;
        }

        /// <summary>
        /// The int texture id is passed through unchanged, with nothing to wrap.
        /// </summary>
        static void n_OnRendererTextureCreated_I (IntPtr jnienv, IntPtr native__this, int textureId)
        {
            global::Com.Telvavo.Cameraview.Video.SnapshotVideoRecorder __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.SnapshotVideoRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.OnRendererTextureCreated (textureId);
        }
#pragma warning restore 0169

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1708:Identifiers should differ by more than case", Justification = "Conflict between virtual method names in Java interfaces.")]
        [Register ("onRendererTextureCreated", "(I)V", "GetOnRendererTextureCreated_IHandler")]
        public virtual unsafe void OnRendererTextureCreated (int textureId)
        {
            const string __id = "onRendererTextureCreated.(I)V";
            // One-slot stack array for the id; no KeepAlive is needed because no object handle is
            // involved.
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (textureId);
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// This class's own cache, separate from FullVideoRecorder's, since each class registers
        /// its own onStart handler.
        /// </summary>
        static Delegate? cb_onStart;
#pragma warning disable 0169
        static Delegate GetOnStartHandler ()
        {
            if (cb_onStart == null)
                cb_onStart = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnStart);
            return cb_onStart;
        }

        /// <summary>
        /// Looks up the managed peer and calls its OnStart, which may be a subclass override.
        /// </summary>
        static void n_OnStart (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.Video.SnapshotVideoRecorder __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.SnapshotVideoRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.OnStart ();
        }
#pragma warning restore 0169

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1708:Identifiers should differ by more than case", Justification = "Conflict between virtual method names in Java interfaces.")]
        [Register ("onStart", "()V", "GetOnStartHandler")]
        protected override unsafe void OnStart ()
        {
            const string __id = "onStart.()V";
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
        }

        /// <summary>
        /// Delegate cache for the onStop handler, which takes one boolean.
        /// </summary>
        static Delegate? cb_onStop_Z;
#pragma warning disable 0169
        static Delegate GetOnStop_ZHandler ()
        {
            if (cb_onStop_Z == null)
                cb_onStop_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_OnStop_Z);
            return cb_onStop_Z;
        }

        /// <summary>
        /// The JNI boolean arrives as a C# bool and goes to the possibly overridden OnStop.
        /// </summary>
        static void n_OnStop_Z (IntPtr jnienv, IntPtr native__this, bool isCameraShutdown)
        {
            global::Com.Telvavo.Cameraview.Video.SnapshotVideoRecorder __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.SnapshotVideoRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.OnStop (isCameraShutdown);
        }
#pragma warning restore 0169

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1708:Identifiers should differ by more than case", Justification = "Conflict between virtual method names in Java interfaces.")]
        [Register ("onStop", "(Z)V", "GetOnStop_ZHandler")]
        protected override unsafe void OnStop (bool isCameraShutdown)
        {
            const string __id = "onStop.(Z)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (isCameraShutdown);
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }
    }
}
