/*
 * Declares the managed form of the Java FileCallback interface, with one method that receives a
 * java.io.File, and an invoker wrapping Java implementations of it. Managed callers reach Java
 * through the invoker's OnFileReady, which resolves the method ID on the object's class once. Java
 * reaches a managed implementer through n_OnFileReady, whose delegate is found via the connector
 * string in the interface's Register attribute. The invoker owns one global class reference from
 * construction until Dispose.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.telvavo.cameraview']/interface[@name='FileCallback']"
	[Register ("com/telvavo/cameraview/FileCallback", "", "Com.Telvavo.Cameraview.IFileCallbackInvoker")]
	public interface IFileCallback : IJavaObject, IJavaPeerable {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/interface[@name='FileCallback']/method[@name='onFileReady' and count(parameter)=1]"
		[Register ("onFileReady", "(Ljava/io/File;)V", "GetOnFileReady_Ljava_io_File_Handler:Com.Telvavo.Cameraview.IFileCallbackInvoker, Com.TelvaVo.CameraView")]
		void OnFileReady (global::Java.IO.File? file);
	}

	[global::Android.Runtime.Register ("com/telvavo/cameraview/FileCallback", DoNotGenerateAcw=true)]
	internal partial class IFileCallbackInvoker : global::Java.Lang.Object, global::Com.Telvavo.Cameraview.IFileCallback {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/FileCallback", typeof (IFileCallbackInvoker));

		/// <summary>
		/// The interface's class handle; Validate compares incoming objects against it.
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
			// Reports the per-object class kept in class_ref as the threshold class.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		IntPtr class_ref;

		public static new global::Com.Telvavo.Cameraview.IFileCallback? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.IFileCallback> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Only handles to FileCallback implementers pass; any other object raises
			// InvalidCastException before a wrapper exists.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.telvavo.cameraview.FileCallback"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Clearing the field after freeing it makes a repeated Dispose call skip the delete.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IFileCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// A global reference is needed because the local one from GetObjectClass dies with the
			// current JNI frame; the local copy is deleted straight after.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_onFileReady_Ljava_io_File_;
		#pragma warning disable 0169
		static Delegate GetOnFileReady_Ljava_io_File_Handler ()
		{
			// A single cached delegate serves every registration and is never collected.
			if (cb_onFileReady_Ljava_io_File_ == null)
				cb_onFileReady_Ljava_io_File_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnFileReady_Ljava_io_File_);
			return cb_onFileReady_Ljava_io_File_;
		}

		static void n_OnFileReady_Ljava_io_File_ (IntPtr jnienv, IntPtr native__this, IntPtr native_file)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.IFileCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The Java file handle is not taken over (DoNotTransfer); a null Java file arrives as
			// null.
			var file = global::Java.Lang.Object.GetObject<global::Java.IO.File> (native_file, JniHandleOwnership.DoNotTransfer);
			__this.OnFileReady (file);
		}
		#pragma warning restore 0169

		IntPtr id_onFileReady_Ljava_io_File_;
		public unsafe void OnFileReady (global::Java.IO.File? file)
		{
			// A per-instance cache: the lookup on class_ref happens only on the first call.
			if (id_onFileReady_Ljava_io_File_ == IntPtr.Zero)
				id_onFileReady_Ljava_io_File_ = JNIEnv.GetMethodID (class_ref, "onFileReady", "(Ljava/io/File;)V");
			JValue* __args = stackalloc JValue [1];
			// A null file becomes a zero handle, which Java sees as null.
			__args [0] = new JValue ((file == null) ? IntPtr.Zero : file.Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onFileReady_Ljava_io_File_, __args);
		}
	}

}
