/*
 * Exposes a Java auto-focus marker to managed code and lets managed subclasses override its three
 * callbacks. Managed calls to OnAttach, OnAutoFocusStart and OnAutoFocusEnd convert the arguments
 * to JNI values and dispatch virtually into Java. Java calls to overridden methods come back
 * through the static n_ methods. Each n_ method is reached by a delegate that its Get…Handler
 * creates once and caches in a cb_ field; the Register attribute on each method names that
 * handler. All of these paths share the _members lookup table.
 */
using System;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Java.Util;
using Android.Content;
namespace Com.Telvavo.Cameraview.Markers
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.markers']/class[@name='DefaultAutoFocusMarker']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/markers/DefaultAutoFocusMarker", DoNotGenerateAcw=true)]
	public class DefaultAutoFocusMarker : global::Java.Lang.Object, global::Com.Telvavo.Cameraview.Markers.IAutoFocusMarker {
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
		/// The runtime uses this constructor to wrap a Java object that already exists, adopting
		/// its handle according to transfer, without creating a new Java instance.
		/// </summary>
		protected DefaultAutoFocusMarker (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.markers']/class[@name='DefaultAutoFocusMarker']/constructor[@name='DefaultAutoFocusMarker' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe DefaultAutoFocusMarker () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java peer is already attached, for example when Java
			// constructed the object and the runtime is building its managed side. Creating a
			// second Java instance here would replace that peer, so the constructor returns early.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			// The runtime type is passed rather than this class, so a managed subclass gets a Java
			// instance of its own registered type. That lets Java-side calls reach its overrides.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// FinishCreateInstance runs the Java "()V" constructor on the instance allocated
			// above. SetHandle must come first, so the managed object already owns the handle when
			// Java code starts to run.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// This caches the marshalling delegate for onAttach. It stays null until the runtime first
		/// asks for the handler, and is then reused for every later call.
		/// </summary>
		static Delegate? cb_onAttach_Landroid_content_Context_Landroid_view_ViewGroup_;
#pragma warning disable 0169
		static Delegate GetOnAttach_Landroid_content_Context_Landroid_view_ViewGroup_Handler ()
		{
			if (cb_onAttach_Landroid_content_Context_Landroid_view_ViewGroup_ == null)
				cb_onAttach_Landroid_content_Context_Landroid_view_ViewGroup_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_OnAttach_Landroid_content_Context_Landroid_view_ViewGroup_);
			return cb_onAttach_Landroid_content_Context_Landroid_view_ViewGroup_;
		}

		/// <summary>
		/// Java calls this entry point when it invokes onAttach on an object with a managed
		/// override. Every handle uses DoNotTransfer because Java still owns the references passed
		/// to a native method. The returned View becomes a new local reference for Java to consume.
		/// </summary>
		static nint n_OnAttach_Landroid_content_Context_Landroid_view_ViewGroup_ (nint jnienv, nint native__this, nint native_context, nint native_container)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Markers.DefaultAutoFocusMarker> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var context = global::Java.Lang.Object.GetObject<Android.Content.Context> (native_context, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var container = global::Java.Lang.Object.GetObject<Android.Views.ViewGroup> (native_container, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// The call is virtual, so an override in a managed subclass runs here instead of the
			// Java implementation.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.OnAttach (context, container));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.markers']/class[@name='DefaultAutoFocusMarker']/method[@name='onAttach' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.view.ViewGroup']]"
		[global::Android.Runtime.Register ("onAttach", "(Landroid/content/Context;Landroid/view/ViewGroup;)Landroid/view/View;", "GetOnAttach_Landroid_content_Context_Landroid_view_ViewGroup_Handler")]
		public virtual unsafe global::Android.Views.View? OnAttach (global::Android.Content.Context? context, global::Android.Views.ViewGroup? container)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// A null argument becomes a zero handle, which Java receives as null.
				__args [0] = new global::Java.Interop.JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue ((container == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) container).Handle);
			// Virtual dispatch against this means a Java subclass's onAttach runs if the peer has
			// one. A null Java result comes back as a null View.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("onAttach.(Landroid/content/Context;Landroid/view/ViewGroup;)Landroid/view/View;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Android.Views.View> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// KeepAlive holds the argument wrappers until the JNI call has returned. Otherwise
				// the garbage collector could finalize them, and release their handles, while Java
				// is still using them.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (container);
			}
		}

		/// <summary>
		/// This caches the delegate for onAutoFocusEnd, whose native signature carries a boolean
		/// between the trigger and the point.
		/// </summary>
		static Delegate? cb_onAutoFocusEnd_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_ZLandroid_graphics_PointF_;
