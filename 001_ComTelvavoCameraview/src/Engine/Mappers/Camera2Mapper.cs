/*
 * Wraps a Java object that converts the library's Facing, Flash, Hdr and WhiteBalance control
 * values to numbers, and numbers back to controls. Instances come from the static Get, because the
 * only constructor shown wraps an existing Java reference. Each map method sends a control to Java
 * and returns an int, except Flash, which returns a list of Pair. Each unmap method sends an int
 * and returns one control, except Flash, which returns a set. Every method is virtual and has an
 * n_ callback and a cached delegate, so a managed subclass can override the conversions Java
 * calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;
using Com.Telvavo.Cameraview.Controls;
using Android.Util;
using Java.Lang;
using System.Runtime.Versioning;
namespace Com.Telvavo.Cameraview.Engine.Mappers {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.engine.mappers']/class[@name='Camera2Mapper']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/engine/mappers/Camera2Mapper", DoNotGenerateAcw=true)]
	public class Camera2Mapper : global::Java.Lang.Object {

		/// <summary>
		/// Peer members for the Java class com/telvavo/cameraview/engine/mappers/Camera2Mapper.
		/// The name must match the Register attribute on this class, because every method below is
		/// looked up on this class through its "name.signature" id.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/engine/mappers/Camera2Mapper", typeof (Camera2Mapper));

		/// <summary>
		/// JNI handle of the Java Camera2Mapper class, read from the peer table.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Reads the class handle directly from the peer table; it gives the same value as
			// class_ref.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap Java objects, for example the one returned by Get. transfer
		/// decides who owns the reference.
		/// </summary>
		protected Camera2Mapper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register ("get", "()Lcom/telvavo/cameraview/engine/mappers/Camera2Mapper;", "")]
		public static unsafe Camera2Mapper Get ()
		{
			// Static Java call with no arguments, so the argument pointer is null.
			const string __id = "get.()Lcom/telvavo/cameraview/engine/mappers/Camera2Mapper;";
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// TransferLocalRef hands the returned local reference to the wrapper, which then
				// releases it. A null Java result has handle zero and gives a null wrapper.
				return Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Engine.Mappers.Camera2Mapper> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Holds the mapFacing callback after its first creation; the handler below fills it in
		/// lazily.
		/// </summary>
		static Delegate cb_mapFacing_Lcom_telvavo_cameraview_controls_Facing_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute of MapFacing; the runtime calls it to register the route
		/// from Java's mapFacing to managed code.
		/// </summary>
		static Delegate GetMapFacing_Lcom_telvavo_cameraview_controls_Facing_Handler ()
		{
			if (cb_mapFacing_Lcom_telvavo_cameraview_controls_Facing_ == null)
				cb_mapFacing_Lcom_telvavo_cameraview_controls_Facing_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_MapFacing_Lcom_telvavo_cameraview_controls_Facing_);
			return cb_mapFacing_Lcom_telvavo_cameraview_controls_Facing_;
		}

		/// <summary>
		/// Java-to-managed path for mapFacing. The receiver and the Facing argument are resolved
		/// without taking their references, which belong to the JNI frame. The int from the managed
		/// method, which may be an override, is returned unchanged.
		/// </summary>
		static int n_MapFacing_Lcom_telvavo_cameraview_controls_Facing_ (IntPtr jnienv, IntPtr native__this, IntPtr native_facing)
		{
			global::Com.Telvavo.Cameraview.Engine.Mappers.Camera2Mapper __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Mappers.Camera2Mapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Telvavo.Cameraview.Controls.Facing? facing = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Facing> (native_facing, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.MapFacing (facing);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.mappers']/class[@name='Camera2Mapper']/method[@name='mapFacing' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.controls.Facing']]"
		[Register ("mapFacing", "(Lcom/telvavo/cameraview/controls/Facing;)I", "GetMapFacing_Lcom_telvavo_cameraview_controls_Facing_Handler")]
		public virtual unsafe int MapFacing (Com.Telvavo.Cameraview.Controls.Facing? facing)
		{
			const string __id = "mapFacing.(Lcom/telvavo/cameraview/controls/Facing;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null facing is sent to Java as a null reference; what Java returns for it is
				// decided on the Java side.
				__args [0] = new JniArgumentValue ((facing == null) ? IntPtr.Zero : ((global::Java.Lang.Object) facing).Handle);
				// Virtual Java dispatch: if a managed subclass overrode mapFacing and Java routes
				// it back here, the override's answer is returned.
				int __ret = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __ret;
			} finally {
				// Keeps the Facing wrapper reachable until Java returns, so its handle stays valid
				// during the call.
				GC.KeepAlive (facing);
			}
		}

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
			global::Com.Telvavo.Cameraview.Engine.Mappers.Camera2Mapper __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Mappers.Camera2Mapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Telvavo.Cameraview.Controls.Flash? flash = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Flash> (native_flash, JniHandleOwnership.DoNotTransfer);
			// The managed IList result is turned back into a local JNI list handle for Java. Java
			// receives a java.util.List of Pair rather than a .NET object.
			IntPtr __ret = global::Android.Runtime.JavaList<global::Android.Util.Pair>.ToLocalJniHandle (__this.MapFlash (flash));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.mappers']/class[@name='Camera2Mapper']/method[@name='mapFlash' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.controls.Flash']]"
		[Register ("mapFlash", "(Lcom/telvavo/cameraview/controls/Flash;)Ljava/util/List;", "GetMapFlash_Lcom_telvavo_cameraview_controls_Flash_Handler")]
		public virtual unsafe global::System.Collections.Generic.IList<global::Android.Util.Pair> MapFlash (Com.Telvavo.Cameraview.Controls.Flash? flash)
		{
			const string __id = "mapFlash.(Lcom/telvavo/cameraview/controls/Flash;)Ljava/util/List;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((flash == null) ? IntPtr.Zero : ((global::Java.Lang.Object) flash).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The Java list is wrapped as a JavaList of Pair that takes over the local
				// reference. Reads go through JNI to the Java list.
				return global::Android.Runtime.JavaList<global::Android.Util.Pair>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (flash);
			}
		}

		static Delegate cb_mapHdr_Lcom_telvavo_cameraview_controls_Hdr_;
#pragma warning disable 0169
		static Delegate GetMapHdr_Lcom_telvavo_cameraview_controls_Hdr_Handler ()
		{
			if (cb_mapHdr_Lcom_telvavo_cameraview_controls_Hdr_ == null)
				cb_mapHdr_Lcom_telvavo_cameraview_controls_Hdr_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_MapHdr_Lcom_telvavo_cameraview_controls_Hdr_);
			return cb_mapHdr_Lcom_telvavo_cameraview_controls_Hdr_;
		}

		/// <summary>
		/// Same trampoline pattern as mapFacing, for Hdr.
		/// </summary>
		static int n_MapHdr_Lcom_telvavo_cameraview_controls_Hdr_ (IntPtr jnienv, IntPtr native__this, IntPtr native_hdr)
		{
			global::Com.Telvavo.Cameraview.Engine.Mappers.Camera2Mapper __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Mappers.Camera2Mapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Telvavo.Cameraview.Controls.Hdr? hdr = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Hdr> (native_hdr, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.MapHdr (hdr);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.mappers']/class[@name='Camera2Mapper']/method[@name='mapHdr' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.controls.Hdr']]"
		[Register ("mapHdr", "(Lcom/telvavo/cameraview/controls/Hdr;)I", "GetMapHdr_Lcom_telvavo_cameraview_controls_Hdr_Handler")]
		public virtual unsafe int MapHdr (Com.Telvavo.Cameraview.Controls.Hdr? hdr)
		{
			// Same as MapFacing: an Hdr control in, Java's int out.
			const string __id = "mapHdr.(Lcom/telvavo/cameraview/controls/Hdr;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((hdr == null) ? IntPtr.Zero : ((global::Java.Lang.Object) hdr).Handle);
				int __ret = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __ret;
			} finally {
				GC.KeepAlive (hdr);
			}
		}

		static Delegate cb_mapWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_;
#pragma warning disable 0169
		static Delegate GetMapWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_Handler ()
		{
			if (cb_mapWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_ == null)
				cb_mapWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_MapWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_);
			return cb_mapWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_;
		}

		/// <summary>
		/// Same trampoline pattern, for WhiteBalance.
		/// </summary>
		static int n_MapWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_ (IntPtr jnienv, IntPtr native__this, IntPtr native_whiteBalance)
		{
			global::Com.Telvavo.Cameraview.Engine.Mappers.Camera2Mapper __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Mappers.Camera2Mapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Telvavo.Cameraview.Controls.WhiteBalance? whiteBalance = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.WhiteBalance> (native_whiteBalance, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.MapWhiteBalance (whiteBalance);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.mappers']/class[@name='Camera2Mapper']/method[@name='mapWhiteBalance' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.controls.WhiteBalance']]"
		[Register ("mapWhiteBalance", "(Lcom/telvavo/cameraview/controls/WhiteBalance;)I", "GetMapWhiteBalance_Lcom_telvavo_cameraview_controls_WhiteBalance_Handler")]
		public virtual unsafe int MapWhiteBalance (Com.Telvavo.Cameraview.Controls.WhiteBalance? whiteBalance)
		{
			// Same as MapFacing: a WhiteBalance control in, Java's int out.
			const string __id = "mapWhiteBalance.(Lcom/telvavo/cameraview/controls/WhiteBalance;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((whiteBalance == null) ? IntPtr.Zero : ((global::Java.Lang.Object) whiteBalance).Handle);
				int __ret = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __ret;
			} finally {
				GC.KeepAlive (whiteBalance);
			}
		}

		static Delegate cb_unmapFacing_I;
#pragma warning disable 0169
		static Delegate GetUnmapFacing_IHandler ()
		{
			if (cb_unmapFacing_I == null)
				cb_unmapFacing_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_UnmapFacing_I);
			return cb_unmapFacing_I;
		}

		/// <summary>
		/// The int argument arrives as a plain value, so only the receiver needs resolving. The
		/// returned Facing is turned into a local JNI handle for Java.
		/// </summary>
		static IntPtr n_UnmapFacing_I (IntPtr jnienv, IntPtr native__this, int cameraConstant)
		{
			global::Com.Telvavo.Cameraview.Engine.Mappers.Camera2Mapper __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Mappers.Camera2Mapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.UnmapFacing (cameraConstant));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.mappers']/class[@name='Camera2Mapper']/method[@name='unmapFacing' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("unmapFacing", "(I)Lcom/telvavo/cameraview/controls/Facing;", "GetUnmapFacing_IHandler")]
		public virtual unsafe global::Com.Telvavo.Cameraview.Controls.Facing? UnmapFacing (int cameraConstant)
		{
			const string __id = "unmapFacing.(I)Lcom/telvavo/cameraview/controls/Facing;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Primitive argument, so there is no handle to keep alive and the finally block is
				// empty.
				__args [0] = new JniArgumentValue (cameraConstant);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The Java Facing result is wrapped with TransferLocalRef; a null result becomes
				// null.
				return global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Controls.Facing> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_unmapFlash_I;
#pragma warning disable 0169
		static Delegate GetUnmapFlash_IHandler ()
		{
			if (cb_unmapFlash_I == null)
				cb_unmapFlash_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_UnmapFlash_I);
			return cb_unmapFlash_I;
		}

		static IntPtr n_UnmapFlash_I (IntPtr jnienv, IntPtr native__this, int cameraConstant)
		{
			global::Com.Telvavo.Cameraview.Engine.Mappers.Camera2Mapper __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Mappers.Camera2Mapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed collection is returned to Java as a java.util.Set handle through
			// JavaSet.
			IntPtr __ret = global::Android.Runtime.JavaSet<global::Com.Telvavo.Cameraview.Controls.Flash>.ToLocalJniHandle (__this.UnmapFlash (cameraConstant));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.mappers']/class[@name='Camera2Mapper']/method[@name='unmapFlash' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("unmapFlash", "(I)Ljava/util/Set;", "GetUnmapFlash_IHandler")]
		public virtual unsafe global::System.Collections.Generic.ICollection<global::Com.Telvavo.Cameraview.Controls.Flash> UnmapFlash (int cameraConstant)
		{
			const string __id = "unmapFlash.(I)Ljava/util/Set;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (cameraConstant);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The Java Set is wrapped as a JavaSet of Flash and exposed as ICollection; the
				// wrapper owns the local reference.
				return global::Android.Runtime.JavaSet<Com.Telvavo.Cameraview.Controls.Flash>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_unmapHdr_I;
#pragma warning disable 0169
		static Delegate GetUnmapHdr_IHandler ()
		{
			if (cb_unmapHdr_I == null)
				cb_unmapHdr_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_UnmapHdr_I);
			return cb_unmapHdr_I;
		}

		/// <summary>
		/// Same int-argument trampoline, for Hdr.
		/// </summary>
		static IntPtr n_UnmapHdr_I (IntPtr jnienv, IntPtr native__this, int cameraConstant)
		{
			global::Com.Telvavo.Cameraview.Engine.Mappers.Camera2Mapper __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Mappers.Camera2Mapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.UnmapHdr (cameraConstant));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.mappers']/class[@name='Camera2Mapper']/method[@name='unmapHdr' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("unmapHdr", "(I)Lcom/telvavo/cameraview/controls/Hdr;", "GetUnmapHdr_IHandler")]
		public virtual unsafe global::Com.Telvavo.Cameraview.Controls.Hdr? UnmapHdr (int cameraConstant)
		{
			const string __id = "unmapHdr.(I)Lcom/telvavo/cameraview/controls/Hdr;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (cameraConstant);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Same wrapping as UnmapFacing: a null Java result gives null.
				return global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Controls.Hdr> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_unmapWhiteBalance_I;
#pragma warning disable 0169
		static Delegate GetUnmapWhiteBalance_IHandler ()
		{
			if (cb_unmapWhiteBalance_I == null)
				cb_unmapWhiteBalance_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_UnmapWhiteBalance_I);
			return cb_unmapWhiteBalance_I;
		}

		/// <summary>
		/// Same int-argument trampoline, for WhiteBalance.
		/// </summary>
		static IntPtr n_UnmapWhiteBalance_I (IntPtr jnienv, IntPtr native__this, int cameraConstant)
		{
			global::Com.Telvavo.Cameraview.Engine.Mappers.Camera2Mapper __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Engine.Mappers.Camera2Mapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.UnmapWhiteBalance (cameraConstant));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.mappers']/class[@name='Camera2Mapper']/method[@name='unmapWhiteBalance' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("unmapWhiteBalance", "(I)Lcom/telvavo/cameraview/controls/WhiteBalance;", "GetUnmapWhiteBalance_IHandler")]
		public virtual unsafe global::Com.Telvavo.Cameraview.Controls.WhiteBalance? UnmapWhiteBalance (int cameraConstant)
		{
			const string __id = "unmapWhiteBalance.(I)Lcom/telvavo/cameraview/controls/WhiteBalance;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (cameraConstant);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The WhiteBalance result takes over the local reference; a null Java result gives
				// null.
				return global::Java.Lang.Object.GetObject<Com.Telvavo.Cameraview.Controls.WhiteBalance> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}
