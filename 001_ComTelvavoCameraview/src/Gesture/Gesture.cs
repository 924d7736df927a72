/*
 * Mirrors the Java enum Gesture. Each static property reads the matching Java enum constant, and
 * the instance members call that constant's getType and isAssignableTo through JNI. Every lookup
 * goes through the shared _members table, keyed by strings of the form "name.descriptor". Each
 * returned object reference is a local one, and ownership passes to the managed wrapper
 * (TransferLocalRef), so callers never delete it. ValueOf and Values call the enum's static
 * methods and turn their results into a wrapper or a managed array.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Gesture {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='Gesture']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/gesture/Gesture", DoNotGenerateAcw=true)]
	public sealed partial class Gesture : global::Java.Lang.Enum {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='Gesture']/field[@name='LONG_TAP']"
		[Register ("LONG_TAP")]
		public static global::Com.Telvavo.Cameraview.Gesture.Gesture LongTap {
			// The Java field is read on every access rather than stored here; the null-forgiving
			// operator relies on the constant field always being set on the Java side.
			get {
				// The id joins the Java field name and its type descriptor with a dot; if either
				// differs from the Java class, the field lookup fails on first access.
				const string __id = "LONG_TAP.Lcom/telvavo/cameraview/gesture/Gesture;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.Gesture> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='Gesture']/field[@name='PINCH']"
		[Register ("PINCH")]
		public static global::Com.Telvavo.Cameraview.Gesture.Gesture Pinch {
			// Same pattern as LongTap; only the field name in the id differs.
			get {
				const string __id = "PINCH.Lcom/telvavo/cameraview/gesture/Gesture;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.Gesture> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='Gesture']/field[@name='SCROLL_HORIZONTAL']"
		[Register ("SCROLL_HORIZONTAL")]
		public static global::Com.Telvavo.Cameraview.Gesture.Gesture ScrollHorizontal {
			get {
				const string __id = "SCROLL_HORIZONTAL.Lcom/telvavo/cameraview/gesture/Gesture;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.Gesture> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='Gesture']/field[@name='SCROLL_VERTICAL']"
		[Register ("SCROLL_VERTICAL")]
		public static global::Com.Telvavo.Cameraview.Gesture.Gesture ScrollVertical {
			// As above, each read costs one JNI static-field lookup plus a wrapper lookup, so hot
			// code can hold on to the result.
			get {
				const string __id = "SCROLL_VERTICAL.Lcom/telvavo/cameraview/gesture/Gesture;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.Gesture> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='Gesture']/field[@name='TAP']"
		[Register ("TAP")]
		public static global::Com.Telvavo.Cameraview.Gesture.Gesture Tap {
			get {
				const string __id = "TAP.Lcom/telvavo/cameraview/gesture/Gesture;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.Gesture> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Shared by all Gesture wrappers; it resolves the Java class once and caches field and
		/// method IDs by their id strings.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/gesture/Gesture", typeof (global::Com.Telvavo.Cameraview.Gesture.Gesture));

		/// <summary>
		/// Hides the inherited class_ref with the handle of the Gesture class.
		/// </summary>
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
			// Uses the static Gesture class handle, unlike the interface invokers, which keep a
			// per-object class reference.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal, so wrappers come only from existing Java handles; transfer says whether this
		/// wrapper takes over the handle.
		/// </summary>
		internal Gesture (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='Gesture']/method[@name='getType' and count(parameter)=0]"
		public unsafe global::Com.Telvavo.Cameraview.Gesture.GestureType? Type {
			[Register ("getType", "()Lcom/telvavo/cameraview/gesture/GestureType;", "")]
			get {
				const string __id = "getType.()Lcom/telvavo/cameraview/gesture/GestureType;";
				// A nonvirtual call to Gesture's own getType, with no arguments; a null Java
				// result comes back as a null GestureType.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='Gesture']/method[@name='isAssignableTo' and count(parameter)=1]"
		[Register ("isAssignableTo", "(Lcom/telvavo/cameraview/gesture/GestureAction;)Z", "")]
		public unsafe bool IsAssignableTo (global::Com.Telvavo.Cameraview.Gesture.GestureAction? action)
		{
			const string __id = "isAssignableTo.(Lcom/telvavo/cameraview/gesture/GestureAction;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null action goes to Java as a zero handle, that is as null; the result for
				// null is decided on the Java side.
				__args [0] = new JniArgumentValue ((action == null) ? IntPtr.Zero : action.Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Keeps action reachable until the JNI call has returned, so its handle cannot be
				// released by a finalizer while Java is still using it.
				global::System.GC.KeepAlive (action);
			}
		}

		[Register ("valueOf", "(Ljava/lang/String;)Lcom/telvavo/cameraview/gesture/Gesture;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Gesture.Gesture? ValueOf (string? name)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/telvavo/cameraview/gesture/Gesture;";
			// NewString makes a Java string local reference, zero for a null name, and the finally
			// block deletes it even when valueOf throws. For example, ValueOf("TAP") returns the
			// same Java constant that Tap reads. A name with no matching constant makes Java
			// throw, and that reaches the caller as a managed exception.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.Gesture> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		[Register ("values", "()[Lcom/telvavo/cameraview/gesture/Gesture;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Gesture.Gesture[]? Values ()
		{
			const string __id = "values.()[Lcom/telvavo/cameraview/gesture/Gesture;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// GetArray copies the Java array into a new managed array with one Gesture wrapper per
			// Java constant, in Java declaration order, and TransferLocalRef frees the Java array
			// reference afterwards.
			return (global::Com.Telvavo.Cameraview.Gesture.Gesture[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Telvavo.Cameraview.Gesture.Gesture));
		}
	}

}
