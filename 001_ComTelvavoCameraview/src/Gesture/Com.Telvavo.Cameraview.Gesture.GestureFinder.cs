/*
 * Gives managed code access to a Java abstract class that processes touch events, and to its
 * nested Controller interface, which supplies a context and a width and height. GestureFinder
 * forwards its concrete members straight to the Java implementation: the gesture, points, touch
 * entry point and value computation. Active, Controller, GetValue and HandleTouchEvent also have
 * n_ callbacks, through which Java reaches managed overrides. IControllerInvoker and
 * GestureFinderInvoker wrap Java objects that have no managed class of their own and forward the
 * remaining abstract members back to Java through JNI.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Gesture {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='GestureFinder']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/gesture/GestureFinder", DoNotGenerateAcw=true)]
	public abstract class GestureFinder : global::Java.Lang.Object {

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='GestureFinder']/interface[@name='GestureFinder.Controller']"
		[Register ("com/telvavo/cameraview/gesture/GestureFinder$Controller", "", "Com.Telvavo.Cameraview.Gesture.GestureFinder/IControllerInvoker")]
		public interface IController : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {
			/// <summary>
			/// Context, Height and Width are what a controller must provide. Each Register names
			/// the handler on IControllerInvoker that connects the Java getter to a managed
			/// implementation.
			/// </summary>
			global::Android.Content.Context? Context {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='GestureFinder']/interface[@name='GestureFinder.Controller']/method[@name='getContext' and count(parameter)=0]"
				[Register ("getContext", "()Landroid/content/Context;", "GetGetContextHandler:Com.Telvavo.Cameraview.Gesture.GestureFinder/IControllerInvoker, Com.TelvaVo.CameraView")] get;
			}

			int Height {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='GestureFinder']/interface[@name='GestureFinder.Controller']/method[@name='getHeight' and count(parameter)=0]"
				[Register ("getHeight", "()I", "GetGetHeightHandler:Com.Telvavo.Cameraview.Gesture.GestureFinder/IControllerInvoker, Com.TelvaVo.CameraView")] get;
			}

			int Width {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='GestureFinder']/interface[@name='GestureFinder.Controller']/method[@name='getWidth' and count(parameter)=0]"
				[Register ("getWidth", "()I", "GetGetWidthHandler:Com.Telvavo.Cameraview.Gesture.GestureFinder/IControllerInvoker, Com.TelvaVo.CameraView")] get;
			}
		}

		/// <summary>
		/// Wraps any Java object that implements Controller but has no managed class of its own.
		/// Its getters are called through JNI method IDs looked up on the wrapped object's actual
		/// class.
		/// </summary>
		[global::Android.Runtime.Register ("com/telvavo/cameraview/gesture/GestureFinder$Controller", DoNotGenerateAcw=true)]
		internal class IControllerInvoker : global::Java.Lang.Object, IController {

			static IntPtr java_class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Global reference to the wrapped object's runtime class. The constructor takes it and
			/// Dispose frees it. The method IDs below are resolved against it, and ThresholdClass
			/// returns it.
			/// </summary>
			IntPtr class_ref;
			
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}
			
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/gesture/GestureFinder$Controller", typeof (IControllerInvoker));
			
			public static new IController? GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IController> (handle, transfer);
			}
			
			/// <summary>
			/// Runs as the base-constructor argument, so a handle of the wrong Java type throws
			/// InvalidCastException naming its real class before any wrapper state is set up.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.telvavo.cameraview.gesture.GestureFinder.Controller"));
				return handle;
			}
			
			/// <summary>
			/// Deletes the class global reference and zeroes the field, so a second Dispose does
			/// not delete it again. The base class then releases the object handle.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IControllerInvoker (nint handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference, which is valid only in the current JNI
				// frame. It is promoted to a global reference so the method lookups in later calls
				// can use it, and the local one is dropped at once.
				var lref = JNIEnv.GetObjectClass (this.Handle);
				this.class_ref = JNIEnv.NewGlobalRef (lref);
				JNIEnv.DeleteLocalRef (lref);
			}
			
			/// <summary>
			/// The delegate is created on first request and kept in a static field. Each handler is
			/// therefore built at most once and stays reachable rather than being collected.
			/// </summary>
			static Delegate? cb_getContext;
#pragma warning disable 0169
			static Delegate GetGetContextHandler ()
			{
				if (cb_getContext == null)
					cb_getContext = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetContext);
				return cb_getContext;
			}

			/// <summary>
			/// Entry point for Java calling getContext on an object backed by a managed
			/// implementation. It finds the managed peer for native__this without taking ownership
			/// of that reference, reads Context, and returns a new local reference to it.
			/// </summary>
			static IntPtr n_GetContext (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Telvavo.Cameraview.Gesture.GestureFinder.IController __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureFinder.IController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.Context);
			}
#pragma warning restore 0169

			/// <summary>
			/// The method ID is looked up on first use and cached per instance. A JNI method ID
			/// stays valid while its class is loaded, which the global class_ref ensures.
			/// </summary>
			IntPtr id_getContext;
			public global::Android.Content.Context? Context {
				get {
					if (id_getContext == IntPtr.Zero)
						id_getContext = JNIEnv.GetMethodID (class_ref, "getContext", "()Landroid/content/Context;");
					// TransferLocalRef gives the reference returned by the call to the wrapper; a
					// Java null yields null.
					return global::Java.Lang.Object.GetObject<global::Android.Content.Context> (JNIEnv.CallObjectMethod (Handle, id_getContext), JniHandleOwnership.TransferLocalRef);
				}
			}

			static Delegate? cb_getHeight;
#pragma warning disable 0169
			static Delegate GetGetHeightHandler ()
			{
				if (cb_getHeight == null)
					cb_getHeight = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetHeight);
				return cb_getHeight;
			}

			/// <summary>
			/// Same peer lookup as n_GetContext. The int is returned as is, so there is no
			/// reference to manage.
			/// </summary>
			static int n_GetHeight (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Telvavo.Cameraview.Gesture.GestureFinder.IController __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureFinder.IController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.Height;
			}
#pragma warning restore 0169

			IntPtr id_getHeight;
			public int Height {
				get {
					if (id_getHeight == IntPtr.Zero)
						id_getHeight = JNIEnv.GetMethodID (class_ref, "getHeight", "()I");
					// Uses the method ID cached per instance, as Context does; Width below follows
					// the same steps.
					return JNIEnv.CallIntMethod (Handle, id_getHeight);
				}
			}

			static Delegate? cb_getWidth;
#pragma warning disable 0169
			static Delegate GetGetWidthHandler ()
			{
				if (cb_getWidth == null)
					cb_getWidth = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetWidth);
				return cb_getWidth;
			}

			static int n_GetWidth (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Telvavo.Cameraview.Gesture.GestureFinder.IController __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureFinder.IController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.Width;
			}
#pragma warning restore 0169

			IntPtr id_getWidth;
			public int Width {
				get {
					if (id_getWidth == IntPtr.Zero)
						id_getWidth = JNIEnv.GetMethodID (class_ref, "getWidth", "()I");
					return JNIEnv.CallIntMethod (Handle, id_getWidth);
				}
			}

		}

		/// <summary>
		/// Shared table binding the Java GestureFinder class to this managed type; all instance
		/// calls below resolve their method IDs through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/gesture/GestureFinder", typeof (GestureFinder));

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

		static Delegate? cb_isActive;
#pragma warning disable 0169
		static Delegate? GetIsActiveHandler ()
		{
			if (cb_isActive == null)
				cb_isActive = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsActive);
			return cb_isActive;
		}

		/// <summary>
		/// Native entry through which Java's isActive reaches a managed Active. It looks up the
		/// managed peer without taking ownership of the reference and returns the property's value.
		/// </summary>
		static bool n_IsActive (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Telvavo.Cameraview.Gesture.GestureFinder? __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureFinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Active;
		}
#pragma warning restore 0169

		static Delegate? cb_setActive_Z;
#pragma warning disable 0169
		static Delegate? GetSetActive_ZHandler ()
		{
			if (cb_setActive_Z == null)
				cb_setActive_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetActive_Z);
			return cb_setActive_Z;
		}

		/// <summary>
		/// Native entry for Java's setActive; the bool arrives as a plain JNI value and is assigned
		/// to the managed Active property.
		/// </summary>
		static void n_SetActive_Z (IntPtr jnienv, IntPtr native__this, bool active)
		{
			global::Com.Telvavo.Cameraview.Gesture.GestureFinder? __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureFinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Active = active;
		}
#pragma warning restore 0169

		/// <summary>
		/// The class is abstract, so this constructor serves subclasses and GestureFinderInvoker
		/// when they wrap an existing Java reference.
		/// </summary>
		protected GestureFinder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Both accessors use InvokeVirtual, which lets _members choose virtual or non-virtual
		/// dispatch depending on whether this object's type is the threshold type. A managed
		/// subclass that calls base.Active therefore reaches the Java implementation instead of
		/// calling back into itself.
		/// </summary>
		public virtual unsafe bool Active {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='GestureFinder']/method[@name='isActive' and count(parameter)=0]"
			[Register ("isActive", "()Z", "GetIsActiveHandler")]
			get {
				const string __id = "isActive.()Z";

				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
			[Register ("setActive", "(Z)V", "GetSetActive_ZHandler")]
			set {
				const string __id = "setActive.(Z)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The bool fills a single JNI argument slot on the stack, so there is no reference
				// to release afterwards.
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate? cb_getController;
#pragma warning disable 0169
		static Delegate GetGetControllerHandler ()
		{
			if (cb_getController == null)
				cb_getController = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetController);
			return cb_getController;
		}

		static IntPtr n_GetController (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Telvavo.Cameraview.Gesture.GestureFinder? __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureFinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns a new local reference to the managed Controller for Java to use.
			return JNIEnv.ToLocalJniHandle (__this.Controller);
		}
#pragma warning restore 0169

		/// <summary>
		/// Virtual, so subclasses may override it. The result is wrapped as IController, which
		/// becomes an IControllerInvoker when the Java object has no managed class.
		/// </summary>
		protected virtual unsafe global::Com.Telvavo.Cameraview.Gesture.GestureFinder.IController Controller {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='GestureFinder']/method[@name='getController' and count(parameter)=0]"
			[Register ("getController", "()Lcom/telvavo/cameraview/gesture/GestureFinder$Controller;", "GetGetControllerHandler")]
			get {
				const string __id = "getController.()Lcom/telvavo/cameraview/gesture/GestureFinder$Controller;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureFinder.IController> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='GestureFinder']/method[@name='getGesture' and count(parameter)=0]"
		public unsafe global::Com.Telvavo.Cameraview.Gesture.Gesture Gesture {
			// No handler is named in this Register, so a managed override is not reachable from
			// Java. The getter calls GestureFinder's own Java method non-virtually.
			[Register ("getGesture", "()Lcom/telvavo/cameraview/gesture/Gesture;", "")]
			get {
				const string __id = "getGesture.()Lcom/telvavo/cameraview/gesture/Gesture;";

				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.Gesture> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='GestureFinder']/method[@name='computeValue' and count(parameter)=3 and parameter[1][@type='float'] and parameter[2][@type='float'] and parameter[3][@type='float']]"
		[Register ("computeValue", "(FFF)F", "")]
		public unsafe float ComputeValue (float currValue, float minValue, float maxValue)
		{
			// The three floats are passed to Java in order, and the float result is returned
			// unchanged. The call is non-virtual, so GestureFinder's own Java computeValue always
			// runs.
			const string __id = "computeValue.(FFF)F";
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (currValue);
			__args [1] = new JniArgumentValue (minValue);
			__args [2] = new JniArgumentValue (maxValue);
			return _members.InstanceMethods.InvokeNonvirtualSingleMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='GestureFinder']/method[@name='getPoint' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getPoint", "(I)Landroid/graphics/PointF;", "")]
		protected unsafe global::Android.Graphics.PointF? GetPoint (int which)
		{
			const string __id = "getPoint.(I)Landroid/graphics/PointF;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// which is passed to Java unchanged. The result may be null and is wrapped together
			// with ownership of the returned local reference.
			__args [0] = new JniArgumentValue (which);
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='GestureFinder']/method[@name='getPoints' and count(parameter)=0]"
		[Register ("getPoints", "()[Landroid/graphics/PointF;", "")]
		public unsafe global::Android.Graphics.PointF[] GetPoints ()
		{
			const string __id = "getPoints.()[Landroid/graphics/PointF;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			// Copies the returned Java array into a new managed array. The elements wrap the same
			// Java PointF objects, so changing a point's fields is seen by Java, while replacing
			// array entries is not.
			return (global::Android.Graphics.PointF[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Android.Graphics.PointF));
		}

		static Delegate? cb_getValue_FFF;
#pragma warning disable 0169
		static Delegate GetGetValue_FFFHandler ()
		{
			if (cb_getValue_FFF == null)
				cb_getValue_FFF = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPFFF_F) n_GetValue_FFF);
			return cb_getValue_FFF;
		}

		static float n_GetValue_FFF (IntPtr jnienv, IntPtr native__this, float p0, float p1, float p2)
		{
			global::Com.Telvavo.Cameraview.Gesture.GestureFinder? __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureFinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Java calls to getValue on an object with a managed subclass are routed here, to the
			// managed GetValue override, with the three floats unchanged.
			return __this.GetValue (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// A managed subclass must implement this; Java reaches it through GetGetValue_FFFHandler.
		/// </summary>
		[Register ("getValue", "(FFF)F", "GetGetValue_FFFHandler")]
		public abstract float GetValue (float p0, float p1, float p2);

		static Delegate? cb_handleTouchEvent_Landroid_view_MotionEvent_;
#pragma warning disable 0169
		static Delegate GetHandleTouchEvent_Landroid_view_MotionEvent_Handler ()
		{
			if (cb_handleTouchEvent_Landroid_view_MotionEvent_ == null)
				cb_handleTouchEvent_Landroid_view_MotionEvent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_HandleTouchEvent_Landroid_view_MotionEvent_);
			return cb_handleTouchEvent_Landroid_view_MotionEvent_;
		}

		static bool n_HandleTouchEvent_Landroid_view_MotionEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Telvavo.Cameraview.Gesture.GestureFinder? __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureFinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wrapped with DoNotTransfer because the argument reference belongs to the JNI
			// caller's frame, not to this wrapper.
			global::Android.Views.MotionEvent? p0 = global::Java.Lang.Object.GetObject<global::Android.Views.MotionEvent> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			bool __ret = __this.HandleTouchEvent (p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// A managed subclass must implement this; Java reaches it through the handler named in the
		/// Register above.
		/// </summary>
		[Register ("handleTouchEvent", "(Landroid/view/MotionEvent;)Z", "GetHandleTouchEvent_Landroid_view_MotionEvent_Handler")]
		protected abstract bool HandleTouchEvent (global::Android.Views.MotionEvent? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='GestureFinder']/method[@name='onTouchEvent' and count(parameter)=1 and parameter[1][@type='android.view.MotionEvent']]"
		[Register ("onTouchEvent", "(Landroid/view/MotionEvent;)Z", "")]
		public unsafe bool OnTouchEvent (global::Android.Views.MotionEvent? e)
		{
			const string __id = "onTouchEvent.(Landroid/view/MotionEvent;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null event is passed to Java as a null reference. The call is non-virtual, so
				// GestureFinder's own Java onTouchEvent runs.
				__args [0] = new JniArgumentValue ((e == null) ? IntPtr.Zero : ((global::Java.Lang.Object) e).Handle);
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, __args);
			} finally {
				// Keeps e alive until the Java call returns, so its handle cannot be released
				// while Java is still using it.
				GC.KeepAlive (e);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='GestureFinder']/method[@name='setGesture' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.gesture.Gesture']]"
		[Register ("setGesture", "(Lcom/telvavo/cameraview/gesture/Gesture;)V", "")]
		protected unsafe void SetGesture (global::Com.Telvavo.Cameraview.Gesture.Gesture? gesture)
		{
			const string __id = "setGesture.(Lcom/telvavo/cameraview/gesture/Gesture;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null gesture is passed to Java as null. The call is non-virtual and sets the
				// gesture on the Java object, and KeepAlive below holds the argument until the
				// call completes.
				__args [0] = new JniArgumentValue ((gesture == null) ? IntPtr.Zero : ((global::Java.Lang.Object) gesture).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (gesture);
			}
		}
	}

	/// <summary>
	/// Concrete subclass that allows a Java GestureFinder object to be wrapped when it has no
	/// managed subclass, since the abstract class itself cannot be instantiated.
	/// </summary>
	[global::Android.Runtime.Register ("com/telvavo/cameraview/gesture/GestureFinder", DoNotGenerateAcw=true)]
	internal class GestureFinderInvoker : GestureFinder {

		/// <summary>
		/// A separate table, so ThresholdType reports the invoker type and not the abstract base.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/gesture/GestureFinder", typeof (GestureFinderInvoker));
		
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public GestureFinderInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='GestureFinder']/method[@name='getValue' and count(parameter)=3 and parameter[1][@type='float'] and parameter[2][@type='float'] and parameter[3][@type='float']]"
		[Register ("getValue", "(FFF)F", "GetGetValue_FFFHandler")]
		public override unsafe float GetValue (float p0, float p1, float p2)
		{
			const string __id = "getValue.(FFF)F";
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			__args [2] = new JniArgumentValue (p2);
			// InvokeAbstractSingleMethod always dispatches virtually on the Java object, reaching
			// whichever Java subclass implements getValue.
			return _members.InstanceMethods.InvokeAbstractSingleMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='GestureFinder']/method[@name='handleTouchEvent' and count(parameter)=1 and parameter[1][@type='android.view.MotionEvent']]"
		[Register ("handleTouchEvent", "(Landroid/view/MotionEvent;)Z", "GetHandleTouchEvent_Landroid_view_MotionEvent_Handler")]
		protected override unsafe bool HandleTouchEvent (global::Android.Views.MotionEvent? p0)
		{
			const string __id = "handleTouchEvent.(Landroid/view/MotionEvent;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Dispatches virtually to the Java object's own handleTouchEvent. A null event is
				// passed as null, and p0 is kept alive until the call returns.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

	}
}
