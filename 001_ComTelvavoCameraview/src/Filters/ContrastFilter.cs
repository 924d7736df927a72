/*
 * Wraps a Java contrast filter so managed code can create it, read its fragment shader source, and
 * get or set its contrast and first parameter as floats. Each managed property forwards through
 * the static _members table to the matching Java method. The static n_ callbacks run the other
 * way, so Java calls reach managed overrides of those members. The public constructor creates the
 * Java object and binds its handle before any property is used.
 */
using System;

using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Filters {
	// This class is generated from the Java archive.
	//     Java type: com.telvavo.cameraview.filters.ContrastFilter
	[global::Android.Runtime.Register ("com/telvavo/cameraview/filters/ContrastFilter", DoNotGenerateAcw=true)]
	public class ContrastFilter : global::Com.Telvavo.Cameraview.Filter.BaseFilter, global::Com.Telvavo.Cameraview.Filter.IOneParameterFilter {
		/// <summary>
		/// Lookup table for the Java class named here. It resolves method IDs from strings such as
		/// "getContrast.()F" and is shared by every ContrastFilter instance.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/filters/ContrastFilter", typeof (ContrastFilter));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns this class's own table instead of BaseFilter's, so member lookups resolve
		/// against the ContrastFilter Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType mark this type as the dispatch boundary. If an
		/// instance's runtime type is a managed subclass, calls are sent to this class's Java code.
		/// That stops a base call made from an override from looping back into the override.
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
		/// Wraps an existing Java object, with transfer saying whether this instance takes over the
		/// passed JNI reference.
		/// </summary>
		protected ContrastFilter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe ContrastFilter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// A nonzero Handle means a Java object is already bound to this instance, so no second
			// one is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Creation is split into steps. StartCreateInstance allocates the object for the
				// runtime type, so a managed subclass gets its own Java class. SetHandle then
				// binds it before FinishCreateInstance runs the "()V" constructor, so Java calls
				// made during construction can already find this instance.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for Java's getContrast callback. GetGetContrastHandler builds it on first
		/// request and reuses it after that.
		/// </summary>
		static Delegate cb_getContrast;
#pragma warning disable 0169
		static Delegate GetGetContrastHandler ()
		{
			if (cb_getContrast == null)
				cb_getContrast = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetContrast);
			return cb_getContrast;
		}

		/// <summary>
		/// Runs when Java calls getContrast on an object that has a managed peer. It finds the peer
		/// without taking ownership of native__this and returns its Contrast, so a managed override
		/// is used.
		/// </summary>
		static float n_GetContrast (IntPtr jnienv, IntPtr native__this)
		{
			return Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.ContrastFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Contrast;
		}
#pragma warning restore 0169

		static Delegate cb_setContrast_F;
#pragma warning disable 0169
		static Delegate GetSetContrast_FHandler ()
		{
			if (cb_setContrast_F == null)
				cb_setContrast_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetContrast_F);
			return cb_setContrast_F;
		}

		static void n_SetContrast_F (IntPtr jnienv, IntPtr native__this, float contrast)
		{
			global::Com.Telvavo.Cameraview.Filters.ContrastFilter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.ContrastFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Contrast = contrast;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filters']/class[@name='ContrastFilter']/method[@name='getContrast' and count(parameter)=0]"
		public virtual unsafe float Contrast {
			// The id joins the Java name to its JNI signature, where "()F" means no arguments and
			// a float result.
			[Register ("getContrast", "()F", "GetGetContrastHandler")] get {
				const string __id = "getContrast.()F";
				try {
					return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				} finally {
				}
			}
			[Register ("setContrast", "(F)V", "GetSetContrast_FHandler")] set {
				const string __id = "setContrast.(F)V";
				// The float argument sits in a stack buffer that is freed when the setter returns,
				// so no heap array is made per call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		static Delegate cb_getFragmentShader;
#pragma warning disable 0169
		static Delegate GetGetFragmentShaderHandler ()
		{
			if (cb_getFragmentShader == null)
				cb_getFragmentShader = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFragmentShader);
			return cb_getFragmentShader;
		}

		static IntPtr n_GetFragmentShader (IntPtr jnienv, IntPtr native__this)
		{
			// The managed shader text becomes a new Java string reference, which Java receives as
			// the result.
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.ContrastFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.FragmentShader);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filters']/class[@name='ContrastFilter']/method[@name='getFragmentShader' and count(parameter)=0]"
		public override unsafe string FragmentShader {
			[Register ("getFragmentShader", "()Ljava/lang/String;", "GetGetFragmentShaderHandler")] get {
				const string __id = "getFragmentShader.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef releases the returned local reference once it has been read
					// into a managed string.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		static Delegate cb_getParameter1;
#pragma warning disable 0169
		static Delegate GetGetParameter1Handler ()
		{
			if (cb_getParameter1 == null)
				cb_getParameter1 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetParameter1);
			return cb_getParameter1;
		}

		static float n_GetParameter1 (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.ContrastFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Parameter1;
		}
#pragma warning restore 0169

		static Delegate cb_setParameter1_F;
#pragma warning disable 0169
		static Delegate GetSetParameter1_FHandler ()
		{
			if (cb_setParameter1_F == null)
				cb_setParameter1_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetParameter1_F);
			return cb_setParameter1_F;
		}

		static void n_SetParameter1_F (IntPtr jnienv, IntPtr native__this, float value)
		{
			global::Com.Telvavo.Cameraview.Filters.ContrastFilter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.ContrastFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Parameter1 = value;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filters']/class[@name='ContrastFilter']/method[@name='getParameter1' and count(parameter)=0]"
		public virtual unsafe float Parameter1 {
			// Parameter1 calls the separate Java methods getParameter1 and setParameter1. Nothing
			// here links its value to Contrast.
			[Register ("getParameter1", "()F", "GetGetParameter1Handler")] get {
				const string __id = "getParameter1.()F";
				try {
					return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				} finally {
				}
			}
			[Register ("setParameter1", "(F)V", "GetSetParameter1_FHandler")] set {
				const string __id = "setParameter1.(F)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

	}
}
