/*
 * Mirrors the Java enum com/telvavo/cameraview/controls/AudioCodec as a sealed C# Java.Lang.Enum
 * implementing IControl, with the constants Aac, AacEld, DeviceDefault and HeAac. Every lookup
 * goes through the static _members table, so each constant read and each ValueOf or Values call
 * crosses JNI anew. No code here creates a new Java constant; the wrappers only hold references
 * that Java hands back.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Controls;

[global::Android.Runtime.Register ("com/telvavo/cameraview/controls/AudioCodec", DoNotGenerateAcw=true)]
public sealed class AudioCodec : global::Java.Lang.Enum, global::Com.Telvavo.Cameraview.Controls.IControl {
	/// <summary>
	/// Peer data bound by name to the Java AudioCodec class; the field and method lookups below all
	/// resolve against it.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/controls/AudioCodec", typeof (AudioCodec));

	[global::Android.Runtime.Register ("AAC")]
	public static global::Com.Telvavo.Cameraview.Controls.AudioCodec Aac {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.AudioCodec> (_members.StaticFields.GetObjectValue ("AAC.Lcom/telvavo/cameraview/controls/AudioCodec;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[global::Android.Runtime.Register ("AAC_ELD")]
	public static global::Com.Telvavo.Cameraview.Controls.AudioCodec AacEld {
		get {
			// The string passed to GetObjectValue joins the Java field name and its JNI type
			// descriptor, here AAC_ELD of type AudioCodec; both parts must match the Java
			// declaration for the lookup to succeed.
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.AudioCodec> (_members.StaticFields.GetObjectValue ("AAC_ELD.Lcom/telvavo/cameraview/controls/AudioCodec;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[global::Android.Runtime.Register ("DEVICE_DEFAULT")]
	public static global::Com.Telvavo.Cameraview.Controls.AudioCodec DeviceDefault {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.AudioCodec> (_members.StaticFields.GetObjectValue ("DEVICE_DEFAULT.Lcom/telvavo/cameraview/controls/AudioCodec;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[global::Android.Runtime.Register ("HE_AAC")]
	public static global::Com.Telvavo.Cameraview.Controls.AudioCodec HeAac {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.AudioCodec> (_members.StaticFields.GetObjectValue ("HE_AAC.Lcom/telvavo/cameraview/controls/AudioCodec;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	internal static new IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	/// <summary>
	/// Both threshold members come from the class-wide _members, not from the instance, so every
	/// AudioCodec wrapper reports the same Java class and managed type.
	/// </summary>
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Only wraps an existing Java reference; being internal, code outside this assembly cannot
	/// create AudioCodec wrappers.
	/// </summary>
	internal AudioCodec (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/AudioCodec;", "")]
	public static unsafe global::Com.Telvavo.Cameraview.Controls.AudioCodec ValueOf (string? name)
	{
		// name becomes a Java string held as a local reference; the try/finally guarantees its
		// deletion whether valueOf returns a constant or throws for an unknown name.
		IntPtr native_name = JNIEnv.NewString (name);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_name);
			var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/AudioCodec;", __args);
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.AudioCodec> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		} finally {
			JNIEnv.DeleteLocalRef (native_name);
		}
	}

	[global::Android.Runtime.Register ("values", "()[Lcom/telvavo/cameraview/controls/AudioCodec;", "")]
	public static unsafe global::Com.Telvavo.Cameraview.Controls.AudioCodec[] Values ()
	{
		// values() returns a Java array of every AudioCodec constant; JNIEnv.GetArray turns it
		// into a managed array of the given element type.
		return (global::Com.Telvavo.Cameraview.Controls.AudioCodec[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/telvavo/cameraview/controls/AudioCodec;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Telvavo.Cameraview.Controls.AudioCodec));
	}

}
