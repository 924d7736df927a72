/*
 * Lets managed code use and subclass a Java camera-engine action class through JNI, as an abstract
 * class that implements IAction. Calls from managed code pack their arguments into stack-allocated
 * JNI argument slots and dispatch by a "name.signature" id through the shared _members table.
 * Calls from Java enter through static n_ methods, which find the managed peer and forward to the
 * overridable member; the Get…Handler methods named in each Register attribute create and cache
 * those delegates in the cb_ fields. Members whose Register connector is empty (State, Abort,
 * SetState, Start) invoke the Java implementation non-virtually and have no Java-to-managed path,
 * so managed subclasses cannot change them.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Engine.Action
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/class[@name='BaseAction']"
    [Register ("com/telvavo/cameraview/engine/action/BaseAction", DoNotGenerateAcw = true)]
    public abstract class BaseAction : Java.Lang.Object, IAction
    {
        /// <summary>
        /// Shared JNI lookup table for the Java class named in the Register attribute; every member
        /// below finds its Java method here by the id string it passes, so a mistyped id fails only
        /// when that member is first called.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/action/BaseAction", typeof (BaseAction));

        /// <summary>
        /// Delegate cache for the Java-to-managed path of getHolder. Each cb_ field starts null and
        /// is filled the first time its Get…Handler method runs; after that the same delegate is
        /// returned.
        /// </summary>
        static Delegate cb_getHolder;
        static Delegate cb_isCompleted;
        static Delegate cb_addCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_;
        static Delegate cb_onAbort_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
        static Delegate cb_onCaptureCompleted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_TotalCaptureResult_;
        static Delegate cb_onCaptureProgressed_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_CaptureResult_;
        static Delegate cb_onCaptureStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_;
        static Delegate cb_onCompleted_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
        static Delegate cb_onStart_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
        static Delegate cb_readCharacteristic_Landroid_hardware_camera2_CameraCharacteristics_Key_Ljava_lang_Object_;
        static Delegate cb_removeCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_;

        /// <summary>
        /// Holds the Java class's static constant so managed code can compare against it without a
        /// JNI call.
        /// </summary>
        public static class InterfaceConsts
        {
            // Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/class[@name='BaseAction']/field[@name='STATE_COMPLETED']"
            [Register ("STATE_COMPLETED")]
            public const int StateCompleted = 2147483647;
        }

        /// <summary>
        /// Raw JNI class handle of the Java class, read from the shared peer table rather than
        /// looked up again.
        /// </summary>
        internal static IntPtr class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Exposes the shared lookup table to the runtime; it is hidden from the debugger and
        /// editor because it is plumbing, not part of the action API.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Together with ThresholdType, tells the runtime which Java class and managed type this
        /// wrapper declares. The InvokeVirtual… calls use this to choose virtual or non-virtual
        /// dispatch, so a managed override that calls its base member reaches the Java code instead
        /// of calling itself again.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Managed type that pairs with ThresholdClass in the dispatch decision described above.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
        protected override Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps a Java object that already exists; transfer says whether this wrapper takes
        /// ownership of javaReference. The runtime uses it when handing Java-created instances to
        /// managed code.
        /// </summary>
        protected BaseAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Creates a new Java object for a managed instance. The base call starts with no handle,
        /// and the body then builds the Java peer.
        /// </summary>
        [Register (".ctor", "()V", "")]
        public unsafe BaseAction () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // JNI signature of the Java no-argument constructor.
            const string __id = "()V";

            // A handle is already present when the Java side created the object first and the
            // runtime is activating its managed peer; building a second Java object then would
            // orphan the first.
            if (Handle != IntPtr.Zero)
                return;

            // Passing GetType() rather than the declared class lets a managed subclass get an
            // instance of its own Java counterpart class, so Java calls reach its overrides.
            var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
            // The new local reference is handed to this wrapper, which becomes its owner; it must
            // be set before FinishCreateInstance runs, because that call needs a valid handle.
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            // Completes construction by running the Java constructor on the object that now backs
            // this wrapper.
            _members.InstanceMethods.FinishCreateInstance (__id, this, null);
        }

        /// <summary>
        /// Returned to the runtime when a managed subclass overrides Holder, so Java calls to
        /// getHolder are routed to n_GetHolder.
        /// </summary>
        static Delegate GetGetHolderHandler ()
        {
            if (cb_getHolder == null)
                cb_getHolder = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetHolder));
            return cb_getHolder;
        }

        /// <summary>
        /// Java-to-managed entry for getHolder: it resolves the managed peer without taking
        /// ownership of Java's reference, reads Holder, and returns a new local reference for Java
        /// to receive.
        /// </summary>
        static IntPtr n_GetHolder (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<BaseAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.Holder);
        }

        /// <summary>
        /// Overridable accessor for the holder the action works with; the default reads it from the
        /// Java implementation.
        /// </summary>
        protected virtual unsafe IActionHolder Holder {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/class[@name='BaseAction']/method[@name='getHolder' and count(parameter)=0]"
            [Register ("getHolder", "()Lcom/telvavo/cameraview/engine/action/ActionHolder;", "GetGetHolderHandler")]
            get {
                const string __id = "getHolder.()Lcom/telvavo/cameraview/engine/action/ActionHolder;";
                // Virtual dispatch, so a Java subclass that overrides getHolder is honoured as
                // well.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                // TransferLocalRef gives the returned local reference to the wrapper, which then
                // releases it, so it does not pile up in the JNI local table.
                return Java.Lang.Object.GetObject<IActionHolder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Routes Java calls to isCompleted to n_IsCompleted when a managed subclass overrides
        /// IsCompleted.
        /// </summary>
        static Delegate GetIsCompletedHandler ()
        {
            if (cb_isCompleted == null)
                cb_isCompleted = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsCompleted));
            return cb_isCompleted;
        }

        /// <summary>
        /// Java-to-managed entry for isCompleted; the managed result is returned as the JNI
        /// boolean.
        /// </summary>
        static bool n_IsCompleted (IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<BaseAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.IsCompleted;
        }

        /// <summary>
        /// Whether the action has finished, as decided by the Java implementation unless a subclass
        /// overrides it.
        /// </summary>
        public virtual unsafe bool IsCompleted {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/class[@name='BaseAction']/method[@name='isCompleted' and count(parameter)=0]"
            [Register ("isCompleted", "()Z", "GetIsCompletedHandler")]
            get {
                const string __id = "isCompleted.()Z";
                return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
            }
        }

        /// <summary>
        /// Current state code of the action. It calls Java's getState directly, bypassing
        /// overrides; compare it with InterfaceConsts.StateCompleted for the completed state.
        /// </summary>
        public unsafe int State {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/class[@name='BaseAction']/method[@name='getState' and count(parameter)=0]"
            [Register ("getState", "()I", "")]
            get {
                const string __id = "getState.()I";
                return _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/class[@name='BaseAction']/method[@name='abort' and count(parameter)=1]"
        [Register ("abort", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)V", "")]
        public unsafe void Abort (IActionHolder holder)
        {
            // Abort has no callback path, so managed subclasses cannot intercept it; they react
            // through OnAbort.
            const string __id = "abort.(Lcom/telvavo/cameraview/engine/action/ActionHolder;)V";
            try {
                // One argument slot on the stack, which avoids a heap allocation on every call.
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null holder is sent to Java as null. A non-null holder must be a
                // Java.Lang.Object, or the cast throws InvalidCastException.
                __args [0] = new JniArgumentValue ((holder == null) ? IntPtr.Zero : ((Java.Lang.Object) holder).Handle);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
            } finally {
                // Keeps the managed wrapper reachable until the JNI call returns, so its Java
                // reference is not released while Java is still using it; it runs in finally, so
                // it holds on the exception path too.
                GC.KeepAlive (holder);
            }
        }

        /// <summary>
        /// Routes Java calls to addCallback to n_AddCallback… when a managed subclass overrides
        /// AddCallback.
        /// </summary>
        static Delegate GetAddCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_Handler ()
        {
            if (cb_addCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_ == null)
                cb_addCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_AddCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_));
            return cb_addCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_;
        }

        /// <summary>
        /// Java-to-managed entry for addCallback. Both the action and the callback are wrapped
        /// without taking ownership, because the references belong to the Java caller for the
        /// duration of the call.
        /// </summary>
        static void n_AddCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
        {
            var __this = Java.Lang.Object.GetObject<BaseAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var callback = Java.Lang.Object.GetObject<IActionCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
            __this.AddCallback (callback);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/class[@name='BaseAction']/method[@name='addCallback' and count(parameter)=1]"
        [Register ("addCallback", "(Lcom/telvavo/cameraview/engine/action/ActionCallback;)V", "GetAddCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_Handler")]
        public virtual unsafe void AddCallback (IActionCallback callback)
        {
            // Registers an IActionCallback with the action; a null callback is sent to Java as
            // null.
            const string __id = "addCallback.(Lcom/telvavo/cameraview/engine/action/ActionCallback;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((Java.Lang.Object) callback).Handle);
                // Virtual dispatch, so a Java or managed override of addCallback is the one that
                // runs.
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                GC.KeepAlive (callback);
            }
        }

        /// <summary>
        /// Routes Java calls to onAbort to n_OnAbort… when a managed subclass overrides OnAbort.
        /// </summary>
        static Delegate GetOnAbort_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler ()
        {
            if (cb_onAbort_Lcom_telvavo_cameraview_engine_action_ActionHolder_ == null)
                cb_onAbort_Lcom_telvavo_cameraview_engine_action_ActionHolder_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnAbort_Lcom_telvavo_cameraview_engine_action_ActionHolder_));
            return cb_onAbort_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
        }

        /// <summary>
        /// Java-to-managed entry for the abort hook; it unwraps the holder and calls the managed
        /// OnAbort.
        /// </summary>
        static void n_OnAbort_Lcom_telvavo_cameraview_engine_action_ActionHolder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_holder)
        {
            var __this = Java.Lang.Object.GetObject<BaseAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var holder = Java.Lang.Object.GetObject<IActionHolder> (native_holder, JniHandleOwnership.DoNotTransfer);
            __this.OnAbort (holder);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/class[@name='BaseAction']/method[@name='onAbort' and count(parameter)=1]"
        [Register ("onAbort", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)V", "GetOnAbort_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler")]
        protected virtual unsafe void OnAbort (IActionHolder holder)
        {
            // Protected hook a subclass overrides to react to abortion; the base version runs the
            // Java onAbort.
            const string __id = "onAbort.(Lcom/telvavo/cameraview/engine/action/ActionHolder;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((holder == null) ? IntPtr.Zero : ((Java.Lang.Object) holder).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                GC.KeepAlive (holder);
            }
        }

        /// <summary>
        /// Routes Java calls to onCaptureCompleted to n_OnCaptureCompleted… when a managed subclass
        /// overrides OnCaptureCompleted.
        /// </summary>
        static Delegate GetOnCaptureCompleted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_TotalCaptureResult_Handler ()
        {
            if (cb_onCaptureCompleted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_TotalCaptureResult_ == null)
                cb_onCaptureCompleted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_TotalCaptureResult_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLLL_V (n_OnCaptureCompleted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_TotalCaptureResult_));
            return cb_onCaptureCompleted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_TotalCaptureResult_;
        }

        /// <summary>
        /// Java-to-managed entry for a finished capture. It unwraps the holder, the request and the
        /// total result, then calls the managed override.
        /// </summary>
        static void n_OnCaptureCompleted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_TotalCaptureResult_ (IntPtr jnienv, IntPtr native__this, IntPtr native_holder, IntPtr native_request, IntPtr native_result)
        {
            var __this = Java.Lang.Object.GetObject<BaseAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var holder = Java.Lang.Object.GetObject<IActionHolder> (native_holder, JniHandleOwnership.DoNotTransfer);
            var request = Java.Lang.Object.GetObject<Android.Hardware.Camera2.CaptureRequest> (native_request, JniHandleOwnership.DoNotTransfer);
            // Unlike the progressed path, the result here is a TotalCaptureResult.
            var result = Java.Lang.Object.GetObject<Android.Hardware.Camera2.TotalCaptureResult> (native_result, JniHandleOwnership.DoNotTransfer);
            __this.OnCaptureCompleted (holder, request, result);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/class[@name='BaseAction']/method[@name='onCaptureCompleted' and count(parameter)=3]"
        [Register ("onCaptureCompleted", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;Landroid/hardware/camera2/CaptureRequest;Landroid/hardware/camera2/TotalCaptureResult;)V", "GetOnCaptureCompleted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_TotalCaptureResult_Handler")]
        public virtual unsafe void OnCaptureCompleted (IActionHolder holder, Android.Hardware.Camera2.CaptureRequest request, Android.Hardware.Camera2.TotalCaptureResult result)
        {
            // Passes a completed capture request and its total result to the action.
            const string __id = "onCaptureCompleted.(Lcom/telvavo/cameraview/engine/action/ActionHolder;Landroid/hardware/camera2/CaptureRequest;Landroid/hardware/camera2/TotalCaptureResult;)V";
            try {
                // Three slots, filled in the order of the JNI signature: holder, request, result.
                JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                __args [0] = new JniArgumentValue ((holder == null) ? IntPtr.Zero : ((Java.Lang.Object) holder).Handle);
                // A null request or result is sent as a Java null rather than failing on a managed
                // null reference.
                __args [1] = new JniArgumentValue ((request == null) ? IntPtr.Zero : request.Handle);
                __args [2] = new JniArgumentValue ((result == null) ? IntPtr.Zero : result.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // All three wrappers are kept alive, because each of their handles is inside the
                // argument slots until the call returns.
                GC.KeepAlive (holder);
                GC.KeepAlive (request);
                GC.KeepAlive (result);
            }
        }

        /// <summary>
        /// Routes Java calls to onCaptureProgressed to n_OnCaptureProgressed… when a managed
        /// subclass overrides OnCaptureProgressed.
        /// </summary>
        static Delegate GetOnCaptureProgressed_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_CaptureResult_Handler ()
        {
            if (cb_onCaptureProgressed_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_CaptureResult_ == null)
                cb_onCaptureProgressed_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_CaptureResult_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLLL_V (n_OnCaptureProgressed_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_CaptureResult_));
            return cb_onCaptureProgressed_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_CaptureResult_;
        }

        /// <summary>
        /// Java-to-managed entry for a partial capture result; it unwraps three arguments and
        /// forwards them.
        /// </summary>
        static void n_OnCaptureProgressed_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_CaptureResult_ (IntPtr jnienv, IntPtr native__this, IntPtr native_holder, IntPtr native_request, IntPtr native_result)
        {
            var __this = Java.Lang.Object.GetObject<BaseAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var holder = Java.Lang.Object.GetObject<IActionHolder> (native_holder, JniHandleOwnership.DoNotTransfer);
            var request = Java.Lang.Object.GetObject<Android.Hardware.Camera2.CaptureRequest> (native_request, JniHandleOwnership.DoNotTransfer);
            // A partial result arrives as a plain CaptureResult, not a TotalCaptureResult.
            var result = Java.Lang.Object.GetObject<Android.Hardware.Camera2.CaptureResult> (native_result, JniHandleOwnership.DoNotTransfer);
            __this.OnCaptureProgressed (holder, request, result);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/class[@name='BaseAction']/method[@name='onCaptureProgressed' and count(parameter)=3]"
        [Register ("onCaptureProgressed", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;Landroid/hardware/camera2/CaptureRequest;Landroid/hardware/camera2/CaptureResult;)V", "GetOnCaptureProgressed_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_CaptureResult_Handler")]
        public virtual unsafe void OnCaptureProgressed (IActionHolder holder, Android.Hardware.Camera2.CaptureRequest request, Android.Hardware.Camera2.CaptureResult result)
        {
            // Passes a request and its partial result to the action while the capture is still in
            // progress.
            const string __id = "onCaptureProgressed.(Lcom/telvavo/cameraview/engine/action/ActionHolder;Landroid/hardware/camera2/CaptureRequest;Landroid/hardware/camera2/CaptureResult;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                __args [0] = new JniArgumentValue ((holder == null) ? IntPtr.Zero : ((Java.Lang.Object) holder).Handle);
                __args [1] = new JniArgumentValue ((request == null) ? IntPtr.Zero : request.Handle);
                __args [2] = new JniArgumentValue ((result == null) ? IntPtr.Zero : result.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                GC.KeepAlive (holder);
                GC.KeepAlive (request);
                GC.KeepAlive (result);
            }
        }

        /// <summary>
        /// Routes Java calls to onCaptureStarted to n_OnCaptureStarted… when a managed subclass
        /// overrides OnCaptureStarted.
        /// </summary>
        static Delegate GetOnCaptureStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Handler ()
        {
            if (cb_onCaptureStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_ == null)
                cb_onCaptureStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_V (n_OnCaptureStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_));
            return cb_onCaptureStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_;
        }

        /// <summary>
        /// Java-to-managed entry for the start of a capture; it unwraps the holder and the request.
        /// </summary>
        static void n_OnCaptureStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_ (IntPtr jnienv, IntPtr native__this, IntPtr native_holder, IntPtr native_request)
        {
            var __this = Java.Lang.Object.GetObject<BaseAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var holder = Java.Lang.Object.GetObject<IActionHolder> (native_holder, JniHandleOwnership.DoNotTransfer);
            var request = Java.Lang.Object.GetObject<Android.Hardware.Camera2.CaptureRequest> (native_request, JniHandleOwnership.DoNotTransfer);
            __this.OnCaptureStarted (holder, request);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/class[@name='BaseAction']/method[@name='onCaptureStarted' and count(parameter)=2]"
        [Register ("onCaptureStarted", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;Landroid/hardware/camera2/CaptureRequest;)V", "GetOnCaptureStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Handler")]
        public virtual unsafe void OnCaptureStarted (IActionHolder holder, Android.Hardware.Camera2.CaptureRequest request)
        {
            // Tells the action that a capture for request has started; it has no result argument,
            // so it uses two slots.
            const string __id = "onCaptureStarted.(Lcom/telvavo/cameraview/engine/action/ActionHolder;Landroid/hardware/camera2/CaptureRequest;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue ((holder == null) ? IntPtr.Zero : ((Java.Lang.Object) holder).Handle);
                __args [1] = new JniArgumentValue ((request == null) ? IntPtr.Zero : request.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                GC.KeepAlive (holder);
                GC.KeepAlive (request);
            }
        }

        /// <summary>
        /// Routes Java calls to onCompleted to n_OnCompleted… when a managed subclass overrides
        /// OnCompleted.
        /// </summary>
        static Delegate GetOnCompleted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler ()
        {
            if (cb_onCompleted_Lcom_telvavo_cameraview_engine_action_ActionHolder_ == null)
                cb_onCompleted_Lcom_telvavo_cameraview_engine_action_ActionHolder_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnCompleted_Lcom_telvavo_cameraview_engine_action_ActionHolder_));
            return cb_onCompleted_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
        }

        /// <summary>
        /// Java-to-managed entry for the completion hook.
        /// </summary>
        static void n_OnCompleted_Lcom_telvavo_cameraview_engine_action_ActionHolder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_holder)
        {
            var __this = Java.Lang.Object.GetObject<BaseAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var holder = Java.Lang.Object.GetObject<IActionHolder> (native_holder, JniHandleOwnership.DoNotTransfer);
            __this.OnCompleted (holder);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/class[@name='BaseAction']/method[@name='onCompleted' and count(parameter)=1]"
        [Register ("onCompleted", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)V", "GetOnCompleted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler")]
        protected virtual unsafe void OnCompleted (IActionHolder holder)
        {
            // Protected hook a subclass overrides to react to completion; the base version runs
            // Java's onCompleted.
            const string __id = "onCompleted.(Lcom/telvavo/cameraview/engine/action/ActionHolder;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((holder == null) ? IntPtr.Zero : ((Java.Lang.Object) holder).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                GC.KeepAlive (holder);
            }
        }

        /// <summary>
        /// Routes Java calls to onStart to n_OnStart… when a managed subclass overrides OnStart.
        /// </summary>
        static Delegate GetOnStart_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler ()
        {
            if (cb_onStart_Lcom_telvavo_cameraview_engine_action_ActionHolder_ == null)
                cb_onStart_Lcom_telvavo_cameraview_engine_action_ActionHolder_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnStart_Lcom_telvavo_cameraview_engine_action_ActionHolder_));
            return cb_onStart_Lcom_telvavo_cameraview_engine_action_ActionHolder_;
        }

        /// <summary>
        /// Java-to-managed entry for the start hook.
        /// </summary>
        static void n_OnStart_Lcom_telvavo_cameraview_engine_action_ActionHolder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_holder)
        {
            var __this = Java.Lang.Object.GetObject<BaseAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var holder = Java.Lang.Object.GetObject<IActionHolder> (native_holder, JniHandleOwnership.DoNotTransfer);
            __this.OnStart (holder);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/class[@name='BaseAction']/method[@name='onStart' and count(parameter)=1]"
        [Register ("onStart", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)V", "GetOnStart_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler")]
        protected virtual unsafe void OnStart (IActionHolder holder)
        {
            // Protected hook a subclass overrides to begin its work once started; Start reaches it
            // through the Java code.
            const string __id = "onStart.(Lcom/telvavo/cameraview/engine/action/ActionHolder;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((holder == null) ? IntPtr.Zero : ((Java.Lang.Object) holder).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                GC.KeepAlive (holder);
            }
        }

        /// <summary>
        /// Routes Java calls to readCharacteristic to n_ReadCharacteristic… when a managed subclass
        /// overrides ReadCharacteristic.
        /// </summary>
        static Delegate GetReadCharacteristic_Landroid_hardware_camera2_CameraCharacteristics_Key_Ljava_lang_Object_Handler ()
        {
            if (cb_readCharacteristic_Landroid_hardware_camera2_CameraCharacteristics_Key_Ljava_lang_Object_ == null)
                cb_readCharacteristic_Landroid_hardware_camera2_CameraCharacteristics_Key_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_L (n_ReadCharacteristic_Landroid_hardware_camera2_CameraCharacteristics_Key_Ljava_lang_Object_));
            return cb_readCharacteristic_Landroid_hardware_camera2_CameraCharacteristics_Key_Ljava_lang_Object_;
        }

        /// <summary>
        /// Java-to-managed entry for reading a camera characteristic; the managed result is
        /// returned to Java as a new local reference.
        /// </summary>
        static IntPtr n_ReadCharacteristic_Landroid_hardware_camera2_CameraCharacteristics_Key_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key, IntPtr native_fallback)
        {
            var __this = Java.Lang.Object.GetObject<BaseAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var key = Java.Lang.Object.GetObject<Android.Hardware.Camera2.CameraCharacteristics.Key> (native_key, JniHandleOwnership.DoNotTransfer);
            // The fallback is wrapped as a plain Java.Lang.Object, because the Java type parameter
            // T reaches the bridge as Object.
            var fallback = Java.Lang.Object.GetObject<Java.Lang.Object> (native_fallback, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.ReadCharacteristic (key, fallback));
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/class[@name='BaseAction']/method[@name='readCharacteristic' and count(parameter)=2]"
        [Register ("readCharacteristic", "(Landroid/hardware/camera2/CameraCharacteristics$Key;Ljava/lang/Object;)Ljava/lang/Object;", "GetReadCharacteristic_Landroid_hardware_camera2_CameraCharacteristics_Key_Ljava_lang_Object_Handler")]
        [JavaTypeParameters (new string [] { "T" })]
        protected virtual unsafe Java.Lang.Object ReadCharacteristic (Android.Hardware.Camera2.CameraCharacteristics.Key key, Java.Lang.Object fallback)
        {
            // Reads a camera characteristic for key and returns fallback in its place when the
            // Java code chooses to. Callers get a Java.Lang.Object and must convert it to the
            // key's value type themselves.
            const string __id = "readCharacteristic.(Landroid/hardware/camera2/CameraCharacteristics$Key;Ljava/lang/Object;)Ljava/lang/Object;";
            // Unlike the other wrappers, fallback is turned into a fresh local reference, which
            // this method owns and must delete.
            IntPtr native_fallback = JNIEnv.ToLocalJniHandle (fallback);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                // A null key is sent to Java as null.
                __args [0] = new JniArgumentValue ((key == null) ? IntPtr.Zero : key.Handle);
                __args [1] = new JniArgumentValue (native_fallback);
                // Virtual dispatch, so overrides of readCharacteristic decide the value.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                // The wrapper takes ownership of the returned local reference and releases it.
                return Java.Lang.Object.GetObject<Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Deletes the fallback reference made above, on success or on an exception, so
                // repeated reads do not leak local references.
                JNIEnv.DeleteLocalRef (native_fallback);
                GC.KeepAlive (key);
                GC.KeepAlive (fallback);
            }
        }

        /// <summary>
        /// Routes Java calls to removeCallback to n_RemoveCallback… when a managed subclass
        /// overrides RemoveCallback.
        /// </summary>
        static Delegate GetRemoveCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_Handler ()
        {
            if (cb_removeCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_ == null)
                cb_removeCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_RemoveCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_));
            return cb_removeCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_;
        }

        /// <summary>
        /// Java-to-managed entry for removeCallback; the counterpart of the addCallback entry.
        /// </summary>
        static void n_RemoveCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
        {
            var __this = Java.Lang.Object.GetObject<BaseAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var callback = Java.Lang.Object.GetObject<IActionCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
            __this.RemoveCallback (callback);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/class[@name='BaseAction']/method[@name='removeCallback' and count(parameter)=1]"
        [Register ("removeCallback", "(Lcom/telvavo/cameraview/engine/action/ActionCallback;)V", "GetRemoveCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_Handler")]
        public virtual unsafe void RemoveCallback (IActionCallback callback)
        {
            // Unregisters a callback. The Java side gets the same Java object that the wrapper
            // holds, so the callback can be matched with the one passed to AddCallback.
            const string __id = "removeCallback.(Lcom/telvavo/cameraview/engine/action/ActionCallback;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((Java.Lang.Object) callback).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                GC.KeepAlive (callback);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/class[@name='BaseAction']/method[@name='setState' and count(parameter)=1]"
        [Register ("setState", "(I)V", "")]
        protected unsafe void SetState (int newState)
        {
            // Protected and non-virtual: a subclass changes the state only through the Java
            // setState, never by overriding it.
            const string __id = "setState.(I)V";
            // The int is passed by value, so there is no wrapper to keep alive and no try/finally
            // is needed.
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (newState);
            // The non-virtual call always runs the Java class's own setState, even if a Java
            // subclass overrides it.
            _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/class[@name='BaseAction']/method[@name='start' and count(parameter)=1]"
        [Register ("start", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)V", "")]
        public unsafe void Start (IActionHolder holder)
        {
            // Public entry point that starts the action for holder; it cannot be overridden, and
            // subclasses hook in through OnStart.
            const string __id = "start.(Lcom/telvavo/cameraview/engine/action/ActionHolder;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((holder == null) ? IntPtr.Zero : ((Java.Lang.Object) holder).Handle);
                // A non-virtual call to Java's start, which runs the Java implementation.
                _members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
            } finally {
                GC.KeepAlive (holder);
            }
        }
    }
}
