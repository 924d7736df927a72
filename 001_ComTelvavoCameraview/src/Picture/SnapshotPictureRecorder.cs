/*
 * Wraps the abstract Java snapshot picture recorder that the GL recorders extend. It exposes the
 * class's static logger, a constructor taking a result stub and a listener, and the abstract take
 * inherited from PictureRecorder. Because the managed class is abstract, a companion invoker class
 * gives the runtime a concrete type for wrapping a Java object that is known only as this base
 * type. The invoker's Take calls Java's take. Both classes map to the same Java class name but
 * keep separate member tables.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Telvavo.Cameraview.Picture
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.picture']/class[@name='SnapshotPictureRecorder']"
    [global::Android.Runtime.Register("com/telvavo/cameraview/picture/SnapshotPictureRecorder", DoNotGenerateAcw = true)]
    public abstract class SnapshotPictureRecorder : global::Com.Telvavo.Cameraview.Picture.PictureRecorder
    {
        /// <summary>
        /// Member table for the abstract class, used by the logger, the constructor and the
        /// class-lookup overrides.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/picture/SnapshotPictureRecorder", typeof (SnapshotPictureRecorder));

        // Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.picture']/class[@name='SnapshotPictureRecorder']/field[@name='LOG']"
        [Register ("LOG")]
        protected static global::Com.Telvavo.Cameraview.CameraLogger Log {
            get {
                // Reads the static LOG field on every access; there is no null-forgiving operator
                // here, so a null Java field yields null.
                return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraLogger> (_members.StaticFields.GetObjectValue ("LOG.Lcom/telvavo/cameraview/CameraLogger;").Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        internal static IntPtr class_ref {
            get {
                // The JNI class reference is owned by _members and callers do not release it.
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "_members metadata has been preserved")]
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get {
                // Gives subclasses and the runtime this class's own member table when resolving
                // SnapshotPictureRecorder members.
                return _members;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "_members metadata has been preserved")]
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            get {
                // With ThresholdType, this names the Java class and managed type the runtime
                // compares against when choosing how to dispatch.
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
        /// Wraps an existing Java object; it runs no Java constructor.
        /// </summary>
        protected SnapshotPictureRecorder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.picture']/class[@name='SnapshotPictureRecorder']/constructor[@name='SnapshotPictureRecorder' and count(parameter)=2 and parameter[1][@type='com.telvavo.cameraview.PictureResult.Stub'] and parameter[2][@type='com.telvavo.cameraview.picture.PictureRecorder.PictureResultListener']]"
        [global::Android.Runtime.Register (".ctor", "(Lcom/telvavo/cameraview/PictureResult$Stub;Lcom/telvavo/cameraview/picture/PictureRecorder$PictureResultListener;)V", "")]
        public unsafe SnapshotPictureRecorder (global::Com.Telvavo.Cameraview.PictureResult.Stub stub, global::Com.Telvavo.Cameraview.Picture.PictureRecorder.IPictureResultListener listener) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Returns early when a Java peer is already attached, so only one Java object backs
            // the instance.
            if (Handle != IntPtr.Zero)
                return;

            try {
                // Two arguments in signature order, with null sent as Java null; listener must be
                // implemented by a Java.Lang.Object or the cast throws InvalidCastException.
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue ((stub == null) ? IntPtr.Zero : ((global::Java.Lang.Object) stub).Handle);
                __args [1] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
                // The class is abstract, so GetType() is always a subclass here, and the Java
                // object is created for that subclass's Java type.
                var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/telvavo/cameraview/PictureResult$Stub;Lcom/telvavo/cameraview/picture/PictureRecorder$PictureResultListener;)V", ((object) this).GetType (), __args);
                // The handle is set before the Java constructor runs, so callbacks into managed
                // overrides during construction find this peer.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(Lcom/telvavo/cameraview/PictureResult$Stub;Lcom/telvavo/cameraview/picture/PictureRecorder$PictureResultListener;)V", this, __args);
            } finally {
                // Keeps the argument wrappers alive until the JNI calls complete, so their handles
                // stay valid.
                global::System.GC.KeepAlive (stub);
                global::System.GC.KeepAlive (listener);
            }
        }

    }

    /// <summary>
    /// Registered under the same Java class name with DoNotGenerateAcw, so no Java counterpart is
    /// made for it; it only wraps existing references.
    /// </summary>
    [global::Android.Runtime.Register ("com/telvavo/cameraview/picture/SnapshotPictureRecorder", DoNotGenerateAcw=true)]
    internal class SnapshotPictureRecorderInvoker : SnapshotPictureRecorder {
        /// <summary>
        /// Only wraps an existing handle, with transfer deciding whether the wrapper takes the
        /// reference over.
        /// </summary>
        public SnapshotPictureRecorderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "_members metadata has been preserved")]
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            // Returns the invoker's own table, whose managed peer type is
            // SnapshotPictureRecorderInvoker rather than the abstract base.
            get { return _members; }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "_members metadata has been preserved")]
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            // Reporting the invoker type makes the dispatch check treat a wrapped object as
            // exactly this type.
            get { return _members.ManagedPeerType; }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.picture']/class[@name='SnapshotPictureRecorder']/method[@name='take' and count(parameter)=0]"
        [global::Android.Runtime.Register ("take", "()V", "GetTakeHandler")]
        public override unsafe void Take ()
        {
            // Makes a virtual Java call, so the Java object's own class supplies the
            // implementation of take.
            _members.InstanceMethods.InvokeAbstractVoidMethod ("take.()V", this, null);
        }

        /// <summary>
        /// Separate table for the same Java class, keyed to the invoker type so lookups on wrapped
        /// objects match ThresholdType.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/picture/SnapshotPictureRecorder", typeof (SnapshotPictureRecorderInvoker));
    }
}
