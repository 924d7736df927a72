/*
 * Exposes a Java picture-result object to .NET over JNI. Each public property or method calls the
 * matching Java method through the static `_members` table, using a "name.signature" key, and
 * turns the returned handle into a managed wrapper or value. Calls also run the other way: each
 * `Get...Handler` named in a `Register` attribute lazily builds and caches a delegate around an
 * `n_` method. That method finds the managed peer for the Java `this` reference and calls the
 * virtual member, so managed overrides can answer Java callers. The nested `Stub` reads and writes
 * Java instance fields directly, through its own `_members` table.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Telvavo.Cameraview {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='PictureResult']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/PictureResult", DoNotGenerateAcw=true)]
	public class PictureResult : global::Java.Lang.Object {
		/// <summary>
		/// Each of these holds the delegate built by its `Get...Handler` on first use and stays
		/// null until then. The null check there takes no lock, so concurrent first calls can each
		/// build a delegate, and the last one stored is the one kept.
		/// </summary>
		static Delegate? cb_getFacing;
		static Delegate? cb_getFormat;
		static Delegate? cb_isSnapshot;
		static Delegate? cb_getLocation;
		static Delegate? cb_getRotation;
		static Delegate? cb_getSize;
		static Delegate? cb_getData;
		static Delegate? cb_toBitmap_Lcom_telvavo_cameraview_BitmapCallback_;
		static Delegate? cb_toBitmap_IILcom_telvavo_cameraview_BitmapCallback_;
		static Delegate? cb_toFile_Ljava_io_File_Lcom_telvavo_cameraview_FileCallback_;
		/// <summary>
		/// Gives the JNI handle of the Java class that `_members` was created for, so other binding
		/// code can refer to the class without looking it up again.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1201:Do not declare protected member in sealed type", Justification = "This is generated code.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1201:Do not declare protected member in sealed type", Justification = "This is generated code.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1201:Do not declare protected member in sealed type", Justification = "This is generated code.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference. `transfer` says whether the wrapper takes over the
		/// handle or leaves it with the caller. No public constructor is declared, so instances
		/// come from Java or from managed subclasses.
		/// </summary>
		protected PictureResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Returns the cached delegate for `getFacing`, creating it on first call.
		/// `JNINativeWrapper.CreateDelegate` wraps `n_GetFacing` so a managed exception can be
		/// handled at the native boundary rather than crossing into Java as-is.
		/// </summary>
		static  Delegate GetGetFacingHandler ()
		{
			if (cb_getFacing == null)
				cb_getFacing = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFacing);
			return cb_getFacing;
		}

		/// <summary>
		/// Entry point for Java calls to `getFacing` on a managed subclass. `DoNotTransfer` leaves
		/// the incoming `this` reference owned by the JNI caller. `ToLocalJniHandle` turns the
		/// managed result into a local reference that is returned to Java. The `!` assumes a
		/// managed peer exists for the handle.
		/// </summary>
		static IntPtr n_GetFacing (IntPtr jnienv, IntPtr native__this)
		{
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.PictureResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Facing);
		}

		public unsafe virtual global::Com.Telvavo.Cameraview.Controls.Facing? Facing {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='PictureResult']/method[@name='getFacing' and count(parameter)=0]"
			[Register ("getFacing", "()Lcom/telvavo/cameraview/controls/Facing;", "GetGetFacingHandler")]
			get {
				// Calls Java `getFacing` virtually. `TransferLocalRef` gives the returned local
				// reference to `GetObject`, which takes ownership of it, so nothing here deletes
				// it.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Facing> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getFacing.()Lcom/telvavo/cameraview/controls/Facing;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static  Delegate GetGetFormatHandler ()
		{
			if (cb_getFormat == null)
				cb_getFormat = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFormat);
			return cb_getFormat;
		}

		/// <summary>
		/// Same pattern as `n_GetFacing`, returning the managed `Format` value to Java as a new
		/// local reference.
		/// </summary>
		static IntPtr n_GetFormat (IntPtr jnienv, IntPtr native__this)
		{
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.PictureResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Format);
		}

		public unsafe virtual global::Com.Telvavo.Cameraview.Controls.PictureFormat? Format {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='PictureResult']/method[@name='getFormat' and count(parameter)=0]"
			[Register ("getFormat", "()Lcom/telvavo/cameraview/controls/PictureFormat;", "GetGetFormatHandler")]
			get {
				// Reads the picture format through Java `getFormat`, with `GetObject` taking the
				// returned local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.PictureFormat> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getFormat.()Lcom/telvavo/cameraview/controls/PictureFormat;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static  Delegate GetIsSnapshotHandler ()
		{
			if (cb_isSnapshot == null)
				cb_isSnapshot = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsSnapshot);
			return cb_isSnapshot;
		}

		/// <summary>
		/// A boolean crosses JNI as a primitive, so the property value is returned as is, with no
		/// handle conversion.
		/// </summary>
		static bool n_IsSnapshot (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.PictureResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.IsSnapshot;
		}

		public unsafe virtual bool IsSnapshot {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='PictureResult']/method[@name='isSnapshot' and count(parameter)=0]"
			[Register ("isSnapshot", "()Z", "GetIsSnapshotHandler")]
			get {
				// Calls Java `isSnapshot` and returns its `Z` result directly.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isSnapshot.()Z", this, null);
			}
		}

		static  Delegate GetGetLocationHandler ()
		{
			if (cb_getLocation == null)
				cb_getLocation = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetLocation);
			return cb_getLocation;
		}

		static IntPtr n_GetLocation (IntPtr jnienv, IntPtr native__this)
		{
			// Converts the managed `Location` to a local JNI handle for the Java caller.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.PictureResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Location);
		}

		public unsafe virtual global::Android.Locations.Location? Location {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='PictureResult']/method[@name='getLocation' and count(parameter)=0]"
			[Register ("getLocation", "()Landroid/location/Location;", "GetGetLocationHandler")]
			get {
				// Wraps the `android.location.Location` returned by Java `getLocation`, taking
				// ownership of its local reference.
				return global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getLocation.()Landroid/location/Location;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static  Delegate GetGetRotationHandler ()
		{
			if (cb_getRotation == null)
				cb_getRotation = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetRotation);
			return cb_getRotation;
		}

		static int n_GetRotation (IntPtr jnienv, IntPtr native__this)
		{
			// Returns the managed `Rotation` to Java as a plain int; no range is enforced here.
			return global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.PictureResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Rotation;
		}

		public unsafe virtual int Rotation {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='PictureResult']/method[@name='getRotation' and count(parameter)=0]"
			[Register ("getRotation", "()I", "GetGetRotationHandler")]
			get {
				// Calls Java `getRotation` and returns its int unchanged, so any range rule
				// belongs to the Java side.
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getRotation.()I", this, null);
			}
		}

		static  Delegate GetGetSizeHandler ()
		{
			if (cb_getSize == null)
				cb_getSize = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSize);
			return cb_getSize;
		}

		static IntPtr n_GetSize (IntPtr jnienv, IntPtr native__this)
		{
			// Converts the managed `Size` to a local JNI handle for the Java caller.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.PictureResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Size);
		}

		public unsafe virtual global::Com.Telvavo.Cameraview.Size.Size? Size {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='PictureResult']/method[@name='getSize' and count(parameter)=0]"
			[Register ("getSize", "()Lcom/telvavo/cameraview/size/Size;", "GetGetSizeHandler")]
			get {
				// Wraps the size object returned by Java `getSize`.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.Size> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getSize.()Lcom/telvavo/cameraview/size/Size;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static  Delegate GetGetDataHandler ()
		{
			if (cb_getData == null)
				cb_getData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetData);
			return cb_getData;
		}

		/// <summary>
		/// Arrays do not go through `ToLocalJniHandle`. Instead, `NewArray` builds a Java byte
		/// array from the managed result of `GetData` and returns its handle.
		/// </summary>
		static IntPtr n_GetData (IntPtr jnienv, IntPtr native__this)
		{
			return global::Android.Runtime.JNIEnv.NewArray (global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.PictureResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.GetData ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='PictureResult']/method[@name='getData' and count(parameter)=0]"
		[Register ("getData", "()[B", "GetGetDataHandler")]
		public virtual unsafe byte[] GetData ()
		{
			const string __id = "getData.()[B";
			// Calls Java `getData` and turns the returned byte-array handle into a managed
			// `byte[]` via `GetArray`, typed by `typeof (byte)`. `TransferLocalRef` passes the
			// local reference to that conversion.
			return (byte[]) global::Android.Runtime.JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		static  Delegate GetToBitmap_Lcom_telvavo_cameraview_BitmapCallback_Handler ()
		{
			if (cb_toBitmap_Lcom_telvavo_cameraview_BitmapCallback_ == null)
				cb_toBitmap_Lcom_telvavo_cameraview_BitmapCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_ToBitmap_Lcom_telvavo_cameraview_BitmapCallback_);
			return cb_toBitmap_Lcom_telvavo_cameraview_BitmapCallback_;
		}

		/// <summary>
		/// Java entry for the one-argument `toBitmap`. It resolves both the `this` peer and the
		/// callback peer without taking their references, then calls the managed virtual
		/// `ToBitmap`.
		/// </summary>
		static void n_ToBitmap_Lcom_telvavo_cameraview_BitmapCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
		{
			global::Com.Telvavo.Cameraview.PictureResult __this = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.PictureResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.IBitmapCallback? __callback = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.IBitmapCallback> (native__callback, JniHandleOwnership.DoNotTransfer)!;
			__this.ToBitmap (__callback);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='PictureResult']/method[@name='toBitmap' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.BitmapCallback']]"
		[Register ("toBitmap", "(Lcom/telvavo/cameraview/BitmapCallback;)V", "GetToBitmap_Lcom_telvavo_cameraview_BitmapCallback_Handler")]
		public virtual unsafe void ToBitmap (global::Com.Telvavo.Cameraview.IBitmapCallback? callback)
		{
			// The key joins the Java method name and its JNI signature, which `_members` uses to
			// find and cache the method ID.
			const string __id = "toBitmap.(Lcom/telvavo/cameraview/BitmapCallback;)V";
			try {
				// A one-slot argument array on the stack, matching the single parameter in the
				// signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null callback is sent as `IntPtr.Zero`, which Java receives as null.
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the callback wrapper reachable until the Java call returns, so its handle
				// is not released while Java may still be using it.
				GC.KeepAlive (callback);
			}
		}

		static  Delegate GetToBitmap_IILcom_telvavo_cameraview_BitmapCallback_Handler ()
		{
			if (cb_toBitmap_IILcom_telvavo_cameraview_BitmapCallback_ == null)
				cb_toBitmap_IILcom_telvavo_cameraview_BitmapCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIIL_V) n_ToBitmap_IILcom_telvavo_cameraview_BitmapCallback_);
			return cb_toBitmap_IILcom_telvavo_cameraview_BitmapCallback_;
		}

		/// <summary>
		/// Java entry for the sized `toBitmap`. The two ints arrive as primitives and only the
		/// callback needs a peer lookup.
		/// </summary>
		static void n_ToBitmap_IILcom_telvavo_cameraview_BitmapCallback_ (IntPtr jnienv, IntPtr native__this, int maxWidth, int maxHeight, IntPtr native__callback)
		{
			global::Com.Telvavo.Cameraview.PictureResult __this = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.PictureResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.IBitmapCallback? __callback = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.IBitmapCallback> (native__callback, JniHandleOwnership.DoNotTransfer)!;
			__this.ToBitmap (maxWidth, maxHeight, __callback);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='PictureResult']/method[@name='toBitmap' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='com.telvavo.cameraview.BitmapCallback']]"
		[Register ("toBitmap", "(IILcom/telvavo/cameraview/BitmapCallback;)V", "GetToBitmap_IILcom_telvavo_cameraview_BitmapCallback_Handler")]
		public virtual unsafe void ToBitmap (int maxWidth, int maxHeight, global::Com.Telvavo.Cameraview.IBitmapCallback? callback)
		{
			// Selects the three-parameter `toBitmap` overload by its signature `(IILcom/...;)V`.
			const string __id = "toBitmap.(IILcom/telvavo/cameraview/BitmapCallback;)V";
			try {
				// Slot order must follow the JNI signature: `maxWidth`, then `maxHeight`, then the
				// callback. Swapping the first two would pass the limits to Java reversed.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (maxWidth);
				__args [1] = new JniArgumentValue (maxHeight);
				__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// As in the one-argument overload, keeps the callback alive across the Java call.
				GC.KeepAlive (callback);
			}
		}

		static  Delegate GetToFile_Ljava_io_File_Lcom_telvavo_cameraview_FileCallback_Handler ()
		{
			if (cb_toFile_Ljava_io_File_Lcom_telvavo_cameraview_FileCallback_ == null)
				cb_toFile_Ljava_io_File_Lcom_telvavo_cameraview_FileCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_ToFile_Ljava_io_File_Lcom_telvavo_cameraview_FileCallback_);
			return cb_toFile_Ljava_io_File_Lcom_telvavo_cameraview_FileCallback_;
		}

		/// <summary>
		/// Java entry for `toFile`. It resolves the `this` peer, the `File` peer and the callback
		/// peer, all without taking their references, then calls the managed `ToFile`.
		/// </summary>
		static void n_ToFile_Ljava_io_File_Lcom_telvavo_cameraview_FileCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_file, IntPtr native__callback)
		{
			global::Com.Telvavo.Cameraview.PictureResult __this = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.PictureResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.IO.File? file = global::Java.Lang.Object.GetObject<Java.IO.File> (native_file, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.IFileCallback? __callback = global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.IFileCallback> (native__callback, JniHandleOwnership.DoNotTransfer)!;
			__this.ToFile (file, __callback);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='PictureResult']/method[@name='toFile' and count(parameter)=2 and parameter[1][@type='java.io.File'] and parameter[2][@type='com.telvavo.cameraview.FileCallback']]"
		[Register ("toFile", "(Ljava/io/File;Lcom/telvavo/cameraview/FileCallback;)V", "GetToFile_Ljava_io_File_Lcom_telvavo_cameraview_FileCallback_Handler")]
		public virtual unsafe void ToFile (global::Java.IO.File? file, global::Com.Telvavo.Cameraview.IFileCallback? callback)
		{
			// Selects Java `toFile(File, FileCallback)` by name and signature.
			const string __id = "toFile.(Ljava/io/File;Lcom/telvavo/cameraview/FileCallback;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// `file` is cast to `Java.Lang.Object?` before the null test so that
				// `Java.IO.File` overload resolution cannot affect the check. A null file is
				// passed to Java as null.
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object?) file) == null ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				__args [1] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Both wrappers must stay reachable until `InvokeVirtualVoidMethod` returns,
				// because only their raw handles were placed in the argument array.
				GC.KeepAlive (file);
				GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// Runs once when the type is initialised. Every property, method, handler and threshold
		/// member above depends on it, and the string must match the Java class name exactly for
		/// lookups to succeed.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/PictureResult", typeof (PictureResult));

		/// <summary>
		/// Binds the nested Java class `PictureResult$Stub`, whose public fields are exposed as
		/// properties read and written through JNI field access rather than method calls.
		/// </summary>
		[global::Android.Runtime.Register ("com/telvavo/cameraview/PictureResult$Stub", DoNotGenerateAcw=true)]
		public class Stub : global::Java.Lang.Object {
			// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='PictureResult.Stub']/field[@name='data']"
			[Register ("data")]
			public global::System.Collections.Generic.IList<byte> Data {
				get {
					// Field keys are "name.descriptor". Here `[B` means a Java byte array.
					const string __id = "data.[B";
					
					IntPtr __v = _members.InstanceFields.GetObjectValue (__id, this).Handle;
					// Returns the field's array as a `JavaArray<byte>`, which takes ownership of
					// the local reference read from the field.
					return global::Android.Runtime.JavaArray<byte>.FromJniHandle (__v, JniHandleOwnership.TransferLocalRef);
				}
				set {
					const string __id = "data.[B";

					// Builds a local Java array reference from `value` for the field assignment.
					IntPtr native_value = global::Android.Runtime.JavaArray<byte>.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
					} finally {
						// Only the local reference is deleted here. The Java field now holds its
						// own reference, so the array stays reachable from the object.
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='PictureResult.Stub']/field[@name='facing']"
			[Register ("facing")]
			public global::Com.Telvavo.Cameraview.Controls.Facing? Facing {
				get {
					const string __id = "facing.Lcom/telvavo/cameraview/controls/Facing;";
					
					// Reads the `facing` field as an object reference, which `GetObject` then
					// wraps and owns.
					IntPtr __v = _members.InstanceFields.GetObjectValue (__id, this).Handle;
					return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Facing> (__v, JniHandleOwnership.TransferLocalRef);
				}
				set {
					const string __id = "facing.Lcom/telvavo/cameraview/controls/Facing;";

					// Same set sequence as `Data`: make a local reference, store it in the field,
					// then delete the local reference in `finally` even if `SetValue` throws.
					IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
					} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='PictureResult.Stub']/field[@name='format']"
			[Register ("format")]
			public global::Com.Telvavo.Cameraview.Controls.PictureFormat? Format {
				get {
					const string __id = "format.Lcom/telvavo/cameraview/controls/PictureFormat;";
					
					// Reads the `format` field and wraps the result as a `PictureFormat`.
					IntPtr __v = _members.InstanceFields.GetObjectValue (__id, this).Handle;
					return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.PictureFormat> (__v, JniHandleOwnership.TransferLocalRef);
				}
				set {
					const string __id = "format.Lcom/telvavo/cameraview/controls/PictureFormat;";

					// Converts the managed format to a local reference, stores it in the field,
					// then releases the local reference.
					IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
					} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='PictureResult.Stub']/field[@name='isSnapshot']"
			[Register ("isSnapshot")]
			public bool IsSnapshot {
				get {
					const string __id = "isSnapshot.Z";
					
					// A primitive boolean field, so it is read and written by value with no
					// references to create or delete.
					return _members.InstanceFields.GetBooleanValue (__id, this);
				}
				set {
					const string __id = "isSnapshot.Z";

					_members.InstanceFields.SetValue (__id, this, value);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='PictureResult.Stub']/field[@name='location']"
			[Register ("location")]
			public global::Android.Locations.Location? Location {
				get {
					const string __id = "location.Landroid/location/Location;";
					
					// Reads the `location` field and wraps it as an Android `Location`.
					IntPtr __v = _members.InstanceFields.GetObjectValue (__id, this).Handle;
					return global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (__v, JniHandleOwnership.TransferLocalRef);
				}
				set {
					const string __id = "location.Landroid/location/Location;";

					// Stores the location in the Java field and drops the temporary local
					// reference afterwards.
					IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
					} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='PictureResult.Stub']/field[@name='rotation']"
			[Register ("rotation")]
			public int Rotation {
				get {
					const string __id = "rotation.I";
					
					// Primitive int field. No range is checked on either get or set.
					return _members.InstanceFields.GetInt32Value (__id, this);
				}
				set {
					const string __id = "rotation.I";

					_members.InstanceFields.SetValue (__id, this, value);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview']/class[@name='PictureResult.Stub']/field[@name='size']"
			[Register ("size")]
			public global::Com.Telvavo.Cameraview.Size.Size? Size {
				get {
					const string __id = "size.Lcom/telvavo/cameraview/size/Size;";
					
					// Reads the `size` field and wraps it as the `Size` binding type.
					IntPtr __v = _members.InstanceFields.GetObjectValue (__id, this).Handle;
					return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.Size> (__v, JniHandleOwnership.TransferLocalRef);
				}
				set {
					const string __id = "size.Lcom/telvavo/cameraview/size/Size;";

					// Stores the size in the field, again deleting only the local reference made
					// for the call.
					IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
					} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			/// <summary>
			/// Class handle for `PictureResult$Stub`, taken from the nested class's own `_members`,
			/// not the outer one.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1201:Do not declare protected member in sealed type", Justification = "This is generated code.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1201:Do not declare protected member in sealed type", Justification = "This is generated code.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1201:Do not declare protected member in sealed type", Justification = "This is generated code.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing `Stub` Java reference under the given ownership rule. No public
			/// constructor is declared here either.
			/// </summary>
			protected Stub (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Uses the JVM binary name with `$` for the nested class. Every `Stub` field key above
			/// is resolved against this class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/PictureResult$Stub", typeof (Stub));
		}

	}
}
