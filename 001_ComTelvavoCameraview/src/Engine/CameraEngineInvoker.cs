/*
 * Lets .NET code drive a Java object whose runtime class extends the abstract Java type
 * com/telvavo/cameraview/engine/CameraEngine, by forwarding each overridden property and method to
 * the Java method of the same name. Each call runs the same way: managed arguments become raw JNI
 * values (primitives as they are, wrappers as their handles, arrays as fresh Java arrays), go into
 * a stack buffer, and are sent through the static member table keyed by a "name.signature" string.
 * Object results come back as local references that GetObject turns into managed wrappers. The
 * class keeps no instance fields; the only shared state is that static table. Argument wrappers
 * are held alive, and temporary Java arrays are copied back and freed, only after the Java call
 * returns.
 */
using System;
using Android.Runtime;
using Com.Telvavo.Cameraview;
using Com.Telvavo.Cameraview.Controls;
using Com.Telvavo.Cameraview.Engine.Offset;
using Com.Telvavo.Cameraview.Frame;
using Com.Telvavo.Cameraview.Metering;
using Com.Telvavo.Cameraview.Overlay;
using Com.Telvavo.Cameraview.Preview;
using Com.Telvavo.Cameraview.Size;
using Java.Interop;
using Java.IO;
using Android.Gms.Tasks;

namespace Com.Telvavo.Cameraview.Engine
{
    /// <summary>
    /// DoNotGenerateAcw = true means no Java callable wrapper class is generated for this type, so
    /// the registration binds the managed type to the Java class that already exists under this JNI
    /// name.
    /// </summary>
    [global::Android.Runtime.RegisterAttribute("com/telvavo/cameraview/engine/CameraEngine", DoNotGenerateAcw = true)]
    internal unsafe class CameraEngineInvoker : CameraEngine
    {
        /// <summary>
        /// Used by the runtime to wrap a Java reference it already holds; transfer says whether the
        /// new wrapper takes over that reference (for example, consuming a local reference) or only
        /// adds its own.
        /// </summary>
        public CameraEngineInvoker(IntPtr handle, JniHandleOwnership transfer)
            : base (handle, transfer)
        {
        }

        /// <summary>
        /// One table per type, shared by every instance: XAPeerMembers resolves and caches the Java
        /// class and method IDs for this JNI name, so each "name.signature" key below is looked up
        /// once and reused on later calls.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/telvavo/cameraview/engine/CameraEngine", typeof(CameraEngineInvoker));

