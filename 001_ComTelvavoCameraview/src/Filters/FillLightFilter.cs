/*
 * Wraps the Java class com/telvavo/cameraview/filters/FillLightFilter so managed code can create
 * it and work with its fragment shader text and two float values, Parameter1 and Strength. Each
 * property getter or setter looks up the matching Java method by name and signature through the
 * static _members table and invokes it, so the Java object holds all state. The static n_ methods
 * run the other way: when Java calls one of those methods on an object backed by a managed
 * subclass, a handler resolves the managed peer and forwards to the C# property, so overrides take
 * effect.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Filters {
	// Metadata.xml XPath class reference: path="/package[@name='com.telvavo.cameraview.filters']/class[@name='FillLightFilter']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/filters/FillLightFilter", DoNotGenerateAcw=true)]
	public class FillLightFilter : global::Com.Telvavo.Cameraview.Filter.BaseFilter, global::Com.Telvavo.Cameraview.Filter.IOneParameterFilter {
		/// <summary>
		/// JNI class handle for the Java class, read from _members each time rather than kept in a
		/// field; new hides the base class member of the same name.
		/// </summary>
		internal new static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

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
		/// Used when a Java object already exists and needs a managed wrapper; transfer says
		/// whether this wrapper takes over the given reference.
		/// </summary>
		protected FillLightFilter (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/package[@name='com.telvavo.cameraview.filters']/class[@name='FillLightFilter']/constructor[@name='FillLightFilter' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe FillLightFilter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
		// A nonzero handle means a Java object is already attached to this wrapper, so no second
		// one is created.
		if (Handle != IntPtr.Zero)
			return;

		// Passing GetType() rather than this fixed class lets a managed subclass get its own Java
		// class instantiated; ()V selects the no-argument Java constructor.
		var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
		// The handle must be set before FinishCreateInstance, which runs the Java constructor on
		// this object.
		SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
		_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
	}

		static Delegate? cb_getFragmentShader;
#pragma warning disable 0169
		static Delegate GetGetFragmentShaderHandler ()
		{
			// Only the first request builds the delegate; later requests reuse the cached one.
			if (cb_getFragmentShader is null)
				cb_getFragmentShader = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFragmentShader);
			return cb_getFragmentShader;
		}

		static IntPtr n_GetFragmentShader (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed object behind the Java reference without taking ownership, since
			// the reference belongs to the calling JNI frame.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.FillLightFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed FragmentShader, possibly a C# override, becomes a new Java string
			// returned to the Java caller.
			return JNIEnv.NewString (__this.FragmentShader);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/package[@name='com.telvavo.cameraview.filters']/class[@name='FillLightFilter']/method[@name='getFragmentShader' and count(parameter)=0]"
		public override unsafe string FragmentShader {
			[Register ("getFragmentShader", "()Ljava/lang/String;", "GetGetFragmentShaderHandler")]
			get {
				const string __id = "getFragmentShader.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Converts the returned Java string and releases its local reference; the ! only
				// silences the nullability warning and checks nothing.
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
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.FillLightFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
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
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.FillLightFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Parameter1 = value;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/package[@name='com.telvavo.cameraview.filters']/class[@name='FillLightFilter']/method[@name='getParameter1' and count(parameter)=0]"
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
				// One stack slot holds the single float argument, so the call makes no heap
				// allocation; 0.5f, for example, reaches setParameter1 as 0.5f, with no range
				// check on this side.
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
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.FillLightFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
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
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.FillLightFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Strength = strength;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/package[@name='com.telvavo.cameraview.filters']/class[@name='FillLightFilter']/method[@name='getStrength' and count(parameter)=0]"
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
				// No clamping happens here either: a value such as -3f or 2f goes to setStrength
				// exactly as given.
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Per-class table that binds the Java class name to FillLightFilter; every member lookup,
		/// class handle and instance creation above goes through it.
		/// </summary>
		private static readonly XAPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/filters/FillLightFilter", typeof (FillLightFilter));
	}
}
