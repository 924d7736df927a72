/*
 * Wraps the Java TemperatureFilter class so managed code can construct it and get or set its
 * fragment shader, its single generic parameter and its temperature through JNI. Every managed
 * accessor looks up a Java method through the shared static _members table, using an id made of
 * name plus signature, and invokes it virtually on the Java object behind this wrapper. For the
 * reverse direction, the runtime obtains each n_ callback from the handler method named in a
 * Register attribute; the callback finds the managed peer for the Java object and forwards to the
 * managed property.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Filters
{
    /// <summary>
    /// With DoNotGenerateAcw = true, no Java wrapper class is emitted for this type; it binds to
    /// the TemperatureFilter class that already exists in Java.
    /// </summary>
    [Register("com/telvavo/cameraview/filters/TemperatureFilter", DoNotGenerateAcw = true)]
    public class TemperatureFilter : Com.Telvavo.Cameraview.Filter.BaseFilter, Com.Telvavo.Cameraview.Filter.IOneParameterFilter
    {
        /// <summary>
        /// Callback delegates cached per overridable Java method; each is null until its handler
        /// first runs and is reused afterwards.
        /// </summary>
        static Delegate cb_getFragmentShader;
        static Delegate cb_getParameter1;
        static Delegate cb_setParameter1_F;
        static Delegate cb_getTemperature;
        static Delegate cb_setTemperature_F;

        /// <summary>
        /// JNI handle of the Java TemperatureFilter class, taken from the peer-members table.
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
        /// Lets the runtime wrap an existing Java object; transfer decides whether the JNI
        /// reference becomes owned by this wrapper or is only borrowed.
        /// </summary>
        protected TemperatureFilter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "()V", "")]
        public unsafe TemperatureFilter() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string __id = "()V";
            // If a Java object is already attached, the constructor stops here so that a second
            // Java object is not created.
            if (Handle != IntPtr.Zero)
                return;
            // GetType() gives a managed subclass its own Java type; SetHandle attaches the new
            // reference before FinishCreateInstance runs the Java constructor, so calls made from
            // that constructor can reach this peer.
            var __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), null);
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance(__id, this, null);
        }

        static Delegate GetGetFragmentShaderHandler()
        {
            // Built lazily on the first request and reused for every later one.
            if (cb_getFragmentShader == null)
                cb_getFragmentShader = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetFragmentShader));
            return cb_getFragmentShader;
        }

        static IntPtr n_GetFragmentShader(IntPtr jnienv, IntPtr native__this)
        {
            // The Java caller keeps ownership of native__this, so DoNotTransfer only looks up the
            // peer and releases nothing.
            var __this = Java.Lang.Object.GetObject<TemperatureFilter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(__this.FragmentShader);
        }

        public override unsafe string FragmentShader
        {
            [Register("getFragmentShader", "()Ljava/lang/String;", "GetGetFragmentShaderHandler")]
            get
            {
                // The signature "()Ljava/lang/String;" describes a method with no parameters that
                // returns a java.lang.String.
                const string __id = "getFragmentShader.()Ljava/lang/String;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                // Reading the string with TransferLocalRef frees the returned local reference,
                // which keeps repeated reads from accumulating references.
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
            var __this = Java.Lang.Object.GetObject<TemperatureFilter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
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
            var __this = Java.Lang.Object.GetObject<TemperatureFilter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.Parameter1 = value;
        }

        /// <summary>
        /// Getter and setter call the Java getParameter1 and setParameter1 methods directly;
        /// whatever range or tie to Temperature applies is decided by the Java object.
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
                // The single float argument sits in one stack-allocated slot that only has to
                // outlive this synchronous call.
                var __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
        }

        static Delegate GetGetTemperatureHandler()
        {
            if (cb_getTemperature == null)
                cb_getTemperature = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_F(n_GetTemperature));
            return cb_getTemperature;
        }

        static float n_GetTemperature(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<TemperatureFilter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.Temperature;
        }

        static Delegate GetSetTemperature_FHandler()
        {
            if (cb_setTemperature_F == null)
                cb_setTemperature_F = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPF_V(n_SetTemperature_F));
            return cb_setTemperature_F;
        }

        /// <summary>
        /// Invoked when Java calls setTemperature on an object whose managed type overrides it; the
        /// float goes to the managed setter as received.
        /// </summary>
        static void n_SetTemperature_F(IntPtr jnienv, IntPtr native__this, float value)
        {
            var __this = Java.Lang.Object.GetObject<TemperatureFilter>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.Temperature = value;
        }

        /// <summary>
        /// Get or set the temperature filter value.
        /// </summary>
        public virtual unsafe float Temperature
        {
            [Register("getTemperature", "()F", "GetGetTemperatureHandler")]
            get
            {
                const string __id = "getTemperature.()F";
                // "()F": the Java method takes nothing and returns a float, read back here as a
                // Single.
                return _members.InstanceMethods.InvokeVirtualSingleMethod(__id, this, null);
            }
            [Register("setTemperature", "(F)V", "GetSetTemperature_FHandler")]
            set
            {
                // "(F)V": one float parameter and a void result; the managed setter hands the
                // value over without checking or clamping it.
                const string __id = "setTemperature.(F)V";
                var __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
        }

        /// <summary>
        /// Static field initialization finishes before any static or instance member reads this
        /// table, so its position last in the class does not matter; it caches the class and the
        /// method ids keyed by the __id strings.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/telvavo/cameraview/filters/TemperatureFilter", typeof(TemperatureFilter));
    }
}
