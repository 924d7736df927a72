/*
 * Wraps the Java VideoConfig, the base configuration that TextureConfig extends. Its properties
 * read and write the Java fields width, height, bitRate, frameRate, rotation, mimeType and encoder
 * directly through the shared _members table. String fields are converted between Java strings and
 * managed strings on each access. Copy forwards to the Java copy method and is also registered as
 * a callback, so a managed override runs when Java calls copy on a managed subclass.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Telvavo.Cameraview.Video.Encoding
{
    /// <java-name>com/telvavo/cameraview/video/encoding/VideoConfig</java-name>
    /// <jni-dll-name>Com.Telvavo.CameraView</jni-dll-name>
    [Register("com/telvavo/cameraview/video/encoding/VideoConfig", DoNotGenerateAcw = true)]
    public class VideoConfig : Java.Lang.Object
    {
        /// <summary>
        /// This class's JNI handle, hidden separately from Java.Lang.Object's.
        /// </summary>
        internal static new IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

        /// <java-name>bitRate</java-name>
        [Register("bitRate")]
        public int BitRate
        {
            get
            {
                // "I" marks an int field; the value is read from the Java object on each access,
                // not stored in managed code.
                return _members.InstanceFields.GetInt32Value("bitRate.I", this);
            }
            set
            {
                _members.InstanceFields.SetValue("bitRate.I", this, value);
            }
        }

        /// <java-name>encoder</java-name>
        [Register("encoder")]
        public string Encoder
        {
            get
            {
                // GetString turns the Java String into a managed string; with TransferLocalRef it
                // also releases the local reference that GetObjectValue returned.
                return Android.Runtime.JNIEnv.GetString(_members.InstanceFields.GetObjectValue("encoder.Ljava/lang/String;", this).Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                // NewString creates a Java string as a local reference; it is deleted after the
                // store because the field keeps its own reference.
                IntPtr local_value = global::Android.Runtime.JNIEnv.NewString(value);

                try
                {
                    _members.InstanceFields.SetValue("encoder.Ljava/lang/String;", this, new JniObjectReference(local_value));
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(local_value);
                }
            }
        }

        /// <java-name>frameRate</java-name>
        [Register("frameRate")]
        public int FrameRate
        {
            get
            {
                // Same int pattern as bitRate, keyed "frameRate.I".
                return _members.InstanceFields.GetInt32Value("frameRate.I", this);
            }
            set
            {
                _members.InstanceFields.SetValue("frameRate.I", this, value);
            }
        }

        /// <java-name>height</java-name>
        [Register("height")]
        public int Height
        {
            get
            {
                return _members.InstanceFields.GetInt32Value("height.I", this);
            }
            set
            {
                _members.InstanceFields.SetValue("height.I", this, value);
            }
        }

        /// <java-name>mimeType</java-name>
        [Register("mimeType")]
        public string MimeType
        {
            get
            {
                // mimeType uses the same String handling as encoder, under its own field key.
                return Android.Runtime.JNIEnv.GetString(_members.InstanceFields.GetObjectValue("mimeType.Ljava/lang/String;", this).Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                IntPtr local_value = global::Android.Runtime.JNIEnv.NewString(value);

                try
                {
                    _members.InstanceFields.SetValue("mimeType.Ljava/lang/String;", this, new JniObjectReference(local_value));
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(local_value);
                }
            }
        }

        /// <java-name>rotation</java-name>
        [Register("rotation")]
        public int Rotation
        {
            get
            {
                // Rotation is a plain int field; TextureConfig adds a separate overlayRotation
                // field of its own.
                return _members.InstanceFields.GetInt32Value("rotation.I", this);
            }
            set
            {
                _members.InstanceFields.SetValue("rotation.I", this, value);
            }
        }

        /// <java-name>width</java-name>
        [Register("width")]
        public int Width
        {
            get
            {
                return _members.InstanceFields.GetInt32Value("width.I", this);
            }
            set
            {
                _members.InstanceFields.SetValue("width.I", this, value);
            }
        }


        /// <summary>
        /// The per-type table of the Java class and the field, constructor and copy IDs named by
        /// this class's key strings.
        /// </summary>
        static readonly JniPeerMembers _members =  new XAPeerMembers ("com/telvavo/cameraview/video/encoding/VideoConfig", typeof (VideoConfig));
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2067:UnrecognizedReflectionPattern",
			Justification = "_members.JniPeerType.PeerReference.Handle should not be System.IntPtr.Zero")]
        protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
        }

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2067:UnrecognizedReflectionPattern",
			Justification = "_members.JniPeerType.PeerReference.Handle should not be System.IntPtr.Zero")]
        protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
        }

		/// <summary>
		/// Wraps an existing Java VideoConfig; transfer states ownership of javaReference.
		/// </summary>
		protected VideoConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='VideoConfig']/constructor[@name='VideoConfig' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2067:UnrecognizedReflectionPattern",
			Justification = "The native constructor invocation is dynamic. This constructor invocation is guarded to ensure " +
			                "the constructor exists.")]
		public unsafe VideoConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java object is already attached, so no new one is created.
			if (Handle != IntPtr.Zero)
				return;

			// Allocate for the runtime type, bind the handle, then run the Java "()V" constructor,
			// in the same order as in TextureConfig.
			var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
		/// <summary>
		/// Cached delegate for copy, created once and kept reachable in this static field.
		/// </summary>
		static Delegate? cb_copy_Lcom_telvavo_cameraview_video_encoding_VideoConfig_;

		static Delegate GetCopy_Lcom_telvavo_cameraview_video_encoding_VideoConfig_Handler ()
		{
			if (cb_copy_Lcom_telvavo_cameraview_video_encoding_VideoConfig_ == null)
				cb_copy_Lcom_telvavo_cameraview_video_encoding_VideoConfig_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V) n_Copy_Lcom_telvavo_cameraview_video_encoding_VideoConfig_);
			return cb_copy_Lcom_telvavo_cameraview_video_encoding_VideoConfig_;
		}

		/// <summary>
		/// The output is resolved without taking ownership and may be null, unlike __this; it is
		/// passed to Copy as it is.
		/// </summary>
		static void n_Copy_Lcom_telvavo_cameraview_video_encoding_VideoConfig_ (IntPtr jnienv, IntPtr native__this, IntPtr native_output)
		{
			global::Com.Telvavo.Cameraview.Video.Encoding.VideoConfig __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.Encoding.VideoConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object? output = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_output, JniHandleOwnership.DoNotTransfer);
			__this.Copy (output);
		}
#pragma warning restore CA1416

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='VideoConfig']/method[@name='copy' and count(parameter)=1 and parameter[1][@type='C']]"
		[Register ("copy", "(Lcom/telvavo/cameraview/video/encoding/VideoConfig;)V", "GetCopy_Lcom_telvavo_cameraview_video_encoding_VideoConfig_Handler")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"C extends com.telvavo.cameraview.video.encoding.VideoConfig"})]
		protected virtual unsafe void Copy (global::Java.Lang.Object output)
		{
			// The managed parameter is Java.Lang.Object because the Java parameter is a type
			// variable C bounded by VideoConfig, which the JNI signature shows as VideoConfig. A
			// local reference is made for the call and deleted in finally.
			IntPtr native_output = global::Android.Runtime.JNIEnv.ToLocalJniHandle (output);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_output);
				// Calls the Java copy on this object with output as its only argument.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("copy.(Lcom/telvavo/cameraview/video/encoding/VideoConfig;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_output);
				// Keeps the output wrapper reachable until the Java call no longer needs its
				// handle.
				global::System.GC.KeepAlive (output);
			}
		}
	}
}
