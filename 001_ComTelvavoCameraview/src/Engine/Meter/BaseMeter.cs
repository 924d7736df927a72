/*
 * Binds a Java abstract meter class, itself derived from the action base, to a managed abstract
 * class so that managed subclasses can implement its hooks and Java code can reach them. Calls
 * from Java arrive through the static n_* methods, which find the managed peer for the Java `this`
 * handle and forward to the matching virtual or abstract member. Each Get*Handler builds that
 * callback delegate once, caches it, and is named in the member's Register attribute. Calls from
 * managed code into Java go through the shared _members table, which resolves methods by JNI name
 * and signature. BaseMeterInvoker is the concrete wrapper for Java instances whose managed type is
 * only known as BaseMeter, and it forwards the abstract hooks back to Java.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Engine.Meter {

	// The base object that binds to Java's AbstractClass type. Methods marked abstract must be overridden or an ArgumentException is thrown during proxy creation.
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/meter/BaseMeter", DoNotGenerateAcw=true)]
	public abstract class BaseMeter : global::Com.Telvavo.Cameraview.Engine.Action.BaseAction {
		/// <summary>
		/// JNI class handle for the Java BaseMeter class, read from the peer type held by _members,
		/// so no class lookup is repeated on each access.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Points the Java.Lang.Object machinery at this class's member table, so instance method
		/// lookups resolve against BaseMeter's Java class and not a base class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the runtime which Java class and managed type mark
		/// this binding level, and it uses them to choose between virtual and nonvirtual dispatch
		/// for inherited calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer states whether this wrapper takes over
		/// the passed reference or only borrows it.
		/// </summary>
		protected BaseMeter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached callback delegate; it stays null until GetIsSuccessfulHandler first runs.
		/// </summary>
		static Delegate? cb_isSuccessful;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the IsSuccessful getter, so the runtime calls it when
		/// registering the Java native method; the delegate is built on first use and reused after
		/// that.
		/// </summary>
		static Delegate GetIsSuccessfulHandler ()
		{
			if (cb_isSuccessful == null)
				cb_isSuccessful = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsSuccessful);
			return cb_isSuccessful;
		}

		/// <summary>
		/// Entry point for Java calls to isSuccessful(). The `this` handle belongs to the JNI call,
		/// so DoNotTransfer leaves it untouched, and reading the virtual property lets a managed
		/// override give the answer.
		/// </summary>
		static bool n_IsSuccessful (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Telvavo.Cameraview.Engine.Meter.BaseMeter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Meter.BaseMeter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsSuccessful;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the checkIsSupported callback; it follows the same lazy pattern as
		/// cb_isSuccessful.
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
		/// Resolves both the meter and the holder argument from handles the JNI frame owns, then
		/// calls the abstract CheckIsSupported on the managed subclass.
		/// </summary>
		static bool n_CheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Telvavo.Cameraview.Engine.Meter.BaseMeter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Meter.BaseMeter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			return __this.CheckIsSupported (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the checkShouldSkip callback, built on first request.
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
		/// Forwards Java's checkShouldSkip call to the managed CheckShouldSkip with the resolved
		/// holder.
		/// </summary>
		static bool n_CheckShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Telvavo.Cameraview.Engine.Meter.BaseMeter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Meter.BaseMeter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			return __this.CheckShouldSkip (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for onStarted, which takes two object arguments, the holder and the
		/// list.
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
		/// Wraps the incoming java.util.List handle as an IList of MeteringRectangle without taking
		/// ownership of the reference, then passes it with the holder to the abstract OnStarted.
		/// </summary>
		static void n_OnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Telvavo.Cameraview.Engine.Meter.BaseMeter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Meter.BaseMeter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			global::System.Collections.Generic.IList<global::Android.Hardware.Camera2.Params.MeteringRectangle>? p1 = global::Android.Runtime.JavaList<global::Android.Hardware.Camera2.Params.MeteringRectangle>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnStarted (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the setSuccessful callback.
		/// </summary>
		static Delegate? cb_setSuccessful_Z;
#pragma warning disable 0169
		static Delegate GetSetSuccessful_ZHandler ()
		{
			if (cb_setSuccessful_Z == null)
				cb_setSuccessful_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetSuccessful_Z);
			return cb_setSuccessful_Z;
		}

		/// <summary>
		/// Lets Java's setSuccessful call reach a managed override of SetSuccessful, with the bool
		/// passed through unchanged.
		/// </summary>
		static void n_SetSuccessful_Z (IntPtr jnienv, IntPtr native__this, bool successful)
		{
			global::Com.Telvavo.Cameraview.Engine.Meter.BaseMeter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Meter.BaseMeter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetSuccessful (successful);
		}
#pragma warning restore 0169

		/// <summary>
		/// Abstract hook; a managed subclass supplies the answer, and for Java-only instances
		/// BaseMeterInvoker calls the Java implementation.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("checkIsSupported", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z", "GetCheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler")]
		protected abstract bool CheckIsSupported (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? p0);

		[global::Android.Runtime.RegisterAttribute ("checkShouldSkip", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z", "GetCheckShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler")]
		protected abstract bool CheckShouldSkip (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? p0);

		/// <summary>
		/// The empty connector string means Java calls to onStart are not routed into managed code.
		/// The method is sealed and invokes the Java body nonvirtually, so subclasses cannot
		/// replace it. KeepAlive holds the holder until the call returns, so its handle stays valid
		/// during the call.
		/// </summary>
		[Register ("onStart", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)V", "")]
		unsafe protected sealed override void OnStart (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? holder)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (holder == null ? IntPtr.Zero : ((global::Java.Lang.Object) holder).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("onStart.(Lcom/telvavo/cameraview/engine/action/ActionHolder;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (holder);
			}
		}

		/// <summary>
		/// Abstract hook that receives the holder and the list of metering areas.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("onStarted", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;Ljava/util/List;)V", "GetOnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Ljava_util_List_Handler")]
		protected abstract void OnStarted (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? p0, global::System.Collections.Generic.IList<global::Android.Hardware.Camera2.Params.MeteringRectangle>? p1);

		/// <summary>
		/// Member table keyed by the Java class name and BaseMeter, shared by every JNI call in
		/// this class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/meter/BaseMeter", typeof (BaseMeter));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.engine.meter']/class[@name='BaseMeter']/constructor[@name='BaseMeter' and count(parameter)=2 and parameter[1][@type='java.util.List&lt;android.hardware.camera2.params.MeteringRectangle&gt;'] and parameter[2][@type='boolean']]"
		[Register (".ctor", "(Ljava/util/List;Z)V", "")]
		unsafe protected BaseMeter (global::System.Collections.Generic.IList<global::Android.Hardware.Camera2.Params.MeteringRectangle>? areas, bool skipIfPossible) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java object is already bound, for example when Java created the instance and
			// the managed peer was activated for it, the constructor returns so that no second
			// Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			// Converts the managed list into a local JNI reference for the Java constructor; the
			// finally block deletes that reference.
			global::System.IntPtr native_areas = global::Android.Runtime.JavaList<global::Android.Hardware.Camera2.Params.MeteringRectangle>.ToLocalJniHandle (areas);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_areas);
				__args [1] = new JniArgumentValue (skipIfPossible);
				// Creates the Java object for this.GetType(), so a managed subclass gets its own
				// Java counterpart class rather than the abstract BaseMeter.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/List;Z)V", this.GetType (), __args);
				// The handle is bound before FinishCreateInstance runs, so the managed object is
				// already attached to the Java object when construction completes;
				// TransferLocalRef lets the wrapper take over the local reference.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/List;Z)V", this, __args);
			} finally {
				// Runs even if construction throws, which frees the temporary list reference and
				// keeps areas reachable until the JNI calls are done.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_areas);
				global::System.GC.KeepAlive (areas);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.meter']/class[@name='BaseMeter']/method[@name='isSuccessful' and count(parameter)=0]"
		public virtual unsafe bool IsSuccessful {
			[Register ("isSuccessful", "()Z", "GetIsSuccessfulHandler")]
			get {
				// Invoked virtually with no arguments, so an override in a Java subclass supplies
				// the value.
				const string __id = "isSuccessful.()Z";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.meter']/class[@name='BaseMeter']/method[@name='setSuccessful' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setSuccessful", "(Z)V", "GetSetSuccessful_ZHandler")]
		protected virtual unsafe void SetSuccessful (bool successful)
		{
			// Protected, so only subclasses set the flag; virtual dispatch in Java means a Java
			// override of setSuccessful also runs.
			const string __id = "setSuccessful.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (successful);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

	}

	// The base object that binds to Java's AbstractClass type. Methods marked abstract must be overridden or an ArgumentException is thrown during proxy creation.
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/meter/BaseMeter", DoNotGenerateAcw=true)]
	internal class BaseMeterInvoker : BaseMeter {

		/// <summary>
		/// Used when a Java meter object has to appear as a managed BaseMeter; it only wraps the
		/// existing handle.
		/// </summary>
		public BaseMeterInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Separate member table keyed to the invoker type, so its ThresholdType names
		/// BaseMeterInvoker itself.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/meter/BaseMeter", typeof (BaseMeterInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.meter']/class[@name='BaseMeter']/method[@name='checkIsSupported' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.engine.action.ActionHolder']]"
		[Register ("checkIsSupported", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z", "GetCheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler")]
		unsafe protected override bool CheckIsSupported (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? p0)
		{
			// InvokeAbstractBooleanMethod calls the Java implementation of the actual Java
			// subclass, because the invoker has no managed body of its own.
			const string __id = "checkIsSupported.(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.meter']/class[@name='BaseMeter']/method[@name='checkShouldSkip' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.engine.action.ActionHolder']]"
		[Register ("checkShouldSkip", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z", "GetCheckShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler")]
		unsafe protected override bool CheckShouldSkip (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? p0)
		{
			// Same forwarding as CheckIsSupported, for checkShouldSkip.
			const string __id = "checkShouldSkip.(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.meter']/class[@name='BaseMeter']/method[@name='onStarted' and count(parameter)=2 and parameter[1][@type='com.telvavo.cameraview.engine.action.ActionHolder'] and parameter[2][@type='java.util.List&lt;android.hardware.camera2.params.MeteringRectangle&gt;']]"
		[Register ("onStarted", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;Ljava/util/List;)V", "GetOnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Ljava_util_List_Handler")]
		unsafe protected override void OnStarted (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? p0, global::System.Collections.Generic.IList<global::Android.Hardware.Camera2.Params.MeteringRectangle>? p1)
		{
			const string __id = "onStarted.(Lcom/telvavo/cameraview/engine/action/ActionHolder;Ljava/util/List;)V";
			// The list is converted to a local reference before the call, and the finally block
			// deletes it.
			global::System.IntPtr native_p1 = global::Android.Runtime.JavaList<global::Android.Hardware.Camera2.Params.MeteringRectangle>.ToLocalJniHandle (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Deletes the local list reference and keeps both arguments reachable until the
				// Java call has returned, so neither handle is invalidated mid-call.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}

	}

}
