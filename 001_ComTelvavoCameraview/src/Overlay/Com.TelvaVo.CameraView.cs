/*
 * Wraps two Java classes from com.telvavo.cameraview.overlay for managed code. The first is an
 * invoker that implements IOverlay by forwarding drawOn and drawsOn through raw JNI calls. The
 * second is OverlayDrawer, which creates its Java counterpart from an IOverlay and a Size and
 * forwards draw, getTransform, release and render. Managed-to-Java calls pass object handles, with
 * null passed as a zero handle. Java-to-managed calls enter through static n_ methods, which turn
 * raw handles back into managed peers and call the public methods. Each class keeps a static
 * JniPeerMembers record that supplies its Java type reference.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;
using Com.Telvavo.Cameraview;
using Com.Telvavo.Cameraview.Overlay;

namespace Com.Telvavo.Cameraview.Overlay {
    #region IOverlayInvoker
    /// <summary>
    /// Implements IOverlay for a Java object whose managed type is not known, so each interface
    /// call becomes a JNI call on the wrapped handle.
    /// </summary>
    [global::Android.Runtime.Register("com/telvavo/cameraview/overlay/Overlay", DoNotGenerateAcw = true)]
    internal class IOverlayInvoker : Java.Lang.Object, IOverlay {
        /// <summary>
        /// Global reference to the wrapped object's runtime class, created in the constructor and
        /// released in Dispose. Method IDs are looked up against it, so they resolve on the class
        /// that actually implements the interface.
        /// </summary>
        private IntPtr class_ref;
        
        /// <summary>
        /// Reference to the Overlay interface type itself, used by Validate to check that a handle
        /// implements it.
        /// </summary>
        private static IntPtr java_class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }
        
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get {
                return _members;
            }
        }
        
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            // Returns the runtime class of this instance, not the interface type.
            get {
                return this.class_ref;
            }
        }
        
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Hides the base GetObject so callers get an IOverlay peer for a handle. Ownership of the
        /// handle follows the transfer argument.
        /// </summary>
        public static new IOverlay GetObject (IntPtr handle, JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<IOverlay> (handle, transfer);
        }

        static IntPtr Validate (IntPtr handle)
        {
            // This runs before the base constructor. A handle that does not implement Overlay
            // throws InvalidCastException, so no wrapper is built around it.
            if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                        JNIEnv.GetClassNameFromInstance (handle), "com.telvavo.cameraview.overlay.Overlay"));
            return handle;
        }

        protected override void Dispose (bool disposing)
        {
            // The reference is deleted at most once, because zeroing it makes a second Dispose
            // skip the delete.
            if (this.class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef (this.class_ref);
            this.class_ref = IntPtr.Zero;
            base.Dispose (disposing);
        }

        public IOverlayInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            // GetObjectClass yields a local reference that is valid only in the current JNI frame.
            // It is promoted to a global one for the wrapper's lifetime, and the local copy is
            // freed so the local reference table does not fill up.
            IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
            this.class_ref = JNIEnv.NewGlobalRef (local_ref);
            JNIEnv.DeleteLocalRef (local_ref);
        }
        
        
        static Delegate cb_drawOn_Lcom_telvavo_cameraview_overlay_Overlay_Target_Landroid_graphics_Canvas_;
        /// <summary>
        /// Builds the Java-to-managed delegate on first request and keeps it in a static field, so
        /// it is created once and stays reachable.
        /// </summary>
        private static Delegate GetDrawOn_Lcom_telvavo_cameraview_overlay_Overlay_Target_Landroid_graphics_Canvas_Handler ()
        {
            if (cb_drawOn_Lcom_telvavo_cameraview_overlay_Overlay_Target_Landroid_graphics_Canvas_ == null)
                cb_drawOn_Lcom_telvavo_cameraview_overlay_Overlay_Target_Landroid_graphics_Canvas_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_DrawOn_Lcom_telvavo_cameraview_overlay_Overlay_Target_Landroid_graphics_Canvas_);
            return cb_drawOn_Lcom_telvavo_cameraview_overlay_Overlay_Target_Landroid_graphics_Canvas_;
        }
        
        static void n_DrawOn_Lcom_telvavo_cameraview_overlay_Overlay_Target_Landroid_graphics_Canvas_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            // All three handles are borrowed from Java (DoNotTransfer), so the peers do not free
            // them. The call then goes to whichever managed IOverlay backs native__this.
            IOverlay __this = global::Java.Lang.Object.GetObject<IOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            OverlayTarget p0 = global::Java.Lang.Object.GetObject<OverlayTarget> (native_p0, JniHandleOwnership.DoNotTransfer);
            global::Android.Graphics.Canvas p1 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Canvas> (native_p1, JniHandleOwnership.DoNotTransfer);
            __this.DrawOn (p0, p1);
        }
        /// <summary>
        /// Cached per instance after the first DrawOn call; it stays zero until then.
        /// </summary>
        private IntPtr id_drawOn_Lcom_telvavo_cameraview_overlay_Overlay_Target_Landroid_graphics_Canvas_;
        public unsafe void DrawOn (OverlayTarget p0, global::Android.Graphics.Canvas p1)
        {
            // The lookup uses class_ref, so drawOn must exist on the object's runtime class with
            // exactly this signature.
            if (id_drawOn_Lcom_telvavo_cameraview_overlay_Overlay_Target_Landroid_graphics_Canvas_ == IntPtr.Zero)
                id_drawOn_Lcom_telvavo_cameraview_overlay_Overlay_Target_Landroid_graphics_Canvas_ = JNIEnv.GetMethodID (class_ref, "drawOn", "(Lcom/telvavo/cameraview/overlay/Overlay$Target;Landroid/graphics/Canvas;)V");
            // Arguments go in signature order, Target and then Canvas. A null managed argument is
            // passed as a zero handle, which Java receives as null.
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            __args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
            JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_drawOn_Lcom_telvavo_cameraview_overlay_Overlay_Target_Landroid_graphics_Canvas_, __args);
        }
        
        static Delegate cb_drawsOn_Lcom_telvavo_cameraview_overlay_Overlay_Target_;
        private static Delegate GetDrawsOn_Lcom_telvavo_cameraview_overlay_Overlay_Target_Handler ()
        {
            if (cb_drawsOn_Lcom_telvavo_cameraview_overlay_Overlay_Target_ == null)
                cb_drawsOn_Lcom_telvavo_cameraview_overlay_Overlay_Target_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_DrawsOn_Lcom_telvavo_cameraview_overlay_Overlay_Target_);
            return cb_drawsOn_Lcom_telvavo_cameraview_overlay_Overlay_Target_;
        }
        
        static bool n_DrawsOn_Lcom_telvavo_cameraview_overlay_Overlay_Target_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            // Same borrowed-handle conversion as the drawOn path. The managed bool result is
            // returned directly as the Java boolean.
            IOverlay __this = global::Java.Lang.Object.GetObject<IOverlay> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            OverlayTarget p0 = global::Java.Lang.Object.GetObject<OverlayTarget> (native_p0, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.DrawsOn (p0);
            return __ret;
        }
        private IntPtr id_drawsOn_Lcom_telvavo_cameraview_overlay_Overlay_Target_;
        public unsafe bool DrawsOn (OverlayTarget p0)
        {
            if (id_drawsOn_Lcom_telvavo_cameraview_overlay_Overlay_Target_ == IntPtr.Zero)
                id_drawsOn_Lcom_telvavo_cameraview_overlay_Overlay_Target_ = JNIEnv.GetMethodID (class_ref, "drawsOn", "(Lcom/telvavo/cameraview/overlay/Overlay$Target;)Z");
            // A single argument slot matches the single Target parameter in the drawsOn signature.
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            bool __ret = JNIEnv.CallBooleanMethod  (((global::Java.Lang.Object) this).Handle, id_drawsOn_Lcom_telvavo_cameraview_overlay_Overlay_Target_, __args);
            return __ret;
        }

        /// <summary>
        /// This field is static, so it is initialized before java_class_ref or any instance reads
        /// it. It ties the Java type name to IOverlayInvoker.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/telvavo/cameraview/overlay/Overlay", typeof (IOverlayInvoker));
        
    }
    #endregion
    #region OverlayDrawer
    /// <summary>
    /// Managed peer of the Java OverlayDrawer. Its public virtual methods call into Java, and the
    /// n_ callbacks, named through each Register attribute's handler getter, route Java calls back
    /// into managed methods.
    /// </summary>
    [global::Android.Runtime.Register ("com/telvavo/cameraview/overlay/OverlayDrawer", DoNotGenerateAcw=true)]
    public class OverlayDrawer : Java.Lang.Object {
        #region JniPeerMembers
        static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/telvavo/cameraview/overlay/OverlayDrawer", typeof (OverlayDrawer));

        /// <summary>
        /// Java class reference resolved from _members by type name rather than from an instance,
        /// unlike the invoker's per-instance class_ref.
        /// </summary>
        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }
        
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get  {
                return _members;
            }
        }

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            get { 
                return _members.JniPeerType.PeerReference.Handle; 
            }
        }

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { 
                return _members.ManagedPeerType; 
            }
        }
        
        /// <summary>
        /// Wraps an existing Java object from its handle; no Java constructor runs.
        /// </summary>
        protected OverlayDrawer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {

        }

        #endregion
        #region Constructors
        [global::Android.Runtime.Register (".ctor", "(Lcom/telvavo/cameraview/overlay/Overlay;Lcom/telvavo/cameraview/size/Size;)V", "")]
        public unsafe OverlayDrawer (IOverlay overlay, global::Com.Telvavo.Cameraview.Size.Size size) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // If a handle is already attached when the body starts, a Java object already exists,
            // so the constructor returns without creating a second one.
            if (Handle != IntPtr.Zero)
                return;

            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (overlay == null ? IntPtr.Zero : ((global::Java.Lang.Object) (object)overlay).Handle);
                __args [1] = new JniArgumentValue ((size == null) ? IntPtr.Zero : ((global::Java.Lang.Object)size).Handle);
                // Passing GetType() lets a managed subclass get an instance of its own Java type
                // rather than plain OverlayDrawer. The signature string must match the one in the
                // Register attribute above.
                var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/telvavo/cameraview/overlay/Overlay;Lcom/telvavo/cameraview/size/Size;)V", GetType (), __args);
                // The new object arrives as a local reference. TransferLocalRef hands it to this
                // peer, which takes over releasing it.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(Lcom/telvavo/cameraview/overlay/Overlay;Lcom/telvavo/cameraview/size/Size;)V", this, __args);
            } finally {
                // Only raw handles were given to Java, so overlay and size are kept alive until
                // the constructor call has returned.
                global::System.GC.KeepAlive (overlay);
                global::System.GC.KeepAlive (size);
            }
        }

        #endregion
        #region Methods
        static Delegate cb_draw_Lcom_telvavo_cameraview_overlay_Overlay_Target_;
        /// <summary>
        /// Named as the handler getter in Draw's Register attribute. It creates once the delegate
        /// through which Java reaches n_Draw.
        /// </summary>
        static Delegate GetDraw_Lcom_telvavo_cameraview_overlay_Overlay_Target_Handler ()
        {
            if (cb_draw_Lcom_telvavo_cameraview_overlay_Overlay_Target_ == null)
                cb_draw_Lcom_telvavo_cameraview_overlay_Overlay_Target_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Draw_Lcom_telvavo_cameraview_overlay_Overlay_Target_);
            return cb_draw_Lcom_telvavo_cameraview_overlay_Overlay_Target_;
        }

        static void n_Draw_Lcom_telvavo_cameraview_overlay_Overlay_Target_ (IntPtr jnienv, IntPtr native__this, IntPtr native_target)
        {
            // Both handles are borrowed from Java, so the peers do not release them.
            OverlayDrawer __this = global::Java.Lang.Object.GetObject<OverlayDrawer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            OverlayTarget target = global::Java.Lang.Object.GetObject<OverlayTarget> (native_target, JniHandleOwnership.DoNotTransfer)!;
            __this.Draw (target);
        }

        [global::Android.Runtime.Register ("draw", "(Lcom/telvavo/cameraview/overlay/Overlay$Target;)V", "GetDraw_Lcom_telvavo_cameraview_overlay_Overlay_Target_Handler")]
        public virtual unsafe void Draw (OverlayTarget target)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // target is passed as its handle, or as zero when it is null, and is kept alive
                // until the Java call returns.
                __args [0] = new JniArgumentValue (target == null ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("draw.(Lcom/telvavo/cameraview/overlay/Overlay$Target;)V", this, __args);
            } finally {
                global::System.GC.KeepAlive (target);
            }
        }

        static Delegate cb_getTransform;
        static Delegate GetGetTransformHandler ()
        {
            if (cb_getTransform == null)
                cb_getTransform = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetTransform);
            return cb_getTransform;
        }

        static IntPtr n_GetTransform (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.Overlay.OverlayDrawer __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Overlay.OverlayDrawer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // NewArray copies the managed result into a new Java float[], and that reference is
            // what Java receives.
            return JNIEnv.NewArray (__this.GetTransform ());
        }

        [global::Android.Runtime.Register ("getTransform", "()[F", "GetGetTransformHandler")]
        public virtual unsafe float[] GetTransform ()
        {
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getTransform.()[F", this, null);
            // The Java float[] is copied into a managed float[], and its local reference is
            // released through TransferLocalRef. For example, a four-element Java array becomes a
            // four-element managed array.
            return (float[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (float));
        }

        static Delegate cb_release;
        static Delegate GetReleaseHandler ()
        {
            if (cb_release == null)
                cb_release = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Release);
            return cb_release;
        }

        static void n_Release (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.Overlay.OverlayDrawer __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Overlay.OverlayDrawer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Calls through the virtual Release, so a managed override runs when Java invokes
            // release on this peer.
            __this.Release ();
        }

        [global::Android.Runtime.Register ("release", "()V", "GetReleaseHandler")]
        public virtual unsafe void Release ()
        {
            // The method takes no arguments, so null is passed in place of an argument buffer.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("release.()V", this, null);
        }

        static Delegate cb_render_J;
        static Delegate GetRender_JHandler ()
        {
            if (cb_render_J == null)
                cb_render_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_Render_J);
            return cb_render_J;
        }

        /// <summary>
        /// timestampUs arrives as a plain Java long, so it needs no handle conversion.
        /// </summary>
        static void n_Render_J (IntPtr jnienv, IntPtr native__this, long timestampUs)
        {
            global::Com.Telvavo.Cameraview.Overlay.OverlayDrawer __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Overlay.OverlayDrawer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.Render (timestampUs);
        }

        [global::Android.Runtime.Register ("render", "(J)V", "GetRender_JHandler")]
        public virtual unsafe void Render (long timestampUs)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            // One jlong slot matches the (J)V signature, and the value goes to Java unchanged:
            // 1500000 stays 1500000.
            __args [0] = new JniArgumentValue (timestampUs);
            _members.InstanceMethods.InvokeVirtualVoidMethod ("render.(J)V", this, __args);
        }
        #endregion
    }
    #endregion
}
