/*
 * Binds the Java video encoding engine. MediaEncoder is an abstract encoder whose bit-rate getter
 * and prepare, start and stop hooks are invoked from Java. MediaEncoderEngine is built from an
 * output file, a video and an audio encoder, limits and a listener, and is started and stopped
 * from managed code. Controller is the object passed to OnPrepare, and IListener receives the
 * engine's start, stop and end events. Calls run both ways: managed code reaches Java through
 * JniPeerMembers or cached method IDs, and Java reaches managed subclasses and listener
 * implementations through static n_ callbacks supplied by the Get…Handler methods named in each
 * Register attribute. MediaEncoderInvoker and IListenerInvoker stand in for Java objects that have
 * no managed subclass, forwarding every abstract or interface member back to Java.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Video.Encoding {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='MediaEncoder']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/video/encoding/MediaEncoder", DoNotGenerateAcw=true)]
	public abstract partial class MediaEncoder : global::Java.Lang.Object {
		/// <summary>
		/// Peer table for the abstract Java class; MediaEncoderInvoker declares its own table keyed
		/// to its own type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/video/encoding/MediaEncoder", typeof (global::Com.Telvavo.Cameraview.Video.Encoding.MediaEncoder));

		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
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

		/// <summary>
		/// Handle-wrapping constructor used by MediaEncoderInvoker and managed subclasses; transfer
		/// decides whether the wrapper owns the reference.
		/// </summary>
		protected MediaEncoder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Callback delegate created on the first request and kept in this static field.
		/// GetEncodedBitRateHandler is the handler named in the getter's Register attribute.
		/// </summary>
		static Delegate? cb_getEncodedBitRate;
		#pragma warning disable 0169
		static Delegate GetEncodedBitRateHandler ()
		{
			if (cb_getEncodedBitRate == null)
				cb_getEncodedBitRate = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_EncodedBitRate);
			return cb_getEncodedBitRate;
		}

		static int n_EncodedBitRate (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.Encoding.MediaEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Runs the managed subclass's EncodedBitRate for a Java caller and returns it as a JNI
			// int; the receiver reference stays owned by Java.
			return __this.EncodedBitRate;
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='MediaEncoder']/method[@name='getEncodedBitRate' and count(parameter)=0]"
		protected abstract int EncodedBitRate {
			// Every concrete encoder must provide this. Java reaches it through the handler named
			// in the attribute, and managed code reaches it through the override.
			[Register ("getEncodedBitRate", "()I", "GetEncodedBitRateHandler")] get;
		}

		static Delegate? cb_onPrepare_Lcom_telvavo_cameraview_video_encoding_MediaEncoderEngine_Controller_J;
		#pragma warning disable 0169
		static Delegate GetOnPrepare_Lcom_telvavo_cameraview_video_encoding_MediaEncoderEngine_Controller_JHandler ()
		{
			if (cb_onPrepare_Lcom_telvavo_cameraview_video_encoding_MediaEncoderEngine_Controller_J == null)
				cb_onPrepare_Lcom_telvavo_cameraview_video_encoding_MediaEncoderEngine_Controller_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLJ_V) n_OnPrepare_Lcom_telvavo_cameraview_video_encoding_MediaEncoderEngine_Controller_J);
			return cb_onPrepare_Lcom_telvavo_cameraview_video_encoding_MediaEncoderEngine_Controller_J;
		}

		static void n_OnPrepare_Lcom_telvavo_cameraview_video_encoding_MediaEncoderEngine_Controller_J (IntPtr jnienv, IntPtr native__this, IntPtr native_controller, long maxLengthUs)
		{
			// The receiver and the Controller are unwrapped without taking ownership of either
			// reference, and maxLengthUs is passed through unchanged as a JNI long.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.Encoding.MediaEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var controller = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.Encoding.MediaEncoderEngine.Controller> (native_controller, JniHandleOwnership.DoNotTransfer);
			__this.OnPrepare (controller, maxLengthUs);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='MediaEncoder']/method[@name='onPrepare' and count(parameter)=2]"
		[Register ("onPrepare", "(Lcom/telvavo/cameraview/video/encoding/MediaEncoderEngine$Controller;J)V", "GetOnPrepare_Lcom_telvavo_cameraview_video_encoding_MediaEncoderEngine_Controller_JHandler")]
		protected abstract void OnPrepare (global::Com.Telvavo.Cameraview.Video.Encoding.MediaEncoderEngine.Controller? controller, long maxLengthUs);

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
			// Java's onStart on a managed subclass lands here and is forwarded to the abstract
			// OnStart with no arguments.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.Encoding.MediaEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnStart ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='MediaEncoder']/method[@name='onStart' and count(parameter)=0]"
		[Register ("onStart", "()V", "GetOnStartHandler")]
		protected abstract void OnStart ();

		static Delegate? cb_onStop;
		#pragma warning disable 0169
		static Delegate GetOnStopHandler ()
		{
			if (cb_onStop == null)
				cb_onStop = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnStop);
			return cb_onStop;
		}

		static void n_OnStop (IntPtr jnienv, IntPtr native__this)
		{
			// Same shape as n_OnStart; Java's onStop on a managed subclass is forwarded to OnStop.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.Encoding.MediaEncoder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnStop ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='MediaEncoder']/method[@name='onStop' and count(parameter)=0]"
		[Register ("onStop", "()V", "GetOnStopHandler")]
		protected abstract void OnStop ();
	}

	[global::Android.Runtime.Register ("com/telvavo/cameraview/video/encoding/MediaEncoder", DoNotGenerateAcw=true)]
	internal partial class MediaEncoderInvoker : global::Com.Telvavo.Cameraview.Video.Encoding.MediaEncoder {
		/// <summary>
		/// Wraps a Java MediaEncoder of any concrete Java class when no managed subclass exists.
		/// Unlike the interface invokers, this constructor does no type check on the handle.
		/// </summary>
		public MediaEncoderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// A separate peer table keyed to the invoker type, so the virtual calls below dispatch on
		/// the Java object's actual class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/video/encoding/MediaEncoder", typeof (MediaEncoderInvoker));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='MediaEncoder']/method[@name='getEncodedBitRate' and count(parameter)=0]"
		protected override unsafe int EncodedBitRate {
			[Register ("getEncodedBitRate", "()I", "GetEncodedBitRateHandler")]
			get {
				const string __id = "getEncodedBitRate.()I";
				// Virtual call, so whatever getEncodedBitRate the concrete Java encoder defines is
				// the one that runs.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='MediaEncoder']/method[@name='onPrepare' and count(parameter)=2]"
		[Register ("onPrepare", "(Lcom/telvavo/cameraview/video/encoding/MediaEncoderEngine$Controller;J)V", "GetOnPrepare_Lcom_telvavo_cameraview_video_encoding_MediaEncoderEngine_Controller_JHandler")]
		protected override unsafe void OnPrepare (global::Com.Telvavo.Cameraview.Video.Encoding.MediaEncoderEngine.Controller? controller, long maxLengthUs)
		{
			const string __id = "onPrepare.(Lcom/telvavo/cameraview/video/encoding/MediaEncoderEngine$Controller;J)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// The controller handle and maxLengthUs go to Java unchanged; a null controller
				// becomes a null reference.
				__args [0] = new JniArgumentValue ((controller == null) ? IntPtr.Zero : controller.Handle);
				__args [1] = new JniArgumentValue (maxLengthUs);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the controller wrapper alive until Java returns, since only its raw handle
				// is in the argument block.
				global::System.GC.KeepAlive (controller);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='MediaEncoder']/method[@name='onStart' and count(parameter)=0]"
		[Register ("onStart", "()V", "GetOnStartHandler")]
		protected override unsafe void OnStart ()
		{
			const string __id = "onStart.()V";
			// Forwards to the concrete Java encoder's onStart with no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='MediaEncoder']/method[@name='onStop' and count(parameter)=0]"
		[Register ("onStop", "()V", "GetOnStopHandler")]
		protected override unsafe void OnStop ()
		{
			const string __id = "onStop.()V";
			// Forwards to the concrete Java encoder's onStop with no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='MediaEncoderEngine']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/video/encoding/MediaEncoderEngine", DoNotGenerateAcw=true)]
	public partial class MediaEncoderEngine : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='MediaEncoderEngine']/field[@name='END_BY_USER']"
		[Register ("END_BY_USER")]
		public const int EndByUser = 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='MediaEncoderEngine']/field[@name='END_BY_MAX_DURATION']"
		[Register ("END_BY_MAX_DURATION")]
		public const int EndByMaxDuration = 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='MediaEncoderEngine']/field[@name='END_BY_MAX_SIZE']"
		[Register ("END_BY_MAX_SIZE")]
		public const int EndByMaxSize = 2;

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/interface[@name='MediaEncoderEngine.Listener']"
		[Register ("com/telvavo/cameraview/video/encoding/MediaEncoderEngine$Listener", "", "Com.Telvavo.Cameraview.Video.Encoding.MediaEncoderEngine/IListenerInvoker")]
		public interface IListener : IJavaObject, IJavaPeerable {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/interface[@name='MediaEncoderEngine.Listener']/method[@name='onEncodingStart' and count(parameter)=0]"
			[Register ("onEncodingStart", "()V", "GetOnEncodingStartHandler:Com.Telvavo.Cameraview.Video.Encoding.MediaEncoderEngine/IListenerInvoker, Com.TelvaVo.CameraView")]
			void OnEncodingStart ();

			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/interface[@name='MediaEncoderEngine.Listener']/method[@name='onEncodingStop' and count(parameter)=0]"
			[Register ("onEncodingStop", "()V", "GetOnEncodingStopHandler:Com.Telvavo.Cameraview.Video.Encoding.MediaEncoderEngine/IListenerInvoker, Com.TelvaVo.CameraView")]
			void OnEncodingStop ();

			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/interface[@name='MediaEncoderEngine.Listener']/method[@name='onEncodingEnd' and count(parameter)=2]"
			[Register ("onEncodingEnd", "(ILjava/lang/Exception;)V", "GetOnEncodingEnd_ILjava_lang_Exception_Handler:Com.Telvavo.Cameraview.Video.Encoding.MediaEncoderEngine/IListenerInvoker, Com.TelvaVo.CameraView")]
			void OnEncodingEnd (int reason, global::Java.Lang.Exception? e);
		}

		[global::Android.Runtime.Register ("com/telvavo/cameraview/video/encoding/MediaEncoderEngine$Listener", DoNotGenerateAcw=true)]
		internal partial class IListenerInvoker : global::Java.Lang.Object, global::Com.Telvavo.Cameraview.Video.Encoding.MediaEncoderEngine.IListener {
			/// <summary>
			/// Peer table for the Listener interface; IListenerInvoker makes its Java calls through
			/// cached method IDs instead of this table.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/video/encoding/MediaEncoderEngine$Listener", typeof (IListenerInvoker));

			/// <summary>
			/// Handle of the Listener interface class itself. Only Validate uses it; method lookups
			/// use the per-instance class_ref.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				// Returns the object's own runtime class rather than the interface, matching the
				// class the method IDs below are looked up on.
				get { return class_ref; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Global reference to this listener's Java class, owned by the wrapper: created in the
			/// constructor and deleted in Dispose.
			/// </summary>
			IntPtr class_ref;

			public static new global::Com.Telvavo.Cameraview.Video.Encoding.MediaEncoderEngine.IListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.Encoding.MediaEncoderEngine.IListener> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				// Rejects any handle whose object does not implement the Listener interface,
				// before the base constructor adopts it.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.telvavo.cameraview.video.encoding.MediaEncoderEngine.Listener"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				// Zeroing after the delete makes a repeated Dispose a no-op for the class
				// reference.
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// The local class reference from GetObjectClass is promoted to a global one so it
				// outlives the current JNI frame, then freed immediately.
				IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate? cb_onEncodingStart;
			#pragma warning disable 0169
			static Delegate GetOnEncodingStartHandler ()
			{
				// The Register attribute on IListener names this method together with the invoker
				// type and assembly, which is how the handler is found for a managed listener
				// implementation.
				if (cb_onEncodingStart == null)
					cb_onEncodingStart = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnEncodingStart);
				return cb_onEncodingStart;
			}

			static void n_OnEncodingStart (IntPtr jnienv, IntPtr native__this)
			{
				// Java's onEncodingStart on a managed listener arrives here; the listener
				// reference stays owned by Java.
				var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.Encoding.MediaEncoderEngine.IListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.OnEncodingStart ();
			}
			#pragma warning restore 0169

			IntPtr id_onEncodingStart;
			public unsafe void OnEncodingStart ()
			{
				// Resolved on the first call and cached per instance, against this listener's
				// runtime class.
				if (id_onEncodingStart == IntPtr.Zero)
					id_onEncodingStart = JNIEnv.GetMethodID (class_ref, "onEncodingStart", "()V");
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onEncodingStart);
			}

			static Delegate? cb_onEncodingStop;
			#pragma warning disable 0169
			static Delegate GetOnEncodingStopHandler ()
			{
				if (cb_onEncodingStop == null)
					cb_onEncodingStop = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnEncodingStop);
				return cb_onEncodingStop;
			}

			static void n_OnEncodingStop (IntPtr jnienv, IntPtr native__this)
			{
				// Java's onEncodingStop on a managed listener arrives here and is forwarded with
				// no arguments.
				var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.Encoding.MediaEncoderEngine.IListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.OnEncodingStop ();
			}
			#pragma warning restore 0169

			IntPtr id_onEncodingStop;
			public unsafe void OnEncodingStop ()
			{
				// Lazily cached method ID, resolved the same way as for onEncodingStart.
				if (id_onEncodingStop == IntPtr.Zero)
					id_onEncodingStop = JNIEnv.GetMethodID (class_ref, "onEncodingStop", "()V");
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onEncodingStop);
			}

			static Delegate? cb_onEncodingEnd_ILjava_lang_Exception_;
			#pragma warning disable 0169
			static Delegate GetOnEncodingEnd_ILjava_lang_Exception_Handler ()
			{
				if (cb_onEncodingEnd_ILjava_lang_Exception_ == null)
					cb_onEncodingEnd_ILjava_lang_Exception_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_OnEncodingEnd_ILjava_lang_Exception_);
				return cb_onEncodingEnd_ILjava_lang_Exception_;
			}

			static void n_OnEncodingEnd_ILjava_lang_Exception_ (IntPtr jnienv, IntPtr native__this, int reason, IntPtr native_e)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.Encoding.MediaEncoderEngine.IListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The exception is wrapped without taking Java's reference. The managed parameter
				// is nullable, so a listener must handle a null e.
				var e = global::Java.Lang.Object.GetObject<global::Java.Lang.Exception> (native_e, JniHandleOwnership.DoNotTransfer);
				__this.OnEncodingEnd (reason, e);
			}
			#pragma warning restore 0169

			IntPtr id_onEncodingEnd_ILjava_lang_Exception_;
			public unsafe void OnEncodingEnd (int reason, global::Java.Lang.Exception? e)
			{
				if (id_onEncodingEnd_ILjava_lang_Exception_ == IntPtr.Zero)
					id_onEncodingEnd_ILjava_lang_Exception_ = JNIEnv.GetMethodID (class_ref, "onEncodingEnd", "(ILjava/lang/Exception;)V");
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (reason);
				// A null exception is sent to Java as a null reference.
				__args [1] = new JValue ((e == null) ? IntPtr.Zero : e.Handle);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onEncodingEnd_ILjava_lang_Exception_, __args);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='MediaEncoderEngine.Controller']"
		[global::Android.Runtime.Register ("com/telvavo/cameraview/video/encoding/MediaEncoderEngine$Controller", DoNotGenerateAcw=true)]
		public partial class Controller : global::Java.Lang.Object {
			/// <summary>
			/// Peer table for the Controller class nested in MediaEncoderEngine.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/video/encoding/MediaEncoderEngine$Controller", typeof (global::Com.Telvavo.Cameraview.Video.Encoding.MediaEncoderEngine.Controller));

			internal static new IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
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

			/// <summary>
			/// Wraps an existing Java Controller, such as the one Java passes into OnPrepare.
			/// </summary>
			protected Controller (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Delegate created once on request and reused, so requestStop can be registered for
			/// managed subclasses of Controller.
			/// </summary>
			static Delegate? cb_requestStop_I;
			#pragma warning disable 0169
			static Delegate GetRequestStop_IHandler ()
			{
				if (cb_requestStop_I == null)
					cb_requestStop_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_RequestStop_I);
				return cb_requestStop_I;
			}

			static void n_RequestStop_I (IntPtr jnienv, IntPtr native__this, int track)
			{
				// Java's requestStop on a managed subclass lands here; the track number passes
				// through as a JNI int.
				var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.Encoding.MediaEncoderEngine.Controller> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.RequestStop (track);
			}
			#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='MediaEncoderEngine.Controller']/method[@name='requestStop' and count(parameter)=1]"
			[Register ("requestStop", "(I)V", "GetRequestStop_IHandler")]
			public virtual unsafe void RequestStop (int track)
			{
				const string __id = "requestStop.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (track);
				// The track number is the only argument; its meaning is defined in the Java class.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}

			static Delegate? cb_notifyStopped_I;
			#pragma warning disable 0169
			static Delegate GetNotifyStopped_IHandler ()
			{
				if (cb_notifyStopped_I == null)
					cb_notifyStopped_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_NotifyStopped_I);
				return cb_notifyStopped_I;
			}

			static void n_NotifyStopped_I (IntPtr jnienv, IntPtr native__this, int track)
			{
				// Java's notifyStopped on a managed subclass lands here, with the same int-passing
				// and ownership as n_RequestStop_I.
				var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.Encoding.MediaEncoderEngine.Controller> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.NotifyStopped (track);
			}
			#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='MediaEncoderEngine.Controller']/method[@name='notifyStopped' and count(parameter)=1]"
			[Register ("notifyStopped", "(I)V", "GetNotifyStopped_IHandler")]
			public virtual unsafe void NotifyStopped (int track)
			{
				const string __id = "notifyStopped.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (track);
				// Virtual Java call carrying only the track number, passed through as a JNI int.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Peer table for the outer MediaEncoderEngine class, separate from the tables of its
		/// nested Controller and Listener types.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/video/encoding/MediaEncoderEngine", typeof (global::Com.Telvavo.Cameraview.Video.Encoding.MediaEncoderEngine));

		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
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

		/// <summary>
		/// Wraps an existing Java MediaEncoderEngine without creating one.
		/// </summary>
		protected MediaEncoderEngine (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='MediaEncoderEngine']/constructor[@name='MediaEncoderEngine' and count(parameter)=6]"
		[Register (".ctor", "(Ljava/io/File;Lcom/telvavo/cameraview/video/encoding/VideoMediaEncoder;Lcom/telvavo/cameraview/video/encoding/AudioMediaEncoder;IJLcom/telvavo/cameraview/video/encoding/MediaEncoderEngine$Listener;)V", "")]
		public unsafe MediaEncoderEngine (global::Java.IO.File? file, global::Com.Telvavo.Cameraview.Video.Encoding.MediaEncoder? videoEncoder, global::Com.Telvavo.Cameraview.Video.Encoding.MediaEncoder? audioEncoder, int maxDuration, long maxSize, global::Com.Telvavo.Cameraview.Video.Encoding.MediaEncoderEngine.IListener? listener) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The signature lists the six parameters in the order the argument slots are filled
			// below. It names VideoMediaEncoder and AudioMediaEncoder, while the managed
			// parameters are typed MediaEncoder, so callers are expected to pass instances of
			// those Java classes, which the managed types do not check.
			const string __id = "(Ljava/io/File;Lcom/telvavo/cameraview/video/encoding/VideoMediaEncoder;Lcom/telvavo/cameraview/video/encoding/AudioMediaEncoder;IJLcom/telvavo/cameraview/video/encoding/MediaEncoderEngine$Listener;)V";

			// A handle already present means the Java engine exists and this peer is being
			// attached to it, so the Java constructor must not run a second time.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				// Each nullable reference becomes a null handle when absent. maxDuration is sent
				// as a JNI int and maxSize as a JNI long (J).
				__args [0] = new JniArgumentValue ((file == null) ? IntPtr.Zero : file.Handle);
				__args [1] = new JniArgumentValue ((videoEncoder == null) ? IntPtr.Zero : videoEncoder.Handle);
				__args [2] = new JniArgumentValue ((audioEncoder == null) ? IntPtr.Zero : audioEncoder.Handle);
				__args [3] = new JniArgumentValue (maxDuration);
				__args [4] = new JniArgumentValue (maxSize);
				__args [5] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : listener.Handle);
				// The Java object is created for the runtime type, bound to this wrapper, which
				// takes over its local reference, and then its construction is completed with the
				// same six arguments.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// All four reference arguments are kept alive until construction finishes, because
				// only their raw handles are in the argument block.
				global::System.GC.KeepAlive (file);
				global::System.GC.KeepAlive (videoEncoder);
				global::System.GC.KeepAlive (audioEncoder);
				global::System.GC.KeepAlive (listener);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='MediaEncoderEngine']/method[@name='start' and count(parameter)=0]"
		[Register ("start", "()V", "")]
		public unsafe void Start ()
		{
			const string __id = "start.()V";
			// Nonvirtual call to the engine's own start with no arguments; the managed side does
			// not check whether the engine is already running.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video.encoding']/class[@name='MediaEncoderEngine']/method[@name='stop' and count(parameter)=0]"
		[Register ("stop", "()V", "")]
		public unsafe void Stop ()
		{
			const string __id = "stop.()V";
			// Nonvirtual call to the engine's own stop; as with Start, this side keeps no running
			// state and makes no check.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
		}
	}

}
