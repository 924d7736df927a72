/*
 * Exposes a Java video recorder class to C# through JNI, so managed code can read its logger and
 * MediaRecorder field, call its start, stop and prepare methods, and implement the two abstract
 * steps it leaves open. Every member finds its Java counterpart through the shared _members table,
 * using a name plus a JNI signature. Calls run in both directions. Managed callers reach Java
 * through the InstanceFields and InstanceMethods lookups. Java calls into managed overrides arrive
 * through the static n_ methods, whose delegates are built once and cached in the cb_ fields.
 * FullVideoRecorderInvoker is the concrete type used to wrap a Java object of this abstract class
 * when no managed subclass exists, and it forwards the two abstract methods back into Java.
 */
using System;
using Android.Content;
using Android.Media;
using Android.Runtime;
using Java.Interop;
using Com.Telvavo.Cameraview;
using Com.Telvavo.Cameraview.Engine;
using Com.Telvavo.Cameraview.Overlay;
using Com.Telvavo.Cameraview.Preview;
using Com.Telvavo.Cameraview.Video.Encoding;

namespace Com.Telvavo.Cameraview.Video {
    /// <summary>
    /// Binds this type to the Java class at that path; DoNotGenerateAcw marks that no Android
    /// callable wrapper is made for it, since the Java class already exists in the library.
    /// </summary>
    [global::Android.Runtime.Register ("com/telvavo/cameraview/video/FullVideoRecorder", DoNotGenerateAcw=true)]
    public abstract class FullVideoRecorder : global::Com.Telvavo.Cameraview.Video.VideoRecorder {
        /// <summary>
        /// Reads the Java static LOG field on every access rather than caching it; TransferLocalRef
        /// hands the returned local reference to the wrapper, which then owns it.
        /// </summary>
        [Register ("LOG")]
        protected static global::Com.Telvavo.Cameraview.CameraLogger Log {
            get { return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraLogger> (_members.StaticFields.GetObjectValue ("LOG.Lcom/telvavo/cameraview/CameraLogger;").Handle, JniHandleOwnership.TransferLocalRef); }
        }
        /// <summary>
        /// Backed directly by the Java mMediaRecorder field, so a value set here is the one the
        /// Java recorder code sees, and each get performs a fresh field read.
        /// </summary>
        [Register ("mMediaRecorder")]
        protected global::Android.Media.MediaRecorder MMediaRecorder {
            get {
                const string __id = "mMediaRecorder.Landroid/media/MediaRecorder;";
                var __v = _members.InstanceFields.GetObjectValue (__id, this);
                return global::Java.Lang.Object.GetObject<global::Android.Media.MediaRecorder> (__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                const string __id = "mMediaRecorder.Landroid/media/MediaRecorder;";
                // A new local JNI reference is made for the value (zero for null, which clears the
                // Java field) and deleted in finally, so it cannot leak even if SetValue throws;
                // the Java field keeps its own reference.
                IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }
        /// <summary>
        /// Per-type lookup table that resolves the Java class and its field and method IDs from
        /// name-and-signature strings such as the __id constants below; a string that does not
        /// match the Java declaration exactly fails at run time, not at build time.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/video/FullVideoRecorder", typeof (FullVideoRecorder));

        /// <summary>
        /// Raw handle of the Java class; new hides the base member of the same name so this type
        /// reports its own class.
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
        /// Used by the runtime to wrap an existing Java object; transfer says whether the wrapper
        /// takes over the given reference.
        /// </summary>
        protected FullVideoRecorder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Built on first request and reused afterwards; the Register attribute on ApplyVideoSource
        /// names the getter below, which the runtime finds by that name when it binds the Java
        /// method to n_ApplyVideoSource.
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
        /// Runs when Java calls applyVideoSource on an object backed by a managed subclass. It
        /// finds the managed peer for the Java this and wraps both arguments with DoNotTransfer,
        /// because Java still owns those local references. It then dispatches to the C# override. A
        /// null Java argument arrives as null despite the ! operators.
        /// </summary>
        static void n_ApplyVideoSource_Lcom_telvavo_cameraview_VideoResult_Stub_Landroid_media_MediaRecorder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::Com.Telvavo.Cameraview.Video.FullVideoRecorder __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.FullVideoRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.VideoResult.Stub? p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.VideoResult.Stub> (native_p0, JniHandleOwnership.DoNotTransfer)!;
            global::Android.Media.MediaRecorder? p1 = global::Java.Lang.Object.GetObject<global::Android.Media.MediaRecorder> (native_p1, JniHandleOwnership.DoNotTransfer)!;
            __this.ApplyVideoSource (p0!, p1!);
        }
#pragma warning restore 0169

		/// <summary>
		/// Subclasses implement this; Java calls reach the override through the handler above, and
		/// calls on a Java-only object go through FullVideoRecorderInvoker.
		/// </summary>
		[Register ("applyVideoSource", "(Lcom/telvavo/cameraview/VideoResult$Stub;Landroid/media/MediaRecorder;)V", "GetApplyVideoSource_Lcom_telvavo_cameraview_VideoResult_Stub_Landroid_media_MediaRecorder_Handler")]
        protected abstract void ApplyVideoSource (global::Com.Telvavo.Cameraview.VideoResult.Stub p0, global::Android.Media.MediaRecorder p1);

        static Delegate? cb_getCamcorderProfile_Lcom_telvavo_cameraview_VideoResult_Stub_;
#pragma warning disable 0169
        static Delegate GetGetCamcorderProfile_Lcom_telvavo_cameraview_VideoResult_Stub_Handler ()
        {
            if (cb_getCamcorderProfile_Lcom_telvavo_cameraview_VideoResult_Stub_ == null)
                cb_getCamcorderProfile_Lcom_telvavo_cameraview_VideoResult_Stub_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetCamcorderProfile_Lcom_telvavo_cameraview_VideoResult_Stub_);
            return cb_getCamcorderProfile_Lcom_telvavo_cameraview_VideoResult_Stub_;
        }

