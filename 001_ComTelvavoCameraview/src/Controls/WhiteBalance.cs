/*
 * Wraps a Java enum of white-balance modes. Each constant is exposed as a static property,
 * alongside the enum's valueOf and values methods. Each property reads its Java static field
 * through the shared _members table on every access and wraps the returned reference, so no
 * constant is held on the managed side. The type also implements IControl, so a WhiteBalance value
 * can be passed wherever an IControl is expected.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Controls {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.controls']/class[@name='WhiteBalance']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/controls/WhiteBalance", DoNotGenerateAcw=true)]
	public sealed partial class WhiteBalance : global::Java.Lang.Enum, global::Com.Telvavo.Cameraview.Controls.IControl {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.controls']/class[@name='WhiteBalance']/field[@name='AUTO']"
		[Register ("AUTO")]
		public static global::Com.Telvavo.Cameraview.Controls.WhiteBalance Auto {
			get {
				const string __id = "AUTO.Lcom/telvavo/cameraview/controls/WhiteBalance;";

				// Reads the AUTO static field as a local reference. GetObject takes that reference
				// over and returns the managed wrapper registered for the Java object, creating
				// one if none exists. The `!` relies on a Java enum constant field never being
				// null.
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.WhiteBalance> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.controls']/class[@name='WhiteBalance']/field[@name='CLOUDY']"
		[Register ("CLOUDY")]
		public static global::Com.Telvavo.Cameraview.Controls.WhiteBalance Cloudy {
			get {
				const string __id = "CLOUDY.Lcom/telvavo/cameraview/controls/WhiteBalance;";

				// Same lookup as Auto; only the field id differs, and it must match the Java
				// constant name exactly (CLOUDY, not Cloudy).
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.WhiteBalance> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.controls']/class[@name='WhiteBalance']/field[@name='DAYLIGHT']"
		[Register ("DAYLIGHT")]
		public static global::Com.Telvavo.Cameraview.Controls.WhiteBalance Daylight {
			get {
				const string __id = "DAYLIGHT.Lcom/telvavo/cameraview/controls/WhiteBalance;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.WhiteBalance> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.controls']/class[@name='WhiteBalance']/field[@name='FLUORESCENT']"
		[Register ("FLUORESCENT")]
		public static global::Com.Telvavo.Cameraview.Controls.WhiteBalance Fluorescent {
			get {
				const string __id = "FLUORESCENT.Lcom/telvavo/cameraview/controls/WhiteBalance;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.WhiteBalance> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.controls']/class[@name='WhiteBalance']/field[@name='INCANDESCENT']"
		[Register ("INCANDESCENT")]
		public static global::Com.Telvavo.Cameraview.Controls.WhiteBalance Incandescent {
			get {
				const string __id = "INCANDESCENT.Lcom/telvavo/cameraview/controls/WhiteBalance;";

				// Last of the five constant properties. Adding a constant requires another
				// property with its own field id, since nothing here discovers constants except
				// Values().
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.WhiteBalance> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/controls/WhiteBalance", typeof (global::Com.Telvavo.Cameraview.Controls.WhiteBalance));

		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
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
		/// Internal, so only code in this assembly wraps raw handles; other managed code gets
		/// values from the static properties, ValueOf or Values.
		/// </summary>
		internal WhiteBalance (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register ("valueOf", "(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/WhiteBalance;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Controls.WhiteBalance? ValueOf (string? name)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/WhiteBalance;";
			// The name is matched against the Java constant names. For example, "AUTO" returns the
			// Auto value, while "Auto" has no match, and Java's valueOf then throws
			// IllegalArgumentException, which reaches managed code as a Java exception.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.WhiteBalance> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the temporary Java string whether or not valueOf threw.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		[Register ("values", "()[Lcom/telvavo/cameraview/controls/WhiteBalance;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Controls.WhiteBalance[]? Values ()
		{
			const string __id = "values.()[Lcom/telvavo/cameraview/controls/WhiteBalance;";
			// Java's values() returns a new array on each call, so callers may change the result
			// without affecting later calls.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// GetArray builds a new managed WhiteBalance[] of wrappers from the Java array and
			// takes over the array's local reference.
			return (global::Com.Telvavo.Cameraview.Controls.WhiteBalance[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Telvavo.Cameraview.Controls.WhiteBalance));
		}
	}

}