#pragma warning disable 0169
		static Delegate GetOnAutoFocusEnd_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_ZLandroid_graphics_PointF_Handler ()
		{
			if (cb_onAutoFocusEnd_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_ZLandroid_graphics_PointF_ == null)
				cb_onAutoFocusEnd_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_ZLandroid_graphics_PointF_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZL_V) n_OnAutoFocusEnd_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_ZLandroid_graphics_PointF_);
			return cb_onAutoFocusEnd_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_ZLandroid_graphics_PointF_;
		}

		static void n_OnAutoFocusEnd_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_ZLandroid_graphics_PointF_ (nint jnienv, nint native__this, nint native_trigger, bool successful, nint native_point)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Markers.DefaultAutoFocusMarker> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var trigger = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Markers.AutoFocusTrigger> (native_trigger, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// Unlike trigger, point is not asserted non-null, so a null Java point reaches the
			// managed override as null.
			var point = global::Java.Lang.Object.GetObject<Android.Graphics.PointF> (native_point, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnAutoFocusEnd (trigger, successful, point);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.markers']/class[@name='DefaultAutoFocusMarker']/method[@name='onAutoFocusEnd' and count(parameter)=3 and parameter[1][@type='com.telvavo.cameraview.markers.AutoFocusTrigger'] and parameter[2][@type='boolean'] and parameter[3][@type='android.graphics.PointF']]"
		[global::Android.Runtime.Register ("onAutoFocusEnd", "(Lcom/telvavo/cameraview/markers/AutoFocusTrigger;ZLandroid/graphics/PointF;)V", "GetOnAutoFocusEnd_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_ZLandroid_graphics_PointF_Handler")]
		public virtual unsafe void OnAutoFocusEnd (global::Com.Telvavo.Cameraview.Markers.AutoFocusTrigger? trigger, bool successful, global::Android.Graphics.PointF? point)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue ((trigger == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) trigger).Handle);
				// The boolean is passed by value as a JNI jboolean. It has no handle, so it needs
				// no KeepAlive below.
				__args [1] = new global::Java.Interop.JniArgumentValue (successful);
				__args [2] = new global::Java.Interop.JniArgumentValue ((point == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) point).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onAutoFocusEnd.(Lcom/telvavo/cameraview/markers/AutoFocusTrigger;ZLandroid/graphics/PointF;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (trigger);
				global::System.GC.KeepAlive (point);
			}
		}

		/// <summary>
		/// This caches the delegate for onAutoFocusStart. It follows the same lazy pattern as the
		/// other two callbacks.
		/// </summary>
		static Delegate? cb_onAutoFocusStart_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_Landroid_graphics_PointF_;
#pragma warning disable 0169
		static Delegate GetOnAutoFocusStart_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_Landroid_graphics_PointF_Handler ()
		{
			if (cb_onAutoFocusStart_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_Landroid_graphics_PointF_ == null)
				cb_onAutoFocusStart_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_Landroid_graphics_PointF_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnAutoFocusStart_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_Landroid_graphics_PointF_);
			return cb_onAutoFocusStart_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_Landroid_graphics_PointF_;
		}

		/// <summary>
		/// Java calls this when onAutoFocusStart is invoked on a peer with a managed override. It
		/// wraps the receiver, the trigger and the possibly null point without taking ownership,
		/// then dispatches virtually.
		/// </summary>
		static void n_OnAutoFocusStart_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_Landroid_graphics_PointF_ (nint jnienv, nint native__this, nint native_trigger, nint native_point)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Markers.DefaultAutoFocusMarker> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var trigger = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Markers.AutoFocusTrigger> (native_trigger, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var point = global::Java.Lang.Object.GetObject<Android.Graphics.PointF> (native_point, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnAutoFocusStart (trigger, point);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.markers']/class[@name='DefaultAutoFocusMarker']/method[@name='onAutoFocusStart' and count(parameter)=2 and parameter[1][@type='com.telvavo.cameraview.markers.AutoFocusTrigger'] and parameter[2][@type='android.graphics.PointF']]"
		[global::Android.Runtime.Register ("onAutoFocusStart", "(Lcom/telvavo/cameraview/markers/AutoFocusTrigger;Landroid/graphics/PointF;)V", "GetOnAutoFocusStart_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_Landroid_graphics_PointF_Handler")]
		public virtual unsafe void OnAutoFocusStart (global::Com.Telvavo.Cameraview.Markers.AutoFocusTrigger? trigger, global::Android.Graphics.PointF? point)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue ((trigger == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) trigger).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue ((point == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) point).Handle);
				// As with the other wrappers, a null trigger or point is sent as a zero handle
				// rather than rejected in managed code.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onAutoFocusStart.(Lcom/telvavo/cameraview/markers/AutoFocusTrigger;Landroid/graphics/PointF;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (trigger);
				global::System.GC.KeepAlive (point);
			}
		}

		/// <summary>
		/// Every constructor call, method invocation and class handle in this type resolves through
		/// this table, which is tied to the Java class name.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/telvavo/cameraview/markers/DefaultAutoFocusMarker", typeof (DefaultAutoFocusMarker));
	}
}
