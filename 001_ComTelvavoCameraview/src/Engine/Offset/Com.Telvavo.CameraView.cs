/*
 * Exposes the Java classes Angles, Axis, Reference and Camera1MeteringTransform to .NET over JNI,
 * so managed code can call them and Java can call back into managed overrides. Each wrapper type
 * keeps a static JniPeerMembers table built from its Java class path, and its properties and
 * methods reach Java members through it by a "name.signature" key. Outgoing calls pack their
 * arguments into stack-allocated JniArgumentValue buffers and invoke the Java method. Incoming
 * calls enter through static n_ callbacks, which are reached via the handler named in each
 * Register attribute. Camera1MeteringTransform is built from an Angles and a preview Size, and it
 * maps metering points and regions through Java.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Engine.Offset {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.engine.offset']/class[@name='Angles']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/offset/Angles", DoNotGenerateAcw=true)]
	public partial class Angles : global::Java.Lang.Object {


		/// <summary>
		/// Returns the JNI class handle for the Java class Angles, read from the shared _members
		/// table, so it is the same value ThresholdClass returns.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object machinery this type's member table, so that instance
		/// lookups resolve against the Angles Java class. It is hidden from the debugger and editor
		/// because callers should not use it directly.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType together tell the runtime which Java class and managed
		/// type this wrapper binds. Dispatch code compares them with the runtime type to tell a
		/// plain wrapper from a managed subclass.
		/// </summary>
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
		/// Wraps a Java object that already exists, for example when GetObject turns an incoming
		/// reference into a managed peer. The transfer flag decides whether this wrapper takes
		/// ownership of the given reference.
		/// </summary>
		protected Angles (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe Angles () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// "()V" is the JNI signature of the no-argument Java constructor: no parameters and a
			// void return.
			const string __id = "()V";

			// A handle is already set when the managed peer is being activated for an object that
			// Java created. Making a second Java instance here would leave this wrapper bound to
			// the wrong object, so the constructor returns early.
			if (Handle != IntPtr.Zero)
				return;

			// The runtime type is passed so that a managed subclass gets a Java object of the
			// matching class. The handle is stored, taking ownership of the local reference,
			// before FinishCreateInstance runs the Java constructor. That way this instance is
			// already registered if the constructor calls back into managed code.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Cached marshalling delegate for Java-to-managed calls of flip. It stays null until the
		/// handler is first asked for it and is then reused on every later request.
		/// </summary>
		static Delegate? cb_flip_Lcom_telvavo_cameraview_engine_offset_Reference_Lcom_telvavo_cameraview_engine_offset_Reference_;
#pragma warning disable 0169
		/// <summary>
		/// The handler named in Flip's Register attribute. On first use it wraps n_Flip in a
		/// delegate of the matching native shape, and later calls return the cached delegate.
		/// </summary>
		static Delegate GetFlip_Lcom_telvavo_cameraview_engine_offset_Reference_Lcom_telvavo_cameraview_engine_offset_Reference_Handler ()
		{
			if (cb_flip_Lcom_telvavo_cameraview_engine_offset_Reference_Lcom_telvavo_cameraview_engine_offset_Reference_ == null)
				cb_flip_Lcom_telvavo_cameraview_engine_offset_Reference_Lcom_telvavo_cameraview_engine_offset_Reference_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_Flip_Lcom_telvavo_cameraview_engine_offset_Reference_Lcom_telvavo_cameraview_engine_offset_Reference_);
			return cb_flip_Lcom_telvavo_cameraview_engine_offset_Reference_Lcom_telvavo_cameraview_engine_offset_Reference_;
		}

		/// <summary>
		/// Entry point used when Java calls flip on an object whose managed peer overrides Flip. It
		/// looks up managed wrappers for the receiver and both arguments with DoNotTransfer,
		/// because those references belong to the JNI call frame and must not be freed here.
		/// </summary>
		static bool n_Flip_Lcom_telvavo_cameraview_engine_offset_Reference_Lcom_telvavo_cameraview_engine_offset_Reference_ (IntPtr jnienv, IntPtr native__this, IntPtr native_from, IntPtr native_to)
		{
			global::Com.Telvavo.Cameraview.Engine.Offset.Angles __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Offset.Angles> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Telvavo.Cameraview.Engine.Offset.Reference? p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Offset.Reference> (native_from, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Telvavo.Cameraview.Engine.Offset.Reference? p1 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Offset.Reference> (native_to, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The null-forgiving operators only silence nullable warnings; a null Java argument
			// still arrives as null. The call is virtual, so a managed override handles it.
			bool __ret = __this.Flip (p0!, p1!);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.offset']/class[@name='Angles']/method[@name='flip' and count(parameter)=2 and parameter[1][@type='com.telvavo.cameraview.engine.offset.Reference'] and parameter[2][@type='com.telvavo.cameraview.engine.offset.Reference']]"
		[Register ("flip", "(Lcom/telvavo/cameraview/engine/offset/Reference;Lcom/telvavo/cameraview/engine/offset/Reference;)Z", "GetFlip_Lcom_telvavo_cameraview_engine_offset_Reference_Lcom_telvavo_cameraview_engine_offset_Reference_Handler")]
		public virtual unsafe bool Flip (global::Com.Telvavo.Cameraview.Engine.Offset.Reference? from, global::Com.Telvavo.Cameraview.Engine.Offset.Reference? to)
		{
			// The finally block keeps from and to reachable until the JNI call returns. Without
			// it, the garbage collector could collect a wrapper right after its Handle is read and
			// release the Java reference while Java is still using it.
			try {
				// Two slots, filled in the Java parameter order from, to. A null argument becomes
				// IntPtr.Zero, which Java receives as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((from == null) ? IntPtr.Zero : ((global::Java.Lang.Object) from).Handle);
				__args [1] = new JniArgumentValue ((to == null) ? IntPtr.Zero : ((global::Java.Lang.Object) to).Handle);
				// The key is the Java method name plus its JNI signature, and the trailing Z marks
				// a boolean return. The runtime type of this is compared with ThresholdType, so
				// that base.Flip called from a managed override reaches the Java code instead of
				// looping back into the override.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("flip.(Lcom/telvavo/cameraview/engine/offset/Reference;Lcom/telvavo/cameraview/engine/offset/Reference;)Z", this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (from);
				global::System.GC.KeepAlive (to);
			}
		}

		/// <summary>
		/// Cached delegate for incoming offset calls, built on first demand by the handler below.
		/// </summary>
		static Delegate? cb_offset_Lcom_telvavo_cameraview_engine_offset_Reference_Lcom_telvavo_cameraview_engine_offset_Reference_Lcom_telvavo_cameraview_engine_offset_Axis_;
#pragma warning disable 0169
		/// <summary>
		/// The handler named in Offset's Register attribute. It creates the three-reference,
		/// int-returning wrapper around n_Offset only once.
		/// </summary>
		static Delegate GetOffset_Lcom_telvavo_cameraview_engine_offset_Reference_Lcom_telvavo_cameraview_engine_offset_Reference_Lcom_telvavo_cameraview_engine_offset_Axis_Handler ()
		{
			if (cb_offset_Lcom_telvavo_cameraview_engine_offset_Reference_Lcom_telvavo_cameraview_engine_offset_Reference_Lcom_telvavo_cameraview_engine_offset_Axis_ == null)
				cb_offset_Lcom_telvavo_cameraview_engine_offset_Reference_Lcom_telvavo_cameraview_engine_offset_Reference_Lcom_telvavo_cameraview_engine_offset_Axis_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_I) n_Offset_Lcom_telvavo_cameraview_engine_offset_Reference_Lcom_telvavo_cameraview_engine_offset_Reference_Lcom_telvavo_cameraview_engine_offset_Axis_);
			return cb_offset_Lcom_telvavo_cameraview_engine_offset_Reference_Lcom_telvavo_cameraview_engine_offset_Reference_Lcom_telvavo_cameraview_engine_offset_Axis_;
		}

		/// <summary>
		/// Incoming path for offset. It resolves the receiver and the two Reference arguments and
		/// the Axis argument without taking ownership, then calls the virtual Offset so a managed
		/// override computes the int that is returned to Java.
		/// </summary>
		static int n_Offset_Lcom_telvavo_cameraview_engine_offset_Reference_Lcom_telvavo_cameraview_engine_offset_Reference_Lcom_telvavo_cameraview_engine_offset_Axis_ (IntPtr jnienv, IntPtr native__this, IntPtr native_from, IntPtr native_to, IntPtr native_axis)
		{
			global::Com.Telvavo.Cameraview.Engine.Offset.Angles __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Offset.Angles> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Telvavo.Cameraview.Engine.Offset.Reference? p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Offset.Reference> (native_from, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Telvavo.Cameraview.Engine.Offset.Reference? p1 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Offset.Reference> (native_to, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Telvavo.Cameraview.Engine.Offset.Axis? p2 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Offset.Axis> (native_axis, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			int __ret = __this.Offset (p0!, p1!, p2!);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.offset']/class[@name='Angles']/method[@name='offset' and count(parameter)=3 and parameter[1][@type='com.telvavo.cameraview.engine.offset.Reference'] and parameter[2][@type='com.telvavo.cameraview.engine.offset.Reference'] and parameter[3][@type='com.telvavo.cameraview.engine.offset.Axis']]"
		[Register ("offset", "(Lcom/telvavo/cameraview/engine/offset/Reference;Lcom/telvavo/cameraview/engine/offset/Reference;Lcom/telvavo/cameraview/engine/offset/Axis;)I", "GetOffset_Lcom_telvavo_cameraview_engine_offset_Reference_Lcom_telvavo_cameraview_engine_offset_Reference_Lcom_telvavo_cameraview_engine_offset_Axis_Handler")]
		public virtual unsafe int Offset (global::Com.Telvavo.Cameraview.Engine.Offset.Reference? from, global::Com.Telvavo.Cameraview.Engine.Offset.Reference? to, global::Com.Telvavo.Cameraview.Engine.Offset.Axis? axis)
		{
			// The finally block keeps all three argument wrappers alive for the whole JNI call,
			// for the same reason as in Flip.
			try {
				// The slot order from, to, axis must match the JNI signature exactly. Swapping two
				// slots would pass the wrong objects, because Java sees only positions.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((from == null) ? IntPtr.Zero : ((global::Java.Lang.Object) from).Handle);
				__args [1] = new JniArgumentValue ((to == null) ? IntPtr.Zero : ((global::Java.Lang.Object) to).Handle);
				__args [2] = new JniArgumentValue ((axis == null) ? IntPtr.Zero : ((global::Java.Lang.Object) axis).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("offset.(Lcom/telvavo/cameraview/engine/offset/Reference;Lcom/telvavo/cameraview/engine/offset/Reference;Lcom/telvavo/cameraview/engine/offset/Axis;)I", this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (from);
				global::System.GC.KeepAlive (to);
				global::System.GC.KeepAlive (axis);
			}
		}

		/// <summary>
		/// Cached delegate for incoming setDeviceOrientation calls.
		/// </summary>
		static Delegate? cb_setDeviceOrientation_I;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate around n_SetDeviceOrientation_I on first request, with a pointer,
		/// pointer, int shape and a void return.
		/// </summary>
		static Delegate GetSetDeviceOrientation_IHandler ()
		{
			if (cb_setDeviceOrientation_I == null)
				cb_setDeviceOrientation_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetDeviceOrientation_I);
			return cb_setDeviceOrientation_I;
		}

		/// <summary>
		/// Java-to-managed path: it finds the managed peer for the receiver and forwards the int
		/// unchanged to the virtual SetDeviceOrientation.
		/// </summary>
		static void n_SetDeviceOrientation_I (IntPtr jnienv, IntPtr native__this, int deviceOrientation)
		{
			global::Com.Telvavo.Cameraview.Engine.Offset.Angles __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Offset.Angles> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.SetDeviceOrientation (deviceOrientation);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.offset']/class[@name='Angles']/method[@name='setDeviceOrientation' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setDeviceOrientation", "(I)V", "GetSetDeviceOrientation_IHandler")]
		public virtual unsafe void SetDeviceOrientation (int deviceOrientation)
		{
			// Only a primitive int is passed, so there is no managed wrapper to keep alive and no
			// try/finally is needed. No value is stored on the managed side; the state lives in
			// the Java object.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (deviceOrientation);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setDeviceOrientation.(I)V", this, __args);
		}

		/// <summary>
		/// Cached delegate for incoming setDisplayOffset calls, null until first requested.
		/// </summary>
		static Delegate? cb_setDisplayOffset_I;
#pragma warning disable 0169
		/// <summary>
		/// Lazily wraps n_SetDisplayOffset_I and reuses the result on later requests.
		/// </summary>
		static Delegate GetSetDisplayOffset_IHandler ()
		{
			if (cb_setDisplayOffset_I == null)
				cb_setDisplayOffset_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetDisplayOffset_I);
			return cb_setDisplayOffset_I;
		}

		/// <summary>
		/// Incoming path: it resolves the receiver and passes displayOffset straight to the virtual
		/// SetDisplayOffset.
		/// </summary>
		static void n_SetDisplayOffset_I (IntPtr jnienv, IntPtr native__this, int displayOffset)
		{
			global::Com.Telvavo.Cameraview.Engine.Offset.Angles __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Offset.Angles> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.SetDisplayOffset (displayOffset);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.offset']/class[@name='Angles']/method[@name='setDisplayOffset' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setDisplayOffset", "(I)V", "GetSetDisplayOffset_IHandler")]
		public virtual unsafe void SetDisplayOffset (int displayOffset)
		{
			// A single int slot, matching the (I)V signature, which takes one int and returns
			// void. The Java object keeps the offset; nothing is cached here.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (displayOffset);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setDisplayOffset.(I)V", this, __args);
		}

		/// <summary>
		/// Cached delegate for incoming setSensorOffset calls, which take a Facing reference and an
		/// int.
		/// </summary>
		static Delegate? cb_setSensorOffset_Lcom_telvavo_cameraview_controls_Facing_I;
#pragma warning disable 0169
		/// <summary>
		/// Builds the reference-plus-int delegate around n_SetSensorOffset once and returns the
		/// cached one afterwards.
		/// </summary>
		static Delegate GetSetSensorOffset_Lcom_telvavo_cameraview_controls_Facing_IHandler ()
		{
			if (cb_setSensorOffset_Lcom_telvavo_cameraview_controls_Facing_I == null)
				cb_setSensorOffset_Lcom_telvavo_cameraview_controls_Facing_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_SetSensorOffset_Lcom_telvavo_cameraview_controls_Facing_I);
			return cb_setSensorOffset_Lcom_telvavo_cameraview_controls_Facing_I;
		}

		/// <summary>
		/// Incoming path: the Facing argument is wrapped without taking ownership and passed along
		/// with the int to the virtual SetSensorOffset.
		/// </summary>
		static void n_SetSensorOffset_Lcom_telvavo_cameraview_controls_Facing_I (IntPtr jnienv, IntPtr native__this, IntPtr native_sensorFacing, int sensorOffset)
		{
			global::Com.Telvavo.Cameraview.Engine.Offset.Angles __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Offset.Angles> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Telvavo.Cameraview.Controls.Facing? p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Facing> (native_sensorFacing, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.SetSensorOffset (p0!, sensorOffset);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.offset']/class[@name='Angles']/method[@name='setSensorOffset' and count(parameter)=2 and parameter[1][@type='com.telvavo.cameraview.controls.Facing'] and parameter[2][@type='int']]"
		[Register ("setSensorOffset", "(Lcom/telvavo/cameraview/controls/Facing;I)V", "GetSetSensorOffset_Lcom_telvavo_cameraview_controls_Facing_IHandler")]
		public virtual unsafe void SetSensorOffset (global::Com.Telvavo.Cameraview.Controls.Facing? sensorFacing, int sensorOffset)
		{
			// Only sensorFacing is a managed wrapper, so it is the only argument kept alive in the
			// finally block; the int needs no such care.
			try {
				// The first slot carries the Facing handle, or zero for null, and the second slot
				// carries the int, in the order the signature gives.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((sensorFacing == null) ? IntPtr.Zero : ((global::Java.Lang.Object) sensorFacing).Handle);
				__args [1] = new JniArgumentValue (sensorOffset);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setSensorOffset.(Lcom/telvavo/cameraview/controls/Facing;I)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (sensorFacing);
			}
		}

		/// <summary>
		/// Shared member table for Angles, keyed by the Java class path and the managed type. Every
		/// JNI call in this class resolves its method or constructor through it. It is set during
		/// type initialization, before any member can use it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/offset/Angles", typeof (Angles));
	}
}

namespace Com.Telvavo.Cameraview.Engine.Offset {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.engine.offset']/class[@name='Axis']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/offset/Axis", DoNotGenerateAcw=true)]
	public sealed partial class Axis : global::Java.Lang.Enum {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.engine.offset']/class[@name='Axis']/field[@name='ABSOLUTE']"
		[Register ("ABSOLUTE")]
		public static global::Com.Telvavo.Cameraview.Engine.Offset.Axis Absolute {
			// Each read fetches the ABSOLUTE static field from Java again and wraps the returned
			// local reference, taking ownership of it. The trailing ! treats the constant as
			// always present.
			get {
				const string __id = "ABSOLUTE.Lcom/telvavo/cameraview/engine/offset/Axis;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Offset.Axis> (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.engine.offset']/class[@name='Axis']/field[@name='RELATIVE_TO_SENSOR']"
		[Register ("RELATIVE_TO_SENSOR")]
		public static global::Com.Telvavo.Cameraview.Engine.Offset.Axis RelativeToSensor {
			// Same lookup as Absolute, for the RELATIVE_TO_SENSOR constant: a fresh static-field
			// read on every access.
			get {
				const string __id = "RELATIVE_TO_SENSOR.Lcom/telvavo/cameraview/engine/offset/Axis;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Offset.Axis> (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// The JNI class handle for Axis, taken from the shared member table.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Ties this enum wrapper to its member table for the base Java.Lang.Enum machinery.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The Java class handle used as the binding threshold for Axis.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type paired with ThresholdClass, here Axis itself.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The only constructor, and it is internal. Axis values are obtained as wrappers of Java
		/// constants, never created from managed code.
		/// </summary>
		internal Axis (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.offset']/class[@name='Axis']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/telvavo/cameraview/engine/offset/Axis;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Engine.Offset.Axis ValueOf (string name)
		{
			// NewString creates a Java local reference for the name, and the finally block deletes
			// it whether or not valueOf succeeds. Java's Enum.valueOf throws for a name that
			// matches no constant.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/telvavo/cameraview/engine/offset/Axis;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Offset.Axis> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.offset']/class[@name='Axis']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/telvavo/cameraview/engine/offset/Axis;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Engine.Offset.Axis[] Values ()
		{
			// Java's values() returns a new array on each call. GetArray takes over that array's
			// local reference and converts it into a managed Axis array.
			const string __id = "values.()[Lcom/telvavo/cameraview/engine/offset/Axis;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			return (global::Com.Telvavo.Cameraview.Engine.Offset.Axis[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Telvavo.Cameraview.Engine.Offset.Axis));
		}

		/// <summary>
		/// Member table for Axis. Both constants and both static methods resolve through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/offset/Axis", typeof (Axis));
	}
}

namespace Com.Telvavo.Cameraview.Engine.Offset {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.engine.offset']/class[@name='Reference']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/offset/Reference", DoNotGenerateAcw=true)]
	public sealed partial class Reference : global::Java.Lang.Enum {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.engine.offset']/class[@name='Reference']/field[@name='BASE']"
		[Register ("BASE")]
		public static global::Com.Telvavo.Cameraview.Engine.Offset.Reference Base {
			// Reads the BASE constant from Java on each access and wraps it, taking over the local
			// reference.
			get {
				const string __id = "BASE.Lcom/telvavo/cameraview/engine/offset/Reference;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Offset.Reference> (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.engine.offset']/class[@name='Reference']/field[@name='OUTPUT']"
		[Register ("OUTPUT")]
		public static global::Com.Telvavo.Cameraview.Engine.Offset.Reference Output {
			// Same pattern for OUTPUT: a static-field lookup by name and type signature, then the
			// result is wrapped.
			get {
				const string __id = "OUTPUT.Lcom/telvavo/cameraview/engine/offset/Reference;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Offset.Reference> (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.engine.offset']/class[@name='Reference']/field[@name='SENSOR']"
		[Register ("SENSOR")]
		public static global::Com.Telvavo.Cameraview.Engine.Offset.Reference Sensor {
			// Same pattern for SENSOR.
			get {
				const string __id = "SENSOR.Lcom/telvavo/cameraview/engine/offset/Reference;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Offset.Reference> (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.engine.offset']/class[@name='Reference']/field[@name='VIEW']"
		[Register ("VIEW")]
		public static global::Com.Telvavo.Cameraview.Engine.Offset.Reference View {
			// Same pattern for VIEW. Reference has four constants in all, and they are passed to
			// Angles.Flip and Angles.Offset.
			get {
				const string __id = "VIEW.Lcom/telvavo/cameraview/engine/offset/Reference;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Offset.Reference> (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// The JNI class handle for Reference, from the shared member table.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Ties this enum wrapper to its member table.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The Java class handle used as the binding threshold for Reference.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type paired with ThresholdClass.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal wrapping constructor: Reference values only come from Java constants or from
		/// valueOf and values.
		/// </summary>
		internal Reference (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.offset']/class[@name='Reference']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/telvavo/cameraview/engine/offset/Reference;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Engine.Offset.Reference ValueOf (string name)
		{
			// The temporary Java string is freed in the finally block even when the lookup throws,
			// so repeated failed lookups do not pile up local references.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/telvavo/cameraview/engine/offset/Reference;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Offset.Reference> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.offset']/class[@name='Reference']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/telvavo/cameraview/engine/offset/Reference;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Engine.Offset.Reference[] Values ()
		{
			// Each call returns a fresh managed array converted from a new Java array, so changing
			// the managed array leaves the Java constants unchanged.
			const string __id = "values.()[Lcom/telvavo/cameraview/engine/offset/Reference;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			return (global::Com.Telvavo.Cameraview.Engine.Offset.Reference[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Telvavo.Cameraview.Engine.Offset.Reference));
		}

		/// <summary>
		/// Member table for Reference, built from its Java class path.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/offset/Reference", typeof (Reference));
	}
}

namespace Com.Telvavo.Cameraview.Engine.Metering {
	/// <summary>
	/// <para><c>Camera1MeteringTransform</c> </para>
	/// </summary>
	/// <java-name>
	/// com/telvavo/cameraview/engine/metering/Camera1MeteringTransform
	/// </java-name>
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/metering/Camera1MeteringTransform", DoNotGenerateAcw=true)]
	public partial class Camera1MeteringTransform : global::Java.Lang.Object, global::Com.Telvavo.Cameraview.Metering.IMeteringTransform, global::Android.Runtime.IJavaObject {
		/// <summary>
		/// <para><c>Camera1MeteringTransform</c> </para>
		/// </summary>
		/// <java-name>
		/// LOG
		/// </java-name>
		[Register ("LOG")]
		protected static global::Com.Telvavo.Cameraview.CameraLogger? Log {
			// Reads the Java static LOG field on each access. Unlike the enum constants, the
			// result is nullable, so a null field comes back as null.
			get {
				const string __id = "LOG.Lcom/telvavo/cameraview/CameraLogger;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraLogger> (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// <para><c>Camera1MeteringTransform</c> </para>
		/// </summary>
		/// <java-name>
		/// TAG
		/// </java-name>
		[Register ("TAG")]
		protected static string? Tag {
			// GetString turns the Java string into a .NET string and releases the local reference
			// it was given.
			get {
				const string __id = "TAG.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The JNI class handle for Camera1MeteringTransform.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Ties this wrapper to its member table for the base object machinery.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The Java class handle used as the binding threshold.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type paired with ThresholdClass.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java Camera1MeteringTransform reference using the given ownership
		/// mode.
		/// </summary>
		protected Camera1MeteringTransform (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.engine.metering']/class[@name='Camera1MeteringTransform']/constructor[@name='Camera1MeteringTransform' and count(parameter)=2 and parameter[1][@type='com.telvavo.cameraview.engine.offset.Angles'] and parameter[2][@type='com.telvavo.cameraview.size.Size']]"
		[Register (".ctor", "(Lcom/telvavo/cameraview/engine/offset/Angles;Lcom/telvavo/cameraview/size/Size;)V", "")]
		public unsafe Camera1MeteringTransform (global::Com.Telvavo.Cameraview.Engine.Offset.Angles? angles, global::Com.Telvavo.Cameraview.Size.Size? previewSize) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If the runtime already attached this wrapper to a Java object, it skips creating
			// another one.
			if (Handle != IntPtr.Zero)
				return;

			// The Java constructor takes an Angles and a preview Size, in that order. Null
			// arguments are passed as Java null, and any check on them is left to Java.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((angles == null) ? IntPtr.Zero : ((global::Java.Lang.Object) angles).Handle);
				__args [1] = new JniArgumentValue ((previewSize == null) ? IntPtr.Zero : ((global::Java.Lang.Object) previewSize).Handle);
				// The same signature string is given to both the start and the finish step. The
				// handle is set between them so the wrapper is registered before the Java
				// constructor body runs.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/telvavo/cameraview/engine/offset/Angles;Lcom/telvavo/cameraview/size/Size;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/telvavo/cameraview/engine/offset/Angles;Lcom/telvavo/cameraview/size/Size;)V", this, __args);
			} finally {
				// Keeps both wrappers alive until construction is finished, so their Java
				// references are not freed during the call.
				global::System.GC.KeepAlive (angles);
				global::System.GC.KeepAlive (previewSize);
			}
		}

		/// <summary>
		/// Cached delegate for incoming transformMeteringPoint calls.
		/// </summary>
		static Delegate? cb_transformMeteringPoint_Landroid_graphics_PointF_;
#pragma warning disable 0169
		/// <summary>
		/// On first use it wraps n_TransformMeteringPoint in a delegate that takes one reference
		/// and returns one reference.
		/// </summary>
		static Delegate GetTransformMeteringPoint_Landroid_graphics_PointF_Handler ()
		{
			if (cb_transformMeteringPoint_Landroid_graphics_PointF_ == null)
				cb_transformMeteringPoint_Landroid_graphics_PointF_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_TransformMeteringPoint_Landroid_graphics_PointF_);
			return cb_transformMeteringPoint_Landroid_graphics_PointF_;
		}

		/// <summary>
		/// Incoming path for transformMeteringPoint. It calls the managed TransformMeteringPoint
		/// and turns the PointF result into a new local JNI handle that Java receives as the return
		/// value.
		/// </summary>
		static IntPtr n_TransformMeteringPoint_Landroid_graphics_PointF_ (IntPtr jnienv, IntPtr native__this, IntPtr native_point)
		{
			// The receiver is resolved without taking ownership, because JNI owns the incoming
			// reference.
			global::Com.Telvavo.Cameraview.Engine.Metering.Camera1MeteringTransform __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Metering.Camera1MeteringTransform> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Android.Graphics.PointF? p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF> (native_point, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.PointF? __ret = __this.TransformMeteringPoint (p0!);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.metering']/class[@name='Camera1MeteringTransform']/method[@name='transformMeteringPoint' and count(parameter)=1 and parameter[1][@type='android.graphics.PointF']]"
		[Register ("transformMeteringPoint", "(Landroid/graphics/PointF;)Landroid/graphics/PointF;", "GetTransformMeteringPoint_Landroid_graphics_PointF_Handler")]
		public virtual unsafe global::Android.Graphics.PointF? TransformMeteringPoint (global::Android.Graphics.PointF? point)
		{
			// The finally block keeps point alive until Java has returned.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((point == null) ? IntPtr.Zero : ((global::Java.Lang.Object) point).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("transformMeteringPoint.(Landroid/graphics/PointF;)Landroid/graphics/PointF;", this, __args);
				// The returned local reference is taken over by the new wrapper; a null Java
				// result gives a null PointF.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (point);
			}
		}

		/// <summary>
		/// Cached delegate for incoming transformMeteringRegion calls.
		/// </summary>
		static Delegate? cb_transformMeteringRegion_Landroid_graphics_RectF_I;
#pragma warning disable 0169
		/// <summary>
		/// Lazily builds the reference-plus-int delegate that returns a reference around
		/// n_TransformMeteringRegion.
		/// </summary>
		static Delegate GetTransformMeteringRegion_Landroid_graphics_RectF_IHandler ()
		{
			if (cb_transformMeteringRegion_Landroid_graphics_RectF_I == null)
				cb_transformMeteringRegion_Landroid_graphics_RectF_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_L) n_TransformMeteringRegion_Landroid_graphics_RectF_I);
			return cb_transformMeteringRegion_Landroid_graphics_RectF_I;
		}

		/// <summary>
		/// Incoming path: a RectF and an int weight come in, and the Camera.Area that the managed
		/// method returns goes back to Java as a local handle.
		/// </summary>
		static IntPtr n_TransformMeteringRegion_Landroid_graphics_RectF_I (IntPtr jnienv, IntPtr native__this, IntPtr native_region, int weight)
		{
			global::Com.Telvavo.Cameraview.Engine.Metering.Camera1MeteringTransform __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Metering.Camera1MeteringTransform> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Android.Graphics.RectF? p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.RectF> (native_region, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Android.Hardware.Camera.Area? __ret = __this.TransformMeteringRegion (p0!, weight);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.metering']/class[@name='Camera1MeteringTransform']/method[@name='transformMeteringRegion' and count(parameter)=2 and parameter[1][@type='android.graphics.RectF'] and parameter[2][@type='int']]"
		[Register ("transformMeteringRegion", "(Landroid/graphics/RectF;I)Landroid/hardware/Camera$Area;", "GetTransformMeteringRegion_Landroid_graphics_RectF_IHandler")]
		public virtual unsafe global::Android.Hardware.Camera.Area? TransformMeteringRegion (global::Android.Graphics.RectF? region, int weight)
		{
			// Only region needs to be kept alive; weight is a primitive.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((region == null) ? IntPtr.Zero : ((global::Java.Lang.Object) region).Handle);
				__args [1] = new JniArgumentValue (weight);
				// Camera$Area is the JNI name for the nested Area class of
				// android.hardware.Camera.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("transformMeteringRegion.(Landroid/graphics/RectF;I)Landroid/hardware/Camera$Area;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera.Area> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (region);
			}
		}

#pragma warning disable 0169
		// This method is explicitly implemented as a member of an interface
		// Metadata.xml XPath interface reference: path="/api/package[@name='com.telvavo.cameraview.metering']/interface[@name='MeteringTransform']/method[@name='transformMeteringRegion' and count(parameter)=2 and parameter[1][@type='android.graphics.RectF'] and parameter[2][@type='int']]"
		Java.Lang.Object global::Com.Telvavo.Cameraview.Metering.IMeteringTransform.TransformMeteringRegion (global::Android.Graphics.RectF? p0, int p1)
		{
			// The interface declares a plain Java.Lang.Object return, so the Area result is cast
			// to that type. The call goes through the virtual TransformMeteringRegion, so a
			// subclass override also serves callers that use the interface.
			return global::Java.Interop.JavaObjectExtensions.JavaCast<Java.Lang.Object> (TransformMeteringRegion (p0, p1))!;
		}
#pragma warning restore 0169

		/// <summary>
		/// Member table for Camera1MeteringTransform. The constructor, both static fields and both
		/// transform methods resolve through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/metering/Camera1MeteringTransform", typeof (Camera1MeteringTransform));
	}
}
#pragma warning restore 1591
