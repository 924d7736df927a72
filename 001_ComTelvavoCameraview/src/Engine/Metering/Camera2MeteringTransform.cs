/*
 * Binds a Java class that converts metering input for Camera2, mapping a PointF to a PointF and a
 * RectF plus an int weight to a MeteringRectangle, and exposes it as IMeteringTransform. The
 * constructor passes angles, a preview size, a preview stream size, a cropping flag, camera
 * characteristics and a capture request builder to the Java constructor. The transform methods
 * call Java virtually through _members, and the n_* handlers let Java calls reach managed
 * overrides. An explicit interface method adapts the region result to the Java.Lang.Object return
 * type the interface declares.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Engine.Metering {
	// The base object that binds to Java's Object type
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/metering/Camera2MeteringTransform", DoNotGenerateAcw=true)]
	public class Camera2MeteringTransform : global::Java.Lang.Object, global::Com.Telvavo.Cameraview.Metering.IMeteringTransform {
		/// <summary>
		/// JNI class handle for the Java transform class, taken from the peer type in _members.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Directs the base object machinery to this class's member table for all instance method
		/// lookups.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType mark this binding level, so the runtime can tell a
		/// managed subclass apart from this type when choosing dispatch.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java transform; transfer decides whether the passed reference is taken
		/// over.
		/// </summary>
		protected Camera2MeteringTransform (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate? cb_transformMeteringPoint_Landroid_graphics_PointF_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the transformMeteringPoint callback delegate on first request and reuses it
		/// afterwards.
		/// </summary>
		static Delegate GetTransformMeteringPoint_Landroid_graphics_PointF_Handler ()
		{
			if (cb_transformMeteringPoint_Landroid_graphics_PointF_ == null)
				cb_transformMeteringPoint_Landroid_graphics_PointF_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_TransformMeteringPoint_Landroid_graphics_PointF_);
			return cb_transformMeteringPoint_Landroid_graphics_PointF_;
		}

		/// <summary>
		/// Resolves the receiver and the point without taking over their references, calls the
		/// virtual method so a managed override can answer, and returns the result as a new local
		/// reference for Java.
		/// </summary>
		static IntPtr n_TransformMeteringPoint_Landroid_graphics_PointF_ (IntPtr jnienv, IntPtr native__this, IntPtr native_point)
		{
			Camera2MeteringTransform __this = global::Java.Lang.Object.GetObject<Camera2MeteringTransform> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Graphics.PointF? point = global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF> (native_point, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.TransformMeteringPoint (point));
		}
#pragma warning restore 0169

		static Delegate? cb_transformMeteringRegion_Landroid_graphics_RectF_I;
#pragma warning disable 0169
		/// <summary>
		/// Lazily creates and caches the delegate for transformMeteringRegion.
		/// </summary>
		static Delegate GetTransformMeteringRegion_Landroid_graphics_RectF_IHandler ()
		{
			if (cb_transformMeteringRegion_Landroid_graphics_RectF_I == null)
				cb_transformMeteringRegion_Landroid_graphics_RectF_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_L) n_TransformMeteringRegion_Landroid_graphics_RectF_I);
			return cb_transformMeteringRegion_Landroid_graphics_RectF_I;
		}

		/// <summary>
		/// The weight arrives as a plain int and is passed through unchanged; the returned
		/// MeteringRectangle goes back to Java as a local reference.
		/// </summary>
		static IntPtr n_TransformMeteringRegion_Landroid_graphics_RectF_I (IntPtr jnienv, IntPtr native__this, IntPtr native_region, int weight)
		{
			Camera2MeteringTransform __this = global::Java.Lang.Object.GetObject<Camera2MeteringTransform> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Graphics.RectF? region = global::Java.Lang.Object.GetObject<global::Android.Graphics.RectF> (native_region, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.TransformMeteringRegion (region, weight));
		}
#pragma warning restore 0169

		static IntPtr id_ctor_Lcom_telvavo_cameraview_engine_offset_Angles_Lcom_telvavo_cameraview_size_Size_Lcom_telvavo_cameraview_size_Size_ZLandroid_hardware_camera2_CameraCharacteristics_Landroid_hardware_camera2_CaptureRequest_Builder_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.engine.metering']/class[@name='Camera2MeteringTransform']/constructor[@name='Camera2MeteringTransform' and count(parameter)=6 and parameter[1][@type='com.telvavo.cameraview.engine.offset.Angles'] and parameter[2][@type='com.telvavo.cameraview.size.Size'] and parameter[3][@type='com.telvavo.cameraview.size.Size'] and parameter[4][@type='boolean'] and parameter[5][@type='android.hardware.camera2.CameraCharacteristics'] and parameter[6][@type='android.hardware.camera2.CaptureRequest.Builder']]"
		[Register (".ctor", "(Lcom/telvavo/cameraview/engine/offset/Angles;Lcom/telvavo/cameraview/size/Size;Lcom/telvavo/cameraview/size/Size;ZLandroid/hardware/camera2/CameraCharacteristics;Landroid/hardware/camera2/CaptureRequest$Builder;)V", "")]
		unsafe public Camera2MeteringTransform (global::Com.Telvavo.Cameraview.Engine.Offset.Angles? angles, global::Com.Telvavo.Cameraview.Size.Size? previewSize, global::Com.Telvavo.Cameraview.Size.Size? previewStreamSize, bool previewIsCropping, global::Android.Hardware.Camera2.CameraCharacteristics? characteristics, global::Android.Hardware.Camera2.CaptureRequest.Builder? builder) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a Java object is already bound, so that no second Java instance
			// is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Object arguments become their JNI handles, or zero when null, in the order of
				// the Java constructor signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (angles == null ? IntPtr.Zero : ((global::Java.Lang.Object) angles).Handle);
				__args [1] = new JniArgumentValue (previewSize == null ? IntPtr.Zero : ((global::Java.Lang.Object) previewSize).Handle);
				__args [2] = new JniArgumentValue (previewStreamSize == null ? IntPtr.Zero : ((global::Java.Lang.Object) previewStreamSize).Handle);
				__args [3] = new JniArgumentValue (previewIsCropping);
				__args [4] = new JniArgumentValue (characteristics == null ? IntPtr.Zero : ((global::Java.Lang.Object) characteristics).Handle);
				__args [5] = new JniArgumentValue (builder == null ? IntPtr.Zero : ((global::Java.Lang.Object) builder).Handle);
				// Creates the Java object for the runtime type, so a managed subclass gets its own
				// Java counterpart class.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/telvavo/cameraview/engine/offset/Angles;Lcom/telvavo/cameraview/size/Size;Lcom/telvavo/cameraview/size/Size;ZLandroid/hardware/camera2/CameraCharacteristics;Landroid/hardware/camera2/CaptureRequest$Builder;)V", this.GetType (), __args);
				// Binds the new handle before FinishCreateInstance runs, with TransferLocalRef
				// giving the wrapper the local reference.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/telvavo/cameraview/engine/offset/Angles;Lcom/telvavo/cameraview/size/Size;Lcom/telvavo/cameraview/size/Size;ZLandroid/hardware/camera2/CameraCharacteristics;Landroid/hardware/camera2/CaptureRequest$Builder;)V", this, __args);
			} finally {
				// Keeps the five object arguments reachable until the JNI calls finish;
				// previewIsCropping is a value type and needs no such step.
				global::System.GC.KeepAlive (angles);
				global::System.GC.KeepAlive (previewSize);
				global::System.GC.KeepAlive (previewStreamSize);
				global::System.GC.KeepAlive (characteristics);
				global::System.GC.KeepAlive (builder);
			}
		}
		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.engine.metering']/class[@name='Camera2MeteringTransform']/field[@name='LOG']"
		[Register ("LOG")]
		protected static Com.Telvavo.Cameraview.CameraLogger Log {
			// Reads the Java static LOG field on each access and wraps the returned local
			// reference, with TransferLocalRef handing it to the wrapper.
			get {
				return global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.CameraLogger> (_members.StaticFields.GetObjectValue ("LOG.Lcom/telvavo/cameraview/CameraLogger;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.engine.metering']/class[@name='Camera2MeteringTransform']/field[@name='TAG']"
		[Register ("TAG")]
		protected static string Tag {
			// Reads the Java static TAG string on each access and converts it to a .NET string,
			// taking over the local reference.
			get {
				return JNIEnv.GetString (_members.StaticFields.GetObjectValue ("TAG.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Member table keyed by the Java class name and this type, used by the constructor, fields
		/// and methods.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/metering/Camera2MeteringTransform", typeof (Camera2MeteringTransform));
		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.metering']/class[@name='Camera2MeteringTransform']/method[@name='transformMeteringPoint' and count(parameter)=1 and parameter[1][@type='android.graphics.PointF']]"
		[Register ("transformMeteringPoint", "(Landroid/graphics/PointF;)Landroid/graphics/PointF;", "GetTransformMeteringPoint_Landroid_graphics_PointF_Handler")]
		unsafe public virtual global::Android.Graphics.PointF? TransformMeteringPoint (global::Android.Graphics.PointF? point)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (point == null ? IntPtr.Zero : ((global::Java.Lang.Object) point).Handle);
				// Virtual invocation means a Java subclass override of transformMeteringPoint
				// runs.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("transformMeteringPoint.(Landroid/graphics/PointF;)Landroid/graphics/PointF;", this, __args);
				// The result local reference is handed to the wrapper that is returned.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (point);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.metering']/class[@name='Camera2MeteringTransform']/method[@name='transformMeteringRegion' and count(parameter)=2 and parameter[1][@type='android.graphics.RectF'] and parameter[2][@type='int']]"
		[Register ("transformMeteringRegion", "(Landroid/graphics/RectF;I)Landroid/hardware/camera2/params/MeteringRectangle;", "GetTransformMeteringRegion_Landroid_graphics_RectF_IHandler")]
		unsafe public virtual global::Android.Hardware.Camera2.Params.MeteringRectangle? TransformMeteringRegion (global::Android.Graphics.RectF? region, int weight)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (region == null ? IntPtr.Zero : ((global::Java.Lang.Object) region).Handle);
				__args [1] = new JniArgumentValue (weight);
				// Calls the Java method virtually with the region handle and weight, then wraps
				// the returned MeteringRectangle and takes over its local reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("transformMeteringRegion.(Landroid/graphics/RectF;I)Landroid/hardware/camera2/params/MeteringRectangle;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera2.Params.MeteringRectangle> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (region);
			}
		}

		/// <summary>
		/// The interface declares a Java.Lang.Object return, so this calls the virtual
		/// TransformMeteringRegion, which keeps overrides in effect, and casts its result to that
		/// type.
		/// </summary>
		global::Java.Lang.Object? global::Com.Telvavo.Cameraview.Metering.IMeteringTransform.TransformMeteringRegion (global::Android.Graphics.RectF? p0, int p1)
		{
			return global::Java.Interop.JavaObjectExtensions.JavaCast<global::Java.Lang.Object> (TransformMeteringRegion (p0, p1));
		}

	}
}
