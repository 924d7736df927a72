/*
 * Bridges a Java camera engine built on Android's old Camera API into managed code, and lets a
 * managed subclass override its Java methods. Calls run both ways. Each managed virtual packs its
 * arguments into a stack-allocated JniArgumentValue array and calls the matching Java method
 * through the shared _members table. A call coming from Java into an override lands in a static n_
 * method, which finds the managed object for the raw handle and calls the virtual. Each n_ method
 * reaches the runtime as a delegate that its Get...Handler builds once and caches, while arrays
 * are copied across before a call and copied back after it.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Engine {
	/// <summary>
	/// The Register attribute ties this managed type to a Java class by its JNI path, and
	/// DoNotGenerateAcw stops any extra Java wrapper class from being produced for it. Besides
	/// extending the base engine, it implements the old Camera API's error and preview callbacks
	/// and the frame manager's buffer callback. An instance can therefore be handed directly to
	/// those APIs as the listener.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/telvavo/cameraview/engine/Camera1Engine", DoNotGenerateAcw=true)]
	public class Camera1Engine : global::Com.Telvavo.Cameraview.Engine.CameraBaseEngine, global::Android.Hardware.Camera.IErrorCallback, global::Android.Hardware.Camera.IPreviewCallback, global::Com.Telvavo.Cameraview.Frame.ByteBufferFrameManager.IBufferCallback {

		/// <summary>
		/// Hides the base class's class_ref. It returns the JNI class handle for this type, read
		/// from _members on each access rather than stored in its own field.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				// _members is a static readonly field, so it is initialized before any static
				// member of this type is used, and this read cannot see it unset.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns the static member table, so base-class code that asks for JniPeerMembers
		/// resolves Java methods against this class rather than the base class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Gives the runtime this binding's Java class handle. It comes from the same table as
		/// class_ref, so the two always agree.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:'this' argument does not satisfy 'DynamicallyAccessedMembersAttribute' in call to target method. The return value of the source method does not have matching annotations.", Justification = "Android Callable Wrapper preserves constructor")]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Gives the runtime the managed type registered in _members, which is Camera1Engine itself
		/// rather than the runtime type of the instance.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2091:'this' argument does not satisfy 'DynamicallyAccessedMembersAttribute' in call to target method. The parameter of method 'get_BindingManagerType()' does not have matching annotations.", Justification = "Android Callable Wrapper preserves constructor")]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists. transfer says whether the
		/// new wrapper takes over the given reference or only borrows it, and no Java constructor
		/// runs on this path.
		/// </summary>
		protected Camera1Engine (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// The JNI signature names the one Java constructor this calls: one CameraEngine$Callback
		/// argument and a void return.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Lcom/telvavo/cameraview/engine/CameraEngine\u0024Callback;)V", "")]
		public unsafe Camera1Engine (global::Com.Telvavo.Cameraview.Engine.CameraEngine.ICallback callback) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means this managed object is already bound to a Java object.
			// Returning here stops a second Java object from being created for the same managed
			// instance.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// The try/finally exists only so the callback wrapper stays reachable until
			// construction is over, even if the JNI calls throw.
			try {
				// Room for exactly one argument on the stack, so nothing has to be freed
				// afterwards.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null callback is sent as a zero handle, which Java receives as null. Otherwise
				// the callback's own Java handle is passed, with no copy made.
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// this.GetType() is passed so that a managed subclass can be told apart from this
				// class when the Java object is made.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/telvavo/cameraview/engine/CameraEngine$Callback;)V", this.GetType (), __args);
				// SetHandle binds the local reference from StartCreateInstance to this object and
				// takes it over. It runs before FinishCreateInstance, so the Java object is
				// already tied to this managed instance when construction completes.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes construction with the same signature and argument array as the start
				// call. These two must match.
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/telvavo/cameraview/engine/CameraEngine$Callback;)V", this, __args);
			} finally {
				// Keeps the callback wrapper from being collected while its handle may still be in
				// use by the Java constructor.
				global::System.GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// Cached delegate for calls that Java makes into a managed override of
		/// getFrameProcessingAvailableSizes. It stays null until the runtime first asks for the
		/// handler.
		/// </summary>
		static Delegate? cb_getFrameProcessingAvailableSizes;
#pragma warning disable 0169
		/// <summary>
		/// Named as the handler in the Register attribute on the property getter below. It builds
		/// the delegate on first use and returns the same one afterwards, so each registration
		/// reuses a single delegate.
		/// </summary>
		static Delegate GetGetFrameProcessingAvailableSizesHandler ()
		{
			if (cb_getFrameProcessingAvailableSizes == null)
				cb_getFrameProcessingAvailableSizes = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFrameProcessingAvailableSizes);
			return cb_getFrameProcessingAvailableSizes;
		}

		/// <summary>
		/// Java calls this with its JNI environment and its own object handle. The managed peer is
		/// looked up without taking ownership, its property is read, and the list comes back to
		/// Java as a new local reference. The ! operator assumes a peer is always found for the
		/// handle.
		/// </summary>
		static IntPtr n_GetFrameProcessingAvailableSizes (IntPtr jnienv, IntPtr native__this)
		{
			return global::Android.Runtime.JavaList<global::Com.Telvavo.Cameraview.Size.Size>.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.FrameProcessingAvailableSizes);
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads the sizes by calling the Java getter. The getter's Register attribute is what
		/// links an override of this property to the handler above.
		/// </summary>
		protected override unsafe global::System.Collections.Generic.IList<global::Com.Telvavo.Cameraview.Size.Size>? FrameProcessingAvailableSizes {
			[global::Android.Runtime.Register ("getFrameProcessingAvailableSizes", "()Ljava/util/List;", "GetGetFrameProcessingAvailableSizesHandler")]
			get {
				// The returned local reference is wrapped as a JavaList that takes ownership of it
				// (TransferLocalRef), so no separate DeleteLocalRef is needed here.
				return global::Android.Runtime.JavaList<global::Com.Telvavo.Cameraview.Size.Size>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod ("getFrameProcessingAvailableSizes.()Ljava/util/List;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls into an override of getPreviewStreamAvailableSizes. Like
		/// every cb_ field in this class, it is built once and then reused.
		/// </summary>
		static Delegate? cb_getPreviewStreamAvailableSizes;
#pragma warning disable 0169
		static Delegate GetGetPreviewStreamAvailableSizesHandler ()
		{
			if (cb_getPreviewStreamAvailableSizes == null)
				cb_getPreviewStreamAvailableSizes = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetPreviewStreamAvailableSizes);
			return cb_getPreviewStreamAvailableSizes;
		}

		/// <summary>
		/// Same path as the frame-processing sizes handler: look up the peer, read the
		/// preview-stream property, and hand the list back to Java as a local reference.
		/// </summary>
		static IntPtr n_GetPreviewStreamAvailableSizes (IntPtr jnienv, IntPtr native__this)
		{
			return global::Android.Runtime.JavaList<global::Com.Telvavo.Cameraview.Size.Size>.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.PreviewStreamAvailableSizes);
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads the preview stream sizes from the Java getter with no arguments, which is why null
		/// is passed in place of an argument array.
		/// </summary>
		protected override unsafe global::System.Collections.Generic.IList<global::Com.Telvavo.Cameraview.Size.Size>? PreviewStreamAvailableSizes {
			[global::Android.Runtime.Register ("getPreviewStreamAvailableSizes", "()Ljava/util/List;", "GetGetPreviewStreamAvailableSizesHandler")]
			get {
				return global::Android.Runtime.JavaList<global::Com.Telvavo.Cameraview.Size.Size>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod ("getPreviewStreamAvailableSizes.()Ljava/util/List;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_collectCameraInfo_Lcom_telvavo_cameraview_controls_Facing_;
#pragma warning disable 0169
		static Delegate GetCollectCameraInfo_Lcom_telvavo_cameraview_controls_Facing_Handler ()
		{
			if (cb_collectCameraInfo_Lcom_telvavo_cameraview_controls_Facing_ == null)
				cb_collectCameraInfo_Lcom_telvavo_cameraview_controls_Facing_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_CollectCameraInfo_Lcom_telvavo_cameraview_controls_Facing_);
			return cb_collectCameraInfo_Lcom_telvavo_cameraview_controls_Facing_;
		}

		/// <summary>
		/// The facing handle is turned into its managed wrapper without taking ownership, and it
		/// may be null if Java passed null. The managed boolean result goes back to Java as the JNI
		/// boolean.
		/// </summary>
		static bool n_CollectCameraInfo_Lcom_telvavo_cameraview_controls_Facing_ (IntPtr jnienv, IntPtr native__this, IntPtr native_facing)
		{
			global::Com.Telvavo.Cameraview.Engine.Camera1Engine __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.Controls.Facing? facing = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Facing> (native_facing, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.CollectCameraInfo (facing);
			return __ret;
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("collectCameraInfo", "(Lcom/telvavo/cameraview/controls/Facing;)Z", "GetCollectCameraInfo_Lcom_telvavo_cameraview_controls_Facing_Handler")]
		protected unsafe override bool CollectCameraInfo (global::Com.Telvavo.Cameraview.Controls.Facing? facing)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (facing is null ? IntPtr.Zero : ((global::Java.Lang.Object) facing).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("collectCameraInfo.(Lcom/telvavo/cameraview/controls/Facing;)Z", this, __args);
				return __rm;
			} finally {
				// Keeps facing alive until the Java call has returned, so its handle stays valid
				// while Java is using it.
				global::System.GC.KeepAlive (facing);
			}
		}

		static Delegate? cb_instantiateFrameManager_I;
#pragma warning disable 0169
		static Delegate GetInstantiateFrameManager_IHandler ()
		{
			if (cb_instantiateFrameManager_I == null)
				cb_instantiateFrameManager_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_InstantiateFrameManager_I);
			return cb_instantiateFrameManager_I;
		}

		/// <summary>
		/// poolSize arrives as a plain int and needs no conversion. The FrameManager returned by
		/// the managed override reaches Java as a new local reference, while the managed wrapper
		/// keeps its own.
		/// </summary>
		static IntPtr n_InstantiateFrameManager_I (IntPtr jnienv, IntPtr native__this, int poolSize)
		{
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.InstantiateFrameManager (poolSize));
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("instantiateFrameManager", "(I)Lcom/telvavo/cameraview/frame/FrameManager;", "GetInstantiateFrameManager_IHandler")]
		protected unsafe override global::Com.Telvavo.Cameraview.Frame.FrameManager? InstantiateFrameManager (int poolSize)
		{
			// The id joins the Java method name and its JNI signature: one int parameter and a
			// FrameManager result. The same key form is used for every call through _members.
			const string __id = "instantiateFrameManager.(I)Lcom/telvavo/cameraview/frame/FrameManager;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (poolSize);
			// GetObject takes over the returned local reference (TransferLocalRef). When Java
			// returns null the zero handle gives a null wrapper.
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Frame.FrameManager> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for Java calls into the buffer callback. This is the path the frame
		/// manager uses when it hands a byte buffer to this engine.
		/// </summary>
		static Delegate? cb_onBufferAvailable_arrayB;
#pragma warning disable 0169
		static Delegate GetOnBufferAvailable_arrayBHandler ()
		{
			if (cb_onBufferAvailable_arrayB == null)
				cb_onBufferAvailable_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnBufferAvailable_arrayB);
			return cb_onBufferAvailable_arrayB;
		}

		/// <summary>
		/// The Java byte array is copied into a new managed array, the managed method runs on that
		/// copy, and then the managed bytes are copied back into the Java array. Without the
		/// copy-back, bytes written by a managed override would never reach the Java caller.
		/// Because the buffer is copied twice per call, the cost grows with its length.
		/// </summary>
		static void n_OnBufferAvailable_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_buffer)
		{
			global::Com.Telvavo.Cameraview.Engine.Camera1Engine __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// DoNotTransfer: the array reference belongs to the Java caller, so this handler reads
			// it but never deletes it.
			byte[]? buffer = (byte[]?) global::Android.Runtime.JNIEnv.GetArray (native_buffer, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.OnBufferAvailable (buffer);
			if (buffer is not null)
				global::Android.Runtime.JNIEnv.CopyArray (buffer, native_buffer);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("onBufferAvailable", "([B)V", "GetOnBufferAvailable_arrayBHandler")]
		public virtual unsafe void OnBufferAvailable (byte[]? buffer)
		{
			IntPtr native_buffer = global::Android.Runtime.JNIEnv.NewArray (buffer);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_buffer);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onBufferAvailable.([B)V", this, __args);
			} finally {
				// The copy-back and delete are guarded so that a null buffer, for which no array
				// contents exist, skips both steps.
				if (buffer is not null) {
					// The copy-back must come before DeleteLocalRef, because the reference has to
					// be valid for the bytes to be read out of it.
					global::Android.Runtime.JNIEnv.CopyArray (native_buffer, buffer);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_buffer);
				}
				global::System.GC.KeepAlive (buffer);
			}
		}

		/// <summary>
		/// Cached delegate for the old Camera API error callback. The delegate is shaped for an int
		/// and an object argument.
		/// </summary>
		static Delegate? cb_onError_ILandroid_hardware_Camera_;
#pragma warning disable 0169
		static Delegate GetOnError_ILandroid_hardware_Camera_Handler ()
		{
			if (cb_onError_ILandroid_hardware_Camera_ == null)
				cb_onError_ILandroid_hardware_Camera_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_OnError_ILandroid_hardware_Camera_);
			return cb_onError_ILandroid_hardware_Camera_;
		}

		/// <summary>
		/// The runtime takes the error code as an int and the camera as a handle, and rebuilds both
		/// before calling the managed OnError.
		/// </summary>
		static void n_OnError_ILandroid_hardware_Camera_ (IntPtr jnienv, IntPtr native__this, int native_error, IntPtr native_camera)
		{
			global::Com.Telvavo.Cameraview.Engine.Camera1Engine __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The int is cast straight to CameraError with no range check. A code without a named
			// member still passes through as its raw number.
			global::Android.Hardware.CameraError error = (global::Android.Hardware.CameraError) native_error;
			global::Android.Hardware.Camera? camera = global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera> (native_camera, JniHandleOwnership.DoNotTransfer);
			__this.OnError (error, camera);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("onError", "(ILandroid/hardware/Camera;)V", "GetOnError_ILandroid_hardware_Camera_Handler")]
		public virtual unsafe void OnError ([global::Android.Runtime.GeneratedEnum] global::Android.Hardware.CameraError error, global::Android.Hardware.Camera? camera)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// The cast back to int undoes the enum mapping, so Java receives exactly the code
				// it would see for that error.
				__args [0] = new JniArgumentValue ((int) error);
				__args [1] = new JniArgumentValue (camera is null ? IntPtr.Zero : ((global::Java.Lang.Object) camera).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onError.(ILandroid/hardware/Camera;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (camera);
			}
		}

		/// <summary>
		/// Cached delegate for preview frames from the old Camera API. Each preview frame delivered
		/// to Java runs through this handler when a managed override exists.
		/// </summary>
		static Delegate? cb_onPreviewFrame_arrayBLandroid_hardware_Camera_;
#pragma warning disable 0169
		static Delegate GetOnPreviewFrame_arrayBLandroid_hardware_Camera_Handler ()
		{
			if (cb_onPreviewFrame_arrayBLandroid_hardware_Camera_ == null)
				cb_onPreviewFrame_arrayBLandroid_hardware_Camera_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnPreviewFrame_arrayBLandroid_hardware_Camera_);
			return cb_onPreviewFrame_arrayBLandroid_hardware_Camera_;
		}

		/// <summary>
		/// Same array round trip as the buffer handler. The frame bytes are copied into managed
		/// memory, the managed method runs with the camera wrapper, and the bytes are copied back
		/// into Java's array.
		/// </summary>
		static void n_OnPreviewFrame_arrayBLandroid_hardware_Camera_ (IntPtr jnienv, IntPtr native__this, IntPtr native_data, IntPtr native_camera)
		{
			global::Com.Telvavo.Cameraview.Engine.Camera1Engine __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The frame array stays owned by Java (DoNotTransfer). Only the managed copy made here
			// is new.
			byte[]? data = (byte[]?) global::Android.Runtime.JNIEnv.GetArray (native_data, JniHandleOwnership.DoNotTransfer, typeof (byte));
			global::Android.Hardware.Camera? camera = global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera> (native_camera, JniHandleOwnership.DoNotTransfer);
			__this.OnPreviewFrame (data, camera);
			if (data is not null)
				global::Android.Runtime.JNIEnv.CopyArray (data, native_data);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("onPreviewFrame", "([BLandroid/hardware/Camera;)V", "GetOnPreviewFrame_arrayBLandroid_hardware_Camera_Handler")]
		public virtual unsafe void OnPreviewFrame (byte[]? data, global::Android.Hardware.Camera? camera)
		{
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (camera is null ? IntPtr.Zero : ((global::Java.Lang.Object) camera).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onPreviewFrame.([BLandroid/hardware/Camera;)V", this, __args);
			} finally {
				// As with the buffer, the copy-back and delete happen only for a non-null data
				// array, and the copy comes before the reference is released.
				if (data is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				// Both managed arguments are kept alive until the Java call and the copy-back are
				// done.
				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (camera);
			}
		}

		/// <summary>
		/// Cached delegate for the no-argument size-change notification. Its shape takes only the
		/// environment and object handles.
		/// </summary>
		static Delegate? cb_onPreviewStreamSizeChanged;
#pragma warning disable 0169
		static Delegate GetOnPreviewStreamSizeChangedHandler ()
		{
			if (cb_onPreviewStreamSizeChanged == null)
				cb_onPreviewStreamSizeChanged = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnPreviewStreamSizeChanged);
			return cb_onPreviewStreamSizeChanged;
		}

		/// <summary>
		/// Has no arguments to convert. It only finds the managed peer and calls the override.
		/// </summary>
		static void n_OnPreviewStreamSizeChanged (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Telvavo.Cameraview.Engine.Camera1Engine __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnPreviewStreamSizeChanged ();
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("onPreviewStreamSizeChanged", "()V", "GetOnPreviewStreamSizeChangedHandler")]
		protected unsafe override void OnPreviewStreamSizeChanged ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("onPreviewStreamSizeChanged.()V", this, null);
		}

		/// <summary>
		/// Cached delegate for onStartBind, one of six lifecycle hooks that each return a Task.
		/// </summary>
		static Delegate? cb_onStartBind;
#pragma warning disable 0169
		static Delegate GetOnStartBindHandler ()
		{
			if (cb_onStartBind == null)
				cb_onStartBind = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_OnStartBind);
			return cb_onStartBind;
		}

		/// <summary>
		/// The Task from the managed override reaches Java as a new local reference. A null Task
		/// becomes a null Java result.
		/// </summary>
		static IntPtr n_OnStartBind (IntPtr jnienv, IntPtr native__this)
		{
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.OnStartBind ());
		}
#pragma warning restore 0169

		/// <summary>
		/// OnStartBind, OnStartEngine, OnStartPreview, OnStopBind, OnStopEngine and OnStopPreview
		/// share one shape. Each takes no argument, calls the Java method of the same name, and
		/// wraps the returned Gms Task.
		/// </summary>
		[global::Android.Runtime.Register ("onStartBind", "()Lcom/google/android/gms/tasks/Task;", "GetOnStartBindHandler")]
		protected unsafe override global::Android.Gms.Tasks.Task? OnStartBind ()
		{
			const string __id = "onStartBind.()Lcom/google/android/gms/tasks/Task;";
			// GetObject takes over the Task's local reference. A zero handle from Java yields
			// null, which the nullable return type allows.
			return global::Java.Lang.Object.GetObject<global::Android.Gms.Tasks.Task> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for onStartEngine. It is built the same way as the other lifecycle
		/// handlers.
		/// </summary>
		static Delegate? cb_onStartEngine;
#pragma warning disable 0169
		static Delegate GetOnStartEngineHandler ()
		{
			if (cb_onStartEngine == null)
				cb_onStartEngine = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_OnStartEngine);
			return cb_onStartEngine;
		}

		/// <summary>
		/// Same path as the bind handler: look up the peer, call its OnStartEngine, and return the
		/// Task to Java as a local reference.
		/// </summary>
		static IntPtr n_OnStartEngine (IntPtr jnienv, IntPtr native__this)
		{
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.OnStartEngine ());
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("onStartEngine", "()Lcom/google/android/gms/tasks/Task;", "GetOnStartEngineHandler")]
		protected unsafe override global::Android.Gms.Tasks.Task? OnStartEngine ()
		{
			const string __id = "onStartEngine.()Lcom/google/android/gms/tasks/Task;";
			// The id carries the method name and signature, so lookups in _members stay apart for
			// the six lifecycle methods that share this signature.
			return global::Java.Lang.Object.GetObject<global::Android.Gms.Tasks.Task> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for onStartPreview.
		/// </summary>
		static Delegate? cb_onStartPreview;
#pragma warning disable 0169
		static Delegate GetOnStartPreviewHandler ()
		{
			if (cb_onStartPreview == null)
				cb_onStartPreview = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_OnStartPreview);
			return cb_onStartPreview;
		}

		/// <summary>
		/// Returns the preview-start Task from a managed override to Java as a local reference.
		/// </summary>
		static IntPtr n_OnStartPreview (IntPtr jnienv, IntPtr native__this)
		{
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.OnStartPreview ());
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("onStartPreview", "()Lcom/google/android/gms/tasks/Task;", "GetOnStartPreviewHandler")]
		protected unsafe override global::Android.Gms.Tasks.Task? OnStartPreview ()
		{
			const string __id = "onStartPreview.()Lcom/google/android/gms/tasks/Task;";
			return global::Java.Lang.Object.GetObject<global::Android.Gms.Tasks.Task> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for onStopBind, the first of the three stop hooks.
		/// </summary>
		static Delegate? cb_onStopBind;
#pragma warning disable 0169
		static Delegate GetOnStopBindHandler ()
		{
			if (cb_onStopBind == null)
				cb_onStopBind = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_OnStopBind);
			return cb_onStopBind;
		}

		/// <summary>
		/// Returns the Task from the managed OnStopBind to Java, with the same ownership handling
		/// as the start hooks.
		/// </summary>
		static IntPtr n_OnStopBind (IntPtr jnienv, IntPtr native__this)
		{
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.OnStopBind ());
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("onStopBind", "()Lcom/google/android/gms/tasks/Task;", "GetOnStopBindHandler")]
		protected unsafe override global::Android.Gms.Tasks.Task? OnStopBind ()
		{
			const string __id = "onStopBind.()Lcom/google/android/gms/tasks/Task;";
			return global::Java.Lang.Object.GetObject<global::Android.Gms.Tasks.Task> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for onStopEngine.
		/// </summary>
		static Delegate? cb_onStopEngine;
#pragma warning disable 0169
		static Delegate GetOnStopEngineHandler ()
		{
			if (cb_onStopEngine == null)
				cb_onStopEngine = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_OnStopEngine);
			return cb_onStopEngine;
		}

		/// <summary>
		/// Hands the managed engine-stop Task back to Java as a local reference.
		/// </summary>
		static IntPtr n_OnStopEngine (IntPtr jnienv, IntPtr native__this)
		{
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.OnStopEngine ());
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("onStopEngine", "()Lcom/google/android/gms/tasks/Task;", "GetOnStopEngineHandler")]
		protected unsafe override global::Android.Gms.Tasks.Task? OnStopEngine ()
		{
			const string __id = "onStopEngine.()Lcom/google/android/gms/tasks/Task;";
			return global::Java.Lang.Object.GetObject<global::Android.Gms.Tasks.Task> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for onStopPreview, the last of the six lifecycle hooks.
		/// </summary>
		static Delegate? cb_onStopPreview;
#pragma warning disable 0169
		static Delegate GetOnStopPreviewHandler ()
		{
			if (cb_onStopPreview == null)
				cb_onStopPreview = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_OnStopPreview);
			return cb_onStopPreview;
		}

		/// <summary>
		/// Hands the managed preview-stop Task back to Java as a local reference.
		/// </summary>
		static IntPtr n_OnStopPreview (IntPtr jnienv, IntPtr native__this)
		{
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.OnStopPreview ());
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("onStopPreview", "()Lcom/google/android/gms/tasks/Task;", "GetOnStopPreviewHandler")]
		protected unsafe override global::Android.Gms.Tasks.Task? OnStopPreview ()
		{
			const string __id = "onStopPreview.()Lcom/google/android/gms/tasks/Task;";
			return global::Java.Lang.Object.GetObject<global::Android.Gms.Tasks.Task> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for the picture request. Its shape takes an object and a boolean,
		/// matching the stub and doMetering.
		/// </summary>
		static Delegate? cb_onTakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_Z;
#pragma warning disable 0169
		static Delegate GetOnTakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_ZHandler ()
		{
			if (cb_onTakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_Z == null)
				cb_onTakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZ_V) n_OnTakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_Z);
			return cb_onTakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_Z;
		}

		/// <summary>
		/// The stub is wrapped without taking ownership, and doMetering arrives already converted
		/// to a C# bool.
		/// </summary>
		static void n_OnTakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_stub, bool doMetering)
		{
			global::Com.Telvavo.Cameraview.Engine.Camera1Engine __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.PictureResult.Stub? stub = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.PictureResult.Stub> (native_stub, JniHandleOwnership.DoNotTransfer);
			__this.OnTakePicture (stub, doMetering);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends the picture stub by handle (zero when null) and doMetering as a JNI boolean. The
		/// call returns nothing, so any result is reported on the Java side.
		/// </summary>
		[global::Android.Runtime.Register ("onTakePicture", "(Lcom/telvavo/cameraview/PictureResult$Stub;Z)V", "GetOnTakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_ZHandler")]
		protected unsafe override void OnTakePicture (global::Com.Telvavo.Cameraview.PictureResult.Stub? stub, bool doMetering)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (stub is null ? IntPtr.Zero : stub.Handle);
				__args [1] = new JniArgumentValue (doMetering);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onTakePicture.(Lcom/telvavo/cameraview/PictureResult$Stub;Z)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (stub);
			}
		}

		/// <summary>
		/// Cached delegate for the picture snapshot request, which takes two objects and a boolean.
		/// </summary>
		static Delegate? cb_onTakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_Z;
#pragma warning disable 0169
		static Delegate GetOnTakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_ZHandler ()
		{
			if (cb_onTakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_Z == null)
				cb_onTakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLZ_V) n_OnTakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_Z);
			return cb_onTakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_Z;
		}

		/// <summary>
		/// Wraps the stub and the requested output ratio without taking ownership, and passes
		/// doMetering through unchanged.
		/// </summary>
		static void n_OnTakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_stub, IntPtr native_outputRatio, bool doMetering)
		{
			global::Com.Telvavo.Cameraview.Engine.Camera1Engine __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.PictureResult.Stub? stub = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.PictureResult.Stub> (native_stub, JniHandleOwnership.DoNotTransfer);
			global::Com.Telvavo.Cameraview.Size.AspectRatio? outputRatio = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.AspectRatio> (native_outputRatio, JniHandleOwnership.DoNotTransfer);
			__this.OnTakePictureSnapshot (stub, outputRatio, doMetering);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("onTakePictureSnapshot", "(Lcom/telvavo/cameraview/PictureResult$Stub;Lcom/telvavo/cameraview/size/AspectRatio;Z)V", "GetOnTakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_ZHandler")]
		protected unsafe override void OnTakePictureSnapshot (global::Com.Telvavo.Cameraview.PictureResult.Stub? stub, global::Com.Telvavo.Cameraview.Size.AspectRatio? outputRatio, bool doMetering)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (stub is null ? IntPtr.Zero : stub.Handle);
				__args [1] = new JniArgumentValue (outputRatio is null ? IntPtr.Zero : ((global::Java.Lang.Object) outputRatio).Handle);
				__args [2] = new JniArgumentValue (doMetering);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onTakePictureSnapshot.(Lcom/telvavo/cameraview/PictureResult$Stub;Lcom/telvavo/cameraview/size/AspectRatio;Z)V", this, __args);
			} finally {
				// Both object arguments are kept alive until the Java call returns.
				global::System.GC.KeepAlive (stub);
				global::System.GC.KeepAlive (outputRatio);
			}
		}

		/// <summary>
		/// Cached delegate for the video request, which takes a single object argument.
		/// </summary>
		static Delegate? cb_onTakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_;
#pragma warning disable 0169
		static Delegate GetOnTakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_Handler ()
		{
			if (cb_onTakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_ == null)
				cb_onTakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnTakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_);
			return cb_onTakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_;
		}

		/// <summary>
		/// Turns the video stub handle into its wrapper and calls the managed OnTakeVideo.
		/// </summary>
		static void n_OnTakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_ (IntPtr jnienv, IntPtr native__this, IntPtr native_stub)
		{
			global::Com.Telvavo.Cameraview.Engine.Camera1Engine __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.VideoResult.Stub? stub = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.VideoResult.Stub> (native_stub, JniHandleOwnership.DoNotTransfer);
			__this.OnTakeVideo (stub);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("onTakeVideo", "(Lcom/telvavo/cameraview/VideoResult$Stub;)V", "GetOnTakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_Handler")]
		protected unsafe override void OnTakeVideo (global::Com.Telvavo.Cameraview.VideoResult.Stub? stub)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (stub is null ? IntPtr.Zero : stub.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onTakeVideo.(Lcom/telvavo/cameraview/VideoResult$Stub;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (stub);
			}
		}

		/// <summary>
		/// Cached delegate for the video snapshot request, which takes a stub and an output ratio.
		/// </summary>
		static Delegate? cb_onTakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_;
#pragma warning disable 0169
		static Delegate GetOnTakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_Handler ()
		{
			if (cb_onTakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_ == null)
				cb_onTakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnTakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_);
			return cb_onTakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_;
		}

		/// <summary>
		/// Wraps both handles without taking ownership before calling the managed override.
		/// </summary>
		static void n_OnTakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_ (IntPtr jnienv, IntPtr native__this, IntPtr native_stub, IntPtr native_outputRatio)
		{
			global::Com.Telvavo.Cameraview.Engine.Camera1Engine __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.VideoResult.Stub? stub = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.VideoResult.Stub> (native_stub, JniHandleOwnership.DoNotTransfer);
			global::Com.Telvavo.Cameraview.Size.AspectRatio? outputRatio = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.AspectRatio> (native_outputRatio, JniHandleOwnership.DoNotTransfer);
			__this.OnTakeVideoSnapshot (stub, outputRatio);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("onTakeVideoSnapshot", "(Lcom/telvavo/cameraview/VideoResult$Stub;Lcom/telvavo/cameraview/size/AspectRatio;)V", "GetOnTakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_Handler")]
		protected unsafe override void OnTakeVideoSnapshot (global::Com.Telvavo.Cameraview.VideoResult.Stub? stub, global::Com.Telvavo.Cameraview.Size.AspectRatio? outputRatio)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (stub is null ? IntPtr.Zero : stub.Handle);
				__args [1] = new JniArgumentValue (outputRatio is null ? IntPtr.Zero : ((global::Java.Lang.Object) outputRatio).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onTakeVideoSnapshot.(Lcom/telvavo/cameraview/VideoResult$Stub;Lcom/telvavo/cameraview/size/AspectRatio;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (stub);
				global::System.GC.KeepAlive (outputRatio);
			}
		}

		/// <summary>
		/// Cached delegate for exposure correction. Its shape takes a float, two arrays and a
		/// boolean.
		/// </summary>
		static Delegate? cb_setExposureCorrection_FarrayFarrayLandroid_graphics_PointF_Z;
#pragma warning disable 0169
		static Delegate GetSetExposureCorrection_FarrayFarrayLandroid_graphics_PointF_ZHandler ()
		{
			if (cb_setExposureCorrection_FarrayFarrayLandroid_graphics_PointF_Z == null)
				cb_setExposureCorrection_FarrayFarrayLandroid_graphics_PointF_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPFLLZ_V) n_SetExposureCorrection_FarrayFarrayLandroid_graphics_PointF_Z);
			return cb_setExposureCorrection_FarrayFarrayLandroid_graphics_PointF_Z;
		}

		/// <summary>
		/// The float and the boolean pass through directly. Both arrays are copied into managed
		/// arrays before the call and copied back after it, so changes a managed override makes to
		/// bounds or to the points reach the Java caller.
		/// </summary>
		static void n_SetExposureCorrection_FarrayFarrayLandroid_graphics_PointF_Z (IntPtr jnienv, IntPtr native__this, float EVvalue, IntPtr native_bounds, IntPtr native_points, bool notify)
		{
			global::Com.Telvavo.Cameraview.Engine.Camera1Engine __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			float[]? bounds = (float[]?) global::Android.Runtime.JNIEnv.GetArray (native_bounds, JniHandleOwnership.DoNotTransfer, typeof (float));
			// The ! operator asserts a non-null array for the non-nullable parameter type,
			// whatever GetArray returned.
			global::Android.Graphics.PointF[] points = (global::Android.Graphics.PointF[]?) global::Android.Runtime.JNIEnv.GetArray (native_points, JniHandleOwnership.DoNotTransfer, typeof (global::Android.Graphics.PointF))!;
			__this.SetExposureCorrection (EVvalue, bounds, points, notify);
			if (bounds is not null)
				global::Android.Runtime.JNIEnv.CopyArray (bounds, native_bounds);
			if (points is not null)
				global::Android.Runtime.JNIEnv.CopyArray (points, native_points);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("setExposureCorrection", "(F[F[Landroid/graphics/PointF;Z)V", "GetSetExposureCorrection_FarrayFarrayLandroid_graphics_PointF_ZHandler")]
		public unsafe override void SetExposureCorrection (float EVvalue, float[]? bounds, global::Android.Graphics.PointF[] points, bool notify)
		{
			// Both Java arrays are made before the try block, so the finally block can release
			// them whatever the call does.
			IntPtr native_bounds = global::Android.Runtime.JNIEnv.NewArray (bounds);
			IntPtr native_points = global::Android.Runtime.JNIEnv.NewArray (points);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (EVvalue);
				__args [1] = new JniArgumentValue (native_bounds);
				__args [2] = new JniArgumentValue (native_points);
				__args [3] = new JniArgumentValue (notify);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setExposureCorrection.(F[F[Landroid/graphics/PointF;Z)V", this, __args);
			} finally {
				// Each array is copied back and its local reference freed on its own, so a null
				// bounds array does not stop the points from being copied back.
				if (bounds is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_bounds, bounds);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_bounds);
				}
				if (points is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_points, points);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_points);
				}
				global::System.GC.KeepAlive (bounds);
				global::System.GC.KeepAlive (points);
			}
		}

		/// <summary>
		/// Cached delegate for the flash setter.
		/// </summary>
		static Delegate? cb_setFlash_Lcom_telvavo_cameraview_controls_Flash_;
#pragma warning disable 0169
		static Delegate GetSetFlash_Lcom_telvavo_cameraview_controls_Flash_Handler ()
		{
			if (cb_setFlash_Lcom_telvavo_cameraview_controls_Flash_ == null)
				cb_setFlash_Lcom_telvavo_cameraview_controls_Flash_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetFlash_Lcom_telvavo_cameraview_controls_Flash_);
			return cb_setFlash_Lcom_telvavo_cameraview_controls_Flash_;
		}

		/// <summary>
		/// Wraps the flash value without taking ownership and applies it through the managed
		/// override.
		/// </summary>
		static void n_SetFlash_Lcom_telvavo_cameraview_controls_Flash_ (IntPtr jnienv, IntPtr native__this, IntPtr native_flash)
		{
			global::Com.Telvavo.Cameraview.Engine.Camera1Engine __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.Controls.Flash? flash = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Flash> (native_flash, JniHandleOwnership.DoNotTransfer);
			__this.SetFlash (flash);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("setFlash", "(Lcom/telvavo/cameraview/controls/Flash;)V", "GetSetFlash_Lcom_telvavo_cameraview_controls_Flash_Handler")]
		public unsafe override void SetFlash (global::Com.Telvavo.Cameraview.Controls.Flash? flash)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (flash is null ? IntPtr.Zero : ((global::Java.Lang.Object) flash).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setFlash.(Lcom/telvavo/cameraview/controls/Flash;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (flash);
			}
		}

		/// <summary>
		/// Cached delegate for the frame processing format setter, which takes an int.
		/// </summary>
		static Delegate? cb_setFrameProcessingFormat_I;
#pragma warning disable 0169
		static Delegate GetSetFrameProcessingFormat_IHandler ()
		{
			if (cb_setFrameProcessingFormat_I == null)
				cb_setFrameProcessingFormat_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetFrameProcessingFormat_I);
			return cb_setFrameProcessingFormat_I;
		}

		/// <summary>
		/// The format is a plain int and passes through unconverted.
		/// </summary>
		static void n_SetFrameProcessingFormat_I (IntPtr jnienv, IntPtr native__this, int format)
		{
			global::Com.Telvavo.Cameraview.Engine.Camera1Engine __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetFrameProcessingFormat (format);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("setFrameProcessingFormat", "(I)V", "GetSetFrameProcessingFormat_IHandler")]
		public unsafe override void SetFrameProcessingFormat (int format)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (format);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setFrameProcessingFormat.(I)V", this, __args);
		}

		/// <summary>
		/// Cached delegate for the frame processors flag.
		/// </summary>
		static Delegate? cb_setHasFrameProcessors_Z;
#pragma warning disable 0169
		static Delegate GetSetHasFrameProcessors_ZHandler ()
		{
			if (cb_setHasFrameProcessors_Z == null)
				cb_setHasFrameProcessors_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetHasFrameProcessors_Z);
			return cb_setHasFrameProcessors_Z;
		}

		/// <summary>
		/// The JNI boolean arrives already converted to bool and is handed straight to the
		/// override.
		/// </summary>
		static void n_SetHasFrameProcessors_Z (IntPtr jnienv, IntPtr native__this, bool hasFrameProcessors)
		{
			global::Com.Telvavo.Cameraview.Engine.Camera1Engine __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetHasFrameProcessors (hasFrameProcessors);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("setHasFrameProcessors", "(Z)V", "GetSetHasFrameProcessors_ZHandler")]
		public unsafe override void SetHasFrameProcessors (bool hasFrameProcessors)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (hasFrameProcessors);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setHasFrameProcessors.(Z)V", this, __args);
		}

		/// <summary>
		/// Cached delegate for the HDR setter.
		/// </summary>
		static Delegate? cb_setHdr_Lcom_telvavo_cameraview_controls_Hdr_;
#pragma warning disable 0169
		static Delegate GetSetHdr_Lcom_telvavo_cameraview_controls_Hdr_Handler ()
		{
			if (cb_setHdr_Lcom_telvavo_cameraview_controls_Hdr_ == null)
				cb_setHdr_Lcom_telvavo_cameraview_controls_Hdr_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetHdr_Lcom_telvavo_cameraview_controls_Hdr_);
			return cb_setHdr_Lcom_telvavo_cameraview_controls_Hdr_;
		}

		/// <summary>
		/// Wraps the HDR value without taking ownership before calling the managed setter.
		/// </summary>
		static void n_SetHdr_Lcom_telvavo_cameraview_controls_Hdr_ (IntPtr jnienv, IntPtr native__this, IntPtr native_hdr)
		{
			global::Com.Telvavo.Cameraview.Engine.Camera1Engine __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.Controls.Hdr? hdr = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Hdr> (native_hdr, JniHandleOwnership.DoNotTransfer);
			__this.SetHdr (hdr);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("setHdr", "(Lcom/telvavo/cameraview/controls/Hdr;)V", "GetSetHdr_Lcom_telvavo_cameraview_controls_Hdr_Handler")]
		public unsafe override void SetHdr (global::Com.Telvavo.Cameraview.Controls.Hdr? hdr)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (hdr is null ? IntPtr.Zero : ((global::Java.Lang.Object) hdr).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setHdr.(Lcom/telvavo/cameraview/controls/Hdr;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (hdr);
			}
		}

		/// <summary>
		/// Cached delegate for the location setter.
		/// </summary>
		static Delegate? cb_setLocation_Landroid_location_Location_;
#pragma warning disable 0169
		static Delegate GetSetLocation_Landroid_location_Location_Handler ()
		{
			if (cb_setLocation_Landroid_location_Location_ == null)
				cb_setLocation_Landroid_location_Location_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetLocation_Landroid_location_Location_);
			return cb_setLocation_Landroid_location_Location_;
		}

		/// <summary>
		/// Wraps the Android Location without taking ownership. A null location stays null.
		/// </summary>
		static void n_SetLocation_Landroid_location_Location_ (IntPtr jnienv, IntPtr native__this, IntPtr native_location)
		{
			global::Com.Telvavo.Cameraview.Engine.Camera1Engine __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Locations.Location? location = global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (native_location, JniHandleOwnership.DoNotTransfer);
			__this.SetLocation (location);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("setLocation", "(Landroid/location/Location;)V", "GetSetLocation_Landroid_location_Location_Handler")]
		public unsafe override void SetLocation (global::Android.Locations.Location? location)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (location is null ? IntPtr.Zero : ((global::Java.Lang.Object) location).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setLocation.(Landroid/location/Location;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (location);
			}
		}

		/// <summary>
		/// Cached delegate for the picture format setter.
		/// </summary>
		static Delegate? cb_setPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_;
#pragma warning disable 0169
		static Delegate GetSetPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_Handler ()
		{
			if (cb_setPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_ == null)
				cb_setPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_);
			return cb_setPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_;
		}

		/// <summary>
		/// Wraps the picture format without taking ownership and calls the managed setter.
		/// </summary>
		static void n_SetPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_ (IntPtr jnienv, IntPtr native__this, IntPtr native_pictureFormat)
		{
			global::Com.Telvavo.Cameraview.Engine.Camera1Engine __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.Controls.PictureFormat? pictureFormat = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.PictureFormat> (native_pictureFormat, JniHandleOwnership.DoNotTransfer);
			__this.SetPictureFormat (pictureFormat);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("setPictureFormat", "(Lcom/telvavo/cameraview/controls/PictureFormat;)V", "GetSetPictureFormat_Lcom_telvavo_cameraview_controls_PictureFormat_Handler")]
		public unsafe override void SetPictureFormat (global::Com.Telvavo.Cameraview.Controls.PictureFormat? pictureFormat)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (pictureFormat is null ? IntPtr.Zero : ((global::Java.Lang.Object) pictureFormat).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setPictureFormat.(Lcom/telvavo/cameraview/controls/PictureFormat;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (pictureFormat);
			}
		}

		/// <summary>
		/// Cached delegate for the sound flag setter.
		/// </summary>
		static Delegate? cb_setPlaySounds_Z;
#pragma warning disable 0169
		static Delegate GetSetPlaySounds_ZHandler ()
		{
			if (cb_setPlaySounds_Z == null)
				cb_setPlaySounds_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetPlaySounds_Z);
			return cb_setPlaySounds_Z;
		}

		/// <summary>
		/// Forwards the bool with no conversion.
		/// </summary>
		static void n_SetPlaySounds_Z (IntPtr jnienv, IntPtr native__this, bool playSounds)
		{
			global::Com.Telvavo.Cameraview.Engine.Camera1Engine __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetPlaySounds (playSounds);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("setPlaySounds", "(Z)V", "GetSetPlaySounds_ZHandler")]
		public unsafe override void SetPlaySounds (bool playSounds)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (playSounds);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setPlaySounds.(Z)V", this, __args);
		}

		/// <summary>
		/// Cached delegate for the preview frame rate setter, which takes a float.
		/// </summary>
		static Delegate? cb_setPreviewFrameRate_F;
#pragma warning disable 0169
		static Delegate GetSetPreviewFrameRate_FHandler ()
		{
			if (cb_setPreviewFrameRate_F == null)
				cb_setPreviewFrameRate_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetPreviewFrameRate_F);
			return cb_setPreviewFrameRate_F;
		}

		/// <summary>
		/// The float passes through unchanged to the managed setter.
		/// </summary>
		static void n_SetPreviewFrameRate_F (IntPtr jnienv, IntPtr native__this, float previewFrameRate)
		{
			global::Com.Telvavo.Cameraview.Engine.Camera1Engine __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetPreviewFrameRate (previewFrameRate);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("setPreviewFrameRate", "(F)V", "GetSetPreviewFrameRate_FHandler")]
		public unsafe override void SetPreviewFrameRate (float previewFrameRate)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (previewFrameRate);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setPreviewFrameRate.(F)V", this, __args);
		}

		/// <summary>
		/// Cached delegate for the white balance setter.
		/// </summary>
		static Delegate? cb_setWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_;
#pragma warning disable 0169
		static Delegate GetSetWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_Handler ()
		{
			if (cb_setWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_ == null)
				cb_setWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_);
			return cb_setWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_;
		}

		/// <summary>
		/// Wraps the white balance value without taking ownership before calling the override.
		/// </summary>
		static void n_SetWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_ (IntPtr jnienv, IntPtr native__this, IntPtr native_whiteBalance)
		{
			global::Com.Telvavo.Cameraview.Engine.Camera1Engine __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.Controls.WhiteBalance? whiteBalance = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.WhiteBalance> (native_whiteBalance, JniHandleOwnership.DoNotTransfer);
			__this.SetWhiteBalance (whiteBalance);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("setWhiteBalance", "(Lcom/telvavo/cameraview/controls/WhiteBalance;)V", "GetSetWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_Handler")]
		public unsafe override void SetWhiteBalance (global::Com.Telvavo.Cameraview.Controls.WhiteBalance? whiteBalance)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (whiteBalance is null ? IntPtr.Zero : ((global::Java.Lang.Object) whiteBalance).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setWhiteBalance.(Lcom/telvavo/cameraview/controls/WhiteBalance;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (whiteBalance);
			}
		}

		/// <summary>
		/// Cached delegate for zoom. Its shape takes a float, one array and a boolean.
		/// </summary>
		static Delegate? cb_setZoom_FarrayLandroid_graphics_PointF_Z;
#pragma warning disable 0169
		static Delegate GetSetZoom_FarrayLandroid_graphics_PointF_ZHandler ()
		{
			if (cb_setZoom_FarrayLandroid_graphics_PointF_Z == null)
				cb_setZoom_FarrayLandroid_graphics_PointF_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPFLZ_V) n_SetZoom_FarrayLandroid_graphics_PointF_Z);
			return cb_setZoom_FarrayLandroid_graphics_PointF_Z;
		}

		/// <summary>
		/// The zoom float and the notify flag pass through directly. The points array takes the
		/// same copy-in and copy-back round trip as the exposure points.
		/// </summary>
		static void n_SetZoom_FarrayLandroid_graphics_PointF_Z (IntPtr jnienv, IntPtr native__this, float zoom, IntPtr native_points, bool notify)
		{
			global::Com.Telvavo.Cameraview.Engine.Camera1Engine __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Graphics.PointF[] points = (global::Android.Graphics.PointF[]?) global::Android.Runtime.JNIEnv.GetArray (native_points, JniHandleOwnership.DoNotTransfer, typeof (global::Android.Graphics.PointF))!;
			__this.SetZoom (zoom, points, notify);
			if (points is not null)
				global::Android.Runtime.JNIEnv.CopyArray (points, native_points);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("setZoom", "(F[Landroid/graphics/PointF;Z)V", "GetSetZoom_FarrayLandroid_graphics_PointF_ZHandler")]
		public unsafe override void SetZoom (float zoom, global::Android.Graphics.PointF[] points, bool notify)
		{
			IntPtr native_points = global::Android.Runtime.JNIEnv.NewArray (points);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (zoom);
				__args [1] = new JniArgumentValue (native_points);
				__args [2] = new JniArgumentValue (notify);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setZoom.(F[Landroid/graphics/PointF;Z)V", this, __args);
			} finally {
				// Copy-back and release are skipped when points is null, because no Java array
				// contents were made.
				if (points is not null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_points, points);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_points);
				}
				global::System.GC.KeepAlive (points);
			}
		}

		/// <summary>
		/// Cached delegate for starting auto focus, which takes three object arguments.
		/// </summary>
		static Delegate? cb_startAutoFocus_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_metering_MeteringRegions_Landroid_graphics_PointF_;
#pragma warning disable 0169
		static Delegate GetStartAutoFocus_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_metering_MeteringRegions_Landroid_graphics_PointF_Handler ()
		{
			if (cb_startAutoFocus_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_metering_MeteringRegions_Landroid_graphics_PointF_ == null)
				cb_startAutoFocus_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_metering_MeteringRegions_Landroid_graphics_PointF_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_StartAutoFocus_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_metering_MeteringRegions_Landroid_graphics_PointF_);
			return cb_startAutoFocus_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_metering_MeteringRegions_Landroid_graphics_PointF_;
		}

		/// <summary>
		/// Wraps the gesture, the metering regions and the legacy point without taking ownership.
		/// Any of them may be null when Java passed null.
		/// </summary>
		static void n_StartAutoFocus_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_metering_MeteringRegions_Landroid_graphics_PointF_ (IntPtr jnienv, IntPtr native__this, IntPtr native_gesture, IntPtr native_regions, IntPtr native_legacyPoint)
		{
			global::Com.Telvavo.Cameraview.Engine.Camera1Engine __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Camera1Engine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.Gesture.Gesture? gesture = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.Gesture> (native_gesture, JniHandleOwnership.DoNotTransfer);
			global::Com.Telvavo.Cameraview.Metering.MeteringRegions? regions = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Metering.MeteringRegions> (native_regions, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.PointF? legacyPoint = global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF> (native_legacyPoint, JniHandleOwnership.DoNotTransfer);
			__this.StartAutoFocus (gesture, regions, legacyPoint);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("startAutoFocus", "(Lcom/telvavo/cameraview/gesture/Gesture;Lcom/telvavo/cameraview/metering/MeteringRegions;Landroid/graphics/PointF;)V", "GetStartAutoFocus_Lcom_telvavo_cameraview_gesture_Gesture_Lcom_telvavo_cameraview_metering_MeteringRegions_Landroid_graphics_PointF_Handler")]
		public unsafe override void StartAutoFocus (global::Com.Telvavo.Cameraview.Gesture.Gesture? gesture, global::Com.Telvavo.Cameraview.Metering.MeteringRegions? regions, global::Android.Graphics.PointF? legacyPoint)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (gesture is null ? IntPtr.Zero : ((global::Java.Lang.Object) gesture).Handle);
				__args [1] = new JniArgumentValue (regions is null ? IntPtr.Zero : ((global::Java.Lang.Object) regions).Handle);
				__args [2] = new JniArgumentValue (legacyPoint is null ? IntPtr.Zero : ((global::Java.Lang.Object) legacyPoint).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("startAutoFocus.(Lcom/telvavo/cameraview/gesture/Gesture;Lcom/telvavo/cameraview/metering/MeteringRegions;Landroid/graphics/PointF;)V", this, __args);
			} finally {
				// All three arguments are kept alive until the Java call has returned.
				global::System.GC.KeepAlive (gesture);
				global::System.GC.KeepAlive (regions);
				global::System.GC.KeepAlive (legacyPoint);
			}
		}

		/// <summary>
		/// One member table per type, shared by every call in this class. The JNI class name must
		/// match the Register attribute on the class, or method lookups would target the wrong Java
		/// class. typeof(Camera1Engine) ties the table to this managed type.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/Camera1Engine", typeof (Camera1Engine));

	}
}
