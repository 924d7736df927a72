/*
 * Binds the Java frame-pool classes. FrameManager is abstract: it exposes the pool size and a
 * virtual release, and FrameManagerInvoker is a concrete class that can wrap its Java instances.
 * ByteBufferFrameManager adds a constructor that creates the Java object from a pool size and an
 * IBufferCallback, plus an overridable OnBufferUnused that passes byte arrays both ways. Java
 * calls into managed overrides arrive through static n_ methods, which look up the managed peer
 * and forward. Outgoing calls use the per-class _members tables keyed by name and signature.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Frame {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.frame']/class[@name='FrameManager']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/frame/FrameManager", DoNotGenerateAcw=true)]
	public abstract partial class FrameManager : global::Java.Lang.Object {
		/// <summary>
		/// Caches FrameManager method IDs keyed by the __id strings, shared by all instances.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/frame/FrameManager", typeof (global::Com.Telvavo.Cameraview.Frame.FrameManager));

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
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java handle; transfer decides ownership of the reference.
		/// </summary>
		protected FrameManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.frame']/class[@name='FrameManager']/method[@name='getPoolSize' and count(parameter)=0]"
		public unsafe int PoolSize {
			[Register ("getPoolSize", "()I", "")]
			get {
				const string __id = "getPoolSize.()I";
				// The nonvirtual call runs FrameManager's own getPoolSize and returns its int
				// unchanged.
				var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Kept in a static field so the delegate for release stays reachable while Java may call
		/// it.
		/// </summary>
		static Delegate? cb_release;
		#pragma warning disable 0169
		static Delegate GetReleaseHandler ()
		{
			if (cb_release == null)
				cb_release = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Release);
			return cb_release;
		}

		/// <summary>
		/// Entry point for a Java call to release; DoNotTransfer leaves the caller's this reference
		/// alone, and the call is forwarded to the managed Release.
		/// </summary>
		static void n_Release (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Frame.FrameManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Release ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.frame']/class[@name='FrameManager']/method[@name='release' and count(parameter)=0]"
		[Register ("release", "()V", "GetReleaseHandler")]
		public virtual unsafe void Release ()
		{
			const string __id = "release.()V";
			// Calls release through the virtual path, unlike PoolSize, so an override of release
			// in the Java class can take part.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}
	}

	[global::Android.Runtime.Register ("com/telvavo/cameraview/frame/FrameManager", DoNotGenerateAcw=true)]
	internal partial class FrameManagerInvoker : global::Com.Telvavo.Cameraview.Frame.FrameManager {
		/// <summary>
		/// Concrete subclass that can wrap a Java FrameManager handle, since FrameManager itself
		/// cannot be instantiated. It adds only its own peer information.
		/// </summary>
		public FrameManagerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Separate member table keyed to the invoker type, used in place of FrameManager's table
		/// for this wrapper.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/frame/FrameManager", typeof (FrameManagerInvoker));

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
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.frame']/class[@name='ByteBufferFrameManager']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/frame/ByteBufferFrameManager", DoNotGenerateAcw=true)]
	public partial class ByteBufferFrameManager : global::Com.Telvavo.Cameraview.Frame.FrameManager {
		// Metadata.xml XPath interface reference: path="/api/package[@name='com.telvavo.cameraview.frame']/interface[@name='ByteBufferFrameManager.BufferCallback']"
		[Register ("com/telvavo/cameraview/frame/ByteBufferFrameManager$BufferCallback", "", "Com.Telvavo.Cameraview.Frame.ByteBufferFrameManager/IBufferCallbackInvoker")]
		public interface IBufferCallback : IJavaObject, IJavaPeerable {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.frame']/interface[@name='ByteBufferFrameManager.BufferCallback']/method[@name='onBufferAvailable' and count(parameter)=1]"
			[Register ("onBufferAvailable", "([B)V", "GetOnBufferAvailable_arrayBHandler:Com.Telvavo.Cameraview.Frame.ByteBufferFrameManager/IBufferCallbackInvoker, Com.TelvaVo.CameraView")]
			void OnBufferAvailable (byte[]? buffer);
		}

		[global::Android.Runtime.Register ("com/telvavo/cameraview/frame/ByteBufferFrameManager$BufferCallback", DoNotGenerateAcw=true)]
		internal partial class IBufferCallbackInvoker : global::Java.Lang.Object, global::Com.Telvavo.Cameraview.Frame.ByteBufferFrameManager.IBufferCallback {
			/// <summary>
			/// Binds the callback interface name to this wrapper. Validate reads java_class_ref
			/// from it, while calls go through class_ref.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/frame/ByteBufferFrameManager$BufferCallback", typeof (IBufferCallbackInvoker));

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
				get { return class_ref; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Global reference to the wrapped callback's runtime class, held from the constructor
			/// until Dispose.
			/// </summary>
			IntPtr class_ref;

			public static new global::Com.Telvavo.Cameraview.Frame.ByteBufferFrameManager.IBufferCallback? GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Frame.ByteBufferFrameManager.IBufferCallback> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				// Rejects a handle whose object does not implement BufferCallback with
				// InvalidCastException, before the base constructor takes it over.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.telvavo.cameraview.frame.ByteBufferFrameManager.BufferCallback"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// Frees the class reference once; the reset makes a repeated Dispose skip this
				// step before the base class releases the object.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IBufferCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// The local class reference is promoted to a global one so it outlives this JNI
				// frame, and the local reference is then deleted at once.
				IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate? cb_onBufferAvailable_arrayB;
			#pragma warning disable 0169
			/// <summary>
			/// Creates the marshaling delegate for onBufferAvailable on first request and reuses it
			/// afterwards.
			/// </summary>
			static Delegate GetOnBufferAvailable_arrayBHandler ()
			{
				if (cb_onBufferAvailable_arrayB == null)
					cb_onBufferAvailable_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnBufferAvailable_arrayB);
				return cb_onBufferAvailable_arrayB;
			}

			static void n_OnBufferAvailable_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_buffer)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Frame.ByteBufferFrameManager.IBufferCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The managed callback receives a copy of the Java byte array; writes to buffer
				// are not seen by Java through this path.
				var buffer = (byte[]) JNIEnv.GetArray (native_buffer, JniHandleOwnership.DoNotTransfer, typeof (byte));
				__this.OnBufferAvailable (buffer);
			}
			#pragma warning restore 0169

			IntPtr id_onBufferAvailable_arrayB;
			/// <summary>
			/// Resolves onBufferAvailable([B)V once per instance, then sends a new Java copy of
			/// buffer; Java changes to that copy do not reach the managed array. A null buffer is
			/// sent as a null array.
			/// </summary>
			public unsafe void OnBufferAvailable (byte[]? buffer)
			{
				if (id_onBufferAvailable_arrayB == IntPtr.Zero)
					id_onBufferAvailable_arrayB = JNIEnv.GetMethodID (class_ref, "onBufferAvailable", "([B)V");
				IntPtr native_buffer = JNIEnv.NewArray (buffer);
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_buffer);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onBufferAvailable_arrayB, __args);
			}
		}

		/// <summary>
		/// Caches ByteBufferFrameManager method IDs and the constructor ID keyed by signature.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/frame/ByteBufferFrameManager", typeof (global::Com.Telvavo.Cameraview.Frame.ByteBufferFrameManager));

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
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java ByteBufferFrameManager handle without creating a new object.
		/// </summary>
		protected ByteBufferFrameManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.frame']/class[@name='ByteBufferFrameManager']/constructor[@name='ByteBufferFrameManager' and count(parameter)=2]"
		[Register (".ctor", "(ILcom/telvavo/cameraview/frame/ByteBufferFrameManager$BufferCallback;)V", "")]
		public unsafe ByteBufferFrameManager (int poolSize, global::Com.Telvavo.Cameraview.Frame.ByteBufferFrameManager.IBufferCallback? callback) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(ILcom/telvavo/cameraview/frame/ByteBufferFrameManager$BufferCallback;)V";

			// When a handle is already set, this managed instance is already bound to a Java
			// object, so the body returns instead of creating a second one.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The arguments follow the (I, BufferCallback) signature: poolSize as a jint, then
				// the callback's handle, or a null reference when callback is null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (poolSize);
				__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : callback.Handle);
				// Creates the Java object for this instance's runtime type, which may be a managed
				// subclass rather than ByteBufferFrameManager itself.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				// Takes over the returned local reference so the managed instance is bound to the
				// new Java object before creation finishes; this step must stay between the two
				// create calls.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Keeps the callback wrapper reachable until the Java constructor has used its
				// handle, so the garbage collector cannot collect it while the call is in
				// progress.
				global::System.GC.KeepAlive (callback);
			}
		}

		static Delegate? cb_onBufferUnused_arrayB;
		#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate for onBufferUnused once; a managed subclass that overrides
		/// OnBufferUnused is reached through it.
		/// </summary>
		static Delegate GetOnBufferUnused_arrayBHandler ()
		{
			if (cb_onBufferUnused_arrayB == null)
				cb_onBufferUnused_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnBufferUnused_arrayB);
			return cb_onBufferUnused_arrayB;
		}

		static void n_OnBufferUnused_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_buffer)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Frame.ByteBufferFrameManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed override receives a copy of the Java array; changes it makes are not
			// written back to the Java array.
			var buffer = (byte[]) JNIEnv.GetArray (native_buffer, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.OnBufferUnused (buffer);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.frame']/class[@name='ByteBufferFrameManager']/method[@name='onBufferUnused' and count(parameter)=1]"
		[Register ("onBufferUnused", "([B)V", "GetOnBufferUnused_arrayBHandler")]
		public virtual unsafe void OnBufferUnused (byte[]? buffer)
		{
			const string __id = "onBufferUnused.([B)V";
			IntPtr native_buffer = JNIEnv.NewArray (buffer);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_buffer);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// A null buffer produced a null array with no local reference, so there is nothing
				// to copy back or delete.
				if (buffer != null) {
					JNIEnv.CopyArray (native_buffer, buffer);
					JNIEnv.DeleteLocalRef (native_buffer);
				}
			}
		}
	}

}
