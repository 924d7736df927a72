/*
 * Exposes the Java class com/telvavo/cameraview/filter/BaseFilter to C# and lets C# subclasses
 * override its methods. Calls made from C# look up a Java method or field in the shared _members
 * table by a "name.signature" key and run it over JNI, converting strings and float arrays on the
 * way. Calls made from Java arrive at the static n_* methods, which find the managed peer for the
 * Java reference and call the virtual C# member, so a C# override takes effect on both sides. Each
 * Get*Handler method builds the delegate for one n_* callback on first use and caches it in a
 * static field. The Register attribute on each overridable member names its handler.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;
namespace Com.Telvavo.Cameraview.Filter {
  /// <summary>
  /// The Register attribute binds this type to the Java class by its JNI name. DoNotGenerateAcw
  /// means no Android callable wrapper is built for BaseFilter itself, because the Java class it
  /// names already exists.
  /// </summary>
  [global::Android.Runtime.Register ("com/telvavo/cameraview/filter/BaseFilter", DoNotGenerateAcw=true)]
  public abstract class BaseFilter : global::Java.Lang.Object, global::Com.Telvavo.Cameraview.Filter.IFilter {
    // Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.filter']/class[@name='BaseFilter']/field[@name='DEFAULT_FRAGMENT_TEXTURE_COORDINATE_NAME']"
    [Register ("DEFAULT_FRAGMENT_TEXTURE_COORDINATE_NAME")]
    protected const string DefaultFragmentTextureCoordinateName = "vTextureCoord";
    // Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.filter']/class[@name='BaseFilter']/field[@name='DEFAULT_VERTEX_MVP_MATRIX_NAME']"
    [Register ("DEFAULT_VERTEX_MVP_MATRIX_NAME")]
    protected const string DefaultVertexMvpMatrixName = "uMVPMatrix";
    // Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.filter']/class[@name='BaseFilter']/field[@name='DEFAULT_VERTEX_POSITION_NAME']"
    [Register ("DEFAULT_VERTEX_POSITION_NAME")]
    protected const string DefaultVertexPositionName = "aPosition";
    // Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.filter']/class[@name='BaseFilter']/field[@name='DEFAULT_VERTEX_TEXTURE_COORDINATE_NAME']"
    [Register ("DEFAULT_VERTEX_TEXTURE_COORDINATE_NAME")]
    protected const string DefaultVertexTextureCoordinateName = "aTextureCoord";
    // Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.filter']/class[@name='BaseFilter']/field[@name='DEFAULT_VERTEX_TRANSFORM_MATRIX_NAME']"
    [Register ("DEFAULT_VERTEX_TRANSFORM_MATRIX_NAME")]
    protected const string DefaultVertexTransformMatrixName = "uTexMatrix";
    /// <summary>
    /// Cached delegate for the Java getVertexShader callback, null until GetGetVertexShaderHandler
    /// first runs. The other cb_* fields below work the same way for their own methods.
    /// </summary>
    static Delegate? cb_getVertexShader;
#pragma warning disable 0169
    /// <summary>
    /// Found by name through the third argument of the Register attribute on VertexShader. If two
    /// threads race here, each builds an equivalent delegate and the last assignment stays.
    /// </summary>
    static Delegate GetGetVertexShaderHandler ()
    {
      if (cb_getVertexShader == null)
        cb_getVertexShader = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetVertexShader);
      return cb_getVertexShader;
    }

    /// <summary>
    /// Entry point when Java calls getVertexShader on an object that has a managed peer. It
    /// resolves the peer without taking ownership of the borrowed handle, reads the virtual
    /// VertexShader, and returns the text to the Java caller as a new Java string local reference.
    /// </summary>
    static IntPtr n_GetVertexShader (IntPtr jnienv, IntPtr native__this)
    {
      global::Com.Telvavo.Cameraview.Filter.BaseFilter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.BaseFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      return JNIEnv.NewString (__this.VertexShader);
    }
#pragma warning restore 0169

    [Register ("fragmentTextureCoordinateName")]
    protected string? FragmentTextureCoordinateName {
      get {
        // The field key is the Java field name followed by its JNI type descriptor. The four
        // properties below use the same key pattern for their own fields.
        const string __id = "fragmentTextureCoordinateName.Ljava/lang/String;";
        var __v = _members.InstanceFields.GetObjectValue (__id, this).Handle;
        // TransferLocalRef makes GetString release the local reference it was given once the text
        // is read, so the getter leaves no JNI reference behind.
        return JNIEnv.GetString (__v, JniHandleOwnership.TransferLocalRef);
      }
      set {
        const string __id = "fragmentTextureCoordinateName.Ljava/lang/String;";
        // Makes a Java string from value and stores it in the field. The finally block deletes
        // this local reference even if SetValue throws. The field holds its own reference to the
        // string, so deleting the local one does not clear the field.
        IntPtr native_value = JNIEnv.NewString (value);
        try {
          _members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
        } finally {
          JNIEnv.DeleteLocalRef (native_value);
        }
      }
    }

    [Register ("vertexModelViewProjectionMatrixName")]
    protected string? VertexModelViewProjectionMatrixName {
      get {
        const string __id = "vertexModelViewProjectionMatrixName.Ljava/lang/String;";
        var __v = _members.InstanceFields.GetObjectValue (__id, this).Handle;
        return JNIEnv.GetString (__v, JniHandleOwnership.TransferLocalRef);
      }
      set {
        const string __id = "vertexModelViewProjectionMatrixName.Ljava/lang/String;";
        IntPtr native_value = JNIEnv.NewString (value);
        try {
          _members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
        } finally {
          JNIEnv.DeleteLocalRef (native_value);
        }
      }
    }

    [Register ("vertexPositionName")]
    protected string? VertexPositionName {
      get {
        const string __id = "vertexPositionName.Ljava/lang/String;";
        var __v = _members.InstanceFields.GetObjectValue (__id, this).Handle;
        return JNIEnv.GetString (__v, JniHandleOwnership.TransferLocalRef);
      }
      set {
        const string __id = "vertexPositionName.Ljava/lang/String;";
        IntPtr native_value = JNIEnv.NewString (value);
        try {
          _members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
        } finally {
          JNIEnv.DeleteLocalRef (native_value);
        }
      }
    }

    [Register ("vertexTextureCoordinateName")]
    protected string? VertexTextureCoordinateName {
      get {
        const string __id = "vertexTextureCoordinateName.Ljava/lang/String;";
        var __v = _members.InstanceFields.GetObjectValue (__id, this).Handle;
        return JNIEnv.GetString (__v, JniHandleOwnership.TransferLocalRef);
      }
      set {
        const string __id = "vertexTextureCoordinateName.Ljava/lang/String;";
        IntPtr native_value = JNIEnv.NewString (value);
        try {
          _members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
        } finally {
          JNIEnv.DeleteLocalRef (native_value);
        }
      }
    }

    [Register ("vertexTransformMatrixName")]
    protected string? VertexTransformMatrixName {
      get {
        const string __id = "vertexTransformMatrixName.Ljava/lang/String;";
        var __v = _members.InstanceFields.GetObjectValue (__id, this).Handle;
        return JNIEnv.GetString (__v, JniHandleOwnership.TransferLocalRef);
      }
      set {
        const string __id = "vertexTransformMatrixName.Ljava/lang/String;";
        IntPtr native_value = JNIEnv.NewString (value);
        try {
          _members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
        } finally {
          JNIEnv.DeleteLocalRef (native_value);
        }
      }
    }

    /// <summary>
    /// JNI handle of the Java BaseFilter class, taken from the static _members and shared by every
    /// instance.
    /// </summary>
    internal static new IntPtr class_ref {
      get {
        return _members.JniPeerType.PeerReference.Handle;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    public override global::Java.Interop.JniPeerMembers JniPeerMembers {
      // Returning this type's _members makes the Java.Lang.Object base resolve members against the
      // BaseFilter Java class.
      get { return _members; }
    }

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    protected override IntPtr ThresholdClass {
      // JNI class handle that marks BaseFilter as the declaring class of these members.
      get { return _members.JniPeerType.PeerReference.Handle; }
    }

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    protected override global::System.Type ThresholdType {
      // Together with ThresholdClass, this identifies BaseFilter as the declaring type. The
      // InvokeVirtual* helpers compare the object's runtime type against it. For a managed
      // subclass they call the Java BaseFilter method non-virtually, so an override that calls
      // base does not re-enter itself.
      get { return _members.ManagedPeerType; }
    }

    /// <summary>
    /// Wraps an existing Java object instead of creating one. transfer says whether this peer takes
    /// over the given reference. This is the path used when a Java object reaches C#.
    /// </summary>
    protected BaseFilter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

    /// <summary>
    /// Member lookup table for the Java class. Method and field keys such as "draw.(J[F)V" are
    /// resolved and cached through it. Because it is static, every BaseFilter peer shares it.
    /// </summary>
    static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/filter/BaseFilter", typeof (BaseFilter));

    // Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.filter']/class[@name='BaseFilter']/constructor[@name='BaseFilter' and count(parameter)=0]"
    [Register (".ctor", "()V", "")]
    public unsafe BaseFilter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
    {
      // A non-zero Handle means a Java object already backs this peer, for example when Java
      // created the object first and then built the managed side. In that case no second Java
      // object is made.
      if (Handle != IntPtr.Zero)
        return;

      // StartCreateInstance allocates a Java object of the class registered for GetType(). For a
      // C# subclass that is the subclass's callable wrapper, not BaseFilter. SetHandle takes
      // ownership of the local reference and binds the peer before FinishCreateInstance runs the
      // Java ()V constructor, so virtual calls made during construction can reach managed
      // overrides.
      JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
      SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
      _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
    }

    static Delegate? cb_createDefaultFragmentShader;
#pragma warning disable 0169
    static Delegate GetCreateDefaultFragmentShaderHandler ()
    {
      if (cb_createDefaultFragmentShader == null)
        cb_createDefaultFragmentShader = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CreateDefaultFragmentShader);
      return cb_createDefaultFragmentShader;
    }

    static IntPtr n_CreateDefaultFragmentShader (IntPtr jnienv, IntPtr native__this)
    {
      global::Com.Telvavo.Cameraview.Filter.BaseFilter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.BaseFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      // Calls the virtual CreateDefaultFragmentShader, so a C# override answers the Java caller,
      // and returns its text as a new Java string.
      return JNIEnv.NewString (__this.CreateDefaultFragmentShader ());
    }
#pragma warning restore 0169

    /// <summary>
    /// Abstract here because the Java method is abstract. C# subclasses must supply this string.
    /// Java objects without a managed subclass are read through BaseFilterInvoker.
    /// </summary>
    public abstract string FragmentShader {
      // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filter']/class[@name='BaseFilter']/method[@name='getFragmentShader' and count(parameter)=0]"
      [Register ("getFragmentShader", "()Ljava/lang/String;", "GetGetFragmentShaderHandler")]
      get;
    }

    /// <summary>
    /// Calls Java getVertexShader with virtual dispatch, so a Java subclass's override answers.
    /// When a C# subclass overrides this property, Java callers reach that override through
    /// n_GetVertexShader.
    /// </summary>
    public virtual unsafe string? VertexShader {
      // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filter']/class[@name='BaseFilter']/method[@name='getVertexShader' and count(parameter)=0]"
      [Register ("getVertexShader", "()Ljava/lang/String;", "GetGetVertexShaderHandler")]
      get {
        const string __id = "getVertexShader.()Ljava/lang/String;";
        var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
        return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
      }
    }

    // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filter']/class[@name='BaseFilter']/method[@name='createDefaultFragmentShader' and count(parameter)=0]"
    [Register ("createDefaultFragmentShader", "()Ljava/lang/String;", "GetCreateDefaultFragmentShaderHandler")]
    protected virtual unsafe string? CreateDefaultFragmentShader ()
    {
      const string __id = "createDefaultFragmentShader.()Ljava/lang/String;";
      // The Java result is a local reference, which GetString converts to a managed string and
      // then releases.
      var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
      return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
    }

    static Delegate? cb_createDefaultVertexShader;
#pragma warning disable 0169
    static Delegate GetCreateDefaultVertexShaderHandler ()
    {
      if (cb_createDefaultVertexShader == null)
        cb_createDefaultVertexShader = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CreateDefaultVertexShader);
      return cb_createDefaultVertexShader;
    }

    static IntPtr n_CreateDefaultVertexShader (IntPtr jnienv, IntPtr native__this)
    {
      global::Com.Telvavo.Cameraview.Filter.BaseFilter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.BaseFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      // Same pattern as n_CreateDefaultFragmentShader: the virtual C# method runs and its text
      // goes back to Java as a new string.
      return JNIEnv.NewString (__this.CreateDefaultVertexShader ());
    }
#pragma warning restore 0169

    // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filter']/class[@name='BaseFilter']/method[@name='createDefaultVertexShader' and count(parameter)=0]"
    [Register ("createDefaultVertexShader", "()Ljava/lang/String;", "GetCreateDefaultVertexShaderHandler")]
    protected virtual unsafe string? CreateDefaultVertexShader ()
    {
      const string __id = "createDefaultVertexShader.()Ljava/lang/String;";
      var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
      return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
    }

    static Delegate? cb_draw_JarrayF;
#pragma warning disable 0169
    static Delegate GetDraw_JarrayFHandler ()
    {
      if (cb_draw_JarrayF == null)
        cb_draw_JarrayF = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJL_V) n_Draw_JarrayF);
      return cb_draw_JarrayF;
    }

    /// <summary>
    /// Java-to-C# path for draw. The Java float[] is copied into a new managed array, the virtual
    /// Draw runs, and the contents are copied back, so changes an override makes to transformMatrix
    /// reach the Java caller. For example, an override that sets element 0 to 1 leaves element 0 of
    /// the Java array equal to 1 after return.
    /// </summary>
    static void n_Draw_JarrayF (IntPtr jnienv, IntPtr native__this, long timestampUs, IntPtr native_transformMatrix)
    {
      global::Com.Telvavo.Cameraview.Filter.BaseFilter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.BaseFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      float[]? transformMatrix = (float[]?) JNIEnv.GetArray (native_transformMatrix, JniHandleOwnership.DoNotTransfer, typeof (float));
      __this.Draw (timestampUs, transformMatrix);
      // A null Java array gives a null managed array, so nothing is copied back.
      if (transformMatrix != null)
        JNIEnv.CopyArray (transformMatrix, native_transformMatrix);
    }
#pragma warning restore 0169

    // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filter']/class[@name='BaseFilter']/method[@name='copy' and count(parameter)=0]"
    [Register ("copy", "()Lcom/telvavo/cameraview/filter/BaseFilter;", "")]
    public unsafe global::Com.Telvavo.Cameraview.Filter.IFilter Copy ()
    {
      const string __id = "copy.()Lcom/telvavo/cameraview/filter/BaseFilter;";
      // InvokeNonvirtualObjectMethod runs BaseFilter's own Java copy even when the object is a
      // subclass. Its Register entry names no handler and the method is not virtual, so C# cannot
      // override Copy.
      var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
      return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.IFilter> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
    }

    // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filter']/class[@name='BaseFilter']/method[@name='draw' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='float[]']]"
    [Register ("draw", "(J[F)V", "GetDraw_JarrayFHandler")]
    public virtual unsafe void Draw (long timestampUs, float[]? transformMatrix)
    {
      const string __id = "draw.(J[F)V";
      // The managed matrix is copied into a new Java float array for the call. The Java method
      // works on that copy, not on the managed array.
      IntPtr native_transformMatrix = JNIEnv.NewArray (transformMatrix);
      try {
        JniArgumentValue* __args = stackalloc JniArgumentValue [2];
        __args [0] = new JniArgumentValue (timestampUs);
        __args [1] = new JniArgumentValue (native_transformMatrix);
        _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
      } finally {
        // After the call, changes Java made to the array are copied back into transformMatrix and
        // the local reference is freed. Both steps happen only for a non-null matrix.
        if (transformMatrix != null) {
          JNIEnv.CopyArray (native_transformMatrix, transformMatrix);
          JNIEnv.DeleteLocalRef (native_transformMatrix);
        }
        // Keeps the managed array reachable until the copy-back has finished.
        GC.KeepAlive (transformMatrix);
      }
    }

    static Delegate? cb_onCopy;
#pragma warning disable 0169
    static Delegate GetOnCopyHandler ()
    {
      if (cb_onCopy == null)
        cb_onCopy = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_OnCopy);
      return cb_onCopy;
    }

    static IntPtr n_OnCopy (IntPtr jnienv, IntPtr native__this)
    {
      global::Com.Telvavo.Cameraview.Filter.BaseFilter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.BaseFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      // ToLocalJniHandle turns the returned peer into a new local reference for the Java caller.
      return JNIEnv.ToLocalJniHandle (__this.OnCopy ());
    }
#pragma warning restore 0169

    // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filter']/class[@name='BaseFilter']/method[@name='onCopy' and count(parameter)=0]"
    [Register ("onCopy", "()Lcom/telvavo/cameraview/filter/BaseFilter;", "GetOnCopyHandler")]
    protected virtual unsafe global::Com.Telvavo.Cameraview.Filter.BaseFilter OnCopy ()
    {
      const string __id = "onCopy.()Lcom/telvavo/cameraview/filter/BaseFilter;";
      var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
      // Wraps the returned Java reference and takes ownership of the local reference. If the
      // object already has a managed peer, that peer is reused.
      return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.BaseFilter> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
    }

    static Delegate? cb_onCreate_I;
#pragma warning disable 0169
    static Delegate GetOnCreate_IHandler ()
    {
      if (cb_onCreate_I == null)
        cb_onCreate_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_OnCreate_I);
      return cb_onCreate_I;
    }

    static void n_OnCreate_I (IntPtr jnienv, IntPtr native__this, int programHandle)
    {
      global::Com.Telvavo.Cameraview.Filter.BaseFilter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.BaseFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      // The int is passed through unchanged. OnCreate is virtual, so a C# override receives the
      // value.
      __this.OnCreate (programHandle);
    }
#pragma warning restore 0169

    // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filter']/class[@name='BaseFilter']/method[@name='onCreate' and count(parameter)=1 and parameter[1][@type='int']]"
    [Register ("onCreate", "(I)V", "GetOnCreate_IHandler")]
    public virtual unsafe void OnCreate (int programHandle)
    {
      const string __id = "onCreate.(I)V";
      JniArgumentValue* __args = stackalloc JniArgumentValue [1];
      __args [0] = new JniArgumentValue (programHandle);
      // Arguments go into a stack buffer of JniArgumentValue, one slot per Java parameter, in
      // declaration order.
      _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
    }

    static Delegate? cb_onDestroy;
#pragma warning disable 0169
    static Delegate GetOnDestroyHandler ()
    {
      if (cb_onDestroy == null)
        cb_onDestroy = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnDestroy);
      return cb_onDestroy;
    }

    static void n_OnDestroy (IntPtr jnienv, IntPtr native__this)
    {
      global::Com.Telvavo.Cameraview.Filter.BaseFilter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.BaseFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      __this.OnDestroy ();
    }
#pragma warning restore 0169

    // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filter']/class[@name='BaseFilter']/method[@name='onDestroy' and count(parameter)=0]"
    [Register ("onDestroy", "()V", "GetOnDestroyHandler")]
    public virtual unsafe void OnDestroy ()
    {
      const string __id = "onDestroy.()V";
      // onDestroy takes no arguments, so the argument pointer is null.
      _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
    }

    static Delegate? cb_onDraw_J;
#pragma warning disable 0169
    static Delegate GetOnDraw_JHandler ()
    {
      if (cb_onDraw_J == null)
        cb_onDraw_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_OnDraw_J);
      return cb_onDraw_J;
    }

    static void n_OnDraw_J (IntPtr jnienv, IntPtr native__this, long timestampUs)
    {
      global::Com.Telvavo.Cameraview.Filter.BaseFilter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.BaseFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      // The long timestamp crosses unchanged in both directions, here and in OnDraw below.
      __this.OnDraw (timestampUs);
    }
#pragma warning restore 0169

    // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filter']/class[@name='BaseFilter']/method[@name='onDraw' and count(parameter)=1 and parameter[1][@type='long']]"
    [Register ("onDraw", "(J)V", "GetOnDraw_JHandler")]
    protected virtual unsafe void OnDraw (long timestampUs)
    {
      const string __id = "onDraw.(J)V";
      JniArgumentValue* __args = stackalloc JniArgumentValue [1];
      __args [0] = new JniArgumentValue (timestampUs);
      _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
    }

    static Delegate? cb_onPostDraw_J;
#pragma warning disable 0169
    static Delegate GetOnPostDraw_JHandler ()
    {
      if (cb_onPostDraw_J == null)
        cb_onPostDraw_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_OnPostDraw_J);
      return cb_onPostDraw_J;
    }

    static void n_OnPostDraw_J (IntPtr jnienv, IntPtr native__this, long timestampUs)
    {
      global::Com.Telvavo.Cameraview.Filter.BaseFilter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.BaseFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      // Same dispatch as n_OnDraw_J, for the onPostDraw callback.
      __this.OnPostDraw (timestampUs);
    }
#pragma warning restore 0169

    // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filter']/class[@name='BaseFilter']/method[@name='onPostDraw' and count(parameter)=1 and parameter[1][@type='long']]"
    [Register ("onPostDraw", "(J)V", "GetOnPostDraw_JHandler")]
    protected virtual unsafe void OnPostDraw (long timestampUs)
    {
      const string __id = "onPostDraw.(J)V";
      JniArgumentValue* __args = stackalloc JniArgumentValue [1];
      __args [0] = new JniArgumentValue (timestampUs);
      _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
    }

    static Delegate? cb_onPreDraw_JarrayF;
#pragma warning disable 0169
    static Delegate GetOnPreDraw_JarrayFHandler ()
    {
      if (cb_onPreDraw_JarrayF == null)
        cb_onPreDraw_JarrayF = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJL_V) n_OnPreDraw_JarrayF);
      return cb_onPreDraw_JarrayF;
    }

    static void n_OnPreDraw_JarrayF (IntPtr jnienv, IntPtr native__this, long timestampUs, IntPtr native_transformMatrix)
    {
      global::Com.Telvavo.Cameraview.Filter.BaseFilter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.BaseFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      // Uses the same copy-in, copy-back handling as n_Draw_JarrayF, so edits an OnPreDraw
      // override makes to the matrix reach the Java array.
      float[]? transformMatrix = (float[]?) JNIEnv.GetArray (native_transformMatrix, JniHandleOwnership.DoNotTransfer, typeof (float));
      __this.OnPreDraw (timestampUs, transformMatrix);
      if (transformMatrix != null)
        JNIEnv.CopyArray (transformMatrix, native_transformMatrix);
    }
#pragma warning restore 0169

    // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filter']/class[@name='BaseFilter']/method[@name='onPreDraw' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='float[]']]"
    [Register ("onPreDraw", "(J[F)V", "GetOnPreDraw_JarrayFHandler")]
    protected virtual unsafe void OnPreDraw (long timestampUs, float[]? transformMatrix)
    {
      const string __id = "onPreDraw.(J[F)V";
      // Mirrors Draw: the matrix is copied to a Java array and the method is invoked. For a
      // non-null matrix, the finally block then copies the values back and releases the reference.
      IntPtr native_transformMatrix = JNIEnv.NewArray (transformMatrix);
      try {
        JniArgumentValue* __args = stackalloc JniArgumentValue [2];
        __args [0] = new JniArgumentValue (timestampUs);
        __args [1] = new JniArgumentValue (native_transformMatrix);
        _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
      } finally {
        if (transformMatrix != null) {
          JNIEnv.CopyArray (native_transformMatrix, transformMatrix);
          JNIEnv.DeleteLocalRef (native_transformMatrix);
        }
        GC.KeepAlive (transformMatrix);
      }
    }

    static Delegate? cb_setSize_II;
#pragma warning disable 0169
    static Delegate GetSetSize_IIHandler ()
    {
      if (cb_setSize_II == null)
        cb_setSize_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_SetSize_II);
      return cb_setSize_II;
    }

    static void n_SetSize_II (IntPtr jnienv, IntPtr native__this, int width, int height)
    {
      global::Com.Telvavo.Cameraview.Filter.BaseFilter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.BaseFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      // width and height are passed unchanged, in the order of the (II)V signature. Neither is
      // checked here.
      __this.SetSize (width, height);
    }
#pragma warning restore 0169

    // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filter']/class[@name='BaseFilter']/method[@name='setSize' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
    [Register ("setSize", "(II)V", "GetSetSize_IIHandler")]
    public virtual unsafe void SetSize (int width, int height)
    {
      const string __id = "setSize.(II)V";
      JniArgumentValue* __args = stackalloc JniArgumentValue [2];
      __args [0] = new JniArgumentValue (width);
      __args [1] = new JniArgumentValue (height);
      // The argument order matches the Java setSize(int, int) parameters: width first, then
      // height.
      _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
    }

    static Delegate? cb_getFragmentShader;
#pragma warning disable 0169
    static Delegate GetGetFragmentShaderHandler ()
    {
      if (cb_getFragmentShader == null)
        cb_getFragmentShader = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFragmentShader);
      return cb_getFragmentShader;
    }

    static IntPtr n_GetFragmentShader (IntPtr jnienv, IntPtr native__this)
    {
      global::Com.Telvavo.Cameraview.Filter.BaseFilter __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Filter.BaseFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      // Reads the abstract FragmentShader, which for a C# subclass is its override, and hands the
      // text to Java as a new string.
      return JNIEnv.NewString (__this.FragmentShader);
    }
#pragma warning restore 0169

  }
}
