/*
 * Exposes the Java Overlay.Target enum to C#, with one static property for each of the
 * PICTURE_SNAPSHOT, PREVIEW and VIDEO_SNAPSHOT constants, plus wrappers for the enum's static
 * valueOf and values methods. Every access goes through the shared _members table, which ties this
 * managed type to the Java class Overlay$Target and resolves fields and methods by
 * "name.signature" strings. A property read fetches the Java static field and wraps the returned
 * reference as an OverlayTarget. The threshold and peer-member overrides tell the runtime which
 * Java class and managed type an instance belongs to.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Telvavo.Cameraview.Overlay
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.overlay']/class[@name='Overlay.Target']"
    [global::Android.Runtime.Register("com/telvavo/cameraview/overlay/Overlay$Target", DoNotGenerateAcw = true)]
    public sealed class OverlayTarget : global::Java.Lang.Enum
    {
        /// <summary>
        /// Keyed lookups below must match the Java field and method declarations exactly, name and
        /// signature, or they fail at runtime when first used.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/overlay/Overlay$Target", typeof (OverlayTarget));

        // Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.overlay']/class[@name='Overlay.Target']/field[@name='PICTURE_SNAPSHOT']"
        [Register ("PICTURE_SNAPSHOT")]
        public static global::Com.Telvavo.Cameraview.Overlay.OverlayTarget PictureSnapshot
        {
            get
            {
                // Each read fetches the static field again and wraps the returned local reference;
                // TransferLocalRef hands that reference to the wrapper so it is released rather
                // than left open, and the null-forgiving operator treats the Java constant as
                // non-null.
                return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Overlay.OverlayTarget> (_members.StaticFields.GetObjectValue ("PICTURE_SNAPSHOT.Lcom/telvavo/cameraview/overlay/Overlay$Target;").Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.overlay']/class[@name='Overlay.Target']/field[@name='PREVIEW']"
        [Register ("PREVIEW")]
        public static global::Com.Telvavo.Cameraview.Overlay.OverlayTarget Preview
        {
            get
            {
                // Same pattern as PictureSnapshot; only the field name inside the lookup string
                // differs.
                return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Overlay.OverlayTarget> (_members.StaticFields.GetObjectValue ("PREVIEW.Lcom/telvavo/cameraview/overlay/Overlay$Target;").Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.overlay']/class[@name='Overlay.Target']/field[@name='VIDEO_SNAPSHOT']"
        [Register ("VIDEO_SNAPSHOT")]
        public static global::Com.Telvavo.Cameraview.Overlay.OverlayTarget VideoSnapshot
        {
            get
            {
                // Same pattern again, reading the VIDEO_SNAPSHOT field.
                return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Overlay.OverlayTarget> (_members.StaticFields.GetObjectValue ("VIDEO_SNAPSHOT.Lcom/telvavo/cameraview/overlay/Overlay$Target;").Handle, JniHandleOwnership.TransferLocalRef)!;
            }
        }

        /// <summary>
        /// The JNI class reference belongs to _members, so callers in this assembly use it without
        /// releasing it.
        /// </summary>
        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "_members metadata has been preserved")]
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get {
                return _members;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "_members metadata has been preserved")]
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            // Together with ThresholdType this names the Java class and managed type the wrapper
            // stands for, which the runtime compares against an instance's type when dispatching
            // calls.
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "_members metadata has been preserved")]
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Wraps an existing Java enum reference, with transfer deciding whether the wrapper takes
        /// it over; it never creates a new Java constant.
        /// </summary>
        internal OverlayTarget (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.overlay']/class[@name='Overlay.Target']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/telvavo/cameraview/overlay/Overlay$Target;", "")]
        public static unsafe global::Com.Telvavo.Cameraview.Overlay.OverlayTarget ValueOf (string name)
        {
            // The local Java string is deleted in the finally block even when valueOf throws, as
            // Java enums do for a name matching no constant exactly, for example "preview" instead
            // of "PREVIEW".
            IntPtr native_name = JNIEnv.NewString (name);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_name);
                // The returned local reference is wrapped and then released through
                // TransferLocalRef.
                var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/telvavo/cameraview/overlay/Overlay$Target;", __args);
                return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Overlay.OverlayTarget> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            } finally {
                JNIEnv.DeleteLocalRef (native_name);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.overlay']/class[@name='Overlay.Target']/method[@name='values' and count(parameter)=0]"
        [global::Android.Runtime.Register ("values", "()[Lcom/telvavo/cameraview/overlay/Overlay$Target;", "")]
        public static unsafe global::Com.Telvavo.Cameraview.Overlay.OverlayTarget[] Values ()
        {
            // values() returns a fresh Java array of the constants in their Java declaration
            // order.
            const string __id = "values.()[Lcom/telvavo/cameraview/overlay/Overlay$Target;";
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
            // The Java array is copied into a managed array of wrappers, and TransferLocalRef
            // releases the array's local reference afterwards.
            return (global::Com.Telvavo.Cameraview.Overlay.OverlayTarget[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Telvavo.Cameraview.Overlay.OverlayTarget));
        }

    }
}
