/*
 * Exposes the Java class com/telvavo/cameraview/filters/GammaFilter to managed code, with its
 * shader text and two float values, Gamma and Parameter1. Each value is read or written by
 * invoking the Java getter or setter by name and signature; nothing is cached in C#. All lookups
 * go through the static _members table. In the other direction, registered handler methods pass
 * Java calls on a managed-subclass instance to the C# properties, so overrides run.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Filters {
	// Metadata.xml XPath class reference: path="/package[@name='com.telvavo.cameraview.filters']/class[@name='GammaFilter']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/filters/GammaFilter", DoNotGenerateAcw=true)]
	public class GammaFilter : global::Com.Telvavo.Cameraview.Filter.BaseFilter, global::Com.Telvavo.Cameraview.Filter.IOneParameterFilter {
		/// <summary>
		/// Class handle comes from _members, so it always matches the class name given there.
		/// </summary>
		internal new static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// These three overrides report GammaFilter's own Java class and managed type from
		/// _members, in place of BaseFilter's.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference instead of creating a new object; ownership follows the
		/// transfer argument.
		/// </summary>
		protected GammaFilter (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/package[@name='com.telvavo.cameraview.filters']/class[@name='GammaFilter']/constructor[@name='GammaFilter' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe GammaFilter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
		// Skips creation when a Java object is already attached, so the constructor never makes
		// two Java instances for one wrapper.
		if (Handle != IntPtr.Zero)
			return;

		// GetType() makes a managed subclass's own Java class the one that gets instantiated, not
		// the fixed GammaFilter class.
		var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
		SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
		// Runs the Java no-argument constructor on the object whose handle was just stored.
		_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
	}

		static Delegate? cb_getFragmentShader;
#pragma warning disable 0169
		static Delegate GetGetFragmentShaderHandler ()
		{
			// The delegate is built lazily and then kept in the static field for reuse.
			if (cb_getFragmentShader is null)
				cb_getFragmentShader = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFragmentShader);
			return cb_getFragmentShader;
		}

		static IntPtr n_GetFragmentShader (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves the incoming reference with the JNI caller; the wrapper only
			// borrows it.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.GammaFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.FragmentShader);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/package[@name='com.telvavo.cameraview.filters']/class[@name='GammaFilter']/method[@name='getFragmentShader' and count(parameter)=0]"
		public override unsafe string FragmentShader {
			[Register ("getFragmentShader", "()Ljava/lang/String;", "GetGetFragmentShaderHandler")]
			get {
				const string __id = "getFragmentShader.()Ljava/lang/String;";
				// Invoked virtually, so a Java subclass's getFragmentShader runs if it overrides
				// one.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef frees the returned local reference once it is converted to a
				// managed string.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static Delegate? cb_getGamma;
#pragma warning disable 0169
		static Delegate GetGetGammaHandler ()
		{
			if (cb_getGamma is null)
				cb_getGamma = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetGamma);
			return cb_getGamma;
		}

		static float n_GetGamma (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.GammaFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Gamma;
		}
#pragma warning restore 0169

		static Delegate? cb_setGamma_F;
#pragma warning disable 0169
		static Delegate GetSetGamma_FHandler ()
		{
			if (cb_setGamma_F is null)
				cb_setGamma_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetGamma_F);
			return cb_setGamma_F;
		}

		static void n_SetGamma_F (IntPtr jnienv, IntPtr native__this, float gamma)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.GammaFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Assigning the C# property lets a managed override of Gamma see values that Java code
			// sets.
			__this.Gamma = gamma;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/package[@name='com.telvavo.cameraview.filters']/class[@name='GammaFilter']/method[@name='getGamma' and count(parameter)=0]"
		public virtual unsafe float Gamma {
			[Register ("getGamma", "()F", "GetGetGammaHandler")]
			get {
				const string __id = "getGamma.()F";
				// The float is returned straight from Java getGamma, with no conversion or caching
				// here.
				var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				return __rm;
			}
			[Register ("setGamma", "(F)V", "GetSetGamma_FHandler")]
			set {
				const string __id = "setGamma.(F)V";
				// The single float argument sits on the stack; a value of 2.2f, say, is passed to
				// setGamma unchanged, with no check on this side.
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate? cb_getParameter1;
#pragma warning disable 0169
		static Delegate GetGetParameter1Handler ()
		{
			if (cb_getParameter1 is null)
				cb_getParameter1 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetParameter1);
			return cb_getParameter1;
		}

		static float n_GetParameter1 (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.GammaFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Parameter1;
		}
#pragma warning restore 0169

		static Delegate? cb_setParameter1_F;
#pragma warning disable 0169
		static Delegate GetSetParameter1_FHandler ()
		{
			if (cb_setParameter1_F is null)
				cb_setParameter1_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetParameter1_F);
			return cb_setParameter1_F;
		}

		static void n_SetParameter1_F (IntPtr jnienv, IntPtr native__this, float value)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.GammaFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Parameter1 has a handler pair separate from Gamma because the two map to different
			// Java methods.
			__this.Parameter1 = value;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/package[@name='com.telvavo.cameraview.filters']/class[@name='GammaFilter']/method[@name='getParameter1' and count(parameter)=0]"
		public virtual unsafe float Parameter1 {
			[Register ("getParameter1", "()F", "GetGetParameter1Handler")]
			get {
				const string __id = "getParameter1.()F";
				var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				return __rm;
			}
			[Register ("setParameter1", "(F)V", "GetSetParameter1_FHandler")]
			set {
				const string __id = "setParameter1.(F)V";
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Binds the Java class name to GammaFilter; every name-and-signature lookup in this class
		/// is resolved through it.
		/// </summary>
		private static readonly XAPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/filters/GammaFilter", typeof (GammaFilter));
	}
}
