/*
 * Exposes a Java camera-listener class to .NET so that managed subclasses can receive camera,
 * focus, zoom, exposure, picture and video events. Each Java callback is built from three parts.
 * The public virtual method forwards a managed call to the Java implementation through JNI. A
 * cached delegate and its getter, named in the Register attribute, are what the runtime binds to
 * the Java native method. A static n_ method turns the incoming JNI handles into managed wrappers
 * and calls the virtual method, so a subclass override runs. The nested invoker wraps Java
 * instances that have no managed subclass.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraListener']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/CameraListener", DoNotGenerateAcw=true)]
	public abstract class CameraListener : global::Java.Lang.Object {
		/// <summary>
		/// Per-class JNI lookup table for the Java class, keyed by its JNI name and this managed
		/// type. Every instance call below resolves and caches its method ID here from the __id
		/// string. Because ManagedPeerType is CameraListener, calls on subclass instances go to the
		/// Java body non-virtually, so base.OnX() inside an override does not loop back into the
		/// override.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/CameraListener", typeof (CameraListener));

		internal static IntPtr class_ref {
			// Raw JNI class handle, read from the shared member table rather than looked up again.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Hands the base Java.Lang.Object machinery this class's member table, so instance
			// calls resolve against the right Java class.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Java class handle the base object machinery checks when choosing between virtual and
			// non-virtual dispatch. It is the same handle as class_ref.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Managed type paired with ThresholdClass. Instances whose runtime type differs from
			// it are treated as managed subclasses.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when wrapping an existing Java object. transfer says whether this wrapper takes
		/// ownership of the JNI reference or only borrows it.
		/// </summary>
		protected CameraListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraListener']/constructor[@name='CameraListener' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe CameraListener () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Constructor key: the empty parameter list plus the void return in JNI signature
			// form.
			const string __id = "()V";
			// A non-zero handle here means a Java object already exists for this wrapper. Creating
			// another would leave two Java objects for one managed instance, so construction
			// stops.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Allocates the Java object for the runtime type, so a managed subclass gets its own
			// Java peer class rather than the abstract base.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			// Adopts the local reference from StartCreateInstance. The handle is bound before
			// FinishCreateInstance runs the Java constructor, so the wrapper and its Java object
			// are linked by then.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java no-argument constructor on the object allocated above, completing the
			// two-step creation.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraListener']/method[@name='onAutoFocusEnd' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='android.graphics.PointF']]"
		[Register ("onAutoFocusEnd", "(ZLandroid/graphics/PointF;)V", "GetOnAutoFocusEnd_ZLandroid_graphics_PointF_Handler")]
		public virtual unsafe void OnAutoFocusEnd (bool successful, global::Android.Graphics.PointF? point)
		{
			// Method name joined to its JNI signature: Z is boolean, the L…; part is the PointF
			// class, and V is a void return. The whole string is the cache key for the method ID.
			const string __id = "onAutoFocusEnd.(ZLandroid/graphics/PointF;)V";
			try {
				// Two argument slots on the stack, so the call allocates nothing on the heap. The
				// order of the slots must match the signature in __id.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (successful);
				// A null point is sent as IntPtr.Zero, which Java receives as null. Otherwise the
				// wrapper's JNI handle is passed.
				__args [1] = new JniArgumentValue (point == null ? IntPtr.Zero : ((global::Java.Lang.Object) point).Handle);
				// When the instance is exactly a CameraListener peer, this dispatches virtually
				// into Java. For a managed subclass it calls the Java base body directly.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the point wrapper reachable until the JNI call returns, so its handle is
				// not released while Java is still using it.
				global::System.GC.KeepAlive (point);
			}
		}

		/// <summary>
		/// Delegate cache for this callback. It stays null until the runtime first asks for the
		/// handler.
		/// </summary>
		static Delegate? cb_onAutoFocusEnd_ZLandroid_graphics_PointF_;
#pragma warning disable 0169
		/// <summary>
		/// This name matches the third Register argument. The runtime calls this getter when it
		/// binds the Java native method to managed code.
		/// </summary>
		static Delegate GetOnAutoFocusEnd_ZLandroid_graphics_PointF_Handler ()
		{
			// Built on first request only. The cast fixes the native shape as env, this, a bool
			// and an object handle, with a void return, matching n_OnAutoFocusEnd.
			if (cb_onAutoFocusEnd_ZLandroid_graphics_PointF_ == null)
				cb_onAutoFocusEnd_ZLandroid_graphics_PointF_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZL_V) n_OnAutoFocusEnd_ZLandroid_graphics_PointF_);
			// Later calls reuse the same delegate instance.
			return cb_onAutoFocusEnd_ZLandroid_graphics_PointF_;
		}

		/// <summary>
		/// Entry point when Java invokes onAutoFocusEnd on an object with a managed peer.
		/// </summary>
		static void n_OnAutoFocusEnd_ZLandroid_graphics_PointF_ (IntPtr jnienv, IntPtr native__this, bool successful, IntPtr native_point)
		{
			// Finds the managed wrapper for the Java receiver. DoNotTransfer leaves the
			// caller-owned local reference alone, and the ! asserts that a wrapper is always
			// found.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the point handle without taking ownership. A zero handle gives a null point.
			var point = global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF> (native_point, JniHandleOwnership.DoNotTransfer);
			// Virtual call, so a subclass override receives the event. If the override calls base,
			// control returns to Java through the non-virtual path.
			__this.OnAutoFocusEnd (successful, point);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraListener']/method[@name='onAutoFocusStart' and count(parameter)=1 and parameter[1][@type='android.graphics.PointF']]"
		[Register ("onAutoFocusStart", "(Landroid/graphics/PointF;)V", "GetOnAutoFocusStart_Landroid_graphics_PointF_Handler")]
		public virtual unsafe void OnAutoFocusStart (global::Android.Graphics.PointF? point)
		{
			// One PointF parameter and a void return. This is the same pattern as OnAutoFocusEnd
			// with a single argument slot.
			const string __id = "onAutoFocusStart.(Landroid/graphics/PointF;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null becomes a Java null. Any other point passes its existing handle, and
				// nothing is copied.
				__args [0] = new JniArgumentValue (point == null ? IntPtr.Zero : ((global::Java.Lang.Object) point).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the point wrapper alive until the JNI call has returned.
				global::System.GC.KeepAlive (point);
			}
		}

		/// <summary>
		/// Lazily cached delegate for the onAutoFocusStart native binding.
		/// </summary>
		static Delegate? cb_onAutoFocusStart_Landroid_graphics_PointF_;
#pragma warning disable 0169
		static Delegate GetOnAutoFocusStart_Landroid_graphics_PointF_Handler ()
		{
			// The marshal type has env, this and one object handle, matching n_OnAutoFocusStart
			// below.
			if (cb_onAutoFocusStart_Landroid_graphics_PointF_ == null)
				cb_onAutoFocusStart_Landroid_graphics_PointF_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAutoFocusStart_Landroid_graphics_PointF_);
			return cb_onAutoFocusStart_Landroid_graphics_PointF_;
		}

		/// <summary>
		/// Called from Java. It wraps the receiver and the point without owning either reference,
		/// then dispatches to the virtual method.
		/// </summary>
		static void n_OnAutoFocusStart_Landroid_graphics_PointF_ (IntPtr jnienv, IntPtr native__this, IntPtr native_point)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var point = global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF> (native_point, JniHandleOwnership.DoNotTransfer);
			__this.OnAutoFocusStart (point);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraListener']/method[@name='onCameraClosed' and count(parameter)=0]"
		[Register ("onCameraClosed", "()V", "GetOnCameraClosedHandler")]
		public virtual unsafe void OnCameraClosed ()
		{
			// No parameters, so null is passed as the argument pointer and no try/finally is
			// needed to keep arguments alive.
			const string __id = "onCameraClosed.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Cached delegate for the parameterless onCameraClosed binding.
		/// </summary>
		static Delegate? cb_onCameraClosed;
#pragma warning disable 0169
		static Delegate GetOnCameraClosedHandler ()
		{
			// The parameter-free marshal shape (env, this, void) fits n_OnCameraClosed.
			if (cb_onCameraClosed == null)
				cb_onCameraClosed = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnCameraClosed);
			return cb_onCameraClosed;
		}

		/// <summary>
		/// Java-side entry point: resolves the managed wrapper and raises OnCameraClosed on it.
		/// </summary>
		static void n_OnCameraClosed (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnCameraClosed ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraListener']/method[@name='onCameraError' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.CameraException']]"
		[Register ("onCameraError", "(Lcom/telvavo/cameraview/CameraException;)V", "GetOnCameraError_Lcom_telvavo_cameraview_CameraException_Handler")]
		public virtual unsafe void OnCameraError (global::Com.Telvavo.Cameraview.CameraException? exception)
		{
			// The parameter is the listener library's CameraException class, written in JNI slash
			// form.
			const string __id = "onCameraError.(Lcom/telvavo/cameraview/CameraException;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The cast to Java.Lang.Throwable shows that CameraException is bound as a
				// Throwable subclass. Its handle is passed, or zero when it is null.
				__args [0] = new JniArgumentValue (exception == null ? IntPtr.Zero : ((global::Java.Lang.Throwable) exception).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the exception wrapper reachable for the duration of the Java call.
				global::System.GC.KeepAlive (exception);
			}
		}

		/// <summary>
		/// Cached delegate for the onCameraError binding.
		/// </summary>
		static Delegate? cb_onCameraError_Lcom_telvavo_cameraview_CameraException_;
#pragma warning disable 0169
		static Delegate GetOnCameraError_Lcom_telvavo_cameraview_CameraException_Handler ()
		{
			// Created on first request with the one-object-argument marshal shape.
			if (cb_onCameraError_Lcom_telvavo_cameraview_CameraException_ == null)
				cb_onCameraError_Lcom_telvavo_cameraview_CameraException_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnCameraError_Lcom_telvavo_cameraview_CameraException_);
			return cb_onCameraError_Lcom_telvavo_cameraview_CameraException_;
		}

		/// <summary>
		/// Wraps the incoming exception handle as the managed CameraException type before
		/// dispatching. A zero handle becomes null.
		/// </summary>
		static void n_OnCameraError_Lcom_telvavo_cameraview_CameraException_ (IntPtr jnienv, IntPtr native__this, IntPtr native_exception)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var exception = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraException> (native_exception, JniHandleOwnership.DoNotTransfer);
			__this.OnCameraError (exception);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraListener']/method[@name='onCameraOpened' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.CameraOptions']]"
		[Register ("onCameraOpened", "(Lcom/telvavo/cameraview/CameraOptions;)V", "GetOnCameraOpened_Lcom_telvavo_cameraview_CameraOptions_Handler")]
		public virtual unsafe void OnCameraOpened (global::Com.Telvavo.Cameraview.CameraOptions options)
		{
			// The options parameter is not marked nullable, but a null value is still sent to Java
			// as a zero handle rather than throwing.
			const string __id = "onCameraOpened.(Lcom/telvavo/cameraview/CameraOptions;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Passes the options wrapper's handle, or IntPtr.Zero for null.
				__args [0] = new JniArgumentValue (options == null ? IntPtr.Zero : ((global::Java.Lang.Object) options).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps options alive until Java returns.
				global::System.GC.KeepAlive (options);
			}
		}

		/// <summary>
		/// Cached delegate for the onCameraOpened binding.
		/// </summary>
		static Delegate? cb_onCameraOpened_Lcom_telvavo_cameraview_CameraOptions_;
#pragma warning disable 0169
		static Delegate GetOnCameraOpened_Lcom_telvavo_cameraview_CameraOptions_Handler ()
		{
			// Lazily built with the env, this, object-handle marshal shape.
			if (cb_onCameraOpened_Lcom_telvavo_cameraview_CameraOptions_ == null)
				cb_onCameraOpened_Lcom_telvavo_cameraview_CameraOptions_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnCameraOpened_Lcom_telvavo_cameraview_CameraOptions_);
			return cb_onCameraOpened_Lcom_telvavo_cameraview_CameraOptions_;
		}

		/// <summary>
		/// Converts the Java options handle into its managed wrapper and dispatches to the
		/// overridable method.
		/// </summary>
		static void n_OnCameraOpened_Lcom_telvavo_cameraview_CameraOptions_ (IntPtr jnienv, IntPtr native__this, IntPtr native_options)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var options = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraOptions> (native_options, JniHandleOwnership.DoNotTransfer);
			__this.OnCameraOpened (options);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraListener']/method[@name='onExposureCorrectionChanged' and count(parameter)=3 and parameter[1][@type='float'] and parameter[2][@type='float[]'] and parameter[3][@type='android.graphics.PointF[]']]"
		[Register ("onExposureCorrectionChanged", "(F[F[Landroid/graphics/PointF;)V", "GetOnExposureCorrectionChanged_FarrayFarrayLandroid_graphics_PointF_Handler")]
		public virtual unsafe void OnExposureCorrectionChanged (float newValue, float[] bounds, global::Android.Graphics.PointF[] fingers)
		{
			// Signature: a float, a float array and a PointF array, with a void return.
			const string __id = "onExposureCorrectionChanged.(F[F[Landroid/graphics/PointF;)V";
			// Builds a new Java array holding a copy of the managed values. For example, bounds
			// {-2f, 2f} becomes a Java float[2] with the same values.
			var native_bounds = JNIEnv.NewArray (bounds);
			var native_fingers = JNIEnv.NewArray (fingers);
			try {
				// Three slots: the float value, then the two Java array handles in signature
				// order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (newValue);
				__args [1] = new JniArgumentValue (native_bounds);
				__args [2] = new JniArgumentValue (native_fingers);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// For each non-null array, Java's possibly changed contents are copied back into
				// the managed array. The local reference is then deleted, so frequent events do
				// not fill the JNI local reference table.
				if (bounds != null) {
					// Copy-back from the Java array into the caller's managed array, so in-place
					// changes made by the Java method are visible afterwards.
					if (bounds is ICollection<float>) JNIEnv.CopyArray (native_bounds, bounds);
					JNIEnv.DeleteLocalRef (native_bounds);
				}
				// The same copy-back and release is applied to the PointF array.
				if (fingers != null) {
					if (fingers is ICollection<global::Android.Graphics.PointF>) JNIEnv.CopyArray (native_fingers, fingers);
					JNIEnv.DeleteLocalRef (native_fingers);
				}
				// Both managed arrays stay reachable until the copy-backs above have finished.
				global::System.GC.KeepAlive (bounds);
				global::System.GC.KeepAlive (fingers);
			}
		}

		/// <summary>
		/// Cached delegate for the onExposureCorrectionChanged binding.
		/// </summary>
		static Delegate? cb_onExposureCorrectionChanged_FarrayFarrayLandroid_graphics_PointF_;
#pragma warning disable 0169
		static Delegate GetOnExposureCorrectionChanged_FarrayFarrayLandroid_graphics_PointF_Handler ()
		{
			// The marshal shape here is env, this, a float and two array handles, matching the
			// native method below.
			if (cb_onExposureCorrectionChanged_FarrayFarrayLandroid_graphics_PointF_ == null)
				cb_onExposureCorrectionChanged_FarrayFarrayLandroid_graphics_PointF_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPFLL_V) n_OnExposureCorrectionChanged_FarrayFarrayLandroid_graphics_PointF_);
			return cb_onExposureCorrectionChanged_FarrayFarrayLandroid_graphics_PointF_;
		}

		/// <summary>
		/// Java-side entry point for exposure changes. The arrays arrive as JNI handles and are
		/// converted to managed copies.
		/// </summary>
		static void n_OnExposureCorrectionChanged_FarrayFarrayLandroid_graphics_PointF_ (IntPtr jnienv, IntPtr native__this, float newValue, IntPtr native_bounds, IntPtr native_fingers)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Copies the Java float array into a new managed float[]. A zero handle yields null,
			// which the ! on the next call passes through unchecked.
			var bounds = (float[]?) JNIEnv.GetArray (native_bounds, JniHandleOwnership.DoNotTransfer, typeof (float));
			var fingers = (global::Android.Graphics.PointF[]?) JNIEnv.GetArray (native_fingers, JniHandleOwnership.DoNotTransfer, typeof (global::Android.Graphics.PointF));
			// The override receives managed copies, so any edits it makes stay in those copies
			// until they are written back below.
			__this.OnExposureCorrectionChanged (newValue, bounds!, fingers!);
			// Writes the managed contents back into the Java arrays after the override returns. If
			// the override set bounds[0] = 0f, the Java caller sees 0f.
			if (bounds != null)
				JNIEnv.CopyArray (bounds, native_bounds);
			if (fingers != null)
				JNIEnv.CopyArray (fingers, native_fingers);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraListener']/method[@name='onOrientationChanged' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("onOrientationChanged", "(I)V", "GetOnOrientationChanged_IHandler")]
		public virtual unsafe void OnOrientationChanged (int orientation)
		{
			// Only a primitive int is passed, so nothing needs to be kept alive and there is no
			// finally block.
			const string __id = "onOrientationChanged.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// orientation is passed by value exactly as received. This wrapper applies no range
			// check.
			__args [0] = new JniArgumentValue (orientation);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cached delegate for the onOrientationChanged binding.
		/// </summary>
		static Delegate? cb_onOrientationChanged_I;
#pragma warning disable 0169
		static Delegate GetOnOrientationChanged_IHandler ()
		{
			// The marshal shape is env, this and an int, with a void return.
			if (cb_onOrientationChanged_I == null)
				cb_onOrientationChanged_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_OnOrientationChanged_I);
			return cb_onOrientationChanged_I;
		}

		/// <summary>
		/// Entry point from Java. The int arrives directly and needs no conversion.
		/// </summary>
		static void n_OnOrientationChanged_I (IntPtr jnienv, IntPtr native__this, int orientation)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnOrientationChanged (orientation);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraListener']/method[@name='onPictureShutter' and count(parameter)=0]"
		[Register ("onPictureShutter", "()V", "GetOnPictureShutterHandler")]
		public virtual unsafe void OnPictureShutter ()
		{
			// Parameterless event method with a void return.
			const string __id = "onPictureShutter.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Cached delegate for the onPictureShutter binding.
		/// </summary>
		static Delegate? cb_onPictureShutter;
#pragma warning disable 0169
		static Delegate GetOnPictureShutterHandler ()
		{
			// Created once with the parameter-free marshal shape.
			if (cb_onPictureShutter == null)
				cb_onPictureShutter = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnPictureShutter);
			return cb_onPictureShutter;
		}

		/// <summary>
		/// Resolves the receiver's wrapper and raises the shutter event on it.
		/// </summary>
		static void n_OnPictureShutter (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnPictureShutter ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraListener']/method[@name='onPictureTaken' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.PictureResult']]"
		[Register ("onPictureTaken", "(Lcom/telvavo/cameraview/PictureResult;)V", "GetOnPictureTaken_Lcom_telvavo_cameraview_PictureResult_Handler")]
		public virtual unsafe void OnPictureTaken (global::Com.Telvavo.Cameraview.PictureResult? result)
		{
			// The parameter is the listener library's PictureResult class.
			const string __id = "onPictureTaken.(Lcom/telvavo/cameraview/PictureResult;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Passes the result handle, or zero to mean a Java null.
				__args [0] = new JniArgumentValue (result == null ? IntPtr.Zero : ((global::Java.Lang.Object) result).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps result alive until the JNI call has finished.
				global::System.GC.KeepAlive (result);
			}
		}

		/// <summary>
		/// Cached delegate for the onPictureTaken binding.
		/// </summary>
		static Delegate? cb_onPictureTaken_Lcom_telvavo_cameraview_PictureResult_;
#pragma warning disable 0169
		static Delegate GetOnPictureTaken_Lcom_telvavo_cameraview_PictureResult_Handler ()
		{
			// Lazily created with the one-object-argument marshal shape.
			if (cb_onPictureTaken_Lcom_telvavo_cameraview_PictureResult_ == null)
				cb_onPictureTaken_Lcom_telvavo_cameraview_PictureResult_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnPictureTaken_Lcom_telvavo_cameraview_PictureResult_);
			return cb_onPictureTaken_Lcom_telvavo_cameraview_PictureResult_;
		}

		/// <summary>
		/// Wraps the Java PictureResult handle without taking ownership, then dispatches it to the
		/// override.
		/// </summary>
		static void n_OnPictureTaken_Lcom_telvavo_cameraview_PictureResult_ (IntPtr jnienv, IntPtr native__this, IntPtr native_result)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var result = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.PictureResult> (native_result, JniHandleOwnership.DoNotTransfer);
			__this.OnPictureTaken (result);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraListener']/method[@name='onVideoRecordingEnd' and count(parameter)=0]"
		[Register ("onVideoRecordingEnd", "()V", "GetOnVideoRecordingEndHandler")]
		public virtual unsafe void OnVideoRecordingEnd ()
		{
			// Parameterless method with a void return, like OnVideoRecordingStart below.
			const string __id = "onVideoRecordingEnd.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Cached delegate for the onVideoRecordingEnd binding.
		/// </summary>
		static Delegate? cb_onVideoRecordingEnd;
#pragma warning disable 0169
		static Delegate GetOnVideoRecordingEndHandler ()
		{
			// Built on first request from the env and this marshal shape.
			if (cb_onVideoRecordingEnd == null)
				cb_onVideoRecordingEnd = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnVideoRecordingEnd);
			return cb_onVideoRecordingEnd;
		}

		/// <summary>
		/// Java-side entry point for the end of a recording.
		/// </summary>
		static void n_OnVideoRecordingEnd (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnVideoRecordingEnd ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraListener']/method[@name='onVideoRecordingStart' and count(parameter)=0]"
		[Register ("onVideoRecordingStart", "()V", "GetOnVideoRecordingStartHandler")]
		public virtual unsafe void OnVideoRecordingStart ()
		{
			// Parameterless method that marks the start of recording.
			const string __id = "onVideoRecordingStart.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Cached delegate for the onVideoRecordingStart binding.
		/// </summary>
		static Delegate? cb_onVideoRecordingStart;
#pragma warning disable 0169
		static Delegate GetOnVideoRecordingStartHandler ()
		{
			// Created once and then reused for every later binding request.
			if (cb_onVideoRecordingStart == null)
				cb_onVideoRecordingStart = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnVideoRecordingStart);
			return cb_onVideoRecordingStart;
		}

		/// <summary>
		/// Resolves the wrapper for the Java receiver and raises the start event.
		/// </summary>
		static void n_OnVideoRecordingStart (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnVideoRecordingStart ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraListener']/method[@name='onVideoTaken' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.VideoResult']]"
		[Register ("onVideoTaken", "(Lcom/telvavo/cameraview/VideoResult;)V", "GetOnVideoTaken_Lcom_telvavo_cameraview_VideoResult_Handler")]
		public virtual unsafe void OnVideoTaken (global::Com.Telvavo.Cameraview.VideoResult? result)
		{
			// The parameter is the listener library's VideoResult class.
			const string __id = "onVideoTaken.(Lcom/telvavo/cameraview/VideoResult;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null result is sent as IntPtr.Zero, otherwise the wrapper's handle is passed.
				__args [0] = new JniArgumentValue (result == null ? IntPtr.Zero : ((global::Java.Lang.Object) result).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the result wrapper reachable during the Java call.
				global::System.GC.KeepAlive (result);
			}
		}

		/// <summary>
		/// Cached delegate for the onVideoTaken binding.
		/// </summary>
		static Delegate? cb_onVideoTaken_Lcom_telvavo_cameraview_VideoResult_;
#pragma warning disable 0169
		static Delegate GetOnVideoTaken_Lcom_telvavo_cameraview_VideoResult_Handler ()
		{
			// One object argument, so the marshal type is the same as for the picture result.
			if (cb_onVideoTaken_Lcom_telvavo_cameraview_VideoResult_ == null)
				cb_onVideoTaken_Lcom_telvavo_cameraview_VideoResult_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnVideoTaken_Lcom_telvavo_cameraview_VideoResult_);
			return cb_onVideoTaken_Lcom_telvavo_cameraview_VideoResult_;
		}

		/// <summary>
		/// Wraps the VideoResult handle, with zero giving null, and dispatches to the override.
		/// </summary>
		static void n_OnVideoTaken_Lcom_telvavo_cameraview_VideoResult_ (IntPtr jnienv, IntPtr native__this, IntPtr native_result)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var result = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.VideoResult> (native_result, JniHandleOwnership.DoNotTransfer);
			__this.OnVideoTaken (result);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='CameraListener']/method[@name='onZoomChanged' and count(parameter)=3 and parameter[1][@type='float'] and parameter[2][@type='float[]'] and parameter[3][@type='android.graphics.PointF[]']]"
		[Register ("onZoomChanged", "(F[F[Landroid/graphics/PointF;)V", "GetOnZoomChanged_FarrayFarrayLandroid_graphics_PointF_Handler")]
		public virtual unsafe void OnZoomChanged (float newValue, float[] bounds, global::Android.Graphics.PointF[] fingers)
		{
			// Has the same signature shape as onExposureCorrectionChanged, and the marshalling
			// below copies the arrays the same way.
			const string __id = "onZoomChanged.(F[F[Landroid/graphics/PointF;)V";
			// Managed arrays are copied into new Java arrays before the call. They are copied back
			// and released in the finally block.
			var native_bounds = JNIEnv.NewArray (bounds);
			var native_fingers = JNIEnv.NewArray (fingers);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (newValue);
				__args [1] = new JniArgumentValue (native_bounds);
				__args [2] = new JniArgumentValue (native_fingers);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Copy-back from Java and local-reference release for bounds. Nothing happens when
				// bounds is null.
				if (bounds != null) {
					if (bounds is ICollection<float>) JNIEnv.CopyArray (native_bounds, bounds);
					JNIEnv.DeleteLocalRef (native_bounds);
				}
				// The same step for the fingers array.
				if (fingers != null) {
					if (fingers is ICollection<global::Android.Graphics.PointF>) JNIEnv.CopyArray (native_fingers, fingers);
					JNIEnv.DeleteLocalRef (native_fingers);
				}
				// Both arrays stay alive until the copy-back into them has completed.
				global::System.GC.KeepAlive (bounds);
				global::System.GC.KeepAlive (fingers);
			}
		}

		/// <summary>
		/// Cached delegate for the onZoomChanged binding.
		/// </summary>
		static Delegate? cb_onZoomChanged_FarrayFarrayLandroid_graphics_PointF_;
#pragma warning disable 0169
		static Delegate GetOnZoomChanged_FarrayFarrayLandroid_graphics_PointF_Handler ()
		{
			// The env, this, float and two-array-handle marshal shape matches n_OnZoomChanged
			// below.
			if (cb_onZoomChanged_FarrayFarrayLandroid_graphics_PointF_ == null)
				cb_onZoomChanged_FarrayFarrayLandroid_graphics_PointF_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPFLL_V) n_OnZoomChanged_FarrayFarrayLandroid_graphics_PointF_);
			return cb_onZoomChanged_FarrayFarrayLandroid_graphics_PointF_;
		}

		/// <summary>
		/// Java-side entry point for zoom changes. It works like the exposure entry point.
		/// </summary>
		static void n_OnZoomChanged_FarrayFarrayLandroid_graphics_PointF_ (IntPtr jnienv, IntPtr native__this, float newValue, IntPtr native_bounds, IntPtr native_fingers)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Managed copies of the Java arrays are made. A zero handle yields null.
			var bounds = (float[]?) JNIEnv.GetArray (native_bounds, JniHandleOwnership.DoNotTransfer, typeof (float));
			var fingers = (global::Android.Graphics.PointF[]?) JNIEnv.GetArray (native_fingers, JniHandleOwnership.DoNotTransfer, typeof (global::Android.Graphics.PointF));
			__this.OnZoomChanged (newValue, bounds!, fingers!);
			// Edits the override makes to the copies are written back into the Java arrays before
			// control returns to Java.
			if (bounds != null)
				JNIEnv.CopyArray (bounds, native_bounds);
			if (fingers != null)
				JNIEnv.CopyArray (fingers, native_fingers);
		}
#pragma warning restore 0169
	}

	/// <summary>
	/// Registered under the same Java class name with no Java wrapper of its own. The runtime uses
	/// this concrete type to wrap Java listener objects, because the abstract class cannot be
	/// instantiated.
	/// </summary>
	[global::Android.Runtime.Register ("com/telvavo/cameraview/CameraListener", DoNotGenerateAcw=true)]
	internal class CameraListenerInvoker : CameraListener {

		/// <summary>
		/// Only handle-wrapping construction is offered, so an invoker always wraps an existing
		/// Java object.
		/// </summary>
		public CameraListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// A separate member table whose managed peer type is the invoker. Calls on invoker
		/// instances then count as exact peers and dispatch virtually to the Java object's own
		/// implementation.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/CameraListener", typeof (CameraListenerInvoker));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Makes the base methods above use the invoker's member table instead of the one
			// declared on CameraListener.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Reports the invoker as the threshold type, which keeps the calls it inherits on the
			// virtual dispatch path.
			get { return _members.ManagedPeerType; }
		}
	}
}
