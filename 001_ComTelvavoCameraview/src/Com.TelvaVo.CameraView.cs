#pragma warning disable 1591

using System;
using Android.Runtime;

namespace Com.Telvavo.Cameraview {
	namespace Controls
	{
		/// <summary>
		/// Maps this .NET type to the named Java class. DoNotGenerateAcw tells the build not to
		/// emit a Java wrapper class for this type, because the Java class already exists and is
		/// only being bound.
		/// </summary>
		[global::Android.Runtime.Register ("com/telvavo/cameraview/controls/ControlParser", DoNotGenerateAcw=true)]
		public class ControlParser : global::Java.Lang.Object {
			/// <summary>
			/// One cached marshalling delegate per getter, all static and so shared by every
			/// instance. Each stays null until its Get...Handler method is first asked for it, and
			/// is then reused for every later registration.
			/// </summary>
			static Delegate cb_getAudio;
			static Delegate cb_getAudioCodec;
			static Delegate cb_getEngine;
			static Delegate cb_getFacing;
			static Delegate cb_getFlash;
			static Delegate cb_getGrid;
			static Delegate cb_getHdr;
			static Delegate cb_getMode;
			static Delegate cb_getPictureFormat;
			static Delegate cb_getPreview;
			static Delegate cb_getVideoCodec;
			static Delegate cb_getWhiteBalance;
			/// <summary>
			/// Raw JNI handle of the Java class, read from _members. It returns the same value as
			/// ThresholdClass, for code in this assembly that needs the class reference directly.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Hands the base Java.Lang.Object this type's member table, so lookups made through
			/// the base use ControlParser's Java class rather than a parent's.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// The Java class this wrapper binds, as a JNI handle. The base class reads it together
			/// with ThresholdType when it works with the type of an instance.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// The .NET type registered for the Java class. An instance whose GetType() differs
			/// from it is a managed subclass of ControlParser.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Used by the runtime to wrap a Java object that already exists. The transfer argument
			/// decides whether this wrapper takes over the given reference or leaves the caller to
			/// release it.
			/// </summary>
			protected ControlParser (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.controls']/class[@name='ControlParser']/constructor[@name='ControlParser' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.content.res.TypedArray']]"
			[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/content/res/TypedArray;)V", "")]
			public unsafe ControlParser (global::Android.Content.Context context, global::Android.Content.Res.TypedArray array) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
			{
				// Handle is already non-zero when the Java object was created first and this
				// managed peer is being attached to it. Building a second Java instance at that
				// point would leave two objects, and the peer would point at the wrong one.
				if (Handle != global::System.IntPtr.Zero)
					return;

				// The try/finally keeps both arguments alive until every JNI step below is done,
				// even when one of those steps throws.
				try {
					// Two slots, in the same order as the Java constructor signature: Context
					// first, TypedArray second.
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
					// A null context is passed to Java as a null reference (IntPtr.Zero), so the
					// Java constructor decides how a missing argument is handled. The cast to
					// Java.Lang.Object only serves to reach Handle.
					__args [0] = new global::Java.Interop.JniArgumentValue (((global::Java.Lang.Object) context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new global::Java.Interop.JniArgumentValue (((global::Java.Lang.Object) array == null) ? IntPtr.Zero : ((global::Java.Lang.Object) array).Handle);
					// The object is created for GetType(), not for ControlParser. For an exact
					// ControlParser the Java object is fully built here. For a managed subclass it
					// is only allocated here, and its constructor runs later in
					// FinishCreateInstance.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/content/res/TypedArray;)V", GetType (), __args);
					// The handle is attached before the Java constructor can run. If that
					// constructor calls an overridden getter, n_ methods such as n_GetAudio can
					// then find this peer. TransferLocalRef makes the wrapper the owner of the new
					// local reference.
					SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
					// Runs the Java constructor when StartCreateInstance only allocated the
					// object. When the object was already fully built, this step has nothing left
					// to do.
					_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/content/res/TypedArray;)V", this, __args);
				} finally {
					// Only raw handles of context and array were passed to JNI. Keeping the
					// managed objects reachable stops the GC from collecting them, and releasing
					// their Java references, before the call returns.
					global::System.GC.KeepAlive (context);
						global::System.GC.KeepAlive (array);
				}
			}

			/// <summary>
			/// Named in the Register attribute of Audio. The runtime calls it when a Java subclass
			/// overriding getAudio needs its native method bound. The first call wraps n_GetAudio
			/// with JNINativeWrapper.CreateDelegate, which adds exception marshalling at the
			/// boundary, and caches it in cb_getAudio. _JniMarshal_PP_L is the shape of the
			/// delegate: two pointers in, one reference out.
			/// </summary>
			static Delegate GetGetAudioHandler ()
			{
				if (cb_getAudio == null)
					cb_getAudio = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAudio);
				return cb_getAudio;
			}

