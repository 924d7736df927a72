/*
 * Exposes a Java class to managed code as a peer object: a parameterless constructor that creates
 * the Java instance, and one static call, ComputeCrop, that sends a Size and an AspectRatio across
 * JNI and wraps the returned Rect. Every JNI lookup goes through the single static _members table,
 * which the class reference and threshold properties also read. No arithmetic happens on the
 * managed side; the Rect is whatever the Java method returns.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using Java.Nio;
using Java.Util;

namespace Com.Telvavo.Cameraview.Internal {
	[global::Android.Runtime.Register ("com/telvavo/cameraview/internal/CropHelper", DoNotGenerateAcw=true)]
	public class CropHelper : global::Java.Lang.Object {


		/// <summary>
		/// JNI handle of the Java class, taken from _members instead of being looked up by name
		/// again.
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

		protected CropHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Binds the Java class name to this managed type; the "name.signature" strings given to
		/// InstanceMethods and StaticMethods are resolved to method IDs through it.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/telvavo/cameraview/internal/CropHelper", typeof (CropHelper));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.internal']/class[@name='CropHelper']/constructor[@name='CropHelper' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe CropHelper () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when the object already holds a Java handle, so one peer never creates
			// a second Java instance.
			if (Handle != IntPtr.Zero)
				return;

			  // Start allocates the Java object for GetType(), so a managed subclass gets its own
			  // Java class; the handle is bound before Finish runs the Java constructor, so
			  // callbacks made during that constructor can find this peer.
			  JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.internal']/class[@name='CropHelper']/method[@name='computeCrop' and count(parameter)=2 and parameter[1][@type='com.telvavo.cameraview.size.Size'] and parameter[2][@type='com.telvavo.cameraview.size.AspectRatio']]"
		[Register ("computeCrop", "(Lcom/telvavo/cameraview/size/Size;Lcom/telvavo/cameraview/size/AspectRatio;)Landroid/graphics/Rect;", "")]
		public static unsafe global::Android.Graphics.Rect? ComputeCrop (global::Com.Telvavo.Cameraview.Size.Size currentSize, global::Com.Telvavo.Cameraview.Size.AspectRatio targetRatio)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null argument reaches Java as a null reference (IntPtr.Zero); the cast only
				// gives access to the Handle of the Java peer.
				__args [0] = new JniArgumentValue ((currentSize == null) ? IntPtr.Zero : ((global::Java.Lang.Object) currentSize).Handle);
				__args [1] = new JniArgumentValue ((targetRatio == null) ? IntPtr.Zero : ((global::Java.Lang.Object) targetRatio).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("computeCrop.(Lcom/telvavo/cameraview/size/Size;Lcom/telvavo/cameraview/size/AspectRatio;)Landroid/graphics/Rect;", __args);
				// TransferLocalRef hands the returned local reference to the wrapper, which then
				// releases it.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			// Keeps both argument wrappers reachable until the JNI call has returned, so their
			// Java handles are not released while Java still uses them.
			GC.KeepAlive (currentSize);
			GC.KeepAlive (targetRatio);
			}
		}

	}
}
