/*
 * Lets managed code create a Java FocusReset with no arguments and exposes one protected hook,
 * OnStarted(ActionHolder, MeteringRectangle), that links Java and managed code in both directions.
 * Java calls to onStarted arrive at the static n_OnStarted, which wraps the borrowed references
 * and calls the virtual OnStarted. Managed calls go out through the shared _members table. Unlike
 * FocusMeter's hook, it takes a single MeteringRectangle, so no Java list is built or deleted.
 */
using System;

using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Engine.Meter {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.engine.meter']/class[@name='FocusReset']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/meter/FocusReset", DoNotGenerateAcw=true)]
	public partial class FocusReset : global::Com.Telvavo.Cameraview.Engine.Meter.BaseReset {
		/// <summary>
		/// Java class handle for FocusReset, resolved by _members; it hides BaseReset's class_ref
		/// inside this type.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Points the base type's member lookups at this class's table, so method ids resolve
		/// against FocusReset rather than BaseReset.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:Target generic argument does not satisfy target generic parameter constraint. The generic parameter 'TThreshold' of 'Com.Telvavo.Cameraview.Engine.Meter.BaseReset' does not have matching annotations. The source value must declare at least the same requirements as those declared on the target location it is assigned to.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Java class used by the base type's runtime checks as this class's boundary; it and
		/// ThresholdType below both come from _members.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:Target generic argument does not satisfy target generic parameter constraint. The generic parameter 'TThreshold' of 'Com.Telvavo.Cameraview.Engine.Meter.BaseReset' does not have matching annotations. The source value must declare at least the same requirements as those declared on the target location it is assigned to.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type given to _members, the counterpart of ThresholdClass.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:Target generic argument does not satisfy target generic parameter constraint. The generic parameter 'TThreshold' of 'Com.Telvavo.Cameraview.Engine.Meter.BaseReset' does not have matching annotations. The source value must declare at least the same requirements as those declared on the target location it is assigned to.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java FocusReset handed to managed code, owning or borrowing the
		/// reference as transfer says.
		/// </summary>
		protected FocusReset (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// One static table for all instances and for n_OnStarted; it caches the class and the
		/// onStarted method id.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/meter/FocusReset", typeof (FocusReset));
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.engine.meter']/class[@name='FocusReset']/constructor[@name='FocusReset' and count(parameter)=0]"
		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public unsafe FocusReset () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java object is already bound during base construction, as when Java started the
			// construction, nothing more is created.
			if (Handle != IntPtr.Zero)
				return;

			// There are no arguments, so null is passed. GetType() lets a managed subclass have
			// its own Java class instantiated.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// The handle is set and the local reference owned before the Java constructor runs, so
			// callbacks during it find this peer.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Created lazily and reused; the connector name in the Register attribute on OnStarted
		/// leads the runtime to the getter below.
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
		/// area is a single Java object, so GetObject wraps it directly. DoNotTransfer is used
		/// because the Java caller keeps ownership of both references.
		/// </summary>
		static void n_OnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_params_MeteringRectangle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_holder, IntPtr native_area)
		{
			global::Com.Telvavo.Cameraview.Engine.Meter.FocusReset __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Meter.FocusReset> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? holder = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_holder, JniHandleOwnership.DoNotTransfer);
			global::Android.Hardware.Camera2.Params.MeteringRectangle? area = global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera2.Params.MeteringRectangle> (native_area, JniHandleOwnership.DoNotTransfer);
			__this.OnStarted (holder, area);
		}
#pragma warning restore 0169

		/// <summary>
		/// Both arguments pass their existing handles, so no local reference is created and nothing
		/// needs deleting. For an exact FocusReset the call is non-virtual and cannot loop back
		/// into n_OnStarted.
		/// </summary>
		[global::Android.Runtime.Register ("onStarted", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;Landroid/hardware/camera2/params/MeteringRectangle;)V", "GetOnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_params_MeteringRectangle_Handler")]
		protected override unsafe void OnStarted (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? holder, global::Android.Hardware.Camera2.Params.MeteringRectangle? area)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((holder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) holder).Handle);
				// A null area is sent as a Java null, the same as a null holder.
				__args [1] = new JniArgumentValue ((area == null) ? IntPtr.Zero : ((global::Java.Lang.Object) area).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onStarted.(Lcom/telvavo/cameraview/engine/action/ActionHolder;Landroid/hardware/camera2/params/MeteringRectangle;)V", this, __args);
			} finally {
				// Keeps both wrappers alive until Java has returned.
				GC.KeepAlive (holder);
				GC.KeepAlive (area);
			}
		}

	}
}
