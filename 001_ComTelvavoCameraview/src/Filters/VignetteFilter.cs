/*
 * Wraps the Java class com.telvavo.cameraview.filters.VignetteFilter so that managed code can
 * create it, read its fragment shader and get or set four float properties. Each property call is
 * passed through JNI to the Java method of the same name, with lookups made through the shared
 * _members table. Each static n_ method is the opposite path: Java calls it, it finds the managed
 * wrapper for the Java object, and it reads or writes the managed property. A managed subclass
 * that overrides a property is therefore reached from Java too. The Get...Handler methods make and
 * cache the delegates for those n_ methods on first request.
 */
using System;
using Android.Runtime;

namespace Com.Telvavo.Cameraview.Filters {
	[global::Android.Runtime.Register ("com/telvavo/cameraview/filters/VignetteFilter", DoNotGenerateAcw=true)]
	public class VignetteFilter : global::Com.Telvavo.Cameraview.Filter.BaseFilter, global::Com.Telvavo.Cameraview.Filter.ITwoParameterFilter {

		/// <summary>
		/// Holds the JNI lookup data for the Java class. The class name must match the Register
		/// attribute above, because every method and constructor call in this class is resolved
		/// through this one instance.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/filters/VignetteFilter", typeof (VignetteFilter));

		internal static IntPtr class_ref {
			// The raw handle of the Java class, taken from the peer type held in _members.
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
			// Together with ThresholdType, gives the binding runtime this class's Java class
			// handle and managed type.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this wrapper takes over
		/// the given reference or leaves it with the caller.
		/// </summary>
		protected VignetteFilter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe VignetteFilter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already set when this constructor runs for a Java object that already
			// exists, so returning here stops a second Java instance being created.
			if (Handle != IntPtr.Zero)
				return;

			// GetType() is passed rather than typeof(VignetteFilter), so a managed subclass gets
			// the Java type registered for that subclass.
			var reference = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// The new local reference is handed to the wrapper, which keeps it in place of the
			// caller.
			SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs after SetHandle, so any callback into managed code during the Java constructor
			// can find this wrapper.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		static Delegate cb_getFragmentShader;

		/// <summary>
		/// Made on the first request and reused after that. The runtime finds this method through
		/// the name given in the Register attribute on the getter below.
		/// </summary>
		static Delegate GetGetFragmentShaderHandler ()
		{
			if (cb_getFragmentShader == null)
				cb_getFragmentShader = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetFragmentShader));
			return cb_getFragmentShader;
		}

		static IntPtr n_GetFragmentShader (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves native__this owned by the JNI call; the wrapper only borrows
			// it.
			var __this = global::Java.Lang.Object.GetObject<VignetteFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads the property through the managed object, so a subclass override is what Java
			// receives, returned as a new Java string reference.
			return JNIEnv.NewString (__this.FragmentShader);
		}

		public override unsafe string FragmentShader {
			[Register ("getFragmentShader", "()Ljava/lang/String;", "GetGetFragmentShaderHandler")]
			get {
				// Virtual call, so a Java subclass override of getFragmentShader is used.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getFragmentShader.()Ljava/lang/String;", this, null);
				// TransferLocalRef lets the returned local reference be released once it has been
				// turned into a managed string.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getParameter1;

		static Delegate GetGetParameter1Handler ()
		{
			if (cb_getParameter1 == null)
				cb_getParameter1 = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_F (n_GetParameter1));
			return cb_getParameter1;
		}

		static float n_GetParameter1 (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<VignetteFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the managed value, which for an override in a managed subclass is that
			// override's result.
			return __this.Parameter1;
		}

		static Delegate cb_setParameter1_F;

		static Delegate GetSetParameter1_FHandler ()
		{
			if (cb_setParameter1_F == null)
				cb_setParameter1_F = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPF_V (n_SetParameter1_F));
			return cb_setParameter1_F;
		}

		static void n_SetParameter1_F (IntPtr jnienv, IntPtr native__this, float value)
		{
			var __this = global::Java.Lang.Object.GetObject<VignetteFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The float from Java is assigned through the managed setter, which may itself call
			// back into Java.
			__this.Parameter1 = value;
		}

		public virtual unsafe float Parameter1 {
			[Register ("getParameter1", "()F", "GetGetParameter1Handler")]
			get {
				// Single is the JNI float case, matching the ()F signature.
				return _members.InstanceMethods.InvokeVirtualSingleMethod ("getParameter1.()F", this, null);
			}
			[Register ("setParameter1", "(F)V", "GetSetParameter1_FHandler")]
			set {
				// One stack slot holds the float argument. It is valid only for the duration of
				// this call, and the Java method uses it only then.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setParameter1.(F)V", this, __args);
			}
		}

