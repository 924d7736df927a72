/*
 * Exposes the fields of a Java TextureConfig object to managed code through JNI. Each property
 * reads or writes the Java field directly on every access, so the values live only on the Java
 * object. It extends VideoConfig, which holds the size, rate and codec fields; this type adds the
 * EGL context, the overlay drawer, target and rotation, the two scale factors and a texture id.
 * All lookups go through the static _members table, keyed by "name.signature" strings that must
 * match the Java field exactly or the access fails at run time.
 */
using Android.Runtime;
using Com.Telvavo.Cameraview.Overlay;
using Java.Interop;
using System;

namespace Com.Telvavo.Cameraview.Video.Encoding
{
    /// <java-name>com/telvavo/cameraview/video/encoding/TextureConfig</java-name>
    /// <jni-dll-name>Com.Telvavo.CameraView</jni-dll-name>
    [Register("com/telvavo/cameraview/video/encoding/TextureConfig", DoNotGenerateAcw = true)]
    public class TextureConfig : VideoConfig
    {
        /// <summary>
        /// Returns the JNI class handle from this type's own _members; "new" hides VideoConfig's
        /// member of the same name, so each level resolves its own Java class.
        /// </summary>
        internal static new IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

        /// <java-name>eglContext</java-name>
        [Register("eglContext")]
        public global::Android.Opengl.EGLContext EglContext
        {
            get
            {
                // GetObjectValue yields a local reference; TransferLocalRef hands it to GetObject,
                // which takes ownership of it, so the getter leaves nothing for the caller to
                // release.
                return Java.Lang.Object.GetObject<global::Android.Opengl.EGLContext>(_members.InstanceFields.GetObjectValue("eglContext.Landroid/opengl/EGLContext;", this).Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                // Creates a local JNI reference for the managed value so it can be passed to
                // SetValue; the finally below deletes it whether or not the store succeeds.
                IntPtr local_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle(value);

                try
                {
                    // The key "eglContext.Landroid/opengl/EGLContext;" names the field and its JNI
                    // type; a mismatch with the Java declaration fails only when this line runs.
                    _members.InstanceFields.SetValue("eglContext.Landroid/opengl/EGLContext;", this, new JniObjectReference(local_value));
                }
                finally
                {
                    // Deleting the local reference is needed because each set would otherwise
                    // leave one behind in the local reference table; the Java field keeps its own
                    // reference to the object.
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(local_value);
                }
            }
        }

        /// <java-name>overlayDrawer</java-name>
        [Register("overlayDrawer")]
        public global::Com.Telvavo.Cameraview.Overlay.OverlayDrawer OverlayDrawer
        {
            get
            {
                return Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Overlay.OverlayDrawer>(_members.InstanceFields.GetObjectValue("overlayDrawer.Lcom/telvavo/cameraview/overlay/OverlayDrawer;", this).Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                IntPtr local_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle(value);

                try
                {
                    _members.InstanceFields.SetValue("overlayDrawer.Lcom/telvavo/cameraview/overlay/OverlayDrawer;", this, new JniObjectReference(local_value));
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(local_value);
                }
            }
        }

        /// <java-name>overlayRotation</java-name>
        [Register("overlayRotation")]
        public int OverlayRotation
        {
            get
            {
                // Primitive fields need no reference handling; "I" is the JNI signature for int.
                return _members.InstanceFields.GetInt32Value("overlayRotation.I", this);
            }
            set
            {
                _members.InstanceFields.SetValue("overlayRotation.I", this, value);
            }
        }

        /// <java-name>overlayTarget</java-name>
        [Register("overlayTarget")]
        public global::Com.Telvavo.Cameraview.Overlay.OverlayTarget OverlayTarget
        {
            get
            {
                // The managed type is OverlayTarget, but the signature must keep the Java nested
                // name Overlay$Target, because that is how the field is declared on the Java side.
                return Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Overlay.OverlayTarget>(_members.InstanceFields.GetObjectValue("overlayTarget.Lcom/telvavo/cameraview/overlay/Overlay$Target;", this).Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                IntPtr local_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle(value);

                try
                {
                    _members.InstanceFields.SetValue("overlayTarget.Lcom/telvavo/cameraview/overlay/Overlay$Target;", this, new JniObjectReference(local_value));
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(local_value);
                }
            }
        }

        /// <java-name>scaleX</java-name>
        [Register("scaleX")]
        public float ScaleX
        {
            get
            {
                // "F" is the JNI signature for float, so the value moves as a plain float with no
                // reference to manage.
                return _members.InstanceFields.GetSingleValue("scaleX.F", this);
            }
            set
            {
                _members.InstanceFields.SetValue("scaleX.F", this, value);
            }
        }

        /// <java-name>scaleY</java-name>
        [Register("scaleY")]
        public float ScaleY
        {
            get
            {
                return _members.InstanceFields.GetSingleValue("scaleY.F", this);
            }
            set
            {
                _members.InstanceFields.SetValue("scaleY.F", this, value);
            }
        }

        /// <java-name>textureId</java-name>
        [Register("textureId")]
        public int TextureId
        {
            get
            {
                return _members.InstanceFields.GetInt32Value("textureId.I", this);
            }
            set
            {
                _members.InstanceFields.SetValue("textureId.I", this, value);
            }
        }


        /// <summary>
        /// Built once per type and shared by every instance; it resolves and caches the Java class
        /// and the field and constructor IDs named by the strings in this class.
        /// </summary>
        static readonly JniPeerMembers _members =  new XAPeerMembers ("com/telvavo/cameraview/video/encoding/TextureConfig", typeof (TextureConfig));
        /// <summary>
        /// Hands base-class code this type's member table, so lookups resolve against TextureConfig
        /// and not VideoConfig.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2067:UnrecognizedReflectionPattern",
			Justification = "_members.JniPeerType.PeerReference.Handle should not be System.IntPtr.Zero")]
        protected override IntPtr ThresholdClass {
			// Reports this type's Java class handle to the Java.Lang.Object machinery, taken from
			// the same cached table as class_ref.
			get { return _members.JniPeerType.PeerReference.Handle; }
        }

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2067:UnrecognizedReflectionPattern",
			Justification = "_members.JniPeerType.PeerReference.Handle should not be System.IntPtr.Zero")]
        protected override global::System.Type ThresholdType {
			// Reports the managed type paired with the Java class in _members.
			get { return _members.ManagedPeerType; }
        }

		/// <summary>
		/// Wraps an existing Java object; transfer states whether this wrapper takes ownership of
		/// javaReference or leaves it with the caller.
		/// </summary>
		protected TextureConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='TextureConfig']/constructor[@name='TextureConfig' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2067:UnrecognizedReflectionPattern",
			Justification = "The native constructor invocation is dynamic. This constructor invocation is guarded to ensure " +
			                "the constructor exists.")]
		public unsafe TextureConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java object is already attached to this instance, and
			// creating another would leave a second Java object with no managed owner.
			if (Handle != IntPtr.Zero)
				return;

			// Allocates the Java object for the runtime type (GetType() so managed subclasses get
			// their own Java peer), binds the handle, then runs the Java "()V" constructor. The
			// handle is set before the constructor runs so that Java calls made during
			// construction reach this instance.
			var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
	}
}
