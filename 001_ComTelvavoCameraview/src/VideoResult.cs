/*
 * Wraps the Java VideoResult class as a read-only C# object whose properties call the Java getters
 * over JNI. It also lets managed subclasses override those getters, so that Java code calling them
 * reaches the overrides. Going out, each property getter invokes its Java method through _members,
 * using a key made of the method name and its signature. Object results become managed peers and
 * primitives are returned directly. Coming in, the Register attribute on each getter names a
 * static connector that lazily builds and caches a delegate to an n_ callback. That callback
 * recovers the managed peer for the Java object and reads the property, which may be overridden.
 */
using System;
using Android.Runtime;
using Java.Interop;
namespace Com.Telvavo.Cameraview;

[global::Android.Runtime.Register ("com/telvavo/cameraview/VideoResult", DoNotGenerateAcw=true)]
public partial class VideoResult : global::Java.Lang.Object {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult']"
	[global::Android.Runtime.Register ("REASON_MAX_DURATION_REACHED")]
	public const int ReasonMaxDurationReached = (int) 2;
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult']"
	[global::Android.Runtime.Register ("REASON_MAX_SIZE_REACHED")]
	public const int ReasonMaxSizeReached = (int) 1;
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult']"
	[global::Android.Runtime.Register ("REASON_USER")]
	public const int ReasonUser = (int) 0;
	/// <summary>
	/// Handle of the Java class com/telvavo/cameraview/VideoResult, read from _members so that
	/// every lookup on this type shares one class reference.
	/// </summary>
	internal static IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2213:Disposed field is never assigned", Justification = "Suppresses annotation warnings.")]
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		// Gives the Java.Interop runtime this class's member table. The Invoke calls in the
		// getters use the same table to find method IDs and the declaring class.
		get { return _members; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override IntPtr ThresholdClass {
		// Same handle as class_ref. It marks the class against which calls are made non-virtually
		// when the instance is a managed subclass.
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override global::System.Type ThresholdType {
		// The managed type compared with an instance's runtime type to decide between virtual and
		// non-virtual dispatch.
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// The only constructor shown. The runtime uses it to wrap a Java VideoResult reference, and
	/// transfer decides whether the wrapper takes ownership of javaReference or leaves it with the
	/// caller.
	/// </summary>
	protected VideoResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	/// <summary>
	/// Cached delegate for the Java-to-managed getAudio callback. It stays null until
	/// GetGetAudioHandler first runs, and is reused after that.
	/// </summary>
	private static global::System.Delegate? cb_getAudio;

	/// <summary>
	/// The connector named in the Register attribute on Audio's getter. When native methods are
	/// registered for a managed subclass that overrides Audio, the runtime calls this, and the
	/// returned delegate is what Java invokes.
	/// </summary>
	private static global::System.Delegate GetGetAudioHandler ()
	{
		// Created lazily, so no delegate exists until a registration asks for one.
		if (cb_getAudio is null)
			cb_getAudio = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAudio);
		return cb_getAudio;
	}

	/// <summary>
	/// Runs when Java calls getAudio on an object backed by a managed subclass. jnienv is the
	/// calling thread's JNI environment and native__this is the Java object.
	/// </summary>
	static IntPtr n_GetAudio (IntPtr jnienv, IntPtr native__this)
	{
		// DoNotTransfer leaves native__this with the JNI caller, which still owns that reference.
		// Reading Audio goes through virtual dispatch to the override. ToLocalJniHandle then
		// returns a new local reference, which becomes the Java method's result.
		return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.VideoResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Audio);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult']/method[@name='getAudio' and count(parameter)=0]"
	public virtual unsafe global::Com.Telvavo.Cameraview.Controls.Audio Audio {
		// Ties this getter to the Java method name, its JNI signature and the connector above.
		// That triple lets an override be called from Java.
		[Register ("getAudio", "()Lcom/telvavo/cameraview/controls/Audio;", "GetGetAudioHandler")]
		get {
			// The key is the method name, a dot and the JNI signature: empty parentheses for no
			// parameters, followed by the return type descriptor.
			const string __id = "getAudio.()Lcom/telvavo/cameraview/controls/Audio;";
			// The argument list is null because getAudio takes no parameters. If the runtime type
			// of this is exactly VideoResult, the method is called virtually. If it is a managed
			// subclass, the call is made non-virtually on the Java class, so that Java's own
			// implementation runs instead of looping back into the managed override.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Takes over the returned local reference. A null Java result becomes null even though
			// the property is not marked nullable.
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Audio> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	private static global::System.Delegate? cb_getAudioBitRate;

	private static global::System.Delegate GetGetAudioBitRateHandler ()
	{
		if (cb_getAudioBitRate is null)
			cb_getAudioBitRate = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetAudioBitRate);
		return cb_getAudioBitRate;
	}

	/// <summary>
	/// An int callback needs no handle conversion, since the primitive goes back to Java as is.
	/// </summary>
	static int n_GetAudioBitRate (IntPtr jnienv, IntPtr native__this)
	{
		return global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.VideoResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.AudioBitRate;
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult']/method[@name='getAudioBitRate' and count(parameter)=0]"
	public virtual unsafe int AudioBitRate {
		[Register ("getAudioBitRate", "()I", "GetGetAudioBitRateHandler")]
		get {
			const string __id = "getAudioBitRate.()I";
			// The "I" return descriptor calls for the Int32 invoke variant, which returns the Java
			// int unchanged.
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			return __rm;
		}
	}

	private static global::System.Delegate? cb_getAudioCodec;

	private static global::System.Delegate GetGetAudioCodecHandler ()
	{
		if (cb_getAudioCodec is null)
			cb_getAudioCodec = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAudioCodec);
		return cb_getAudioCodec;
	}

	/// <summary>
	/// Same callback shape as n_GetAudio, but returns the codec wrapper's handle.
	/// </summary>
	static IntPtr n_GetAudioCodec (IntPtr jnienv, IntPtr native__this)
	{
		return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.VideoResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.AudioCodec);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult']/method[@name='getAudioCodec' and count(parameter)=0]"
	public virtual unsafe global::Com.Telvavo.Cameraview.Controls.AudioCodec AudioCodec {
		[Register ("getAudioCodec", "()Lcom/telvavo/cameraview/controls/AudioCodec;", "GetGetAudioCodecHandler")]
		get {
			const string __id = "getAudioCodec.()Lcom/telvavo/cameraview/controls/AudioCodec;";
			// Object result, so the generic object invoke is used and the next line wraps the
			// handle.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.AudioCodec> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	private static global::System.Delegate? cb_getFacing;

	private static global::System.Delegate GetGetFacingHandler ()
	{
		if (cb_getFacing is null)
			cb_getFacing = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFacing);
		return cb_getFacing;
	}

	static IntPtr n_GetFacing (IntPtr jnienv, IntPtr native__this)
	{
		return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.VideoResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Facing);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult']/method[@name='getFacing' and count(parameter)=0]"
	public virtual unsafe global::Com.Telvavo.Cameraview.Controls.Facing Facing {
		[Register ("getFacing", "()Lcom/telvavo/cameraview/controls/Facing;", "GetGetFacingHandler")]
		get {
			const string __id = "getFacing.()Lcom/telvavo/cameraview/controls/Facing;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Facing> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Cache for the getFile callback delegate.
	/// </summary>
	private static global::System.Delegate? cb_getFile;

	private static global::System.Delegate GetGetFileHandler ()
	{
		if (cb_getFile is null)
			cb_getFile = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFile);
		return cb_getFile;
	}

	static IntPtr n_GetFile (IntPtr jnienv, IntPtr native__this)
	{
		return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.VideoResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.File);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult']/method[@name='getFile' and count(parameter)=0]"
	public virtual unsafe global::Java.IO.File File {
		[Register ("getFile", "()Ljava/io/File;", "GetGetFileHandler")]
		get {
			const string __id = "getFile.()Ljava/io/File;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// File and FileDescriptor are fetched by separate Java calls, and neither getter
			// checks the other.
			return global::Java.Lang.Object.GetObject<global::Java.IO.File> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	private static global::System.Delegate? cb_getFileDescriptor;

	private static global::System.Delegate GetGetFileDescriptorHandler ()
	{
		if (cb_getFileDescriptor is null)
			cb_getFileDescriptor = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFileDescriptor);
		return cb_getFileDescriptor;
	}

	static IntPtr n_GetFileDescriptor (IntPtr jnienv, IntPtr native__this)
	{
		return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.VideoResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.FileDescriptor);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult']/method[@name='getFileDescriptor' and count(parameter)=0]"
	public virtual unsafe global::Java.IO.FileDescriptor FileDescriptor {
		[Register ("getFileDescriptor", "()Ljava/io/FileDescriptor;", "GetGetFileDescriptorHandler")]
		get {
			const string __id = "getFileDescriptor.()Ljava/io/FileDescriptor;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Wraps whatever descriptor object Java returns. This getter neither opens nor closes
			// it.
			return global::Java.Lang.Object.GetObject<global::Java.IO.FileDescriptor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	private static global::System.Delegate? cb_isSnapshot;

	private static global::System.Delegate GetIsSnapshotHandler ()
	{
		if (cb_isSnapshot is null)
			cb_isSnapshot = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsSnapshot);
		return cb_isSnapshot;
	}

	static bool n_IsSnapshot (IntPtr jnienv, IntPtr native__this)
	{
		return global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.VideoResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.IsSnapshot;
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult']/method[@name='isSnapshot' and count(parameter)=0]"
	public virtual unsafe bool IsSnapshot {
		// The Java method is named isSnapshot, not getIsSnapshot, so the key and the connector
		// follow that name.
		[Register ("isSnapshot", "()Z", "GetIsSnapshotHandler")]
		get {
			const string __id = "isSnapshot.()Z";
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			return __rm;
		}
	}

	private static global::System.Delegate? cb_getLocation;

	private static global::System.Delegate GetGetLocationHandler ()
	{
		if (cb_getLocation is null)
			cb_getLocation = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetLocation);
		return cb_getLocation;
	}

	static IntPtr n_GetLocation (IntPtr jnienv, IntPtr native__this)
	{
		return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.VideoResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Location);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult']/method[@name='getLocation' and count(parameter)=0]"
	public virtual unsafe global::Android.Locations.Location Location {
		// Android platform type, so the result is wrapped as Android.Locations.Location.
		[Register ("getLocation", "()Landroid/location/Location;", "GetGetLocationHandler")]
		get {
			const string __id = "getLocation.()Landroid/location/Location;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	private static global::System.Delegate? cb_getMaxDuration;

	private static global::System.Delegate GetGetMaxDurationHandler ()
	{
		if (cb_getMaxDuration is null)
			cb_getMaxDuration = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMaxDuration);
		return cb_getMaxDuration;
	}

	static int n_GetMaxDuration (IntPtr jnienv, IntPtr native__this)
	{
		return global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.VideoResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.MaxDuration;
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult']/method[@name='getMaxDuration' and count(parameter)=0]"
	public virtual unsafe int MaxDuration {
		[Register ("getMaxDuration", "()I", "GetGetMaxDurationHandler")]
		get {
			const string __id = "getMaxDuration.()I";
			// Returns the Java int with no unit conversion.
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			return __rm;
		}
	}

	private static global::System.Delegate? cb_getMaxSize;

	private static global::System.Delegate GetGetMaxSizeHandler ()
	{
		if (cb_getMaxSize is null)
			cb_getMaxSize = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetMaxSize);
		return cb_getMaxSize;
	}

	static long n_GetMaxSize (IntPtr jnienv, IntPtr native__this)
	{
		return global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.VideoResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.MaxSize;
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult']/method[@name='getMaxSize' and count(parameter)=0]"
	public virtual unsafe long MaxSize {
		[Register ("getMaxSize", "()J", "GetGetMaxSizeHandler")]
		get {
			const string __id = "getMaxSize.()J";
			// InvokeVirtualInt64Method matches the "J" (64-bit long) return descriptor, so large
			// limits are not truncated.
			var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
			return __rm;
		}
	}

	private static global::System.Delegate? cb_getRotation;

	private static global::System.Delegate GetGetRotationHandler ()
	{
		if (cb_getRotation is null)
			cb_getRotation = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetRotation);
		return cb_getRotation;
	}

	static int n_GetRotation (IntPtr jnienv, IntPtr native__this)
	{
		return global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.VideoResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Rotation;
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult']/method[@name='getRotation' and count(parameter)=0]"
	public virtual unsafe int Rotation {
		[Register ("getRotation", "()I", "GetGetRotationHandler")]
		get {
			const string __id = "getRotation.()I";
			// Raw int from Java, with no normalisation.
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			return __rm;
		}
	}

	private static global::System.Delegate? cb_getSize;

	private static global::System.Delegate GetGetSizeHandler ()
	{
		if (cb_getSize is null)
			cb_getSize = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSize);
		return cb_getSize;
	}

	static IntPtr n_GetSize (IntPtr jnienv, IntPtr native__this)
	{
		return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.VideoResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Size);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult']/method[@name='getSize' and count(parameter)=0]"
	public virtual unsafe global::Com.Telvavo.Cameraview.Size.Size Size {
		[Register ("getSize", "()Lcom/telvavo/cameraview/size/Size;", "GetGetSizeHandler")]
		get {
			const string __id = "getSize.()Lcom/telvavo/cameraview/size/Size;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Wraps the library's own Size class, not an Android size type.
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.Size> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Cache for the callback behind getTerminationReason; it is filled on the first connector
	/// call.
	/// </summary>
	private static global::System.Delegate? cb_getTerminationReason;

	private static global::System.Delegate GetGetTerminationReasonHandler ()
	{
		if (cb_getTerminationReason is null)
			cb_getTerminationReason = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetTerminationReason);
		return cb_getTerminationReason;
	}

	static int n_GetTerminationReason (IntPtr jnienv, IntPtr native__this)
	{
		// Reads the property through virtual dispatch, so an override in a managed subclass
		// supplies the value Java receives.
		return global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.VideoResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.TerminationReason;
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult']/method[@name='getTerminationReason' and count(parameter)=0]"
	public virtual unsafe int TerminationReason {
		// The Java method is getTerminationReason while the property is TerminationReason. The raw
		// int is returned untranslated. The Reason constants are C# consts, so their values 0, 1
		// and 2 are copied into calling assemblies at compile time.
		[Register ("getTerminationReason", "()I", "GetGetTerminationReasonHandler")]
		get {
			const string __id = "getTerminationReason.()I";
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			return __rm;
		}
	}

	private static global::System.Delegate? cb_getVideoBitRate;

	private static global::System.Delegate GetGetVideoBitRateHandler ()
	{
		if (cb_getVideoBitRate is null)
			cb_getVideoBitRate = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetVideoBitRate);
		return cb_getVideoBitRate;
	}

	static int n_GetVideoBitRate (IntPtr jnienv, IntPtr native__this)
	{
		// Int passes back to Java directly, as with AudioBitRate.
		return global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.VideoResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.VideoBitRate;
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult']/method[@name='getVideoBitRate' and count(parameter)=0]"
	public virtual unsafe int VideoBitRate {
		[Register ("getVideoBitRate", "()I", "GetGetVideoBitRateHandler")]
		get {
			const string __id = "getVideoBitRate.()I";
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			return __rm;
		}
	}

	private static global::System.Delegate? cb_getVideoCodec;

	private static global::System.Delegate GetGetVideoCodecHandler ()
	{
		if (cb_getVideoCodec is null)
			cb_getVideoCodec = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetVideoCodec);
		return cb_getVideoCodec;
	}

	static IntPtr n_GetVideoCodec (IntPtr jnienv, IntPtr native__this)
	{
		// Returns a new local reference for the codec wrapper; a null property becomes a Java
		// null.
		return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.VideoResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.VideoCodec);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult']/method[@name='getVideoCodec' and count(parameter)=0]"
	public virtual unsafe global::Com.Telvavo.Cameraview.Controls.VideoCodec VideoCodec {
		[Register ("getVideoCodec", "()Lcom/telvavo/cameraview/controls/VideoCodec;", "GetGetVideoCodecHandler")]
		get {
			const string __id = "getVideoCodec.()Lcom/telvavo/cameraview/controls/VideoCodec;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.VideoCodec> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	private static global::System.Delegate? cb_getVideoFrameRate;

	private static global::System.Delegate GetGetVideoFrameRateHandler ()
	{
		if (cb_getVideoFrameRate is null)
			cb_getVideoFrameRate = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetVideoFrameRate);
		return cb_getVideoFrameRate;
	}

	static int n_GetVideoFrameRate (IntPtr jnienv, IntPtr native__this)
	{
		// Last callback, with the same int pattern as n_GetAudioBitRate.
		return global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.VideoResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.VideoFrameRate;
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='VideoResult']/method[@name='getVideoFrameRate' and count(parameter)=0]"
	public virtual unsafe int VideoFrameRate {
		[Register ("getVideoFrameRate", "()I", "GetGetVideoFrameRateHandler")]
		get {
			const string __id = "getVideoFrameRate.()I";
			// Same Int32 invoke as the other int getters.
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			return __rm;
		}
	}

	/// <summary>
	/// Declared last, but as a static readonly initializer it runs during type initialization,
	/// before any property or callback above reads it. It names the Java class and caches the
	/// method IDs looked up by the keys above.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/VideoResult", typeof (VideoResult));
}
