/*
 * Exposes the Java View subclass com/garviro/trotter/CamTargetView to C#. It offers setters, ruler
 * toggles, a reset, a drawing hook and a link to a CamPreview. Every call is forwarded to Java
 * through the static _members table with a "name.signature" key. String arguments become Java
 * strings that are deleted in a finally block; object arguments pass their handle while
 * GC.KeepAlive holds the managed wrapper. Each instance method has a cached callback, so a Java
 * call reaches a C# override. The static SetCalibrationPath has no callback and acts on the Java
 * class rather than on an instance. A constructor must create the Java object before any instance
 * method is used.
 */
using System;
using Java.Interop;

#pragma warning disable 1591

namespace Com.Garviro.Trotter {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.garviro.trotter']/class[@name='CamTargetView']"
	[global::Android.Runtime.Register ("com/garviro/trotter/CamTargetView", DoNotGenerateAcw=true)]
	public class CamTargetView : global::Android.Views.View {
		/// <summary>
		/// Hides the base class_ref. It returns the class handle of
		/// com/garviro/trotter/CamTargetView rather than View.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				// Resolved through _members, so it is the same CamTargetView class handle that
				// every call in this class uses.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base class this type's member table, so inherited helpers resolve members on
		/// CamTargetView's Java class rather than on View's.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports CamTargetView's own Java class and managed type, taken from _members, for the
		/// Java.Lang.Object base to compare against an instance's real type.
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
		/// Shared by all instances and all the static and instance calls below. The JNI class name
		/// must match the Register attribute on the class.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/garviro/trotter/CamTargetView", typeof (CamTargetView));

		/// <summary>
		/// Used to wrap a Java CamTargetView that already exists; transfer decides whether the
		/// wrapper owns the reference it is given.
		/// </summary>
		protected CamTargetView (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garviro.trotter']/class[@name='CamTargetView']/constructor[@name='CamTargetView' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe CamTargetView (global::Android.Content.Context p0) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a handle is already bound, for example by a subclass
			// constructor, so that no second Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Passing GetType() lets a C# subclass instantiate its own Java class. The Java
				// constructor itself runs later, in FinishCreateInstance.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args);
				// Must come before FinishCreateInstance, which runs the constructor on this. The
				// wrapper takes over the returned local reference.
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
				// Keeps the Context wrapper alive until the native calls that used its handle have
				// returned.
				GC.KeepAlive (p0);
			}
		}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garviro.trotter']/class[@name='CamTargetView']/constructor[@name='CamTargetView' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe CamTargetView (global::Android.Content.Context p0, global::Android.Util.IAttributeSet p1) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Same flow as the one-argument constructor, with an AttributeSet added as the second
			// argument. Both arguments are kept alive in finally.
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

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garviro.trotter']/class[@name='CamTargetView']/method[@name='SetCalibrationPath' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("SetCalibrationPath", "(Ljava/lang/String;)V", "")]
		public static unsafe void SetCalibrationPath (string? p0)
		{
			// Creates a JNI local reference to a Java copy of the string, which has to be released
			// once the call returns.
			var native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Called through StaticMethods with no instance. Because its Register attribute
				// names no handler, a C# subclass cannot override what Java runs here.
				_members.StaticMethods.InvokeVoidMethod ("SetCalibrationPath.(Ljava/lang/String;)V", __args);
			} finally {
				// Runs even if the Java call throws, so the local reference from NewString is
				// never left behind.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate? cb_disableRuler;
		#pragma warning disable 0169
		/// <summary>
		/// Built once on first request and then reused. The Register attribute on DisableRuler
		/// names this getter.
		/// </summary>
		static Delegate GetDisableRulerHandler ()
		{
			if (cb_disableRuler == null)
				cb_disableRuler = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_DisableRuler);
			return cb_disableRuler;
		}

