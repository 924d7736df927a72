/*
 * Wraps the Java SharpnessFilter class so C# code can create it and read or write its fragment
 * shader, its single generic parameter and its sharpness through JNI. Each managed accessor builds
 * a method id from a Java method name and signature, finds that method through the shared static
 * _members table and invokes it virtually on the wrapped Java object. The n_ static methods carry
 * calls the other way: the runtime gets each callback from the Get...Handler method named in a
 * Register attribute, and the callback finds the managed peer and calls the matching managed
 * property.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Filters
{
    /// <summary>
    /// DoNotGenerateAcw = true stops the build from emitting a Java wrapper class for this type,
    /// because the Java class named here already exists and is what this type binds to.
    /// </summary>
    [Register("com/telvavo/cameraview/filters/SharpnessFilter", DoNotGenerateAcw = true)]
    public class SharpnessFilter : Com.Telvavo.Cameraview.Filter.BaseFilter, Com.Telvavo.Cameraview.Filter.IOneParameterFilter
    {
        /// <summary>
        /// Cached callback delegates, one per Java method that managed code can override; each
        /// stays null until its handler method first runs.
        /// </summary>
        static Delegate cb_getFragmentShader;
        static Delegate cb_getParameter1;
        static Delegate cb_setParameter1_F;
        static Delegate cb_getSharpness;
        static Delegate cb_setSharpness_F;

        /// <summary>
        /// JNI class handle for the Java SharpnessFilter class, read from the shared peer-members
        /// table.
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
        /// Used by the runtime to wrap a Java object that already exists; transfer says whether
        /// this wrapper takes over the JNI reference or only borrows it.
        /// </summary>
        protected SharpnessFilter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "()V", "")]
        public unsafe SharpnessFilter() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string __id = "()V";
            // A non-zero handle means a Java object is already attached to this wrapper, so a
            // second one must not be created.
            if (Handle != IntPtr.Zero)
                return;
            // Passing GetType() lets a managed subclass get an instance of its own Java type; the
            // handle is attached before FinishCreateInstance runs the Java constructor, so calls
            // back from that constructor can find this peer.
            var __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), null);
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance(__id, this, null);
        }

        static Delegate GetGetFragmentShaderHandler()
        {
            // The delegate is built on the first request, and later requests return the same
            // cached instance.
            if (cb_getFragmentShader == null)
                cb_getFragmentShader = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetFragmentShader));
            return cb_getFragmentShader;
        }

        static IntPtr n_GetFragmentShader(IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer borrows native__this: the Java caller still owns that reference, so
            // this lookup must not release it.
            var __this = Java.Lang.Object.GetObject<SharpnessFilter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The managed string is copied into a new Java string, and its local reference is what
            // the Java caller receives.
            return JNIEnv.NewString(__this.FragmentShader);
        }

        public override unsafe string FragmentShader
        {
            [Register("getFragmentShader", "()Ljava/lang/String;", "GetGetFragmentShaderHandler")]
            get
            {
                // The id joins the method name to its JNI signature: "()Ljava/lang/String;" means
                // no arguments and a java.lang.String result.
                const string __id = "getFragmentShader.()Ljava/lang/String;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                // TransferLocalRef lets the conversion free the local reference once the string is
                // read, so repeated calls do not pile up references.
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
            var __this = Java.Lang.Object.GetObject<SharpnessFilter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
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
            var __this = Java.Lang.Object.GetObject<SharpnessFilter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.Parameter1 = value;
        }

        /// <summary>
        /// Both accessors forward straight to the Java getParameter1 and setParameter1 methods, so
        /// any range checking or link to Sharpness is whatever the Java object does.
        /// </summary>
        public virtual unsafe float Parameter1
        {
            [Register("getParameter1", "()F", "GetGetParameter1Handler")]
            get
            {
                // "()F" is the JNI signature for no arguments and a float result.
                const string __id = "getParameter1.()F";
                return _members.InstanceMethods.InvokeVirtualSingleMethod(__id, this, null);
            }
            [Register("setParameter1", "(F)V", "GetSetParameter1_FHandler")]
            set
            {
                const string __id = "setParameter1.(F)V";
                // A single stack-allocated slot holds the float argument; it only has to live
                // until the synchronous JNI call returns.
                var __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
        }

        static Delegate GetGetSharpnessHandler()
        {
            if (cb_getSharpness == null)
                cb_getSharpness = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_F(n_GetSharpness));
            return cb_getSharpness;
        }

        static float n_GetSharpness(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<SharpnessFilter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.Sharpness;
        }

        static Delegate GetSetSharpness_FHandler()
        {
            if (cb_setSharpness_F == null)
                cb_setSharpness_F = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPF_V(n_SetSharpness_F));
            return cb_setSharpness_F;
        }

        /// <summary>
        /// Runs when Java calls setSharpness on an object whose managed type overrides it, and
        /// passes the float to the managed setter unchanged.
        /// </summary>
        static void n_SetSharpness_F(IntPtr jnienv, IntPtr native__this, float value)
        {
            var __this = Java.Lang.Object.GetObject<SharpnessFilter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.Sharpness = value;
        }

        /// <summary>
        /// Get or set the sharpness filter value.
        /// </summary>
        public virtual unsafe float Sharpness
        {
            [Register("getSharpness", "()F", "GetGetSharpnessHandler")]
            get
            {
                const string __id = "getSharpness.()F";
                return _members.InstanceMethods.InvokeVirtualSingleMethod(__id, this, null);
            }
            [Register("setSharpness", "(F)V", "GetSetSharpness_FHandler")]
            set
            {
                // "(F)V" means one float argument and no result; the managed side passes the value
                // on without clamping it.
                const string __id = "setSharpness.(F)V";
                var __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
        }

        /// <summary>
        /// Static initialization completes before any member can use this table, so declaring it
        /// last is harmless; the table caches the Java class and the method ids looked up by the
        /// __id strings.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/telvavo/cameraview/filters/SharpnessFilter", typeof(SharpnessFilter));
    }
}
