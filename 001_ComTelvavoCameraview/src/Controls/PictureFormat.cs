/*
 * Mirrors the Java PictureFormat enum as a sealed managed class whose values wrap Java objects.
 * The static properties Dng and Jpeg read the enum's fields, ValueOf looks up a constant by its
 * Java name, and Values returns all constants. Each of these calls reaches Java through one shared
 * _members table, and nothing else is stored. Instances come only from Java, because the wrapping
 * constructor is internal.
 */
using System;
using Android.Runtime;

namespace Com.Telvavo.Cameraview.Controls {
	/// <summary>
	/// <para>An enum that controls the <code><see cref="M:com.telvavo.cameraview.CameraView.takePicture()" /></code> output format.</para>
	/// </summary>
	/// <java-name>com/telvavo/cameraview/controls/PictureFormat</java-name>
	[global::Android.Runtime.Register ("com/telvavo/cameraview/controls/PictureFormat", DoNotGenerateAcw=true)]
	public sealed class PictureFormat : global::Java.Lang.Enum, global::Com.Telvavo.Cameraview.Controls.IControl {
		/// <summary>
		/// JNI member table tied to com/telvavo/cameraview/controls/PictureFormat. The field and
		/// method ids used below are resolved in this class.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/controls/PictureFormat", typeof (PictureFormat));

		/// <summary>
		/// Class handle for PictureFormat, hiding the one declared by the base class.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return Com.Telvavo.Cameraview.Controls.PictureFormat._members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Makes the base class perform its JNI member lookups against PictureFormat.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "trimming is disabled for this Jar")]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Java class reported to the base binding, and paired with ThresholdType, so it can tell
		/// an exact PictureFormat from another type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "trimming is disabled for this Jar")]
		protected override global::System.IntPtr ThresholdClass {
			get { return Com.Telvavo.Cameraview.Controls.PictureFormat._members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "trimming is disabled for this Jar")]
		protected override global::System.Type ThresholdType {
			get { return Com.Telvavo.Cameraview.Controls.PictureFormat._members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; ownership follows transfer. It is internal, so no new
		/// format values can be constructed from managed code.
		/// </summary>
		internal PictureFormat (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.controls']/enum[@name='PictureFormat']/field[@name='DNG']"
		[Register ("DNG")]
		public static global::Com.Telvavo.Cameraview.Controls.PictureFormat Dng {
			get {
				// Fetches the DNG static field by name and type signature on each access and wraps
				// the local reference, whose ownership moves to GetObject.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.PictureFormat> (_members.StaticFields.GetObjectValue ("DNG.Lcom/telvavo/cameraview/controls/PictureFormat;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.controls']/enum[@name='PictureFormat']/field[@name='JPEG']"
		[Register ("JPEG")]
		public static global::Com.Telvavo.Cameraview.Controls.PictureFormat Jpeg {
			get {
				// Same field read as Dng, for the JPEG constant.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.PictureFormat> (_members.StaticFields.GetObjectValue ("JPEG.Lcom/telvavo/cameraview/controls/PictureFormat;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/enum[@name='PictureFormat']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/PictureFormat;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Controls.PictureFormat? ValueOf (string name)
		{
			// The JNI signature states one String parameter and a PictureFormat result.
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/PictureFormat;";
			// Java copy of name as a local reference. The finally block deletes it so it cannot
			// leak on an exception.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				// Stack buffer sized for the single argument that valueOf takes.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_name);
				// Java compares the name exactly. For example, "JPEG" gives Jpeg, while "jpeg" or
				// an unknown name throws on the Java side.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.PictureFormat> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/enum[@name='PictureFormat']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/telvavo/cameraview/controls/PictureFormat;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Controls.PictureFormat[]? Values ()
		{
			const string __id = "values.()[Lcom/telvavo/cameraview/controls/PictureFormat;";
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Returns a newly built managed PictureFormat[] holding the constants in
				// declaration order. TransferLocalRef frees the Java array's local reference.
				return (global::Com.Telvavo.Cameraview.Controls.PictureFormat[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Telvavo.Cameraview.Controls.PictureFormat));
			} finally {
			}
		}

	}
}
