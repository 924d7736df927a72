/*
 * Wraps a Java class whose static get methods take a camera identifier and a target Size and
 * return a CamcorderProfile peer. The two overloads differ only in the identifier's type, an int
 * or a string; the string one creates a Java string before the call and deletes it afterwards.
 * Both go through the shared _members static method table and keep the Size wrapper alive until
 * Java returns. The constructor only creates a plain instance, which neither lookup needs.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using Java.Nio;
using Java.Util;

namespace Com.Telvavo.Cameraview.Internal {
	[global::Android.Runtime.Register ("com/telvavo/cameraview/internal/CamcorderProfiles", DoNotGenerateAcw=true)]
	public class CamcorderProfiles : global::Java.Lang.Object {


		/// <summary>
		/// JNI handle of CamcorderProfiles, read through _members.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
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
		/// Wraps an existing Java object; transfer says whether the wrapper owns javaReference.
		/// </summary>
		protected CamcorderProfiles (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// One table per class, binding the JNI name to this type; both static get calls resolve
		/// their method IDs through it.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/telvavo/cameraview/internal/CamcorderProfiles", typeof (CamcorderProfiles));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.internal']/class[@name='CamcorderProfiles']/constructor[@name='CamcorderProfiles' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe CamcorderProfiles () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Stops when a handle is already present, so no second Java object is made for this
			// peer.
			if (Handle != IntPtr.Zero)
				return;

			  // Allocates for GetType(), binds the handle, then runs the Java constructor, in that
			  // order.
			  JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.internal']/class[@name='CamcorderProfiles']/method[@name='get' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='com.telvavo.cameraview.size.Size']]"
		[Register ("get", "(ILcom/telvavo/cameraview/size/Size;)Landroid/media/CamcorderProfile;", "")]
		public static unsafe global::Android.Media.CamcorderProfile? Get (int cameraId, global::Com.Telvavo.Cameraview.Size.Size targetSize)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (cameraId);
				// A null targetSize is sent to Java as IntPtr.Zero, even though the parameter is
				// not marked nullable.
				__args [1] = new JniArgumentValue ((targetSize == null) ? IntPtr.Zero : ((global::Java.Lang.Object) targetSize).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("get.(ILcom/telvavo/cameraview/size/Size;)Landroid/media/CamcorderProfile;", __args);
				// The returned local reference is handed over with TransferLocalRef and wrapped as
				// a managed CamcorderProfile.
				return global::Java.Lang.Object.GetObject<global::Android.Media.CamcorderProfile> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			GC.KeepAlive (targetSize);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.internal']/class[@name='CamcorderProfiles']/method[@name='get' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.telvavo.cameraview.size.Size']]"
		[Register ("get", "(Ljava/lang/String;Lcom/telvavo/cameraview/size/Size;)Landroid/media/CamcorderProfile;", "")]
		public static unsafe global::Android.Media.CamcorderProfile? Get (string? cameraId, global::Com.Telvavo.Cameraview.Size.Size targetSize)
		{
			// Created before the try so the finally can always delete it, including when Java
			// throws.
			IntPtr native_cameraId = global::Android.Runtime.JNIEnv.NewString (cameraId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_cameraId);
				__args [1] = new JniArgumentValue ((targetSize == null) ? IntPtr.Zero : ((global::Java.Lang.Object) targetSize).Handle);
				// Method ID string includes the full signature, which is what separates this
				// overload from the int one.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("get.(Ljava/lang/String;Lcom/telvavo/cameraview/size/Size;)Landroid/media/CamcorderProfile;", __args);
				return global::Java.Lang.Object.GetObject<global::Android.Media.CamcorderProfile> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Releases the Java string and keeps targetSize alive until the call has returned.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_cameraId);
			GC.KeepAlive (targetSize);
			}
		}

	}
}
