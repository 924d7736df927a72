/*
 * Lets managed code call a Java object that implements ActionCallback when no managed
 * implementation backs it. The constructor checks the handle's type before the base constructor
 * runs. It then keeps a global reference to the object's own class, which OnActionStateChanged
 * uses to look up its method ID once per instance; Dispose releases that reference. The static
 * delegate and the n_ method carry calls the other way, from Java into a managed IActionCallback
 * implementation.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Engine.Action {

	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/action/ActionCallback", DoNotGenerateAcw=true)]
	internal partial class IActionCallbackInvoker : global::Java.Lang.Object, global::Com.Telvavo.Cameraview.Engine.Action.IActionCallback {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/action/ActionCallback", typeof (IActionCallbackInvoker));

		/// <summary>
		/// Class reference of the ActionCallback interface itself, used only by Validate; it is
		/// distinct from the per-instance class_ref below.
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
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's concrete class, owned by this instance. It is
		/// zero before the constructor body runs and after Dispose.
		/// </summary>
		IntPtr class_ref;

		public static new global::Com.Telvavo.Cameraview.Engine.Action.IActionCallback? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionCallback> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Throws InvalidCastException naming both types if the object does not implement
			// ActionCallback, before any wrapper state exists.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.telvavo.cameraview.engine.action.ActionCallback"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing after the delete makes a second Dispose skip the delete instead of freeing
			// the same global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IActionCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference. It is promoted to a global one so it
			// outlives this call, and the local one is then freed.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_OnActionStateChanged_Lcom_telvavo_cameraview_engine_action_Action_I;
		#pragma warning disable 0169
		static Delegate GetOnActionStateChanged_Lcom_telvavo_cameraview_engine_action_Action_IHandler ()
		{
			if (cb_OnActionStateChanged_Lcom_telvavo_cameraview_engine_action_Action_I == null)
				cb_OnActionStateChanged_Lcom_telvavo_cameraview_engine_action_Action_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_OnActionStateChanged_Lcom_telvavo_cameraview_engine_action_Action_I);
			return cb_OnActionStateChanged_Lcom_telvavo_cameraview_engine_action_Action_I;
		}

		/// <summary>
		/// Called from Java. Both references belong to the Java caller, so they are wrapped with
		/// DoNotTransfer and never deleted here.
		/// </summary>
		static void n_OnActionStateChanged_Lcom_telvavo_cameraview_engine_action_Action_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IAction> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnActionStateChanged (p0, p1);
		}
		#pragma warning restore 0169

		IntPtr id_OnActionStateChanged_Lcom_telvavo_cameraview_engine_action_Action_I;
		public unsafe void OnActionStateChanged (global::Com.Telvavo.Cameraview.Engine.Action.IAction? p0, int p1)
		{
			// The method ID is looked up against the concrete class on the first call and then
			// reused from this instance field.
			if (id_OnActionStateChanged_Lcom_telvavo_cameraview_engine_action_Action_I == IntPtr.Zero)
				id_OnActionStateChanged_Lcom_telvavo_cameraview_engine_action_Action_I = JNIEnv.GetMethodID (class_ref, "onActionStateChanged", "(Lcom/telvavo/cameraview/engine/action/Action;I)V");
			JValue* __args = stackalloc JValue [2];
			// A null action is sent as a null Java reference; p1 goes through unchanged as a Java
			// int.
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_OnActionStateChanged_Lcom_telvavo_cameraview_engine_action_Action_I, __args);
		}
	}
}
