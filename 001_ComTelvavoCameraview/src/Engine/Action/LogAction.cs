/*
 * Binds the Java class LogAction, a BaseAction subclass, so C# can wrap existing instances or
 * build new ones through its no-argument Java constructor.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Engine.Action;

[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/action/LogAction", DoNotGenerateAcw=true)]
public class LogAction : global::Com.Telvavo.Cameraview.Engine.Action.BaseAction {
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/action/LogAction", typeof (LogAction));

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
	/// Wraps an existing Java LogAction; it is protected so subclasses can pass the reference
	/// through.
	/// </summary>
	protected LogAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	[global::Android.Runtime.Register (".ctor", "()V", "")]
	public unsafe LogAction () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// A handle that is already set means the Java object exists and this wrapper is bound to
		// it, so no second Java object is made.
		if (Handle != IntPtr.Zero)
			return;
		// GetType passes the runtime type, so a managed subclass is created as its own Java type;
		// the new reference is bound with SetHandle before FinishCreateInstance runs the ()V
		// constructor.
		var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
		SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
		_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
	}
}
