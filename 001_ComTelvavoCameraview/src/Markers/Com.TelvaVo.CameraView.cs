/*
 * Binds a set of Java marker classes for a camera view to .NET through JNI, so managed code can
 * call them and Java can call back into managed overrides. IAutoFocusMarkerInvoker and
 * IMarkerInvoker wrap a Java object known only by its interface: they check the instance type on
 * construction, keep a global reference to the object's runtime class, and look up method IDs
 * against that class on first use. MarkerLayout and MarkerParser are managed peers of concrete
 * Java classes, and their calls go through a static JniPeerMembers table using JNI signature
 * strings. For calls coming from Java, each bound method has a static n_ function that finds the
 * managed peers of the Java receiver and arguments and forwards to the managed member, plus a
 * Get...Handler method that builds and caches the delegate wrapping that function.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Markers {
	/// <summary>
	/// Maps this type to the Java interface name; DoNotGenerateAcw tells the build not to emit a
	/// Java callable wrapper class for it.
	/// </summary>
	[global::Android.Runtime.Register ("com/telvavo/cameraview/markers/AutoFocusMarker", DoNotGenerateAcw=true)]
	internal class IAutoFocusMarkerInvoker : global::Java.Lang.Object, global::Com.Telvavo.Cameraview.Markers.IAutoFocusMarker {

		/// <summary>
		/// Returns the managed peer for the handle typed as the interface, reusing an existing peer
		/// when one is registered; transfer says whether the caller's JNI reference is handed over
		/// or left alone.
		/// </summary>
		public static global::Com.Telvavo.Cameraview.Markers.IAutoFocusMarker GetObject (global::System.IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Markers.IAutoFocusMarker> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the constructor initializer, before the base constructor takes the handle,
		/// so an object that is not an instance of AutoFocusMarker raises InvalidCastException with
		/// both class names instead of producing a wrapper whose calls would hit the wrong class.
		/// </summary>
		static global::System.IntPtr Validate (global::System.IntPtr handle)
		{
			if (!Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.telvavo.cameraview.markers.AutoFocusMarker"));
			return handle;
		}

		/// <summary>
		/// Frees the class reference before the base dispose releases the object handle; zeroing
		/// the field means a second Dispose skips DeleteGlobalRef instead of deleting the same
		/// reference twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (class_ref != global::System.IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = global::System.IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Global reference to the runtime class of the wrapped object, not the interface, so
		/// method lookups find the concrete implementation; this instance owns it and releases it
		/// in Dispose.
		/// </summary>
		IntPtr class_ref;

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		static IntPtr java_class_ref {
			// Interface class handle from the shared static table; it is not owned by any instance
			// and is used here only by Validate for the instanceof check.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Reports the concrete runtime class held in class_ref rather than the interface class
			// used by Validate.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Called with a raw handle from JNI; Validate runs first, then the base constructor adopts
		/// or copies the reference according to transfer.
		/// </summary>
		public IAutoFocusMarkerInvoker (global::System.IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that dies with the current JNI frame, so it
			// is promoted to a global reference and the local one is deleted at once to keep the
			// local-reference table from filling.
			IntPtr local_ref = Android.Runtime.JNIEnv.GetObjectClass (Handle);
			class_ref = Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Static, so one delegate serves every instance; it stays null until the handler method
		/// below is first called.
		/// </summary>
		static Delegate cb_onAutoFocusEnd_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_ZLandroid_graphics_PointF_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate on the first request and returns the cached one afterwards; the
		/// delegate type matches the n_ parameter list: JNI environment and receiver pointers, then
		/// an object, a boolean and an object, returning void.
		/// </summary>
		static Delegate GetOnAutoFocusEnd_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_ZLandroid_graphics_PointF_Handler ()
		{
			if (cb_onAutoFocusEnd_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_ZLandroid_graphics_PointF_ == null)
				cb_onAutoFocusEnd_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_ZLandroid_graphics_PointF_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZL_V) n_OnAutoFocusEnd_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_ZLandroid_graphics_PointF_);
			return cb_onAutoFocusEnd_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_ZLandroid_graphics_PointF_;
		}

		/// <summary>
		/// Entry point when Java calls onAutoFocusEnd; every reference is wrapped with
		/// DoNotTransfer because the JNI caller still owns it, so the managed wrappers must not
		/// delete it.
		/// </summary>
		static void n_OnAutoFocusEnd_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_ZLandroid_graphics_PointF_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1, IntPtr native_p2)
		{
			global::Com.Telvavo.Cameraview.Markers.IAutoFocusMarker __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Markers.IAutoFocusMarker> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Telvavo.Cameraview.Markers.AutoFocusTrigger p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Markers.AutoFocusTrigger> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.PointF p2 = global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF> (native_p2, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Dispatches through the interface, so whatever managed class implements
			// IAutoFocusMarker receives the call with the boolean passed through unchanged.
			__this.OnAutoFocusEnd (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache of the method ID, because it is resolved against this instance's
		/// class_ref; zero means no lookup has happened yet.
		/// </summary>
		IntPtr id_onAutoFocusEnd_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_ZLandroid_graphics_PointF_;
		/// <summary>
		/// Calls the Java onAutoFocusEnd on the wrapped object; a null managed argument is sent as
		/// a null Java reference (IntPtr.Zero) rather than failing on the Handle access.
		/// </summary>
		public unsafe void OnAutoFocusEnd (global::Com.Telvavo.Cameraview.Markers.AutoFocusTrigger p0, bool p1, global::Android.Graphics.PointF p2)
		{
			if (id_onAutoFocusEnd_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_ZLandroid_graphics_PointF_ == IntPtr.Zero)
				id_onAutoFocusEnd_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_ZLandroid_graphics_PointF_ = JNIEnv.GetMethodID (class_ref, "onAutoFocusEnd", "(Lcom/telvavo/cameraview/markers/AutoFocusTrigger;ZLandroid/graphics/PointF;)V");
			// Arguments sit on the stack in Java parameter order; the buffer only has to live
			// until CallVoidMethod returns, which happens before this method exits.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			JNIEnv.CallVoidMethod (Handle, id_onAutoFocusEnd_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_ZLandroid_graphics_PointF_, __args);
		}

		/// <summary>
		/// Cached callback delegate for onAutoFocusStart, shared across instances and created
		/// lazily like the one above.
		/// </summary>
		static Delegate cb_onAutoFocusStart_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_Landroid_graphics_PointF_;
#pragma warning disable 0169
		/// <summary>
		/// The delegate type here takes two object references after the environment and receiver
		/// pointers and returns void, matching the two-argument n_ function.
		/// </summary>
		static Delegate GetOnAutoFocusStart_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_Landroid_graphics_PointF_Handler ()
		{
			if (cb_onAutoFocusStart_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_Landroid_graphics_PointF_ == null)
				cb_onAutoFocusStart_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_Landroid_graphics_PointF_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnAutoFocusStart_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_Landroid_graphics_PointF_);
			return cb_onAutoFocusStart_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_Landroid_graphics_PointF_;
		}

		/// <summary>
		/// Java-to-managed path for onAutoFocusStart; the trigger and point are wrapped without
		/// taking ownership of the caller's references.
		/// </summary>
		static void n_OnAutoFocusStart_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_Landroid_graphics_PointF_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Telvavo.Cameraview.Markers.IAutoFocusMarker __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Markers.IAutoFocusMarker> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Telvavo.Cameraview.Markers.AutoFocusTrigger p0 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Markers.AutoFocusTrigger> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.PointF p1 = global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF> (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnAutoFocusStart (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached lazily per instance against class_ref, like the onAutoFocusEnd ID.
		/// </summary>
		IntPtr id_onAutoFocusStart_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_Landroid_graphics_PointF_;
		/// <summary>
		/// Two-argument call with the same null handling as OnAutoFocusEnd: a null trigger or point
		/// becomes a null Java reference.
		/// </summary>
		public unsafe void OnAutoFocusStart (global::Com.Telvavo.Cameraview.Markers.AutoFocusTrigger p0, global::Android.Graphics.PointF p1)
		{
			if (id_onAutoFocusStart_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_Landroid_graphics_PointF_ == IntPtr.Zero)
				id_onAutoFocusStart_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_Landroid_graphics_PointF_ = JNIEnv.GetMethodID (class_ref, "onAutoFocusStart", "(Lcom/telvavo/cameraview/markers/AutoFocusTrigger;Landroid/graphics/PointF;)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod (Handle, id_onAutoFocusStart_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_Landroid_graphics_PointF_, __args);
		}

		/// <summary>
		/// Method ID for onAttach, resolved on first call against this instance's runtime class.
		/// </summary>
		IntPtr id_onAttach_Landroid_content_Context_Landroid_view_ViewGroup_;
		static Delegate cb_onAttach_Landroid_content_Context_Landroid_view_ViewGroup_;
#pragma warning disable 0169
		/// <summary>
		/// Builds and caches the delegate for onAttach; unlike the other two callbacks its delegate
		/// type returns an object reference.
		/// </summary>
		static Delegate GetOnAttach_Landroid_content_Context_Landroid_view_ViewGroup_Handler ()
		{
			if (cb_onAttach_Landroid_content_Context_Landroid_view_ViewGroup_ == null)
				cb_onAttach_Landroid_content_Context_Landroid_view_ViewGroup_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_OnAttach_Landroid_content_Context_Landroid_view_ViewGroup_);
			return cb_onAttach_Landroid_content_Context_Landroid_view_ViewGroup_;
		}

		/// <summary>
		/// The managed OnAttach result is turned into a new local JNI reference for the Java
		/// caller; a null View comes back as a zero handle.
		/// </summary>
		static IntPtr n_OnAttach_Landroid_content_Context_Landroid_view_ViewGroup_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Telvavo.Cameraview.Markers.IAutoFocusMarker __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Markers.IAutoFocusMarker> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Android.Views.ViewGroup p1 = global::Java.Lang.Object.GetObject<global::Android.Views.ViewGroup> (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.OnAttach (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java onAttach with the context and parent group and wraps the returned view in a
		/// managed View peer.
		/// </summary>
		public unsafe global::Android.Views.View OnAttach (global::Android.Content.Context p0, global::Android.Views.ViewGroup p1)
		{
			if (id_onAttach_Landroid_content_Context_Landroid_view_ViewGroup_ == IntPtr.Zero)
				id_onAttach_Landroid_content_Context_Landroid_view_ViewGroup_ = JNIEnv.GetMethodID (class_ref, "onAttach", "(Landroid/content/Context;Landroid/view/ViewGroup;)Landroid/view/View;");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			// TransferLocalRef hands the returned local reference to GetObject, which takes
			// ownership so the caller does not delete it separately.
			global::Android.Views.View __ret = global::Java.Lang.Object.GetObject<global::Android.Views.View> (JNIEnv.CallObjectMethod  (Handle, id_onAttach_Landroid_content_Context_Landroid_view_ViewGroup_, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Static peer-member table for the Java interface; it supplies the class handle used by
		/// Validate and the peer type reported by ThresholdType.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/markers/AutoFocusMarker", typeof (IAutoFocusMarkerInvoker));
	}

	/// <summary>
	/// Same wrapper pattern as IAutoFocusMarkerInvoker, for the Java Marker interface, which here
	/// exposes only onAttach.
	/// </summary>
	[global::Android.Runtime.Register ("com/telvavo/cameraview/markers/Marker", DoNotGenerateAcw=true)]
	internal class IMarkerInvoker : global::Java.Lang.Object, global::Com.Telvavo.Cameraview.Markers.IMarker {

		public static global::Com.Telvavo.Cameraview.Markers.IMarker GetObject (global::System.IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Markers.IMarker> (handle, transfer);
		}

		/// <summary>
		/// Rejects a handle that is not an instance of Marker before the base constructor runs.
		/// </summary>
		static global::System.IntPtr Validate (global::System.IntPtr handle)
		{
			if (!Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.telvavo.cameraview.markers.Marker"));
			return handle;
		}

		/// <summary>
		/// Deletes the owned class reference once and zeroes it, then lets the base release the
		/// object handle.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (class_ref != global::System.IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = global::System.IntPtr.Zero;
			base.Dispose (disposing);
		}

		IntPtr class_ref;

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Promotes the runtime class of the object to a global reference, freeing the temporary
		/// local reference straight away.
		/// </summary>
		public IMarkerInvoker (global::System.IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = Android.Runtime.JNIEnv.GetObjectClass (Handle);
			class_ref = Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}

		IntPtr id_onAttach_Landroid_content_Context_Landroid_view_ViewGroup_;
		static Delegate cb_onAttach_Landroid_content_Context_Landroid_view_ViewGroup_;
#pragma warning disable 0169
		static Delegate GetOnAttach_Landroid_content_Context_Landroid_view_ViewGroup_Handler ()
		{
			if (cb_onAttach_Landroid_content_Context_Landroid_view_ViewGroup_ == null)
				cb_onAttach_Landroid_content_Context_Landroid_view_ViewGroup_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_OnAttach_Landroid_content_Context_Landroid_view_ViewGroup_);
			return cb_onAttach_Landroid_content_Context_Landroid_view_ViewGroup_;
		}

		/// <summary>
		/// Java-to-managed path for Marker.onAttach; the returned View is converted to a fresh
		/// local reference for the caller.
		/// </summary>
		static IntPtr n_OnAttach_Landroid_content_Context_Landroid_view_ViewGroup_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Telvavo.Cameraview.Markers.IMarker __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Markers.IMarker> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Android.Views.ViewGroup p1 = global::Java.Lang.Object.GetObject<global::Android.Views.ViewGroup> (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.OnAttach (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Resolves onAttach against the concrete class on first use and adopts the returned local
		/// reference into a managed View.
		/// </summary>
		public unsafe global::Android.Views.View OnAttach (global::Android.Content.Context p0, global::Android.Views.ViewGroup p1)
		{
			if (id_onAttach_Landroid_content_Context_Landroid_view_ViewGroup_ == IntPtr.Zero)
				id_onAttach_Landroid_content_Context_Landroid_view_ViewGroup_ = JNIEnv.GetMethodID (class_ref, "onAttach", "(Landroid/content/Context;Landroid/view/ViewGroup;)Landroid/view/View;");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			global::Android.Views.View __ret = global::Java.Lang.Object.GetObject<global::Android.Views.View> (JNIEnv.CallObjectMethod  (Handle, id_onAttach_Landroid_content_Context_Landroid_view_ViewGroup_, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Static table naming the Java Marker interface for this wrapper.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/markers/Marker", typeof (IMarkerInvoker));
	}
	/// <summary>
	/// Managed peer of the Java MarkerLayout, a FrameLayout subclass; calls go through the static
	/// _members table instead of per-instance method IDs.
	/// </summary>
	[global::Android.Runtime.Register ("com/telvavo/cameraview/markers/MarkerLayout", DoNotGenerateAcw=true)]
	public class MarkerLayout : global::Android.Widget.FrameLayout {
		/// <summary>
		/// Register links this constant to the Java field TYPE_AUTOFOCUS; as a C# const its value 1
		/// is compiled into callers.
		/// </summary>
		[global::Android.Runtime.Register ("TYPE_AUTOFOCUS")]
		public const int TypeAutofocus = 1;

		/// <summary>
		/// Hides the base class_ref with this class's own handle from the static table; it is not
		/// owned by the instance and never deleted, unlike the invokers' class_ref.
		/// </summary>
		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Uses the declared MarkerLayout class, not the object's runtime class.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when a Java MarkerLayout already exists and only the managed peer must be created
		/// around the given reference.
		/// </summary>
		protected MarkerLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe MarkerLayout (global::Android.Content.Context context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already set, the Java side created this object and the runtime is
			// attaching the managed peer, so making a second Java object must be skipped.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Creates the Java instance for GetType(), so a managed subclass gets its own
				// registered Java class; SetHandle adopts the returned local reference before
				// FinishCreateInstance runs the Java constructor on it.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
				// Keeps the managed context alive until the JNI calls that use its raw handle have
				// finished.
				GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Cached callback delegate for onEvent, created on the first handler request.
		/// </summary>
		static Delegate cb_onEvent_IarrayLandroid_graphics_PointF_;
#pragma warning disable 0169
		static Delegate GetOnEvent_IarrayLandroid_graphics_PointF_Handler ()
		{
			if (cb_onEvent_IarrayLandroid_graphics_PointF_ == null)
				cb_onEvent_IarrayLandroid_graphics_PointF_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_OnEvent_IarrayLandroid_graphics_PointF_);
			return cb_onEvent_IarrayLandroid_graphics_PointF_;
		}

		/// <summary>
		/// Java-to-managed path for onEvent: the Java array becomes a managed PointF array, the
		/// override runs, then the managed elements are copied back so Java sees replacements; for
		/// example, an override that sets points[0] to a new PointF has that object written into
		/// element 0 of the Java array.
		/// </summary>
		static void n_OnEvent_IarrayLandroid_graphics_PointF_ (IntPtr jnienv, IntPtr native__this, int type, IntPtr native_points)
		{
			global::Com.Telvavo.Cameraview.Markers.MarkerLayout __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Markers.MarkerLayout> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.PointF[] p1 = (global::Android.Graphics.PointF[]) JNIEnv.GetArray (native_points, JniHandleOwnership.DoNotTransfer, typeof (global::Android.Graphics.PointF));
			__this.OnEvent (type, p1);
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_points);
		}
#pragma warning restore 0169

		/// <summary>
		/// Register ties the Java name and signature to the handler above, so Java calls to onEvent
		/// reach a managed override of this method.
		/// </summary>
		[global::Android.Runtime.Register ("onEvent", "(I[Landroid/graphics/PointF;)V", "GetOnEvent_IarrayLandroid_graphics_PointF_Handler")]
		public virtual unsafe void OnEvent (int type, global::Android.Graphics.PointF[] points)
		{
			// Copies the managed points into a new Java array; after the call the elements are
			// copied back so changes made by Java show up in the managed array, and the local
			// array reference is deleted only when points is non-null.
			IntPtr native_points = JNIEnv.NewArray (points);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (type);
				__args [1] = new JniArgumentValue (native_points);
				// InvokeVirtualVoidMethod compares the runtime type with the declaring type, so a
				// managed override that calls base.OnEvent reaches the Java implementation instead
				// of calling itself again.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onEvent.(I[Landroid/graphics/PointF;)V", this, __args);
			} finally {
				if (points != null) {
					JNIEnv.CopyArray (native_points, points);
					JNIEnv.DeleteLocalRef (native_points);
				}
				GC.KeepAlive (points);
			}
		}

		/// <summary>
		/// Cached callback delegate for onMarker; its delegate type takes an int and an object
		/// reference, returning void.
		/// </summary>
		static Delegate cb_onMarker_ILcom_telvavo_cameraview_markers_Marker_;
#pragma warning disable 0169
		static Delegate GetOnMarker_ILcom_telvavo_cameraview_markers_Marker_Handler ()
		{
			if (cb_onMarker_ILcom_telvavo_cameraview_markers_Marker_ == null)
				cb_onMarker_ILcom_telvavo_cameraview_markers_Marker_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_OnMarker_ILcom_telvavo_cameraview_markers_Marker_);
			return cb_onMarker_ILcom_telvavo_cameraview_markers_Marker_;
		}

		/// <summary>
		/// Java-to-managed path for onMarker; the marker is wrapped as IMarker without taking the
		/// caller's reference.
		/// </summary>
		static void n_OnMarker_ILcom_telvavo_cameraview_markers_Marker_ (IntPtr jnienv, IntPtr native__this, int type, IntPtr native_marker)
		{
			global::Com.Telvavo.Cameraview.Markers.MarkerLayout __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Markers.MarkerLayout> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Telvavo.Cameraview.Markers.IMarker p1 = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Markers.IMarker> (native_marker, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnMarker (type, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends the int type and the marker's handle to Java onMarker; a null marker is passed as
		/// a null Java reference.
		/// </summary>
		[global::Android.Runtime.Register ("onMarker", "(ILcom/telvavo/cameraview/markers/Marker;)V", "GetOnMarker_ILcom_telvavo_cameraview_markers_Marker_Handler")]
		public virtual unsafe void OnMarker (int type, global::Com.Telvavo.Cameraview.Markers.IMarker marker)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (type);
				__args [1] = new JniArgumentValue ((marker == null) ? IntPtr.Zero : ((global::Java.Lang.Object) marker).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onMarker.(ILcom/telvavo/cameraview/markers/Marker;)V", this, __args);
			} finally {
				// Keeps the marker wrapper from being collected, which could free its handle,
				// until the Java call has returned.
				GC.KeepAlive (marker);
			}
		}

		/// <summary>
		/// Static table for the Java MarkerLayout class; it backs class_ref, the thresholds and
		/// every instance call in this class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/markers/MarkerLayout", typeof (MarkerLayout));
	}

	/// <summary>
	/// Managed peer of the Java MarkerParser, built from a TypedArray and exposing the auto-focus
	/// marker it yields.
	/// </summary>
	[global::Android.Runtime.Register ("com/telvavo/cameraview/markers/MarkerParser", DoNotGenerateAcw=true)]
	public class MarkerParser : global::Java.Lang.Object {

		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected MarkerParser (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Same two-step creation as MarkerLayout's constructor, with the TypedArray as the only
		/// Java argument.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/res/TypedArray;)V", "")]
		public unsafe MarkerParser (global::Android.Content.Res.TypedArray array) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A preset handle means the Java object already exists and only the managed peer is
			// being attached.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((array == null) ? IntPtr.Zero : ((global::Java.Lang.Object) array).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/res/TypedArray;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/res/TypedArray;)V", this, __args);
			} finally {
				// Keeps the TypedArray wrapper alive until both creation calls have used its
				// handle.
				GC.KeepAlive (array);
			}
		}

		/// <summary>
		/// Cached delegate for the Java getter getAutoFocusMarker, which takes no arguments and
		/// returns an object.
		/// </summary>
		static Delegate cb_getAutoFocusMarker;
#pragma warning disable 0169
		static Delegate GetGetAutoFocusMarkerHandler ()
		{
			if (cb_getAutoFocusMarker == null)
				cb_getAutoFocusMarker = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAutoFocusMarker);
			return cb_getAutoFocusMarker;
		}

		/// <summary>
		/// Reads the managed AutoFocusMarker property, so an override in a subclass supplies the
		/// value, and returns it as a new local reference; null comes back as a zero handle.
		/// </summary>
		static IntPtr n_GetAutoFocusMarker (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Markers.MarkerParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).AutoFocusMarker);
		}
#pragma warning restore 0169

		/// <summary>
		/// Register sits on the getter because Java exposes this as the method getAutoFocusMarker.
		/// </summary>
		public virtual unsafe global::Com.Telvavo.Cameraview.Markers.IAutoFocusMarker AutoFocusMarker {
			[global::Android.Runtime.Register ("getAutoFocusMarker", "()Lcom/telvavo/cameraview/markers/AutoFocusMarker;", "GetGetAutoFocusMarkerHandler")]
			get {
				const string __id = "getAutoFocusMarker.()Lcom/telvavo/cameraview/markers/AutoFocusMarker;";
				// Passes null as the argument list since the Java method has no parameters; the
				// returned local reference is handed to GetObject with TransferLocalRef, which
				// owns it from then on.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Markers.IAutoFocusMarker> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Static table for the Java MarkerParser class, backing its class handle and every call
		/// made by this class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/markers/MarkerParser", typeof (MarkerParser));
	}
}
