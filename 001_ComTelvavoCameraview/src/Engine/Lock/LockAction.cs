using Android.Runtime;

namespace Com.Telvavo.Cameraview.Engine.Lock;

// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.engine.lock']/class[@name='LockAction']"
[global::Android.Runtime.Register("com/telvavo/cameraview/engine/lock/LockAction", DoNotGenerateAcw=true)]
public class LockAction : global::Com.Telvavo.Cameraview.Engine.Action.ActionWrapper {
	/// <summary>
	/// Binds this type to the Java LockAction class; the name must match the Register attribute.
	/// </summary>
	static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/telvavo/cameraview/engine/lock/LockAction", typeof (LockAction));

	/// <summary>
	/// Cached once, so the delegate stays reachable while Java can call getAction through it.
	/// </summary>
	static global::System.Delegate cb_getAction;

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

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Wraps an existing Java object without running a Java constructor.
	/// </summary>
	protected LockAction (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
	{
	}

	[global::Android.Runtime.Register (".ctor", "()V", "")]
	public unsafe LockAction () : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
	{
		const string __id = "()V";

		// Non-zero when the Java side created this peer first; returning avoids a second Java
		// object.
		if (Handle != global::System.IntPtr.Zero)
			return;

		var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
		// The handle is set before the Java constructor runs, so construction-time callbacks find
		// this peer.
		SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		_members.InstanceMethods.FinishCreateInstance (__id, this, null);
	}

	static global::System.Delegate GetGetActionHandler ()
	{
		if (cb_getAction == null)
			cb_getAction = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetAction));
		return cb_getAction;
	}

	/// <summary>
	/// Handles getAction calls from Java. The result goes back as a new local reference, which the
	/// JNI frame frees; a null Action becomes a zero handle.
	/// </summary>
	static global::System.IntPtr n_GetAction (global::System.IntPtr jnienv, global::System.IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Lock.LockAction> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
		return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Action);
	}

	public override unsafe global::Com.Telvavo.Cameraview.Engine.Action.BaseAction Action {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.lock']/class[@name='LockAction']/method[@name='getAction' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getAction", "()Lcom/telvavo/cameraview/engine/action/BaseAction;", "GetGetActionHandler")]
		get {
			const string __id = "getAction.()Lcom/telvavo/cameraview/engine/action/BaseAction;";
			// Virtual dispatch, so an override in a Java subclass runs.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// The returned wrapper takes over the local reference and frees it.
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.BaseAction> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		}
	}
}
