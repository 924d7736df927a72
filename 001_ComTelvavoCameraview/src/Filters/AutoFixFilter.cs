/*
 * Exposes a Java image filter to .NET as a managed peer, and each member here forwards through JNI
 * to the Java object behind it. Reading FragmentShader, Parameter1 or Scale calls the Java getter,
 * and assigning Parameter1 or Scale calls the Java setter with one float. Calls can also come from
 * Java through the static n_ methods. When Java invokes one of these methods on an object whose
 * runtime type is a managed subclass, the registered handler finds the managed peer and reads or
 * writes the property, so a C# override takes effect. Every lookup goes through the single static
 * _members table, keyed by method name and JNI signature.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Filters {
	/// <summary>
	///  Tries to fix the image automatically.
	/// 
	///  Application developers can change the filter <strong>scale</strong> value using
	/// <code>
	///  AutoFixFilter.setParameter1(value).
	/// </code>
	/// </summary>
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.filters']/class[@name='AutoFixFilter']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/filters/AutoFixFilter", DoNotGenerateAcw=true)]
	public class AutoFixFilter : global::Com.Telvavo.Cameraview.Filter.BaseFilter, global::Com.Telvavo.Cameraview.Filter.IOneParameterFilter {

		/// <summary>
		/// Returns the JNI class reference held by _members, so every caller gets the same class
		/// handle for this type.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "Trimmer doesn't know about XAPeerMembers.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Gives the base object this class's member table, so inherited lookups resolve
			// against this Java class rather than the base filter's.
			get { return _members; }
		}

		/// <summary>
		/// The runtime compares a peer against this class and type when it chooses between a
		/// virtual and a non-virtual call into Java.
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
		/// Wraps a Java object that already exists; transfer says whether this peer takes over the
		/// JNI reference or leaves it with the caller.
		/// </summary>
		protected AutoFixFilter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2067:'target method' argument does not satisfy 'DynamicallyAccessedMemberTypes.PublicConstructors' in call to 'System.Type.GetType(String)'. The return value of method 'System.Object.GetType()' does not have matching annotations. The source value must declare at least the same requirements as those declared on the target location it is assigned to.", Justification = "We're just re-surfacing a constructor that was already called and in a way that's safe.")]
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.filters']/class[@name='AutoFixFilter']/constructor[@name='AutoFixFilter' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe AutoFixFilter ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java instance is already attached to this peer, so the
			// constructor returns early instead of creating a second one.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Allocates the Java object for the runtime type from GetType(), so a managed
				// subclass gets its own Java counterpart; "()V" selects the Java constructor that
				// takes no arguments.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// Takes ownership of the returned local reference, and must come before
				// FinishCreateInstance so that the constructor call has a bound target.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor body on the object that is now bound to this peer.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Handler for Java-to-.NET calls of getFragmentShader, created on the first request and
		/// reused after that.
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
		/// Entered from Java: finds the managed peer without taking ownership of the caller's
		/// reference, reads FragmentShader (which may be a C# override) and returns it to Java as a
		/// new Java string.
		/// </summary>
		static IntPtr n_GetFragmentShader (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.AutoFixFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.FragmentShader);
		}
#pragma warning restore 0169

		public override unsafe string? FragmentShader {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filters']/class[@name='AutoFixFilter']/method[@name='getFragmentShader' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getFragmentShader", "()Ljava/lang/String;", "GetGetFragmentShaderHandler")]
			get {
				// The method key joins the Java name to its JNI signature, which here means no
				// arguments and a java.lang.String result.
				const string __id = "getFragmentShader.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef hands the returned reference to GetString, which converts
					// it to a .NET string and releases the reference.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Stays null until GetGetParameter1Handler first runs, then holds the delegate that serves
		/// every later call.
		/// </summary>
		static Delegate? cb_getParameter1;
#pragma warning disable 0169
		static Delegate GetGetParameter1Handler ()
		{
			if (cb_getParameter1 == null)
				cb_getParameter1 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetParameter1);
			return cb_getParameter1;
		}

		static float n_GetParameter1 (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.AutoFixFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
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
		/// The float arrives from Java as a plain value and goes through the managed setter, so a
		/// C# override of Parameter1 sees it.
		/// </summary>
		static void n_SetParameter1_F (IntPtr jnienv, IntPtr native__this, float value)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.AutoFixFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Parameter1 = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// Maps to the Java methods getParameter1 and setParameter1. This property and Scale call
		/// separate Java methods, and nothing in this class keeps their values in step.
		/// </summary>
		public virtual unsafe float Parameter1 {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filters']/class[@name='AutoFixFilter']/method[@name='getParameter1' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getParameter1", "()F", "GetGetParameter1Handler")]
			get {
				const string __id = "getParameter1.()F";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filters']/class[@name='AutoFixFilter']/method[@name='setParameter1' and count(parameter)=1 and parameter[1][@type='float']]"
			[global::Android.Runtime.Register ("setParameter1", "(F)V", "GetSetParameter1_FHandler")]
			set {
				const string __id = "setParameter1.(F)V";
				try {
					 // A one-slot argument buffer on the stack, holding the single float that the
					 // (F)V signature expects, with no return value.
					 JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached callback for getScale, created lazily in the same way as the other handlers.
		/// </summary>
		static Delegate? cb_getScale;
#pragma warning disable 0169
		static Delegate GetGetScaleHandler ()
		{
			if (cb_getScale == null)
				cb_getScale = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetScale);
			return cb_getScale;
		}

		static float n_GetScale (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.AutoFixFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Scale;
		}
#pragma warning restore 0169

		static Delegate? cb_setScale_F;
#pragma warning disable 0169
		static Delegate GetSetScale_FHandler ()
		{
			if (cb_setScale_F == null)
				cb_setScale_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetScale_F);
			return cb_setScale_F;
		}

		/// <summary>
		/// Forwards a Java setScale call on a managed subclass to the Scale setter, so any override
		/// runs.
		/// </summary>
		static void n_SetScale_F (IntPtr jnienv, IntPtr native__this, float scale)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.AutoFixFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Scale = scale;
		}
#pragma warning restore 0169

		/// <summary>
		/// No value is stored on the managed side. Each read or write of Scale is a JNI call to
		/// getScale or setScale.
		/// </summary>
		public virtual unsafe float Scale {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filters']/class[@name='AutoFixFilter']/method[@name='getScale' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getScale", "()F", "GetGetScaleHandler")]
			get {
				const string __id = "getScale.()F";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filters']/class[@name='AutoFixFilter']/method[@name='setScale' and count(parameter)=1 and parameter[1][@type='float']]"
			[global::Android.Runtime.Register ("setScale", "(F)V", "GetSetScale_FHandler")]
			set {
				const string __id = "setScale.(F)V";
				try {
					 JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Binds the JNI class name to this managed type and caches method IDs under the __id keys,
		/// so only the first use of each member pays for the lookup.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/filters/AutoFixFilter", typeof (AutoFixFilter));
	}
}
