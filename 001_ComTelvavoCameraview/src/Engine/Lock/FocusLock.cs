using Android.Runtime;

namespace Com.Telvavo.Cameraview.Engine.Lock;

// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.engine.lock']/class[@name='FocusLock']"
[global::Android.Runtime.Register("com/telvavo/cameraview/engine/lock/FocusLock", DoNotGenerateAcw=true)]
public class FocusLock : global::Com.Telvavo.Cameraview.Engine.Lock.BaseLock {
	/// <summary>
	/// Binds this type to the Java FocusLock class by JNI name. It must match the Register
	/// attribute, or lookups hit the wrong class.
	/// </summary>
	static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/telvavo/cameraview/engine/lock/FocusLock", typeof (FocusLock));

	/// <summary>
	/// Each delegate is created once and held statically, so Java never calls into a collected
	/// delegate.
	/// </summary>
	static global::System.Delegate cb_checkIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
	static global::System.Delegate cb_checkShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
	static global::System.Delegate cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_;

	/// <summary>
	/// JNI handle of the Java class, shared by all instances.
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
	/// The runtime compares an instance's real type against ThresholdType to detect a managed
	/// subclass that overrides these methods.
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
	/// Wraps an existing Java object; no Java constructor runs.
	/// </summary>
	protected FocusLock (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
	{
	}

	[global::Android.Runtime.Register (".ctor", "()V", "")]
	public unsafe FocusLock () : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
	{
		const string __id = "()V";

		// A handle is already set when Java created the object first and this peer is being
		// attached to it. Returning avoids a second Java object.
		if (Handle != global::System.IntPtr.Zero)
			return;

		// GetType() makes a managed subclass instantiate its own Java class rather than FocusLock.
		var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
		// Setting the handle before FinishCreateInstance lets callbacks during the Java
		// constructor reach this peer. The local reference becomes owned by the wrapper.
		SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		_members.InstanceMethods.FinishCreateInstance (__id, this, null);
	}

	/// <summary>
	/// Named by the Register attribute on CheckIsSupported; its name must stay in step with it.
	/// </summary>
	static global::System.Delegate GetCheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler ()
	{
		if (cb_checkIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_ == null)
			cb_checkIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_Z (n_CheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_));
		return cb_checkIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
	}

	/// <summary>
	/// Called from Java. DoNotTransfer leaves the frame's local references to the JVM, which frees
	/// them itself.
	/// </summary>
	static bool n_CheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_ (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_holder)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Lock.FocusLock> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
		var holder = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_holder, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
		// Reaches a managed override when one exists.
		return __this.CheckIsSupported (holder);
	}

	[global::Android.Runtime.Register ("checkIsSupported", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z", "GetCheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler")]
	protected override unsafe bool CheckIsSupported (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder holder)
	{
		const string __id = "checkIsSupported.(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z";
		try {
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			// A null holder is passed to Java as null.
			__args [0] = new global::Java.Interop.JniArgumentValue ((holder == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) holder).Handle);
			// Virtual dispatch lets an override in a Java subclass take effect.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
		} finally {
			// Prevents holder from being collected and its handle released before Java returns.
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
	/// Java entry point for checkShouldSkip. The references are borrowed, not owned.
	/// </summary>
	static bool n_CheckShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_ (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_holder)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Lock.FocusLock> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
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
	/// onStarted returns void, hence the void marshaler.
	/// </summary>
	static global::System.Delegate GetOnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler ()
	{
		if (cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_ == null)
			cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_));
		return cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
	}

	/// <summary>
	/// Java entry point for onStarted. The references stay owned by the JNI frame.
	/// </summary>
	static void n_OnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_ (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_holder)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Lock.FocusLock> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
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
			// Holds holder alive until the Java call completes.
			global::System.GC.KeepAlive (holder);
		}
	}
}
