/*
 * Lets managed code create and drive a Java FocusMeter object, built from a list of
 * MeteringRectangle areas and a skip flag, through three protected hooks: CheckIsSupported,
 * CheckShouldSkip and OnStarted. Calls cross in both directions. Managed calls reach Java through
 * the static _members table using "name.signature" ids. Java calls arrive at the static n_ entry
 * points, which wrap the borrowed references and call the virtual methods, so an override in a
 * managed subclass is what runs. Every call keeps its managed arguments alive until JNI is done
 * with them, and deletes any Java list it created.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Engine.Meter {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.engine.meter']/class[@name='FocusMeter']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/meter/FocusMeter", DoNotGenerateAcw=true)]
	public partial class FocusMeter : global::Com.Telvavo.Cameraview.Engine.Meter.BaseMeter {
		/// <summary>
		/// Handle of the Java class that _members resolved from the JNI name; it hides the base
		/// class's class_ref, so code in this type refers to FocusMeter's Java class rather than
		/// BaseMeter's.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base type this class's member table, so lookups made through JniPeerMembers
		/// resolve against the FocusMeter Java class and its method ids instead of BaseMeter's.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:Target generic argument does not satisfy target generic parameter constraint. The generic parameter 'TThreshold' of 'Com.Telvavo.Cameraview.Engine.Meter.BaseMeter' does not have matching annotations. The source value must declare at least the same requirements as those declared on the target location it is assigned to.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Gives the base type's runtime checks FocusMeter's Java class as the boundary to compare
		/// an instance against; it comes from the same _members as ThresholdType below, so the two
		/// stay in step.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:Target generic argument does not satisfy target generic parameter constraint. The generic parameter 'TThreshold' of 'Com.Telvavo.Cameraview.Engine.Meter.BaseMeter' does not have matching annotations. The source value must declare at least the same requirements as those declared on the target location it is assigned to.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed counterpart of ThresholdClass, taken from the type passed to _members.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:Target generic argument does not satisfy target generic parameter constraint. The generic parameter 'TThreshold' of 'Com.Telvavo.Cameraview.Engine.Meter.BaseMeter' does not have matching annotations. The source value must declare at least the same requirements as those declared on the target location it is assigned to.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java FocusMeter that already exists, for example when one reaches managed code.
		/// transfer says whether this wrapper takes over the given reference or only borrows it.
		/// </summary>
		protected FocusMeter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Shared by every instance and by the static n_ entry points; it resolves the Java class
		/// once and caches the method ids named by the strings below.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/meter/FocusMeter", typeof (FocusMeter));
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.engine.meter']/class[@name='FocusMeter']/constructor[@name='FocusMeter' and count(parameter)=2 and parameter[1][@type='java.util.List'] and parameter[2][@type='boolean']]"
		[global::Android.Runtime.RegisterAttribute (".ctor", "(Ljava/util/List;Z)V", "")]
		public unsafe FocusMeter (global::System.Collections.Generic.IList<global::Android.Hardware.Camera2.Params.MeteringRectangle>? areas, bool skipIfPossible) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object was already bound while the base constructor
			// ran, as happens when Java itself starts the construction. In that case no second
			// Java object is created for the same peer.
			if (Handle != IntPtr.Zero)
				return;

			// Copies areas into a new Java list and yields a local reference to it. The finally
			// block deletes that reference once the constructor call has used it.
			global::System.IntPtr local_areas = global::Android.Runtime.JavaList<global::Android.Hardware.Camera2.Params.MeteringRectangle>.ToLocalJniHandle (areas);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (local_areas);
				__args [1] = new JniArgumentValue (skipIfPossible);
				// Passing GetType() lets a managed subclass have its own Java class instantiated,
				// instead of a plain FocusMeter.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/List;Z)V", GetType (), __args);
				// The handle is stored, and ownership of the local reference taken, before
				// FinishCreateInstance runs the Java constructor. Any call back into managed code
				// during that constructor can then already map the Java object to this instance.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/List;Z)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (local_areas);
				// Holds the managed list reachable until the JNI call is over, so it is not
				// collected while Java still reads the copy made from it.
				GC.KeepAlive (areas);
			}
		}

		/// <summary>
		/// Built on first request and reused afterwards. The Register attribute on CheckIsSupported
		/// names the getter below, and through it Java's native checkIsSupported is bound to
		/// n_CheckIsSupported.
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
		/// Entry point for Java's checkIsSupported. Both references belong to the Java caller, so
		/// they are wrapped with DoNotTransfer and not freed here. The call goes through the
		/// virtual method, so a managed override answers.
		/// </summary>
		static bool n_CheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_holder)
		{
			global::Com.Telvavo.Cameraview.Engine.Meter.FocusMeter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Meter.FocusMeter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? holder = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_holder, JniHandleOwnership.DoNotTransfer);
			return __this.CheckIsSupported (holder);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java's checkIsSupported with the holder's existing handle. Because _members is
		/// built for typeof(FocusMeter), the call on an exact FocusMeter is made non-virtually and
		/// reaches the Java body instead of looping back through n_CheckIsSupported; on a subclass
		/// instance it is virtual.
		/// </summary>
		[global::Android.Runtime.Register ("checkIsSupported", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z", "GetCheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler")]
		[return: global::System.Runtime.InteropServices.MarshalAs (global::System.Runtime.InteropServices.UnmanagedType.I1)]
		protected override unsafe bool CheckIsSupported (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? holder)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// holder is typed as an interface, so its handle is read through a cast to
				// Java.Lang.Object; an implementation that is not a Java.Lang.Object makes the
				// cast throw. A null holder is sent as a Java null.
				__args [0] = new JniArgumentValue ((holder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) holder).Handle);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("checkIsSupported.(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z", this, __args);
			} finally {
				GC.KeepAlive (holder);
			}
		}

		/// <summary>
		/// Uses the same lazy caching and binding as for checkIsSupported, here for checkShouldSkip
		/// and n_CheckShouldSkip.
		/// </summary>
		static Delegate? cb_checkShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
#pragma warning disable 0169
		static Delegate GetCheckShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler ()
		{
			if (cb_checkShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_ == null)
				cb_checkShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_CheckShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_);
			return cb_checkShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
		}

		/// <summary>
		/// Java's checkShouldSkip lands here; the references are borrowed, and the virtual call
		/// lets a managed override decide.
		/// </summary>
		static bool n_CheckShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_holder)
		{
			global::Com.Telvavo.Cameraview.Engine.Meter.FocusMeter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Meter.FocusMeter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? holder = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_holder, JniHandleOwnership.DoNotTransfer);
			return __this.CheckShouldSkip (holder);
		}
#pragma warning restore 0169

		/// <summary>
		/// Mirrors CheckIsSupported: the null holder becomes a Java null, dispatch is chosen the
		/// same way, and holder is kept alive until the call returns.
		/// </summary>
		[global::Android.Runtime.Register ("checkShouldSkip", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z", "GetCheckShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler")]
		[return: global::System.Runtime.InteropServices.MarshalAs (global::System.Runtime.InteropServices.UnmanagedType.I1)]
		protected override unsafe bool CheckShouldSkip (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? holder)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((holder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) holder).Handle);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("checkShouldSkip.(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z", this, __args);
			} finally {
				GC.KeepAlive (holder);
			}
		}

		/// <summary>
		/// Cached delegate for onStarted. Its marshal type takes two object references and returns
		/// nothing.
		/// </summary>
		static Delegate? cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Ljava_util_List_;
#pragma warning disable 0169
		static Delegate GetOnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Ljava_util_List_Handler ()
		{
			if (cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Ljava_util_List_ == null)
				cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Ljava_util_List_);
			return cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Ljava_util_List_;
		}

		/// <summary>
		/// Java passes the areas list as a borrowed reference. FromJniHandle wraps it as an IList
		/// without taking ownership, so the Java caller still frees it.
		/// </summary>
		static void n_OnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_holder, IntPtr native_areas)
		{
			global::Com.Telvavo.Cameraview.Engine.Meter.FocusMeter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Meter.FocusMeter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? holder = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_holder, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IList<global::Android.Hardware.Camera2.Params.MeteringRectangle>? areas = global::Android.Runtime.JavaList<global::Android.Hardware.Camera2.Params.MeteringRectangle>.FromJniHandle (native_areas, JniHandleOwnership.DoNotTransfer)!;
			__this.OnStarted (holder, areas);
		}
#pragma warning restore 0169

		/// <summary>
		/// Unlike holder, which passes its existing handle, areas is copied into a fresh Java list
		/// for this call. That list's local reference is deleted in finally.
		/// </summary>
		[global::Android.Runtime.Register ("onStarted", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;Ljava/util/List;)V", "GetOnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Ljava_util_List_Handler")]
		protected override unsafe void OnStarted (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? holder, global::System.Collections.Generic.IList<global::Android.Hardware.Camera2.Params.MeteringRectangle>? areas)
		{
			global::System.IntPtr local_areas = global::Android.Runtime.JavaList<global::Android.Hardware.Camera2.Params.MeteringRectangle>.ToLocalJniHandle (areas);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((holder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) holder).Handle);
				__args [1] = new JniArgumentValue (local_areas);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onStarted.(Lcom/telvavo/cameraview/engine/action/ActionHolder;Ljava/util/List;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (local_areas);
				// Both managed arguments are held until after the call, so neither wrapper can be
				// collected mid-call.
				GC.KeepAlive (holder);
				GC.KeepAlive (areas);
			}
		}

	}
}