        /// <summary>
        /// The override's result goes back to Java as a new local reference, which Java takes over;
        /// a null profile becomes a zero handle.
        /// </summary>
        static IntPtr n_GetCamcorderProfile_Lcom_telvavo_cameraview_VideoResult_Stub_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Telvavo.Cameraview.Video.FullVideoRecorder __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.FullVideoRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.VideoResult.Stub? p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.VideoResult.Stub> (native_p0, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.GetCamcorderProfile (p0!));
        }
#pragma warning restore 0169

		/// <summary>
		/// Abstract with the same routing as ApplyVideoSource: implemented in C# by subclasses, or
		/// forwarded to Java by the invoker.
		/// </summary>
		[Register ("getCamcorderProfile", "(Lcom/telvavo/cameraview/VideoResult$Stub;)Landroid/media/CamcorderProfile;", "GetGetCamcorderProfile_Lcom_telvavo_cameraview_VideoResult_Stub_Handler")]
        protected abstract global::Android.Media.CamcorderProfile GetCamcorderProfile (global::Com.Telvavo.Cameraview.VideoResult.Stub p0);

        static Delegate? cb_onStart;
#pragma warning disable 0169
        static Delegate GetOnStartHandler ()
        {
            if (cb_onStart == null)
                cb_onStart = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnStart);
            return cb_onStart;
        }

        static void n_OnStart (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.Video.FullVideoRecorder __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.FullVideoRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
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

        static Delegate? cb_onStop_Z;
#pragma warning disable 0169
        static Delegate GetOnStop_ZHandler ()
        {
            if (cb_onStop_Z == null)
                cb_onStop_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_OnStop_Z);
            return cb_onStop_Z;
        }

        /// <summary>
        /// The JNI boolean arrives already converted to a C# bool and is passed on unchanged.
        /// </summary>
        static void n_OnStop_Z (IntPtr jnienv, IntPtr native__this, bool isCameraShutdown)
        {
            global::Com.Telvavo.Cameraview.Video.FullVideoRecorder __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.FullVideoRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.OnStop (isCameraShutdown);
        }
