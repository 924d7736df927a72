/*
 * Exposes a Java metering-reset class to managed code over JNI, and lets managed subclasses
 * implement its abstract onStarted step. An instance either adopts an existing Java object through
 * the handle constructor or creates a new one through the boolean constructor. OnStart is sealed
 * and always runs the Java onStart of this class. Calls to onStarted go the other way: Java calls
 * the static native callback, which finds the managed peer and dispatches to the managed
 * OnStarted. BaseResetInvoker is a concrete wrapper for Java objects of this abstract class, and
 * it forwards OnStarted back into Java.
 */
using System;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

	namespace Com.Telvavo.Cameraview.Engine.Meter {
		/// <summary>
		/// DoNotGenerateAcw=true marks this as a wrapper over an existing Java class, so no
		/// Java-side class is produced for it. The string is the JNI class name that every lookup
		/// below resolves against.
		/// </summary>
		[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/meter/BaseReset", DoNotGenerateAcw=true)]
		public abstract class BaseReset : global::Com.Telvavo.Cameraview.Engine.Action.BaseAction {
			/// <summary>
			/// Holds the cached JNI class and method lookups for this Java class. The constructor,
			/// OnStart, class_ref and the threshold properties all read this one instance.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/meter/BaseReset", typeof (BaseReset));

			/// <summary>
			/// The raw JNI handle of the Java class, for other code in the assembly that needs the
			/// class reference.
			/// </summary>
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
		/// Wraps an existing Java object without running any Java constructor. transfer tells
		/// whether this wrapper takes over the given reference or only borrows it.
		/// </summary>
		protected BaseReset (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.engine.meter']/class[@name='BaseReset']/constructor[@name='BaseReset' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register (".ctor", "(Z)V", "")]
		protected unsafe BaseReset (bool resetArea)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means a Java object is already attached to this instance, so
			// creating another would leave two Java objects behind one wrapper.
			if (Handle != IntPtr.Zero)
				return;

			// Packs resetArea as a JNI boolean, then creates the object in three ordered steps.
			// StartCreateInstance allocates an instance for GetType(), SetHandle attaches it and
			// takes over the local reference, and only then does FinishCreateInstance run the
			// "(Z)V" constructor. Because of this order, a callback made during construction
			// already finds this peer.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (resetArea);
			var __r = _members.InstanceMethods.StartCreateInstance ("(Z)V", GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Z)V", this, __args);
		}

		/// <summary>
		/// Sealed, so managed subclasses cannot replace it. The call is nonvirtual, so the onStart
		/// of this Java class runs even when the object is an instance of a Java subclass.
		/// </summary>
		[Register ("onStart", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)V", "")]
		protected sealed override unsafe void OnStart (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? holder)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null holder is sent as a null Java reference. A non-null holder must be a
				// Java.Lang.Object, or the cast throws InvalidCastException.
				__args [0] = new JniArgumentValue (holder == null ? IntPtr.Zero : ((global::Java.Lang.Object) holder).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("onStart.(Lcom/telvavo/cameraview/engine/action/ActionHolder;)V", this, __args);
			} finally {
				// Keeps the holder wrapper, and with it the handle passed above, alive until the
				// Java call returns.
				global::System.GC.KeepAlive (holder);
			}
		}

		/// <summary>
		/// The cached delegate for the onStarted callback, built on first request and reused
		/// afterwards.
		/// </summary>
		static Delegate cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_params_MeteringRectangle_;
#pragma warning disable 0169
		/// <summary>
		/// This method is named as the third argument of the Register attribute on OnStarted. It
		/// supplies the delegate for the Java native method, which wraps n_OnStarted through
		/// JNINativeWrapper.
		/// </summary>
		static Delegate GetOnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_params_MeteringRectangle_Handler ()
		{
			if (cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_params_MeteringRectangle_ == null)
				cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_params_MeteringRectangle_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_params_MeteringRectangle_);
			return cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_params_MeteringRectangle_;
		}

		/// <summary>
		/// Java reaches this when onStarted is called on an object whose managed type overrides
		/// OnStarted. It turns the receiver and both arguments into managed wrappers and dispatches
		/// virtually.
		/// </summary>
		static void n_OnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_params_MeteringRectangle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// Uses DoNotTransfer because these references belong to the JNI call frame, so the
			// wrappers only borrow them.
			global::Com.Telvavo.Cameraview.Engine.Meter.BaseReset __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Meter.BaseReset> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Despite the null-forgiving mark, a null Java argument comes through as null and is
			// passed to OnStarted unchanged.
			global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Hardware.Camera2.Params.MeteringRectangle p1 = global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera2.Params.MeteringRectangle> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			__this.OnStarted (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Abstract, so each managed subclass supplies the body that Java's onStarted reaches,
		/// given a holder and one metering rectangle. The Register attribute ties it to the Java
		/// signature and to the handler above.
		/// </summary>
		[Register ("onStarted", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;Landroid/hardware/camera2/params/MeteringRectangle;)V", "GetOnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_params_MeteringRectangle_Handler")]
		protected abstract void OnStarted (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? p0, global::Android.Hardware.Camera2.Params.MeteringRectangle? p1);

		}

		/// <summary>
		/// Registered under the same Java class name as BaseReset, so a handle of that Java class
		/// can get a wrapper even though BaseReset itself cannot be instantiated.
		/// </summary>
		[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/meter/BaseReset", DoNotGenerateAcw=true)]
		internal class BaseResetInvoker : BaseReset {
			/// <summary>
			/// Only wraps an existing handle; the invoker has no constructor that creates a Java
			/// object.
			/// </summary>
			public BaseResetInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

			/// <summary>
			/// A separate lookup cache keyed to the invoker type, so ManagedPeerType reports
			/// BaseResetInvoker rather than the abstract base.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/meter/BaseReset", typeof (BaseResetInvoker));

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.meter']/class[@name='BaseReset']/method[@name='onStarted' and count(parameter)=2 and parameter[1][@type='com.telvavo.cameraview.engine.action.ActionHolder'] and parameter[2][@type='android.hardware.camera2.params.MeteringRectangle']]"
			[Register ("onStarted", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;Landroid/hardware/camera2/params/MeteringRectangle;)V", "GetOnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_params_MeteringRectangle_Handler")]
			protected override unsafe void OnStarted (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? p0, global::Android.Hardware.Camera2.Params.MeteringRectangle? p1)
			{
				try {
					// Marshals both arguments as handles, with null sent as a null reference. It
					// then calls onStarted virtually, so the concrete Java subclass's
					// implementation runs.
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("onStarted.(Lcom/telvavo/cameraview/engine/action/ActionHolder;Landroid/hardware/camera2/params/MeteringRectangle;)V", this, __args);
				} finally {
					// Both wrappers must outlive the call, since only their raw handles reached
					// Java.
					global::System.GC.KeepAlive (p0);
					global::System.GC.KeepAlive (p1);
				}
			}

		}
	}
