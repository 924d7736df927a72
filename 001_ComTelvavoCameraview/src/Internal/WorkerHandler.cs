/*
 * Wraps a Java WorkerHandler object. A static Get fetches one by name, and a static Execute hands
 * a Runnable to the Java class. Instance members post, run or remove Runnables, return an Android
 * Handler and Looper, and call destroy. Post, Run, Remove, Handler, Looper and Destroy are
 * virtual, and each Register attribute names a Get...Handler method. Through those handlers, Java
 * calls on a managed subclass reach an n_ method, which finds the managed peer and calls its
 * override. Managed calls go the other way through _members, keeping each Runnable argument alive
 * for the call.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Internal {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.internal']/class[@name='WorkerHandler']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/internal/WorkerHandler", DoNotGenerateAcw=true)]
	public partial class WorkerHandler : global::Java.Lang.Object {
		/// <summary>
		/// Shared by the class and its managed subclasses; it caches Java method IDs by the id
		/// strings used below.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/internal/WorkerHandler", typeof (global::Com.Telvavo.Cameraview.Internal.WorkerHandler));

		/// <summary>
		/// Hides the inherited class_ref with the handle of the WorkerHandler class.
		/// </summary>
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
		/// Protected, so only subclasses and the runtime build wrappers over an existing handle;
		/// transfer says whether that handle is taken over.
		/// </summary>
		protected WorkerHandler (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.internal']/class[@name='WorkerHandler']/method[@name='get' and count(parameter)=1]"
		[Register ("get", "(Ljava/lang/String;)Lcom/telvavo/cameraview/internal/WorkerHandler;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Internal.WorkerHandler? Get (string? name)
		{
			const string __id = "get.(Ljava/lang/String;)Lcom/telvavo/cameraview/internal/WorkerHandler;";
			// The Java string is a local reference deleted in finally even if get throws; a null
			// name goes to Java as null. The result wrapper takes over the returned local
			// reference, and a null result gives null.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Internal.WorkerHandler> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.internal']/class[@name='WorkerHandler']/method[@name='execute' and count(parameter)=1]"
		[Register ("execute", "(Ljava/lang/Runnable;)V", "")]
		public static unsafe void Execute (global::Java.Lang.IRunnable? action)
		{
			const string __id = "execute.(Ljava/lang/Runnable;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Static call on the Java class, so no WorkerHandler instance is involved; a null
				// action is sent as a zero handle.
				__args [0] = new JniArgumentValue ((action == null) ? IntPtr.Zero : action.Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Keeps action's wrapper reachable until the JNI call returns, so its handle stays
				// valid during the call.
				global::System.GC.KeepAlive (action);
			}
		}

		static Delegate? cb_post_Ljava_lang_Runnable_;
		#pragma warning disable 0169
		static Delegate GetPost_Ljava_lang_Runnable_Handler ()
		{
			// Built once and cached; Post's Register attribute names this method as its connector,
			// which is how the runtime finds it.
			if (cb_post_Ljava_lang_Runnable_ == null)
				cb_post_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Post_Ljava_lang_Runnable_);
			return cb_post_Ljava_lang_Runnable_;
		}

		static void n_Post_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_runnable)
		{
			// Entry point for Java calls to post on a managed subclass. Both handles are borrowed,
			// the peer is looked up, and the call goes to the managed Post, so an override runs.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Internal.WorkerHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var runnable = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_runnable, JniHandleOwnership.DoNotTransfer);
			__this.Post (runnable);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.internal']/class[@name='WorkerHandler']/method[@name='post' and count(parameter)=1]"
		[Register ("post", "(Ljava/lang/Runnable;)V", "GetPost_Ljava_lang_Runnable_Handler")]
		public virtual unsafe void Post (global::Java.Lang.IRunnable? runnable)
		{
			const string __id = "post.(Ljava/lang/Runnable;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((runnable == null) ? IntPtr.Zero : runnable.Handle);
				// Invoked as a virtual Java method with the runnable as its only argument.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (runnable);
			}
		}

		static Delegate? cb_run_Ljava_lang_Runnable_;
		#pragma warning disable 0169
		static Delegate GetRun_Ljava_lang_Runnable_Handler ()
		{
			// Same caching scheme as for post, serving the Run connector.
			if (cb_run_Ljava_lang_Runnable_ == null)
				cb_run_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Run_Ljava_lang_Runnable_);
			return cb_run_Ljava_lang_Runnable_;
		}

		static void n_Run_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_runnable)
		{
			// Java calls to run land here and are forwarded to the managed Run, so an override
			// sees the borrowed runnable wrapper.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Internal.WorkerHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var runnable = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_runnable, JniHandleOwnership.DoNotTransfer);
			__this.Run (runnable);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.internal']/class[@name='WorkerHandler']/method[@name='run' and count(parameter)=1]"
		[Register ("run", "(Ljava/lang/Runnable;)V", "GetRun_Ljava_lang_Runnable_Handler")]
		public virtual unsafe void Run (global::Java.Lang.IRunnable? runnable)
		{
			const string __id = "run.(Ljava/lang/Runnable;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((runnable == null) ? IntPtr.Zero : runnable.Handle);
				// A null runnable goes to Java as null; what run does with it is decided on the
				// Java side.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (runnable);
			}
		}

		static Delegate? cb_remove_Ljava_lang_Runnable_;
		#pragma warning disable 0169
		static Delegate GetRemove_Ljava_lang_Runnable_Handler ()
		{
			// Delegate for the Remove connector, created once.
			if (cb_remove_Ljava_lang_Runnable_ == null)
				cb_remove_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Remove_Ljava_lang_Runnable_);
			return cb_remove_Ljava_lang_Runnable_;
		}

		static void n_Remove_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_runnable)
		{
			// Routes Java remove calls to the managed Remove of the peer found for native__this.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Internal.WorkerHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var runnable = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_runnable, JniHandleOwnership.DoNotTransfer);
			__this.Remove (runnable);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.internal']/class[@name='WorkerHandler']/method[@name='remove' and count(parameter)=1]"
		[Register ("remove", "(Ljava/lang/Runnable;)V", "GetRemove_Ljava_lang_Runnable_Handler")]
		public virtual unsafe void Remove (global::Java.Lang.IRunnable? runnable)
		{
			const string __id = "remove.(Ljava/lang/Runnable;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((runnable == null) ? IntPtr.Zero : runnable.Handle);
				// The runnable is passed by handle, so Java receives the same Java object that
				// post received only when the caller passes the same wrapper or Java object.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (runnable);
			}
		}

		static Delegate? cb_getHandler;
		#pragma warning disable 0169
		static Delegate GetHandlerHandler ()
		{
			// Delegate for the Handler property connector; its signature takes no argument and
			// returns a handle.
			if (cb_getHandler == null)
				cb_getHandler = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Handler);
			return cb_getHandler;
		}

		static IntPtr n_Handler (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Internal.WorkerHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns a new local reference to the managed Handler, which Java then owns; a null
			// Handler becomes a zero handle.
			return JNIEnv.ToLocalJniHandle (__this.Handler);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.internal']/class[@name='WorkerHandler']/method[@name='getHandler' and count(parameter)=0]"
		public virtual unsafe global::Android.OS.Handler? Handler {
			[Register ("getHandler", "()Landroid/os/Handler;", "GetHandlerHandler")]
			get {
				const string __id = "getHandler.()Landroid/os/Handler;";
				// No arguments; the returned local reference is taken over by the wrapper, and
				// null from Java gives null.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Android.OS.Handler> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getLooper;
		#pragma warning disable 0169
		static Delegate GetLooperHandler ()
		{
			if (cb_getLooper == null)
				cb_getLooper = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Looper);
			return cb_getLooper;
		}

		static IntPtr n_Looper (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Internal.WorkerHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Like n_Handler: a fresh local reference for Java, or zero for a null Looper.
			return JNIEnv.ToLocalJniHandle (__this.Looper);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.internal']/class[@name='WorkerHandler']/method[@name='getLooper' and count(parameter)=0]"
		public virtual unsafe global::Android.OS.Looper? Looper {
			[Register ("getLooper", "()Landroid/os/Looper;", "GetLooperHandler")]
			get {
				const string __id = "getLooper.()Landroid/os/Looper;";
				// Returns the Java Looper as a wrapper that owns the local reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Android.OS.Looper> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_destroy;
		#pragma warning disable 0169
		static Delegate GetDestroyHandler ()
		{
			// Cached delegate for the Destroy connector, whose signature takes and returns
			// nothing.
			if (cb_destroy == null)
				cb_destroy = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Destroy);
			return cb_destroy;
		}

		static void n_Destroy (IntPtr jnienv, IntPtr native__this)
		{
			// Forwards a Java destroy call to the managed Destroy of the peer.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Internal.WorkerHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Destroy ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.internal']/class[@name='WorkerHandler']/method[@name='destroy' and count(parameter)=0]"
		[Register ("destroy", "()V", "GetDestroyHandler")]
		public virtual unsafe void Destroy ()
		{
			const string __id = "destroy.()V";
			// No arguments are passed, so there is nothing to keep alive across the call.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}
	}

}
