/*
 * Wraps a Java scroll gesture finder built on GestureFinder, shaped like the pinch finder: a
 * constructor that takes a controller, a touch-event entry point returning a Java boolean, and
 * float accessors Factor and GetValue. Managed calls reach the Java class through _members. The
 * static n_ methods and their lazily cached delegates carry calls the other way when a managed
 * subclass overrides a member. The constructor must keep its order: create the Java object, attach
 * its handle, then finish construction.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Gesture {

	[global::Android.Runtime.Register ("com/telvavo/cameraview/gesture/ScrollGestureFinder", DoNotGenerateAcw=true)]
	public class ScrollGestureFinder : global::Com.Telvavo.Cameraview.Gesture.GestureFinder {
		/// <summary>
		/// Peer table bound to the scroll finder's Java class name, separate from the base
		/// GestureFinder table so that lookups resolve against this class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/gesture/ScrollGestureFinder", typeof (ScrollGestureFinder));

		/// <summary>
		/// Hides the base class_ref so that callers of this type get the scroll class handle.
		/// </summary>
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
			// Names this Java class as the dispatch threshold, so a base call from a managed
			// subclass reaches the scroll implementation rather than recursing.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Called by the runtime when it wraps an existing Java scroll finder; no new Java object
		/// is made.
		/// </summary>
		protected ScrollGestureFinder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "(Lcom/telvavo/cameraview/gesture/GestureFinder$Controller;)V", "")]
		public unsafe ScrollGestureFinder (global::Com.Telvavo.Cameraview.Gesture.GestureFinder.IController? controller)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already exists when the runtime is activating a peer for a Java-created
			// object, so construction stops here.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null controller becomes a Java null, and any other controller must be a
				// Java.Lang.Object or the cast throws.
				__args [0] = new JniArgumentValue ((controller == null) ? IntPtr.Zero : ((global::Java.Lang.Object) controller).Handle);
				// The handle from StartCreateInstance is adopted by SetHandle before
				// FinishCreateInstance runs, so the wrapper owns it for the rest of construction.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/telvavo/cameraview/gesture/GestureFinder$Controller;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/telvavo/cameraview/gesture/GestureFinder$Controller;)V", this, __args);
			} finally {
				// Prevents the controller wrapper from being collected while Java holds only its
				// raw handle during construction.
				global::System.GC.KeepAlive (controller);
			}
		}

		/// <summary>
		/// Lazily created delegate for the getFactor callback, shared by all instances.
		/// </summary>
		static Delegate? cb_getFactor;
#pragma warning disable 0169
		static Delegate GetGetFactorHandler ()
		{
			if (cb_getFactor == null)
				cb_getFactor = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetFactor);
			return cb_getFactor;
		}

		/// <summary>
		/// The entry point Java uses for getFactor. It resolves the peer without taking over the
		/// reference and returns the float value unchanged.
		/// </summary>
		static float n_GetFactor (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Telvavo.Cameraview.Gesture.ScrollGestureFinder __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.ScrollGestureFinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Factor;
		}
#pragma warning restore 0169

		protected virtual unsafe float Factor {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='ScrollGestureFinder']/method[@name='getFactor' and count(parameter)=0]"
			[Register ("getFactor", "()F", "GetGetFactorHandler")]
			get {
				const string __id = "getFactor.()F";
				// No arguments are passed; the Java float comes back directly.
				var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				return __rm;
			}
		}

		static Delegate? cb_getValue_FFF;
#pragma warning disable 0169
		static Delegate GetGetValue_FFFHandler ()
		{
			if (cb_getValue_FFF == null)
				cb_getValue_FFF = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPFFF_F) n_GetValue_FFF);
			return cb_getValue_FFF;
		}

		/// <summary>
		/// Forwards the three floats Java passed to the managed GetValue, so an override in a
		/// subclass receives Java's values as they are.
		/// </summary>
		static float n_GetValue_FFF (IntPtr jnienv, IntPtr native__this, float currValue, float minValue, float maxValue)
		{
			global::Com.Telvavo.Cameraview.Gesture.ScrollGestureFinder __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.ScrollGestureFinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.GetValue (currValue, minValue, maxValue);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='ScrollGestureFinder']/method[@name='getValue' and count(parameter)=3 and parameter[1][@type='float'] and parameter[2][@type='float'] and parameter[3][@type='float']]"
		[Register ("getValue", "(FFF)F", "GetGetValue_FFFHandler")]
		public override unsafe float GetValue (float currValue, float minValue, float maxValue)
		{
			const string __id = "getValue.(FFF)F";
			// The three arguments are written in signature order (current, minimum, maximum) into
			// a stack buffer that lives only for this call.
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (currValue);
			__args [1] = new JniArgumentValue (minValue);
			__args [2] = new JniArgumentValue (maxValue);
			var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, __args);
			return __rm;
		}

		static Delegate? cb_handleTouchEvent_Landroid_view_MotionEvent_;
#pragma warning disable 0169
		static Delegate GetHandleTouchEvent_Landroid_view_MotionEvent_Handler ()
		{
			if (cb_handleTouchEvent_Landroid_view_MotionEvent_ == null)
				cb_handleTouchEvent_Landroid_view_MotionEvent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_HandleTouchEvent_Landroid_view_MotionEvent_);
			return cb_handleTouchEvent_Landroid_view_MotionEvent_;
		}

		static bool n_HandleTouchEvent_Landroid_view_MotionEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_e)
		{
			global::Com.Telvavo.Cameraview.Gesture.ScrollGestureFinder __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.ScrollGestureFinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The event reference belongs to the Java caller's frame, so DoNotTransfer wraps it
			// without releasing it.
			global::Android.Views.MotionEvent? e = global::Java.Lang.Object.GetObject<global::Android.Views.MotionEvent> (native_e, JniHandleOwnership.DoNotTransfer)!;
			return __this.HandleTouchEvent (e);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='ScrollGestureFinder']/method[@name='handleTouchEvent' and count(parameter)=1 and parameter[1][@type='android.view.MotionEvent']]"
		[Register ("handleTouchEvent", "(Landroid/view/MotionEvent;)Z", "GetHandleTouchEvent_Landroid_view_MotionEvent_Handler")]
		protected override unsafe bool HandleTouchEvent (global::Android.Views.MotionEvent? e)
		{
			try {
				const string __id = "handleTouchEvent.(Landroid/view/MotionEvent;)Z";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null event is sent as a Java null. The result is the Java handleTouchEvent
				// boolean, unchanged.
				__args [0] = new JniArgumentValue ((e == null) ? IntPtr.Zero : ((global::Java.Lang.Object) e).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Holds the event wrapper until the Java call returns, since only its handle
				// crossed to Java.
				global::System.GC.KeepAlive (e);
			}
		}

	}
}
