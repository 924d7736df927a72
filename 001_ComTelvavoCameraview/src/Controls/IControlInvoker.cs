/*
 * Wraps any Java object that implements the Control interface when the managed side knows it only
 * as IControl. GetObject hands a raw handle to the binding runtime. The constructor first checks
 * the handle's class with Validate, then keeps a global reference to the object's concrete class,
 * and that reference serves as ThresholdClass. Dispose releases the global reference before the
 * base object is torn down.
 */
using System;
using Android.Runtime;

namespace Com.Telvavo.Cameraview.Controls {
	/// <java-name>com/telvavo/cameraview/controls/Control</java-name>
	[global::Android.Runtime.Register ("com/telvavo/cameraview/controls/Control", DoNotGenerateAcw=true)]
	internal class IControlInvoker : global::Java.Lang.Object, global::Com.Telvavo.Cameraview.Controls.IControl {
		/// <summary>
		/// Member table for the Java interface com/telvavo/cameraview/controls/Control, used here
		/// for the instance-of check and the managed peer type.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/controls/Control", typeof (IControlInvoker));

		/// <summary>
		/// Handle of the interface class itself, as opposed to class_ref, which holds the wrapped
		/// object's concrete class.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Global reference to the runtime class of the wrapped object, owned by this instance. It
		/// stays IntPtr.Zero until the constructor fills it and again after Dispose.
		/// </summary>
		IntPtr class_ref;

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "trimming is disabled for this Jar")]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "trimming is disabled for this Jar")]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "trimming is disabled for this Jar")]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Turns a raw handle into an IControl, returning an existing or new wrapper; the new
		/// modifier hides the base GetObject.
		/// </summary>
		public static new global::Com.Telvavo.Cameraview.Controls.IControl? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.IControl> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Throws InvalidCastException, naming the actual Java class, when the handle's object
			// does not implement Control.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.telvavo.cameraview.controls.Control"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The zero check, together with the reset that follows, makes a second Dispose a no-op
			// instead of deleting the same global reference twice.
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			// Base disposal runs last, after this instance's own reference is gone.
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate runs as the base constructor argument, so a wrong-typed handle is rejected
		/// before any wrapping happens.
		/// </summary>
		public IControlInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference. It is promoted to a global reference so
			// that it stays valid after this call returns, and the local reference is then
			// deleted.
			var type = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (type);
			JNIEnv.DeleteLocalRef (type);
		}
	}
}
