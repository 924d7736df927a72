/*
 * Wraps a Java gesture parser object so managed code can read five gesture-to-action mappings as
 * GestureAction objects. The constructor creates the Java object from a TypedArray. Each property
 * getter forwards over JNI to the matching Java getter and wraps whatever object comes back. Each
 * getter is paired with a static n_ callback and a lazily built delegate, so Java can reach an
 * override in a managed subclass. Every call resolves through the shared _members table tied to
 * the Java class name.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Gesture {

	/// <summary>
	/// DoNotGenerateAcw=true means no Java callable wrapper is produced for this type, because the
	/// Java class already exists.
	/// </summary>
	[global::Android.Runtime.Register ("com/telvavo/cameraview/gesture/GestureParser", DoNotGenerateAcw=true)]
	public class GestureParser : global::Java.Lang.Object {
		/// <summary>
		/// Binds this managed type to the Java class by name, and each constructor and method
		/// lookup below resolves through it. JniPeerMembers caches the JNI IDs it finds, so
		/// repeated calls skip the lookup.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/gesture/GestureParser", typeof (GestureParser));

		internal static IntPtr class_ref {
			// Raw JNI handle of the Java class, read from the same peer table.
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
			// Works with ThresholdType to tell the runtime which Java class this binding stands
			// for. A call made from a managed subclass can then reach this Java class's method
			// instead of looping back into the subclass override.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this to wrap a Java instance that already exists. The transfer value
		/// says whether the wrapper takes over the passed reference.
		/// </summary>
		protected GestureParser (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "(Landroid/content/res/TypedArray;)V", "")]
		public unsafe GestureParser (global::Android.Content.Res.TypedArray? array)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The handle can already be set when Java created the object first and the runtime is
			// now building its managed peer. In that case a second Java object must not be
			// created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null array is passed to Java as a null reference (IntPtr.Zero).
				__args [0] = new JniArgumentValue ((array == null) ? IntPtr.Zero : ((global::Java.Lang.Object) array).Handle);
				// StartCreateInstance creates the Java object for the actual runtime type, which
				// may be a managed subclass. FinishCreateInstance completes construction only
				// after SetHandle has tied the new handle to this wrapper, so these three calls
				// must stay in this order.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/res/TypedArray;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/res/TypedArray;)V", this, __args);
			} finally {
				// Keeps the array wrapper reachable until the JNI calls finish, since Java only
				// received its raw handle.
				global::System.GC.KeepAlive (array);
			}
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed getHorizontalScrollAction callback; it stays
		/// null until the runtime first asks for it.
		/// </summary>
		static Delegate? cb_getHorizontalScrollAction;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on HorizontalScrollAction names this method. The runtime calls it
		/// when registering natives for a managed subclass, and the delegate is built only once.
		/// JNINativeWrapper wraps the callback so that a managed exception is handed to Java
		/// instead of escaping across the native boundary.
		/// </summary>
		static Delegate GetGetHorizontalScrollActionHandler ()
		{
			if (cb_getHorizontalScrollAction == null)
				cb_getHorizontalScrollAction = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetHorizontalScrollAction);
			return cb_getHorizontalScrollAction;
		}

		/// <summary>
		/// Java enters here, and GetObject finds the managed peer for the Java this without taking
		/// ownership of that borrowed reference. It then reads the property, which may be
		/// overridden, and returns a new local reference, or IntPtr.Zero when the result is null.
		/// </summary>
		static IntPtr n_GetHorizontalScrollAction (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Telvavo.Cameraview.Gesture.GestureParser __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.HorizontalScrollAction);
		}
#pragma warning restore 0169

		/// <summary>
		/// The Java getter runs on every read, and nothing is cached on the managed side.
		/// </summary>
		public virtual unsafe global::Com.Telvavo.Cameraview.Gesture.GestureAction? HorizontalScrollAction {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='GestureParser']/method[@name='getHorizontalScrollAction' and count(parameter)=0]"
			[Register ("getHorizontalScrollAction", "()Lcom/telvavo/cameraview/gesture/GestureAction;", "GetGetHorizontalScrollActionHandler")]
			get {
				const string __id = "getHorizontalScrollAction.()Lcom/telvavo/cameraview/gesture/GestureAction;";
				// The getter takes no arguments, so the argument pointer is null.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef makes the wrapper own and release the returned local reference.
				// A null Java result becomes null, which is why the property type is nullable.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureAction> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getLongTapAction;
#pragma warning disable 0169
		/// <summary>
		/// Builds the getLongTapAction callback delegate once, in the same way as the horizontal
		/// scroll handler.
		/// </summary>
		static Delegate GetGetLongTapActionHandler ()
		{
			if (cb_getLongTapAction == null)
				cb_getLongTapAction = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetLongTapAction);
			return cb_getLongTapAction;
		}

		static IntPtr n_GetLongTapAction (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Telvavo.Cameraview.Gesture.GestureParser __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.LongTapAction);
		}
#pragma warning restore 0169

		/// <summary>
		/// Follows the same JNI call and reference-ownership rules as HorizontalScrollAction.
		/// </summary>
		public virtual unsafe global::Com.Telvavo.Cameraview.Gesture.GestureAction? LongTapAction {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='GestureParser']/method[@name='getLongTapAction' and count(parameter)=0]"
			[Register ("getLongTapAction", "()Lcom/telvavo/cameraview/gesture/GestureAction;", "GetGetLongTapActionHandler")]
			get {
				const string __id = "getLongTapAction.()Lcom/telvavo/cameraview/gesture/GestureAction;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureAction> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getPinchAction;
#pragma warning disable 0169
		static Delegate GetGetPinchActionHandler ()
		{
			if (cb_getPinchAction == null)
				cb_getPinchAction = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetPinchAction);
			return cb_getPinchAction;
		}

		static IntPtr n_GetPinchAction (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Telvavo.Cameraview.Gesture.GestureParser __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.PinchAction);
		}
#pragma warning restore 0169

		/// <summary>
		/// Same pattern for the pinch mapping: a virtual Java call whose local-reference result is
		/// wrapped, and which yields null for a Java null.
		/// </summary>
		public virtual unsafe global::Com.Telvavo.Cameraview.Gesture.GestureAction? PinchAction {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='GestureParser']/method[@name='getPinchAction' and count(parameter)=0]"
			[Register ("getPinchAction", "()Lcom/telvavo/cameraview/gesture/GestureAction;", "GetGetPinchActionHandler")]
			get {
				const string __id = "getPinchAction.()Lcom/telvavo/cameraview/gesture/GestureAction;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureAction> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getTapAction;
#pragma warning disable 0169
		static Delegate GetGetTapActionHandler ()
		{
			if (cb_getTapAction == null)
				cb_getTapAction = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetTapAction);
			return cb_getTapAction;
		}

		static IntPtr n_GetTapAction (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Telvavo.Cameraview.Gesture.GestureParser __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.TapAction);
		}
#pragma warning restore 0169

		/// <summary>
		/// Same pattern for the tap mapping.
		/// </summary>
		public virtual unsafe global::Com.Telvavo.Cameraview.Gesture.GestureAction? TapAction {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='GestureParser']/method[@name='getTapAction' and count(parameter)=0]"
			[Register ("getTapAction", "()Lcom/telvavo/cameraview/gesture/GestureAction;", "GetGetTapActionHandler")]
			get {
				const string __id = "getTapAction.()Lcom/telvavo/cameraview/gesture/GestureAction;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureAction> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getVerticalScrollAction;
#pragma warning disable 0169
		static Delegate GetGetVerticalScrollActionHandler ()
		{
			if (cb_getVerticalScrollAction == null)
				cb_getVerticalScrollAction = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetVerticalScrollAction);
			return cb_getVerticalScrollAction;
		}

		static IntPtr n_GetVerticalScrollAction (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Telvavo.Cameraview.Gesture.GestureParser __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.VerticalScrollAction);
		}
#pragma warning restore 0169

		/// <summary>
		/// Last of the five mappings, with the same dispatch and ownership rules as
		/// HorizontalScrollAction.
		/// </summary>
		public virtual unsafe global::Com.Telvavo.Cameraview.Gesture.GestureAction? VerticalScrollAction {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.gesture']/class[@name='GestureParser']/method[@name='getVerticalScrollAction' and count(parameter)=0]"
			[Register ("getVerticalScrollAction", "()Lcom/telvavo/cameraview/gesture/GestureAction;", "GetGetVerticalScrollActionHandler")]
			get {
				const string __id = "getVerticalScrollAction.()Lcom/telvavo/cameraview/gesture/GestureAction;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Gesture.GestureAction> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

	}
}
