/*
 * Surfaces the Java VideoCodec enum in managed code as a sealed class whose values wrap Java
 * objects. The three static properties read the DEVICE_DEFAULT, H_263 and H_264 fields, ValueOf
 * resolves a constant from its Java name, and Values returns them all. Each member calls into Java
 * through the static _members table, and the class keeps no other state. Since the wrapping
 * constructor is internal, every instance stands for a constant defined on the Java side.
 */
using System;
using Android.Runtime;

namespace Com.Telvavo.Cameraview.Controls {
	/// <summary>
	/// <para>Video codecs for use with <code><see cref="M:com.telvavo.cameraview.CameraView.setVideoCodec(com.telvavo.cameraview.controls.VideoCodec)" /></code>. See <a href="https://developer.android.com/guide/topics/media/media-formats.html">https://developer.android.com/guide/topics/media/media-formats.html</a> for details.</para>
	/// </summary>
	/// <java-name>com/telvavo/cameraview/controls/VideoCodec</java-name>
	[global::Android.Runtime.Register ("com/telvavo/cameraview/controls/VideoCodec", DoNotGenerateAcw=true)]
	public sealed class VideoCodec : global::Java.Lang.Enum, global::Com.Telvavo.Cameraview.Controls.IControl {
		/// <summary>
		/// JNI member table for com/telvavo/cameraview/controls/VideoCodec. All field and method id
		/// strings in this class are looked up against it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/controls/VideoCodec", typeof (VideoCodec));

		/// <summary>
		/// Handle of the VideoCodec Java class. It hides the base class's class_ref.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return Com.Telvavo.Cameraview.Controls.VideoCodec._members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Points the base class at this enum's member table, so its JNI calls target VideoCodec.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "trimming is disabled for this Jar")]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// One half of the pair, with ThresholdType, that the base binding checks to recognise an
		/// exact VideoCodec instance.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "trimming is disabled for this Jar")]
		protected override global::System.IntPtr ThresholdClass {
			get { return Com.Telvavo.Cameraview.Controls.VideoCodec._members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type recorded in the member table for this binding.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "trimming is disabled for this Jar")]
		protected override global::System.Type ThresholdType {
			get { return Com.Telvavo.Cameraview.Controls.VideoCodec._members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java VideoCodec reference; transfer decides who owns it. It is
		/// internal, so managed code cannot add codec values.
		/// </summary>
		internal VideoCodec (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.controls']/enum[@name='VideoCodec']/field[@name='DEVICE_DEFAULT']"
		[Register ("DEVICE_DEFAULT")]
		public static global::Com.Telvavo.Cameraview.Controls.VideoCodec DeviceDefault {
			get {
				// Reads the DEVICE_DEFAULT static field on every access. The JNI id is the field
				// name plus the enum's type signature, and GetObject takes over the returned local
				// reference.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.VideoCodec> (_members.StaticFields.GetObjectValue ("DEVICE_DEFAULT.Lcom/telvavo/cameraview/controls/VideoCodec;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.controls']/enum[@name='VideoCodec']/field[@name='H_263']"
		[Register ("H_263")]
		public static global::Com.Telvavo.Cameraview.Controls.VideoCodec H263 {
			get {
				// Same read, for the field H_263. The Java name keeps its underscore while the
				// managed name drops it.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.VideoCodec> (_members.StaticFields.GetObjectValue ("H_263.Lcom/telvavo/cameraview/controls/VideoCodec;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.controls']/enum[@name='VideoCodec']/field[@name='H_264']"
		[Register ("H_264")]
		public static global::Com.Telvavo.Cameraview.Controls.VideoCodec H264 {
			get {
				// Same read, for the field H_264.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.VideoCodec> (_members.StaticFields.GetObjectValue ("H_264.Lcom/telvavo/cameraview/controls/VideoCodec;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/enum[@name='VideoCodec']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/VideoCodec;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Controls.VideoCodec? ValueOf (string name)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/VideoCodec;";
			// Java string created from name. It is deleted in the finally block, so it is released
			// on both success and failure.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				// Stack space for exactly one JNI argument, matching the single String parameter.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_name);
				// Lookup uses the Java constant names, not the managed property names. For
				// example, "H_264" returns H264, but "H264" throws on the Java side because no
				// constant is named that.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.VideoCodec> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes only the argument string. The wrapped result came from a separate
				// reference and is not affected.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/enum[@name='VideoCodec']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/telvavo/cameraview/controls/VideoCodec;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Controls.VideoCodec[]? Values ()
		{
			const string __id = "values.()[Lcom/telvavo/cameraview/controls/VideoCodec;";
			try {
				// Java values() takes no arguments, so null is passed for the argument pointer.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Copies the constants into a newly allocated managed VideoCodec[] in declaration
				// order. The Java array's local reference is released during the conversion.
				return (global::Com.Telvavo.Cameraview.Controls.VideoCodec[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Telvavo.Cameraview.Controls.VideoCodec));
			} finally {
			}
		}

	}
}
