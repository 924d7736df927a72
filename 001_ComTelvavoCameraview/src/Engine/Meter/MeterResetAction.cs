/*
 * Lets managed code create a Java MeterResetAction with no arguments and read the BaseAction it
 * wraps through the Action property. Managed reads of Action call Java's getAction through the
 * shared _members table. Java's calls to getAction come back through n_GetAction to the managed
 * property, so a managed subclass can supply the wrapped action.
 */
using System;

using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Engine.Meter {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.engine.meter']/class[@name='MeterResetAction']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/meter/MeterResetAction", DoNotGenerateAcw=true)]
	public partial class MeterResetAction : global::Com.Telvavo.Cameraview.Engine.Action.ActionWrapper {
		/// <summary>
		/// Java class handle for MeterResetAction, hiding ActionWrapper's class_ref within this
		/// type.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Directs the base type's member lookups to this class's table rather than
		/// ActionWrapper's.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:Target generic argument does not satisfy target generic parameter constraint. The generic parameter 'TThreshold' of 'Com.Telvavo.Cameraview.Engine.Action.ActionWrapper' does not have matching annotations. The source value must declare at least the same requirements as those declared on the target location it is assigned to.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Java class the base type's runtime checks use as this class's boundary; it and
		/// ThresholdType come from the same _members.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:Target generic argument does not satisfy target generic parameter constraint. The generic parameter 'TThreshold' of 'Com.Telvavo.Cameraview.Engine.Action.ActionWrapper' does not have matching annotations. The source value must declare at least the same requirements as those declared on the target location it is assigned to.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:Target generic argument does not satisfy target generic parameter constraint. The generic parameter 'TThreshold' of 'Com.Telvavo.Cameraview.Engine.Action.ActionWrapper' does not have matching annotations. The source value must declare at least the same requirements as those declared on the target location it is assigned to.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java MeterResetAction, owning or borrowing the reference as transfer
		/// says.
		/// </summary>
		protected MeterResetAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Shared by all instances and by n_GetAction; it caches the class and the getAction id.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/meter/MeterResetAction", typeof (MeterResetAction));
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.engine.meter']/class[@name='MeterResetAction']/constructor[@name='MeterResetAction' and count(parameter)=0]"
		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public unsafe MeterResetAction () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already set during base construction, as when Java started it, means no
			// second Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			// There are no arguments, so null is passed; GetType() lets a managed subclass get its
			// own Java class.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// The handle is set before the Java constructor runs, so callbacks during it reach
			// this peer.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Created on first request and reused; the Register attribute on the Action getter names
		/// the getter below.
		/// </summary>
		static Delegate? cb_getAction;
#pragma warning disable 0169
		static Delegate GetGetActionHandler ()
		{
			if (cb_getAction == null)
				cb_getAction = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAction);
			return cb_getAction;
		}

		/// <summary>
		/// Java's getAction arrives here and reads the virtual Action property, so a managed
		/// override supplies the value.
		/// </summary>
		static IntPtr n_GetAction (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Telvavo.Cameraview.Engine.Meter.MeterResetAction __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Meter.MeterResetAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The new local reference is handed to the Java caller, which owns it from then on.
			return JNIEnv.ToLocalJniHandle (__this.Action);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.meter']/class[@name='MeterResetAction']/method[@name='getAction' and count(parameter)=0]"
		public override unsafe global::Com.Telvavo.Cameraview.Engine.Action.BaseAction? Action {
			// Registered as Java's getAction, pairing this getter with n_GetAction.
			[global::Android.Runtime.Register ("getAction", "()Lcom/telvavo/cameraview/engine/action/BaseAction;", "GetGetActionHandler")]
			get {
				const string __id = "getAction.()Lcom/telvavo/cameraview/engine/action/BaseAction;";
				// Invokes getAction through the cached id; the result arrives as a local
				// reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef makes GetObject take over that local reference, so it is
				// released instead of left open.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.BaseAction> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

	}
}
