using Android.Runtime;

namespace Com.Telvavo.Cameraview.Engine.Lock;

// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.engine.lock']/class[@name='WhiteBalanceLock']"
[global::Android.Runtime.Register("com/telvavo/cameraview/engine/lock/WhiteBalanceLock", DoNotGenerateAcw=true)]
public class WhiteBalanceLock : global::Com.Telvavo.Cameraview.Engine.Lock.BaseLock {
	/// <summary>
	/// Binds this type to the Java WhiteBalanceLock class by JNI name. It has to match the Register
	/// attribute above.
	/// </summary>
	static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/telvavo/cameraview/engine/lock/WhiteBalanceLock", typeof (WhiteBalanceLock));

	/// <summary>
	/// Built on first registration and kept in static fields so Java cannot invoke a delegate that
	/// has been collected.
	/// </summary>
	static global::System.Delegate cb_checkIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
	static global::System.Delegate cb_checkShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
	static global::System.Delegate cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_;

	/// <summary>
	/// JNI handle of the Java class, common to every instance.
	/// </summary>
	internal static global::System.IntPtr class_ref {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override global::System.IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	/// <summary>
	/// The runtime checks an object's actual type against ThresholdType to decide whether it is a
	/// plain wrapper or a managed subclass.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Attaches to a Java object that already exists; no Java constructor is called.
	/// </summary>
	protected WhiteBalanceLock (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
	{
	}

	[global::Android.Runtime.Register (".ctor", "()V", "")]
	public unsafe WhiteBalanceLock () : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
	{
		const string __id = "()V";

		// A set handle means Java created the object and this peer is being bound to it. Returning
		// here avoids creating a duplicate Java object.
		if (Handle != global::System.IntPtr.Zero)
			return;

		// GetType() makes a managed subclass create its own Java class instead of
		// WhiteBalanceLock.
		var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
		// The handle must be in place before FinishCreateInstance runs the Java constructor, so
		// callbacks during it find this peer. The wrapper then owns and frees the local reference.
		SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		_members.InstanceMethods.FinishCreateInstance (__id, this, null);
	}

	/// <summary>
	/// Referenced by name from the Register attribute on CheckIsSupported, so it must not be
	/// renamed independently.
	/// </summary>
	static global::System.Delegate GetCheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler ()
	{
		if (cb_checkIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_ == null)
			cb_checkIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_Z (n_CheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_));
		return cb_checkIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
	}

	/// <summary>
	/// Invoked from Java. DoNotTransfer because the JVM owns the frame's local references; taking
	/// ownership would release them twice.
	/// </summary>
	static bool n_CheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_ (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_holder)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Lock.WhiteBalanceLock> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
		var holder = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_holder, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
		// Calls into a managed override when a subclass provides one.
		return __this.CheckIsSupported (holder);
	}

	[global::Android.Runtime.Register ("checkIsSupported", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z", "GetCheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler")]
	protected override unsafe bool CheckIsSupported (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder holder)
	{
		const string __id = "checkIsSupported.(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z";
		try {
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			// A null holder is sent to Java as null.
			__args [0] = new global::Java.Interop.JniArgumentValue ((holder == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) holder).Handle);
			// Virtual dispatch, so a Java subclass override is honoured.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
		} finally {
			// Keeps holder alive so its handle stays valid for the duration of the Java call.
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
	/// Java entry point for checkShouldSkip. The references are borrowed from the JNI frame.
	/// </summary>
	static bool n_CheckShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_ (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_holder)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Lock.WhiteBalanceLock> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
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
	/// The void marshaler matches onStarted's void return.
	/// </summary>
	static global::System.Delegate GetOnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler ()
	{
		if (cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_ == null)
			cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_));
		return cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
	}

	/// <summary>
	/// Java entry point for onStarted. The frame keeps ownership of both references.
	/// </summary>
	static void n_OnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_ (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_holder)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Lock.WhiteBalanceLock> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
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
			// Holder must outlive the Java call, or its handle could be released mid-call.
			global::System.GC.KeepAlive (holder);
		}
	}
}
