/*
 * Exposes the constants of a Java enum as static properties of a managed class. Each property
 * reads the Java static field of the same name through JNI and wraps the result as a managed peer.
 * Every member shares one static _members table, which resolves the Java class so that field reads
 * and the static valueOf and values calls run against it. Managed code never constructs instances
 * directly; the runtime creates them through the internal handle constructor when it wraps a Java
 * reference of this enum type.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Gesture {
	// Metadata.xml XPath enum reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/enum[@name='GestureAction']"
	[Register ("com/telvavo/cameraview/gesture/GestureAction", DoNotGenerateAcw=true)]
	public sealed class GestureAction : global::Java.Lang.Enum {

		/// <summary>
		/// The Java static field is read by name and type signature on every access.
		/// TransferLocalRef hands the local reference from the read to the managed wrapper, so
		/// nothing is left to release here. The result is nullable because a field holding null
		/// yields null. Every constant below follows the same steps.
		/// </summary>
		[Register ("AUTO_FOCUS")]
		public static global::Com.Telvavo.Cameraview.Gesture.GestureAction? AutoFocus {
			get {
				const string __id = "AUTO_FOCUS.Lcom/telvavo/cameraview/gesture/GestureAction;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("EXPOSURE_CORRECTION")]
		public static global::Com.Telvavo.Cameraview.Gesture.GestureAction? ExposureCorrection {
			get {
				const string __id = "EXPOSURE_CORRECTION.Lcom/telvavo/cameraview/gesture/GestureAction;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("FILTER_CONTROL_1")]
		public static global::Com.Telvavo.Cameraview.Gesture.GestureAction? FilterControl1 {
			get {
				const string __id = "FILTER_CONTROL_1.Lcom/telvavo/cameraview/gesture/GestureAction;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("FILTER_CONTROL_2")]
		public static global::Com.Telvavo.Cameraview.Gesture.GestureAction? FilterControl2 {
			get {
				const string __id = "FILTER_CONTROL_2.Lcom/telvavo/cameraview/gesture/GestureAction;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("NONE")]
		public static global::Com.Telvavo.Cameraview.Gesture.GestureAction? None {
			get {
				const string __id = "NONE.Lcom/telvavo/cameraview/gesture/GestureAction;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("TAKE_PICTURE")]
		public static global::Com.Telvavo.Cameraview.Gesture.GestureAction? TakePicture {
			get {
				const string __id = "TAKE_PICTURE.Lcom/telvavo/cameraview/gesture/GestureAction;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("TAKE_PICTURE_SNAPSHOT")]
		public static global::Com.Telvavo.Cameraview.Gesture.GestureAction? TakePictureSnapshot {
			get {
				const string __id = "TAKE_PICTURE_SNAPSHOT.Lcom/telvavo/cameraview/gesture/GestureAction;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("ZOOM")]
		public static global::Com.Telvavo.Cameraview.Gesture.GestureAction? Zoom {
			get {
				const string __id = "ZOOM.Lcom/telvavo/cameraview/gesture/GestureAction;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureAction> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Built once for the type, this table binds the Java class name to this managed type.
		/// Every field read and method call in the class resolves its IDs through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/gesture/GestureAction", typeof (GestureAction));

		/// <summary>
		/// Returns the handle of the class reference held by _members rather than a new reference,
		/// so callers must not delete it.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the runtime which Java class and managed type this
		/// wrapper stands for, so calls made through _members resolve against this enum.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/enum[@name='GestureAction']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/telvavo/cameraview/gesture/GestureAction;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Gesture.GestureAction ValueOf (string? name)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/telvavo/cameraview/gesture/GestureAction;";
			// The Java string made here is a local reference. The finally block deletes it, so it
			// is released even when valueOf throws, as a Java enum does for a name that matches no
			// constant.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Marked non-null because the Java valueOf either returns one of the constants or
				// throws.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureAction> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/enum[@name='GestureAction']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/telvavo/cameraview/gesture/GestureAction;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Gesture.GestureAction[] Values ()
		{
			const string __id = "values.()[Lcom/telvavo/cameraview/gesture/GestureAction;";
			// Each call runs the Java values method, which returns a new array, and copies it into
			// a fresh managed array. Callers may change the result without affecting later calls.
			return (global::Com.Telvavo.Cameraview.Gesture.GestureAction[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Telvavo.Cameraview.Gesture.GestureAction));
		}

		/// <summary>
		/// The runtime uses this to wrap an existing Java reference; transfer says whether the
		/// wrapper takes ownership of that reference.
		/// </summary>
		internal GestureAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
