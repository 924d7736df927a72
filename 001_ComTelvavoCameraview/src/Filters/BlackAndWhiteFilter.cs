/*
 * Wraps a Java black-and-white filter as a managed peer whose only member of its own is
 * FragmentShader. Reading it calls the Java getter through JNI. If Java calls getFragmentShader on
 * an instance of a managed subclass, the registered handler routes the call back to the C#
 * property. Construction either adopts an existing Java object or creates a new one through the
 * no-argument Java constructor.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Filters {
	/// <summary>
	///  A black and white filter, which works on NON_FIXED_POINT_COLOR formats too.
	/// </summary>
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.filters']/class[@name='BlackAndWhiteFilter']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/filters/BlackAndWhiteFilter", DoNotGenerateAcw=true)]
	public class BlackAndWhiteFilter : global::Com.Telvavo.Cameraview.Filter.BaseFilter {

		/// <summary>
		/// The class handle comes from the shared _members table and is the same for every
		/// instance.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "Trimmer doesn't know about XAPeerMembers.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Supplies this class's member table to the base object in place of the base filter's.
			get { return _members; }
		}

		/// <summary>
		/// Class and type the runtime checks when deciding whether a call into Java should dispatch
		/// virtually.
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
		/// Adopts an existing Java object; transfer decides who owns its JNI reference.
		/// </summary>
		protected BlackAndWhiteFilter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2067:'target method' argument does not satisfy 'DynamicallyAccessedMemberTypes.PublicConstructors' in call to 'System.Type.GetType(String)'. The return value of method 'System.Object.GetType()' does not have matching annotations. The source value must declare at least the same requirements as those declared on the target location it is assigned to.", Justification = "We're just re-surfacing a constructor that was already called and in a way that's safe.")]
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.filters']/class[@name='BlackAndWhiteFilter']/constructor[@name='BlackAndWhiteFilter' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe BlackAndWhiteFilter ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a Java instance is already bound, so no duplicate Java object is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Creates the Java object for the actual runtime type, which may be a managed
				// subclass.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// Binds the new object to this peer before its Java constructor runs in
				// FinishCreateInstance.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Lazily created delegate that Java uses to reach n_GetFragmentShader.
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
		/// Looks up the peer for the Java caller's reference without owning it, and converts the
		/// shader text to a Java string for the return.
		/// </summary>
		static IntPtr n_GetFragmentShader (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.BlackAndWhiteFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.FragmentShader);
		}
#pragma warning restore 0169

		public override unsafe string? FragmentShader {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filters']/class[@name='BlackAndWhiteFilter']/method[@name='getFragmentShader' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getFragmentShader", "()Ljava/lang/String;", "GetGetFragmentShaderHandler")]
			get {
				const string __id = "getFragmentShader.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Turns the Java result into a .NET string and frees the local reference it
					// was handed.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// The one member table for this class; it maps the JNI class name to BlackAndWhiteFilter
		/// and caches method IDs by key.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/filters/BlackAndWhiteFilter", typeof (BlackAndWhiteFilter));
	}
}
