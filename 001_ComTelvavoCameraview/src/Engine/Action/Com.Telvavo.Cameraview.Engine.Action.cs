/*
 * Exposes a set of Java action types to .NET through JNI, so managed code can subclass the
 * completion callback or call Java methods on these objects. Each type keeps a static peer-members
 * table keyed by its Java class name, and every JNI lookup goes through that table. Calls from
 * Java to an abstract callback method reach a managed override through a handler named in its
 * Register attribute. That handler turns raw handles into managed objects and dispatches
 * virtually. The invoker classes wrap Java instances that have no managed subclass, and they
 * forward the abstract methods back to Java.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Engine.Action {
	
	
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/class[@name='BaseAction']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/action/BaseAction", DoNotGenerateAcw=true)]
	internal class BaseActionInvoker : global::Com.Telvavo.Cameraview.Engine.Action.BaseAction {
		/// <summary>
		/// One table per Java class, shared by all instances; JniPeerMembers and ThresholdType
		/// below both report it, so JNI calls bind to this Java class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/action/BaseAction", typeof (BaseActionInvoker));
		
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an already existing Java object; transfer says whether this wrapper takes
		/// ownership of the JNI reference in handle.
		/// </summary>
		public BaseActionInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
		{
		}
	}
	
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/class[@name='CompletionCallback']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/action/CompletionCallback", DoNotGenerateAcw=true)]
	public abstract class CompletionCallback : global::Java.Lang.Object, global::Com.Telvavo.Cameraview.Engine.Action.IActionCallback {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/action/CompletionCallback", typeof (CompletionCallback));
		
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Wraps an existing Java object rather than creating one; the parameterless constructor
		/// below is the path that creates one.
		/// </summary>
		protected CompletionCallback (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/class[@name='CompletionCallback']/constructor[@name='CompletionCallback' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe CompletionCallback () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// A handle is already set when the runtime builds this peer for an object that Java
			// created, and creating another here would leave two Java objects for one managed one.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Creation uses the managed runtime type of this object, not CompletionCallback, so a
			// managed subclass gets a matching Java instance; the handle is attached before
			// FinishCreateInstance so the object is bound when construction completes.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Cached marshalling delegate for OnActionCompleted, null until the handler below first
		/// runs.
		/// </summary>
		static Delegate cb_onActionCompleted_Lcom_telvavo_cameraview_engine_action_Action_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/class[@name='CompletionCallback']/method[@name='onActionCompleted' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.engine.action.Action']]"
		[global::Android.Runtime.Register ("onActionCompleted", "(Lcom/telvavo/cameraview/engine/action/Action;)V", "GetOnActionCompleted_Lcom_telvavo_cameraview_engine_action_Action_Handler")]
		protected abstract void OnActionCompleted (global::Com.Telvavo.Cameraview.Engine.Action.IAction p0);

		/// <summary>
		/// The runtime finds this method by the name given in the Register attribute when binding
		/// the Java method to managed code; it builds the delegate once and reuses it.
		/// </summary>
		static Delegate GetOnActionCompleted_Lcom_telvavo_cameraview_engine_action_Action_Handler ()
		{
			if (cb_onActionCompleted_Lcom_telvavo_cameraview_engine_action_Action_ == null)
				cb_onActionCompleted_Lcom_telvavo_cameraview_engine_action_Action_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnActionCompleted_Lcom_telvavo_cameraview_engine_action_Action_);
			return cb_onActionCompleted_Lcom_telvavo_cameraview_engine_action_Action_;
		}

		/// <summary>
		/// Java's call lands here; both handles are read with DoNotTransfer so the caller keeps its
		/// references, then the call dispatches virtually to the subclass override.
		/// </summary>
		static void n_OnActionCompleted_Lcom_telvavo_cameraview_engine_action_Action_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Telvavo.Cameraview.Engine.Action.CompletionCallback __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.CompletionCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.Engine.Action.IAction p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IAction> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.OnActionCompleted (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/class[@name='CompletionCallback']/method[@name='onActionStateChanged' and count(parameter)=2 and parameter[1][@type='com.telvavo.cameraview.engine.action.Action'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("onActionStateChanged", "(Lcom/telvavo/cameraview/engine/action/Action;I)V", "")]
		public unsafe void OnActionStateChanged (global::Com.Telvavo.Cameraview.Engine.Action.IAction action, int state)
		{
			const string __id = "onActionStateChanged.(Lcom/telvavo/cameraview/engine/action/Action;I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null action is passed as a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue (action == null ? IntPtr.Zero : ((global::Java.Lang.Object) action).Handle);
				__args [1] = new JniArgumentValue (state);
				// A nonvirtual call runs CompletionCallback's own Java body for this method,
				// whatever subclass the Java object is.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps action reachable until the Java call returns, so its handle stays valid
				// during the call.
				GC.KeepAlive (action);
			}
		}

	}
	
	/// <summary>
	/// Used to wrap Java CompletionCallback instances with no managed subclass, so
	/// OnActionCompleted has a body that forwards to Java.
	/// </summary>
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/action/CompletionCallback", DoNotGenerateAcw=true)]
	internal class CompletionCallbackInvoker : global::Com.Telvavo.Cameraview.Engine.Action.CompletionCallback {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/action/CompletionCallback", typeof (CompletionCallbackInvoker));
		
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public CompletionCallbackInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/class[@name='CompletionCallback']/method[@name='onActionCompleted' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.engine.action.Action']]"
		[global::Android.Runtime.Register ("onActionCompleted", "(Lcom/telvavo/cameraview/engine/action/Action;)V", "GetOnActionCompleted_Lcom_telvavo_cameraview_engine_action_Action_Handler")]
		protected override unsafe void OnActionCompleted (global::Com.Telvavo.Cameraview.Engine.Action.IAction p0)
		{
			// Lookup key for the Java method the abstract member maps to.
			const string __id = "onActionCompleted.(Lcom/telvavo/cameraview/engine/action/Action;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// An abstract invoke dispatches virtually, so the Java object's own implementation
				// runs.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps p0 alive until the Java call has finished using its handle.
				GC.KeepAlive (p0);
			}
		}

	}
	
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/class[@name='Action']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/action/Action", DoNotGenerateAcw=true)]
	public abstract class Action : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/class[@name='Action']/field[@name='STATE_COMPLETED']"
		[global::Android.Runtime.Register ("STATE_COMPLETED")]
		public const int StateCompleted = (int) 2147483647;

		/// <summary>
		/// Internal constructor: code outside this assembly cannot subclass Action, and the type
		/// mainly carries StateCompleted, which equals int.MaxValue.
		/// </summary>
		internal Action ()
		{
		}
	}
	
	/// <summary>
	/// Marked obsolete with error set to true, so any reference to ActionConsts fails to compile;
	/// it points users at Action.
	/// </summary>
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/action/Action", DoNotGenerateAcw=true)]
	[global::System.Obsolete (@"Use the 'Action' type. This type will be removed in a future release.", error: true)]
	public abstract class ActionConsts : global::Com.Telvavo.Cameraview.Engine.Action.Action {
		/// <summary>
		/// A private constructor means no instance or subclass of ActionConsts can be made.
		/// </summary>
		private ActionConsts ()
		{
		}
	}
}
