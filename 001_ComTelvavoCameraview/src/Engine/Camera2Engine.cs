/*
 * Binds a Java camera engine to .NET so that C# can call it and managed subclasses can override
 * its members. Calls from C# go through the shared table `_members`, which finds each Java method
 * by the name-plus-descriptor string in `__id` and passes the arguments as raw handles or
 * primitives in a stack buffer. Calls from Java to a member that a managed subclass overrides come
 * back through a static n_ method. That method is reached through the handler named in the
 * member's Register attribute, wraps the incoming handles as managed objects and calls the virtual
 * member. The runtime compares the instance's type with this type to choose virtual or non-virtual
 * Java dispatch, so a managed override that calls its base member does not loop back into itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Engine {

	/// <summary>
	/// Managed peer for the Java class com/telvavo/cameraview/engine/Camera2Engine.
	/// DoNotGenerateAcw means no Java wrapper class is produced for this type, so a Java class of
	/// exactly that name must exist in the app at run time or the first member lookup fails. Every
	/// member forwards to that Java class over JNI. Each overridable member also has a static entry
	/// point that carries Java calls back into managed overrides.
	/// </summary>
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/Camera2Engine", DoNotGenerateAcw=true)]
	public class Camera2Engine : global::Com.Telvavo.Cameraview.Engine.CameraBaseEngine, global::Android.Media.ImageReader.IOnImageAvailableListener, global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder {

		/// <summary>
		/// One table shared by every instance. It holds the reference to the Java class and caches
		/// method IDs keyed by each `__id` string, so each Java method is looked up by name once
		/// rather than on every call. The Type passed here becomes ManagedPeerType, which
		/// ThresholdType reports.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/Camera2Engine", typeof (Camera2Engine));

		/// <summary>
		/// Raw jclass handle of the bound Java class, visible inside the assembly only; it is the
		/// same handle that ThresholdClass returns.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Hands the runtime this type's member table, so that lookups made for this peer resolve
		/// against the Java class registered above.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType this marks where the binding ends and managed subclasses
		/// begin. When an instance's runtime type is exactly this type, calls go through Java
		/// virtual dispatch. Otherwise this class's Java method is called non-virtually. Example: a
		/// subclass overrides ApplyZoom and calls base.ApplyZoom; a virtual Java call there would
		/// land in the subclass override again and recurse without end.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type that the threshold comparison uses; any type deriving from it counts as
		/// a subclass for dispatch.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists, for example one returned
		/// from Java or passed into an n_ callback. No Java constructor runs, and transfer says
		/// whether the wrapper takes over the incoming reference.
		/// </summary>
		protected Camera2Engine (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "(Lcom/telvavo/cameraview/engine/CameraEngine$Callback;)V", "")]
		public unsafe Camera2Engine (global::Com.Telvavo.Cameraview.Engine.CameraEngine.ICallback callback) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// JNI descriptor of the Java constructor: one CameraEngine$Callback argument and a
			// void result. It selects which Java constructor runs and must match it character for
			// character.
			const string __id = "(Lcom/telvavo/cameraview/engine/CameraEngine$Callback;)V";

			// The base call leaves Handle at zero for ordinary construction. The handle is already
			// set when the runtime is building this peer for a Java object created on the Java
			// side, and in that case no second Java object may be made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Stack buffer with one slot per parameter in the descriptor; it is not heap
				// allocated and is valid only while this method runs.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// ICallback is an interface, so the argument is cast to Java.Lang.Object to reach
				// its handle; an implementation not derived from Java.Lang.Object throws
				// InvalidCastException here. A null callback is passed to Java as null.
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// Begins creating the Java object for GetType(). For a managed subclass this is
				// the subclass's own Java counterpart rather than the class named in _members, so
				// its Java overrides can call back into managed code.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				// Takes ownership of the returned local reference and makes it this peer's handle
				// before FinishCreateInstance. The peer is then findable by its handle if the Java
				// constructor calls an overridden member.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes construction with the same descriptor and arguments; between Start and
				// Finish the handle and the argument buffer must not change.
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Only the raw handle of callback went into the buffer, so this keeps the managed
				// wrapper reachable until the Java call returns. Otherwise the GC could collect it
				// and release the handle mid-call. It runs even when construction throws.
				global::System.GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// Static cache for the Java-to-managed delegate. It is built once per process, and the
		/// static reference keeps it alive while the JVM holds a native pointer to it.
		/// </summary>
		static Delegate cb_getFrameProcessingAvailableSizes;

		/// <summary>
		/// Named by the third argument of the Register attribute on FrameProcessingAvailableSizes.
		/// The runtime calls it when it registers native methods for a managed subclass that
		/// overrides the property, and from then on Java calls to getFrameProcessingAvailableSizes
		/// arrive at n_GetFrameProcessingAvailableSizes.
		/// </summary>
		static Delegate GetGetFrameProcessingAvailableSizesHandler ()
		{
			// JNINativeWrapper.CreateDelegate wraps the marshal method so that a managed exception
			// becomes a Java exception instead of unwinding through native frames.
			// _JniMarshal_PP_L names the shape: two pointers (JNIEnv and this) in, one object
			// reference out.
			if (cb_getFrameProcessingAvailableSizes == null)
				cb_getFrameProcessingAvailableSizes = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetFrameProcessingAvailableSizes));
			return cb_getFrameProcessingAvailableSizes;
		}

		/// <summary>
		/// Entry point from Java. native__this is a local reference owned by the JVM for this
		/// native frame, hence DoNotTransfer: the wrapper must not delete it.
		/// </summary>
		static IntPtr n_GetFrameProcessingAvailableSizes (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Turns the managed list returned by the override into a local java.util.List
			// reference, which the JVM frees when this native call returns.
			return global::Android.Runtime.JavaList<global::Com.Telvavo.Cameraview.Size.Size>.ToLocalJniHandle (__this.FrameProcessingAvailableSizes);
		}

		/// <summary>
		/// Overrides a member the base class declares; when called from C# it reads the Java
		/// getter.
		/// </summary>
		protected override unsafe IList<global::Com.Telvavo.Cameraview.Size.Size> FrameProcessingAvailableSizes {
			[Register ("getFrameProcessingAvailableSizes", "()Ljava/util/List;", "GetGetFrameProcessingAvailableSizesHandler")]
			get {
				const string __id = "getFrameProcessingAvailableSizes.()Ljava/util/List;";
				// A null argument pointer means the Java method takes no parameters; the result
				// arrives as a local reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef gives that local reference to the JavaList wrapper, which is
				// then responsible for releasing it.
				return global::Android.Runtime.JavaList<global::Com.Telvavo.Cameraview.Size.Size>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same caching pattern as cb_getFrameProcessingAvailableSizes, kept as a separate field
		/// because each Java method needs its own registered delegate.
		/// </summary>
		static Delegate cb_getPreviewStreamAvailableSizes;

		static Delegate GetGetPreviewStreamAvailableSizesHandler ()
		{
			// The first call builds the delegate and later calls return the cached one.
			if (cb_getPreviewStreamAvailableSizes == null)
				cb_getPreviewStreamAvailableSizes = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetPreviewStreamAvailableSizes));
			return cb_getPreviewStreamAvailableSizes;
		}

		/// <summary>
		/// Java calls reach here only for a managed subclass that overrides
		/// PreviewStreamAvailableSizes; a plain Camera2Engine keeps the Java getter's own result.
		/// </summary>
		static IntPtr n_GetPreviewStreamAvailableSizes (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JavaList<global::Com.Telvavo.Cameraview.Size.Size>.ToLocalJniHandle (__this.PreviewStreamAvailableSizes);
		}

		protected override unsafe IList<global::Com.Telvavo.Cameraview.Size.Size> PreviewStreamAvailableSizes {
			[Register ("getPreviewStreamAvailableSizes", "()Ljava/util/List;", "GetGetPreviewStreamAvailableSizesHandler")]
			get {
				// Name and descriptor joined by a dot form the cache key. '()Ljava/util/List;'
				// means no parameters and a java.util.List result.
				const string __id = "getPreviewStreamAvailableSizes.()Ljava/util/List;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Wraps the list reference as IList<Size>, so callers read the Java list's
				// elements as Size objects.
				return global::Android.Runtime.JavaList<global::Com.Telvavo.Cameraview.Size.Size>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for the int-returning getter below.
		/// </summary>
		static Delegate cb_getRepeatingRequestDefaultTemplate;

		static Delegate GetGetRepeatingRequestDefaultTemplateHandler ()
		{
			if (cb_getRepeatingRequestDefaultTemplate == null)
				cb_getRepeatingRequestDefaultTemplate = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetRepeatingRequestDefaultTemplate));
			return cb_getRepeatingRequestDefaultTemplate;
		}

		/// <summary>
		/// An int crosses JNI as a plain value, so no wrapping or reference handling is needed on
		/// the way back.
		/// </summary>
		static int n_GetRepeatingRequestDefaultTemplate (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RepeatingRequestDefaultTemplate;
		}

		/// <summary>
		/// Declared virtual rather than override, so the base class has no such member. Overriding
		/// it in a subclass changes the int that Java receives from
		/// getRepeatingRequestDefaultTemplate.
		/// </summary>
		protected virtual unsafe int RepeatingRequestDefaultTemplate {
			[Register ("getRepeatingRequestDefaultTemplate", "()I", "GetGetRepeatingRequestDefaultTemplateHandler")]
			get {
				const string __id = "getRepeatingRequestDefaultTemplate.()I";
				// Returns the primitive directly, with no local reference to release.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

		/// <summary>
		/// Each cache field name carries the Java method name and JNI parameter list, so the
		/// overloads of a method never share a delegate.
		/// </summary>
		static Delegate cb_addAction_Lcom_telvavo_cameraview_engine_action_Action_;

		static Delegate GetAddAction_Lcom_telvavo_cameraview_engine_action_Action_Handler ()
		{
			if (cb_addAction_Lcom_telvavo_cameraview_engine_action_Action_ == null)
				cb_addAction_Lcom_telvavo_cameraview_engine_action_Action_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_AddAction_Lcom_telvavo_cameraview_engine_action_Action_));
			return cb_addAction_Lcom_telvavo_cameraview_engine_action_Action_;
		}

		/// <summary>
		/// Wraps native_action as a managed object implementing IAction; the existing peer is used
		/// if one is registered for that Java object.
		/// </summary>
		static void n_AddAction_Lcom_telvavo_cameraview_engine_action_Action_ (IntPtr jnienv, IntPtr native__this, IntPtr native_action)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var action = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IAction> (native_action, JniHandleOwnership.DoNotTransfer);
			__this.AddAction (action);
		}

		/// <summary>
		/// One of the IActionHolder members; it is served by forwarding to the Java object's
		/// addAction.
		/// </summary>
		[Register ("addAction", "(Lcom/telvavo/cameraview/engine/action/Action;)V", "GetAddAction_Lcom_telvavo_cameraview_engine_action_Action_Handler")]
		public virtual unsafe void AddAction (global::Com.Telvavo.Cameraview.Engine.Action.IAction action)
		{
			const string __id = "addAction.(Lcom/telvavo/cameraview/engine/action/Action;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The argument is cast to Java.Lang.Object to read its handle. An IAction
				// implementation not derived from Java.Lang.Object throws InvalidCastException
				// before any Java call is made; null passes Java null.
				__args [0] = new JniArgumentValue ((action == null) ? IntPtr.Zero : ((global::Java.Lang.Object) action).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// The finally block releases the hold only after the Java call, whether it
				// returned or threw.
				global::System.GC.KeepAlive (action);
			}
		}

		/// <summary>
		/// Cache for the one-argument applyBuilder. The two-argument overload below has its own
		/// field, handler and descriptor.
		/// </summary>
		static Delegate cb_applyBuilder_Lcom_telvavo_cameraview_engine_action_Action_;

		static Delegate GetApplyBuilder_Lcom_telvavo_cameraview_engine_action_Action_Handler ()
		{
			if (cb_applyBuilder_Lcom_telvavo_cameraview_engine_action_Action_ == null)
				cb_applyBuilder_Lcom_telvavo_cameraview_engine_action_Action_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_ApplyBuilder_Lcom_telvavo_cameraview_engine_action_Action_));
			return cb_applyBuilder_Lcom_telvavo_cameraview_engine_action_Action_;
		}

		/// <summary>
		/// Called from Java with only the action; the override chooses which builder to apply it
		/// to.
		/// </summary>
		static void n_ApplyBuilder_Lcom_telvavo_cameraview_engine_action_Action_ (IntPtr jnienv, IntPtr native__this, IntPtr native_source)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var source = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IAction> (native_source, JniHandleOwnership.DoNotTransfer);
			__this.ApplyBuilder (source);
		}

		/// <summary>
		/// Java resolves overloads by descriptor: this one takes just an Action, and the next also
		/// takes a CaptureRequest.Builder.
		/// </summary>
		[Register ("applyBuilder", "(Lcom/telvavo/cameraview/engine/action/Action;)V", "GetApplyBuilder_Lcom_telvavo_cameraview_engine_action_Action_Handler")]
		public virtual unsafe void ApplyBuilder (global::Com.Telvavo.Cameraview.Engine.Action.IAction source)
		{
			const string __id = "applyBuilder.(Lcom/telvavo/cameraview/engine/action/Action;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The same interface-to-Java.Lang.Object cast as in AddAction, with the same
				// InvalidCastException on a foreign implementation.
				__args [0] = new JniArgumentValue ((source == null) ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (source);
			}
		}

		/// <summary>
		/// Cache for the applyBuilder overload that carries an explicit CaptureRequest.Builder.
		/// </summary>
		static Delegate cb_applyBuilder_Lcom_telvavo_cameraview_engine_action_Action_Landroid_hardware_camera2_CaptureRequest_Builder_;

		static Delegate GetApplyBuilder_Lcom_telvavo_cameraview_engine_action_Action_Landroid_hardware_camera2_CaptureRequest_Builder_Handler ()
		{
			if (cb_applyBuilder_Lcom_telvavo_cameraview_engine_action_Action_Landroid_hardware_camera2_CaptureRequest_Builder_ == null)
				cb_applyBuilder_Lcom_telvavo_cameraview_engine_action_Action_Landroid_hardware_camera2_CaptureRequest_Builder_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_V (n_ApplyBuilder_Lcom_telvavo_cameraview_engine_action_Action_Landroid_hardware_camera2_CaptureRequest_Builder_));
			return cb_applyBuilder_Lcom_telvavo_cameraview_engine_action_Action_Landroid_hardware_camera2_CaptureRequest_Builder_;
		}

		static void n_ApplyBuilder_Lcom_telvavo_cameraview_engine_action_Action_Landroid_hardware_camera2_CaptureRequest_Builder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_source, IntPtr native_builder)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var source = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IAction> (native_source, JniHandleOwnership.DoNotTransfer);
			var builder = global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera2.CaptureRequest.Builder> (native_builder, JniHandleOwnership.DoNotTransfer);
			// Both references are wrapped before the call. A null reference from Java arrives as a
			// null argument.
			__this.ApplyBuilder (source, builder);
		}

		[Register ("applyBuilder", "(Lcom/telvavo/cameraview/engine/action/Action;Landroid/hardware/camera2/CaptureRequest$Builder;)V", "GetApplyBuilder_Lcom_telvavo_cameraview_engine_action_Action_Landroid_hardware_camera2_CaptureRequest_Builder_Handler")]
		public virtual unsafe void ApplyBuilder (global::Com.Telvavo.Cameraview.Engine.Action.IAction source, global::Android.Hardware.Camera2.CaptureRequest.Builder builder)
		{
			const string __id = "applyBuilder.(Lcom/telvavo/cameraview/engine/action/Action;Landroid/hardware/camera2/CaptureRequest$Builder;)V";
			try {
				// Two slots filled in descriptor order, action then builder; swapping them would
				// hand Java a Builder where it expects an Action.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((source == null) ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
				// CaptureRequest.Builder is a class that already derives from Java.Lang.Object, so
				// its Handle is read without a cast.
				__args [1] = new JniArgumentValue ((builder == null) ? IntPtr.Zero : builder.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Both arguments went to Java only as raw handles, so both are kept alive until
				// the call returns.
				global::System.GC.KeepAlive (source);
				global::System.GC.KeepAlive (builder);
			}
		}

		/// <summary>
		/// Cache for the Java-to-managed path of applyDefaultFocus.
		/// </summary>
		static Delegate cb_applyDefaultFocus_Landroid_hardware_camera2_CaptureRequest_Builder_;

		static Delegate GetApplyDefaultFocus_Landroid_hardware_camera2_CaptureRequest_Builder_Handler ()
		{
			if (cb_applyDefaultFocus_Landroid_hardware_camera2_CaptureRequest_Builder_ == null)
				cb_applyDefaultFocus_Landroid_hardware_camera2_CaptureRequest_Builder_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_ApplyDefaultFocus_Landroid_hardware_camera2_CaptureRequest_Builder_));
			return cb_applyDefaultFocus_Landroid_hardware_camera2_CaptureRequest_Builder_;
		}

		static void n_ApplyDefaultFocus_Landroid_hardware_camera2_CaptureRequest_Builder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_builder)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the platform CaptureRequest.Builder; it refers to the same Java builder object
			// that Java passed, so settings the override writes to it are seen by Java.
			var builder = global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera2.CaptureRequest.Builder> (native_builder, JniHandleOwnership.DoNotTransfer);
			__this.ApplyDefaultFocus (builder);
		}

		/// <summary>
		/// Protected virtual: managed subclasses can call it and override it, and Java calls to
		/// applyDefaultFocus reach the override through the handler named here.
		/// </summary>
		[Register ("applyDefaultFocus", "(Landroid/hardware/camera2/CaptureRequest$Builder;)V", "GetApplyDefaultFocus_Landroid_hardware_camera2_CaptureRequest_Builder_Handler")]
		protected virtual unsafe void ApplyDefaultFocus (global::Android.Hardware.Camera2.CaptureRequest.Builder builder)
		{
			const string __id = "applyDefaultFocus.(Landroid/hardware/camera2/CaptureRequest$Builder;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((builder == null) ? IntPtr.Zero : builder.Handle);
				// Dispatch is virtual only when the instance is exactly Camera2Engine. For
				// subclasses this class's Java implementation runs non-virtually, as
				// ThresholdClass describes.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (builder);
			}
		}

		/// <summary>
		/// The trailing F in the field name stands for the float parameter in the JNI descriptor.
		/// </summary>
		static Delegate cb_applyExposureCorrection_Landroid_hardware_camera2_CaptureRequest_Builder_F;

		static Delegate GetApplyExposureCorrection_Landroid_hardware_camera2_CaptureRequest_Builder_FHandler ()
		{
			if (cb_applyExposureCorrection_Landroid_hardware_camera2_CaptureRequest_Builder_F == null)
				cb_applyExposureCorrection_Landroid_hardware_camera2_CaptureRequest_Builder_F = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLF_Z (n_ApplyExposureCorrection_Landroid_hardware_camera2_CaptureRequest_Builder_F));
			return cb_applyExposureCorrection_Landroid_hardware_camera2_CaptureRequest_Builder_F;
		}

		/// <summary>
		/// oldEVvalue arrives as a plain float, so only builder needs wrapping.
		/// </summary>
		static bool n_ApplyExposureCorrection_Landroid_hardware_camera2_CaptureRequest_Builder_F (IntPtr jnienv, IntPtr native__this, IntPtr native_builder, float oldEVvalue)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var builder = global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera2.CaptureRequest.Builder> (native_builder, JniHandleOwnership.DoNotTransfer);
			return __this.ApplyExposureCorrection (builder, oldEVvalue);
		}

		[Register ("applyExposureCorrection", "(Landroid/hardware/camera2/CaptureRequest$Builder;F)Z", "GetApplyExposureCorrection_Landroid_hardware_camera2_CaptureRequest_Builder_FHandler")]
		protected virtual unsafe bool ApplyExposureCorrection (global::Android.Hardware.Camera2.CaptureRequest.Builder builder, float oldEVvalue)
		{
			// Example reading of the descriptor:
			// '(Landroid/hardware/camera2/CaptureRequest$Builder;F)Z' is a Builder and a float in
			// and a boolean out. A change to either side breaks the lookup.
			const string __id = "applyExposureCorrection.(Landroid/hardware/camera2/CaptureRequest$Builder;F)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((builder == null) ? IntPtr.Zero : builder.Handle);
				// A float slot holds the value itself, which is why the finally block protects
				// only builder.
				__args [1] = new JniArgumentValue (oldEVvalue);
				// The Java boolean result is returned to the caller unchanged.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (builder);
			}
		}

		/// <summary>
		/// Cache for applyFlash, which pairs a builder with a Flash value.
		/// </summary>
		static Delegate cb_applyFlash_Landroid_hardware_camera2_CaptureRequest_Builder_Lcom_telvavo_cameraview_controls_Flash_;

		static Delegate GetApplyFlash_Landroid_hardware_camera2_CaptureRequest_Builder_Lcom_telvavo_cameraview_controls_Flash_Handler ()
		{
			if (cb_applyFlash_Landroid_hardware_camera2_CaptureRequest_Builder_Lcom_telvavo_cameraview_controls_Flash_ == null)
				cb_applyFlash_Landroid_hardware_camera2_CaptureRequest_Builder_Lcom_telvavo_cameraview_controls_Flash_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_Z (n_ApplyFlash_Landroid_hardware_camera2_CaptureRequest_Builder_Lcom_telvavo_cameraview_controls_Flash_));
			return cb_applyFlash_Landroid_hardware_camera2_CaptureRequest_Builder_Lcom_telvavo_cameraview_controls_Flash_;
		}

		static bool n_ApplyFlash_Landroid_hardware_camera2_CaptureRequest_Builder_Lcom_telvavo_cameraview_controls_Flash_ (IntPtr jnienv, IntPtr native__this, IntPtr native_builder, IntPtr native_oldFlash)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var builder = global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera2.CaptureRequest.Builder> (native_builder, JniHandleOwnership.DoNotTransfer);
			// oldFlash is wrapped as the Flash binding type; a null reference from Java yields
			// null, and the override receives null.
			var oldFlash = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Flash> (native_oldFlash, JniHandleOwnership.DoNotTransfer);
			return __this.ApplyFlash (builder, oldFlash);
		}

		/// <summary>
		/// Returns the Java method's boolean. Both arguments are object handles, so both are kept
		/// alive in the finally block.
		/// </summary>
		[Register ("applyFlash", "(Landroid/hardware/camera2/CaptureRequest$Builder;Lcom/telvavo/cameraview/controls/Flash;)Z", "GetApplyFlash_Landroid_hardware_camera2_CaptureRequest_Builder_Lcom_telvavo_cameraview_controls_Flash_Handler")]
		protected virtual unsafe bool ApplyFlash (global::Android.Hardware.Camera2.CaptureRequest.Builder builder, global::Com.Telvavo.Cameraview.Controls.Flash oldFlash)
		{
			const string __id = "applyFlash.(Landroid/hardware/camera2/CaptureRequest$Builder;Lcom/telvavo/cameraview/controls/Flash;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((builder == null) ? IntPtr.Zero : builder.Handle);
				// Flash is a Java-backed class, so its Handle is used directly; null becomes Java
				// null.
				__args [1] = new JniArgumentValue ((oldFlash == null) ? IntPtr.Zero : oldFlash.Handle);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (builder);
				global::System.GC.KeepAlive (oldFlash);
			}
		}

		/// <summary>
		/// Cache for the one-argument, void applyFocusForMetering.
		/// </summary>
		static Delegate cb_applyFocusForMetering_Landroid_hardware_camera2_CaptureRequest_Builder_;

		static Delegate GetApplyFocusForMetering_Landroid_hardware_camera2_CaptureRequest_Builder_Handler ()
		{
			if (cb_applyFocusForMetering_Landroid_hardware_camera2_CaptureRequest_Builder_ == null)
				cb_applyFocusForMetering_Landroid_hardware_camera2_CaptureRequest_Builder_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_ApplyFocusForMetering_Landroid_hardware_camera2_CaptureRequest_Builder_));
			return cb_applyFocusForMetering_Landroid_hardware_camera2_CaptureRequest_Builder_;
		}

		/// <summary>
		/// Void callback: the override's work on builder is the only effect Java sees.
		/// </summary>
		static void n_ApplyFocusForMetering_Landroid_hardware_camera2_CaptureRequest_Builder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_builder)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var builder = global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera2.CaptureRequest.Builder> (native_builder, JniHandleOwnership.DoNotTransfer);
			__this.ApplyFocusForMetering (builder);
		}

		/// <summary>
		/// Protected virtual, with the same override routing as ApplyDefaultFocus.
		/// </summary>
		[Register ("applyFocusForMetering", "(Landroid/hardware/camera2/CaptureRequest$Builder;)V", "GetApplyFocusForMetering_Landroid_hardware_camera2_CaptureRequest_Builder_Handler")]
		protected virtual unsafe void ApplyFocusForMetering (global::Android.Hardware.Camera2.CaptureRequest.Builder builder)
		{
			const string __id = "applyFocusForMetering.(Landroid/hardware/camera2/CaptureRequest$Builder;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((builder == null) ? IntPtr.Zero : builder.Handle);
				// A Java exception thrown by the method surfaces here as a managed exception, and
				// the finally block still runs.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (builder);
			}
		}

		/// <summary>
		/// Cache for applyHdr, the Hdr counterpart of applyFlash.
		/// </summary>
		static Delegate cb_applyHdr_Landroid_hardware_camera2_CaptureRequest_Builder_Lcom_telvavo_cameraview_controls_Hdr_;

		static Delegate GetApplyHdr_Landroid_hardware_camera2_CaptureRequest_Builder_Lcom_telvavo_cameraview_controls_Hdr_Handler ()
		{
			if (cb_applyHdr_Landroid_hardware_camera2_CaptureRequest_Builder_Lcom_telvavo_cameraview_controls_Hdr_ == null)
				cb_applyHdr_Landroid_hardware_camera2_CaptureRequest_Builder_Lcom_telvavo_cameraview_controls_Hdr_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_Z (n_ApplyHdr_Landroid_hardware_camera2_CaptureRequest_Builder_Lcom_telvavo_cameraview_controls_Hdr_));
			return cb_applyHdr_Landroid_hardware_camera2_CaptureRequest_Builder_Lcom_telvavo_cameraview_controls_Hdr_;
		}

		/// <summary>
		/// Same marshal shape as the flash callback, but the second reference is wrapped as Hdr.
		/// </summary>
		static bool n_ApplyHdr_Landroid_hardware_camera2_CaptureRequest_Builder_Lcom_telvavo_cameraview_controls_Hdr_ (IntPtr jnienv, IntPtr native__this, IntPtr native_builder, IntPtr native_oldHdr)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var builder = global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera2.CaptureRequest.Builder> (native_builder, JniHandleOwnership.DoNotTransfer);
			var oldHdr = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Hdr> (native_oldHdr, JniHandleOwnership.DoNotTransfer);
			return __this.ApplyHdr (builder, oldHdr);
		}

		/// <summary>
		/// Boolean result passed back from Java unchanged. A Java exception surfaces as a managed
		/// exception.
		/// </summary>
		[Register ("applyHdr", "(Landroid/hardware/camera2/CaptureRequest$Builder;Lcom/telvavo/cameraview/controls/Hdr;)Z", "GetApplyHdr_Landroid_hardware_camera2_CaptureRequest_Builder_Lcom_telvavo_cameraview_controls_Hdr_Handler")]
		protected virtual unsafe bool ApplyHdr (global::Android.Hardware.Camera2.CaptureRequest.Builder builder, global::Com.Telvavo.Cameraview.Controls.Hdr oldHdr)
		{
			const string __id = "applyHdr.(Landroid/hardware/camera2/CaptureRequest$Builder;Lcom/telvavo/cameraview/controls/Hdr;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((builder == null) ? IntPtr.Zero : builder.Handle);
				// Hdr is a Java-backed class; null becomes Java null.
				__args [1] = new JniArgumentValue ((oldHdr == null) ? IntPtr.Zero : oldHdr.Handle);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (builder);
				global::System.GC.KeepAlive (oldHdr);
			}
		}

		/// <summary>
		/// Cache for applyLocation.
		/// </summary>
		static Delegate cb_applyLocation_Landroid_hardware_camera2_CaptureRequest_Builder_Landroid_location_Location_;

		static Delegate GetApplyLocation_Landroid_hardware_camera2_CaptureRequest_Builder_Landroid_location_Location_Handler ()
		{
			if (cb_applyLocation_Landroid_hardware_camera2_CaptureRequest_Builder_Landroid_location_Location_ == null)
				cb_applyLocation_Landroid_hardware_camera2_CaptureRequest_Builder_Landroid_location_Location_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_Z (n_ApplyLocation_Landroid_hardware_camera2_CaptureRequest_Builder_Landroid_location_Location_));
			return cb_applyLocation_Landroid_hardware_camera2_CaptureRequest_Builder_Landroid_location_Location_;
		}

		static bool n_ApplyLocation_Landroid_hardware_camera2_CaptureRequest_Builder_Landroid_location_Location_ (IntPtr jnienv, IntPtr native__this, IntPtr native_builder, IntPtr native_oldLocation)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var builder = global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera2.CaptureRequest.Builder> (native_builder, JniHandleOwnership.DoNotTransfer);
			// oldLocation is wrapped as the platform Android Location type rather than a type from
			// this camera binding.
			var oldLocation = global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (native_oldLocation, JniHandleOwnership.DoNotTransfer);
			return __this.ApplyLocation (builder, oldLocation);
		}

		/// <summary>
		/// Forwards the builder and the Location to Java and returns its boolean.
		/// </summary>
		[Register ("applyLocation", "(Landroid/hardware/camera2/CaptureRequest$Builder;Landroid/location/Location;)Z", "GetApplyLocation_Landroid_hardware_camera2_CaptureRequest_Builder_Landroid_location_Location_Handler")]
		protected virtual unsafe bool ApplyLocation (global::Android.Hardware.Camera2.CaptureRequest.Builder builder, global::Android.Locations.Location oldLocation)
		{
			const string __id = "applyLocation.(Landroid/hardware/camera2/CaptureRequest$Builder;Landroid/location/Location;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((builder == null) ? IntPtr.Zero : builder.Handle);
				// A null Location is passed to Java as null.
				__args [1] = new JniArgumentValue ((oldLocation == null) ? IntPtr.Zero : oldLocation.Handle);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (builder);
				global::System.GC.KeepAlive (oldLocation);
			}
		}

		/// <summary>
		/// Cache for applyPreviewFrameRate; the float parameter is marked by the trailing F.
		/// </summary>
		static Delegate cb_applyPreviewFrameRate_Landroid_hardware_camera2_CaptureRequest_Builder_F;

		static Delegate GetApplyPreviewFrameRate_Landroid_hardware_camera2_CaptureRequest_Builder_FHandler ()
		{
			if (cb_applyPreviewFrameRate_Landroid_hardware_camera2_CaptureRequest_Builder_F == null)
				cb_applyPreviewFrameRate_Landroid_hardware_camera2_CaptureRequest_Builder_F = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLF_Z (n_ApplyPreviewFrameRate_Landroid_hardware_camera2_CaptureRequest_Builder_F));
			return cb_applyPreviewFrameRate_Landroid_hardware_camera2_CaptureRequest_Builder_F;
		}

		/// <summary>
		/// The frame rate arrives as a float value and is passed on without conversion.
		/// </summary>
		static bool n_ApplyPreviewFrameRate_Landroid_hardware_camera2_CaptureRequest_Builder_F (IntPtr jnienv, IntPtr native__this, IntPtr native_builder, float oldPreviewFrameRate)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var builder = global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera2.CaptureRequest.Builder> (native_builder, JniHandleOwnership.DoNotTransfer);
			return __this.ApplyPreviewFrameRate (builder, oldPreviewFrameRate);
		}

		/// <summary>
		/// Same shape as ApplyExposureCorrection: a Builder plus a float in and a boolean out.
		/// </summary>
		[Register ("applyPreviewFrameRate", "(Landroid/hardware/camera2/CaptureRequest$Builder;F)Z", "GetApplyPreviewFrameRate_Landroid_hardware_camera2_CaptureRequest_Builder_FHandler")]
		protected virtual unsafe bool ApplyPreviewFrameRate (global::Android.Hardware.Camera2.CaptureRequest.Builder builder, float oldPreviewFrameRate)
		{
			const string __id = "applyPreviewFrameRate.(Landroid/hardware/camera2/CaptureRequest$Builder;F)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((builder == null) ? IntPtr.Zero : builder.Handle);
				// The float goes into the buffer by value.
				__args [1] = new JniArgumentValue (oldPreviewFrameRate);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (builder);
			}
		}

		/// <summary>
		/// Cache for the parameterless applyRepeatingRequestBuilder.
		/// </summary>
		static Delegate cb_applyRepeatingRequestBuilder;

		static Delegate GetApplyRepeatingRequestBuilderHandler ()
		{
			if (cb_applyRepeatingRequestBuilder == null)
				cb_applyRepeatingRequestBuilder = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_ApplyRepeatingRequestBuilder));
			return cb_applyRepeatingRequestBuilder;
		}

		/// <summary>
		/// Nothing to convert besides this itself.
		/// </summary>
		static void n_ApplyRepeatingRequestBuilder (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ApplyRepeatingRequestBuilder ();
		}

		/// <summary>
		/// No arguments and no result, so there is no argument buffer and no finally block.
		/// </summary>
		[Register ("applyRepeatingRequestBuilder", "()V", "GetApplyRepeatingRequestBuilderHandler")]
		protected virtual unsafe void ApplyRepeatingRequestBuilder ()
		{
			const string __id = "applyRepeatingRequestBuilder.()V";
			// A null argument pointer matches the empty parameter list '()V'.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Cache for applyWhiteBalance.
		/// </summary>
		static Delegate cb_applyWhiteBalance_Landroid_hardware_camera2_CaptureRequest_Builder_Lcom_telvavo_cameraview_controls_WhiteBalance_;

		static Delegate GetApplyWhiteBalance_Landroid_hardware_camera2_CaptureRequest_Builder_Lcom_telvavo_cameraview_controls_WhiteBalance_Handler ()
		{
			if (cb_applyWhiteBalance_Landroid_hardware_camera2_CaptureRequest_Builder_Lcom_telvavo_cameraview_controls_WhiteBalance_ == null)
				cb_applyWhiteBalance_Landroid_hardware_camera2_CaptureRequest_Builder_Lcom_telvavo_cameraview_controls_WhiteBalance_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_Z (n_ApplyWhiteBalance_Landroid_hardware_camera2_CaptureRequest_Builder_Lcom_telvavo_cameraview_controls_WhiteBalance_));
			return cb_applyWhiteBalance_Landroid_hardware_camera2_CaptureRequest_Builder_Lcom_telvavo_cameraview_controls_WhiteBalance_;
		}

		/// <summary>
		/// The second reference is wrapped as WhiteBalance before the override runs.
		/// </summary>
		static bool n_ApplyWhiteBalance_Landroid_hardware_camera2_CaptureRequest_Builder_Lcom_telvavo_cameraview_controls_WhiteBalance_ (IntPtr jnienv, IntPtr native__this, IntPtr native_builder, IntPtr native_oldWhiteBalance)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var builder = global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera2.CaptureRequest.Builder> (native_builder, JniHandleOwnership.DoNotTransfer);
			var oldWhiteBalance = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.WhiteBalance> (native_oldWhiteBalance, JniHandleOwnership.DoNotTransfer);
			return __this.ApplyWhiteBalance (builder, oldWhiteBalance);
		}

		/// <summary>
		/// Forwards the builder and the white balance value and returns the Java boolean.
		/// </summary>
		[Register ("applyWhiteBalance", "(Landroid/hardware/camera2/CaptureRequest$Builder;Lcom/telvavo/cameraview/controls/WhiteBalance;)Z", "GetApplyWhiteBalance_Landroid_hardware_camera2_CaptureRequest_Builder_Lcom_telvavo_cameraview_controls_WhiteBalance_Handler")]
		protected virtual unsafe bool ApplyWhiteBalance (global::Android.Hardware.Camera2.CaptureRequest.Builder builder, global::Com.Telvavo.Cameraview.Controls.WhiteBalance oldWhiteBalance)
		{
			const string __id = "applyWhiteBalance.(Landroid/hardware/camera2/CaptureRequest$Builder;Lcom/telvavo/cameraview/controls/WhiteBalance;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((builder == null) ? IntPtr.Zero : builder.Handle);
				// Null becomes Java null.
				__args [1] = new JniArgumentValue ((oldWhiteBalance == null) ? IntPtr.Zero : oldWhiteBalance.Handle);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (builder);
				global::System.GC.KeepAlive (oldWhiteBalance);
			}
		}

		/// <summary>
		/// Cache for applyZoom.
		/// </summary>
		static Delegate cb_applyZoom_Landroid_hardware_camera2_CaptureRequest_Builder_F;

		static Delegate GetApplyZoom_Landroid_hardware_camera2_CaptureRequest_Builder_FHandler ()
		{
			if (cb_applyZoom_Landroid_hardware_camera2_CaptureRequest_Builder_F == null)
				cb_applyZoom_Landroid_hardware_camera2_CaptureRequest_Builder_F = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLF_Z (n_ApplyZoom_Landroid_hardware_camera2_CaptureRequest_Builder_F));
			return cb_applyZoom_Landroid_hardware_camera2_CaptureRequest_Builder_F;
		}

		/// <summary>
		/// oldZoom is a float passed straight through; builder is the only wrapped argument.
		/// </summary>
		static bool n_ApplyZoom_Landroid_hardware_camera2_CaptureRequest_Builder_F (IntPtr jnienv, IntPtr native__this, IntPtr native_builder, float oldZoom)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var builder = global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera2.CaptureRequest.Builder> (native_builder, JniHandleOwnership.DoNotTransfer);
			return __this.ApplyZoom (builder, oldZoom);
		}

		/// <summary>
		/// Protected virtual with a boolean result, like the other Apply* methods that take a
		/// previous value.
		/// </summary>
		[Register ("applyZoom", "(Landroid/hardware/camera2/CaptureRequest$Builder;F)Z", "GetApplyZoom_Landroid_hardware_camera2_CaptureRequest_Builder_FHandler")]
		protected virtual unsafe bool ApplyZoom (global::Android.Hardware.Camera2.CaptureRequest.Builder builder, float oldZoom)
		{
			const string __id = "applyZoom.(Landroid/hardware/camera2/CaptureRequest$Builder;F)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((builder == null) ? IntPtr.Zero : builder.Handle);
				// The zoom float is placed in the second slot, after the builder handle, matching
				// '(…Builder;F)Z'.
				__args [1] = new JniArgumentValue (oldZoom);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (builder);
			}
		}

		/// <summary>
		/// The Register attribute has an empty connector and there is no cb_ or n_ pair, so Java
		/// calls to collectCameraInfo never enter managed code. The sealed modifier stops managed
		/// subclasses from overriding it again.
		/// </summary>
		[Register ("collectCameraInfo", "(Lcom/telvavo/cameraview/controls/Facing;)Z", "")]
		protected sealed override unsafe bool CollectCameraInfo (global::Com.Telvavo.Cameraview.Controls.Facing facing)
		{
			const string __id = "collectCameraInfo.(Lcom/telvavo/cameraview/controls/Facing;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((facing == null) ? IntPtr.Zero : facing.Handle);
				// Calls this class's Java implementation directly, bypassing virtual dispatch
				// whatever the runtime type is, so no override beyond Camera2Engine's Java method
				// is reached from here.
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (facing);
			}
		}

		/// <summary>
		/// Cache for filterFrameRateRanges; 'array' in the field name stands for the Range[]
		/// parameter.
		/// </summary>
		static Delegate cb_filterFrameRateRanges_arrayLandroid_util_Range_;

		static Delegate GetFilterFrameRateRanges_arrayLandroid_util_Range_Handler ()
		{
			if (cb_filterFrameRateRanges_arrayLandroid_util_Range_ == null)
				cb_filterFrameRateRanges_arrayLandroid_util_Range_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_FilterFrameRateRanges_arrayLandroid_util_Range_));
			return cb_filterFrameRateRanges_arrayLandroid_util_Range_;
		}

		/// <summary>
		/// Java passes an array reference. GetArray builds a managed Range[] from it for the
		/// override to read.
		/// </summary>
		static IntPtr n_FilterFrameRateRanges_arrayLandroid_util_Range_ (IntPtr jnienv, IntPtr native__this, IntPtr native_fpsRanges)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A null Java array yields a null managed array.
			var fpsRanges = (global::Android.Util.Range[]) JNIEnv.GetArray (native_fpsRanges, JniHandleOwnership.DoNotTransfer, typeof (global::Android.Util.Range));
			// The override's result becomes a local java.util.List handle first. The input array
			// is then written back, so element changes the override made are visible to the Java
			// caller.
			IntPtr __ret = global::Android.Runtime.JavaList<global::Android.Util.Range>.ToLocalJniHandle (__this.FilterFrameRateRanges (fpsRanges));
			// Skipped for a null array, since there is nothing to write back.
			if (fpsRanges != null)
				JNIEnv.CopyArray<global::Android.Util.Range> (fpsRanges, native_fpsRanges);
			return __ret;
		}

		/// <summary>
		/// '([Landroid/util/Range;)Ljava/util/List;' is an array of Range in and a List out. The
		/// managed side sees a Range[] and an IList&lt;Range&gt;.
		/// </summary>
		[Register ("filterFrameRateRanges", "([Landroid/util/Range;)Ljava/util/List;", "GetFilterFrameRateRanges_arrayLandroid_util_Range_Handler")]
		protected virtual unsafe IList<global::Android.Util.Range> FilterFrameRateRanges (global::Android.Util.Range[] fpsRanges)
		{
			const string __id = "filterFrameRateRanges.([Landroid/util/Range;)Ljava/util/List;";
			// Builds a new local Java array from fpsRanges; the Java method works on that array,
			// not on the managed one.
			IntPtr native_fpsRanges = JNIEnv.NewArray<global::Android.Util.Range> (fpsRanges);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_fpsRanges);
				// The result is a local reference, handed to the JavaList wrapper on the next
				// line.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Android.Runtime.JavaList<global::Android.Util.Range>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Write-back after the call. Example: with 4 ranges passed in, if Java overwrites
				// index 2, fpsRanges[2] afterwards holds the Java value. The local array reference
				// is then deleted, since nothing else owns it.
				if (fpsRanges != null) {
					JNIEnv.CopyArray<global::Android.Util.Range> (native_fpsRanges, fpsRanges);
					JNIEnv.DeleteLocalRef (native_fpsRanges);
				}
				// Keeps the managed array reachable until the finally block has finished copying
				// into it.
				global::System.GC.KeepAlive (fpsRanges);
			}
		}

		/// <summary>
		/// Cache for getBuilder, one of the IActionHolder accessors.
		/// </summary>
		static Delegate cb_getBuilder_Lcom_telvavo_cameraview_engine_action_Action_;

		static Delegate GetGetBuilder_Lcom_telvavo_cameraview_engine_action_Action_Handler ()
		{
			if (cb_getBuilder_Lcom_telvavo_cameraview_engine_action_Action_ == null)
				cb_getBuilder_Lcom_telvavo_cameraview_engine_action_Action_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_GetBuilder_Lcom_telvavo_cameraview_engine_action_Action_));
			return cb_getBuilder_Lcom_telvavo_cameraview_engine_action_Action_;
		}

		/// <summary>
		/// Called from Java when a managed subclass overrides GetBuilder; the action is wrapped
		/// before the call.
		/// </summary>
		static IntPtr n_GetBuilder_Lcom_telvavo_cameraview_engine_action_Action_ (IntPtr jnienv, IntPtr native__this, IntPtr native_action)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var action = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IAction> (native_action, JniHandleOwnership.DoNotTransfer);
			// JNIEnv.ToLocalJniHandle gives Java its own local reference to the returned Builder,
			// separate from the reference the managed wrapper holds.
			return JNIEnv.ToLocalJniHandle (__this.GetBuilder (action));
		}

		/// <summary>
		/// Returns whichever Builder the Java method gives for the action. The Builder is not
		/// created here.
		/// </summary>
		[Register ("getBuilder", "(Lcom/telvavo/cameraview/engine/action/Action;)Landroid/hardware/camera2/CaptureRequest$Builder;", "GetGetBuilder_Lcom_telvavo_cameraview_engine_action_Action_Handler")]
		public virtual unsafe global::Android.Hardware.Camera2.CaptureRequest.Builder GetBuilder (global::Com.Telvavo.Cameraview.Engine.Action.IAction action)
		{
			const string __id = "getBuilder.(Lcom/telvavo/cameraview/engine/action/Action;)Landroid/hardware/camera2/CaptureRequest$Builder;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Same cast rule as the other IAction parameters: the implementation must derive
				// from Java.Lang.Object.
				__args [0] = new JniArgumentValue ((action == null) ? IntPtr.Zero : ((global::Java.Lang.Object) action).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// GetObject uses the existing managed peer if one is registered for this Java
				// object, otherwise it makes a wrapper. TransferLocalRef means the local reference
				// is consumed either way.
				return global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera2.CaptureRequest.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (action);
			}
		}

		/// <summary>
		/// Cache for getCharacteristics.
		/// </summary>
		static Delegate cb_getCharacteristics_Lcom_telvavo_cameraview_engine_action_Action_;

		static Delegate GetGetCharacteristics_Lcom_telvavo_cameraview_engine_action_Action_Handler ()
		{
			if (cb_getCharacteristics_Lcom_telvavo_cameraview_engine_action_Action_ == null)
				cb_getCharacteristics_Lcom_telvavo_cameraview_engine_action_Action_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_GetCharacteristics_Lcom_telvavo_cameraview_engine_action_Action_));
			return cb_getCharacteristics_Lcom_telvavo_cameraview_engine_action_Action_;
		}

		/// <summary>
		/// Wraps the action and returns the override's CameraCharacteristics as a fresh local
		/// reference.
		/// </summary>
		static IntPtr n_GetCharacteristics_Lcom_telvavo_cameraview_engine_action_Action_ (IntPtr jnienv, IntPtr native__this, IntPtr native_action)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var action = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IAction> (native_action, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetCharacteristics (action));
		}

		/// <summary>
		/// Forwards to Java and wraps the CameraCharacteristics it returns.
		/// </summary>
		[Register ("getCharacteristics", "(Lcom/telvavo/cameraview/engine/action/Action;)Landroid/hardware/camera2/CameraCharacteristics;", "GetGetCharacteristics_Lcom_telvavo_cameraview_engine_action_Action_Handler")]
		public virtual unsafe global::Android.Hardware.Camera2.CameraCharacteristics GetCharacteristics (global::Com.Telvavo.Cameraview.Engine.Action.IAction action)
		{
			const string __id = "getCharacteristics.(Lcom/telvavo/cameraview/engine/action/Action;)Landroid/hardware/camera2/CameraCharacteristics;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((action == null) ? IntPtr.Zero : ((global::Java.Lang.Object) action).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// A null result from Java comes back as null.
				return global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera2.CameraCharacteristics> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (action);
			}
		}

		/// <summary>
		/// Cache for getLastResult.
		/// </summary>
		static Delegate cb_getLastResult_Lcom_telvavo_cameraview_engine_action_Action_;

		static Delegate GetGetLastResult_Lcom_telvavo_cameraview_engine_action_Action_Handler ()
		{
			if (cb_getLastResult_Lcom_telvavo_cameraview_engine_action_Action_ == null)
				cb_getLastResult_Lcom_telvavo_cameraview_engine_action_Action_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_GetLastResult_Lcom_telvavo_cameraview_engine_action_Action_));
			return cb_getLastResult_Lcom_telvavo_cameraview_engine_action_Action_;
		}

		/// <summary>
		/// Same path as the getCharacteristics callback, with a TotalCaptureResult instead.
		/// </summary>
		static IntPtr n_GetLastResult_Lcom_telvavo_cameraview_engine_action_Action_ (IntPtr jnienv, IntPtr native__this, IntPtr native_action)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var action = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IAction> (native_action, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetLastResult (action));
		}

		/// <summary>
		/// Returns what the Java method reports for the action, wrapped as a TotalCaptureResult.
		/// </summary>
		[Register ("getLastResult", "(Lcom/telvavo/cameraview/engine/action/Action;)Landroid/hardware/camera2/TotalCaptureResult;", "GetGetLastResult_Lcom_telvavo_cameraview_engine_action_Action_Handler")]
		public virtual unsafe global::Android.Hardware.Camera2.TotalCaptureResult GetLastResult (global::Com.Telvavo.Cameraview.Engine.Action.IAction action)
		{
			const string __id = "getLastResult.(Lcom/telvavo/cameraview/engine/action/Action;)Landroid/hardware/camera2/TotalCaptureResult;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((action == null) ? IntPtr.Zero : ((global::Java.Lang.Object) action).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// A null result from Java becomes a null TotalCaptureResult, so callers must allow
				// for null.
				return global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera2.TotalCaptureResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (action);
			}
		}

		static Delegate cb_instantiateFrameManager_I;

		static Delegate GetInstantiateFrameManager_IHandler ()
		{
			if (cb_instantiateFrameManager_I == null)
				cb_instantiateFrameManager_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_L (n_InstantiateFrameManager_I));
			return cb_instantiateFrameManager_I;
		}

		/// <summary>
		/// poolSize reaches the override unchanged.
		/// </summary>
		static IntPtr n_InstantiateFrameManager_I (IntPtr jnienv, IntPtr native__this, int poolSize)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.InstantiateFrameManager (poolSize));
		}

		/// <summary>
		/// Overrides the base factory. Its only argument is an int, so there is no handle to keep
		/// alive and no try/finally.
		/// </summary>
		[Register ("instantiateFrameManager", "(I)Lcom/telvavo/cameraview/frame/FrameManager;", "GetInstantiateFrameManager_IHandler")]
		protected override unsafe global::Com.Telvavo.Cameraview.Frame.FrameManager InstantiateFrameManager (int poolSize)
		{
			const string __id = "instantiateFrameManager.(I)Lcom/telvavo/cameraview/frame/FrameManager;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (poolSize);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// The returned FrameManager wrapper takes ownership of the local reference.
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Frame.FrameManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cache for onImageAvailable, the ImageReader listener callback.
		/// </summary>
		static Delegate cb_onImageAvailable_Landroid_media_ImageReader_;

		static Delegate GetOnImageAvailable_Landroid_media_ImageReader_Handler ()
		{
			if (cb_onImageAvailable_Landroid_media_ImageReader_ == null)
				cb_onImageAvailable_Landroid_media_ImageReader_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnImageAvailable_Landroid_media_ImageReader_));
			return cb_onImageAvailable_Landroid_media_ImageReader_;
		}

		/// <summary>
		/// For a managed subclass that overrides OnImageAvailable, ImageReader's listener calls
		/// reach here through the Java method.
		/// </summary>
		static void n_OnImageAvailable_Landroid_media_ImageReader_ (IntPtr jnienv, IntPtr native__this, IntPtr native_reader)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The reader is wrapped as the platform ImageReader; it is the same Java object the
			// listener was called with.
			var reader = global::Java.Lang.Object.GetObject<global::Android.Media.ImageReader> (native_reader, JniHandleOwnership.DoNotTransfer);
			__this.OnImageAvailable (reader);
		}

		/// <summary>
		/// Public virtual because it implements ImageReader.IOnImageAvailableListener; the
		/// interface member and this class member map to the single Java method onImageAvailable.
		/// </summary>
		[Register ("onImageAvailable", "(Landroid/media/ImageReader;)V", "GetOnImageAvailable_Landroid_media_ImageReader_Handler")]
		public virtual unsafe void OnImageAvailable (global::Android.Media.ImageReader reader)
		{
			const string __id = "onImageAvailable.(Landroid/media/ImageReader;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((reader == null) ? IntPtr.Zero : reader.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (reader);
			}
		}

		/// <summary>
		/// Cache for onPreviewStreamSizeChanged.
		/// </summary>
		static Delegate cb_onPreviewStreamSizeChanged;

		static Delegate GetOnPreviewStreamSizeChangedHandler ()
		{
			if (cb_onPreviewStreamSizeChanged == null)
				cb_onPreviewStreamSizeChanged = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_OnPreviewStreamSizeChanged));
			return cb_onPreviewStreamSizeChanged;
		}

		/// <summary>
		/// No arguments: the override is only told that a change happened.
		/// </summary>
		static void n_OnPreviewStreamSizeChanged (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnPreviewStreamSizeChanged ();
		}

		/// <summary>
		/// Overrides a base member and forwards to the Java implementation.
		/// </summary>
		[Register ("onPreviewStreamSizeChanged", "()V", "GetOnPreviewStreamSizeChangedHandler")]
		protected override unsafe void OnPreviewStreamSizeChanged ()
		{
			const string __id = "onPreviewStreamSizeChanged.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Cache for onStartBind, the first of the members here that return a Task.
		/// </summary>
		static Delegate cb_onStartBind;

		static Delegate GetOnStartBindHandler ()
		{
			if (cb_onStartBind == null)
				cb_onStartBind = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_OnStartBind));
			return cb_onStartBind;
		}

		/// <summary>
		/// The override's Task is returned to Java as a new local reference.
		/// </summary>
		static IntPtr n_OnStartBind (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Local references returned from a native method are released by the JVM when the call
			// ends, so the handle needs no cleanup here.
			return JNIEnv.ToLocalJniHandle (__this.OnStartBind ());
		}

		/// <summary>
		/// Returns whatever Task the Java method produced, as a wrapper that owns the local
		/// reference.
		/// </summary>
		[Register ("onStartBind", "()Lcom/google/android/gms/tasks/Task;", "GetOnStartBindHandler")]
		protected override unsafe global::Android.Gms.Tasks.Task OnStartBind ()
		{
			const string __id = "onStartBind.()Lcom/google/android/gms/tasks/Task;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Android.Gms.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cache for onStartEngine.
		/// </summary>
		static Delegate cb_onStartEngine;

		static Delegate GetOnStartEngineHandler ()
		{
			if (cb_onStartEngine == null)
				cb_onStartEngine = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_OnStartEngine));
			return cb_onStartEngine;
		}

		/// <summary>
		/// Same Task-returning shape as onStartBind.
		/// </summary>
		static IntPtr n_OnStartEngine (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.OnStartEngine ());
		}

		/// <summary>
		/// Forwards to Java; the descriptor '()Lcom/google/android/gms/tasks/Task;' is shared by
		/// all six lifecycle members here.
		/// </summary>
		[Register ("onStartEngine", "()Lcom/google/android/gms/tasks/Task;", "GetOnStartEngineHandler")]
		protected override unsafe global::Android.Gms.Tasks.Task OnStartEngine ()
		{
			const string __id = "onStartEngine.()Lcom/google/android/gms/tasks/Task;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Android.Gms.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cache for onStartPreview.
		/// </summary>
		static Delegate cb_onStartPreview;

		static Delegate GetOnStartPreviewHandler ()
		{
			if (cb_onStartPreview == null)
				cb_onStartPreview = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_OnStartPreview));
			return cb_onStartPreview;
		}

		/// <summary>
		/// Returns the override's Task to Java.
		/// </summary>
		static IntPtr n_OnStartPreview (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.OnStartPreview ());
		}

		/// <summary>
		/// Returns the Task produced by the Java method.
		/// </summary>
		[Register ("onStartPreview", "()Lcom/google/android/gms/tasks/Task;", "GetOnStartPreviewHandler")]
		protected override unsafe global::Android.Gms.Tasks.Task OnStartPreview ()
		{
			const string __id = "onStartPreview.()Lcom/google/android/gms/tasks/Task;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Android.Gms.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cache for onStopBind.
		/// </summary>
		static Delegate cb_onStopBind;

		static Delegate GetOnStopBindHandler ()
		{
			if (cb_onStopBind == null)
				cb_onStopBind = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_OnStopBind));
			return cb_onStopBind;
		}

		/// <summary>
		/// Returns the override's Task to Java.
		/// </summary>
		static IntPtr n_OnStopBind (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.OnStopBind ());
		}

		/// <summary>
		/// Forwards to Java and wraps the Task it returns.
		/// </summary>
		[Register ("onStopBind", "()Lcom/google/android/gms/tasks/Task;", "GetOnStopBindHandler")]
		protected override unsafe global::Android.Gms.Tasks.Task OnStopBind ()
		{
			const string __id = "onStopBind.()Lcom/google/android/gms/tasks/Task;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Android.Gms.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cache for onStopEngine.
		/// </summary>
		static Delegate cb_onStopEngine;

		static Delegate GetOnStopEngineHandler ()
		{
			if (cb_onStopEngine == null)
				cb_onStopEngine = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_OnStopEngine));
			return cb_onStopEngine;
		}

		/// <summary>
		/// Returns the override's Task to Java.
		/// </summary>
		static IntPtr n_OnStopEngine (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.OnStopEngine ());
		}

		/// <summary>
		/// Forwards to Java and wraps the Task it returns.
		/// </summary>
		[Register ("onStopEngine", "()Lcom/google/android/gms/tasks/Task;", "GetOnStopEngineHandler")]
		protected override unsafe global::Android.Gms.Tasks.Task OnStopEngine ()
		{
			const string __id = "onStopEngine.()Lcom/google/android/gms/tasks/Task;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Android.Gms.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cache for onStopPreview.
		/// </summary>
		static Delegate cb_onStopPreview;

		static Delegate GetOnStopPreviewHandler ()
		{
			if (cb_onStopPreview == null)
				cb_onStopPreview = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_OnStopPreview));
			return cb_onStopPreview;
		}

		/// <summary>
		/// Returns the override's Task to Java.
		/// </summary>
		static IntPtr n_OnStopPreview (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.OnStopPreview ());
		}

		/// <summary>
		/// Forwards to Java and wraps the Task it returns.
		/// </summary>
		[Register ("onStopPreview", "()Lcom/google/android/gms/tasks/Task;", "GetOnStopPreviewHandler")]
		protected override unsafe global::Android.Gms.Tasks.Task OnStopPreview ()
		{
			const string __id = "onStopPreview.()Lcom/google/android/gms/tasks/Task;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Android.Gms.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cache for onTakePicture; the trailing Z marks its boolean parameter.
		/// </summary>
		static Delegate cb_onTakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_Z;

		static Delegate GetOnTakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_ZHandler ()
		{
			if (cb_onTakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_Z == null)
				cb_onTakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLZ_V (n_OnTakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_Z));
			return cb_onTakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_Z;
		}

		/// <summary>
		/// doMetering arrives already as a bool; only the stub needs wrapping, and a null stub from
		/// Java arrives as null.
		/// </summary>
		static void n_OnTakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_stub, bool doMetering)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var stub = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.PictureResult.Stub> (native_stub, JniHandleOwnership.DoNotTransfer);
			__this.OnTakePicture (stub, doMetering);
		}

		/// <summary>
		/// Overrides the base member. The stub is passed to Java as a handle to the same object, so
		/// values Java sets on it can be read from the managed wrapper afterwards.
		/// </summary>
		[Register ("onTakePicture", "(Lcom/telvavo/cameraview/PictureResult$Stub;Z)V", "GetOnTakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_ZHandler")]
		protected override unsafe void OnTakePicture (global::Com.Telvavo.Cameraview.PictureResult.Stub stub, bool doMetering)
		{
			const string __id = "onTakePicture.(Lcom/telvavo/cameraview/PictureResult$Stub;Z)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((stub == null) ? IntPtr.Zero : stub.Handle);
				// The boolean goes into the second slot by value, so only stub needs KeepAlive.
				__args [1] = new JniArgumentValue (doMetering);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (stub);
			}
		}

		/// <summary>
		/// Cache for onTakePictureSnapshot, which adds an AspectRatio to the onTakePicture
		/// parameters.
		/// </summary>
		static Delegate cb_onTakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_Z;

		static Delegate GetOnTakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_ZHandler ()
		{
			if (cb_onTakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_Z == null)
				cb_onTakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLLZ_V (n_OnTakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_Z));
			return cb_onTakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_Z;
		}

		/// <summary>
		/// Wraps both references and passes the boolean through.
		/// </summary>
		static void n_OnTakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_stub, IntPtr native_outputRatio, bool doMetering)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var stub = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.PictureResult.Stub> (native_stub, JniHandleOwnership.DoNotTransfer);
			var outputRatio = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.AspectRatio> (native_outputRatio, JniHandleOwnership.DoNotTransfer);
			__this.OnTakePictureSnapshot (stub, outputRatio, doMetering);
		}

		/// <summary>
		/// Three arguments: stub, output ratio and the metering flag.
		/// </summary>
		[Register ("onTakePictureSnapshot", "(Lcom/telvavo/cameraview/PictureResult$Stub;Lcom/telvavo/cameraview/size/AspectRatio;Z)V", "GetOnTakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_ZHandler")]
		protected override unsafe void OnTakePictureSnapshot (global::Com.Telvavo.Cameraview.PictureResult.Stub stub, global::Com.Telvavo.Cameraview.Size.AspectRatio outputRatio, bool doMetering)
		{
			const string __id = "onTakePictureSnapshot.(Lcom/telvavo/cameraview/PictureResult$Stub;Lcom/telvavo/cameraview/size/AspectRatio;Z)V";
			try {
				// Three slots in descriptor order; a different order would not match
				// '(…Stub;…AspectRatio;Z)V'.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((stub == null) ? IntPtr.Zero : stub.Handle);
				__args [1] = new JniArgumentValue ((outputRatio == null) ? IntPtr.Zero : outputRatio.Handle);
				__args [2] = new JniArgumentValue (doMetering);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (stub);
				global::System.GC.KeepAlive (outputRatio);
			}
		}

		/// <summary>
		/// Cache for onTakeVideo.
		/// </summary>
		static Delegate cb_onTakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_;

		static Delegate GetOnTakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_Handler ()
		{
			if (cb_onTakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_ == null)
				cb_onTakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnTakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_));
			return cb_onTakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_;
		}

		/// <summary>
		/// Wraps the VideoResult stub before calling the override.
		/// </summary>
		static void n_OnTakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_ (IntPtr jnienv, IntPtr native__this, IntPtr native_stub)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var stub = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.VideoResult.Stub> (native_stub, JniHandleOwnership.DoNotTransfer);
			__this.OnTakeVideo (stub);
		}

		/// <summary>
		/// Overrides the base member and forwards the stub to Java.
		/// </summary>
		[Register ("onTakeVideo", "(Lcom/telvavo/cameraview/VideoResult$Stub;)V", "GetOnTakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_Handler")]
		protected override unsafe void OnTakeVideo (global::Com.Telvavo.Cameraview.VideoResult.Stub stub)
		{
			const string __id = "onTakeVideo.(Lcom/telvavo/cameraview/VideoResult$Stub;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((stub == null) ? IntPtr.Zero : stub.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (stub);
			}
		}

		/// <summary>
		/// Cache for onTakeVideoSnapshot.
		/// </summary>
		static Delegate cb_onTakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_;

		static Delegate GetOnTakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_Handler ()
		{
			if (cb_onTakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_ == null)
				cb_onTakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_V (n_OnTakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_));
			return cb_onTakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_;
		}

		/// <summary>
		/// Wraps the stub and the aspect ratio; there is no metering flag here, unlike the picture
		/// snapshot.
		/// </summary>
		static void n_OnTakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_ (IntPtr jnienv, IntPtr native__this, IntPtr native_stub, IntPtr native_outputRatio)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var stub = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.VideoResult.Stub> (native_stub, JniHandleOwnership.DoNotTransfer);
			var outputRatio = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.AspectRatio> (native_outputRatio, JniHandleOwnership.DoNotTransfer);
			__this.OnTakeVideoSnapshot (stub, outputRatio);
		}

		/// <summary>
		/// Forwards the stub and ratio to Java.
		/// </summary>
		[Register ("onTakeVideoSnapshot", "(Lcom/telvavo/cameraview/VideoResult$Stub;Lcom/telvavo/cameraview/size/AspectRatio;)V", "GetOnTakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_Handler")]
		protected override unsafe void OnTakeVideoSnapshot (global::Com.Telvavo.Cameraview.VideoResult.Stub stub, global::Com.Telvavo.Cameraview.Size.AspectRatio outputRatio)
		{
			const string __id = "onTakeVideoSnapshot.(Lcom/telvavo/cameraview/VideoResult$Stub;Lcom/telvavo/cameraview/size/AspectRatio;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((stub == null) ? IntPtr.Zero : stub.Handle);
				// Null becomes Java null for either argument.
				__args [1] = new JniArgumentValue ((outputRatio == null) ? IntPtr.Zero : outputRatio.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (stub);
				global::System.GC.KeepAlive (outputRatio);
			}
		}

		/// <summary>
		/// Cache for removeAction.
		/// </summary>
		static Delegate cb_removeAction_Lcom_telvavo_cameraview_engine_action_Action_;

		static Delegate GetRemoveAction_Lcom_telvavo_cameraview_engine_action_Action_Handler ()
		{
			if (cb_removeAction_Lcom_telvavo_cameraview_engine_action_Action_ == null)
				cb_removeAction_Lcom_telvavo_cameraview_engine_action_Action_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_RemoveAction_Lcom_telvavo_cameraview_engine_action_Action_));
			return cb_removeAction_Lcom_telvavo_cameraview_engine_action_Action_;
		}

		/// <summary>
		/// Wraps the action and calls the override.
		/// </summary>
		static void n_RemoveAction_Lcom_telvavo_cameraview_engine_action_Action_ (IntPtr jnienv, IntPtr native__this, IntPtr native_action)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var action = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Action.IAction> (native_action, JniHandleOwnership.DoNotTransfer);
			__this.RemoveAction (action);
		}

		/// <summary>
		/// Counterpart of AddAction, forwarded to the same Java object.
		/// </summary>
		[Register ("removeAction", "(Lcom/telvavo/cameraview/engine/action/Action;)V", "GetRemoveAction_Lcom_telvavo_cameraview_engine_action_Action_Handler")]
		public virtual unsafe void RemoveAction (global::Com.Telvavo.Cameraview.Engine.Action.IAction action)
		{
			const string __id = "removeAction.(Lcom/telvavo/cameraview/engine/action/Action;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Same cast as in AddAction; a non-Java.Lang.Object implementation throws before
				// the Java call.
				__args [0] = new JniArgumentValue ((action == null) ? IntPtr.Zero : ((global::Java.Lang.Object) action).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (action);
			}
		}

		/// <summary>
		/// Cache for setExposureCorrection, whose descriptor holds a float, a float array, a PointF
		/// array and a boolean.
		/// </summary>
		static Delegate cb_setExposureCorrection_FarrayFarrayLandroid_graphics_PointF_Z;

		static Delegate GetSetExposureCorrection_FarrayFarrayLandroid_graphics_PointF_ZHandler ()
		{
			if (cb_setExposureCorrection_FarrayFarrayLandroid_graphics_PointF_Z == null)
				cb_setExposureCorrection_FarrayFarrayLandroid_graphics_PointF_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPFLLZ_V (n_SetExposureCorrection_FarrayFarrayLandroid_graphics_PointF_Z));
			return cb_setExposureCorrection_FarrayFarrayLandroid_graphics_PointF_Z;
		}

		static void n_SetExposureCorrection_FarrayFarrayLandroid_graphics_PointF_Z (IntPtr jnienv, IntPtr native__this, float EVvalue, IntPtr native_bounds, IntPtr native_points, bool notify)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// bounds is a primitive float array, read with GetArray and typeof(float); points is
			// an array of PointF wrappers.
			var bounds = (float[]) JNIEnv.GetArray (native_bounds, JniHandleOwnership.DoNotTransfer, typeof (float));
			var points = (global::Android.Graphics.PointF[]) JNIEnv.GetArray (native_points, JniHandleOwnership.DoNotTransfer, typeof (global::Android.Graphics.PointF));
			__this.SetExposureCorrection (EVvalue, bounds, points, notify);
			// After the override runs, each non-null managed array is copied back into its Java
			// array, so element changes are visible to the Java caller.
			if (bounds != null)
				JNIEnv.CopyArray (bounds, native_bounds);
			if (points != null)
				JNIEnv.CopyArray<global::Android.Graphics.PointF> (points, native_points);
		}

		/// <summary>
		/// Overrides the base setter; both arrays go to Java as copies and are copied back after
		/// the call.
		/// </summary>
		[Register ("setExposureCorrection", "(F[F[Landroid/graphics/PointF;Z)V", "GetSetExposureCorrection_FarrayFarrayLandroid_graphics_PointF_ZHandler")]
		public override unsafe void SetExposureCorrection (float EVvalue, float[] bounds, global::Android.Graphics.PointF[] points, bool notify)
		{
			const string __id = "setExposureCorrection.(F[F[Landroid/graphics/PointF;Z)V";
			// Builds a Java float[] from bounds and, on the next line, a Java object array from
			// points; each is a local reference deleted in the finally block.
			IntPtr native_bounds = JNIEnv.NewArray (bounds);
			IntPtr native_points = JNIEnv.NewArray<global::Android.Graphics.PointF> (points);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (EVvalue);
				__args [1] = new JniArgumentValue (native_bounds);
				__args [2] = new JniArgumentValue (native_points);
				__args [3] = new JniArgumentValue (notify);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Copies back what Java wrote into its float[], then deletes that local reference;
				// a null bounds skips both steps.
				if (bounds != null) {
					JNIEnv.CopyArray (native_bounds, bounds);
					JNIEnv.DeleteLocalRef (native_bounds);
				}
				// Same write-back and cleanup for the PointF array.
				if (points != null) {
					JNIEnv.CopyArray<global::Android.Graphics.PointF> (native_points, points);
					JNIEnv.DeleteLocalRef (native_points);
				}
				global::System.GC.KeepAlive (bounds);
				global::System.GC.KeepAlive (points);
			}
		}

		/// <summary>
		/// Cache for setFlash.
		/// </summary>
		static Delegate cb_setFlash_Lcom_telvavo_cameraview_controls_Flash_;

		static Delegate GetSetFlash_Lcom_telvavo_cameraview_controls_Flash_Handler ()
		{
			if (cb_setFlash_Lcom_telvavo_cameraview_controls_Flash_ == null)
				cb_setFlash_Lcom_telvavo_cameraview_controls_Flash_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetFlash_Lcom_telvavo_cameraview_controls_Flash_));
			return cb_setFlash_Lcom_telvavo_cameraview_controls_Flash_;
		}

		/// <summary>
		/// Wraps the Flash value and calls the override.
		/// </summary>
		static void n_SetFlash_Lcom_telvavo_cameraview_controls_Flash_ (IntPtr jnienv, IntPtr native__this, IntPtr native_flash)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var flash = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Flash> (native_flash, JniHandleOwnership.DoNotTransfer);
			__this.SetFlash (flash);
		}

		/// <summary>
		/// Forwards the Flash value to Java.
		/// </summary>
		[Register ("setFlash", "(Lcom/telvavo/cameraview/controls/Flash;)V", "GetSetFlash_Lcom_telvavo_cameraview_controls_Flash_Handler")]
		public override unsafe void SetFlash (global::Com.Telvavo.Cameraview.Controls.Flash flash)
		{
			const string __id = "setFlash.(Lcom/telvavo/cameraview/controls/Flash;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null becomes Java null.
				__args [0] = new JniArgumentValue ((flash == null) ? IntPtr.Zero : flash.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (flash);
			}
		}

		/// <summary>
		/// Cache for setFrameProcessingFormat.
		/// </summary>
		static Delegate cb_setFrameProcessingFormat_I;

		static Delegate GetSetFrameProcessingFormat_IHandler ()
		{
			if (cb_setFrameProcessingFormat_I == null)
				cb_setFrameProcessingFormat_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_SetFrameProcessingFormat_I));
			return cb_setFrameProcessingFormat_I;
		}

		/// <summary>
		/// The int format goes to the override unchanged.
		/// </summary>
		static void n_SetFrameProcessingFormat_I (IntPtr jnienv, IntPtr native__this, int format)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetFrameProcessingFormat (format);
		}

		/// <summary>
		/// The int is passed by value. Its meaning is defined by the Java side and is not checked
		/// here.
		/// </summary>
		[Register ("setFrameProcessingFormat", "(I)V", "GetSetFrameProcessingFormat_IHandler")]
		public override unsafe void SetFrameProcessingFormat (int format)
		{
			const string __id = "setFrameProcessingFormat.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (format);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setHasFrameProcessors.
		/// </summary>
		static Delegate cb_setHasFrameProcessors_Z;

		static Delegate GetSetHasFrameProcessors_ZHandler ()
		{
			if (cb_setHasFrameProcessors_Z == null)
				cb_setHasFrameProcessors_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_SetHasFrameProcessors_Z));
			return cb_setHasFrameProcessors_Z;
		}

		/// <summary>
		/// The boolean goes to the override unchanged.
		/// </summary>
		static void n_SetHasFrameProcessors_Z (IntPtr jnienv, IntPtr native__this, bool hasFrameProcessors)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetHasFrameProcessors (hasFrameProcessors);
		}

		/// <summary>
		/// No object arguments, so no try/finally is needed.
		/// </summary>
		[Register ("setHasFrameProcessors", "(Z)V", "GetSetHasFrameProcessors_ZHandler")]
		public override unsafe void SetHasFrameProcessors (bool hasFrameProcessors)
		{
			const string __id = "setHasFrameProcessors.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (hasFrameProcessors);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setHdr.
		/// </summary>
		static Delegate cb_setHdr_Lcom_telvavo_cameraview_controls_Hdr_;

		static Delegate GetSetHdr_Lcom_telvavo_cameraview_controls_Hdr_Handler ()
		{
			if (cb_setHdr_Lcom_telvavo_cameraview_controls_Hdr_ == null)
				cb_setHdr_Lcom_telvavo_cameraview_controls_Hdr_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetHdr_Lcom_telvavo_cameraview_controls_Hdr_));
			return cb_setHdr_Lcom_telvavo_cameraview_controls_Hdr_;
		}

		/// <summary>
		/// Wraps the Hdr value and calls the override.
		/// </summary>
		static void n_SetHdr_Lcom_telvavo_cameraview_controls_Hdr_ (IntPtr jnienv, IntPtr native__this, IntPtr native_hdr)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var hdr = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Hdr> (native_hdr, JniHandleOwnership.DoNotTransfer);
			__this.SetHdr (hdr);
		}

		/// <summary>
		/// Forwards the Hdr value to Java.
		/// </summary>
		[Register ("setHdr", "(Lcom/telvavo/cameraview/controls/Hdr;)V", "GetSetHdr_Lcom_telvavo_cameraview_controls_Hdr_Handler")]
		public override unsafe void SetHdr (global::Com.Telvavo.Cameraview.Controls.Hdr hdr)
		{
			const string __id = "setHdr.(Lcom/telvavo/cameraview/controls/Hdr;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((hdr == null) ? IntPtr.Zero : hdr.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (hdr);
			}
		}

		/// <summary>
		/// Cache for setLocation.
		/// </summary>
		static Delegate cb_setLocation_Landroid_location_Location_;

		static Delegate GetSetLocation_Landroid_location_Location_Handler ()
		{
			if (cb_setLocation_Landroid_location_Location_ == null)
				cb_setLocation_Landroid_location_Location_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetLocation_Landroid_location_Location_));
			return cb_setLocation_Landroid_location_Location_;
		}

		/// <summary>
		/// A null Location from Java reaches the override as null.
		/// </summary>
		static void n_SetLocation_Landroid_location_Location_ (IntPtr jnienv, IntPtr native__this, IntPtr native_location)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var location = global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (native_location, JniHandleOwnership.DoNotTransfer);
			__this.SetLocation (location);
		}

		/// <summary>
		/// Forwards the platform Location to Java; null becomes Java null.
		/// </summary>
		[Register ("setLocation", "(Landroid/location/Location;)V", "GetSetLocation_Landroid_location_Location_Handler")]
		public override unsafe void SetLocation (global::Android.Locations.Location location)
		{
			const string __id = "setLocation.(Landroid/location/Location;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((location == null) ? IntPtr.Zero : location.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (location);
			}
		}

		/// <summary>
		/// Cache for setPictureFormat.
		/// </summary>
		static Delegate cb_setPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_;

		static Delegate GetSetPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_Handler ()
		{
			if (cb_setPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_ == null)
				cb_setPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_));
			return cb_setPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_;
		}

		/// <summary>
		/// Wraps the PictureFormat value and calls the override.
		/// </summary>
		static void n_SetPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_ (IntPtr jnienv, IntPtr native__this, IntPtr native_pictureFormat)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var pictureFormat = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.PictureFormat> (native_pictureFormat, JniHandleOwnership.DoNotTransfer);
			__this.SetPictureFormat (pictureFormat);
		}

		/// <summary>
		/// Forwards the picture format to Java.
		/// </summary>
		[Register ("setPictureFormat", "(Lcom/telvavo/cameraview/controls/PictureFormat;)V", "GetSetPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_Handler")]
		public override unsafe void SetPictureFormat (global::Com.Telvavo.Cameraview.Controls.PictureFormat pictureFormat)
		{
			const string __id = "setPictureFormat.(Lcom/telvavo/cameraview/controls/PictureFormat;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((pictureFormat == null) ? IntPtr.Zero : pictureFormat.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (pictureFormat);
			}
		}

		/// <summary>
		/// Cache for setPlaySounds.
		/// </summary>
		static Delegate cb_setPlaySounds_Z;

		static Delegate GetSetPlaySounds_ZHandler ()
		{
			if (cb_setPlaySounds_Z == null)
				cb_setPlaySounds_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_SetPlaySounds_Z));
			return cb_setPlaySounds_Z;
		}

		/// <summary>
		/// The boolean goes to the override unchanged.
		/// </summary>
		static void n_SetPlaySounds_Z (IntPtr jnienv, IntPtr native__this, bool playSounds)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetPlaySounds (playSounds);
		}

		/// <summary>
		/// Passes the boolean by value; there is nothing to keep alive.
		/// </summary>
		[Register ("setPlaySounds", "(Z)V", "GetSetPlaySounds_ZHandler")]
		public override unsafe void SetPlaySounds (bool playSounds)
		{
			const string __id = "setPlaySounds.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (playSounds);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setPreviewFrameRate.
		/// </summary>
		static Delegate cb_setPreviewFrameRate_F;

		static Delegate GetSetPreviewFrameRate_FHandler ()
		{
			if (cb_setPreviewFrameRate_F == null)
				cb_setPreviewFrameRate_F = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPF_V (n_SetPreviewFrameRate_F));
			return cb_setPreviewFrameRate_F;
		}

		/// <summary>
		/// The float goes to the override unchanged.
		/// </summary>
		static void n_SetPreviewFrameRate_F (IntPtr jnienv, IntPtr native__this, float previewFrameRate)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetPreviewFrameRate (previewFrameRate);
		}

		/// <summary>
		/// Passes the float by value to Java.
		/// </summary>
		[Register ("setPreviewFrameRate", "(F)V", "GetSetPreviewFrameRate_FHandler")]
		public override unsafe void SetPreviewFrameRate (float previewFrameRate)
		{
			const string __id = "setPreviewFrameRate.(F)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (previewFrameRate);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for setWhiteBalance.
		/// </summary>
		static Delegate cb_setWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_;

		static Delegate GetSetWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_Handler ()
		{
			if (cb_setWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_ == null)
				cb_setWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_));
			return cb_setWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_;
		}

		/// <summary>
		/// Wraps the WhiteBalance value and calls the override.
		/// </summary>
		static void n_SetWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_ (IntPtr jnienv, IntPtr native__this, IntPtr native_whiteBalance)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var whiteBalance = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.WhiteBalance> (native_whiteBalance, JniHandleOwnership.DoNotTransfer);
			__this.SetWhiteBalance (whiteBalance);
		}

		/// <summary>
		/// Forwards the white balance value to Java.
		/// </summary>
		[Register ("setWhiteBalance", "(Lcom/telvavo/cameraview/controls/WhiteBalance;)V", "GetSetWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_Handler")]
		public override unsafe void SetWhiteBalance (global::Com.Telvavo.Cameraview.Controls.WhiteBalance whiteBalance)
		{
			const string __id = "setWhiteBalance.(Lcom/telvavo/cameraview/controls/WhiteBalance;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((whiteBalance == null) ? IntPtr.Zero : whiteBalance.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (whiteBalance);
			}
		}

		/// <summary>
		/// Cache for setZoom: a float, a PointF array and a boolean.
		/// </summary>
		static Delegate cb_setZoom_FarrayLandroid_graphics_PointF_Z;

		static Delegate GetSetZoom_FarrayLandroid_graphics_PointF_ZHandler ()
		{
			if (cb_setZoom_FarrayLandroid_graphics_PointF_Z == null)
				cb_setZoom_FarrayLandroid_graphics_PointF_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPFLZ_V (n_SetZoom_FarrayLandroid_graphics_PointF_Z));
			return cb_setZoom_FarrayLandroid_graphics_PointF_Z;
		}

		/// <summary>
		/// Builds a managed PointF[] from the Java array; a null array yields null and nothing is
		/// written back.
		/// </summary>
		static void n_SetZoom_FarrayLandroid_graphics_PointF_Z (IntPtr jnienv, IntPtr native__this, float zoom, IntPtr native_points, bool notify)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var points = (global::Android.Graphics.PointF[]) JNIEnv.GetArray (native_points, JniHandleOwnership.DoNotTransfer, typeof (global::Android.Graphics.PointF));
			// After the override returns, its changes to points are copied into the Java array.
			__this.SetZoom (zoom, points, notify);
			if (points != null)
				JNIEnv.CopyArray<global::Android.Graphics.PointF> (points, native_points);
		}

		/// <summary>
		/// Overrides the base setter, with the same array copy-in and copy-back as
		/// SetExposureCorrection but without the bounds array.
		/// </summary>
		[Register ("setZoom", "(F[Landroid/graphics/PointF;Z)V", "GetSetZoom_FarrayLandroid_graphics_PointF_ZHandler")]
		public override unsafe void SetZoom (float zoom, global::Android.Graphics.PointF[] points, bool notify)
		{
			const string __id = "setZoom.(F[Landroid/graphics/PointF;Z)V";
			// Local Java array built from points and deleted in the finally block.
			IntPtr native_points = JNIEnv.NewArray<global::Android.Graphics.PointF> (points);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (zoom);
				__args [1] = new JniArgumentValue (native_points);
				__args [2] = new JniArgumentValue (notify);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Copies Java's changes back into points, then deletes the local array reference.
				if (points != null) {
					JNIEnv.CopyArray<global::Android.Graphics.PointF> (native_points, points);
					JNIEnv.DeleteLocalRef (native_points);
				}
				global::System.GC.KeepAlive (points);
			}
		}

		/// <summary>
		/// Cache for startAutoFocus, which takes three object arguments.
		/// </summary>
		static Delegate cb_startAutoFocus_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_metering_MeteringRegions_Landroid_graphics_PointF_;

		static Delegate GetStartAutoFocus_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_metering_MeteringRegions_Landroid_graphics_PointF_Handler ()
		{
			if (cb_startAutoFocus_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_metering_MeteringRegions_Landroid_graphics_PointF_ == null)
				cb_startAutoFocus_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_metering_MeteringRegions_Landroid_graphics_PointF_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLLL_V (n_StartAutoFocus_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_metering_MeteringRegions_Landroid_graphics_PointF_));
			return cb_startAutoFocus_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_metering_MeteringRegions_Landroid_graphics_PointF_;
		}

		/// <summary>
		/// Each of the three references may be null from Java and is then passed to the override as
		/// null.
		/// </summary>
		static void n_StartAutoFocus_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_metering_MeteringRegions_Landroid_graphics_PointF_ (IntPtr jnienv, IntPtr native__this, IntPtr native_gesture, IntPtr native_regions, IntPtr native_legacyPoint)
		{
			var __this = global::Java.Lang.Object.GetObject<Camera2Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var gesture = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.Gesture> (native_gesture, JniHandleOwnership.DoNotTransfer);
			var regions = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Metering.MeteringRegions> (native_regions, JniHandleOwnership.DoNotTransfer);
			var legacyPoint = global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF> (native_legacyPoint, JniHandleOwnership.DoNotTransfer);
			__this.StartAutoFocus (gesture, regions, legacyPoint);
		}

		/// <summary>
		/// Forwards the gesture, the metering regions and the point to Java.
		/// </summary>
		[Register ("startAutoFocus", "(Lcom/telvavo/cameraview/gesture/Gesture;Lcom/telvavo/cameraview/metering/MeteringRegions;Landroid/graphics/PointF;)V", "GetStartAutoFocus_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_metering_MeteringRegions_Landroid_graphics_PointF_Handler")]
		public override unsafe void StartAutoFocus (global::Com.Telvavo.Cameraview.Gesture.Gesture gesture, global::Com.Telvavo.Cameraview.Metering.MeteringRegions regions, global::Android.Graphics.PointF legacyPoint)
		{
			const string __id = "startAutoFocus.(Lcom/telvavo/cameraview/gesture/Gesture;Lcom/telvavo/cameraview/metering/MeteringRegions;Landroid/graphics/PointF;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((gesture == null) ? IntPtr.Zero : gesture.Handle);
				__args [1] = new JniArgumentValue ((regions == null) ? IntPtr.Zero : regions.Handle);
				// All three handles go in descriptor order: gesture, regions, then the point.
				__args [2] = new JniArgumentValue ((legacyPoint == null) ? IntPtr.Zero : legacyPoint.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// All three arguments are kept alive until the Java call has returned.
				global::System.GC.KeepAlive (gesture);
				global::System.GC.KeepAlive (regions);
				global::System.GC.KeepAlive (legacyPoint);
			}
		}
	}
}
