/*
 * Declares the managed form of the Java BitmapCallback interface and an invoker that lets managed
 * code call a Java implementation of it. The Register attribute on OnBitmapReady names the
 * invoker's GetOnBitmapReady handler. That handler supplies the delegate through which Java calls
 * reach n_OnBitmapReady, which forwards them to a managed implementer. Calls in the other
 * direction go through the invoker's OnBitmapReady, using the class reference that the constructor
 * creates and Dispose frees.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.telvavo.cameraview']/interface[@name='BitmapCallback']"
	[Register ("com/telvavo/cameraview/BitmapCallback", "", "Com.Telvavo.Cameraview.IBitmapCallbackInvoker")]
	public interface IBitmapCallback : IJavaObject, IJavaPeerable {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/interface[@name='BitmapCallback']/method[@name='onBitmapReady' and count(parameter)=1]"
		[Register ("onBitmapReady", "(Landroid/graphics/Bitmap;)V", "GetOnBitmapReady_Landroid_graphics_Bitmap_Handler:Com.Telvavo.Cameraview.IBitmapCallbackInvoker, Com.TelvaVo.CameraView")]
		void OnBitmapReady (global::Android.Graphics.Bitmap? bitmap);
	}

	[global::Android.Runtime.Register ("com/telvavo/cameraview/BitmapCallback", DoNotGenerateAcw=true)]
	internal partial class IBitmapCallbackInvoker : global::Java.Lang.Object, global::Com.Telvavo.Cameraview.IBitmapCallback {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/BitmapCallback", typeof (IBitmapCallbackInvoker));

		/// <summary>
		/// Handle of the BitmapCallback interface class, used only by Validate to test incoming
		/// handles.
		/// </summary>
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
			// The threshold class is the object's own runtime class (class_ref), not the interface
			// class.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		IntPtr class_ref;

		public static new global::Com.Telvavo.Cameraview.IBitmapCallback? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.IBitmapCallback> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Throws InvalidCastException naming both types when the object does not implement
			// BitmapCallback, before the base constructor can take the handle.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.telvavo.cameraview.BitmapCallback"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Resetting to zero makes repeated Dispose calls leave the already freed class
			// reference alone.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IBitmapCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local class reference is promoted to a global one so it stays valid after this
			// constructor returns, and is then released immediately.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_onBitmapReady_Landroid_graphics_Bitmap_;
		#pragma warning disable 0169
		static Delegate GetOnBitmapReady_Landroid_graphics_Bitmap_Handler ()
		{
			// Created lazily, once, and cached statically, so the delegate Java calls through
			// stays reachable for the life of the process.
			if (cb_onBitmapReady_Landroid_graphics_Bitmap_ == null)
				cb_onBitmapReady_Landroid_graphics_Bitmap_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnBitmapReady_Landroid_graphics_Bitmap_);
			return cb_onBitmapReady_Landroid_graphics_Bitmap_;
		}

		static void n_OnBitmapReady_Landroid_graphics_Bitmap_ (IntPtr jnienv, IntPtr native__this, IntPtr native_bitmap)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.IBitmapCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The bitmap handle is borrowed, so the wrapper does not own it; a zero handle gives a
			// null bitmap to the implementer.
			var bitmap = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_bitmap, JniHandleOwnership.DoNotTransfer);
			__this.OnBitmapReady (bitmap);
		}
		#pragma warning restore 0169

		IntPtr id_onBitmapReady_Landroid_graphics_Bitmap_;
		public unsafe void OnBitmapReady (global::Android.Graphics.Bitmap? bitmap)
		{
			// The method ID is resolved on the object's class on first use and kept per instance.
			if (id_onBitmapReady_Landroid_graphics_Bitmap_ == IntPtr.Zero)
				id_onBitmapReady_Landroid_graphics_Bitmap_ = JNIEnv.GetMethodID (class_ref, "onBitmapReady", "(Landroid/graphics/Bitmap;)V");
			JValue* __args = stackalloc JValue [1];
			// A null bitmap is passed to Java as a zero handle, that is as null.
			__args [0] = new JValue ((bitmap == null) ? IntPtr.Zero : bitmap.Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onBitmapReady_Landroid_graphics_Bitmap_, __args);
		}
	}

}
