/*
 * Exposes the Java SurfaceView subclass com/garviro/trotter/CamPreview to C#, and lets Java call
 * back into C# overrides of its methods. Outbound, each method packs its arguments into a stack
 * buffer of JniArgumentValue, or passes null when there are none, and invokes the Java method of
 * the same name through the shared static _members table. Inbound, each Register attribute names a
 * handler getter that builds a delegate to an n_ method once and caches it. That n_ method finds
 * the managed peer and calls the virtual C# method, so a C# subclass override runs when Java
 * calls. A constructor must create or bind the Java object first, because every call goes through
 * Handle.
 */
using System;
using Java.Interop;

#pragma warning disable 1591

namespace Com.Garviro.Trotter {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.garviro.trotter']/class[@name='CamPreview']"
	[global::Android.Runtime.Register ("com/garviro/trotter/CamPreview", DoNotGenerateAcw=true)]
	public class CamPreview : global::Android.Views.SurfaceView, global::Android.Views.ISurfaceHolderCallback {
		/// <summary>
		/// Hides the base class_ref. It returns the JNI class handle for
		/// com/garviro/trotter/CamPreview, not for SurfaceView.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				// Resolved through _members on each access rather than cached separately, so it is
				// always the same class handle that every JNI call in this class uses.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning the shared static table makes base-class helpers look up members on
		/// CamPreview's Java class, not on SurfaceView's.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Both threshold members report CamPreview's own Java class and managed type, taken from
		/// _members, for the Java.Lang.Object base to compare against an instance's actual type.
		/// </summary>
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
		/// One table per type that caches the Java class lookup and the method IDs, keyed by
		/// "name.signature" strings. Every call below goes through it, so the JNI class name here
		/// must match the Register attribute on the class.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/garviro/trotter/CamPreview", typeof (CamPreview));

