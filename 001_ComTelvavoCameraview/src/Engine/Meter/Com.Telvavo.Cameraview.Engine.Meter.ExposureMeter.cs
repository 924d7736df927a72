/*
 * Wraps a Java exposure-meter class for managed code and lets managed subclasses override its
 * three hook methods. The constructor turns the managed list of metering rectangles into a
 * temporary Java list and builds the Java object from that list and the skipIfPossible flag. It
 * then releases the temporary list reference. Each hook works in two directions. Java calls a
 * static n_ callback, which resolves wrappers and dispatches to the managed virtual method, and
 * the managed method's default body calls the Java implementation. Each handler method caches one
 * delegate, and the Register attributes link these handlers to the Java signatures.
 */
using System;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

	namespace Com.Telvavo.Cameraview.Engine.Meter {
		/// <summary>
		/// Registered under the Java class name, and no Java-side class is produced for it. It
		/// extends BaseMeter, whose hooks the three overrides below replace.
		/// </summary>
		[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/meter/ExposureMeter", DoNotGenerateAcw=true)]
		public class ExposureMeter : global::Com.Telvavo.Cameraview.Engine.Meter.BaseMeter {
			/// <summary>
			/// One cache of JNI class and method lookups for this Java class, shared by the
			/// constructor and all three hook wrappers.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/meter/ExposureMeter", typeof (ExposureMeter));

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
		/// Adopts an existing Java object without running a Java constructor. transfer decides
		/// whether the reference is taken over or only borrowed.
		/// </summary>
		protected ExposureMeter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.engine.meter']/class[@name='ExposureMeter']/constructor[@name='ExposureMeter' and count(parameter)=2 and parameter[1][@type='java.util.List&lt;android.hardware.camera2.params.MeteringRectangle&gt;'] and parameter[2][@type='boolean']]"
		[Register (".ctor", "(Ljava/util/List;Z)V", "")]
		public unsafe ExposureMeter (global::System.Collections.Generic.IList<global::Android.Hardware.Camera2.Params.MeteringRectangle>? areas, bool skipIfPossible)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java object is already attached, so only one Java object backs
			// this wrapper.
			if (Handle != IntPtr.Zero)
				return;

			// Converts areas into a local reference to a Java list. This code owns that reference,
			// and the finally below must free it even if construction throws.
			IntPtr native_areas = global::Android.Runtime.JavaList<global::Android.Hardware.Camera2.Params.MeteringRectangle>.ToLocalJniHandle (areas);
			try {
				// The argument order matches the "(Ljava/util/List;Z)V" signature: the list first,
				// then the boolean. SetHandle attaches the new object before FinishCreateInstance
				// runs the constructor, so callbacks made during construction find this peer.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_areas);
				__args [1] = new JniArgumentValue (skipIfPossible);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/List;Z)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/List;Z)V", this, __args);
			} finally {
				// Deleting the local reference only drops this frame's hold on the Java list; a
				// Java object that stored the list still keeps it reachable. KeepAlive holds the
				// managed list until this point.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_areas);
				global::System.GC.KeepAlive (areas);
			}
		}

		/// <summary>
		/// The cached delegate for the checkIsSupported callback. It stays null until the handler
		/// below first runs.
		/// </summary>
		static Delegate cb_checkIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
