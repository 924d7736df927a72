/*
 * Exposes the Java class CameraOrchestrator to .NET through JNI. Managed code can build an
 * orchestrator around a callback, call its remove, reset, schedule, scheduleDelayed and trim
 * methods, and read or write its protected fields. The public methods turn their arguments into
 * JNI values, call the Java method by name and signature through the shared _members table, and
 * wrap any Java object that comes back. Java strings they create are freed in finally blocks. In
 * the other direction, the static n_ functions let Java calls reach managed overrides in
 * subclasses. ICallbackInvoker lets a Java object that implements the nested Callback interface be
 * used as ICallback, and Job exposes the fields of the nested Java Job class.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Engine.Orchestrator {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.engine.orchestrator']/class[@name='CameraOrchestrator']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/orchestrator/CameraOrchestrator", DoNotGenerateAcw=true)]
	public class CameraOrchestrator : global::Java.Lang.Object {

		/// <summary>
		/// Reads the Java static field LOG on every access instead of caching it. The key joins the
		/// field name to its JNI type descriptor. TransferLocalRef gives the returned local
		/// reference to the new wrapper, so it is not leaked.
		/// </summary>
		[global::Android.Runtime.Register ("LOG")]
		protected static global::Com.Telvavo.Cameraview.CameraLogger Log {
			get {
				return GetObject<global::Com.Telvavo.Cameraview.CameraLogger> (_members.StaticFields.GetObjectValue ("LOG.Lcom/telvavo/cameraview/CameraLogger;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Backs the Java instance field mCallback, typed as the nested Callback interface. Each
		/// read wraps whatever Java object the field holds at that moment, so a change made on the
		/// Java side shows on the next read.
		/// </summary>
		[global::Android.Runtime.Register ("mCallback")]
		protected global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraOrchestrator.ICallback MCallback {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraOrchestrator.ICallback> (_members.InstanceFields.GetObjectValue ("mCallback.Lcom/telvavo/cameraview/engine/orchestrator/CameraOrchestrator$Callback;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// ToLocalJniHandle makes a temporary local reference to pass to SetValue. Once the
				// field is set it holds its own reference, so the local one can be deleted in
				// finally, which also runs when SetValue throws.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("mCallback.Lcom/telvavo/cameraview/engine/orchestrator/CameraOrchestrator$Callback;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Java boolean field, descriptor Z. It is read and written directly on the Java instance,
		/// and this property takes no lock of its own.
		/// </summary>
		[global::Android.Runtime.Register ("mJobRunning")]
		protected bool MJobRunning {
			get {
				return _members.InstanceFields.GetBooleanValue ("mJobRunning.Z", this);
			}
			set {
				_members.InstanceFields.SetValue ("mJobRunning.Z", this, value);
			}
		}

		/// <summary>
		/// The java.util.ArrayDeque field mJobs, exposed with no element type. Items read from it
		/// come back as Java objects. The getter and setter manage references the same way as
		/// MCallback.
		/// </summary>
		[global::Android.Runtime.Register ("mJobs")]
		protected global::Java.Util.ArrayDeque MJobs {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Util.ArrayDeque> (_members.InstanceFields.GetObjectValue ("mJobs.Ljava/util/ArrayDeque;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("mJobs.Ljava/util/ArrayDeque;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// The java.lang.Object field mJobsLock, exposed as a plain Java.Lang.Object. Assigning
		/// through the setter replaces the object that later reads return.
		/// </summary>
		[global::Android.Runtime.Register ("mJobsLock")]
		protected global::Java.Lang.Object MJobsLock {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (_members.InstanceFields.GetObjectValue ("mJobsLock.Ljava/lang/Object;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("mJobsLock.Ljava/lang/Object;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Static String field TAG. Each read turns it into a new .NET string, and TransferLocalRef
		/// frees the local reference as part of that conversion.
		/// </summary>
		[global::Android.Runtime.Register ("TAG")]
		protected static string Tag {
			get {
				return global::Android.Runtime.JNIEnv.GetString (_members.StaticFields.GetObjectValue ("TAG.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// JNI handle of the CameraOrchestrator Java class, taken from the same _members table that
		/// resolves every field and method here. Inside ICallbackInvoker, an instance field with
		/// the same name hides this one.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base Java.Lang.Object this type's members table, so field and method lookups
		/// resolve against the CameraOrchestrator Java class and not a base class.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1201:ParameterNamesShouldMatchBaseDeclaration", Justification="Unfortunately, the generator can create duplicate parameter names.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1064:ExceptionsShouldBePublic", Justification="Unfortunately, the generator can create a public type inside an internal type.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType let the runtime compare an object's actual type with
		/// this declared type. A direct instance can then call the Java implementation
		/// non-virtually, while a managed subclass is dispatched virtually.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1201:ParameterNamesShouldMatchBaseDeclaration", Justification="Unfortunately, the generator can create duplicate parameter names.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1064:ExceptionsShouldBePublic", Justification="Unfortunately, the generator can create a public type inside an internal type.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1201:ParameterNamesShouldMatchBaseDeclaration", Justification="Unfortunately, the generator can create duplicate parameter names.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1064:ExceptionsShouldBePublic", Justification="Unfortunately, the generator can create a public type inside an internal type.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when an existing Java object is wrapped, for example by GetObject. The transfer
		/// value says whether this wrapper takes over the reference it is handed.
		/// </summary>
		protected CameraOrchestrator (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Register ties this constructor to the Java constructor that takes a single Callback
		/// argument.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Lcom/telvavo/cameraview/engine/orchestrator/CameraOrchestrator$Callback;)V", "")]
		public unsafe CameraOrchestrator (global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraOrchestrator.ICallback? callback) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// JNI constructor descriptor: one Callback reference, void return.
			const string __id = "(Lcom/telvavo/cameraview/engine/orchestrator/CameraOrchestrator$Callback;)V";

			// A nonzero Handle means the Java object already exists. This happens when Java
			// constructs an instance of a managed subclass and the managed peer is made for it.
			// Creating a second Java object would detach this wrapper from the one Java uses.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// One argument slot, holding the callback.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (callback);
				// For this exact type, StartCreateInstance builds the whole Java object. For a
				// managed subclass it only allocates the object, and FinishCreateInstance runs the
				// Java constructor. That is why SetHandle must bind the handle between the two
				// steps.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Keeps the callback's managed wrapper, and so its Java reference, reachable until
				// the JNI calls above have returned.
				GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// Members table keyed by the Java class name. It resolves field and method IDs from the
		/// name-plus-descriptor keys used throughout this class and caches them.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/telvavo/cameraview/engine/orchestrator/CameraOrchestrator", typeof (CameraOrchestrator));

		/// <summary>
		/// Holds the marshalling delegate for remove, created once on first request and reused
		/// afterwards.
		/// </summary>
		static Delegate? cb_remove_Ljava_lang_String_;
		/// <summary>
		/// Named in the Register attribute on Remove. When a managed subclass is registered with
		/// Java, the runtime asks for this delegate so that Java calls to remove reach the managed
		/// override.
		/// </summary>
		static Delegate GetRemove_Ljava_lang_String_Handler ()
		{
			if (cb_remove_Ljava_lang_String_ == null)
				cb_remove_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Remove_Ljava_lang_String_);
			return cb_remove_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry point from Java. The references it gets belong to the Java caller, so they are
		/// wrapped with DoNotTransfer and never freed here. Calling the virtual Remove runs the
		/// subclass override.
		/// </summary>
		static void n_Remove_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_name)
		{
			global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraOrchestrator __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraOrchestrator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer)!;
			__this.Remove (name);
		}

		[global::Android.Runtime.Register ("remove", "(Ljava/lang/String;)V", "GetRemove_Ljava_lang_String_Handler")]
		public virtual unsafe void Remove (string name)
		{
			// NewString makes a local reference that JNI would otherwise keep until the current
			// native frame ends. The finally deletes it as soon as the call is over, including
			// when the Java method throws.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// The key pairs the method name with its descriptor. InvokeVirtualVoidMethod uses
				// this object's runtime type to choose a non-virtual call for the declared class.
				// As a result, base.Remove from a managed override reaches the Java code instead
				// of looping back through n_Remove.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("remove.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		/// <summary>
		/// Cached marshalling delegate for reset, built once and handed out on later requests.
		/// </summary>
		static Delegate? cb_reset;
		static Delegate GetResetHandler ()
		{
			if (cb_reset == null)
				cb_reset = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Reset);
			return cb_reset;
		}

		/// <summary>
		/// Java-to-managed entry for reset. It only has to wrap the receiver, since reset takes no
		/// arguments.
		/// </summary>
		static void n_Reset (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraOrchestrator __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraOrchestrator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Reset ();
		}

		[global::Android.Runtime.Register ("reset", "()V", "GetResetHandler")]
		public virtual unsafe void Reset ()
		{
			// reset takes no arguments, so null is passed in place of an argument array.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("reset.()V", this, null);
		}

		/// <summary>
		/// Cached marshalling delegate for the Runnable overload of schedule. It is kept in a
		/// separate field from the Callable overload so each Java signature gets its own entry.
		/// </summary>
		static Delegate? cb_schedule_Ljava_lang_String_ZLjava_lang_Runnable_;
		static Delegate GetSchedule_Ljava_lang_String_ZLjava_lang_Runnable_Handler ()
		{
			if (cb_schedule_Ljava_lang_String_ZLjava_lang_Runnable_ == null)
				cb_schedule_Ljava_lang_String_ZLjava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZL_L) n_Schedule_Ljava_lang_String_ZLjava_lang_Runnable_);
			return cb_schedule_Ljava_lang_String_ZLjava_lang_Runnable_;
		}

		/// <summary>
		/// Unwraps the name, the flag and the Runnable from Java, then calls the managed Schedule,
		/// which may be a subclass override.
		/// </summary>
		static IntPtr n_Schedule_Ljava_lang_String_ZLjava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_name, bool dispatchExceptions, IntPtr native_job)
		{
			global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraOrchestrator __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraOrchestrator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.IRunnable job = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_job, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle gives Java a new local reference to the returned Task, which
			// becomes the native method's return value. A null result comes back as a zero handle.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Schedule (name, dispatchExceptions, job));
			return __ret;
		}

		/// <summary>
		/// Both Schedule overloads share the Java name schedule. The full descriptor, which differs
		/// only in Runnable versus Callable, picks which Java method runs.
		/// </summary>
		[global::Android.Runtime.Register ("schedule", "(Ljava/lang/String;ZLjava/lang/Runnable;)Lcom/google/android/gms/tasks/Task;", "GetSchedule_Ljava_lang_String_ZLjava_lang_Runnable_Handler")]
		public virtual unsafe global::Android.Gms.Tasks.Task? Schedule (string name, bool dispatchExceptions, global::Java.Lang.IRunnable? job)
		{
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				// Three slots in Java parameter order: slot 0 is the name string, slot 1 the
				// boolean, slot 2 the job.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_name);
				__args [1] = new JniArgumentValue (dispatchExceptions);
				__args [2] = new JniArgumentValue (job);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("schedule.(Ljava/lang/String;ZLjava/lang/Runnable;)Lcom/google/android/gms/tasks/Task;", this, __args);
				// The returned local reference is handed to the Task wrapper. A null Java result
				// gives null, which is why the return type is nullable.
				return global::Java.Lang.Object.GetObject<global::Android.Gms.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the string made by NewString is deleted. The job's reference belongs to its
				// own wrapper, so GC.KeepAlive only keeps that wrapper alive until the call ends.
				JNIEnv.DeleteLocalRef (native_name);
				GC.KeepAlive (job);
			}
		}

		/// <summary>
		/// Cached marshalling delegate for the Callable overload of schedule.
		/// </summary>
		static Delegate? cb_schedule_Ljava_lang_String_ZLjava_util_concurrent_Callable_;
		static Delegate GetSchedule_Ljava_lang_String_ZLjava_util_concurrent_Callable_Handler ()
		{
			if (cb_schedule_Ljava_lang_String_ZLjava_util_concurrent_Callable_ == null)
				cb_schedule_Ljava_lang_String_ZLjava_util_concurrent_Callable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZL_L) n_Schedule_Ljava_lang_String_ZLjava_util_concurrent_Callable_);
			return cb_schedule_Ljava_lang_String_ZLjava_util_concurrent_Callable_;
		}

		/// <summary>
		/// Same path as the Runnable entry point, but unwraps the last argument as a Callable.
		/// </summary>
		static IntPtr n_Schedule_Ljava_lang_String_ZLjava_util_concurrent_Callable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_name, bool dispatchExceptions, IntPtr native_scheduler)
		{
			global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraOrchestrator __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraOrchestrator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Util.Concurrent.ICallable scheduler = global::Java.Lang.Object.GetObject<global::Java.Util.Concurrent.ICallable> (native_scheduler, JniHandleOwnership.DoNotTransfer)!;
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Schedule (name, dispatchExceptions, scheduler));
			return __ret;
		}

		/// <summary>
		/// JavaTypeParameters records the Java method's type parameter T. The managed signature has
		/// no type parameter, so T is erased to the raw Callable and Task types.
		/// </summary>
		[global::Android.Runtime.Register ("schedule", "(Ljava/lang/String;ZLjava/util/concurrent/Callable;)Lcom/google/android/gms/tasks/Task;", "GetSchedule_Ljava_lang_String_ZLjava_util_concurrent_Callable_Handler")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public virtual unsafe global::Android.Gms.Tasks.Task? Schedule (string name, bool dispatchExceptions, global::Java.Util.Concurrent.ICallable? scheduler)
		{
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				// Three slots in Java parameter order: the name, the boolean, then the Callable.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_name);
				__args [1] = new JniArgumentValue (dispatchExceptions);
				__args [2] = new JniArgumentValue (scheduler);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("schedule.(Ljava/lang/String;ZLjava/util/concurrent/Callable;)Lcom/google/android/gms/tasks/Task;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Android.Gms.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
				GC.KeepAlive (scheduler);
			}
		}

		/// <summary>
		/// Cached marshalling delegate for scheduleDelayed.
		/// </summary>
		static Delegate? cb_scheduleDelayed_Ljava_lang_String_ZJLjava_lang_Runnable_;
		static Delegate GetScheduleDelayed_Ljava_lang_String_ZJLjava_lang_Runnable_Handler ()
		{
			if (cb_scheduleDelayed_Ljava_lang_String_ZJLjava_lang_Runnable_ == null)
				cb_scheduleDelayed_Ljava_lang_String_ZJLjava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZJL_L) n_ScheduleDelayed_Ljava_lang_String_ZJLjava_lang_Runnable_);
			return cb_scheduleDelayed_Ljava_lang_String_ZJLjava_lang_Runnable_;
		}

		/// <summary>
		/// minDelay arrives as a 64-bit long and is passed to the managed method unchanged.
		/// </summary>
		static IntPtr n_ScheduleDelayed_Ljava_lang_String_ZJLjava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_name, bool dispatchExceptions, long minDelay, IntPtr native_job)
		{
			global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraOrchestrator __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraOrchestrator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.IRunnable job = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_job, JniHandleOwnership.DoNotTransfer)!;
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ScheduleDelayed (name, dispatchExceptions, minDelay, job));
			return __ret;
		}

		/// <summary>
		/// The descriptor places J, a 64-bit long, between the boolean and the Runnable, so the
		/// argument order here must match it exactly.
		/// </summary>
		[global::Android.Runtime.Register ("scheduleDelayed", "(Ljava/lang/String;ZJLjava/lang/Runnable;)Lcom/google/android/gms/tasks/Task;", "GetScheduleDelayed_Ljava_lang_String_ZJLjava_lang_Runnable_Handler")]
		public virtual unsafe global::Android.Gms.Tasks.Task? ScheduleDelayed (string name, bool dispatchExceptions, long minDelay, global::Java.Lang.IRunnable? job)
		{
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				// Four slots. For example, ("x", true, 100, job) fills slot 0 with the Java string
				// for "x", slot 1 with true, slot 2 with 100 and slot 3 with the job reference.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_name);
				__args [1] = new JniArgumentValue (dispatchExceptions);
				__args [2] = new JniArgumentValue (minDelay);
				__args [3] = new JniArgumentValue (job);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("scheduleDelayed.(Ljava/lang/String;ZJLjava/lang/Runnable;)Lcom/google/android/gms/tasks/Task;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Android.Gms.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
				GC.KeepAlive (job);
			}
		}

		/// <summary>
		/// Cached marshalling delegate for trim.
		/// </summary>
		static Delegate? cb_trim_Ljava_lang_String_I;
		static Delegate GetTrim_Ljava_lang_String_IHandler ()
		{
			if (cb_trim_Ljava_lang_String_I == null)
				cb_trim_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_Trim_Ljava_lang_String_I);
			return cb_trim_Ljava_lang_String_I;
		}

		/// <summary>
		/// allowed arrives as a 32-bit int, descriptor I, and is passed through unchanged.
		/// </summary>
		static void n_Trim_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_name, int allowed)
		{
			global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraOrchestrator __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraOrchestrator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer)!;
			__this.Trim (name, allowed);
		}

		[global::Android.Runtime.Register ("trim", "(Ljava/lang/String;I)V", "GetTrim_Ljava_lang_String_IHandler")]
		public virtual unsafe void Trim (string name, int allowed)
		{
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				// Two slots: the Java name string, then allowed.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_name);
				__args [1] = new JniArgumentValue (allowed);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("trim.(Ljava/lang/String;I)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		/// <summary>
		/// The Register attribute links the Java Callback interface to ICallbackInvoker. The
		/// runtime uses that invoker when a Java object of this interface must be seen as ICallback
		/// and has no managed peer yet.
		/// </summary>
		[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/orchestrator/CameraOrchestrator$Callback", "", "Com.Telvavo.Cameraview.Engine.Orchestrator.CameraOrchestrator/ICallbackInvoker")]
		public interface ICallback : IJavaObject {

			/// <summary>
			/// The third part of the Register string names the handler together with the invoker
			/// type and assembly that hold it, because an interface cannot carry those static
			/// handlers.
			/// </summary>
			[global::Android.Runtime.Register ("getJobWorker", "(Ljava/lang/String;)Lcom/telvavo/cameraview/internal/WorkerHandler;", "GetGetJobWorker_Ljava_lang_String_Handler:Com.Telvavo.Cameraview.Engine.Orchestrator.CameraOrchestrator/ICallbackInvoker, Com.TelvaVo.CameraView")]
			global::Com.Telvavo.Cameraview.Internal.WorkerHandler? GetJobWorker (string? p0);

			[global::Android.Runtime.Register ("handleJobException", "(Ljava/lang/String;Ljava/lang/Exception;)V", "GetHandleJobException_Ljava_lang_String_Ljava_lang_Exception_Handler:Com.Telvavo.Cameraview.Engine.Orchestrator.CameraOrchestrator/ICallbackInvoker, Com.TelvaVo.CameraView")]
			void HandleJobException (string? p0, global::Java.Lang.Exception? p1);

		}

		/// <summary>
		/// Wraps a Java object that implements Callback and forwards each ICallback method to it
		/// through a method ID on the object's own class.
		/// </summary>
		[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/orchestrator/CameraOrchestrator$Callback", DoNotGenerateAcw=true)]
		internal class ICallbackInvoker : global::Java.Lang.Object, ICallback {
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/orchestrator/CameraOrchestrator$Callback", typeof (ICallbackInvoker));

			/// <summary>
			/// Handle of the Callback interface class. It is used only to check incoming objects in
			/// Validate.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1201:ParameterNamesShouldMatchBaseDeclaration", Justification="Unfortunately, the generator can create duplicate parameter names.")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1064:ExceptionsShouldBePublic", Justification="Unfortunately, the generator can create a public type inside an internal type.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1201:ParameterNamesShouldMatchBaseDeclaration", Justification="Unfortunately, the generator can create duplicate parameter names.")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1064:ExceptionsShouldBePublic", Justification="Unfortunately, the generator can create a public type inside an internal type.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1201:ParameterNamesShouldMatchBaseDeclaration", Justification="Unfortunately, the generator can create duplicate parameter names.")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1064:ExceptionsShouldBePublic", Justification="Unfortunately, the generator can create a public type inside an internal type.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Global reference to the concrete class of the wrapped object, not the interface.
			/// Method IDs below are looked up on it, and Dispose deletes it.
			/// </summary>
			IntPtr class_ref;

			public static ICallback? GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<ICallback> (handle, transfer);
			}

			/// <summary>
			/// Runs before the base constructor takes the handle. A Java object that does not
			/// implement Callback fails with InvalidCastException, naming both classes, before any
			/// wrapper exists.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.telvavo.cameraview.engine.orchestrator.CameraOrchestrator.Callback"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// Zeroing the field after deleting the reference makes a second Dispose skip the
				// delete.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public ICallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference that would stop being valid when the
				// current native frame ends. It is promoted to a global reference for later calls
				// and the local one is dropped straight away.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Cached delegate letting Java calls to getJobWorker reach a managed ICallback
			/// implementation.
			/// </summary>
			static Delegate? cb_getJobWorker_Ljava_lang_String_;
#pragma warning disable CS0169
			static Delegate GetGetJobWorker_Ljava_lang_String_Handler ()
			{
				if (cb_getJobWorker_Ljava_lang_String_ == null)
					cb_getJobWorker_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetJobWorker_Ljava_lang_String_);
				return cb_getJobWorker_Ljava_lang_String_;
			}

			/// <summary>
			/// Wraps the receiver as ICallback and the name as a .NET string, calls GetJobWorker,
			/// and returns a new local reference to the result.
			/// </summary>
			static IntPtr n_GetJobWorker_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraOrchestrator.ICallback __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraOrchestrator.ICallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetJobWorker (p0));
				return __ret;
			}
#pragma warning restore CS0169

			/// <summary>
			/// Method ID cached per invoker after its first lookup. It stays valid because
			/// class_ref is a global reference that lives until Dispose.
			/// </summary>
			IntPtr id_getJobWorker_Ljava_lang_String_;
			public unsafe global::Com.Telvavo.Cameraview.Internal.WorkerHandler? GetJobWorker (string? p0)
			{
				if (id_getJobWorker_Ljava_lang_String_ == IntPtr.Zero)
					id_getJobWorker_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getJobWorker", "(Ljava/lang/String;)Lcom/telvavo/cameraview/internal/WorkerHandler;");
				IntPtr native_p0 = JNIEnv.NewString (p0);
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// CallObjectMethod invokes getJobWorker on the wrapped object. The local reference
				// it returns is owned by the WorkerHandler wrapper.
				var __rm = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Internal.WorkerHandler> (JNIEnv.CallObjectMethod (Handle, id_getJobWorker_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				// The name string's local reference is released once the Java call has returned.
				JNIEnv.DeleteLocalRef (native_p0);
				return __rm;
			}

			/// <summary>
			/// Cached delegate letting Java calls to handleJobException reach a managed ICallback
			/// implementation.
			/// </summary>
			static Delegate? cb_handleJobException_Ljava_lang_String_Ljava_lang_Exception_;
#pragma warning disable CS0169
			static Delegate GetHandleJobException_Ljava_lang_String_Ljava_lang_Exception_Handler ()
			{
				if (cb_handleJobException_Ljava_lang_String_Ljava_lang_Exception_ == null)
					cb_handleJobException_Ljava_lang_String_Ljava_lang_Exception_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_HandleJobException_Ljava_lang_String_Ljava_lang_Exception_);
				return cb_handleJobException_Ljava_lang_String_Ljava_lang_Exception_;
			}

			/// <summary>
			/// Wraps the receiver, the name and the exception, all without taking ownership, and
			/// passes them to the managed HandleJobException.
			/// </summary>
			static void n_HandleJobException_Ljava_lang_String_Ljava_lang_Exception_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraOrchestrator.ICallback __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Orchestrator.CameraOrchestrator.ICallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
				global::Java.Lang.Exception p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Exception> (native_p1, JniHandleOwnership.DoNotTransfer)!;
				__this.HandleJobException (p0, p1);
			}
#pragma warning restore CS0169

			/// <summary>
			/// Per-invoker cache for the handleJobException method ID, filled on the first call.
			/// </summary>
			IntPtr id_handleJobException_Ljava_lang_String_Ljava_lang_Exception_;
			public unsafe void HandleJobException (string? p0, global::Java.Lang.Exception? p1)
			{
				if (id_handleJobException_Ljava_lang_String_Ljava_lang_Exception_ == IntPtr.Zero)
					id_handleJobException_Ljava_lang_String_Ljava_lang_Exception_ = JNIEnv.GetMethodID (class_ref, "handleJobException", "(Ljava/lang/String;Ljava/lang/Exception;)V");
				IntPtr native_p0 = JNIEnv.NewString (p0);
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// The exception is passed as an object reference. Only the name string made here
				// needs deleting afterwards.
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod (Handle, id_handleJobException_Ljava_lang_String_Ljava_lang_Exception_, __args);
				JNIEnv.DeleteLocalRef (native_p0);
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.engine.orchestrator']/class[@name='CameraOrchestrator.Job']"
		[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/orchestrator/CameraOrchestrator$Job", DoNotGenerateAcw=true)]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		protected internal class Job : global::Java.Lang.Object {
			// Each Job property reads or writes the matching field of the wrapped Java Job
			// directly. Nothing is cached on the managed side.
			[global::Android.Runtime.Register ("dispatchExceptions")]
			public bool DispatchExceptions {
				get {
					return _members.InstanceFields.GetBooleanValue ("dispatchExceptions.Z", this);
				}
				set {
					_members.InstanceFields.SetValue ("dispatchExceptions.Z", this, value);
				}
			}

			// The setter creates a Java string, stores it in the field and deletes its own local
			// reference. The field keeps a separate reference to the string.
			[global::Android.Runtime.Register ("name")]
			public string? Name {
				get {
					return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("name.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					IntPtr native_value = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue ("name.Ljava/lang/String;", this, new JniObjectReference (native_value));
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			// The job's Callable, stored as a raw Callable because the class's type parameter T is
			// erased here.
			[global::Android.Runtime.Register ("scheduler")]
			public global::Java.Util.Concurrent.ICallable? Scheduler {
				get {
					return global::Java.Lang.Object.GetObject<global::Java.Util.Concurrent.ICallable> (_members.InstanceFields.GetObjectValue ("scheduler.Ljava/util/concurrent/Callable;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("scheduler.Ljava/util/concurrent/Callable;", this, new JniObjectReference (native_value));
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			// A TaskCompletionSource field. It is read and written with the same local-reference
			// handling as Scheduler.
			[global::Android.Runtime.Register ("source")]
			public global::Android.Gms.Tasks.TaskCompletionSource? Source {
				get {
					return global::Java.Lang.Object.GetObject<global::Android.Gms.Tasks.TaskCompletionSource> (_members.InstanceFields.GetObjectValue ("source.Lcom/google/android/gms/tasks/TaskCompletionSource;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("source.Lcom/google/android/gms/tasks/TaskCompletionSource;", this, new JniObjectReference (native_value));
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			// Java long field, descriptor J. It is read and written as a 64-bit value with no
			// conversion.
			[global::Android.Runtime.Register ("startTime")]
			public long StartTime {
				get {
					return _members.InstanceFields.GetInt64Value ("startTime.J", this);
				}
				set {
					_members.InstanceFields.SetValue ("startTime.J", this, value);
				}
			}

			// The new modifier hides the class_ref of the enclosing class. This one returns the
			// handle of the Job class from Job's own members table.
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1201:ParameterNamesShouldMatchBaseDeclaration", Justification="Unfortunately, the generator can create duplicate parameter names.")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1064:ExceptionsShouldBePublic", Justification="Unfortunately, the generator can create a public type inside an internal type.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1201:ParameterNamesShouldMatchBaseDeclaration", Justification="Unfortunately, the generator can create duplicate parameter names.")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1064:ExceptionsShouldBePublic", Justification="Unfortunately, the generator can create a public type inside an internal type.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1201:ParameterNamesShouldMatchBaseDeclaration", Justification="Unfortunately, the generator can create duplicate parameter names.")]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1064:ExceptionsShouldBePublic", Justification="Unfortunately, the generator can create a public type inside an internal type.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			// The only constructor, and it takes an existing reference. Managed code therefore
			// obtains Job instances by wrapping Java ones, not by creating them.
			protected Job (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Job's own members table, separate from the outer class's, so the field keys above
			// resolve against CameraOrchestrator$Job.
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/orchestrator/CameraOrchestrator$Job", typeof (Job));
		}

	}
}