		static void n_DisableRuler (IntPtr jnienv, IntPtr native__this)
		{
			// Fetches the managed peer without taking ownership and calls the virtual
			// DisableRuler, so a C# override handles the Java call.
			global::Com.Garviro.Trotter.CamTargetView __this = global::Java.Lang.Object.GetObject<global::Com.Garviro.Trotter.CamTargetView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.DisableRuler ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garviro.trotter']/class[@name='CamTargetView']/method[@name='disableRuler' and count(parameter)=0]"
		[global::Android.Runtime.Register ("disableRuler", "()V", "GetDisableRulerHandler")]
		public virtual unsafe void DisableRuler ()
		{
			// A null argument buffer marks a no-argument call; with no references involved, no
			// try/finally is needed.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("disableRuler.()V", this, null);
		}

		static Delegate? cb_enableRuler;
		#pragma warning disable 0169
		static Delegate GetEnableRulerHandler ()
		{
			if (cb_enableRuler == null)
				cb_enableRuler = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_EnableRuler);
			return cb_enableRuler;
		}

		static void n_EnableRuler (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garviro.Trotter.CamTargetView __this = global::Java.Lang.Object.GetObject<global::Com.Garviro.Trotter.CamTargetView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.EnableRuler ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garviro.trotter']/class[@name='CamTargetView']/method[@name='enableRuler' and count(parameter)=0]"
		[global::Android.Runtime.Register ("enableRuler", "()V", "GetEnableRulerHandler")]
		public virtual unsafe void EnableRuler ()
		{
			// Same no-argument pattern as DisableRuler. Whether the ruler shows depends on which
			// of the two toggles was called last on the Java side.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("enableRuler.()V", this, null);
		}

		static Delegate? cb_init_Ljava_lang_String_;
		#pragma warning disable 0169
		static Delegate GetInit_Ljava_lang_String_Handler ()
		{
			if (cb_init_Ljava_lang_String_ == null)
				cb_init_Ljava_lang_String_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Init_Ljava_lang_String_);
			return cb_init_Ljava_lang_String_;
		}

		static void n_Init_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Garviro.Trotter.CamTargetView __this = global::Java.Lang.Object.GetObject<global::Com.Garviro.Trotter.CamTargetView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// Turns the incoming Java string into a managed string without deleting the Java
			// reference, which the JNI caller still owns.
			string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.Init (p0);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garviro.trotter']/class[@name='CamTargetView']/method[@name='init' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("init", "(Ljava/lang/String;)V", "GetInit_Ljava_lang_String_Handler")]
		public virtual unsafe void Init (string? p0)
		{
			// The Java copy of p0 lives only for this call and is released in finally.
			var native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Sent as an instance call keyed by "init.(Ljava/lang/String;)V", so a C# override
				// of Init is reached when Java calls init.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("init.(Ljava/lang/String;)V", this, __args);
			} finally {
				// Releases the temporary Java string even when the call throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate? cb_onDraw_Landroid_graphics_Canvas_;
		#pragma warning disable 0169
		static Delegate GetOnDraw_Landroid_graphics_Canvas_Handler ()
		{
			if (cb_onDraw_Landroid_graphics_Canvas_ == null)
				cb_onDraw_Landroid_graphics_Canvas_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnDraw_Landroid_graphics_Canvas_);
			return cb_onDraw_Landroid_graphics_Canvas_;
		}

