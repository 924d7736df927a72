/*
 * Exposes the Java CameraView widget to C# as a FrameLayout subclass, and each of its properties
 * and methods forwards to the matching Java method over JNI. Calls run in two directions. A
 * managed getter, setter or method packs its arguments into JniArgumentValue slots and invokes the
 * Java method by its "name.signature" id through the shared static _members table. For the other
 * direction, a Get…Handler connector builds and caches a static delegate around an n_ callback, so
 * that Java can call back into a managed override of the same virtual member. Object arguments
 * cross as JNI handles, with null sent as IntPtr.Zero, and GC.KeepAlive holds each wrapper until
 * the call returns. Object results are wrapped with GetObject, which takes over the returned local
 * reference.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview
{
    /// <summary>Java wrapper for <c>com.telvavo.cameraview.CameraView</c>.</summary>
    [global::Android.Runtime.Register("com/telvavo/cameraview/CameraView", DoNotGenerateAcw=true)]
    public class CameraView : global::Android.Widget.FrameLayout, global::AndroidX.Lifecycle.ILifecycleObserver
    {
        /// <summary>
        /// Register ties this constant to the Java static field PERMISSION_REQUEST_CODE. Because it
        /// is a C# const, the value 16 is copied into each calling assembly at compile time, so it
        /// does not follow a change made only on the Java side.
        /// </summary>
        [Register("PERMISSION_REQUEST_CODE")]
        public const int PermissionRequestCode = (int) 16;

        /// <summary>
        /// Each cb_ field caches the delegate that one Get…Handler connector builds for one Java
        /// method. It stays null until that connector first runs, and the same delegate is handed
        /// out on every later call. Holding it in a static field also keeps the delegate reachable
        /// while native code may call through it.
        /// </summary>
        static Delegate? cb_getAudio;

        /// <summary>
        /// The part of a field name after the Java method name is the JNI parameter list. Here it
        /// is one controls Audio object, matching
        /// setAudio(Lcom/telvavo/cameraview/controls/Audio;)V.
        /// </summary>
        static Delegate? cb_setAudio_Lcom_telvavo_cameraview_controls_Audio_;

        /// <summary>
        /// A getter delegate has no parameter suffix, because the Java getter takes no arguments.
        /// </summary>
        static Delegate? cb_getAudioBitRate;

        /// <summary>
        /// The _I suffix is the JNI code for a single int parameter.
        /// </summary>
        static Delegate? cb_setAudioBitRate_I;

        static Delegate? cb_getAudioCodec;

        static Delegate? cb_setAudioCodec_Lcom_telvavo_cameraview_controls_AudioCodec_;

        /// <summary>
        /// The getter pairs with the _J setter below; J is the JNI code for a Java long, 64 bits
        /// wide.
        /// </summary>
        static Delegate? cb_getAutoFocusResetDelay;

        /// <summary>
        /// The _J suffix means one long parameter.
        /// </summary>
        static Delegate? cb_setAutoFocusResetDelay_J;

        /// <summary>
        /// getCameraOptions has no setter, so no matching setter delegate exists for it.
        /// </summary>
        static Delegate? cb_getCameraOptions;

        static Delegate? cb_getEngine;

        static Delegate? cb_setEngine_Lcom_telvavo_cameraview_controls_Engine_;

        static Delegate? cb_getExposureCorrection;

        /// <summary>
        /// The _F suffix means one float parameter.
        /// </summary>
        static Delegate? cb_setExposureCorrection_F;

        static Delegate? cb_getFacing;

        static Delegate? cb_setFacing_Lcom_telvavo_cameraview_controls_Facing_;

        static Delegate? cb_getFilter;

        /// <summary>
        /// The parameter type here is the filter package's Filter, not a controls enum, which is
        /// why the managed side uses the IFilter interface.
        /// </summary>
        static Delegate? cb_setFilter_Lcom_telvavo_cameraview_filter_Filter_;

        static Delegate? cb_getFlash;

        static Delegate? cb_setFlash_Lcom_telvavo_cameraview_controls_Flash_;

        static Delegate? cb_getFrameProcessingExecutors;

        static Delegate? cb_setFrameProcessingExecutors_I;

        static Delegate? cb_getFrameProcessingFormat;

        static Delegate? cb_setFrameProcessingFormat_I;

        static Delegate? cb_getFrameProcessingMaxHeight;

        static Delegate? cb_setFrameProcessingMaxHeight_I;

        static Delegate? cb_getFrameProcessingMaxWidth;

        static Delegate? cb_setFrameProcessingMaxWidth_I;

        static Delegate? cb_getFrameProcessingPoolSize;

        static Delegate? cb_setFrameProcessingPoolSize_I;

        static Delegate? cb_getGrid;

        static Delegate? cb_setGrid_Lcom_telvavo_cameraview_controls_Grid_;

        static Delegate? cb_getGridColor;

        static Delegate? cb_setGridColor_I;

        static Delegate? cb_getHdr;

        static Delegate? cb_setHdr_Lcom_telvavo_cameraview_controls_Hdr_;

        /// <summary>
        /// isOpened, isTakingPicture and isTakingVideo are read-only state queries, so each has
        /// only this getter-style delegate.
        /// </summary>
        static Delegate? cb_isOpened;

        static Delegate? cb_isTakingPicture;

        static Delegate? cb_isTakingVideo;

        static Delegate? cb_getLocation;

        /// <summary>
        /// This delegate is for the setLocation overload that takes a Location object; the overload
        /// taking two doubles has its own field, cb_setLocation_DD.
        /// </summary>
        static Delegate? cb_setLocation_Landroid_location_Location_;

        static Delegate? cb_getMode;

        static Delegate? cb_setMode_Lcom_telvavo_cameraview_controls_Mode_;

        static Delegate? cb_getPictureFormat;

        static Delegate? cb_setPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_;

        static Delegate? cb_getPictureMetering;

        /// <summary>
        /// The _Z suffix means one Java boolean parameter.
        /// </summary>
        static Delegate? cb_setPictureMetering_Z;

        /// <summary>
        /// getPictureSize has no same-named setter; the size is chosen through
        /// setPictureSize(SizeSelector), whose delegate is
        /// cb_setPictureSize_Lcom_telvavo_cameraview_size_SizeSelector_.
        /// </summary>
        static Delegate? cb_getPictureSize;

        static Delegate? cb_getPictureSnapshotMetering;

        static Delegate? cb_setPictureSnapshotMetering_Z;

        static Delegate? cb_getPlaySounds;

        static Delegate? cb_setPlaySounds_Z;

        static Delegate? cb_getPreview;

        static Delegate? cb_setPreview_Lcom_telvavo_cameraview_controls_Preview_;

        static Delegate? cb_getPreviewFrameRate;

        static Delegate? cb_setPreviewFrameRate_F;

        static Delegate? cb_getPreviewFrameRateExact;

        static Delegate? cb_setPreviewFrameRateExact_Z;

        static Delegate? cb_getSnapshotMaxHeight;

        static Delegate? cb_setSnapshotMaxHeight_I;

        static Delegate? cb_getSnapshotMaxWidth;

        static Delegate? cb_setSnapshotMaxWidth_I;

        /// <summary>
        /// There is no setter for the snapshot size; only SnapshotMaxWidth and SnapshotMaxHeight
        /// are settable.
        /// </summary>
        static Delegate? cb_getSnapshotSize;

        static Delegate? cb_getUseDeviceOrientation;

        static Delegate? cb_setUseDeviceOrientation_Z;

        static Delegate? cb_getVideoBitRate;

        static Delegate? cb_setVideoBitRate_I;

        static Delegate? cb_getVideoCodec;

        static Delegate? cb_setVideoCodec_Lcom_telvavo_cameraview_controls_VideoCodec_;

        static Delegate? cb_getVideoMaxDuration;

        static Delegate? cb_setVideoMaxDuration_I;

        static Delegate? cb_getVideoMaxSize;

        static Delegate? cb_setVideoMaxSize_J;

        /// <summary>
        /// The video size is read here and chosen through setVideoSize(SizeSelector), whose
        /// delegate is kept in its own field.
        /// </summary>
        static Delegate? cb_getVideoSize;

        static Delegate? cb_getWhiteBalance;

        static Delegate? cb_setWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_;

        static Delegate? cb_getZoom;

        static Delegate? cb_setZoom_F;

        /// <summary>
        /// The fields from here on back plain methods rather than property accessors; each overload
        /// gets its own field, because each overload has a different JNI signature.
        /// </summary>
        static Delegate? cb_addCameraListener_Lcom_telvavo_cameraview_CameraListener_;

        static Delegate? cb_addFrameProcessor_Lcom_telvavo_cameraview_frame_FrameProcessor_;

        static Delegate? cb_checkPermissions_Lcom_telvavo_cameraview_controls_Audio_;

        static Delegate? cb_clearCameraListeners;

        static Delegate? cb_clearFrameProcessors;

        static Delegate? cb_clearGesture_Lcom_telvavo_cameraview_gesture_Gesture_;

        static Delegate? cb_close;

        static Delegate? cb_destroy;

        /// <summary>
        /// This delegate is for get(Class), the generic lookup that returns a Control, not for any
        /// property getter.
        /// </summary>
        static Delegate? cb_get_Ljava_lang_Class_;

        static Delegate? cb_getGestureAction_Lcom_telvavo_cameraview_gesture_Gesture_;

        /// <summary>
        /// The suffix lists two parameters, an Engine and the nested CameraEngine.Callback type; in
        /// the JNI name, the $ of the nested type is flattened to an underscore.
        /// </summary>
        static Delegate? cb_instantiateCameraEngine_Lcom_telvavo_cameraview_controls_Engine_Lcom_telvavo_cameraview_engine_CameraEngine_Callback_;

        /// <summary>
        /// The suffix lists three parameters: Preview, Context and ViewGroup, in Java signature
        /// order.
        /// </summary>
        static Delegate? cb_instantiatePreview_Lcom_telvavo_cameraview_controls_Preview_Landroid_content_Context_Landroid_view_ViewGroup_;

        static Delegate? cb_mapGesture_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_gesture_GestureAction_;

        static Delegate? cb_open;

        static Delegate? cb_removeCameraListener_Lcom_telvavo_cameraview_CameraListener_;

        static Delegate? cb_removeFrameProcessor_Lcom_telvavo_cameraview_frame_FrameProcessor_;

        static Delegate? cb_set_Lcom_telvavo_cameraview_controls_Control_;

        static Delegate? cb_setAutoFocusMarker_Lcom_telvavo_cameraview_markers_AutoFocusMarker_;

        static Delegate? cb_setExperimental_Z;

        static Delegate? cb_setLifecycleOwner_Landroidx_lifecycle_LifecycleOwner_;

        /// <summary>
        /// The _DD suffix means two double parameters, which keeps this overload apart from the
        /// setLocation(Location) delegate above.
        /// </summary>
        static Delegate? cb_setLocation_DD;

        static Delegate? cb_setPictureSize_Lcom_telvavo_cameraview_size_SizeSelector_;

        static Delegate? cb_setPreviewStreamSize_Lcom_telvavo_cameraview_size_SizeSelector_;

        static Delegate? cb_setRequestPermissions_Z;

        static Delegate? cb_setVideoSize_Lcom_telvavo_cameraview_size_SizeSelector_;

        /// <summary>
        /// The two startAutoFocus overloads, RectF and float-float, need separate fields because
        /// their JNI signatures differ.
        /// </summary>
        static Delegate? cb_startAutoFocus_Landroid_graphics_RectF_;

        /// <summary>
        /// The _FF suffix means two float parameters.
        /// </summary>
        static Delegate? cb_startAutoFocus_FF;

        static Delegate? cb_stopVideo;

        static Delegate? cb_takePicture;

        static Delegate? cb_takePictureSnapshot;

        /// <summary>
        /// Four takeVideo overloads follow: File, File plus int, FileDescriptor, and FileDescriptor
        /// plus int. Each has its own cached delegate.
        /// </summary>
        static Delegate? cb_takeVideo_Ljava_io_File_;

        static Delegate? cb_takeVideo_Ljava_io_File_I;

        static Delegate? cb_takeVideo_Ljava_io_FileDescriptor_;

        static Delegate? cb_takeVideo_Ljava_io_FileDescriptor_I;

        /// <summary>
        /// takeVideoSnapshot has only File-based overloads, with and without an int.
        /// </summary>
        static Delegate? cb_takeVideoSnapshot_Ljava_io_File_;

        static Delegate? cb_takeVideoSnapshot_Ljava_io_File_I;

        static Delegate? cb_toggleFacing;

        /// <summary>
        /// Returns the JNI handle of the Java class behind this type. new hides FrameLayout's
        /// class_ref, so code in CameraView gets its own class rather than the base class.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                // Reads through _members, a static readonly field that is initialized before its
                // first use, so the class lookup is ready here.
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Kept out of the debugger and IntelliSense because it is runtime plumbing. It returns the
        /// same static table that every member here uses, so runtime code that sees this object as
        /// a Java.Lang.Object still reaches CameraView's Java class and methods.
        /// </summary>
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            // Always the one static instance; it is never created per object.
            get { return _members; }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType mark where this wrapper's members end. Java.Lang.Object
        /// code compares the object's runtime type against them to choose between a normal virtual
        /// Java call and a non-virtual call on this class, for the case where a managed subclass
        /// overrides a member.
        /// </summary>
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            // The Java class handle, the same value class_ref returns.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// The managed side of the threshold: the type that _members was built for,
        /// typeof(CameraView).
        /// </summary>
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            // This is the declared managed type, not GetType(), so for a subclass the two differ,
            // and that difference is what triggers the non-virtual path.
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Activation constructor. The runtime uses it to wrap an existing Java CameraView handle,
        /// for example when GetObject meets a Java object that has no managed wrapper yet. It
        /// adopts the handle as transfer says and does not create a new Java object.
        /// </summary>
        protected CameraView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Creates a new Java CameraView through its single-argument Context constructor, whose JNI
        /// signature is (Landroid/content/Context;)V.
        /// </summary>
        [Register (".ctor", "(Landroid/content/Context;)V", "")]
        public unsafe CameraView (global::Android.Content.Context? context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // The base call passes IntPtr.Zero, so Handle is normally still zero here. A non-zero
            // Handle means the Java object already exists and was attached while this managed
            // object was being activated, so creating a second Java object must be skipped.
            if (Handle != IntPtr.Zero)
                return;

            // The try/finally exists only to reach GC.KeepAlive; any failure in creation still
            // propagates to the caller.
            try {
                // One JNI argument slot on the stack for the Context. The memory lives only until
                // the constructor returns, so there is nothing to free.
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null context goes to Java as a null reference; what the Java constructor does
                // with it is decided on the Java side.
                __args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
                // Finds the Java constructor by the signature string and creates the object.
                // Passing GetType() lets the call build an instance of a managed subclass's Java
                // class, rather than plain CameraView, when this object is a subclass.
                var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", this.GetType (), __args);
                // Adopts the returned local reference as this wrapper's handle. TransferLocalRef
                // hands ownership to the wrapper, so the local reference must not be used or freed
                // separately afterwards.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                // Completes construction for the same signature. It has to run after SetHandle,
                // because it works on the handle this wrapper now owns.
                _members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
            } finally {
                // Keeps the managed Context alive until the JNI calls are done, so a finalizer
                // cannot release its Java reference while Java is still reading the argument.
                global::System.GC.KeepAlive (context);
            }
        }

        /// <summary>
        /// Creates the Java CameraView through its (Context, AttributeSet) constructor, the form
        /// used when a view is built with XML attributes.
        /// </summary>
        [Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
        public unsafe CameraView (global::Android.Content.Context? context, global::Android.Util.IAttributeSet? attrs) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Same guard as the one-argument constructor: a handle that is already set means the
            // Java object exists, so no second one may be created.
            if (Handle != IntPtr.Zero)
                return;

            // Both arguments are released from the GC's grip only in the finally block, after
            // every JNI call is complete.
            try {
                // Two slots, filled in the order of the Java signature: context at index 0, attrs
                // at index 1.
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
                // IAttributeSet is an interface, so the value must also be a Java.Lang.Object at
                // runtime; otherwise this cast throws InvalidCastException before any Java call is
                // made.
                __args [1] = new JniArgumentValue ((attrs == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
                // This signature string selects the two-argument Java constructor and must match
                // the Register attribute above character for character, or the lookup fails at
                // runtime.
                var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", this.GetType (), __args);
                // From here on the wrapper owns the new object's reference, just as in the
                // one-argument constructor.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                // Runs the same finish step with the two-argument signature; it must use the same
                // string that StartCreateInstance used.
                _members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", this, __args);
            } finally {
                // Both keep-alives are needed because each argument's handle was read before the
                // call.
                global::System.GC.KeepAlive (context);
                global::System.GC.KeepAlive (attrs);
            }
        }

        /// <summary>
        /// Connector named in the Register attribute on Audio's getter. The runtime looks it up by
        /// that exact string when a managed subclass is registered with Java, so renaming it breaks
        /// the lookup without any compile error.
        /// </summary>
        static Delegate GetGetAudioHandler ()
        {
            // Built once on first use. JNINativeWrapper.CreateDelegate wraps n_GetAudio so that a
            // managed exception thrown inside it is marshaled instead of escaping across the JNI
            // boundary unhandled.
            if (cb_getAudio == null)
                cb_getAudio = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAudio);
            return cb_getAudio;
        }

        /// <summary>
        /// Java reaches this when getAudio is called on an object whose managed type overrides
        /// Audio. It finds the managed wrapper for the Java this, reads the virtual property, and
        /// returns a handle Java can use.
        /// </summary>
        static IntPtr n_GetAudio (IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer is used because the this handle belongs to the JNI caller, so this is
            // a lookup only. The ! assumes a managed peer is already registered for that Java
            // object.
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // ToLocalJniHandle makes a new local reference for Java to receive as the return
            // value; a null Audio becomes a Java null.
            return JNIEnv.ToLocalJniHandle (__this.Audio);
        }

        /// <summary>
        /// Connector for setAudio, referenced by name from the setter's Register attribute.
        /// </summary>
        static Delegate GetSetAudio_Lcom_telvavo_cameraview_controls_Audio_Handler ()
        {
            if (cb_setAudio_Lcom_telvavo_cameraview_controls_Audio_ == null)
                cb_setAudio_Lcom_telvavo_cameraview_controls_Audio_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetAudio_Lcom_telvavo_cameraview_controls_Audio_);
            return cb_setAudio_Lcom_telvavo_cameraview_controls_Audio_;
        }

        /// <summary>
        /// Java reaches this when setAudio runs on a managed subclass. It turns the argument handle
        /// into its Audio wrapper and assigns through the virtual setter, so the override runs.
        /// </summary>
        static void n_SetAudio_Lcom_telvavo_cameraview_controls_Audio_ (IntPtr jnienv, IntPtr native__this, IntPtr native_audio)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The argument handle is also owned by the JNI caller, so it is only wrapped, never
            // freed here.
            global::Com.Telvavo.Cameraview.Controls.Audio? audio = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Audio> (native_audio, JniHandleOwnership.DoNotTransfer);
            // The ! only silences a nullable warning: a null sent from Java still arrives as null
            // and is passed on as IntPtr.Zero.
            __this.Audio = audio!;
        }

        /// <summary>
        /// Audio is backed by getAudio and setAudio. The Register attribute on each accessor pairs
        /// it with its Java method and its connector above.
        /// </summary>
        public virtual unsafe global::Com.Telvavo.Cameraview.Controls.Audio Audio {
            [Register ("getAudio", "()Lcom/telvavo/cameraview/controls/Audio;", "GetGetAudioHandler")]
            get {
                // The id is the method name, a dot, then the JNI signature: ()Lcom/…/Audio; means
                // no arguments and an Audio object returned.
                const string __id = "getAudio.()Lcom/telvavo/cameraview/controls/Audio;";
                // For a plain CameraView this is an ordinary virtual Java call. When this object
                // is a managed subclass, the call is made non-virtually on CameraView's Java
                // method, so an override that calls base does not loop back through Java into
                // itself.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                // TransferLocalRef lets GetObject consume the returned local reference. It yields
                // the existing managed wrapper for that Java object, or a new one. A Java null
                // gives null despite the !.
                return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Audio> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
            [Register ("setAudio", "(Lcom/telvavo/cameraview/controls/Audio;)V", "GetSetAudio_Lcom_telvavo_cameraview_controls_Audio_Handler")]
            set {
                // (Lcom/…/Audio;)V: one Audio argument and no result.
                const string __id = "setAudio.(Lcom/telvavo/cameraview/controls/Audio;)V";
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // null becomes IntPtr.Zero. Otherwise the value is cast to Java.Lang.Object
                    // only to read its JNI handle.
                    __args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    // Holds value until setAudio returns. Without this, the wrapper could be
                    // finalized right after Handle was read, freeing the Java reference mid-call.
                    global::System.GC.KeepAlive (value);
                }
            }
        }

        /// <summary>
        /// Getter connector for the audio bit rate; the delegate type is Func&lt;IntPtr, IntPtr,
        /// int&gt;, because the Java method returns an int.
        /// </summary>
        static Delegate GetGetAudioBitRateHandler ()
        {
            if (cb_getAudioBitRate == null)
                cb_getAudioBitRate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetAudioBitRate);
            return cb_getAudioBitRate;
        }

        /// <summary>
        /// A primitive result needs no handle conversion; the int is returned to Java as is.
        /// </summary>
        static int n_GetAudioBitRate (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.AudioBitRate;
        }

        /// <summary>
        /// Setter connector; its name must match the string in the setter's Register attribute.
        /// </summary>
        static Delegate GetSetAudioBitRate_IHandler ()
        {
            if (cb_setAudioBitRate_I == null)
                cb_setAudioBitRate_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetAudioBitRate_I);
            return cb_setAudioBitRate_I;
        }

        /// <summary>
        /// Assigns the int from Java through the virtual setter, so a managed override sees the
        /// value first.
        /// </summary>
        static void n_SetAudioBitRate_I (IntPtr jnienv, IntPtr native__this, int bitRate)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.AudioBitRate = bitRate;
        }

        /// <summary>
        /// Backed by getAudioBitRate and setAudioBitRate. No range is checked on the managed side;
        /// whatever int is given reaches Java unchanged.
        /// </summary>
        public virtual unsafe int AudioBitRate {
            [Register ("getAudioBitRate", "()I", "GetGetAudioBitRateHandler")]
            get {
                // ()I: no arguments and a Java int result, read with InvokeVirtualInt32Method.
                const string __id = "getAudioBitRate.()I";
                return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
            }
            [Register ("setAudioBitRate", "(I)V", "GetSetAudioBitRate_IHandler")]
            set {
                // (I)V: one int in and nothing out.
                const string __id = "setAudioBitRate.(I)V";
                // No try/finally is needed: the int is copied into the argument slot, so there is
                // no managed wrapper to keep alive.
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Getter connector for AudioCodec. It has the same shape as the Audio connector, but is
        /// bound to getAudioCodec.
        /// </summary>
        static Delegate GetGetAudioCodecHandler ()
        {
            if (cb_getAudioCodec == null)
                cb_getAudioCodec = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAudioCodec);
            return cb_getAudioCodec;
        }

        /// <summary>
        /// Reads the possibly overridden AudioCodec and returns a new local reference to its Java
        /// object.
        /// </summary>
        static IntPtr n_GetAudioCodec (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.AudioCodec);
        }

        /// <summary>
        /// Setter connector for AudioCodec, located by name through the Register attribute.
        /// </summary>
        static Delegate GetSetAudioCodec_Lcom_telvavo_cameraview_controls_AudioCodec_Handler ()
        {
            if (cb_setAudioCodec_Lcom_telvavo_cameraview_controls_AudioCodec_ == null)
                cb_setAudioCodec_Lcom_telvavo_cameraview_controls_AudioCodec_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetAudioCodec_Lcom_telvavo_cameraview_controls_AudioCodec_);
            return cb_setAudioCodec_Lcom_telvavo_cameraview_controls_AudioCodec_;
        }

        /// <summary>
        /// The argument is named codec on both sides; it is wrapped without taking ownership and
        /// assigned through the virtual property.
        /// </summary>
        static void n_SetAudioCodec_Lcom_telvavo_cameraview_controls_AudioCodec_ (IntPtr jnienv, IntPtr native__this, IntPtr native_codec)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.Controls.AudioCodec? codec = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.AudioCodec> (native_codec, JniHandleOwnership.DoNotTransfer);
            // A null codec from Java is passed along as null; the ! does not stop it.
            __this.AudioCodec = codec!;
        }

        /// <summary>
        /// Backed by getAudioCodec and setAudioCodec, which exchange controls AudioCodec objects.
        /// </summary>
        public virtual unsafe global::Com.Telvavo.Cameraview.Controls.AudioCodec AudioCodec {
            [Register ("getAudioCodec", "()Lcom/telvavo/cameraview/controls/AudioCodec;", "GetGetAudioCodecHandler")]
            get {
                // ()Lcom/…/AudioCodec;: no arguments, returning an AudioCodec object.
                const string __id = "getAudioCodec.()Lcom/telvavo/cameraview/controls/AudioCodec;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                // GetObject takes over the local reference, so it must not be deleted again
                // elsewhere.
                return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.AudioCodec> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
            [Register ("setAudioCodec", "(Lcom/telvavo/cameraview/controls/AudioCodec;)V", "GetSetAudioCodec_Lcom_telvavo_cameraview_controls_AudioCodec_Handler")]
            set {
                // The setter id must match the Java method exactly; a wrong name or signature
                // shows up only when the method lookup fails on first use.
                const string __id = "setAudioCodec.(Lcom/telvavo/cameraview/controls/AudioCodec;)V";
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // A null value is sent as a Java null; a non-null value contributes its
                    // handle.
                    __args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    // Keeps the codec wrapper alive for the length of the Java call.
                    global::System.GC.KeepAlive (value);
                }
            }
        }

        /// <summary>
        /// Getter connector for the auto-focus reset delay; it returns a long, so its delegate is
        /// Func&lt;IntPtr, IntPtr, long&gt;.
        /// </summary>
        static Delegate GetGetAutoFocusResetDelayHandler ()
        {
            if (cb_getAutoFocusResetDelay == null)
                cb_getAutoFocusResetDelay = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetAutoFocusResetDelay);
            return cb_getAutoFocusResetDelay;
        }

        /// <summary>
        /// Returns the 64-bit value to Java unchanged.
        /// </summary>
        static long n_GetAutoFocusResetDelay (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.AutoFocusResetDelay;
        }

        /// <summary>
        /// Setter connector; the J in its name stands for the Java long parameter.
        /// </summary>
        static Delegate GetSetAutoFocusResetDelay_JHandler ()
        {
            if (cb_setAutoFocusResetDelay_J == null)
                cb_setAutoFocusResetDelay_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_SetAutoFocusResetDelay_J);
            return cb_setAutoFocusResetDelay_J;
        }

        /// <summary>
        /// The parameter is named delayMillis on this side; it is forwarded as is to the virtual
        /// setter.
        /// </summary>
        static void n_SetAutoFocusResetDelay_J (IntPtr jnienv, IntPtr native__this, long delayMillis)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.AutoFocusResetDelay = delayMillis;
        }

        /// <summary>
        /// Backed by getAutoFocusResetDelay and setAutoFocusResetDelay, which carry a Java long.
        /// For example, 3000 set here reaches Java as 3000L, with no conversion.
        /// </summary>
        public virtual unsafe long AutoFocusResetDelay {
            [Register ("getAutoFocusResetDelay", "()J", "GetGetAutoFocusResetDelayHandler")]
            get {
                const string __id = "getAutoFocusResetDelay.()J";
                // ()J: no arguments and a Java long result, read with InvokeVirtualInt64Method.
                return _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
            }
            [Register ("setAutoFocusResetDelay", "(J)V", "GetSetAutoFocusResetDelay_JHandler")]
            set {
                // (J)V: one long in.
                const string __id = "setAutoFocusResetDelay.(J)V";
                // A long fits in one JniArgumentValue slot, so one slot is enough.
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Connector for the read-only CameraOptions getter; no setter connector exists.
        /// </summary>
        static Delegate GetGetCameraOptionsHandler ()
        {
            if (cb_getCameraOptions == null)
                cb_getCameraOptions = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCameraOptions);
            return cb_getCameraOptions;
        }

        /// <summary>
        /// Returns a new local reference to whatever options object the possibly overridden
        /// property yields, or a Java null.
        /// </summary>
        static IntPtr n_GetCameraOptions (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.CameraOptions);
        }

        /// <summary>
        /// Has only a getter and is declared nullable, so a Java null comes back as null and
        /// callers must check for it.
        /// </summary>
        public virtual unsafe global::Com.Telvavo.Cameraview.CameraOptions? CameraOptions {
            [Register ("getCameraOptions", "()Lcom/telvavo/cameraview/CameraOptions;", "GetGetCameraOptionsHandler")]
            get {
                // ()Lcom/…/CameraOptions;: no arguments, returning a CameraOptions object.
                const string __id = "getCameraOptions.()Lcom/telvavo/cameraview/CameraOptions;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                // There is no ! here, matching the nullable declaration.
                return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraOptions> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Getter connector for Engine.
        /// </summary>
        static Delegate GetGetEngineHandler ()
        {
            if (cb_getEngine == null)
                cb_getEngine = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetEngine);
            return cb_getEngine;
        }

        /// <summary>
        /// Java-side getEngine calls on a managed subclass end up here.
        /// </summary>
        static IntPtr n_GetEngine (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.Engine);
        }

        /// <summary>
        /// Setter connector for Engine.
        /// </summary>
        static Delegate GetSetEngine_Lcom_telvavo_cameraview_controls_Engine_Handler ()
        {
            if (cb_setEngine_Lcom_telvavo_cameraview_controls_Engine_ == null)
                cb_setEngine_Lcom_telvavo_cameraview_controls_Engine_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetEngine_Lcom_telvavo_cameraview_controls_Engine_);
            return cb_setEngine_Lcom_telvavo_cameraview_controls_Engine_;
        }

        /// <summary>
        /// Wraps the incoming Engine handle and assigns it through the virtual property.
        /// </summary>
        static void n_SetEngine_Lcom_telvavo_cameraview_controls_Engine_ (IntPtr jnienv, IntPtr native__this, IntPtr native_engine)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.Controls.Engine? engine = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Engine> (native_engine, JniHandleOwnership.DoNotTransfer);
            __this.Engine = engine!;
        }

        /// <summary>
        /// Backed by getEngine and setEngine on controls Engine values. This is the same Engine
        /// type that InstantiateCameraEngine receives.
        /// </summary>
        public virtual unsafe global::Com.Telvavo.Cameraview.Controls.Engine Engine {
            [Register ("getEngine", "()Lcom/telvavo/cameraview/controls/Engine;", "GetGetEngineHandler")]
            get {
                // ()Lcom/…/controls/Engine;: no arguments, returning a controls Engine.
                const string __id = "getEngine.()Lcom/telvavo/cameraview/controls/Engine;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Engine> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
            [Register ("setEngine", "(Lcom/telvavo/cameraview/controls/Engine;)V", "GetSetEngine_Lcom_telvavo_cameraview_controls_Engine_Handler")]
            set {
                // The setter takes one controls Engine and returns nothing.
                const string __id = "setEngine.(Lcom/telvavo/cameraview/controls/Engine;)V";
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // The handle is read here; the finally block keeps it valid until Java
                    // returns.
                    __args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    // Releases the wrapper to the GC only after setEngine has finished.
                    global::System.GC.KeepAlive (value);
                }
            }
        }

        /// <summary>
        /// Getter connector for exposure correction; Java float maps to C# float, so the delegate
        /// returns float.
        /// </summary>
        static Delegate GetGetExposureCorrectionHandler ()
        {
            if (cb_getExposureCorrection == null)
                cb_getExposureCorrection = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetExposureCorrection);
            return cb_getExposureCorrection;
        }

        /// <summary>
        /// The float goes back to Java unchanged.
        /// </summary>
        static float n_GetExposureCorrection (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.ExposureCorrection;
        }

        /// <summary>
        /// Setter connector; F in the name is the Java float parameter.
        /// </summary>
        static Delegate GetSetExposureCorrection_FHandler ()
        {
            if (cb_setExposureCorrection_F == null)
                cb_setExposureCorrection_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetExposureCorrection_F);
            return cb_setExposureCorrection_F;
        }

        /// <summary>
        /// The parameter keeps the name EVvalue; its value is forwarded unchanged.
        /// </summary>
        static void n_SetExposureCorrection_F (IntPtr jnienv, IntPtr native__this, float EVvalue)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.ExposureCorrection = EVvalue;
        }

        /// <summary>
        /// Backed by getExposureCorrection and setExposureCorrection. No clamping happens here; any
        /// float, including NaN, is passed to Java as is.
        /// </summary>
        public virtual unsafe float ExposureCorrection {
            [Register ("getExposureCorrection", "()F", "GetGetExposureCorrectionHandler")]
            get {
                const string __id = "getExposureCorrection.()F";
                // ()F: no arguments and a float result, read with InvokeVirtualSingleMethod.
                return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
            }
            [Register ("setExposureCorrection", "(F)V", "GetSetExposureCorrection_FHandler")]
            set {
                // (F)V: one float in.
                const string __id = "setExposureCorrection.(F)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Getter connector for Facing.
        /// </summary>
        static Delegate GetGetFacingHandler ()
        {
            if (cb_getFacing == null)
                cb_getFacing = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFacing);
            return cb_getFacing;
        }

        /// <summary>
        /// Hands Java a fresh reference to the Facing that the managed property returns.
        /// </summary>
        static IntPtr n_GetFacing (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.Facing);
        }

        /// <summary>
        /// Setter connector for Facing.
        /// </summary>
        static Delegate GetSetFacing_Lcom_telvavo_cameraview_controls_Facing_Handler ()
        {
            if (cb_setFacing_Lcom_telvavo_cameraview_controls_Facing_ == null)
                cb_setFacing_Lcom_telvavo_cameraview_controls_Facing_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetFacing_Lcom_telvavo_cameraview_controls_Facing_);
            return cb_setFacing_Lcom_telvavo_cameraview_controls_Facing_;
        }

        /// <summary>
        /// A Java-side setFacing on a managed subclass lands here and runs the virtual setter.
        /// </summary>
        static void n_SetFacing_Lcom_telvavo_cameraview_controls_Facing_ (IntPtr jnienv, IntPtr native__this, IntPtr native_facing)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.Controls.Facing? facing = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Facing> (native_facing, JniHandleOwnership.DoNotTransfer);
            __this.Facing = facing!;
        }

        /// <summary>
        /// Backed by getFacing and setFacing. ToggleFacing near the end of the class returns the
        /// same Facing type.
        /// </summary>
        public virtual unsafe global::Com.Telvavo.Cameraview.Controls.Facing Facing {
            [Register ("getFacing", "()Lcom/telvavo/cameraview/controls/Facing;", "GetGetFacingHandler")]
            get {
                // ()Lcom/…/Facing;: no arguments, returning a Facing.
                const string __id = "getFacing.()Lcom/telvavo/cameraview/controls/Facing;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Facing> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
            [Register ("setFacing", "(Lcom/telvavo/cameraview/controls/Facing;)V", "GetSetFacing_Lcom_telvavo_cameraview_controls_Facing_Handler")]
            set {
                // One Facing argument, void result.
                const string __id = "setFacing.(Lcom/telvavo/cameraview/controls/Facing;)V";
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // Null is sent as a Java null; otherwise the wrapper's handle is sent.
                    __args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    // Keeps the Facing wrapper alive through the call.
                    global::System.GC.KeepAlive (value);
                }
            }
        }

        /// <summary>
        /// Getter connector for Filter.
        /// </summary>
        static Delegate GetGetFilterHandler ()
        {
            if (cb_getFilter == null)
                cb_getFilter = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFilter);
            return cb_getFilter;
        }

        /// <summary>
        /// The filter is typed as the IFilter interface. ToLocalJniHandle still needs a Java-backed
        /// object, which any IFilter obtained from Java is.
        /// </summary>
        static IntPtr n_GetFilter (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.Filter);
        }

        /// <summary>
        /// Setter connector for Filter.
        /// </summary>
        static Delegate GetSetFilter_Lcom_telvavo_cameraview_filter_Filter_Handler ()
        {
            if (cb_setFilter_Lcom_telvavo_cameraview_filter_Filter_ == null)
                cb_setFilter_Lcom_telvavo_cameraview_filter_Filter_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetFilter_Lcom_telvavo_cameraview_filter_Filter_);
            return cb_setFilter_Lcom_telvavo_cameraview_filter_Filter_;
        }

        /// <summary>
        /// GetObject with an interface type returns the existing managed object, or an interface
        /// wrapper around the Java object.
        /// </summary>
        static void n_SetFilter_Lcom_telvavo_cameraview_filter_Filter_ (IntPtr jnienv, IntPtr native__this, IntPtr native_filter)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.Filter.IFilter? filter = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.IFilter> (native_filter, JniHandleOwnership.DoNotTransfer);
            __this.Filter = filter!;
        }

        /// <summary>
        /// Exposed as the IFilter interface rather than a class, because the Java parameter type is
        /// the interface com/…/filter/Filter.
        /// </summary>
        public virtual unsafe global::Com.Telvavo.Cameraview.Filter.IFilter Filter {
            [Register ("getFilter", "()Lcom/telvavo/cameraview/filter/Filter;", "GetGetFilterHandler")]
            get {
                // ()Lcom/…/filter/Filter;: no arguments, returning a Filter.
                const string __id = "getFilter.()Lcom/telvavo/cameraview/filter/Filter;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.IFilter> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
            [Register ("setFilter", "(Lcom/telvavo/cameraview/filter/Filter;)V", "GetSetFilter_Lcom_telvavo_cameraview_filter_Filter_Handler")]
            set {
                // (Lcom/…/filter/Filter;)V: one Filter argument.
                const string __id = "setFilter.(Lcom/telvavo/cameraview/filter/Filter;)V";
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // The cast requires the IFilter to also be a Java.Lang.Object. A purely
                    // managed implementation makes this line throw InvalidCastException.
                    __args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    // Keeps the filter wrapper alive until setFilter returns.
                    global::System.GC.KeepAlive (value);
                }
            }
        }

        /// <summary>
        /// Getter connector for Flash.
        /// </summary>
        static Delegate GetGetFlashHandler ()
        {
            if (cb_getFlash == null)
                cb_getFlash = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFlash);
            return cb_getFlash;
        }

        /// <summary>
        /// The Flash value is returned to Java as a new local reference.
        /// </summary>
        static IntPtr n_GetFlash (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.Flash);
        }

        /// <summary>
        /// Setter connector for Flash.
        /// </summary>
        static Delegate GetSetFlash_Lcom_telvavo_cameraview_controls_Flash_Handler ()
        {
            if (cb_setFlash_Lcom_telvavo_cameraview_controls_Flash_ == null)
                cb_setFlash_Lcom_telvavo_cameraview_controls_Flash_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetFlash_Lcom_telvavo_cameraview_controls_Flash_);
            return cb_setFlash_Lcom_telvavo_cameraview_controls_Flash_;
        }

        /// <summary>
        /// Wraps the incoming Flash handle without taking ownership.
        /// </summary>
        static void n_SetFlash_Lcom_telvavo_cameraview_controls_Flash_ (IntPtr jnienv, IntPtr native__this, IntPtr native_flash)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.Controls.Flash? flash = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Flash> (native_flash, JniHandleOwnership.DoNotTransfer);
            __this.Flash = flash!;
        }

        /// <summary>
        /// Backed by getFlash and setFlash on controls Flash values.
        /// </summary>
        public virtual unsafe global::Com.Telvavo.Cameraview.Controls.Flash Flash {
            [Register ("getFlash", "()Lcom/telvavo/cameraview/controls/Flash;", "GetGetFlashHandler")]
            get {
                // ()Lcom/…/Flash;: no arguments, returning a Flash.
                const string __id = "getFlash.()Lcom/telvavo/cameraview/controls/Flash;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Flash> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
            [Register ("setFlash", "(Lcom/telvavo/cameraview/controls/Flash;)V", "GetSetFlash_Lcom_telvavo_cameraview_controls_Flash_Handler")]
            set {
                // (Lcom/…/Flash;)V: one Flash argument.
                const string __id = "setFlash.(Lcom/telvavo/cameraview/controls/Flash;)V";
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // A null Flash becomes IntPtr.Zero.
                    __args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    // Keeps the Flash wrapper alive until setFlash returns.
                    global::System.GC.KeepAlive (value);
                }
            }
        }

        /// <summary>
        /// Getter connector for the frame-processing executor count.
        /// </summary>
        static Delegate GetGetFrameProcessingExecutorsHandler ()
        {
            if (cb_getFrameProcessingExecutors == null)
                cb_getFrameProcessingExecutors = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetFrameProcessingExecutors);
            return cb_getFrameProcessingExecutors;
        }

        /// <summary>
        /// Returns the int result of the virtual property unchanged.
        /// </summary>
        static int n_GetFrameProcessingExecutors (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.FrameProcessingExecutors;
        }

        /// <summary>
        /// Setter connector; the _I suffix is the JNI code for its int parameter.
        /// </summary>
        static Delegate GetSetFrameProcessingExecutors_IHandler ()
        {
            if (cb_setFrameProcessingExecutors_I == null)
                cb_setFrameProcessingExecutors_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetFrameProcessingExecutors_I);
            return cb_setFrameProcessingExecutors_I;
        }

        /// <summary>
        /// The parameter is named executors; the int from Java is assigned through the virtual
        /// setter.
        /// </summary>
        static void n_SetFrameProcessingExecutors_I (IntPtr jnienv, IntPtr native__this, int executors)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.FrameProcessingExecutors = executors;
        }

        /// <summary>
        /// Backed by getFrameProcessingExecutors and setFrameProcessingExecutors. The managed side
        /// accepts any int, including zero or negative values, and leaves validation to Java.
        /// </summary>
        public virtual unsafe int FrameProcessingExecutors {
            [Register ("getFrameProcessingExecutors", "()I", "GetGetFrameProcessingExecutorsHandler")]
            get {
                const string __id = "getFrameProcessingExecutors.()I";
                // Reads the Java int with no arguments.
                return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
            }
            [Register ("setFrameProcessingExecutors", "(I)V", "GetSetFrameProcessingExecutors_IHandler")]
            set {
                // (I)V: one int, void result.
                const string __id = "setFrameProcessingExecutors.(I)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                // Primitive-only call: nothing to keep alive afterwards.
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Getter connector for the frame-processing format.
        /// </summary>
        static Delegate GetGetFrameProcessingFormatHandler ()
        {
            if (cb_getFrameProcessingFormat == null)
                cb_getFrameProcessingFormat = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetFrameProcessingFormat);
            return cb_getFrameProcessingFormat;
        }

        /// <summary>
        /// The format is a plain int on both sides, with no enum mapping.
        /// </summary>
        static int n_GetFrameProcessingFormat (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.FrameProcessingFormat;
        }

        /// <summary>
        /// Setter connector for the frame-processing format.
        /// </summary>
        static Delegate GetSetFrameProcessingFormat_IHandler ()
        {
            if (cb_setFrameProcessingFormat_I == null)
                cb_setFrameProcessingFormat_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetFrameProcessingFormat_I);
            return cb_setFrameProcessingFormat_I;
        }

        /// <summary>
        /// The int from Java, named format, is passed on unchanged.
        /// </summary>
        static void n_SetFrameProcessingFormat_I (IntPtr jnienv, IntPtr native__this, int format)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.FrameProcessingFormat = format;
        }

        /// <summary>
        /// Backed by getFrameProcessingFormat and setFrameProcessingFormat. The value is an int
        /// code with no managed enum, so callers pass whatever int the Java side expects.
        /// </summary>
        public virtual unsafe int FrameProcessingFormat {
            [Register ("getFrameProcessingFormat", "()I", "GetGetFrameProcessingFormatHandler")]
            get {
                const string __id = "getFrameProcessingFormat.()I";
                // ()I: the format code comes back as a Java int.
                return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
            }
            [Register ("setFrameProcessingFormat", "(I)V", "GetSetFrameProcessingFormat_IHandler")]
            set {
                // (I)V: sends the int format code.
                const string __id = "setFrameProcessingFormat.(I)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Getter connector for the frame-processing maximum height.
        /// </summary>
        static Delegate GetGetFrameProcessingMaxHeightHandler ()
        {
            if (cb_getFrameProcessingMaxHeight == null)
                cb_getFrameProcessingMaxHeight = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetFrameProcessingMaxHeight);
            return cb_getFrameProcessingMaxHeight;
        }

        /// <summary>
        /// Returns the int height reported by the virtual property.
        /// </summary>
        static int n_GetFrameProcessingMaxHeight (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.FrameProcessingMaxHeight;
        }

        /// <summary>
        /// Setter connector for the maximum height.
        /// </summary>
        static Delegate GetSetFrameProcessingMaxHeight_IHandler ()
        {
            if (cb_setFrameProcessingMaxHeight_I == null)
                cb_setFrameProcessingMaxHeight_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetFrameProcessingMaxHeight_I);
            return cb_setFrameProcessingMaxHeight_I;
        }

        /// <summary>
        /// maxHeight from Java is assigned through the virtual setter.
        /// </summary>
        static void n_SetFrameProcessingMaxHeight_I (IntPtr jnienv, IntPtr native__this, int maxHeight)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.FrameProcessingMaxHeight = maxHeight;
        }

        /// <summary>
        /// Backed by getFrameProcessingMaxHeight and setFrameProcessingMaxHeight; this is an int,
        /// with no unit conversion on the managed side.
        /// </summary>
        public virtual unsafe int FrameProcessingMaxHeight {
            [Register ("getFrameProcessingMaxHeight", "()I", "GetGetFrameProcessingMaxHeightHandler")]
            get {
                const string __id = "getFrameProcessingMaxHeight.()I";
                // Reads the Java int.
                return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
            }
            [Register ("setFrameProcessingMaxHeight", "(I)V", "GetSetFrameProcessingMaxHeight_IHandler")]
            set {
                // (I)V: one int in.
                const string __id = "setFrameProcessingMaxHeight.(I)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Getter connector for the frame-processing maximum width.
        /// </summary>
        static Delegate GetGetFrameProcessingMaxWidthHandler ()
        {
            if (cb_getFrameProcessingMaxWidth == null)
                cb_getFrameProcessingMaxWidth = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetFrameProcessingMaxWidth);
            return cb_getFrameProcessingMaxWidth;
        }

        /// <summary>
        /// Returns the int width reported by the virtual property.
        /// </summary>
        static int n_GetFrameProcessingMaxWidth (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.FrameProcessingMaxWidth;
        }

        /// <summary>
        /// Setter connector for the maximum width.
        /// </summary>
        static Delegate GetSetFrameProcessingMaxWidth_IHandler ()
        {
            if (cb_setFrameProcessingMaxWidth_I == null)
                cb_setFrameProcessingMaxWidth_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetFrameProcessingMaxWidth_I);
            return cb_setFrameProcessingMaxWidth_I;
        }

        /// <summary>
        /// maxWidth from Java is assigned through the virtual setter.
        /// </summary>
        static void n_SetFrameProcessingMaxWidth_I (IntPtr jnienv, IntPtr native__this, int maxWidth)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.FrameProcessingMaxWidth = maxWidth;
        }

        /// <summary>
        /// Backed by getFrameProcessingMaxWidth and setFrameProcessingMaxWidth. It is the width
        /// counterpart of FrameProcessingMaxHeight and is set separately.
        /// </summary>
        public virtual unsafe int FrameProcessingMaxWidth {
            [Register ("getFrameProcessingMaxWidth", "()I", "GetGetFrameProcessingMaxWidthHandler")]
            get {
                const string __id = "getFrameProcessingMaxWidth.()I";
                // Reads the Java int.
                return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
            }
            [Register ("setFrameProcessingMaxWidth", "(I)V", "GetSetFrameProcessingMaxWidth_IHandler")]
            set {
                // (I)V: one int in.
                const string __id = "setFrameProcessingMaxWidth.(I)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Getter connector for the frame-processing pool size.
        /// </summary>
        static Delegate GetGetFrameProcessingPoolSizeHandler ()
        {
            if (cb_getFrameProcessingPoolSize == null)
                cb_getFrameProcessingPoolSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetFrameProcessingPoolSize);
            return cb_getFrameProcessingPoolSize;
        }

        /// <summary>
        /// Returns the pool size as an int.
        /// </summary>
        static int n_GetFrameProcessingPoolSize (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.FrameProcessingPoolSize;
        }

        /// <summary>
        /// Setter connector for the pool size.
        /// </summary>
        static Delegate GetSetFrameProcessingPoolSize_IHandler ()
        {
            if (cb_setFrameProcessingPoolSize_I == null)
                cb_setFrameProcessingPoolSize_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetFrameProcessingPoolSize_I);
            return cb_setFrameProcessingPoolSize_I;
        }

        /// <summary>
        /// poolSize from Java is assigned through the virtual setter.
        /// </summary>
        static void n_SetFrameProcessingPoolSize_I (IntPtr jnienv, IntPtr native__this, int poolSize)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.FrameProcessingPoolSize = poolSize;
        }

        /// <summary>
        /// Backed by getFrameProcessingPoolSize and setFrameProcessingPoolSize; the int is passed
        /// through without checks.
        /// </summary>
        public virtual unsafe int FrameProcessingPoolSize {
            [Register ("getFrameProcessingPoolSize", "()I", "GetGetFrameProcessingPoolSizeHandler")]
            get {
                const string __id = "getFrameProcessingPoolSize.()I";
                // Reads the Java int.
                return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
            }
            [Register ("setFrameProcessingPoolSize", "(I)V", "GetSetFrameProcessingPoolSize_IHandler")]
            set {
                // (I)V: one int in.
                const string __id = "setFrameProcessingPoolSize.(I)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Getter connector for Grid.
        /// </summary>
        static Delegate GetGetGridHandler ()
        {
            if (cb_getGrid == null)
                cb_getGrid = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetGrid);
            return cb_getGrid;
        }

        /// <summary>
        /// The Grid value is returned to Java as a new local reference.
        /// </summary>
        static IntPtr n_GetGrid (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.Grid);
        }

        /// <summary>
        /// Setter connector for Grid.
        /// </summary>
        static Delegate GetSetGrid_Lcom_telvavo_cameraview_controls_Grid_Handler ()
        {
            if (cb_setGrid_Lcom_telvavo_cameraview_controls_Grid_ == null)
                cb_setGrid_Lcom_telvavo_cameraview_controls_Grid_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetGrid_Lcom_telvavo_cameraview_controls_Grid_);
            return cb_setGrid_Lcom_telvavo_cameraview_controls_Grid_;
        }

        /// <summary>
        /// The Java argument is named gridMode; it is wrapped and assigned through the virtual
        /// setter.
        /// </summary>
        static void n_SetGrid_Lcom_telvavo_cameraview_controls_Grid_ (IntPtr jnienv, IntPtr native__this, IntPtr native_gridMode)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.Controls.Grid? gridMode = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Grid> (native_gridMode, JniHandleOwnership.DoNotTransfer);
            __this.Grid = gridMode!;
        }

        /// <summary>
        /// Backed by getGrid and setGrid on controls Grid values; the grid color is a separate int
        /// property, GridColor.
        /// </summary>
        public virtual unsafe global::Com.Telvavo.Cameraview.Controls.Grid Grid {
            [Register ("getGrid", "()Lcom/telvavo/cameraview/controls/Grid;", "GetGetGridHandler")]
            get {
                // ()Lcom/…/Grid;: no arguments, returning a Grid.
                const string __id = "getGrid.()Lcom/telvavo/cameraview/controls/Grid;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Grid> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
            [Register ("setGrid", "(Lcom/telvavo/cameraview/controls/Grid;)V", "GetSetGrid_Lcom_telvavo_cameraview_controls_Grid_Handler")]
            set {
                // (Lcom/…/Grid;)V: one Grid argument.
                const string __id = "setGrid.(Lcom/telvavo/cameraview/controls/Grid;)V";
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // A null Grid is sent as a Java null.
                    __args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    // Keeps the Grid wrapper alive until setGrid returns.
                    global::System.GC.KeepAlive (value);
                }
            }
        }

        /// <summary>
        /// Getter connector for the grid color.
        /// </summary>
        static Delegate GetGetGridColorHandler ()
        {
            if (cb_getGridColor == null)
                cb_getGridColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetGridColor);
            return cb_getGridColor;
        }

        /// <summary>
        /// Returns the color int unchanged.
        /// </summary>
        static int n_GetGridColor (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.GridColor;
        }

        /// <summary>
        /// Setter connector for the grid color.
        /// </summary>
        static Delegate GetSetGridColor_IHandler ()
        {
            if (cb_setGridColor_I == null)
                cb_setGridColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetGridColor_I);
            return cb_setGridColor_I;
        }

        /// <summary>
        /// The color int from Java is assigned through the virtual setter.
        /// </summary>
        static void n_SetGridColor_I (IntPtr jnienv, IntPtr native__this, int color)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.GridColor = color;
        }

        /// <summary>
        /// Backed by getGridColor and setGridColor. The value is a plain int, so any 32-bit
        /// pattern, including negative ints, passes through bit for bit.
        /// </summary>
        public virtual unsafe int GridColor {
            [Register ("getGridColor", "()I", "GetGetGridColorHandler")]
            get {
                const string __id = "getGridColor.()I";
                // Reads the Java int.
                return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
            }
            [Register ("setGridColor", "(I)V", "GetSetGridColor_IHandler")]
            set {
                // (I)V: one int in.
                const string __id = "setGridColor.(I)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Getter connector for Hdr.
        /// </summary>
        static Delegate GetGetHdrHandler ()
        {
            if (cb_getHdr == null)
                cb_getHdr = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetHdr);
            return cb_getHdr;
        }

        /// <summary>
        /// Returns a new local reference to the Hdr object.
        /// </summary>
        static IntPtr n_GetHdr (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.Hdr);
        }

        /// <summary>
        /// Setter connector for Hdr.
        /// </summary>
        static Delegate GetSetHdr_Lcom_telvavo_cameraview_controls_Hdr_Handler ()
        {
            if (cb_setHdr_Lcom_telvavo_cameraview_controls_Hdr_ == null)
                cb_setHdr_Lcom_telvavo_cameraview_controls_Hdr_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetHdr_Lcom_telvavo_cameraview_controls_Hdr_);
            return cb_setHdr_Lcom_telvavo_cameraview_controls_Hdr_;
        }

        /// <summary>
        /// Wraps the incoming Hdr handle and assigns it through the virtual setter.
        /// </summary>
        static void n_SetHdr_Lcom_telvavo_cameraview_controls_Hdr_ (IntPtr jnienv, IntPtr native__this, IntPtr native_hdr)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.Controls.Hdr? hdr = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Hdr> (native_hdr, JniHandleOwnership.DoNotTransfer);
            __this.Hdr = hdr!;
        }

        /// <summary>
        /// Backed by getHdr and setHdr on controls Hdr values.
        /// </summary>
        public virtual unsafe global::Com.Telvavo.Cameraview.Controls.Hdr Hdr {
            [Register ("getHdr", "()Lcom/telvavo/cameraview/controls/Hdr;", "GetGetHdrHandler")]
            get {
                // ()Lcom/…/Hdr;: no arguments, returning an Hdr.
                const string __id = "getHdr.()Lcom/telvavo/cameraview/controls/Hdr;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Hdr> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
            [Register ("setHdr", "(Lcom/telvavo/cameraview/controls/Hdr;)V", "GetSetHdr_Lcom_telvavo_cameraview_controls_Hdr_Handler")]
            set {
                // (Lcom/…/Hdr;)V: one Hdr argument.
                const string __id = "setHdr.(Lcom/telvavo/cameraview/controls/Hdr;)V";
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // A null Hdr is sent as IntPtr.Zero.
                    __args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    // Keeps the Hdr wrapper alive until setHdr returns.
                    global::System.GC.KeepAlive (value);
                }
            }
        }

        /// <summary>
        /// Connector for isOpened; its delegate returns bool.
        /// </summary>
        static Delegate GetIsOpenedHandler ()
        {
            if (cb_isOpened == null)
                cb_isOpened = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsOpened);
            return cb_isOpened;
        }

        /// <summary>
        /// Returns the managed bool to Java, where it is converted to a JNI boolean.
        /// </summary>
        static bool n_IsOpened (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.IsOpened;
        }

        /// <summary>
        /// Read-only: backed only by isOpened, with no setter. The state it reports changes through
        /// Open and Close.
        /// </summary>
        public virtual unsafe bool IsOpened {
            [Register ("isOpened", "()Z", "GetIsOpenedHandler")]
            get {
                const string __id = "isOpened.()Z";
                // ()Z: no arguments and a Java boolean result.
                return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
            }
        }

        /// <summary>
        /// Connector for isTakingPicture.
        /// </summary>
        static Delegate GetIsTakingPictureHandler ()
        {
            if (cb_isTakingPicture == null)
                cb_isTakingPicture = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsTakingPicture);
            return cb_isTakingPicture;
        }

        /// <summary>
        /// Returns the possibly overridden IsTakingPicture value.
        /// </summary>
        static bool n_IsTakingPicture (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.IsTakingPicture;
        }

        /// <summary>
        /// Read-only view of the Java isTakingPicture query; TakePicture and TakePictureSnapshot
        /// below are the calls that start a capture.
        /// </summary>
        public virtual unsafe bool IsTakingPicture {
            [Register ("isTakingPicture", "()Z", "GetIsTakingPictureHandler")]
            get {
                const string __id = "isTakingPicture.()Z";
                // ()Z: a boolean result.
                return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
            }
        }

        /// <summary>
        /// Connector for isTakingVideo.
        /// </summary>
        static Delegate GetIsTakingVideoHandler ()
        {
            if (cb_isTakingVideo == null)
                cb_isTakingVideo = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsTakingVideo);
            return cb_isTakingVideo;
        }

        /// <summary>
        /// Returns the possibly overridden IsTakingVideo value.
        /// </summary>
        static bool n_IsTakingVideo (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.IsTakingVideo;
        }

        /// <summary>
        /// Read-only view of the Java isTakingVideo query; the TakeVideo overloads and StopVideo
        /// are the calls that drive it.
        /// </summary>
        public virtual unsafe bool IsTakingVideo {
            [Register ("isTakingVideo", "()Z", "GetIsTakingVideoHandler")]
            get {
                const string __id = "isTakingVideo.()Z";
                // ()Z: a boolean result.
                return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
            }
        }

        /// <summary>
        /// Getter connector for Location.
        /// </summary>
        static Delegate GetGetLocationHandler ()
        {
            if (cb_getLocation == null)
                cb_getLocation = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLocation);
            return cb_getLocation;
        }

        /// <summary>
        /// A null Location becomes a Java null here, which fits the nullable property.
        /// </summary>
        static IntPtr n_GetLocation (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.Location);
        }

        /// <summary>
        /// Setter connector for the setLocation(Location) overload only; the (double, double)
        /// overload has its own connector further down.
        /// </summary>
        static Delegate GetSetLocation_Landroid_location_Location_Handler ()
        {
            if (cb_setLocation_Landroid_location_Location_ == null)
                cb_setLocation_Landroid_location_Location_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetLocation_Landroid_location_Location_);
            return cb_setLocation_Landroid_location_Location_;
        }

        /// <summary>
        /// Unlike most setters here, there is no ! on the assignment, because Location is declared
        /// nullable.
        /// </summary>
        static void n_SetLocation_Landroid_location_Location_ (IntPtr jnienv, IntPtr native__this, IntPtr native_location)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Android.Locations.Location? location = global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (native_location, JniHandleOwnership.DoNotTransfer);
            __this.Location = location;
        }

        /// <summary>
        /// Nullable both ways: a null read from Java comes back as null, and assigning null sends a
        /// Java null. SetLocation(double, double) is a separate overload.
        /// </summary>
        public virtual unsafe global::Android.Locations.Location? Location {
            [Register ("getLocation", "()Landroid/location/Location;", "GetGetLocationHandler")]
            get {
                // ()Landroid/location/Location;: no arguments, returning an Android Location.
                const string __id = "getLocation.()Landroid/location/Location;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            [Register ("setLocation", "(Landroid/location/Location;)V", "GetSetLocation_Landroid_location_Location_Handler")]
            set {
                // Uses the Location-object signature; the double-double overload is selected by
                // the id "setLocation.(DD)V" instead.
                const string __id = "setLocation.(Landroid/location/Location;)V";
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // null becomes IntPtr.Zero.
                    __args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    // Keeps the Location wrapper alive until setLocation returns.
                    global::System.GC.KeepAlive (value);
                }
            }
        }

        /// <summary>
        /// Getter connector for Mode.
        /// </summary>
        static Delegate GetGetModeHandler ()
        {
            if (cb_getMode == null)
                cb_getMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMode);
            return cb_getMode;
        }

        /// <summary>
        /// Returns a new local reference to the Mode value.
        /// </summary>
        static IntPtr n_GetMode (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.Mode);
        }

        /// <summary>
        /// Setter connector for Mode.
        /// </summary>
        static Delegate GetSetMode_Lcom_telvavo_cameraview_controls_Mode_Handler ()
        {
            if (cb_setMode_Lcom_telvavo_cameraview_controls_Mode_ == null)
                cb_setMode_Lcom_telvavo_cameraview_controls_Mode_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMode_Lcom_telvavo_cameraview_controls_Mode_);
            return cb_setMode_Lcom_telvavo_cameraview_controls_Mode_;
        }

        /// <summary>
        /// Wraps the incoming Mode handle and assigns it through the virtual setter.
        /// </summary>
        static void n_SetMode_Lcom_telvavo_cameraview_controls_Mode_ (IntPtr jnienv, IntPtr native__this, IntPtr native_mode)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.Controls.Mode? mode = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Mode> (native_mode, JniHandleOwnership.DoNotTransfer);
            __this.Mode = mode!;
        }

        /// <summary>
        /// Backed by getMode and setMode on controls Mode values.
        /// </summary>
        public virtual unsafe global::Com.Telvavo.Cameraview.Controls.Mode Mode {
            [Register ("getMode", "()Lcom/telvavo/cameraview/controls/Mode;", "GetGetModeHandler")]
            get {
                // ()Lcom/…/Mode;: no arguments, returning a Mode.
                const string __id = "getMode.()Lcom/telvavo/cameraview/controls/Mode;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Mode> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
            [Register ("setMode", "(Lcom/telvavo/cameraview/controls/Mode;)V", "GetSetMode_Lcom_telvavo_cameraview_controls_Mode_Handler")]
            set {
                // (Lcom/…/Mode;)V: one Mode argument.
                const string __id = "setMode.(Lcom/telvavo/cameraview/controls/Mode;)V";
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // A null Mode is sent as a Java null.
                    __args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    // Keeps the Mode wrapper alive until setMode returns.
                    global::System.GC.KeepAlive (value);
                }
            }
        }

        /// <summary>
        /// Getter connector for PictureFormat.
        /// </summary>
        static Delegate GetGetPictureFormatHandler ()
        {
            if (cb_getPictureFormat == null)
                cb_getPictureFormat = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPictureFormat);
            return cb_getPictureFormat;
        }

        /// <summary>
        /// Returns a new local reference to the PictureFormat value.
        /// </summary>
        static IntPtr n_GetPictureFormat (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.PictureFormat);
        }

        /// <summary>
        /// Setter connector for PictureFormat.
        /// </summary>
        static Delegate GetSetPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_Handler ()
        {
            if (cb_setPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_ == null)
                cb_setPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_);
            return cb_setPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_;
        }

        /// <summary>
        /// Wraps pictureFormat from Java and assigns it through the virtual setter.
        /// </summary>
        static void n_SetPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_ (IntPtr jnienv, IntPtr native__this, IntPtr native_pictureFormat)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.Controls.PictureFormat? pictureFormat = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.PictureFormat> (native_pictureFormat, JniHandleOwnership.DoNotTransfer);
            __this.PictureFormat = pictureFormat!;
        }

        /// <summary>
        /// Backed by getPictureFormat and setPictureFormat on controls PictureFormat values.
        /// </summary>
        public virtual unsafe global::Com.Telvavo.Cameraview.Controls.PictureFormat PictureFormat {
            [Register ("getPictureFormat", "()Lcom/telvavo/cameraview/controls/PictureFormat;", "GetGetPictureFormatHandler")]
            get {
                // ()Lcom/…/PictureFormat;: no arguments, returning a PictureFormat.
                const string __id = "getPictureFormat.()Lcom/telvavo/cameraview/controls/PictureFormat;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.PictureFormat> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
            [Register ("setPictureFormat", "(Lcom/telvavo/cameraview/controls/PictureFormat;)V", "GetSetPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_Handler")]
            set {
                // (Lcom/…/PictureFormat;)V: one PictureFormat argument.
                const string __id = "setPictureFormat.(Lcom/telvavo/cameraview/controls/PictureFormat;)V";
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // A null value is sent as IntPtr.Zero.
                    __args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    // Keeps the wrapper alive until setPictureFormat returns.
                    global::System.GC.KeepAlive (value);
                }
            }
        }

        /// <summary>
        /// Getter connector for PictureMetering; its delegate returns bool.
        /// </summary>
        static Delegate GetGetPictureMeteringHandler ()
        {
            if (cb_getPictureMetering == null)
                cb_getPictureMetering = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetPictureMetering);
            return cb_getPictureMetering;
        }

        /// <summary>
        /// Returns the bool to Java.
        /// </summary>
        static bool n_GetPictureMetering (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.PictureMetering;
        }

        /// <summary>
        /// Setter connector; the _Z suffix marks a boolean parameter.
        /// </summary>
        static Delegate GetSetPictureMetering_ZHandler ()
        {
            if (cb_setPictureMetering_Z == null)
                cb_setPictureMetering_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetPictureMetering_Z);
            return cb_setPictureMetering_Z;
        }

        /// <summary>
        /// The parameter is named enable; it is forwarded unchanged.
        /// </summary>
        static void n_SetPictureMetering_Z (IntPtr jnienv, IntPtr native__this, bool enable)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.PictureMetering = enable;
        }

        /// <summary>
        /// Backed by getPictureMetering and setPictureMetering. It is separate from
        /// PictureSnapshotMetering, which has its own pair of Java methods.
        /// </summary>
        public virtual unsafe bool PictureMetering {
            [Register ("getPictureMetering", "()Z", "GetGetPictureMeteringHandler")]
            get {
                const string __id = "getPictureMetering.()Z";
                // ()Z: a boolean result.
                return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
            }
            [Register ("setPictureMetering", "(Z)V", "GetSetPictureMetering_ZHandler")]
            set {
                // (Z)V: one boolean in.
                const string __id = "setPictureMetering.(Z)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Connector for the read-only PictureSize getter.
        /// </summary>
        static Delegate GetGetPictureSizeHandler ()
        {
            if (cb_getPictureSize == null)
                cb_getPictureSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPictureSize);
            return cb_getPictureSize;
        }

        /// <summary>
        /// Returns a new local reference to the current Size, or a Java null.
        /// </summary>
        static IntPtr n_GetPictureSize (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.PictureSize);
        }

        /// <summary>
        /// Nullable and read-only. To choose a picture size, pass a SizeSelector to SetPictureSize;
        /// this getter only reports the resulting Size.
        /// </summary>
        public virtual unsafe global::Com.Telvavo.Cameraview.Size.Size? PictureSize {
            [Register ("getPictureSize", "()Lcom/telvavo/cameraview/size/Size;", "GetGetPictureSizeHandler")]
            get {
                // ()Lcom/…/size/Size;: no arguments, returning a Size.
                const string __id = "getPictureSize.()Lcom/telvavo/cameraview/size/Size;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                // No !, so a Java null is returned as null.
                return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.Size> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Getter connector for PictureSnapshotMetering.
        /// </summary>
        static Delegate GetGetPictureSnapshotMeteringHandler ()
        {
            if (cb_getPictureSnapshotMetering == null)
                cb_getPictureSnapshotMetering = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetPictureSnapshotMetering);
            return cb_getPictureSnapshotMetering;
        }

        /// <summary>
        /// Returns the bool to Java.
        /// </summary>
        static bool n_GetPictureSnapshotMetering (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.PictureSnapshotMetering;
        }

        /// <summary>
        /// Setter connector for PictureSnapshotMetering.
        /// </summary>
        static Delegate GetSetPictureSnapshotMetering_ZHandler ()
        {
            if (cb_setPictureSnapshotMetering_Z == null)
                cb_setPictureSnapshotMetering_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetPictureSnapshotMetering_Z);
            return cb_setPictureSnapshotMetering_Z;
        }

        /// <summary>
        /// enable from Java is forwarded to the virtual setter.
        /// </summary>
        static void n_SetPictureSnapshotMetering_Z (IntPtr jnienv, IntPtr native__this, bool enable)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.PictureSnapshotMetering = enable;
        }

        /// <summary>
        /// Backed by getPictureSnapshotMetering and setPictureSnapshotMetering; it is independent
        /// of PictureMetering.
        /// </summary>
        public virtual unsafe bool PictureSnapshotMetering {
            [Register ("getPictureSnapshotMetering", "()Z", "GetGetPictureSnapshotMeteringHandler")]
            get {
                const string __id = "getPictureSnapshotMetering.()Z";
                // ()Z: a boolean result.
                return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
            }
            [Register ("setPictureSnapshotMetering", "(Z)V", "GetSetPictureSnapshotMetering_ZHandler")]
            set {
                // (Z)V: one boolean in.
                const string __id = "setPictureSnapshotMetering.(Z)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Getter connector for PlaySounds.
        /// </summary>
        static Delegate GetGetPlaySoundsHandler ()
        {
            if (cb_getPlaySounds == null)
                cb_getPlaySounds = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetPlaySounds);
            return cb_getPlaySounds;
        }

        /// <summary>
        /// Returns the bool to Java.
        /// </summary>
        static bool n_GetPlaySounds (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.PlaySounds;
        }

        /// <summary>
        /// Setter connector for PlaySounds.
        /// </summary>
        static Delegate GetSetPlaySounds_ZHandler ()
        {
            if (cb_setPlaySounds_Z == null)
                cb_setPlaySounds_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetPlaySounds_Z);
            return cb_setPlaySounds_Z;
        }

        /// <summary>
        /// playSounds from Java is forwarded to the virtual setter.
        /// </summary>
        static void n_SetPlaySounds_Z (IntPtr jnienv, IntPtr native__this, bool playSounds)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.PlaySounds = playSounds;
        }

        /// <summary>
        /// Backed by getPlaySounds and setPlaySounds.
        /// </summary>
        public virtual unsafe bool PlaySounds {
            [Register ("getPlaySounds", "()Z", "GetGetPlaySoundsHandler")]
            get {
                const string __id = "getPlaySounds.()Z";
                // ()Z: a boolean result.
                return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
            }
            [Register ("setPlaySounds", "(Z)V", "GetSetPlaySounds_ZHandler")]
            set {
                // (Z)V: one boolean in.
                const string __id = "setPlaySounds.(Z)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Getter connector for Preview.
        /// </summary>
        static Delegate GetGetPreviewHandler ()
        {
            if (cb_getPreview == null)
                cb_getPreview = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPreview);
            return cb_getPreview;
        }

        /// <summary>
        /// Returns a new local reference to the Preview value.
        /// </summary>
        static IntPtr n_GetPreview (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.Preview);
        }

        /// <summary>
        /// Setter connector for Preview.
        /// </summary>
        static Delegate GetSetPreview_Lcom_telvavo_cameraview_controls_Preview_Handler ()
        {
            if (cb_setPreview_Lcom_telvavo_cameraview_controls_Preview_ == null)
                cb_setPreview_Lcom_telvavo_cameraview_controls_Preview_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetPreview_Lcom_telvavo_cameraview_controls_Preview_);
            return cb_setPreview_Lcom_telvavo_cameraview_controls_Preview_;
        }

        /// <summary>
        /// Wraps the incoming Preview handle and assigns it through the virtual setter.
        /// </summary>
        static void n_SetPreview_Lcom_telvavo_cameraview_controls_Preview_ (IntPtr jnienv, IntPtr native__this, IntPtr native_preview)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.Controls.Preview? preview = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Preview> (native_preview, JniHandleOwnership.DoNotTransfer);
            __this.Preview = preview!;
        }

        /// <summary>
        /// Backed by getPreview and setPreview on controls Preview values. This is the same type
        /// that InstantiatePreview receives as its first argument.
        /// </summary>
        public virtual unsafe global::Com.Telvavo.Cameraview.Controls.Preview Preview {
            [Register ("getPreview", "()Lcom/telvavo/cameraview/controls/Preview;", "GetGetPreviewHandler")]
            get {
                // ()Lcom/…/Preview;: no arguments, returning a Preview.
                const string __id = "getPreview.()Lcom/telvavo/cameraview/controls/Preview;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Preview> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
            [Register ("setPreview", "(Lcom/telvavo/cameraview/controls/Preview;)V", "GetSetPreview_Lcom_telvavo_cameraview_controls_Preview_Handler")]
            set {
                // (Lcom/…/Preview;)V: one Preview argument.
                const string __id = "setPreview.(Lcom/telvavo/cameraview/controls/Preview;)V";
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // A null Preview is sent as a Java null.
                    __args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    // Keeps the Preview wrapper alive until setPreview returns.
                    global::System.GC.KeepAlive (value);
                }
            }
        }

        /// <summary>
        /// Getter connector for the preview frame rate; the delegate returns float.
        /// </summary>
        static Delegate GetGetPreviewFrameRateHandler ()
        {
            if (cb_getPreviewFrameRate == null)
                cb_getPreviewFrameRate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetPreviewFrameRate);
            return cb_getPreviewFrameRate;
        }

        /// <summary>
        /// Returns the float unchanged.
        /// </summary>
        static float n_GetPreviewFrameRate (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.PreviewFrameRate;
        }

        /// <summary>
        /// Setter connector for the preview frame rate.
        /// </summary>
        static Delegate GetSetPreviewFrameRate_FHandler ()
        {
            if (cb_setPreviewFrameRate_F == null)
                cb_setPreviewFrameRate_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetPreviewFrameRate_F);
            return cb_setPreviewFrameRate_F;
        }

        /// <summary>
        /// frameRate from Java is forwarded to the virtual setter.
        /// </summary>
        static void n_SetPreviewFrameRate_F (IntPtr jnienv, IntPtr native__this, float frameRate)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.PreviewFrameRate = frameRate;
        }

        /// <summary>
        /// Backed by getPreviewFrameRate and setPreviewFrameRate. A float such as 30f reaches Java
        /// as 30.0f; whether it is applied exactly is controlled by PreviewFrameRateExact.
        /// </summary>
        public virtual unsafe float PreviewFrameRate {
            [Register ("getPreviewFrameRate", "()F", "GetGetPreviewFrameRateHandler")]
            get {
                const string __id = "getPreviewFrameRate.()F";
                // ()F: a float result.
                return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
            }
            [Register ("setPreviewFrameRate", "(F)V", "GetSetPreviewFrameRate_FHandler")]
            set {
                // (F)V: one float in.
                const string __id = "setPreviewFrameRate.(F)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Getter connector for PreviewFrameRateExact.
        /// </summary>
        static Delegate GetGetPreviewFrameRateExactHandler ()
        {
            if (cb_getPreviewFrameRateExact == null)
                cb_getPreviewFrameRateExact = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetPreviewFrameRateExact);
            return cb_getPreviewFrameRateExact;
        }

        /// <summary>
        /// Returns the bool to Java.
        /// </summary>
        static bool n_GetPreviewFrameRateExact (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.PreviewFrameRateExact;
        }

        /// <summary>
        /// Setter connector for PreviewFrameRateExact.
        /// </summary>
        static Delegate GetSetPreviewFrameRateExact_ZHandler ()
        {
            if (cb_setPreviewFrameRateExact_Z == null)
                cb_setPreviewFrameRateExact_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetPreviewFrameRateExact_Z);
            return cb_setPreviewFrameRateExact_Z;
        }

        /// <summary>
        /// The Java parameter is named videoFrameRateExact, although the property is
        /// PreviewFrameRateExact; only the value matters to the call.
        /// </summary>
        static void n_SetPreviewFrameRateExact_Z (IntPtr jnienv, IntPtr native__this, bool videoFrameRateExact)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.PreviewFrameRateExact = videoFrameRateExact;
        }

        /// <summary>
        /// Backed by getPreviewFrameRateExact and setPreviewFrameRateExact.
        /// </summary>
        public virtual unsafe bool PreviewFrameRateExact {
            [Register ("getPreviewFrameRateExact", "()Z", "GetGetPreviewFrameRateExactHandler")]
            get {
                const string __id = "getPreviewFrameRateExact.()Z";
                // ()Z: a boolean result.
                return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
            }
            [Register ("setPreviewFrameRateExact", "(Z)V", "GetSetPreviewFrameRateExact_ZHandler")]
            set {
                // (Z)V: one boolean in.
                const string __id = "setPreviewFrameRateExact.(Z)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Getter connector for the snapshot maximum height.
        /// </summary>
        static Delegate GetGetSnapshotMaxHeightHandler ()
        {
            if (cb_getSnapshotMaxHeight == null)
                cb_getSnapshotMaxHeight = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSnapshotMaxHeight);
            return cb_getSnapshotMaxHeight;
        }

        /// <summary>
        /// Returns the int unchanged.
        /// </summary>
        static int n_GetSnapshotMaxHeight (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.SnapshotMaxHeight;
        }

        /// <summary>
        /// Setter connector for the snapshot maximum height.
        /// </summary>
        static Delegate GetSetSnapshotMaxHeight_IHandler ()
        {
            if (cb_setSnapshotMaxHeight_I == null)
                cb_setSnapshotMaxHeight_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetSnapshotMaxHeight_I);
            return cb_setSnapshotMaxHeight_I;
        }

        /// <summary>
        /// maxHeight from Java is forwarded to the virtual setter.
        /// </summary>
        static void n_SetSnapshotMaxHeight_I (IntPtr jnienv, IntPtr native__this, int maxHeight)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.SnapshotMaxHeight = maxHeight;
        }

        /// <summary>
        /// Backed by getSnapshotMaxHeight and setSnapshotMaxHeight. It is separate from
        /// FrameProcessingMaxHeight even though the Java parameter name is the same.
        /// </summary>
        public virtual unsafe int SnapshotMaxHeight {
            [Register ("getSnapshotMaxHeight", "()I", "GetGetSnapshotMaxHeightHandler")]
            get {
                const string __id = "getSnapshotMaxHeight.()I";
                // ()I: an int result.
                return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
            }
            [Register ("setSnapshotMaxHeight", "(I)V", "GetSetSnapshotMaxHeight_IHandler")]
            set {
                // (I)V: one int in.
                const string __id = "setSnapshotMaxHeight.(I)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Getter connector for the snapshot maximum width.
        /// </summary>
        static Delegate GetGetSnapshotMaxWidthHandler ()
        {
            if (cb_getSnapshotMaxWidth == null)
                cb_getSnapshotMaxWidth = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSnapshotMaxWidth);
            return cb_getSnapshotMaxWidth;
        }

        /// <summary>
        /// Returns the int unchanged.
        /// </summary>
        static int n_GetSnapshotMaxWidth (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.SnapshotMaxWidth;
        }

        /// <summary>
        /// Setter connector for the snapshot maximum width.
        /// </summary>
        static Delegate GetSetSnapshotMaxWidth_IHandler ()
        {
            if (cb_setSnapshotMaxWidth_I == null)
                cb_setSnapshotMaxWidth_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetSnapshotMaxWidth_I);
            return cb_setSnapshotMaxWidth_I;
        }

        /// <summary>
        /// maxWidth from Java is forwarded to the virtual setter.
        /// </summary>
        static void n_SetSnapshotMaxWidth_I (IntPtr jnienv, IntPtr native__this, int maxWidth)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.SnapshotMaxWidth = maxWidth;
        }

        /// <summary>
        /// Backed by getSnapshotMaxWidth and setSnapshotMaxWidth; it pairs with SnapshotMaxHeight,
        /// and the two are set one at a time.
        /// </summary>
        public virtual unsafe int SnapshotMaxWidth {
            [Register ("getSnapshotMaxWidth", "()I", "GetGetSnapshotMaxWidthHandler")]
            get {
                const string __id = "getSnapshotMaxWidth.()I";
                // ()I: an int result.
                return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
            }
            [Register ("setSnapshotMaxWidth", "(I)V", "GetSetSnapshotMaxWidth_IHandler")]
            set {
                // (I)V: one int in.
                const string __id = "setSnapshotMaxWidth.(I)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Connector for the read-only SnapshotSize getter.
        /// </summary>
        static Delegate GetGetSnapshotSizeHandler ()
        {
            if (cb_getSnapshotSize == null)
                cb_getSnapshotSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSnapshotSize);
            return cb_getSnapshotSize;
        }

        /// <summary>
        /// Returns a new local reference to the Size, or a Java null.
        /// </summary>
        static IntPtr n_GetSnapshotSize (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.SnapshotSize);
        }

        /// <summary>
        /// Nullable and read-only; there is no setter on either side.
        /// </summary>
        public virtual unsafe global::Com.Telvavo.Cameraview.Size.Size? SnapshotSize {
            [Register ("getSnapshotSize", "()Lcom/telvavo/cameraview/size/Size;", "GetGetSnapshotSizeHandler")]
            get {
                // ()Lcom/…/size/Size;: no arguments, returning a Size.
                const string __id = "getSnapshotSize.()Lcom/telvavo/cameraview/size/Size;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                // No !, so a null from Java stays null.
                return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.Size> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Getter connector for UseDeviceOrientation.
        /// </summary>
        static Delegate GetGetUseDeviceOrientationHandler ()
        {
            if (cb_getUseDeviceOrientation == null)
                cb_getUseDeviceOrientation = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetUseDeviceOrientation);
            return cb_getUseDeviceOrientation;
        }

        /// <summary>
        /// Returns the bool to Java.
        /// </summary>
        static bool n_GetUseDeviceOrientation (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.UseDeviceOrientation;
        }

        /// <summary>
        /// Setter connector for UseDeviceOrientation.
        /// </summary>
        static Delegate GetSetUseDeviceOrientation_ZHandler ()
        {
            if (cb_setUseDeviceOrientation_Z == null)
                cb_setUseDeviceOrientation_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetUseDeviceOrientation_Z);
            return cb_setUseDeviceOrientation_Z;
        }

        /// <summary>
        /// useDeviceOrientation from Java is forwarded to the virtual setter.
        /// </summary>
        static void n_SetUseDeviceOrientation_Z (IntPtr jnienv, IntPtr native__this, bool useDeviceOrientation)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.UseDeviceOrientation = useDeviceOrientation;
        }

        /// <summary>
        /// Backed by getUseDeviceOrientation and setUseDeviceOrientation.
        /// </summary>
        public virtual unsafe bool UseDeviceOrientation {
            [Register ("getUseDeviceOrientation", "()Z", "GetGetUseDeviceOrientationHandler")]
            get {
                const string __id = "getUseDeviceOrientation.()Z";
                // ()Z: a boolean result.
                return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
            }
            [Register ("setUseDeviceOrientation", "(Z)V", "GetSetUseDeviceOrientation_ZHandler")]
            set {
                // (Z)V: one boolean in.
                const string __id = "setUseDeviceOrientation.(Z)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Getter connector for the video bit rate.
        /// </summary>
        static Delegate GetGetVideoBitRateHandler ()
        {
            if (cb_getVideoBitRate == null)
                cb_getVideoBitRate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetVideoBitRate);
            return cb_getVideoBitRate;
        }

        /// <summary>
        /// Returns the int unchanged.
        /// </summary>
        static int n_GetVideoBitRate (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.VideoBitRate;
        }

        /// <summary>
        /// Setter connector for the video bit rate.
        /// </summary>
        static Delegate GetSetVideoBitRate_IHandler ()
        {
            if (cb_setVideoBitRate_I == null)
                cb_setVideoBitRate_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetVideoBitRate_I);
            return cb_setVideoBitRate_I;
        }

        /// <summary>
        /// bitRate from Java is forwarded to the virtual setter.
        /// </summary>
        static void n_SetVideoBitRate_I (IntPtr jnienv, IntPtr native__this, int bitRate)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.VideoBitRate = bitRate;
        }

        /// <summary>
        /// Backed by getVideoBitRate and setVideoBitRate; it is the video counterpart of
        /// AudioBitRate and also passes the int through without checks.
        /// </summary>
        public virtual unsafe int VideoBitRate {
            [Register ("getVideoBitRate", "()I", "GetGetVideoBitRateHandler")]
            get {
                const string __id = "getVideoBitRate.()I";
                // ()I: an int result.
                return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
            }
            [Register ("setVideoBitRate", "(I)V", "GetSetVideoBitRate_IHandler")]
            set {
                // (I)V: one int in.
                const string __id = "setVideoBitRate.(I)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Getter connector for VideoCodec.
        /// </summary>
        static Delegate GetGetVideoCodecHandler ()
        {
            if (cb_getVideoCodec == null)
                cb_getVideoCodec = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetVideoCodec);
            return cb_getVideoCodec;
        }

        /// <summary>
        /// Returns a new local reference to the VideoCodec value.
        /// </summary>
        static IntPtr n_GetVideoCodec (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.VideoCodec);
        }

        /// <summary>
        /// Setter connector for VideoCodec.
        /// </summary>
        static Delegate GetSetVideoCodec_Lcom_telvavo_cameraview_controls_VideoCodec_Handler ()
        {
            if (cb_setVideoCodec_Lcom_telvavo_cameraview_controls_VideoCodec_ == null)
                cb_setVideoCodec_Lcom_telvavo_cameraview_controls_VideoCodec_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetVideoCodec_Lcom_telvavo_cameraview_controls_VideoCodec_);
            return cb_setVideoCodec_Lcom_telvavo_cameraview_controls_VideoCodec_;
        }

        /// <summary>
        /// Wraps codec from Java and assigns it through the virtual setter.
        /// </summary>
        static void n_SetVideoCodec_Lcom_telvavo_cameraview_controls_VideoCodec_ (IntPtr jnienv, IntPtr native__this, IntPtr native_codec)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.Controls.VideoCodec? codec = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.VideoCodec> (native_codec, JniHandleOwnership.DoNotTransfer);
            __this.VideoCodec = codec!;
        }

        /// <summary>
        /// Backed by getVideoCodec and setVideoCodec on controls VideoCodec values.
        /// </summary>
        public virtual unsafe global::Com.Telvavo.Cameraview.Controls.VideoCodec VideoCodec {
            [Register ("getVideoCodec", "()Lcom/telvavo/cameraview/controls/VideoCodec;", "GetGetVideoCodecHandler")]
            get {
                // ()Lcom/…/VideoCodec;: no arguments, returning a VideoCodec.
                const string __id = "getVideoCodec.()Lcom/telvavo/cameraview/controls/VideoCodec;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.VideoCodec> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
            [Register ("setVideoCodec", "(Lcom/telvavo/cameraview/controls/VideoCodec;)V", "GetSetVideoCodec_Lcom_telvavo_cameraview_controls_VideoCodec_Handler")]
            set {
                // (Lcom/…/VideoCodec;)V: one VideoCodec argument.
                const string __id = "setVideoCodec.(Lcom/telvavo/cameraview/controls/VideoCodec;)V";
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // A null codec is sent as a Java null.
                    __args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    // Keeps the VideoCodec wrapper alive until setVideoCodec returns.
                    global::System.GC.KeepAlive (value);
                }
            }
        }

        /// <summary>
        /// Getter connector for the video maximum duration.
        /// </summary>
        static Delegate GetGetVideoMaxDurationHandler ()
        {
            if (cb_getVideoMaxDuration == null)
                cb_getVideoMaxDuration = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetVideoMaxDuration);
            return cb_getVideoMaxDuration;
        }

        /// <summary>
        /// Returns the int unchanged.
        /// </summary>
        static int n_GetVideoMaxDuration (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.VideoMaxDuration;
        }

        /// <summary>
        /// Setter connector for the video maximum duration.
        /// </summary>
        static Delegate GetSetVideoMaxDuration_IHandler ()
        {
            if (cb_setVideoMaxDuration_I == null)
                cb_setVideoMaxDuration_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetVideoMaxDuration_I);
            return cb_setVideoMaxDuration_I;
        }

        /// <summary>
        /// The Java parameter is named videoMaxDurationMillis; its int value is forwarded
        /// unchanged.
        /// </summary>
        static void n_SetVideoMaxDuration_I (IntPtr jnienv, IntPtr native__this, int videoMaxDurationMillis)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.VideoMaxDuration = videoMaxDurationMillis;
        }

        /// <summary>
        /// Backed by getVideoMaxDuration and setVideoMaxDuration. It is an int, unlike
        /// VideoMaxSize, which is a long.
        /// </summary>
        public virtual unsafe int VideoMaxDuration {
            [Register ("getVideoMaxDuration", "()I", "GetGetVideoMaxDurationHandler")]
            get {
                const string __id = "getVideoMaxDuration.()I";
                // ()I: an int result.
                return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
            }
            [Register ("setVideoMaxDuration", "(I)V", "GetSetVideoMaxDuration_IHandler")]
            set {
                // (I)V: one int in.
                const string __id = "setVideoMaxDuration.(I)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Getter connector for the video maximum size; the delegate returns long.
        /// </summary>
        static Delegate GetGetVideoMaxSizeHandler ()
        {
            if (cb_getVideoMaxSize == null)
                cb_getVideoMaxSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetVideoMaxSize);
            return cb_getVideoMaxSize;
        }

        /// <summary>
        /// Returns the long unchanged.
        /// </summary>
        static long n_GetVideoMaxSize (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.VideoMaxSize;
        }

        /// <summary>
        /// Setter connector for the video maximum size; J marks the long parameter.
        /// </summary>
        static Delegate GetSetVideoMaxSize_JHandler ()
        {
            if (cb_setVideoMaxSize_J == null)
                cb_setVideoMaxSize_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_SetVideoMaxSize_J);
            return cb_setVideoMaxSize_J;
        }

        /// <summary>
        /// The Java parameter is named videoMaxSizeInBytes; its long value is forwarded unchanged.
        /// </summary>
        static void n_SetVideoMaxSize_J (IntPtr jnienv, IntPtr native__this, long videoMaxSizeInBytes)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.VideoMaxSize = videoMaxSizeInBytes;
        }

        /// <summary>
        /// Backed by getVideoMaxSize and setVideoMaxSize. It is a long, so values above
        /// int.MaxValue, such as 4294967296, fit without truncation.
        /// </summary>
        public virtual unsafe long VideoMaxSize {
            [Register ("getVideoMaxSize", "()J", "GetGetVideoMaxSizeHandler")]
            get {
                const string __id = "getVideoMaxSize.()J";
                // ()J: a long result, read with InvokeVirtualInt64Method.
                return _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
            }
            [Register ("setVideoMaxSize", "(J)V", "GetSetVideoMaxSize_JHandler")]
            set {
                // (J)V: one long in.
                const string __id = "setVideoMaxSize.(J)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Connector for the read-only VideoSize getter.
        /// </summary>
        static Delegate GetGetVideoSizeHandler ()
        {
            if (cb_getVideoSize == null)
                cb_getVideoSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetVideoSize);
            return cb_getVideoSize;
        }

        /// <summary>
        /// Returns a new local reference to the Size, or a Java null.
        /// </summary>
        static IntPtr n_GetVideoSize (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.VideoSize);
        }

        /// <summary>
        /// Nullable and read-only; SetVideoSize chooses the size through a SizeSelector, and this
        /// getter reports the resulting Size.
        /// </summary>
        public virtual unsafe global::Com.Telvavo.Cameraview.Size.Size? VideoSize {
            [Register ("getVideoSize", "()Lcom/telvavo/cameraview/size/Size;", "GetGetVideoSizeHandler")]
            get {
                // ()Lcom/…/size/Size;: no arguments, returning a Size.
                const string __id = "getVideoSize.()Lcom/telvavo/cameraview/size/Size;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                // No !, so a Java null is returned as null.
                return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.Size> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Getter connector for WhiteBalance.
        /// </summary>
        static Delegate GetGetWhiteBalanceHandler ()
        {
            if (cb_getWhiteBalance == null)
                cb_getWhiteBalance = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetWhiteBalance);
            return cb_getWhiteBalance;
        }

        /// <summary>
        /// Returns a new local reference to the WhiteBalance value.
        /// </summary>
        static IntPtr n_GetWhiteBalance (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.WhiteBalance);
        }

        /// <summary>
        /// Setter connector for WhiteBalance.
        /// </summary>
        static Delegate GetSetWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_Handler ()
        {
            if (cb_setWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_ == null)
                cb_setWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_);
            return cb_setWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_;
        }

        /// <summary>
        /// Wraps whiteBalance from Java and assigns it through the virtual setter.
        /// </summary>
        static void n_SetWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_ (IntPtr jnienv, IntPtr native__this, IntPtr native_whiteBalance)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.Controls.WhiteBalance? whiteBalance = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.WhiteBalance> (native_whiteBalance, JniHandleOwnership.DoNotTransfer);
            __this.WhiteBalance = whiteBalance!;
        }

        /// <summary>
        /// Backed by getWhiteBalance and setWhiteBalance on controls WhiteBalance values.
        /// </summary>
        public virtual unsafe global::Com.Telvavo.Cameraview.Controls.WhiteBalance WhiteBalance {
            [Register ("getWhiteBalance", "()Lcom/telvavo/cameraview/controls/WhiteBalance;", "GetGetWhiteBalanceHandler")]
            get {
                // ()Lcom/…/WhiteBalance;: no arguments, returning a WhiteBalance.
                const string __id = "getWhiteBalance.()Lcom/telvavo/cameraview/controls/WhiteBalance;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.WhiteBalance> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
            [Register ("setWhiteBalance", "(Lcom/telvavo/cameraview/controls/WhiteBalance;)V", "GetSetWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_Handler")]
            set {
                // (Lcom/…/WhiteBalance;)V: one WhiteBalance argument.
                const string __id = "setWhiteBalance.(Lcom/telvavo/cameraview/controls/WhiteBalance;)V";
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // A null value is sent as IntPtr.Zero.
                    __args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    // Keeps the WhiteBalance wrapper alive until setWhiteBalance returns.
                    global::System.GC.KeepAlive (value);
                }
            }
        }

        /// <summary>
        /// Getter connector for Zoom; the delegate returns float.
        /// </summary>
        static Delegate GetGetZoomHandler ()
        {
            if (cb_getZoom == null)
                cb_getZoom = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetZoom);
            return cb_getZoom;
        }

        /// <summary>
        /// Returns the float unchanged.
        /// </summary>
        static float n_GetZoom (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.Zoom;
        }

        /// <summary>
        /// Setter connector for Zoom.
        /// </summary>
        static Delegate GetSetZoom_FHandler ()
        {
            if (cb_setZoom_F == null)
                cb_setZoom_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetZoom_F);
            return cb_setZoom_F;
        }

        /// <summary>
        /// The zoom float from Java is forwarded to the virtual setter.
        /// </summary>
        static void n_SetZoom_F (IntPtr jnienv, IntPtr native__this, float zoom)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.Zoom = zoom;
        }

        /// <summary>
        /// Backed by getZoom and setZoom. The float is not clamped here, so any value reaches Java
        /// as given.
        /// </summary>
        public virtual unsafe float Zoom {
            [Register ("getZoom", "()F", "GetGetZoomHandler")]
            get {
                const string __id = "getZoom.()F";
                // ()F: a float result.
                return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
            }
            [Register ("setZoom", "(F)V", "GetSetZoom_FHandler")]
            set {
                // (F)V: one float in.
                const string __id = "setZoom.(F)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Connector for addCameraListener; the delegate takes the listener handle and returns
        /// nothing.
        /// </summary>
        static Delegate GetAddCameraListener_Lcom_telvavo_cameraview_CameraListener_Handler ()
        {
            if (cb_addCameraListener_Lcom_telvavo_cameraview_CameraListener_ == null)
                cb_addCameraListener_Lcom_telvavo_cameraview_CameraListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddCameraListener_Lcom_telvavo_cameraview_CameraListener_);
            return cb_addCameraListener_Lcom_telvavo_cameraview_CameraListener_;
        }

        /// <summary>
        /// Java reaches this when addCameraListener runs on a managed subclass. It wraps the
        /// listener and calls the virtual method, so the override decides what happens.
        /// </summary>
        static void n_AddCameraListener_Lcom_telvavo_cameraview_CameraListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cameraListener)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.CameraListener? cameraListener = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraListener> (native_cameraListener, JniHandleOwnership.DoNotTransfer);
            __this.AddCameraListener (cameraListener);
        }

        /// <summary>
        /// Register pairs this method with the Java addCameraListener and with its connector above.
        /// The connector name in the attribute must stay in step with the method name.
        /// </summary>
        [Register ("addCameraListener", "(Lcom/telvavo/cameraview/CameraListener;)V", "GetAddCameraListener_Lcom_telvavo_cameraview_CameraListener_Handler")]
        public virtual unsafe void AddCameraListener (global::Com.Telvavo.Cameraview.CameraListener? cameraListener)
        {
            // (Lcom/…/CameraListener;)V: one CameraListener argument and no result.
            const string __id = "addCameraListener.(Lcom/telvavo/cameraview/CameraListener;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // CameraListener is a class here, so any instance is a Java.Lang.Object; null is
                // sent as a Java null.
                __args [0] = new JniArgumentValue ((cameraListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cameraListener).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Keeps the listener wrapper alive for the duration of the call. Whether Java
                // keeps its own reference afterwards is up to the Java side.
                global::System.GC.KeepAlive (cameraListener);
            }
        }

        /// <summary>
        /// Connector for addFrameProcessor.
        /// </summary>
        static Delegate GetAddFrameProcessor_Lcom_telvavo_cameraview_frame_FrameProcessor_Handler ()
        {
            if (cb_addFrameProcessor_Lcom_telvavo_cameraview_frame_FrameProcessor_ == null)
                cb_addFrameProcessor_Lcom_telvavo_cameraview_frame_FrameProcessor_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddFrameProcessor_Lcom_telvavo_cameraview_frame_FrameProcessor_);
            return cb_addFrameProcessor_Lcom_telvavo_cameraview_frame_FrameProcessor_;
        }

        /// <summary>
        /// Wraps the processor as IFrameProcessor and calls the virtual method.
        /// </summary>
        static void n_AddFrameProcessor_Lcom_telvavo_cameraview_frame_FrameProcessor_ (IntPtr jnienv, IntPtr native__this, IntPtr native_processor)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.Frame.IFrameProcessor? processor = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Frame.IFrameProcessor> (native_processor, JniHandleOwnership.DoNotTransfer);
            __this.AddFrameProcessor (processor);
        }

        /// <summary>
        /// Registers a frame processor through Java addFrameProcessor. The parameter is the
        /// IFrameProcessor interface, matching the Java interface type.
        /// </summary>
        [Register ("addFrameProcessor", "(Lcom/telvavo/cameraview/frame/FrameProcessor;)V", "GetAddFrameProcessor_Lcom_telvavo_cameraview_frame_FrameProcessor_Handler")]
        public virtual unsafe void AddFrameProcessor (global::Com.Telvavo.Cameraview.Frame.IFrameProcessor? processor)
        {
            // (Lcom/…/frame/FrameProcessor;)V: one FrameProcessor argument.
            const string __id = "addFrameProcessor.(Lcom/telvavo/cameraview/frame/FrameProcessor;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // The cast means a managed IFrameProcessor must also derive from Java.Lang.Object;
                // otherwise it throws InvalidCastException before Java is called.
                __args [0] = new JniArgumentValue ((processor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) processor).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Keeps the processor wrapper alive for the call.
                global::System.GC.KeepAlive (processor);
            }
        }

        /// <summary>
        /// Connector for checkPermissions. Its delegate takes one object handle and returns bool,
        /// hence Func&lt;IntPtr, IntPtr, IntPtr, bool&gt;.
        /// </summary>
        static Delegate GetCheckPermissions_Lcom_telvavo_cameraview_controls_Audio_Handler ()
        {
            if (cb_checkPermissions_Lcom_telvavo_cameraview_controls_Audio_ == null)
                cb_checkPermissions_Lcom_telvavo_cameraview_controls_Audio_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_CheckPermissions_Lcom_telvavo_cameraview_controls_Audio_);
            return cb_checkPermissions_Lcom_telvavo_cameraview_controls_Audio_;
        }

        /// <summary>
        /// Java reaches this when checkPermissions is dispatched to a managed subclass. It wraps
        /// the Audio argument and returns the override's bool.
        /// </summary>
        static bool n_CheckPermissions_Lcom_telvavo_cameraview_controls_Audio_ (IntPtr jnienv, IntPtr native__this, IntPtr native_audio)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.Controls.Audio? audio = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Audio> (native_audio, JniHandleOwnership.DoNotTransfer);
            return __this.CheckPermissions (audio);
        }

        /// <summary>
        /// Protected, because it forwards to a Java method meant for subclasses; a managed subclass
        /// can override it and Java calls reach the override through the connector.
        /// </summary>
        [Register ("checkPermissions", "(Lcom/telvavo/cameraview/controls/Audio;)Z", "GetCheckPermissions_Lcom_telvavo_cameraview_controls_Audio_Handler")]
        protected virtual unsafe bool CheckPermissions (global::Com.Telvavo.Cameraview.Controls.Audio? audio)
        {
            // (Lcom/…/Audio;)Z: takes an Audio and returns a boolean.
            const string __id = "checkPermissions.(Lcom/telvavo/cameraview/controls/Audio;)Z";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null audio is sent as a Java null.
                __args [0] = new JniArgumentValue ((audio == null) ? IntPtr.Zero : ((global::Java.Lang.Object) audio).Handle);
                // Same virtual or non-virtual choice as the property getters, so
                // base.CheckPermissions from an override reaches the Java implementation.
                var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
                return __rm;
            } finally {
                // Keeps the Audio wrapper alive until the Java method returns.
                global::System.GC.KeepAlive (audio);
            }
        }

        /// <summary>
        /// Connector for clearCameraListeners; no arguments, so the delegate is Action&lt;IntPtr,
        /// IntPtr&gt;.
        /// </summary>
        static Delegate GetClearCameraListenersHandler ()
        {
            if (cb_clearCameraListeners == null)
                cb_clearCameraListeners = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ClearCameraListeners);
            return cb_clearCameraListeners;
        }

        /// <summary>
        /// Runs the virtual ClearCameraListeners for a managed subclass.
        /// </summary>
        static void n_ClearCameraListeners (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.ClearCameraListeners ();
        }

        /// <summary>
        /// Forwards to Java clearCameraListeners; no managed state is kept, so the listener list
        /// lives entirely on the Java side.
        /// </summary>
        [Register ("clearCameraListeners", "()V", "GetClearCameraListenersHandler")]
        public virtual unsafe void ClearCameraListeners ()
        {
            const string __id = "clearCameraListeners.()V";
            // null arguments: the ()V signature takes none.
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
        }

        /// <summary>
        /// Connector for clearFrameProcessors.
        /// </summary>
        static Delegate GetClearFrameProcessorsHandler ()
        {
            if (cb_clearFrameProcessors == null)
                cb_clearFrameProcessors = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ClearFrameProcessors);
            return cb_clearFrameProcessors;
        }

        /// <summary>
        /// Runs the virtual ClearFrameProcessors for a managed subclass.
        /// </summary>
        static void n_ClearFrameProcessors (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.ClearFrameProcessors ();
        }

        /// <summary>
        /// Forwards to Java clearFrameProcessors, which pairs with AddFrameProcessor and
        /// RemoveFrameProcessor.
        /// </summary>
        [Register ("clearFrameProcessors", "()V", "GetClearFrameProcessorsHandler")]
        public virtual unsafe void ClearFrameProcessors ()
        {
            const string __id = "clearFrameProcessors.()V";
            // No arguments are passed, matching ()V.
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
        }

        /// <summary>
        /// Connector for clearGesture.
        /// </summary>
        static Delegate GetClearGesture_Lcom_telvavo_cameraview_gesture_Gesture_Handler ()
        {
            if (cb_clearGesture_Lcom_telvavo_cameraview_gesture_Gesture_ == null)
                cb_clearGesture_Lcom_telvavo_cameraview_gesture_Gesture_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ClearGesture_Lcom_telvavo_cameraview_gesture_Gesture_);
            return cb_clearGesture_Lcom_telvavo_cameraview_gesture_Gesture_;
        }

        /// <summary>
        /// Wraps the Gesture and calls the virtual method; a Java null gets past the ! unchanged.
        /// </summary>
        static void n_ClearGesture_Lcom_telvavo_cameraview_gesture_Gesture_ (IntPtr jnienv, IntPtr native__this, IntPtr native_gesture)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.Gesture.Gesture? gesture = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.Gesture> (native_gesture, JniHandleOwnership.DoNotTransfer);
            __this.ClearGesture (gesture!);
        }

        /// <summary>
        /// Forwards to Java clearGesture. The parameter is declared non-nullable, yet a null is
        /// still sent as a Java null, because nothing checks it here.
        /// </summary>
        [Register ("clearGesture", "(Lcom/telvavo/cameraview/gesture/Gesture;)V", "GetClearGesture_Lcom_telvavo_cameraview_gesture_Gesture_Handler")]
        public virtual unsafe void ClearGesture (global::Com.Telvavo.Cameraview.Gesture.Gesture gesture)
        {
            // (Lcom/…/gesture/Gesture;)V: one Gesture argument.
            const string __id = "clearGesture.(Lcom/telvavo/cameraview/gesture/Gesture;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // Gesture is a class, so the cast reads its handle directly.
                __args [0] = new JniArgumentValue ((gesture == null) ? IntPtr.Zero : ((global::Java.Lang.Object) gesture).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Keeps the Gesture wrapper alive for the call.
                global::System.GC.KeepAlive (gesture);
            }
        }

        /// <summary>
        /// Connector for close.
        /// </summary>
        static Delegate GetCloseHandler ()
        {
            if (cb_close == null)
                cb_close = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Close);
            return cb_close;
        }

        /// <summary>
        /// Runs the virtual Close for a managed subclass.
        /// </summary>
        static void n_Close (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.Close ();
        }

        /// <summary>
        /// Forwards to Java close. Afterwards, IsOpened reports whatever state the Java object then
        /// has.
        /// </summary>
        [Register ("close", "()V", "GetCloseHandler")]
        public virtual unsafe void Close ()
        {
            const string __id = "close.()V";
            // No arguments, matching ()V.
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
        }

        /// <summary>
        /// Connector for destroy.
        /// </summary>
        static Delegate GetDestroyHandler ()
        {
            if (cb_destroy == null)
                cb_destroy = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Destroy);
            return cb_destroy;
        }

        /// <summary>
        /// Runs the virtual Destroy for a managed subclass.
        /// </summary>
        static void n_Destroy (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.Destroy ();
        }

        /// <summary>
        /// Forwards to Java destroy. The managed wrapper and its handle remain until they are
        /// disposed or collected; this call does not dispose them.
        /// </summary>
        [Register ("destroy", "()V", "GetDestroyHandler")]
        public virtual unsafe void Destroy ()
        {
            const string __id = "destroy.()V";
            // No arguments, matching ()V.
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
        }

        /// <summary>
        /// Connector for the generic get(Class).
        /// </summary>
        static Delegate GetGet_Ljava_lang_Class_Handler ()
        {
            if (cb_get_Ljava_lang_Class_ == null)
                cb_get_Ljava_lang_Class_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Get_Ljava_lang_Class_);
            return cb_get_Ljava_lang_Class_;
        }

        /// <summary>
        /// Wraps the Class argument, calls the virtual Get, and returns a new local reference to
        /// the resulting Control object.
        /// </summary>
        static IntPtr n_Get_Ljava_lang_Class_ (IntPtr jnienv, IntPtr native__this, IntPtr native_controlClass)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Java.Lang.Class? controlClass = global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (native_controlClass, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.Get (controlClass!));
        }

        /// <summary>
        /// Java declares get with a type parameter. The JNI signature uses its erased bound, so the
        /// method returns Control, and JavaTypeParameters records the original &lt;T extends
        /// Control&gt;.
        /// </summary>
        [Register ("get", "(Ljava/lang/Class;)Lcom/telvavo/cameraview/controls/Control;", "GetGet_Ljava_lang_Class_Handler")]
        [global::Java.Interop.JavaTypeParameters (new string[] {"T extends com.telvavo.cameraview.controls.Control"})]
        public virtual unsafe global::Java.Lang.Object? Get (global::Java.Lang.Class? controlClass)
        {
            // (Ljava/lang/Class;)L…/controls/Control;: takes a Class and returns a Control.
            const string __id = "get.(Ljava/lang/Class;)Lcom/telvavo/cameraview/controls/Control;";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null controlClass is sent as a Java null; the parameter is nullable on this
                // side.
                __args [0] = new JniArgumentValue ((controlClass == null) ? IntPtr.Zero : ((global::Java.Lang.Object) controlClass).Handle);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                // Takes over the local reference and returns the managed wrapper, or null if Java
                // returned null.
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Keeps the Class wrapper alive until the Java call is done.
                global::System.GC.KeepAlive (controlClass);
            }
        }

        /// <summary>
        /// Connector for getGestureAction; the delegate returns an object handle.
        /// </summary>
        static Delegate GetGetGestureAction_Lcom_telvavo_cameraview_gesture_Gesture_Handler ()
        {
            if (cb_getGestureAction_Lcom_telvavo_cameraview_gesture_Gesture_ == null)
                cb_getGestureAction_Lcom_telvavo_cameraview_gesture_Gesture_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetGestureAction_Lcom_telvavo_cameraview_gesture_Gesture_);
            return cb_getGestureAction_Lcom_telvavo_cameraview_gesture_Gesture_;
        }

        /// <summary>
        /// Wraps the Gesture, asks the virtual GetGestureAction, and returns the GestureAction as a
        /// new local reference.
        /// </summary>
        static IntPtr n_GetGestureAction_Lcom_telvavo_cameraview_gesture_Gesture_ (IntPtr jnienv, IntPtr native__this, IntPtr native_gesture)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.Gesture.Gesture? gesture = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.Gesture> (native_gesture, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.GetGestureAction (gesture));
        }

        /// <summary>
        /// Reads the action mapped to a gesture through Java getGestureAction; MapGesture sets the
        /// pairing and ClearGesture removes it.
        /// </summary>
        [Register ("getGestureAction", "(Lcom/telvavo/cameraview/gesture/Gesture;)Lcom/telvavo/cameraview/gesture/GestureAction;", "GetGetGestureAction_Lcom_telvavo_cameraview_gesture_Gesture_Handler")]
        public virtual unsafe global::Com.Telvavo.Cameraview.Gesture.GestureAction? GetGestureAction (global::Com.Telvavo.Cameraview.Gesture.Gesture? gesture)
        {
            // The signature takes a Gesture and returns a GestureAction.
            const string __id = "getGestureAction.(Lcom/telvavo/cameraview/gesture/Gesture;)Lcom/telvavo/cameraview/gesture/GestureAction;";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // null becomes IntPtr.Zero.
                __args [0] = new JniArgumentValue ((gesture == null) ? IntPtr.Zero : ((global::Java.Lang.Object) gesture).Handle);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                // Nullable result: a Java null comes back as null.
                return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureAction> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Keeps the Gesture wrapper alive for the call.
                global::System.GC.KeepAlive (gesture);
            }
        }

        /// <summary>
        /// Connector for instantiateCameraEngine. Its delegate takes two object handles and returns
        /// one, hence Func&lt;IntPtr, IntPtr, IntPtr, IntPtr, IntPtr&gt;.
        /// </summary>
        static Delegate GetInstantiateCameraEngine_Lcom_telvavo_cameraview_controls_Engine_Lcom_telvavo_cameraview_engine_CameraEngine_Callback_Handler ()
        {
            if (cb_instantiateCameraEngine_Lcom_telvavo_cameraview_controls_Engine_Lcom_telvavo_cameraview_engine_CameraEngine_Callback_ == null)
                cb_instantiateCameraEngine_Lcom_telvavo_cameraview_controls_Engine_Lcom_telvavo_cameraview_engine_CameraEngine_Callback_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_InstantiateCameraEngine_Lcom_telvavo_cameraview_controls_Engine_Lcom_telvavo_cameraview_engine_CameraEngine_Callback_);
            return cb_instantiateCameraEngine_Lcom_telvavo_cameraview_controls_Engine_Lcom_telvavo_cameraview_engine_CameraEngine_Callback_;
        }

        /// <summary>
        /// Java reaches this when instantiateCameraEngine is dispatched to a managed subclass. Both
        /// arguments are wrapped without ownership, and the engine built by the override is
        /// returned as a new local reference.
        /// </summary>
        static IntPtr n_InstantiateCameraEngine_Lcom_telvavo_cameraview_controls_Engine_Lcom_telvavo_cameraview_engine_CameraEngine_Callback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_engine, IntPtr native__callback)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.Controls.Engine? engine = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Engine> (native_engine, JniHandleOwnership.DoNotTransfer);
            // The callback is looked up as the nested ICallback interface, which is
            // CameraEngine$Callback in Java.
            global::Com.Telvavo.Cameraview.Engine.CameraEngine.ICallback? _callback = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.CameraEngine.ICallback> (native__callback, JniHandleOwnership.DoNotTransfer);
            // The ! marks only quiet the compiler; a null engine or callback from Java reaches the
            // override as null.
            return JNIEnv.ToLocalJniHandle (__this.InstantiateCameraEngine (engine!, _callback!));
        }

        /// <summary>
        /// Protected hook around Java instantiateCameraEngine. A managed subclass can override it
        /// to supply its own CameraEngine for the Engine value that Java passes in.
        /// </summary>
        [Register ("instantiateCameraEngine", "(Lcom/telvavo/cameraview/controls/Engine;Lcom/telvavo/cameraview/engine/CameraEngine$Callback;)Lcom/telvavo/cameraview/engine/CameraEngine;", "GetInstantiateCameraEngine_Lcom_telvavo_cameraview_controls_Engine_Lcom_telvavo_cameraview_engine_CameraEngine_Callback_Handler")]
        protected virtual unsafe global::Com.Telvavo.Cameraview.Engine.CameraEngine? InstantiateCameraEngine (global::Com.Telvavo.Cameraview.Controls.Engine? engine, global::Com.Telvavo.Cameraview.Engine.CameraEngine.ICallback? callback)
        {
            // The $ in CameraEngine$Callback is the JNI form of a nested class and must stay as is
            // in the id.
            const string __id = "instantiateCameraEngine.(Lcom/telvavo/cameraview/controls/Engine;Lcom/telvavo/cameraview/engine/CameraEngine$Callback;)Lcom/telvavo/cameraview/engine/CameraEngine;";
            try {
                // Two slots, engine then callback, in Java signature order.
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue ((engine == null) ? IntPtr.Zero : ((global::Java.Lang.Object) engine).Handle);
                // callback must be a Java.Lang.Object to pass the cast; a purely managed ICallback
                // throws InvalidCastException here.
                __args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                // Nullable result: a Java null comes back as null.
                return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.CameraEngine> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                global::System.GC.KeepAlive (engine);
                // Both wrappers are kept alive until the Java call returns.
                global::System.GC.KeepAlive (callback);
            }
        }

        /// <summary>
        /// Connector for instantiatePreview. The delegate takes three object handles and returns
        /// one.
        /// </summary>
        static Delegate GetInstantiatePreview_Lcom_telvavo_cameraview_controls_Preview_Landroid_content_Context_Landroid_view_ViewGroup_Handler ()
        {
            if (cb_instantiatePreview_Lcom_telvavo_cameraview_controls_Preview_Landroid_content_Context_Landroid_view_ViewGroup_ == null)
                cb_instantiatePreview_Lcom_telvavo_cameraview_controls_Preview_Landroid_content_Context_Landroid_view_ViewGroup_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_InstantiatePreview_Lcom_telvavo_cameraview_controls_Preview_Landroid_content_Context_Landroid_view_ViewGroup_);
            return cb_instantiatePreview_Lcom_telvavo_cameraview_controls_Preview_Landroid_content_Context_Landroid_view_ViewGroup_;
        }

        /// <summary>
        /// Java reaches this when instantiatePreview is dispatched to a managed subclass. All three
        /// handles are wrapped without ownership, and the resulting CameraPreview is returned to
        /// Java.
        /// </summary>
        static IntPtr n_InstantiatePreview_Lcom_telvavo_cameraview_controls_Preview_Landroid_content_Context_Landroid_view_ViewGroup_ (IntPtr jnienv, IntPtr native__this, IntPtr native_preview, IntPtr native_context, IntPtr native_container)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.Controls.Preview? preview = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Preview> (native_preview, JniHandleOwnership.DoNotTransfer);
            global::Android.Content.Context? context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
            // The container is looked up as a ViewGroup.
            global::Android.Views.ViewGroup? container = global::Java.Lang.Object.GetObject<global::Android.Views.ViewGroup> (native_container, JniHandleOwnership.DoNotTransfer);
            // Unlike the engine hook, these arguments are nullable on the managed side, so no ! is
            // used.
            return JNIEnv.ToLocalJniHandle (__this.InstantiatePreview (preview, context, container));
        }

        /// <summary>
        /// Protected hook around Java instantiatePreview. It receives the Preview value, a Context
        /// and a container ViewGroup, and returns a CameraPreview.
        /// </summary>
        [Register ("instantiatePreview", "(Lcom/telvavo/cameraview/controls/Preview;Landroid/content/Context;Landroid/view/ViewGroup;)Lcom/telvavo/cameraview/preview/CameraPreview;", "GetInstantiatePreview_Lcom_telvavo_cameraview_controls_Preview_Landroid_content_Context_Landroid_view_ViewGroup_Handler")]
        protected virtual unsafe global::Com.Telvavo.Cameraview.Preview.CameraPreview? InstantiatePreview (global::Com.Telvavo.Cameraview.Controls.Preview? preview, global::Android.Content.Context? context, global::Android.Views.ViewGroup? container)
        {
            // The signature lists Preview, Context and ViewGroup, and returns a preview package
            // CameraPreview.
            const string __id = "instantiatePreview.(Lcom/telvavo/cameraview/controls/Preview;Landroid/content/Context;Landroid/view/ViewGroup;)Lcom/telvavo/cameraview/preview/CameraPreview;";
            try {
                // Three slots, in the order of the Java signature.
                JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                __args [0] = new JniArgumentValue ((preview == null) ? IntPtr.Zero : ((global::Java.Lang.Object) preview).Handle);
                __args [1] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
                // Each null argument is sent as a Java null, independently of the others.
                __args [2] = new JniArgumentValue ((container == null) ? IntPtr.Zero : ((global::Java.Lang.Object) container).Handle);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                // Nullable result: a Java null comes back as null.
                return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Preview.CameraPreview> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                global::System.GC.KeepAlive (preview);
                global::System.GC.KeepAlive (context);
                // All three wrappers are kept alive until the Java call returns.
                global::System.GC.KeepAlive (container);
            }
        }

        /// <summary>
        /// Connector for mapGesture; the delegate takes two object handles and returns bool.
        /// </summary>
        static Delegate GetMapGesture_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_gesture_GestureAction_Handler ()
        {
            if (cb_mapGesture_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_gesture_GestureAction_ == null)
                cb_mapGesture_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_gesture_GestureAction_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_MapGesture_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_gesture_GestureAction_);
            return cb_mapGesture_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_gesture_GestureAction_;
        }

        /// <summary>
        /// Wraps the Gesture and the GestureAction and returns the bool from the virtual
        /// MapGesture.
        /// </summary>
        static bool n_MapGesture_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_gesture_GestureAction_ (IntPtr jnienv, IntPtr native__this, IntPtr native_gesture, IntPtr native_action)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.Gesture.Gesture? gesture = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.Gesture> (native_gesture, JniHandleOwnership.DoNotTransfer);
            global::Com.Telvavo.Cameraview.Gesture.GestureAction? action = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureAction> (native_action, JniHandleOwnership.DoNotTransfer);
            // The ! marks do not stop nulls; whatever Java passed reaches the override.
            return __this.MapGesture (gesture!, action!);
        }

        /// <summary>
        /// Pairs a gesture with an action through Java mapGesture and returns its boolean result;
        /// GetGestureAction reads the pairing back.
        /// </summary>
        [Register ("mapGesture", "(Lcom/telvavo/cameraview/gesture/Gesture;Lcom/telvavo/cameraview/gesture/GestureAction;)Z", "GetMapGesture_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_gesture_GestureAction_Handler")]
        public virtual unsafe bool MapGesture (global::Com.Telvavo.Cameraview.Gesture.Gesture? gesture, global::Com.Telvavo.Cameraview.Gesture.GestureAction? action)
        {
            // (Gesture, GestureAction)Z: two objects in and a boolean out.
            const string __id = "mapGesture.(Lcom/telvavo/cameraview/gesture/Gesture;Lcom/telvavo/cameraview/gesture/GestureAction;)Z";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue ((gesture == null) ? IntPtr.Zero : ((global::Java.Lang.Object) gesture).Handle);
                // GestureAction is a class, so the cast reads its handle directly; null becomes a
                // Java null.
                __args [1] = new JniArgumentValue ((action == null) ? IntPtr.Zero : ((global::Java.Lang.Object) action).Handle);
                var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
                // Returns exactly the Java boolean; nothing is added on the managed side.
                return __rm;
            } finally {
                global::System.GC.KeepAlive (gesture);
                // Both wrappers are kept alive until the Java call returns.
                global::System.GC.KeepAlive (action);
            }
        }

        /// <summary>
        /// Connector for open.
        /// </summary>
        static Delegate GetOpenHandler ()
        {
            if (cb_open == null)
                cb_open = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Open);
            return cb_open;
        }

        /// <summary>
        /// Runs the virtual Open for a managed subclass.
        /// </summary>
        static void n_Open (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.Open ();
        }

        /// <summary>
        /// Forwards to Java open. IsOpened afterwards reflects the Java object's state; this
        /// wrapper does not track it.
        /// </summary>
        [Register ("open", "()V", "GetOpenHandler")]
        public virtual unsafe void Open ()
        {
            const string __id = "open.()V";
            // No arguments, matching ()V.
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
        }

        /// <summary>
        /// Connector for removeCameraListener.
        /// </summary>
        static Delegate GetRemoveCameraListener_Lcom_telvavo_cameraview_CameraListener_Handler ()
        {
            if (cb_removeCameraListener_Lcom_telvavo_cameraview_CameraListener_ == null)
                cb_removeCameraListener_Lcom_telvavo_cameraview_CameraListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveCameraListener_Lcom_telvavo_cameraview_CameraListener_);
            return cb_removeCameraListener_Lcom_telvavo_cameraview_CameraListener_;
        }

        /// <summary>
        /// Wraps the listener and calls the virtual RemoveCameraListener.
        /// </summary>
        static void n_RemoveCameraListener_Lcom_telvavo_cameraview_CameraListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cameraListener)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.CameraListener? cameraListener = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraListener> (native_cameraListener, JniHandleOwnership.DoNotTransfer);
            __this.RemoveCameraListener (cameraListener);
        }

        /// <summary>
        /// Forwards to Java removeCameraListener. Passing a different wrapper of the same Java
        /// listener still sends the same Java object, because only the handle crosses over.
        /// </summary>
        [Register ("removeCameraListener", "(Lcom/telvavo/cameraview/CameraListener;)V", "GetRemoveCameraListener_Lcom_telvavo_cameraview_CameraListener_Handler")]
        public virtual unsafe void RemoveCameraListener (global::Com.Telvavo.Cameraview.CameraListener? cameraListener)
        {
            // One CameraListener argument and no result.
            const string __id = "removeCameraListener.(Lcom/telvavo/cameraview/CameraListener;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // null becomes IntPtr.Zero.
                __args [0] = new JniArgumentValue ((cameraListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cameraListener).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Keeps the listener wrapper alive for the call.
                global::System.GC.KeepAlive (cameraListener);
            }
        }

        /// <summary>
        /// Connector for removeFrameProcessor.
        /// </summary>
        static Delegate GetRemoveFrameProcessor_Lcom_telvavo_cameraview_frame_FrameProcessor_Handler ()
        {
            if (cb_removeFrameProcessor_Lcom_telvavo_cameraview_frame_FrameProcessor_ == null)
                cb_removeFrameProcessor_Lcom_telvavo_cameraview_frame_FrameProcessor_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveFrameProcessor_Lcom_telvavo_cameraview_frame_FrameProcessor_);
            return cb_removeFrameProcessor_Lcom_telvavo_cameraview_frame_FrameProcessor_;
        }

        /// <summary>
        /// Wraps the processor as IFrameProcessor and calls the virtual method.
        /// </summary>
        static void n_RemoveFrameProcessor_Lcom_telvavo_cameraview_frame_FrameProcessor_ (IntPtr jnienv, IntPtr native__this, IntPtr native_processor)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.Frame.IFrameProcessor? processor = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Frame.IFrameProcessor> (native_processor, JniHandleOwnership.DoNotTransfer);
            __this.RemoveFrameProcessor (processor);
        }

        /// <summary>
        /// Forwards to Java removeFrameProcessor; the counterpart of AddFrameProcessor.
        /// </summary>
        [Register ("removeFrameProcessor", "(Lcom/telvavo/cameraview/frame/FrameProcessor;)V", "GetRemoveFrameProcessor_Lcom_telvavo_cameraview_frame_FrameProcessor_Handler")]
        public virtual unsafe void RemoveFrameProcessor (global::Com.Telvavo.Cameraview.Frame.IFrameProcessor? processor)
        {
            // One FrameProcessor argument and no result.
            const string __id = "removeFrameProcessor.(Lcom/telvavo/cameraview/frame/FrameProcessor;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // The cast requires a Java.Lang.Object, as in AddFrameProcessor.
                __args [0] = new JniArgumentValue ((processor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) processor).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Keeps the processor wrapper alive for the call.
                global::System.GC.KeepAlive (processor);
            }
        }

        /// <summary>
        /// Connector for set(Control).
        /// </summary>
        static Delegate GetSet_Lcom_telvavo_cameraview_controls_Control_Handler ()
        {
            if (cb_set_Lcom_telvavo_cameraview_controls_Control_ == null)
                cb_set_Lcom_telvavo_cameraview_controls_Control_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Set_Lcom_telvavo_cameraview_controls_Control_);
            return cb_set_Lcom_telvavo_cameraview_controls_Control_;
        }

        /// <summary>
        /// Wraps the argument as IControl and calls the virtual Set.
        /// </summary>
        static void n_Set_Lcom_telvavo_cameraview_controls_Control_ (IntPtr jnienv, IntPtr native__this, IntPtr native_control)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.Controls.IControl? control = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.IControl> (native_control, JniHandleOwnership.DoNotTransfer);
            __this.Set (control!);
        }

        /// <summary>
        /// Sets any one control value through the single Java set(Control) entry point, instead of
        /// the matching typed property such as Flash or Facing.
        /// </summary>
        [Register ("set", "(Lcom/telvavo/cameraview/controls/Control;)V", "GetSet_Lcom_telvavo_cameraview_controls_Control_Handler")]
        public virtual unsafe void Set (global::Com.Telvavo.Cameraview.Controls.IControl control)
        {
            // The Control type in the signature is the Java interface behind IControl.
            const string __id = "set.(Lcom/telvavo/cameraview/controls/Control;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // The IControl must also be a Java.Lang.Object, or the cast throws
                // InvalidCastException; a null is sent as a Java null even though the parameter is
                // non-nullable.
                __args [0] = new JniArgumentValue ((control == null) ? IntPtr.Zero : ((global::Java.Lang.Object) control).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Keeps the control wrapper alive for the call.
                global::System.GC.KeepAlive (control);
            }
        }

        /// <summary>
        /// Connector for setAutoFocusMarker.
        /// </summary>
        static Delegate GetSetAutoFocusMarker_Lcom_telvavo_cameraview_markers_AutoFocusMarker_Handler ()
        {
            if (cb_setAutoFocusMarker_Lcom_telvavo_cameraview_markers_AutoFocusMarker_ == null)
                cb_setAutoFocusMarker_Lcom_telvavo_cameraview_markers_AutoFocusMarker_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetAutoFocusMarker_Lcom_telvavo_cameraview_markers_AutoFocusMarker_);
            return cb_setAutoFocusMarker_Lcom_telvavo_cameraview_markers_AutoFocusMarker_;
        }

        /// <summary>
        /// Wraps the marker as IAutoFocusMarker and calls the virtual method.
        /// </summary>
        static void n_SetAutoFocusMarker_Lcom_telvavo_cameraview_markers_AutoFocusMarker_ (IntPtr jnienv, IntPtr native__this, IntPtr native_autoFocusMarker)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.Markers.IAutoFocusMarker? autoFocusMarker = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Markers.IAutoFocusMarker> (native_autoFocusMarker, JniHandleOwnership.DoNotTransfer);
            __this.SetAutoFocusMarker (autoFocusMarker);
        }

        /// <summary>
        /// Forwards to Java setAutoFocusMarker. The parameter is nullable, so null can be passed on
        /// to Java.
        /// </summary>
        [Register ("setAutoFocusMarker", "(Lcom/telvavo/cameraview/markers/AutoFocusMarker;)V", "GetSetAutoFocusMarker_Lcom_telvavo_cameraview_markers_AutoFocusMarker_Handler")]
        public virtual unsafe void SetAutoFocusMarker (global::Com.Telvavo.Cameraview.Markers.IAutoFocusMarker? autoFocusMarker)
        {
            // One AutoFocusMarker argument and no result.
            const string __id = "setAutoFocusMarker.(Lcom/telvavo/cameraview/markers/AutoFocusMarker;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A managed IAutoFocusMarker must derive from Java.Lang.Object for this cast to
                // succeed.
                __args [0] = new JniArgumentValue ((autoFocusMarker == null) ? IntPtr.Zero : ((global::Java.Lang.Object) autoFocusMarker).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Keeps the marker wrapper alive for the call.
                global::System.GC.KeepAlive (autoFocusMarker);
            }
        }

        /// <summary>
        /// Connector for setExperimental.
        /// </summary>
        static Delegate GetSetExperimental_ZHandler ()
        {
            if (cb_setExperimental_Z == null)
                cb_setExperimental_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetExperimental_Z);
            return cb_setExperimental_Z;
        }

        /// <summary>
        /// Forwards the bool from Java to the virtual SetExperimental.
        /// </summary>
        static void n_SetExperimental_Z (IntPtr jnienv, IntPtr native__this, bool experimental)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.SetExperimental (experimental);
        }

        /// <summary>
        /// A method rather than a property, because Java exposes only the setter; there is no
        /// getter to pair it with.
        /// </summary>
        [Register ("setExperimental", "(Z)V", "GetSetExperimental_ZHandler")]
        public virtual unsafe void SetExperimental (bool experimental)
        {
            // (Z)V: one boolean in.
            const string __id = "setExperimental.(Z)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            // The bool is copied into the slot, so nothing needs keeping alive.
            __args [0] = new JniArgumentValue (experimental);
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// Connector for setLifecycleOwner.
        /// </summary>
        static Delegate GetSetLifecycleOwner_Landroidx_lifecycle_LifecycleOwner_Handler ()
        {
            if (cb_setLifecycleOwner_Landroidx_lifecycle_LifecycleOwner_ == null)
                cb_setLifecycleOwner_Landroidx_lifecycle_LifecycleOwner_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetLifecycleOwner_Landroidx_lifecycle_LifecycleOwner_);
            return cb_setLifecycleOwner_Landroidx_lifecycle_LifecycleOwner_;
        }

        /// <summary>
        /// Wraps the owner as ILifecycleOwner and calls the virtual method.
        /// </summary>
        static void n_SetLifecycleOwner_Landroidx_lifecycle_LifecycleOwner_ (IntPtr jnienv, IntPtr native__this, IntPtr native_owner)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::AndroidX.Lifecycle.ILifecycleOwner? owner = global::Java.Lang.Object.GetObject<global::AndroidX.Lifecycle.ILifecycleOwner> (native_owner, JniHandleOwnership.DoNotTransfer);
            __this.SetLifecycleOwner (owner!);
        }

        /// <summary>
        /// Forwards to Java setLifecycleOwner, passing an AndroidX ILifecycleOwner. This type
        /// itself implements ILifecycleObserver.
        /// </summary>
        [Register ("setLifecycleOwner", "(Landroidx/lifecycle/LifecycleOwner;)V", "GetSetLifecycleOwner_Landroidx_lifecycle_LifecycleOwner_Handler")]
        public virtual unsafe void SetLifecycleOwner (global::AndroidX.Lifecycle.ILifecycleOwner owner)
        {
            // The signature takes an androidx LifecycleOwner.
            const string __id = "setLifecycleOwner.(Landroidx/lifecycle/LifecycleOwner;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // The owner must be a Java.Lang.Object, such as an AndroidX activity or fragment,
                // or the cast throws InvalidCastException.
                __args [0] = new JniArgumentValue ((owner == null) ? IntPtr.Zero : ((global::Java.Lang.Object) owner).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Keeps the owner wrapper alive for the call.
                global::System.GC.KeepAlive (owner);
            }
        }

        /// <summary>
        /// Connector for the two-double setLocation overload.
        /// </summary>
        static Delegate GetSetLocation_DDHandler ()
        {
            if (cb_setLocation_DD == null)
                cb_setLocation_DD = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, double, double>) n_SetLocation_DD);
            return cb_setLocation_DD;
        }

        /// <summary>
        /// Forwards latitude and longitude from Java to the virtual SetLocation(double, double).
        /// </summary>
        static void n_SetLocation_DD (IntPtr jnienv, IntPtr native__this, double latitude, double longitude)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.SetLocation (latitude, longitude);
        }

        /// <summary>
        /// A method rather than a second setter on the Location property, because the Java overload
        /// takes two primitives; the id selects "(DD)V" and not the Location-object overload.
        /// </summary>
        [Register ("setLocation", "(DD)V", "GetSetLocation_DDHandler")]
        public virtual unsafe void SetLocation (double latitude, double longitude)
        {
            // (DD)V: two doubles in and nothing out.
            const string __id = "setLocation.(DD)V";
            // Two slots, latitude first and longitude second. Swapping them would still compile,
            // since both are doubles.
            JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            __args [0] = new JniArgumentValue (latitude);
            __args [1] = new JniArgumentValue (longitude);
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// Connector for setPictureSize.
        /// </summary>
        static Delegate GetSetPictureSize_Lcom_telvavo_cameraview_size_SizeSelector_Handler ()
        {
            if (cb_setPictureSize_Lcom_telvavo_cameraview_size_SizeSelector_ == null)
                cb_setPictureSize_Lcom_telvavo_cameraview_size_SizeSelector_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetPictureSize_Lcom_telvavo_cameraview_size_SizeSelector_);
            return cb_setPictureSize_Lcom_telvavo_cameraview_size_SizeSelector_;
        }

        /// <summary>
        /// Wraps the selector as ISizeSelector and calls the virtual method.
        /// </summary>
        static void n_SetPictureSize_Lcom_telvavo_cameraview_size_SizeSelector_ (IntPtr jnienv, IntPtr native__this, IntPtr native_selector)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.Size.ISizeSelector? selector = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.ISizeSelector> (native_selector, JniHandleOwnership.DoNotTransfer);
            __this.SetPictureSize (selector!);
        }

        /// <summary>
        /// Chooses the picture size by handing Java an ISizeSelector; the chosen Size is then
        /// readable through the PictureSize property.
        /// </summary>
        [Register ("setPictureSize", "(Lcom/telvavo/cameraview/size/SizeSelector;)V", "GetSetPictureSize_Lcom_telvavo_cameraview_size_SizeSelector_Handler")]
        public virtual unsafe void SetPictureSize (global::Com.Telvavo.Cameraview.Size.ISizeSelector selector)
        {
            // One SizeSelector argument and no result.
            const string __id = "setPictureSize.(Lcom/telvavo/cameraview/size/SizeSelector;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A managed ISizeSelector must derive from Java.Lang.Object for the cast; a null
                // is sent as a Java null.
                __args [0] = new JniArgumentValue ((selector == null) ? IntPtr.Zero : ((global::Java.Lang.Object) selector).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Keeps the selector wrapper alive for the call.
                global::System.GC.KeepAlive (selector);
            }
        }

        /// <summary>
        /// Connector for setPreviewStreamSize.
        /// </summary>
        static Delegate GetSetPreviewStreamSize_Lcom_telvavo_cameraview_size_SizeSelector_Handler ()
        {
            if (cb_setPreviewStreamSize_Lcom_telvavo_cameraview_size_SizeSelector_ == null)
                cb_setPreviewStreamSize_Lcom_telvavo_cameraview_size_SizeSelector_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetPreviewStreamSize_Lcom_telvavo_cameraview_size_SizeSelector_);
            return cb_setPreviewStreamSize_Lcom_telvavo_cameraview_size_SizeSelector_;
        }

        /// <summary>
        /// Wraps the selector and calls the virtual method.
        /// </summary>
        static void n_SetPreviewStreamSize_Lcom_telvavo_cameraview_size_SizeSelector_ (IntPtr jnienv, IntPtr native__this, IntPtr native_selector)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.Size.ISizeSelector? selector = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.ISizeSelector> (native_selector, JniHandleOwnership.DoNotTransfer);
            __this.SetPreviewStreamSize (selector!);
        }

        /// <summary>
        /// Chooses the preview stream size through an ISizeSelector. No matching getter property is
        /// exposed here.
        /// </summary>
        [Register ("setPreviewStreamSize", "(Lcom/telvavo/cameraview/size/SizeSelector;)V", "GetSetPreviewStreamSize_Lcom_telvavo_cameraview_size_SizeSelector_Handler")]
        public virtual unsafe void SetPreviewStreamSize (global::Com.Telvavo.Cameraview.Size.ISizeSelector selector)
        {
            // One SizeSelector argument and no result.
            const string __id = "setPreviewStreamSize.(Lcom/telvavo/cameraview/size/SizeSelector;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // Same Java.Lang.Object requirement as SetPictureSize.
                __args [0] = new JniArgumentValue ((selector == null) ? IntPtr.Zero : ((global::Java.Lang.Object) selector).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Keeps the selector wrapper alive for the call.
                global::System.GC.KeepAlive (selector);
            }
        }

        /// <summary>
        /// Connector for setRequestPermissions.
        /// </summary>
        static Delegate GetSetRequestPermissions_ZHandler ()
        {
            if (cb_setRequestPermissions_Z == null)
                cb_setRequestPermissions_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetRequestPermissions_Z);
            return cb_setRequestPermissions_Z;
        }

        /// <summary>
        /// Forwards the bool from Java to the virtual method.
        /// </summary>
        static void n_SetRequestPermissions_Z (IntPtr jnienv, IntPtr native__this, bool requestPermissions)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.SetRequestPermissions (requestPermissions);
        }

        /// <summary>
        /// A method rather than a property, because Java has only this setter. It relates to
        /// CheckPermissions and the PermissionRequestCode constant through the Java implementation.
        /// </summary>
        [Register ("setRequestPermissions", "(Z)V", "GetSetRequestPermissions_ZHandler")]
        public virtual unsafe void SetRequestPermissions (bool requestPermissions)
        {
            // (Z)V: one boolean in.
            const string __id = "setRequestPermissions.(Z)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (requestPermissions);
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// Connector for setVideoSize.
        /// </summary>
        static Delegate GetSetVideoSize_Lcom_telvavo_cameraview_size_SizeSelector_Handler ()
        {
            if (cb_setVideoSize_Lcom_telvavo_cameraview_size_SizeSelector_ == null)
                cb_setVideoSize_Lcom_telvavo_cameraview_size_SizeSelector_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetVideoSize_Lcom_telvavo_cameraview_size_SizeSelector_);
            return cb_setVideoSize_Lcom_telvavo_cameraview_size_SizeSelector_;
        }

        /// <summary>
        /// Wraps the selector and calls the virtual method.
        /// </summary>
        static void n_SetVideoSize_Lcom_telvavo_cameraview_size_SizeSelector_ (IntPtr jnienv, IntPtr native__this, IntPtr native_selector)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Telvavo.Cameraview.Size.ISizeSelector? selector = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.ISizeSelector> (native_selector, JniHandleOwnership.DoNotTransfer);
            __this.SetVideoSize (selector!);
        }

        /// <summary>
        /// Chooses the video size through an ISizeSelector; the result is readable through
        /// VideoSize.
        /// </summary>
        [Register ("setVideoSize", "(Lcom/telvavo/cameraview/size/SizeSelector;)V", "GetSetVideoSize_Lcom_telvavo_cameraview_size_SizeSelector_Handler")]
        public virtual unsafe void SetVideoSize (global::Com.Telvavo.Cameraview.Size.ISizeSelector selector)
        {
            // One SizeSelector argument and no result.
            const string __id = "setVideoSize.(Lcom/telvavo/cameraview/size/SizeSelector;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // Same Java.Lang.Object requirement as the other selector setters.
                __args [0] = new JniArgumentValue ((selector == null) ? IntPtr.Zero : ((global::Java.Lang.Object) selector).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Keeps the selector wrapper alive for the call.
                global::System.GC.KeepAlive (selector);
            }
        }

        /// <summary>
        /// Connector for the RectF overload of startAutoFocus.
        /// </summary>
        static Delegate GetStartAutoFocus_Landroid_graphics_RectF_Handler ()
        {
            if (cb_startAutoFocus_Landroid_graphics_RectF_ == null)
                cb_startAutoFocus_Landroid_graphics_RectF_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_StartAutoFocus_Landroid_graphics_RectF_);
            return cb_startAutoFocus_Landroid_graphics_RectF_;
        }

        /// <summary>
        /// Wraps the RectF region and calls the virtual StartAutoFocus(RectF).
        /// </summary>
        static void n_StartAutoFocus_Landroid_graphics_RectF_ (IntPtr jnienv, IntPtr native__this, IntPtr native_region)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Android.Graphics.RectF? region = global::Java.Lang.Object.GetObject<global::Android.Graphics.RectF> (native_region, JniHandleOwnership.DoNotTransfer);
            __this.StartAutoFocus (region!);
        }

        /// <summary>
        /// Starts focus on a rectangular region. Overload resolution in C# picks this one for a
        /// RectF argument and the float pair for two floats.
        /// </summary>
        [Register ("startAutoFocus", "(Landroid/graphics/RectF;)V", "GetStartAutoFocus_Landroid_graphics_RectF_Handler")]
        public virtual unsafe void StartAutoFocus (global::Android.Graphics.RectF region)
        {
            // (Landroid/graphics/RectF;)V: one RectF and no result.
            const string __id = "startAutoFocus.(Landroid/graphics/RectF;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null region is sent as a Java null despite the non-nullable parameter.
                __args [0] = new JniArgumentValue ((region == null) ? IntPtr.Zero : ((global::Java.Lang.Object) region).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Keeps the RectF wrapper alive until Java has read it.
                global::System.GC.KeepAlive (region);
            }
        }

        /// <summary>
        /// Connector for the float-float overload of startAutoFocus.
        /// </summary>
        static Delegate GetStartAutoFocus_FFHandler ()
        {
            if (cb_startAutoFocus_FF == null)
                cb_startAutoFocus_FF = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float, float>) n_StartAutoFocus_FF);
            return cb_startAutoFocus_FF;
        }

        /// <summary>
        /// Forwards x and y from Java to the virtual StartAutoFocus(float, float).
        /// </summary>
        static void n_StartAutoFocus_FF (IntPtr jnienv, IntPtr native__this, float x, float y)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.StartAutoFocus (x, y);
        }

        /// <summary>
        /// Starts focus at a single point given as two floats; no region object is created on the
        /// managed side.
        /// </summary>
        [Register ("startAutoFocus", "(FF)V", "GetStartAutoFocus_FFHandler")]
        public virtual unsafe void StartAutoFocus (float x, float y)
        {
            // (FF)V: two floats in.
            const string __id = "startAutoFocus.(FF)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            // x goes in slot 0 and y in slot 1, in Java parameter order.
            __args [0] = new JniArgumentValue (x);
            __args [1] = new JniArgumentValue (y);
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// Connector for stopVideo.
        /// </summary>
        static Delegate GetStopVideoHandler ()
        {
            if (cb_stopVideo == null)
                cb_stopVideo = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StopVideo);
            return cb_stopVideo;
        }

        /// <summary>
        /// Runs the virtual StopVideo for a managed subclass.
        /// </summary>
        static void n_StopVideo (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.StopVideo ();
        }

        /// <summary>
        /// Forwards to Java stopVideo; the counterpart of the TakeVideo and TakeVideoSnapshot
        /// overloads.
        /// </summary>
        [Register ("stopVideo", "()V", "GetStopVideoHandler")]
        public virtual unsafe void StopVideo ()
        {
            const string __id = "stopVideo.()V";
            // No arguments, matching ()V.
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
        }

        /// <summary>
        /// Connector for takePicture.
        /// </summary>
        static Delegate GetTakePictureHandler ()
        {
            if (cb_takePicture == null)
                cb_takePicture = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_TakePicture);
            return cb_takePicture;
        }

        /// <summary>
        /// Runs the virtual TakePicture for a managed subclass.
        /// </summary>
        static void n_TakePicture (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.TakePicture ();
        }

        /// <summary>
        /// Forwards to Java takePicture and returns at once. No result comes back through this
        /// call; IsTakingPicture reports whether a capture is in progress.
        /// </summary>
        [Register ("takePicture", "()V", "GetTakePictureHandler")]
        public virtual unsafe void TakePicture ()
        {
            const string __id = "takePicture.()V";
            // No arguments, matching ()V.
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
        }

        /// <summary>
        /// Connector for takePictureSnapshot.
        /// </summary>
        static Delegate GetTakePictureSnapshotHandler ()
        {
            if (cb_takePictureSnapshot == null)
                cb_takePictureSnapshot = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_TakePictureSnapshot);
            return cb_takePictureSnapshot;
        }

        /// <summary>
        /// Runs the virtual TakePictureSnapshot for a managed subclass.
        /// </summary>
        static void n_TakePictureSnapshot (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.TakePictureSnapshot ();
        }

        /// <summary>
        /// Forwards to Java takePictureSnapshot; like TakePicture, it returns nothing through this
        /// call.
        /// </summary>
        [Register ("takePictureSnapshot", "()V", "GetTakePictureSnapshotHandler")]
        public virtual unsafe void TakePictureSnapshot ()
        {
            const string __id = "takePictureSnapshot.()V";
            // No arguments, matching ()V.
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
        }

        /// <summary>
        /// Connector for takeVideo(File).
        /// </summary>
        static Delegate GetTakeVideo_Ljava_io_File_Handler ()
        {
            if (cb_takeVideo_Ljava_io_File_ == null)
                cb_takeVideo_Ljava_io_File_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_TakeVideo_Ljava_io_File_);
            return cb_takeVideo_Ljava_io_File_;
        }

        /// <summary>
        /// Wraps the File and calls the single-argument virtual TakeVideo.
        /// </summary>
        static void n_TakeVideo_Ljava_io_File_ (IntPtr jnienv, IntPtr native__this, IntPtr native_file)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Java.IO.File? file = global::Java.Lang.Object.GetObject<global::Java.IO.File> (native_file, JniHandleOwnership.DoNotTransfer);
            __this.TakeVideo (file!);
        }

        /// <summary>
        /// Starts recording to a Java File. The C# overload is chosen by argument types: File or
        /// FileDescriptor, with or without an int.
        /// </summary>
        [Register ("takeVideo", "(Ljava/io/File;)V", "GetTakeVideo_Ljava_io_File_Handler")]
        public virtual unsafe void TakeVideo (global::Java.IO.File file)
        {
            // (Ljava/io/File;)V: one File and no result.
            const string __id = "takeVideo.(Ljava/io/File;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null file is sent as a Java null despite the non-nullable parameter.
                __args [0] = new JniArgumentValue ((file == null) ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Keeps the File wrapper alive for the call.
                global::System.GC.KeepAlive (file);
            }
        }

        /// <summary>
        /// Connector for takeVideo(File, int).
        /// </summary>
        static Delegate GetTakeVideo_Ljava_io_File_IHandler ()
        {
            if (cb_takeVideo_Ljava_io_File_I == null)
                cb_takeVideo_Ljava_io_File_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_TakeVideo_Ljava_io_File_I);
            return cb_takeVideo_Ljava_io_File_I;
        }

        /// <summary>
        /// Wraps the File and forwards it with durationMillis to the two-argument virtual overload.
        /// </summary>
        static void n_TakeVideo_Ljava_io_File_I (IntPtr jnienv, IntPtr native__this, IntPtr native_file, int durationMillis)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Java.IO.File? file = global::Java.Lang.Object.GetObject<global::Java.IO.File> (native_file, JniHandleOwnership.DoNotTransfer);
            __this.TakeVideo (file!, durationMillis);
        }

        /// <summary>
        /// Same as TakeVideo(File) but with an extra int; the parameter is named durationMillis.
        /// </summary>
        [Register ("takeVideo", "(Ljava/io/File;I)V", "GetTakeVideo_Ljava_io_File_IHandler")]
        public virtual unsafe void TakeVideo (global::Java.IO.File file, int durationMillis)
        {
            // (Ljava/io/File;I)V: a File and an int.
            const string __id = "takeVideo.(Ljava/io/File;I)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                // The file handle goes in slot 0.
                __args [0] = new JniArgumentValue ((file == null) ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
                // The int goes in slot 1 by value.
                __args [1] = new JniArgumentValue (durationMillis);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Only the File needs keeping alive, since the int was copied.
                global::System.GC.KeepAlive (file);
            }
        }

        /// <summary>
        /// Connector for takeVideo(FileDescriptor).
        /// </summary>
        static Delegate GetTakeVideo_Ljava_io_FileDescriptor_Handler ()
        {
            if (cb_takeVideo_Ljava_io_FileDescriptor_ == null)
                cb_takeVideo_Ljava_io_FileDescriptor_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_TakeVideo_Ljava_io_FileDescriptor_);
            return cb_takeVideo_Ljava_io_FileDescriptor_;
        }

        /// <summary>
        /// Wraps the FileDescriptor and calls the single-argument virtual overload.
        /// </summary>
        static void n_TakeVideo_Ljava_io_FileDescriptor_ (IntPtr jnienv, IntPtr native__this, IntPtr native_fileDescriptor)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Java.IO.FileDescriptor? fileDescriptor = global::Java.Lang.Object.GetObject<global::Java.IO.FileDescriptor> (native_fileDescriptor, JniHandleOwnership.DoNotTransfer);
            __this.TakeVideo (fileDescriptor!);
        }

        /// <summary>
        /// Starts recording to an already open Java FileDescriptor instead of a File path object.
        /// </summary>
        [Register ("takeVideo", "(Ljava/io/FileDescriptor;)V", "GetTakeVideo_Ljava_io_FileDescriptor_Handler")]
        public virtual unsafe void TakeVideo (global::Java.IO.FileDescriptor fileDescriptor)
        {
            // (Ljava/io/FileDescriptor;)V: one FileDescriptor.
            const string __id = "takeVideo.(Ljava/io/FileDescriptor;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null descriptor is sent as a Java null.
                __args [0] = new JniArgumentValue ((fileDescriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) fileDescriptor).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Keeps the FileDescriptor wrapper alive for the call.
                global::System.GC.KeepAlive (fileDescriptor);
            }
        }

        /// <summary>
        /// Connector for takeVideo(FileDescriptor, int).
        /// </summary>
        static Delegate GetTakeVideo_Ljava_io_FileDescriptor_IHandler ()
        {
            if (cb_takeVideo_Ljava_io_FileDescriptor_I == null)
                cb_takeVideo_Ljava_io_FileDescriptor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_TakeVideo_Ljava_io_FileDescriptor_I);
            return cb_takeVideo_Ljava_io_FileDescriptor_I;
        }

        /// <summary>
        /// Wraps the FileDescriptor and forwards it with durationMillis.
        /// </summary>
        static void n_TakeVideo_Ljava_io_FileDescriptor_I (IntPtr jnienv, IntPtr native__this, IntPtr native_fileDescriptor, int durationMillis)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Java.IO.FileDescriptor? fileDescriptor = global::Java.Lang.Object.GetObject<global::Java.IO.FileDescriptor> (native_fileDescriptor, JniHandleOwnership.DoNotTransfer);
            __this.TakeVideo (fileDescriptor!, durationMillis);
        }

        /// <summary>
        /// The FileDescriptor form of the overload that takes an int.
        /// </summary>
        [Register ("takeVideo", "(Ljava/io/FileDescriptor;I)V", "GetTakeVideo_Ljava_io_FileDescriptor_IHandler")]
        public virtual unsafe void TakeVideo (global::Java.IO.FileDescriptor fileDescriptor, int durationMillis)
        {
            // (Ljava/io/FileDescriptor;I)V: a FileDescriptor and an int.
            const string __id = "takeVideo.(Ljava/io/FileDescriptor;I)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                // The descriptor handle goes in slot 0.
                __args [0] = new JniArgumentValue ((fileDescriptor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) fileDescriptor).Handle);
                // The int goes in slot 1.
                __args [1] = new JniArgumentValue (durationMillis);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Only the descriptor wrapper needs keeping alive.
                global::System.GC.KeepAlive (fileDescriptor);
            }
        }

        /// <summary>
        /// Connector for takeVideoSnapshot(File).
        /// </summary>
        static Delegate GetTakeVideoSnapshot_Ljava_io_File_Handler ()
        {
            if (cb_takeVideoSnapshot_Ljava_io_File_ == null)
                cb_takeVideoSnapshot_Ljava_io_File_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_TakeVideoSnapshot_Ljava_io_File_);
            return cb_takeVideoSnapshot_Ljava_io_File_;
        }

        /// <summary>
        /// Wraps the File and calls the single-argument virtual TakeVideoSnapshot.
        /// </summary>
        static void n_TakeVideoSnapshot_Ljava_io_File_ (IntPtr jnienv, IntPtr native__this, IntPtr native_file)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Java.IO.File? file = global::Java.Lang.Object.GetObject<global::Java.IO.File> (native_file, JniHandleOwnership.DoNotTransfer);
            __this.TakeVideoSnapshot (file!);
        }

        /// <summary>
        /// Forwards to Java takeVideoSnapshot with a File; no FileDescriptor form exists for
        /// snapshots.
        /// </summary>
        [Register ("takeVideoSnapshot", "(Ljava/io/File;)V", "GetTakeVideoSnapshot_Ljava_io_File_Handler")]
        public virtual unsafe void TakeVideoSnapshot (global::Java.IO.File file)
        {
            // (Ljava/io/File;)V: one File.
            const string __id = "takeVideoSnapshot.(Ljava/io/File;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null file is sent as a Java null.
                __args [0] = new JniArgumentValue ((file == null) ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Keeps the File wrapper alive for the call.
                global::System.GC.KeepAlive (file);
            }
        }

        /// <summary>
        /// Connector for takeVideoSnapshot(File, int).
        /// </summary>
        static Delegate GetTakeVideoSnapshot_Ljava_io_File_IHandler ()
        {
            if (cb_takeVideoSnapshot_Ljava_io_File_I == null)
                cb_takeVideoSnapshot_Ljava_io_File_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_TakeVideoSnapshot_Ljava_io_File_I);
            return cb_takeVideoSnapshot_Ljava_io_File_I;
        }

        /// <summary>
        /// Wraps the File and forwards it with durationMillis.
        /// </summary>
        static void n_TakeVideoSnapshot_Ljava_io_File_I (IntPtr jnienv, IntPtr native__this, IntPtr native_file, int durationMillis)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Java.IO.File? file = global::Java.Lang.Object.GetObject<global::Java.IO.File> (native_file, JniHandleOwnership.DoNotTransfer);
            __this.TakeVideoSnapshot (file!, durationMillis);
        }

        /// <summary>
        /// The snapshot counterpart of TakeVideo(File, int).
        /// </summary>
        [Register ("takeVideoSnapshot", "(Ljava/io/File;I)V", "GetTakeVideoSnapshot_Ljava_io_File_IHandler")]
        public virtual unsafe void TakeVideoSnapshot (global::Java.IO.File file, int durationMillis)
        {
            // (Ljava/io/File;I)V: a File and an int.
            const string __id = "takeVideoSnapshot.(Ljava/io/File;I)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                // The file goes in slot 0.
                __args [0] = new JniArgumentValue ((file == null) ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
                // The int goes in slot 1.
                __args [1] = new JniArgumentValue (durationMillis);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Only the File wrapper needs keeping alive.
                global::System.GC.KeepAlive (file);
            }
        }

        /// <summary>
        /// Connector for toggleFacing; the delegate returns an object handle.
        /// </summary>
        static Delegate GetToggleFacingHandler ()
        {
            if (cb_toggleFacing == null)
                cb_toggleFacing = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ToggleFacing);
            return cb_toggleFacing;
        }

        /// <summary>
        /// Calls the virtual ToggleFacing and returns its Facing to Java as a new local reference.
        /// </summary>
        static IntPtr n_ToggleFacing (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Telvavo.Cameraview.CameraView __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.ToggleFacing ());
        }

        /// <summary>
        /// Forwards to Java toggleFacing and returns the Facing it reports. The Facing property can
        /// be read afterwards for the same value.
        /// </summary>
        [Register ("toggleFacing", "()Lcom/telvavo/cameraview/controls/Facing;", "GetToggleFacingHandler")]
        public virtual unsafe global::Com.Telvavo.Cameraview.Controls.Facing ToggleFacing ()
        {
            // ()Lcom/…/Facing;: no arguments, returning a Facing.
            const string __id = "toggleFacing.()Lcom/telvavo/cameraview/controls/Facing;";
            // No arguments are passed; the result is a local reference.
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            // GetObject consumes that local reference. A Java null would still give null despite
            // the !.
            return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Facing> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
        }

        /// <summary>
        /// The member table that every call above goes through. It is bound to the JNI class name
        /// "com/telvavo/cameraview/CameraView" and to typeof(CameraView), so both must stay in step
        /// with the Register attribute on the class.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/CameraView", typeof (CameraView));
    }
}
