/*
 * Wraps the Java CameraBaseEngine class in an abstract managed type, so .NET code can call into a
 * Java camera engine and also supply the engine methods that Java calls back. Calls into Java all
 * go through the shared _members object: each member builds a name-and-signature key, puts its
 * arguments into a stack array of JniArgumentValue, invokes the Java method, and wraps any
 * returned reference as a managed peer. Callbacks run the other way: Java enters a static n_
 * method, which finds the managed peer for the raw handle and calls an abstract member that a
 * subclass must implement. Reference arguments are held with GC.KeepAlive until the Java call
 * returns.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Engine {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.engine']/class[@name='CameraBaseEngine']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/CameraBaseEngine", DoNotGenerateAcw=true)]
	public abstract partial class CameraBaseEngine : global::Com.Telvavo.Cameraview.Engine.CameraEngine {
		/// <summary>
		/// Every member below uses this object. It ties the Java class name to this managed type
		/// and looks up and caches the method IDs named by the string keys. The class name here
		/// must match the Java class exactly, or every call fails at lookup.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/CameraBaseEngine", typeof (global::Com.Telvavo.Cameraview.Engine.CameraBaseEngine));

		/// <summary>
		/// Raw JNI handle of the Java class. The new modifier hides the base type's class_ref, so
		/// code that reads class_ref through this type gets the CameraBaseEngine class, not
		/// CameraEngine.
		/// </summary>
		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Returns this type's own members, so calls routed through the peer's members resolve
		/// against CameraBaseEngine and not the base class. The attributes only hide the property
		/// from debuggers and editors.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType below, tells the runtime which Java class and managed type
		/// this layer stands for. Both read from _members, so they always agree with the class used
		/// for method lookups.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// The managed type recorded in _members, which is typeof(CameraBaseEngine) as passed
			// in its initializer.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists, and no Java constructor runs on this path.
		/// transfer says whether this peer takes over the incoming reference or leaves it with the
		/// caller.
		/// </summary>
		protected CameraBaseEngine (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.engine']/class[@name='CameraBaseEngine']/constructor[@name='CameraBaseEngine' and count(parameter)=1]"
		[Register (".ctor", "(Lcom/telvavo/cameraview/engine/CameraEngine$Callback;)V", "")]
		protected unsafe CameraBaseEngine (global::Com.Telvavo.Cameraview.Engine.CameraEngine.ICallback? callback) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// JNI signature of the Java constructor that takes one CameraEngine$Callback. It must
			// match the Java declaration character for character, or instance creation fails.
			const string __id = "(Lcom/telvavo/cameraview/engine/CameraEngine$Callback;)V";

			// The base call passes IntPtr.Zero, so Handle is normally still zero here. When the
			// object is already bound to a Java instance, Handle is non-zero and returning early
			// avoids creating a second Java object for it.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// One JNI argument slot on the stack. It exists only for this constructor call, so
				// no pointer to it may be kept after the call returns.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null callback goes to Java as a null reference (IntPtr.Zero) and does not fail
				// here.
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : callback.Handle);
				// Passes the runtime type rather than typeof(CameraBaseEngine), so a managed
				// subclass gets the Java class registered for that subclass. __r holds a local
				// reference to the new Java object.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				// Binds the new Java object to this peer and takes over the local reference. This
				// must happen before FinishCreateInstance, which works on the bound instance
				// through this.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes the two-step creation begun by StartCreateInstance, using the same
				// signature key and the same argument array.
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Keeps callback reachable until the JNI call has finished, so the handle placed
				// in __args stays valid while Java reads it. Being in finally, it also runs when
				// creation throws.
				global::System.GC.KeepAlive (callback);
			}
		}

		static Delegate? cb_getFrameProcessingAvailableSizes;
		#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on FrameProcessingAvailableSizes names this method as a string.
		/// The runtime finds it by that name when it registers native methods for a subclass, so
		/// renaming it silently breaks the Java callback.
		/// </summary>
		static Delegate GetFrameProcessingAvailableSizesHandler ()
		{
			// The first call builds the delegate through JNINativeWrapper. It wraps
			// n_FrameProcessingAvailableSizes so that a managed exception is passed on to the Java
			// side instead of crossing the native boundary unhandled.
			if (cb_getFrameProcessingAvailableSizes == null)
				cb_getFrameProcessingAvailableSizes = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_FrameProcessingAvailableSizes);
			return cb_getFrameProcessingAvailableSizes;
		}

		/// <summary>
		/// The entry point Java invokes. jnienv and native__this arrive as raw pointers, and the
		/// return value must be a JNI reference that Java can read.
		/// </summary>
		static IntPtr n_FrameProcessingAvailableSizes (IntPtr jnienv, IntPtr native__this)
		{
			// Uses DoNotTransfer because the this-reference belongs to the current JNI call frame,
			// and the peer must not release it. The null-forgiving ! assumes that a managed peer
			// is found for native__this.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.CameraBaseEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the managed IList returned by the subclass to a java.util.List and hands it
			// back as a local reference, which becomes the value Java receives from
			// getFrameProcessingAvailableSizes.
			return global::Android.Runtime.JavaList<global::Com.Telvavo.Cameraview.Size.Size>.ToLocalJniHandle (__this.FrameProcessingAvailableSizes);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine']/class[@name='CameraBaseEngine']/method[@name='getFrameProcessingAvailableSizes' and count(parameter)=0]"
		protected abstract global::System.Collections.Generic.IList<global::Com.Telvavo.Cameraview.Size.Size>? FrameProcessingAvailableSizes {
			// A subclass supplies this list. The attribute binds it to the Java getter, and its
			// third argument names the handler above that carries the call back to managed code.
			[Register ("getFrameProcessingAvailableSizes", "()Ljava/util/List;", "GetFrameProcessingAvailableSizesHandler")] get;
		}

		/// <summary>
		/// Cached delegate for getPreviewStreamAvailableSizes. It follows the same build-once
		/// pattern as the frame processing sizes handler.
		/// </summary>
		static Delegate? cb_getPreviewStreamAvailableSizes;
		#pragma warning disable 0169
		/// <summary>
		/// Found by name from the Register attribute on PreviewStreamAvailableSizes, so this name
		/// and that string must change together.
		/// </summary>
		static Delegate GetPreviewStreamAvailableSizesHandler ()
		{
			// Built lazily through JNINativeWrapper, so exceptions thrown by the subclass getter
			// are passed to Java rather than left unhandled in native code.
			if (cb_getPreviewStreamAvailableSizes == null)
				cb_getPreviewStreamAvailableSizes = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_PreviewStreamAvailableSizes);
			return cb_getPreviewStreamAvailableSizes;
		}

		/// <summary>
		/// Called by Java with the raw environment and object pointers. It returns the subclass's
		/// preview size list as a JNI reference.
		/// </summary>
		static IntPtr n_PreviewStreamAvailableSizes (IntPtr jnienv, IntPtr native__this)
		{
			// The this-reference stays owned by the JNI frame (DoNotTransfer), and the peer lookup
			// is expected to succeed for a bound object.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.CameraBaseEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed list is copied into a Java list handle on each call. Changes the
			// subclass makes later to the same IList do not reach a list Java already holds.
			return global::Android.Runtime.JavaList<global::Com.Telvavo.Cameraview.Size.Size>.ToLocalJniHandle (__this.PreviewStreamAvailableSizes);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine']/class[@name='CameraBaseEngine']/method[@name='getPreviewStreamAvailableSizes' and count(parameter)=0]"
		protected abstract global::System.Collections.Generic.IList<global::Com.Telvavo.Cameraview.Size.Size>? PreviewStreamAvailableSizes {
			// Read by Java through getPreviewStreamAvailableSizes. A subclass must override this
			// getter, since the property is abstract and has no setter.
			[Register ("getPreviewStreamAvailableSizes", "()Ljava/util/List;", "GetPreviewStreamAvailableSizesHandler")] get;
		}

		static Delegate? cb_instantiateFrameManager_I;
		#pragma warning disable 0169
		/// <summary>
		/// Referenced by name from the Register attribute on InstantiateFrameManager. The runtime
		/// calls it during native method registration, not ordinary code.
		/// </summary>
		static Delegate GetInstantiateFrameManager_IHandler ()
		{
			// Wraps n_InstantiateFrameManager_I once; the _JniMarshal_PPI_L cast fixes the shape
			// to two pointers and an int in, one reference out.
			if (cb_instantiateFrameManager_I == null)
				cb_instantiateFrameManager_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_InstantiateFrameManager_I);
			return cb_instantiateFrameManager_I;
		}

		/// <summary>
		/// poolSize arrives as a plain Java int and needs no conversion before it is handed to the
		/// subclass.
		/// </summary>
		static IntPtr n_InstantiateFrameManager_I (IntPtr jnienv, IntPtr native__this, int poolSize)
		{
			// Recovers the managed engine without taking ownership of the caller's reference.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.CameraBaseEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Turns the FrameManager the subclass returns into a local JNI reference for Java. A
			// null result is returned to Java as a null reference.
			return JNIEnv.ToLocalJniHandle (__this.InstantiateFrameManager (poolSize));
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine']/class[@name='CameraBaseEngine']/method[@name='instantiateFrameManager' and count(parameter)=1]"
		[Register ("instantiateFrameManager", "(I)Lcom/telvavo/cameraview/frame/FrameManager;", "GetInstantiateFrameManager_IHandler")]
		protected abstract global::Com.Telvavo.Cameraview.Frame.FrameManager? InstantiateFrameManager (int poolSize);

		/// <summary>
		/// Delegate cache for the void, parameterless onPreviewStreamSizeChanged callback.
		/// </summary>
		static Delegate? cb_onPreviewStreamSizeChanged;
		#pragma warning disable 0169
		/// <summary>
		/// Found by name from the Register attribute on OnPreviewStreamSizeChanged. Keep the two
		/// names in step.
		/// </summary>
		static Delegate GetOnPreviewStreamSizeChangedHandler ()
		{
			// Built once through JNINativeWrapper around n_OnPreviewStreamSizeChanged, with the
			// _JniMarshal_PP_V shape: two pointers in, nothing back.
			if (cb_onPreviewStreamSizeChanged == null)
				cb_onPreviewStreamSizeChanged = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnPreviewStreamSizeChanged);
			return cb_onPreviewStreamSizeChanged;
		}

		/// <summary>
		/// Java calls this with no arguments beyond the object, and nothing is returned.
		/// </summary>
		static void n_OnPreviewStreamSizeChanged (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed peer while leaving the reference with the JNI frame.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.CameraBaseEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Passes control to the subclass override. Any exception it throws goes back through
			// the JNINativeWrapper delegate.
			__this.OnPreviewStreamSizeChanged ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine']/class[@name='CameraBaseEngine']/method[@name='onPreviewStreamSizeChanged' and count(parameter)=0]"
		[Register ("onPreviewStreamSizeChanged", "()V", "GetOnPreviewStreamSizeChangedHandler")]
		protected abstract void OnPreviewStreamSizeChanged ();

		/// <summary>
		/// Delegate cache for onTakePicture, which receives a PictureResult$Stub and a boolean.
		/// </summary>
		static Delegate? cb_onTakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_Z;
		#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on OnTakePicture. The long name encodes the Java
		/// parameter types, so it must match that string exactly.
		/// </summary>
		static Delegate GetOnTakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_ZHandler ()
		{
			// The _JniMarshal_PPLZ_V shape is two pointers, one object reference and a boolean in,
			// with no return value.
			if (cb_onTakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_Z == null)
				cb_onTakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZ_V) n_OnTakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_Z);
			return cb_onTakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_Z;
		}

		/// <summary>
		/// native_stub is a raw JNI reference. doMetering arrives already converted to a C# bool.
		/// </summary>
		static void n_OnTakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_stub, bool doMetering)
		{
			// Gets the engine peer from the object pointer. The reference stays with the JNI
			// frame.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.CameraBaseEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the stub without taking ownership. A zero handle yields null, which the
			// nullable parameter of OnTakePicture accepts.
			var stub = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.PictureResult.Stub> (native_stub, JniHandleOwnership.DoNotTransfer);
			// Hands the stub and the metering flag to the subclass.
			__this.OnTakePicture (stub, doMetering);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine']/class[@name='CameraBaseEngine']/method[@name='onTakePicture' and count(parameter)=2]"
		[Register ("onTakePicture", "(Lcom/telvavo/cameraview/PictureResult$Stub;Z)V", "GetOnTakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_ZHandler")]
		protected abstract void OnTakePicture (global::Com.Telvavo.Cameraview.PictureResult.Stub? stub, bool doMetering);

		/// <summary>
		/// Delegate cache for onTakePictureSnapshot, which receives a picture stub, an output
		/// AspectRatio and a boolean.
		/// </summary>
		static Delegate? cb_onTakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_Z;
		#pragma warning disable 0169
		/// <summary>
		/// Found through the Register attribute on OnTakePictureSnapshot. The name spells out all
		/// three Java parameter types.
		/// </summary>
		static Delegate GetOnTakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_ZHandler ()
		{
			// The _JniMarshal_PPLLZ_V shape adds a second object reference before the boolean,
			// matching the Java parameter order stub, ratio, flag.
			if (cb_onTakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_Z == null)
				cb_onTakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLZ_V) n_OnTakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_Z);
			return cb_onTakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_Z;
		}

		/// <summary>
		/// Both object arguments arrive as raw references and are wrapped separately below.
		/// </summary>
		static void n_OnTakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_stub, IntPtr native_outputRatio, bool doMetering)
		{
			// Finds the engine peer without releasing the JNI frame's reference.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.CameraBaseEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the stub with DoNotTransfer. A null Java argument becomes a null managed stub.
			var stub = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.PictureResult.Stub> (native_stub, JniHandleOwnership.DoNotTransfer);
			// Wraps the aspect ratio the same way, so outputRatio may also be null when the
			// subclass receives it.
			var outputRatio = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.AspectRatio> (native_outputRatio, JniHandleOwnership.DoNotTransfer);
			// Calls the subclass in the same argument order as the Java method.
			__this.OnTakePictureSnapshot (stub, outputRatio, doMetering);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine']/class[@name='CameraBaseEngine']/method[@name='onTakePictureSnapshot' and count(parameter)=3]"
		[Register ("onTakePictureSnapshot", "(Lcom/telvavo/cameraview/PictureResult$Stub;Lcom/telvavo/cameraview/size/AspectRatio;Z)V", "GetOnTakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_ZHandler")]
		protected abstract void OnTakePictureSnapshot (global::Com.Telvavo.Cameraview.PictureResult.Stub? stub, global::Com.Telvavo.Cameraview.Size.AspectRatio? outputRatio, bool doMetering);

		/// <summary>
		/// Delegate cache for onTakeVideo, which receives one VideoResult$Stub.
		/// </summary>
		static Delegate? cb_onTakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_;
		#pragma warning disable 0169
		/// <summary>
		/// Referenced by name from the Register attribute on OnTakeVideo.
		/// </summary>
		static Delegate GetOnTakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_Handler ()
		{
			// The _JniMarshal_PPL_V shape is two pointers and one object reference, with no return
			// value.
			if (cb_onTakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_ == null)
				cb_onTakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnTakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_);
			return cb_onTakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_;
		}

		/// <summary>
		/// The only argument besides the object pointers is the video stub reference.
		/// </summary>
		static void n_OnTakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_ (IntPtr jnienv, IntPtr native__this, IntPtr native_stub)
		{
			// Finds the engine peer while leaving the reference owned by the JNI call.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.CameraBaseEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the stub without ownership, giving null for a null Java argument.
			var stub = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.VideoResult.Stub> (native_stub, JniHandleOwnership.DoNotTransfer);
			// Passes the stub to the subclass implementation.
			__this.OnTakeVideo (stub);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine']/class[@name='CameraBaseEngine']/method[@name='onTakeVideo' and count(parameter)=1]"
		[Register ("onTakeVideo", "(Lcom/telvavo/cameraview/VideoResult$Stub;)V", "GetOnTakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_Handler")]
		protected abstract void OnTakeVideo (global::Com.Telvavo.Cameraview.VideoResult.Stub? stub);

		/// <summary>
		/// Delegate cache for onTakeVideoSnapshot, which receives a video stub and an output
		/// AspectRatio.
		/// </summary>
		static Delegate? cb_onTakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_;
		#pragma warning disable 0169
		/// <summary>
		/// Found through the Register attribute on OnTakeVideoSnapshot, whose handler string
		/// repeats this exact name.
		/// </summary>
		static Delegate GetOnTakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_Handler ()
		{
			// The _JniMarshal_PPLL_V shape carries two object references after the pointers and
			// returns nothing.
			if (cb_onTakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_ == null)
				cb_onTakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnTakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_);
			return cb_onTakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_;
		}

		/// <summary>
		/// Receives the stub and the ratio as raw references, in the Java parameter order.
		/// </summary>
		static void n_OnTakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_ (IntPtr jnienv, IntPtr native__this, IntPtr native_stub, IntPtr native_outputRatio)
		{
			// Finds the managed engine without taking the reference.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.CameraBaseEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the video stub, which is null when Java passes null.
			var stub = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.VideoResult.Stub> (native_stub, JniHandleOwnership.DoNotTransfer);
			// Wraps the output ratio, also possibly null.
			var outputRatio = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.AspectRatio> (native_outputRatio, JniHandleOwnership.DoNotTransfer);
			// Calls the subclass with the stub and the ratio.
			__this.OnTakeVideoSnapshot (stub, outputRatio);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine']/class[@name='CameraBaseEngine']/method[@name='onTakeVideoSnapshot' and count(parameter)=2]"
		[Register ("onTakeVideoSnapshot", "(Lcom/telvavo/cameraview/VideoResult$Stub;Lcom/telvavo/cameraview/size/AspectRatio;)V", "GetOnTakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Lcom_telvavo_cameraview_size_AspectRatio_Handler")]
		protected abstract void OnTakeVideoSnapshot (global::Com.Telvavo.Cameraview.VideoResult.Stub? stub, global::Com.Telvavo.Cameraview.Size.AspectRatio? outputRatio);

		/// <summary>
		/// Read-only from managed code. Each read calls Java's getAngles, so the value always
		/// reflects the Java side; no managed field backs it.
		/// </summary>
		public override unsafe global::Com.Telvavo.Cameraview.Engine.Offset.Angles? Angles {
			[Register ("getAngles", "()Lcom/telvavo/cameraview/engine/offset/Angles;", "GetGetAnglesHandler")]
			get {
				const string __id = "getAngles.()Lcom/telvavo/cameraview/engine/offset/Angles;";
				// __rm is a local reference. TransferLocalRef on the next line lets GetObject take
				// it over, so __rm must not be used after that.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Offset.Angles> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Audio is held on the Java side. Both accessors cross into Java on every use, and any
		/// checks are left to the Java setter.
		/// </summary>
		public override unsafe global::Com.Telvavo.Cameraview.Controls.Audio? Audio {
			[Register ("getAudio", "()Lcom/telvavo/cameraview/controls/Audio;", "GetGetAudioHandler")]
			get {
				const string __id = "getAudio.()Lcom/telvavo/cameraview/controls/Audio;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Audio> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setAudio", "(Lcom/telvavo/cameraview/controls/Audio;)V", "GetSetAudio_Lcom_telvavo_cameraview_controls_Audio_Handler")]
			set {
				const string __id = "setAudio.(Lcom/telvavo/cameraview/controls/Audio;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null value is sent to Java as a null reference.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : value.Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Keeps value alive until the JNI call returns, so its handle stays valid
					// during the call.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// An int passes by value in one JNI slot. The empty finally shows that there is no
		/// reference argument to keep alive.
		/// </summary>
		public override unsafe int AudioBitRate {
			[Register ("getAudioBitRate", "()I", "GetGetAudioBitRateHandler")]
			get {
				const string __id = "getAudioBitRate.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setAudioBitRate", "(I)V", "GetSetAudioBitRate_IHandler")]
			set {
				const string __id = "setAudioBitRate.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The value is passed unchanged, with no range check on the managed side.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Same pattern as Audio: the getter wraps the returned reference, and the setter sends the
		/// value's handle or null.
		/// </summary>
		public override unsafe global::Com.Telvavo.Cameraview.Controls.AudioCodec? AudioCodec {
			[Register ("getAudioCodec", "()Lcom/telvavo/cameraview/controls/AudioCodec;", "GetGetAudioCodecHandler")]
			get {
				const string __id = "getAudioCodec.()Lcom/telvavo/cameraview/controls/AudioCodec;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.AudioCodec> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setAudioCodec", "(Lcom/telvavo/cameraview/controls/AudioCodec;)V", "GetSetAudioCodec_Lcom_telvavo_cameraview_controls_AudioCodec_Handler")]
			set {
				const string __id = "setAudioCodec.(Lcom/telvavo/cameraview/controls/AudioCodec;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : value.Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Protects the codec's handle from collection while Java reads it.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// J in the JNI signature is Java long, so the value is read and written as a 64-bit
		/// integer in both directions.
		/// </summary>
		public override unsafe long AutoFocusResetDelay {
			[Register ("getAutoFocusResetDelay", "()J", "GetGetAutoFocusResetDelayHandler")]
			get {
				const string __id = "getAutoFocusResetDelay.()J";
				return _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
			}
			[Register ("setAutoFocusResetDelay", "(J)V", "GetSetAutoFocusResetDelay_JHandler")]
			set {
				const string __id = "setAutoFocusResetDelay.(J)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// No setter is exposed here. Each read returns a wrapped CameraOptions reference obtained
		/// from Java at that moment.
		/// </summary>
		public override unsafe global::Com.Telvavo.Cameraview.CameraOptions? CameraOptions {
			[Register ("getCameraOptions", "()Lcom/telvavo/cameraview/CameraOptions;", "GetGetCameraOptionsHandler")]
			get {
				const string __id = "getCameraOptions.()Lcom/telvavo/cameraview/CameraOptions;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.CameraOptions> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// F is Java float. InvokeVirtualSingleMethod returns it as a C# float, read-only here.
		/// </summary>
		public override unsafe float ExposureCorrectionValue {
			[Register ("getExposureCorrectionValue", "()F", "GetGetExposureCorrectionValueHandler")]
			get {
				const string __id = "getExposureCorrectionValue.()F";
				return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
			}
		}

		/// <summary>
		/// Facing can be read and set. Setting passes the managed peer's handle, or null.
		/// </summary>
		public override unsafe global::Com.Telvavo.Cameraview.Controls.Facing? Facing {
			[Register ("getFacing", "()Lcom/telvavo/cameraview/controls/Facing;", "GetGetFacingHandler")]
			get {
				const string __id = "getFacing.()Lcom/telvavo/cameraview/controls/Facing;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Facing> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setFacing", "(Lcom/telvavo/cameraview/controls/Facing;)V", "GetSetFacing_Lcom_telvavo_cameraview_controls_Facing_Handler")]
			set {
				const string __id = "setFacing.(Lcom/telvavo/cameraview/controls/Facing;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : value.Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Keeps the Facing object alive until setFacing returns in Java.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Read-only here. Flash is fetched from Java on each access.
		/// </summary>
		public override unsafe global::Com.Telvavo.Cameraview.Controls.Flash? Flash {
			[Register ("getFlash", "()Lcom/telvavo/cameraview/controls/Flash;", "GetGetFlashHandler")]
			get {
				const string __id = "getFlash.()Lcom/telvavo/cameraview/controls/Flash;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Flash> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Returns whatever frame manager the Java engine holds at the time of the call, wrapped
		/// from a local reference.
		/// </summary>
		public override unsafe global::Com.Telvavo.Cameraview.Frame.FrameManager? FrameManager {
			[Register ("getFrameManager", "()Lcom/telvavo/cameraview/frame/FrameManager;", "GetGetFrameManagerHandler")]
			get {
				const string __id = "getFrameManager.()Lcom/telvavo/cameraview/frame/FrameManager;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Frame.FrameManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Read-only int from Java's getFrameProcessingFormat.
		/// </summary>
		public override unsafe int FrameProcessingFormat {
			[Register ("getFrameProcessingFormat", "()I", "GetGetFrameProcessingFormatHandler")]
			get {
				const string __id = "getFrameProcessingFormat.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

		/// <summary>
		/// Maximum frame processing height as an int. The setter passes it through unchanged.
		/// </summary>
		public override unsafe int FrameProcessingMaxHeight {
			[Register ("getFrameProcessingMaxHeight", "()I", "GetGetFrameProcessingMaxHeightHandler")]
			get {
				const string __id = "getFrameProcessingMaxHeight.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setFrameProcessingMaxHeight", "(I)V", "GetSetFrameProcessingMaxHeight_IHandler")]
			set {
				const string __id = "setFrameProcessingMaxHeight.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// The width counterpart of FrameProcessingMaxHeight, with the same get and set path
		/// through Java.
		/// </summary>
		public override unsafe int FrameProcessingMaxWidth {
			[Register ("getFrameProcessingMaxWidth", "()I", "GetGetFrameProcessingMaxWidthHandler")]
			get {
				const string __id = "getFrameProcessingMaxWidth.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setFrameProcessingMaxWidth", "(I)V", "GetSetFrameProcessingMaxWidth_IHandler")]
			set {
				const string __id = "setFrameProcessingMaxWidth.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Pool size is stored by the Java engine. The setter sends the int as given, with no
		/// managed validation.
		/// </summary>
		public override unsafe int FrameProcessingPoolSize {
			[Register ("getFrameProcessingPoolSize", "()I", "GetGetFrameProcessingPoolSizeHandler")]
			get {
				const string __id = "getFrameProcessingPoolSize.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setFrameProcessingPoolSize", "(I)V", "GetSetFrameProcessingPoolSize_IHandler")]
			set {
				const string __id = "setFrameProcessingPoolSize.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Z in the signature is Java boolean. The result is read fresh from Java on every access.
		/// </summary>
		public override unsafe bool HasFrameProcessors {
			[Register ("hasFrameProcessors", "()Z", "GetHasFrameProcessorsHandler")]
			get {
				const string __id = "hasFrameProcessors.()Z";
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		/// <summary>
		/// Read-only Hdr value, wrapped from the local reference that Java returns.
		/// </summary>
		public override unsafe global::Com.Telvavo.Cameraview.Controls.Hdr? Hdr {
			[Register ("getHdr", "()Lcom/telvavo/cameraview/controls/Hdr;", "GetGetHdrHandler")]
			get {
				const string __id = "getHdr.()Lcom/telvavo/cameraview/controls/Hdr;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Hdr> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Asks Java whether a picture capture is in progress. The answer can change between two
		/// reads.
		/// </summary>
		public override unsafe bool IsTakingPicture {
			[Register ("isTakingPicture", "()Z", "GetIsTakingPictureHandler")]
			get {
				const string __id = "isTakingPicture.()Z";
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		/// <summary>
		/// Asks Java whether video recording is in progress, fetched on each access.
		/// </summary>
		public override unsafe bool IsTakingVideo {
			[Register ("isTakingVideo", "()Z", "GetIsTakingVideoHandler")]
			get {
				const string __id = "isTakingVideo.()Z";
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		/// <summary>
		/// Returns an Android Location peer, or null when the Java getter returns null.
		/// </summary>
		public override unsafe global::Android.Locations.Location? Location {
			[Register ("getLocation", "()Landroid/location/Location;", "GetGetLocationHandler")]
			get {
				const string __id = "getLocation.()Landroid/location/Location;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Mode can be read and set. Both directions go through the Java getter and setter.
		/// </summary>
		public override unsafe global::Com.Telvavo.Cameraview.Controls.Mode? Mode {
			[Register ("getMode", "()Lcom/telvavo/cameraview/controls/Mode;", "GetGetModeHandler")]
			get {
				const string __id = "getMode.()Lcom/telvavo/cameraview/controls/Mode;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Mode> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setMode", "(Lcom/telvavo/cameraview/controls/Mode;)V", "GetSetMode_Lcom_telvavo_cameraview_controls_Mode_Handler")]
			set {
				const string __id = "setMode.(Lcom/telvavo/cameraview/controls/Mode;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : value.Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// The Java type is Overlay, exposed here through the IOverlay interface, so setter values
		/// are passed by their interface handle.
		/// </summary>
		public override unsafe global::Com.Telvavo.Cameraview.Overlay.IOverlay? Overlay {
			[Register ("getOverlay", "()Lcom/telvavo/cameraview/overlay/Overlay;", "GetGetOverlayHandler")]
			get {
				const string __id = "getOverlay.()Lcom/telvavo/cameraview/overlay/Overlay;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Overlay.IOverlay> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setOverlay", "(Lcom/telvavo/cameraview/overlay/Overlay;)V", "GetSetOverlay_Lcom_telvavo_cameraview_overlay_Overlay_Handler")]
			set {
				const string __id = "setOverlay.(Lcom/telvavo/cameraview/overlay/Overlay;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : value.Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Keeps the overlay alive through the setOverlay call.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Read-only PictureFormat wrapped from Java's return value.
		/// </summary>
		public override unsafe global::Com.Telvavo.Cameraview.Controls.PictureFormat? PictureFormat {
			[Register ("getPictureFormat", "()Lcom/telvavo/cameraview/controls/PictureFormat;", "GetGetPictureFormatHandler")]
			get {
				const string __id = "getPictureFormat.()Lcom/telvavo/cameraview/controls/PictureFormat;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.PictureFormat> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Boolean flag kept by Java. The setter passes the bool directly in one slot.
		/// </summary>
		public override unsafe bool PictureMetering {
			[Register ("getPictureMetering", "()Z", "GetGetPictureMeteringHandler")]
			get {
				const string __id = "getPictureMetering.()Z";
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
			[Register ("setPictureMetering", "(Z)V", "GetSetPictureMetering_ZHandler")]
			set {
				const string __id = "setPictureMetering.(Z)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Picture size selector, typed by the ISizeSelector interface. It can be read and replaced
		/// through Java.
		/// </summary>
		public override unsafe global::Com.Telvavo.Cameraview.Size.ISizeSelector? PictureSizeSelector {
			[Register ("getPictureSizeSelector", "()Lcom/telvavo/cameraview/size/SizeSelector;", "GetGetPictureSizeSelectorHandler")]
			get {
				const string __id = "getPictureSizeSelector.()Lcom/telvavo/cameraview/size/SizeSelector;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.ISizeSelector> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setPictureSizeSelector", "(Lcom/telvavo/cameraview/size/SizeSelector;)V", "GetSetPictureSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_Handler")]
			set {
				const string __id = "setPictureSizeSelector.(Lcom/telvavo/cameraview/size/SizeSelector;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : value.Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Holds the selector alive until Java has received its handle.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Separate metering flag for snapshots, stored and read through Java just like
		/// PictureMetering.
		/// </summary>
		public override unsafe bool PictureSnapshotMetering {
			[Register ("getPictureSnapshotMetering", "()Z", "GetGetPictureSnapshotMeteringHandler")]
			get {
				const string __id = "getPictureSnapshotMetering.()Z";
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
			[Register ("setPictureSnapshotMetering", "(Z)V", "GetSetPictureSnapshotMetering_ZHandler")]
			set {
				const string __id = "setPictureSnapshotMetering.(Z)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// The preview object is exchanged with Java by reference. Setting null passes a Java null.
		/// </summary>
		public override unsafe global::Com.Telvavo.Cameraview.Preview.CameraPreview? Preview {
			[Register ("getPreview", "()Lcom/telvavo/cameraview/preview/CameraPreview;", "GetGetPreviewHandler")]
			get {
				const string __id = "getPreview.()Lcom/telvavo/cameraview/preview/CameraPreview;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Preview.CameraPreview> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setPreview", "(Lcom/telvavo/cameraview/preview/CameraPreview;)V", "GetSetPreview_Lcom_telvavo_cameraview_preview_CameraPreview_Handler")]
			set {
				const string __id = "setPreview.(Lcom/telvavo/cameraview/preview/CameraPreview;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : value.Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Keeps the preview peer alive during the setPreview call.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Read-only float frame rate fetched from Java.
		/// </summary>
		public override unsafe float PreviewFrameRate {
			[Register ("getPreviewFrameRate", "()F", "GetGetPreviewFrameRateHandler")]
			get {
				const string __id = "getPreviewFrameRate.()F";
				return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
			}
		}

		/// <summary>
		/// Boolean read and written through Java. No managed state is involved.
		/// </summary>
		public override unsafe bool PreviewFrameRateExact {
			[Register ("getPreviewFrameRateExact", "()Z", "GetGetPreviewFrameRateExactHandler")]
			get {
				const string __id = "getPreviewFrameRateExact.()Z";
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
			[Register ("setPreviewFrameRateExact", "(Z)V", "GetSetPreviewFrameRateExact_ZHandler")]
			set {
				const string __id = "setPreviewFrameRateExact.(Z)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Selector used for the preview stream size. It follows the same get and set path as
		/// PictureSizeSelector.
		/// </summary>
		public override unsafe global::Com.Telvavo.Cameraview.Size.ISizeSelector? PreviewStreamSizeSelector {
			[Register ("getPreviewStreamSizeSelector", "()Lcom/telvavo/cameraview/size/SizeSelector;", "GetGetPreviewStreamSizeSelectorHandler")]
			get {
				const string __id = "getPreviewStreamSizeSelector.()Lcom/telvavo/cameraview/size/SizeSelector;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.ISizeSelector> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setPreviewStreamSizeSelector", "(Lcom/telvavo/cameraview/size/SizeSelector;)V", "GetSetPreviewStreamSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_Handler")]
			set {
				const string __id = "setPreviewStreamSizeSelector.(Lcom/telvavo/cameraview/size/SizeSelector;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : value.Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Maximum snapshot height as an int, passed unchanged to Java.
		/// </summary>
		public override unsafe int SnapshotMaxHeight {
			[Register ("getSnapshotMaxHeight", "()I", "GetGetSnapshotMaxHeightHandler")]
			get {
				const string __id = "getSnapshotMaxHeight.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setSnapshotMaxHeight", "(I)V", "GetSetSnapshotMaxHeight_IHandler")]
			set {
				const string __id = "setSnapshotMaxHeight.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Maximum snapshot width, the counterpart of SnapshotMaxHeight.
		/// </summary>
		public override unsafe int SnapshotMaxWidth {
			[Register ("getSnapshotMaxWidth", "()I", "GetGetSnapshotMaxWidthHandler")]
			get {
				const string __id = "getSnapshotMaxWidth.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setSnapshotMaxWidth", "(I)V", "GetSetSnapshotMaxWidth_IHandler")]
			set {
				const string __id = "setSnapshotMaxWidth.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Video bit rate as an int. The value goes to Java as given.
		/// </summary>
		public override unsafe int VideoBitRate {
			[Register ("getVideoBitRate", "()I", "GetGetVideoBitRateHandler")]
			get {
				const string __id = "getVideoBitRate.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setVideoBitRate", "(I)V", "GetSetVideoBitRate_IHandler")]
			set {
				const string __id = "setVideoBitRate.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Video codec exchanged by reference. A null value becomes a Java null.
		/// </summary>
		public override unsafe global::Com.Telvavo.Cameraview.Controls.VideoCodec? VideoCodec {
			[Register ("getVideoCodec", "()Lcom/telvavo/cameraview/controls/VideoCodec;", "GetGetVideoCodecHandler")]
			get {
				const string __id = "getVideoCodec.()Lcom/telvavo/cameraview/controls/VideoCodec;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.VideoCodec> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setVideoCodec", "(Lcom/telvavo/cameraview/controls/VideoCodec;)V", "GetSetVideoCodec_Lcom_telvavo_cameraview_controls_VideoCodec_Handler")]
			set {
				const string __id = "setVideoCodec.(Lcom/telvavo/cameraview/controls/VideoCodec;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : value.Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Maximum video duration as an int, stored by Java. The setter does no checking.
		/// </summary>
		public override unsafe int VideoMaxDuration {
			[Register ("getVideoMaxDuration", "()I", "GetGetVideoMaxDurationHandler")]
			get {
				const string __id = "getVideoMaxDuration.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[Register ("setVideoMaxDuration", "(I)V", "GetSetVideoMaxDuration_IHandler")]
			set {
				const string __id = "setVideoMaxDuration.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Maximum video size as a 64-bit long (J), stored by Java.
		/// </summary>
		public override unsafe long VideoMaxSize {
			[Register ("getVideoMaxSize", "()J", "GetGetVideoMaxSizeHandler")]
			get {
				const string __id = "getVideoMaxSize.()J";
				return _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
			}
			[Register ("setVideoMaxSize", "(J)V", "GetSetVideoMaxSize_JHandler")]
			set {
				const string __id = "setVideoMaxSize.(J)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Selector used for video size. Reads wrap the returned reference, and writes send the
		/// handle or null.
		/// </summary>
		public override unsafe global::Com.Telvavo.Cameraview.Size.ISizeSelector? VideoSizeSelector {
			[Register ("getVideoSizeSelector", "()Lcom/telvavo/cameraview/size/SizeSelector;", "GetGetVideoSizeSelectorHandler")]
			get {
				const string __id = "getVideoSizeSelector.()Lcom/telvavo/cameraview/size/SizeSelector;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.ISizeSelector> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setVideoSizeSelector", "(Lcom/telvavo/cameraview/size/SizeSelector;)V", "GetSetVideoSizeSelector_Lcom_telvavo_cameraview_size_SizeSelector_Handler")]
			set {
				const string __id = "setVideoSizeSelector.(Lcom/telvavo/cameraview/size/SizeSelector;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : value.Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Read-only WhiteBalance wrapped from the Java return value.
		/// </summary>
		public override unsafe global::Com.Telvavo.Cameraview.Controls.WhiteBalance? WhiteBalance {
			[Register ("getWhiteBalance", "()Lcom/telvavo/cameraview/controls/WhiteBalance;", "GetGetWhiteBalanceHandler")]
			get {
				const string __id = "getWhiteBalance.()Lcom/telvavo/cameraview/controls/WhiteBalance;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.WhiteBalance> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Read-only float zoom value from Java.
		/// </summary>
		public override unsafe float ZoomValue {
			[Register ("getZoomValue", "()F", "GetGetZoomValueHandler")]
			get {
				const string __id = "getZoomValue.()F";
				return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
			}
		}

		/// <summary>
		/// p0 is the Reference the size is measured against. A null p0 reaches Java as null, and
		/// the Size comes back wrapped from a local reference.
		/// </summary>
		[Register ("getPictureSize", "(Lcom/telvavo/cameraview/engine/offset/Reference;)Lcom/telvavo/cameraview/size/Size;", "GetGetPictureSize_Lcom_telvavo_cameraview_engine_offset_Reference_Handler")]
		public override unsafe global::Com.Telvavo.Cameraview.Size.Size? GetPictureSize (global::Com.Telvavo.Cameraview.Engine.Offset.Reference? p0)
		{
			const string __id = "getPictureSize.(Lcom/telvavo/cameraview/engine/offset/Reference;)Lcom/telvavo/cameraview/size/Size;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
				// The single argument slot carries p0's handle. The result reference is taken over
				// on the next line.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.Size> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps p0 alive until the Java call has returned.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Same pattern as GetPictureSize, but calls Java's getPreviewStreamSize.
		/// </summary>
		[Register ("getPreviewStreamSize", "(Lcom/telvavo/cameraview/engine/offset/Reference;)Lcom/telvavo/cameraview/size/Size;", "GetGetPreviewStreamSize_Lcom_telvavo_cameraview_engine_offset_Reference_Handler")]
		public override unsafe global::Com.Telvavo.Cameraview.Size.Size? GetPreviewStreamSize (global::Com.Telvavo.Cameraview.Engine.Offset.Reference? p0)
		{
			const string __id = "getPreviewStreamSize.(Lcom/telvavo/cameraview/engine/offset/Reference;)Lcom/telvavo/cameraview/size/Size;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.Size> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Calls Java's getUncroppedSnapshotSize with p0 as the Reference, returning a wrapped Size
		/// or null.
		/// </summary>
		[Register ("getUncroppedSnapshotSize", "(Lcom/telvavo/cameraview/engine/offset/Reference;)Lcom/telvavo/cameraview/size/Size;", "GetGetUncroppedSnapshotSize_Lcom_telvavo_cameraview_engine_offset_Reference_Handler")]
		public override unsafe global::Com.Telvavo.Cameraview.Size.Size? GetUncroppedSnapshotSize (global::Com.Telvavo.Cameraview.Engine.Offset.Reference? p0)
		{
			const string __id = "getUncroppedSnapshotSize.(Lcom/telvavo/cameraview/engine/offset/Reference;)Lcom/telvavo/cameraview/size/Size;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.Size> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Calls Java's getVideoSize for the given Reference.
		/// </summary>
		[Register ("getVideoSize", "(Lcom/telvavo/cameraview/engine/offset/Reference;)Lcom/telvavo/cameraview/size/Size;", "GetGetVideoSize_Lcom_telvavo_cameraview_engine_offset_Reference_Handler")]
		public override unsafe global::Com.Telvavo.Cameraview.Size.Size? GetVideoSize (global::Com.Telvavo.Cameraview.Engine.Offset.Reference? p0)
		{
			const string __id = "getVideoSize.(Lcom/telvavo/cameraview/engine/offset/Reference;)Lcom/telvavo/cameraview/size/Size;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.Size> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// No arguments, so null replaces the argument array and no KeepAlive is needed.
		/// </summary>
		[Register ("stopVideo", "()V", "GetStopVideoHandler")]
		public override unsafe void StopVideo ()
		{
			const string __id = "stopVideo.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Sends the picture stub to Java's takePicture. A null p0 is passed as a null reference.
		/// </summary>
		[Register ("takePicture", "(Lcom/telvavo/cameraview/PictureResult$Stub;)V", "GetTakePicture_Lcom_telvavo_cameraview_PictureResult_Stub_Handler")]
		public override unsafe void TakePicture (global::Com.Telvavo.Cameraview.PictureResult.Stub? p0)
		{
			const string __id = "takePicture.(Lcom/telvavo/cameraview/PictureResult$Stub;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the stub alive until takePicture returns.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Calls Java's takePictureSnapshot with the stub handle, or null.
		/// </summary>
		[Register ("takePictureSnapshot", "(Lcom/telvavo/cameraview/PictureResult$Stub;)V", "GetTakePictureSnapshot_Lcom_telvavo_cameraview_PictureResult_Stub_Handler")]
		public override unsafe void TakePictureSnapshot (global::Com.Telvavo.Cameraview.PictureResult.Stub? p0)
		{
			const string __id = "takePictureSnapshot.(Lcom/telvavo/cameraview/PictureResult$Stub;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// All three arguments are optional references. Each one independently becomes a Java null
		/// when it is null on the managed side.
		/// </summary>
		[Register ("takeVideo", "(Lcom/telvavo/cameraview/VideoResult$Stub;Ljava/io/File;Ljava/io/FileDescriptor;)V", "GetTakeVideo_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_io_File_Ljava_io_FileDescriptor_Handler")]
		public override unsafe void TakeVideo (global::Com.Telvavo.Cameraview.VideoResult.Stub? p0, global::Java.IO.File? p1, global::Java.IO.FileDescriptor? p2)
		{
			const string __id = "takeVideo.(Lcom/telvavo/cameraview/VideoResult$Stub;Ljava/io/File;Ljava/io/FileDescriptor;)V";
			try {
				// Three slots, in the Java parameter order: stub, File, FileDescriptor.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : p1.Handle);
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : p2.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// All three arguments are kept alive, because the Java call may read any of their
				// handles.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
				global::System.GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Like TakeVideo without the FileDescriptor: two slots, for the stub and the File.
		/// </summary>
		[Register ("takeVideoSnapshot", "(Lcom/telvavo/cameraview/VideoResult$Stub;Ljava/io/File;)V", "GetTakeVideoSnapshot_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_io_File_Handler")]
		public override unsafe void TakeVideoSnapshot (global::Com.Telvavo.Cameraview.VideoResult.Stub? p0, global::Java.IO.File? p1)
		{
			const string __id = "takeVideoSnapshot.(Lcom/telvavo/cameraview/VideoResult$Stub;Ljava/io/File;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : p1.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps both arguments alive until takeVideoSnapshot returns.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Passes a picture stub and a Java exception to Java's onPictureResult. Either may be
		/// null.
		/// </summary>
		[Register ("onPictureResult", "(Lcom/telvavo/cameraview/PictureResult$Stub;Ljava/lang/Exception;)V", "GetOnPictureResult_Lcom_telvavo_cameraview_PictureResult_Stub_Ljava_lang_Exception_Handler")]
		public override unsafe void OnPictureResult (global::Com.Telvavo.Cameraview.PictureResult.Stub? p0, global::Java.Lang.Exception? p1)
		{
			const string __id = "onPictureResult.(Lcom/telvavo/cameraview/PictureResult$Stub;Ljava/lang/Exception;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : p1.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Holds both arguments alive until the call returns.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Only a bool is passed, so there is no try/finally. The value goes straight into the
		/// single slot.
		/// </summary>
		[Register ("onPictureShutter", "(Z)V", "GetOnPictureShutter_ZHandler")]
		public override unsafe void OnPictureShutter (bool p0)
		{
			const string __id = "onPictureShutter.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Parameterless call into Java's onSurfaceChanged, with a null argument array.
		/// </summary>
		[Register ("onSurfaceChanged", "()V", "GetOnSurfaceChangedHandler")]
		public override unsafe void OnSurfaceChanged ()
		{
			const string __id = "onSurfaceChanged.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Parameterless call into Java's onVideoRecordingEnd.
		/// </summary>
		[Register ("onVideoRecordingEnd", "()V", "GetOnVideoRecordingEndHandler")]
		public override unsafe void OnVideoRecordingEnd ()
		{
			const string __id = "onVideoRecordingEnd.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Parameterless call into Java's onVideoRecordingStart.
		/// </summary>
		[Register ("onVideoRecordingStart", "()V", "GetOnVideoRecordingStartHandler")]
		public override unsafe void OnVideoRecordingStart ()
		{
			const string __id = "onVideoRecordingStart.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Passes a video stub and an exception to Java's onVideoResult. Nulls become Java nulls.
		/// </summary>
		[Register ("onVideoResult", "(Lcom/telvavo/cameraview/VideoResult$Stub;Ljava/lang/Exception;)V", "GetOnVideoResult_Lcom_telvavo_cameraview_VideoResult_Stub_Ljava_lang_Exception_Handler")]
		public override unsafe void OnVideoResult (global::Com.Telvavo.Cameraview.VideoResult.Stub? p0, global::Java.Lang.Exception? p1)
		{
			const string __id = "onVideoResult.(Lcom/telvavo/cameraview/VideoResult$Stub;Ljava/lang/Exception;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : p1.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the stub and the exception alive until Java returns.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}
	}

}
