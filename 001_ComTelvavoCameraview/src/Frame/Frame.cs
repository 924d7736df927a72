/*
 * Wraps a Java com.telvavo.cameraview.frame.Frame so managed code can read its data, time, size,
 * format and rotations, and call freeze and release. Every member calls the Java method named in
 * its __id string through the shared _members table, always nonvirtually, so Frame's own Java
 * implementation runs. There is no public constructor: instances exist only by wrapping handles
 * that Java returns. What freeze and release actually do is decided on the Java side.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Frame {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.frame']/class[@name='Frame']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/frame/Frame", DoNotGenerateAcw=true)]
	public partial class Frame : global::Java.Lang.Object {
		/// <summary>
		/// Caches method IDs keyed by the __id strings, so each Java method is looked up once for
		/// the class rather than once per instance.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/frame/Frame", typeof (global::Com.Telvavo.Cameraview.Frame.Frame));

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
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java Frame handle; transfer decides whether the wrapper takes
		/// ownership of the reference.
		/// </summary>
		protected Frame (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.frame']/class[@name='Frame']/method[@name='getData' and count(parameter)=0]"
		[Register ("getData", "()Ljava/lang/Object;", "")]
		public unsafe global::Java.Lang.Object? GetData ()
		{
			// The key joins the Java method name and its JNI signature; both must match the Java
			// class exactly or the lookup fails.
			const string __id = "getData.()Ljava/lang/Object;";
			// The nonvirtual call runs Frame's own getData even when the Java object is a subclass
			// that overrides it.
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			// TransferLocalRef releases the returned local reference after wrapping; a Java null
			// gives null.
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.frame']/class[@name='Frame']/method[@name='getTime' and count(parameter)=0]"
		public unsafe long Time {
			[Register ("getTime", "()J", "")]
			get {
				const string __id = "getTime.()J";
				// Returns the jlong from getTime as is; no unit conversion happens here.
				var __rm = _members.InstanceMethods.InvokeNonvirtualInt64Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.frame']/class[@name='Frame']/method[@name='getSize' and count(parameter)=0]"
		public unsafe global::Com.Telvavo.Cameraview.Size.Size? Size {
			[Register ("getSize", "()Lcom/telvavo/cameraview/size/Size;", "")]
			get {
				const string __id = "getSize.()Lcom/telvavo/cameraview/size/Size;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Wraps the returned Java Size object, or returns null if Java returns null.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.Size> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.frame']/class[@name='Frame']/method[@name='getFormat' and count(parameter)=0]"
		public unsafe int Format {
			[Register ("getFormat", "()I", "")]
			get {
				const string __id = "getFormat.()I";
				var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
				// Returns the raw int from getFormat; no mapping to a managed enum is done.
				return __rm;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.frame']/class[@name='Frame']/method[@name='getRotationToUser' and count(parameter)=0]"
		public unsafe int RotationToUser {
			[Register ("getRotationToUser", "()I", "")]
			get {
				const string __id = "getRotationToUser.()I";
				// Returns the raw int from getRotationToUser as Java computes it; RotationToView
				// below follows the same path.
				var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.frame']/class[@name='Frame']/method[@name='getRotationToView' and count(parameter)=0]"
		public unsafe int RotationToView {
			[Register ("getRotationToView", "()I", "")]
			get {
				const string __id = "getRotationToView.()I";
				var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.frame']/class[@name='Frame']/method[@name='freeze' and count(parameter)=0]"
		[Register ("freeze", "()Lcom/telvavo/cameraview/frame/Frame;", "")]
		public unsafe global::Com.Telvavo.Cameraview.Frame.Frame? Freeze ()
		{
			const string __id = "freeze.()Lcom/telvavo/cameraview/frame/Frame;";
			// Wraps whatever Frame freeze returns. If that object already has a managed peer,
			// GetObject returns the existing peer instead of a new wrapper.
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Frame.Frame> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.frame']/class[@name='Frame']/method[@name='release' and count(parameter)=0]"
		[Register ("release", "()V", "")]
		public unsafe void Release ()
		{
			const string __id = "release.()V";
			// release takes no arguments and returns nothing, so no argument block is passed.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
		}
	}

}
