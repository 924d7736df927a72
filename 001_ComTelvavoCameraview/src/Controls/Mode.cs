/*
 * Maps the Java Mode enum, with constants PICTURE and VIDEO, onto a sealed managed class. Every
 * member calls into Java through the static _members table: the two properties read the enum's
 * static fields, ValueOf resolves a constant by name, and Values returns them all. Managed
 * instances exist only as wrappers for Java values, because the constructor is internal.
 */
using System;
using Android.Runtime;

namespace Com.Telvavo.Cameraview.Controls {
	/// <java-name>com/telvavo/cameraview/controls/Mode</java-name>
	[global::Android.Runtime.Register ("com/telvavo/cameraview/controls/Mode", DoNotGenerateAcw=true)]
	public sealed class Mode : global::Java.Lang.Enum, global::Com.Telvavo.Cameraview.Controls.IControl {
		/// <summary>
		/// Binds this class to the Java class com/telvavo/cameraview/controls/Mode. All field and
		/// method ids below are resolved against it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/controls/Mode", typeof (Mode));

		/// <summary>
		/// Handle of the Mode Java class, hiding the class_ref inherited from the base.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return Com.Telvavo.Cameraview.Controls.Mode._members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Supplies the base class with this enum's member table, so its own JNI calls target Mode.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "trimming is disabled for this Jar")]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// With ThresholdType, this tells the base binding which Java class and managed type form
		/// this exact binding.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "trimming is disabled for this Jar")]
		protected override global::System.IntPtr ThresholdClass {
			get { return Com.Telvavo.Cameraview.Controls.Mode._members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "trimming is disabled for this Jar")]
		protected override global::System.Type ThresholdType {
			get { return Com.Telvavo.Cameraview.Controls.Mode._members.ManagedPeerType; }
		}

		/// <summary>
		/// Only wraps existing Java Mode objects. Because it is internal, outside code cannot
		/// fabricate new values.
		/// </summary>
		internal Mode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.controls']/enum[@name='Mode']/field[@name='PICTURE']"
		[Register ("PICTURE")]
		public static global::Com.Telvavo.Cameraview.Controls.Mode Picture {
			get {
				// Reads the PICTURE static field through JNI on every access and wraps the result.
				// TransferLocalRef hands the local reference to GetObject.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Mode> (_members.StaticFields.GetObjectValue ("PICTURE.Lcom/telvavo/cameraview/controls/Mode;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.controls']/enum[@name='Mode']/field[@name='VIDEO']"
		[Register ("VIDEO")]
		public static global::Com.Telvavo.Cameraview.Controls.Mode Video {
			get {
				// Same lookup as Picture, for the VIDEO field.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Mode> (_members.StaticFields.GetObjectValue ("VIDEO.Lcom/telvavo/cameraview/controls/Mode;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/enum[@name='Mode']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/Mode;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Controls.Mode? ValueOf (string name)
		{
			// Method name and JNI signature, taking a String and returning a Mode.
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/Mode;";
			// Local Java string for the argument, released in the finally block even when the call
			// throws.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_name);
				// Lookup is exact and case-sensitive. For example, "VIDEO" returns Video, and
				// "Video" raises a Java exception rather than yielding null.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Mode> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/enum[@name='Mode']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/telvavo/cameraview/controls/Mode;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Controls.Mode[]? Values ()
		{
			const string __id = "values.()[Lcom/telvavo/cameraview/controls/Mode;";
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Copies the constants, in declaration order, into a newly allocated managed
				// Mode[] and releases the Java array's local reference.
				return (global::Com.Telvavo.Cameraview.Controls.Mode[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Telvavo.Cameraview.Controls.Mode));
			} finally {
			}
		}

	}
}
