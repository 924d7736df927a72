/*
 * Binds the Java Hdr enum to managed code, with each constant represented as a wrapper around a
 * Java object. The static properties fetch the OFF and ON fields, ValueOf turns a constant name
 * into a value, and Values lists every constant. All of these resolve through the single static
 * _members table. The only way to build an instance is the internal constructor, which wraps a
 * reference that already exists in Java.
 */
using System;
using Android.Runtime;

namespace Com.Telvavo.Cameraview.Controls {
	/// <summary>
	/// <para>An enum that indicates whether high dynamic range is on or off.</para>
	/// </summary>
	/// <java-name>com/telvavo/cameraview/controls/Hdr</java-name>
	[global::Android.Runtime.Register ("com/telvavo/cameraview/controls/Hdr", DoNotGenerateAcw=true)]
	public sealed class Hdr : global::Java.Lang.Enum, global::Com.Telvavo.Cameraview.Controls.IControl {
		/// <summary>
		/// Member table bound to the Java class com/telvavo/cameraview/controls/Hdr. Field and
		/// method ids below are looked up against this class.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/controls/Hdr", typeof (Hdr));

		/// <summary>
		/// JNI handle of the Hdr class, taken from the member table. The new modifier hides the
		/// base class's handle.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return Com.Telvavo.Cameraview.Controls.Hdr._members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Lets the base class resolve its JNI calls against the Hdr class instead of its own.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "trimming is disabled for this Jar")]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Java class that the base binding uses, together with ThresholdType, to recognise an
		/// exact Hdr instance.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "trimming is disabled for this Jar")]
		protected override global::System.IntPtr ThresholdClass {
			get { return Com.Telvavo.Cameraview.Controls.Hdr._members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "trimming is disabled for this Jar")]
		protected override global::System.Type ThresholdType {
			get { return Com.Telvavo.Cameraview.Controls.Hdr._members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal wrapping constructor, so managed code cannot create Hdr values that have no
		/// Java counterpart.
		/// </summary>
		internal Hdr (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.controls']/enum[@name='Hdr']/field[@name='OFF']"
		[Register ("OFF")]
		public static global::Com.Telvavo.Cameraview.Controls.Hdr Off {
			get {
				// Each access reads the Java static field OFF afresh and takes ownership of the
				// returned local reference while wrapping it.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Hdr> (_members.StaticFields.GetObjectValue ("OFF.Lcom/telvavo/cameraview/controls/Hdr;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.controls']/enum[@name='Hdr']/field[@name='ON']"
		[Register ("ON")]
		public static global::Com.Telvavo.Cameraview.Controls.Hdr On {
			get {
				// Same as Off, reading the ON field.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Hdr> (_members.StaticFields.GetObjectValue ("ON.Lcom/telvavo/cameraview/controls/Hdr;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/enum[@name='Hdr']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/Hdr;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Controls.Hdr? ValueOf (string name)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/Hdr;";
			// The Java string made here is a local reference, deleted in the finally block whether
			// or not valueOf succeeds.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_name);
				// A name must match a constant exactly. For example, "ON" returns On, but "on"
				// makes Java throw because the comparison is case-sensitive.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Hdr> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/enum[@name='Hdr']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/telvavo/cameraview/controls/Hdr;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Controls.Hdr[]? Values ()
		{
			const string __id = "values.()[Lcom/telvavo/cameraview/controls/Hdr;";
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Builds a fresh managed Hdr[] from the array returned by Java values(), in
				// declaration order, and releases the Java array's local reference.
				return (global::Com.Telvavo.Cameraview.Controls.Hdr[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Telvavo.Cameraview.Controls.Hdr));
			} finally {
			}
		}

	}
}