			/// <summary>
			/// Entry point when Java calls getAudio on an object backed by a managed subclass.
			/// DoNotTransfer finds the peer without taking over native__this, which stays owned by
			/// the JNI caller. Reading the virtual Audio runs the managed override.
			/// ToLocalJniHandle then gives Java a new local reference, which is zero for a null
			/// result.
			/// </summary>
			static IntPtr n_GetAudio (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Telvavo.Cameraview.Controls.ControlParser __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.ControlParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.Audio);
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public unsafe virtual global::Com.Telvavo.Cameraview.Controls.Audio Audio {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/class[@name='ControlParser']/method[@name='getAudio' and count(parameter)=0]"
				[global::Android.Runtime.Register ("getAudio", "()Lcom/telvavo/cameraview/controls/Audio;", "GetGetAudioHandler")]
				get {
					// The key joins the Java method name with its JNI signature. _members resolves
					// the method ID from this key and caches it, so only the first call pays for
					// the lookup.
					const string __id = "getAudio.()Lcom/telvavo/cameraview/controls/Audio;";

					// The invoker picks the dispatch from the runtime type of this instance. If a
					// managed override calls base.Audio, the call has to reach the Java
					// implementation non-virtually. A virtual call there would send Java straight
					// back through n_GetAudio into the override, and the two would call each other
					// without end.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Takes over the returned local reference and gives back the managed wrapper
					// for it. A null Java result comes back as null; the ! only silences nullable
					// warnings and adds no check.
					return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Audio> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Same lazy caching as GetGetAudioHandler, for getAudioCodec; the result is stored in
			/// cb_getAudioCodec.
			/// </summary>
			static Delegate GetGetAudioCodecHandler ()
			{
				if (cb_getAudioCodec == null)
					cb_getAudioCodec = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAudioCodec);
				return cb_getAudioCodec;
			}

			/// <summary>
			/// Java-to-.NET path for getAudioCodec. It returns the value of the managed AudioCodec
			/// override as a new local reference.
			/// </summary>
			static IntPtr n_GetAudioCodec (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Telvavo.Cameraview.Controls.ControlParser __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.ControlParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.AudioCodec);
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public unsafe virtual global::Com.Telvavo.Cameraview.Controls.AudioCodec AudioCodec {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/class[@name='ControlParser']/method[@name='getAudioCodec' and count(parameter)=0]"
				[global::Android.Runtime.Register ("getAudioCodec", "()Lcom/telvavo/cameraview/controls/AudioCodec;", "GetGetAudioCodecHandler")]
				get {
					// Key for getAudioCodec; the return type in the signature must match the Java
					// method exactly, or the lookup fails at runtime.
					const string __id = "getAudioCodec.()Lcom/telvavo/cameraview/controls/AudioCodec;";

					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.AudioCodec> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Builds the getEngine delegate once and caches it in cb_getEngine.
			/// </summary>
			static Delegate GetGetEngineHandler ()
			{
				if (cb_getEngine == null)
					cb_getEngine = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetEngine);
				return cb_getEngine;
			}

			/// <summary>
			/// Finds the managed peer behind native__this and hands Java the result of its Engine
			/// property.
			/// </summary>
			static IntPtr n_GetEngine (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Telvavo.Cameraview.Controls.ControlParser __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.ControlParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.Engine);
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public unsafe virtual global::Com.Telvavo.Cameraview.Controls.Engine Engine {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/class[@name='ControlParser']/method[@name='getEngine' and count(parameter)=0]"
				[global::Android.Runtime.Register ("getEngine", "()Lcom/telvavo/cameraview/controls/Engine;", "GetGetEngineHandler")]
				get {
					// Returns one of the Engine enum constants defined below, wrapped by
					// GetObject. It can also be null if Java returns null.
					const string __id = "getEngine.()Lcom/telvavo/cameraview/controls/Engine;";

					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Engine> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Handler for getFacing; the cached delegate lives in cb_getFacing.
			/// </summary>
			static Delegate GetGetFacingHandler ()
			{
				if (cb_getFacing == null)
					cb_getFacing = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFacing);
				return cb_getFacing;
			}

			/// <summary>
			/// Java-to-.NET path for getFacing, using the same peer lookup and local-reference
			/// return as n_GetAudio.
			/// </summary>
			static IntPtr n_GetFacing (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Telvavo.Cameraview.Controls.ControlParser __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.ControlParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.Facing);
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public unsafe virtual global::Com.Telvavo.Cameraview.Controls.Facing Facing {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/class[@name='ControlParser']/method[@name='getFacing' and count(parameter)=0]"
				[global::Android.Runtime.Register ("getFacing", "()Lcom/telvavo/cameraview/controls/Facing;", "GetGetFacingHandler")]
				get {
					// The result is a Facing wrapper from the Java enum bound below.
					const string __id = "getFacing.()Lcom/telvavo/cameraview/controls/Facing;";

					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Facing> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Handler for getFlash; the cached delegate lives in cb_getFlash.
			/// </summary>
			static Delegate GetGetFlashHandler ()
			{
				if (cb_getFlash == null)
					cb_getFlash = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFlash);
				return cb_getFlash;
			}

			/// <summary>
			/// Returns the managed Flash override's value to Java as a new local handle.
			/// </summary>
			static IntPtr n_GetFlash (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Telvavo.Cameraview.Controls.ControlParser __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.ControlParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.Flash);
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public unsafe virtual global::Com.Telvavo.Cameraview.Controls.Flash Flash {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/class[@name='ControlParser']/method[@name='getFlash' and count(parameter)=0]"
				[global::Android.Runtime.Register ("getFlash", "()Lcom/telvavo/cameraview/controls/Flash;", "GetGetFlashHandler")]
				get {
					// The result is a Flash wrapper, one of that enum's constants or null.
					const string __id = "getFlash.()Lcom/telvavo/cameraview/controls/Flash;";

					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Flash> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Handler for getGrid, cached in cb_getGrid on its first request.
			/// </summary>
			static Delegate GetGetGridHandler ()
			{
				if (cb_getGrid == null)
					cb_getGrid = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetGrid);
				return cb_getGrid;
			}

			/// <summary>
			/// Java-to-.NET path for getGrid; the peer is looked up without taking over the
			/// caller's reference.
			/// </summary>
			static IntPtr n_GetGrid (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Telvavo.Cameraview.Controls.ControlParser __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.ControlParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.Grid);
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public unsafe virtual global::Com.Telvavo.Cameraview.Controls.Grid Grid {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/class[@name='ControlParser']/method[@name='getGrid' and count(parameter)=0]"
				[global::Android.Runtime.Register ("getGrid", "()Lcom/telvavo/cameraview/controls/Grid;", "GetGetGridHandler")]
				get {
					// Same non-virtual-on-base rule as Audio applies, so a subclass override can
					// call base.Grid safely.
					const string __id = "getGrid.()Lcom/telvavo/cameraview/controls/Grid;";

					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Grid> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Handler for getHdr; built once and held in cb_getHdr.
			/// </summary>
			static Delegate GetGetHdrHandler ()
			{
				if (cb_getHdr == null)
					cb_getHdr = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetHdr);
				return cb_getHdr;
			}

			/// <summary>
			/// Returns the managed Hdr value to Java as a new local reference, or zero for null.
			/// </summary>
			static IntPtr n_GetHdr (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Telvavo.Cameraview.Controls.ControlParser __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.ControlParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.Hdr);
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public unsafe virtual global::Com.Telvavo.Cameraview.Controls.Hdr Hdr {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/class[@name='ControlParser']/method[@name='getHdr' and count(parameter)=0]"
				[global::Android.Runtime.Register ("getHdr", "()Lcom/telvavo/cameraview/controls/Hdr;", "GetGetHdrHandler")]
				get {
					// Key for getHdr, resolved once and then cached by _members.
					const string __id = "getHdr.()Lcom/telvavo/cameraview/controls/Hdr;";

					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Hdr> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Handler for getMode, cached in cb_getMode.
			/// </summary>
			static Delegate GetGetModeHandler ()
			{
				if (cb_getMode == null)
					cb_getMode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetMode);
				return cb_getMode;
			}

			/// <summary>
			/// Java-to-.NET path for getMode, the same as for the other getters.
			/// </summary>
			static IntPtr n_GetMode (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Telvavo.Cameraview.Controls.ControlParser __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.ControlParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.Mode);
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public unsafe virtual global::Com.Telvavo.Cameraview.Controls.Mode Mode {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/class[@name='ControlParser']/method[@name='getMode' and count(parameter)=0]"
				[global::Android.Runtime.Register ("getMode", "()Lcom/telvavo/cameraview/controls/Mode;", "GetGetModeHandler")]
				get {
					// Each read is a new JNI call. The Java object is asked again every time, and
					// nothing is cached on the managed side.
					const string __id = "getMode.()Lcom/telvavo/cameraview/controls/Mode;";

					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Mode> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Handler for getPictureFormat, cached in cb_getPictureFormat.
			/// </summary>
			static Delegate GetGetPictureFormatHandler ()
			{
				if (cb_getPictureFormat == null)
					cb_getPictureFormat = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetPictureFormat);
				return cb_getPictureFormat;
			}

			/// <summary>
			/// Returns the managed PictureFormat override's value to Java.
			/// </summary>
			static IntPtr n_GetPictureFormat (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Telvavo.Cameraview.Controls.ControlParser __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.ControlParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.PictureFormat);
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public unsafe virtual global::Com.Telvavo.Cameraview.Controls.PictureFormat PictureFormat {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/class[@name='ControlParser']/method[@name='getPictureFormat' and count(parameter)=0]"
				[global::Android.Runtime.Register ("getPictureFormat", "()Lcom/telvavo/cameraview/controls/PictureFormat;", "GetGetPictureFormatHandler")]
				get {
					// The key's signature names the PictureFormat return type; it has to stay in
					// step with the Register attribute above.
					const string __id = "getPictureFormat.()Lcom/telvavo/cameraview/controls/PictureFormat;";

					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.PictureFormat> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Handler for getPreview, cached in cb_getPreview.
			/// </summary>
			static Delegate GetGetPreviewHandler ()
			{
				if (cb_getPreview == null)
					cb_getPreview = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetPreview);
				return cb_getPreview;
			}

			/// <summary>
			/// Java-to-.NET path for getPreview.
			/// </summary>
			static IntPtr n_GetPreview (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Telvavo.Cameraview.Controls.ControlParser __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.ControlParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.Preview);
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public unsafe virtual global::Com.Telvavo.Cameraview.Controls.Preview Preview {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/class[@name='ControlParser']/method[@name='getPreview' and count(parameter)=0]"
				[global::Android.Runtime.Register ("getPreview", "()Lcom/telvavo/cameraview/controls/Preview;", "GetGetPreviewHandler")]
				get {
					// Each read is a fresh JNI call, like every other getter in this class.
					const string __id = "getPreview.()Lcom/telvavo/cameraview/controls/Preview;";

					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Preview> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Handler for getVideoCodec, cached in cb_getVideoCodec.
			/// </summary>
			static Delegate GetGetVideoCodecHandler ()
			{
				if (cb_getVideoCodec == null)
					cb_getVideoCodec = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetVideoCodec);
				return cb_getVideoCodec;
			}

			/// <summary>
			/// Returns the managed VideoCodec value to Java as a new local handle.
			/// </summary>
			static IntPtr n_GetVideoCodec (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Telvavo.Cameraview.Controls.ControlParser __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.ControlParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.VideoCodec);
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public unsafe virtual global::Com.Telvavo.Cameraview.Controls.VideoCodec VideoCodec {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/class[@name='ControlParser']/method[@name='getVideoCodec' and count(parameter)=0]"
				[global::Android.Runtime.Register ("getVideoCodec", "()Lcom/telvavo/cameraview/controls/VideoCodec;", "GetGetVideoCodecHandler")]
				get {
					// Key for getVideoCodec, resolved through _members.
					const string __id = "getVideoCodec.()Lcom/telvavo/cameraview/controls/VideoCodec;";

					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.VideoCodec> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Handler for getWhiteBalance, the last of the twelve cached delegates.
			/// </summary>
			static Delegate GetGetWhiteBalanceHandler ()
			{
				if (cb_getWhiteBalance == null)
					cb_getWhiteBalance = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetWhiteBalance);
				return cb_getWhiteBalance;
			}

			/// <summary>
			/// Java-to-.NET path for getWhiteBalance.
			/// </summary>
			static IntPtr n_GetWhiteBalance (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Telvavo.Cameraview.Controls.ControlParser __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.ControlParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.WhiteBalance);
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public unsafe virtual global::Com.Telvavo.Cameraview.Controls.WhiteBalance WhiteBalance {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/class[@name='ControlParser']/method[@name='getWhiteBalance' and count(parameter)=0]"
				[global::Android.Runtime.Register ("getWhiteBalance", "()Lcom/telvavo/cameraview/controls/WhiteBalance;", "GetGetWhiteBalanceHandler")]
				get {
					// The result is wrapped like every other getter here; a null Java result gives
					// null.
					const string __id = "getWhiteBalance.()Lcom/telvavo/cameraview/controls/WhiteBalance;";

					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.WhiteBalance> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Built once per type when the class is first used. Every method ID, field ID and
			/// class handle in ControlParser is resolved through this table, keyed by the Java
			/// class name.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/controls/ControlParser", typeof (ControlParser));
		}

		/// <summary>
		/// Binds a Java enum. The class is sealed and has only an internal constructor, so .NET
		/// code cannot create new values and gets them only from the static properties, ValueOf or
		/// Values.
		/// </summary>
		[global::Android.Runtime.Register ("com/telvavo/cameraview/controls/Engine", DoNotGenerateAcw=true)]
		public sealed class Engine : global::Java.Lang.Enum, global::Com.Telvavo.Cameraview.Controls.IControl {
			[global::Android.Runtime.Register ("CAMERA1")]
			public static global::Com.Telvavo.Cameraview.Controls.Engine Camera1 {
				get {
					// Reads the Java static field on every access. The constant itself is never
					// stored on the managed side.
					const string __id = "CAMERA1.Lcom/telvavo/cameraview/controls/Engine;";
			
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Engine> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("CAMERA2")]
			public static global::Com.Telvavo.Cameraview.Controls.Engine Camera2 {
				get {
					// Same field read as Camera1, for the CAMERA2 constant.
					const string __id = "CAMERA2.Lcom/telvavo/cameraview/controls/Engine;";
			
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Engine> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// JNI class handle of the Java Engine enum.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Gives the base enum wrapper this type's member table.
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				// Java class handle used by the base type for its type checks.
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				// The registered .NET type for Engine.
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Reached only when the runtime wraps a Java Engine object, for example inside
			/// GetObject or GetArray.
			/// </summary>
			internal Engine (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/class[@name='Engine']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/Engine;", "")]
			public static unsafe global::Com.Telvavo.Cameraview.Controls.Engine ValueOf (string name)
			{
				// Makes a Java string as a local reference. The finally block deletes it whether
				// or not valueOf succeeds.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					 			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
								__args [0] = new global::Java.Interop.JniArgumentValue (native_name);
							// Java's valueOf matches the constant name exactly and is
							// case-sensitive. For example, "CAMERA2" gives Camera2, while
							// "camera2" makes Java throw IllegalArgumentException, which reaches
							// the caller as an exception.
							var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/Engine;", __args);
							return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Engine> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
						JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/class[@name='Engine']/method[@name='values' and count(parameter)=0]"
			[global::Android.Runtime.Register ("values", "()[Lcom/telvavo/cameraview/controls/Engine;", "")]
			public static unsafe global::Com.Telvavo.Cameraview.Controls.Engine[] Values ()
			{
				// Key for the static values method, which returns the enum constants in their Java
				// declaration order.
				const string __id = "values.()[Lcom/telvavo/cameraview/controls/Engine;";

				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// GetArray takes over the returned Java array reference and copies its elements
				// into a new managed Engine array. Each call therefore builds a separate array
				// that callers may change freely.
				return (global::Com.Telvavo.Cameraview.Controls.Engine[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Telvavo.Cameraview.Controls.Engine));
			}

			/// <summary>
			/// Member table for the Java Engine class. Constants, valueOf and values all resolve
			/// through it.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/controls/Engine", typeof (Engine));
		}
	}
	
	namespace Controls {
		/// <summary>
		/// Binds a Java enum the same way Engine does, with its values reached through the static
		/// properties, ValueOf and Values.
		/// </summary>
		[global::Android.Runtime.Register ("com/telvavo/cameraview/controls/Facing", DoNotGenerateAcw=true)]
		public sealed class Facing : global::Java.Lang.Enum, global::Com.Telvavo.Cameraview.Controls.IControl {
			[global::Android.Runtime.Register ("BACK")]
			public static global::Com.Telvavo.Cameraview.Controls.Facing Back {
				get {
					// Reads the BACK static field on each access.
					const string __id = "BACK.Lcom/telvavo/cameraview/controls/Facing;";
			
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Facing> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("FRONT")]
			public static global::Com.Telvavo.Cameraview.Controls.Facing Front {
				get {
					// Reads the FRONT static field on each access.
					const string __id = "FRONT.Lcom/telvavo/cameraview/controls/Facing;";
			
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Facing> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// JNI class handle of the Java Facing enum.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Member table used by the base wrapper for Facing.
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				// Java class handle used by the base type for its type checks.
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				// The registered .NET type for Facing.
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Only the runtime creates Facing wrappers, around Java objects that already exist.
			/// </summary>
			internal Facing (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/class[@name='Facing']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/Facing;", "")]
			public static unsafe global::Com.Telvavo.Cameraview.Controls.Facing ValueOf (string name)
			{
				// The local Java string is always released in the finally block below.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					 			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
								__args [0] = new global::Java.Interop.JniArgumentValue (native_name);
							// An exact name such as "FRONT" gives Front. Any other spelling makes
							// Java throw IllegalArgumentException.
							var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/Facing;", __args);
							return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Facing> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
						JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/class[@name='Facing']/method[@name='values' and count(parameter)=0]"
			[global::Android.Runtime.Register ("values", "()[Lcom/telvavo/cameraview/controls/Facing;", "")]
			public static unsafe global::Com.Telvavo.Cameraview.Controls.Facing[] Values ()
			{
				// Values returns the Facing constants in Java declaration order.
				const string __id = "values.()[Lcom/telvavo/cameraview/controls/Facing;";

				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Copies the Java array into a new managed array and takes over the returned
				// reference.
				return (global::Com.Telvavo.Cameraview.Controls.Facing[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Telvavo.Cameraview.Controls.Facing));
			}

			/// <summary>
			/// Member table for the Java Facing class.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/controls/Facing", typeof (Facing));
		}
	}
	
	namespace Controls {
		/// <summary>
		/// Binds a Java enum with four shown constants: Auto, Off, On and Torch.
		/// </summary>
		[global::Android.Runtime.Register ("com/telvavo/cameraview/controls/Flash", DoNotGenerateAcw=true)]
		public sealed class Flash : global::Java.Lang.Enum, global::Com.Telvavo.Cameraview.Controls.IControl {
			[global::Android.Runtime.Register ("AUTO")]
			public static global::Com.Telvavo.Cameraview.Controls.Flash Auto {
				get {
					// Each read fetches the AUTO field from Java again.
					const string __id = "AUTO.Lcom/telvavo/cameraview/controls/Flash;";
			
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Flash> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("OFF")]
			public static global::Com.Telvavo.Cameraview.Controls.Flash Off {
				get {
					// Each read fetches the OFF field from Java again.
					const string __id = "OFF.Lcom/telvavo/cameraview/controls/Flash;";
			
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Flash> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("ON")]
			public static global::Com.Telvavo.Cameraview.Controls.Flash On {
				get {
					// Each read fetches the ON field from Java again.
					const string __id = "ON.Lcom/telvavo/cameraview/controls/Flash;";
			
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Flash> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("TORCH")]
			public static global::Com.Telvavo.Cameraview.Controls.Flash Torch {
				get {
					// Each read fetches the TORCH field from Java again.
					const string __id = "TORCH.Lcom/telvavo/cameraview/controls/Flash;";
			
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Flash> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// JNI class handle of the Java Flash enum.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Member table used by the base wrapper for Flash.
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				// Java class handle used by the base type for its type checks.
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				// The registered .NET type for Flash.
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal, so Flash values come only from Java through the runtime.
			/// </summary>
			internal Flash (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/class[@name='Flash']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/Flash;", "")]
			public static unsafe global::Com.Telvavo.Cameraview.Controls.Flash ValueOf (string name)
			{
				// The string reference lives only for the valueOf call and is deleted in finally.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					 			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
								__args [0] = new global::Java.Interop.JniArgumentValue (native_name);
							// For example, "TORCH" gives Torch, while "torch" or an empty string
							// makes Java throw IllegalArgumentException.
							var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/Flash;", __args);
							return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Flash> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
						JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/class[@name='Flash']/method[@name='values' and count(parameter)=0]"
			[global::Android.Runtime.Register ("values", "()[Lcom/telvavo/cameraview/controls/Flash;", "")]
			public static unsafe global::Com.Telvavo.Cameraview.Controls.Flash[] Values ()
			{
				// Key for the Flash values method.
				const string __id = "values.()[Lcom/telvavo/cameraview/controls/Flash;";

				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Builds a new managed Flash array on each call, from a Java array whose reference
				// this method takes over.
				return (global::Com.Telvavo.Cameraview.Controls.Flash[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Telvavo.Cameraview.Controls.Flash));
			}

			/// <summary>
			/// Member table for the Java Flash class, created once when the type is first used.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/controls/Flash", typeof (Flash));
		}
	}
}
#pragma warning restore 1591
