/*
 * Lets managed code call a Java object that implements com.telvavo.cameraview.filter.Filter
 * through IFilter, and lets Java call managed IFilter implementations. Construction checks the
 * object's class and keeps its runtime class as a global reference in class_ref. Each public
 * member looks up its Java method ID on that class once, caches it per instance and calls through
 * JNI. The static n_ methods go the other way: Java invokes them with a raw handle, they find the
 * managed peer and forward the call, and the Get...Handler methods build and cache those delegates
 * on first request.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Filter;

/// <java-name>com/telvavo/cameraview/filter/Filter</java-name>
[global::Android.Runtime.RegisterAttribute ("com/telvavo/cameraview/filter/Filter", DoNotGenerateAcw=true)]
internal class IFilterInvoker : global::Java.Lang.Object, global::Com.Telvavo.Cameraview.Filter.IFilter {
	/// <summary>
	/// Class of the Filter interface itself, used by Validate; unlike class_ref it does not depend
	/// on any instance.
	/// </summary>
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
		// Reports the object's actual runtime class, not the interface class, since that is the
		// class the method IDs below are resolved on.
		get { return class_ref; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Global reference owned by this instance: created in the constructor and released in Dispose,
	/// so lookups made after Dispose find it zeroed.
	/// </summary>
	IntPtr class_ref;

	public static new global::Com.Telvavo.Cameraview.Filter.IFilter? GetObject (IntPtr handle, JniHandleOwnership transfer)
	{
		// Hides the base GetObject so callers get an IFilter-typed result from a handle.
		return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.IFilter> (handle, transfer);
	}

	static IntPtr Validate (IntPtr handle)
	{
		// Runs as the base-constructor argument, so an object that does not implement Filter is
		// rejected before any wrapper state exists, with the message naming its real class.
		if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
			throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
					JNIEnv.GetClassNameFromInstance (handle), "com.telvavo.cameraview.filter.Filter"));
		return handle;
	}

	protected override void Dispose (bool disposing)
	{
		// Zeroing after deletion makes a second Dispose skip the delete, so the global reference
		// is freed at most once.
		if (this.class_ref != IntPtr.Zero)
			JNIEnv.DeleteGlobalRef (this.class_ref);
		this.class_ref = IntPtr.Zero;
		base.Dispose (disposing);
	}

	public IFilterInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
	{
		// GetObjectClass returns a local reference that dies with the current JNI frame, so it is
		// promoted to a global one for the wrapper's lifetime and the local copy is dropped at
		// once.
		IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
		this.class_ref = JNIEnv.NewGlobalRef (local_ref);
		JNIEnv.DeleteLocalRef (local_ref);
	}

	static Delegate? cb_getFragmentShader;
#pragma warning disable 0169
	static Delegate GetGetFragmentShaderHandler ()
	{
		// Built once and kept in a static field, so the same callback is handed out every time and
		// stays referenced while Java may call it.
		if (cb_getFragmentShader == null)
			cb_getFragmentShader = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFragmentShader);
		return cb_getFragmentShader;
	}

	static IntPtr n_GetFragmentShader (IntPtr jnienv, IntPtr native__this)
	{
		// DoNotTransfer because the handle belongs to the Java caller; the wrapper must not delete
		// it.
		global::Com.Telvavo.Cameraview.Filter.IFilter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.IFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// The managed string becomes a new Java local reference returned to the Java caller.
		return JNIEnv.NewString (__this.FragmentShader);
	}
#pragma warning restore 0169

	IntPtr id_getFragmentShader;
	public unsafe string? FragmentShader {
		get {
			// Cached per instance rather than statically because it is resolved against class_ref,
			// which may differ between instances.
			if (id_getFragmentShader == IntPtr.Zero)
				id_getFragmentShader = JNIEnv.GetMethodID (class_ref, "getFragmentShader", "()Ljava/lang/String;");
			// GetString converts the result and releases its local reference; a null Java string
			// gives null.
			return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getFragmentShader), JniHandleOwnership.TransferLocalRef);
		}
	}

	static Delegate? cb_getVertexShader;
#pragma warning disable 0169
	static Delegate GetGetVertexShaderHandler ()
	{
		if (cb_getVertexShader == null)
			cb_getVertexShader = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetVertexShader);
		return cb_getVertexShader;
	}

	static IntPtr n_GetVertexShader (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Telvavo.Cameraview.Filter.IFilter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.IFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return JNIEnv.NewString (__this.VertexShader);
	}
#pragma warning restore 0169

	IntPtr id_getVertexShader;
	public unsafe string? VertexShader {
		get {
			if (id_getVertexShader == IntPtr.Zero)
				id_getVertexShader = JNIEnv.GetMethodID (class_ref, "getVertexShader", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getVertexShader), JniHandleOwnership.TransferLocalRef);
		}
	}

	static Delegate? cb_copy;
#pragma warning disable 0169
	static Delegate GetCopyHandler ()
	{
		if (cb_copy == null)
			cb_copy = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Copy);
		return cb_copy;
	}

	static IntPtr n_Copy (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Telvavo.Cameraview.Filter.IFilter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.IFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// ToLocalJniHandle gives Java a local reference to the managed result.
		return JNIEnv.ToLocalJniHandle (__this.Copy ());
	}
#pragma warning restore 0169

	IntPtr id_copy;
	public unsafe global::Com.Telvavo.Cameraview.Filter.IFilter? Copy ()
	{
		if (id_copy == IntPtr.Zero)
			id_copy = JNIEnv.GetMethodID (class_ref, "copy", "()Lcom/telvavo/cameraview/filter/Filter;");
		// The copy arrives as a new local reference and is wrapped with ownership transferred.
		return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.IFilter> (JNIEnv.CallObjectMethod (Handle, id_copy), JniHandleOwnership.TransferLocalRef);
	}

	static Delegate? cb_draw_JarrayF;
#pragma warning disable 0169
	static Delegate GetDraw_JarrayFHandler ()
	{
		if (cb_draw_JarrayF == null)
			cb_draw_JarrayF = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJL_V) n_Draw_JarrayF);
		return cb_draw_JarrayF;
	}

	static void n_Draw_JarrayF (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1)
	{
		global::Com.Telvavo.Cameraview.Filter.IFilter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.IFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// Copies the Java array into a managed one without taking over the caller's reference.
		float[]? p1 = (float[]?) global::Android.Runtime.JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (float));
		__this.Draw (p0, p1);
		// Copying back after Draw makes in-place writes by the managed implementation visible in
		// the Java caller's array.
		if (p1 != null)
			JNIEnv.CopyArray (p1, native_p1);
	}
#pragma warning restore 0169

	IntPtr id_draw_JarrayF;
	public unsafe void Draw (long p0, float[]? p1)
	{
		if (id_draw_JarrayF == IntPtr.Zero)
			id_draw_JarrayF = JNIEnv.GetMethodID (class_ref, "draw", "(J[F)V");
		// Java cannot see managed memory, so p1 is copied into a new Java array first.
		IntPtr native_p1 = JNIEnv.NewArray (p1);
		JNIEnv.CallVoidMethod (Handle, id_draw_JarrayF, new JValue (p0), new JValue (native_p1));
		// Java's changes are copied back into p1 and the temporary Java array is freed; when p1 is
		// null both steps are skipped.
		if (p1 != null) {
			JNIEnv.CopyArray (native_p1, p1);
			JNIEnv.DeleteLocalRef(native_p1);
		}
	}

	static Delegate? cb_onCreate_I;
#pragma warning disable 0169
	static Delegate GetOnCreate_IHandler ()
	{
		if (cb_onCreate_I == null)
			cb_onCreate_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_OnCreate_I);
		return cb_onCreate_I;
	}

	static void n_OnCreate_I (IntPtr jnienv, IntPtr native__this, int p0)
	{
		global::Com.Telvavo.Cameraview.Filter.IFilter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.IFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.OnCreate (p0);
	}
#pragma warning restore 0169

	IntPtr id_onCreate_I;
	public unsafe void OnCreate (int p0)
	{
		if (id_onCreate_I == IntPtr.Zero)
			id_onCreate_I = JNIEnv.GetMethodID (class_ref, "onCreate", "(I)V");
		// Arguments are passed by position in JValue wrappers, so their order must follow the
		// signature "(I)V".
		JNIEnv.CallVoidMethod (Handle, id_onCreate_I, new JValue (p0));
	}

	static Delegate? cb_onDestroy;
#pragma warning disable 0169
	static Delegate GetOnDestroyHandler ()
	{
		if (cb_onDestroy == null)
			cb_onDestroy = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnDestroy);
		return cb_onDestroy;
	}

	static void n_OnDestroy (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Telvavo.Cameraview.Filter.IFilter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.IFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.OnDestroy ();
	}
#pragma warning restore 0169

	IntPtr id_onDestroy;
	public unsafe void OnDestroy ()
	{
		if (id_onDestroy == IntPtr.Zero)
			id_onDestroy = JNIEnv.GetMethodID (class_ref, "onDestroy", "()V");
		JNIEnv.CallVoidMethod (Handle, id_onDestroy);
	}

	static Delegate? cb_setSize_II;
#pragma warning disable 0169
	static Delegate GetSetSize_IIHandler ()
	{
		if (cb_setSize_II == null)
			cb_setSize_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_SetSize_II);
		return cb_setSize_II;
	}

	static void n_SetSize_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
	{
		global::Com.Telvavo.Cameraview.Filter.IFilter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.IFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.SetSize (p0, p1);
	}
#pragma warning restore 0169

	IntPtr id_setSize_II;
	public unsafe void SetSize (int p0, int p1)
	{
		if (id_setSize_II == IntPtr.Zero)
			id_setSize_II = JNIEnv.GetMethodID (class_ref, "setSize", "(II)V");
		// p0 and p1 go in that order to match "(II)V"; Java receives them by position only.
		JNIEnv.CallVoidMethod (Handle, id_setSize_II, new JValue (p0), new JValue (p1));
	}

	/// <summary>
	/// Bound to the Filter interface class and to this invoker type; java_class_ref and
	/// ThresholdType both read from it.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/filter/Filter", typeof (global::Com.Telvavo.Cameraview.Filter.IFilterInvoker));
}
