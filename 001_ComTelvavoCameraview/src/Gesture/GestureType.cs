/*
 * Exposes the constants of a Java enum of gesture types to managed code. The two static properties
 * read the Java enum fields by name each time they are accessed. ValueOf maps a name to a constant
 * through the Java valueOf method, and Values copies the Java values array into a managed array.
 * No instance is ever created here; the runtime only wraps constants that already exist in Java.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Gesture {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='GestureType']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/gesture/GestureType", DoNotGenerateAcw=true)]
	public sealed class GestureType : global::Java.Lang.Enum {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='GestureType']/field[@name='CONTINUOUS']"
		[Register ("CONTINUOUS")]
		public static global::Com.Telvavo.Cameraview.Gesture.GestureType Continuous {
			get {
				// The field is read on every access instead of being cached. The ! only suppresses
				// the nullable warning for the wrapped constant.
				var __v = _members.StaticFields.GetObjectValue ("CONTINUOUS.Lcom/telvavo/cameraview/gesture/GestureType;");
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureType> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='GestureType']/field[@name='ONE_SHOT']"
		[Register ("ONE_SHOT")]
		public static global::Com.Telvavo.Cameraview.Gesture.GestureType OneShot {
			get {
				var __v = _members.StaticFields.GetObjectValue ("ONE_SHOT.Lcom/telvavo/cameraview/gesture/GestureType;");
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureType> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Peer table for the Java enum class, used by every static field read and method call in
		/// this type. Static field initializers run before any static property body, so the table
		/// is ready when Continuous is first read.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/gesture/GestureType", typeof (GestureType));

		internal static IntPtr class_ref {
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
		/// The constructor is internal because only the runtime wraps existing constants, and Java
		/// enum constants cannot be created with new.
		/// </summary>
		internal GestureType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='GestureType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/telvavo/cameraview/gesture/GestureType;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Gesture.GestureType ValueOf (string name)
		{
			// Converts the managed name to a new Java string local reference. The finally block
			// deletes that reference even when valueOf throws, as Java does with
			// IllegalArgumentException for a name that matches no constant.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/telvavo/cameraview/gesture/GestureType;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureType> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='GestureType']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/telvavo/cameraview/gesture/GestureType;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Gesture.GestureType[] Values ()
		{
			// JNIEnv.GetArray builds a managed array of wrappers from the returned Java array, and
			// TransferLocalRef releases the array reference. The elements follow the Java
			// declaration order of the constants.
			return (global::Com.Telvavo.Cameraview.Gesture.GestureType[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/telvavo/cameraview/gesture/GestureType;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Telvavo.Cameraview.Gesture.GestureType));
		}
	}
}
