/*
 * Lets C# code call a Java object that implements the ActionHolder interface, and lets Java call
 * back into a managed IActionHolder. Outbound, each interface method looks up its Java method ID
 * once per wrapper against the object's own class, packs arguments as JValue handles with null
 * sent as a zero handle, and calls through JNIEnv. Inbound, each n_ method turns raw JNI handles
 * into managed wrappers without taking ownership, forwards to the managed implementation, and
 * returns objects as new local references. The constructor validates the handle and pins the
 * object's class with a global reference that Dispose releases.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Engine.Action;

[Register ("com/telvavo/cameraview/engine/action/ActionHolder", DoNotGenerateAcw=true)]
internal class IActionHolderInvoker : Java.Lang.Object, global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder {
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/action/ActionHolder", typeof (IActionHolderInvoker));

	/// <summary>
	/// Static handle of the ActionHolder interface class itself, used only by Validate to check
	/// instances; method lookups use the per-instance class_ref instead.
	/// </summary>
	static IntPtr java_class_ref {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	/// <summary>
	/// Reports the concrete Java class of the wrapped object, captured in the constructor, rather
	/// than the interface class.
	/// </summary>
	protected override IntPtr ThresholdClass {
		get { return class_ref; }
	}

	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Global reference to the wrapped object's runtime class, owned by this wrapper: set in the
	/// constructor, deleted in Dispose, and used by every GetMethodID below.
	/// </summary>
	IntPtr class_ref;

	/// <summary>
	/// Hides the base GetObject to return the handle wrapped as IActionHolder; transfer says
	/// whether the result takes ownership of handle.
	/// </summary>
	public static new IActionHolder? GetObject (IntPtr handle, JniHandleOwnership transfer)
	{
		return Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (handle, transfer);
	}

	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2067:Target parameter argument does not satisfy 'DynamicallyAccessedMembersAttribute' in call to target method. The parameter of method does not have matching annotations.", Justification = "The ctor is protected, and registered with Register attribute.")]
	static IntPtr Validate (IntPtr handle)
	{
		// Runs before the base constructor sees the handle, so an object that does not implement
		// ActionHolder is rejected with an InvalidCastException naming its actual Java class
		// before any wrapper state exists.
		if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
			throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
					JNIEnv.GetClassNameFromInstance (handle), "com.telvavo.cameraview.engine.action.ActionHolder"));
		return handle;
	}

	protected override void Dispose (bool disposing)
	{
		// The zero check and the reset below make a second Dispose skip DeleteGlobalRef instead of
		// deleting the same global reference twice.
		if (class_ref != IntPtr.Zero)
			JNIEnv.DeleteGlobalRef (class_ref);
		class_ref = IntPtr.Zero;
		// The class reference is released before base.Dispose runs, whatever the value of
		// disposing.
		base.Dispose (disposing);
	}

	public IActionHolderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
	{
		// GetObjectClass returns a local reference to the object's concrete class; it is promoted
		// to a global reference so it outlives this call, and then the local one is freed.
		var __class = JNIEnv.GetObjectClass (Handle);
		class_ref = JNIEnv.NewGlobalRef (__class);
		JNIEnv.DeleteLocalRef (__class);
	}

	/// <summary>
	/// Cached delegate for Java-to-managed addAction calls, built on first request by the handler
	/// getter below and reused afterwards.
	/// </summary>
	static Delegate? cb_addAction_Lcom_telvavo_cameraview_engine_action_Action_;
#pragma warning disable 0169
	static Delegate GetAddAction_Lcom_telvavo_cameraview_engine_action_Action_Handler ()
	{
		if (cb_addAction_Lcom_telvavo_cameraview_engine_action_Action_ == null)
			cb_addAction_Lcom_telvavo_cameraview_engine_action_Action_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddAction_Lcom_telvavo_cameraview_engine_action_Action_);
		return cb_addAction_Lcom_telvavo_cameraview_engine_action_Action_;
	}

	/// <summary>
	/// Entry point when Java invokes addAction on a managed IActionHolder: jnienv and native__this
	/// identify the call, and native_p0 is the Action argument.
	/// </summary>
	static void n_AddAction_Lcom_telvavo_cameraview_engine_action_Action_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		// DoNotTransfer because these handles belong to the JNI call frame; the wrappers must not
		// delete them.
		var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// The ! only silences the nullable warning; a null Action from Java yields a null p0 that
		// is handed on to AddAction.
		var p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IAction> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		__this.AddAction (p0);
	}
#pragma warning restore 0169

	/// <summary>
	/// Method ID cache for this wrapper; IntPtr.Zero means addAction has not been looked up yet, so
	/// the first call pays for GetMethodID and later calls reuse the ID.
	/// </summary>
	IntPtr id_addAction_Lcom_telvavo_cameraview_engine_action_Action_;
	public unsafe void AddAction (global::Com.Telvavo.Cameraview.Engine.Action.IAction? p0)
	{
		if (id_addAction_Lcom_telvavo_cameraview_engine_action_Action_ == IntPtr.Zero)
			id_addAction_Lcom_telvavo_cameraview_engine_action_Action_ = JNIEnv.GetMethodID (class_ref, "addAction", "(Lcom/telvavo/cameraview/engine/action/Action;)V");
		// One JValue slot per Java parameter, allocated on the stack, so a call makes no heap
		// allocation for its arguments.
		JValue* __args = stackalloc JValue [1];
		// A null argument is sent as a zero handle, which Java sees as null; otherwise p0 must be
		// a Java.Lang.Object, or the cast throws InvalidCastException.
		__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
		JNIEnv.CallVoidMethod  (Handle, id_addAction_Lcom_telvavo_cameraview_engine_action_Action_, __args);
	}

	static Delegate? cb_applyBuilder_Lcom_telvavo_cameraview_engine_action_Action_;
#pragma warning disable 0169
	static Delegate GetApplyBuilder_Lcom_telvavo_cameraview_engine_action_Action_Handler ()
	{
		if (cb_applyBuilder_Lcom_telvavo_cameraview_engine_action_Action_ == null)
			cb_applyBuilder_Lcom_telvavo_cameraview_engine_action_Action_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_ApplyBuilder_Lcom_telvavo_cameraview_engine_action_Action_);
		return cb_applyBuilder_Lcom_telvavo_cameraview_engine_action_Action_;
	}

	static void n_ApplyBuilder_Lcom_telvavo_cameraview_engine_action_Action_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IAction> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		__this.ApplyBuilder (p0);
	}
#pragma warning restore 0169

	IntPtr id_applyBuilder_Lcom_telvavo_cameraview_engine_action_Action_;
	/// <summary>
	/// Overload with only the Action; it resolves a different Java signature from the two-argument
	/// ApplyBuilder below, so each keeps its own cached method ID.
	/// </summary>
	public unsafe void ApplyBuilder (global::Com.Telvavo.Cameraview.Engine.Action.IAction? p0)
	{
		if (id_applyBuilder_Lcom_telvavo_cameraview_engine_action_Action_ == IntPtr.Zero)
			id_applyBuilder_Lcom_telvavo_cameraview_engine_action_Action_ = JNIEnv.GetMethodID (class_ref, "applyBuilder", "(Lcom/telvavo/cameraview/engine/action/Action;)V");
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
		JNIEnv.CallVoidMethod  (Handle, id_applyBuilder_Lcom_telvavo_cameraview_engine_action_Action_, __args);
	}

	static Delegate? cb_applyBuilder_Lcom_telvavo_cameraview_engine_action_Action_Landroid_hardware_camera2_CaptureRequest_Builder_;
#pragma warning disable 0169
	static Delegate GetApplyBuilder_Lcom_telvavo_cameraview_engine_action_Action_Landroid_hardware_camera2_CaptureRequest_Builder_Handler ()
	{
		if (cb_applyBuilder_Lcom_telvavo_cameraview_engine_action_Action_Landroid_hardware_camera2_CaptureRequest_Builder_ == null)
			cb_applyBuilder_Lcom_telvavo_cameraview_engine_action_Action_Landroid_hardware_camera2_CaptureRequest_Builder_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_ApplyBuilder_Lcom_telvavo_cameraview_engine_action_Action_Landroid_hardware_camera2_CaptureRequest_Builder_);
		return cb_applyBuilder_Lcom_telvavo_cameraview_engine_action_Action_Landroid_hardware_camera2_CaptureRequest_Builder_;
	}

	/// <summary>
	/// Java-side entry for the two-argument applyBuilder; the extra native_p1 is wrapped as a
	/// CaptureRequest.Builder in the same non-owning way as p0.
	/// </summary>
	static void n_ApplyBuilder_Lcom_telvavo_cameraview_engine_action_Action_Landroid_hardware_camera2_CaptureRequest_Builder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IAction> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		var p1 = global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera2.CaptureRequest.Builder> (native_p1, JniHandleOwnership.DoNotTransfer)!;
		__this.ApplyBuilder (p0, p1);
	}
#pragma warning restore 0169

	IntPtr id_applyBuilder_Lcom_telvavo_cameraview_engine_action_Action_Landroid_hardware_camera2_CaptureRequest_Builder_;
	public unsafe void ApplyBuilder (global::Com.Telvavo.Cameraview.Engine.Action.IAction? p0, global::Android.Hardware.Camera2.CaptureRequest.Builder? p1)
	{
		if (id_applyBuilder_Lcom_telvavo_cameraview_engine_action_Action_Landroid_hardware_camera2_CaptureRequest_Builder_ == IntPtr.Zero)
			id_applyBuilder_Lcom_telvavo_cameraview_engine_action_Action_Landroid_hardware_camera2_CaptureRequest_Builder_ = JNIEnv.GetMethodID (class_ref, "applyBuilder", "(Lcom/telvavo/cameraview/engine/action/Action;Landroid/hardware/camera2/CaptureRequest$Builder;)V");
		// Two slots here, filled in the order of the JNI signature: the Action first, then the
		// CaptureRequest.Builder.
		JValue* __args = stackalloc JValue [2];
		__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
		// The same null rule holds for the builder: a null p1 reaches Java as null.
		__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
		JNIEnv.CallVoidMethod  (Handle, id_applyBuilder_Lcom_telvavo_cameraview_engine_action_Action_Landroid_hardware_camera2_CaptureRequest_Builder_, __args);
	}

	static Delegate? cb_getBuilder_Lcom_telvavo_cameraview_engine_action_Action_;
#pragma warning disable 0169
	static Delegate GetGetBuilder_Lcom_telvavo_cameraview_engine_action_Action_Handler ()
	{
		if (cb_getBuilder_Lcom_telvavo_cameraview_engine_action_Action_ == null)
			cb_getBuilder_Lcom_telvavo_cameraview_engine_action_Action_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetBuilder_Lcom_telvavo_cameraview_engine_action_Action_);
		return cb_getBuilder_Lcom_telvavo_cameraview_engine_action_Action_;
	}

	static IntPtr n_GetBuilder_Lcom_telvavo_cameraview_engine_action_Action_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IAction> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		// ToLocalJniHandle gives Java a fresh local reference to the returned builder, or a zero
		// handle when GetBuilder returns null.
		return JNIEnv.ToLocalJniHandle (__this.GetBuilder (p0));
	}
#pragma warning restore 0169

	IntPtr id_getBuilder_Lcom_telvavo_cameraview_engine_action_Action_;
	public unsafe global::Android.Hardware.Camera2.CaptureRequest.Builder? GetBuilder (global::Com.Telvavo.Cameraview.Engine.Action.IAction? p0)
	{
		if (id_getBuilder_Lcom_telvavo_cameraview_engine_action_Action_ == IntPtr.Zero)
			id_getBuilder_Lcom_telvavo_cameraview_engine_action_Action_ = JNIEnv.GetMethodID (class_ref, "getBuilder", "(Lcom/telvavo/cameraview/engine/action/Action;)Landroid/hardware/camera2/CaptureRequest$Builder;");
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
		// CallObjectMethod returns a local reference that TransferLocalRef hands to the new
		// Builder wrapper; a null Java result comes back as null.
		return global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera2.CaptureRequest.Builder> (JNIEnv.CallObjectMethod (Handle, id_getBuilder_Lcom_telvavo_cameraview_engine_action_Action_, __args), JniHandleOwnership.TransferLocalRef);
	}

	static Delegate? cb_getCharacteristics_Lcom_telvavo_cameraview_engine_action_Action_;
#pragma warning disable 0169
	static Delegate GetGetCharacteristics_Lcom_telvavo_cameraview_engine_action_Action_Handler ()
	{
		if (cb_getCharacteristics_Lcom_telvavo_cameraview_engine_action_Action_ == null)
			cb_getCharacteristics_Lcom_telvavo_cameraview_engine_action_Action_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetCharacteristics_Lcom_telvavo_cameraview_engine_action_Action_);
		return cb_getCharacteristics_Lcom_telvavo_cameraview_engine_action_Action_;
	}

	static IntPtr n_GetCharacteristics_Lcom_telvavo_cameraview_engine_action_Action_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IAction> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		// Same inbound pattern as GetBuilder, returning the CameraCharacteristics to Java as a new
		// local reference.
		return JNIEnv.ToLocalJniHandle (__this.GetCharacteristics (p0));
	}
#pragma warning restore 0169

	IntPtr id_getCharacteristics_Lcom_telvavo_cameraview_engine_action_Action_;
	public unsafe global::Android.Hardware.Camera2.CameraCharacteristics? GetCharacteristics (global::Com.Telvavo.Cameraview.Engine.Action.IAction? p0)
	{
		if (id_getCharacteristics_Lcom_telvavo_cameraview_engine_action_Action_ == IntPtr.Zero)
			id_getCharacteristics_Lcom_telvavo_cameraview_engine_action_Action_ = JNIEnv.GetMethodID (class_ref, "getCharacteristics", "(Lcom/telvavo/cameraview/engine/action/Action;)Landroid/hardware/camera2/CameraCharacteristics;");
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
		return global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera2.CameraCharacteristics> (JNIEnv.CallObjectMethod (Handle, id_getCharacteristics_Lcom_telvavo_cameraview_engine_action_Action_, __args), JniHandleOwnership.TransferLocalRef);
	}

	static Delegate? cb_getLastResult_Lcom_telvavo_cameraview_engine_action_Action_;
#pragma warning disable 0169
	static Delegate GetGetLastResult_Lcom_telvavo_cameraview_engine_action_Action_Handler ()
	{
		if (cb_getLastResult_Lcom_telvavo_cameraview_engine_action_Action_ == null)
			cb_getLastResult_Lcom_telvavo_cameraview_engine_action_Action_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetLastResult_Lcom_telvavo_cameraview_engine_action_Action_);
		return cb_getLastResult_Lcom_telvavo_cameraview_engine_action_Action_;
	}

	static IntPtr n_GetLastResult_Lcom_telvavo_cameraview_engine_action_Action_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IAction> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		return JNIEnv.ToLocalJniHandle (__this.GetLastResult (p0));
	}
#pragma warning restore 0169

	IntPtr id_getLastResult_Lcom_telvavo_cameraview_engine_action_Action_;
	/// <summary>
	/// Calls Java getLastResult for the given action and wraps the TotalCaptureResult it returns,
	/// taking over its local reference; nothing is cached between calls.
	/// </summary>
	public unsafe global::Android.Hardware.Camera2.TotalCaptureResult? GetLastResult (global::Com.Telvavo.Cameraview.Engine.Action.IAction? p0)
	{
		if (id_getLastResult_Lcom_telvavo_cameraview_engine_action_Action_ == IntPtr.Zero)
			id_getLastResult_Lcom_telvavo_cameraview_engine_action_Action_ = JNIEnv.GetMethodID (class_ref, "getLastResult", "(Lcom/telvavo/cameraview/engine/action/Action;)Landroid/hardware/camera2/TotalCaptureResult;");
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
		return global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera2.TotalCaptureResult> (JNIEnv.CallObjectMethod (Handle, id_getLastResult_Lcom_telvavo_cameraview_engine_action_Action_, __args), JniHandleOwnership.TransferLocalRef);
	}

	static Delegate? cb_removeAction_Lcom_telvavo_cameraview_engine_action_Action_;
#pragma warning disable 0169
	static Delegate GetRemoveAction_Lcom_telvavo_cameraview_engine_action_Action_Handler ()
	{
		if (cb_removeAction_Lcom_telvavo_cameraview_engine_action_Action_ == null)
			cb_removeAction_Lcom_telvavo_cameraview_engine_action_Action_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RemoveAction_Lcom_telvavo_cameraview_engine_action_Action_);
		return cb_removeAction_Lcom_telvavo_cameraview_engine_action_Action_;
	}

	static void n_RemoveAction_Lcom_telvavo_cameraview_engine_action_Action_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		var p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IAction> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		__this.RemoveAction (p0);
	}
#pragma warning restore 0169

	IntPtr id_removeAction_Lcom_telvavo_cameraview_engine_action_Action_;
	/// <summary>
	/// Sends the action to Java removeAction; as with AddAction, a null action arrives in Java as
	/// null.
	/// </summary>
	public unsafe void RemoveAction (global::Com.Telvavo.Cameraview.Engine.Action.IAction? p0)
	{
		if (id_removeAction_Lcom_telvavo_cameraview_engine_action_Action_ == IntPtr.Zero)
			id_removeAction_Lcom_telvavo_cameraview_engine_action_Action_ = JNIEnv.GetMethodID (class_ref, "removeAction", "(Lcom/telvavo/cameraview/engine/action/Action;)V");
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
		JNIEnv.CallVoidMethod  (Handle, id_removeAction_Lcom_telvavo_cameraview_engine_action_Action_, __args);
	}

}
