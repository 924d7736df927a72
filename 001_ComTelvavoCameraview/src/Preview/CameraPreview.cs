/*
 * Binds an abstract Java camera preview, built from a context and a parent view group, and its
 * three-method surface callback interface to managed types. Calls from managed code go through the
 * type's member cache. Virtual members dispatch to the Java object's most derived implementation,
 * while the non-virtual getters and the callback setter always run the Java base code. Each
 * virtual member also has a cached delegate and a static n_ method, so Java can reach a managed
 * override. The surface callback follows the same split: ISurfaceCallbackInvoker calls a Java
 * callback, and its n_ methods let Java notify a managed one. CameraPreviewInvoker supplies the
 * abstract output getter for Java-created previews.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Preview {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.preview']/class[@name='CameraPreview']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/preview/CameraPreview", DoNotGenerateAcw=true)]
	public abstract partial class CameraPreview : global::Java.Lang.Object {
		// Metadata.xml XPath interface reference: path="/api/package[@name='com.telvavo.cameraview.preview']/interface[@name='CameraPreview.SurfaceCallback']"
		[Register ("com/telvavo/cameraview/preview/CameraPreview$SurfaceCallback", "", "Com.Telvavo.Cameraview.Preview.CameraPreview/ISurfaceCallbackInvoker")]
		public interface ISurfaceCallback : IJavaObject, IJavaPeerable {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.preview']/interface[@name='CameraPreview.SurfaceCallback']/method[@name='onSurfaceAvailable' and count(parameter)=0]"
			[Register ("onSurfaceAvailable", "()V", "GetOnSurfaceAvailableHandler:Com.Telvavo.Cameraview.Preview.CameraPreview/ISurfaceCallbackInvoker, Com.TelvaVo.CameraView")]
			void OnSurfaceAvailable ();

			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.preview']/interface[@name='CameraPreview.SurfaceCallback']/method[@name='onSurfaceChanged' and count(parameter)=0]"
			[Register ("onSurfaceChanged", "()V", "GetOnSurfaceChangedHandler:Com.Telvavo.Cameraview.Preview.CameraPreview/ISurfaceCallbackInvoker, Com.TelvaVo.CameraView")]
			void OnSurfaceChanged ();

			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.preview']/interface[@name='CameraPreview.SurfaceCallback']/method[@name='onSurfaceDestroyed' and count(parameter)=0]"
			[Register ("onSurfaceDestroyed", "()V", "GetOnSurfaceDestroyedHandler:Com.Telvavo.Cameraview.Preview.CameraPreview/ISurfaceCallbackInvoker, Com.TelvaVo.CameraView")]
			void OnSurfaceDestroyed ();
		}

		[global::Android.Runtime.Register ("com/telvavo/cameraview/preview/CameraPreview$SurfaceCallback", DoNotGenerateAcw=true)]
		internal partial class ISurfaceCallbackInvoker : global::Java.Lang.Object, global::Com.Telvavo.Cameraview.Preview.CameraPreview.ISurfaceCallback {
			/// <summary>
			/// Binds this invoker to the Java callback interface once per type; java_class_ref
			/// exposes its class handle for the instance check in Validate.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/preview/CameraPreview$SurfaceCallback", typeof (ISurfaceCallbackInvoker));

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
				// Answers with the wrapped instance's own class, cached below, so method IDs
				// resolve against the class that implements the callback.
				get { return class_ref; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Owned global reference that is nonzero from construction until Dispose clears it.
			/// </summary>
			IntPtr class_ref;

			public static new global::Com.Telvavo.Cameraview.Preview.CameraPreview.ISurfaceCallback? GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Preview.CameraPreview.ISurfaceCallback> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				// Validate runs inside the base-constructor call, so an object that does not
				// implement the callback interface is rejected with InvalidCastException before
				// any wrapper state exists.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.telvavo.cameraview.preview.CameraPreview.SurfaceCallback"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// Deleting only when nonzero and then zeroing means a second Dispose leaves the
				// already freed reference alone.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public ISurfaceCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// The local class reference is promoted to a global one and the local reference is
				// freed right away, so the current frame's local reference table does not keep it.
				IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate? cb_onSurfaceAvailable;
			#pragma warning disable 0169
			static Delegate GetOnSurfaceAvailableHandler ()
			{
				// Built on first use and cached, so every registration of onSurfaceAvailable
				// reuses one delegate.
				if (cb_onSurfaceAvailable == null)
					cb_onSurfaceAvailable = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnSurfaceAvailable);
				return cb_onSurfaceAvailable;
			}

			static void n_OnSurfaceAvailable (IntPtr jnienv, IntPtr native__this)
			{
				// Looks up the managed callback peer for the Java receiver without taking
				// ownership of the caller's handle, then forwards the notification.
				var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Preview.CameraPreview.ISurfaceCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.OnSurfaceAvailable ();
			}
			#pragma warning restore 0169

			IntPtr id_onSurfaceAvailable;
			public unsafe void OnSurfaceAvailable ()
			{
				// Resolved once per wrapper; later calls skip the lookup and use the cached ID.
				if (id_onSurfaceAvailable == IntPtr.Zero)
					id_onSurfaceAvailable = JNIEnv.GetMethodID (class_ref, "onSurfaceAvailable", "()V");
				// The method takes no arguments, so the overload without an argument array is
				// used.
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onSurfaceAvailable);
			}

			static Delegate? cb_onSurfaceChanged;
			#pragma warning disable 0169
			static Delegate GetOnSurfaceChangedHandler ()
			{
				if (cb_onSurfaceChanged == null)
					cb_onSurfaceChanged = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnSurfaceChanged);
				return cb_onSurfaceChanged;
			}

			static void n_OnSurfaceChanged (IntPtr jnienv, IntPtr native__this)
			{
				// Same forwarding as for onSurfaceAvailable, here for the surface-change
				// notification.
				var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Preview.CameraPreview.ISurfaceCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.OnSurfaceChanged ();
			}
			#pragma warning restore 0169

			IntPtr id_onSurfaceChanged;
			public unsafe void OnSurfaceChanged ()
			{
				// Looked up against the instance's cached class on the first call only.
				if (id_onSurfaceChanged == IntPtr.Zero)
					id_onSurfaceChanged = JNIEnv.GetMethodID (class_ref, "onSurfaceChanged", "()V");
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onSurfaceChanged);
			}

			static Delegate? cb_onSurfaceDestroyed;
			#pragma warning disable 0169
			static Delegate GetOnSurfaceDestroyedHandler ()
			{
				if (cb_onSurfaceDestroyed == null)
					cb_onSurfaceDestroyed = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnSurfaceDestroyed);
				return cb_onSurfaceDestroyed;
			}

			static void n_OnSurfaceDestroyed (IntPtr jnienv, IntPtr native__this)
			{
				// Forwards the destroy notification to the managed callback found for the Java
				// receiver.
				var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Preview.CameraPreview.ISurfaceCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.OnSurfaceDestroyed ();
			}
			#pragma warning restore 0169

			IntPtr id_onSurfaceDestroyed;
			public unsafe void OnSurfaceDestroyed ()
			{
				// Cached per instance against class_ref, like the other two method IDs.
				if (id_onSurfaceDestroyed == IntPtr.Zero)
					id_onSurfaceDestroyed = JNIEnv.GetMethodID (class_ref, "onSurfaceDestroyed", "()V");
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onSurfaceDestroyed);
			}
		}

		/// <summary>
		/// Member cache for the abstract Java preview class; every instance call below resolves its
		/// method ID through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/preview/CameraPreview", typeof (global::Com.Telvavo.Cameraview.Preview.CameraPreview));

		/// <summary>
		/// Hides the inherited class_ref with the static preview class handle, which does not
		/// depend on any instance.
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
			// Unlike the callback invoker, this class reports the static preview class as its
			// threshold class, not the instance's runtime class.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when an existing Java preview is wrapped; the transfer mode says who owns the
		/// reference.
		/// </summary>
		protected CameraPreview (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.preview']/class[@name='CameraPreview']/constructor[@name='CameraPreview' and count(parameter)=2]"
		[Register (".ctor", "(Landroid/content/Context;Landroid/view/ViewGroup;)V", "")]
		public unsafe CameraPreview (global::Android.Content.Context? context, global::Android.Views.ViewGroup? parent) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Landroid/content/Context;Landroid/view/ViewGroup;)V";

			// Skips creation when a Java object is already attached, for example when the Java
			// side constructed this managed peer itself.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : context.Handle);
				__args [1] = new JniArgumentValue ((parent == null) ? IntPtr.Zero : parent.Handle);
				// Chooses the Java class from the runtime managed type, so a managed subclass maps
				// to its own Java class; SetHandle then takes over the returned local reference.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes construction with the same context and parent arguments once this peer
				// owns the handle.
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Keeps context and parent alive until the Java constructor has consumed their
				// handles, even if the caller drops them.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (parent);
			}
		}

		static Delegate? cb_getView;
		#pragma warning disable 0169
		static Delegate GetViewHandler ()
		{
			// Lazily created delegate that lets a Java call to getView reach a managed override of
			// View.
			if (cb_getView == null)
				cb_getView = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_View);
			return cb_getView;
		}

		static IntPtr n_View (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Preview.CameraPreview> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The returned view goes back to Java as a fresh local reference owned by the caller.
			return JNIEnv.ToLocalJniHandle (__this.View);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.preview']/class[@name='CameraPreview']/method[@name='getView' and count(parameter)=0]"
		public virtual unsafe global::Android.Views.View? View {
			[Register ("getView", "()Landroid/view/View;", "GetViewHandler")]
			get {
				const string __id = "getView.()Landroid/view/View;";
				// Virtual invocation, so a Java subclass's getView runs; when a managed subclass
				// overrides View, this base getter is not used.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef: the wrapper takes over the local reference returned by the
				// call and releases it.
				return global::Java.Lang.Object.GetObject<global::Android.Views.View> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getOutput;
		#pragma warning disable 0169
		static Delegate GetOutputHandler ()
		{
			if (cb_getOutput == null)
				cb_getOutput = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Output);
			return cb_getOutput;
		}

		static IntPtr n_Output (IntPtr jnienv, IntPtr native__this)
		{
			// Reads the abstract Output through the managed implementation and returns it to Java
			// as a new local reference.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Preview.CameraPreview> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Output);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.preview']/class[@name='CameraPreview']/method[@name='getOutput' and count(parameter)=0]"
		public abstract global::Java.Lang.Object? Output {
			// Has no body: a managed subclass must supply it, and CameraPreviewInvoker does so for
			// Java-created instances.
			[Register ("getOutput", "()Ljava/lang/Object;", "GetOutputHandler")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.preview']/class[@name='CameraPreview']/method[@name='isReady' and count(parameter)=0]"
		public unsafe bool IsReady {
			[Register ("isReady", "()Z", "")]
			get {
				const string __id = "isReady.()Z";
				// Nonvirtual, so the Java base isReady runs even on subclasses; no arguments are
				// passed.
				var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.preview']/class[@name='CameraPreview']/method[@name='setSurfaceCallback' and count(parameter)=1]"
		[Register ("setSurfaceCallback", "(Lcom/telvavo/cameraview/preview/CameraPreview$SurfaceCallback;)V", "")]
		public unsafe void SetSurfaceCallback (global::Com.Telvavo.Cameraview.Preview.CameraPreview.ISurfaceCallback? callback)
		{
			const string __id = "setSurfaceCallback.(Lcom/telvavo/cameraview/preview/CameraPreview$SurfaceCallback;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null callback is passed as a zero handle, which Java sees as null.
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : callback.Handle);
				// Nonvirtual call: a Java subclass override of setSurfaceCallback is not reached
				// through this path.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the callback wrapper reachable until Java has received its handle.
				global::System.GC.KeepAlive (callback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.preview']/class[@name='CameraPreview']/method[@name='getSurfaceSize' and count(parameter)=0]"
		public unsafe global::Com.Telvavo.Cameraview.Size.Size? SurfaceSize {
			[Register ("getSurfaceSize", "()Lcom/telvavo/cameraview/size/Size;", "")]
			get {
				const string __id = "getSurfaceSize.()Lcom/telvavo/cameraview/size/Size;";
				// Calls the Java base getSurfaceSize nonvirtually, ignoring any subclass override.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Wraps the returned size and owns its local reference; a null Java result becomes
				// a null managed value.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.Size> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_setStreamSize_II;
		#pragma warning disable 0169
		static Delegate GetSetStreamSize_IIHandler ()
		{
			// Cached delegate for setStreamSize, built on the first request and reused afterwards.
			if (cb_setStreamSize_II == null)
				cb_setStreamSize_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_SetStreamSize_II);
			return cb_setStreamSize_II;
		}

		static void n_SetStreamSize_II (IntPtr jnienv, IntPtr native__this, int width, int height)
		{
			// Width and height arrive as plain Java ints and are forwarded unchanged to the
			// managed method, e.g. 1280 and 720 stay 1280 and 720.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Preview.CameraPreview> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetStreamSize (width, height);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.preview']/class[@name='CameraPreview']/method[@name='setStreamSize' and count(parameter)=2]"
		[Register ("setStreamSize", "(II)V", "GetSetStreamSize_IIHandler")]
		public virtual unsafe void SetStreamSize (int width, int height)
		{
			const string __id = "setStreamSize.(II)V";
			// Both ints go by value, so no handles or keep-alive calls are needed here.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (width);
			__args [1] = new JniArgumentValue (height);
			// Virtual call, so the Java object's most derived setStreamSize receives the size.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		static Delegate? cb_onResume;
		#pragma warning disable 0169
		static Delegate GetOnResumeHandler ()
		{
			// Created once and reused, so Java lifecycle calls can reach a managed OnResume
			// override.
			if (cb_onResume == null)
				cb_onResume = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnResume);
			return cb_onResume;
		}

		static void n_OnResume (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed preview and runs its OnResume; a managed override replaces the
			// Java base behaviour unless it calls base.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Preview.CameraPreview> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnResume ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.preview']/class[@name='CameraPreview']/method[@name='onResume' and count(parameter)=0]"
		[Register ("onResume", "()V", "GetOnResumeHandler")]
		public virtual unsafe void OnResume ()
		{
			const string __id = "onResume.()V";
			// Virtual call to the Java onResume of the wrapped object.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		static Delegate? cb_onPause;
		#pragma warning disable 0169
		static Delegate GetOnPauseHandler ()
		{
			// Same lazy caching as the resume handler, for onPause.
			if (cb_onPause == null)
				cb_onPause = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnPause);
			return cb_onPause;
		}

		static void n_OnPause (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Preview.CameraPreview> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnPause ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.preview']/class[@name='CameraPreview']/method[@name='onPause' and count(parameter)=0]"
		[Register ("onPause", "()V", "GetOnPauseHandler")]
		public virtual unsafe void OnPause ()
		{
			const string __id = "onPause.()V";
			// Virtual call to the Java onPause of the wrapped object.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		static Delegate? cb_onDestroy;
		#pragma warning disable 0169
		static Delegate GetOnDestroyHandler ()
		{
			if (cb_onDestroy == null)
				cb_onDestroy = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnDestroy);
			return cb_onDestroy;
		}

		static void n_OnDestroy (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed preview for the Java receiver and runs its OnDestroy.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Preview.CameraPreview> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnDestroy ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.preview']/class[@name='CameraPreview']/method[@name='onDestroy' and count(parameter)=0]"
		[Register ("onDestroy", "()V", "GetOnDestroyHandler")]
		public virtual unsafe void OnDestroy ()
		{
			const string __id = "onDestroy.()V";
			// Virtual call to the Java onDestroy; it does not dispose this managed wrapper.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}
	}

	[global::Android.Runtime.Register ("com/telvavo/cameraview/preview/CameraPreview", DoNotGenerateAcw=true)]
	internal partial class CameraPreviewInvoker : global::Com.Telvavo.Cameraview.Preview.CameraPreview {
		/// <summary>
		/// Gives the abstract preview a concrete managed type for Java previews whose subclass has
		/// no managed binding; the caller's transfer mode decides ownership.
		/// </summary>
		public CameraPreviewInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Member cache keyed to this invoker type, separate from the abstract class's cache.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/preview/CameraPreview", typeof (CameraPreviewInvoker));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.preview']/class[@name='CameraPreview']/method[@name='getOutput' and count(parameter)=0]"
		public override unsafe global::Java.Lang.Object? Output {
			[Register ("getOutput", "()Ljava/lang/Object;", "GetOutputHandler")]
			get {
				const string __id = "getOutput.()Ljava/lang/Object;";
				// Virtual dispatch reaches the Java subclass's getOutput implementation.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The result is typed only as java.lang.Object, so a caller that needs a specific
				// type must convert it.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}

}
