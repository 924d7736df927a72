/*
 * Exposes the Java class com/telvavo/cameraview/filters/GrayscaleFilter to managed code; unlike a
 * parameter filter it implements no parameter interface and has no value to set, so instances can
 * only be created and asked for their fragment shader text. The FragmentShader getter invokes the
 * Java method through the static _members table, and a registered handler lets Java read the
 * shader from a C# override.
 */
using System;
using System.Text;
using Android.Runtime;

namespace Com.Telvavo.Cameraview.Filters {
	// Metadata.xml XPath class reference: path="/package[@name='com.telvavo.cameraview.filters']/class[@name='GrayscaleFilter']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/filters/GrayscaleFilter", DoNotGenerateAcw=true)]
	public class GrayscaleFilter : global::Com.Telvavo.Cameraview.Filter.BaseFilter {
		/// <summary>
		/// JNI class handle taken from _members, hiding the base class member of the same name.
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
		/// Wraps an existing Java reference; ownership follows the transfer argument.
		/// </summary>
		protected GrayscaleFilter (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/package[@name='com.telvavo.cameraview.filters']/class[@name='GrayscaleFilter']/constructor[@name='GrayscaleFilter' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe GrayscaleFilter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
		// Skips creation when a Java object is already attached to this wrapper.
		if (Handle != IntPtr.Zero)
			return;

		// GetType() lets a managed subclass have its own Java class instantiated with the
		// no-argument constructor.
		var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
		SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
		_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
	}

		static Delegate? cb_getFragmentShader;
#pragma warning disable 0169
		static Delegate GetGetFragmentShaderHandler ()
		{
			// Lazily creates the callback delegate once and reuses it afterwards.
			if (cb_getFragmentShader is null)
				cb_getFragmentShader = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFragmentShader);
			return cb_getFragmentShader;
		}

		static IntPtr n_GetFragmentShader (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.GrayscaleFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Java receives a new string built from the managed FragmentShader value.
			return JNIEnv.NewString (__this.FragmentShader);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/package[@name='com.telvavo.cameraview.filters']/class[@name='GrayscaleFilter']/method[@name='getFragmentShader' and count(parameter)=0]"
		public override unsafe string FragmentShader {
			[Register ("getFragmentShader", "()Ljava/lang/String;", "GetGetFragmentShaderHandler")]
			get {
				const string __id = "getFragmentShader.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Converts the Java string and frees its local reference; the ! does not check for
				// null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Binds the Java class name to GrayscaleFilter for every lookup in this class.
		/// </summary>
		private static readonly XAPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/filters/GrayscaleFilter", typeof (GrayscaleFilter));
	}
}