#pragma warning restore 0169

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1708:Identifiers should differ by more than case", Justification = "Conflict between virtual method names in Java interfaces.")]
        [Register ("onStop", "(Z)V", "GetOnStop_ZHandler")]
        protected override unsafe void OnStop (bool isCameraShutdown)
        {
            const string __id = "onStop.(Z)V";
            // The flag is packed into a one-slot stack array, the argument form the invoke helper
            // expects; stackalloc avoids a heap allocation on every call.
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (isCameraShutdown);
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// The empty handler name means Java calls to prepareMediaRecorder are never routed into
        /// C#. The invoke is non-virtual, so it always runs FullVideoRecorder's own Java body,
        /// whatever the subclass. A null stub is sent as a Java null, and the boolean comes
        /// straight from Java.
        /// </summary>
        [Register ("prepareMediaRecorder", "(Lcom/telvavo/cameraview/VideoResult$Stub;)Z", "")]
        protected unsafe bool PrepareMediaRecorder (global::Com.Telvavo.Cameraview.VideoResult.Stub? stub)
        {
            const string __id = "prepareMediaRecorder.(Lcom/telvavo/cameraview/VideoResult$Stub;)Z";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((stub == null) ? IntPtr.Zero : ((global::Java.Lang.Object) stub).Handle);
                var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, __args);
                return __rm;
            } finally {
                // Keeps the stub wrapper, and with it the handle copied into __args, alive until
                // the Java call has returned.
                global::System.GC.KeepAlive (stub);
            }
        }
    }

    /// <summary>
    /// Concrete class the runtime instantiates when it must wrap a Java FullVideoRecorder object
    /// for which no managed subclass is known; it registers the same Java class path.
    /// </summary>
    [global::Android.Runtime.Register ("com/telvavo/cameraview/video/FullVideoRecorder", DoNotGenerateAcw=true)]
    internal class FullVideoRecorderInvoker : global::Com.Telvavo.Cameraview.Video.FullVideoRecorder {
        public FullVideoRecorderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

        /// <summary>
        /// A separate table keyed to the invoker type, so its ThresholdType reports the invoker
        /// rather than the abstract class.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/video/FullVideoRecorder", typeof (FullVideoRecorderInvoker));

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1708:Identifiers should differ by more than case", Justification = "Conflict between virtual method names in Java interfaces.")]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        [Register ("applyVideoSource", "(Lcom/telvavo/cameraview/VideoResult$Stub;Landroid/media/MediaRecorder;)V", "GetApplyVideoSource_Lcom_telvavo_cameraview_VideoResult_Stub_Landroid_media_MediaRecorder_Handler")]
        protected override unsafe void ApplyVideoSource (global::Com.Telvavo.Cameraview.VideoResult.Stub p0, global::Android.Media.MediaRecorder p1)
        {
            const string __id = "applyVideoSource.(Lcom/telvavo/cameraview/VideoResult$Stub;Landroid/media/MediaRecorder;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                __args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
                // InvokeAbstractVoidMethod always dispatches virtually, so whatever the Java
                // object's own class implements runs; both wrappers are kept alive until it
                // returns.
                _members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
            } finally {
                global::System.GC.KeepAlive (p0);
                global::System.GC.KeepAlive (p1);
            }
        }

        [Register ("getCamcorderProfile", "(Lcom/telvavo/cameraview/VideoResult$Stub;)Landroid/media/CamcorderProfile;", "GetGetCamcorderProfile_Lcom_telvavo_cameraview_VideoResult_Stub_Handler")]
        protected override unsafe global::Android.Media.CamcorderProfile GetCamcorderProfile (global::Com.Telvavo.Cameraview.VideoResult.Stub p0)
        {
            const string __id = "getCamcorderProfile.(Lcom/telvavo/cameraview/VideoResult$Stub;)Landroid/media/CamcorderProfile;";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                // Virtual dispatch again; the returned local reference is taken over by the
                // wrapper through TransferLocalRef, and a null Java result yields null despite the
                // ! operator.
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
                return global::Java.Lang.Object.GetObject<global::Android.Media.CamcorderProfile> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            } finally {
                global::System.GC.KeepAlive (p0);
            }
        }
    }
}