        /// <summary>
        /// Returning the static table makes base-class binding code, as well as the calls in this
        /// class, resolve methods against this type's cached IDs.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        /// <summary>
        /// Reports the managed peer type that the table was created for (CameraEngineInvoker); the
        /// binding runtime compares an instance's actual type against this threshold when it
        /// chooses how to dispatch.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Read-only here; the getter is the only accessor that is overridden.
        /// </summary>
        public override Angles Angles
        {
            // The Register attribute gives the Java method name, its JNI descriptor (no arguments,
            // returns an Angles object) and the connector name the runtime uses to route Java
            // calls to managed overrides; the getter itself asks Java for the object and wraps the
            // returned local reference.
            [Register("getAngles", "()Lcom/telvavo/cameraview/engine/offset/Angles;", "GetGetAnglesHandler")]
            get => GetObject<Angles>(_members.InstanceMethods.InvokeAbstractObjectMethod("getAngles.()Lcom/telvavo/cameraview/engine/offset/Angles;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Read-write object property; the setter shows the pattern used by every object-valued
        /// setter and method below.
        /// </summary>
        public override Audio Audio
        {
            // InvokeAbstractObjectMethod returns a JniObjectReference; its Handle goes to
            // GetObject with TransferLocalRef, so the wrapper takes over the local reference and
            // it is not left for the caller to delete; a Java null comes back as a null Audio.
            [Register("getAudio", "()Lcom/telvavo/cameraview/controls/Audio;", "GetGetAudioHandler")]
            get => GetObject<Audio>(_members.InstanceMethods.InvokeAbstractObjectMethod("getAudio.()Lcom/telvavo/cameraview/controls/Audio;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            // The descriptor "(Lcom/telvavo/cameraview/controls/Audio;)V" tells JNI the method
            // takes one Audio reference and returns void; the key string must match it exactly or
            // the method lookup fails.
            [Register("setAudio", "(Lcom/telvavo/cameraview/controls/Audio;)V", "GetSetAudio_Lcom_telvavo_cameraview_controls_Audio_Handler")]
            set
            {
                // try/finally guarantees the KeepAlive below runs even when the Java call throws.
                try
                {
                    // One slot per Java parameter; stackalloc puts the buffer on the stack, which
                    // is why the class is declared unsafe, and it is gone when the accessor
                    // returns.
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    // A null value is sent as a zero handle, which Java receives as null;
                    // otherwise the wrapper's JNI handle is passed, with no new reference created.
                    __args[0] = new JniArgumentValue((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object)value).Handle);
                    // The call is dispatched virtually on the Java object, so the Java subclass's
                    // implementation of setAudio runs.
                    _members.InstanceMethods.InvokeAbstractVoidMethod("setAudio.(Lcom/telvavo/cameraview/controls/Audio;)V", this, __args);
                }
                finally
                {
                    // After the Handle is read, nothing else touches value, so without this the GC
                    // could finalize the wrapper and release its Java reference while Java is
                    // still using the raw handle.
                    global::System.GC.KeepAlive(value);
                }
            }
        }

        /// <summary>
        /// Primitive properties pass plain values and hold no managed wrapper, so their setters
        /// need no try/finally or KeepAlive.
        /// </summary>
        public override int AudioBitRate
        {
            // Descriptor "()I" means no arguments and a Java int result, read straight into a C#
            // int with no wrapping.
            [Register("getAudioBitRate", "()I", "GetGetAudioBitRateHandler")]
            get => _members.InstanceMethods.InvokeAbstractInt32Method("getAudioBitRate.()I", this, null);
            // "(I)V" takes one Java int and returns void.
            [Register("setAudioBitRate", "(I)V", "GetSetAudioBitRate_IHandler")]
            set
            {
                // A single-slot buffer, as in the object setters, but holding the integer itself.
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // The JniArgumentValue constructor overload picked by the C# type (int here) sets
                // which JNI value field is filled, so the C# type must match the descriptor
                // letter.
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeAbstractVoidMethod("setAudioBitRate.(I)V", this, __args);
            }
        }

        /// <summary>
        /// Same get/set pattern as Audio, for an AudioCodec object.
        /// </summary>
        public override AudioCodec AudioCodec
        {
            [Register("getAudioCodec", "()Lcom/telvavo/cameraview/controls/AudioCodec;", "GetGetAudioCodecHandler")]
            get => GetObject<AudioCodec>(_members.InstanceMethods.InvokeAbstractObjectMethod("getAudioCodec.()Lcom/telvavo/cameraview/controls/AudioCodec;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            [Register("setAudioCodec", "(Lcom/telvavo/cameraview/controls/AudioCodec;)V", "GetSetAudioCodec_Lcom_telvavo_cameraview_controls_AudioCodec_Handler")]
            set
            {
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object)value).Handle);
                    _members.InstanceMethods.InvokeAbstractVoidMethod("setAudioCodec.(Lcom/telvavo/cameraview/controls/AudioCodec;)V", this, __args);
                }
                finally
                {
                    global::System.GC.KeepAlive(value);
                }
            }
        }
        /// <summary>
        /// "J" in the descriptor is a Java long, matched here by InvokeAbstractInt64Method and a C#
        /// long; passing an int instead would select the wrong JniArgumentValue overload for
        /// "(J)V".
        /// </summary>
        public override long AutoFocusResetDelay
        {
            [Register("getAutoFocusResetDelay", "()J", "GetGetAutoFocusResetDelayHandler")]
            get => _members.InstanceMethods.InvokeAbstractInt64Method("getAutoFocusResetDelay.()J", this, null);
            [Register("setAutoFocusResetDelay", "(J)V", "GetSetAutoFocusResetDelay_JHandler")]
            set
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeAbstractVoidMethod("setAutoFocusResetDelay.(J)V", this, __args);
            }
        }

        /// <summary>
        /// Read-only object property; a Java null result becomes a null CameraOptions through
        /// GetObject.
        /// </summary>
        public override CameraOptions CameraOptions
        {
            [Register("getCameraOptions", "()Lcom/telvavo/cameraview/CameraOptions;", "GetGetCameraOptionsHandler")]
            get => GetObject<CameraOptions>(_members.InstanceMethods.InvokeAbstractObjectMethod("getCameraOptions.()Lcom/telvavo/cameraview/CameraOptions;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// "F" is a Java float, read with InvokeAbstractSingleMethod into a C# float; this property
        /// has no setter, and the engine's exposure is changed through SetExposureCorrection.
        /// </summary>
        public override float ExposureCorrectionValue
        {
            [Register("getExposureCorrectionValue", "()F", "GetGetExposureCorrectionValueHandler")]
            get => _members.InstanceMethods.InvokeAbstractSingleMethod("getExposureCorrectionValue.()F", this, null);
        }

        /// <summary>
        /// Get/set pair for the Facing object, the same type that CollectCameraInfo takes as its
        /// argument.
        /// </summary>
        public override Facing Facing
        {
            [Register("getFacing", "()Lcom/telvavo/cameraview/controls/Facing;", "GetGetFacingHandler")]
            get => GetObject<Facing>(_members.InstanceMethods.InvokeAbstractObjectMethod("getFacing.()Lcom/telvavo/cameraview/controls/Facing;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            [Register("setFacing", "(Lcom/telvavo/cameraview/controls/Facing;)V", "GetSetFacing_Lcom_telvavo_cameraview_controls_Facing_Handler")]
            set
            {
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object)value).Handle);
                    _members.InstanceMethods.InvokeAbstractVoidMethod("setFacing.(Lcom/telvavo/cameraview/controls/Facing;)V", this, __args);
                }
                finally
                {
                    global::System.GC.KeepAlive(value);
                }
            }
        }

        /// <summary>
        /// Read-only here; the value is changed through the separate SetFlash method, which calls
        /// Java setFlash.
        /// </summary>
        public override Flash Flash
        {
            [Register("getFlash", "()Lcom/telvavo/cameraview/controls/Flash;", "GetGetFlashHandler")]
            get => GetObject<Flash>(_members.InstanceMethods.InvokeAbstractObjectMethod("getFlash.()Lcom/telvavo/cameraview/controls/Flash;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Returns a wrapper for whatever FrameManager object the Java engine hands back; no
        /// instance is cached on the managed side.
        /// </summary>
        public override FrameManager FrameManager
        {
            [Register("getFrameManager", "()Lcom/telvavo/cameraview/frame/FrameManager;", "GetGetFrameManagerHandler")]
            get => GetObject<FrameManager>(_members.InstanceMethods.InvokeAbstractObjectMethod("getFrameManager.()Lcom/telvavo/cameraview/frame/FrameManager;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Read-only int; the matching write goes through SetFrameProcessingFormat.
        /// </summary>
        public override int FrameProcessingFormat
        {
            [Register("getFrameProcessingFormat", "()I", "GetGetFrameProcessingFormatHandler")]
            get => _members.InstanceMethods.InvokeAbstractInt32Method("getFrameProcessingFormat.()I", this, null);
        }

        /// <summary>
        /// Int get/set pair, forwarded unchanged; any range checks on the value happen only in
        /// Java.
        /// </summary>
        public override int FrameProcessingMaxHeight
        {
            [Register("getFrameProcessingMaxHeight", "()I", "GetGetFrameProcessingMaxHeightHandler")]
            get => _members.InstanceMethods.InvokeAbstractInt32Method("getFrameProcessingMaxHeight.()I", this, null);
            [Register("setFrameProcessingMaxHeight", "(I)V", "GetSetFrameProcessingMaxHeight_IHandler")]
            set
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeAbstractVoidMethod("setFrameProcessingMaxHeight.(I)V", this, __args);
            }
        }

        /// <summary>
        /// Same int get/set forwarding as FrameProcessingMaxHeight, for the width.
        /// </summary>
        public override int FrameProcessingMaxWidth
        {
            [Register("getFrameProcessingMaxWidth", "()I", "GetGetFrameProcessingMaxWidthHandler")]
            get => _members.InstanceMethods.InvokeAbstractInt32Method("getFrameProcessingMaxWidth.()I", this, null);
            [Register("setFrameProcessingMaxWidth", "(I)V", "GetSetFrameProcessingMaxWidth_IHandler")]
            set
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeAbstractVoidMethod("setFrameProcessingMaxWidth.(I)V", this, __args);
            }
        }

        /// <summary>
        /// Same int get/set forwarding, for the pool size.
        /// </summary>
        public override int FrameProcessingPoolSize
        {
            [Register("getFrameProcessingPoolSize", "()I", "GetGetFrameProcessingPoolSizeHandler")]
            get => _members.InstanceMethods.InvokeAbstractInt32Method("getFrameProcessingPoolSize.()I", this, null);
            [Register("setFrameProcessingPoolSize", "(I)V", "GetSetFrameProcessingPoolSize_IHandler")]
            set
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeAbstractVoidMethod("setFrameProcessingPoolSize.(I)V", this, __args);
            }
        }

        /// <summary>
        /// "Z" is a Java boolean; the write side is the SetHasFrameProcessors method rather than a
        /// property setter.
        /// </summary>
        public override bool HasFrameProcessors
        {
            [Register("hasFrameProcessors", "()Z", "GetHasFrameProcessorsHandler")]
            get => _members.InstanceMethods.InvokeAbstractBooleanMethod("hasFrameProcessors.()Z", this, null);
        }

        /// <summary>
        /// Read-only; the write side is SetHdr.
        /// </summary>
        public override Hdr Hdr
        {
            [Register("getHdr", "()Lcom/telvavo/cameraview/controls/Hdr;", "GetGetHdrHandler")]
            get => GetObject<Hdr>(_members.InstanceMethods.InvokeAbstractObjectMethod("getHdr.()Lcom/telvavo/cameraview/controls/Hdr;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Boolean query answered by Java isTakingPicture each time it is read; nothing is cached.
        /// </summary>
        public override bool IsTakingPicture
        {
            [Register("isTakingPicture", "()Z", "GetIsTakingPictureHandler")]
            get => _members.InstanceMethods.InvokeAbstractBooleanMethod("isTakingPicture.()Z", this, null);
        }

        /// <summary>
        /// Boolean query answered by Java isTakingVideo each time it is read.
        /// </summary>
        public override bool IsTakingVideo
        {
            [Register("isTakingVideo", "()Z", "GetIsTakingVideoHandler")]
            get => _members.InstanceMethods.InvokeAbstractBooleanMethod("isTakingVideo.()Z", this, null);
        }

        /// <summary>
        /// Wraps the returned android.location.Location, or gives null when Java returns null;
        /// SetLocation is the write side.
        /// </summary>
        public override global::Android.Locations.Location Location
        {
            [Register("getLocation", "()Landroid/location/Location;", "GetGetLocationHandler")]
            get => GetObject<global::Android.Locations.Location>(_members.InstanceMethods.InvokeAbstractObjectMethod("getLocation.()Landroid/location/Location;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Get/set pair for the Mode object, following the Audio pattern.
        /// </summary>
        public override Mode Mode
        {
            [Register("getMode", "()Lcom/telvavo/cameraview/controls/Mode;", "GetGetModeHandler")]
            get => GetObject<Mode>(_members.InstanceMethods.InvokeAbstractObjectMethod("getMode.()Lcom/telvavo/cameraview/controls/Mode;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            [Register("setMode", "(Lcom/telvavo/cameraview/controls/Mode;)V", "GetSetMode_Lcom_telvavo_cameraview_controls_Mode_Handler")]
            set
            {
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object)value).Handle);
                    _members.InstanceMethods.InvokeAbstractVoidMethod("setMode.(Lcom/telvavo/cameraview/controls/Mode;)V", this, __args);
                }
                finally
                {
                    global::System.GC.KeepAlive(value);
                }
            }
        }

        /// <summary>
        /// The property type is the interface IOverlay, while the JNI descriptor names the Java
        /// type com/telvavo/cameraview/overlay/Overlay; GetObject&lt;IOverlay&gt; wraps the
        /// returned reference as that interface.
        /// </summary>
        public override IOverlay Overlay
        {
            [Register("getOverlay", "()Lcom/telvavo/cameraview/overlay/Overlay;", "GetGetOverlayHandler")]
            get => GetObject<IOverlay>(_members.InstanceMethods.InvokeAbstractObjectMethod("getOverlay.()Lcom/telvavo/cameraview/overlay/Overlay;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            [Register("setOverlay", "(Lcom/telvavo/cameraview/overlay/Overlay;)V", "GetSetOverlay_Lcom_telvavo_cameraview_overlay_Overlay_Handler")]
            set
            {
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    // The cast to Java.Lang.Object is checked at run time, so a value that
                    // implements IOverlay but is not a Java.Lang.Object throws
                    // InvalidCastException before the Java call is made.
                    __args[0] = new JniArgumentValue((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object)value).Handle);
                    _members.InstanceMethods.InvokeAbstractVoidMethod("setOverlay.(Lcom/telvavo/cameraview/overlay/Overlay;)V", this, __args);
                }
                finally
                {
                    global::System.GC.KeepAlive(value);
                }
            }
        }

        /// <summary>
        /// Read-only; SetPictureFormat is the write side.
        /// </summary>
        public override PictureFormat PictureFormat
        {
            [Register("getPictureFormat", "()Lcom/telvavo/cameraview/controls/PictureFormat;", "GetGetPictureFormatHandler")]
            get => GetObject<PictureFormat>(_members.InstanceMethods.InvokeAbstractObjectMethod("getPictureFormat.()Lcom/telvavo/cameraview/controls/PictureFormat;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Boolean get/set pair forwarded with "()Z" and "(Z)V".
        /// </summary>
        public override bool PictureMetering
        {
            [Register("getPictureMetering", "()Z", "GetGetPictureMeteringHandler")]
            get => _members.InstanceMethods.InvokeAbstractBooleanMethod("getPictureMetering.()Z", this, null);
            [Register("setPictureMetering", "(Z)V", "GetSetPictureMetering_ZHandler")]
            set
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeAbstractVoidMethod("setPictureMetering.(Z)V", this, __args);
            }
        }

        /// <summary>
        /// Interface-typed selector; as with Overlay, the setter casts to Java.Lang.Object to get a
        /// handle, so the value must be a Java-backed object.
        /// </summary>
        public override ISizeSelector PictureSizeSelector
        {
            [Register("getPictureSizeSelector", "()Lcom/telvavo/cameraview/size/SizeSelector;", "GetGetPictureSizeSelectorHandler")]
            get => GetObject<ISizeSelector>(_members.InstanceMethods.InvokeAbstractObjectMethod("getPictureSizeSelector.()Lcom/telvavo/cameraview/size/SizeSelector;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            [Register("setPictureSizeSelector", "(Lcom/telvavo/cameraview/size/SizeSelector;)V", "GetSetPictureSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_Handler")]
            set
            {
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object)value).Handle);
                    _members.InstanceMethods.InvokeAbstractVoidMethod("setPictureSizeSelector.(Lcom/telvavo/cameraview/size/SizeSelector;)V", this, __args);
                }
                finally
                {
                    global::System.GC.KeepAlive(value);
                }
            }
        }

        /// <summary>
        /// Boolean get/set pair forwarded the same way as PictureMetering.
        /// </summary>
        public override bool PictureSnapshotMetering
        {
            [Register("getPictureSnapshotMetering", "()Z", "GetGetPictureSnapshotMeteringHandler")]
            get => _members.InstanceMethods.InvokeAbstractBooleanMethod("getPictureSnapshotMetering.()Z", this, null);
            [Register("setPictureSnapshotMetering", "(Z)V", "GetSetPictureSnapshotMetering_ZHandler")]
            set
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeAbstractVoidMethod("setPictureSnapshotMetering.(Z)V", this, __args);
            }
        }

        /// <summary>
        /// Get/set pair for the CameraPreview object.
        /// </summary>
        public override CameraPreview Preview
        {
            [Register("getPreview", "()Lcom/telvavo/cameraview/preview/CameraPreview;", "GetGetPreviewHandler")]
            get => GetObject<CameraPreview>(_members.InstanceMethods.InvokeAbstractObjectMethod("getPreview.()Lcom/telvavo/cameraview/preview/CameraPreview;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            [Register("setPreview", "(Lcom/telvavo/cameraview/preview/CameraPreview;)V", "GetSetPreview_Lcom_telvavo_cameraview_preview_CameraPreview_Handler")]
            set
            {
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    // CameraPreview is used as a class here, so its Handle is read directly
                    // without the Java.Lang.Object cast the interface-typed setters need.
                    __args[0] = new JniArgumentValue((value == null) ? IntPtr.Zero : value.Handle);
                    _members.InstanceMethods.InvokeAbstractVoidMethod("setPreview.(Lcom/telvavo/cameraview/preview/CameraPreview;)V", this, __args);
                }
                finally
                {
                    global::System.GC.KeepAlive(value);
                }
            }
        }

        /// <summary>
        /// Float read; the write side is SetPreviewFrameRate.
        /// </summary>
        public override float PreviewFrameRate
        {
            [Register("getPreviewFrameRate", "()F", "GetGetPreviewFrameRateHandler")]
            get => _members.InstanceMethods.InvokeAbstractSingleMethod("getPreviewFrameRate.()F", this, null);
        }

        /// <summary>
        /// Boolean get/set pair forwarded with "()Z" and "(Z)V".
        /// </summary>
        public override bool PreviewFrameRateExact
        {
            [Register("getPreviewFrameRateExact", "()Z", "GetGetPreviewFrameRateExactHandler")]
            get => _members.InstanceMethods.InvokeAbstractBooleanMethod("getPreviewFrameRateExact.()Z", this, null);
            [Register("setPreviewFrameRateExact", "(Z)V", "GetSetPreviewFrameRateExact_ZHandler")]
            set
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeAbstractVoidMethod("setPreviewFrameRateExact.(Z)V", this, __args);
            }
        }

        /// <summary>
        /// Another interface-typed selector property, forwarded exactly like PictureSizeSelector
        /// but to the preview-stream getter and setter.
        /// </summary>
        public override ISizeSelector PreviewStreamSizeSelector
        {
            [Register("getPreviewStreamSizeSelector", "()Lcom/telvavo/cameraview/size/SizeSelector;", "GetGetPreviewStreamSizeSelectorHandler")]
            get => GetObject<ISizeSelector>(_members.InstanceMethods.InvokeAbstractObjectMethod("getPreviewStreamSizeSelector.()Lcom/telvavo/cameraview/size/SizeSelector;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            [Register("setPreviewStreamSizeSelector", "(Lcom/telvavo/cameraview/size/SizeSelector;)V", "GetSetPreviewStreamSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_Handler")]
            set
            {
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object)value).Handle);
                    _members.InstanceMethods.InvokeAbstractVoidMethod("setPreviewStreamSizeSelector.(Lcom/telvavo/cameraview/size/SizeSelector;)V", this, __args);
                }
                finally
                {
                    global::System.GC.KeepAlive(value);
                }
            }
        }

        /// <summary>
        /// Int get/set pair, forwarded unchanged to Java.
        /// </summary>
        public override int SnapshotMaxHeight
        {
            [Register("getSnapshotMaxHeight", "()I", "GetGetSnapshotMaxHeightHandler")]
            get => _members.InstanceMethods.InvokeAbstractInt32Method("getSnapshotMaxHeight.()I", this, null);
            [Register("setSnapshotMaxHeight", "(I)V", "GetSetSnapshotMaxHeight_IHandler")]
            set
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeAbstractVoidMethod("setSnapshotMaxHeight.(I)V", this, __args);
            }
        }

        /// <summary>
        /// Int get/set pair, forwarded unchanged to Java.
        /// </summary>
        public override int SnapshotMaxWidth
        {
            [Register("getSnapshotMaxWidth", "()I", "GetGetSnapshotMaxWidthHandler")]
            get => _members.InstanceMethods.InvokeAbstractInt32Method("getSnapshotMaxWidth.()I", this, null);
            [Register("setSnapshotMaxWidth", "(I)V", "GetSetSnapshotMaxWidth_IHandler")]
            set
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeAbstractVoidMethod("setSnapshotMaxWidth.(I)V", this, __args);
            }
        }

        /// <summary>
        /// Int get/set pair, forwarded unchanged to Java.
        /// </summary>
        public override int VideoBitRate
        {
            [Register("getVideoBitRate", "()I", "GetGetVideoBitRateHandler")]
            get => _members.InstanceMethods.InvokeAbstractInt32Method("getVideoBitRate.()I", this, null);
            [Register("setVideoBitRate", "(I)V", "GetSetVideoBitRate_IHandler")]
            set
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeAbstractVoidMethod("setVideoBitRate.(I)V", this, __args);
            }
        }

        /// <summary>
        /// Get/set pair for the VideoCodec object, following the AudioCodec pattern.
        /// </summary>
        public override VideoCodec VideoCodec
        {
            [Register("getVideoCodec", "()Lcom/telvavo/cameraview/controls/VideoCodec;", "GetGetVideoCodecHandler")]
            get => GetObject<VideoCodec>(_members.InstanceMethods.InvokeAbstractObjectMethod("getVideoCodec.()Lcom/telvavo/cameraview/controls/VideoCodec;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            [Register("setVideoCodec", "(Lcom/telvavo/cameraview/controls/VideoCodec;)V", "GetSetVideoCodec_Lcom_telvavo_cameraview_controls_VideoCodec_Handler")]
            set
            {
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object)value).Handle);
                    _members.InstanceMethods.InvokeAbstractVoidMethod("setVideoCodec.(Lcom/telvavo/cameraview/controls/VideoCodec;)V", this, __args);
                }
                finally
                {
                    global::System.GC.KeepAlive(value);
                }
            }
        }

        /// <summary>
        /// Int get/set pair, forwarded unchanged to Java.
        /// </summary>
        public override int VideoMaxDuration
        {
            [Register("getVideoMaxDuration", "()I", "GetGetVideoMaxDurationHandler")]
            get => _members.InstanceMethods.InvokeAbstractInt32Method("getVideoMaxDuration.()I", this, null);
            [Register("setVideoMaxDuration", "(I)V", "GetSetVideoMaxDuration_IHandler")]
            set
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeAbstractVoidMethod("setVideoMaxDuration.(I)V", this, __args);
            }
        }

