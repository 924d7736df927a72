/*
 * Wraps the Java snapshot GL picture recorder, so C# code can create one, trigger a capture and
 * override its renderer hooks. Calls from C# go out through _members to the Java methods take,
 * takeFrame, onRendererFilterChanged, onRendererFrame and onRendererTextureCreated. For a C#
 * subclass that overrides these, Java calls come back through the n_ static methods. Each Register
 * attribute names a getter that builds and caches a delegate once. Java invokes that delegate, and
 * the n_ method looks up the managed peer and calls the virtual method, so the override runs. A
 * base virtual method forwards to the Java implementation.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Telvavo.Cameraview.Picture
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.picture']/class[@name='SnapshotGlPictureRecorder']"
    [global::Android.Runtime.Register("com/telvavo/cameraview/picture/SnapshotGlPictureRecorder", DoNotGenerateAcw = true)]
    public class SnapshotGlPictureRecorder : global::Com.Telvavo.Cameraview.Picture.SnapshotPictureRecorder
    {
        internal static IntPtr class_ref
        {
            get
            {
                // The JNI class reference is owned by _members and is not released by callers.
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "_members metadata has been preserved")]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get {
                return _members;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "_members metadata has been preserved")]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "_members metadata has been preserved")]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Wraps an existing Java object without running a Java constructor, with transfer deciding
        /// ownership of the reference.
        /// </summary>
        protected SnapshotGlPictureRecorder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.picture']/class[@name='SnapshotGlPictureRecorder']/constructor[@name='SnapshotGlPictureRecorder' and count(parameter)=5 and parameter[1][@type='com.telvavo.cameraview.PictureResult.Stub'] and parameter[2][@type='com.telvavo.cameraview.picture.PictureRecorder.PictureResultListener'] and parameter[3][@type='com.telvavo.cameraview.preview.RendererCameraPreview'] and parameter[4][@type='com.telvavo.cameraview.size.AspectRatio'] and parameter[5][@type='com.telvavo.cameraview.overlay.Overlay']]"
        [global::Android.Runtime.Register(".ctor", "(Lcom/telvavo/cameraview/PictureResult$Stub;Lcom/telvavo/cameraview/picture/PictureRecorder$PictureResultListener;Lcom/telvavo/cameraview/preview/RendererCameraPreview;Lcom/telvavo/cameraview/size/AspectRatio;Lcom/telvavo/cameraview/overlay/Overlay;)V", "")]
        public unsafe SnapshotGlPictureRecorder(global::Com.Telvavo.Cameraview.PictureResult.Stub stub, global::Com.Telvavo.Cameraview.Picture.PictureRecorder.IPictureResultListener listener, global::Com.Telvavo.Cameraview.Preview.IRendererCameraPreview preview, global::Com.Telvavo.Cameraview.Size.AspectRatio outputRatio, global::Com.Telvavo.Cameraview.Overlay.IOverlay overlay) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero Handle means a Java peer already exists, so no second Java object is
            // created.
            if (Handle != IntPtr.Zero)
                return;

            try {
                // Five arguments in signature order, with nulls sent as Java null; listener,
                // preview and overlay are interfaces, so their implementations must be
                // Java.Lang.Object types or the casts throw InvalidCastException.
                JniArgumentValue* __args = stackalloc JniArgumentValue [5];
                __args [0] = new JniArgumentValue((stub == null) ? IntPtr.Zero : ((global::Java.Lang.Object) stub).Handle);
                __args [1] = new JniArgumentValue((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
                __args [2] = new JniArgumentValue((preview == null) ? IntPtr.Zero : ((global::Java.Lang.Object) preview).Handle);
                __args [3] = new JniArgumentValue((outputRatio == null) ? IntPtr.Zero : ((global::Java.Lang.Object) outputRatio).Handle);
                __args [4] = new JniArgumentValue((overlay == null) ? IntPtr.Zero : ((global::Java.Lang.Object) overlay).Handle);
                // GetType() lets a C# subclass be created as its own Java class instead of this
                // one.
                var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/telvavo/cameraview/PictureResult$Stub;Lcom/telvavo/cameraview/picture/PictureRecorder$PictureResultListener;Lcom/telvavo/cameraview/preview/RendererCameraPreview;Lcom/telvavo/cameraview/size/AspectRatio;Lcom/telvavo/cameraview/overlay/Overlay;)V", ((object) this).GetType (), __args);
                // Binding the handle before the Java constructor runs lets callbacks made during
                // construction reach this managed peer.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(Lcom/telvavo/cameraview/PictureResult$Stub;Lcom/telvavo/cameraview/picture/PictureRecorder$PictureResultListener;Lcom/telvavo/cameraview/preview/RendererCameraPreview;Lcom/telvavo/cameraview/size/AspectRatio;Lcom/telvavo/cameraview/overlay/Overlay;)V", this, __args);
            } finally {
                // Each argument wrapper stays alive until the JNI calls finish, keeping its handle
                // in __args valid.
                global::System.GC.KeepAlive(stub);
                global::System.GC.KeepAlive(listener);
                global::System.GC.KeepAlive(preview);
                global::System.GC.KeepAlive(outputRatio);
                global::System.GC.KeepAlive(overlay);
            }
        }

        /// <summary>
        /// Static member table for the Java class; every outgoing call in this class uses it.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/picture/SnapshotGlPictureRecorder", typeof (SnapshotGlPictureRecorder));

        /// <summary>
        /// Holds the delegate handed to Java for onRendererFilterChanged, null until first
        /// requested.
        /// </summary>
        static global::System.Delegate? cb_onRendererFilterChanged_Lcom_telvavo_cameraview_filter_Filter_;
#pragma warning disable 0169
        /// <summary>
        /// The runtime finds this getter by the name in OnRendererFilterChanged's Register
        /// attribute; it builds the wrapper delegate on the first call and returns the cached one
        /// afterwards.
        /// </summary>
        static Delegate GetOnRendererFilterChanged_Lcom_telvavo_cameraview_filter_Filter_Handler ()
        {
            if (cb_onRendererFilterChanged_Lcom_telvavo_cameraview_filter_Filter_ is null)
                cb_onRendererFilterChanged_Lcom_telvavo_cameraview_filter_Filter_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnRendererFilterChanged_Lcom_telvavo_cameraview_filter_Filter_);
            return cb_onRendererFilterChanged_Lcom_telvavo_cameraview_filter_Filter_;
        }

        /// <summary>
        /// Runs when Java calls onRendererFilterChanged on a C# subclass; both lookups use
        /// DoNotTransfer because the references belong to the JNI caller, and a null Java filter
        /// arrives as a null IFilter.
        /// </summary>
        static void n_OnRendererFilterChanged_Lcom_telvavo_cameraview_filter_Filter_ (IntPtr jnienv, IntPtr native__this, IntPtr native_filter)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Picture.SnapshotGlPictureRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var filter = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.IFilter> (native_filter, JniHandleOwnership.DoNotTransfer)!;
            // A virtual call, so a C# override runs rather than the base forwarding method.
            __this.OnRendererFilterChanged (filter);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached delegate for onRendererFrame, filled on first request.
        /// </summary>
        static Delegate? cb_onRendererFrame_Landroid_graphics_SurfaceTexture_IFF;
#pragma warning disable 0169
        static Delegate GetOnRendererFrame_Landroid_graphics_SurfaceTexture_IFFHandler ()
        {
            // Same build-once caching as the filter callback.
            if (cb_onRendererFrame_Landroid_graphics_SurfaceTexture_IFF is null)
                cb_onRendererFrame_Landroid_graphics_SurfaceTexture_IFF = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIFF_V) n_OnRendererFrame_Landroid_graphics_SurfaceTexture_IFF);
            return cb_onRendererFrame_Landroid_graphics_SurfaceTexture_IFF;
        }

        /// <summary>
        /// Only the SurfaceTexture needs wrapping; rotation and both scale factors pass through
        /// unchanged.
        /// </summary>
        static void n_OnRendererFrame_Landroid_graphics_SurfaceTexture_IFF (IntPtr jnienv, IntPtr native__this, IntPtr native_surfaceTexture, int rotation, float scaleX, float scaleY)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Picture.SnapshotGlPictureRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var surfaceTexture = global::Java.Lang.Object.GetObject<global::Android.Graphics.SurfaceTexture> (native_surfaceTexture, JniHandleOwnership.DoNotTransfer)!;
            __this.OnRendererFrame (surfaceTexture, rotation, scaleX, scaleY);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached delegate for onRendererTextureCreated.
        /// </summary>
        static Delegate? cb_onRendererTextureCreated_I;
#pragma warning disable 0169
        static Delegate GetOnRendererTextureCreated_IHandler ()
        {
            if (cb_onRendererTextureCreated_I is null)
                cb_onRendererTextureCreated_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_OnRendererTextureCreated_I);
            return cb_onRendererTextureCreated_I;
        }

        /// <summary>
        /// Besides the receiver it gets just an int, so only the peer has to be looked up.
        /// </summary>
        static void n_OnRendererTextureCreated_I (IntPtr jnienv, IntPtr native__this, int textureId)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Picture.SnapshotGlPictureRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.OnRendererTextureCreated (textureId);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached delegate for take, created on first request by GetTakeHandler.
        /// </summary>
        static Delegate? cb_take;
#pragma warning disable 0169
        static Delegate GetTakeHandler ()
        {
            if (cb_take is null)
                cb_take = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Take);
            return cb_take;
        }

        /// <summary>
        /// A Java call to take on a C# subclass lands here and calls Take, which runs the override
        /// if there is one.
        /// </summary>
        static void n_Take (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Picture.SnapshotGlPictureRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.Take ();
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached delegate for takeFrame.
        /// </summary>
        static Delegate? cb_takeFrame_Landroid_graphics_SurfaceTexture_IFFLandroid_opengl_EGLContext_;
#pragma warning disable 0169
        static Delegate GetTakeFrame_Landroid_graphics_SurfaceTexture_IFFLandroid_opengl_EGLContext_Handler ()
        {
            if (cb_takeFrame_Landroid_graphics_SurfaceTexture_IFFLandroid_opengl_EGLContext_ is null)
                cb_takeFrame_Landroid_graphics_SurfaceTexture_IFFLandroid_opengl_EGLContext_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIFFL_V) n_TakeFrame_Landroid_graphics_SurfaceTexture_IFFLandroid_opengl_EGLContext_);
            return cb_takeFrame_Landroid_graphics_SurfaceTexture_IFFLandroid_opengl_EGLContext_;
        }

        /// <summary>
        /// Wraps both the SurfaceTexture and the EGLContext, then forwards them with the int and
        /// float arguments in their original order.
        /// </summary>
        static void n_TakeFrame_Landroid_graphics_SurfaceTexture_IFFLandroid_opengl_EGLContext_ (IntPtr jnienv, IntPtr native__this, IntPtr native_surfaceTexture, int rotation, float scaleX, float scaleY, IntPtr native_eglContext)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Picture.SnapshotGlPictureRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var surfaceTexture = global::Java.Lang.Object.GetObject<global::Android.Graphics.SurfaceTexture> (native_surfaceTexture, JniHandleOwnership.DoNotTransfer)!;
            var eglContext = global::Java.Lang.Object.GetObject<global::Android.Opengl.EGLContext> (native_eglContext, JniHandleOwnership.DoNotTransfer)!;
            __this.TakeFrame (surfaceTexture, rotation, scaleX, scaleY, eglContext);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.picture']/class[@name='SnapshotGlPictureRecorder']/method[@name='onRendererFilterChanged' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.filter.Filter']]"
        [global::Android.Runtime.Register ("onRendererFilterChanged", "(Lcom/telvavo/cameraview/filter/Filter;)V", "GetOnRendererFilterChanged_Lcom_telvavo_cameraview_filter_Filter_Handler")]
        protected virtual unsafe void OnRendererFilterChanged (global::Com.Telvavo.Cameraview.Filter.IFilter? filter)
        {
            // filter must be a Java.Lang.Object or the cast throws, and null is sent as Java null;
            // dispatch follows the rule noted at ThresholdClass.
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((filter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) filter).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("onRendererFilterChanged.(Lcom/telvavo/cameraview/filter/Filter;)V", this, __args);
            } finally {
                global::System.GC.KeepAlive (filter);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.picture']/class[@name='SnapshotGlPictureRecorder']/method[@name='onRendererFrame' and count(parameter)=4 and parameter[1][@type='android.graphics.SurfaceTexture'] and parameter[2][@type='int'] and parameter[3][@type='float'] and parameter[4][@type='float']]"
        [global::Android.Runtime.Register ("onRendererFrame", "(Landroid/graphics/SurfaceTexture;IFF)V", "GetOnRendererFrame_Landroid_graphics_SurfaceTexture_IFFHandler")]
        protected virtual unsafe void OnRendererFrame (global::Android.Graphics.SurfaceTexture? surfaceTexture, int rotation, float scaleX, float scaleY)
        {
            try {
                // Packed in the order SurfaceTexture, int, float, float; JNI checks only types, so
                // swapping scaleX and scaleY here would go unnoticed.
                JniArgumentValue* __args = stackalloc JniArgumentValue [4];
                __args [0] = new JniArgumentValue ((surfaceTexture == null) ? IntPtr.Zero : ((global::Java.Lang.Object) surfaceTexture).Handle);
                __args [1] = new JniArgumentValue (rotation);
                __args [2] = new JniArgumentValue (scaleX);
                __args [3] = new JniArgumentValue (scaleY);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("onRendererFrame.(Landroid/graphics/SurfaceTexture;IFF)V", this, __args);
            } finally {
                global::System.GC.KeepAlive (surfaceTexture);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.picture']/class[@name='SnapshotGlPictureRecorder']/method[@name='onRendererTextureCreated' and count(parameter)=1 and parameter[1][@type='int']]"
        [global::Android.Runtime.Register ("onRendererTextureCreated", "(I)V", "GetOnRendererTextureCreated_IHandler")]
        protected virtual unsafe void OnRendererTextureCreated (int textureId)
        {
            // No try/finally is needed, because an int argument holds no object reference that has
            // to be kept alive.
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (textureId);
            _members.InstanceMethods.InvokeVirtualVoidMethod ("onRendererTextureCreated.(I)V", this, __args);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.picture']/class[@name='SnapshotGlPictureRecorder']/method[@name='take' and count(parameter)=0]"
        [global::Android.Runtime.Register ("take", "()V", "GetTakeHandler")]
        public override unsafe void Take ()
        {
            // Passes null for the argument pointer because take has no parameters; this supplies a
            // body for the abstract Take of SnapshotPictureRecorder.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("take.()V", this, null);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.picture']/class[@name='SnapshotGlPictureRecorder']/method[@name='takeFrame' and count(parameter)=5 and parameter[1][@type='android.graphics.SurfaceTexture'] and parameter[2][@type='int'] and parameter[3][@type='float'] and parameter[4][@type='float'] and parameter[5][@type='android.opengl.EGLContext']]"
        [global::Android.Runtime.Register ("takeFrame", "(Landroid/graphics/SurfaceTexture;IFFLandroid/opengl/EGLContext;)V", "GetTakeFrame_Landroid_graphics_SurfaceTexture_IFFLandroid_opengl_EGLContext_Handler")]
        protected virtual unsafe void TakeFrame (global::Android.Graphics.SurfaceTexture? surfaceTexture, int rotation, float scaleX, float scaleY, global::Android.Opengl.EGLContext? eglContext)
        {
            try {
                // The EGLContext goes last, after the three numbers, to match the signature; both
                // object arguments are kept alive in the finally block until the call returns.
                JniArgumentValue* __args = stackalloc JniArgumentValue [5];
                __args [0] = new JniArgumentValue ((surfaceTexture == null) ? IntPtr.Zero : ((global::Java.Lang.Object) surfaceTexture).Handle);
                __args [1] = new JniArgumentValue (rotation);
                __args [2] = new JniArgumentValue (scaleX);
                __args [3] = new JniArgumentValue (scaleY);
                __args [4] = new JniArgumentValue ((eglContext == null) ? IntPtr.Zero : ((global::Java.Lang.Object) eglContext).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("takeFrame.(Landroid/graphics/SurfaceTexture;IFFLandroid/opengl/EGLContext;)V", this, __args);
            } finally {
                global::System.GC.KeepAlive (surfaceTexture);
                global::System.GC.KeepAlive (eglContext);
            }
        }

    }
}
