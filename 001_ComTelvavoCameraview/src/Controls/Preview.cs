/*
 * Presents the Java Preview enum, whose constants are GL_SURFACE, SURFACE and TEXTURE, as a sealed
 * managed class of wrapped Java objects. The static properties read each constant from the Java
 * class, ValueOf converts a name into a constant, and Values returns all constants at once. All
 * three kinds of member work through the static _members table, which is the only state in the
 * class. New instances cannot be made from managed code, because the constructor that wraps a Java
 * reference is internal.
 */
using System;
using Android.Runtime;

namespace Com.Telvavo.Cameraview.Controls {
	/// <summary>
	/// <para>Contains camera preview sources.</para>
	/// </summary>
	/// <java-name>com/telvavo/cameraview/controls/Preview</java-name>
	[global::Android.Runtime.Register ("com/telvavo/cameraview/controls/Preview", DoNotGenerateAcw=true)]
	public sealed class Preview : global::Java.Lang.Enum, global::Com.Telvavo.Cameraview.Controls.IControl {
		/// <summary>
		/// Member table naming the Java class com/telvavo/cameraview/controls/Preview. Every id
		/// string below is resolved against this class.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/controls/Preview", typeof (Preview));

		/// <summary>
		/// JNI handle of the Preview class. It hides the inherited class_ref.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return Com.Telvavo.Cameraview.Controls.Preview._members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base class the Preview member table, so its JNI calls go to this enum.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "trimming is disabled for this Jar")]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reported to the base binding with ThresholdType, so it can match an instance to exactly
		/// this bound Java class and managed type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "trimming is disabled for this Jar")]
		protected override global::System.IntPtr ThresholdClass {
			get { return Com.Telvavo.Cameraview.Controls.Preview._members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type recorded in the member table, which is Preview itself, as passed to its
		/// constructor.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "trimming is disabled for this Jar")]
		protected override global::System.Type ThresholdType {
			get { return Com.Telvavo.Cameraview.Controls.Preview._members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal constructor that wraps a Java reference. It keeps the set of Preview values
		/// limited to those defined in Java.
		/// </summary>
		internal Preview (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.controls']/enum[@name='Preview']/field[@name='GL_SURFACE']"
		[Register ("GL_SURFACE")]
		public static global::Com.Telvavo.Cameraview.Controls.Preview GlSurface {
			get {
				// Looks up GL_SURFACE through JNI each time the property is read, passing
				// ownership of the returned local reference to GetObject.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Preview> (_members.StaticFields.GetObjectValue ("GL_SURFACE.Lcom/telvavo/cameraview/controls/Preview;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.controls']/enum[@name='Preview']/field[@name='SURFACE']"
		[Register ("SURFACE")]
		public static global::Com.Telvavo.Cameraview.Controls.Preview Surface {
			get {
				// Same lookup, for SURFACE.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Preview> (_members.StaticFields.GetObjectValue ("SURFACE.Lcom/telvavo/cameraview/controls/Preview;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.controls']/enum[@name='Preview']/field[@name='TEXTURE']"
		[Register ("TEXTURE")]
		public static global::Com.Telvavo.Cameraview.Controls.Preview Texture {
			get {
				// Same lookup, for TEXTURE.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Preview> (_members.StaticFields.GetObjectValue ("TEXTURE.Lcom/telvavo/cameraview/controls/Preview;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/enum[@name='Preview']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/Preview;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Controls.Preview? ValueOf (string name)
		{
			// The id pairs valueOf with its JNI signature: a String in, a Preview out.
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/Preview;";
			// Java string built from name. The finally block deletes it even if valueOf throws.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				// Single stack slot holding the string argument for the JNI call.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_name);
				// The name must be a constant's exact Java name. For example, "TEXTURE" returns
				// Texture, while "Texture" throws from Java instead of returning null.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Preview> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/enum[@name='Preview']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/telvavo/cameraview/controls/Preview;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Controls.Preview[]? Values ()
		{
			const string __id = "values.()[Lcom/telvavo/cameraview/controls/Preview;";
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Creates a new managed Preview[] from the Java array, in declaration order, and
				// releases the array's local reference as part of the conversion.
				return (global::Com.Telvavo.Cameraview.Controls.Preview[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Telvavo.Cameraview.Controls.Preview));
			} finally {
			}
		}

	}
}
