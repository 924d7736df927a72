/*
 * Wraps the Java enum com/telvavo/cameraview/controls/Audio as a sealed C# Java.Lang.Enum that
 * also implements IControl. Its four constants, ValueOf and Values all reach Java through the one
 * static _members table, and each use does a fresh JNI field read or static call. The only
 * constructor is internal and wraps an existing reference, so managed instances come solely from
 * Java references that these members return.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Controls;

[global::Android.Runtime.Register ("com/telvavo/cameraview/controls/Audio", DoNotGenerateAcw=true)]
public sealed class Audio : global::Java.Lang.Enum, global::Com.Telvavo.Cameraview.Controls.IControl {
	/// <summary>
	/// JNI peer data for the Java Audio class, bound by its exact Java name; every field read,
	/// static call and class handle below goes through it.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/controls/Audio", typeof (Audio));

	[global::Android.Runtime.Register ("MONO")]
	public static global::Com.Telvavo.Cameraview.Controls.Audio Mono {
		get {
			// Each get reads the MONO static field over JNI again; TransferLocalRef hands the
			// returned local reference to the wrapper, so nothing here deletes it.
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Audio> (_members.StaticFields.GetObjectValue ("MONO.Lcom/telvavo/cameraview/controls/Audio;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[global::Android.Runtime.Register ("OFF")]
	public static global::Com.Telvavo.Cameraview.Controls.Audio Off {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Audio> (_members.StaticFields.GetObjectValue ("OFF.Lcom/telvavo/cameraview/controls/Audio;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[global::Android.Runtime.Register ("ON")]
	public static global::Com.Telvavo.Cameraview.Controls.Audio On {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Audio> (_members.StaticFields.GetObjectValue ("ON.Lcom/telvavo/cameraview/controls/Audio;").Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[global::Android.Runtime.Register ("STEREO")]
	public static global::Com.Telvavo.Cameraview.Controls.Audio Stereo {
		get {
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Audio> (_members.StaticFields.GetObjectValue ("STEREO.Lcom/telvavo/cameraview/controls/Audio;").Handle, JniHandleOwnership.TransferLocalRef);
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

	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Only wraps an existing Java Audio reference; transfer decides whether the wrapper takes
	/// ownership of it.
	/// </summary>
	internal Audio (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/Audio;", "")]
	public static unsafe global::Com.Telvavo.Cameraview.Controls.Audio ValueOf (string? name)
	{
		// The Java string made from name is a local reference that nothing else frees, so the
		// finally block deletes it even when valueOf throws, as Java's enum valueOf does for a
		// name matching no constant.
		IntPtr native_name = JNIEnv.NewString (name);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_name);
			var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/Audio;", __args);
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Audio> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		} finally {
			JNIEnv.DeleteLocalRef (native_name);
		}
	}

	[global::Android.Runtime.Register ("values", "()[Lcom/telvavo/cameraview/controls/Audio;", "")]
	public static unsafe global::Com.Telvavo.Cameraview.Controls.Audio[] Values ()
	{
		// Calls values() with no arguments and converts the returned Java array reference into a
		// managed Audio array, taking over that local reference.
		return (global::Com.Telvavo.Cameraview.Controls.Audio[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/telvavo/cameraview/controls/Audio;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Telvavo.Cameraview.Controls.Audio));
	}

}
