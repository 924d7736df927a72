/*
 * Binds a Java duotone filter, giving managed access to its two integer colors, two float
 * parameters and its fragment shader source. Every property get or set, and SetColors, becomes one
 * JNI call on the Java object through the static _members table. Each Java method also has a
 * static n_ callback with a lazily built delegate, so a managed subclass that overrides a member
 * is called when Java invokes it. SetColors takes both colors in one Java call, while FirstColor
 * and SecondColor each set one at a time. The Java object must be bound, by the public constructor
 * or the handle constructor, before any of these calls.
 */
using System;

using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Filters {
	// This class is generated from the Java archive.
	//     Java type: com.telvavo.cameraview.filters.DuotoneFilter
	[global::Android.Runtime.Register ("com/telvavo/cameraview/filters/DuotoneFilter", DoNotGenerateAcw=true)]
	public class DuotoneFilter : global::Com.Telvavo.Cameraview.Filter.BaseFilter, global::Com.Telvavo.Cameraview.Filter.ITwoParameterFilter {
		/// <summary>
		/// Per-class table that resolves and holds the JNI method IDs used below, shared by every
		/// DuotoneFilter.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/filters/DuotoneFilter", typeof (DuotoneFilter));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Overrides the base table so lookups made by this type resolve against the DuotoneFilter
		/// Java class, not BaseFilter.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType mark where Java dispatch stops. A managed subclass
		/// calling a base member reaches this class's Java method and not its own override again.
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
		/// Wraps a Java object that already exists, with transfer stating whether this instance now
		/// owns the passed reference.
		/// </summary>
		protected DuotoneFilter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe DuotoneFilter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// When a Java object is already bound, the constructor returns and makes no new one.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// StartCreateInstance allocates the object for the runtime type, so a managed
				// subclass gets its own Java class. SetHandle binds it before FinishCreateInstance
				// runs the "()V" constructor, so Java callbacks during construction find this
				// instance.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for Java's getFirstColor. GetGetFirstColorHandler creates it on first
		/// use and then reuses it.
		/// </summary>
		static Delegate cb_getFirstColor;
#pragma warning disable 0169
		static Delegate GetGetFirstColorHandler ()
		{
			if (cb_getFirstColor == null)
				cb_getFirstColor = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetFirstColor);
			return cb_getFirstColor;
		}

		/// <summary>
		/// Called from Java when getFirstColor is invoked on an object with a managed peer. The
		/// reference is looked up without ownership, and the peer's FirstColor, or a managed
		/// override of it, is returned.
		/// </summary>
		static int n_GetFirstColor (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.DuotoneFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.FirstColor;
		}
#pragma warning restore 0169

		static Delegate cb_setFirstColor_I;
#pragma warning disable 0169
		static Delegate GetSetFirstColor_IHandler ()
		{
			if (cb_setFirstColor_I == null)
				cb_setFirstColor_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetFirstColor_I);
			return cb_setFirstColor_I;
		}

		/// <summary>
		/// Java's setFirstColor reaches the managed setter here, so an override on a subclass
		/// receives the int color.
		/// </summary>
		static void n_SetFirstColor_I (IntPtr jnienv, IntPtr native__this, int color)
		{
			global::Com.Telvavo.Cameraview.Filters.DuotoneFilter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.DuotoneFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.FirstColor = color;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filters']/class[@name='DuotoneFilter']/method[@name='getFirstColor' and count(parameter)=0]"
		public virtual unsafe int FirstColor {
			// Signature "()I" means no arguments and a Java int, read back as a 32-bit int.
			[Register ("getFirstColor", "()I", "GetGetFirstColorHandler")] get {
				const string __id = "getFirstColor.()I";
				try {
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
			[Register ("setFirstColor", "(I)V", "GetSetFirstColor_IHandler")] set {
				const string __id = "setFirstColor.(I)V";
				// One stack slot carries the color, and the setter's signature "(I)V" takes it and
				// returns nothing.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		static Delegate cb_getFragmentShader;
#pragma warning disable 0169
		static Delegate GetGetFragmentShaderHandler ()
		{
			if (cb_getFragmentShader == null)
				cb_getFragmentShader = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFragmentShader);
			return cb_getFragmentShader;
		}

		static IntPtr n_GetFragmentShader (IntPtr jnienv, IntPtr native__this)
		{
			// The shader text from the managed peer becomes a new Java string reference, which is
			// Java's return value.
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.DuotoneFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.FragmentShader);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filters']/class[@name='DuotoneFilter']/method[@name='getFragmentShader' and count(parameter)=0]"
		public override unsafe string FragmentShader {
			[Register ("getFragmentShader", "()Ljava/lang/String;", "GetGetFragmentShaderHandler")] get {
				const string __id = "getFragmentShader.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The object call returns a local String reference, which is copied into
					// managed text and then released.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		static Delegate cb_getParameter1;
#pragma warning disable 0169
		static Delegate GetGetParameter1Handler ()
		{
			if (cb_getParameter1 == null)
				cb_getParameter1 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetParameter1);
			return cb_getParameter1;
		}

		/// <summary>
		/// Java's getParameter1 on a managed peer returns that peer's Parameter1 float.
		/// </summary>
		static float n_GetParameter1 (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.DuotoneFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Parameter1;
		}
#pragma warning restore 0169

		static Delegate cb_setParameter1_F;
#pragma warning disable 0169
		static Delegate GetSetParameter1_FHandler ()
		{
			if (cb_setParameter1_F == null)
				cb_setParameter1_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetParameter1_F);
			return cb_setParameter1_F;
		}

		static void n_SetParameter1_F (IntPtr jnienv, IntPtr native__this, float value)
		{
			global::Com.Telvavo.Cameraview.Filters.DuotoneFilter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.DuotoneFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Parameter1 = value;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filters']/class[@name='DuotoneFilter']/method[@name='getParameter1' and count(parameter)=0]"
		public virtual unsafe float Parameter1 {
			// Parameter1 is read and written with the Java methods getParameter1 and
			// setParameter1, using signatures "()F" and "(F)V".
			[Register ("getParameter1", "()F", "GetGetParameter1Handler")] get {
				const string __id = "getParameter1.()F";
				try {
					return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				} finally {
				}
			}
			[Register ("setParameter1", "(F)V", "GetSetParameter1_FHandler")] set {
				const string __id = "setParameter1.(F)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The float is boxed into a one-slot stack buffer that lasts only for this call.
				__args [0] = new JniArgumentValue (value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		static Delegate cb_getParameter2;
#pragma warning disable 0169
		static Delegate GetGetParameter2Handler ()
		{
			if (cb_getParameter2 == null)
				cb_getParameter2 = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetParameter2);
			return cb_getParameter2;
		}

		/// <summary>
		/// Same callback pattern for the second parameter, looked up without taking over
		/// native__this.
		/// </summary>
		static float n_GetParameter2 (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.DuotoneFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Parameter2;
		}
#pragma warning restore 0169

		static Delegate cb_setParameter2_F;
#pragma warning disable 0169
		static Delegate GetSetParameter2_FHandler ()
		{
			if (cb_setParameter2_F == null)
				cb_setParameter2_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetParameter2_F);
			return cb_setParameter2_F;
		}

		static void n_SetParameter2_F (IntPtr jnienv, IntPtr native__this, float value)
		{
			global::Com.Telvavo.Cameraview.Filters.DuotoneFilter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.DuotoneFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Parameter2 = value;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filters']/class[@name='DuotoneFilter']/method[@name='getParameter2' and count(parameter)=0]"
		public virtual unsafe float Parameter2 {
			// Parameter2 is a separate Java value from Parameter1, with its own getter and setter
			// ids.
			[Register ("getParameter2", "()F", "GetGetParameter2Handler")] get {
				const string __id = "getParameter2.()F";
				try {
					return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				} finally {
				}
			}
			[Register ("setParameter2", "(F)V", "GetSetParameter2_FHandler")] set {
				const string __id = "setParameter2.(F)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		static Delegate cb_getSecondColor;
#pragma warning disable 0169
		static Delegate GetGetSecondColorHandler ()
		{
			if (cb_getSecondColor == null)
				cb_getSecondColor = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetSecondColor);
			return cb_getSecondColor;
		}

		/// <summary>
		/// Java's getSecondColor, when it reaches a managed peer, returns that peer's SecondColor.
		/// </summary>
		static int n_GetSecondColor (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.DuotoneFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.SecondColor;
		}
#pragma warning restore 0169

		static Delegate cb_setSecondColor_I;
#pragma warning disable 0169
		static Delegate GetSetSecondColor_IHandler ()
		{
			if (cb_setSecondColor_I == null)
				cb_setSecondColor_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetSecondColor_I);
			return cb_setSecondColor_I;
		}

		static void n_SetSecondColor_I (IntPtr jnienv, IntPtr native__this, int color)
		{
			global::Com.Telvavo.Cameraview.Filters.DuotoneFilter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.DuotoneFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SecondColor = color;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filters']/class[@name='DuotoneFilter']/method[@name='getSecondColor' and count(parameter)=0]"
		public virtual unsafe int SecondColor {
			// SecondColor uses the same int signatures as FirstColor but its own Java methods.
			[Register ("getSecondColor", "()I", "GetGetSecondColorHandler")] get {
				const string __id = "getSecondColor.()I";
				try {
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
			[Register ("setSecondColor", "(I)V", "GetSetSecondColor_IHandler")] set {
				const string __id = "setSecondColor.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		static Delegate cb_setColors_II;
#pragma warning disable 0169
		static Delegate GetSetColors_IIHandler ()
		{
			if (cb_setColors_II == null)
				cb_setColors_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_SetColors_II);
			return cb_setColors_II;
		}

		/// <summary>
		/// Java's setColors forwards both ints to the managed SetColors, in the same order, so a
		/// managed override handles both colors together.
		/// </summary>
		static void n_SetColors_II (IntPtr jnienv, IntPtr native__this, int firstColor, int secondColor)
		{
			global::Com.Telvavo.Cameraview.Filters.DuotoneFilter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filters.DuotoneFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetColors (firstColor, secondColor);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filters']/class[@name='DuotoneFilter']/method[@name='setColors' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("setColors", "(II)V", "GetSetColors_IIHandler")]
		public virtual unsafe void SetColors (int firstColor, int secondColor)
		{
			// The "(II)V" signature takes two ints and returns void.
			const string __id = "setColors.(II)V";
			// The two-slot stack buffer keeps the order firstColor then secondColor, matching the
			// Java parameter order.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (firstColor);
			__args [1] = new JniArgumentValue (secondColor);
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

	}
}