		static void n_OnDraw_Landroid_graphics_Canvas_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Garviro.Trotter.CamTargetView __this = global::Java.Lang.Object.GetObject<global::Com.Garviro.Trotter.CamTargetView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// The Canvas wrapper is looked up without taking ownership, and its lifetime stays
			// with the Java caller.
			global::Android.Graphics.Canvas p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Canvas> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.OnDraw (p0);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garviro.trotter']/class[@name='CamTargetView']/method[@name='onDraw' and count(parameter)=1 and parameter[1][@type='android.graphics.Canvas']]"
		[global::Android.Runtime.Register ("onDraw", "(Landroid/graphics/Canvas;)V", "GetOnDraw_Landroid_graphics_Canvas_Handler")]
		public virtual unsafe void OnDraw (global::Android.Graphics.Canvas? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Forwards the canvas handle to the Java onDraw; a null canvas reaches Java as
				// null.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onDraw.(Landroid/graphics/Canvas;)V", this, __args);
			} finally {
				// Holds the Canvas wrapper until the JNI call using its handle is done.
				GC.KeepAlive (p0);
			}
		}

		static Delegate? cb_resetTarget;
		#pragma warning disable 0169
		static Delegate GetResetTargetHandler ()
		{
			if (cb_resetTarget == null)
				cb_resetTarget = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ResetTarget);
			return cb_resetTarget;
		}

		static void n_ResetTarget (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garviro.Trotter.CamTargetView __this = global::Java.Lang.Object.GetObject<global::Com.Garviro.Trotter.CamTargetView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.ResetTarget ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garviro.trotter']/class[@name='CamTargetView']/method[@name='resetTarget' and count(parameter)=0]"
		[global::Android.Runtime.Register ("resetTarget", "()V", "GetResetTargetHandler")]
		public virtual unsafe void ResetTarget ()
		{
			// No arguments, so null is passed in place of a buffer, as with the ruler toggles.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("resetTarget.()V", this, null);
		}

		static Delegate? cb_setAntHeight_F;
		#pragma warning disable 0169
		static Delegate GetSetAntHeight_FHandler ()
		{
			if (cb_setAntHeight_F == null)
				cb_setAntHeight_F = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetAntHeight_F);
			return cb_setAntHeight_F;
		}

		static void n_SetAntHeight_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Garviro.Trotter.CamTargetView __this = global::Java.Lang.Object.GetObject<global::Com.Garviro.Trotter.CamTargetView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// The float arrives as a JNI float and goes to the virtual SetAntHeight unchanged.
			__this.SetAntHeight (p0);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garviro.trotter']/class[@name='CamTargetView']/method[@name='setAntHeight' and count(parameter)=1 and parameter[1][@type='float']]"
		[global::Android.Runtime.Register ("setAntHeight", "(F)V", "GetSetAntHeight_FHandler")]
		public virtual unsafe void SetAntHeight (float p0)
		{
			// The single float needs no keep-alive or cleanup, so no try/finally surrounds the
			// buffer.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			// The signature (F)V means a C# double must be cast to float before the call; for
			// example, SetAntHeight(1.75) does not compile, while SetAntHeight(1.75f) does.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setAntHeight.(F)V", this, __args);
		}

		static Delegate? cb_setCamPreview_Lcom_garviro_trotter_CamPreview_;
		#pragma warning disable 0169
		static Delegate GetSetCamPreview_Lcom_garviro_trotter_CamPreview_Handler ()
		{
			if (cb_setCamPreview_Lcom_garviro_trotter_CamPreview_ == null)
				cb_setCamPreview_Lcom_garviro_trotter_CamPreview_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetCamPreview_Lcom_garviro_trotter_CamPreview_);
			return cb_setCamPreview_Lcom_garviro_trotter_CamPreview_;
		}

		static void n_SetCamPreview_Lcom_garviro_trotter_CamPreview_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Garviro.Trotter.CamTargetView __this = global::Java.Lang.Object.GetObject<global::Com.Garviro.Trotter.CamTargetView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// The incoming CamPreview is wrapped without taking ownership. If Java has no managed
			// peer for it, the runtime builds one through CamPreview's protected handle
			// constructor.
			global::Com.Garviro.Trotter.CamPreview p0 = global::Java.Lang.Object.GetObject<global::Com.Garviro.Trotter.CamPreview> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.SetCamPreview (p0);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garviro.trotter']/class[@name='CamTargetView']/method[@name='setCamPreview' and count(parameter)=1 and parameter[1][@type='com.garviro.trotter.CamPreview']]"
		[global::Android.Runtime.Register ("setCamPreview", "(Lcom/garviro/trotter/CamPreview;)V", "GetSetCamPreview_Lcom_garviro_trotter_CamPreview_Handler")]
		public virtual unsafe void SetCamPreview (global::Com.Garviro.Trotter.CamPreview? p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Only the handle of the CamPreview crosses to Java; a null preview becomes a Java
				// null.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setCamPreview.(Lcom/garviro/trotter/CamPreview;)V", this, __args);
			} finally {
				// Keeps the CamPreview wrapper alive until Java has received its handle.
				GC.KeepAlive (p0);
			}
		}

		static Delegate? cb_setTargetDistance_DDDDD;
		#pragma warning disable 0169
		static Delegate GetSetTargetDistance_DDDDDHandler ()
		{
			if (cb_setTargetDistance_DDDDD == null)
				cb_setTargetDistance_DDDDD = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPDDDDD_V) n_SetTargetDistance_DDDDD);
			return cb_setTargetDistance_DDDDD;
		}

		/// <summary>
		/// The five JNI doubles are forwarded unchanged to the five-argument overload.
		/// </summary>
		static void n_SetTargetDistance_DDDDD (IntPtr jnienv, IntPtr native__this, double p0, double p1, double p2, double p3, double p4)
		{
			global::Com.Garviro.Trotter.CamTargetView __this = global::Java.Lang.Object.GetObject<global::Com.Garviro.Trotter.CamTargetView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.SetTargetDistance (p0, p1, p2, p3, p4);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garviro.trotter']/class[@name='CamTargetView']/method[@name='setTargetDistance' and count(parameter)=5 and parameter[1][@type='double'] and parameter[2][@type='double'] and parameter[3][@type='double'] and parameter[4][@type='double'] and parameter[5][@type='double']]"
		[global::Android.Runtime.Register ("setTargetDistance", "(DDDDD)V", "GetSetTargetDistance_DDDDDHandler")]
		public virtual unsafe void SetTargetDistance (double p0, double p1, double p2, double p3, double p4)
		{
			// Each double fills one slot, in order. The Java side receives them as (DDDDD) in the
			// same positions.
			JniArgumentValue* __args = stackalloc JniArgumentValue [5];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			__args [2] = new JniArgumentValue (p2);
			__args [3] = new JniArgumentValue (p3);
			__args [4] = new JniArgumentValue (p4);
			// Its key differs from the float overload only in the signature part, so the two
			// overloads resolve to separate Java methods.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setTargetDistance.(DDDDD)V", this, __args);
		}

		static Delegate? cb_setTargetDistance_FF;
		#pragma warning disable 0169
		static Delegate GetSetTargetDistance_FFHandler ()
		{
			if (cb_setTargetDistance_FF == null)
				cb_setTargetDistance_FF = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPFF_V) n_SetTargetDistance_FF);
			return cb_setTargetDistance_FF;
		}

		/// <summary>
		/// The two floats go to the two-argument overload; the two Java overloads have separate
		/// callbacks and cannot be confused.
		/// </summary>
		static void n_SetTargetDistance_FF (IntPtr jnienv, IntPtr native__this, float p0, float p1)
		{
			global::Com.Garviro.Trotter.CamTargetView __this = global::Java.Lang.Object.GetObject<global::Com.Garviro.Trotter.CamTargetView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.SetTargetDistance (p0, p1);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garviro.trotter']/class[@name='CamTargetView']/method[@name='setTargetDistance' and count(parameter)=2 and parameter[1][@type='float'] and parameter[2][@type='float']]"
		[global::Android.Runtime.Register ("setTargetDistance", "(FF)V", "GetSetTargetDistance_FFHandler")]
		public virtual unsafe void SetTargetDistance (float p0, float p1)
		{
			// C# picks this overload by argument count and type. SetTargetDistance(2f, 3f) lands
			// here, while SetTargetDistance(2.0, 3.0) does not compile, because there is no
			// two-double overload and double does not convert implicitly to float.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			// Keyed by "setTargetDistance.(FF)V", which is distinct from the five-double form.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setTargetDistance.(FF)V", this, __args);
		}

	}
}
#pragma warning restore 1591
