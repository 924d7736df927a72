using Android.Runtime;

namespace Com.Telvavo.Cameraview.Engine.Lock;

// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.engine.lock']/class[@name='ExposureLock']"
[global::Android.Runtime.Register("com/telvavo/cameraview/engine/lock/ExposureLock", DoNotGenerateAcw=true)]
public class ExposureLock : global::Com.Telvavo.Cameraview.Engine.Lock.BaseLock {
	/// <summary>
	/// Binds this type to the Java class by its JNI name. The string must match the Register
	/// attribute above, or method lookups resolve against the wrong class.
	/// </summary>
	static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/telvavo/cameraview/engine/lock/ExposureLock", typeof (ExposureLock));

	/// <summary>
	/// Marshaling delegates are built once, on first registration. Static fields keep them
	/// reachable for as long as Java can call through them.
	/// </summary>
	static global::System.Delegate cb_checkIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
	static global::System.Delegate cb_checkShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
	static global::System.Delegate cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_;

	/// <summary>
	/// JNI handle of the Java class, shared by every instance.
	/// </summary>
	internal static global::System.IntPtr class_ref {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	/// <summary>
	/// The runtime compares an object's actual type with ThresholdType to tell a plain wrapper from
	/// a managed subclass that overrides these methods.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override global::System.IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// The runtime uses this to wrap a Java object that already exists; no Java constructor runs.
	/// </summary>
	protected ExposureLock (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
	{
	}

	[global::Android.Runtime.Register (".ctor", "()V", "")]
	public unsafe ExposureLock () : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
	{
		const string __id = "()V";

		// A non-zero handle means the Java object already exists and created this peer. Creating
		// another here would leave two Java objects for one managed one.
		if (Handle != global::System.IntPtr.Zero)
			return;

		// GetType() rather than typeof lets a managed subclass create its own Java class instead
		// of ExposureLock.
		var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
		// The handle must be set before FinishCreateInstance runs the Java constructor, so
		// callbacks made during construction find this peer. With TransferLocalRef, the wrapper
		// takes over the local reference and frees it.
		SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		_members.InstanceMethods.FinishCreateInstance (__id, this, null);
	}

	/// <summary>
	/// This handler is named in the Register attribute on CheckIsSupported, so renaming it breaks
	/// native method registration.
	/// </summary>
	static global::System.Delegate GetCheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler ()
	{
		if (cb_checkIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_ == null)
			cb_checkIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_Z (n_CheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_));
		return cb_checkIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
	}

	/// <summary>
	/// Entry point when Java calls checkIsSupported on this object. DoNotTransfer is used because
	/// both references belong to the calling JNI frame; taking them over would free them twice.
	/// </summary>
	static bool n_CheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_ (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_holder)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Lock.ExposureLock> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
		var holder = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_holder, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
		// Runs the managed override when a subclass supplies one.
		return __this.CheckIsSupported (holder);
	}

	[global::Android.Runtime.Register ("checkIsSupported", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z", "GetCheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler")]
	protected override unsafe bool CheckIsSupported (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder holder)
	{
		const string __id = "checkIsSupported.(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z";
		try {
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			// A null holder reaches Java as null.
			__args [0] = new global::Java.Interop.JniArgumentValue ((holder == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) holder).Handle);
			// Virtual dispatch, so an override in a Java subclass runs.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
		} finally {
			// Keeps holder reachable until the Java call returns, so its handle is not released
			// while Java still uses it.
			global::System.GC.KeepAlive (holder);
		}
	}

	static global::System.Delegate GetCheckShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler ()
	{
		if (cb_checkShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_ == null)
			cb_checkShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_Z (n_CheckShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_));
		return cb_checkShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
	}

	/// <summary>
	/// Entry point for checkShouldSkip. The references are borrowed from the JNI frame, as in the
	/// checkIsSupported handler.
	/// </summary>
	static bool n_CheckShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_ (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_holder)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Lock.ExposureLock> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
		var holder = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_holder, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
		return __this.CheckShouldSkip (holder);
	}

	[global::Android.Runtime.Register ("checkShouldSkip", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z", "GetCheckShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler")]
	protected override unsafe bool CheckShouldSkip (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder holder)
	{
		const string __id = "checkShouldSkip.(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z";
		try {
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue ((holder == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) holder).Handle);
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
		} finally {
			global::System.GC.KeepAlive (holder);
		}
	}

	/// <summary>
	/// Uses the void-returning marshaler because onStarted returns nothing.
	/// </summary>
	static global::System.Delegate GetOnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler ()
	{
		if (cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_ == null)
			cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_));
		return cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
	}

	/// <summary>
	/// Entry point for onStarted. The references are borrowed from the JNI frame and are not freed
	/// here.
	/// </summary>
	static void n_OnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_ (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_holder)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Lock.ExposureLock> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
		var holder = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_holder, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
		__this.OnStarted (holder);
	}

	[global::Android.Runtime.Register ("onStarted", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)V", "GetOnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler")]
	protected override unsafe void OnStarted (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder holder)
	{
		const string __id = "onStarted.(Lcom/telvavo/cameraview/engine/action/ActionHolder;)V";
		try {
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue ((holder == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) holder).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			// Keeps holder alive for the whole Java call.
			global::System.GC.KeepAlive (holder);
		}
	}
}
