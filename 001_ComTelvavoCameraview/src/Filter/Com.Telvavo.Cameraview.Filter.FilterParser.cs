/*
 * Wraps the Java class com/telvavo/cameraview/filter/FilterParser, which is built from an Android
 * TypedArray and exposes one IFilter through Filter. C# creates the Java object over JNI with the
 * TypedArray constructor. Reading Filter calls Java getFilter and wraps the result. When Java
 * calls getFilter on an object with a managed subclass, it reaches the C# override through
 * n_GetFilter.
 */
using System;
using Android.Runtime;
using Java.Interop;
namespace Com.Telvavo.Cameraview.Filter {
  [global::Android.Runtime.Register ("com/telvavo/cameraview/filter/FilterParser", DoNotGenerateAcw=true)]
  public class FilterParser : global::Java.Lang.Object {
    internal static new IntPtr class_ref {
      get {
        return _members.JniPeerType.PeerReference.Handle;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    public override global::Java.Interop.JniPeerMembers JniPeerMembers {
      get { return _members; }
    }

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
    /// Wraps an existing Java FilterParser reference. transfer decides whether this peer takes
    /// ownership of that reference.
    /// </summary>
    protected FilterParser (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

    static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/filter/FilterParser", typeof (FilterParser));

    // Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.filter']/class[@name='FilterParser']/constructor[@name='FilterParser' and count(parameter)=1 and parameter[1][@type='android.content.res.TypedArray']]"
    [Register (".ctor", "(Landroid/content/res/TypedArray;)V", "")]
    public unsafe FilterParser (global::Android.Content.Res.TypedArray array) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
    {
      // Skips creation when a Java object already backs this peer.
      if (Handle != IntPtr.Zero)
        return;

      try {
        JniArgumentValue* __args = stackalloc JniArgumentValue [1];
        // A null array is sent to Java as a null reference. Otherwise the TypedArray's own JNI
        // handle is passed without copying.
        __args [0] = new JniArgumentValue ((array == null) ? IntPtr.Zero : ((global::Java.Lang.Object) array).Handle);
        var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/res/TypedArray;)V", GetType (), __args);
        SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
        // Both steps receive the same argument buffer. StartCreateInstance allocates the Java
        // object for GetType(), SetHandle binds it to this peer, and FinishCreateInstance runs the
        // TypedArray constructor.
        _members.InstanceMethods.FinishCreateInstance ("(Landroid/content/res/TypedArray;)V", this, __args);
      } finally {
        // Keeps the TypedArray wrapper reachable until the constructor returns, so its handle
        // stays valid during the JNI call even if the caller holds no other reference to it.
        GC.KeepAlive (array);
      }
    }

    static Delegate? cb_getFilter;
#pragma warning disable 0169
    static Delegate GetGetFilterHandler ()
    {
      if (cb_getFilter == null)
        cb_getFilter = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFilter);
      return cb_getFilter;
    }

    static IntPtr n_GetFilter (IntPtr jnienv, IntPtr native__this)
    {
      global::Com.Telvavo.Cameraview.Filter.FilterParser __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.FilterParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      // Converts the managed IFilter from the virtual Filter property into a new local reference
      // for the Java caller.
      return JNIEnv.ToLocalJniHandle (__this.Filter);
    }
#pragma warning restore 0169

    public virtual unsafe global::Com.Telvavo.Cameraview.Filter.IFilter Filter {
      // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filter']/class[@name='FilterParser']/method[@name='getFilter' and count(parameter)=0]"
      [Register ("getFilter", "()Lcom/telvavo/cameraview/filter/Filter;", "GetGetFilterHandler")]
      get {
        const string __id = "getFilter.()Lcom/telvavo/cameraview/filter/Filter;";
        // The Java method returns com/telvavo/cameraview/filter/Filter, which is surfaced here as
        // IFilter. GetObject takes ownership of the local reference and reuses an existing managed
        // peer when there is one.
        var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
        return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.IFilter> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
      }
    }

  }
}
