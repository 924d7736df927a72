/*
 * Gives managed code access to a Java logger class. Create obtains a logger instance for a tag,
 * and SetLogLevel passes a level to a static Java method. Both calls go through the _members
 * table, which caches the class and looks methods up by JNI signature. The LevelVerbose to
 * LevelError constants (0 to 3) mirror the Java LEVEL_* fields.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraLogger']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/CameraLogger", DoNotGenerateAcw=true)]
	public sealed partial class CameraLogger : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraLogger']/field[@name='LEVEL_VERBOSE']"
		[Register ("LEVEL_VERBOSE")]
		public const int LevelVerbose = 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraLogger']/field[@name='LEVEL_INFO']"
		[Register ("LEVEL_INFO")]
		public const int LevelInfo = 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraLogger']/field[@name='LEVEL_WARNING']"
		[Register ("LEVEL_WARNING")]
		public const int LevelWarning = 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraLogger']/field[@name='LEVEL_ERROR']"
		[Register ("LEVEL_ERROR")]
		public const int LevelError = 3;

		/// <summary>
		/// Single binding table shared by every member; method IDs resolved here are kept, so
		/// repeated calls skip the lookup.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/CameraLogger", typeof (global::Com.Telvavo.Cameraview.CameraLogger));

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
		/// Only wraps an existing Java logger. The class is sealed and has no public constructor,
		/// so managed code gets instances from Create.
		/// </summary>
		protected CameraLogger (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraLogger']/method[@name='create' and count(parameter)=1]"
		[Register ("create", "(Ljava/lang/String;)Lcom/telvavo/cameraview/CameraLogger;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.CameraLogger? Create (string? tag)
		{
			const string __id = "create.(Ljava/lang/String;)Lcom/telvavo/cameraview/CameraLogger;";
			// The tag becomes a Java string held as a local reference, which this method owns and
			// must delete.
			IntPtr native_tag = JNIEnv.NewString (tag);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_tag);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The wrapper takes over the returned local reference; a null Java result becomes
				// null.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraLogger> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs even when the Java call throws, so the string reference is released on
				// every path.
				JNIEnv.DeleteLocalRef (native_tag);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraLogger']/method[@name='setLogLevel' and count(parameter)=1]"
		[Register ("setLogLevel", "(I)V", "")]
		public static unsafe void SetLogLevel (int logLevel)
		{
			const string __id = "setLogLevel.(I)V";
			// The level is passed as a plain int with no range check here, so a value outside 0 to
			// 3 reaches Java unchanged.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (logLevel);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}
	}

}
