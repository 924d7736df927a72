/*
 * Exposes the Java Grid enum to managed code as a class of constant-like objects rather than a C#
 * enum, so each value wraps a live Java object. All members go through the shared _members table:
 * the static properties read the Java enum's static fields, ValueOf calls Java valueOf with a
 * name, and Values calls Java values(). No state is kept beyond that table. The wrapping
 * constructor is internal, so instances can only come from the Java side.
 */
using System;
using Android.Runtime;

namespace Com.Telvavo.Cameraview.Controls {
	/// <summary>
	/// <para>An enum that indicates which grid to draw for assisting the user.</para>
	/// </summary>
	/// <java-name>com/telvavo/cameraview/controls/Grid</java-name>
	[global::Android.Runtime.Register ("com/telvavo/cameraview/controls/Grid", DoNotGenerateAcw=true)]
	public sealed class Grid : global::Java.Lang.Enum, global::Com.Telvavo.Cameraview.Controls.IControl {
		/// <summary>
		/// JNI lookup table for the Java class com/telvavo/cameraview/controls/Grid. Every static
		/// field read and static method call below resolves through it, so this class name must
		/// match the Java enum exactly.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/telvavo/cameraview/controls/Grid", typeof (Grid));

		/// <summary>
		/// Raw JNI class handle of Grid. It hides the inherited class_ref, so code that uses this
		/// type sees the enum's own class rather than java.lang.Enum.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return Com.Telvavo.Cameraview.Controls.Grid._members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object the member table above, so JNI calls made by the base
		/// class resolve against the Grid class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "trimming is disabled for this Jar")]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Java class that, paired with ThresholdType below, lets the base binding recognise an
		/// instance of exactly this bound type. Both values come from the same member table, so
		/// they always agree.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "trimming is disabled for this Jar")]
		protected override global::System.IntPtr ThresholdClass {
			get { return Com.Telvavo.Cameraview.Controls.Grid._members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "trimming is disabled for this Jar")]
		protected override global::System.Type ThresholdType {
			get { return Com.Telvavo.Cameraview.Controls.Grid._members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java Grid reference, and transfer says whether the wrapper takes over
		/// that reference. Because the constructor is internal, callers cannot invent new
		/// constants, and every Grid instance maps to a value of the Java enum.
		/// </summary>
		internal Grid (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.controls']/enum[@name='Grid']/field[@name='DRAW_3X3']"
		[Register ("DRAW_3X3")]
		public static global::Com.Telvavo.Cameraview.Controls.Grid Draw3x3 {
			get {
				// Reads the static field by its name plus its JNI type signature, then wraps the
				// returned local reference. TransferLocalRef passes ownership of that reference to
				// GetObject. The read happens on every access, and nothing is cached on the
				// managed side.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Grid> (_members.StaticFields.GetObjectValue ("DRAW_3X3.Lcom/telvavo/cameraview/controls/Grid;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.controls']/enum[@name='Grid']/field[@name='DRAW_4X4']"
		[Register ("DRAW_4X4")]
		public static global::Com.Telvavo.Cameraview.Controls.Grid Draw4x4 {
			get {
				// Same field-read pattern as Draw3x3, here for the DRAW_4X4 constant.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Grid> (_members.StaticFields.GetObjectValue ("DRAW_4X4.Lcom/telvavo/cameraview/controls/Grid;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.controls']/enum[@name='Grid']/field[@name='DRAW_PHI']"
		[Register ("DRAW_PHI")]
		public static global::Com.Telvavo.Cameraview.Controls.Grid DrawPhi {
			get {
				// Same pattern again, for the DRAW_PHI constant.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Grid> (_members.StaticFields.GetObjectValue ("DRAW_PHI.Lcom/telvavo/cameraview/controls/Grid;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telvavo.cameraview.controls']/enum[@name='Grid']/field[@name='OFF']"
		[Register ("OFF")]
		public static global::Com.Telvavo.Cameraview.Controls.Grid Off {
			get {
				// Same pattern again, for the OFF constant.
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Grid> (_members.StaticFields.GetObjectValue ("OFF.Lcom/telvavo/cameraview/controls/Grid;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/enum[@name='Grid']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/Grid;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Controls.Grid? ValueOf (string name)
		{
			// The id joins the Java method name with its JNI signature: one String argument,
			// returning a Grid.
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/telvavo/cameraview/controls/Grid;";
			// Creates a Java string local reference from name. It is released in the finally
			// block, so it does not leak even when the Java call throws.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				// One-slot argument buffer on the stack, matching the single parameter in the
				// signature. It exists only for the duration of this call.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_name);
				// Java valueOf matches constant names exactly and is case-sensitive. For example,
				// "DRAW_4X4" yields Draw4x4, while "Draw4x4" or an unknown name makes the Java
				// side throw instead of returning null.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Telvavo.Cameraview.Controls.Grid> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Releases only the argument string. The result was already wrapped from its own
				// separate reference, so deleting this one does not affect it.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.controls']/enum[@name='Grid']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/telvavo/cameraview/controls/Grid;", "")]
		public static unsafe global::Com.Telvavo.Cameraview.Controls.Grid[]? Values ()
		{
			const string __id = "values.()[Lcom/telvavo/cameraview/controls/Grid;";
			try {
				// Calls Java values() with no arguments, which returns the constants in
				// declaration order.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Converts the Java array into a new managed Grid[], and TransferLocalRef lets the
				// conversion release the array's local reference. Each call builds its own array,
				// so changing one result does not affect the next call.
				return (global::Com.Telvavo.Cameraview.Controls.Grid[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Telvavo.Cameraview.Controls.Grid));
			} finally {
			}
		}

	}
}