        /// <summary>
        /// Long get/set pair using the "J" descriptor, like AutoFocusResetDelay.
        /// </summary>
        public override long VideoMaxSize
        {
            [Register("getVideoMaxSize", "()J", "GetGetVideoMaxSizeHandler")]
            get => _members.InstanceMethods.InvokeAbstractInt64Method("getVideoMaxSize.()J", this, null);
            [Register("setVideoMaxSize", "(J)V", "GetSetVideoMaxSize_JHandler")]
            set
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeAbstractVoidMethod("setVideoMaxSize.(J)V", this, __args);
            }
        }

        /// <summary>
        /// Third interface-typed selector property, forwarded to the video-size getter and setter
        /// with the same cast rule on set.
        /// </summary>
        public override ISizeSelector VideoSizeSelector
        {
            [Register("getVideoSizeSelector", "()Lcom/telvavo/cameraview/size/SizeSelector;", "GetGetVideoSizeSelectorHandler")]
            get => GetObject<ISizeSelector>(_members.InstanceMethods.InvokeAbstractObjectMethod("getVideoSizeSelector.()Lcom/telvavo/cameraview/size/SizeSelector;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            [Register("setVideoSizeSelector", "(Lcom/telvavo/cameraview/size/SizeSelector;)V", "GetSetVideoSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_Handler")]
            set
            {
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object)value).Handle);
                    _members.InstanceMethods.InvokeAbstractVoidMethod("setVideoSizeSelector.(Lcom/telvavo/cameraview/size/SizeSelector;)V", this, __args);
                }
                finally
                {
                    global::System.GC.KeepAlive(value);
                }
            }
        }

        /// <summary>
        /// Read-only; SetWhiteBalance is the write side.
        /// </summary>
        public override WhiteBalance WhiteBalance
        {
            [Register("getWhiteBalance", "()Lcom/telvavo/cameraview/controls/WhiteBalance;", "GetGetWhiteBalanceHandler")]
            get => GetObject<WhiteBalance>(_members.InstanceMethods.InvokeAbstractObjectMethod("getWhiteBalance.()Lcom/telvavo/cameraview/controls/WhiteBalance;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Float read; zoom is changed through SetZoom, which also takes points and a flag.
        /// </summary>
        public override float ZoomValue
        {
            [Register("getZoomValue", "()F", "GetGetZoomValueHandler")]
            get => _members.InstanceMethods.InvokeAbstractSingleMethod("getZoomValue.()F", this, null);
        }

        /// <summary>
        /// Protected, so only subclasses call it; passes the Facing handle (zero for null) and
        /// returns the Java boolean as it is.
        /// </summary>
        [Register("collectCameraInfo", "(Lcom/telvavo/cameraview/controls/Facing;)Z", "GetCollectCameraInfo_Lcom_telvavo_cameraview_controls_Facing_Handler")]
        protected override bool CollectCameraInfo(Facing p0)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                return _members.InstanceMethods.InvokeAbstractBooleanMethod("collectCameraInfo.(Lcom/telvavo/cameraview/controls/Facing;)Z", this, __args);
            }
            finally
            {
                global::System.GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// The four size getters share one shape: a single Reference argument in, a Size object
        /// out, with the argument kept alive across the call.
        /// </summary>
        [Register("getPictureSize", "(Lcom/telvavo/cameraview/engine/offset/Reference;)Lcom/telvavo/cameraview/size/Size;", "GetGetPictureSize_Lcom_telvavo_cameraview_engine_offset_Reference_Handler")]
        public override Com.Telvavo.Cameraview.Size.Size GetPictureSize(Reference p0)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                // The result is kept in a local so the wrapping step below can take over its local
                // reference.
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod("getPictureSize.(Lcom/telvavo/cameraview/engine/offset/Reference;)Lcom/telvavo/cameraview/size/Size;", this, __args);
                // TransferLocalRef hands the returned local reference to the new Size wrapper; a
                // Java null becomes a null Size.
                return GetObject<Com.Telvavo.Cameraview.Size.Size>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                global::System.GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// Same shape as GetPictureSize, calling Java getPreviewStreamSize.
        /// </summary>
        [Register("getPreviewStreamSize", "(Lcom/telvavo/cameraview/engine/offset/Reference;)Lcom/telvavo/cameraview/size/Size;", "GetGetPreviewStreamSize_Lcom_telvavo_cameraview_engine_offset_Reference_Handler")]
        public override Com.Telvavo.Cameraview.Size.Size GetPreviewStreamSize(Reference p0)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod("getPreviewStreamSize.(Lcom/telvavo/cameraview/engine/offset/Reference;)Lcom/telvavo/cameraview/size/Size;", this, __args);
                return GetObject<Com.Telvavo.Cameraview.Size.Size>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                global::System.GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// Same shape as GetPictureSize, calling Java getUncroppedSnapshotSize.
        /// </summary>
        [Register("getUncroppedSnapshotSize", "(Lcom/telvavo/cameraview/engine/offset/Reference;)Lcom/telvavo/cameraview/size/Size;", "GetGetUncroppedSnapshotSize_Lcom_telvavo_cameraview_engine_offset_Reference_Handler")]
        public override Com.Telvavo.Cameraview.Size.Size GetUncroppedSnapshotSize(Reference p0)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod("getUncroppedSnapshotSize.(Lcom/telvavo/cameraview/engine/offset/Reference;)Lcom/telvavo/cameraview/size/Size;", this, __args);
                return GetObject<Com.Telvavo.Cameraview.Size.Size>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                global::System.GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// Same shape as GetPictureSize, calling Java getVideoSize.
        /// </summary>
        [Register("getVideoSize", "(Lcom/telvavo/cameraview/engine/offset/Reference;)Lcom/telvavo/cameraview/size/Size;", "GetGetVideoSize_Lcom_telvavo_cameraview_engine_offset_Reference_Handler")]
        public override Com.Telvavo.Cameraview.Size.Size GetVideoSize(Reference p0)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod("getVideoSize.(Lcom/telvavo/cameraview/engine/offset/Reference;)Lcom/telvavo/cameraview/size/Size;", this, __args);
                return GetObject<Com.Telvavo.Cameraview.Size.Size>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                global::System.GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// The six protected lifecycle hooks below take no arguments and each returns the Google
        /// Play services Task that the Java implementation produces, wrapped through GetObject; a
        /// null return stays null.
        /// </summary>
        [Register("onStartBind", "()Lcom/google/android/gms/tasks/Task;", "GetOnStartBindHandler")]
        protected override global::Android.Gms.Tasks.Task OnStartBind()
        {
            return GetObject<global::Android.Gms.Tasks.Task>(_members.InstanceMethods.InvokeAbstractObjectMethod("onStartBind.()Lcom/google/android/gms/tasks/Task;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Same shape as OnStartBind, calling Java onStartEngine.
        /// </summary>
        [Register("onStartEngine", "()Lcom/google/android/gms/tasks/Task;", "GetOnStartEngineHandler")]
        protected override global::Android.Gms.Tasks.Task OnStartEngine()
        {
            return GetObject<global::Android.Gms.Tasks.Task>(_members.InstanceMethods.InvokeAbstractObjectMethod("onStartEngine.()Lcom/google/android/gms/tasks/Task;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Same shape as OnStartBind, calling Java onStartPreview.
        /// </summary>
        [Register("onStartPreview", "()Lcom/google/android/gms/tasks/Task;", "GetOnStartPreviewHandler")]
        protected override global::Android.Gms.Tasks.Task OnStartPreview()
        {
            return GetObject<global::Android.Gms.Tasks.Task>(_members.InstanceMethods.InvokeAbstractObjectMethod("onStartPreview.()Lcom/google/android/gms/tasks/Task;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Same shape as OnStartBind, calling Java onStopBind.
        /// </summary>
        [Register("onStopBind", "()Lcom/google/android/gms/tasks/Task;", "GetOnStopBindHandler")]
        protected override global::Android.Gms.Tasks.Task OnStopBind()
        {
            return GetObject<global::Android.Gms.Tasks.Task>(_members.InstanceMethods.InvokeAbstractObjectMethod("onStopBind.()Lcom/google/android/gms/tasks/Task;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Same shape as OnStartBind, calling Java onStopEngine.
        /// </summary>
        [Register("onStopEngine", "()Lcom/google/android/gms/tasks/Task;", "GetOnStopEngineHandler")]
        protected override global::Android.Gms.Tasks.Task OnStopEngine()
        {
            return GetObject<global::Android.Gms.Tasks.Task>(_members.InstanceMethods.InvokeAbstractObjectMethod("onStopEngine.()Lcom/google/android/gms/tasks/Task;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Same shape as OnStartBind, calling Java onStopPreview.
        /// </summary>
        [Register("onStopPreview", "()Lcom/google/android/gms/tasks/Task;", "GetOnStopPreviewHandler")]
        protected override global::Android.Gms.Tasks.Task OnStopPreview()
        {
            return GetObject<global::Android.Gms.Tasks.Task>(_members.InstanceMethods.InvokeAbstractObjectMethod("onStopPreview.()Lcom/google/android/gms/tasks/Task;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Descriptor "(F[F[Landroid/graphics/PointF;Z)V" means a float, a float array, a PointF
        /// array and a boolean, returning void; the two arrays must be turned into Java arrays
        /// before the call and written back after it.
        /// </summary>
        [Register("setExposureCorrection", "(F[F[Landroid/graphics/PointF;Z)V", "GetSetExposureCorrection_FarrayFarrayLandroid_graphics_PointF_ZHandler")]
        public override void SetExposureCorrection(float p0, float[] p1, global::Android.Graphics.PointF[] p2, bool p3)
        {
            // JNIEnv.NewArray copies the managed floats into a new Java float[] and returns its
            // local reference; for example, a two-element p1 of {-2f, 2f} becomes a Java float[2]
            // holding the same values.
            var p1_ = JNIEnv.NewArray(p1);
            // Builds a Java PointF[] whose elements refer to the Java objects behind the managed
            // PointF wrappers.
            var p2_ = JNIEnv.NewArray<global::Android.Graphics.PointF>(p2);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[4];
                __args[0] = new JniArgumentValue(p0);
                __args[1] = new JniArgumentValue(p1_);
                __args[2] = new JniArgumentValue(p2_);
                __args[3] = new JniArgumentValue(p3);
                _members.InstanceMethods.InvokeAbstractVoidMethod("setExposureCorrection.(F[F[Landroid/graphics/PointF;Z)V", this, __args);
            }
            finally
            {
                // The guard matches the null check on input: a null p1 has no managed array to
                // copy back into, so nothing is copied or deleted for it.
                if (p1 != null)
                {
                    // Copies the Java array back into p1 after the call, so any element Java
                    // changed shows up in the caller's array; with the example above, a Java write
                    // of 0f to index 0 leaves p1 as {0f, 2f}.
                    JNIEnv.CopyArray(p1_, p1);
                    // Frees the local reference to the temporary Java array; local references are
                    // limited per JNI frame, so skipping this would let repeated calls pile them
                    // up.
                    JNIEnv.DeleteLocalRef(p1_);
                }

                if (p2 != null)
                {
                    JNIEnv.CopyArray<global::Android.Graphics.PointF>(p2_, p2);
                    JNIEnv.DeleteLocalRef(p2_);
                }

                // Keeps both managed arrays reachable until the copy-back above has finished.
                global::System.GC.KeepAlive(p1);
                global::System.GC.KeepAlive(p2);
            }
        }

        /// <summary>
        /// Write side of the read-only Flash property; the Flash handle is passed and the wrapper
        /// kept alive across the call.
        /// </summary>
        [Register("setFlash", "(Lcom/telvavo/cameraview/controls/Flash;)V", "GetSetFlash_Lcom_telvavo_cameraview_controls_Flash_Handler")]
        public override void SetFlash(Flash p0)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                _members.InstanceMethods.InvokeAbstractVoidMethod("setFlash.(Lcom/telvavo/cameraview/controls/Flash;)V", this, __args);
            }
            finally
            {
                global::System.GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// Write side of FrameProcessingFormat; a plain int, so no wrapper needs to be kept alive.
        /// </summary>
        [Register("setFrameProcessingFormat", "(I)V", "GetSetFrameProcessingFormat_IHandler")]
        public override void SetFrameProcessingFormat(int p0)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0);
            _members.InstanceMethods.InvokeAbstractVoidMethod("setFrameProcessingFormat.(I)V", this, __args);
        }

        /// <summary>
        /// Write side of HasFrameProcessors, passing a Java boolean.
        /// </summary>
        [Register("setHasFrameProcessors", "(Z)V", "GetSetHasFrameProcessors_ZHandler")]
        public override void SetHasFrameProcessors(bool p0)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0);
            _members.InstanceMethods.InvokeAbstractVoidMethod("setHasFrameProcessors.(Z)V", this, __args);
        }

        /// <summary>
        /// Write side of the read-only Hdr property, following the single-object pattern.
        /// </summary>
        [Register("setHdr", "(Lcom/telvavo/cameraview/controls/Hdr;)V", "GetSetHdr_Lcom_telvavo_cameraview_controls_Hdr_Handler")]
        public override void SetHdr(Hdr p0)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                _members.InstanceMethods.InvokeAbstractVoidMethod("setHdr.(Lcom/telvavo/cameraview/controls/Hdr;)V", this, __args);
            }
            finally
            {
                global::System.GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// Write side of Location; a null p0 reaches Java as a null Location.
        /// </summary>
        [Register("setLocation", "(Landroid/location/Location;)V", "GetSetLocation_Landroid_location_Location_Handler")]
        public override void SetLocation(global::Android.Locations.Location p0)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                _members.InstanceMethods.InvokeAbstractVoidMethod("setLocation.(Landroid/location/Location;)V", this, __args);
            }
            finally
            {
                global::System.GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// Write side of the read-only PictureFormat property.
        /// </summary>
        [Register("setPictureFormat", "(Lcom/telvavo/cameraview/controls/PictureFormat;)V", "GetSetPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_Handler")]
        public override void SetPictureFormat(PictureFormat p0)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                _members.InstanceMethods.InvokeAbstractVoidMethod("setPictureFormat.(Lcom/telvavo/cameraview/controls/PictureFormat;)V", this, __args);
            }
            finally
            {
                global::System.GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// Forwards a single boolean; there is no matching getter in this class.
        /// </summary>
        [Register("setPlaySounds", "(Z)V", "GetSetPlaySounds_ZHandler")]
        public override void SetPlaySounds(bool p0)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0);
            _members.InstanceMethods.InvokeAbstractVoidMethod("setPlaySounds.(Z)V", this, __args);
        }

        /// <summary>
        /// Write side of PreviewFrameRate, passing a Java float.
        /// </summary>
        [Register("setPreviewFrameRate", "(F)V", "GetSetPreviewFrameRate_FHandler")]
        public override void SetPreviewFrameRate(float p0)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0);
            _members.InstanceMethods.InvokeAbstractVoidMethod("setPreviewFrameRate.(F)V", this, __args);
        }

        /// <summary>
        /// Write side of the read-only WhiteBalance property.
        /// </summary>
        [Register("setWhiteBalance", "(Lcom/telvavo/cameraview/controls/WhiteBalance;)V", "GetSetWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_Handler")]
        public override void SetWhiteBalance(WhiteBalance p0)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                _members.InstanceMethods.InvokeAbstractVoidMethod("setWhiteBalance.(Lcom/telvavo/cameraview/controls/WhiteBalance;)V", this, __args);
            }
            finally
            {
                global::System.GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// Descriptor "(F[Landroid/graphics/PointF;Z)V" means a float, a PointF array and a
        /// boolean, returning void; the array goes through the same build, copy-back and free steps
        /// as in SetExposureCorrection.
        /// </summary>
        [Register("setZoom", "(F[Landroid/graphics/PointF;Z)V", "GetSetZoom_FarrayLandroid_graphics_PointF_ZHandler")]
        public override void SetZoom(float p0, global::Android.Graphics.PointF[] p1, bool p2)
        {
            // Created before the try, so an exception here skips the finally and never reaches the
            // copy-back.
            var p1_ = JNIEnv.NewArray<global::Android.Graphics.PointF>(p1);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                __args[0] = new JniArgumentValue(p0);
                __args[1] = new JniArgumentValue(p1_);
                __args[2] = new JniArgumentValue(p2);
                _members.InstanceMethods.InvokeAbstractVoidMethod("setZoom.(F[Landroid/graphics/PointF;Z)V", this, __args);
            }
            finally
            {
                // A null p1 has no Java array to copy back into it or to free, so both steps are
                // skipped.
                if (p1 != null)
                {
                    // Writes the Java array's elements back into p1, so any element Java replaced
                    // is reflected in the caller's array.
                    JNIEnv.CopyArray<global::Android.Graphics.PointF>(p1_, p1);
                    JNIEnv.DeleteLocalRef(p1_);
                }

                global::System.GC.KeepAlive(p1);
            }
        }

        /// <summary>
        /// Three object arguments, each sent as its handle or as zero for null, so Java may receive
        /// any of them as null; all three wrappers are kept alive until the call returns.
        /// </summary>
        [Register("startAutoFocus", "(Lcom/telvavo/cameraview/gesture/Gesture;Lcom/telvavo/cameraview/metering/MeteringRegions;Landroid/graphics/PointF;)V", "GetStartAutoFocus_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_metering_MeteringRegions_Landroid_graphics_PointF_Handler")]
        public override void StartAutoFocus(Com.Telvavo.Cameraview.Gesture.Gesture p0, MeteringRegions p1, global::Android.Graphics.PointF p2)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                __args[1] = new JniArgumentValue((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p1).Handle);
                __args[2] = new JniArgumentValue((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p2).Handle);
                _members.InstanceMethods.InvokeAbstractVoidMethod("startAutoFocus.(Lcom/telvavo/cameraview/gesture/Gesture;Lcom/telvavo/cameraview/metering/MeteringRegions;Landroid/graphics/PointF;)V", this, __args);
            }
            finally
            {
                global::System.GC.KeepAlive(p0);
                global::System.GC.KeepAlive(p1);
                global::System.GC.KeepAlive(p2);
            }
        }

        /// <summary>
        /// No arguments and no result; a plain virtual call to Java stopVideo.
        /// </summary>
        [Register("stopVideo", "()V", "GetStopVideoHandler")]
        public override void StopVideo()
        {
            _members.InstanceMethods.InvokeAbstractVoidMethod("stopVideo.()V", this, null);
        }

        /// <summary>
        /// "PictureResult$Stub" is the JNI spelling of the nested Java class Stub inside
        /// PictureResult, which the managed side exposes as PictureResult.Stub.
        /// </summary>
        [Register("takePicture", "(Lcom/telvavo/cameraview/PictureResult$Stub;)V", "GetTakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_Handler")]
        public override void TakePicture(PictureResult.Stub p0)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                _members.InstanceMethods.InvokeAbstractVoidMethod("takePicture.(Lcom/telvavo/cameraview/PictureResult$Stub;)V", this, __args);
            }
            finally
            {
                global::System.GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// Same single-argument shape as TakePicture, calling Java takePictureSnapshot.
        /// </summary>
        [Register("takePictureSnapshot", "(Lcom/telvavo/cameraview/PictureResult$Stub;)V", "GetTakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_Handler")]
        public override void TakePictureSnapshot(PictureResult.Stub p0)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                _members.InstanceMethods.InvokeAbstractVoidMethod("takePictureSnapshot.(Lcom/telvavo/cameraview/PictureResult$Stub;)V", this, __args);
            }
            finally
            {
                global::System.GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// Sends the result stub, a java.io.File and a java.io.FileDescriptor; any of them may be
        /// null and is then passed to Java as null.
        /// </summary>
        [Register("takeVideo", "(Lcom/telvavo/cameraview/VideoResult$Stub;Ljava/io/File;Ljava/io/FileDescriptor;)V", "GetTakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_io_File_Ljava_io_FileDescriptor_Handler")]
        public override void TakeVideo(VideoResult.Stub p0, File p1, FileDescriptor p2)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                __args[1] = new JniArgumentValue((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p1).Handle);
                __args[2] = new JniArgumentValue((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p2).Handle);
                _members.InstanceMethods.InvokeAbstractVoidMethod("takeVideo.(Lcom/telvavo/cameraview/VideoResult$Stub;Ljava/io/File;Ljava/io/FileDescriptor;)V", this, __args);
            }
            finally
            {
                global::System.GC.KeepAlive(p0);
                global::System.GC.KeepAlive(p1);
                global::System.GC.KeepAlive(p2);
            }
        }

        /// <summary>
        /// Same as TakeVideo without the FileDescriptor argument, so the buffer has two slots.
        /// </summary>
        [Register("takeVideoSnapshot", "(Lcom/telvavo/cameraview/VideoResult$Stub;Ljava/io/File;)V", "GetTakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_io_File_Handler")]
        public override void TakeVideoSnapshot(VideoResult.Stub p0, File p1)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                __args[1] = new JniArgumentValue((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p1).Handle);
                _members.InstanceMethods.InvokeAbstractVoidMethod("takeVideoSnapshot.(Lcom/telvavo/cameraview/VideoResult$Stub;Ljava/io/File;)V", this, __args);
            }
            finally
            {
                global::System.GC.KeepAlive(p0);
                global::System.GC.KeepAlive(p1);
            }
        }

        /// <summary>
        /// Passes the result stub and an exception to Java; either may be null.
        /// </summary>
        [Register("onPictureResult", "(Lcom/telvavo/cameraview/PictureResult$Stub;Ljava/lang/Exception;)V", "GetOnPictureResult_Lcom_telvavo_cameraview_PictureResult_Stub_Ljava_lang_Exception_Handler")]
        public override void OnPictureResult(PictureResult.Stub p0, global::Java.Lang.Exception p1)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                // The exception's handle is read through Java.Lang.Throwable, the base class of
                // Java.Lang.Exception; a null exception is sent as a zero handle.
                __args[1] = new JniArgumentValue((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Throwable)p1).Handle);
                _members.InstanceMethods.InvokeAbstractVoidMethod("onPictureResult.(Lcom/telvavo/cameraview/PictureResult$Stub;Ljava/lang/Exception;)V", this, __args);
            }
            finally
            {
                global::System.GC.KeepAlive(p0);
                global::System.GC.KeepAlive(p1);
            }
        }

        /// <summary>
        /// Forwards one boolean to Java onPictureShutter.
        /// </summary>
        [Register("onPictureShutter", "(Z)V", "GetOnPictureShutter_ZHandler")]
        public override void OnPictureShutter(bool p0)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0);
            _members.InstanceMethods.InvokeAbstractVoidMethod("onPictureShutter.(Z)V", this, __args);
        }

        /// <summary>
        /// The three callbacks below take no arguments and only trigger the Java method of the same
        /// name.
        /// </summary>
        [Register("onSurfaceChanged", "()V", "GetOnSurfaceChangedHandler")]
        public override void OnSurfaceChanged()
        {
            _members.InstanceMethods.InvokeAbstractVoidMethod("onSurfaceChanged.()V", this, null);
        }

        /// <summary>
        /// Forwards to Java onVideoRecordingEnd with no arguments.
        /// </summary>
        [Register("onVideoRecordingEnd", "()V", "GetOnVideoRecordingEndHandler")]
        public override void OnVideoRecordingEnd()
        {
            _members.InstanceMethods.InvokeAbstractVoidMethod("onVideoRecordingEnd.()V", this, null);
        }

        /// <summary>
        /// Forwards to Java onVideoRecordingStart with no arguments.
        /// </summary>
        [Register("onVideoRecordingStart", "()V", "GetOnVideoRecordingStartHandler")]
        public override void OnVideoRecordingStart()
        {
            _members.InstanceMethods.InvokeAbstractVoidMethod("onVideoRecordingStart.()V", this, null);
        }

        /// <summary>
        /// Video counterpart of OnPictureResult: a VideoResult.Stub and an exception, with the
        /// exception's handle read through Throwable.
        /// </summary>
        [Register("onVideoResult", "(Lcom/telvavo/cameraview/VideoResult$Stub;Ljava/lang/Exception;)V", "GetOnVideoResult_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_lang_Exception_Handler")]
        public override void OnVideoResult(VideoResult.Stub p0, global::Java.Lang.Exception p1)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                __args[1] = new JniArgumentValue((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Throwable)p1).Handle);
                _members.InstanceMethods.InvokeAbstractVoidMethod("onVideoResult.(Lcom/telvavo/cameraview/VideoResult$Stub;Ljava/lang/Exception;)V", this, __args);
            }
            finally
            {
                global::System.GC.KeepAlive(p0);
                global::System.GC.KeepAlive(p1);
            }
        }
    }
}
