/*
 * Wraps a Java object that implements the com.telvavo.cameraview.size.SizeSelector interface so
 * managed code can call it as ISizeSelector, and routes Java calls on managed implementations back
 * into C#. The constructor checks the handle's Java type, then keeps a global reference to the
 * object's runtime class. Select looks up the select method ID on that class once and reuses it,
 * and Dispose releases the class reference. In the other direction, n_Select_Ljava_util_List_
 * unwraps the Java receiver and list, calls the managed Select and hands a new local list
 * reference back to Java.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Size {

	[global::Android.Runtime.Register ("com/telvavo/cameraview/size/SizeSelector", DoNotGenerateAcw=true)]
	internal partial class ISizeSelectorInvoker : global::Java.Lang.Object, global::Com.Telvavo.Cameraview.Size.ISizeSelector {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/size/SizeSelector", typeof (ISizeSelectorInvoker));

		static IntPtr java_class_ref {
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
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to this object's own Java class, set in the constructor and released in
		/// Dispose. ThresholdClass and the select method lookup both read it, so it must stay valid
		/// for the wrapper's whole life.
		/// </summary>
		IntPtr class_ref;

		public static new global::Com.Telvavo.Cameraview.Size.ISizeSelector? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.ISizeSelector> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Fails with InvalidCastException before the base constructor takes the handle, so no
			// wrapper is built around an object that lacks SizeSelector.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.telvavo.cameraview.size.SizeSelector"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			// Zeroing after the delete makes a second Dispose skip the release instead of deleting
			// the same global reference twice.
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ISizeSelectorInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference that dies with the current JNI frame, so it
			// is promoted to a global one and the local copy is freed at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_Select_Ljava_util_List_;
		#pragma warning disable 0169
		static Delegate GetSelect_Ljava_util_List_Handler ()
		{
			if (cb_Select_Ljava_util_List_ == null)
				cb_Select_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Select_Ljava_util_List_);
			return cb_Select_Ljava_util_List_;
		}

		static IntPtr n_Select_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.ISizeSelector> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Android.Runtime.JavaList<Com.Telvavo.Cameraview.Size.Size>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			// The Java caller keeps ownership of both incoming references (DoNotTransfer). The
			// list the managed Select returns becomes a fresh local reference that serves as the
			// Java method's return value.
			return global::Android.Runtime.JavaList<Com.Telvavo.Cameraview.Size.Size>.ToLocalJniHandle (__this.Select (p0));
		}
		#pragma warning restore 0169

		IntPtr id_Select_Ljava_util_List_;
		public unsafe global::System.Collections.Generic.IList<Com.Telvavo.Cameraview.Size.Size>? Select (global::System.Collections.Generic.IList<Com.Telvavo.Cameraview.Size.Size>? p0)
		{
			// The method ID is resolved lazily on the first call and cached per instance, against
			// the runtime class rather than the interface.
			if (id_Select_Ljava_util_List_ == IntPtr.Zero)
				id_Select_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "select", "(Ljava/util/List;)Ljava/util/List;");
			IntPtr native_p0 = global::Android.Runtime.JavaList<Com.Telvavo.Cameraview.Size.Size>.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			// TransferLocalRef lets the returned wrapper take over and free the result's local
			// reference. The argument list's local reference is released by hand on the next line.
			var __ret = global::Android.Runtime.JavaList<Com.Telvavo.Cameraview.Size.Size>.FromJniHandle (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_Select_Ljava_util_List_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}
	}
}
