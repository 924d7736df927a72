/*
 * Lets managed code hold a Java object that implements
 * com.telvavo.cameraview.filter.TwoParameterFilter and use it through ITwoParameterFilter. Calls
 * go two ways. Outgoing members such as Copy, Draw, OnCreate, OnDestroy, SetSize and the
 * properties look up a JNI method ID on first use against the per-instance class_ref, then call it
 * on the wrapped handle. Incoming n_ methods receive a Java call, find the managed peer behind the
 * native this pointer and forward to the matching interface member; each Get...Handler creates
 * that delegate once. The constructor must validate the handle and take the global class reference
 * before any outgoing call, and Dispose frees that reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Filter {

	[global::Android.Runtime.Register ("com/telvavo/cameraview/filter/TwoParameterFilter", DoNotGenerateAcw=true)]
	internal partial class ITwoParameterFilterInvoker : global::Java.Lang.Object, global::Com.Telvavo.Cameraview.Filter.ITwoParameterFilter {
		/// <summary>
		/// Binds the Java interface name to this type. Validate reads java_class_ref from it, while
		/// outgoing calls resolve methods against class_ref, the class of the actual wrapped
		/// object.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/filter/TwoParameterFilter", typeof (ITwoParameterFilterInvoker));

		static IntPtr java_class_ref {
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
			// Returns the per-instance class_ref taken in the constructor, not the interface class
			// held by _members.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the runtime class of the wrapped object. It is set in the
		/// constructor and reset to IntPtr.Zero in Dispose, and every GetMethodID lookup below uses
		/// it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the managed peer already registered for the handle, or a new wrapper; transfer
		/// states whether the caller's reference is taken over.
		/// </summary>
		public static new global::Com.Telvavo.Cameraview.Filter.ITwoParameterFilter? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.ITwoParameterFilter> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor so that a handle whose object does not implement
		/// TwoParameterFilter is rejected before the wrapper owns it. For example, a
		/// java.lang.String handle throws InvalidCastException naming java.lang.String and the
		/// interface.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.telvavo.cameraview.filter.TwoParameterFilter"));
			return handle;
		}

		/// <summary>
		/// Frees the class reference once; the zero check and reset make a second Dispose skip this
		/// step. The base class then releases the object handle itself.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ITwoParameterFilterInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is valid only in the current JNI
			// frame. It is promoted to a global reference so later calls, possibly on other
			// threads, can use it, and the local one is deleted at once so it does not add to the
			// local reference table.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Kept in a static field so the delegate stays reachable for as long as Java code may call
		/// into it.
		/// </summary>
		static Delegate? cb_GetParameter2;
		#pragma warning disable 0169
		/// <summary>
		/// Builds the marshaling delegate for getParameter2 on the first request and returns the
		/// same instance afterwards. The null check takes no lock.
		/// </summary>
		static Delegate GetGetParameter2Handler ()
		{
			if (cb_GetParameter2 == null)
				cb_GetParameter2 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetParameter2);
			return cb_GetParameter2;
		}

		static float n_GetParameter2 (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the this reference belongs to the JNI caller; the
			// wrapper must not release it.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.ITwoParameterFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Parameter2;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Method ID for getParameter2, zero until the Parameter2 getter first runs. The IDs are
		/// per instance because each instance resolves them against its own class_ref.
		/// </summary>
		IntPtr id_GetParameter2;
		static Delegate? cb_SetParameter2_F;
		#pragma warning disable 0169
		static Delegate GetSetParameter2_FHandler ()
		{
			if (cb_SetParameter2_F == null)
				cb_SetParameter2_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetParameter2_F);
			return cb_SetParameter2_F;
		}

		static void n_SetParameter2_F (IntPtr jnienv, IntPtr native__this, float value)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.ITwoParameterFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards the jfloat from Java unchanged to the managed setter.
			__this.Parameter2 = value;
		}
		#pragma warning restore 0169

		IntPtr id_SetParameter2_F;
		static Delegate? cb_GetParameter1;
		#pragma warning disable 0169
		static Delegate GetGetParameter1Handler ()
		{
			if (cb_GetParameter1 == null)
				cb_GetParameter1 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetParameter1);
			return cb_GetParameter1;
		}

		static float n_GetParameter1 (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.ITwoParameterFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Parameter1;
		}
		#pragma warning restore 0169

		IntPtr id_GetParameter1;
		static Delegate? cb_SetParameter1_F;
		#pragma warning disable 0169
		static Delegate GetSetParameter1_FHandler ()
		{
			if (cb_SetParameter1_F == null)
				cb_SetParameter1_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetParameter1_F);
			return cb_SetParameter1_F;
		}

		static void n_SetParameter1_F (IntPtr jnienv, IntPtr native__this, float value)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.ITwoParameterFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Parameter1 = value;
		}
		#pragma warning restore 0169

		IntPtr id_SetParameter1_F;
		static Delegate? cb_Copy;
		#pragma warning disable 0169
		static Delegate GetCopyHandler ()
		{
			if (cb_Copy == null)
				cb_Copy = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Copy);
			return cb_Copy;
		}

		static IntPtr n_Copy (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.ITwoParameterFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Turns the managed IFilter result into a new local JNI reference for the Java caller;
			// a null result becomes a null reference.
			return JNIEnv.ToLocalJniHandle (__this.Copy ());
		}
		#pragma warning restore 0169

		IntPtr id_Copy;
		/// <summary>
		/// Calls copy() on the Java object. TransferLocalRef hands the returned local reference to
		/// GetObject, which releases it after wrapping, so repeated calls do not pile up
		/// references. A Java null comes back as null.
		/// </summary>
		public unsafe global::Com.Telvavo.Cameraview.Filter.IFilter? Copy ()
		{
			if (id_Copy == IntPtr.Zero)
				id_Copy = JNIEnv.GetMethodID (class_ref, "copy", "()Lcom/telvavo/cameraview/filter/Filter;");
			var __ret = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.IFilter> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_Copy), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		static Delegate? cb_Draw_JarrayF;
		#pragma warning disable 0169
		static Delegate GetDraw_JarrayFHandler ()
		{
			if (cb_Draw_JarrayF == null)
				cb_Draw_JarrayF = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJL_V) n_Draw_JarrayF);
			return cb_Draw_JarrayF;
		}

		static void n_Draw_JarrayF (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.ITwoParameterFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// p1 is a managed copy of the Java float array; writes made by the managed Draw stay
			// on the managed side.
			var p1 = (float[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (float));
			__this.Draw (p0, p1);
		}
		#pragma warning restore 0169

		IntPtr id_Draw_JarrayF;
		/// <summary>
		/// Copies p1 into a new Java float array, calls draw(J[F)V, and then copies the Java array
		/// back into p1, so changes made by Java reach the caller. For a 16-element p1, 16 floats
		/// go out and 16 come back. A null p1 is sent as a null array, and nothing is copied back.
		/// </summary>
		public unsafe void Draw (long p0, float[]? p1)
		{
			if (id_Draw_JarrayF == IntPtr.Zero)
				id_Draw_JarrayF = JNIEnv.GetMethodID (class_ref, "draw", "(J[F)V");
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			// The argument slots must follow the (J[F)V signature: slot 0 holds the long and slot
			// 1 holds the array reference.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (native_p1);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_Draw_JarrayF, __args);
			if (p1 != null) {
				JNIEnv.CopyArray (native_p1, p1);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static Delegate? cb_OnCreate_I;
		#pragma warning disable 0169
		static Delegate GetOnCreate_IHandler ()
		{
			if (cb_OnCreate_I == null)
				cb_OnCreate_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_OnCreate_I);
			return cb_OnCreate_I;
		}

		static void n_OnCreate_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.ITwoParameterFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards the jint from Java to the managed OnCreate unchanged.
			__this.OnCreate (p0);
		}
		#pragma warning restore 0169

		IntPtr id_OnCreate_I;
		/// <summary>
		/// Passes p0 as the single jint argument of onCreate(I)V.
		/// </summary>
		public unsafe void OnCreate (int p0)
		{
			if (id_OnCreate_I == IntPtr.Zero)
				id_OnCreate_I = JNIEnv.GetMethodID (class_ref, "onCreate", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_OnCreate_I, __args);
		}

		static Delegate? cb_OnDestroy;
		#pragma warning disable 0169
		static Delegate GetOnDestroyHandler ()
		{
			if (cb_OnDestroy == null)
				cb_OnDestroy = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnDestroy);
			return cb_OnDestroy;
		}

		static void n_OnDestroy (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.ITwoParameterFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnDestroy ();
		}
		#pragma warning restore 0169

		IntPtr id_OnDestroy;
		public unsafe void OnDestroy ()
		{
			if (id_OnDestroy == IntPtr.Zero)
				id_OnDestroy = JNIEnv.GetMethodID (class_ref, "onDestroy", "()V");
			// onDestroy takes no arguments, so no argument block is built.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_OnDestroy);
		}

		static Delegate? cb_SetSize_II;
		#pragma warning disable 0169
		static Delegate GetSetSize_IIHandler ()
		{
			if (cb_SetSize_II == null)
				cb_SetSize_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_SetSize_II);
			return cb_SetSize_II;
		}

		static void n_SetSize_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.ITwoParameterFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetSize (p0, p1);
		}
		#pragma warning restore 0169

		IntPtr id_SetSize_II;
		public unsafe void SetSize (int p0, int p1)
		{
			if (id_SetSize_II == IntPtr.Zero)
				id_SetSize_II = JNIEnv.GetMethodID (class_ref, "setSize", "(II)V");
			// The slots follow the (II)V order, p0 first and then p1; swapping them would swap the
			// two sizes on the Java side.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_SetSize_II, __args);
		}

		static Delegate? cb_GetFragmentShader;
		#pragma warning disable 0169
		static Delegate GetGetFragmentShaderHandler ()
		{
			if (cb_GetFragmentShader == null)
				cb_GetFragmentShader = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFragmentShader);
			return cb_GetFragmentShader;
		}

		static IntPtr n_GetFragmentShader (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.ITwoParameterFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// NewString creates a Java string as a new local reference for the caller; a null
			// managed string becomes a null reference.
			return JNIEnv.NewString (__this.FragmentShader);
		}
		#pragma warning restore 0169

		IntPtr id_GetFragmentShader;
		static Delegate? cb_GetVertexShader;
		#pragma warning disable 0169
		static Delegate GetGetVertexShaderHandler ()
		{
			if (cb_GetVertexShader == null)
				cb_GetVertexShader = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetVertexShader);
			return cb_GetVertexShader;
		}

		static IntPtr n_GetVertexShader (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.ITwoParameterFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.VertexShader);
		}
		#pragma warning restore 0169

		IntPtr id_GetVertexShader;
		/// <summary>
		/// The getter and setter cache separate method IDs, getParameter2 ()F and setParameter2
		/// (F)V, each looked up once per instance.
		/// </summary>
		public unsafe float Parameter2 {
			get {
				if (id_GetParameter2 == IntPtr.Zero)
					id_GetParameter2 = JNIEnv.GetMethodID (class_ref, "getParameter2", "()F");
				var __ret = JNIEnv.CallFloatMethod (((global::Java.Lang.Object) this).Handle, id_GetParameter2);
				return __ret;
			}
			set {
				if (id_SetParameter2_F == IntPtr.Zero)
					id_SetParameter2_F = JNIEnv.GetMethodID (class_ref, "setParameter2", "(F)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				// Passes the new value as the single jfloat argument.
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_SetParameter2_F, __args);
			}
		}

		/// <summary>
		/// Same pattern as Parameter2, but bound to getParameter1 and setParameter1.
		/// </summary>
		public unsafe float Parameter1 {
			get {
				if (id_GetParameter1 == IntPtr.Zero)
					id_GetParameter1 = JNIEnv.GetMethodID (class_ref, "getParameter1", "()F");
				var __ret = JNIEnv.CallFloatMethod (((global::Java.Lang.Object) this).Handle, id_GetParameter1);
				return __ret;
			}
			set {
				if (id_SetParameter1_F == IntPtr.Zero)
					id_SetParameter1_F = JNIEnv.GetMethodID (class_ref, "setParameter1", "(F)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_SetParameter1_F, __args);
			}
		}

		public unsafe string? FragmentShader {
			get {
				if (id_GetFragmentShader == IntPtr.Zero)
					id_GetFragmentShader = JNIEnv.GetMethodID (class_ref, "getFragmentShader", "()Ljava/lang/String;");
				// GetString copies the Java string into a managed string and, with
				// TransferLocalRef, releases the local reference; a Java null gives null.
				var __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_GetFragmentShader), JniHandleOwnership.TransferLocalRef);
				return __ret;
			}
		}

		public unsafe string? VertexShader {
			get {
				if (id_GetVertexShader == IntPtr.Zero)
					id_GetVertexShader = JNIEnv.GetMethodID (class_ref, "getVertexShader", "()Ljava/lang/String;");
				// Same conversion as FragmentShader, applied to the result of getVertexShader.
				var __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_GetVertexShader), JniHandleOwnership.TransferLocalRef);
				return __ret;
			}
		}
	}
}
