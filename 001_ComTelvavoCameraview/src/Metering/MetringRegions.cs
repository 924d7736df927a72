/*
 * Gives managed code access to a Java metering-region type that is built and reshaped entirely on
 * the Java side. Instances come from the static FromArea and FromPoint overloads, or from
 * Transform on an existing instance, because the only constructor just wraps an existing Java
 * object. Get returns the regions as a Java list, converted through an IMeteringTransform. Get and
 * Transform are virtual and have registered callbacks, so Java calls to them can reach managed
 * overrides. Each static factory marshals its arguments into a stack-allocated JNI array, calls
 * the matching Java overload by exact signature, and wraps the returned object.
 */
using System;
using Android.Graphics;
using Android.Runtime;
using Com.Telvavo.Cameraview.Size;
using Java.Lang;
using Java.Util;
namespace Com.Telvavo.Cameraview.Metering
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.metering']/class[@name='MeteringRegions']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/metering/MeteringRegions", DoNotGenerateAcw=true)]
	public class MeteringRegions : global::Java.Lang.Object {
		/// <summary>
		/// JNI class handle for com/telvavo/cameraview/metering/MeteringRegions. It comes from
		/// _members, so every lookup in this class shares one class reference.
		/// </summary>
		internal new static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// This constructor only adopts an existing Java handle, so managed code cannot create an
		/// empty instance and must use a factory.
		/// </summary>
		protected MeteringRegions (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.metering']/class[@name='MeteringRegions']/method[@name='fromArea' and count(parameter)=2 and parameter[1][@type='com.telvavo.cameraview.size.Size'] and parameter[2][@type='android.graphics.RectF']]"
		[global::Android.Runtime.Register ("fromArea", "(Lcom/telvavo/cameraview/size/Size;Landroid/graphics/RectF;)Lcom/telvavo/cameraview/metering/MeteringRegions;", "")]
		public unsafe static global::Com.Telvavo.Cameraview.Metering.MeteringRegions? FromArea (global::Com.Telvavo.Cameraview.Size.Size? bounds, global::Android.Graphics.RectF? area)
		{
			// This overload sends only bounds and area. Any defaults for weight and blur are
			// applied by the Java overload it calls.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// Null bounds or area are passed as zero handles, so validation happens only on
				// the Java side.
				__args [0] = new global::Java.Interop.JniArgumentValue ((bounds == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) bounds).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue ((area == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) area).Handle);
			// The signature string selects the two-argument Java overload. Changing its parameter
			// types would make the method lookup fail at call time.
			var __rm = _members.StaticMethods.InvokeObjectMethod ("fromArea.(Lcom/telvavo/cameraview/size/Size;Landroid/graphics/RectF;)Lcom/telvavo/cameraview/metering/MeteringRegions;", __args);
				// TransferLocalRef gives the wrapper ownership of the returned local reference. A
				// null Java result returns null.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Metering.MeteringRegions> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both wrappers are kept alive until the static call returns, so their handles
				// stay valid during the call.
				global::System.GC.KeepAlive (bounds);
				global::System.GC.KeepAlive (area);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.metering']/class[@name='MeteringRegions']/method[@name='fromArea' and count(parameter)=3 and parameter[1][@type='com.telvavo.cameraview.size.Size'] and parameter[2][@type='android.graphics.RectF'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("fromArea", "(Lcom/telvavo/cameraview/size/Size;Landroid/graphics/RectF;I)Lcom/telvavo/cameraview/metering/MeteringRegions;", "")]
		public unsafe static global::Com.Telvavo.Cameraview.Metering.MeteringRegions? FromArea (global::Com.Telvavo.Cameraview.Size.Size? bounds, global::Android.Graphics.RectF? area, int weight)
		{
			// This is the same as the two-argument form, with an added weight that is passed
			// through unchanged as a Java int.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue ((bounds == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) bounds).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue ((area == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) area).Handle);
				// Primitive arguments are copied into the JNI value and need no KeepAlive.
				__args [2] = new global::Java.Interop.JniArgumentValue (weight);
			var __rm = _members.StaticMethods.InvokeObjectMethod ("fromArea.(Lcom/telvavo/cameraview/size/Size;Landroid/graphics/RectF;I)Lcom/telvavo/cameraview/metering/MeteringRegions;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Metering.MeteringRegions> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (bounds);
				global::System.GC.KeepAlive (area);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.metering']/class[@name='MeteringRegions']/method[@name='fromArea' and count(parameter)=4 and parameter[1][@type='com.telvavo.cameraview.size.Size'] and parameter[2][@type='android.graphics.RectF'] and parameter[3][@type='int'] and parameter[4][@type='boolean']]"
		[global::Android.Runtime.Register ("fromArea", "(Lcom/telvavo/cameraview/size/Size;Landroid/graphics/RectF;IZ)Lcom/telvavo/cameraview/metering/MeteringRegions;", "")]
		public unsafe static global::Com.Telvavo.Cameraview.Metering.MeteringRegions? FromArea (global::Com.Telvavo.Cameraview.Size.Size? bounds, global::Android.Graphics.RectF? area, int weight, bool blur)
		{
			// This is the fullest fromArea overload: bounds, area, weight and blur, in that order.
			// The four-slot stack array has to match the "IZ" tail of the signature.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				__args [0] = new global::Java.Interop.JniArgumentValue ((bounds == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) bounds).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue ((area == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) area).Handle);
				__args [2] = new global::Java.Interop.JniArgumentValue (weight);
				// The C# bool goes to Java as a jboolean in the last slot.
				__args [3] = new global::Java.Interop.JniArgumentValue (blur);
			var __rm = _members.StaticMethods.InvokeObjectMethod ("fromArea.(Lcom/telvavo/cameraview/size/Size;Landroid/graphics/RectF;IZ)Lcom/telvavo/cameraview/metering/MeteringRegions;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Metering.MeteringRegions> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (bounds);
				global::System.GC.KeepAlive (area);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.metering']/class[@name='MeteringRegions']/method[@name='fromPoint' and count(parameter)=2 and parameter[1][@type='com.telvavo.cameraview.size.Size'] and parameter[2][@type='android.graphics.PointF']]"
		[global::Android.Runtime.Register ("fromPoint", "(Lcom/telvavo/cameraview/size/Size;Landroid/graphics/PointF;)Lcom/telvavo/cameraview/metering/MeteringRegions;", "")]
		public unsafe static global::Com.Telvavo.Cameraview.Metering.MeteringRegions? FromPoint (global::Com.Telvavo.Cameraview.Size.Size? bounds, global::Android.Graphics.PointF? point)
		{
			// This builds regions from a single point instead of a rectangle, using the
			// two-argument fromPoint.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue ((bounds == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) bounds).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue ((point == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) point).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod ("fromPoint.(Lcom/telvavo/cameraview/size/Size;Landroid/graphics/PointF;)Lcom/telvavo/cameraview/metering/MeteringRegions;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Metering.MeteringRegions> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (bounds);
				global::System.GC.KeepAlive (point);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.metering']/class[@name='MeteringRegions']/method[@name='fromPoint' and count(parameter)=3 and parameter[1][@type='com.telvavo.cameraview.size.Size'] and parameter[2][@type='android.graphics.PointF'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("fromPoint", "(Lcom/telvavo/cameraview/size/Size;Landroid/graphics/PointF;I)Lcom/telvavo/cameraview/metering/MeteringRegions;", "")]
		public unsafe static global::Com.Telvavo.Cameraview.Metering.MeteringRegions? FromPoint (global::Com.Telvavo.Cameraview.Size.Size? bounds, global::Android.Graphics.PointF? point, int weight)
		{
			// This is fromPoint with an explicit weight. Like the other factories, it neither
			// checks nor clamps that weight in managed code.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue ((bounds == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) bounds).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue ((point == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) point).Handle);
				__args [2] = new global::Java.Interop.JniArgumentValue (weight);
			var __rm = _members.StaticMethods.InvokeObjectMethod ("fromPoint.(Lcom/telvavo/cameraview/size/Size;Landroid/graphics/PointF;I)Lcom/telvavo/cameraview/metering/MeteringRegions;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Metering.MeteringRegions> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (bounds);
				global::System.GC.KeepAlive (point);
			}
		}

		/// <summary>
		/// This caches the marshalling delegate for get. It is created on first request and reused
		/// after that.
		/// </summary>
		static Delegate? cb_get_ILcom_telvavo_cameraview_metering_MeteringTransform_;
#pragma warning disable 0169
		static Delegate GetGet_ILcom_telvavo_cameraview_metering_MeteringTransform_Handler ()
		{
			if (cb_get_ILcom_telvavo_cameraview_metering_MeteringTransform_ == null)
				cb_get_ILcom_telvavo_cameraview_metering_MeteringTransform_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_L) n_Get_ILcom_telvavo_cameraview_metering_MeteringTransform_);
			return cb_get_ILcom_telvavo_cameraview_metering_MeteringTransform_;
		}

		/// <summary>
		/// Java calls this entry point when get is invoked on a peer whose managed type overrides
		/// Get. The transform handle is wrapped as IMeteringTransform without taking ownership.
		/// </summary>
		static nint n_Get_ILcom_telvavo_cameraview_metering_MeteringTransform_ (nint jnienv, nint native__this, int atMost, nint native_transform)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Metering.MeteringRegions> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var transform = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Metering.IMeteringTransform> (native_transform, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// JavaList.ToLocalJniHandle turns the managed IList result into a Java list local
			// reference for the Java caller.
			return global::Android.Runtime.JavaList.ToLocalJniHandle (__this.Get (atMost, transform));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.metering']/class[@name='MeteringRegions']/method[@name='get' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='com.telvavo.cameraview.metering.MeteringTransform']]"
		[global::Android.Runtime.Register ("get", "(ILcom/telvavo/cameraview/metering/MeteringTransform;)Ljava/util/List;", "GetGet_ILcom_telvavo_cameraview_metering_MeteringTransform_Handler")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public virtual unsafe global::System.Collections.IList? Get (int atMost, global::Com.Telvavo.Cameraview.Metering.IMeteringTransform? transform)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// atMost is passed as a Java int. What it limits, and how zero or negative values
				// are handled, is decided by the Java get.
				__args [0] = new global::Java.Interop.JniArgumentValue (atMost);
				__args [1] = new global::Java.Interop.JniArgumentValue ((transform == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) transform).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("get.(ILcom/telvavo/cameraview/metering/MeteringTransform;)Ljava/util/List;", this, __args);
				// FromJniHandle wraps the returned Java list and takes over its local reference.
				// Reads go to the Java list rather than to a managed snapshot.
				return global::Android.Runtime.JavaList.FromJniHandle (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only transform needs KeepAlive, because atMost is a primitive.
				global::System.GC.KeepAlive (transform);
			}
		}

		/// <summary>
		/// This caches the delegate for transform. The Register attribute on Transform names the
		/// handler that fills it.
		/// </summary>
		static Delegate? cb_transform_Lcom_telvavo_cameraview_metering_MeteringTransform_;
#pragma warning disable 0169
		static Delegate GetTransform_Lcom_telvavo_cameraview_metering_MeteringTransform_Handler ()
		{
			if (cb_transform_Lcom_telvavo_cameraview_metering_MeteringTransform_ == null)
				cb_transform_Lcom_telvavo_cameraview_metering_MeteringTransform_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Transform_Lcom_telvavo_cameraview_metering_MeteringTransform_);
			return cb_transform_Lcom_telvavo_cameraview_metering_MeteringTransform_;
		}

		/// <summary>
		/// Java calls this when transform is invoked on a peer with a managed override. The result
		/// is handed back to Java as a new local reference.
		/// </summary>
		static nint n_Transform_Lcom_telvavo_cameraview_metering_MeteringTransform_ (nint jnienv, nint native__this, nint native_transform)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Metering.MeteringRegions> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var transform = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Metering.IMeteringTransform> (native_transform, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// Because the call is virtual, a managed subclass's Transform supplies the
			// MeteringRegions returned to Java.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Transform (transform));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.metering']/class[@name='MeteringRegions']/method[@name='transform' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.metering.MeteringTransform']]"
		[global::Android.Runtime.Register ("transform", "(Lcom/telvavo/cameraview/metering/MeteringTransform;)Lcom/telvavo/cameraview/metering/MeteringRegions;", "GetTransform_Lcom_telvavo_cameraview_metering_MeteringTransform_Handler")]
		public virtual unsafe global::Com.Telvavo.Cameraview.Metering.MeteringRegions? Transform (global::Com.Telvavo.Cameraview.Metering.IMeteringTransform? transform)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((transform == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) transform).Handle);
			// Virtual dispatch lets a Java subclass's transform run. The result is wrapped as a
			// new MeteringRegions, or null when Java returns null.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("transform.(Lcom/telvavo/cameraview/metering/MeteringTransform;)Lcom/telvavo/cameraview/metering/MeteringRegions;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Metering.MeteringRegions> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (transform);
			}
		}

		/// <summary>
		/// This ties the managed type to the Java class name. Every static factory, virtual call
		/// and class handle in this type looks up its Java method through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/telvavo/cameraview/metering/MeteringRegions", typeof (MeteringRegions));
	}

}