#pragma warning disable 0169
		/// <summary>
		/// Lazily creates and caches the delegate for the Java native method checkIsSupported. Its
		/// name is the third argument of the Register attribute on CheckIsSupported.
		/// </summary>
		static Delegate GetCheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler ()
		{
			if (cb_checkIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_ == null)
				cb_checkIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_CheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_);
			return cb_checkIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
		}

		/// <summary>
		/// Java reaches this when checkIsSupported is called on an object whose managed type
		/// overrides it. It borrows wrappers for the receiver and holder and returns the managed
		/// result to Java.
		/// </summary>
		static bool n_CheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_holder)
		{
			global::Com.Telvavo.Cameraview.Engine.Meter.ExposureMeter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Meter.ExposureMeter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A null holder from Java arrives here as null despite the null-forgiving mark.
			global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_holder, JniHandleOwnership.DoNotTransfer)!;
			bool __ret = __this.CheckIsSupported (p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// The cached delegate for the checkShouldSkip callback, built the same way as the one
		/// above.
		/// </summary>
		static Delegate cb_checkShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
#pragma warning disable 0169
		static Delegate GetCheckShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler ()
		{
			if (cb_checkShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_ == null)
				cb_checkShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_CheckShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_);
			return cb_checkShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
		}

		/// <summary>
		/// Follows the same path as the checkIsSupported callback but dispatches to
		/// CheckShouldSkip.
		/// </summary>
		static bool n_CheckShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_holder)
		{
			global::Com.Telvavo.Cameraview.Engine.Meter.ExposureMeter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Meter.ExposureMeter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_holder, JniHandleOwnership.DoNotTransfer)!;
			bool __ret = __this.CheckShouldSkip (p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// The default body calls the Java checkIsSupported and returns its answer. The call is
		/// virtual when the object's type is exactly ExposureMeter and nonvirtual for a managed
		/// subclass, so a subclass override that calls base reaches the Java code instead of
		/// looping back into itself.
		/// </summary>
		[Register ("checkIsSupported", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z", "GetCheckIsSupported_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler")]
		protected override unsafe bool CheckIsSupported (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? holder)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null holder goes to Java as a null reference. A non-null holder must be a
				// Java.Lang.Object, or the cast throws.
				__args [0] = new JniArgumentValue (holder == null ? IntPtr.Zero : ((global::Java.Lang.Object) holder).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("checkIsSupported.(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z", this, __args);
				return __rm;
			} finally {
				// Keeps the holder wrapper, and so the handle passed above, alive until Java
				// returns.
				global::System.GC.KeepAlive (holder);
			}
		}

		/// <summary>
		/// The default body returns the Java checkShouldSkip answer, with the same choice between
		/// virtual and nonvirtual calls as CheckIsSupported.
		/// </summary>
		[Register ("checkShouldSkip", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z", "GetCheckShouldSkip_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler")]
		protected override unsafe bool CheckShouldSkip (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? holder)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (holder == null ? IntPtr.Zero : ((global::Java.Lang.Object) holder).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("checkShouldSkip.(Lcom/telvavo/cameraview/engine/action/ActionHolder;)Z", this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (holder);
			}
		}

		/// <summary>
		/// The cached delegate for the onStarted callback whose second argument is a list of
		/// rectangles rather than a single one.
		/// </summary>
		static Delegate cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Ljava_util_List_;
#pragma warning disable 0169
		static Delegate GetOnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Ljava_util_List_Handler ()
		{
			if (cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Ljava_util_List_ == null)
				cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Ljava_util_List_);
			return cb_onStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Ljava_util_List_;
		}

		/// <summary>
		/// Java reaches this for onStarted on an object whose managed type overrides it. The Java
		/// list argument is wrapped as an IList of metering rectangles through JavaList before
		/// dispatch.
		/// </summary>
		static void n_OnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_holder, IntPtr native_areas)
		{
			global::Com.Telvavo.Cameraview.Engine.Meter.ExposureMeter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Meter.ExposureMeter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder> (native_holder, JniHandleOwnership.DoNotTransfer)!;
			// Uses DoNotTransfer because the list reference belongs to the caller's frame, so the
			// wrapper borrows it rather than taking it over.
			global::System.Collections.Generic.IList<global::Android.Hardware.Camera2.Params.MeteringRectangle>? p1 = global::Android.Runtime.JavaList<global::Android.Hardware.Camera2.Params.MeteringRectangle>.FromJniHandle (native_areas, JniHandleOwnership.DoNotTransfer)!;
			__this.OnStarted (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// The default body turns areas into a temporary Java list, calls the Java onStarted with
		/// the holder and that list, then frees the list reference.
		/// </summary>
		[Register ("onStarted", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;Ljava/util/List;)V", "GetOnStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Ljava_util_List_Handler")]
		protected override unsafe void OnStarted (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder? holder, global::System.Collections.Generic.IList<global::Android.Hardware.Camera2.Params.MeteringRectangle>? areas)
		{
			// Created before the try so that the finally always has this reference to delete,
			// including when the Java call throws.
			IntPtr native_areas = global::Android.Runtime.JavaList<global::Android.Hardware.Camera2.Params.MeteringRectangle>.ToLocalJniHandle (areas);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (holder == null ? IntPtr.Zero : ((global::Java.Lang.Object) holder).Handle);
				__args [1] = new JniArgumentValue (native_areas);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onStarted.(Lcom/telvavo/cameraview/engine/action/ActionHolder;Ljava/util/List;)V", this, __args);
			} finally {
				// Frees the temporary list reference, then keeps both managed arguments alive up
				// to this point, since only their handles reached Java.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_areas);
				global::System.GC.KeepAlive (holder);
				global::System.GC.KeepAlive (areas);
			}
		}

		}
	}
