/*
 * Wraps the Java TintFilter class so C# code can create it and access its fragment shader, its
 * single generic float parameter and its integer tint through JNI. Managed accessors look up Java
 * methods through the shared static _members table by name and signature and invoke them virtually
 * on the wrapped Java object. Calls travel back through the n_ static callbacks, which the runtime
 * obtains from the handler methods named in the Register attributes; each finds the managed peer
 * and calls the managed property. Unlike the float-valued filters, the tint getter and setter move
 * an int, so they use the Int32 invoke path and the integer marshal delegates.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Filters
{
    /// <summary>
    /// DoNotGenerateAcw = true means no Java wrapper class is emitted, since this type binds to an
    /// existing Java TintFilter class.
    /// </summary>
    [Register("com/telvavo/cameraview/filters/TintFilter", DoNotGenerateAcw = true)]
    public class TintFilter : Com.Telvavo.Cameraview.Filter.BaseFilter, Com.Telvavo.Cameraview.Filter.IOneParameterFilter
    {
        /// <summary>
        /// Lazily created callback delegates, one per overridable Java method, cached after their
        /// handler first runs.
        /// </summary>
        static Delegate cb_getFragmentShader;
        static Delegate cb_getParameter1;
        static Delegate cb_setParameter1_F;
        static Delegate cb_getTint;
        static Delegate cb_setTint_I;

        /// <summary>
        /// JNI handle for the Java TintFilter class from the peer-members table.
        /// </summary>
        internal static IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Wraps an existing Java object; transfer states whether this wrapper takes over the JNI
        /// reference or only borrows it.
        /// </summary>
        protected TintFilter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "()V", "")]
        public unsafe TintFilter() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string __id = "()V";
            // A Java object already attached to this wrapper ends construction here, so no second
            // object is made.
            if (Handle != IntPtr.Zero)
                return;
            // GetType() lets a managed subclass get its own Java type, and attaching the handle
            // before FinishCreateInstance runs the Java constructor lets callbacks from that
            // constructor find this peer.
            var __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), null);
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance(__id, this, null);
        }

        static Delegate GetGetFragmentShaderHandler()
        {
            if (cb_getFragmentShader == null)
                cb_getFragmentShader = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetFragmentShader));
            return cb_getFragmentShader;
        }

        static IntPtr n_GetFragmentShader(IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer leaves native__this owned by the Java caller; the lookup only maps it
            // to the managed peer.
            var __this = Java.Lang.Object.GetObject<TintFilter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(__this.FragmentShader);
        }

        public override unsafe string FragmentShader
        {
            [Register("getFragmentShader", "()Ljava/lang/String;", "GetGetFragmentShaderHandler")]
            get
            {
                // "()Ljava/lang/String;" means no parameters and a java.lang.String return value.
                const string __id = "getFragmentShader.()Ljava/lang/String;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetParameter1Handler()
        {
            if (cb_getParameter1 == null)
                cb_getParameter1 = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_F(n_GetParameter1));
            return cb_getParameter1;
        }

        static float n_GetParameter1(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<TintFilter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.Parameter1;
        }

        static Delegate GetSetParameter1_FHandler()
        {
            if (cb_setParameter1_F == null)
                cb_setParameter1_F = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPF_V(n_SetParameter1_F));
            return cb_setParameter1_F;
        }

        static void n_SetParameter1_F(IntPtr jnienv, IntPtr native__this, float value)
        {
            var __this = Java.Lang.Object.GetObject<TintFilter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.Parameter1 = value;
        }

        /// <summary>
        /// Both accessors go straight to the Java getParameter1 and setParameter1 methods; this
        /// float is separate from the int Tint, and any link between them is up to the Java object.
        /// </summary>
        public virtual unsafe float Parameter1
        {
            [Register("getParameter1", "()F", "GetGetParameter1Handler")]
            get
            {
                const string __id = "getParameter1.()F";
                return _members.InstanceMethods.InvokeVirtualSingleMethod(__id, this, null);
            }
            [Register("setParameter1", "(F)V", "GetSetParameter1_FHandler")]
            set
            {
                const string __id = "setParameter1.(F)V";
                var __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
        }

        static Delegate GetGetTintHandler()
        {
            // This getter returns an int, so the callback uses the integer marshal delegate rather
            // than the float one used for Parameter1.
            if (cb_getTint == null)
                cb_getTint = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_I(n_GetTint));
            return cb_getTint;
        }

        static int n_GetTint(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<TintFilter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.Tint;
        }

        static Delegate GetSetTint_IHandler()
        {
            if (cb_setTint_I == null)
                cb_setTint_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_V(n_SetTint_I));
            return cb_setTint_I;
        }

        /// <summary>
        /// Runs when Java calls setTint on an object whose managed type overrides it; the color int
        /// is passed to the managed setter bit for bit.
        /// </summary>
        static void n_SetTint_I(IntPtr jnienv, IntPtr native__this, int color)
        {
            var __this = Java.Lang.Object.GetObject<TintFilter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.Tint = color;
        }

        /// <summary>
        /// Get or set the tint color for the tint filter.
        /// </summary>
        public virtual unsafe int Tint
        {
            [Register("getTint", "()I", "GetGetTintHandler")]
            get
            {
                // "()I" describes a method with no parameters returning an int, read through the
                // Int32 invoke call.
                const string __id = "getTint.()I";
                return _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
            }
            [Register("setTint", "(I)V", "GetSetTint_IHandler")]
            set
            {
                const string __id = "setTint.(I)V";
                // A single stack slot holds the int argument for "(I)V"; the value is not checked
                // here, so any int, including negative ones, reaches Java as is.
                var __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
        }

        /// <summary>
        /// Static initialization completes before any member reads this table, so declaring it last
        /// is harmless; it caches the Java class and the method ids named by the __id strings.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/telvavo/cameraview/filters/TintFilter", typeof(TintFilter));
    }
}
