/*
 * Gives Java BaseFilter objects that have no C# subclass a concrete managed wrapper, because
 * BaseFilter itself is abstract. It keeps its own _members keyed to BaseFilterInvoker. It
 * implements FragmentShader by calling the Java getFragmentShader.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;
namespace Com.Telvavo.Cameraview.Filter {
  [global::Android.Runtime.Register ("com/telvavo/cameraview/filter/BaseFilter", DoNotGenerateAcw=true)]
  internal class BaseFilterInvoker : BaseFilter {
    public BaseFilterInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

    static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/filter/BaseFilter", typeof (BaseFilterInvoker));

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    public override global::Java.Interop.JniPeerMembers JniPeerMembers {
      get { return _members; }
    }

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    protected override global::System.Type ThresholdType {
      get { return _members.ManagedPeerType; }
    }

    public override unsafe string FragmentShader {
      [Register ("getFragmentShader", "()Ljava/lang/String;", "GetGetFragmentShaderHandler")]
      get {
        const string __id = "getFragmentShader.()Ljava/lang/String;";
        // InvokeAbstractObjectMethod dispatches virtually, so the Java object's own
        // getFragmentShader implementation answers. The resulting local reference is released
        // after conversion.
        var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
        return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
      }
    }
  }
}
