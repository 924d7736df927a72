/*
 * Lets managed code drive a Java object that implements the Action interface when no managed
 * implementation exists, and lets Java reach a managed IAction implementation. On the outgoing
 * path, each call looks up its Java method ID against the object's concrete class on first use,
 * caches it in an instance field, and passes managed arguments as raw handles. On the incoming
 * path, calls arrive at the static n_ methods, which rebuild managed wrappers without taking
 * ownership and forward to the interface. Every outgoing call depends on class_ref, which the
 * constructor sets after validating the handle and which Dispose releases.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Engine.Action {

	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/action/Action", DoNotGenerateAcw=true)]
	internal partial class IActionInvoker : global::Java.Lang.Object, global::Com.Telvavo.Cameraview.Engine.Action.IAction {
		/// <summary>
		/// Binding table for the Action interface class. Its class handle serves Validate, while
		/// all method lookups use class_ref instead.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/action/Action", typeof (IActionInvoker));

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
			// Returns the per-instance concrete class rather than the interface class, so the
			// threshold follows the wrapped object's real type; it reads zero once the wrapper is
			// disposed.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global class reference owned by this wrapper. Every GetMethodID below needs it non-zero,
		/// which holds from the end of the constructor until Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Resolves a handle to a managed IAction, reusing a registered peer when one exists;
		/// transfer decides whether the passed reference is consumed.
		/// </summary>
		public static new global::Com.Telvavo.Cameraview.Engine.Action.IAction? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IAction> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Runs inside the base-constructor argument, so a handle of the wrong type throws
			// before the wrapper registers anything.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.telvavo.cameraview.engine.action.Action"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Drops the class reference before the base class releases the wrapped object. The
			// zero check keeps repeated Dispose calls from deleting the same reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IActionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The class comes from the wrapped object rather than from the interface, so method
			// IDs resolve to the concrete Java implementation.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Delegates like this one are built the first time the runtime asks for the handler and
		/// then reused for every later request.
		/// </summary>
		static Delegate? cb_Abort_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
		#pragma warning disable 0169
		static Delegate GetAbort_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler ()
		{
			if (cb_Abort_Lcom_telvavo_cameraview_engine_action_ActionHolder_ == null)
				cb_Abort_Lcom_telvavo_cameraview_engine_action_ActionHolder_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Abort_Lcom_telvavo_cameraview_engine_action_ActionHolder_);
			return cb_Abort_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
		}

		/// <summary>
		/// Java-to-managed path for abort. The holder reference is borrowed from the Java frame, so
		/// it is wrapped with DoNotTransfer; a null holder arrives as null.
		/// </summary>
		static void n_Abort_Lcom_telvavo_cameraview_engine_action_ActionHolder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Abort (p0);
		}
		#pragma warning restore 0169

		IntPtr id_Abort_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
		public unsafe void Abort (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? p0)
		{
			// Each method keeps its own ID field. The first Abort on an instance pays for one
			// GetMethodID and later calls reuse the result, while a different wrapper instance
			// repeats the lookup.
			if (id_Abort_Lcom_telvavo_cameraview_engine_action_ActionHolder_ == IntPtr.Zero)
				id_Abort_Lcom_telvavo_cameraview_engine_action_ActionHolder_ = JNIEnv.GetMethodID (class_ref, "abort", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)V");
			JValue* __args = stackalloc JValue [1];
			// A null holder is passed as a null Java reference; only the handle crosses over, not
			// the managed wrapper.
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_Abort_Lcom_telvavo_cameraview_engine_action_ActionHolder_, __args);
		}

		static Delegate? cb_AddCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_;
		#pragma warning disable 0169
		static Delegate GetAddCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_Handler ()
		{
			if (cb_AddCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_ == null)
				cb_AddCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_);
			return cb_AddCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_;
		}

		/// <summary>
		/// Wraps the borrowed callback reference so a managed IAction implementation receives a
		/// managed IActionCallback; GetObject creates a wrapper if the Java callback has none yet.
		/// </summary>
		static void n_AddCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AddCallback (p0);
		}
		#pragma warning restore 0169

		IntPtr id_AddCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_;
		public unsafe void AddCallback (global::Com.Telvavo.Cameraview.Engine.Action.IActionCallback? p0)
		{
			// AddCallback and RemoveCallback share the same signature shape, one ActionCallback
			// argument and a void result, and differ only in the Java method name looked up here.
			if (id_AddCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_ == IntPtr.Zero)
				id_AddCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_ = JNIEnv.GetMethodID (class_ref, "addCallback", "(Lcom/telvavo/cameraview/engine/action/ActionCallback;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_AddCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_, __args);
		}

		static Delegate? cb_OnCaptureCompleted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_TotalCaptureResult_;
		#pragma warning disable 0169
		static Delegate GetOnCaptureCompleted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_TotalCaptureResult_Handler ()
		{
			if (cb_OnCaptureCompleted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_TotalCaptureResult_ == null)
				cb_OnCaptureCompleted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_TotalCaptureResult_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_OnCaptureCompleted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_TotalCaptureResult_);
			return cb_OnCaptureCompleted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_TotalCaptureResult_;
		}

		/// <summary>
		/// Wraps three borrowed references in the order of the Java signature: holder, then
		/// request, then the total result.
		/// </summary>
		static void n_OnCaptureCompleted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_TotalCaptureResult_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera2.CaptureRequest> (native_p1, JniHandleOwnership.DoNotTransfer);
			var p2 = global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera2.TotalCaptureResult> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.OnCaptureCompleted (p0, p1, p2);
		}
		#pragma warning restore 0169

		IntPtr id_OnCaptureCompleted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_TotalCaptureResult_;
		public unsafe void OnCaptureCompleted (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? p0, global::Android.Hardware.Camera2.CaptureRequest? p1, global::Android.Hardware.Camera2.TotalCaptureResult? p2)
		{
			if (id_OnCaptureCompleted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_TotalCaptureResult_ == IntPtr.Zero)
				id_OnCaptureCompleted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_TotalCaptureResult_ = JNIEnv.GetMethodID (class_ref, "onCaptureCompleted", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;Landroid/hardware/camera2/CaptureRequest;Landroid/hardware/camera2/TotalCaptureResult;)V");
			// Slot order follows the signature: slot 0 holds the holder, slot 1 the request and
			// slot 2 the result. Each null argument becomes a null Java reference.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			__args [1] = new JValue ((p1 == null) ? IntPtr.Zero : p1.Handle);
			__args [2] = new JValue ((p2 == null) ? IntPtr.Zero : p2.Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_OnCaptureCompleted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_TotalCaptureResult_, __args);
		}

		static Delegate? cb_OnCaptureProgressed_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_CaptureResult_;
		#pragma warning disable 0169
		static Delegate GetOnCaptureProgressed_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_CaptureResult_Handler ()
		{
			if (cb_OnCaptureProgressed_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_CaptureResult_ == null)
				cb_OnCaptureProgressed_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_CaptureResult_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_OnCaptureProgressed_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_CaptureResult_);
			return cb_OnCaptureProgressed_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_CaptureResult_;
		}

		/// <summary>
		/// Same unwrapping as the completed case, except the third argument is wrapped as a
		/// CaptureResult, the type this Java signature declares.
		/// </summary>
		static void n_OnCaptureProgressed_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_CaptureResult_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera2.CaptureRequest> (native_p1, JniHandleOwnership.DoNotTransfer);
			var p2 = global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera2.CaptureResult> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.OnCaptureProgressed (p0, p1, p2);
		}
		#pragma warning restore 0169

		IntPtr id_OnCaptureProgressed_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_CaptureResult_;
		public unsafe void OnCaptureProgressed (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? p0, global::Android.Hardware.Camera2.CaptureRequest? p1, global::Android.Hardware.Camera2.CaptureResult? p2)
		{
			// Differs from the OnCaptureCompleted lookup only in the third parameter type of the
			// signature, so the two lookups resolve to separate Java methods.
			if (id_OnCaptureProgressed_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_CaptureResult_ == IntPtr.Zero)
				id_OnCaptureProgressed_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_CaptureResult_ = JNIEnv.GetMethodID (class_ref, "onCaptureProgressed", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;Landroid/hardware/camera2/CaptureRequest;Landroid/hardware/camera2/CaptureResult;)V");
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			__args [1] = new JValue ((p1 == null) ? IntPtr.Zero : p1.Handle);
			__args [2] = new JValue ((p2 == null) ? IntPtr.Zero : p2.Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_OnCaptureProgressed_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_CaptureResult_, __args);
		}

		static Delegate? cb_OnCaptureStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_;
		#pragma warning disable 0169
		static Delegate GetOnCaptureStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Handler ()
		{
			if (cb_OnCaptureStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_ == null)
				cb_OnCaptureStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnCaptureStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_);
			return cb_OnCaptureStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_;
		}

		/// <summary>
		/// Two references this time, holder and request; this callback's signature carries no
		/// result.
		/// </summary>
		static void n_OnCaptureStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera2.CaptureRequest> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnCaptureStarted (p0, p1);
		}
		#pragma warning restore 0169

		IntPtr id_OnCaptureStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_;
		public unsafe void OnCaptureStarted (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? p0, global::Android.Hardware.Camera2.CaptureRequest? p1)
		{
			if (id_OnCaptureStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_ == IntPtr.Zero)
				id_OnCaptureStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_ = JNIEnv.GetMethodID (class_ref, "onCaptureStarted", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;Landroid/hardware/camera2/CaptureRequest;)V");
			// Two slots, matching the two parameters of onCaptureStarted; a third slot would not
			// match the looked-up signature.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			__args [1] = new JValue ((p1 == null) ? IntPtr.Zero : p1.Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_OnCaptureStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_, __args);
		}

		static Delegate? cb_RemoveCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_;
		#pragma warning disable 0169
		static Delegate GetRemoveCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_Handler ()
		{
			if (cb_RemoveCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_ == null)
				cb_RemoveCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RemoveCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_);
			return cb_RemoveCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_;
		}

		/// <summary>
		/// Mirror of the add path: the borrowed callback reference is wrapped and handed to the
		/// managed RemoveCallback.
		/// </summary>
		static void n_RemoveCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RemoveCallback (p0);
		}
		#pragma warning restore 0169

		IntPtr id_RemoveCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_;
		public unsafe void RemoveCallback (global::Com.Telvavo.Cameraview.Engine.Action.IActionCallback? p0)
		{
			// Looked up once per instance, like the other IDs; the name and signature must match
			// Java's removeCallback exactly.
			if (id_RemoveCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_ == IntPtr.Zero)
				id_RemoveCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_ = JNIEnv.GetMethodID (class_ref, "removeCallback", "(Lcom/telvavo/cameraview/engine/action/ActionCallback;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_RemoveCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_, __args);
		}

		static Delegate? cb_Start_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
		#pragma warning disable 0169
		static Delegate GetStart_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler ()
		{
			if (cb_Start_Lcom_telvavo_cameraview_engine_action_ActionHolder_ == null)
				cb_Start_Lcom_telvavo_cameraview_engine_action_ActionHolder_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Start_Lcom_telvavo_cameraview_engine_action_ActionHolder_);
			return cb_Start_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
		}

		/// <summary>
		/// Java-to-managed path for start; like the other handlers, it neither owns nor deletes the
		/// incoming references.
		/// </summary>
		static void n_Start_Lcom_telvavo_cameraview_engine_action_ActionHolder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Start (p0);
		}
		#pragma warning restore 0169

		IntPtr id_Start_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
		public unsafe void Start (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? p0)
		{
			// Cached on first use. Start's only argument is the holder, passed as a handle or as a
			// null reference when p0 is null.
			if (id_Start_Lcom_telvavo_cameraview_engine_action_ActionHolder_ == IntPtr.Zero)
				id_Start_Lcom_telvavo_cameraview_engine_action_ActionHolder_ = JNIEnv.GetMethodID (class_ref, "start", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_Start_Lcom_telvavo_cameraview_engine_action_ActionHolder_, __args);
		}

		static Delegate? cb_GetState;
		#pragma warning disable 0169
		static Delegate GetGetStateHandler ()
		{
			if (cb_GetState == null)
				cb_GetState = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetState);
			return cb_GetState;
		}

		/// <summary>
		/// Returns the managed implementation's State as the Java int result of getState.
		/// </summary>
		static int n_GetState (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.State;
		}
		#pragma warning restore 0169

		/// <summary>
		/// ID for getState, cached like the others. State is a property in managed code but a
		/// no-argument method in Java.
		/// </summary>
		IntPtr id_GetState;
		public unsafe int State {
			get {
				if (id_GetState == IntPtr.Zero)
					id_GetState = JNIEnv.GetMethodID (class_ref, "getState", "()I");
				// No argument array is needed for a no-argument method. The int result is returned
				// as Java produced it, with no mapping onto named states.
				var __ret = JNIEnv.CallIntMethod (((global::Java.Lang.Object) this).Handle, id_GetState);
				return __ret;
			}
		}
	}
}