		static Delegate cb_getParameter2;

		static Delegate GetGetParameter2Handler ()
		{
			if (cb_getParameter2 == null)
				cb_getParameter2 = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_F (n_GetParameter2));
			return cb_getParameter2;
		}

		static float n_GetParameter2 (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<VignetteFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Same path as Parameter1, for the second value.
			return __this.Parameter2;
		}

		static Delegate cb_setParameter2_F;

		static Delegate GetSetParameter2_FHandler ()
		{
			if (cb_setParameter2_F == null)
				cb_setParameter2_F = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPF_V (n_SetParameter2_F));
			return cb_setParameter2_F;
		}

		static void n_SetParameter2_F (IntPtr jnienv, IntPtr native__this, float value)
		{
			var __this = global::Java.Lang.Object.GetObject<VignetteFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Passes the Java-supplied float to the managed Parameter2 setter.
			__this.Parameter2 = value;
		}

		public virtual unsafe float Parameter2 {
			[Register ("getParameter2", "()F", "GetGetParameter2Handler")]
			get {
				return _members.InstanceMethods.InvokeVirtualSingleMethod ("getParameter2.()F", this, null);
			}
			[Register ("setParameter2", "(F)V", "GetSetParameter2_FHandler")]
			set {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				// Signature (F)V: one float in, no result.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setParameter2.(F)V", this, __args);
			}
		}

		static Delegate cb_getVignetteScale;

		static Delegate GetGetVignetteScaleHandler ()
		{
			if (cb_getVignetteScale == null)
				cb_getVignetteScale = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_F (n_GetVignetteScale));
			return cb_getVignetteScale;
		}

		static float n_GetVignetteScale (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<VignetteFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Lets Java read VignetteScale through the managed object.
			return __this.VignetteScale;
		}

		static Delegate cb_setVignetteScale_F;

		static Delegate GetSetVignetteScale_FHandler ()
		{
			if (cb_setVignetteScale_F == null)
				cb_setVignetteScale_F = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPF_V (n_SetVignetteScale_F));
			return cb_setVignetteScale_F;
		}

		static void n_SetVignetteScale_F (IntPtr jnienv, IntPtr native__this, float scale)
		{
			var __this = global::Java.Lang.Object.GetObject<VignetteFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java argument is named scale here but is stored as the property value unchanged.
			__this.VignetteScale = scale;
		}

		public virtual unsafe float VignetteScale {
			[Register ("getVignetteScale", "()F", "GetGetVignetteScaleHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualSingleMethod ("getVignetteScale.()F", this, null);
			}
			[Register ("setVignetteScale", "(F)V", "GetSetVignetteScale_FHandler")]
			set {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				// Forwards the new scale to Java's setVignetteScale.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setVignetteScale.(F)V", this, __args);
			}
		}

		static Delegate cb_getVignetteShade;

		static Delegate GetGetVignetteShadeHandler ()
		{
			if (cb_getVignetteShade == null)
				cb_getVignetteShade = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_F (n_GetVignetteShade));
			return cb_getVignetteShade;
		}

		static float n_GetVignetteShade (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<VignetteFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Lets Java read VignetteShade through the managed object.
			return __this.VignetteShade;
		}

		static Delegate cb_setVignetteShade_F;

		static Delegate GetSetVignetteShade_FHandler ()
		{
			if (cb_setVignetteShade_F == null)
				cb_setVignetteShade_F = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPF_V (n_SetVignetteShade_F));
			return cb_setVignetteShade_F;
		}

		static void n_SetVignetteShade_F (IntPtr jnienv, IntPtr native__this, float shade)
		{
			var __this = global::Java.Lang.Object.GetObject<VignetteFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Stores the float from Java through the managed VignetteShade setter.
			__this.VignetteShade = shade;
		}

		public virtual unsafe float VignetteShade {
			[Register ("getVignetteShade", "()F", "GetGetVignetteShadeHandler")]
			get {
				// Float result of Java getVignetteShade, read with a virtual call.
				return _members.InstanceMethods.InvokeVirtualSingleMethod ("getVignetteShade.()F", this, null);
			}
			[Register ("setVignetteShade", "(F)V", "GetSetVignetteShade_FHandler")]
			set {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (value);
				// Forwards the new shade to Java's setVignetteShade.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setVignetteShade.(F)V", this, __args);
			}
		}
	}
}
