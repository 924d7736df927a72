/*
 * Binds two Java value classes from the camera view library, Size and AspectRatio, to managed
 * classes whose members forward each call to the Java object through JNI. Both use one pattern: a
 * static JniPeerMembers table keyed by the Java class name resolves and caches method IDs from the
 * __id signature strings. Every Java object a call returns is wrapped by GetObject, which takes
 * ownership of its local reference. Getters, Flip, Of, Parse and Matches run the Java
 * implementation directly, while CompareTo is virtual on both sides, with a callback handler that
 * lets Java's compareTo reach a managed override. Arithmetic and comparison all happen in Java,
 * and neither class keeps managed fields besides the peer handle.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Size {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.size']/class[@name='Size']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/size/Size", DoNotGenerateAcw=true)]
	public partial class Size : global::Java.Lang.Object, global::Java.Lang.IComparable {
		/// <summary>
		/// One peer table per class, shared by all instances. Its lookups are keyed by the __id
		/// strings below, so each string must match the Java signature exactly or the lookup fails
		/// when the member is first called.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/size/Size", typeof (global::Com.Telvavo.Cameraview.Size.Size));

		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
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
		/// Used to wrap an existing Java Size, such as the object Flip returns; transfer says
		/// whether this wrapper now owns that reference.
		/// </summary>
		protected Size (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telvavo.cameraview.size']/class[@name='Size']/constructor[@name='Size' and count(parameter)=2]"
		[Register (".ctor", "(II)V", "")]
		public unsafe Size (int width, int height) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The signature (II)V takes two ints and returns void, matching width and height in
			// the order the argument slots are filled below.
			const string __id = "(II)V";

			// A non-zero handle here means the Java object already exists and this managed peer is
			// being attached to it, so calling the Java constructor again would create a second
			// object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (width);
				__args [1] = new JniArgumentValue (height);
				// Creation takes three steps: StartCreateInstance creates or allocates the Java
				// object for the runtime type, which may be a managed subclass. SetHandle then
				// binds it to this wrapper and takes over the local reference, and
				// FinishCreateInstance completes construction with the same arguments.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.size']/class[@name='Size']/method[@name='getWidth' and count(parameter)=0]"
		public unsafe int Width {
			[Register ("getWidth", "()I", "")]
			get {
				const string __id = "getWidth.()I";
				// Nonvirtual, so Size's own getWidth runs in Java even for a subclass. The null
				// argument block means nothing is marshalled.
				var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.size']/class[@name='Size']/method[@name='getHeight' and count(parameter)=0]"
		public unsafe int Height {
			[Register ("getHeight", "()I", "")]
			get {
				const string __id = "getHeight.()I";
				// Same pattern as Width. Each read is a JNI round trip, and no value is cached on
				// the managed side.
				var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.size']/class[@name='Size']/method[@name='flip' and count(parameter)=0]"
		[Register ("flip", "()Lcom/telvavo/cameraview/size/Size;", "")]
		public unsafe global::Com.Telvavo.Cameraview.Size.Size? Flip ()
		{
			const string __id = "flip.()Lcom/telvavo/cameraview/size/Size;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			// flip hands back its result as a local reference, which GetObject takes over; a null
			// result from Java comes back as null.
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.Size> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// The delegate is created on the first request and held in this static field. Later
		/// registrations of compareTo for managed subclasses reuse that one instance, and it stays
		/// reachable.
		/// </summary>
		static Delegate? cb_compareTo_Lcom_telvavo_cameraview_size_Size_;
		#pragma warning disable 0169
		static Delegate GetCompareTo_Lcom_telvavo_cameraview_size_Size_Handler ()
		{
			if (cb_compareTo_Lcom_telvavo_cameraview_size_Size_ == null)
				cb_compareTo_Lcom_telvavo_cameraview_size_Size_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_CompareTo_Lcom_telvavo_cameraview_size_Size_);
			return cb_compareTo_Lcom_telvavo_cameraview_size_Size_;
		}

		static int n_CompareTo_Lcom_telvavo_cameraview_size_Size_ (IntPtr jnienv, IntPtr native__this, IntPtr native_o)
		{
			// Entry point when Java calls compareTo on an object backed by a managed subclass.
			// Both references stay owned by Java (DoNotTransfer), and the argument is wrapped as
			// Java.Lang.Object because that is the type the managed CompareTo takes.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.Size> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var o = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_o, JniHandleOwnership.DoNotTransfer);
			return __this.CompareTo (o);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.size']/class[@name='Size']/method[@name='compareTo' and count(parameter)=1]"
		[Register ("compareTo", "(Lcom/telvavo/cameraview/size/Size;)I", "GetCompareTo_Lcom_telvavo_cameraview_size_Size_Handler")]
		public virtual unsafe int CompareTo (global::Java.Lang.Object? o)
		{
			const string __id = "compareTo.(Lcom/telvavo/cameraview/size/Size;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null argument reaches Java as a null reference; what compareTo does with it is
				// decided in the Java class.
				__args [0] = new JniArgumentValue ((o == null) ? IntPtr.Zero : o.Handle);
				// Virtual, unlike the getters, so a Java subclass's compareTo is the one that
				// runs.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// Keeps o from being collected or finalized while Java is still using its raw
				// handle during the call.
				global::System.GC.KeepAlive (o);
			}
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.telvavo.cameraview.size']/class[@name='AspectRatio']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/size/AspectRatio", DoNotGenerateAcw=true)]
	public partial class AspectRatio : global::Java.Lang.Object, global::Java.Lang.IComparable {
		/// <summary>
		/// Same peer-table setup as Size, keyed to the AspectRatio Java class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/size/AspectRatio", typeof (global::Com.Telvavo.Cameraview.Size.AspectRatio));

		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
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
		/// Wraps an existing Java AspectRatio, such as one returned by Of, Parse or Flip.
		/// </summary>
		protected AspectRatio (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.size']/class[@name='AspectRatio']/method[@name='of' and count(parameter)=2]"
		[Register ("of", "(II)Lcom/telvavo/cameraview/size/AspectRatio;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Size.AspectRatio? Of (int x, int y)
		{
			const string __id = "of.(II)Lcom/telvavo/cameraview/size/AspectRatio;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (x);
			__args [1] = new JniArgumentValue (y);
			// Static call with x and y as JNI ints; the ratio is built on the Java side and its
			// local reference is handed to GetObject.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.AspectRatio> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.size']/class[@name='AspectRatio']/method[@name='of' and count(parameter)=1]"
		[Register ("of", "(Lcom/telvavo/cameraview/size/Size;)Lcom/telvavo/cameraview/size/AspectRatio;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Size.AspectRatio? Of (global::Com.Telvavo.Cameraview.Size.Size? size)
		{
			const string __id = "of.(Lcom/telvavo/cameraview/size/Size;)Lcom/telvavo/cameraview/size/AspectRatio;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null size is sent as a null reference; the finally keeps the Size wrapper
				// alive until Java returns.
				__args [0] = new JniArgumentValue ((size == null) ? IntPtr.Zero : size.Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.AspectRatio> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (size);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.size']/class[@name='AspectRatio']/method[@name='parse' and count(parameter)=1]"
		[Register ("parse", "(Ljava/lang/String;)Lcom/telvavo/cameraview/size/AspectRatio;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Size.AspectRatio? Parse (string? ratio)
		{
			const string __id = "parse.(Ljava/lang/String;)Lcom/telvavo/cameraview/size/AspectRatio;";
			// NewString creates a Java string as a local reference, and the finally deletes it
			// whether the call returns or throws.
			IntPtr native_ratio = JNIEnv.NewString (ratio);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_ratio);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.AspectRatio> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_ratio);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.size']/class[@name='AspectRatio']/method[@name='getX' and count(parameter)=0]"
		public unsafe int X {
			[Register ("getX", "()I", "")]
			get {
				const string __id = "getX.()I";
				// Nonvirtual getter with no arguments; every read is a round trip to Java.
				var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.size']/class[@name='AspectRatio']/method[@name='getY' and count(parameter)=0]"
		public unsafe int Y {
			[Register ("getY", "()I", "")]
			get {
				const string __id = "getY.()I";
				var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.size']/class[@name='AspectRatio']/method[@name='toFloat' and count(parameter)=0]"
		[Register ("toFloat", "()F", "")]
		public unsafe float ToFloat ()
		{
			const string __id = "toFloat.()F";
			// The value is computed in Java and returned as a JNI float (F).
			var __rm = _members.InstanceMethods.InvokeNonvirtualSingleMethod (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.size']/class[@name='AspectRatio']/method[@name='matches' and count(parameter)=1]"
		[Register ("matches", "(Lcom/telvavo/cameraview/size/Size;)Z", "")]
		public unsafe bool Matches (global::Com.Telvavo.Cameraview.Size.Size? size)
		{
			const string __id = "matches.(Lcom/telvavo/cameraview/size/Size;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((size == null) ? IntPtr.Zero : size.Handle);
				// The one-argument and two-argument matches methods are separate Java methods,
				// told apart only by the signature in __id.
				var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (size);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.size']/class[@name='AspectRatio']/method[@name='matches' and count(parameter)=2]"
		[Register ("matches", "(Lcom/telvavo/cameraview/size/Size;F)Z", "")]
		public unsafe bool Matches (global::Com.Telvavo.Cameraview.Size.Size? size, float tolerance)
		{
			const string __id = "matches.(Lcom/telvavo/cameraview/size/Size;F)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((size == null) ? IntPtr.Zero : size.Handle);
				// tolerance is passed through unchanged as a JNI float; how it is applied is
				// decided in the Java class.
				__args [1] = new JniArgumentValue (tolerance);
				var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (size);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.size']/class[@name='AspectRatio']/method[@name='flip' and count(parameter)=0]"
		[Register ("flip", "()Lcom/telvavo/cameraview/size/AspectRatio;", "")]
		public unsafe global::Com.Telvavo.Cameraview.Size.AspectRatio? Flip ()
		{
			const string __id = "flip.()Lcom/telvavo/cameraview/size/AspectRatio;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			// The flipped ratio is returned as a new local reference and wrapped the same way as
			// the result of Size.Flip.
			return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.AspectRatio> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate? cb_compareTo_Lcom_telvavo_cameraview_size_AspectRatio_;
		#pragma warning disable 0169
		static Delegate GetCompareTo_Lcom_telvavo_cameraview_size_AspectRatio_Handler ()
		{
			if (cb_compareTo_Lcom_telvavo_cameraview_size_AspectRatio_ == null)
				cb_compareTo_Lcom_telvavo_cameraview_size_AspectRatio_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_CompareTo_Lcom_telvavo_cameraview_size_AspectRatio_);
			return cb_compareTo_Lcom_telvavo_cameraview_size_AspectRatio_;
		}

		static int n_CompareTo_Lcom_telvavo_cameraview_size_AspectRatio_ (IntPtr jnienv, IntPtr native__this, IntPtr native_o)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Size.AspectRatio> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var o = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_o, JniHandleOwnership.DoNotTransfer);
			// Java-to-managed path for compareTo on a managed subclass of AspectRatio. Neither
			// reference changes owner, and the result goes back to Java as a JNI int.
			return __this.CompareTo (o);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.size']/class[@name='AspectRatio']/method[@name='compareTo' and count(parameter)=1]"
		[Register ("compareTo", "(Lcom/telvavo/cameraview/size/AspectRatio;)I", "GetCompareTo_Lcom_telvavo_cameraview_size_AspectRatio_Handler")]
		public virtual unsafe int CompareTo (global::Java.Lang.Object? o)
		{
			const string __id = "compareTo.(Lcom/telvavo/cameraview/size/AspectRatio;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((o == null) ? IntPtr.Zero : o.Handle);
				// Virtual call, so a Java subclass's compareTo is the one that runs.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (o);
			}
		}
	}

}
