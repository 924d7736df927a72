/*
 * Wraps a Java TextureMediaEncoder, a MediaEncoder subclass built from a TextureConfig, and
 * connects it to managed code in both directions. Managed calls to EncodedBitRate, AcquireFrame,
 * OnPrepare, ShouldRenderFrame, OnStart and OnStop are forwarded to the Java methods through
 * _members. Each of those members also names a static Get…Handler in its Register attribute, which
 * lazily builds and caches a delegate to an n_ method. When Java calls that method, the n_ method
 * finds the managed peer from native__this and calls the managed member, so a managed override is
 * what runs. The nested Frame type exposes the timestamp and transform fields of frames returned
 * by AcquireFrame.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Telvavo.Cameraview.Video.Encoding
{
    /// <java-name>com/telvavo/cameraview/video/encoding/TextureMediaEncoder</java-name>
    /// <jni-dll-name>Com.Telvavo.CameraView</jni-dll-name>
    [Register("com/telvavo/cameraview/video/encoding/TextureMediaEncoder", DoNotGenerateAcw = true)]
    public class TextureMediaEncoder : global::Com.Telvavo.Cameraview.Video.Encoding.MediaEncoder
    {
        /// <summary>
        /// Resolves this class's own JNI handle; "new" hides MediaEncoder's class_ref.
        /// </summary>
        internal static new IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

        /// <java-name>FILTER_EVENT</java-name>
        [Register("FILTER_EVENT")]
        public const string FilterEvent = "filter";


        /// <java-name>FRAME_EVENT</java-name>
        [Register("FRAME_EVENT")]
        public const string FrameEvent = "frame";


        /// <summary>
        /// The member table shared by all instances; the key strings below, such as
        /// "onPrepare.(…)V", are resolved against the Java class named here.
        /// </summary>
        static readonly JniPeerMembers _members =  new XAPeerMembers ("com/telvavo/cameraview/video/encoding/TextureMediaEncoder", typeof (TextureMediaEncoder));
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
		/// Wraps an existing Java encoder; transfer decides who owns javaReference.
		/// </summary>
		protected TextureMediaEncoder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

#pragma warning disable CA1416
        /// <summary>
        /// Holds the Java-to-managed delegate for getEncodedBitRate; it stays null until the
        /// handler is first requested.
        /// </summary>
        static Delegate? cb_getEncodedBitRate;
#pragma warning restore CA1416

		/// <summary>
		/// Named in the Register attribute on the getter. The null check creates the delegate only
		/// once, and the static field keeps it reachable so native code never calls a collected
		/// delegate.
		/// </summary>
		static Delegate GetGetEncodedBitRateHandler ()
		{
			if (cb_getEncodedBitRate == null)
				cb_getEncodedBitRate = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I) n_GetEncodedBitRate);
			return cb_getEncodedBitRate;
		}

		/// <summary>
		/// Entry point from Java. DoNotTransfer is used because native__this belongs to the JNI
		/// call; the property read dispatches virtually, so a managed override's value is the one
		/// returned.
		/// </summary>
		static int n_GetEncodedBitRate (IntPtr jnienv, IntPtr native__this)
		{
			return Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.Encoding.TextureMediaEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.EncodedBitRate;
		}
#pragma warning restore CA1416

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='TextureMediaEncoder']/method[@name='getEncodedBitRate' and count(parameter)=0]"
        protected unsafe override int EncodedBitRate {
			[Register ("getEncodedBitRate", "()I", "GetGetEncodedBitRateHandler")]
			get {
				// Calls the Java getEncodedBitRate on this object; "()I" means no arguments and an
				// int result.
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getEncodedBitRate.()I", this, null);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='TextureMediaEncoder']/constructor[@name='TextureMediaEncoder' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.video.encoding.TextureConfig']]"
		[Register (".ctor", "(Lcom/telvavo/cameraview/video/encoding/TextureConfig;)V", "")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2067:UnrecognizedReflectionPattern",
			Justification = "The native constructor invocation is dynamic. This constructor invocation is guarded to ensure " +
			                "the constructor exists.")]
		public unsafe TextureMediaEncoder (global::Com.Telvavo.Cameraview.Video.Encoding.TextureConfig config) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java object is already attached, as in the TextureConfig
			// constructor.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// One argument slot on the stack; a null config is passed as a zero handle, which
				// JNI treats as a Java null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (config == null ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
				// The same allocate, bind and construct order as TextureConfig, using the
				// constructor signature that takes a TextureConfig.
				var __o = _members.InstanceMethods.StartCreateInstance ("(Lcom/telvavo/cameraview/video/encoding/TextureConfig;)V", GetType (), __args);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/telvavo/cameraview/video/encoding/TextureConfig;)V", this, __args);
			} finally {
				// Keeps the config wrapper alive until the Java constructor has returned. Without
				// it, the wrapper could be collected and its reference released while the raw
				// handle is still in __args.
				global::System.GC.KeepAlive (config);
			}
		}
		/// <summary>
		/// Cached delegate for acquireFrame, created once by the handler below.
		/// </summary>
		static Delegate? cb_acquireFrame;

		static Delegate GetAcquireFrameHandler ()
		{
			if (cb_acquireFrame == null)
				cb_acquireFrame = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L) n_AcquireFrame);
			return cb_acquireFrame;
		}

		/// <summary>
		/// Converts the managed result into a new local reference for the JNI caller to receive as
		/// the return value.
		/// </summary>
		static IntPtr n_AcquireFrame (IntPtr jnienv, IntPtr native__this)
		{
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.Encoding.TextureMediaEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.AcquireFrame ());
		}
#pragma warning restore CA1416

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='TextureMediaEncoder']/method[@name='acquireFrame' and count(parameter)=0]"
		[Register ("acquireFrame", "()Lcom/telvavo/cameraview/video/encoding/TextureMediaEncoder$Frame;", "GetAcquireFrameHandler")]
		public virtual unsafe global::Com.Telvavo.Cameraview.Video.Encoding.TextureMediaEncoder.Frame AcquireFrame ()
		{
			// The Java method returns a local reference; TransferLocalRef lets GetObject take it
			// over and wrap it as a Frame.
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.Encoding.TextureMediaEncoder.Frame>(_members.InstanceMethods.InvokeVirtualObjectMethod ("acquireFrame.()Lcom/telvavo/cameraview/video/encoding/TextureMediaEncoder$Frame;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}
		/// <summary>
		/// Cached delegate for onPrepare; the long suffix in the name spells out the Java parameter
		/// types so overloads cannot collide.
		/// </summary>
		static Delegate? cb_onPrepare_Lcom_telvavo_cameraview_video_encoding_MediaEncoderEngine_Controller_J;

		/// <summary>
		/// Creates the onPrepare delegate on first request and returns the cached one afterwards.
		/// </summary>
		static Delegate GetOnPrepare_Lcom_telvavo_cameraview_video_encoding_MediaEncoderEngine_Controller_JHandler ()
		{
			if (cb_onPrepare_Lcom_telvavo_cameraview_video_encoding_MediaEncoderEngine_Controller_J == null)
				cb_onPrepare_Lcom_telvavo_cameraview_video_encoding_MediaEncoderEngine_Controller_J = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLJ_V) n_OnPrepare_Lcom_telvavo_cameraview_video_encoding_MediaEncoderEngine_Controller_J);
			return cb_onPrepare_Lcom_telvavo_cameraview_video_encoding_MediaEncoderEngine_Controller_J;
		}

		/// <summary>
		/// Resolves both the encoder and the controller from their JNI handles without taking
		/// ownership, then passes maxLengthUs through unchanged to the managed override.
		/// </summary>
		static void n_OnPrepare_Lcom_telvavo_cameraview_video_encoding_MediaEncoderEngine_Controller_J (IntPtr jnienv, IntPtr native__this, IntPtr native_controller, long maxLengthUs)
		{
			global::Com.Telvavo.Cameraview.Video.Encoding.TextureMediaEncoder __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.Encoding.TextureMediaEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.Video.Encoding.MediaEncoderEngine.Controller? controller = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.Encoding.MediaEncoderEngine.Controller> (native_controller, JniHandleOwnership.DoNotTransfer)!;
			__this.OnPrepare (controller, maxLengthUs);
		}
#pragma warning restore CA1416

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='TextureMediaEncoder']/method[@name='onPrepare' and count(parameter)=2 and parameter[1][@type='com.telvavo.cameraview.video.encoding.MediaEncoderEngine.Controller'] and parameter[2][@type='long']]"
		[Register ("onPrepare", "(Lcom/telvavo/cameraview/video/encoding/MediaEncoderEngine$Controller;J)V", "GetOnPrepare_Lcom_telvavo_cameraview_video_encoding_MediaEncoderEngine_Controller_JHandler")]
        protected unsafe override void OnPrepare (global::Com.Telvavo.Cameraview.Video.Encoding.MediaEncoderEngine.Controller controller, long maxLengthUs)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Two slots: the controller handle, or zero for null, and maxLengthUs as a JNI
				// long, matching the "(…Controller;J)V" signature.
				__args [0] = new JniArgumentValue (controller == null ? IntPtr.Zero : ((global::Java.Lang.Object) controller).Handle);
				__args [1] = new JniArgumentValue (maxLengthUs);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onPrepare.(Lcom/telvavo/cameraview/video/encoding/MediaEncoderEngine$Controller;J)V", this, __args);
			} finally {
				// Keeps the controller wrapper reachable until the Java call has finished using
				// its handle.
				global::System.GC.KeepAlive (controller);
			}
		}
		/// <summary>
		/// Cached delegate for shouldRenderFrame(long).
		/// </summary>
		static Delegate? cb_shouldRenderFrame_J;

		static Delegate GetShouldRenderFrame_JHandler ()
		{
			if (cb_shouldRenderFrame_J == null)
				cb_shouldRenderFrame_J = JNINativeWrapper.CreateDelegate((_JniMarshal_PPJ_Z) n_ShouldRenderFrame_J);
			return cb_shouldRenderFrame_J;
		}

		/// <summary>
		/// The managed bool result goes back to Java as the method's boolean return.
		/// </summary>
		static bool n_ShouldRenderFrame_J (IntPtr jnienv, IntPtr native__this, long timestampUs)
		{
			return Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.Encoding.TextureMediaEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.ShouldRenderFrame (timestampUs);
		}
#pragma warning restore CA1416

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='TextureMediaEncoder']/method[@name='shouldRenderFrame' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("shouldRenderFrame", "(J)Z", "GetShouldRenderFrame_JHandler")]
		protected virtual unsafe bool ShouldRenderFrame (long timestampUs)
		{
			// A single long argument carries timestampUs unchanged to the Java "(J)Z" method.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (timestampUs);
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("shouldRenderFrame.(J)Z", this, __args);
		}
		/// <summary>
		/// Cached delegate for onStart, built once on first request.
		/// </summary>
		static Delegate? cb_onStart;

		static Delegate GetOnStartHandler ()
		{
			if (cb_onStart == null)
				cb_onStart = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V) n_OnStart);
			return cb_onStart;
		}

		/// <summary>
		/// Forwards a Java onStart call on this object to the managed OnStart, which is an override
		/// if one exists.
		/// </summary>
		static void n_OnStart (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.Encoding.TextureMediaEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.OnStart ();
		}
#pragma warning restore CA1416

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='TextureMediaEncoder']/method[@name='onStart' and count(parameter)=0]"
		[Register ("onStart", "()V", "GetOnStartHandler")]
        protected unsafe override void OnStart ()
		{
			// No arguments, so null is passed for the argument pointer.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("onStart.()V", this, null);
		}
		/// <summary>
		/// Cached delegate for onStop, mirroring the onStart one.
		/// </summary>
		static Delegate? cb_onStop;

		static Delegate GetOnStopHandler ()
		{
			if (cb_onStop == null)
				cb_onStop = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V) n_OnStop);
			return cb_onStop;
		}

		/// <summary>
		/// Forwards a Java onStop call to the managed OnStop.
		/// </summary>
		static void n_OnStop (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.Encoding.TextureMediaEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.OnStop ();
		}
#pragma warning restore CA1416

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='TextureMediaEncoder']/method[@name='onStop' and count(parameter)=0]"
		[Register ("onStop", "()V", "GetOnStopHandler")]
        protected unsafe override void OnStop ()
		{
			// Calls the Java onStop with no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("onStop.()V", this, null);
		}

		/// <summary>
		/// Wraps the Java nested class TextureMediaEncoder$Frame. With only the protected handle
		/// constructor shown, instances come from existing Java objects, such as those returned by
		/// AcquireFrame.
		/// </summary>
		[global::Android.Runtime.Register ("com/telvavo/cameraview/video/encoding/TextureMediaEncoder$Frame", DoNotGenerateAcw=true)]
		public class Frame : global::Java.Lang.Object
		{
			// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='TextureMediaEncoder.Frame']/field[@name='timestampMillis']"
			[Register ("timestampMillis")]
			public long TimestampMillis {
				get {
					// Reads the Java long field timestampMillis ("J") on every access.
					return _members.InstanceFields.GetInt64Value("timestampMillis.J", this);
				}
				set {
					_members.InstanceFields.SetValue("timestampMillis.J", this, value);
				}
			}
			// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='TextureMediaEncoder.Frame']/field[@name='timestampNanos']"
			[Register ("timestampNanos")]
			public long TimestampNanos {
				get {
					// timestampNanos is a separate Java long field; setting one timestamp does not
					// change the other.
					return _members.InstanceFields.GetInt64Value("timestampNanos.J", this);
				}
				set {
					_members.InstanceFields.SetValue("timestampNanos.J", this, value);
				}
			}
			// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='TextureMediaEncoder.Frame']/field[@name='transform']"
			[Register ("transform")]
			public global::System.Collections.Generic.IList<float> Transform {
				get {
					// Reads the Java float[] field ("[F") and exposes it as IList<float>;
					// TransferLocalRef gives the field's local reference to the conversion.
					return global::Android.Runtime.JavaArray<float>.FromJniHandle(_members.InstanceFields.GetObjectValue("transform.[F", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Builds a Java float array local reference from the list and stores it in the
					// field. The local reference is deleted afterwards, since the field holds its
					// own reference.
					IntPtr local_value = global::Android.Runtime.JavaArray<float>.ToLocalJniHandle(value);

					try
					{
						_members.InstanceFields.SetValue("transform.[F", this, new JniObjectReference(local_value));
					}
					finally
					{
						global::Android.Runtime.JNIEnv.DeleteLocalRef(local_value);
					}
				}
			}


			/// <summary>
			/// Frame resolves its class handle from its own table, not from the outer encoder's.
			/// </summary>
			internal new static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

			/// <summary>
			/// A separate member table keyed by the "$Frame" class name, so the field keys above
			/// are looked up on the nested Java class.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/telvavo/cameraview/video/encoding/TextureMediaEncoder$Frame", typeof (TextureMediaEncoder.Frame));
			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			public override JniPeerMembers JniPeerMembers => _members;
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
			/// Wraps an existing Java Frame; transfer states ownership of javaReference.
			/// </summary>
			protected Frame (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}
    }
}
