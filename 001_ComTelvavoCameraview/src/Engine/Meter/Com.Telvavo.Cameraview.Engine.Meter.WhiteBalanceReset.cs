/*
 * Exposes the Java class com/telvavo/cameraview/engine/meter/WhiteBalanceReset to managed code as
 * a subclass of BaseReset, and routes every call through the static _members table. It has a
 * no-argument constructor and one Java method, onStarted, which takes an action holder and a
 * single metering rectangle. As with WhiteBalanceMeter, the managed override invokes the Java
 * method virtually. A static callback, reached through a cached delegate, lets Java call a managed
 * override.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;


namespace Com.Telvavo.Cameraview.Engine.Meter {
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/meter/WhiteBalanceReset", DoNotGenerateAcw=true)]
	public partial class WhiteBalanceReset : global::Com.Telvavo.Cameraview.Engine.Meter.BaseReset {

		/// <summary>
		/// Hides the base class's class_ref, so code at this level gets the JNI class reference for
		/// WhiteBalanceReset.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Directs member lookups to this class's own table instead of the one for BaseReset.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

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
		/// Wraps a Java object that already exists. The transfer value decides whether this wrapper
		/// owns the given reference.
		/// </summary>
		protected WhiteBalanceReset (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.engine.meter']/class[@name='WhiteBalanceReset']/constructor[@name='WhiteBalanceReset' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe WhiteBalanceReset () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// An attached handle means the Java object already exists, so the constructor returns
			// early and does not create a second one.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The constructor takes no arguments, so a null argument pointer is passed.
				// this.GetType() lets a managed subclass get its own Java class.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				// Takes ownership of the new object's local reference before the Java constructor
				// runs.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java no-argument constructor against the handle attached just above.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Holds the delegate for the Java-to-managed path of onStarted. It is built on first
		/// request and reused after that.
		/// </summary>
		static Delegate? cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_params_MeteringRectangle_;
#pragma warning disable 0169
		static Delegate GetOnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_params_MeteringRectangle_Handler ()
		{
			if (cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_params_MeteringRectangle_ == null)
				cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_params_MeteringRectangle_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_params_MeteringRectangle_);
			return cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_params_MeteringRectangle_;
		}

		/// <summary>
		/// Java calls this entry point when a managed subclass overrides onStarted. It looks up
		/// wrappers for the receiver, the holder and the rectangle without owning any of the
		/// references, then calls the virtual method.
		/// </summary>
		static void n_OnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_params_MeteringRectangle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_holder, IntPtr native_area)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Engine.Meter.WhiteBalanceReset> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var holder = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_holder, JniHandleOwnership.DoNotTransfer)!;
			var area = global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera2.Params.MeteringRectangle> (native_area, JniHandleOwnership.DoNotTransfer)!;
			__this.OnStarted (holder, area);
		}
#pragma warning restore 0169

		/// <summary>
		/// The descriptor takes an ActionHolder and a MeteringRectangle and returns void (V).
		/// </summary>
		[Register ("onStarted", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;Landroid/hardware/camera2/params/MeteringRectangle;)V", "GetOnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_params_MeteringRectangle_Handler")]
		protected override unsafe void OnStarted (Com.Telvavo.Cameraview.Engine.Action.IActionHolder holder, global::Android.Hardware.Camera2.Params.MeteringRectangle? area)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((holder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) holder).Handle);
				// A null area is sent as a null Java reference. The rectangle is already a Java
				// object, so its handle is passed directly and, unlike a list, needs no local
				// reference to delete.
				__args [1] = new JniArgumentValue ((area == null) ? IntPtr.Zero : ((global::Java.Lang.Object) area).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onStarted.(Lcom/telvavo/cameraview/engine/action/ActionHolder;Landroid/hardware/camera2/params/MeteringRectangle;)V", this, __args);
			} finally {
				// Keeps both wrappers alive until the Java call has returned.
				global::System.GC.KeepAlive (holder);
				global::System.GC.KeepAlive (area);
			}
		}

		/// <summary>
		/// Holds the member table, keyed by the Java class name and shared by every instance and
		/// member above.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/telvavo/cameraview/engine/meter/WhiteBalanceReset", typeof (WhiteBalanceReset));
	}
}
