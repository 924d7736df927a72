/*
 * Gives managed code access to a Java object that converts camera setting objects (Facing, Flash,
 * Hdr, WhiteBalance) to plain constants and back. The map methods return an int for facing and a
 * string for the others, and the unmap methods take those constants and return a setting object.
 * Each public virtual method packs its argument into a one-slot stack array and calls the Java
 * method by its name-and-signature string through the shared _members table. The n_ callbacks
 * handle the reverse direction. When Java calls one of these methods on an object backed by a
 * managed subclass, the callback finds the managed peer and dispatches to the virtual method, so
 * overrides take effect. Each callback delegate is built on first request and cached in a static
 * field.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Engine.Mappers {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.engine.mappers']/class[@name='Camera1Mapper']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/mappers/Camera1Mapper", DoNotGenerateAcw=true)]
	public class Camera1Mapper : global::Java.Lang.Object {
		/// <summary>
		/// Shared lookup of the Java class and its method IDs that every property and call below
		/// goes through. The JNI type string here must match the Java class name in the Register
		/// attribute above.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/mappers/Camera1Mapper", typeof (Camera1Mapper));

		/// <summary>
		/// Raw JNI class handle, read from the same peer type that _members resolves, so it always
		/// agrees with ThresholdClass.
		/// </summary>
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
		/// Wraps an existing Java reference, and transfer says what happens to the passed handle.
		/// Used when GetObject builds a Camera1Mapper from a handle, as in Get below.
		/// </summary>
		protected Camera1Mapper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.mappers']/class[@name='Camera1Mapper']/method[@name='get' and count(parameter)=0]"
		[global::Android.Runtime.Register ("get", "()Lcom/telvavo/cameraview/engine/mappers/Camera1Mapper;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Engine.Mappers.Camera1Mapper Get ()
		{
			// Calls the static Java get() and wraps the returned local reference. TransferLocalRef
			// hands that reference to the wrapper, which releases it, so it must not also be
			// deleted here. GetObject may return an existing managed peer for the same Java object
			// rather than a new one.
			global::Com.Telvavo.Cameraview.Engine.Mappers.Camera1Mapper __ret = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Mappers.Camera1Mapper> (_members.StaticMethods.InvokeObjectMethod ("get.()Lcom/telvavo/cameraview/engine/mappers/Camera1Mapper;", null).Handle, JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed mapFacing callback. It stays null until the
		/// handler getter below first runs.
		/// </summary>
		static Delegate cb_mapFacing_Lcom_telvavo_cameraview_controls_Facing_;
#pragma warning disable 0169
		/// <summary>
		/// Named as the third argument of MapFacing's Register attribute, so the runtime calls it
		/// when hooking the Java method to managed code. The null check creates the wrapper
		/// delegate once and reuses it afterwards.
		/// </summary>
		static Delegate GetMapFacing_Lcom_telvavo_cameraview_controls_Facing_Handler ()
		{
			if (cb_mapFacing_Lcom_telvavo_cameraview_controls_Facing_ == null)
				cb_mapFacing_Lcom_telvavo_cameraview_controls_Facing_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_MapFacing_Lcom_telvavo_cameraview_controls_Facing_);
			return cb_mapFacing_Lcom_telvavo_cameraview_controls_Facing_;
		}

		/// <summary>
		/// Entry point when Java invokes mapFacing on a managed-backed instance. jnienv and
		/// native__this come from the JNI call, and native_facing is the argument.
		/// </summary>
		static int n_MapFacing_Lcom_telvavo_cameraview_controls_Facing_ (IntPtr jnienv, IntPtr native__this, IntPtr native_facing)
		{
			// DoNotTransfer is used because the caller's JNI frame owns these references. The
			// null-forgiving operator assumes a live peer exists for native__this.
			global::Com.Telvavo.Cameraview.Engine.Mappers.Camera1Mapper __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Mappers.Camera1Mapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The facing handle may be null, giving a null Facing that is passed straight on.
			global::Com.Telvavo.Cameraview.Controls.Facing? facing = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Facing> (native_facing, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual MapFacing so a managed override handles the call. The int result
			// goes back to Java unchanged.
			int __ret = __this.MapFacing (facing);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.mappers']/class[@name='Camera1Mapper']/method[@name='mapFacing' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.controls.Facing']]"
		[global::Android.Runtime.Register ("mapFacing", "(Lcom/telvavo/cameraview/controls/Facing;)I", "GetMapFacing_Lcom_telvavo_cameraview_controls_Facing_Handler")]
		public virtual unsafe int MapFacing (global::Com.Telvavo.Cameraview.Controls.Facing? facing)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null facing becomes IntPtr.Zero, which Java receives as null. Otherwise the
				// wrapper's existing handle is passed, so no new reference needs cleanup.
				__args [0] = new JniArgumentValue (facing == null ? IntPtr.Zero : ((global::Java.Lang.Object) facing).Handle);
				// The signature "(L...Facing;)I" must match the Java method exactly, or the method
				// lookup fails at call time.
				return _members.InstanceMethods.InvokeVirtualInt32Method ("mapFacing.(Lcom/telvavo/cameraview/controls/Facing;)I", this, __args);
			} finally {
				// Keeps the facing wrapper reachable until the Java call finishes, so its handle
				// is not released while Java still uses it. The finally block makes this hold even
				// when the call throws.
				global::System.GC.KeepAlive (facing);
			}
		}

		/// <summary>
		/// Same lazy-cache pattern as the facing callback. The marshal delegate type ends in L
		/// because the result is an object reference, a Java string, rather than an int.
		/// </summary>
		static Delegate cb_mapFlash_Lcom_telvavo_cameraview_controls_Flash_;
#pragma warning disable 0169
		static Delegate GetMapFlash_Lcom_telvavo_cameraview_controls_Flash_Handler ()
		{
			if (cb_mapFlash_Lcom_telvavo_cameraview_controls_Flash_ == null)
				cb_mapFlash_Lcom_telvavo_cameraview_controls_Flash_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_MapFlash_Lcom_telvavo_cameraview_controls_Flash_);
			return cb_mapFlash_Lcom_telvavo_cameraview_controls_Flash_;
		}

		static IntPtr n_MapFlash_Lcom_telvavo_cameraview_controls_Flash_ (IntPtr jnienv, IntPtr native__this, IntPtr native_flash)
		{
			global::Com.Telvavo.Cameraview.Engine.Mappers.Camera1Mapper __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Mappers.Camera1Mapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.Controls.Flash? flash = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Flash> (native_flash, JniHandleOwnership.DoNotTransfer);
			string? __ret = __this.MapFlash (flash);
			// The managed result is turned into a new Java string local reference that Java
			// receives as the return value.
			return JNIEnv.NewString (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.mappers']/class[@name='Camera1Mapper']/method[@name='mapFlash' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.controls.Flash']]"
		[global::Android.Runtime.Register ("mapFlash", "(Lcom/telvavo/cameraview/controls/Flash;)Ljava/lang/String;", "GetMapFlash_Lcom_telvavo_cameraview_controls_Flash_Handler")]
		public virtual unsafe string? MapFlash (global::Com.Telvavo.Cameraview.Controls.Flash? flash)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (flash == null ? IntPtr.Zero : ((global::Java.Lang.Object) flash).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("mapFlash.(Lcom/telvavo/cameraview/controls/Flash;)Ljava/lang/String;", this, __args);
				// GetString reads the returned Java string into a managed string. With
				// TransferLocalRef, it frees the local reference afterwards.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Same keep-alive as in MapFacing, here holding the flash wrapper until the call
				// returns.
				global::System.GC.KeepAlive (flash);
			}
		}

		/// <summary>
		/// Callback cache for mapHdr, following the same pattern as the flash one.
		/// </summary>
		static Delegate cb_mapHdr_Lcom_telvavo_cameraview_controls_Hdr_;
#pragma warning disable 0169
		static Delegate GetMapHdr_Lcom_telvavo_cameraview_controls_Hdr_Handler ()
		{
			if (cb_mapHdr_Lcom_telvavo_cameraview_controls_Hdr_ == null)
				cb_mapHdr_Lcom_telvavo_cameraview_controls_Hdr_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_MapHdr_Lcom_telvavo_cameraview_controls_Hdr_);
			return cb_mapHdr_Lcom_telvavo_cameraview_controls_Hdr_;
		}

		/// <summary>
		/// Mirrors the flash callback: it unwraps the peer and the Hdr argument, calls the virtual
		/// MapHdr, and returns its string as a new Java string.
		/// </summary>
		static IntPtr n_MapHdr_Lcom_telvavo_cameraview_controls_Hdr_ (IntPtr jnienv, IntPtr native__this, IntPtr native_hdr)
		{
			global::Com.Telvavo.Cameraview.Engine.Mappers.Camera1Mapper __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Mappers.Camera1Mapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.Controls.Hdr? hdr = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Hdr> (native_hdr, JniHandleOwnership.DoNotTransfer);
			string? __ret = __this.MapHdr (hdr);
			return JNIEnv.NewString (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.mappers']/class[@name='Camera1Mapper']/method[@name='mapHdr' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.controls.Hdr']]"
		[global::Android.Runtime.Register ("mapHdr", "(Lcom/telvavo/cameraview/controls/Hdr;)Ljava/lang/String;", "GetMapHdr_Lcom_telvavo_cameraview_controls_Hdr_Handler")]
		public virtual unsafe string? MapHdr (global::Com.Telvavo.Cameraview.Controls.Hdr? hdr)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (hdr == null ? IntPtr.Zero : ((global::Java.Lang.Object) hdr).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("mapHdr.(Lcom/telvavo/cameraview/controls/Hdr;)Ljava/lang/String;", this, __args);
				// Converts the returned Java string and releases its local reference in the same
				// step.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (hdr);
			}
		}

		/// <summary>
		/// Callback cache for mapWhiteBalance, following the same pattern.
		/// </summary>
		static Delegate cb_mapWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_;
#pragma warning disable 0169
		static Delegate GetMapWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_Handler ()
		{
			if (cb_mapWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_ == null)
				cb_mapWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_MapWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_);
			return cb_mapWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_;
		}

		/// <summary>
		/// Same shape as the flash and HDR callbacks, dispatching to MapWhiteBalance.
		/// </summary>
		static IntPtr n_MapWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_ (IntPtr jnienv, IntPtr native__this, IntPtr native_whiteBalance)
		{
			global::Com.Telvavo.Cameraview.Engine.Mappers.Camera1Mapper __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Mappers.Camera1Mapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.Controls.WhiteBalance? whiteBalance = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.WhiteBalance> (native_whiteBalance, JniHandleOwnership.DoNotTransfer);
			string? __ret = __this.MapWhiteBalance (whiteBalance);
			return JNIEnv.NewString (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.mappers']/class[@name='Camera1Mapper']/method[@name='mapWhiteBalance' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.controls.WhiteBalance']]"
		[global::Android.Runtime.Register ("mapWhiteBalance", "(Lcom/telvavo/cameraview/controls/WhiteBalance;)Ljava/lang/String;", "GetMapWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_Handler")]
		public virtual unsafe string? MapWhiteBalance (global::Com.Telvavo.Cameraview.Controls.WhiteBalance? whiteBalance)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (whiteBalance == null ? IntPtr.Zero : ((global::Java.Lang.Object) whiteBalance).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("mapWhiteBalance.(Lcom/telvavo/cameraview/controls/WhiteBalance;)Ljava/lang/String;", this, __args);
				// Takes over and frees the returned string reference while converting it to a
				// managed string.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (whiteBalance);
			}
		}

		/// <summary>
		/// Delegate for unmapFacing. The PPI marshal type reflects an int argument, passed as a
		/// primitive with no handle, and an object result.
		/// </summary>
		static Delegate cb_unmapFacing_I;
#pragma warning disable 0169
		static Delegate GetUnmapFacing_IHandler ()
		{
			if (cb_unmapFacing_I == null)
				cb_unmapFacing_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_UnmapFacing_I);
			return cb_unmapFacing_I;
		}

		/// <summary>
		/// cameraConstant arrives as a plain int, so no handle conversion is needed before calling
		/// UnmapFacing.
		/// </summary>
		static IntPtr n_UnmapFacing_I (IntPtr jnienv, IntPtr native__this, int cameraConstant)
		{
			global::Com.Telvavo.Cameraview.Engine.Mappers.Camera1Mapper __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Mappers.Camera1Mapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Telvavo.Cameraview.Controls.Facing? __ret = __this.UnmapFacing (cameraConstant);
			// ToLocalJniHandle gives Java a local reference to the Java object behind the returned
			// Facing.
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.mappers']/class[@name='Camera1Mapper']/method[@name='unmapFacing' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("unmapFacing", "(I)Lcom/telvavo/cameraview/controls/Facing;", "GetUnmapFacing_IHandler")]
		public virtual unsafe global::Com.Telvavo.Cameraview.Controls.Facing? UnmapFacing (int cameraConstant)
		{
			// The int is passed by value in the argument slot. There is no reference to release,
			// which is why this method has no try/finally, unlike the object and string variants.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (cameraConstant);
			// The returned Java Facing is wrapped with TransferLocalRef, so the wrapper owns and
			// releases the local reference.
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Facing> (_members.InstanceMethods.InvokeVirtualObjectMethod ("unmapFacing.(I)Lcom/telvavo/cameraview/controls/Facing;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Callback cache for unmapFlash, whose Java argument is a string reference.
		/// </summary>
		static Delegate cb_unmapFlash_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetUnmapFlash_Ljava_lang_String_Handler ()
		{
			if (cb_unmapFlash_Ljava_lang_String_ == null)
				cb_unmapFlash_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_UnmapFlash_Ljava_lang_String_);
			return cb_unmapFlash_Ljava_lang_String_;
		}

		static IntPtr n_UnmapFlash_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cameraConstant)
		{
			global::Com.Telvavo.Cameraview.Engine.Mappers.Camera1Mapper __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Mappers.Camera1Mapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the incoming Java string to a managed string without taking ownership of
			// the caller's reference.
			string? cameraConstant = JNIEnv.GetString (native_cameraConstant, JniHandleOwnership.DoNotTransfer);
			global::Com.Telvavo.Cameraview.Controls.Flash? __ret = __this.UnmapFlash (cameraConstant);
			// Returns a local reference to the Java object behind the Flash that UnmapFlash
			// produced.
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.mappers']/class[@name='Camera1Mapper']/method[@name='unmapFlash' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("unmapFlash", "(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/Flash;", "GetUnmapFlash_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Telvavo.Cameraview.Controls.Flash? UnmapFlash (string? cameraConstant)
		{
			// Creates a new Java string local reference for the argument. This method owns it,
			// unlike the wrapper handles passed by the map methods, so the finally block below
			// deletes it.
			IntPtr native_cameraConstant = JNIEnv.NewString (cameraConstant);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_cameraConstant);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("unmapFlash.(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/Flash;", this, __args);
				// Wraps the returned Flash and hands it the local reference, so only the argument
				// string needs cleanup here.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Flash> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs whether or not the Java call throws, so the argument string's local
				// reference never leaks. JNI local references are limited per frame.
				JNIEnv.DeleteLocalRef (native_cameraConstant);
			}
		}

		/// <summary>
		/// Callback cache for unmapHdr, with the same string-argument shape as unmapFlash.
		/// </summary>
		static Delegate cb_unmapHdr_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetUnmapHdr_Ljava_lang_String_Handler ()
		{
			if (cb_unmapHdr_Ljava_lang_String_ == null)
				cb_unmapHdr_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_UnmapHdr_Ljava_lang_String_);
			return cb_unmapHdr_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the Java string argument, calls the virtual UnmapHdr, and returns the result as
		/// a local reference.
		/// </summary>
		static IntPtr n_UnmapHdr_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cameraConstant)
		{
			global::Com.Telvavo.Cameraview.Engine.Mappers.Camera1Mapper __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Mappers.Camera1Mapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? cameraConstant = JNIEnv.GetString (native_cameraConstant, JniHandleOwnership.DoNotTransfer);
			global::Com.Telvavo.Cameraview.Controls.Hdr? __ret = __this.UnmapHdr (cameraConstant);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.mappers']/class[@name='Camera1Mapper']/method[@name='unmapHdr' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("unmapHdr", "(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/Hdr;", "GetUnmapHdr_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Telvavo.Cameraview.Controls.Hdr? UnmapHdr (string? cameraConstant)
		{
			// Same ownership rule as UnmapFlash: the string reference made here is deleted in the
			// finally block.
			IntPtr native_cameraConstant = JNIEnv.NewString (cameraConstant);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_cameraConstant);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("unmapHdr.(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/Hdr;", this, __args);
				// Wraps the returned Hdr, taking over its local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Hdr> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the argument string even if the Java call throws.
				JNIEnv.DeleteLocalRef (native_cameraConstant);
			}
		}

		/// <summary>
		/// Callback cache for unmapWhiteBalance, following the unmap string pattern.
		/// </summary>
		static Delegate cb_unmapWhiteBalance_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetUnmapWhiteBalance_Ljava_lang_String_Handler ()
		{
			if (cb_unmapWhiteBalance_Ljava_lang_String_ == null)
				cb_unmapWhiteBalance_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_UnmapWhiteBalance_Ljava_lang_String_);
			return cb_unmapWhiteBalance_Ljava_lang_String_;
		}

		/// <summary>
		/// Same flow as the other string-based unmap callbacks, dispatching to UnmapWhiteBalance.
		/// </summary>
		static IntPtr n_UnmapWhiteBalance_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cameraConstant)
		{
			global::Com.Telvavo.Cameraview.Engine.Mappers.Camera1Mapper __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Mappers.Camera1Mapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? cameraConstant = JNIEnv.GetString (native_cameraConstant, JniHandleOwnership.DoNotTransfer);
			global::Com.Telvavo.Cameraview.Controls.WhiteBalance? __ret = __this.UnmapWhiteBalance (cameraConstant);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.mappers']/class[@name='Camera1Mapper']/method[@name='unmapWhiteBalance' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("unmapWhiteBalance", "(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/WhiteBalance;", "GetUnmapWhiteBalance_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Telvavo.Cameraview.Controls.WhiteBalance? UnmapWhiteBalance (string? cameraConstant)
		{
			// The argument string created here belongs to this method until the finally block
			// deletes it.
			IntPtr native_cameraConstant = JNIEnv.NewString (cameraConstant);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_cameraConstant);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("unmapWhiteBalance.(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/WhiteBalance;", this, __args);
				// Wraps the returned WhiteBalance, handing it the local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.WhiteBalance> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Releases the argument string's local reference on both the normal and the
				// exception path.
				JNIEnv.DeleteLocalRef (native_cameraConstant);
			}
		}

	}
}
