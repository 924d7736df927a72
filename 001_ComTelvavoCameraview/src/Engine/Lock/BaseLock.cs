/*
 * Exposes the Java class BaseLock to .NET as an abstract action whose subclasses implement
 * checkIsSupported, checkShouldSkip and onStarted, each of which receives an action holder. When
 * Java calls those three methods, the static n_ callbacks find the managed peers for the object
 * and the holder and forward the call to the managed overrides. The Get...Handler methods build
 * each callback delegate on first request and cache it. OnStart is sealed and runs BaseLock's own
 * Java onStart, so subclasses can hook in only through the three abstract methods. BaseLockInvoker
 * wraps a Java BaseLock that has no managed subclass and sends the abstract calls back to Java.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Com.Telvavo.Cameraview.Engine.Action;
namespace Com.Telvavo.Cameraview.Engine.Lock {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.engine.lock']/class[@name='BaseLock']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/lock/BaseLock", DoNotGenerateAcw=true)]
	public abstract class BaseLock : global::Com.Telvavo.Cameraview.Engine.Action.BaseAction {

		/// <summary>
		/// Peer member table for the Java class BaseLock; every "name.signature" id used in this
		/// class is resolved against it, and class_ref and ThresholdType both read from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/lock/BaseLock", typeof (BaseLock));

		/// <summary>
		/// JNI handle of the Java BaseLock class, taken from the peer table rather than looked up
		/// on each access.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// ThresholdClass and ThresholdType name BaseLock as this peer's class for the runtime,
			// which dispatches calls from them.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this peer takes over the
		/// JNI reference it is given or leaves it with the caller.
		/// </summary>
		protected BaseLock (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.engine.lock']/class[@name='BaseLock']/constructor[@name='BaseLock' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe BaseLock () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means the peer was already bound to a Java object, so a second Java
			// instance must not be created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {

				// The Java object is created with the no-argument constructor for the runtime type
				// of this, so a managed subclass gets its own Java class. SetHandle binds this
				// peer to the new local reference before FinishCreateInstance completes
				// construction, which lets Java find the managed peer if construction calls back
				// into overrides.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate; it stays null until the runtime first asks for the
		/// checkIsSupported handler.
		/// </summary>
		static Delegate cb_checkIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
#pragma warning disable 0169
		/// <summary>
		/// The handler name in the Register attribute of CheckIsSupported points here. The runtime
		/// calls this method to get the native entry point that routes Java calls to managed code.
		/// </summary>
		static Delegate GetCheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler ()
		{
			if (cb_checkIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_ == null)
				cb_checkIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_CheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_);
			return cb_checkIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
		}

		/// <summary>
		/// Entry point from Java: jnienv, the Java this and the holder arrive as raw handles. Both
		/// are resolved with DoNotTransfer because the references belong to the JNI call frame. The
		/// bool result goes straight back to the Java caller.
		/// </summary>
		static bool n_CheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Telvavo.Cameraview.Engine.Lock.BaseLock __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Lock.BaseLock> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Com.Telvavo.Cameraview.Engine.Action.IActionHolder p0 = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_p0, JniHandleOwnership.DoNotTransfer);
			// A virtual call, so the override of the actual managed subclass runs. On a
			// BaseLockInvoker the call goes back to Java.
			bool __ret = __this.CheckIsSupported (p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same caching and forwarding pattern as checkIsSupported, for checkShouldSkip.
		/// </summary>
		static Delegate cb_checkShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
#pragma warning disable 0169
		static Delegate GetCheckShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler ()
		{
			if (cb_checkShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_ == null)
				cb_checkShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_CheckShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_);
			return cb_checkShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
		}

		static bool n_CheckShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Telvavo.Cameraview.Engine.Lock.BaseLock __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Lock.BaseLock> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Com.Telvavo.Cameraview.Engine.Action.IActionHolder p0 = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.CheckShouldSkip (p0);
			return __ret;
		}
#pragma warning restore 0169

		static Delegate cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
#pragma warning disable 0169
		static Delegate GetOnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler ()
		{
			if (cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_ == null)
				cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_);
			return cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
		}

		/// <summary>
		/// Void version of the trampoline: it forwards onStarted to the managed override and
		/// returns nothing to Java.
		/// </summary>
		static void n_OnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Telvavo.Cameraview.Engine.Lock.BaseLock __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Lock.BaseLock> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Com.Telvavo.Cameraview.Engine.Action.IActionHolder p0 = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnStarted (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.lock']/class[@name='BaseLock']/method[@name='checkIsSupported' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.engine.action.ActionHolder']]"
		[Register ("checkIsSupported", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z", "GetCheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler")]
		protected abstract bool CheckIsSupported (Com.Telvavo.Cameraview.Engine.Action.IActionHolder p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.lock']/class[@name='BaseLock']/method[@name='checkShouldSkip' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.engine.action.ActionHolder']]"
		[Register ("checkShouldSkip", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z", "GetCheckShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler")]
		protected abstract bool CheckShouldSkip (Com.Telvavo.Cameraview.Engine.Action.IActionHolder p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.lock']/class[@name='BaseLock']/method[@name='onStart' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.engine.action.ActionHolder']]"
		[Register ("onStart", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)V", "")]
		protected sealed override unsafe void OnStart (Com.Telvavo.Cameraview.Engine.Action.IActionHolder holder)
		{
			// The empty handler name in Register means Java's onStart is never routed to managed
			// code. The call below is nonvirtual, so it always runs BaseLock's Java body even when
			// a subclass exists.
			const string __id = "onStart.(Lcom/telvavo/cameraview/engine/action/ActionHolder;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null holder is passed to Java as a null reference (IntPtr.Zero).
				__args [0] = new JniArgumentValue ((holder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) holder).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the holder reachable until the JNI call returns, so its handle stays valid
				// during the call.
				GC.KeepAlive (holder);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.lock']/class[@name='BaseLock']/method[@name='onStarted' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.engine.action.ActionHolder']]"
		[Register ("onStarted", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)V", "GetOnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler")]
		protected abstract void OnStarted (Com.Telvavo.Cameraview.Engine.Action.IActionHolder p0);

	}

	/// <summary>
	/// Concrete type the runtime can instantiate when it receives a Java BaseLock whose class has
	/// no managed counterpart. DoNotGenerateAcw means no extra Java class is produced for it.
	/// </summary>
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/lock/BaseLock", DoNotGenerateAcw=true)]
	internal class BaseLockInvoker : BaseLock {
		public BaseLockInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// Own peer table for the same Java class, keyed to the invoker type so ThresholdType
		/// reports BaseLockInvoker.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/lock/BaseLock", typeof (BaseLockInvoker));

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.lock']/class[@name='BaseLock']/method[@name='checkIsSupported' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.engine.action.ActionHolder']]"
		[Register ("checkIsSupported", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z", "GetCheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler")]
		protected override unsafe bool CheckIsSupported (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				 // Invoked through Java virtual dispatch, so the implementation of the Java
				 // object's real subclass answers.
				 bool __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod ("checkIsSupported.(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z", this, __args);
			return __rm;
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.lock']/class[@name='BaseLock']/method[@name='checkShouldSkip' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.engine.action.ActionHolder']]"
		[Register ("checkShouldSkip", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z", "GetCheckShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler")]
		protected override unsafe bool CheckShouldSkip (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				 bool __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod ("checkShouldSkip.(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z", this, __args);
			return __rm;
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.lock']/class[@name='BaseLock']/method[@name='onStarted' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.engine.action.ActionHolder']]"
		[Register ("onStarted", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)V", "GetOnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler")]
		protected override unsafe void OnStarted (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Same relay for onStarted; the holder is kept alive until Java returns.
				_members.InstanceMethods.InvokeAbstractVoidMethod ("onStarted.(Lcom/telvavo/cameraview/engine/action/ActionHolder;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

	}
}
