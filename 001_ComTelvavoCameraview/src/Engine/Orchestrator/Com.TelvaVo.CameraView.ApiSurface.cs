/*
 * Lets managed code read a Java camera-state enum, drive a Java state orchestrator and build two
 * kinds of camera option objects, all through JNI. Each class keeps one static XAPeerMembers cache
 * that resolves "name.signature" keys to Java field and method IDs. Each member packs its
 * arguments into a stack-allocated JniArgumentValue array, calls through that cache and wraps the
 * returned local reference in a managed object. The orchestrator's members are virtual, so Java
 * calls on a managed subclass come back through cached n_ delegates to the override. Every public
 * constructor calls StartCreateInstance, then SetHandle, then FinishCreateInstance, in that order.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Engine.Orchestrator {
	/// <summary>
	/// Managed view of a Java enum. DoNotGenerateAcw means no Java wrapper class is produced for
	/// it. Together with the sealed class and the internal constructor, this means instances only
	/// ever wrap constants that already exist in Java.
	/// </summary>
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/orchestrator/CameraState", DoNotGenerateAcw=true)]
	public sealed class CameraState : global::Java.Lang.Enum {
		[global::Android.Runtime.Register ("BIND")]
		public static global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState Bind {
			get {
				// The key is the field name, a dot, then its JNI type descriptor; a mismatch in
				// either part makes the lookup fail at run time. TransferLocalRef gives the
				// returned local reference to the wrapper, so nothing is left to free here.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState> (_members.StaticFields.GetObjectValue ("BIND.Lcom/telvavo/cameraview/engine/orchestrator/CameraState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::Android.Runtime.Register ("ENGINE")]
		public static global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState Engine {
			get {
				// Same static-field read as Bind, keyed on the ENGINE constant; each access goes
				// to Java again rather than reading a managed copy.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState> (_members.StaticFields.GetObjectValue ("ENGINE.Lcom/telvavo/cameraview/engine/orchestrator/CameraState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::Android.Runtime.Register ("OFF")]
		public static global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState Off {
			get {
				// Same lookup as Bind for the OFF constant.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState> (_members.StaticFields.GetObjectValue ("OFF.Lcom/telvavo/cameraview/engine/orchestrator/CameraState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::Android.Runtime.Register ("PREVIEW")]
		public static global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState Preview {
			get {
				// Same lookup as Bind for the PREVIEW constant.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState> (_members.StaticFields.GetObjectValue ("PREVIEW.Lcom/telvavo/cameraview/engine/orchestrator/CameraState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <summary>
		/// Raw JNI class handle for this enum, resolved through the shared _members cache, for code
		/// that needs the jclass itself.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Base Java.Lang.Object members use this to resolve IDs against this exact Java class
			// rather than against java.lang.Enum.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// The runtime compares an instance's class with this handle when deciding between
			// virtual and non-virtual Java calls.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// Managed counterpart of ThresholdClass, compared against the runtime type of the
			// instance.
			get { return _members.ManagedPeerType; }
		}
		/// <summary>
		/// One cache per class, built once when the type initialises; every field, method and
		/// constructor lookup in this class goes through it.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/telvavo/cameraview/engine/orchestrator/CameraState", typeof (CameraState));
		/// <summary>
		/// Used only by the runtime to wrap an existing Java constant; transfer says whether this
		/// wrapper takes over the given reference.
		/// </summary>
		internal CameraState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.orchestrator']/class[@name='CameraState']/method[@name='isAtLeast' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.engine.orchestrator.CameraState']]"
		[global::Android.Runtime.Register ("isAtLeast", "(Lcom/telvavo/cameraview/engine/orchestrator/CameraState;)Z", "")]
		public unsafe bool IsAtLeast (global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState reference)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null argument is sent as a null jobject (IntPtr.Zero) instead of failing here,
				// so any null handling is left to the Java isAtLeast.
				__args [0] = new JniArgumentValue ((reference == null) ? IntPtr.Zero : ((global::Java.Lang.Object) reference).Handle);
				// The trailing Z in the descriptor marks a boolean return, which is why the
				// Boolean invoke variant is used and the result needs no unwrapping.
				var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod ("isAtLeast.(Lcom/telvavo/cameraview/engine/orchestrator/CameraState;)Z", this, __args);
				return __rm;
			} finally {
				// Keeps the argument's wrapper reachable until the Java call has returned, so a
				// finalizer cannot release its handle while Java still reads it.
				global::System.GC.KeepAlive (reference);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.orchestrator']/class[@name='CameraState']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/telvavo/cameraview/engine/orchestrator/CameraState;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState ValueOf (string name)
		{
			// NewString copies the managed string into a new Java string local reference, which
			// this method owns and must free.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// Calls the enum's static valueOf; a name that matches no constant makes the Java
				// side throw, and that exception surfaces from this call.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/telvavo/cameraview/engine/orchestrator/CameraState;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs whether or not valueOf threw, so the Java string never outlives the call.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.orchestrator']/class[@name='CameraState']/method[@name='values' and count(parameter)=0]"
		[global::Android.Runtime.Register ("values", "()[Lcom/telvavo/cameraview/engine/orchestrator/CameraState;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState[] Values ()
		{
			const string __id = "values.()[Lcom/telvavo/cameraview/engine/orchestrator/CameraState;";
			// GetArray takes ownership of the returned Java array reference and builds a managed
			// CameraState array with one wrapper per element, in the order Java's values() gives.
			return (global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState));
		}

	}
}

namespace Com.Telvavo.Cameraview.Engine.Orchestrator {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.engine.orchestrator']/class[@name='CameraStateOrchestrator']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/orchestrator/CameraStateOrchestrator", DoNotGenerateAcw=true)]
	public class CameraStateOrchestrator : global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraOrchestrator {

		/// <summary>
		/// The orchestrator wrapper is unsealed and its members are virtual, each tied by its
		/// Register attribute to a handler method. This lets a managed subclass override them and
		/// still be called when Java invokes them. This property returns the raw JNI class handle
		/// from the shared cache.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Points the base object machinery at this class's cache instead of the one for
			// CameraOrchestrator.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Compared with the instance's class to choose between virtual and non-virtual
			// dispatch in the invoke calls below.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// Managed type matched against GetType() for the same dispatch choice.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Per-class cache keyed by the JNI name; separate from CameraState's so IDs never mix
		/// between classes.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/orchestrator/CameraStateOrchestrator", typeof (CameraStateOrchestrator));

		/// <summary>
		/// Used by the runtime to wrap a Java orchestrator that already exists, for example one
		/// returned from Java.
		/// </summary>
		protected CameraStateOrchestrator (IntPtr javaReference, JniHandleOwnership transfer) : 
				base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.engine.orchestrator']/class[@name='CameraStateOrchestrator']/constructor[@name='CameraStateOrchestrator' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.engine.orchestrator.CameraOrchestrator.Callback']]"
		[global::Android.Runtime.Register (".ctor", "(Lcom/telvavo/cameraview/engine/orchestrator/CameraOrchestrator$Callback;)V", "")]
		public unsafe CameraStateOrchestrator (global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraOrchestrator.ICallback callback) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set when Java created the object first and the runtime is now
			// building its managed peer; returning here avoids creating a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The callback's handle, or a null jobject when callback is null.
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// Allocates the Java object for GetType(), so a managed subclass gets an instance
				// of its own Java type; the $ in the descriptor names the nested Callback type.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/telvavo/cameraview/engine/orchestrator/CameraOrchestrator$Callback;)V", GetType (), __args);
				// Registers the handle before the Java constructor runs, so any overridden method
				// the constructor calls can already be routed back to this instance.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor with the same descriptor and arguments as
				// StartCreateInstance; the two must match.
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/telvavo/cameraview/engine/orchestrator/CameraOrchestrator$Callback;)V", this, __args);
			} finally {
				// Keeps the callback wrapper alive until the Java constructor has finished with
				// it.
				global::System.GC.KeepAlive (callback);
			}
		}


		/// <summary>
		/// Cached delegate for the Java-to-managed path of getCurrentState; it stays null until the
		/// runtime first asks for it.
		/// </summary>
		static Delegate? cb_getCurrentState;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on CurrentState; the runtime calls it when it binds
		/// native methods for a managed subclass. JNINativeWrapper.CreateDelegate wraps
		/// n_GetCurrentState so that managed exceptions are handled at the JNI boundary.
		/// </summary>
		static Delegate GetGetCurrentStateHandler ()
		{
			if (cb_getCurrentState is null) {
				cb_getCurrentState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCurrentState);
			}
			return cb_getCurrentState;
		}

		static IntPtr n_GetCurrentState (IntPtr jnienv, IntPtr native__this)
		{
			// Entry point from Java. It finds the managed peer of native__this without taking
			// ownership, since that reference belongs to the JNI caller, then reads CurrentState
			// virtually so an override runs. ToLocalJniHandle hands Java a fresh local reference,
			// or null for a null result.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle ( global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraStateOrchestrator>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.CurrentState);
		}
#pragma warning restore 0169

		public virtual unsafe global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState CurrentState {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.orchestrator']/class[@name='CameraStateOrchestrator']/method[@name='getCurrentState' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getCurrentState", "()Lcom/telvavo/cameraview/engine/orchestrator/CameraState;", "GetGetCurrentStateHandler")]
			get {
				const string __id = "getCurrentState.()Lcom/telvavo/cameraview/engine/orchestrator/CameraState;";
				// Virtual dispatch is used when this object is exactly CameraStateOrchestrator;
				// otherwise a non-virtual call is made. That way an override calling
				// base.CurrentState reaches the Java implementation instead of looping back
				// through n_GetCurrentState.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The returned state reference is handed to the wrapper, so the caller has nothing
				// to free.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_hasPendingStateChange;
#pragma warning disable 0169
		/// <summary>
		/// Same lazy caching as GetGetCurrentStateHandler, keyed on hasPendingStateChange.
		/// </summary>
		static Delegate GetHasPendingStateChangeHandler ()
		{
			if (cb_hasPendingStateChange is null) {
				cb_hasPendingStateChange = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_HasPendingStateChange);
			}
			return cb_hasPendingStateChange;
		}

		static bool n_HasPendingStateChange (IntPtr jnienv, IntPtr native__this)
		{
			// A boolean crosses JNI as a plain value, so the override's result is returned
			// directly with no handle conversion.
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraStateOrchestrator>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.HasPendingStateChange;
		}
#pragma warning restore 0169

		public virtual unsafe bool HasPendingStateChange {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.orchestrator']/class[@name='CameraStateOrchestrator']/method[@name='hasPendingStateChange' and count(parameter)=0]"
			[global::Android.Runtime.Register ("hasPendingStateChange", "()Z", "GetHasPendingStateChangeHandler")]
			get {
				const string __id = "hasPendingStateChange.()Z";
				// Descriptor "()Z": no arguments, boolean result, read directly from the invoke
				// call.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		static Delegate? cb_getTargetState;
#pragma warning disable 0169
		/// <summary>
		/// Same lazy handler caching, for getTargetState.
		/// </summary>
		static Delegate GetGetTargetStateHandler ()
		{
			if (cb_getTargetState is null) {
				cb_getTargetState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTargetState);
			}
			return cb_getTargetState;
		}

		static IntPtr n_GetTargetState (IntPtr jnienv, IntPtr native__this)
		{
			// Same path as n_GetCurrentState: peer lookup without ownership, virtual read of
			// TargetState, and a new local reference back to Java.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle ( global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraStateOrchestrator>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.TargetState);
		}
#pragma warning restore 0169

		public virtual unsafe global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState TargetState {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.orchestrator']/class[@name='CameraStateOrchestrator']/method[@name='getTargetState' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getTargetState", "()Lcom/telvavo/cameraview/engine/orchestrator/CameraState;", "GetGetTargetStateHandler")]
			get {
				const string __id = "getTargetState.()Lcom/telvavo/cameraview/engine/orchestrator/CameraState;";
				// Same virtual-or-non-virtual dispatch rule as CurrentState, calling Java's
				// getTargetState.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_scheduleStateChange_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_ZLjava_util_concurrent_Callable_;
#pragma warning disable 0169
		/// <summary>
		/// The delegate type lists jnienv, this, both states, the boolean and the callable, in the
		/// descriptor's order, then the returned Task handle.
		/// </summary>
		static Delegate GetScheduleStateChange_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_ZLjava_util_concurrent_Callable_Handler ()
		{
			if (cb_scheduleStateChange_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_ZLjava_util_concurrent_Callable_ is null) {
				cb_scheduleStateChange_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_ZLjava_util_concurrent_Callable_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool, IntPtr, IntPtr>) n_ScheduleStateChange_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_ZLjava_util_concurrent_Callable_);
			}
			return cb_scheduleStateChange_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_ZLjava_util_concurrent_Callable_;
		}

		static IntPtr n_ScheduleStateChange_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_ZLjava_util_concurrent_Callable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_fromState, IntPtr native_toState, bool dispatchExceptions, IntPtr native_stateChange)
		{
			// Each object argument is wrapped without taking ownership; a null jobject becomes a
			// null wrapper, while dispatchExceptions arrives as a plain bool.
			global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraStateOrchestrator __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraStateOrchestrator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState? fromState = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState> (native_fromState, JniHandleOwnership.DoNotTransfer);
			global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState? toState = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState> (native_toState, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.Concurrent.ICallable? stateChange = global::Java.Lang.Object.GetObject<global::Java.Util.Concurrent.ICallable> (native_stateChange, JniHandleOwnership.DoNotTransfer);
			// The Task returned by the override is turned into a new local reference for Java.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.ScheduleStateChange (fromState, toState, dispatchExceptions, stateChange));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.orchestrator']/class[@name='CameraStateOrchestrator']/method[@name='scheduleStateChange' and count(parameter)=4 and parameter[1][@type='com.telvavo.cameraview.engine.orchestrator.CameraState'] and parameter[2][@type='com.telvavo.cameraview.engine.orchestrator.CameraState'] and parameter[3][@type='boolean'] and parameter[4][@type='java.util.concurrent.Callable&lt;T&gt;']]"
		[global::Android.Runtime.Register ("scheduleStateChange", "(Lcom/telvavo/cameraview/engine/orchestrator/CameraState;Lcom/telvavo/cameraview/engine/orchestrator/CameraState;ZLjava/util/concurrent/Callable;)Lcom/google/android/gms/tasks/Task;", "GetScheduleStateChange_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_ZLjava_util_concurrent_Callable_Handler")]
		[global::Java.Interop.JavaTypeParameters (new string [] { "T" })]
		public virtual unsafe global::Android.Gms.Tasks.Task ScheduleStateChange (global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState fromState, global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState toState, bool dispatchExceptions, global::Java.Util.Concurrent.ICallable stateChange)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				// Both states go across as handles or a null jobject, in the descriptor's order:
				// fromState, then toState.
				__args [0] = new JniArgumentValue ((fromState == null) ? IntPtr.Zero : ((global::Java.Lang.Object) fromState).Handle);
				__args [1] = new JniArgumentValue ((toState == null) ? IntPtr.Zero : ((global::Java.Lang.Object) toState).Handle);
				// Z in the descriptor: the flag is passed as a JNI boolean in third position.
				__args [2] = new JniArgumentValue (dispatchExceptions);
				// Java declares this method generic in T, as JavaTypeParameters records. JNI
				// descriptors erase the type, so the managed side sees an untyped ICallable and an
				// untyped Task.
				__args [3] = new JniArgumentValue ((stateChange == null) ? IntPtr.Zero : ((global::Java.Lang.Object) stateChange).Handle);
				const string __id = "scheduleStateChange.(Lcom/telvavo/cameraview/engine/orchestrator/CameraState;Lcom/telvavo/cameraview/engine/orchestrator/CameraState;ZLjava/util/concurrent/Callable;)Lcom/google/android/gms/tasks/Task;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned com.google.android.gms.tasks.Task and takes over its local
				// reference; the outcome of the scheduled change is read from that Task.
				return global::Java.Lang.Object.GetObject<global::Android.Gms.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (fromState);
				global::System.GC.KeepAlive (toState);
				// All three object arguments are kept alive until Java returns, whether or not the
				// call threw.
				global::System.GC.KeepAlive (stateChange);
			}
		}

		static Delegate? cb_scheduleStateful_Ljava_lang_String_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_Ljava_lang_Runnable_;
#pragma warning disable 0169
		/// <summary>
		/// Lazy handler for scheduleStateful, following the same pattern as the others.
		/// </summary>
		static Delegate GetScheduleStateful_Ljava_lang_String_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_Ljava_lang_Runnable_Handler ()
		{
			if (cb_scheduleStateful_Ljava_lang_String_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_Ljava_lang_Runnable_ is null) {
				cb_scheduleStateful_Ljava_lang_String_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_ScheduleStateful_Ljava_lang_String_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_Ljava_lang_Runnable_);
			}
			return cb_scheduleStateful_Ljava_lang_String_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_Ljava_lang_Runnable_;
		}

		static IntPtr n_ScheduleStateful_Ljava_lang_String_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_name, IntPtr native_atLeast, IntPtr native_job)
		{
			global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraStateOrchestrator __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraStateOrchestrator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// GetString copies the Java string into a managed string without freeing Java's
			// reference; a null jstring gives null.
			string? name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer);
			global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState? atLeast = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState> (native_atLeast, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable? job = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_job, JniHandleOwnership.DoNotTransfer);
			// The override's Task result goes back to Java as a fresh local reference.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.ScheduleStateful (name!, atLeast!, job!));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.orchestrator']/class[@name='CameraStateOrchestrator']/method[@name='scheduleStateful' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.telvavo.cameraview.engine.orchestrator.CameraState'] and parameter[3][@type='java.lang.Runnable']]"
		[global::Android.Runtime.Register ("scheduleStateful", "(Ljava/lang/String;Lcom/telvavo/cameraview/engine/orchestrator/CameraState;Ljava/lang/Runnable;)Lcom/google/android/gms/tasks/Task;", "GetScheduleStateful_Ljava_lang_String_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_Ljava_lang_Runnable_Handler")]
		public virtual unsafe global::Android.Gms.Tasks.Task ScheduleStateful (string name, global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState atLeast, global::Java.Lang.IRunnable job)
		{
			// The name becomes a new Java string that this method owns until the finally block
			// frees it.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_name);
				// The minimum state and the job go across as handles, or as a null jobject.
				__args [1] = new JniArgumentValue ((atLeast == null) ? IntPtr.Zero : ((global::Java.Lang.Object) atLeast).Handle);
				__args [2] = new JniArgumentValue ((job == null) ? IntPtr.Zero : ((global::Java.Lang.Object) job).Handle);
				const string __id = "scheduleStateful.(Ljava/lang/String;Lcom/telvavo/cameraview/engine/orchestrator/CameraState;Ljava/lang/Runnable;)Lcom/google/android/gms/tasks/Task;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Android.Gms.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The Java string is freed first; the two wrappers only need to stay reachable
				// until here.
				JNIEnv.DeleteLocalRef (native_name);
				global::System.GC.KeepAlive (atLeast);
				global::System.GC.KeepAlive (job);
			}
		}

		static Delegate? cb_scheduleStatefulDelayed_Ljava_lang_String_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_JLjava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetScheduleStatefulDelayed_Ljava_lang_String_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_JLjava_lang_Runnable_Handler ()
		{
			if (cb_scheduleStatefulDelayed_Ljava_lang_String_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_JLjava_lang_Runnable_ is null) {
				// Action rather than Func, because the Java method returns void (V) and nothing is
				// sent back.
				cb_scheduleStatefulDelayed_Ljava_lang_String_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_JLjava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, long, IntPtr>) n_ScheduleStatefulDelayed_Ljava_lang_String_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_JLjava_lang_Runnable_);
			}
			return cb_scheduleStatefulDelayed_Ljava_lang_String_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_JLjava_lang_Runnable_;
		}

		/// <summary>
		/// Wraps each argument without taking ownership and forwards the long delay unchanged to
		/// the virtual ScheduleStatefulDelayed.
		/// </summary>
		static void n_ScheduleStatefulDelayed_Ljava_lang_String_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_JLjava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_name, IntPtr native_atLeast, long delay, IntPtr native_job)
		{
			global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraStateOrchestrator __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraStateOrchestrator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer);
			global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState? atLeast = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState> (native_atLeast, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable? job = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_job, JniHandleOwnership.DoNotTransfer);
			__this.ScheduleStatefulDelayed (name!, atLeast!, delay, job!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.orchestrator']/class[@name='CameraStateOrchestrator']/method[@name='scheduleStatefulDelayed' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.telvavo.cameraview.engine.orchestrator.CameraState'] and parameter[3][@type='long'] and parameter[4][@type='java.lang.Runnable']]"
		[global::Android.Runtime.Register ("scheduleStatefulDelayed", "(Ljava/lang/String;Lcom/telvavo/cameraview/engine/orchestrator/CameraState;JLjava/lang/Runnable;)V", "GetScheduleStatefulDelayed_Ljava_lang_String_Lcom_telvavo_cameraview_engine_orchestrator_CameraState_JLjava_lang_Runnable_Handler")]
		public virtual unsafe void ScheduleStatefulDelayed (string name, global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraState atLeast, long delay, global::Java.Lang.IRunnable job)
		{
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_name);
				__args [1] = new JniArgumentValue ((atLeast == null) ? IntPtr.Zero : ((global::Java.Lang.Object) atLeast).Handle);
				// J in the descriptor: the delay crosses JNI as a 64-bit long; its unit is
				// whatever the Java method uses.
				__args [2] = new JniArgumentValue (delay);
				__args [3] = new JniArgumentValue ((job == null) ? IntPtr.Zero : ((global::Java.Lang.Object) job).Handle);
				const string __id = "scheduleStatefulDelayed.(Ljava/lang/String;Lcom/telvavo/cameraview/engine/orchestrator/CameraState;JLjava/lang/Runnable;)V";
				// The void call has no result to wrap; Java exceptions still surface here before
				// the finally block runs.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Frees the name string and keeps atLeast and job alive until the void call is
				// complete.
				JNIEnv.DeleteLocalRef (native_name);
				global::System.GC.KeepAlive (atLeast);
				global::System.GC.KeepAlive (job);
			}
		}

	}
}

namespace Com.Telvavo.Cameraview.Engine.Options {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.engine.options']/class[@name='Camera1Options']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/options/Camera1Options", DoNotGenerateAcw=true)]
	public class Camera1Options : global::Com.Telvavo.Cameraview.CameraOptions {

		/// <summary>
		/// Options wrapper built from the platform's older android.hardware.Camera parameters; this
		/// property returns its raw JNI class handle.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Resolves IDs against Camera1Options rather than the CameraOptions base class.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Cache for the Camera1Options Java class, shared by every instance.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/options/Camera1Options", typeof (Camera1Options));

		/// <summary>
		/// Wraps a Java options object that already exists.
		/// </summary>
		protected Camera1Options (IntPtr javaReference, JniHandleOwnership transfer) : 
				base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.engine.options']/class[@name='Camera1Options']/constructor[@name='Camera1Options' and count(parameter)=3 and parameter[1][@type='android.hardware.Camera.Parameters'] and parameter[2][@type='int'] and parameter[3][@type='boolean']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/hardware/Camera$Parameters;IZ)V", "")]
		public unsafe Camera1Options (global::Android.Hardware.Camera.Parameters? @params, int cameraId, bool flipSizes) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when the runtime has already attached a Java object to this peer.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// Parameters may be null, as the nullable type allows; a null passes as a null
				// jobject.
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object?) @params) == null ? IntPtr.Zero : ((global::Java.Lang.Object) @params).Handle);
				__args [1] = new JniArgumentValue (cameraId);
				__args [2] = new JniArgumentValue (flipSizes);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/hardware/Camera$Parameters;IZ)V", GetType (), __args);
				// The handle is set between the two creation steps, as in the orchestrator
				// constructor.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/hardware/Camera$Parameters;IZ)V", this, __args);
			} finally {
				// Only Parameters is a Java object here; the int and the bool need no cleanup.
				global::System.GC.KeepAlive (@params);
			}
		}

	}
}

namespace Com.Telvavo.Cameraview.Engine.Options {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.engine.options']/class[@name='Camera2Options']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/options/Camera2Options", DoNotGenerateAcw=true)]
	public class Camera2Options : global::Com.Telvavo.Cameraview.CameraOptions {

		/// <summary>
		/// Options wrapper built from the camera2 CameraManager and a string camera id; this
		/// property returns its raw JNI class handle.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Cache for the Camera2Options Java class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/options/Camera2Options", typeof (Camera2Options));

		protected Camera2Options (IntPtr javaReference, JniHandleOwnership transfer) : 
				base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.engine.options']/class[@name='Camera2Options']/constructor[@name='Camera2Options' and count(parameter)=4 and parameter[1][@type='android.hardware.camera2.CameraManager'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean'] and parameter[4][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/hardware/camera2/CameraManager;Ljava/lang/String;ZI)V", "")]
		public unsafe Camera2Options (global::Android.Hardware.Camera2.CameraManager manager, string cameraId, bool flipSizes, int pictureFormat) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when the runtime has already attached a Java object to this peer.
			if (Handle != IntPtr.Zero)
				return;

			// Camera2 camera ids are strings, so the id becomes a Java string local reference that
			// lives until the finally block.
			IntPtr native_cameraId = JNIEnv.NewString (cameraId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object?) manager) == null ? IntPtr.Zero : ((global::Java.Lang.Object) manager).Handle);
				__args [1] = new JniArgumentValue (native_cameraId);
				__args [2] = new JniArgumentValue (flipSizes);
				// The descriptor ends "ZI": flipSizes as a boolean, then pictureFormat as an int;
				// swapping them would pass the wrong values to the wrong parameters.
				__args [3] = new JniArgumentValue (pictureFormat);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/hardware/camera2/CameraManager;Ljava/lang/String;ZI)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/hardware/camera2/CameraManager;Ljava/lang/String;ZI)V", this, __args);
			} finally {
				// Frees the id string after FinishCreateInstance, because the Java constructor
				// needs it until then.
				JNIEnv.DeleteLocalRef (native_cameraId);
				// Keeps the manager wrapper alive until the Java constructor has returned.
				global::System.GC.KeepAlive (manager);
			}
		}

	}
}
