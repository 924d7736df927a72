/*
 * Wraps a Java brightness filter as a managed peer, with every member forwarding through JNI.
 * Brightness and Parameter1 each map to their own pair of Java float getter and setter, and
 * FragmentShader maps to the Java getter for the shader text. For each Java method there is a
 * static n_ entry point and a lazily cached delegate. Through them, Java calls on an instance of a
 * managed subclass come back to the C# property, so overrides run. Method IDs are resolved through
 * the static _members table, keyed by the name and signature strings in each accessor.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Filters {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.filters']/class[@name='BrightnessFilter']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/filters/BrightnessFilter", DoNotGenerateAcw=true)]
	public class BrightnessFilter : global::Com.Telvavo.Cameraview.Filter.BaseFilter, global::Com.Telvavo.Cameraview.Filter.IOneParameterFilter {

		/// <summary>
		/// Class handle taken from _members, shared by all instances of this type.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "Trimmer doesn't know about XAPeerMembers.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Lets the base type resolve members against this Java class.
			get { return _members; }
		}

		/// <summary>
		/// The runtime checks this class and type to decide between a virtual and a non-virtual JNI
		/// call for this peer.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "Trimmer doesn't know about XAPeerMembers.")]
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when an existing Java object is surfaced into .NET; transfer decides whether the
		/// peer owns the reference.
		/// </summary>
		protected BrightnessFilter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2067:'target method' argument does not satisfy 'DynamicallyAccessedMemberTypes.PublicConstructors' in call to 'System.Type.GetType(String)'. The return value of method 'System.Object.GetType()' does not have matching annotations. The source value must declare at least the same requirements as those declared on the target location it is assigned to.", Justification = "We're just re-surfacing a constructor that was already called and in a way that's safe.")]
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.filters']/class[@name='BrightnessFilter']/constructor[@name='BrightnessFilter' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe BrightnessFilter ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When a Java object is already attached, creating another would leave this peer
			// pointing at two objects, so the constructor stops here.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The Java object is created for GetType(), so subclasses get a matching Java
				// class, using the no-argument constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// Ownership of the local reference moves to the peer before the Java constructor
				// is run on it.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Null until first requested; then holds the getBrightness handler for all later calls.
		/// </summary>
		static Delegate? cb_getBrightness;
#pragma warning disable 0169
		static Delegate GetGetBrightnessHandler ()
		{
			if (cb_getBrightness == null)
				cb_getBrightness = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetBrightness);
			return cb_getBrightness;
		}

		/// <summary>
		/// Java-side entry for getBrightness: resolves the managed peer from the JNI reference and
		/// returns the property's value, which an override may supply.
		/// </summary>
		static float n_GetBrightness (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.BrightnessFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Brightness;
		}
#pragma warning restore 0169

		static Delegate? cb_setBrightness_F;
#pragma warning disable 0169
		static Delegate GetSetBrightness_FHandler ()
		{
			if (cb_setBrightness_F == null)
				cb_setBrightness_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetBrightness_F);
			return cb_setBrightness_F;
		}

		/// <summary>
		/// Passes Java's float straight to the Brightness setter of the managed peer.
		/// </summary>
		static void n_SetBrightness_F (IntPtr jnienv, IntPtr native__this, float brightness)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.BrightnessFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Brightness = brightness;
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads and writes go to the Java getBrightness and setBrightness every time, and the
		/// float is passed through unchanged. Any range or clamping is up to the Java side.
		/// </summary>
		public virtual unsafe float Brightness {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filters']/class[@name='BrightnessFilter']/method[@name='getBrightness' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getBrightness", "()F", "GetGetBrightnessHandler")]
			get {
				const string __id = "getBrightness.()F";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filters']/class[@name='BrightnessFilter']/method[@name='setBrightness' and count(parameter)=1 and parameter[1][@type='float']]"
			[global::Android.Runtime.Register ("setBrightness", "(F)V", "GetSetBrightness_FHandler")]
			set {
				const string __id = "setBrightness.(F)V";
				try {
					 // A stack buffer with one slot holds the float argument for the (F)V call.
					 JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Handler cache for getFragmentShader, filled on the first request.
		/// </summary>
		static Delegate? cb_getFragmentShader;
#pragma warning disable 0169
		static Delegate GetGetFragmentShaderHandler ()
		{
			if (cb_getFragmentShader == null)
				cb_getFragmentShader = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFragmentShader);
			return cb_getFragmentShader;
		}

		/// <summary>
		/// Returns the managed FragmentShader value to Java as a newly created Java string.
		/// </summary>
		static IntPtr n_GetFragmentShader (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.BrightnessFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.FragmentShader);
		}
#pragma warning restore 0169

		public override unsafe string? FragmentShader {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filters']/class[@name='BrightnessFilter']/method[@name='getFragmentShader' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getFragmentShader", "()Ljava/lang/String;", "GetGetFragmentShaderHandler")]
			get {
				const string __id = "getFragmentShader.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The Java string reference is handed over, converted to .NET and released.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for Java calls to getParameter1, created once and reused.
		/// </summary>
		static Delegate? cb_getParameter1;
#pragma warning disable 0169
		static Delegate GetGetParameter1Handler ()
		{
			if (cb_getParameter1 == null)
				cb_getParameter1 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetParameter1);
			return cb_getParameter1;
		}

		/// <summary>
		/// Reads Parameter1 on the managed peer, so a C# override answers Java's call.
		/// </summary>
		static float n_GetParameter1 (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.BrightnessFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Parameter1;
		}
#pragma warning restore 0169

		static Delegate? cb_setParameter1_F;
#pragma warning disable 0169
		static Delegate GetSetParameter1_FHandler ()
		{
			if (cb_setParameter1_F == null)
				cb_setParameter1_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetParameter1_F);
			return cb_setParameter1_F;
		}

		/// <summary>
		/// Writes Java's float into Parameter1 on the managed peer.
		/// </summary>
		static void n_SetParameter1_F (IntPtr jnienv, IntPtr native__this, float value)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.BrightnessFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Parameter1 = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls getParameter1 and setParameter1 in Java. This is a separate Java method pair from
		/// getBrightness and setBrightness, and this class does not link the two.
		/// </summary>
		public virtual unsafe float Parameter1 {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filters']/class[@name='BrightnessFilter']/method[@name='getParameter1' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getParameter1", "()F", "GetGetParameter1Handler")]
			get {
				const string __id = "getParameter1.()F";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filters']/class[@name='BrightnessFilter']/method[@name='setParameter1' and count(parameter)=1 and parameter[1][@type='float']]"
			[global::Android.Runtime.Register ("setParameter1", "(F)V", "GetSetParameter1_FHandler")]
			set {
				const string __id = "setParameter1.(F)V";
				try {
					 JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The value is copied into the argument slot before the void call.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// The shared member table maps the JNI class name to BrightnessFilter and caches the
		/// method IDs found under each key.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/filters/BrightnessFilter", typeof (BrightnessFilter));
	}
}
