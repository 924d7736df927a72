/*
 * Exposes a Java cross-process filter that has no adjustable values. Managed code can only
 * construct it and read the fragment shader text its Java class supplies. Reading FragmentShader
 * calls Java through the _members table. The static n_GetFragmentShader callback lets Java reach a
 * managed override of that property.
 */
using System;

using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Filters {
	// This class is generated from the Java archive.
	//     Java type: com.telvavo.cameraview.filters.CrossProcessFilter
	[global::Android.Runtime.Register ("com/telvavo/cameraview/filters/CrossProcessFilter", DoNotGenerateAcw=true)]
	public class CrossProcessFilter : global::Com.Telvavo.Cameraview.Filter.BaseFilter {
		/// <summary>
		/// Per-class method table for the CrossProcessFilter Java class, shared by every instance.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/filters/CrossProcessFilter", typeof (CrossProcessFilter));

		internal static IntPtr class_ref {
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
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Adopts a Java object that already exists, following the ownership rule given by
		/// transfer.
		/// </summary>
		protected CrossProcessFilter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe CrossProcessFilter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// Leaves an already bound Java object in place rather than creating another.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing GetType() lets a managed subclass get its own Java class. Binding the
				// handle before the "()V" constructor runs lets Java callbacks during construction
				// find this instance.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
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

		/// <summary>
		/// Java calls this to fetch the shader from a managed peer, and the string is copied into a
		/// new Java string for the result.
		/// </summary>
		static IntPtr n_GetFragmentShader (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.CrossProcessFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.FragmentShader);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filters']/class[@name='CrossProcessFilter']/method[@name='getFragmentShader' and count(parameter)=0]"
		public override unsafe string FragmentShader {
			[Register ("getFragmentShader", "()Ljava/lang/String;", "GetGetFragmentShaderHandler")] get {
				const string __id = "getFragmentShader.()Ljava/lang/String;";
				try {
					// "()Ljava/lang/String;" means no arguments and a java.lang.String result. The
					// local reference is freed after the text is copied out.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

	}
}
