/*
 * Wraps a Java video recorder class and its result-listener interface so .NET code can call them
 * and Java can call back into .NET. Calls from managed code (Start, Stop, IsRecording, the
 * listener methods) go to Java through method IDs cached in each type's _members or in instance
 * fields. Calls from Java (onStart, onStop, isRecording, the listener callbacks) arrive at static
 * n_ methods, whose delegates are built on first use by the Get…Handler methods named in each
 * Register attribute. Each n_ method finds the managed peer and calls its member. The two invoker
 * classes wrap Java objects that have no managed subclass and send calls back to Java.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Video {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.video']/class[@name='VideoRecorder']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/video/VideoRecorder", DoNotGenerateAcw=true)]
	public abstract partial class VideoRecorder : global::Java.Lang.Object {
		// Metadata.xml XPath interface reference: path="/api/package[@name='com.telvavo.cameraview.video']/interface[@name='VideoRecorder.VideoResultListener']"
		[Register ("com/telvavo/cameraview/video/VideoRecorder$VideoResultListener", "", "Com.Telvavo.Cameraview.Video.VideoRecorder/IVideoResultListenerInvoker")]
		public interface IVideoResultListener : IJavaObject, IJavaPeerable {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video']/interface[@name='VideoRecorder.VideoResultListener']/method[@name='onVideoRecordingStart' and count(parameter)=0]"
			[Register ("onVideoRecordingStart", "()V", "GetOnVideoRecordingStartHandler:Com.Telvavo.Cameraview.Video.VideoRecorder/IVideoResultListenerInvoker, Com.TelvaVo.CameraView")]
			void OnVideoRecordingStart ();

			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video']/interface[@name='VideoRecorder.VideoResultListener']/method[@name='onVideoRecordingEnd' and count(parameter)=0]"
			[Register ("onVideoRecordingEnd", "()V", "GetOnVideoRecordingEndHandler:Com.Telvavo.Cameraview.Video.VideoRecorder/IVideoResultListenerInvoker, Com.TelvaVo.CameraView")]
			void OnVideoRecordingEnd ();

			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video']/interface[@name='VideoRecorder.VideoResultListener']/method[@name='onVideoResult' and count(parameter)=2]"
			[Register ("onVideoResult", "(Lcom/telvavo/cameraview/VideoResult$Stub;Ljava/lang/Exception;)V", "GetOnVideoResult_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_lang_Exception_Handler:Com.Telvavo.Cameraview.Video.VideoRecorder/IVideoResultListenerInvoker, Com.TelvaVo.CameraView")]
			void OnVideoResult (global::Com.Telvavo.Cameraview.VideoResult.Stub? result, global::Java.Lang.Exception? exception);
		}

		[global::Android.Runtime.Register ("com/telvavo/cameraview/video/VideoRecorder$VideoResultListener", DoNotGenerateAcw=true)]
		internal partial class IVideoResultListenerInvoker : global::Java.Lang.Object, global::Com.Telvavo.Cameraview.Video.VideoRecorder.IVideoResultListener {
			/// <summary>
			/// Member cache keyed on the Java interface name. java_class_ref resolves through it,
			/// and Validate checks incoming handles against that class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/video/VideoRecorder$VideoResultListener", typeof (IVideoResultListenerInvoker));

			static IntPtr java_class_ref {
				// This is the interface class, used only by Validate. It is not the same as
				// class_ref, which is the concrete class of the wrapped object.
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
				// Returns the per-instance class_ref, which is set by the constructor and reset to
				// zero by Dispose.
				get { return class_ref; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Global reference to the concrete Java class of the wrapped object. The method-ID
			/// lookups below resolve against it, so it must still be live when they are first
			/// called.
			/// </summary>
			IntPtr class_ref;

			public static new global::Com.Telvavo.Cameraview.Video.VideoRecorder.IVideoResultListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				// Hands the lookup to the runtime, which returns a managed peer for the handle.
				// transfer says whether the caller's JNI reference is taken over.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.VideoRecorder.IVideoResultListener> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				// Validate runs inside the base constructor argument, before the peer takes the
				// handle. A handle that does not implement the interface therefore throws
				// InvalidCastException and no wrapper is built.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.telvavo.cameraview.video.VideoRecorder.VideoResultListener"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// The zero check and the reset that follows make a repeated Dispose harmless: the
				// same global reference is never deleted twice.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IVideoResultListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference that lives only in the current JNI
				// frame. It is promoted to a global reference so it stays valid across later
				// calls, and the local one is then freed so it does not fill the local-reference
				// table.
				IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Delegate cache. The static field creates the delegate once and keeps it reachable
			/// while Java can still call it.
			/// </summary>
			static Delegate? cb_onVideoRecordingStart;
			#pragma warning disable 0169
			static Delegate GetOnVideoRecordingStartHandler ()
			{
				// Lazy creation: the first request builds the delegate and every later request
				// returns the same instance.
				if (cb_onVideoRecordingStart == null)
					cb_onVideoRecordingStart = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnVideoRecordingStart);
				return cb_onVideoRecordingStart;
			}

			/// <summary>
			/// Java calls here when it invokes onVideoRecordingStart on an object that has a
			/// managed implementation. DoNotTransfer leaves the JNI reference owned by the calling
			/// frame, and the ! asserts that a peer exists.
			/// </summary>
			static void n_OnVideoRecordingStart (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.VideoRecorder.IVideoResultListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.OnVideoRecordingStart ();
			}
			#pragma warning restore 0169

			IntPtr id_onVideoRecordingStart;
			public unsafe void OnVideoRecordingStart ()
			{
				// The method ID is looked up on the first call and stored per instance, because
				// each instance may have a different concrete class in class_ref.
				if (id_onVideoRecordingStart == IntPtr.Zero)
					id_onVideoRecordingStart = JNIEnv.GetMethodID (class_ref, "onVideoRecordingStart", "()V");
				// CallVoidMethod dispatches virtually, so whichever Java class implements the
				// listener runs its own onVideoRecordingStart.
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onVideoRecordingStart);
			}

			static Delegate? cb_onVideoRecordingEnd;
			#pragma warning disable 0169
			static Delegate GetOnVideoRecordingEndHandler ()
			{
				if (cb_onVideoRecordingEnd == null)
					cb_onVideoRecordingEnd = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnVideoRecordingEnd);
				return cb_onVideoRecordingEnd;
			}

			/// <summary>
			/// Same path as n_OnVideoRecordingStart, ending in the managed OnVideoRecordingEnd.
			/// </summary>
			static void n_OnVideoRecordingEnd (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.VideoRecorder.IVideoResultListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.OnVideoRecordingEnd ();
			}
			#pragma warning restore 0169

			IntPtr id_onVideoRecordingEnd;
			public unsafe void OnVideoRecordingEnd ()
			{
				// Cached per instance on first call, as for onVideoRecordingStart.
				if (id_onVideoRecordingEnd == IntPtr.Zero)
					id_onVideoRecordingEnd = JNIEnv.GetMethodID (class_ref, "onVideoRecordingEnd", "()V");
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onVideoRecordingEnd);
			}

			static Delegate? cb_onVideoResult_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_lang_Exception_;
			#pragma warning disable 0169
			static Delegate GetOnVideoResult_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_lang_Exception_Handler ()
			{
				if (cb_onVideoResult_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_lang_Exception_ == null)
					cb_onVideoResult_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_lang_Exception_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnVideoResult_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_lang_Exception_);
				return cb_onVideoResult_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_lang_Exception_;
			}

			/// <summary>
			/// Receives env, this, result and exception. A zero result or exception handle becomes
			/// a null managed argument, and both are passed on as received.
			/// </summary>
			static void n_OnVideoResult_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_lang_Exception_ (IntPtr jnienv, IntPtr native__this, IntPtr native_result, IntPtr native_exception)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.VideoRecorder.IVideoResultListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// DoNotTransfer here as well: the argument references belong to the Java caller,
				// so the wrappers must not free them.
				var result = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.VideoResult.Stub> (native_result, JniHandleOwnership.DoNotTransfer);
				var exception = global::Java.Lang.Object.GetObject<global::Java.Lang.Exception> (native_exception, JniHandleOwnership.DoNotTransfer);
				__this.OnVideoResult (result, exception);
			}
			#pragma warning restore 0169

			IntPtr id_onVideoResult_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_lang_Exception_;
			public unsafe void OnVideoResult (global::Com.Telvavo.Cameraview.VideoResult.Stub? result, global::Java.Lang.Exception? exception)
			{
				if (id_onVideoResult_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_lang_Exception_ == IntPtr.Zero)
					id_onVideoResult_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_lang_Exception_ = JNIEnv.GetMethodID (class_ref, "onVideoResult", "(Lcom/telvavo/cameraview/VideoResult$Stub;Ljava/lang/Exception;)V");
				// Two-slot stack array matching the (Stub, Exception) signature. A null managed
				// argument is sent as IntPtr.Zero, which Java receives as null.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue ((result == null) ? IntPtr.Zero : result.Handle);
				__args [1] = new JValue ((exception == null) ? IntPtr.Zero : exception.Handle);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onVideoResult_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_lang_Exception_, __args);
			}
		}

		/// <summary>
		/// Member cache for the recorder class. The constructor, Start, Stop and IsRecording
		/// resolve their Java IDs through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/video/VideoRecorder", typeof (global::Com.Telvavo.Cameraview.Video.VideoRecorder));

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
		/// Used when the runtime wraps an existing Java object. It only records the handle and
		/// makes no JNI call.
		/// </summary>
		protected VideoRecorder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.video']/class[@name='VideoRecorder']/constructor[@name='VideoRecorder' and count(parameter)=1]"
		[Register (".ctor", "(Lcom/telvavo/cameraview/video/VideoRecorder$VideoResultListener;)V", "")]
		public unsafe VideoRecorder (global::Com.Telvavo.Cameraview.Video.VideoRecorder.IVideoResultListener? listener) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Lcom/telvavo/cameraview/video/VideoRecorder$VideoResultListener;)V";

			// A non-zero Handle means a Java object is already attached to this peer, so no second
			// one is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : listener.Handle);
				// StartCreateInstance uses the runtime type of this, so a managed subclass gets a
				// Java object of its own Java type. SetHandle takes over the returned local
				// reference before FinishCreateInstance runs the Java constructor with the
				// listener, which registers the peer by the time that constructor runs.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Keeps the listener, and so its handle, alive until the JNI call that used its
				// raw handle has returned.
				global::System.GC.KeepAlive (listener);
			}
		}

		/// <summary>
		/// Delegate for Java calls to onStart, built once by GetOnStartHandler, whose name appears
		/// in OnStart's Register attribute.
		/// </summary>
		static Delegate? cb_onStart;
		#pragma warning disable 0169
		static Delegate GetOnStartHandler ()
		{
			if (cb_onStart == null)
				cb_onStart = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnStart);
			return cb_onStart;
		}

		/// <summary>
		/// Java calls onStart here, and the managed override runs. For a plain Java subclass the
		/// peer is a VideoRecorderInvoker, whose OnStart calls back into Java.
		/// </summary>
		static void n_OnStart (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.VideoRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnStart ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video']/class[@name='VideoRecorder']/method[@name='onStart' and count(parameter)=0]"
		[Register ("onStart", "()V", "GetOnStartHandler")]
		protected abstract void OnStart ();

		/// <summary>
		/// Same scheme for onStop. The boolean arrives already converted to a bool.
		/// </summary>
		static Delegate? cb_onStop_Z;
		#pragma warning disable 0169
		static Delegate GetOnStop_ZHandler ()
		{
			if (cb_onStop_Z == null)
				cb_onStop_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_OnStop_Z);
			return cb_onStop_Z;
		}

		/// <summary>
		/// Finds the managed peer and calls its OnStop with the flag as received.
		/// </summary>
		static void n_OnStop_Z (IntPtr jnienv, IntPtr native__this, bool isCameraShutdown)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.VideoRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnStop (isCameraShutdown);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video']/class[@name='VideoRecorder']/method[@name='onStop' and count(parameter)=1]"
		[Register ("onStop", "(Z)V", "GetOnStop_ZHandler")]
		protected abstract void OnStop (bool isCameraShutdown);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video']/class[@name='VideoRecorder']/method[@name='start' and count(parameter)=1]"
		[Register ("start", "(Lcom/telvavo/cameraview/VideoResult$Stub;)V", "")]
		public unsafe void Start (global::Com.Telvavo.Cameraview.VideoResult.Stub? stub)
		{
			// The ID combines the method name and JNI signature, and the member cache resolves it
			// to a method ID.
			const string __id = "start.(Lcom/telvavo/cameraview/VideoResult$Stub;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((stub == null) ? IntPtr.Zero : stub.Handle);
				// The nonvirtual call always runs VideoRecorder's own Java start, even when a
				// subclass overrides start. A null stub is sent as a Java null.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (stub);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video']/class[@name='VideoRecorder']/method[@name='stop' and count(parameter)=1]"
		[Register ("stop", "(Z)V", "")]
		public unsafe void Stop (bool isCameraShutdown)
		{
			const string __id = "stop.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (isCameraShutdown);
			// No KeepAlive is needed because the only argument is a bool, not an object handle.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Delegate for Java calls to isRecording. They route through n_IsRecording to the managed
		/// getter, so a managed override of IsRecording answers Java callers too.
		/// </summary>
		static Delegate? cb_isRecording;
		#pragma warning disable 0169
		static Delegate GetIsRecordingHandler ()
		{
			if (cb_isRecording == null)
				cb_isRecording = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsRecording);
			return cb_isRecording;
		}

		static bool n_IsRecording (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Video.VideoRecorder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsRecording;
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video']/class[@name='VideoRecorder']/method[@name='isRecording' and count(parameter)=0]"
		public virtual unsafe bool IsRecording {
			[Register ("isRecording", "()Z", "GetIsRecordingHandler")]
			get {
				const string __id = "isRecording.()Z";
				// Calls the Java isRecording with no arguments and returns its result unchanged.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}
	}

	[global::Android.Runtime.Register ("com/telvavo/cameraview/video/VideoRecorder", DoNotGenerateAcw=true)]
	internal partial class VideoRecorderInvoker : global::Com.Telvavo.Cameraview.Video.VideoRecorder {
		/// <summary>
		/// Wraps Java VideoRecorder objects that have no managed subclass. It supplies the abstract
		/// OnStart and OnStop by calling the Java methods.
		/// </summary>
		public VideoRecorderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Separate member cache keyed to the invoker type, used by the two overrides below.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/video/VideoRecorder", typeof (VideoRecorderInvoker));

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

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video']/class[@name='VideoRecorder']/method[@name='onStart' and count(parameter)=0]"
		[Register ("onStart", "()V", "GetOnStartHandler")]
		protected override unsafe void OnStart ()
		{
			const string __id = "onStart.()V";
			// The virtual call means the Java object's concrete onStart implementation runs.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.video']/class[@name='VideoRecorder']/method[@name='onStop' and count(parameter)=1]"
		[Register ("onStop", "(Z)V", "GetOnStop_ZHandler")]
		protected override unsafe void OnStop (bool isCameraShutdown)
		{
			const string __id = "onStop.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (isCameraShutdown);
			// Passes the flag as a single JNI boolean argument and dispatches virtually to the
			// Java onStop.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}
	}

}
