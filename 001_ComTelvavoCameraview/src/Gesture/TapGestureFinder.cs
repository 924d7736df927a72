/*
 * Wraps a Java tap-gesture detector as a managed peer. Construction passes a controller object to
 * the Java constructor. GetValue and HandleTouchEvent each call the Java method of the same name
 * through JNI. Java calls to these methods on a managed subclass come back through static n_ entry
 * points and cached delegates, so C# overrides run. A managed argument object is kept alive until
 * its JNI call returns, so its handle stays valid while Java uses it.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Gesture {
	[global::Android.Runtime.Register ("com/telvavo/cameraview/gesture/TapGestureFinder", DoNotGenerateAcw=true)]
	public class TapGestureFinder : global::Com.Telvavo.Cameraview.Gesture.GestureFinder {

		/// <summary>
		/// The JNI class handle from the shared _members table.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "Trimmer doesn't know about XAPeerMembers.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Makes the base gesture type resolve members against this Java class.
			get { return _members; }
		}

		/// <summary>
		/// Class and type the runtime uses as the boundary for virtual versus non-virtual dispatch
		/// into Java.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "Trimmer doesn't know about XAPeerMembers.")]
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java detector; transfer decides who owns the reference.
		/// </summary>
		protected TapGestureFinder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2067:'target method' argument does not satisfy 'DynamicallyAccessedMemberTypes.PublicConstructors' in call to 'System.Type.GetType(String)'. The return value of method 'System.Object.GetType()' does not have matching annotations. The source value must declare at least the same requirements as those declared on the target location it is assigned to.", Justification = "We're just re-surfacing a constructor that was already called and in a way that's safe.")]
		[global::Android.Runtime.Register (".ctor", "(Lcom/telvavo/cameraview/gesture/GestureFinder$Controller;)V", "")]
		public unsafe TapGestureFinder (global::Com.Telvavo.Cameraview.Gesture.GestureFinder.IController controller)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when this peer already has a Java instance.
			if (Handle != IntPtr.Zero)
				return;

			try {
				 JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null controller is passed to Java as a null reference. Otherwise the
				// controller is cast to Java.Lang.Object for its handle, so it must be a
				// Java-backed object.
				__args [0] = new JniArgumentValue ((controller == null) ? IntPtr.Zero : ((global::Java.Lang.Object) controller).Handle);
				// Selects the Java constructor that takes one Controller argument, and creates the
				// object for the runtime type.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/telvavo/cameraview/gesture/GestureFinder$Controller;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// The same arguments go to the Java constructor body after the handle is bound.
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/telvavo/cameraview/gesture/GestureFinder$Controller;)V", this, __args);
			} finally {
				// Keeps the controller from being collected before the constructor has finished
				// using its handle.
				global::System.GC.KeepAlive (controller);
			}
		}

		/// <summary>
		/// Lazily built delegate through which Java reaches n_GetValue_FFF.
		/// </summary>
		static Delegate? cb_getValue_FFF;
#pragma warning disable 0169
		static Delegate GetGetValue_FFFHandler ()
		{
			if (cb_getValue_FFF == null)
				cb_getValue_FFF = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPFFF_F) n_GetValue_FFF);
			return cb_getValue_FFF;
		}

		static float n_GetValue_FFF (IntPtr jnienv, IntPtr native__this, float currValue, float minValue, float maxValue)
		{
			// Finds the managed peer and calls GetValue, so a C# override computes the result Java
			// receives.
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.TapGestureFinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.GetValue (currValue, minValue, maxValue);
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("getValue", "(FFF)F", "GetGetValue_FFFHandler")]
		public override unsafe float GetValue (float currValue, float minValue, float maxValue)
		{
			const string __id = "getValue.(FFF)F";
			try {
				 // Three float slots are filled in the order currValue, minValue, maxValue,
				 // matching the (FFF)F signature. The result comes from the Java implementation.
				 JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (currValue);
				__args [1] = new JniArgumentValue (minValue);
				__args [2] = new JniArgumentValue (maxValue);
				var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		static Delegate? cb_handleTouchEvent_Landroid_view_MotionEvent_;
#pragma warning disable 0169
		static Delegate GetHandleTouchEvent_Landroid_view_MotionEvent_Handler ()
		{
			if (cb_handleTouchEvent_Landroid_view_MotionEvent_ == null)
				cb_handleTouchEvent_Landroid_view_MotionEvent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_HandleTouchEvent_Landroid_view_MotionEvent_);
			return cb_handleTouchEvent_Landroid_view_MotionEvent_;
		}

		/// <summary>
		/// Entered from Java with raw references for the detector and the MotionEvent. Neither
		/// reference is owned here, so both are looked up with DoNotTransfer.
		/// </summary>
		static bool n_HandleTouchEvent_Landroid_view_MotionEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_e)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.TapGestureFinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var e = global::Java.Lang.Object.GetObject<global::Android.Views.MotionEvent> (native_e, JniHandleOwnership.DoNotTransfer)!;
			bool __ret = __this.HandleTouchEvent (e);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards the event to Java's handleTouchEvent and returns its boolean result.
		/// </summary>
		[global::Android.Runtime.Register ("handleTouchEvent", "(Landroid/view/MotionEvent;)Z", "GetHandleTouchEvent_Landroid_view_MotionEvent_Handler")]
		protected override unsafe bool HandleTouchEvent (global::Android.Views.MotionEvent? e)
		{
			const string __id = "handleTouchEvent.(Landroid/view/MotionEvent;)Z";
			try {
				 JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null event becomes a null Java reference instead of failing on a handle read.
				__args [0] = new JniArgumentValue (((object) e) == null ? IntPtr.Zero : ((global::Java.Lang.Object) e).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Keeps the MotionEvent reachable until Java has returned, so its handle stays
				// valid for the whole call.
				global::System.GC.KeepAlive (e);
			}
		}

		/// <summary>
		/// Binds the JNI class name to TapGestureFinder and caches method IDs under the __id keys.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/gesture/TapGestureFinder", typeof (TapGestureFinder));
	}
}
