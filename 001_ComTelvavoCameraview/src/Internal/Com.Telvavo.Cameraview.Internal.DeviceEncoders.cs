/*
 * Wraps a Java object built from a mode, a video type string, an audio type string and two
 * offsets, and forwards queries about encoder names, supported bit rates, a supported frame rate
 * and a supported video size, plus two void TryConfigure calls that take a MIME type and numeric
 * settings. Each public member packs its arguments into a stackalloc JNI argument array and calls
 * Java through _members, turning strings and Size peers into JNI references on the way in and back
 * into managed objects on the way out. Every virtual member also has a static n_ callback and a
 * lazily built delegate, so a Java call can reach a managed subclass that overrides it. Two nested
 * exception peers and two mode constants complete the class.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using Java.Nio;
using Java.Util;

namespace Com.Telvavo.Cameraview.Internal {
	[global::Android.Runtime.Register ("com/telvavo/cameraview/internal/DeviceEncoders", DoNotGenerateAcw=true)]
	public class DeviceEncoders : global::Java.Lang.Object {

		/// <summary>
		/// Managed peer of a nested Java RuntimeException; it has only the protected handle
		/// constructor, so managed code receives instances wrapped from Java instead of creating
		/// them, and its own _members keeps its lookups apart from the outer class.
		/// </summary>
		[global::Android.Runtime.Register ("com/telvavo/cameraview/internal/DeviceEncoders$AudioException", DoNotGenerateAcw=true)]
		public class AudioException : global::Java.Lang.RuntimeException {


			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {
					return _members;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			protected AudioException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/telvavo/cameraview/internal/DeviceEncoders$AudioException", typeof (AudioException));
		}

		/// <summary>
		/// Same shape as AudioException but bound to the other nested Java exception class; being a
		/// separate type, a catch clause can tell the two apart.
		/// </summary>
		[global::Android.Runtime.Register ("com/telvavo/cameraview/internal/DeviceEncoders$VideoException", DoNotGenerateAcw=true)]
		public class VideoException : global::Java.Lang.RuntimeException {


			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {
					return _members;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			protected VideoException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/telvavo/cameraview/internal/DeviceEncoders$VideoException", typeof (VideoException));
		}

		/// <summary>
		/// Mirror the Java static fields of the same names and are meant as the mode constructor
		/// argument; the managed side does not check mode, so any other int goes to Java unchanged.
		/// </summary>
		[global::Android.Runtime.Register ("MODE_PREFER_HARDWARE")]
		public const int ModePreferHardware = (int) 1;

		[global::Android.Runtime.Register ("MODE_RESPECT_ORDER")]
		public const int ModeRespectOrder = (int) 0;

		/// <summary>
		/// JNI class handle of the outer Java class, read from its own _members, separate from the
		/// nested exception classes.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the runtime which class these bindings declare;
		/// when the actual object is a managed subclass, virtual calls are made non-virtually
		/// against this class, so an override that calls base reaches the Java code instead of
		/// itself.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object; transfer decides whether the
		/// wrapper takes ownership of javaReference.
		/// </summary>
		protected DeviceEncoders (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/telvavo/cameraview/internal/DeviceEncoders", typeof (DeviceEncoders));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.internal']/class[@name='DeviceEncoders']/constructor[@name='DeviceEncoders' and count(parameter)=5 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='int'] and parameter[5][@type='int']]"
		[Register (".ctor", "(ILjava/lang/String;Ljava/lang/String;II)V", "")]
		public unsafe DeviceEncoders (int mode, string? videoType, string? audioType, int videoOffset, int audioOffset) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java object is already attached, so the Java constructor runs
			// at most once per peer.
			if (Handle != IntPtr.Zero)
				return;

			// Both Java strings are made before the try, and the finally deletes both local
			// references whether construction succeeds or throws, so they do not pile up in the
			// current JNI frame.
			IntPtr native_videoType = global::Android.Runtime.JNIEnv.NewString (videoType);
			IntPtr native_audioType = global::Android.Runtime.JNIEnv.NewString (audioType);
			try {
				// Order must match the signature (ILjava/lang/String;Ljava/lang/String;II)V: mode,
				// videoType, audioType, videoOffset, audioOffset; swapping the two strings or the
				// two offsets would compile and run but feed Java the wrong values.
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (mode);
				__args [1] = new JniArgumentValue (native_videoType);
				__args [2] = new JniArgumentValue (native_audioType);
				__args [3] = new JniArgumentValue (videoOffset);
				__args [4] = new JniArgumentValue (audioOffset);
				  // The handle is set between Start and Finish, so the peer is registered before
				  // the Java constructor body runs and can receive callbacks from it.
				  JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("(ILjava/lang/String;Ljava/lang/String;II)V", GetType (), __args);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(ILjava/lang/String;Ljava/lang/String;II)V", this, __args);
			} finally {
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_videoType);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_audioType);
			}
		}

		#pragma warning disable CA1416, CA1417, CA1418
		/// <summary>
		/// Built on first request by GetGetAudioEncoderHandler and reused afterwards; the Register
		/// attribute on AudioEncoder names that handler, so the runtime asks for it when a managed
		/// subclass overrides the getter.
		/// </summary>
		static Delegate? cb_getAudioEncoder;
		#pragma warning restore CA1416, CA1417, CA1418
		static Delegate GetGetAudioEncoderHandler ()
		{
			if (cb_getAudioEncoder == null)
				cb_getAudioEncoder = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAudioEncoder);
			return cb_getAudioEncoder;
		}

		/// <summary>
		/// Entry point when Java calls getAudioEncoder on a managed subclass: it finds the peer
		/// without taking ownership of the caller's reference, reads the overridable property and
		/// returns a new Java string reference for Java to use.
		/// </summary>
		static IntPtr n_GetAudioEncoder (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Telvavo.Cameraview.Internal.DeviceEncoders __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Internal.DeviceEncoders> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JNIEnv.NewString (__this.AudioEncoder);
		}

		#pragma warning disable CA1416, CA1417, CA1418
		/// <summary>
		/// Same lazy cache as cb_getAudioEncoder, for the getVideoEncoder callback.
		/// </summary>
		static Delegate? cb_getVideoEncoder;
		#pragma warning restore CA1416, CA1417, CA1418
		static Delegate GetGetVideoEncoderHandler ()
		{
			if (cb_getVideoEncoder == null)
				cb_getVideoEncoder = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetVideoEncoder);
			return cb_getVideoEncoder;
		}

		/// <summary>
		/// Mirror of n_GetAudioEncoder that reads VideoEncoder instead.
		/// </summary>
		static IntPtr n_GetVideoEncoder (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Telvavo.Cameraview.Internal.DeviceEncoders __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Internal.DeviceEncoders> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JNIEnv.NewString (__this.VideoEncoder);
		}

		/// <summary>
		/// Dispatched through InvokeVirtualObjectMethod, so a managed subclass can override it; the
		/// result is converted with TransferLocalRef, which frees the Java string once it has been
		/// copied into a .NET string.
		/// </summary>
		public virtual unsafe string? AudioEncoder {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.internal']/class[@name='DeviceEncoders']/method[@name='getAudioEncoder' and count(parameter)=0]"
			[Register ("getAudioEncoder", "()Ljava/lang/String;", "GetGetAudioEncoderHandler")]
			get {
				const string __id = "getAudioEncoder.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same path as AudioEncoder, but for getVideoEncoder and its callback pair
		/// cb_getVideoEncoder and n_GetVideoEncoder.
		/// </summary>
		public virtual unsafe string? VideoEncoder {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.internal']/class[@name='DeviceEncoders']/method[@name='getVideoEncoder' and count(parameter)=0]"
			[Register ("getVideoEncoder", "()Ljava/lang/String;", "GetGetVideoEncoderHandler")]
			get {
				const string __id = "getVideoEncoder.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		#pragma warning disable CA1416, CA1417, CA1418
		/// <summary>
		/// Cached delegate for Java-to-managed calls of getSupportedAudioBitRate; the _PPI_I
		/// marshal type matches (env, this, int) returning int.
		/// </summary>
		static Delegate? cb_getSupportedAudioBitRate_I;
		#pragma warning restore CA1416, CA1417, CA1418
		static Delegate GetGetSupportedAudioBitRate_IHandler ()
		{
			if (cb_getSupportedAudioBitRate_I == null)
				cb_getSupportedAudioBitRate_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_I) n_GetSupportedAudioBitRate_I);
			return cb_getSupportedAudioBitRate_I;
		}

		/// <summary>
		/// Only the object reference needs converting; the int bitRate and the int result cross JNI
		/// unchanged.
		/// </summary>
		static int n_GetSupportedAudioBitRate_I (IntPtr jnienv, IntPtr native__this, int bitRate)
		{
			global::Com.Telvavo.Cameraview.Internal.DeviceEncoders __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Internal.DeviceEncoders> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			int __ret = __this.GetSupportedAudioBitRate (bitRate);
			return __ret;
		}

		#pragma warning disable CA1416, CA1417, CA1418
		/// <summary>
		/// Same pattern as cb_getSupportedAudioBitRate_I, for getSupportedVideoBitRate.
		/// </summary>
		static Delegate? cb_getSupportedVideoBitRate_I;
		#pragma warning restore CA1416, CA1417, CA1418
		static Delegate GetGetSupportedVideoBitRate_IHandler ()
		{
			if (cb_getSupportedVideoBitRate_I == null)
				cb_getSupportedVideoBitRate_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_I) n_GetSupportedVideoBitRate_I);
			return cb_getSupportedVideoBitRate_I;
		}

		/// <summary>
		/// Looks up the peer and forwards to the overridable GetSupportedVideoBitRate; no other
		/// marshalling is needed for ints.
		/// </summary>
		static int n_GetSupportedVideoBitRate_I (IntPtr jnienv, IntPtr native__this, int bitRate)
		{
			global::Com.Telvavo.Cameraview.Internal.DeviceEncoders __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Internal.DeviceEncoders> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			int __ret = __this.GetSupportedVideoBitRate (bitRate);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.internal']/class[@name='DeviceEncoders']/method[@name='getSupportedAudioBitRate' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getSupportedAudioBitRate", "(I)I", "GetGetSupportedAudioBitRate_IHandler")]
		public virtual unsafe int GetSupportedAudioBitRate (int bitRate)
		{
			// The requested bit rate goes in and Java's answer comes back as a plain int; the
			// managed side neither clamps nor checks it, so 0 or a negative value reaches Java as
			// given.
			const string __id = "getSupportedAudioBitRate.(I)I";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (bitRate);
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.internal']/class[@name='DeviceEncoders']/method[@name='getSupportedVideoBitRate' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getSupportedVideoBitRate", "(I)I", "GetGetSupportedVideoBitRate_IHandler")]
		public virtual unsafe int GetSupportedVideoBitRate (int bitRate)
		{
			// Identical to the audio version apart from the method ID; the two ID strings are the
			// only thing that tells them apart.
			const string __id = "getSupportedVideoBitRate.(I)I";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (bitRate);
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
			return __rm;
		}

		#pragma warning disable CA1416, CA1417, CA1418
		/// <summary>
		/// Cached delegate for getSupportedVideoFrameRate; _PPLI_I matches one object argument, one
		/// int and an int result.
		/// </summary>
		static Delegate? cb_getSupportedVideoFrameRate_Lcom_telvavo_cameraview_size_Size_I;
		#pragma warning restore CA1416, CA1417, CA1418
		static Delegate GetGetSupportedVideoFrameRate_Lcom_telvavo_cameraview_size_Size_IHandler ()
		{
			if (cb_getSupportedVideoFrameRate_Lcom_telvavo_cameraview_size_Size_I == null)
				cb_getSupportedVideoFrameRate_Lcom_telvavo_cameraview_size_Size_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_I) n_GetSupportedVideoFrameRate_Lcom_telvavo_cameraview_size_Size_I);
			return cb_getSupportedVideoFrameRate_Lcom_telvavo_cameraview_size_Size_I;
		}

		/// <summary>
		/// native_size is wrapped with DoNotTransfer because that reference belongs to the Java
		/// caller; the null-forgiving operator only quiets nullability analysis and adds no check.
		/// </summary>
		static int n_GetSupportedVideoFrameRate_Lcom_telvavo_cameraview_size_Size_I (IntPtr jnienv, IntPtr native__this, IntPtr native_size, int frameRate)
		{
			global::Com.Telvavo.Cameraview.Internal.DeviceEncoders __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Internal.DeviceEncoders> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.Size.Size? __arg0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.Size> (native_size, JniHandleOwnership.DoNotTransfer)!;
			int __ret = __this.GetSupportedVideoFrameRate (__arg0, frameRate);
			return __ret;
		}

		#pragma warning disable CA1416, CA1417, CA1418
		/// <summary>
		/// Cached delegate for getSupportedVideoSize, whose _PPL_L type takes one object and
		/// returns one.
		/// </summary>
		static Delegate? cb_getSupportedVideoSize_Lcom_telvavo_cameraview_size_Size_;
		#pragma warning restore CA1416, CA1417, CA1418
		static Delegate GetGetSupportedVideoSize_Lcom_telvavo_cameraview_size_Size_Handler ()
		{
			if (cb_getSupportedVideoSize_Lcom_telvavo_cameraview_size_Size_ == null)
				cb_getSupportedVideoSize_Lcom_telvavo_cameraview_size_Size_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetSupportedVideoSize_Lcom_telvavo_cameraview_size_Size_);
			return cb_getSupportedVideoSize_Lcom_telvavo_cameraview_size_Size_;
		}

		/// <summary>
		/// The Size returned by the override is turned into a new local reference with
		/// ToLocalJniHandle, which becomes the return value Java receives.
		/// </summary>
		static IntPtr n_GetSupportedVideoSize_Lcom_telvavo_cameraview_size_Size_ (IntPtr jnienv, IntPtr native__this, IntPtr native_size)
		{
			global::Com.Telvavo.Cameraview.Internal.DeviceEncoders __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Internal.DeviceEncoders> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.Size.Size? __arg0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.Size> (native_size, JniHandleOwnership.DoNotTransfer)!;
			var __ret = __this.GetSupportedVideoSize (__arg0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.internal']/class[@name='DeviceEncoders']/method[@name='getSupportedVideoFrameRate' and count(parameter)=2 and parameter[1][@type='com.telvavo.cameraview.size.Size'] and parameter[2][@type='int']]"
		[Register ("getSupportedVideoFrameRate", "(Lcom/telvavo/cameraview/size/Size;I)I", "GetGetSupportedVideoFrameRate_Lcom_telvavo_cameraview_size_Size_IHandler")]
		public virtual unsafe int GetSupportedVideoFrameRate (global::Com.Telvavo.Cameraview.Size.Size? size, int frameRate)
		{
			// The Size is sent as its Java handle, null as IntPtr.Zero, next to the int frame
			// rate, matching (Lcom/telvavo/cameraview/size/Size;I)I.
			const string __id = "getSupportedVideoFrameRate.(Lcom/telvavo/cameraview/size/Size;I)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((size == null) ? IntPtr.Zero : ((global::Java.Lang.Object) size).Handle);
				__args [1] = new JniArgumentValue (frameRate);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// Keeps size reachable until Java has returned, so its handle stays valid for the
				// whole call.
				GC.KeepAlive (size);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.internal']/class[@name='DeviceEncoders']/method[@name='getSupportedVideoSize' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.size.Size']]"
		[Register ("getSupportedVideoSize", "(Lcom/telvavo/cameraview/size/Size;)Lcom/telvavo/cameraview/size/Size;", "GetGetSupportedVideoSize_Lcom_telvavo_cameraview_size_Size_Handler")]
		public virtual unsafe global::Com.Telvavo.Cameraview.Size.Size? GetSupportedVideoSize (global::Com.Telvavo.Cameraview.Size.Size? size)
		{
			// Takes a Size and returns a Size through the JNI object-returning path; both
			// directions go through Java peer handles.
			const string __id = "getSupportedVideoSize.(Lcom/telvavo/cameraview/size/Size;)Lcom/telvavo/cameraview/size/Size;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((size == null) ? IntPtr.Zero : ((global::Java.Lang.Object) size).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef gives the returned Size reference to the wrapper, so the caller
				// has nothing to release.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.Size> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (size);
			}
		}

		#pragma warning disable CA1416, CA1417, CA1418
		/// <summary>
		/// Cached delegate for tryConfigureAudio; _PPLIII_V matches a string and three ints with no
		/// return value.
		/// </summary>
		static Delegate? cb_tryConfigureAudio_Ljava_lang_String_III;
		#pragma warning restore CA1416, CA1417, CA1418
		static Delegate GetTryConfigureAudio_Ljava_lang_String_IIIHandler ()
		{
			if (cb_tryConfigureAudio_Ljava_lang_String_III == null)
				cb_tryConfigureAudio_Ljava_lang_String_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIII_V) n_TryConfigureAudio_Ljava_lang_String_III);
			return cb_tryConfigureAudio_Ljava_lang_String_III;
		}

		/// <summary>
		/// mimeType arrives as a Java string reference owned by Java, hence GetString with
		/// DoNotTransfer; the three ints pass straight through to the override.
		/// </summary>
		static void n_TryConfigureAudio_Ljava_lang_String_III (IntPtr jnienv, IntPtr native__this, IntPtr native_mimeType, int bitRate, int sampleRate, int channels)
		{
			global::Com.Telvavo.Cameraview.Internal.DeviceEncoders __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Internal.DeviceEncoders> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? __arg0 = global::Android.Runtime.JNIEnv.GetString (native_mimeType, JniHandleOwnership.DoNotTransfer);
			__this.TryConfigureAudio (__arg0, bitRate, sampleRate, channels);
		}

		#pragma warning disable CA1416, CA1417, CA1418
		/// <summary>
		/// Cached delegate for tryConfigureVideo; _PPLLII_V covers the string, the Size and two
		/// ints with no return value.
		/// </summary>
		static Delegate? cb_tryConfigureVideo_Ljava_lang_String_Lcom_telvavo_cameraview_size_Size_II;
		#pragma warning restore CA1416, CA1417, CA1418
		static Delegate GetTryConfigureVideo_Ljava_lang_String_Lcom_telvavo_cameraview_size_Size_IIHandler ()
		{
			if (cb_tryConfigureVideo_Ljava_lang_String_Lcom_telvavo_cameraview_size_Size_II == null)
				cb_tryConfigureVideo_Ljava_lang_String_Lcom_telvavo_cameraview_size_Size_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLII_V) n_TryConfigureVideo_Ljava_lang_String_Lcom_telvavo_cameraview_size_Size_II);
			return cb_tryConfigureVideo_Ljava_lang_String_Lcom_telvavo_cameraview_size_Size_II;
		}

		/// <summary>
		/// Converts the MIME type string and the Size without taking either reference, then calls
		/// the overridable TryConfigureVideo.
		/// </summary>
		static void n_TryConfigureVideo_Ljava_lang_String_Lcom_telvavo_cameraview_size_Size_II (IntPtr jnienv, IntPtr native__this, IntPtr native_mimeType, IntPtr native_size, int frameRate, int bitRate)
		{
			global::Com.Telvavo.Cameraview.Internal.DeviceEncoders __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Internal.DeviceEncoders> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? __arg0 = global::Android.Runtime.JNIEnv.GetString (native_mimeType, JniHandleOwnership.DoNotTransfer);
			global::Com.Telvavo.Cameraview.Size.Size? __arg1 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.Size> (native_size, JniHandleOwnership.DoNotTransfer)!;
			__this.TryConfigureVideo (__arg0, __arg1, frameRate, bitRate);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.internal']/class[@name='DeviceEncoders']/method[@name='tryConfigureAudio' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[Register ("tryConfigureAudio", "(Ljava/lang/String;III)V", "GetTryConfigureAudio_Ljava_lang_String_IIIHandler")]
		public virtual unsafe void TryConfigureAudio (string? mimeType, int bitRate, int sampleRate, int channels)
		{
			// A void Java call, so the only outcome is returning or throwing; a Java exception
			// surfaces from the invoke call, and the finally still deletes the MIME type string.
			const string __id = "tryConfigureAudio.(Ljava/lang/String;III)V";
			IntPtr native_mimeType = global::Android.Runtime.JNIEnv.NewString (mimeType);
			try {
				// Order is mimeType, bitRate, sampleRate, channels; the three ints share one type,
				// so mixing them up compiles and runs but gives Java the wrong settings.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_mimeType);
				__args [1] = new JniArgumentValue (bitRate);
				__args [2] = new JniArgumentValue (sampleRate);
				__args [3] = new JniArgumentValue (channels);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_mimeType);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.internal']/class[@name='DeviceEncoders']/method[@name='tryConfigureVideo' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.telvavo.cameraview.size.Size'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[Register ("tryConfigureVideo", "(Ljava/lang/String;Lcom/telvavo/cameraview/size/Size;II)V", "GetTryConfigureVideo_Ljava_lang_String_Lcom_telvavo_cameraview_size_Size_IIHandler")]
		public virtual unsafe void TryConfigureVideo (string? mimeType, global::Com.Telvavo.Cameraview.Size.Size? size, int frameRate, int bitRate)
		{
			const string __id = "tryConfigureVideo.(Ljava/lang/String;Lcom/telvavo/cameraview/size/Size;II)V";
			IntPtr native_mimeType = global::Android.Runtime.JNIEnv.NewString (mimeType);
			try {
				// Order is mimeType, size, frameRate, bitRate; frameRate and bitRate are both
				// ints, so swapping them would pass silently.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_mimeType);
				__args [1] = new JniArgumentValue ((size == null) ? IntPtr.Zero : ((global::Java.Lang.Object) size).Handle);
				__args [2] = new JniArgumentValue (frameRate);
				__args [3] = new JniArgumentValue (bitRate);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Runs even when Java throws: the MIME type local reference is deleted and size is
				// kept alive until this point.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_mimeType);
			GC.KeepAlive (size);
			}
		}

	}
}
