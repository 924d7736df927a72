/*
 * Wraps a Java picture recorder that extends the snapshot GL recorder and is built from a picture
 * result stub, a Camera2 engine, a renderer preview and an output aspect ratio. The public
 * constructor creates the Java object through JNI and binds it to this managed peer. Taking a
 * picture and the renderer callbacks come from SnapshotGlPictureRecorder. The class-lookup members
 * all read the static _members table declared at the end of the class.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Telvavo.Cameraview.Picture
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.picture']/class[@name='Snapshot2PictureRecorder']"
    [global::Android.Runtime.Register("com/telvavo/cameraview/picture/Snapshot2PictureRecorder", DoNotGenerateAcw = true)]
    public class Snapshot2PictureRecorder : global::Com.Telvavo.Cameraview.Picture.SnapshotGlPictureRecorder
    {

        internal static IntPtr class_ref
        {
            get
            {
                // The JNI class reference is owned by _members, so internal callers use it without
                // releasing it.
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "_members metadata has been preserved")]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "_members metadata has been preserved")]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass
        {
            get
            {
                // With ThresholdType, this identifies the Java class and managed type used when
                // the runtime decides how to dispatch a call on an instance.
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2057:UnrecognizedReflectionPattern", Justification = "_members metadata has been preserved")]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Used to wrap an already existing Java object; it runs no Java constructor.
        /// </summary>
        protected Snapshot2PictureRecorder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.picture']/class[@name='Snapshot2PictureRecorder']/constructor[@name='Snapshot2PictureRecorder' and count(parameter)=4 and parameter[1][@type='com.telvavo.cameraview.PictureResult.Stub'] and parameter[2][@type='com.telvavo.cameraview.engine.Camera2Engine'] and parameter[3][@type='com.telvavo.cameraview.preview.RendererCameraPreview'] and parameter[4][@type='com.telvavo.cameraview.size.AspectRatio']]"
        [global::Android.Runtime.Register(".ctor", "(Lcom/telvavo/cameraview/PictureResult$Stub;Lcom/telvavo/cameraview/engine/Camera2Engine;Lcom/telvavo/cameraview/preview/RendererCameraPreview;Lcom/telvavo/cameraview/size/AspectRatio;)V", "")]
        public unsafe Snapshot2PictureRecorder(global::Com.Telvavo.Cameraview.PictureResult.Stub stub, global::Com.Telvavo.Cameraview.Engine.Camera2Engine engine, global::Com.Telvavo.Cameraview.Preview.IRendererCameraPreview preview, global::Com.Telvavo.Cameraview.Size.AspectRatio outputRatio) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero Handle means a Java peer is already attached, so the constructor returns
            // instead of creating a second Java object.
            if (Handle != IntPtr.Zero)
                return;

            try {
                // Four arguments in signature order; a null argument goes to Java as null, and
                // preview must be a Java.Lang.Object or the cast throws InvalidCastException
                // before anything is created.
                JniArgumentValue* __args = stackalloc JniArgumentValue [4];
                __args [0] = new JniArgumentValue((stub == null) ? IntPtr.Zero : ((global::Java.Lang.Object) stub).Handle);
                __args [1] = new JniArgumentValue((engine == null) ? IntPtr.Zero : ((global::Java.Lang.Object) engine).Handle);
                __args [2] = new JniArgumentValue((preview == null) ? IntPtr.Zero : ((global::Java.Lang.Object) preview).Handle);
                __args [3] = new JniArgumentValue((outputRatio == null) ? IntPtr.Zero : ((global::Java.Lang.Object) outputRatio).Handle);
                // Passing GetType() makes the Java object be created for the actual runtime type,
                // so a C# subclass gets an instance of its own Java class.
                var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/telvavo/cameraview/PictureResult$Stub;Lcom/telvavo/cameraview/engine/Camera2Engine;Lcom/telvavo/cameraview/preview/RendererCameraPreview;Lcom/telvavo/cameraview/size/AspectRatio;)V", ((object) this).GetType (), __args);
                // The handle is attached before FinishCreateInstance runs the Java constructor, so
                // any call that constructor makes back into managed overrides finds this peer.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(Lcom/telvavo/cameraview/PictureResult$Stub;Lcom/telvavo/cameraview/engine/Camera2Engine;Lcom/telvavo/cameraview/preview/RendererCameraPreview;Lcom/telvavo/cameraview/size/AspectRatio;)V", this, __args);
            } finally {
                // Keeps each managed argument wrapper alive until the JNI calls return, so the
                // handles copied into __args stay valid.
                global::System.GC.KeepAlive(stub);
                global::System.GC.KeepAlive(engine);
                global::System.GC.KeepAlive(preview);
                global::System.GC.KeepAlive(outputRatio);
            }
        }

        /// <summary>
        /// Although declared last, this static field is initialized before any member above can
        /// read it.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/picture/Snapshot2PictureRecorder", typeof (Snapshot2PictureRecorder));
    }
}
