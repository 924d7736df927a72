/*
 * Wraps a Java pinch gesture finder, a subclass of GestureFinder, so managed code can create one
 * around a controller and drive it. The constructor creates the Java object, and HandleTouchEvent
 * passes a MotionEvent to the Java side and returns its boolean result. GetValue and Factor read
 * back floats that Java computes. Each member has a static n_ callback and a cached delegate so
 * that Java can reach overrides in a managed subclass. All lookups go through this class's own
 * _members table.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Gesture {

	[global::Android.Runtime.Register ("com/telvavo/cameraview/gesture/PinchGestureFinder", DoNotGenerateAcw=true)]
	public class PinchGestureFinder : global::Com.Telvavo.Cameraview.Gesture.GestureFinder {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/gesture/PinchGestureFinder", typeof (PinchGestureFinder));

		/// <summary>
		/// The new modifier hides GestureFinder's class_ref, so this returns the pinch class handle
		/// and not the base class handle.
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
			// Ties dispatch to this Java class rather than GestureFinder, so a base call from a
			// managed subclass lands in the pinch implementation.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected PinchGestureFinder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "(Lcom/telvavo/cameraview/gesture/GestureFinder$Controller;)V", "")]
		public unsafe PinchGestureFinder (global::Com.Telvavo.Cameraview.Gesture.GestureFinder.IController? controller)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Java construction is skipped when the runtime has already attached a handle, which
			// happens when Java created the object first.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null controller goes to Java as null. A non-null controller that is not a
				// Java.Lang.Object makes the cast throw InvalidCastException before any Java
				// object is created.
				__args [0] = new JniArgumentValue ((controller == null) ? IntPtr.Zero : ((global::Java.Lang.Object) controller).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/telvavo/cameraview/gesture/GestureFinder$Controller;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/telvavo/cameraview/gesture/GestureFinder$Controller;)V", this, __args);
			} finally {
				// Keeps the controller wrapper alive until construction finishes, because only its
				// raw handle was passed to Java.
				global::System.GC.KeepAlive (controller);
			}
		}

		/// <summary>
		/// Callback delegate for getFactor, built on the first request and reused afterwards.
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
		/// Java calls this when it invokes getFactor on a managed subclass. It finds the managed
		/// peer and returns the possibly overridden Factor as a plain float, which needs no
		/// reference handling.
		/// </summary>
		static float n_GetFactor (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Telvavo.Cameraview.Gesture.PinchGestureFinder __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.PinchGestureFinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Factor;
		}
#pragma warning restore 0169

		protected virtual unsafe float Factor {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='PinchGestureFinder']/method[@name='getFactor' and count(parameter)=0]"
			[Register ("getFactor", "()F", "GetGetFactorHandler")]
			get {
				const string __id = "getFactor.()F";
				// InvokeVirtualSingleMethod returns the Java float directly as a C# float.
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
		/// The three floats arrive by value from Java and go unchanged to the managed GetValue, so
		/// an override sees exactly what Java sent.
		/// </summary>
		static float n_GetValue_FFF (IntPtr jnienv, IntPtr native__this, float currValue, float minValue, float maxValue)
		{
			global::Com.Telvavo.Cameraview.Gesture.PinchGestureFinder __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.PinchGestureFinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.GetValue (currValue, minValue, maxValue);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='PinchGestureFinder']/method[@name='getValue' and count(parameter)=3 and parameter[1][@type='float'] and parameter[2][@type='float'] and parameter[3][@type='float']]"
		[Register ("getValue", "(FFF)F", "GetGetValue_FFFHandler")]
		public override unsafe float GetValue (float currValue, float minValue, float maxValue)
		{
			const string __id = "getValue.(FFF)F";
			// The arguments fill a stack buffer in the order the (FFF)F signature expects:
			// current, minimum, maximum. Swapping two of them would give Java the wrong bound
			// without raising any error.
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
			global::Com.Telvavo.Cameraview.Gesture.PinchGestureFinder __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.PinchGestureFinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The MotionEvent reference is borrowed from the Java caller, so it is wrapped with
			// DoNotTransfer and not released here.
			global::Android.Views.MotionEvent? e = global::Java.Lang.Object.GetObject<global::Android.Views.MotionEvent> (native_e, JniHandleOwnership.DoNotTransfer)!;
			return __this.HandleTouchEvent (e);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='PinchGestureFinder']/method[@name='handleTouchEvent' and count(parameter)=1 and parameter[1][@type='android.view.MotionEvent']]"
		[Register ("handleTouchEvent", "(Landroid/view/MotionEvent;)Z", "GetHandleTouchEvent_Landroid_view_MotionEvent_Handler")]
		protected override unsafe bool HandleTouchEvent (global::Android.Views.MotionEvent? e)
		{
			try {
				const string __id = "handleTouchEvent.(Landroid/view/MotionEvent;)Z";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null event is forwarded as a Java null, and the method returns whatever the
				// Java handleTouchEvent returns.
				__args [0] = new JniArgumentValue ((e == null) ? IntPtr.Zero : ((global::Java.Lang.Object) e).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Keeps the event wrapper alive during the call, because Java only received its
				// raw handle.
				global::System.GC.KeepAlive (e);
			}
		}

	}
}
