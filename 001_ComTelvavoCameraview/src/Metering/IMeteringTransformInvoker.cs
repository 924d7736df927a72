/*
 * Wraps a Java object that implements the metering transform interface so managed code can call
 * it, and lets Java call back into a managed implementation. The constructor checks the handle's
 * Java class, then caches a global reference to the object's runtime class. Each outgoing call
 * looks up its JNI method ID against that class the first time, then passes its arguments as
 * JValue slots. The static n_ methods run the other way: Java reaches them through delegates that
 * the Get...Handler methods build once, and they find the managed peer and return its result as a
 * local JNI handle. Dispose frees the cached class reference before the base cleanup runs.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Metering {

	[global::Android.Runtime.Register ("com/telvavo/cameraview/metering/MeteringTransform", DoNotGenerateAcw=true)]
	internal partial class IMeteringTransformInvoker : global::Java.Lang.Object, global::Com.Telvavo.Cameraview.Metering.IMeteringTransform {
		/// <summary>
		/// Binds the Java interface name to this managed class once per type; java_class_ref reads
		/// its class handle for the instance check in Validate.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/metering/MeteringTransform", typeof (IMeteringTransformInvoker));

		static IntPtr java_class_ref {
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
			// Unlike the static java_class_ref, this returns the class of the wrapped instance,
			// which may be a class implementing the interface rather than the interface itself.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference owned by this wrapper, set in the constructor and freed in Dispose;
		/// zero means no reference is held.
		/// </summary>
		IntPtr class_ref;

		public static new global::Com.Telvavo.Cameraview.Metering.IMeteringTransform? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Metering.IMeteringTransform> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Runs inside the base-constructor call, before the base class stores the handle, so
			// an object of the wrong Java type throws InvalidCastException and is never wrapped;
			// the message names the object's actual Java class.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.telvavo.cameraview.metering.MeteringTransform"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Deleting only when nonzero and then resetting to zero makes a second Dispose skip
			// the delete instead of freeing the same global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IMeteringTransformInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is valid only in the current JNI
			// frame, so it is promoted to a global reference for the wrapper's lifetime and the
			// local one is released at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_TransformMeteringPoint_Landroid_graphics_PointF_;
		#pragma warning disable 0169
		static Delegate GetTransformMeteringPoint_Landroid_graphics_PointF_Handler ()
		{
			// Builds the marshalling delegate on the first request and returns the same instance
			// on every later request.
			if (cb_TransformMeteringPoint_Landroid_graphics_PointF_ == null)
				cb_TransformMeteringPoint_Landroid_graphics_PointF_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_TransformMeteringPoint_Landroid_graphics_PointF_);
			return cb_TransformMeteringPoint_Landroid_graphics_PointF_;
		}

		static IntPtr n_TransformMeteringPoint_Landroid_graphics_PointF_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer: the handles belong to the Java caller, so the managed peer must
			// neither take them over nor free them.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Metering.IMeteringTransform> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF> (native_p0, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle makes a new local reference for Java to receive as the return
			// value.
			return JNIEnv.ToLocalJniHandle (__this.TransformMeteringPoint (p0));
		}
		#pragma warning restore 0169

		IntPtr id_TransformMeteringPoint_Landroid_graphics_PointF_;
		public unsafe global::Android.Graphics.PointF? TransformMeteringPoint (global::Android.Graphics.PointF? p0)
		{
			// The method ID is cached per instance after the first lookup against class_ref and
			// stays usable while that class reference is held.
			if (id_TransformMeteringPoint_Landroid_graphics_PointF_ == IntPtr.Zero)
				id_TransformMeteringPoint_Landroid_graphics_PointF_ = JNIEnv.GetMethodID (class_ref, "transformMeteringPoint", "(Landroid/graphics/PointF;)Landroid/graphics/PointF;");
			JValue* __args = stackalloc JValue [1];
			// A null point goes to Java as a zero handle, which Java sees as null.
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			// CallObjectMethod returns a new local reference, and TransferLocalRef hands its
			// ownership to the returned wrapper, which releases it.
			var __ret = global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_TransformMeteringPoint_Landroid_graphics_PointF_, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		static Delegate? cb_TransformMeteringRegion_Landroid_graphics_RectF_I;
		#pragma warning disable 0169
		static Delegate GetTransformMeteringRegion_Landroid_graphics_RectF_IHandler ()
		{
			if (cb_TransformMeteringRegion_Landroid_graphics_RectF_I == null)
				cb_TransformMeteringRegion_Landroid_graphics_RectF_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_L) n_TransformMeteringRegion_Landroid_graphics_RectF_I);
			return cb_TransformMeteringRegion_Landroid_graphics_RectF_I;
		}

		static IntPtr n_TransformMeteringRegion_Landroid_graphics_RectF_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Metering.IMeteringTransform> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.RectF> (native_p0, JniHandleOwnership.DoNotTransfer);
			// p1 arrives as a plain int and needs no handle conversion before it is forwarded.
			return JNIEnv.ToLocalJniHandle (__this.TransformMeteringRegion (p0, p1));
		}
		#pragma warning restore 0169

		IntPtr id_TransformMeteringRegion_Landroid_graphics_RectF_I;
		public unsafe global::Java.Lang.Object? TransformMeteringRegion (global::Android.Graphics.RectF? p0, int p1)
		{
			if (id_TransformMeteringRegion_Landroid_graphics_RectF_I == IntPtr.Zero)
				id_TransformMeteringRegion_Landroid_graphics_RectF_I = JNIEnv.GetMethodID (class_ref, "transformMeteringRegion", "(Landroid/graphics/RectF;I)Ljava/lang/Object;");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
			__args [1] = new JValue (p1);
			// The result is typed only as java.lang.Object, so a caller that needs a specific type
			// must convert it.
			var __ret = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_TransformMeteringRegion_Landroid_graphics_RectF_I, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}
	}
}
