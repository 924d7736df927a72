/*
 * Exposes the static helpers of a Java class named by the JNI path
 * "com/telvavo/cameraview/CameraUtils" to C#, and wraps a Java instance when one is constructed.
 * Every member goes through the shared static `_members` table, which resolves the Java class and
 * its methods by name plus JNI signature. Each static call follows one pattern. It copies any
 * managed byte array into a new Java array and packs the arguments into a stack buffer in
 * signature order. It then invokes the Java method, wraps any returned reference, and in `finally`
 * copies the array back, frees its local reference and keeps the managed arguments reachable.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraUtils']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/CameraUtils", DoNotGenerateAcw=true)]
	public class CameraUtils : global::Java.Lang.Object {

		/// <summary>
		/// Returns the JNI handle of the Java class that `_members` resolved, which is the same
		/// value `ThresholdClass` returns.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute ("Performance", "CA1822:Mark members as static", Justification="Instance reference is required to retrieve associated JniPeerMembers instance in a factory.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returns the shared static table, so every instance and every static call looks up
			// Java members through the same class binding.
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute ("Performance", "CA1822:Mark members as static", Justification="Instance reference is required to retrieve associated JniPeerMembers instance in a factory.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Gives the runtime the Java class this wrapper is bound to, used when it needs the
			// class handle for this type.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute ("Performance", "CA1822:Mark members as static", Justification="Instance reference is required to retrieve associated JniPeerMembers instance in a factory.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Gives the runtime the managed type registered with `_members`, which is
			// `CameraUtils` itself.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object. `transfer` states whether this wrapper takes over the
		/// given reference or leaves it with the caller.
		/// </summary>
		protected CameraUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe CameraUtils () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java peer exists, for example when the
			// runtime activates this object around an existing reference. Creating a second Java
			// instance here would orphan that one.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Starts construction through the no-argument Java constructor `()V`. `GetType()` is
			// passed so that a managed subclass is created as its own registered Java type, not as
			// the base class.
			var __r = ((global::Java.Interop.JniPeerMembers.JniInstanceMethods)(((global::Java.Lang.Object) this).JniPeerMembers.InstanceMethods)).StartCreateInstance ("()V", this.GetType (), null);
			// The handle must be attached before `FinishCreateInstance` runs. `TransferLocalRef`
			// makes the wrapper own the returned local reference, so the caller does not free it.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			((global::Java.Interop.JniPeerMembers.JniInstanceMethods)(((global::Java.Lang.Object) this).JniPeerMembers.InstanceMethods)).FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Initialized once per type. The JNI class path must match the Java class exactly, or
		/// every lookup through this table fails.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/CameraUtils", typeof (CameraUtils));
		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraUtils']/method[@name='decodeBitmap' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[global::Android.Runtime.Register ("decodeBitmap", "([B)Landroid/graphics/Bitmap;", "")]
		public static unsafe global::Android.Graphics.Bitmap? DecodeBitmap (byte[] source)
		{
			// Copies the managed bytes into a new Java `byte[]`. The call receives this copy, not
			// the managed array itself.
			IntPtr native_source = global::Android.Runtime.JNIEnv.NewArray (source);
			try {
				// One slot per Java parameter. The order must match the signature `([B)`, or the
				// Java method reads the wrong values.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_source);
				// The lookup key is the Java method name, a dot, then its JNI signature. It must
				// match the `Register` attribute, or the method cannot be found.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("decodeBitmap.([B)Landroid/graphics/Bitmap;", __args);
				// Takes ownership of the returned local reference and wraps it as an Android
				// `Bitmap`. A null Java result comes back as null, which is why the return type is
				// nullable.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Copies the Java array back into `source`, so any change the Java side made to
				// the bytes becomes visible to the caller. The local reference is then deleted so
				// it does not pile up in the JNI local table.
				if (source != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_source, source);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_source);
				}
				// Keeps `source` reachable until the native call and the copy-back have finished.
				GC.KeepAlive (source);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraUtils']/method[@name='decodeBitmap' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='com.telvavo.cameraview.BitmapCallback']]"
		[global::Android.Runtime.Register ("decodeBitmap", "([BLcom/telvavo/cameraview/BitmapCallback;)V", "")]
		public static unsafe void DecodeBitmap (byte[] source, IBitmapCallback? callback)
		{
			// Same array marshalling as the one-argument overload, but the Java method returns
			// nothing. Any result has to come through `callback`.
			IntPtr native_source = global::Android.Runtime.JNIEnv.NewArray (source);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_source);
				// A null callback is sent as a null Java reference. A non-null one must be a
				// `Java.Lang.Object` subclass, or this cast throws `InvalidCastException` before
				// the Java call is made.
				__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.StaticMethods.InvokeVoidMethod ("decodeBitmap.([BLcom/telvavo/cameraview/BitmapCallback;)V", __args);
			} finally {
				if (source != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_source, source);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_source);
				}
				GC.KeepAlive (source);
				// Keeps the callback wrapper alive for the duration of the call. Nothing here
				// keeps it alive after the call returns.
				GC.KeepAlive (callback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraUtils']/method[@name='decodeBitmap' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("decodeBitmap", "([BII)Landroid/graphics/Bitmap;", "")]
		public static unsafe global::Android.Graphics.Bitmap? DecodeBitmap (byte[] source, int maxWidth, int maxHeight)
		{
			IntPtr native_source = global::Android.Runtime.JNIEnv.NewArray (source);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_source);
				// `maxWidth` and `maxHeight` are passed as raw JNI ints with no range check on
				// this side. Zero or negative values reach the Java method unchanged.
				__args [1] = new JniArgumentValue (maxWidth);
				__args [2] = new JniArgumentValue (maxHeight);
				// Signature `([BII)` expects exactly the array followed by two ints, matching
				// slots 0 to 2.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("decodeBitmap.([BII)Landroid/graphics/Bitmap;", __args);
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (source != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_source, source);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_source);
				}
				GC.KeepAlive (source);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraUtils']/method[@name='decodeBitmap' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='android.graphics.BitmapFactory.Options']]"
		[global::Android.Runtime.Register ("decodeBitmap", "([BIILandroid/graphics/BitmapFactory$Options;)Landroid/graphics/Bitmap;", "")]
		public static unsafe global::Android.Graphics.Bitmap? DecodeBitmap (byte[] source, int maxWidth, int maxHeight, global::Android.Graphics.BitmapFactory.Options? options)
		{
			IntPtr native_source = global::Android.Runtime.JNIEnv.NewArray (source);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_source);
				__args [1] = new JniArgumentValue (maxWidth);
				__args [2] = new JniArgumentValue (maxHeight);
				// A null `options` is sent as a null reference, so the Java side receives `null`
				// rather than a default `Options` object.
				__args [3] = new JniArgumentValue ((options == null) ? IntPtr.Zero : ((global::Java.Lang.Object) options).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("decodeBitmap.([BIILandroid/graphics/BitmapFactory$Options;)Landroid/graphics/Bitmap;", __args);
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (source != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_source, source);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_source);
				}
				GC.KeepAlive (source);
				// `options` stays reachable so its Java peer is not released while the call can
				// still read it.
				GC.KeepAlive (options);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraUtils']/method[@name='decodeBitmap' and count(parameter)=5 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='android.graphics.BitmapFactory.Options'] and parameter[5][@type='com.telvavo.cameraview.BitmapCallback']]"
		[global::Android.Runtime.Register ("decodeBitmap", "([BIILandroid/graphics/BitmapFactory$Options;Lcom/telvavo/cameraview/BitmapCallback;)V", "")]
		public static unsafe void DecodeBitmap (byte[] source, int maxWidth, int maxHeight, global::Android.Graphics.BitmapFactory.Options? options, IBitmapCallback? callback)
		{
			IntPtr native_source = global::Android.Runtime.JNIEnv.NewArray (source);
			try {
				// Five slots, in signature order: the array, two ints, the options and the
				// callback.
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (native_source);
				__args [1] = new JniArgumentValue (maxWidth);
				__args [2] = new JniArgumentValue (maxHeight);
				__args [3] = new JniArgumentValue ((options == null) ? IntPtr.Zero : ((global::Java.Lang.Object) options).Handle);
				// The callback is marshalled the same way as in the other callback overloads. A
				// null value becomes a null Java reference.
				__args [4] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.StaticMethods.InvokeVoidMethod ("decodeBitmap.([BIILandroid/graphics/BitmapFactory$Options;Lcom/telvavo/cameraview/BitmapCallback;)V", __args);
			} finally {
				if (source != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_source, source);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_source);
				}
				GC.KeepAlive (source);
				GC.KeepAlive (options);
				// All three managed arguments that back Java references are kept alive until after
				// the copy-back.
				GC.KeepAlive (callback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraUtils']/method[@name='decodeBitmap' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='com.telvavo.cameraview.BitmapCallback']]"
		[global::Android.Runtime.Register ("decodeBitmap", "([BIILcom/telvavo/cameraview/BitmapCallback;)V", "")]
		public static unsafe void DecodeBitmap (byte[] source, int maxWidth, int maxHeight, IBitmapCallback? callback)
		{
			// Overload without `options`. It resolves to a different Java signature, so it is not
			// shorthand for passing null options to the five-argument form.
			IntPtr native_source = global::Android.Runtime.JNIEnv.NewArray (source);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_source);
				__args [1] = new JniArgumentValue (maxWidth);
				__args [2] = new JniArgumentValue (maxHeight);
				__args [3] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.StaticMethods.InvokeVoidMethod ("decodeBitmap.([BIILcom/telvavo/cameraview/BitmapCallback;)V", __args);
			} finally {
				if (source != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_source, source);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_source);
				}
				GC.KeepAlive (source);
				GC.KeepAlive (callback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraUtils']/method[@name='hasCameraFacing' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.telvavo.cameraview.controls.Facing']]"
		[global::Android.Runtime.Register ("hasCameraFacing", "(Landroid/content/Context;Lcom/telvavo/cameraview/controls/Facing;)Z", "")]
		public static unsafe bool HasCameraFacing (global::Android.Content.Context? context, global::Com.Telvavo.Cameraview.Controls.Facing? facing)
		{
			// There is no byte array here, so `finally` has no local reference to free. It only
			// keeps the two arguments reachable.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The `Facing` value is passed as a Java object reference, so a null `facing`
				// arrives at the Java method as `null`.
				__args [1] = new JniArgumentValue ((facing == null) ? IntPtr.Zero : ((global::Java.Lang.Object) facing).Handle);
				// The Java boolean comes back as a C# `bool` directly, with no wrapping or
				// ownership transfer.
				var __rm = _members.StaticMethods.InvokeBooleanMethod ("hasCameraFacing.(Landroid/content/Context;Lcom/telvavo/cameraview/controls/Facing;)Z", __args);
				return __rm;
			} finally {
				GC.KeepAlive (context);
				GC.KeepAlive (facing);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraUtils']/method[@name='hasCameras' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("hasCameras", "(Landroid/content/Context;)Z", "")]
		public static unsafe bool HasCameras (global::Android.Content.Context? context)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is passed through as a null reference. No check is made on the
				// managed side.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __rm = _members.StaticMethods.InvokeBooleanMethod ("hasCameras.(Landroid/content/Context;)Z", __args);
				return __rm;
			} finally {
				GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraUtils']/method[@name='writeToFile' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='java.io.File']]"
		[global::Android.Runtime.Register ("writeToFile", "([BLjava/io/File;)Ljava/io/File;", "")]
		public static unsafe global::Java.IO.File? WriteToFile (byte[] data, global::Java.IO.File? file)
		{
			// `data` is copied into a new Java `byte[]` in the same way as for the decode calls.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue ((file == null) ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("writeToFile.([BLjava/io/File;)Ljava/io/File;", __args);
				// Wraps the returned `java.io.File` reference and takes ownership of it. A null
				// result yields null.
				return global::Java.Lang.Object.GetObject<global::Java.IO.File> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (data != null) {
					// Copy-back runs even if the invoke threw, because it is in `finally`. Any
					// partial change the Java side made to the array is still reflected in `data`.
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				GC.KeepAlive (data);
				GC.KeepAlive (file);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraUtils']/method[@name='writeToFile' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='java.io.File'] and parameter[3][@type='com.telvavo.cameraview.FileCallback']]"
		[global::Android.Runtime.Register ("writeToFile", "([BLjava/io/File;Lcom/telvavo/cameraview/FileCallback;)V", "")]
		public static unsafe void WriteToFile (byte[] data, global::Java.IO.File? file, IFileCallback? callback)
		{
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue ((file == null) ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// The void overload returns nothing directly. Any outcome of the write can only
				// reach the caller through `callback`.
				_members.StaticMethods.InvokeVoidMethod ("writeToFile.([BLjava/io/File;Lcom/telvavo/cameraview/FileCallback;)V", __args);
			} finally {
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				GC.KeepAlive (data);
				GC.KeepAlive (file);
				// `file` and `callback` are kept alive as well, since their handles were only
				// borrowed for the call and not owned by the argument buffer.
				GC.KeepAlive (callback);
			}
		}
	}
}
