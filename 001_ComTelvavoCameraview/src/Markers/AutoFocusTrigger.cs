/*
 * Wraps a Java enum with two constants, GESTURE and METHOD, so managed code can read and pass them
 * across JNI. Each property reads its static field from Java on every access. ValueOf and Values
 * call the enum's static Java methods. Every lookup goes through the shared _members table, which
 * is bound to the Java class name.
 */
using Java.Lang;
namespace Com.Telvavo.Cameraview.Markers
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.markers']/class[@name='AutoFocusTrigger']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/markers/AutoFocusTrigger", DoNotGenerateAcw=true)]
	public sealed class AutoFocusTrigger : global::Java.Lang.Enum {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.markers']/class[@name='AutoFocusTrigger']/field[@name='GESTURE']"
		[global::Android.Runtime.Register ("GESTURE")]
		public static global::Com.Telvavo.Cameraview.Markers.AutoFocusTrigger? Gesture {
			get {
				const string __id = "GESTURE.Lcom/telvavo/cameraview/markers/AutoFocusTrigger;";
			// The field is fetched again on each read, because nothing is cached here.
			// TransferLocalRef gives GetObject ownership of the local reference, so the getter
			// does not delete it itself.
			var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Markers.AutoFocusTrigger> (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.markers']/class[@name='AutoFocusTrigger']/field[@name='METHOD']"
		[global::Android.Runtime.Register ("METHOD")]
		public static global::Com.Telvavo.Cameraview.Markers.AutoFocusTrigger? Method {
			get {
				const string __id = "METHOD.Lcom/telvavo/cameraview/markers/AutoFocusTrigger;";
			var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Markers.AutoFocusTrigger> (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// This is the JNI handle of the Java enum class, taken from _members so it matches every
		/// other lookup in this type.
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
		/// The runtime calls this constructor to wrap an existing Java constant. It is internal, so
		/// managed code cannot create new enum values and can only obtain the ones Java returns.
		/// </summary>
		internal AutoFocusTrigger (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.markers']/class[@name='AutoFocusTrigger']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/telvavo/cameraview/markers/AutoFocusTrigger;", "")]
		public unsafe static global::Com.Telvavo.Cameraview.Markers.AutoFocusTrigger? ValueOf (string? name)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/telvavo/cameraview/markers/AutoFocusTrigger;";
			// The Java string is a local reference. The finally block deletes it whether valueOf
			// returns or throws, for example when Java's Enum.valueOf rejects a name that matches
			// no constant.
			nint native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Markers.AutoFocusTrigger> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.markers']/class[@name='AutoFocusTrigger']/method[@name='values' and count(parameter)=0]"
		[global::Android.Runtime.Register ("values", "()[Lcom/telvavo/cameraview/markers/AutoFocusTrigger;", "")]
		public unsafe static global::Com.Telvavo.Cameraview.Markers.AutoFocusTrigger?[] Values ()
		{
			const string __id = "values.()[Lcom/telvavo/cameraview/markers/AutoFocusTrigger;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// GetArray takes ownership of the returned Java array and builds a managed array with
			// one wrapper per constant, in Java's declaration order.
			return (global::Com.Telvavo.Cameraview.Markers.AutoFocusTrigger?[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (global::Com.Telvavo.Cameraview.Markers.AutoFocusTrigger));
		}

		/// <summary>
		/// This binds the managed type to the Java class name. Every field read, static call and
		/// class handle above resolves through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/telvavo/cameraview/markers/AutoFocusTrigger", typeof (AutoFocusTrigger));
	}
}
