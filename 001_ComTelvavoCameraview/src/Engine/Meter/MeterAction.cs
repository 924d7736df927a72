/*
 * Lets managed code create a Java MeterAction, an ActionWrapper built from a camera engine, a set
 * of metering regions and a skip flag, and read its Action and IsSuccessful results. Each managed
 * read calls Java through the cached ids in _members. Java's reads of getAction and isSuccessful
 * come back through static n_ entries that call the managed properties, so a managed subclass's
 * override is what Java sees. Object results cross as local references whose ownership is handed
 * on explicitly: to the wrapper on the way in, and to the Java caller on the way out.
 */
using System;

using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Engine.Meter {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.engine.meter']/class[@name='MeterAction']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/meter/MeterAction", DoNotGenerateAcw=true)]
	public partial class MeterAction : global::Com.Telvavo.Cameraview.Engine.Action.ActionWrapper {
		/// <summary>
		/// Java class handle for MeterAction from _members, hiding ActionWrapper's class_ref within
		/// this type.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Lets the base type resolve members against MeterAction's table instead of
		/// ActionWrapper's.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:Target generic argument does not satisfy target generic parameter constraint. The generic parameter 'TThreshold' of 'Com.Telvavo.Cameraview.Engine.Action.ActionWrapper' does not have matching annotations. The source value must declare at least the same requirements as those declared on the target location it is assigned to.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Java class reported to the base type's runtime checks; it and ThresholdType share the
		/// one _members.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:Target generic argument does not satisfy target generic parameter constraint. The generic parameter 'TThreshold' of 'Com.Telvavo.Cameraview.Engine.Action.ActionWrapper' does not have matching annotations. The source value must declare at least the same requirements as those declared on the target location it is assigned to.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type passed to _members, paired with ThresholdClass.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:Target generic argument does not satisfy target generic parameter constraint. The generic parameter 'TThreshold' of 'Com.Telvavo.Cameraview.Engine.Action.ActionWrapper' does not have matching annotations. The source value must declare at least the same requirements as those declared on the target location it is assigned to.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java MeterAction, taking or borrowing the reference as transfer says.
		/// </summary>
		protected MeterAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Static table shared by every instance and by n_GetAction and n_IsSuccessful; it caches
		/// the class and method ids.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/meter/MeterAction", typeof (MeterAction));
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.engine.meter']/class[@name='MeterAction']/constructor[@name='MeterAction' and count(parameter)=3 and parameter[1][@type='com.telvavo.cameraview.engine.CameraEngine'] and parameter[2][@type='com.telvavo.cameraview.metering.MeteringRegions'] and parameter[3][@type='boolean']]"
		[global::Android.Runtime.RegisterAttribute (".ctor", "(Lcom/telvavo/cameraview/engine/CameraEngine;Lcom/telvavo/cameraview/metering/MeteringRegions;Z)V", "")]
		public unsafe MeterAction (global::Com.Telvavo.Cameraview.Engine.CameraEngine? engine, global::Com.Telvavo.Cameraview.Metering.MeteringRegions? regions, bool skipIfPossible) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Already bound during base construction, for instance when Java started it, so no
			// second Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null engine or regions is sent as a Java null. The three values are packed in
				// the order the constructor signature lists them.
				__args [0] = new JniArgumentValue ((engine == null) ? IntPtr.Zero : ((global::Java.Lang.Object) engine).Handle);
				__args [1] = new JniArgumentValue ((regions == null) ? IntPtr.Zero : ((global::Java.Lang.Object) regions).Handle);
				__args [2] = new JniArgumentValue (skipIfPossible);
				// Passing GetType() lets a managed subclass have its own Java class instantiated.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/telvavo/cameraview/engine/CameraEngine;Lcom/telvavo/cameraview/metering/MeteringRegions;Z)V", GetType (), __args);
				// The handle is stored before the Java constructor runs in FinishCreateInstance,
				// so callbacks made during it can reach this peer.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/telvavo/cameraview/engine/CameraEngine;Lcom/telvavo/cameraview/metering/MeteringRegions;Z)V", this, __args);
			} finally {
				// The engine and regions wrappers stay reachable until the Java constructor has
				// returned.
				GC.KeepAlive (engine);
				GC.KeepAlive (regions);
			}
		}

		/// <summary>
		/// Lazily created delegate, reached through the connector name in the Register attribute on
		/// the Action getter.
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
		/// Java's getAction lands here and reads the virtual property, so a managed override
		/// supplies the value.
		/// </summary>
		static IntPtr n_GetAction (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Telvavo.Cameraview.Engine.Meter.MeterAction __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Meter.MeterAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Hands Java a new local reference to the Action value; the Java caller then owns it.
			return JNIEnv.ToLocalJniHandle (__this.Action);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.meter']/class[@name='MeterAction']/method[@name='getAction' and count(parameter)=0]"
		public override unsafe global::Com.Telvavo.Cameraview.Engine.Action.BaseAction? Action {
			// The getter is registered as Java's getAction, which pairs it with n_GetAction.
			[global::Android.Runtime.Register ("getAction", "()Lcom/telvavo/cameraview/engine/action/BaseAction;", "GetGetActionHandler")]
			get {
				const string __id = "getAction.()Lcom/telvavo/cameraview/engine/action/BaseAction;";
				// The call returns a local reference to the Java BaseAction, or to a subclass of
				// it.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef lets GetObject take over the returned local reference, so it is
				// released rather than left open.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.BaseAction> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for isSuccessful; its marshal type takes no arguments beyond the
		/// receiver and returns a boolean.
		/// </summary>
		static Delegate? cb_isSuccessful;
#pragma warning disable 0169
		static Delegate GetIsSuccessfulHandler ()
		{
			if (cb_isSuccessful == null)
				cb_isSuccessful = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsSuccessful);
			return cb_isSuccessful;
		}

		/// <summary>
		/// Java's isSuccessful lands here and reads the virtual property, so a managed override
		/// answers Java.
		/// </summary>
		static bool n_IsSuccessful (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Telvavo.Cameraview.Engine.Meter.MeterAction __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Meter.MeterAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsSuccessful;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.meter']/class[@name='MeterAction']/method[@name='isSuccessful' and count(parameter)=0]"
		public virtual unsafe bool IsSuccessful {
			// IsSuccessful is declared virtual here, not override. Its value comes straight from
			// Java's isSuccessful through the cached id.
			[global::Android.Runtime.Register ("isSuccessful", "()Z", "GetIsSuccessfulHandler")]
			get {
				const string __id = "isSuccessful.()Z";
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

	}
}