		/// <summary>
		/// Wraps a Java object that already exists, for example one handed to C# through GetObject.
		/// transfer says whether this wrapper takes over the given reference.
		/// </summary>
		protected CamPreview (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garviro.trotter']/class[@name='CamPreview']/constructor[@name='CamPreview' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe CamPreview (global::Android.Content.Context p0) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// The base call leaves no handle. A nonzero Handle here means a derived constructor or
			// the runtime has already bound this wrapper to a Java object, and creating a second
			// object would leave the first one unbound.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null Context is passed to Java as null; otherwise only the underlying handle
				// is passed.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// GetType() is passed so that a C# subclass gets its own Java class instantiated
				// rather than plain CamPreview. The object is allocated here, but the Java
				// constructor runs only in FinishCreateInstance.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args);
				// The handle has to be set before FinishCreateInstance, because that call runs the
				// constructor on this. TransferLocalRef makes the wrapper take over the local
				// reference returned by the allocation.
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
				// Keeps the managed Context alive until the JNI calls that used its raw handle
				// have finished, even if one of them throws.
				GC.KeepAlive (p0);
			}
		}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garviro.trotter']/class[@name='CamPreview']/constructor[@name='CamPreview' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe CamPreview (global::Android.Content.Context p0, global::Android.Util.IAttributeSet p1) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Same flow as the one-argument constructor, with the AttributeSet passed as a second
			// argument. Either argument may be null.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", GetType (), __args);
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", this, __args);
			} finally {
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for startPreview; it stays null until the runtime first asks for the
		/// handler.
		/// </summary>
		static Delegate? cb_startPreview;
		#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on StartPreview. The runtime asks for it when it
		/// registers native methods for a Java subclass, so the delegate is built once and then
		/// reused.
		/// </summary>
		static Delegate GetStartPreviewHandler ()
		{
			if (cb_startPreview == null)
				cb_startPreview = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_StartPreview);
			return cb_startPreview;
		}

		static void n_StartPreview (IntPtr jnienv, IntPtr native__this)
		{
			// Looks up the managed wrapper for the Java this without taking ownership of the JNI
			// reference, then makes a virtual call so that a C# override of StartPreview runs.
			global::Com.Garviro.Trotter.CamPreview __this = global::Java.Lang.Object.GetObject<global::Com.Garviro.Trotter.CamPreview> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.StartPreview ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garviro.trotter']/class[@name='CamPreview']/method[@name='startPreview' and count(parameter)=0]"
		[global::Android.Runtime.Register ("startPreview", "()V", "GetStartPreviewHandler")]
		public virtual unsafe void StartPreview ()
		{
			// With no arguments, null is passed in place of an argument buffer. The members table
			// chooses virtual or non-virtual dispatch from the instance's runtime type, so an
			// override can call base.StartPreview without looping back into itself.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("startPreview.()V", this, null);
		}

		static Delegate? cb_surfaceChanged_Landroid_view_SurfaceHolder_III;
		#pragma warning disable 0169
		static Delegate GetSurfaceChanged_Landroid_view_SurfaceHolder_IIIHandler ()
		{
			if (cb_surfaceChanged_Landroid_view_SurfaceHolder_III == null)
				cb_surfaceChanged_Landroid_view_SurfaceHolder_III = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIII_V) n_SurfaceChanged_Landroid_view_SurfaceHolder_III);
			return cb_surfaceChanged_Landroid_view_SurfaceHolder_III;
		}

		static void n_SurfaceChanged_Landroid_view_SurfaceHolder_III (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int native_p1, int p2, int p3)
		{
			global::Com.Garviro.Trotter.CamPreview __this = global::Java.Lang.Object.GetObject<global::Com.Garviro.Trotter.CamPreview> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// The SurfaceHolder wrapper is fetched without taking ownership, in the same way as
			// this.
			global::Android.Views.ISurfaceHolder p0 = global::Java.Lang.Object.GetObject<global::Android.Views.ISurfaceHolder> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// The Java int format is cast straight to Android.Graphics.Format, so a value that
			// matches none of the enum's named members passes through unchanged.
			global::Android.Graphics.Format p1 = (global::Android.Graphics.Format) native_p1;
			__this.SurfaceChanged (p0, p1, p2, p3);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath interface reference: path="/api/package[@name='android.view']/interface[@name='SurfaceHolder.Callback']/method[@name='surfaceChanged' and count(parameter)=4 and parameter[1][@type='android.view.SurfaceHolder'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[global::Android.Runtime.Register ("surfaceChanged", "(Landroid/view/SurfaceHolder;III)V", "GetSurfaceChanged_Landroid_view_SurfaceHolder_IIIHandler")]
		public virtual unsafe void SurfaceChanged (global::Android.Views.ISurfaceHolder? p0, [global::Android.Runtime.GeneratedEnum] global::Android.Graphics.Format p1, int p2, int p3)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The enum is cast back to its int value, the reverse of the cast in the callback
				// above.
				__args [1] = new JniArgumentValue ((int) p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				// The key is the Java method name and the JNI signature joined by a dot. A wrong
				// signature fails only when the method ID is looked up at run time.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("surfaceChanged.(Landroid/view/SurfaceHolder;III)V", this, __args);
			} finally {
				// Only p0 is a reference, so the three ints need no keep-alive.
				GC.KeepAlive (p0);
			}
		}

		static Delegate? cb_surfaceCreated_Landroid_view_SurfaceHolder_;
		#pragma warning disable 0169
		static Delegate GetSurfaceCreated_Landroid_view_SurfaceHolder_Handler ()
		{
			if (cb_surfaceCreated_Landroid_view_SurfaceHolder_ == null)
				cb_surfaceCreated_Landroid_view_SurfaceHolder_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SurfaceCreated_Landroid_view_SurfaceHolder_);
			return cb_surfaceCreated_Landroid_view_SurfaceHolder_;
		}

		static void n_SurfaceCreated_Landroid_view_SurfaceHolder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Garviro.Trotter.CamPreview __this = global::Java.Lang.Object.GetObject<global::Com.Garviro.Trotter.CamPreview> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Android.Views.ISurfaceHolder p0 = global::Java.Lang.Object.GetObject<global::Android.Views.ISurfaceHolder> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// Entry point for Java's surfaceCreated. It dispatches to the C# SurfaceCreated, which
			// may be overridden.
			__this.SurfaceCreated (p0);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath interface reference: path="/api/package[@name='android.view']/interface[@name='SurfaceHolder.Callback']/method[@name='surfaceCreated' and count(parameter)=1 and parameter[1][@type='android.view.SurfaceHolder']]"
		[global::Android.Runtime.Register ("surfaceCreated", "(Landroid/view/SurfaceHolder;)V", "GetSurfaceCreated_Landroid_view_SurfaceHolder_Handler")]
		public virtual unsafe void SurfaceCreated (global::Android.Views.ISurfaceHolder? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// A null holder reaches Java as null. As with the other calls, the JNI work
				// happens inside the try so that the keep-alive in finally always runs.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("surfaceCreated.(Landroid/view/SurfaceHolder;)V", this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		static Delegate? cb_surfaceDestroyed_Landroid_view_SurfaceHolder_;
		#pragma warning disable 0169
		static Delegate GetSurfaceDestroyed_Landroid_view_SurfaceHolder_Handler ()
		{
			if (cb_surfaceDestroyed_Landroid_view_SurfaceHolder_ == null)
				cb_surfaceDestroyed_Landroid_view_SurfaceHolder_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SurfaceDestroyed_Landroid_view_SurfaceHolder_);
			return cb_surfaceDestroyed_Landroid_view_SurfaceHolder_;
		}

		static void n_SurfaceDestroyed_Landroid_view_SurfaceHolder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Garviro.Trotter.CamPreview __this = global::Java.Lang.Object.GetObject<global::Com.Garviro.Trotter.CamPreview> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			global::Android.Views.ISurfaceHolder p0 = global::Java.Lang.Object.GetObject<global::Android.Views.ISurfaceHolder> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// Mirror of the surfaceCreated callback, here for surfaceDestroyed.
			__this.SurfaceDestroyed (p0);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath interface reference: path="/api/package[@name='android.view']/interface[@name='SurfaceHolder.Callback']/method[@name='surfaceDestroyed' and count(parameter)=1 and parameter[1][@type='android.view.SurfaceHolder']]"
		[global::Android.Runtime.Register ("surfaceDestroyed", "(Landroid/view/SurfaceHolder;)V", "GetSurfaceDestroyed_Landroid_view_SurfaceHolder_Handler")]
		public virtual unsafe void SurfaceDestroyed (global::Android.Views.ISurfaceHolder? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Forwards the holder's handle to the Java surfaceDestroyed. A null holder is sent
				// as a Java null.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("surfaceDestroyed.(Landroid/view/SurfaceHolder;)V", this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

	}
}
#pragma warning restore 1591
