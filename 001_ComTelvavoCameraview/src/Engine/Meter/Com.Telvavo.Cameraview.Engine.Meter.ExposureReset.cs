/*
 * Wraps a Java exposure-reset class, a concrete subclass of BaseReset, for managed code. The
 * parameterless constructor creates the Java object. OnStarted runs in both directions: Java's
 * onStarted reaches a managed override through the static callback, and the managed default body
 * calls the Java implementation. OnStart is inherited unchanged, since BaseReset seals it.
 */
using System;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

	namespace Com.Telvavo.Cameraview.Engine.Meter {
		/// <summary>
		/// Registered under the Java class name, and no Java-side class is produced for it. Unlike
		/// BaseReset it is not abstract, so managed code can create it directly.
		/// </summary>
		[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/meter/ExposureReset", DoNotGenerateAcw=true)]
		public class ExposureReset : global::Com.Telvavo.Cameraview.Engine.Meter.BaseReset {
			/// <summary>
			/// The lookup cache for this Java class, used by the constructor and by OnStarted.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/meter/ExposureReset", typeof (ExposureReset));

			internal static IntPtr class_ref {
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
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
		

		/// <summary>
		/// Adopts an existing Java object; no Java constructor runs.
		/// </summary>
		protected ExposureReset (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.engine.meter']/class[@name='ExposureReset']/constructor[@name='ExposureReset' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ExposureReset ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation if a Java object is already attached, leaving one Java object per
			// wrapper.
			if (Handle != IntPtr.Zero)
				return;


			// Allocates the Java object and attaches it with SetHandle before running the "()V"
			// constructor, so a callback made during construction finds this peer. The arguments
			// are null because the constructor takes none.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// The cached delegate for the onStarted callback, created once by the handler below.
		/// </summary>
		static Delegate cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_params_MeteringRectangle_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on OnStarted; it supplies the delegate for the Java
		/// native onStarted.
		/// </summary>
		static Delegate GetOnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_params_MeteringRectangle_Handler ()
		{
			if (cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_params_MeteringRectangle_ == null)
				cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_params_MeteringRectangle_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_params_MeteringRectangle_);
			return cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_params_MeteringRectangle_;
		}

		/// <summary>
		/// Java reaches this when onStarted runs on an object whose managed type overrides it. The
		/// receiver, holder and area are borrowed as wrappers, with null arguments arriving as
		/// null, and OnStarted is then called virtually.
		/// </summary>
		static void n_OnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_params_MeteringRectangle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_holder, IntPtr native_area)
		{
			global::Com.Telvavo.Cameraview.Engine.Meter.ExposureReset __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Meter.ExposureReset> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_holder, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Hardware.Camera2.Params.MeteringRectangle p1 = global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera2.Params.MeteringRectangle> (native_area, JniHandleOwnership.DoNotTransfer)!;
			__this.OnStarted (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Implements BaseReset's abstract OnStarted. The default body calls the Java onStarted,
		/// virtually for an ExposureReset itself and nonvirtually for a managed subclass, so an
		/// override that calls base does not recurse.
		/// </summary>
		[Register ("onStarted", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;Landroid/hardware/camera2/params/MeteringRectangle;)V", "GetOnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_params_MeteringRectangle_Handler")]
		protected override unsafe void OnStarted (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? holder, global::Android.Hardware.Camera2.Params.MeteringRectangle? area)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Each argument goes as its handle, with null sent as a null reference. A non-null
				// argument that is not a Java.Lang.Object makes the cast throw.
				__args [0] = new JniArgumentValue (holder == null ? IntPtr.Zero : ((global::Java.Lang.Object) holder).Handle);
				__args [1] = new JniArgumentValue (area == null ? IntPtr.Zero : ((global::Java.Lang.Object) area).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onStarted.(Lcom/telvavo/cameraview/engine/action/ActionHolder;Landroid/hardware/camera2/params/MeteringRectangle;)V", this, __args);
			} finally {
				// Both wrappers stay alive until Java returns, since only their raw handles were
				// passed.
				global::System.GC.KeepAlive (holder);
				global::System.GC.KeepAlive (area);
			}
		}

		}
	}
