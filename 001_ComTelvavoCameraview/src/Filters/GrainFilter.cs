/*
 * Exposes the Java class com/telvavo/cameraview/filters/GrainFilter to managed code, with its
 * shader text and two float values, Parameter1 and Strength, which map to separate Java getter and
 * setter methods. Property accessors invoke those Java methods by name and signature through the
 * static _members table and keep no state of their own. Static handler methods carry Java-side
 * calls back into the C# properties for instances backed by a managed subclass, so an override of
 * FragmentShader, Parameter1 or Strength is what Java sees.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Filters {
	// Metadata.xml XPath class reference: path="/package[@name='com.telvavo.cameraview.filters']/class[@name='GrainFilter']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/filters/GrainFilter", DoNotGenerateAcw=true)]
	public class GrainFilter : global::Com.Telvavo.Cameraview.Filter.BaseFilter, global::Com.Telvavo.Cameraview.Filter.IOneParameterFilter {
		/// <summary>
		/// Read from _members on each access, so it always refers to the GrainFilter Java class.
		/// </summary>
		internal new static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// JniPeerMembers and the two Threshold members report this class's own peer data, so the
		/// base class does not treat a GrainFilter as a plain BaseFilter.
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
		/// Builds a wrapper around a Java object that already exists; the transfer argument decides
		/// whether the reference is taken over.
		/// </summary>
		protected GrainFilter (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/package[@name='com.telvavo.cameraview.filters']/class[@name='GrainFilter']/constructor[@name='GrainFilter' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe GrainFilter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
		// Handle is nonzero only if a Java object is already attached, in which case creating
		// another is skipped.
		if (Handle != IntPtr.Zero)
			return;

		// The runtime type, not GrainFilter itself, picks the Java class, so subclasses get their
		// own Java counterpart.
		var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
		// Takes ownership of the new local reference so it is not leaked and can be used by the
		// next step.
		SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
		_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
	}

		static Delegate? cb_getFragmentShader;
#pragma warning disable 0169
		static Delegate GetGetFragmentShaderHandler ()
		{
			// Built once on first request and reused for every later request.
			if (cb_getFragmentShader is null)
				cb_getFragmentShader = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFragmentShader);
			return cb_getFragmentShader;
		}

		static IntPtr n_GetFragmentShader (IntPtr jnienv, IntPtr native__this)
		{
			// Borrows the JNI reference rather than owning it, since it belongs to the Java call
			// in progress.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.GrainFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns a fresh Java string built from whatever the managed FragmentShader yields,
			// override or not.
			return JNIEnv.NewString (__this.FragmentShader);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/package[@name='com.telvavo.cameraview.filters']/class[@name='GrainFilter']/method[@name='getFragmentShader' and count(parameter)=0]"
		public override unsafe string FragmentShader {
			[Register ("getFragmentShader", "()Ljava/lang/String;", "GetGetFragmentShaderHandler")]
			get {
				const string __id = "getFragmentShader.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The local reference from Java is released after conversion; the ! does not test
				// for null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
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
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.GrainFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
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
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.GrainFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Routes a Java setParameter1 call into the C# property, so a managed override
			// receives the value.
			__this.Parameter1 = value;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/package[@name='com.telvavo.cameraview.filters']/class[@name='GrainFilter']/method[@name='getParameter1' and count(parameter)=0]"
		public virtual unsafe float Parameter1 {
			[Register ("getParameter1", "()F", "GetGetParameter1Handler")]
			get {
				const string __id = "getParameter1.()F";
				// Calls Java getParameter1 virtually and returns its float unchanged.
				var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				return __rm;
			}
			[Register ("setParameter1", "(F)V", "GetSetParameter1_FHandler")]
			set {
				const string __id = "setParameter1.(F)V";
				// A one-element stack buffer holds the float; for example 0.25f reaches
				// setParameter1 as 0.25f, with no range check here.
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate? cb_getStrength;
#pragma warning disable 0169
		static Delegate GetGetStrengthHandler ()
		{
			if (cb_getStrength is null)
				cb_getStrength = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetStrength);
			return cb_getStrength;
		}

		static float n_GetStrength (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.GrainFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Strength;
		}
#pragma warning restore 0169

		static Delegate? cb_setStrength_F;
#pragma warning disable 0169
		static Delegate GetSetStrength_FHandler ()
		{
			if (cb_setStrength_F is null)
				cb_setStrength_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetStrength_F);
			return cb_setStrength_F;
		}

		static void n_SetStrength_F (IntPtr jnienv, IntPtr native__this, float strength)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.GrainFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Java setStrength on a managed-backed instance lands in this C# setter, separate from
			// Parameter1's path.
			__this.Strength = strength;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/package[@name='com.telvavo.cameraview.filters']/class[@name='GrainFilter']/method[@name='getStrength' and count(parameter)=0]"
		public virtual unsafe float Strength {
			[Register ("getStrength", "()F", "GetGetStrengthHandler")]
			get {
				const string __id = "getStrength.()F";
				var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				return __rm;
			}
			[Register ("setStrength", "(F)V", "GetSetStrength_FHandler")]
			set {
				const string __id = "setStrength.(F)V";
				var __args = stackalloc JniArgumentValue [1];
				// Values pass through unchanged; a negative or very large float is not clamped on
				// this side.
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// One table per class binds the Java name to GrainFilter; all lookups, class handles and
		/// constructor calls above use it.
		/// </summary>
		private static readonly XAPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/filters/GrainFilter", typeof (GrainFilter));
	}
}
