/*
 * Exposes the Java class com/telvavo/cameraview/engine/meter/WhiteBalanceMeter to managed code as
 * a subclass of BaseMeter, and sends every call across JNI through the shared static _members
 * table. The public constructor builds a new Java object and attaches its handle to this wrapper,
 * while the protected one wraps a Java object that already exists. Each of the three Java methods
 * (checkIsSupported, checkShouldSkip and onStarted) works in two directions. The managed override
 * marshals its arguments and invokes the Java method virtually. A static n_ callback, reached
 * through a lazily cached delegate, lets Java reach a managed override by turning JNI handles back
 * into managed objects.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;


namespace Com.Telvavo.Cameraview.Engine.Meter {

	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/meter/WhiteBalanceMeter", DoNotGenerateAcw=true)]
	public partial class WhiteBalanceMeter : global::Com.Telvavo.Cameraview.Engine.Meter.BaseMeter {

		/// <summary>
		/// Hides the base class's class_ref, so code at this level gets the JNI class reference for
		/// WhiteBalanceMeter rather than the one for BaseMeter.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Points the runtime at this class's own member table, so method and constructor lookups
		/// resolve against the WhiteBalanceMeter Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report the Java class and the managed type that this
		/// binding level corresponds to.
		/// </summary>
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
		/// Wraps a Java object that already exists. The transfer value tells whether this wrapper
		/// takes over the given reference or leaves it with the caller.
		/// </summary>
		protected WhiteBalanceMeter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Holds the delegate for the Java-to-managed path of checkIsSupported. It stays null until
		/// the runtime first asks for the handler and is reused after that.
		/// </summary>
		static Delegate? cb_checkIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
#pragma warning disable 0169
		static Delegate GetCheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler ()
		{
			if (cb_checkIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_ == null)
				cb_checkIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_CheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_);
			return cb_checkIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
		}

		/// <summary>
		/// Java calls this entry point when a managed subclass overrides checkIsSupported. It looks
		/// up the managed wrappers for the receiver and the holder without taking ownership of
		/// either JNI reference, because both belong to the calling frame. It then dispatches
		/// through the virtual method so that the override runs.
		/// </summary>
		static bool n_CheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_holder)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Engine.Meter.WhiteBalanceMeter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var holder = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_holder, JniHandleOwnership.DoNotTransfer)!;
			bool __ret = __this.CheckIsSupported (holder);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Binds to the Java method whose descriptor takes an ActionHolder and returns a boolean
		/// (Z). The third argument names the handler getter that the runtime uses when a subclass
		/// overrides this method.
		/// </summary>
		[Register ("checkIsSupported", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z", "GetCheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler")]
		protected override unsafe bool CheckIsSupported (Com.Telvavo.Cameraview.Engine.Action.IActionHolder holder)
		{
			try {
				// Builds the one-element argument array on the stack. A null holder is sent to
				// Java as a null reference.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((holder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) holder).Handle);
				// Dispatches virtually on the Java side, so a Java subclass's version of
				// checkIsSupported is the one that runs.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("checkIsSupported.(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z", this, __args);
			} finally {
				// Keeps the managed holder alive until the call returns, so its handle cannot be
				// released while Java is still using it.
				global::System.GC.KeepAlive (holder);
			}
		}

		/// <summary>
		/// checkShouldSkip follows the same two-way pattern as checkIsSupported, with the same
		/// descriptor: it takes an ActionHolder and returns a boolean.
		/// </summary>
		static Delegate? cb_checkShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
#pragma warning disable 0169
		static Delegate GetCheckShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler ()
		{
			if (cb_checkShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_ == null)
				cb_checkShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_CheckShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_);
			return cb_checkShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
		}

		static bool n_CheckShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_holder)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Engine.Meter.WhiteBalanceMeter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var holder = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_holder, JniHandleOwnership.DoNotTransfer)!;
			bool __ret = __this.CheckShouldSkip (holder);
			return __ret;
		}
#pragma warning restore 0169

		[Register ("checkShouldSkip", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z", "GetCheckShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler")]
		protected override unsafe bool CheckShouldSkip (Com.Telvavo.Cameraview.Engine.Action.IActionHolder holder)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null holder becomes a null Java reference, as in CheckIsSupported.
				__args [0] = new JniArgumentValue ((holder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) holder).Handle);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("checkShouldSkip.(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z", this, __args);
			} finally {
				global::System.GC.KeepAlive (holder);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.engine.meter']/class[@name='WhiteBalanceMeter']/constructor[@name='WhiteBalanceMeter' and count(parameter)=2 and parameter[1][@type='java.util.List&lt;android.hardware.camera2.params.MeteringRectangle>'] and parameter[2][@type='boolean']]"
		[Register (".ctor", "(Ljava/util/List;Z)V", "")]
		public unsafe WhiteBalanceMeter (global::System.Collections.Generic.IList<global::Android.Hardware.Camera2.Params.MeteringRectangle>? areas, bool skipIfPossible) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When a handle is already attached, the Java object exists, so the constructor
			// returns early and no second Java instance is made.
			if (Handle != IntPtr.Zero)
				return;

			// Converts the managed list into a Java list held in a local JNI reference. The
			// finally block deletes that reference whether or not construction succeeds.
			IntPtr native_areas = global::Android.Runtime.JavaList<global::Android.Hardware.Camera2.Params.MeteringRectangle>.ToLocalJniHandle (areas);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_areas);
				__args [1] = new JniArgumentValue (skipIfPossible);
				// Allocates the Java object. Passing this.GetType() lets a managed subclass be
				// created as its own Java class instead of plain WhiteBalanceMeter.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/List;Z)V", this.GetType (), __args);
				// Takes over the local reference returned for the new object, so the wrapper owns
				// the handle from this point on.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor with the list and the skipIfPossible flag, using the
				// handle attached just above.
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/List;Z)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_areas);
				global::System.GC.KeepAlive (areas);
			}
		}

		/// <summary>
		/// Holds the cached delegate for onStarted. The marshaller type differs from the check
		/// methods because this method takes two object references and returns void.
		/// </summary>
		static Delegate? cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Ljava_util_List_;
#pragma warning disable 0169
		static Delegate GetOnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Ljava_util_List_Handler ()
		{
			if (cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Ljava_util_List_ == null)
				cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Ljava_util_List_);
			return cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Ljava_util_List_;
		}

		static void n_OnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_holder, IntPtr native_areas)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Engine.Meter.WhiteBalanceMeter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var holder = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_holder, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the incoming Java list as an IList without taking ownership of its reference,
			// then passes it to the managed OnStarted together with the holder.
			global::System.Collections.Generic.IList<global::Android.Hardware.Camera2.Params.MeteringRectangle>? areas = JavaList<global::Android.Hardware.Camera2.Params.MeteringRectangle>.FromJniHandle (native_areas, JniHandleOwnership.DoNotTransfer);
			__this.OnStarted (holder, areas);
		}
#pragma warning restore 0169

		[Register ("onStarted", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;Ljava/util/List;)V", "GetOnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Ljava_util_List_Handler")]
		protected override unsafe void OnStarted (Com.Telvavo.Cameraview.Engine.Action.IActionHolder holder, global::System.Collections.Generic.IList<global::Android.Hardware.Camera2.Params.MeteringRectangle>? areas)
		{
			// The list is converted to a local reference here and released in finally, the same
			// way as in the constructor.
			IntPtr native_areas = global::Android.Runtime.JavaList<global::Android.Hardware.Camera2.Params.MeteringRectangle>.ToLocalJniHandle (areas);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((holder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) holder).Handle);
				__args [1] = new JniArgumentValue (native_areas);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onStarted.(Lcom/telvavo/cameraview/engine/action/ActionHolder;Ljava/util/List;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_areas);
				// Keeps both holder and areas alive until Java has returned from onStarted.
				global::System.GC.KeepAlive (holder);
				global::System.GC.KeepAlive (areas);
			}
		}

		/// <summary>
		/// Holds the member table, keyed by the Java class name. Every property, constructor and
		/// method above reads from it, and because it is static, all instances share one table.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/telvavo/cameraview/engine/meter/WhiteBalanceMeter", typeof (WhiteBalanceMeter));
	}
}
