/*
 * Exposes a Java camera engine class to managed code and lets managed subclasses supply its
 * abstract operations. Calls run in two directions. Managed callers reach Java through the shared
 * _members table, which reads Java static fields and invokes Java methods by name and JNI
 * signature. Java calls on an instance backed by a managed subclass arrive at static n_ methods,
 * which find the managed peer and forward to the abstract or virtual member; each n_ method is
 * handed to the runtime by a Get…Handler method that builds its delegate once and keeps it in a
 * cb_ field. The nested ICallback interface and ICallbackInvoker carry engine events out to a Java
 * callback object.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Engine
{
    /// <summary>
    /// Binds this managed type to the existing Java class
    /// com/telvavo/cameraview/engine/CameraEngine. DoNotGenerateAcw stops the build from emitting
    /// a Java wrapper class for it, so the Java class itself must be present in the app. Managed
    /// subclasses supply the abstract members, and Java calls to them enter through the static n_
    /// methods below.
    /// </summary>
    [Register ("com/telvavo/cameraview/engine/CameraEngine", DoNotGenerateAcw = true)]
    public abstract class CameraEngine : Java.Lang.Object, Com.Telvavo.Cameraview.Picture.PictureRecorder.IPictureResultListener, Com.Telvavo.Cameraview.Preview.CameraPreview.ISurfaceCallback, Com.Telvavo.Cameraview.Video.VideoRecorder.IVideoResultListener
    {
        /// <summary>
        /// Shared by all instances: it holds the JNI class for
        /// com/telvavo/cameraview/engine/CameraEngine and resolves fields and methods from the
        /// string keys used below, each of which joins a Java member name to its JNI signature,
        /// such as getState with its descriptor.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/CameraEngine", typeof (CameraEngine));

        /// <summary>
        /// Delegate for Java's getAngles; it stays null until GetGetAnglesHandler first runs.
        /// Keeping it in a static field holds the delegate reachable for as long as native code may
        /// call through it. The fields that follow serve the other Java methods a managed subclass
        /// can override, one field per method.
        /// </summary>
        static Delegate cb_getAngles;
        static Delegate cb_getAudio;
        /// <summary>
        /// A setter's field name repeats the JNI parameter type from its signature. Here that is an
        /// Audio object, written as L, the class path and an underscore.
        /// </summary>
        static Delegate cb_setAudio_Lcom_telvavo_cameraview_controls_Audio_;
        static Delegate cb_getAudioBitRate;
        /// <summary>
        /// The _I suffix marks a JNI int parameter, as in the setAudioBitRate descriptor (I)V.
        /// </summary>
        static Delegate cb_setAudioBitRate_I;
        static Delegate cb_getAudioCodec;
        static Delegate cb_setAudioCodec_Lcom_telvavo_cameraview_controls_AudioCodec_;
        static Delegate cb_getAutoFocusResetDelay;
        /// <summary>
        /// The _J suffix marks a JNI long parameter, matching setAutoFocusResetDelay's (J)V.
        /// </summary>
        static Delegate cb_setAutoFocusResetDelay_J;
        static Delegate cb_getCameraOptions;
        static Delegate cb_getExposureCorrectionValue;
        static Delegate cb_getFacing;
        static Delegate cb_setFacing_Lcom_telvavo_cameraview_controls_Facing_;
        static Delegate cb_getFlash;
        static Delegate cb_getFrameManager;
        static Delegate cb_getFrameProcessingFormat;
        static Delegate cb_getFrameProcessingMaxHeight;
        static Delegate cb_setFrameProcessingMaxHeight_I;
        static Delegate cb_getFrameProcessingMaxWidth;
        static Delegate cb_setFrameProcessingMaxWidth_I;
        static Delegate cb_getFrameProcessingPoolSize;
        static Delegate cb_setFrameProcessingPoolSize_I;
        static Delegate cb_hasFrameProcessors;
        static Delegate cb_getHdr;
        static Delegate cb_isTakingPicture;
        static Delegate cb_isTakingVideo;
        static Delegate cb_getLocation;
        static Delegate cb_getMode;
        static Delegate cb_setMode_Lcom_telvavo_cameraview_controls_Mode_;
        static Delegate cb_getOverlay;
        static Delegate cb_setOverlay_Lcom_telvavo_cameraview_overlay_Overlay_;
        static Delegate cb_getPictureFormat;
        static Delegate cb_getPictureMetering;
        /// <summary>
        /// The _Z suffix marks a JNI boolean parameter, as in setPictureMetering's (Z)V.
        /// </summary>
        static Delegate cb_setPictureMetering_Z;
        static Delegate cb_getPictureSizeSelector;
        static Delegate cb_setPictureSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_;
        static Delegate cb_getPictureSnapshotMetering;
        static Delegate cb_setPictureSnapshotMetering_Z;
        static Delegate cb_getPreview;
        static Delegate cb_setPreview_Lcom_telvavo_cameraview_preview_CameraPreview_;
        static Delegate cb_getPreviewFrameRate;
        static Delegate cb_getPreviewFrameRateExact;
        static Delegate cb_setPreviewFrameRateExact_Z;
        static Delegate cb_getPreviewStreamSizeSelector;
        static Delegate cb_setPreviewStreamSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_;
        static Delegate cb_getSnapshotMaxHeight;
        static Delegate cb_setSnapshotMaxHeight_I;
        static Delegate cb_getSnapshotMaxWidth;
        static Delegate cb_setSnapshotMaxWidth_I;
        static Delegate cb_getVideoBitRate;
        static Delegate cb_setVideoBitRate_I;
        static Delegate cb_getVideoCodec;
        static Delegate cb_setVideoCodec_Lcom_telvavo_cameraview_controls_VideoCodec_;
        static Delegate cb_getVideoMaxDuration;
        static Delegate cb_setVideoMaxDuration_I;
        static Delegate cb_getVideoMaxSize;
        static Delegate cb_setVideoMaxSize_J;
        static Delegate cb_getVideoSizeSelector;
        static Delegate cb_setVideoSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_;
        static Delegate cb_getWhiteBalance;
        static Delegate cb_getZoomValue;
        /// <summary>
        /// collectCameraInfo is protected on the managed side, but Java still calls it through the
        /// delegate kept here.
        /// </summary>
        static Delegate cb_collectCameraInfo_Lcom_telvavo_cameraview_controls_Facing_;
        /// <summary>
        /// destroy, like restart, start and stop below, has a managed body as well as a handler.
        /// Its delegate is only used when Java calls into a managed override.
        /// </summary>
        static Delegate cb_destroy_Z;
        static Delegate cb_getPictureSize_Lcom_telvavo_cameraview_engine_offset_Reference_;
        static Delegate cb_getPreviewStreamSize_Lcom_telvavo_cameraview_engine_offset_Reference_;
        static Delegate cb_getUncroppedSnapshotSize_Lcom_telvavo_cameraview_engine_offset_Reference_;
        static Delegate cb_getVideoSize_Lcom_telvavo_cameraview_engine_offset_Reference_;
        /// <summary>
        /// Delegates for the six protected lifecycle hooks. These are the start and stop steps for
        /// bind, engine and preview, and each returns a Task to Java.
        /// </summary>
        static Delegate cb_onStartBind;
        static Delegate cb_onStartEngine;
        static Delegate cb_onStartPreview;
        static Delegate cb_onStopBind;
        static Delegate cb_onStopEngine;
        static Delegate cb_onStopPreview;
        static Delegate cb_restart;
        static Delegate cb_restartBind;
        static Delegate cb_restartPreview;
        /// <summary>
        /// The Farray fragments mark array parameters: a float array and a PointF array, followed
        /// by a boolean.
        /// </summary>
        static Delegate cb_setExposureCorrection_FarrayFarrayLandroid_graphics_PointF_Z;
        static Delegate cb_setFlash_Lcom_telvavo_cameraview_controls_Flash_;
        static Delegate cb_setFrameProcessingFormat_I;
        static Delegate cb_setHasFrameProcessors_Z;
        static Delegate cb_setHdr_Lcom_telvavo_cameraview_controls_Hdr_;
        static Delegate cb_setLocation_Landroid_location_Location_;
        static Delegate cb_setPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_;
        static Delegate cb_setPlaySounds_Z;
        static Delegate cb_setPreviewFrameRate_F;
        static Delegate cb_setWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_;
        static Delegate cb_setZoom_FarrayLandroid_graphics_PointF_Z;
        /// <summary>
        /// start takes no arguments, so its field has no suffix; stop_Z below takes one boolean.
        /// </summary>
        static Delegate cb_start;
        static Delegate cb_startAutoFocus_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_metering_MeteringRegions_Landroid_graphics_PointF_;
        static Delegate cb_stop_Z;
        static Delegate cb_stopVideo;
        /// <summary>
        /// The capture methods take a PictureResult$Stub or VideoResult$Stub, written in the field
        /// name with the $ turned into an underscore.
        /// </summary>
        static Delegate cb_takePicture_Lcom_telvavo_cameraview_PictureResult_Stub_;
        static Delegate cb_takePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_;
        static Delegate cb_takeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_io_File_Ljava_io_FileDescriptor_;
        static Delegate cb_takeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_io_File_;
        /// <summary>
        /// Delegates for the listener callbacks onPictureResult, onPictureShutter, onSurfaceChanged
        /// and the video recording events. Java delivers results to the engine through these.
        /// </summary>
        static Delegate cb_onPictureResult_Lcom_telvavo_cameraview_PictureResult_Stub_Ljava_lang_Exception_;
        static Delegate cb_onPictureShutter_Z;
        static Delegate cb_onSurfaceChanged;
        static Delegate cb_onVideoRecordingEnd;
        static Delegate cb_onVideoRecordingStart;
        static Delegate cb_onVideoResult_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_lang_Exception_;

        /// <summary>
        /// Reads the Java static field LOG on each access; nothing is cached on the managed side.
        /// TransferLocalRef hands the local reference from the field read to the wrapper lookup,
        /// which releases it after finding or creating the CameraLogger peer.
        /// </summary>
        [Register ("LOG")]
        protected static CameraLogger Log {
            get {
                const string __id = "LOG.Lcom/telvavo/cameraview/CameraLogger;";
                var __v = _members.StaticFields.GetObjectValue (__id);
                return Java.Lang.Object.GetObject<CameraLogger> (__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Converts the Java TAG string to a managed string on each read. TransferLocalRef lets the
        /// conversion delete the local reference, so repeated reads do not pile up local references
        /// in the current JNI frame.
        /// </summary>
        [Register ("TAG")]
        protected static string Tag {
            get {
                const string __id = "TAG.Ljava/lang/String;";
                var __v = _members.StaticFields.GetObjectValue (__id);
                return JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Raw JNI handle of the Java class, borrowed from _members and internal so other types in
        /// the assembly can use it. Callers must not delete it, because _members owns it.
        /// </summary>
        internal static IntPtr class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        [System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
        protected override Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used by the runtime to wrap a Java object that already exists, and by subclass
        /// constructors with the same parameters. transfer says whether this peer takes over the
        /// given reference or leaves it with the caller.
        /// </summary>
        protected CameraEngine (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Creates the Java object for a managed subclass and passes callback to the Java
        /// constructor. The base call starts with no handle, so the Java instance is made in the
        /// body. When Java created the object first and the runtime is attaching this peer to it,
        /// Handle is already set and the body returns at once.
        /// </summary>
        [Register (".ctor", "(Lcom/telvavo/cameraview/engine/CameraEngine$Callback;)V", "")]
        protected unsafe CameraEngine (CameraEngine.ICallback callback) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // The JNI constructor descriptor: one CameraEngine$Callback argument and a void
            // return.
            const string __id = "(Lcom/telvavo/cameraview/engine/CameraEngine$Callback;)V";

            // A non-zero handle here means the object was bound before this body ran. Creating a
            // second Java object at this point would leave the first without its peer.
            if (Handle != IntPtr.Zero)
                return;

            try {
                // One JNI argument slot, allocated on the stack because it is only needed for the
                // duration of the two create calls.
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null callback is passed as a null Java reference. Otherwise the explicit cast
                // requires callback to be a Java.Lang.Object, and any other ICallback
                // implementation throws InvalidCastException here; the finally block still runs in
                // that case.
                __args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((Java.Lang.Object) callback).Handle);
                // Passing GetType() makes the new object an instance of the subclass's own Java
                // class rather than of CameraEngine. This matters because CameraEngine is
                // abstract.
                var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
                // The handle is attached to this peer before FinishCreateInstance runs. Java code
                // executed by the constructor can then find this peer if it calls an overridden
                // method, instead of getting a fresh wrapper.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance (__id, this, __args);
            } finally {
                // Keeps the callback wrapper reachable until both JNI calls have used its handle.
                // Without this, the collector could reclaim it while Java is still reading the
                // handle.
                GC.KeepAlive (callback);
            }
        }

        /// <summary>
        /// Read-only from Java: getAngles has a handler and no setter exists. The value a subclass
        /// returns is sent back to Java by n_GetAngles as a new local reference.
        /// </summary>
        public abstract Com.Telvavo.Cameraview.Engine.Offset.Angles Angles {
            [Register ("getAngles", "()Lcom/telvavo/cameraview/engine/offset/Angles;", "GetGetAnglesHandler")]
            get;
        }

        /// <summary>
        /// Both accessors are reachable from Java, getAudio through n_GetAudio and setAudio through
        /// n_SetAudio…. A subclass has to implement the pair so that what Java sets can be read
        /// back consistently.
        /// </summary>
        public abstract Com.Telvavo.Cameraview.Controls.Audio Audio {
            [Register ("getAudio", "()Lcom/telvavo/cameraview/controls/Audio;", "GetGetAudioHandler")]
            get;
            [Register ("setAudio", "(Lcom/telvavo/cameraview/controls/Audio;)V", "GetSetAudio_Lcom_telvavo_cameraview_controls_Audio_Handler")]
            set;
        }

        /// <summary>
        /// Carried as a JNI int in both directions, so neither handler does any reference handling.
        /// Any int, including zero or a negative number, is forwarded to the subclass unchanged.
        /// </summary>
        public abstract int AudioBitRate {
            [Register ("getAudioBitRate", "()I", "GetGetAudioBitRateHandler")]
            get;
            [Register ("setAudioBitRate", "(I)V", "GetSetAudioBitRate_IHandler")]
            set;
        }

        /// <summary>
        /// The setter receives a managed AudioCodec wrapper that its n_ handler looks up without
        /// taking ownership of Java's reference.
        /// </summary>
        public abstract Com.Telvavo.Cameraview.Controls.AudioCodec AudioCodec {
            [Register ("getAudioCodec", "()Lcom/telvavo/cameraview/controls/AudioCodec;", "GetGetAudioCodecHandler")]
            get;
            [Register ("setAudioCodec", "(Lcom/telvavo/cameraview/controls/AudioCodec;)V", "GetSetAudioCodec_Lcom_telvavo_cameraview_controls_AudioCodec_Handler")]
            set;
        }

        /// <summary>
        /// A JNI long (J), held as a 64-bit C# long with no conversion on the way in or out.
        /// </summary>
        public abstract long AutoFocusResetDelay {
            [Register ("getAutoFocusResetDelay", "()J", "GetGetAutoFocusResetDelayHandler")]
            get;
            [Register ("setAutoFocusResetDelay", "(J)V", "GetSetAutoFocusResetDelay_JHandler")]
            set;
        }

        /// <summary>
        /// Getter only. Java reads it through n_GetCameraOptions, which returns the subclass's
        /// object as a fresh local reference.
        /// </summary>
        public abstract CameraOptions CameraOptions {
            [Register ("getCameraOptions", "()Lcom/telvavo/cameraview/CameraOptions;", "GetGetCameraOptionsHandler")]
            get;
        }

        /// <summary>
        /// This property has no setter. SetExposureCorrection, which takes a float, two arrays and
        /// a flag, is the exposure member that accepts a value.
        /// </summary>
        public abstract float ExposureCorrectionValue {
            [Register ("getExposureCorrectionValue", "()F", "GetGetExposureCorrectionValueHandler")]
            get;
        }

        /// <summary>
        /// Get and set are both exposed to Java. The same Facing type is also the argument of
        /// CollectCameraInfo.
        /// </summary>
        public abstract Com.Telvavo.Cameraview.Controls.Facing Facing {
            [Register ("getFacing", "()Lcom/telvavo/cameraview/controls/Facing;", "GetGetFacingHandler")]
            get;
            [Register ("setFacing", "(Lcom/telvavo/cameraview/controls/Facing;)V", "GetSetFacing_Lcom_telvavo_cameraview_controls_Facing_Handler")]
            set;
        }

        /// <summary>
        /// Read-only here; a new value arrives through SetFlash, a separate abstract method with
        /// its own handler.
        /// </summary>
        public abstract Com.Telvavo.Cameraview.Controls.Flash Flash {
            [Register ("getFlash", "()Lcom/telvavo/cameraview/controls/Flash;", "GetGetFlashHandler")]
            get;
        }

        /// <summary>
        /// Getter only. n_GetFrameManager passes whatever the subclass returns straight to Java.
        /// </summary>
        public abstract Com.Telvavo.Cameraview.Frame.FrameManager FrameManager {
            [Register ("getFrameManager", "()Lcom/telvavo/cameraview/frame/FrameManager;", "GetGetFrameManagerHandler")]
            get;
        }

        /// <summary>
        /// Reported as a plain int. Changes go through SetFrameProcessingFormat, so a subclass
        /// implements the read and the write in two separate members.
        /// </summary>
        public abstract int FrameProcessingFormat {
            [Register ("getFrameProcessingFormat", "()I", "GetGetFrameProcessingFormatHandler")]
            get;
        }

        /// <summary>
        /// Int in both directions. The width counterpart follows, and both reach the subclass
        /// unchanged from Java.
        /// </summary>
        public abstract int FrameProcessingMaxHeight {
            [Register ("getFrameProcessingMaxHeight", "()I", "GetGetFrameProcessingMaxHeightHandler")]
            get;
            [Register ("setFrameProcessingMaxHeight", "(I)V", "GetSetFrameProcessingMaxHeight_IHandler")]
            set;
        }

        /// <summary>
        /// Paired with FrameProcessingMaxHeight. The handlers pass any int value through without
        /// checking it.
        /// </summary>
        public abstract int FrameProcessingMaxWidth {
            [Register ("getFrameProcessingMaxWidth", "()I", "GetGetFrameProcessingMaxWidthHandler")]
            get;
            [Register ("setFrameProcessingMaxWidth", "(I)V", "GetSetFrameProcessingMaxWidth_IHandler")]
            set;
        }

        /// <summary>
        /// Int get and set for the frame pool size. No range is enforced on the managed side.
        /// </summary>
        public abstract int FrameProcessingPoolSize {
            [Register ("getFrameProcessingPoolSize", "()I", "GetGetFrameProcessingPoolSizeHandler")]
            get;
            [Register ("setFrameProcessingPoolSize", "(I)V", "GetSetFrameProcessingPoolSize_IHandler")]
            set;
        }

        /// <summary>
        /// The Java name is hasFrameProcessors, not a get-prefixed name; the value is changed
        /// through SetHasFrameProcessors.
        /// </summary>
        public abstract bool HasFrameProcessors {
            [Register ("hasFrameProcessors", "()Z", "GetHasFrameProcessorsHandler")]
            get;
        }

        /// <summary>
        /// Read-only here; SetHdr carries new values.
        /// </summary>
        public abstract Com.Telvavo.Cameraview.Controls.Hdr Hdr {
            [Register ("getHdr", "()Lcom/telvavo/cameraview/controls/Hdr;", "GetGetHdrHandler")]
            get;
        }

        /// <summary>
        /// Boolean query through isTakingPicture. It has no setter, so the subclass decides the
        /// value.
        /// </summary>
        public abstract bool IsTakingPicture {
            [Register ("isTakingPicture", "()Z", "GetIsTakingPictureHandler")]
            get;
        }

        /// <summary>
        /// Boolean query through isTakingVideo, the video counterpart of IsTakingPicture.
        /// </summary>
        public abstract bool IsTakingVideo {
            [Register ("isTakingVideo", "()Z", "GetIsTakingVideoHandler")]
            get;
        }

        /// <summary>
        /// Read-only here; SetLocation carries new values, which arrive as
        /// android.location.Location wrappers.
        /// </summary>
        public abstract Android.Locations.Location Location {
            [Register ("getLocation", "()Landroid/location/Location;", "GetGetLocationHandler")]
            get;
        }

        /// <summary>
        /// Get and set are both reachable from Java through their handlers.
        /// </summary>
        public abstract Com.Telvavo.Cameraview.Controls.Mode Mode {
            [Register ("getMode", "()Lcom/telvavo/cameraview/controls/Mode;", "GetGetModeHandler")]
            get;
            [Register ("setMode", "(Lcom/telvavo/cameraview/controls/Mode;)V", "GetSetMode_Lcom_telvavo_cameraview_controls_Mode_Handler")]
            set;
        }

        /// <summary>
        /// Typed as the IOverlay interface, so n_SetOverlay… obtains its argument as that interface
        /// rather than as a concrete class.
        /// </summary>
        public abstract Com.Telvavo.Cameraview.Overlay.IOverlay Overlay {
            [Register ("getOverlay", "()Lcom/telvavo/cameraview/overlay/Overlay;", "GetGetOverlayHandler")]
            get;
            [Register ("setOverlay", "(Lcom/telvavo/cameraview/overlay/Overlay;)V", "GetSetOverlay_Lcom_telvavo_cameraview_overlay_Overlay_Handler")]
            set;
        }

        /// <summary>
        /// Read-only here; SetPictureFormat carries new values.
        /// </summary>
        public abstract Com.Telvavo.Cameraview.Controls.PictureFormat PictureFormat {
            [Register ("getPictureFormat", "()Lcom/telvavo/cameraview/controls/PictureFormat;", "GetGetPictureFormatHandler")]
            get;
        }

        /// <summary>
        /// JNI boolean (Z) in both directions.
        /// </summary>
        public abstract bool PictureMetering {
            [Register ("getPictureMetering", "()Z", "GetGetPictureMeteringHandler")]
            get;
            [Register ("setPictureMetering", "(Z)V", "GetSetPictureMetering_ZHandler")]
            set;
        }

        /// <summary>
        /// The same ISizeSelector type serves the picture, preview-stream and video selectors. Each
        /// has its own accessor pair and its own handlers.
        /// </summary>
        public abstract Com.Telvavo.Cameraview.Size.ISizeSelector PictureSizeSelector {
            [Register ("getPictureSizeSelector", "()Lcom/telvavo/cameraview/size/SizeSelector;", "GetGetPictureSizeSelectorHandler")]
            get;
            [Register ("setPictureSizeSelector", "(Lcom/telvavo/cameraview/size/SizeSelector;)V", "GetSetPictureSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_Handler")]
            set;
        }

        /// <summary>
        /// The snapshot counterpart of PictureMetering, also a JNI boolean get and set.
        /// </summary>
        public abstract bool PictureSnapshotMetering {
            [Register ("getPictureSnapshotMetering", "()Z", "GetGetPictureSnapshotMeteringHandler")]
            get;
            [Register ("setPictureSnapshotMetering", "(Z)V", "GetSetPictureSnapshotMetering_ZHandler")]
            set;
        }

        /// <summary>
        /// The preview object. CameraEngine itself implements CameraPreview's ISurfaceCallback,
        /// declared on the class.
        /// </summary>
        public abstract Com.Telvavo.Cameraview.Preview.CameraPreview Preview {
            [Register ("getPreview", "()Lcom/telvavo/cameraview/preview/CameraPreview;", "GetGetPreviewHandler")]
            get;
            [Register ("setPreview", "(Lcom/telvavo/cameraview/preview/CameraPreview;)V", "GetSetPreview_Lcom_telvavo_cameraview_preview_CameraPreview_Handler")]
            set;
        }

        /// <summary>
        /// Float, read-only here. Values are set through SetPreviewFrameRate.
        /// </summary>
        public abstract float PreviewFrameRate {
            [Register ("getPreviewFrameRate", "()F", "GetGetPreviewFrameRateHandler")]
            get;
        }

        /// <summary>
        /// Boolean get and set that sits alongside the frame-rate value.
        /// </summary>
        public abstract bool PreviewFrameRateExact {
            [Register ("getPreviewFrameRateExact", "()Z", "GetGetPreviewFrameRateExactHandler")]
            get;
            [Register ("setPreviewFrameRateExact", "(Z)V", "GetSetPreviewFrameRateExact_ZHandler")]
            set;
        }

        /// <summary>
        /// Selector for the preview stream size, exposed to Java through
        /// getPreviewStreamSizeSelector and setPreviewStreamSizeSelector.
        /// </summary>
        public abstract Com.Telvavo.Cameraview.Size.ISizeSelector PreviewStreamSizeSelector {
            [Register ("getPreviewStreamSizeSelector", "()Lcom/telvavo/cameraview/size/SizeSelector;", "GetGetPreviewStreamSizeSelectorHandler")]
            get;
            [Register ("setPreviewStreamSizeSelector", "(Lcom/telvavo/cameraview/size/SizeSelector;)V", "GetSetPreviewStreamSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_Handler")]
            set;
        }

        /// <summary>
        /// Int get and set. The width counterpart follows, and neither value is validated by the
        /// handlers.
        /// </summary>
        public abstract int SnapshotMaxHeight {
            [Register ("getSnapshotMaxHeight", "()I", "GetGetSnapshotMaxHeightHandler")]
            get;
            [Register ("setSnapshotMaxHeight", "(I)V", "GetSetSnapshotMaxHeight_IHandler")]
            set;
        }

        /// <summary>
        /// Paired with SnapshotMaxHeight, with the same pass-through handling.
        /// </summary>
        public abstract int SnapshotMaxWidth {
            [Register ("getSnapshotMaxWidth", "()I", "GetGetSnapshotMaxWidthHandler")]
            get;
            [Register ("setSnapshotMaxWidth", "(I)V", "GetSetSnapshotMaxWidth_IHandler")]
            set;
        }

        /// <summary>
        /// Int get and set, handled like AudioBitRate.
        /// </summary>
        public abstract int VideoBitRate {
            [Register ("getVideoBitRate", "()I", "GetGetVideoBitRateHandler")]
            get;
            [Register ("setVideoBitRate", "(I)V", "GetSetVideoBitRate_IHandler")]
            set;
        }

        /// <summary>
        /// Codec get and set. The setter's argument is looked up without taking ownership of Java's
        /// reference.
        /// </summary>
        public abstract Com.Telvavo.Cameraview.Controls.VideoCodec VideoCodec {
            [Register ("getVideoCodec", "()Lcom/telvavo/cameraview/controls/VideoCodec;", "GetGetVideoCodecHandler")]
            get;
            [Register ("setVideoCodec", "(Lcom/telvavo/cameraview/controls/VideoCodec;)V", "GetSetVideoCodec_Lcom_telvavo_cameraview_controls_VideoCodec_Handler")]
            set;
        }

        public abstract int VideoMaxDuration {
            [Register ("getVideoMaxDuration", "()I", "GetGetVideoMaxDurationHandler")]
            get;
            [Register ("setVideoMaxDuration", "(I)V", "GetSetVideoMaxDuration_IHandler")]
            set;
        }

        /// <summary>
        /// JNI long (J) get and set.
        /// </summary>
        public abstract long VideoMaxSize {
            [Register ("getVideoMaxSize", "()J", "GetGetVideoMaxSizeHandler")]
            get;
            [Register ("setVideoMaxSize", "(J)V", "GetSetVideoMaxSize_JHandler")]
            set;
        }

        /// <summary>
        /// The video counterpart of the picture and preview-stream selectors.
        /// </summary>
        public abstract Com.Telvavo.Cameraview.Size.ISizeSelector VideoSizeSelector {
            [Register ("getVideoSizeSelector", "()Lcom/telvavo/cameraview/size/SizeSelector;", "GetGetVideoSizeSelectorHandler")]
            get;
            [Register ("setVideoSizeSelector", "(Lcom/telvavo/cameraview/size/SizeSelector;)V", "GetSetVideoSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_Handler")]
            set;
        }

        /// <summary>
        /// Read-only here; SetWhiteBalance carries new values.
        /// </summary>
        public abstract Com.Telvavo.Cameraview.Controls.WhiteBalance WhiteBalance {
            [Register ("getWhiteBalance", "()Lcom/telvavo/cameraview/controls/WhiteBalance;", "GetGetWhiteBalanceHandler")]
            get;
        }

        /// <summary>
        /// Float, read-only here. SetZoom, which also takes a PointF array and a flag, is the zoom
        /// member that accepts a value.
        /// </summary>
        public abstract float ZoomValue {
            [Register ("getZoomValue", "()F", "GetGetZoomValueHandler")]
            get;
        }

        /// <summary>
        /// Protected and abstract: only subclasses implement it, and Java calls it through
        /// n_CollectCameraInfo…. The boolean result goes back to Java as a JNI boolean.
        /// </summary>
        [Register ("collectCameraInfo", "(Lcom/telvavo/cameraview/controls/Facing;)Z", "GetCollectCameraInfo_Lcom_telvavo_cameraview_controls_Facing_Handler")]
        protected abstract bool CollectCameraInfo (Com.Telvavo.Cameraview.Controls.Facing p0);

        /// <summary>
        /// One of four size queries with the same shape. Each takes a Reference from the offset
        /// package, and the returned Size goes back to Java as a new local reference.
        /// </summary>
        [Register ("getPictureSize", "(Lcom/telvavo/cameraview/engine/offset/Reference;)Lcom/telvavo/cameraview/size/Size;", "GetGetPictureSize_Lcom_telvavo_cameraview_engine_offset_Reference_Handler")]
        public abstract Com.Telvavo.Cameraview.Size.Size GetPictureSize (Com.Telvavo.Cameraview.Engine.Offset.Reference p0);

        /// <summary>
        /// The same shape as GetPictureSize, for the preview stream.
        /// </summary>
        [Register ("getPreviewStreamSize", "(Lcom/telvavo/cameraview/engine/offset/Reference;)Lcom/telvavo/cameraview/size/Size;", "GetGetPreviewStreamSize_Lcom_telvavo_cameraview_engine_offset_Reference_Handler")]
        public abstract Com.Telvavo.Cameraview.Size.Size GetPreviewStreamSize (Com.Telvavo.Cameraview.Engine.Offset.Reference p0);

        /// <summary>
        /// The same shape, for the uncropped snapshot size.
        /// </summary>
        [Register ("getUncroppedSnapshotSize", "(Lcom/telvavo/cameraview/engine/offset/Reference;)Lcom/telvavo/cameraview/size/Size;", "GetGetUncroppedSnapshotSize_Lcom_telvavo_cameraview_engine_offset_Reference_Handler")]
        public abstract Com.Telvavo.Cameraview.Size.Size GetUncroppedSnapshotSize (Com.Telvavo.Cameraview.Engine.Offset.Reference p0);

        /// <summary>
        /// The same shape, for the video size.
        /// </summary>
        [Register ("getVideoSize", "(Lcom/telvavo/cameraview/engine/offset/Reference;)Lcom/telvavo/cameraview/size/Size;", "GetGetVideoSize_Lcom_telvavo_cameraview_engine_offset_Reference_Handler")]
        public abstract Com.Telvavo.Cameraview.Size.Size GetVideoSize (Com.Telvavo.Cameraview.Engine.Offset.Reference p0);

        /// <summary>
        /// Protected lifecycle hook returning a Task from the com.google.android.gms.tasks API.
        /// Java receives the Task through n_OnStartBind; OnStopBind is its stop counterpart.
        /// </summary>
        [Register ("onStartBind", "()Lcom/google/android/gms/tasks/Task;", "GetOnStartBindHandler")]
        protected abstract Android.Gms.Tasks.Task OnStartBind ();

        /// <summary>
        /// Start hook for the engine step, with OnStopEngine as its counterpart; its Task is
        /// returned to Java unchanged.
        /// </summary>
        [Register ("onStartEngine", "()Lcom/google/android/gms/tasks/Task;", "GetOnStartEngineHandler")]
        protected abstract Android.Gms.Tasks.Task OnStartEngine ();

        /// <summary>
        /// Start hook for the preview step, with OnStopPreview as its counterpart.
        /// </summary>
        [Register ("onStartPreview", "()Lcom/google/android/gms/tasks/Task;", "GetOnStartPreviewHandler")]
        protected abstract Android.Gms.Tasks.Task OnStartPreview ();

        /// <summary>
        /// Stop counterpart of OnStartBind.
        /// </summary>
        [Register ("onStopBind", "()Lcom/google/android/gms/tasks/Task;", "GetOnStopBindHandler")]
        protected abstract Android.Gms.Tasks.Task OnStopBind ();

        /// <summary>
        /// Stop counterpart of OnStartEngine.
        /// </summary>
        [Register ("onStopEngine", "()Lcom/google/android/gms/tasks/Task;", "GetOnStopEngineHandler")]
        protected abstract Android.Gms.Tasks.Task OnStopEngine ();

        /// <summary>
        /// Stop counterpart of OnStartPreview.
        /// </summary>
        [Register ("onStopPreview", "()Lcom/google/android/gms/tasks/Task;", "GetOnStopPreviewHandler")]
        protected abstract Android.Gms.Tasks.Task OnStopPreview ();

        /// <summary>
        /// The two arrays cross as copies. Any element the override writes into p1 or p2 is copied
        /// back into the Java arrays by the handler after the call, so the Java caller sees the
        /// change.
        /// </summary>
        [Register ("setExposureCorrection", "(F[F[Landroid/graphics/PointF;Z)V", "GetSetExposureCorrection_FarrayFarrayLandroid_graphics_PointF_ZHandler")]
        public abstract void SetExposureCorrection (float p0, float[] p1, Android.Graphics.PointF[] p2, bool p3);

        /// <summary>
        /// Write side of the read-only Flash property.
        /// </summary>
        [Register ("setFlash", "(Lcom/telvavo/cameraview/controls/Flash;)V", "GetSetFlash_Lcom_telvavo_cameraview_controls_Flash_Handler")]
        public abstract void SetFlash (Com.Telvavo.Cameraview.Controls.Flash p0);

        /// <summary>
        /// Write side of FrameProcessingFormat; the int is forwarded unchanged.
        /// </summary>
        [Register ("setFrameProcessingFormat", "(I)V", "GetSetFrameProcessingFormat_IHandler")]
        public abstract void SetFrameProcessingFormat (int p0);

        /// <summary>
        /// Write side of HasFrameProcessors.
        /// </summary>
        [Register ("setHasFrameProcessors", "(Z)V", "GetSetHasFrameProcessors_ZHandler")]
        public abstract void SetHasFrameProcessors (bool p0);

        /// <summary>
        /// Write side of the read-only Hdr property.
        /// </summary>
        [Register ("setHdr", "(Lcom/telvavo/cameraview/controls/Hdr;)V", "GetSetHdr_Lcom_telvavo_cameraview_controls_Hdr_Handler")]
        public abstract void SetHdr (Com.Telvavo.Cameraview.Controls.Hdr p0);

        /// <summary>
        /// Write side of the read-only Location property.
        /// </summary>
        [Register ("setLocation", "(Landroid/location/Location;)V", "GetSetLocation_Landroid_location_Location_Handler")]
        public abstract void SetLocation (Android.Locations.Location p0);

        /// <summary>
        /// Write side of the read-only PictureFormat property.
        /// </summary>
        [Register ("setPictureFormat", "(Lcom/telvavo/cameraview/controls/PictureFormat;)V", "GetSetPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_Handler")]
        public abstract void SetPictureFormat (Com.Telvavo.Cameraview.Controls.PictureFormat p0);

        /// <summary>
        /// Only a setter exists; there is no matching getter on this type.
        /// </summary>
        [Register ("setPlaySounds", "(Z)V", "GetSetPlaySounds_ZHandler")]
        public abstract void SetPlaySounds (bool p0);

        /// <summary>
        /// Write side of the read-only PreviewFrameRate property.
        /// </summary>
        [Register ("setPreviewFrameRate", "(F)V", "GetSetPreviewFrameRate_FHandler")]
        public abstract void SetPreviewFrameRate (float p0);

        /// <summary>
        /// Write side of the read-only WhiteBalance property.
        /// </summary>
        [Register ("setWhiteBalance", "(Lcom/telvavo/cameraview/controls/WhiteBalance;)V", "GetSetWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_Handler")]
        public abstract void SetWhiteBalance (Com.Telvavo.Cameraview.Controls.WhiteBalance p0);

        /// <summary>
        /// As with SetExposureCorrection, changes the override makes to the PointF array are copied
        /// back to the Java array after the call.
        /// </summary>
        [Register ("setZoom", "(F[Landroid/graphics/PointF;Z)V", "GetSetZoom_FarrayLandroid_graphics_PointF_ZHandler")]
        public abstract void SetZoom (float p0, Android.Graphics.PointF[] p1, bool p2);

        /// <summary>
        /// Takes a Gesture, MeteringRegions and a PointF. The handler looks up each of the three as
        /// a wrapper without owning Java's reference.
        /// </summary>
        [Register ("startAutoFocus", "(Lcom/telvavo/cameraview/gesture/Gesture;Lcom/telvavo/cameraview/metering/MeteringRegions;Landroid/graphics/PointF;)V", "GetStartAutoFocus_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_metering_MeteringRegions_Landroid_graphics_PointF_Handler")]
        public abstract void StartAutoFocus (Com.Telvavo.Cameraview.Gesture.Gesture p0, Com.Telvavo.Cameraview.Metering.MeteringRegions p1, Android.Graphics.PointF p2);

        /// <summary>
        /// No arguments and no return value. It is the stop call for either TakeVideo or
        /// TakeVideoSnapshot.
        /// </summary>
        [Register ("stopVideo", "()V", "GetStopVideoHandler")]
        public abstract void StopVideo ();

        /// <summary>
        /// Receives the PictureResult$Stub that the capture fills in. TakePictureSnapshot below
        /// takes the same argument type.
        /// </summary>
        [Register ("takePicture", "(Lcom/telvavo/cameraview/PictureResult$Stub;)V", "GetTakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_Handler")]
        public abstract void TakePicture (PictureResult.Stub p0);

        /// <summary>
        /// Same parameter as TakePicture, with its own handler.
        /// </summary>
        [Register ("takePictureSnapshot", "(Lcom/telvavo/cameraview/PictureResult$Stub;)V", "GetTakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_Handler")]
        public abstract void TakePictureSnapshot (PictureResult.Stub p0);

        /// <summary>
        /// Takes both a File and a FileDescriptor. TakeVideoSnapshot below takes only the File.
        /// </summary>
        [Register ("takeVideo", "(Lcom/telvavo/cameraview/VideoResult$Stub;Ljava/io/File;Ljava/io/FileDescriptor;)V", "GetTakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_io_File_Ljava_io_FileDescriptor_Handler")]
        public abstract void TakeVideo (VideoResult.Stub p0, Java.IO.File p1, Java.IO.FileDescriptor p2);

        /// <summary>
        /// The snapshot variant of TakeVideo, with no FileDescriptor parameter.
        /// </summary>
        [Register ("takeVideoSnapshot", "(Lcom/telvavo/cameraview/VideoResult$Stub;Ljava/io/File;)V", "GetTakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_io_File_Handler")]
        public abstract void TakeVideoSnapshot (VideoResult.Stub p0, Java.IO.File p1);

        /// <summary>
        /// Receives the stub together with an exception. Both are looked up as wrappers without
        /// owning Java's references.
        /// </summary>
        [Register ("onPictureResult", "(Lcom/telvavo/cameraview/PictureResult$Stub;Ljava/lang/Exception;)V", "GetOnPictureResult_Lcom_telvavo_cameraview_PictureResult_Stub_Ljava_lang_Exception_Handler")]
        public abstract void OnPictureResult (PictureResult.Stub p0, Java.Lang.Exception p1);

        /// <summary>
        /// A single boolean from Java, passed by value.
        /// </summary>
        [Register ("onPictureShutter", "(Z)V", "GetOnPictureShutter_ZHandler")]
        public abstract void OnPictureShutter (bool p0);

        /// <summary>
        /// A void notification with no arguments. OnSurfaceAvailable and OnSurfaceDestroyed below
        /// are non-virtual Java calls instead.
        /// </summary>
        [Register ("onSurfaceChanged", "()V", "GetOnSurfaceChangedHandler")]
        public abstract void OnSurfaceChanged ();

        /// <summary>
        /// Void notification. The start counterpart follows.
        /// </summary>
        [Register ("onVideoRecordingEnd", "()V", "GetOnVideoRecordingEndHandler")]
        public abstract void OnVideoRecordingEnd ();

        /// <summary>
        /// Void notification paired with OnVideoRecordingEnd.
        /// </summary>
        [Register ("onVideoRecordingStart", "()V", "GetOnVideoRecordingStartHandler")]
        public abstract void OnVideoRecordingStart ();

        /// <summary>
        /// The video counterpart of OnPictureResult: a result stub plus an exception.
        /// </summary>
        [Register ("onVideoResult", "(Lcom/telvavo/cameraview/VideoResult$Stub;Ljava/lang/Exception;)V", "GetOnVideoResult_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_lang_Exception_Handler")]
        public abstract void OnVideoResult (VideoResult.Stub p0, Java.Lang.Exception p1);

        /// <summary>
        /// Named in the Register attribute on the Angles getter. The runtime calls it when it
        /// registers native methods for a managed subclass's Java class, and Java's getAngles is
        /// then bound to the returned delegate.
        /// </summary>
        static Delegate GetGetAnglesHandler ()
        {
            // Built only on the first request; later requests return the stored delegate. No lock
            // is taken, so two threads may each build one, and either forwards the same way.
            // CreateDelegate wraps n_GetAngles so that a managed exception goes through the
            // runtime's exception handling instead of unwinding through native frames.
            if (cb_getAngles == null)
                cb_getAngles = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetAngles));
            return cb_getAngles;
        }

        /// <summary>
        /// Entry point for Java's getAngles. GetObject with DoNotTransfer finds the managed peer of
        /// native__this without taking over the caller's reference, which stays valid only for the
        /// duration of this native call.
        /// </summary>
        static IntPtr n_GetAngles (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Makes a new local reference for the result; Java receives it as the method's return
            // value.
            return JNIEnv.ToLocalJniHandle (__this.Angles);
        }

        /// <summary>
        /// The same pattern as GetGetAnglesHandler. The delegate type _JniMarshal_PP_L matches
        /// n_GetAudio's shape: two pointers in and one object reference out.
        /// </summary>
        static Delegate GetGetAudioHandler ()
        {
            if (cb_getAudio == null)
                cb_getAudio = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetAudio));
            return cb_getAudio;
        }

        /// <summary>
        /// Entry for getAudio: it finds the peer, reads the abstract property and returns it to
        /// Java as a local reference.
        /// </summary>
        static IntPtr n_GetAudio (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.Audio);
        }

        /// <summary>
        /// _JniMarshal_PPL_V adds an object reference parameter and returns nothing, matching the
        /// setter's (L…Audio;)V descriptor.
        /// </summary>
        static Delegate GetSetAudio_Lcom_telvavo_cameraview_controls_Audio_Handler ()
        {
            if (cb_setAudio_Lcom_telvavo_cameraview_controls_Audio_ == null)
                cb_setAudio_Lcom_telvavo_cameraview_controls_Audio_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetAudio_Lcom_telvavo_cameraview_controls_Audio_));
            return cb_setAudio_Lcom_telvavo_cameraview_controls_Audio_;
        }

        /// <summary>
        /// Makes two DoNotTransfer lookups, one for the engine peer and one for the Audio argument.
        /// The argument wrapper is found or created without deleting Java's reference.
        /// </summary>
        static void n_SetAudio_Lcom_telvavo_cameraview_controls_Audio_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Controls.Audio> (native_p0, JniHandleOwnership.DoNotTransfer);
            // The assignment runs the subclass's implementation of the abstract setter.
            __this.Audio = p0;
        }

        /// <summary>
        /// _JniMarshal_PP_I returns a JNI int directly, so n_GetAudioBitRate needs no handle
        /// conversion for its result.
        /// </summary>
        static Delegate GetGetAudioBitRateHandler ()
        {
            if (cb_getAudioBitRate == null)
                cb_getAudioBitRate = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetAudioBitRate));
            return cb_getAudioBitRate;
        }

        /// <summary>
        /// Primitive result: the int goes back to Java as it is, and no local reference is created.
        /// </summary>
        static int n_GetAudioBitRate (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.AudioBitRate;
        }

        /// <summary>
        /// _JniMarshal_PPI_V takes the int as a third argument and returns void.
        /// </summary>
        static Delegate GetSetAudioBitRate_IHandler ()
        {
            if (cb_setAudioBitRate_I == null)
                cb_setAudioBitRate_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_SetAudioBitRate_I));
            return cb_setAudioBitRate_I;
        }

        /// <summary>
        /// The int arrives by value; only the engine lookup involves a JNI handle.
        /// </summary>
        static void n_SetAudioBitRate_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.AudioBitRate = p0;
        }

        /// <summary>
        /// Same pattern, for getAudioCodec.
        /// </summary>
        static Delegate GetGetAudioCodecHandler ()
        {
            if (cb_getAudioCodec == null)
                cb_getAudioCodec = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetAudioCodec));
            return cb_getAudioCodec;
        }

        /// <summary>
        /// Returns the codec object to Java as a new local reference.
        /// </summary>
        static IntPtr n_GetAudioCodec (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.AudioCodec);
        }

        /// <summary>
        /// Object-reference setter shape, the same as setAudio.
        /// </summary>
        static Delegate GetSetAudioCodec_Lcom_telvavo_cameraview_controls_AudioCodec_Handler ()
        {
            if (cb_setAudioCodec_Lcom_telvavo_cameraview_controls_AudioCodec_ == null)
                cb_setAudioCodec_Lcom_telvavo_cameraview_controls_AudioCodec_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetAudioCodec_Lcom_telvavo_cameraview_controls_AudioCodec_));
            return cb_setAudioCodec_Lcom_telvavo_cameraview_controls_AudioCodec_;
        }

        /// <summary>
        /// Looks up the AudioCodec argument without owning Java's reference, then assigns it
        /// through the abstract setter.
        /// </summary>
        static void n_SetAudioCodec_Lcom_telvavo_cameraview_controls_AudioCodec_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Controls.AudioCodec> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.AudioCodec = p0;
        }

        /// <summary>
        /// _JniMarshal_PP_J returns a JNI long.
        /// </summary>
        static Delegate GetGetAutoFocusResetDelayHandler ()
        {
            if (cb_getAutoFocusResetDelay == null)
                cb_getAutoFocusResetDelay = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_J (n_GetAutoFocusResetDelay));
            return cb_getAutoFocusResetDelay;
        }

        /// <summary>
        /// The long returns to Java unchanged.
        /// </summary>
        static long n_GetAutoFocusResetDelay (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.AutoFocusResetDelay;
        }

        /// <summary>
        /// _JniMarshal_PPJ_V takes the long as its third argument.
        /// </summary>
        static Delegate GetSetAutoFocusResetDelay_JHandler ()
        {
            if (cb_setAutoFocusResetDelay_J == null)
                cb_setAutoFocusResetDelay_J = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJ_V (n_SetAutoFocusResetDelay_J));
            return cb_setAutoFocusResetDelay_J;
        }

        /// <summary>
        /// The 64-bit value is assigned to the subclass property as given.
        /// </summary>
        static void n_SetAutoFocusResetDelay_J (IntPtr jnienv, IntPtr native__this, long p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.AutoFocusResetDelay = p0;
        }

        /// <summary>
        /// Protected helper for subclasses. It calls Java's getCallback non-virtually, and the
        /// empty third field of its Register entry means Java never calls managed code for it. When
        /// the returned Java object has no managed peer, it is wrapped through ICallbackInvoker,
        /// the invoker named on ICallback.
        /// </summary>
        protected unsafe CameraEngine.ICallback Callback {
            [Register ("getCallback", "()Lcom/telvavo/cameraview/engine/CameraEngine$Callback;", "")]
            get {
                const string __id = "getCallback.()Lcom/telvavo/cameraview/engine/CameraEngine$Callback;";
                // getCallback takes no arguments, so null is passed for the argument list.
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                // TransferLocalRef lets the wrapper take over the local reference returned by the
                // call.
                return Java.Lang.Object.GetObject<CameraEngine.ICallback> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Same pattern, for getCameraOptions.
        /// </summary>
        static Delegate GetGetCameraOptionsHandler ()
        {
            if (cb_getCameraOptions == null)
                cb_getCameraOptions = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetCameraOptions));
            return cb_getCameraOptions;
        }

        /// <summary>
        /// Returns the subclass's CameraOptions to Java as a new local reference.
        /// </summary>
        static IntPtr n_GetCameraOptions (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.CameraOptions);
        }

        /// <summary>
        /// _JniMarshal_PP_F returns a JNI float.
        /// </summary>
        static Delegate GetGetExposureCorrectionValueHandler ()
        {
            if (cb_getExposureCorrectionValue == null)
                cb_getExposureCorrectionValue = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_F (n_GetExposureCorrectionValue));
            return cb_getExposureCorrectionValue;
        }

        /// <summary>
        /// The float goes back to Java unchanged.
        /// </summary>
        static float n_GetExposureCorrectionValue (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.ExposureCorrectionValue;
        }

        /// <summary>
        /// Same pattern, for getFacing.
        /// </summary>
        static Delegate GetGetFacingHandler ()
        {
            if (cb_getFacing == null)
                cb_getFacing = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetFacing));
            return cb_getFacing;
        }

        /// <summary>
        /// Returns the Facing object to Java as a local reference.
        /// </summary>
        static IntPtr n_GetFacing (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.Facing);
        }

        /// <summary>
        /// Object-reference setter shape for setFacing.
        /// </summary>
        static Delegate GetSetFacing_Lcom_telvavo_cameraview_controls_Facing_Handler ()
        {
            if (cb_setFacing_Lcom_telvavo_cameraview_controls_Facing_ == null)
                cb_setFacing_Lcom_telvavo_cameraview_controls_Facing_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetFacing_Lcom_telvavo_cameraview_controls_Facing_));
            return cb_setFacing_Lcom_telvavo_cameraview_controls_Facing_;
        }

        /// <summary>
        /// Wraps the incoming Facing without taking ownership, then assigns it through the subclass
        /// setter.
        /// </summary>
        static void n_SetFacing_Lcom_telvavo_cameraview_controls_Facing_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Controls.Facing> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.Facing = p0;
        }

        /// <summary>
        /// Same pattern, for getFlash; there is no setter handler here, because SetFlash has its
        /// own.
        /// </summary>
        static Delegate GetGetFlashHandler ()
        {
            if (cb_getFlash == null)
                cb_getFlash = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetFlash));
            return cb_getFlash;
        }

        /// <summary>
        /// Returns the Flash object to Java as a local reference.
        /// </summary>
        static IntPtr n_GetFlash (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.Flash);
        }

        /// <summary>
        /// Same pattern, for getFrameManager.
        /// </summary>
        static Delegate GetGetFrameManagerHandler ()
        {
            if (cb_getFrameManager == null)
                cb_getFrameManager = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetFrameManager));
            return cb_getFrameManager;
        }

        /// <summary>
        /// Returns the FrameManager the subclass provides.
        /// </summary>
        static IntPtr n_GetFrameManager (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.FrameManager);
        }

        /// <summary>
        /// Int-returning shape, for getFrameProcessingFormat.
        /// </summary>
        static Delegate GetGetFrameProcessingFormatHandler ()
        {
            if (cb_getFrameProcessingFormat == null)
                cb_getFrameProcessingFormat = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetFrameProcessingFormat));
            return cb_getFrameProcessingFormat;
        }

        /// <summary>
        /// The int returns to Java as it is.
        /// </summary>
        static int n_GetFrameProcessingFormat (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.FrameProcessingFormat;
        }

        /// <summary>
        /// Int getter shape, for the maximum height.
        /// </summary>
        static Delegate GetGetFrameProcessingMaxHeightHandler ()
        {
            if (cb_getFrameProcessingMaxHeight == null)
                cb_getFrameProcessingMaxHeight = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetFrameProcessingMaxHeight));
            return cb_getFrameProcessingMaxHeight;
        }

        /// <summary>
        /// Returns the subclass's int unchanged.
        /// </summary>
        static int n_GetFrameProcessingMaxHeight (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.FrameProcessingMaxHeight;
        }

        /// <summary>
        /// Int setter shape.
        /// </summary>
        static Delegate GetSetFrameProcessingMaxHeight_IHandler ()
        {
            if (cb_setFrameProcessingMaxHeight_I == null)
                cb_setFrameProcessingMaxHeight_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_SetFrameProcessingMaxHeight_I));
            return cb_setFrameProcessingMaxHeight_I;
        }

        /// <summary>
        /// Forwards the int to the subclass setter with no range check.
        /// </summary>
        static void n_SetFrameProcessingMaxHeight_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.FrameProcessingMaxHeight = p0;
        }

        /// <summary>
        /// Int getter shape, for the maximum width.
        /// </summary>
        static Delegate GetGetFrameProcessingMaxWidthHandler ()
        {
            if (cb_getFrameProcessingMaxWidth == null)
                cb_getFrameProcessingMaxWidth = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetFrameProcessingMaxWidth));
            return cb_getFrameProcessingMaxWidth;
        }

        /// <summary>
        /// Returns the subclass's int unchanged.
        /// </summary>
        static int n_GetFrameProcessingMaxWidth (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.FrameProcessingMaxWidth;
        }

        /// <summary>
        /// Int setter shape.
        /// </summary>
        static Delegate GetSetFrameProcessingMaxWidth_IHandler ()
        {
            if (cb_setFrameProcessingMaxWidth_I == null)
                cb_setFrameProcessingMaxWidth_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_SetFrameProcessingMaxWidth_I));
            return cb_setFrameProcessingMaxWidth_I;
        }

        /// <summary>
        /// Forwards the int to the subclass setter.
        /// </summary>
        static void n_SetFrameProcessingMaxWidth_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.FrameProcessingMaxWidth = p0;
        }

        /// <summary>
        /// Int getter shape, for the pool size.
        /// </summary>
        static Delegate GetGetFrameProcessingPoolSizeHandler ()
        {
            if (cb_getFrameProcessingPoolSize == null)
                cb_getFrameProcessingPoolSize = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetFrameProcessingPoolSize));
            return cb_getFrameProcessingPoolSize;
        }

        /// <summary>
        /// Returns the pool size as an int.
        /// </summary>
        static int n_GetFrameProcessingPoolSize (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.FrameProcessingPoolSize;
        }

        /// <summary>
        /// Int setter shape.
        /// </summary>
        static Delegate GetSetFrameProcessingPoolSize_IHandler ()
        {
            if (cb_setFrameProcessingPoolSize_I == null)
                cb_setFrameProcessingPoolSize_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_SetFrameProcessingPoolSize_I));
            return cb_setFrameProcessingPoolSize_I;
        }

        /// <summary>
        /// Forwards any int to the subclass setter, zero included.
        /// </summary>
        static void n_SetFrameProcessingPoolSize_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.FrameProcessingPoolSize = p0;
        }

        /// <summary>
        /// _JniMarshal_PP_Z returns a JNI boolean.
        /// </summary>
        static Delegate GetHasFrameProcessorsHandler ()
        {
            if (cb_hasFrameProcessors == null)
                cb_hasFrameProcessors = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_HasFrameProcessors));
            return cb_hasFrameProcessors;
        }

        /// <summary>
        /// Returns the subclass's boolean to Java.
        /// </summary>
        static bool n_HasFrameProcessors (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.HasFrameProcessors;
        }

        /// <summary>
        /// Same pattern, for getHdr.
        /// </summary>
        static Delegate GetGetHdrHandler ()
        {
            if (cb_getHdr == null)
                cb_getHdr = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetHdr));
            return cb_getHdr;
        }

        /// <summary>
        /// Returns the Hdr object to Java as a local reference.
        /// </summary>
        static IntPtr n_GetHdr (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.Hdr);
        }

        /// <summary>
        /// Public and non-virtual, with an empty handler in its Register entry. Managed code can
        /// query Java's isChangingState, but no subclass can override it.
        /// </summary>
        public unsafe bool IsChangingState {
            [Register ("isChangingState", "()Z", "")]
            get {
                const string __id = "isChangingState.()Z";
                // The Java method's boolean result is returned directly.
                return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
            }
        }

        /// <summary>
        /// Boolean-returning shape, for isTakingPicture.
        /// </summary>
        static Delegate GetIsTakingPictureHandler ()
        {
            if (cb_isTakingPicture == null)
                cb_isTakingPicture = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsTakingPicture));
            return cb_isTakingPicture;
        }

        /// <summary>
        /// Returns the subclass's answer to Java.
        /// </summary>
        static bool n_IsTakingPicture (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.IsTakingPicture;
        }

        /// <summary>
        /// Boolean-returning shape, for isTakingVideo.
        /// </summary>
        static Delegate GetIsTakingVideoHandler ()
        {
            if (cb_isTakingVideo == null)
                cb_isTakingVideo = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsTakingVideo));
            return cb_isTakingVideo;
        }

        /// <summary>
        /// Returns the subclass's answer to Java.
        /// </summary>
        static bool n_IsTakingVideo (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.IsTakingVideo;
        }

        /// <summary>
        /// Same pattern, for getLocation.
        /// </summary>
        static Delegate GetGetLocationHandler ()
        {
            if (cb_getLocation == null)
                cb_getLocation = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetLocation));
            return cb_getLocation;
        }

        /// <summary>
        /// Returns the Location object as a local reference.
        /// </summary>
        static IntPtr n_GetLocation (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.Location);
        }

        /// <summary>
        /// Same pattern, for getMode.
        /// </summary>
        static Delegate GetGetModeHandler ()
        {
            if (cb_getMode == null)
                cb_getMode = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetMode));
            return cb_getMode;
        }

        /// <summary>
        /// Returns the Mode object as a local reference.
        /// </summary>
        static IntPtr n_GetMode (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.Mode);
        }

        /// <summary>
        /// Object-reference setter shape for setMode.
        /// </summary>
        static Delegate GetSetMode_Lcom_telvavo_cameraview_controls_Mode_Handler ()
        {
            if (cb_setMode_Lcom_telvavo_cameraview_controls_Mode_ == null)
                cb_setMode_Lcom_telvavo_cameraview_controls_Mode_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetMode_Lcom_telvavo_cameraview_controls_Mode_));
            return cb_setMode_Lcom_telvavo_cameraview_controls_Mode_;
        }

        /// <summary>
        /// Wraps the incoming Mode without ownership and assigns it.
        /// </summary>
        static void n_SetMode_Lcom_telvavo_cameraview_controls_Mode_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Controls.Mode> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.Mode = p0;
        }

        /// <summary>
        /// Protected, for subclasses. It calls Java's getOrchestrator non-virtually, so each read
        /// is a JNI call that finds or creates the wrapper for the returned object.
        /// </summary>
        protected unsafe Com.Telvavo.Cameraview.Engine.Orchestrator.CameraStateOrchestrator Orchestrator {
            [Register ("getOrchestrator", "()Lcom/telvavo/cameraview/engine/orchestrator/CameraStateOrchestrator;", "")]
            get {
                const string __id = "getOrchestrator.()Lcom/telvavo/cameraview/engine/orchestrator/CameraStateOrchestrator;";
                // No arguments are passed, and the result comes back as a local reference.
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                return Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Engine.Orchestrator.CameraStateOrchestrator> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Same pattern, for getOverlay.
        /// </summary>
        static Delegate GetGetOverlayHandler ()
        {
            if (cb_getOverlay == null)
                cb_getOverlay = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetOverlay));
            return cb_getOverlay;
        }

        /// <summary>
        /// Returns the IOverlay value to Java as a local reference.
        /// </summary>
        static IntPtr n_GetOverlay (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.Overlay);
        }

        /// <summary>
        /// Object-reference setter shape for setOverlay.
        /// </summary>
        static Delegate GetSetOverlay_Lcom_telvavo_cameraview_overlay_Overlay_Handler ()
        {
            if (cb_setOverlay_Lcom_telvavo_cameraview_overlay_Overlay_ == null)
                cb_setOverlay_Lcom_telvavo_cameraview_overlay_Overlay_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetOverlay_Lcom_telvavo_cameraview_overlay_Overlay_));
            return cb_setOverlay_Lcom_telvavo_cameraview_overlay_Overlay_;
        }

        /// <summary>
        /// The argument is requested as IOverlay, an interface, rather than a concrete class.
        /// </summary>
        static void n_SetOverlay_Lcom_telvavo_cameraview_overlay_Overlay_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Overlay.IOverlay> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.Overlay = p0;
        }

        /// <summary>
        /// Same pattern, for getPictureFormat.
        /// </summary>
        static Delegate GetGetPictureFormatHandler ()
        {
            if (cb_getPictureFormat == null)
                cb_getPictureFormat = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetPictureFormat));
            return cb_getPictureFormat;
        }

        /// <summary>
        /// Returns the PictureFormat object as a local reference.
        /// </summary>
        static IntPtr n_GetPictureFormat (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.PictureFormat);
        }

        /// <summary>
        /// Boolean getter shape, for getPictureMetering.
        /// </summary>
        static Delegate GetGetPictureMeteringHandler ()
        {
            if (cb_getPictureMetering == null)
                cb_getPictureMetering = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_GetPictureMetering));
            return cb_getPictureMetering;
        }

        /// <summary>
        /// Returns the boolean unchanged.
        /// </summary>
        static bool n_GetPictureMetering (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.PictureMetering;
        }

        /// <summary>
        /// _JniMarshal_PPZ_V takes a boolean as its third argument.
        /// </summary>
        static Delegate GetSetPictureMetering_ZHandler ()
        {
            if (cb_setPictureMetering_Z == null)
                cb_setPictureMetering_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_SetPictureMetering_Z));
            return cb_setPictureMetering_Z;
        }

        /// <summary>
        /// Assigns the boolean to the subclass property.
        /// </summary>
        static void n_SetPictureMetering_Z (IntPtr jnienv, IntPtr native__this, bool p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.PictureMetering = p0;
        }

        /// <summary>
        /// Same pattern, for the picture size selector.
        /// </summary>
        static Delegate GetGetPictureSizeSelectorHandler ()
        {
            if (cb_getPictureSizeSelector == null)
                cb_getPictureSizeSelector = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetPictureSizeSelector));
            return cb_getPictureSizeSelector;
        }

        /// <summary>
        /// Returns the selector as a local reference.
        /// </summary>
        static IntPtr n_GetPictureSizeSelector (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.PictureSizeSelector);
        }

        /// <summary>
        /// Object-reference setter shape.
        /// </summary>
        static Delegate GetSetPictureSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_Handler ()
        {
            if (cb_setPictureSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_ == null)
                cb_setPictureSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetPictureSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_));
            return cb_setPictureSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_;
        }

        /// <summary>
        /// Wraps the incoming selector as ISizeSelector without ownership and assigns it.
        /// </summary>
        static void n_SetPictureSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Size.ISizeSelector> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.PictureSizeSelector = p0;
        }

        /// <summary>
        /// Boolean getter shape, for snapshot metering.
        /// </summary>
        static Delegate GetGetPictureSnapshotMeteringHandler ()
        {
            if (cb_getPictureSnapshotMetering == null)
                cb_getPictureSnapshotMetering = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_GetPictureSnapshotMetering));
            return cb_getPictureSnapshotMetering;
        }

        /// <summary>
        /// Returns the boolean unchanged.
        /// </summary>
        static bool n_GetPictureSnapshotMetering (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.PictureSnapshotMetering;
        }

        /// <summary>
        /// Boolean setter shape.
        /// </summary>
        static Delegate GetSetPictureSnapshotMetering_ZHandler ()
        {
            if (cb_setPictureSnapshotMetering_Z == null)
                cb_setPictureSnapshotMetering_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_SetPictureSnapshotMetering_Z));
            return cb_setPictureSnapshotMetering_Z;
        }

        /// <summary>
        /// Assigns the boolean to the subclass property.
        /// </summary>
        static void n_SetPictureSnapshotMetering_Z (IntPtr jnienv, IntPtr native__this, bool p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.PictureSnapshotMetering = p0;
        }

        /// <summary>
        /// Same pattern, for getPreview.
        /// </summary>
        static Delegate GetGetPreviewHandler ()
        {
            if (cb_getPreview == null)
                cb_getPreview = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetPreview));
            return cb_getPreview;
        }

        /// <summary>
        /// Returns the CameraPreview as a local reference.
        /// </summary>
        static IntPtr n_GetPreview (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.Preview);
        }

        /// <summary>
        /// Object-reference setter shape for setPreview.
        /// </summary>
        static Delegate GetSetPreview_Lcom_telvavo_cameraview_preview_CameraPreview_Handler ()
        {
            if (cb_setPreview_Lcom_telvavo_cameraview_preview_CameraPreview_ == null)
                cb_setPreview_Lcom_telvavo_cameraview_preview_CameraPreview_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetPreview_Lcom_telvavo_cameraview_preview_CameraPreview_));
            return cb_setPreview_Lcom_telvavo_cameraview_preview_CameraPreview_;
        }

        /// <summary>
        /// Wraps the incoming CameraPreview without ownership and assigns it.
        /// </summary>
        static void n_SetPreview_Lcom_telvavo_cameraview_preview_CameraPreview_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Preview.CameraPreview> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.Preview = p0;
        }

        /// <summary>
        /// Float getter shape, for getPreviewFrameRate.
        /// </summary>
        static Delegate GetGetPreviewFrameRateHandler ()
        {
            if (cb_getPreviewFrameRate == null)
                cb_getPreviewFrameRate = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_F (n_GetPreviewFrameRate));
            return cb_getPreviewFrameRate;
        }

        /// <summary>
        /// Returns the float unchanged.
        /// </summary>
        static float n_GetPreviewFrameRate (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.PreviewFrameRate;
        }

        /// <summary>
        /// Boolean getter shape, for the exact-rate flag.
        /// </summary>
        static Delegate GetGetPreviewFrameRateExactHandler ()
        {
            if (cb_getPreviewFrameRateExact == null)
                cb_getPreviewFrameRateExact = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_GetPreviewFrameRateExact));
            return cb_getPreviewFrameRateExact;
        }

        /// <summary>
        /// Returns the boolean unchanged.
        /// </summary>
        static bool n_GetPreviewFrameRateExact (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.PreviewFrameRateExact;
        }

        /// <summary>
        /// Boolean setter shape.
        /// </summary>
        static Delegate GetSetPreviewFrameRateExact_ZHandler ()
        {
            if (cb_setPreviewFrameRateExact_Z == null)
                cb_setPreviewFrameRateExact_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_SetPreviewFrameRateExact_Z));
            return cb_setPreviewFrameRateExact_Z;
        }

        /// <summary>
        /// Assigns the boolean to the subclass property.
        /// </summary>
        static void n_SetPreviewFrameRateExact_Z (IntPtr jnienv, IntPtr native__this, bool p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.PreviewFrameRateExact = p0;
        }

        /// <summary>
        /// Same pattern, for the preview stream size selector.
        /// </summary>
        static Delegate GetGetPreviewStreamSizeSelectorHandler ()
        {
            if (cb_getPreviewStreamSizeSelector == null)
                cb_getPreviewStreamSizeSelector = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetPreviewStreamSizeSelector));
            return cb_getPreviewStreamSizeSelector;
        }

        /// <summary>
        /// Returns the selector as a local reference.
        /// </summary>
        static IntPtr n_GetPreviewStreamSizeSelector (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.PreviewStreamSizeSelector);
        }

        /// <summary>
        /// Object-reference setter shape.
        /// </summary>
        static Delegate GetSetPreviewStreamSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_Handler ()
        {
            if (cb_setPreviewStreamSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_ == null)
                cb_setPreviewStreamSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetPreviewStreamSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_));
            return cb_setPreviewStreamSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_;
        }

        /// <summary>
        /// Wraps the incoming selector without ownership and assigns it.
        /// </summary>
        static void n_SetPreviewStreamSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Size.ISizeSelector> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.PreviewStreamSizeSelector = p0;
        }

        /// <summary>
        /// Int getter shape, for the snapshot maximum height.
        /// </summary>
        static Delegate GetGetSnapshotMaxHeightHandler ()
        {
            if (cb_getSnapshotMaxHeight == null)
                cb_getSnapshotMaxHeight = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetSnapshotMaxHeight));
            return cb_getSnapshotMaxHeight;
        }

        /// <summary>
        /// Returns the int unchanged.
        /// </summary>
        static int n_GetSnapshotMaxHeight (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.SnapshotMaxHeight;
        }

        /// <summary>
        /// Int setter shape.
        /// </summary>
        static Delegate GetSetSnapshotMaxHeight_IHandler ()
        {
            if (cb_setSnapshotMaxHeight_I == null)
                cb_setSnapshotMaxHeight_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_SetSnapshotMaxHeight_I));
            return cb_setSnapshotMaxHeight_I;
        }

        /// <summary>
        /// Forwards the int to the subclass setter.
        /// </summary>
        static void n_SetSnapshotMaxHeight_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SnapshotMaxHeight = p0;
        }

        /// <summary>
        /// Int getter shape, for the snapshot maximum width.
        /// </summary>
        static Delegate GetGetSnapshotMaxWidthHandler ()
        {
            if (cb_getSnapshotMaxWidth == null)
                cb_getSnapshotMaxWidth = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetSnapshotMaxWidth));
            return cb_getSnapshotMaxWidth;
        }

        /// <summary>
        /// Returns the int unchanged.
        /// </summary>
        static int n_GetSnapshotMaxWidth (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.SnapshotMaxWidth;
        }

        /// <summary>
        /// Int setter shape.
        /// </summary>
        static Delegate GetSetSnapshotMaxWidth_IHandler ()
        {
            if (cb_setSnapshotMaxWidth_I == null)
                cb_setSnapshotMaxWidth_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_SetSnapshotMaxWidth_I));
            return cb_setSnapshotMaxWidth_I;
        }

        /// <summary>
        /// Forwards the int to the subclass setter.
        /// </summary>
        static void n_SetSnapshotMaxWidth_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SnapshotMaxWidth = p0;
        }

        /// <summary>
        /// A non-virtual read of Java's getState. The returned CameraState wrapper owns the local
        /// reference from the call. State, TargetState and IsChangingState are all plain Java reads
        /// that a subclass cannot override.
        /// </summary>
        public unsafe Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState State {
            [Register ("getState", "()Lcom/telvavo/cameraview/engine/orchestrator/CameraState;", "")]
            get {
                const string __id = "getState.()Lcom/telvavo/cameraview/engine/orchestrator/CameraState;";
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                return Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// The same non-virtual call pattern as State, for getTargetState.
        /// </summary>
        public unsafe Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState TargetState {
            [Register ("getTargetState", "()Lcom/telvavo/cameraview/engine/orchestrator/CameraState;", "")]
            get {
                const string __id = "getTargetState.()Lcom/telvavo/cameraview/engine/orchestrator/CameraState;";
                var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
                return Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Int getter shape, for the video bit rate.
        /// </summary>
        static Delegate GetGetVideoBitRateHandler ()
        {
            if (cb_getVideoBitRate == null)
                cb_getVideoBitRate = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetVideoBitRate));
            return cb_getVideoBitRate;
        }

        /// <summary>
        /// Returns the int unchanged.
        /// </summary>
        static int n_GetVideoBitRate (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.VideoBitRate;
        }

        /// <summary>
        /// Int setter shape.
        /// </summary>
        static Delegate GetSetVideoBitRate_IHandler ()
        {
            if (cb_setVideoBitRate_I == null)
                cb_setVideoBitRate_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_SetVideoBitRate_I));
            return cb_setVideoBitRate_I;
        }

        /// <summary>
        /// Forwards the int to the subclass setter.
        /// </summary>
        static void n_SetVideoBitRate_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.VideoBitRate = p0;
        }

        /// <summary>
        /// Same pattern, for getVideoCodec.
        /// </summary>
        static Delegate GetGetVideoCodecHandler ()
        {
            if (cb_getVideoCodec == null)
                cb_getVideoCodec = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetVideoCodec));
            return cb_getVideoCodec;
        }

        /// <summary>
        /// Returns the VideoCodec object as a local reference.
        /// </summary>
        static IntPtr n_GetVideoCodec (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.VideoCodec);
        }

        /// <summary>
        /// Object-reference setter shape.
        /// </summary>
        static Delegate GetSetVideoCodec_Lcom_telvavo_cameraview_controls_VideoCodec_Handler ()
        {
            if (cb_setVideoCodec_Lcom_telvavo_cameraview_controls_VideoCodec_ == null)
                cb_setVideoCodec_Lcom_telvavo_cameraview_controls_VideoCodec_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetVideoCodec_Lcom_telvavo_cameraview_controls_VideoCodec_));
            return cb_setVideoCodec_Lcom_telvavo_cameraview_controls_VideoCodec_;
        }

        /// <summary>
        /// Wraps the incoming VideoCodec without ownership and assigns it.
        /// </summary>
        static void n_SetVideoCodec_Lcom_telvavo_cameraview_controls_VideoCodec_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Controls.VideoCodec> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.VideoCodec = p0;
        }

        /// <summary>
        /// Int getter shape, for the maximum video duration.
        /// </summary>
        static Delegate GetGetVideoMaxDurationHandler ()
        {
            if (cb_getVideoMaxDuration == null)
                cb_getVideoMaxDuration = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetVideoMaxDuration));
            return cb_getVideoMaxDuration;
        }

        /// <summary>
        /// Returns the int unchanged.
        /// </summary>
        static int n_GetVideoMaxDuration (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.VideoMaxDuration;
        }

        /// <summary>
        /// Int setter shape.
        /// </summary>
        static Delegate GetSetVideoMaxDuration_IHandler ()
        {
            if (cb_setVideoMaxDuration_I == null)
                cb_setVideoMaxDuration_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_SetVideoMaxDuration_I));
            return cb_setVideoMaxDuration_I;
        }

        /// <summary>
        /// Forwards the int to the subclass setter.
        /// </summary>
        static void n_SetVideoMaxDuration_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.VideoMaxDuration = p0;
        }

        /// <summary>
        /// Long getter shape, for the maximum video size.
        /// </summary>
        static Delegate GetGetVideoMaxSizeHandler ()
        {
            if (cb_getVideoMaxSize == null)
                cb_getVideoMaxSize = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_J (n_GetVideoMaxSize));
            return cb_getVideoMaxSize;
        }

        /// <summary>
        /// Returns the long unchanged.
        /// </summary>
        static long n_GetVideoMaxSize (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.VideoMaxSize;
        }

        /// <summary>
        /// Long setter shape.
        /// </summary>
        static Delegate GetSetVideoMaxSize_JHandler ()
        {
            if (cb_setVideoMaxSize_J == null)
                cb_setVideoMaxSize_J = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPJ_V (n_SetVideoMaxSize_J));
            return cb_setVideoMaxSize_J;
        }

        /// <summary>
        /// Assigns the 64-bit value to the subclass property.
        /// </summary>
        static void n_SetVideoMaxSize_J (IntPtr jnienv, IntPtr native__this, long p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.VideoMaxSize = p0;
        }

        /// <summary>
        /// Same pattern, for the video size selector.
        /// </summary>
        static Delegate GetGetVideoSizeSelectorHandler ()
        {
            if (cb_getVideoSizeSelector == null)
                cb_getVideoSizeSelector = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetVideoSizeSelector));
            return cb_getVideoSizeSelector;
        }

        /// <summary>
        /// Returns the selector as a local reference.
        /// </summary>
        static IntPtr n_GetVideoSizeSelector (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.VideoSizeSelector);
        }

        /// <summary>
        /// Object-reference setter shape.
        /// </summary>
        static Delegate GetSetVideoSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_Handler ()
        {
            if (cb_setVideoSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_ == null)
                cb_setVideoSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetVideoSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_));
            return cb_setVideoSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_;
        }

        /// <summary>
        /// Wraps the incoming selector without ownership and assigns it.
        /// </summary>
        static void n_SetVideoSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Size.ISizeSelector> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.VideoSizeSelector = p0;
        }

        /// <summary>
        /// Same pattern, for getWhiteBalance.
        /// </summary>
        static Delegate GetGetWhiteBalanceHandler ()
        {
            if (cb_getWhiteBalance == null)
                cb_getWhiteBalance = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetWhiteBalance));
            return cb_getWhiteBalance;
        }

        /// <summary>
        /// Returns the WhiteBalance object as a local reference.
        /// </summary>
        static IntPtr n_GetWhiteBalance (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.WhiteBalance);
        }

        /// <summary>
        /// Float getter shape, for getZoomValue.
        /// </summary>
        static Delegate GetGetZoomValueHandler ()
        {
            if (cb_getZoomValue == null)
                cb_getZoomValue = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_F (n_GetZoomValue));
            return cb_getZoomValue;
        }

        /// <summary>
        /// Returns the float unchanged.
        /// </summary>
        static float n_GetZoomValue (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.ZoomValue;
        }

        /// <summary>
        /// _JniMarshal_PPL_Z takes one object reference and returns a JNI boolean.
        /// </summary>
        static Delegate GetCollectCameraInfo_Lcom_telvavo_cameraview_controls_Facing_Handler ()
        {
            if (cb_collectCameraInfo_Lcom_telvavo_cameraview_controls_Facing_ == null)
                cb_collectCameraInfo_Lcom_telvavo_cameraview_controls_Facing_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_Z (n_CollectCameraInfo_Lcom_telvavo_cameraview_controls_Facing_));
            return cb_collectCameraInfo_Lcom_telvavo_cameraview_controls_Facing_;
        }

        /// <summary>
        /// Wraps the Facing argument without ownership and returns the subclass's boolean result to
        /// Java.
        /// </summary>
        static bool n_CollectCameraInfo_Lcom_telvavo_cameraview_controls_Facing_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Controls.Facing> (native_p0, JniHandleOwnership.DoNotTransfer);
            return __this.CollectCameraInfo (p0);
        }

        /// <summary>
        /// Boolean-argument, void-returning shape for destroy.
        /// </summary>
        static Delegate GetDestroy_ZHandler ()
        {
            if (cb_destroy_Z == null)
                cb_destroy_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_Destroy_Z));
            return cb_destroy_Z;
        }

        /// <summary>
        /// Java's destroy reaches the managed Destroy here, so a subclass override receives the
        /// unrecoverably flag as Java passed it.
        /// </summary>
        static void n_Destroy_Z (IntPtr jnienv, IntPtr native__this, bool unrecoverably)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.Destroy (unrecoverably);
        }

        /// <summary>
        /// Virtual, with a body that calls Java's destroy. Because of the ThresholdType check, an
        /// override that calls base.Destroy reaches the Java implementation rather than coming back
        /// through n_Destroy_Z.
        /// </summary>
        [Register ("destroy", "(Z)V", "GetDestroy_ZHandler")]
        public virtual unsafe void Destroy (bool unrecoverably)
        {
            const string __id = "destroy.(Z)V";
            // One stack slot for the boolean argument.
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (unrecoverably);
            // InvokeVirtualVoidMethod switches to a non-virtual call when this is a managed
            // subclass, which is what stops the base call from recursing.
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// _JniMarshal_PPL_L takes one object reference and returns one.
        /// </summary>
        static Delegate GetGetPictureSize_Lcom_telvavo_cameraview_engine_offset_Reference_Handler ()
        {
            if (cb_getPictureSize_Lcom_telvavo_cameraview_engine_offset_Reference_ == null)
                cb_getPictureSize_Lcom_telvavo_cameraview_engine_offset_Reference_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_GetPictureSize_Lcom_telvavo_cameraview_engine_offset_Reference_));
            return cb_getPictureSize_Lcom_telvavo_cameraview_engine_offset_Reference_;
        }

        /// <summary>
        /// Wraps the Reference without ownership, asks the subclass for the picture size and
        /// returns it as a local reference.
        /// </summary>
        static IntPtr n_GetPictureSize_Lcom_telvavo_cameraview_engine_offset_Reference_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Engine.Offset.Reference> (native_p0, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.GetPictureSize (p0));
        }

        /// <summary>
        /// Same reference-in, reference-out shape, for the preview stream size.
        /// </summary>
        static Delegate GetGetPreviewStreamSize_Lcom_telvavo_cameraview_engine_offset_Reference_Handler ()
        {
            if (cb_getPreviewStreamSize_Lcom_telvavo_cameraview_engine_offset_Reference_ == null)
                cb_getPreviewStreamSize_Lcom_telvavo_cameraview_engine_offset_Reference_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_GetPreviewStreamSize_Lcom_telvavo_cameraview_engine_offset_Reference_));
            return cb_getPreviewStreamSize_Lcom_telvavo_cameraview_engine_offset_Reference_;
        }

        /// <summary>
        /// Forwards the Reference and returns the resulting Size as a local reference.
        /// </summary>
        static IntPtr n_GetPreviewStreamSize_Lcom_telvavo_cameraview_engine_offset_Reference_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Engine.Offset.Reference> (native_p0, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.GetPreviewStreamSize (p0));
        }

        /// <summary>
        /// Same shape, for the uncropped snapshot size.
        /// </summary>
        static Delegate GetGetUncroppedSnapshotSize_Lcom_telvavo_cameraview_engine_offset_Reference_Handler ()
        {
            if (cb_getUncroppedSnapshotSize_Lcom_telvavo_cameraview_engine_offset_Reference_ == null)
                cb_getUncroppedSnapshotSize_Lcom_telvavo_cameraview_engine_offset_Reference_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_GetUncroppedSnapshotSize_Lcom_telvavo_cameraview_engine_offset_Reference_));
            return cb_getUncroppedSnapshotSize_Lcom_telvavo_cameraview_engine_offset_Reference_;
        }

        /// <summary>
        /// Forwards the Reference and returns the resulting Size as a local reference.
        /// </summary>
        static IntPtr n_GetUncroppedSnapshotSize_Lcom_telvavo_cameraview_engine_offset_Reference_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Engine.Offset.Reference> (native_p0, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.GetUncroppedSnapshotSize (p0));
        }

        /// <summary>
        /// Same shape, for the video size.
        /// </summary>
        static Delegate GetGetVideoSize_Lcom_telvavo_cameraview_engine_offset_Reference_Handler ()
        {
            if (cb_getVideoSize_Lcom_telvavo_cameraview_engine_offset_Reference_ == null)
                cb_getVideoSize_Lcom_telvavo_cameraview_engine_offset_Reference_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_GetVideoSize_Lcom_telvavo_cameraview_engine_offset_Reference_));
            return cb_getVideoSize_Lcom_telvavo_cameraview_engine_offset_Reference_;
        }

        /// <summary>
        /// Forwards the Reference and returns the resulting Size as a local reference.
        /// </summary>
        static IntPtr n_GetVideoSize_Lcom_telvavo_cameraview_engine_offset_Reference_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Engine.Offset.Reference> (native_p0, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.GetVideoSize (p0));
        }

        /// <summary>
        /// Reference-returning shape, for the bind start hook.
        /// </summary>
        static Delegate GetOnStartBindHandler ()
        {
            if (cb_onStartBind == null)
                cb_onStartBind = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_OnStartBind));
            return cb_onStartBind;
        }

        /// <summary>
        /// Calls the protected hook and passes the returned Task to Java as a local reference.
        /// </summary>
        static IntPtr n_OnStartBind (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.OnStartBind ());
        }

        /// <summary>
        /// Same shape, for the engine start hook.
        /// </summary>
        static Delegate GetOnStartEngineHandler ()
        {
            if (cb_onStartEngine == null)
                cb_onStartEngine = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_OnStartEngine));
            return cb_onStartEngine;
        }

        /// <summary>
        /// Returns the engine-start Task to Java.
        /// </summary>
        static IntPtr n_OnStartEngine (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.OnStartEngine ());
        }

        /// <summary>
        /// Same shape, for the preview start hook.
        /// </summary>
        static Delegate GetOnStartPreviewHandler ()
        {
            if (cb_onStartPreview == null)
                cb_onStartPreview = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_OnStartPreview));
            return cb_onStartPreview;
        }

        /// <summary>
        /// Returns the preview-start Task to Java.
        /// </summary>
        static IntPtr n_OnStartPreview (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.OnStartPreview ());
        }

        /// <summary>
        /// Same shape, for the bind stop hook.
        /// </summary>
        static Delegate GetOnStopBindHandler ()
        {
            if (cb_onStopBind == null)
                cb_onStopBind = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_OnStopBind));
            return cb_onStopBind;
        }

        /// <summary>
        /// Returns the bind-stop Task to Java.
        /// </summary>
        static IntPtr n_OnStopBind (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.OnStopBind ());
        }

        /// <summary>
        /// Same shape, for the engine stop hook.
        /// </summary>
        static Delegate GetOnStopEngineHandler ()
        {
            if (cb_onStopEngine == null)
                cb_onStopEngine = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_OnStopEngine));
            return cb_onStopEngine;
        }

        /// <summary>
        /// Returns the engine-stop Task to Java.
        /// </summary>
        static IntPtr n_OnStopEngine (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.OnStopEngine ());
        }

        /// <summary>
        /// Same shape, for the preview stop hook.
        /// </summary>
        static Delegate GetOnStopPreviewHandler ()
        {
            if (cb_onStopPreview == null)
                cb_onStopPreview = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_OnStopPreview));
            return cb_onStopPreview;
        }

        /// <summary>
        /// Returns the preview-stop Task to Java.
        /// </summary>
        static IntPtr n_OnStopPreview (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.OnStopPreview ());
        }

        /// <summary>
        /// Public and non-virtual, with no handler: managed callers invoke Java's
        /// onSurfaceAvailable directly, and subclasses cannot replace it.
        /// </summary>
        [Register ("onSurfaceAvailable", "()V", "")]
        public unsafe void OnSurfaceAvailable ()
        {
            const string __id = "onSurfaceAvailable.()V";
            _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
        }

        /// <summary>
        /// Same non-virtual form as OnSurfaceAvailable, for onSurfaceDestroyed.
        /// </summary>
        [Register ("onSurfaceDestroyed", "()V", "")]
        public unsafe void OnSurfaceDestroyed ()
        {
            const string __id = "onSurfaceDestroyed.()V";
            _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
        }

        /// <summary>
        /// Void, no-argument shape, for restart.
        /// </summary>
        static Delegate GetRestartHandler ()
        {
            if (cb_restart == null)
                cb_restart = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_Restart));
            return cb_restart;
        }

        /// <summary>
        /// Routes Java's restart to the managed Restart, including any override.
        /// </summary>
        static void n_Restart (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.Restart ();
        }

        /// <summary>
        /// Virtual, like Destroy. An override that calls base.Restart reaches the Java method
        /// because of the threshold check.
        /// </summary>
        [Register ("restart", "()V", "GetRestartHandler")]
        public virtual unsafe void Restart ()
        {
            const string __id = "restart.()V";
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
        }

        /// <summary>
        /// Reference-returning shape, for restartBind.
        /// </summary>
        static Delegate GetRestartBindHandler ()
        {
            if (cb_restartBind == null)
                cb_restartBind = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_RestartBind));
            return cb_restartBind;
        }

        /// <summary>
        /// Returns the Task from the managed RestartBind, which may be an override.
        /// </summary>
        static IntPtr n_RestartBind (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.RestartBind ());
        }

        /// <summary>
        /// Protected virtual. By default it calls Java's restartBind and wraps the returned Task,
        /// taking over the local reference.
        /// </summary>
        [Register ("restartBind", "()Lcom/google/android/gms/tasks/Task;", "GetRestartBindHandler")]
        protected virtual unsafe Android.Gms.Tasks.Task RestartBind ()
        {
            const string __id = "restartBind.()Lcom/google/android/gms/tasks/Task;";
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            return Java.Lang.Object.GetObject<Android.Gms.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Reference-returning shape, for restartPreview.
        /// </summary>
        static Delegate GetRestartPreviewHandler ()
        {
            if (cb_restartPreview == null)
                cb_restartPreview = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_RestartPreview));
            return cb_restartPreview;
        }

        /// <summary>
        /// Returns the Task from the managed RestartPreview.
        /// </summary>
        static IntPtr n_RestartPreview (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.RestartPreview ());
        }

        /// <summary>
        /// Protected virtual, with the same default as RestartBind but calling restartPreview.
        /// </summary>
        [Register ("restartPreview", "()Lcom/google/android/gms/tasks/Task;", "GetRestartPreviewHandler")]
        protected virtual unsafe Android.Gms.Tasks.Task RestartPreview ()
        {
            const string __id = "restartPreview.()Lcom/google/android/gms/tasks/Task;";
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            return Java.Lang.Object.GetObject<Android.Gms.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// _JniMarshal_PPFLLZ_V takes a float, two array references and a boolean, and returns
        /// nothing.
        /// </summary>
        static Delegate GetSetExposureCorrection_FarrayFarrayLandroid_graphics_PointF_ZHandler ()
        {
            if (cb_setExposureCorrection_FarrayFarrayLandroid_graphics_PointF_Z == null)
                cb_setExposureCorrection_FarrayFarrayLandroid_graphics_PointF_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPFLLZ_V (n_SetExposureCorrection_FarrayFarrayLandroid_graphics_PointF_Z));
            return cb_setExposureCorrection_FarrayFarrayLandroid_graphics_PointF_Z;
        }

        /// <summary>
        /// Java arrays are turned into managed copies, passed to the override, and then written
        /// back.
        /// </summary>
        static void n_SetExposureCorrection_FarrayFarrayLandroid_graphics_PointF_Z (IntPtr jnienv, IntPtr native__this, float p0, IntPtr native_p1, IntPtr native_p2, bool p3)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // GetArray builds a managed float[] copy. Changes to it reach the Java array only
            // through the copy-back after the call.
            var p1 = (float[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (float));
            // The PointF array's elements are wrapped as managed PointF peers.
            var p2 = (Android.Graphics.PointF[]) JNIEnv.GetArray (native_p2, JniHandleOwnership.DoNotTransfer, typeof (Android.Graphics.PointF));
            // Arguments are passed in JNI order: the float, both arrays, then the flag.
            __this.SetExposureCorrection (p0, p1, p2, p3);
            // The copy-back writes each element of the managed array into the Java array. The null
            // checks skip this when Java passed no array.
            if (p1 != null)
                JNIEnv.CopyArray (p1, native_p1);
            if (p2 != null)
                JNIEnv.CopyArray<Android.Graphics.PointF> (p2, native_p2);
        }

        /// <summary>
        /// Object-reference setter shape, for setFlash.
        /// </summary>
        static Delegate GetSetFlash_Lcom_telvavo_cameraview_controls_Flash_Handler ()
        {
            if (cb_setFlash_Lcom_telvavo_cameraview_controls_Flash_ == null)
                cb_setFlash_Lcom_telvavo_cameraview_controls_Flash_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetFlash_Lcom_telvavo_cameraview_controls_Flash_));
            return cb_setFlash_Lcom_telvavo_cameraview_controls_Flash_;
        }

        /// <summary>
        /// Wraps the Flash argument without ownership and calls SetFlash.
        /// </summary>
        static void n_SetFlash_Lcom_telvavo_cameraview_controls_Flash_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Controls.Flash> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetFlash (p0);
        }

        /// <summary>
        /// Int setter shape, for setFrameProcessingFormat.
        /// </summary>
        static Delegate GetSetFrameProcessingFormat_IHandler ()
        {
            if (cb_setFrameProcessingFormat_I == null)
                cb_setFrameProcessingFormat_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_SetFrameProcessingFormat_I));
            return cb_setFrameProcessingFormat_I;
        }

        /// <summary>
        /// Forwards the int to SetFrameProcessingFormat.
        /// </summary>
        static void n_SetFrameProcessingFormat_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SetFrameProcessingFormat (p0);
        }

        /// <summary>
        /// Boolean setter shape, for setHasFrameProcessors.
        /// </summary>
        static Delegate GetSetHasFrameProcessors_ZHandler ()
        {
            if (cb_setHasFrameProcessors_Z == null)
                cb_setHasFrameProcessors_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_SetHasFrameProcessors_Z));
            return cb_setHasFrameProcessors_Z;
        }

        /// <summary>
        /// Forwards the boolean to SetHasFrameProcessors.
        /// </summary>
        static void n_SetHasFrameProcessors_Z (IntPtr jnienv, IntPtr native__this, bool p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SetHasFrameProcessors (p0);
        }

        /// <summary>
        /// Object-reference setter shape, for setHdr.
        /// </summary>
        static Delegate GetSetHdr_Lcom_telvavo_cameraview_controls_Hdr_Handler ()
        {
            if (cb_setHdr_Lcom_telvavo_cameraview_controls_Hdr_ == null)
                cb_setHdr_Lcom_telvavo_cameraview_controls_Hdr_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetHdr_Lcom_telvavo_cameraview_controls_Hdr_));
            return cb_setHdr_Lcom_telvavo_cameraview_controls_Hdr_;
        }

        /// <summary>
        /// Wraps the Hdr argument without ownership and calls SetHdr.
        /// </summary>
        static void n_SetHdr_Lcom_telvavo_cameraview_controls_Hdr_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Controls.Hdr> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetHdr (p0);
        }

        /// <summary>
        /// Object-reference setter shape, for setLocation.
        /// </summary>
        static Delegate GetSetLocation_Landroid_location_Location_Handler ()
        {
            if (cb_setLocation_Landroid_location_Location_ == null)
                cb_setLocation_Landroid_location_Location_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetLocation_Landroid_location_Location_));
            return cb_setLocation_Landroid_location_Location_;
        }

        /// <summary>
        /// Wraps the Location argument without ownership and calls SetLocation.
        /// </summary>
        static void n_SetLocation_Landroid_location_Location_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<Android.Locations.Location> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetLocation (p0);
        }

        /// <summary>
        /// Object-reference setter shape, for setPictureFormat.
        /// </summary>
        static Delegate GetSetPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_Handler ()
        {
            if (cb_setPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_ == null)
                cb_setPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_));
            return cb_setPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_;
        }

        /// <summary>
        /// Wraps the PictureFormat argument without ownership and calls SetPictureFormat.
        /// </summary>
        static void n_SetPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Controls.PictureFormat> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetPictureFormat (p0);
        }

        /// <summary>
        /// Boolean setter shape, for setPlaySounds.
        /// </summary>
        static Delegate GetSetPlaySounds_ZHandler ()
        {
            if (cb_setPlaySounds_Z == null)
                cb_setPlaySounds_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_SetPlaySounds_Z));
            return cb_setPlaySounds_Z;
        }

        /// <summary>
        /// Forwards the boolean to SetPlaySounds.
        /// </summary>
        static void n_SetPlaySounds_Z (IntPtr jnienv, IntPtr native__this, bool p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SetPlaySounds (p0);
        }

        /// <summary>
        /// _JniMarshal_PPF_V takes a float and returns nothing.
        /// </summary>
        static Delegate GetSetPreviewFrameRate_FHandler ()
        {
            if (cb_setPreviewFrameRate_F == null)
                cb_setPreviewFrameRate_F = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPF_V (n_SetPreviewFrameRate_F));
            return cb_setPreviewFrameRate_F;
        }

        /// <summary>
        /// Forwards the float to SetPreviewFrameRate.
        /// </summary>
        static void n_SetPreviewFrameRate_F (IntPtr jnienv, IntPtr native__this, float p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SetPreviewFrameRate (p0);
        }

        /// <summary>
        /// Object-reference setter shape, for setWhiteBalance.
        /// </summary>
        static Delegate GetSetWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_Handler ()
        {
            if (cb_setWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_ == null)
                cb_setWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_));
            return cb_setWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_;
        }

        /// <summary>
        /// Wraps the WhiteBalance argument without ownership and calls SetWhiteBalance.
        /// </summary>
        static void n_SetWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Controls.WhiteBalance> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetWhiteBalance (p0);
        }

        /// <summary>
        /// _JniMarshal_PPFLZ_V takes a float, one array reference and a boolean.
        /// </summary>
        static Delegate GetSetZoom_FarrayLandroid_graphics_PointF_ZHandler ()
        {
            if (cb_setZoom_FarrayLandroid_graphics_PointF_Z == null)
                cb_setZoom_FarrayLandroid_graphics_PointF_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPFLZ_V (n_SetZoom_FarrayLandroid_graphics_PointF_Z));
            return cb_setZoom_FarrayLandroid_graphics_PointF_Z;
        }

        /// <summary>
        /// Copies the Java PointF array into managed form, calls SetZoom, and then writes the
        /// elements back.
        /// </summary>
        static void n_SetZoom_FarrayLandroid_graphics_PointF_Z (IntPtr jnienv, IntPtr native__this, float p0, IntPtr native_p1, bool p2)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Each element becomes a managed PointF wrapper.
            var p1 = (Android.Graphics.PointF[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (Android.Graphics.PointF));
            __this.SetZoom (p0, p1, p2);
            // The copy-back makes the override's edits visible in the Java array; it is skipped
            // when no array was passed.
            if (p1 != null)
                JNIEnv.CopyArray<Android.Graphics.PointF> (p1, native_p1);
        }

        /// <summary>
        /// Reference-returning shape, for start.
        /// </summary>
        static Delegate GetStartHandler ()
        {
            if (cb_start == null)
                cb_start = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_Start));
            return cb_start;
        }

        /// <summary>
        /// Returns the Task from the managed Start, which may be an override.
        /// </summary>
        static IntPtr n_Start (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.Start ());
        }

        /// <summary>
        /// Virtual. The default body calls Java's start and takes over the returned Task's local
        /// reference.
        /// </summary>
        [Register ("start", "()Lcom/google/android/gms/tasks/Task;", "GetStartHandler")]
        public virtual unsafe Android.Gms.Tasks.Task Start ()
        {
            const string __id = "start.()Lcom/google/android/gms/tasks/Task;";
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            return Java.Lang.Object.GetObject<Android.Gms.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// _JniMarshal_PPLLL_V takes three object references and returns nothing.
        /// </summary>
        static Delegate GetStartAutoFocus_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_metering_MeteringRegions_Landroid_graphics_PointF_Handler ()
        {
            if (cb_startAutoFocus_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_metering_MeteringRegions_Landroid_graphics_PointF_ == null)
                cb_startAutoFocus_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_metering_MeteringRegions_Landroid_graphics_PointF_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLLL_V (n_StartAutoFocus_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_metering_MeteringRegions_Landroid_graphics_PointF_));
            return cb_startAutoFocus_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_metering_MeteringRegions_Landroid_graphics_PointF_;
        }

        /// <summary>
        /// Wraps the Gesture, MeteringRegions and PointF arguments without ownership and forwards
        /// them in order.
        /// </summary>
        static void n_StartAutoFocus_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_metering_MeteringRegions_Landroid_graphics_PointF_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Gesture.Gesture> (native_p0, JniHandleOwnership.DoNotTransfer);
            var p1 = Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Metering.MeteringRegions> (native_p1, JniHandleOwnership.DoNotTransfer);
            var p2 = Java.Lang.Object.GetObject<Android.Graphics.PointF> (native_p2, JniHandleOwnership.DoNotTransfer);
            __this.StartAutoFocus (p0, p1, p2);
        }

        /// <summary>
        /// _JniMarshal_PPZ_L takes a boolean and returns an object reference.
        /// </summary>
        static Delegate GetStop_ZHandler ()
        {
            if (cb_stop_Z == null)
                cb_stop_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_L (n_Stop_Z));
            return cb_stop_Z;
        }

        /// <summary>
        /// Forwards swallowExceptions to the managed Stop and returns its Task to Java.
        /// </summary>
        static IntPtr n_Stop_Z (IntPtr jnienv, IntPtr native__this, bool swallowExceptions)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.Stop (swallowExceptions));
        }

        /// <summary>
        /// Virtual. The default body calls Java's stop with the flag and wraps the returned Task.
        /// </summary>
        [Register ("stop", "(Z)Lcom/google/android/gms/tasks/Task;", "GetStop_ZHandler")]
        public virtual unsafe Android.Gms.Tasks.Task Stop (bool swallowExceptions)
        {
            const string __id = "stop.(Z)Lcom/google/android/gms/tasks/Task;";
            // One stack slot for the boolean argument.
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (swallowExceptions);
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
            return Java.Lang.Object.GetObject<Android.Gms.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Void, no-argument shape, for stopVideo.
        /// </summary>
        static Delegate GetStopVideoHandler ()
        {
            if (cb_stopVideo == null)
                cb_stopVideo = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_StopVideo));
            return cb_stopVideo;
        }

        /// <summary>
        /// Calls the subclass's StopVideo.
        /// </summary>
        static void n_StopVideo (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.StopVideo ();
        }

        /// <summary>
        /// Object-reference, void-returning shape, for takePicture.
        /// </summary>
        static Delegate GetTakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_Handler ()
        {
            if (cb_takePicture_Lcom_telvavo_cameraview_PictureResult_Stub_ == null)
                cb_takePicture_Lcom_telvavo_cameraview_PictureResult_Stub_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_TakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_));
            return cb_takePicture_Lcom_telvavo_cameraview_PictureResult_Stub_;
        }

        /// <summary>
        /// Wraps the result stub without ownership and calls TakePicture.
        /// </summary>
        static void n_TakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<PictureResult.Stub> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.TakePicture (p0);
        }

        /// <summary>
        /// Same shape, for takePictureSnapshot.
        /// </summary>
        static Delegate GetTakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_Handler ()
        {
            if (cb_takePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_ == null)
                cb_takePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_TakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_));
            return cb_takePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_;
        }

        /// <summary>
        /// Wraps the result stub without ownership and calls TakePictureSnapshot.
        /// </summary>
        static void n_TakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<PictureResult.Stub> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.TakePictureSnapshot (p0);
        }

        /// <summary>
        /// Three object references in and no return, for takeVideo.
        /// </summary>
        static Delegate GetTakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_io_File_Ljava_io_FileDescriptor_Handler ()
        {
            if (cb_takeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_io_File_Ljava_io_FileDescriptor_ == null)
                cb_takeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_io_File_Ljava_io_FileDescriptor_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLLL_V (n_TakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_io_File_Ljava_io_FileDescriptor_));
            return cb_takeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_io_File_Ljava_io_FileDescriptor_;
        }

        /// <summary>
        /// Wraps the stub, File and FileDescriptor, each without ownership, and forwards them to
        /// TakeVideo.
        /// </summary>
        static void n_TakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_io_File_Ljava_io_FileDescriptor_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<VideoResult.Stub> (native_p0, JniHandleOwnership.DoNotTransfer);
            var p1 = Java.Lang.Object.GetObject<Java.IO.File> (native_p1, JniHandleOwnership.DoNotTransfer);
            var p2 = Java.Lang.Object.GetObject<Java.IO.FileDescriptor> (native_p2, JniHandleOwnership.DoNotTransfer);
            __this.TakeVideo (p0, p1, p2);
        }

        /// <summary>
        /// _JniMarshal_PPLL_V takes two object references, for takeVideoSnapshot.
        /// </summary>
        static Delegate GetTakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_io_File_Handler ()
        {
            if (cb_takeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_io_File_ == null)
                cb_takeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_io_File_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_V (n_TakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_io_File_));
            return cb_takeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_io_File_;
        }

        /// <summary>
        /// Wraps the stub and File without ownership and calls TakeVideoSnapshot.
        /// </summary>
        static void n_TakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_io_File_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<VideoResult.Stub> (native_p0, JniHandleOwnership.DoNotTransfer);
            var p1 = Java.Lang.Object.GetObject<Java.IO.File> (native_p1, JniHandleOwnership.DoNotTransfer);
            __this.TakeVideoSnapshot (p0, p1);
        }

        /// <summary>
        /// Two object references in, for onPictureResult.
        /// </summary>
        static Delegate GetOnPictureResult_Lcom_telvavo_cameraview_PictureResult_Stub_Ljava_lang_Exception_Handler ()
        {
            if (cb_onPictureResult_Lcom_telvavo_cameraview_PictureResult_Stub_Ljava_lang_Exception_ == null)
                cb_onPictureResult_Lcom_telvavo_cameraview_PictureResult_Stub_Ljava_lang_Exception_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_V (n_OnPictureResult_Lcom_telvavo_cameraview_PictureResult_Stub_Ljava_lang_Exception_));
            return cb_onPictureResult_Lcom_telvavo_cameraview_PictureResult_Stub_Ljava_lang_Exception_;
        }

        /// <summary>
        /// Wraps the stub and the exception, then forwards both. Which of them carries the outcome
        /// is up to the Java caller.
        /// </summary>
        static void n_OnPictureResult_Lcom_telvavo_cameraview_PictureResult_Stub_Ljava_lang_Exception_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<PictureResult.Stub> (native_p0, JniHandleOwnership.DoNotTransfer);
            var p1 = Java.Lang.Object.GetObject<Java.Lang.Exception> (native_p1, JniHandleOwnership.DoNotTransfer);
            __this.OnPictureResult (p0, p1);
        }

        /// <summary>
        /// Boolean-argument shape, for onPictureShutter.
        /// </summary>
        static Delegate GetOnPictureShutter_ZHandler ()
        {
            if (cb_onPictureShutter_Z == null)
                cb_onPictureShutter_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_OnPictureShutter_Z));
            return cb_onPictureShutter_Z;
        }

        /// <summary>
        /// Forwards the boolean to OnPictureShutter.
        /// </summary>
        static void n_OnPictureShutter_Z (IntPtr jnienv, IntPtr native__this, bool p0)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnPictureShutter (p0);
        }

        /// <summary>
        /// Void, no-argument shape, for onSurfaceChanged.
        /// </summary>
        static Delegate GetOnSurfaceChangedHandler ()
        {
            if (cb_onSurfaceChanged == null)
                cb_onSurfaceChanged = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_OnSurfaceChanged));
            return cb_onSurfaceChanged;
        }

        /// <summary>
        /// Calls the subclass's OnSurfaceChanged.
        /// </summary>
        static void n_OnSurfaceChanged (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnSurfaceChanged ();
        }

        /// <summary>
        /// Void, no-argument shape, for onVideoRecordingEnd.
        /// </summary>
        static Delegate GetOnVideoRecordingEndHandler ()
        {
            if (cb_onVideoRecordingEnd == null)
                cb_onVideoRecordingEnd = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_OnVideoRecordingEnd));
            return cb_onVideoRecordingEnd;
        }

        /// <summary>
        /// Calls the subclass's OnVideoRecordingEnd.
        /// </summary>
        static void n_OnVideoRecordingEnd (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnVideoRecordingEnd ();
        }

        /// <summary>
        /// Void, no-argument shape, for onVideoRecordingStart.
        /// </summary>
        static Delegate GetOnVideoRecordingStartHandler ()
        {
            if (cb_onVideoRecordingStart == null)
                cb_onVideoRecordingStart = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_OnVideoRecordingStart));
            return cb_onVideoRecordingStart;
        }

        /// <summary>
        /// Calls the subclass's OnVideoRecordingStart.
        /// </summary>
        static void n_OnVideoRecordingStart (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnVideoRecordingStart ();
        }

        /// <summary>
        /// Two object references in, for onVideoResult.
        /// </summary>
        static Delegate GetOnVideoResult_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_lang_Exception_Handler ()
        {
            if (cb_onVideoResult_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_lang_Exception_ == null)
                cb_onVideoResult_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_lang_Exception_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_V (n_OnVideoResult_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_lang_Exception_));
            return cb_onVideoResult_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_lang_Exception_;
        }

        /// <summary>
        /// Wraps the video stub and the exception without ownership and forwards them to
        /// OnVideoResult.
        /// </summary>
        static void n_OnVideoResult_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_lang_Exception_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            var __this = Java.Lang.Object.GetObject<CameraEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<VideoResult.Stub> (native_p0, JniHandleOwnership.DoNotTransfer);
            var p1 = Java.Lang.Object.GetObject<Java.Lang.Exception> (native_p1, JniHandleOwnership.DoNotTransfer);
            __this.OnVideoResult (p0, p1);
        }

        /// <summary>
        /// The Register entry names ICallbackInvoker as the type used when a Java Callback object
        /// with no managed peer has to be seen as ICallback. The engine uses this interface to pass
        /// events outward.
        /// </summary>
        [Register ("com/telvavo/cameraview/engine/CameraEngine$Callback", "", "Com.Telvavo.Cameraview.Engine.CameraEngine/ICallbackInvoker")]
        public interface ICallback : IJavaObject, IDisposable, IJavaPeerable
        {
            /// <summary>
            /// Read-only context. Each member's Register entry points at a handler inside
            /// ICallbackInvoker in the Com.TelvaVo.CameraView assembly, so a managed class
            /// implementing ICallback has its Java methods bound to the invoker's n_ methods.
            /// </summary>
            Android.Content.Context Context {
                [Register ("getContext", "()Landroid/content/Context;", "GetGetContextHandler:Com.Telvavo.Cameraview.Engine.CameraEngine/ICallbackInvoker, Com.TelvaVo.CameraView")]
                get;
            }

            /// <summary>
            /// Reports a CameraException to the callback.
            /// </summary>
            [Register ("dispatchError", "(Lcom/telvavo/cameraview/CameraException;)V", "GetDispatchError_Lcom_telvavo_cameraview_CameraException_Handler:Com.Telvavo.Cameraview.Engine.CameraEngine/ICallbackInvoker, Com.TelvaVo.CameraView")]
            void DispatchError (CameraException p0);

            /// <summary>
            /// Passes one Frame to the callback.
            /// </summary>
            [Register ("dispatchFrame", "(Lcom/telvavo/cameraview/frame/Frame;)V", "GetDispatchFrame_Lcom_telvavo_cameraview_frame_Frame_Handler:Com.Telvavo.Cameraview.Engine.CameraEngine/ICallbackInvoker, Com.TelvaVo.CameraView")]
            void DispatchFrame (Com.Telvavo.Cameraview.Frame.Frame p0);

            /// <summary>
            /// Camera-closed event with no arguments; its opened counterpart below carries
            /// CameraOptions.
            /// </summary>
            [Register ("dispatchOnCameraClosed", "()V", "GetDispatchOnCameraClosedHandler:Com.Telvavo.Cameraview.Engine.CameraEngine/ICallbackInvoker, Com.TelvaVo.CameraView")]
            void DispatchOnCameraClosed ();

            /// <summary>
            /// Camera-opened event that carries the CameraOptions.
            /// </summary>
            [Register ("dispatchOnCameraOpened", "(Lcom/telvavo/cameraview/CameraOptions;)V", "GetDispatchOnCameraOpened_Lcom_telvavo_cameraview_CameraOptions_Handler:Com.Telvavo.Cameraview.Engine.CameraEngine/ICallbackInvoker, Com.TelvaVo.CameraView")]
            void DispatchOnCameraOpened (CameraOptions p0);

            /// <summary>
            /// Exposure change event with a float, a float array and a PointF array. Array contents
            /// are copied in both directions by the invoker.
            /// </summary>
            [Register ("dispatchOnExposureCorrectionChanged", "(F[F[Landroid/graphics/PointF;)V", "GetDispatchOnExposureCorrectionChanged_FarrayFarrayLandroid_graphics_PointF_Handler:Com.Telvavo.Cameraview.Engine.CameraEngine/ICallbackInvoker, Com.TelvaVo.CameraView")]
            void DispatchOnExposureCorrectionChanged (float p0, float[] p1, Android.Graphics.PointF[] p2);

            /// <summary>
            /// Focus-end event: a Gesture, a boolean and a PointF.
            /// </summary>
            [Register ("dispatchOnFocusEnd", "(Lcom/telvavo/cameraview/gesture/Gesture;ZLandroid/graphics/PointF;)V", "GetDispatchOnFocusEnd_Lcom_telvavo_cameraview_gesture_Gesture_ZLandroid_graphics_PointF_Handler:Com.Telvavo.Cameraview.Engine.CameraEngine/ICallbackInvoker, Com.TelvaVo.CameraView")]
            void DispatchOnFocusEnd (Com.Telvavo.Cameraview.Gesture.Gesture p0, bool p1, Android.Graphics.PointF p2);

            /// <summary>
            /// Focus-start event: a Gesture and a PointF.
            /// </summary>
            [Register ("dispatchOnFocusStart", "(Lcom/telvavo/cameraview/gesture/Gesture;Landroid/graphics/PointF;)V", "GetDispatchOnFocusStart_Lcom_telvavo_cameraview_gesture_Gesture_Landroid_graphics_PointF_Handler:Com.Telvavo.Cameraview.Engine.CameraEngine/ICallbackInvoker, Com.TelvaVo.CameraView")]
            void DispatchOnFocusStart (Com.Telvavo.Cameraview.Gesture.Gesture p0, Android.Graphics.PointF p1);

            /// <summary>
            /// Shutter event with one boolean.
            /// </summary>
            [Register ("dispatchOnPictureShutter", "(Z)V", "GetDispatchOnPictureShutter_ZHandler:Com.Telvavo.Cameraview.Engine.CameraEngine/ICallbackInvoker, Com.TelvaVo.CameraView")]
            void DispatchOnPictureShutter (bool p0);

            /// <summary>
            /// Delivers a finished picture's result stub.
            /// </summary>
            [Register ("dispatchOnPictureTaken", "(Lcom/telvavo/cameraview/PictureResult$Stub;)V", "GetDispatchOnPictureTaken_Lcom_telvavo_cameraview_PictureResult_Stub_Handler:Com.Telvavo.Cameraview.Engine.CameraEngine/ICallbackInvoker, Com.TelvaVo.CameraView")]
            void DispatchOnPictureTaken (PictureResult.Stub p0);

            /// <summary>
            /// Video recording end event with no arguments.
            /// </summary>
            [Register ("dispatchOnVideoRecordingEnd", "()V", "GetDispatchOnVideoRecordingEndHandler:Com.Telvavo.Cameraview.Engine.CameraEngine/ICallbackInvoker, Com.TelvaVo.CameraView")]
            void DispatchOnVideoRecordingEnd ();

            /// <summary>
            /// Video recording start event with no arguments.
            /// </summary>
            [Register ("dispatchOnVideoRecordingStart", "()V", "GetDispatchOnVideoRecordingStartHandler:Com.Telvavo.Cameraview.Engine.CameraEngine/ICallbackInvoker, Com.TelvaVo.CameraView")]
            void DispatchOnVideoRecordingStart ();

            /// <summary>
            /// Delivers a finished video's result stub.
            /// </summary>
            [Register ("dispatchOnVideoTaken", "(Lcom/telvavo/cameraview/VideoResult$Stub;)V", "GetDispatchOnVideoTaken_Lcom_telvavo_cameraview_VideoResult_Stub_Handler:Com.Telvavo.Cameraview.Engine.CameraEngine/ICallbackInvoker, Com.TelvaVo.CameraView")]
            void DispatchOnVideoTaken (VideoResult.Stub p0);

            /// <summary>
            /// Zoom change event with a float and a PointF array.
            /// </summary>
            [Register ("dispatchOnZoomChanged", "(F[Landroid/graphics/PointF;)V", "GetDispatchOnZoomChanged_FarrayLandroid_graphics_PointF_Handler:Com.Telvavo.Cameraview.Engine.CameraEngine/ICallbackInvoker, Com.TelvaVo.CameraView")]
            void DispatchOnZoomChanged (float p0, Android.Graphics.PointF[] p1);

            /// <summary>
            /// Notice that the preview stream size changed, with no arguments.
            /// </summary>
            [Register ("onCameraPreviewStreamSizeChanged", "()V", "GetOnCameraPreviewStreamSizeChangedHandler:Com.Telvavo.Cameraview.Engine.CameraEngine/ICallbackInvoker, Com.TelvaVo.CameraView")]
            void OnCameraPreviewStreamSizeChanged ();
        }

        [Register ("com/telvavo/cameraview/engine/CameraEngine$Callback", DoNotGenerateAcw = true)]
        internal class ICallbackInvoker : Java.Lang.Object, CameraEngine.ICallback
        {
            /// <summary>
            /// A member table for the Callback interface, separate from the engine's _members.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/CameraEngine$Callback", typeof (ICallbackInvoker));

            /// <summary>
            /// JNI handle of the Callback interface, used by Validate for the instance-of check.
            /// </summary>
            static IntPtr java_class_ref {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
            [System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
            public override JniPeerMembers JniPeerMembers {
                // Gives the runtime the invoker's own member table.
                get { return _members; }
            }

            [System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
            [System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass {
                // Returns the per-instance class_ref, the wrapped object's concrete class, rather
                // than the interface.
                get { return class_ref; }
            }

            [System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
            [System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
            protected override Type ThresholdType {
                // The managed type registered with the invoker's member table.
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Global reference to the wrapped object's concrete class, created in the constructor
            /// and deleted in Dispose. Method IDs below are looked up against it.
            /// </summary>
            IntPtr class_ref;

            /// <summary>
            /// Finds or creates the ICallback view of a Java handle; transfer decides who owns the
            /// reference.
            /// </summary>
            public static CameraEngine.ICallback GetObject (IntPtr handle, JniHandleOwnership transfer)
            {
                return Java.Lang.Object.GetObject<CameraEngine.ICallback> (handle, transfer);
            }

            /// <summary>
            /// Runs as the base-constructor argument, so an object that is not a Callback is
            /// rejected before this wrapper takes the reference.
            /// </summary>
            static IntPtr Validate (IntPtr handle)
            {
                if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                    throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.telvavo.cameraview.engine.CameraEngine.Callback'.");
                return handle;
            }

            /// <summary>
            /// Deletes the class global reference once. Zeroing it makes a second Dispose skip the
            /// delete before the base class releases the object itself.
            /// </summary>
            protected override void Dispose (bool disposing)
            {
                if (class_ref != IntPtr.Zero)
                    JNIEnv.DeleteGlobalRef (class_ref);
                class_ref = IntPtr.Zero;
                base.Dispose (disposing);
            }

            /// <summary>
            /// Checks the handle with Validate, then stores a global reference to the object's
            /// class.
            /// </summary>
            public ICallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
            {
                // GetObjectClass returns a local reference, which is converted into a global one
                // so it survives beyond this JNI frame.
                IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
                class_ref = JNIEnv.NewGlobalRef (local_ref);
                // The local class reference is no longer needed once the global one exists.
                JNIEnv.DeleteLocalRef (local_ref);
            }

            /// <summary>
            /// The handler delegate is static and shared; the method ID below is per instance,
            /// because it is looked up on each object's own class.
            /// </summary>
            static Delegate cb_getContext;
            /// <summary>
            /// Zero until Context is first read. No lock is taken, but every lookup for the same
            /// class yields the same ID, so overlapping first reads store the same value.
            /// </summary>
            IntPtr id_getContext;

            /// <summary>
            /// Handler named in the Context getter's Register entry; the delegate is built on first
            /// use and cached.
            /// </summary>
            static Delegate GetGetContextHandler ()
            {
                if (cb_getContext == null)
                    cb_getContext = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetContext));
                return cb_getContext;
            }

            /// <summary>
            /// Entry for Java's getContext on a managed ICallback implementation: it finds the peer
            /// and returns its Context as a local reference.
            /// </summary>
            static IntPtr n_GetContext (IntPtr jnienv, IntPtr native__this)
            {
                var __this = Java.Lang.Object.GetObject<CameraEngine.ICallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.Context);
            }

            /// <summary>
            /// Calls getContext on the wrapped Java object. The ID is resolved once per instance
            /// and then reused.
            /// </summary>
            public Android.Content.Context Context {
                get {
                    if (id_getContext == IntPtr.Zero)
                        id_getContext = JNIEnv.GetMethodID (class_ref, "getContext", "()Landroid/content/Context;");
                    // CallObjectMethod dispatches virtually on the Java object, and
                    // TransferLocalRef hands its local reference to the Context wrapper.
                    return Java.Lang.Object.GetObject<Android.Content.Context> (JNIEnv.CallObjectMethod (Handle, id_getContext), JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Handler delegate and per-instance method ID for dispatchError.
            /// </summary>
            static Delegate cb_dispatchError_Lcom_telvavo_cameraview_CameraException_;
            IntPtr id_dispatchError_Lcom_telvavo_cameraview_CameraException_;

            /// <summary>
            /// Builds and caches the delegate for the dispatchError handler.
            /// </summary>
            static Delegate GetDispatchError_Lcom_telvavo_cameraview_CameraException_Handler ()
            {
                if (cb_dispatchError_Lcom_telvavo_cameraview_CameraException_ == null)
                    cb_dispatchError_Lcom_telvavo_cameraview_CameraException_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_DispatchError_Lcom_telvavo_cameraview_CameraException_));
                return cb_dispatchError_Lcom_telvavo_cameraview_CameraException_;
            }

            /// <summary>
            /// Entry for dispatchError on a managed implementation: it wraps the exception without
            /// ownership and forwards it.
            /// </summary>
            static void n_DispatchError_Lcom_telvavo_cameraview_CameraException_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var __this = Java.Lang.Object.GetObject<CameraEngine.ICallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var p0 = Java.Lang.Object.GetObject<CameraException> (native_p0, JniHandleOwnership.DoNotTransfer);
                __this.DispatchError (p0);
            }

            /// <summary>
            /// Calls dispatchError on the Java callback after looking up the method ID the first
            /// time.
            /// </summary>
            public unsafe void DispatchError (CameraException p0)
            {
                if (id_dispatchError_Lcom_telvavo_cameraview_CameraException_ == IntPtr.Zero)
                    id_dispatchError_Lcom_telvavo_cameraview_CameraException_ = JNIEnv.GetMethodID (class_ref, "dispatchError", "(Lcom/telvavo/cameraview/CameraException;)V");
                JValue* __args = stackalloc JValue [1];
                // A null exception is sent as a null Java reference.
                __args [0] = new JValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
                JNIEnv.CallVoidMethod (Handle, id_dispatchError_Lcom_telvavo_cameraview_CameraException_, __args);
            }

            /// <summary>
            /// Handler delegate and method ID for dispatchFrame.
            /// </summary>
            static Delegate cb_dispatchFrame_Lcom_telvavo_cameraview_frame_Frame_;
            IntPtr id_dispatchFrame_Lcom_telvavo_cameraview_frame_Frame_;

            static Delegate GetDispatchFrame_Lcom_telvavo_cameraview_frame_Frame_Handler ()
            {
                if (cb_dispatchFrame_Lcom_telvavo_cameraview_frame_Frame_ == null)
                    cb_dispatchFrame_Lcom_telvavo_cameraview_frame_Frame_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_DispatchFrame_Lcom_telvavo_cameraview_frame_Frame_));
                return cb_dispatchFrame_Lcom_telvavo_cameraview_frame_Frame_;
            }

            /// <summary>
            /// Entry for dispatchFrame on a managed implementation; the Frame is wrapped without
            /// ownership.
            /// </summary>
            static void n_DispatchFrame_Lcom_telvavo_cameraview_frame_Frame_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var __this = Java.Lang.Object.GetObject<CameraEngine.ICallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var p0 = Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Frame.Frame> (native_p0, JniHandleOwnership.DoNotTransfer);
                __this.DispatchFrame (p0);
            }

            /// <summary>
            /// Calls dispatchFrame on the Java callback, passing a null reference when p0 is null.
            /// </summary>
            public unsafe void DispatchFrame (Com.Telvavo.Cameraview.Frame.Frame p0)
            {
                if (id_dispatchFrame_Lcom_telvavo_cameraview_frame_Frame_ == IntPtr.Zero)
                    id_dispatchFrame_Lcom_telvavo_cameraview_frame_Frame_ = JNIEnv.GetMethodID (class_ref, "dispatchFrame", "(Lcom/telvavo/cameraview/frame/Frame;)V");
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
                JNIEnv.CallVoidMethod (Handle, id_dispatchFrame_Lcom_telvavo_cameraview_frame_Frame_, __args);
            }

            /// <summary>
            /// Handler delegate and method ID for dispatchOnCameraClosed.
            /// </summary>
            static Delegate cb_dispatchOnCameraClosed;
            IntPtr id_dispatchOnCameraClosed;

            static Delegate GetDispatchOnCameraClosedHandler ()
            {
                if (cb_dispatchOnCameraClosed == null)
                    cb_dispatchOnCameraClosed = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_DispatchOnCameraClosed));
                return cb_dispatchOnCameraClosed;
            }

            /// <summary>
            /// Entry for the closed event on a managed implementation.
            /// </summary>
            static void n_DispatchOnCameraClosed (IntPtr jnienv, IntPtr native__this)
            {
                var __this = Java.Lang.Object.GetObject<CameraEngine.ICallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                __this.DispatchOnCameraClosed ();
            }

            /// <summary>
            /// There are no arguments, so the overload without an argument array is used.
            /// </summary>
            public void DispatchOnCameraClosed ()
            {
                if (id_dispatchOnCameraClosed == IntPtr.Zero)
                    id_dispatchOnCameraClosed = JNIEnv.GetMethodID (class_ref, "dispatchOnCameraClosed", "()V");
                JNIEnv.CallVoidMethod (Handle, id_dispatchOnCameraClosed);
            }

            /// <summary>
            /// Handler delegate and method ID for dispatchOnCameraOpened.
            /// </summary>
            static Delegate cb_dispatchOnCameraOpened_Lcom_telvavo_cameraview_CameraOptions_;
            IntPtr id_dispatchOnCameraOpened_Lcom_telvavo_cameraview_CameraOptions_;

            static Delegate GetDispatchOnCameraOpened_Lcom_telvavo_cameraview_CameraOptions_Handler ()
            {
                if (cb_dispatchOnCameraOpened_Lcom_telvavo_cameraview_CameraOptions_ == null)
                    cb_dispatchOnCameraOpened_Lcom_telvavo_cameraview_CameraOptions_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_DispatchOnCameraOpened_Lcom_telvavo_cameraview_CameraOptions_));
                return cb_dispatchOnCameraOpened_Lcom_telvavo_cameraview_CameraOptions_;
            }

            /// <summary>
            /// Entry for the opened event; the CameraOptions argument is wrapped without ownership.
            /// </summary>
            static void n_DispatchOnCameraOpened_Lcom_telvavo_cameraview_CameraOptions_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var __this = Java.Lang.Object.GetObject<CameraEngine.ICallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var p0 = Java.Lang.Object.GetObject<CameraOptions> (native_p0, JniHandleOwnership.DoNotTransfer);
                __this.DispatchOnCameraOpened (p0);
            }

            /// <summary>
            /// Calls dispatchOnCameraOpened, passing a null reference when p0 is null.
            /// </summary>
            public unsafe void DispatchOnCameraOpened (CameraOptions p0)
            {
                if (id_dispatchOnCameraOpened_Lcom_telvavo_cameraview_CameraOptions_ == IntPtr.Zero)
                    id_dispatchOnCameraOpened_Lcom_telvavo_cameraview_CameraOptions_ = JNIEnv.GetMethodID (class_ref, "dispatchOnCameraOpened", "(Lcom/telvavo/cameraview/CameraOptions;)V");
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
                JNIEnv.CallVoidMethod (Handle, id_dispatchOnCameraOpened_Lcom_telvavo_cameraview_CameraOptions_, __args);
            }

            /// <summary>
            /// Handler delegate and method ID for dispatchOnExposureCorrectionChanged.
            /// </summary>
            static Delegate cb_dispatchOnExposureCorrectionChanged_FarrayFarrayLandroid_graphics_PointF_;
            IntPtr id_dispatchOnExposureCorrectionChanged_FarrayFarrayLandroid_graphics_PointF_;

            static Delegate GetDispatchOnExposureCorrectionChanged_FarrayFarrayLandroid_graphics_PointF_Handler ()
            {
                if (cb_dispatchOnExposureCorrectionChanged_FarrayFarrayLandroid_graphics_PointF_ == null)
                    cb_dispatchOnExposureCorrectionChanged_FarrayFarrayLandroid_graphics_PointF_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPFLL_V (n_DispatchOnExposureCorrectionChanged_FarrayFarrayLandroid_graphics_PointF_));
                return cb_dispatchOnExposureCorrectionChanged_FarrayFarrayLandroid_graphics_PointF_;
            }

            /// <summary>
            /// Entry for the exposure event on a managed implementation. It copies the Java arrays
            /// into managed ones, calls the implementation, then writes the managed contents back.
            /// </summary>
            static void n_DispatchOnExposureCorrectionChanged_FarrayFarrayLandroid_graphics_PointF_ (IntPtr jnienv, IntPtr native__this, float p0, IntPtr native_p1, IntPtr native_p2)
            {
                var __this = Java.Lang.Object.GetObject<CameraEngine.ICallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var p1 = (float[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (float));
                var p2 = (Android.Graphics.PointF[]) JNIEnv.GetArray (native_p2, JniHandleOwnership.DoNotTransfer, typeof (Android.Graphics.PointF));
                __this.DispatchOnExposureCorrectionChanged (p0, p1, p2);
                // The write-back makes the implementation's edits visible to the Java caller; it
                // is skipped when no array was passed.
                if (p1 != null)
                    JNIEnv.CopyArray (p1, native_p1);
                if (p2 != null)
                    JNIEnv.CopyArray<Android.Graphics.PointF> (p2, native_p2);
            }

            /// <summary>
            /// The outbound direction: managed arrays are copied into new Java arrays for the call
            /// and then copied back.
            /// </summary>
            public unsafe void DispatchOnExposureCorrectionChanged (float p0, float[] p1, Android.Graphics.PointF[] p2)
            {
                if (id_dispatchOnExposureCorrectionChanged_FarrayFarrayLandroid_graphics_PointF_ == IntPtr.Zero)
                    id_dispatchOnExposureCorrectionChanged_FarrayFarrayLandroid_graphics_PointF_ = JNIEnv.GetMethodID (class_ref, "dispatchOnExposureCorrectionChanged", "(F[F[Landroid/graphics/PointF;)V");
                // NewArray builds Java copies of the managed arrays. The PointF version stores
                // each element's Java handle.
                IntPtr native_p1 = JNIEnv.NewArray (p1);
                IntPtr native_p2 = JNIEnv.NewArray<Android.Graphics.PointF> (p2);
                JValue* __args = stackalloc JValue [3];
                // Arguments go in JNI order: the float, then the two array references.
                __args [0] = new JValue (p0);
                __args [1] = new JValue (native_p1);
                __args [2] = new JValue (native_p2);
                JNIEnv.CallVoidMethod (Handle, id_dispatchOnExposureCorrectionChanged_FarrayFarrayLandroid_graphics_PointF_, __args);
                // After the call, Java's possibly changed contents are copied into the managed
                // arrays and the local array references are deleted.
                if (p1 != null) {
                    JNIEnv.CopyArray (native_p1, p1);
                    JNIEnv.DeleteLocalRef (native_p1);
                }
                if (p2 != null) {
                    JNIEnv.CopyArray<Android.Graphics.PointF> (native_p2, p2);
                    JNIEnv.DeleteLocalRef (native_p2);
                }
            }

            /// <summary>
            /// Handler delegate and method ID for dispatchOnFocusEnd.
            /// </summary>
            static Delegate cb_dispatchOnFocusEnd_Lcom_telvavo_cameraview_gesture_Gesture_ZLandroid_graphics_PointF_;
            IntPtr id_dispatchOnFocusEnd_Lcom_telvavo_cameraview_gesture_Gesture_ZLandroid_graphics_PointF_;

            /// <summary>
            /// _JniMarshal_PPLZL_V takes a reference, a boolean and a reference, in the order of
            /// the Java descriptor.
            /// </summary>
            static Delegate GetDispatchOnFocusEnd_Lcom_telvavo_cameraview_gesture_Gesture_ZLandroid_graphics_PointF_Handler ()
            {
                if (cb_dispatchOnFocusEnd_Lcom_telvavo_cameraview_gesture_Gesture_ZLandroid_graphics_PointF_ == null)
                    cb_dispatchOnFocusEnd_Lcom_telvavo_cameraview_gesture_Gesture_ZLandroid_graphics_PointF_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLZL_V (n_DispatchOnFocusEnd_Lcom_telvavo_cameraview_gesture_Gesture_ZLandroid_graphics_PointF_));
                return cb_dispatchOnFocusEnd_Lcom_telvavo_cameraview_gesture_Gesture_ZLandroid_graphics_PointF_;
            }

            /// <summary>
            /// Entry for the focus-end event: it wraps the Gesture and PointF without ownership,
            /// while the boolean arrives by value.
            /// </summary>
            static void n_DispatchOnFocusEnd_Lcom_telvavo_cameraview_gesture_Gesture_ZLandroid_graphics_PointF_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1, IntPtr native_p2)
            {
                var __this = Java.Lang.Object.GetObject<CameraEngine.ICallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var p0 = Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Gesture.Gesture> (native_p0, JniHandleOwnership.DoNotTransfer);
                var p2 = Java.Lang.Object.GetObject<Android.Graphics.PointF> (native_p2, JniHandleOwnership.DoNotTransfer);
                __this.DispatchOnFocusEnd (p0, p1, p2);
            }

            /// <summary>
            /// Calls dispatchOnFocusEnd on the Java callback with three arguments.
            /// </summary>
            public unsafe void DispatchOnFocusEnd (Com.Telvavo.Cameraview.Gesture.Gesture p0, bool p1, Android.Graphics.PointF p2)
            {
                if (id_dispatchOnFocusEnd_Lcom_telvavo_cameraview_gesture_Gesture_ZLandroid_graphics_PointF_ == IntPtr.Zero)
                    id_dispatchOnFocusEnd_Lcom_telvavo_cameraview_gesture_Gesture_ZLandroid_graphics_PointF_ = JNIEnv.GetMethodID (class_ref, "dispatchOnFocusEnd", "(Lcom/telvavo/cameraview/gesture/Gesture;ZLandroid/graphics/PointF;)V");
                JValue* __args = stackalloc JValue [3];
                // Null Gesture or PointF values become null Java references. The cast to
                // Java.Lang.Object reads the handle through the base type.
                __args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((Java.Lang.Object) p0).Handle);
                __args [1] = new JValue (p1);
                __args [2] = new JValue ((p2 == null) ? IntPtr.Zero : ((Java.Lang.Object) p2).Handle);
                JNIEnv.CallVoidMethod (Handle, id_dispatchOnFocusEnd_Lcom_telvavo_cameraview_gesture_Gesture_ZLandroid_graphics_PointF_, __args);
            }

            /// <summary>
            /// Handler delegate and method ID for dispatchOnFocusStart.
            /// </summary>
            static Delegate cb_dispatchOnFocusStart_Lcom_telvavo_cameraview_gesture_Gesture_Landroid_graphics_PointF_;
            IntPtr id_dispatchOnFocusStart_Lcom_telvavo_cameraview_gesture_Gesture_Landroid_graphics_PointF_;

            static Delegate GetDispatchOnFocusStart_Lcom_telvavo_cameraview_gesture_Gesture_Landroid_graphics_PointF_Handler ()
            {
                if (cb_dispatchOnFocusStart_Lcom_telvavo_cameraview_gesture_Gesture_Landroid_graphics_PointF_ == null)
                    cb_dispatchOnFocusStart_Lcom_telvavo_cameraview_gesture_Gesture_Landroid_graphics_PointF_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_V (n_DispatchOnFocusStart_Lcom_telvavo_cameraview_gesture_Gesture_Landroid_graphics_PointF_));
                return cb_dispatchOnFocusStart_Lcom_telvavo_cameraview_gesture_Gesture_Landroid_graphics_PointF_;
            }

            /// <summary>
            /// Entry for the focus-start event: it wraps both arguments without ownership and
            /// forwards them.
            /// </summary>
            static void n_DispatchOnFocusStart_Lcom_telvavo_cameraview_gesture_Gesture_Landroid_graphics_PointF_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
            {
                var __this = Java.Lang.Object.GetObject<CameraEngine.ICallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var p0 = Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Gesture.Gesture> (native_p0, JniHandleOwnership.DoNotTransfer);
                var p1 = Java.Lang.Object.GetObject<Android.Graphics.PointF> (native_p1, JniHandleOwnership.DoNotTransfer);
                __this.DispatchOnFocusStart (p0, p1);
            }

            /// <summary>
            /// Calls dispatchOnFocusStart, sending null references for null arguments.
            /// </summary>
            public unsafe void DispatchOnFocusStart (Com.Telvavo.Cameraview.Gesture.Gesture p0, Android.Graphics.PointF p1)
            {
                if (id_dispatchOnFocusStart_Lcom_telvavo_cameraview_gesture_Gesture_Landroid_graphics_PointF_ == IntPtr.Zero)
                    id_dispatchOnFocusStart_Lcom_telvavo_cameraview_gesture_Gesture_Landroid_graphics_PointF_ = JNIEnv.GetMethodID (class_ref, "dispatchOnFocusStart", "(Lcom/telvavo/cameraview/gesture/Gesture;Landroid/graphics/PointF;)V");
                JValue* __args = stackalloc JValue [2];
                __args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((Java.Lang.Object) p0).Handle);
                __args [1] = new JValue ((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object) p1).Handle);
                JNIEnv.CallVoidMethod (Handle, id_dispatchOnFocusStart_Lcom_telvavo_cameraview_gesture_Gesture_Landroid_graphics_PointF_, __args);
            }

            /// <summary>
            /// Handler delegate and method ID for dispatchOnPictureShutter.
            /// </summary>
            static Delegate cb_dispatchOnPictureShutter_Z;
            IntPtr id_dispatchOnPictureShutter_Z;

            static Delegate GetDispatchOnPictureShutter_ZHandler ()
            {
                if (cb_dispatchOnPictureShutter_Z == null)
                    cb_dispatchOnPictureShutter_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_DispatchOnPictureShutter_Z));
                return cb_dispatchOnPictureShutter_Z;
            }

            /// <summary>
            /// Entry for the shutter event; the boolean is forwarded as it arrived.
            /// </summary>
            static void n_DispatchOnPictureShutter_Z (IntPtr jnienv, IntPtr native__this, bool p0)
            {
                var __this = Java.Lang.Object.GetObject<CameraEngine.ICallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                __this.DispatchOnPictureShutter (p0);
            }

            /// <summary>
            /// Calls dispatchOnPictureShutter with one boolean argument.
            /// </summary>
            public unsafe void DispatchOnPictureShutter (bool p0)
            {
                if (id_dispatchOnPictureShutter_Z == IntPtr.Zero)
                    id_dispatchOnPictureShutter_Z = JNIEnv.GetMethodID (class_ref, "dispatchOnPictureShutter", "(Z)V");
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (p0);
                JNIEnv.CallVoidMethod (Handle, id_dispatchOnPictureShutter_Z, __args);
            }

            /// <summary>
            /// Handler delegate and method ID for dispatchOnPictureTaken.
            /// </summary>
            static Delegate cb_dispatchOnPictureTaken_Lcom_telvavo_cameraview_PictureResult_Stub_;
            IntPtr id_dispatchOnPictureTaken_Lcom_telvavo_cameraview_PictureResult_Stub_;

            static Delegate GetDispatchOnPictureTaken_Lcom_telvavo_cameraview_PictureResult_Stub_Handler ()
            {
                if (cb_dispatchOnPictureTaken_Lcom_telvavo_cameraview_PictureResult_Stub_ == null)
                    cb_dispatchOnPictureTaken_Lcom_telvavo_cameraview_PictureResult_Stub_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_DispatchOnPictureTaken_Lcom_telvavo_cameraview_PictureResult_Stub_));
                return cb_dispatchOnPictureTaken_Lcom_telvavo_cameraview_PictureResult_Stub_;
            }

            /// <summary>
            /// Entry for the picture-taken event; the stub is wrapped without ownership.
            /// </summary>
            static void n_DispatchOnPictureTaken_Lcom_telvavo_cameraview_PictureResult_Stub_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var __this = Java.Lang.Object.GetObject<CameraEngine.ICallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var p0 = Java.Lang.Object.GetObject<PictureResult.Stub> (native_p0, JniHandleOwnership.DoNotTransfer);
                __this.DispatchOnPictureTaken (p0);
            }

            /// <summary>
            /// Calls dispatchOnPictureTaken, passing a null reference when the stub is null.
            /// </summary>
            public unsafe void DispatchOnPictureTaken (PictureResult.Stub p0)
            {
                if (id_dispatchOnPictureTaken_Lcom_telvavo_cameraview_PictureResult_Stub_ == IntPtr.Zero)
                    id_dispatchOnPictureTaken_Lcom_telvavo_cameraview_PictureResult_Stub_ = JNIEnv.GetMethodID (class_ref, "dispatchOnPictureTaken", "(Lcom/telvavo/cameraview/PictureResult$Stub;)V");
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
                JNIEnv.CallVoidMethod (Handle, id_dispatchOnPictureTaken_Lcom_telvavo_cameraview_PictureResult_Stub_, __args);
            }

            /// <summary>
            /// Handler delegate and method ID for dispatchOnVideoRecordingEnd.
            /// </summary>
            static Delegate cb_dispatchOnVideoRecordingEnd;
            IntPtr id_dispatchOnVideoRecordingEnd;

            static Delegate GetDispatchOnVideoRecordingEndHandler ()
            {
                if (cb_dispatchOnVideoRecordingEnd == null)
                    cb_dispatchOnVideoRecordingEnd = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_DispatchOnVideoRecordingEnd));
                return cb_dispatchOnVideoRecordingEnd;
            }

            /// <summary>
            /// Entry for the recording-end event.
            /// </summary>
            static void n_DispatchOnVideoRecordingEnd (IntPtr jnienv, IntPtr native__this)
            {
                var __this = Java.Lang.Object.GetObject<CameraEngine.ICallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                __this.DispatchOnVideoRecordingEnd ();
            }

            /// <summary>
            /// Calls the no-argument Java method after resolving its ID once.
            /// </summary>
            public void DispatchOnVideoRecordingEnd ()
            {
                if (id_dispatchOnVideoRecordingEnd == IntPtr.Zero)
                    id_dispatchOnVideoRecordingEnd = JNIEnv.GetMethodID (class_ref, "dispatchOnVideoRecordingEnd", "()V");
                JNIEnv.CallVoidMethod (Handle, id_dispatchOnVideoRecordingEnd);
            }

            /// <summary>
            /// Handler delegate and method ID for dispatchOnVideoRecordingStart.
            /// </summary>
            static Delegate cb_dispatchOnVideoRecordingStart;
            IntPtr id_dispatchOnVideoRecordingStart;

            static Delegate GetDispatchOnVideoRecordingStartHandler ()
            {
                if (cb_dispatchOnVideoRecordingStart == null)
                    cb_dispatchOnVideoRecordingStart = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_DispatchOnVideoRecordingStart));
                return cb_dispatchOnVideoRecordingStart;
            }

            /// <summary>
            /// Entry for the recording-start event.
            /// </summary>
            static void n_DispatchOnVideoRecordingStart (IntPtr jnienv, IntPtr native__this)
            {
                var __this = Java.Lang.Object.GetObject<CameraEngine.ICallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                __this.DispatchOnVideoRecordingStart ();
            }

            /// <summary>
            /// Calls the no-argument Java method after resolving its ID once.
            /// </summary>
            public void DispatchOnVideoRecordingStart ()
            {
                if (id_dispatchOnVideoRecordingStart == IntPtr.Zero)
                    id_dispatchOnVideoRecordingStart = JNIEnv.GetMethodID (class_ref, "dispatchOnVideoRecordingStart", "()V");
                JNIEnv.CallVoidMethod (Handle, id_dispatchOnVideoRecordingStart);
            }

            /// <summary>
            /// Handler delegate and method ID for dispatchOnVideoTaken.
            /// </summary>
            static Delegate cb_dispatchOnVideoTaken_Lcom_telvavo_cameraview_VideoResult_Stub_;
            IntPtr id_dispatchOnVideoTaken_Lcom_telvavo_cameraview_VideoResult_Stub_;

            static Delegate GetDispatchOnVideoTaken_Lcom_telvavo_cameraview_VideoResult_Stub_Handler ()
            {
                if (cb_dispatchOnVideoTaken_Lcom_telvavo_cameraview_VideoResult_Stub_ == null)
                    cb_dispatchOnVideoTaken_Lcom_telvavo_cameraview_VideoResult_Stub_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_DispatchOnVideoTaken_Lcom_telvavo_cameraview_VideoResult_Stub_));
                return cb_dispatchOnVideoTaken_Lcom_telvavo_cameraview_VideoResult_Stub_;
            }

            /// <summary>
            /// Entry for the video-taken event; the stub is wrapped without ownership.
            /// </summary>
            static void n_DispatchOnVideoTaken_Lcom_telvavo_cameraview_VideoResult_Stub_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var __this = Java.Lang.Object.GetObject<CameraEngine.ICallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var p0 = Java.Lang.Object.GetObject<VideoResult.Stub> (native_p0, JniHandleOwnership.DoNotTransfer);
                __this.DispatchOnVideoTaken (p0);
            }

            /// <summary>
            /// Calls dispatchOnVideoTaken, passing a null reference when the stub is null.
            /// </summary>
            public unsafe void DispatchOnVideoTaken (VideoResult.Stub p0)
            {
                if (id_dispatchOnVideoTaken_Lcom_telvavo_cameraview_VideoResult_Stub_ == IntPtr.Zero)
                    id_dispatchOnVideoTaken_Lcom_telvavo_cameraview_VideoResult_Stub_ = JNIEnv.GetMethodID (class_ref, "dispatchOnVideoTaken", "(Lcom/telvavo/cameraview/VideoResult$Stub;)V");
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
                JNIEnv.CallVoidMethod (Handle, id_dispatchOnVideoTaken_Lcom_telvavo_cameraview_VideoResult_Stub_, __args);
            }

            /// <summary>
            /// Handler delegate and method ID for dispatchOnZoomChanged.
            /// </summary>
            static Delegate cb_dispatchOnZoomChanged_FarrayLandroid_graphics_PointF_;
            IntPtr id_dispatchOnZoomChanged_FarrayLandroid_graphics_PointF_;

            /// <summary>
            /// _JniMarshal_PPFL_V takes a float and one array reference.
            /// </summary>
            static Delegate GetDispatchOnZoomChanged_FarrayLandroid_graphics_PointF_Handler ()
            {
                if (cb_dispatchOnZoomChanged_FarrayLandroid_graphics_PointF_ == null)
                    cb_dispatchOnZoomChanged_FarrayLandroid_graphics_PointF_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPFL_V (n_DispatchOnZoomChanged_FarrayLandroid_graphics_PointF_));
                return cb_dispatchOnZoomChanged_FarrayLandroid_graphics_PointF_;
            }

            /// <summary>
            /// Entry for the zoom event: it copies the Java PointF array in, calls the
            /// implementation, and writes the array back.
            /// </summary>
            static void n_DispatchOnZoomChanged_FarrayLandroid_graphics_PointF_ (IntPtr jnienv, IntPtr native__this, float p0, IntPtr native_p1)
            {
                var __this = Java.Lang.Object.GetObject<CameraEngine.ICallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var p1 = (Android.Graphics.PointF[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (Android.Graphics.PointF));
                __this.DispatchOnZoomChanged (p0, p1);
                if (p1 != null)
                    JNIEnv.CopyArray<Android.Graphics.PointF> (p1, native_p1);
            }

            /// <summary>
            /// The outbound direction: the managed PointF array is copied into a new Java array for
            /// the call and back again afterwards.
            /// </summary>
            public unsafe void DispatchOnZoomChanged (float p0, Android.Graphics.PointF[] p1)
            {
                if (id_dispatchOnZoomChanged_FarrayLandroid_graphics_PointF_ == IntPtr.Zero)
                    id_dispatchOnZoomChanged_FarrayLandroid_graphics_PointF_ = JNIEnv.GetMethodID (class_ref, "dispatchOnZoomChanged", "(F[Landroid/graphics/PointF;)V");
                // NewArray builds a Java array that holds each PointF's Java handle.
                IntPtr native_p1 = JNIEnv.NewArray<Android.Graphics.PointF> (p1);
                JValue* __args = stackalloc JValue [2];
                __args [0] = new JValue (p0);
                __args [1] = new JValue (native_p1);
                JNIEnv.CallVoidMethod (Handle, id_dispatchOnZoomChanged_FarrayLandroid_graphics_PointF_, __args);
                // Copies any Java-side changes into p1, then deletes the local array reference.
                // Both steps are skipped when p1 is null.
                if (p1 != null) {
                    JNIEnv.CopyArray<Android.Graphics.PointF> (native_p1, p1);
                    JNIEnv.DeleteLocalRef (native_p1);
                }
            }

            /// <summary>
            /// Handler delegate and method ID for onCameraPreviewStreamSizeChanged.
            /// </summary>
            static Delegate cb_onCameraPreviewStreamSizeChanged;
            IntPtr id_onCameraPreviewStreamSizeChanged;

            static Delegate GetOnCameraPreviewStreamSizeChangedHandler ()
            {
                if (cb_onCameraPreviewStreamSizeChanged == null)
                    cb_onCameraPreviewStreamSizeChanged = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_OnCameraPreviewStreamSizeChanged));
                return cb_onCameraPreviewStreamSizeChanged;
            }

            /// <summary>
            /// Entry for the size-change notice on a managed implementation.
            /// </summary>
            static void n_OnCameraPreviewStreamSizeChanged (IntPtr jnienv, IntPtr native__this)
            {
                var __this = Java.Lang.Object.GetObject<CameraEngine.ICallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                __this.OnCameraPreviewStreamSizeChanged ();
            }

            /// <summary>
            /// Calls the no-argument Java method, resolving its ID on first use.
            /// </summary>
            public void OnCameraPreviewStreamSizeChanged ()
            {
                if (id_onCameraPreviewStreamSizeChanged == IntPtr.Zero)
                    id_onCameraPreviewStreamSizeChanged = JNIEnv.GetMethodID (class_ref, "onCameraPreviewStreamSizeChanged", "()V");
                JNIEnv.CallVoidMethod (Handle, id_onCameraPreviewStreamSizeChanged);
            }
        }
    }
}
